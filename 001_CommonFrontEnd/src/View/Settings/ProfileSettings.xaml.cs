/*
 * Settings window bound to a new SettingsVM. Closing is turned into hiding: it first refreshes
 * order-profiling state depending on the selected tab. It then saves the position, restores the
 * owner, drops the windows-dictionary entry and returns focus to the main window. A left click
 * re-registers it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Profiling;
using CommonFrontEnd.ViewModel.Settings;
using System.Windows.Controls;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.View.Settings
{
    /// <summary>
    /// Interaction logic for ProfileSettings.xaml
    /// </summary>
    public partial class ProfileSettings : Window
    {
        public ProfileSettings()
        {
            InitializeComponent();
            DataContext = new SettingsVM();

        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Looks up the first open ProfileSettings, which need not be this instance if several
            // are open.
            var ReffOrderView = Application.Current.Windows.OfType<ProfileSettings>().FirstOrDefault();
            if (ReffOrderView != null)
            {
                // Reloads order profiling only when the fifth tab (index 4) is selected;
                // Visibility runs whenever a window was found.
                if (ReffOrderView.MainTabControl.SelectedIndex == 4)
                    OrderProfilingVM.GetInstance.OrderProfilingLoaded_Load();
                OrderProfilingVM.GetInstance.Visibility();
            }
                base.OnClosing(e);
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null)
            {
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void Settings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
