/*
 * Keeps one shared trade-limits view model that fills the text fields of TradeLimitModel from the
 * limit memory Limit.g_Limit and from the log-on status array. Building the instance first
 * subscribes Refresh to TradeLimitProcessor.OnTradeLimitReceived. It then draws whatever limits
 * are already held and sends the two limit requests, so each later reply redraws the window
 * through that event. The refresh and group-wise commands are created on first read and kept.
 */
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Trade
{
    /// <summary>
    /// Trade limits window: the trader's limits per segment (TradeLimitModel) and the group-wise
    /// limits behind them.
    /// </summary>
    class TradeLimitsVM : BaseViewModel
    {
        /// <summary>
        /// Created on the first read of GetInstance and reused after that, so the constructor's
        /// event subscription is made once for that instance.
        /// </summary>
        private static TradeLimitsVM _getInstance;
        public static TradeLimitsVM GetInstance
        {
            get { return _getInstance ?? (_getInstance = new TradeLimitsVM()); }
        }

        public TradeLimitModel TradeLimit { get; set; } = new TradeLimitModel();

        private TradeLimitsVM()
        {
            // Subscribing before the requests go out means Refresh is already hooked up when their
            // replies raise the event.
            Processor.Trade.TradeLimitProcessor.OnTradeLimitReceived += Refresh;
            // Shows limits already in memory at once.
            Refresh();
            RequestLimits();
        }

        /// <summary>
        /// Asks the trading server for the trader's limits and group-wise limits; their replies
        /// update the limit memory and this window.
        /// </summary>
        public void RequestLimits()
        {
            Processor.Trade.TradeLimitProcessor.SendTradeLimitRequest();
            Processor.Trade.TradeLimitProcessor.SendGroupWiseLimitRequest();
        }

        /// <summary>
        /// Shows each segment's gross limits, its net value limit (the logon status) and the net
        /// value used (Limit.g_Limit: 0 equity, 1 derivatives, 2 currency).
        /// </summary>
        public void Refresh()
        {
            // Nothing is held yet, so every field keeps its previous text.
            if (Limit.g_Limit == null)
                return;
            // A segment is drawn only when the array reaches its index and holds an entry there,
            // so a two-entry array leaves the currency fields as they were.
            if (Limit.g_Limit.Length > 0 && Limit.g_Limit[0] != null)
            {
                TradeLimit.txtEqGrossBuy = Limit.g_Limit[0].GrossBuyLimit.ToString("0.00");
                TradeLimit.txtEqGrossSell = Limit.g_Limit[0].GrossSellLimit.ToString("0.00");
                TradeLimit.txtEqTotalNetValue = MainWindowVM.objLogOnStatus[0].NetValue.ToString("0.00");
                // Current net value is utilised buy minus utilised sell, so it goes negative when
                // more was sold: utilised buy 1500.5 and sell 2000 show as -499.50.
                TradeLimit.txtEqCurrentNetValue = (Limit.g_Limit[0].UtilisedGrossBuy - Limit.g_Limit[0].UtilisedGrossSell).ToString("0.00");
            }
            if (Limit.g_Limit.Length > 1 && Limit.g_Limit[1] != null)
            {
                TradeLimit.txtDerGrossBuy = Limit.g_Limit[1].GrossBuyLimit.ToString("0.00");
                TradeLimit.txtDerGrossSell = Limit.g_Limit[1].GrossSellLimit.ToString("0.00");
                TradeLimit.txtDerTotlNetValue = MainWindowVM.objLogOnStatus[1].NetValue.ToString("0.00");
                TradeLimit.txtDerCurNetValue = (Limit.g_Limit[1].UtilisedGrossBuy - Limit.g_Limit[1].UtilisedGrossSell).ToString("0.00");
            }
            if (Limit.g_Limit.Length > 2 && Limit.g_Limit[2] != null)
            {
                TradeLimit.txtCurrGrossBuy = Limit.g_Limit[2].GrossBuyLimit.ToString("0.00");
                TradeLimit.txtCurrGrossSell = Limit.g_Limit[2].GrossSellLimit.ToString("0.00");
                TradeLimit.txtCurrTotlNetValue = MainWindowVM.objLogOnStatus[2].NetValue.ToString("0.00");
                TradeLimit.txtCurrCurentNetValue = (Limit.g_Limit[2].UtilisedGrossBuy - Limit.g_Limit[2].UtilisedGrossSell).ToString("0.00");
            }
        }

        private RelayCommand _RefreshCommand;
        /// <summary>
        /// Refresh only sends requests; the fields change later, when a reply raises
        /// OnTradeLimitReceived.
        /// </summary>
        public RelayCommand RefreshCommand { get { return _RefreshCommand ?? (_RefreshCommand = new RelayCommand(e => RequestLimits())); } }

        private RelayCommand _GroupWiseLimitsCommand;
        /// <summary>
        /// Each click opens a new GroupWiseLimits window, and this code leaves earlier ones open.
        /// </summary>
        public RelayCommand GroupWiseLimitsCommand { get { return _GroupWiseLimitsCommand ?? (_GroupWiseLimitsCommand = new RelayCommand(e => new View.Trade.GroupWiseLimits().Show())); } }
    }
}
