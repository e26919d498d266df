using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Auction;

namespace CommonFrontEnd.ViewModel.Auction
{
    /// <summary>
    /// Auction market watch (touchline): one row per auction scrip of the auction master, with the
    /// market info of the auction (best rate, cumulative and offered quantity) where it has come.
    /// The selected rows go to the intermediate window for a batch of offers.
    /// </summary>
    public class AuctionTouchLineVM : BaseViewModel
    {
        private static AuctionTouchLineVM _getInstance;
        public static AuctionTouchLineVM GetInstance
        {
            get { return _getInstance ?? (_getInstance = new AuctionTouchLineVM()); }
        }

        public static ObservableCollection<AuctionTouchLineModel> AucTouchLineData { get; set; } = new ObservableCollection<AuctionTouchLineModel>();

        public ObservableCollection<AuctionTouchLineModel> TouchLineData { get { return AucTouchLineData; } }

        /// <summary>
        /// Rows selected in the grid.
        /// </summary>
        public List<AuctionTouchLineModel> SelectedValue { get; set; } = new List<AuctionTouchLineModel>();

        private AuctionTouchLineModel _SelectedRow;
        public AuctionTouchLineModel SelectedRow
        {
            get { return _SelectedRow; }
            set
            {
                _SelectedRow = value;
                SelectedValue = value == null ? new List<AuctionTouchLineModel>() : new List<AuctionTouchLineModel> { value };
                NotifyPropertyChanged("SelectedRow");
            }
        }

        public int dgIndex { get; set; }

        private bool _AddinItermediateButtonEnabled = true;
        public bool AddinItermediateButtonEnabled
        {
            get { return _AddinItermediateButtonEnabled; }
            set { _AddinItermediateButtonEnabled = value; NotifyPropertyChanged("AddinItermediateButtonEnabled"); }
        }

        private RelayCommand _AddInIntermediateCommand, _RefreshCommand;
        public RelayCommand AddInIntermediateCommand { get { return _AddInIntermediateCommand ?? (_AddInIntermediateCommand = new RelayCommand(e => AddInIntermediate())); } }
        public RelayCommand RefreshCommand { get { return _RefreshCommand ?? (_RefreshCommand = new RelayCommand(e => LoadTouchLine())); } }

        private AuctionTouchLineVM()
        {
            LoadTouchLine();
        }

        /// <summary>
        /// Builds the rows from the auction master and the market info held for each scrip.
        /// </summary>
        public void LoadTouchLine()
        {
            AucTouchLineData.Clear();
            int index = 0;
            foreach (AuctionScripMasterModel scrip in MainWindowVM.AuctionMaster.Values.OrderBy(x => x.ScripId_ca))
            {
                AuctionTouchLineModel row = new AuctionTouchLineModel();
                row.Index = index++;
                row.ScripID = scrip.ScripId_ca;
                row.FloorRate = string.Format("{0:0.00}", scrip.FloorPrice_l / 100.0);
                row.AucQTY = scrip.AuctionQty_l.ToString();
                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction.ContainsKey(scrip.ScripCode_l))
                {
                    var info = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction[scrip.ScripCode_l];
                    row.CelingRate = string.Format("{0:0.00}", info.CeilPrice_l / 100.0);
                    row.AucQTY = info.AuctionQty_l.ToString();
                    row.ORate = info.CutoffRate_l == 0 ? string.Empty : string.Format("{0:0.00}", info.CutoffRate_l / 100.0);
                    row.CumQTY = info.CumulativeQty_l.ToString();
                }
                AucTouchLineData.Add(row);
            }
        }

        private void AddInIntermediate()
        {
            if (SelectedValue == null || SelectedValue.Count == 0)
                return;
            AddinItermediateButtonEnabled = false;
            View.Auction.IntermediateforMarketWatch window = System.Windows.Application.Current.Windows.OfType<View.Auction.IntermediateforMarketWatch>().FirstOrDefault() ?? new View.Auction.IntermediateforMarketWatch();
            IntermediateforMarketWatchVM.GetInstance.LoadIntermediateDatagrid();
            window.Show();
        }
    }
}
