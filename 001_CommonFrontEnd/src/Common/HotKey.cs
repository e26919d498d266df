namespace CommonFrontEnd.Common
{
    /// <summary>
    /// A keyboard shortcut of the main window that runs a command.
    /// </summary>
    public class HotKey
    {
    }
}
