/*
 * Code-behind for a window that gets a fresh RBIReferanceRateVM each time it is constructed, while
 * the update timer it stops on close is a static member shared by all instances. Closing stops
 * that timer, then cancels the close and hides the window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for RBIReferanceRate.xaml
    /// </summary>
    public partial class RBIReferanceRate : Window
    {
        public RBIReferanceRate()
        {
            InitializeComponent();
            DataContext = new RBIReferanceRateVM();
            this.SourceInitialized += (x, y) => {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Stopped first so updates do not keep firing while the window is hidden.
            RBIReferanceRateVM.RBIRefUpdateTimer.Stop();
            base.OnClosing(e);
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void RBIDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
