namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Texts and values shared by the windows.
    /// </summary>
    public static class ConstantMessages
    {
        public const string Visible = "Visible";
        public const string Collapsed = "Collapsed";
    }
}
