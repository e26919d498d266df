/*
 * Code-behind for a settings window with two choices, current session and permanent. The choices
 * are kept mutually exclusive, and each one reloads its settings through the instance from
 * DoNotShowSettingVM.GetInstance. Closing clears the reply message and hides the window instead of
 * destroying it, so the view model state carries into the next showing.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;
using System.ComponentModel;
using System.Windows;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for DoNotShowSetting.xaml
    /// </summary>
    public partial class DoNotShowSetting : Window
    {
        public DoNotShowSetting()
        {
            InitializeComponent();
            this.DataContext = DoNotShowSettingVM.GetInstance;
            this.Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The reply is cleared before hiding so an old reply does not appear when the window
            // is shown again.
            DoNotShowSettingVM.GetInstance.ReplyMessage = string.Empty;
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
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        public void CurrentSessionChecked(object sender, RoutedEventArgs e)
        {
            // Both flags are set explicitly so exactly one mode is true before the load runs.
            DoNotShowSettingVM.GetInstance.IsPermanentChecked = false;
            DoNotShowSettingVM.GetInstance.IsCurrentChecked = true;
            DoNotShowSettingVM.GetInstance.LoadCurrentSettings();
        }

        public void PermanentChecked(object sender, RoutedEventArgs e)
        {
            // This mirrors CurrentSessionChecked: permanent mode is marked before its settings are
            // loaded.
            DoNotShowSettingVM.GetInstance.IsCurrentChecked = false;
            DoNotShowSettingVM.GetInstance.IsPermanentChecked = true;
            DoNotShowSettingVM.GetInstance.LoadPermanentSettings();
        }
    }
}
