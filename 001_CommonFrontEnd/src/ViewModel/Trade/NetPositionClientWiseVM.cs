/*
 * Builds one row per client from the client-scrip positions in
 * MemoryManager.NetPositionCWDemoDict, summing quantities, values and profit and loss. The
 * collection is rebuilt when the user refreshes and each time UMSProcessor raises its client-wise
 * trade event. Details hands the selected client to NetPositionCWSWDetailsVM through a static
 * property and opens the details window.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Trade
{
    /// <summary>
    /// Client-wise net position: the client-scrip positions UMSProcessor keeps, summed per client
    /// (per trader for an admin). Details opens the selected client's scrips.
    /// </summary>
    public class NetPositionClientWiseVM : BaseViewModel
    {
        public ObservableCollection<NetPosition> NetPositionCWCollection { get; set; } = new ObservableCollection<NetPosition>();

        private NetPosition _SelectedRow;
        public NetPosition SelectedRow
        {
            get { return _SelectedRow; }
            set { _SelectedRow = value; NotifyPropertyChanged("SelectedRow"); }
        }

        private RelayCommand _RefreshCommand, _DetailsCommand, _SaveCommand;
        public RelayCommand RefreshCommand { get { return _RefreshCommand ?? (_RefreshCommand = new RelayCommand(e => Refresh())); } }
        public RelayCommand DetailsCommand { get { return _DetailsCommand ?? (_DetailsCommand = new RelayCommand(e => OpenDetails())); } }
        public RelayCommand SaveCommand { get { return _SaveCommand ?? (_SaveCommand = new RelayCommand(e => new View.Profiling.CustomNetPositionSave().Show())); } }

        /// <summary>
        /// Refresh goes through UiThread.Run because it clears and refills the bound collection.
        /// </summary>
        public NetPositionClientWiseVM()
        {
            UMSProcessor.OnTradeCWReceived += () => UiThread.Run(Refresh);
            Refresh();
        }

        public void Refresh()
        {
            NetPositionCWCollection.Clear();
            foreach (NetPosition row in ComputeClientWise(MemoryManager.NetPositionCWDemoDict.Values.OfType<NetPosition>()))
                NetPositionCWCollection.Add(row);
        }

        public static List<NetPosition> ComputeClientWise(IEnumerable<NetPosition> positions)
        {
            // The key includes TraderId, so one client traded under two traders gives two rows.
            // For example, client C1 with NetQty 10 in one scrip and -4 in another gives one row
            // with NetQty 6. Scrip fields and average rates keep their defaults in these rows.
            return positions.GroupBy(x => new { x.ClientId, x.ClientType, x.TraderId })
                .Select(g => new NetPosition
                {
                    ClientId = g.Key.ClientId,
                    ClientType = g.Key.ClientType,
                    TraderId = g.Key.TraderId,
                    BuyQty = g.Sum(x => x.BuyQty),
                    SellQty = g.Sum(x => x.SellQty),
                    NetQty = g.Sum(x => x.NetQty),
                    BuyValue = g.Sum(x => x.BuyValue),
                    SellValue = g.Sum(x => x.SellValue),
                    NetValue = g.Sum(x => x.NetValue),
                    RealPL = g.Sum(x => x.RealPL),
                    UnRealPL = g.Sum(x => x.UnRealPL),
                    NetPL = g.Sum(x => x.NetPL)
                }).OrderBy(x => x.ClientId).ToList();
        }

        private void OpenDetails()
        {
            if (SelectedRow == null)
                return;
            // The details view model filters its rows by this static value when it refreshes, so
            // it is set before the window opens.
            NetPositionCWSWDetailsVM.SelectedClientId = SelectedRow.ClientId;
            new View.Trade.NetPositionClientWiseDetails().Show();
        }
    }
}
