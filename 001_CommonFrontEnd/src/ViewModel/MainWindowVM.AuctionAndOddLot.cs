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

        /// <summary>
        /// The auction's part of the personal download: the auction scrips (AuctionMaster), the
        /// trader's offers still pending (AuctionOrderMemory) and his auction trades of the day.
        /// </summary>
        public static void SendAuctionDownloadRequest()
        {
            try
            {
                new Processor.Auction.AuctionOrderRequestProcessor(new Processor.Auction.Auction()).ProcessRequest("10011");
                new Processor.Auction.AuctionOrderRequestProcessor(new Processor.Auction.Auction()).ProcessRequest("10008");
                new Processor.Auction.AuctionTradeRequestProcessor(new Processor.Auction.AuctionTradePersonalDownload()).ProcessRequest(new AucTradeQueryRequest());
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
        }
        #endregion

        /// <summary>
        /// The program's scrip record (Model.ScripDetails) of a scrip's broadcast, for the odd-lot
        /// and auction windows; an empty broadcast gives zeros.
        /// </summary>
        public static Model.ScripDetails UpdateScripDataFromMemory(BroadcastReceiver.ScripDetails broadcast)
        {
            if (broadcast == null)
                return null;
            var scrip = new Model.ScripDetails();
            scrip.ScriptCode_ZalvitroToken_NseToken = broadcast.ScripCode_l;
            scrip.Segment_Market = broadcast.Segment ?? "";
            scrip.openRateL = broadcast.OpenRate_l;
            scrip.PrevcloseRateL = broadcast.PrevClosePrice_l;
            scrip.highRateL = broadcast.HighRate_l;
            scrip.lowRateL = broadcast.LowRate_l;
            scrip.closeRateL = broadcast.CloseRate_l;
            scrip.lastTradeRateL = broadcast.LastTradeRate_l;
            scrip.lastTradeQtyL = broadcast.LastTradeQty_l;
            scrip.wtAvgRateL = broadcast.WtAvgRate_l;
            scrip.NoOfTrades = broadcast.NoOfTrades_l;
            scrip.TrdVolume = broadcast.TradedVolume_l;
            scrip.TrdValue = broadcast.TradedValue_l;
            scrip.totBuyQtyL = broadcast.TotBuyQty_l;
            scrip.totSellQtyL = broadcast.TotSellQty_l;
            scrip.IndicateEqPrice = broadcast.IndicativeEqPrice_l;
            scrip.IndicateEqQty = broadcast.IndicativeEqQuantity_l;
            scrip.LowerCtLmt = broadcast.LowerCktLmt_l;
            scrip.UprCtLmt = broadcast.UpperCktLmt_l;
            scrip.LowerLimitExecutionPrice = broadcast.LowerLimitExecutionPrice;
            scrip.UpperLimitExecutionPrice = broadcast.UpperLimitExecutionPrice;
            scrip.BRP = broadcast.BRP;
            scrip.MarketType = broadcast.MarketType_s;
            scrip.SessionNo = broadcast.SessionNo_s;
            scrip.Unit_c = broadcast.Unit_c;
            scrip.HasLppCome = broadcast.HasLppCome;
            scrip.HasBroadcastCome = broadcast.HasBroadcastCome;
            scrip.LastTradeTime = string.Format("{0:00}:{1:00}:{2:00}", broadcast.LTP_HH_s, broadcast.LTP_MM_s, broadcast.LTP_SS_s);
            scrip.listBestFive = new List<Model.BestFive>();
            foreach (var level in broadcast.Det ?? new BroadcastReceiver.BestFive[0])
                scrip.listBestFive.Add(new Model.BestFive { ScriptCode = broadcast.ScripCode_l, BuyRateL = level.BuyRate_l, BuyQtyL = level.BuyQty_l, NoOfBidBuyL = level.NoOfBidBuy_l, SellRateL = level.SellRate_l, SellQtyL = level.SellQty_l, NoOfBidSellL = level.NoOfBidSell_l });
            return scrip;
        }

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
