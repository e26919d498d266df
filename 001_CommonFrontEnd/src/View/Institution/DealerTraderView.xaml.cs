/*
 * Code-behind for a dealer/trader window bound to the instance returned by
 * DealerTraderViewModel.GetInstance. Closing is cancelled, so the window only hides and can be
 * shown again. Each left-button release re-registers the window under its Name.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for DealerTraderView.xaml
    /// </summary>
    public partial class DealerTraderView : Window
    {
        public DealerTraderView()
        {
            InitializeComponent();
            this.DataContext = DealerTraderViewModel.GetInstance;
            // Making the main window the owner keeps this window above it.
            this.Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) =>
            {
                // This runs on SourceInitialized because the native window handle exists only from
                // that point.
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling turns close into hide, so the same instance and its bound state are kept
            // for the next Show.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null)
            {
                // The owner is re-enabled in case it was disabled while this window was open.
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The remove call comes first, so the add call starts with no entry for this Name.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
