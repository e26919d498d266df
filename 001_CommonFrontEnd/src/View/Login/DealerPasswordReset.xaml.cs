/*
 * Code-behind that gives each dealer password reset window a fresh DealerPasswordResetVM; a close
 * request hides the window, saves its location, re-enables and activates any owner, calls
 * RemoveFromWindowsDict and refocuses the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.Login
{
    /// <summary>
    /// Interaction logic for DealerPasswordReset.xaml
    /// </summary>
    public partial class DealerPasswordReset : Window
    {
        public DealerPasswordReset()
        {
            InitializeComponent();
            DataContext = new DealerPasswordResetVM();
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps the instance, so it can be shown again after hiding.
            e.Cancel = true;
            CommonFrontEnd.Common.CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null) { this.Owner.IsEnabled = true; this.Owner.Focus(); this.Owner.Activate();
            }
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        private void DealerPasswordResetWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Each click release removes and re-adds the window under its Name.
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFrontEnd.Common.CommonFunctions.AddInWindowsDict(this);
        }
    }
}
