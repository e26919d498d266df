namespace CommonFrontEnd.Processor
{
    /// <summary>
    /// Handles Disconnect calls for Processors
    /// </summary>
    public interface IDisconnectHandler
    {
        /// <summary>
        /// Returns whether the disconnect succeeded rather than throwing on failure.
        /// </summary>
        bool Disconnect();
    }
}
