namespace CommonFrontEnd.Processor
{
    /// <summary>
    /// Database Type
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// Masters is zero, so a default value selects the masters database.
        /// </summary>
        Masters,
        Transactions,
        Settings
    }
}
