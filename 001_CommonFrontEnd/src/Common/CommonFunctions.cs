namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Functions that the windows, view models and processors share.
    /// </summary>
    public static partial class CommonFunctions
    {
    }
}
