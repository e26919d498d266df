/*
 * Window class for an auction market watch; its constructor does nothing, so no view model is set
 * here.
 */
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.View.Auction;
using CommonFrontEnd.ViewModel.Auction;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for AuctionMarketWatch.xaml
    /// </summary>
    public partial class AuctionMarketWatch : Window
    {
        public AuctionMarketWatch()
        {
        }
    }
}
