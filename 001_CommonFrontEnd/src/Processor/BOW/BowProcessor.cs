namespace CommonFrontEnd.Processor.BOW
{
    /// <summary>
    /// The requests to the BOW server and their replies.
    /// </summary>
    public static class BowProcessor
    {
    }

    /// <summary>
    /// The message identifiers of the BOW server.
    /// </summary>
    public static class BOWMapper
    {
    }
}
