/*
 * Code-behind for an alert window that gets a fresh AlertCatcherVM and, once its native handle
 * exists, hides its minimize and maximize buttons. Closing is turned into hiding, so the instance
 * lives on and can be shown again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Alerts;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Alerts
{
    /// <summary>
    /// Interaction logic for AlertCatcher.xaml
    /// </summary>
    public partial class AlertCatcher
    {
        public AlertCatcher()
        {
            InitializeComponent();
            DataContext = new AlertCatcherVM();
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps the window object alive, so the steps after it restore
            // the owner and focus the main window by hand.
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
        private void ALERTDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }


    }
}
