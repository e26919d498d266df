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
            if (Global.UtilityLoginDetails.GETInstance.Role.ToLower() == "admin")
                new Processor.Trade.TradeRequestProcessor(new Processor.Trade.AdminTradePersonalDownload()).ProcessRequest(oTradeRequest);
            else
                new Processor.Trade.TradeRequestProcessor(new Processor.Trade.TraderTradePersonalDownload()).ProcessRequest(oTradeRequest, 1095);
        }

        #region Trade windows
        private RelayCommand _SaudasCommand, _NetPositionScripWiseCommand, _NetPositionClientWiseCommand, _TradeTickerCommand, _TradeLimitCommand, _BowTradeLimitCommand, _TradeFeedCommand;
        public RelayCommand SaudasCommand { get { return _SaudasCommand ?? (_SaudasCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.Saudas_Admin>())); } }
        public RelayCommand NetPositionScripWiseCommand { get { return _NetPositionScripWiseCommand ?? (_NetPositionScripWiseCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.NetPositionScripWise>())); } }
        public RelayCommand NetPositionClientWiseCommand { get { return _NetPositionClientWiseCommand ?? (_NetPositionClientWiseCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.NetPositionClientWise>())); } }
        public RelayCommand TradeTickerCommand { get { return _TradeTickerCommand ?? (_TradeTickerCommand = new RelayCommand(e => LoadTradeTicker(WindowStartupLocation.CenterScreen))); } }
        public RelayCommand TradeLimitCommand { get { return _TradeLimitCommand ?? (_TradeLimitCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.TradeLimits>())); } }
        public RelayCommand BowTradeLimitCommand { get { return _BowTradeLimitCommand ?? (_BowTradeLimitCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.BowTradeLimit>())); } }
        public RelayCommand TradeFeedCommand { get { return _TradeFeedCommand ?? (_TradeFeedCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.TradeFeed>())); } }

        private static void OpenTradeWindow<T>() where T : Window, new()
        {
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? new T();
            window.Show();
            window.Activate();
        }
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
