namespace BroadcastMaster
{
    /// <summary>
    /// How long an order stays in the book.
    /// </summary>
    public enum RetentionType { EOD, EOS, IOC }
}
