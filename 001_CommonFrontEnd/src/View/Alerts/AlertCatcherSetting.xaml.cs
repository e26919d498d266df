/*
 * Code-behind for the alert settings window, owned by the main window and backed by its own
 * AlertCatcherSettingVM. Each time it becomes visible, the view model refills its scrip profiling
 * drop-down. Closing only hides the window, and a left click re-registers it in the shared windows
 * dictionary under its Name.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.ViewModel.Alerts;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Alerts
{
    /// <summary>
    /// Interaction logic for AlertCatcherSetting.xaml
    /// </summary>
    public partial class AlertCatcherSetting
    {
        public AlertCatcherSetting()
        {
            InitializeComponent();
            DataContext = new AlertCatcherSettingVM();
            // Made once, at logon: the watch lists saved since are listed at each showing.
            IsVisibleChanged += (x, y) => { if (IsVisible) ((AlertCatcherSettingVM)DataContext).PopulatingScripProfilingDropDown(); };
            Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The close is cancelled so the same window, with its view model, is reused on the
            // next showing.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }
        private void BorderRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            var item = sender as RadioButton;
            if (item != null)
            {
                // Each radio button's Tag sets the limit for both threshold boxes: "price" allows
                // 10 characters, and any other tag allows only 4.
                string islenth = item.Tag.ToString();
                if (islenth == "price")
                {
                    Lessthantxtbox.MaxLength = 10;
                    Morethantxtbox.MaxLength = 10;
                }
                else
                {
                    Lessthantxtbox.MaxLength = 4;
                    Morethantxtbox.MaxLength = 4;
                }
            }
        }
        private void ALERTPROFILEDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing first, then adding, puts this window back under its Name whatever entry was
            // there before.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

    }
}
