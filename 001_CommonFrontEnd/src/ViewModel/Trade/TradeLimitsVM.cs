using CommonFrontEnd.Model.Trade;

namespace CommonFrontEnd.ViewModel.Trade
{
    /// <summary>
    /// Trade limits window: the trader's limits per segment (TradeLimitModel) and the group-wise
    /// limits behind them.
    /// </summary>
    class TradeLimitsVM : BaseViewModel
    {
        private static TradeLimitsVM _getInstance;
        public static TradeLimitsVM GetInstance
        {
            get { return _getInstance ?? (_getInstance = new TradeLimitsVM()); }
        }

        public TradeLimitModel TradeLimit { get; set; } = new TradeLimitModel();

        private RelayCommand _GroupWiseLimitsCommand;
        public RelayCommand GroupWiseLimitsCommand { get { return _GroupWiseLimitsCommand ?? (_GroupWiseLimitsCommand = new RelayCommand(e => new View.Trade.GroupWiseLimits().Show())); } }
    }
}
