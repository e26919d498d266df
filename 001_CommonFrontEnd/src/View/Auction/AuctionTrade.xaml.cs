/*
 * Code-behind for the auction trade window, owned by the main window and bound to the shared
 * AuctionTradeVM instance. Closing cancels the close and hides the window, then re-enables and
 * activates the owner and focuses the main window. A left click re-registers the window in the
 * windows dictionary.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Auction;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for AuctionTrade.xaml
    /// </summary>
    public partial class AuctionTrade : Window
    {
        public AuctionTrade()
        {
            InitializeComponent();
            // One view model instance is shared, so a reopened window shows the same trade data.
            this.DataContext = AuctionTradeVM.getinstance;
            Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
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
            ViewModel.MainWindowVM.FocusOnMainWindow.Invoke();
        }

        private void AUCTIONTRADE_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
