using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Trade
{
    /// <summary>
    /// The trades window (Saudas_Admin): the day's trades from MemoryManager.TradeMemoryConDict in
    /// arrival order, added as they come; Save opens the trade file settings.
    /// </summary>
    public class AdminTradeViewVM : BaseViewModel
    {
        /// <summary>
        /// Set while the BOW trades are being synchronised with the orders.
        /// </summary>
        public static bool BowTradeSyncFlag { get; set; }

        public static ObservableCollection<TradeUMS> TradeViewDataCollection { get; set; } = new ObservableCollection<TradeUMS>();

        private static AdminTradeViewVM _getInstance;
        public static AdminTradeViewVM GetInstance
        {
            get { return _getInstance ?? (_getInstance = new AdminTradeViewVM()); }
        }

        public ObservableCollection<TradeUMS> Trades { get { return TradeViewDataCollection; } }
        public List<string> Segments { get; } = new List<string> { "All", "Equity", "Derivative", "Currency", "Commodity", "Debt", "NEquity" };
        public string SelectedSegment { get; set; } = "All";

        private string _TradeCountText;
        public string TradeCountText
        {
            get { return _TradeCountText; }
            set { _TradeCountText = value; NotifyPropertyChanged("TradeCountText"); }
        }

        private RelayCommand _SaveCommand, _RefreshCommand;
        public RelayCommand SaveCommand { get { return _SaveCommand ?? (_SaveCommand = new RelayCommand(e => new View.Profiling.CustomFileSaveSetting().Show())); } }
        public RelayCommand RefreshCommand { get { return _RefreshCommand ?? (_RefreshCommand = new RelayCommand(e => LoadTrades())); } }

        private AdminTradeViewVM()
        {
            // The bound list changes on the window thread.
            MemoryManager.OnTradeUMSRecieved += count => UiThread.Run(LoadTrades);
            LoadTrades();
        }

        /// <summary>
        /// Adds the trades stored since the last call; slots are numbered in arrival order.
        /// </summary>
        public void LoadTrades()
        {
            for (int slot = TradeViewDataCollection.Count; MemoryManager.TradeMemoryConDict.ContainsKey(slot); slot++)
            {
                TradeUMS trade = MemoryManager.TradeMemoryConDict[slot] as TradeUMS;
                if (trade != null)
                    TradeViewDataCollection.Add(trade);
            }
            TradeCountText = string.Format("Trades: {0}", TradeViewDataCollection.Count);
        }
    }
}
