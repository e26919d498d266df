/*
 * Opens the trade and position windows from the menu and toolbar commands, keeping one window of
 * each type. Each command's getter builds its RelayCommand on first read and caches it in the
 * matching private field. The command either finds an open window of the requested type among the
 * application's windows or creates one, then shows it. The trade ticker goes through
 * LoadTradeTicker instead, which sets the startup location only on a newly created window and
 * shows it without activating it.
 */
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Trades and positions: the commands of the menu and toolbar items that open the trade windows.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Trade windows
        /// <summary>
        /// Backing fields of the commands; each stays null until its property is first read, and
        /// the same instance is returned from then on.
        /// </summary>
        private RelayCommand _SaudasCommand, _NetPositionScripWiseCommand, _NetPositionClientWiseCommand, _TradeTickerCommand, _TradeLimitCommand, _BowTradeLimitCommand, _TradeFeedCommand;
        public RelayCommand SaudasCommand { get { return _SaudasCommand ?? (_SaudasCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.Saudas_Admin>())); } }
        public RelayCommand NetPositionScripWiseCommand { get { return _NetPositionScripWiseCommand ?? (_NetPositionScripWiseCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.NetPositionScripWise>())); } }
        public RelayCommand NetPositionClientWiseCommand { get { return _NetPositionClientWiseCommand ?? (_NetPositionClientWiseCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.NetPositionClientWise>())); } }
        public RelayCommand TradeTickerCommand { get { return _TradeTickerCommand ?? (_TradeTickerCommand = new RelayCommand(e => LoadTradeTicker(WindowStartupLocation.CenterScreen))); } }
        public RelayCommand TradeLimitCommand { get { return _TradeLimitCommand ?? (_TradeLimitCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.TradeLimits>())); } }
        public RelayCommand BowTradeLimitCommand { get { return _BowTradeLimitCommand ?? (_BowTradeLimitCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.BowTradeLimit>())); } }
        public RelayCommand TradeFeedCommand { get { return _TradeFeedCommand ?? (_TradeFeedCommand = new RelayCommand(e => OpenTradeWindow<View.Trade.TradeFeed>())); } }

        /// <summary>
        /// A window already open is reused, so a second click brings it forward instead of opening
        /// a copy. Show also makes a hidden one visible again. Unlike ShowWindow, this sets no
        /// Owner and leaves WindowState as it is.
        /// </summary>
        private static void OpenTradeWindow<T>() where T : Window, new()
        {
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? new T();
            window.Show();
            window.Activate();
        }
        #endregion

        /// <summary>
        /// Shows the trade ticker, creating it on first use.
        /// </summary>
        public static void LoadTradeTicker(WindowStartupLocation location)
        {
            View.TradeTicker.TradeTicker window = Application.Current.Windows.OfType<View.TradeTicker.TradeTicker>().FirstOrDefault();
            // Only a window created here gets the startup location, which applies when a window is
            // first shown. An existing ticker keeps its place.
            if (window == null)
            {
                window = new View.TradeTicker.TradeTicker();
                window.WindowStartupLocation = location;
            }
            // No Activate follows, so a ticker that is already open is not brought to the front.
            window.Show();
        }
    }
}
