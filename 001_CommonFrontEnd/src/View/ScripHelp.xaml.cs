/*
 * Dialog window bound to a new ScripHelpVM; a close request is cancelled and turned into a hide,
 * and focus goes back to any owner and then to the main window. A left-button release on the
 * window re-registers it in the shared windows dictionary.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace CommonFrontEnd.View
{
    public partial class ScripHelp : Window
    {

        public ScripHelp()
        {
            InitializeComponent();
            this.DataContext = new ScripHelpVM();

            // Deferred to SourceInitialized, which WPF raises once the native window handle
            // exists.
            SourceInitialized += (x, y) => {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Setting Cancel keeps this instance alive so it can be shown again; Hide below makes
            // it invisible instead of closed.
            e.Cancel = true;

            CommonFunctions.SetWindowsLocation(this);

            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(Name);

            Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        private void SCRIPHELPDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
