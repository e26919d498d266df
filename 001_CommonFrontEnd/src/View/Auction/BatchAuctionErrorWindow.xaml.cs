/*
 * Code-behind for the batch auction error window; each instance builds its own
 * BatchAuctionErrorWindowVM and keeps default close behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.ViewModel.Auction;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for BatchAuctionErrorWindow.xaml
    /// </summary>
    public partial class BatchAuctionErrorWindow
    {
        public BatchAuctionErrorWindow()
        {
            InitializeComponent();
            this.DataContext = new BatchAuctionErrorWindowVM();
        }
    }
}
