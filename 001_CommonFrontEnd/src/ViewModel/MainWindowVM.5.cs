using System.Collections.Generic;
using CommonFrontEnd.Model.Trade;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Trades and positions: the odd-lot trades of a reply, the trade ticker and the trade windows.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Trades
        /// <summary>
        /// Odd-lot trades collected while a trade reply is turned into TradeUMS records.
        /// </summary>
        public static List<TradeUMS> AddOddLotUMSInMemory = new List<TradeUMS>();

        /// <summary>
        /// "True"/"False" text of the default flag of the custom trade and net position files.
        /// </summary>
        public static string InstCustColFileSave = string.Empty;
        #endregion

        /// <summary>
        /// Asks the trading server for the day's trades: the trader's own, or all traders' for an admin.
        /// </summary>
        public static void SendTradeRequest()
        {
            TradeRequest oTradeRequest = new TradeRequest();
            oTradeRequest.Hour = "0";
            oTradeRequest.Minute = "0";
            oTradeRequest.Second = "0";
            Global.UtilityLoginDetails.GETInstance.MaxMessageTag = Global.UtilityLoginDetails.GETInstance.MaxMessageTag + 1;
            oTradeRequest.MessageTag = System.Convert.ToUInt32(Global.UtilityLoginDetails.GETInstance.MaxMessageTag);
            if (Global.UtilityLoginDetails.GETInstance.Role?.ToLower() == "admin")
                new Processor.Trade.TradeRequestProcessor(new Processor.Trade.AdminTradePersonalDownload()).ProcessRequest(oTradeRequest);
            else
                new Processor.Trade.TradeRequestProcessor(new Processor.Trade.TraderTradePersonalDownload()).ProcessRequest(oTradeRequest, 1095);
        }

        #region Trade ticker
        public static string TradeTickerTextNext { get; set; }
        public static string TradeTickerTextPrv { get; set; }
        public static string Next { get; set; }
        public static string Prev { get; set; }
        public static string separatorVisibility { get; set; }
        public static string BackGroundColor { get; set; }
        #endregion
    }
}
