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
