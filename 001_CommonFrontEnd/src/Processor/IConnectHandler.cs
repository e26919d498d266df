namespace CommonFrontEnd.Processor
{
    /// <summary>
    /// Handles Connect calls for Processors
    /// </summary>
    public interface IConnectHandler
    {
        /// <summary>
        /// Returns whether the connection succeeded rather than throwing on failure.
        /// </summary>
        bool Connect();
    }
}
