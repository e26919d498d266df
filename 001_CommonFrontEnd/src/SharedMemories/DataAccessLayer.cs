namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The program's SQLite database.
    /// </summary>
    public class DataAccessLayer
    {
    }
}
