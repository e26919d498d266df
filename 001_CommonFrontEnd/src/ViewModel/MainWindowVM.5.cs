using System.Collections.Generic;
using System.Linq;
using System.Windows;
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

        /// <summary>
        /// Shows the trade ticker, creating it on first use.
        /// </summary>
        public static void LoadTradeTicker(WindowStartupLocation location)
        {
            View.TradeTicker.TradeTicker window = Application.Current.Windows.OfType<View.TradeTicker.TradeTicker>().FirstOrDefault();
            if (window == null)
            {
                window = new View.TradeTicker.TradeTicker();
                window.WindowStartupLocation = location;
            }
            window.Show();
        }
        #endregion
    }
}
