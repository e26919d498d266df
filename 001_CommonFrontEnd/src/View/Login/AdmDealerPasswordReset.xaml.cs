/*
 * Code-behind for a password reset window that is hidden instead of closed, so the same window
 * object can be shown again. It binds to the view model's shared getInstance value rather than a
 * new one.
 */
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Login
{
    /// <summary>
    /// Interaction logic for AdmDealerPasswordReset.xaml
    /// </summary>
    public partial class AdmDealerPasswordReset : Window
    {
        public AdmDealerPasswordReset()
        {
            InitializeComponent();
            // Every window built here binds to whatever getInstance returns, so all of them read
            // and write the same view model state.
            this.DataContext = AdmDealerPasswordResetVM.getInstance;
            // SourceInitialized fires once the native window handle exists, which the
            // button-hiding helper needs.
            SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps the window object alive; the steps below re-enable the owner and
            // hide the window instead.
            e.Cancel = true;

            CommonFunctions.SetWindowsLocation(this);

            if (Owner != null)              //on close refocus the main window so no parent frame are in focus
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }
    }
}
