/*
 * Code-behind for a window bound to the shared AuctionBatchVM instance, so grid data outlives the
 * window. Focus entering BatchGrid refreshes the grid through the view model, and a close request
 * becomes a hide after the view model has seen it.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for AuctionBatch.xaml
    /// </summary>
    public partial class AuctionBatch : Window
    {
        public AuctionBatch()
        {
            InitializeComponent();
            DataContext = ViewModel.Auction.AuctionBatchVM.getinstance;
            this.Owner = Application.Current.MainWindow;
            // GotFocus bubbles, so focus landing on any child of BatchGrid also calls
            // UpdateDataGrid(null).
            this.BatchGrid.GotFocus += (sender, e) =>
            {
                (this.DataContext as ViewModel.Auction.AuctionBatchVM).UpdateDataGrid(null);
            };
            this.SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            ViewModel.Auction.AuctionBatchVM.getinstance.EscapeUsingUserControl(e);
            // Forced after the view model call, overriding any e.Cancel it set, so the window is
            // always hidden and reused, never destroyed.
            e.Cancel = true;
            CommonFrontEnd.Common.CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null) { this.Owner.IsEnabled = true; this.Owner.Focus(); this.Owner.Activate();
            }
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        private void AUCTIONBATCHDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFrontEnd.Common.CommonFunctions.AddInWindowsDict(this);            
        }
    }
}
