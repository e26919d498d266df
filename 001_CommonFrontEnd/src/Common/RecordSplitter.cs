namespace CommonFrontEnd.Common
{
    /// <summary>
    /// A raw record taken off the order queue.
    /// </summary>
    public class RecordSplitter
    {
    }
}
