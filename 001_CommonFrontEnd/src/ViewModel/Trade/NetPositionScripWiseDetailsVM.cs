using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.ViewModel.Trade
{
    /// <summary>
    /// The clients' positions in one scrip; square-off hands the selected row to fast order entry.
    /// </summary>
    public class NetPositionScripWiseDetailsVM : BaseViewModel
    {
        /// <summary>
        /// Scrip whose details are shown, set by the scrip-wise window before it opens this one.
        /// </summary>
        public static long SelectedScripCode { get; set; }

        public ObservableCollection<ScripWiseDetailPositionModel> ScripWiseDetailsCollection { get; set; } = new ObservableCollection<ScripWiseDetailPositionModel>();

        private ScripWiseDetailPositionModel _SelectedRow;
        public ScripWiseDetailPositionModel SelectedRow
        {
            get { return _SelectedRow; }
            set { _SelectedRow = value; NotifyPropertyChanged("SelectedRow"); }
        }

        private RelayCommand _SquareOffCommand;
        public RelayCommand SquareOffCommand { get { return _SquareOffCommand ?? (_SquareOffCommand = new RelayCommand(e => SquareOff())); } }

        public NetPositionScripWiseDetailsVM()
        {
            UMSProcessor.OnTradeSWReceived += () => UiThread.Run(Refresh);
            Refresh();
        }

        public void Refresh()
        {
            ScripWiseDetailsCollection.Clear();
            foreach (NetPosition position in MemoryManager.NetPositionSWDemoDict.Values.OfType<NetPosition>().Where(x => x.ScripCode == SelectedScripCode))
                ScripWiseDetailsCollection.Add(NetPositionCWSWDetailsVM.ToDetailRow<ScripWiseDetailPositionModel>(position));
        }

        private void SquareOff()
        {
            if (SelectedRow == null || SelectedRow.NetQty == 0)
                return;
            // A bought position is squared off by a sale, a sold one by a purchase.
            MainWindowVM.OpenFastOrderEntry().FastBuySellWindow(SelectedRow.NetQty > 0 ? "Sell" : "Buy");
            FastOrderEntryVM.GetInstance.PassByNetPositionScripWiseDetails(SelectedRow.ScripCode, SelectedRow);
        }
    }
}
