namespace CommonFrontEnd.ViewModel.Settings
{
    /// <summary>
    /// The Preferences window (ProfileSettings): the tab host of the profiling and settings pages.
    /// The BITS order settings tab shows only once the institution logon allows it.
    /// </summary>
    public class SettingsVM : BaseViewModel
    {
        private static string _VisibilityBITSOrderSettings = "Collapsed";
        public static string VisibilityBITSOrderSettings
        {
            get { return _VisibilityBITSOrderSettings; }
            set { _VisibilityBITSOrderSettings = value; NotifyStaticPropertyChanged("VisibilityBITSOrderSettings"); }
        }
    }
}
