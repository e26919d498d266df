/*
 * Runs a settings window bound to a new CustomFileSaveSettingViewModel, with no minimize or
 * maximize buttons. Closing only hides it: the location is stored, any owner is re-enabled and
 * activated, the window leaves the windows dictionary, and focus returns to the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Profiling;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static CommonFrontEnd.Common.CommonFunctions;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for CustomFileSaveSetting.xaml
    /// </summary>
    public partial class CustomFileSaveSetting : Window
    {
        public CustomFileSaveSetting()
        {
            InitializeComponent();
            this.DataContext = new CustomFileSaveSettingViewModel();
            // SourceInitialized is the first point at which the window's native handle exists.
            this.SourceInitialized += (x,y)=> {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        private void CUSTFILESAVE_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing then re-adding refreshes this window's entry, keyed by Name, after a click.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

        private void CustomFileSave_Loaded(object sender, RoutedEventArgs e)
        {
            ChDefaultProfile.Focus();
            ChDefaultProfile.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps this instance reusable, because WPF cannot show a window again once
            // it has closed.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null)
            {
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            CommonFrontEnd.ViewModel.MainWindowVM.FocusOnMainWindow();
        }
    }
}
