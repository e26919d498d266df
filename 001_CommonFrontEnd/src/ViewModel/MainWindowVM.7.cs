using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Auction and odd lot: the auction scrip master, offers and trades, and the odd-lot book.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Auction
        /// <summary>
        /// Auction scrips by scrip code, filled by the auction personal download.
        /// </summary>
        public static Dictionary<int, AuctionScripMasterModel> AuctionMaster = new Dictionary<int, AuctionScripMasterModel>();

        /// <summary>
        /// The member's auction offers by order key.
        /// </summary>
        public static Dictionary<string, AuctionOrderModel> AuctionOrderMemory = new Dictionary<string, AuctionOrderModel>();

        /// <summary>
        /// Auction trades by trade key.
        /// </summary>
        public static ConcurrentDictionary<string, Auction_Trade_Model> AuctionTradeMemory = new ConcurrentDictionary<string, Auction_Trade_Model>();
        #endregion

        #region Auction windows
        private RelayCommand _AuctionOfferEntryCommand, _AuctionDetailsCommand, _AuctionPendingCommand, _AuctionBatchCommand, _AuctionMarketWatchCommand, _AuctionTradeCommand, _GrabOddLotCommand;
        public RelayCommand AuctionOfferEntryCommand { get { return _AuctionOfferEntryCommand ?? (_AuctionOfferEntryCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionOfferEntry>())); } }
        public RelayCommand AuctionDetailsCommand { get { return _AuctionDetailsCommand ?? (_AuctionDetailsCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionDet>())); } }
        public RelayCommand AuctionPendingCommand { get { return _AuctionPendingCommand ?? (_AuctionPendingCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionPending>())); } }
        public RelayCommand AuctionBatchCommand { get { return _AuctionBatchCommand ?? (_AuctionBatchCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionBatch>())); } }
        public RelayCommand AuctionMarketWatchCommand { get { return _AuctionMarketWatchCommand ?? (_AuctionMarketWatchCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionTouchLine>())); } }
        public RelayCommand AuctionTradeCommand { get { return _AuctionTradeCommand ?? (_AuctionTradeCommand = new RelayCommand(e => OpenAuctionWindow<View.Auction.AuctionTrade>())); } }
        public RelayCommand GrabOddLotCommand { get { return _GrabOddLotCommand ?? (_GrabOddLotCommand = new RelayCommand(e => OpenAuctionWindow<View.Order.GrabOddLotOrderEntry>())); } }

        private static void OpenAuctionWindow<T>() where T : Window, new()
        {
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? new T();
            window.Show();
            window.Activate();
        }
        #endregion

        #region Odd lot
        /// <summary>
        /// The odd-lot book's buy and sell orders, as the odd-lot query returns them.
        /// </summary>
        public static Dictionary<string, OrderModel> OddLotBuyOrderMemory = new Dictionary<string, OrderModel>();
        public static Dictionary<string, OrderModel> OddLotSellOrderMemory = new Dictionary<string, OrderModel>();
        #endregion
    }
}
