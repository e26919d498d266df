/*
 * Stop-loss order entry window owned by the main window and bound to the view model's shared
 * GetInstance. Closing is turned into hiding after saving its location, re-enabling the owner and
 * dropping its window dictionary entry. Clicking the window re-registers it in that dictionary.
 */
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for StopLossOrderEntry.xaml
    /// </summary>
    public partial class StopLossOrderEntry : TitleBarHelperClass
    {
        /// <summary>
        /// Captured when the type is initialized, so it holds the synchronization context of
        /// whichever thread first uses this class, or null if that thread has none.
        /// </summary>
        internal static System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;

        public StopLossOrderEntry()
        {
            InitializeComponent();
            DataContext = StopLossOrderVM.GetInstance;
			// Setting the main window as Owner keeps this window above it and gives OnClosing a
			// window to re-enable and refocus.
			Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();

        }


        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close lets the window be hidden and shown again with its shared view
            // model intact.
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

        /// <summary>
        /// Dropping and re-adding the entry under this window's Name refreshes the dictionary's
        /// record of it on each left-button release.
        /// </summary>
        private void STOPLOSSDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
			CommonFunctions.RemoveFromWindowsDict(Name);
			CommonFunctions.AddInWindowsDict(this);

		}
    }
}
