using System.Collections.Concurrent;
using System.Collections.Generic;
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

        #region Odd lot
        /// <summary>
        /// The odd-lot book's buy and sell orders, as the odd-lot query returns them.
        /// </summary>
        public static Dictionary<string, OrderModel> OddLotBuyOrderMemory = new Dictionary<string, OrderModel>();
        public static Dictionary<string, OrderModel> OddLotSellOrderMemory = new Dictionary<string, OrderModel>();
        #endregion
    }
}
