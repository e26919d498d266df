/*
 * Gives the main window's auction and odd-lot menu items their commands. Each command is created
 * on the first read of its property. When it runs, it brings up one window type through
 * OpenAuctionWindow, which reuses an open window of that type rather than making a second one.
 */
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Auction and odd lot: the commands of the menu and toolbar items that open their windows.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Auction windows
        /// <summary>
        /// These backing fields start null, and each property's ?? fills its field on the first
        /// read, so a binding always gets the same command instance.
        /// </summary>
        private RelayCommand _AuctionOfferEntryCommand, _AuctionDetailsCommand, _AuctionPendingCommand, _AuctionBatchCommand, _AuctionMarketWatchCommand, _AuctionTradeCommand, _GrabOddLotCommand;
        public RelayCommand AuctionOfferEntryCommand { get { return _AuctionOfferEntryCommand ?? (_AuctionOfferEntryCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionOfferEntry>())); } }
        public RelayCommand AuctionDetailsCommand { get { return _AuctionDetailsCommand ?? (_AuctionDetailsCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionDet>())); } }
        public RelayCommand AuctionPendingCommand { get { return _AuctionPendingCommand ?? (_AuctionPendingCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionPending>())); } }
        public RelayCommand AuctionBatchCommand { get { return _AuctionBatchCommand ?? (_AuctionBatchCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionBatch>())); } }
        public RelayCommand AuctionMarketWatchCommand { get { return _AuctionMarketWatchCommand ?? (_AuctionMarketWatchCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionTouchLine>())); } }
        public RelayCommand AuctionTradeCommand { get { return _AuctionTradeCommand ?? (_AuctionTradeCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionTrade>())); } }
        public RelayCommand GrabOddLotCommand { get { return _GrabOddLotCommand ?? (_GrabOddLotCommand = new RelayCommand(e => OpenAuctionWindow<View.Order.GrabOddLotOrderEntry>())); } }

        /// <summary>
        /// This must run on the UI thread, because WPF needs that thread both to read
        /// Application.Current.Windows and to construct a Window.
        /// </summary>
        private static void OpenAuctionWindow<T>() where T : Window, new()
        {
            // OfType matches open windows of type T or a subclass, and the new() constraint lets a
            // fresh one be built when none is found; for example, a second click on Auction Trade
            // finds the first AuctionTrade window and only shows it again.
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? new T();
            window.Show();
            // Activate brings the window to the front and gives it focus, which matters when it
            // was already open behind other windows.
            window.Activate();
        }
        #endregion
    }
}
