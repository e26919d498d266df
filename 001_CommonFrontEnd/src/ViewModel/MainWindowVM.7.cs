using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;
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

        /// <summary>
        /// Raised with the side ("B" or "S") each time the odd-lot book of that side has come.
        /// </summary>
        public static event Action<string> OddLotBookReceived;

        /// <summary>
        /// Keeps the odd-lot bids (Type_c "B") or offers ("S") the odd-lot query returns, by order id.
        /// </summary>
        public static void AddOddLotBook(EBESTODDLOTUMS oBook)
        {
            if (oBook == null)
                return;
            Dictionary<string, OrderModel> memory = oBook.Type_c == "S" ? OddLotSellOrderMemory : OddLotBuyOrderMemory;
            if (oBook.lstBESTODDLOT_ST != null)
            {
                foreach (EBESTODDLOT_ST entry in oBook.lstBESTODDLOT_ST)
                {
                    OrderModel order = new OrderModel();
                    order.ScripCode = oBook.ScripCode_l;
                    order.OrderId = entry.OrderId_l.ToString();
                    order.OriginalQty = entry.Qty_l;
                    order.Price = entry.Rate_l;
                    order.OrderType = "O";
                    order.BuySellIndicator = oBook.Type_c == "S" ? "S" : "B";
                    memory[order.OrderId] = order;
                }
            }
            OddLotBookReceived?.Invoke(oBook.Type_c == "S" ? "S" : "B");
        }
        #endregion
    }
}
