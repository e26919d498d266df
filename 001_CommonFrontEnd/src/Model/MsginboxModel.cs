namespace CommonFrontEnd.Model
{
    /// <summary>
    /// A message of the message inbox, as the log of the day takes it.
    /// </summary>
    public class MsginboxModel
    {
    }
}
