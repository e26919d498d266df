/*
 * Rolls the per-scrip, per-client positions in MemoryManager.NetPositionSWDemoDict into one row
 * per scrip code, optionally limited to one segment. Refresh runs at construction, on each
 * UMSProcessor scrip-wise trade event, on the refresh command and whenever the segment changes.
 * The rows are computed by the static ComputeScripWise, which does not touch the bound collection.
 * Details stores the selected scrip code in NetPositionScripWiseDetailsVM and opens its window,
 * where square-off is done.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Trade
{
    /// <summary>
    /// Scrip-wise net position: the positions UMSProcessor keeps per scrip and client, summed per
    /// scrip. Details opens the clients of the selected scrip; square-off goes through the details.
    /// </summary>
    public class NetPositionScripWiseVM : BaseViewModel
    {
        public ObservableCollection<NetPosition> NetPositionSWCollection { get; set; } = new ObservableCollection<NetPosition>();
        public List<string> Segments { get; } = new List<string> { "All", "Equity", "Derivative", "Currency", "Commodity", "Debt", "NEquity" };

        /// <summary>
        /// The default is set on the field rather than through the setter, so the Refresh in the
        /// constructor sees "All" without triggering a second Refresh.
        /// </summary>
        private string _SelectedSegment = "All";
        public string SelectedSegment
        {
            get { return _SelectedSegment; }
            // Changing the segment refreshes at once, so the grid follows the combo box without a
            // separate command.
            set { _SelectedSegment = value; NotifyPropertyChanged("SelectedSegment"); Refresh(); }
        }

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

        public NetPositionScripWiseVM()
        {
            // Refresh goes through UiThread.Run because it rebuilds the bound collection.
            UMSProcessor.OnTradeSWReceived += () => UiThread.Run(Refresh);
            Refresh();
        }

        /// <summary>
        /// Sums the scrip-client positions of each scrip into one row.
        /// </summary>
        public void Refresh()
        {
            // The rows are computed before Clear, so the grid is empty only while the new rows are
            // added.
            List<NetPosition> rows = ComputeScripWise(MemoryManager.NetPositionSWDemoDict.Values.OfType<NetPosition>(), SelectedSegment);
            NetPositionSWCollection.Clear();
            foreach (NetPosition row in rows)
                NetPositionSWCollection.Add(row);
        }

        public static List<NetPosition> ComputeScripWise(IEnumerable<NetPosition> positions, string segment)
        {
            // A null segment or "All" keeps every position. A position with no segment is kept
            // under any filter, so "Equity" keeps both Equity rows and rows with a null segment.
            return positions.Where(x => segment == null || segment == "All" || x.Segment == null || x.Segment == segment)
                .GroupBy(x => x.ScripCode)
                .Select(g =>
                {
                    // The first position of each code supplies the name, ISIN and segment, so all
                    // positions of one code are taken to share them.
                    NetPosition first = g.First();
                    NetPosition row = new NetPosition
                    {
                        ScripCode = g.Key,
                        ScripId = first.ScripId,
                        ScripName = first.ScripName,
                        ISINNum = first.ISINNum,
                        Segment = first.Segment,
                        BuyQty = g.Sum(x => x.BuyQty),
                        SellQty = g.Sum(x => x.SellQty),
                        BuyValue = g.Sum(x => x.BuyValue),
                        SellValue = g.Sum(x => x.SellValue),
                        RealPL = g.Sum(x => x.RealPL),
                        UnRealPL = g.Sum(x => x.UnRealPL),
                        NetValue = g.Sum(x => x.NetValue)
                    };
                    // NetQty is recomputed from the summed buy and sell quantities instead of
                    // summing each row's NetQty.
                    row.NetQty = row.BuyQty - row.SellQty;
                    // Each rate is weighted by its quantity. Rows of (rate 100, qty 10) and (rate
                    // 200, qty 30) give 7000 / 40 = 175. A zero total quantity gives 0 and avoids
                    // dividing by zero.
                    row.AvgBuyRate = row.BuyQty == 0 ? 0 : g.Sum(x => x.AvgBuyRate * x.BuyQty) / row.BuyQty;
                    row.AvgSellRate = row.SellQty == 0 ? 0 : g.Sum(x => x.AvgSellRate * x.SellQty) / row.SellQty;
                    // NetPL is derived from the summed realised and unrealised parts rather than
                    // summed directly.
                    row.NetPL = row.RealPL + row.UnRealPL;
                    return row;
                }).OrderBy(x => x.ScripCode).ToList();
        }

        private void OpenDetails()
        {
            if (SelectedRow == null)
                return;
            // The details view model filters by this static value when it refreshes, so it is set
            // before the window opens.
            NetPositionScripWiseDetailsVM.SelectedScripCode = SelectedRow.ScripCode;
            new View.Trade.NetPositionScripWiseDetails().Show();
        }
    }
}
