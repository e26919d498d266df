using System.Collections.ObjectModel;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Trade
{
    /// <summary>
    /// Trade feed of an admin: every trader's trades as the admin trade download and the online
    /// admin trades bring them.
    /// </summary>
    public class TradeFeedVM : BaseViewModel
    {
        private static TradeFeedVM _getInstance;
        public static TradeFeedVM GetInstance
        {
            get { return _getInstance ?? (_getInstance = new TradeFeedVM()); }
        }

        public ObservableCollection<TradeUMS> TradeFeedCollection { get; set; } = new ObservableCollection<TradeUMS>();

        private RelayCommand _RequestCommand;
        /// <summary>
        /// Asks the server again for the day's trades.
        /// </summary>
        public RelayCommand RequestCommand { get { return _RequestCommand ?? (_RequestCommand = new RelayCommand(e => MainWindowVM.SendTradeRequest())); } }

        private TradeFeedVM()
        {
            foreach (object trade in MemoryManager.TradeMemoryConDict.Values)
                if (trade is TradeUMS)
                    TradeFeedCollection.Add((TradeUMS)trade);
            // The bound list changes on the window thread.
            MemoryManager.OnAD2TRTradeReceived += trade => UiThread.Run(() => TradeFeedCollection.Add(trade));
        }
    }
}
