/*
 * Code-behind for the pending auction window, bound to the shared AuctionPendingVM instance so its
 * data outlives the window. Focusing the grid asks the view model to update its fields, and the
 * filter boxes run its FocusLost command when they lose focus. Closing clears the reply text and
 * hides rather than destroys the window. It also closes any open AuctionIntermediate window.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Auction;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for AuctionPending.xaml
    /// </summary>
    public partial class AuctionPending
    {
        public AuctionPending()
        {
            InitializeComponent();
            DataContext = AuctionPendingVM.GetInstance;
            dataGrid.GotFocus += (sender, e) => (DataContext as AuctionPendingVM).UpdateFields();
            Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // The reply text lives on the shared view model, so it is cleared here or it would
            // reappear on the next showing.
            AuctionPendingVM.GetInstance.txtReply = string.Empty;
            base.OnClosing(e);
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this?.Name);
            Hide();
            CommonFunctions.SetWindowsLocation(this);
            // Only the first AuctionIntermediate among the application's windows is taken; with
            // none open, the null-conditional calls do nothing.
            var intermediateWindow = Application.Current.Windows.OfType<AuctionIntermediate>().FirstOrDefault();
            CommonFunctions.RemoveFromWindowsDict(intermediateWindow?.Name);
            intermediateWindow?.Close();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }
        /// <summary>
        /// The Scrip Code and Client boxes apply their filters when they lose focus.
        /// </summary>
        private void FilterBox_LostFocus(object sender, RoutedEventArgs e)
        {
            (DataContext as AuctionPendingVM).FocusLost.Execute(null);
        }
        private void AUCTIONPENDING_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
