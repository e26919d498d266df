/*
 * Shows the auction market watch, one row per scrip in the auction master, sorted by ScripId_ca.
 * LoadTouchLine rebuilds every row from the master and from any market info already held in
 * objScripDetailsConDictAuction. After a logged-in load it sends the market-info query for the
 * first scrip and queues the rest. UpdateRow refreshes a single row later, when that scrip's info
 * arrives. The rows live in a static collection, so UpdateRow can run before the singleton exists.
 * AddInIntermediate hands the current selection to the intermediate window.
 */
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
        /// <summary>
        /// The singleton is created on first access, and its constructor runs LoadTouchLine, so the
        /// first GetInstance fills the rows and may already send queries.
        /// </summary>
        private static AuctionTouchLineVM _getInstance;
        public static AuctionTouchLineVM GetInstance
        {
            get { return _getInstance ?? (_getInstance = new AuctionTouchLineVM()); }
        }

        /// <summary>
        /// The collection is static so the static UpdateRow can reach it; TouchLineData exposes the
        /// same instance for binding.
        /// </summary>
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
                // Setting a row replaces the batch with that one row, and null empties it, so
                // AddInIntermediate then works on the single clicked row.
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
        /// Builds the rows from the auction master and the market info held for each scrip, and
        /// asks the exchange for the market info of every auction scrip (one after the other:
        /// MemberQuery.ProcessResponseAuc sends the next of TouchLineScripQueryList_Auction).
        /// </summary>
        public void LoadTouchLine()
        {
            // Row objects are rebuilt rather than reused, so Index always runs 0, 1, 2 … in
            // ScripId_ca order after each refresh.
            AucTouchLineData.Clear();
            int index = 0;
            foreach (AuctionScripMasterModel scrip in MainWindowVM.AuctionMaster.Values.OrderBy(x => x.ScripId_ca))
            {
                AuctionTouchLineModel row = new AuctionTouchLineModel();
                row.Index = index++;
                FillRow(row, scrip);
                AucTouchLineData.Add(row);
            }
            // Rows are still shown when logged out, but no query is sent; an empty master also
            // skips the queries, so scripCodes[0] is never read on an empty list.
            if (AucTouchLineData.Count == 0 || !Global.UtilityLoginDetails.GETInstance.IsLoggedIN)
                return;
            // This uses the same ordering as the row loop, so the queries go out in row order. The
            // first code is sent now and the rest are queued, e.g. codes A, B, C send A and queue
            // B, C.
            List<int> scripCodes = MainWindowVM.AuctionMaster.Values.OrderBy(x => x.ScripId_ca).Select(x => x.ScripCode_l).ToList();
            AuctionDetVM.TouchLineScripQueryList_Auction.AddRange(scripCodes.Skip(1));
            AuctionDetVM.AuctionMemberQueryBF(scripCodes[0]);
        }

        /// <summary>
        /// The market info of an auction scrip has come: its row shows it.
        /// </summary>
        public static void UpdateRow(int scripCode)
        {
            AuctionScripMasterModel scrip;
            if (!MainWindowVM.AuctionMaster.TryGetValue(scripCode, out scrip))
                return;
            // The row is found by ScripID, not by code, because FillRow copies ScripId_ca into
            // ScripID. A scrip added to the master after the last load has no row and is ignored.
            AuctionTouchLineModel row = AucTouchLineData.FirstOrDefault(x => x.ScripID == scrip.ScripId_ca);
            if (row != null)
                FillRow(row, scrip);
        }

        private static void FillRow(AuctionTouchLineModel row, AuctionScripMasterModel scrip)
        {
            row.ScripID = scrip.ScripId_ca;
            // Stored rates are divided by 100 and shown with two decimals, e.g. 12345 shows as
            // 123.45.
            row.FloorRate = string.Format("{0:0.00}", scrip.FloorPrice_l / 100.0);
            row.AucQTY = scrip.AuctionQty_l.ToString();
            if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction.ContainsKey(scrip.ScripCode_l))
            {
                var info = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction[scrip.ScripCode_l];
                row.CelingRate = string.Format("{0:0.00}", info.CeilPrice_l / 100.0);
                // When market info exists, its auction quantity replaces the master quantity set
                // just above.
                row.AucQTY = info.AuctionQty_l.ToString();
                row.ORate = info.CutoffRate_l == 0 ? string.Empty : string.Format("{0:0.00}", info.CutoffRate_l / 100.0);
                row.CumQTY = info.CumulativeQty_l.ToString();
                // The first entry of the best cut-off rates counts only when its offer quantity is
                // non-zero. Otherwise the lowest rate and total offer fields are blanked, so stale
                // values from an earlier fill do not remain.
                bool offered = info.DetBestCutOffRates_sa != null && info.DetBestCutOffRates_sa.Length > 0 && info.DetBestCutOffRates_sa[0].OfferQty_l != 0;
                row.LowestRate = offered ? string.Format("{0:0.00}", info.DetBestCutOffRates_sa[0].CutOffRate_l / 100.0) : string.Empty;
                row.TotOfferQTY = offered ? info.DetBestCutOffRates_sa[0].OfferQty_l.ToString() : string.Empty;
            }
        }

        private void AddInIntermediate()
        {
            if (SelectedValue == null || SelectedValue.Count == 0)
                return;
            AddinItermediateButtonEnabled = false;
            // An intermediate window that is already open is reused instead of opening a second
            // one. Its grid is loaded before Show, so it opens with the selection already in it.
            View.Auction.IntermediateforMarketWatch window = System.Windows.Application.Current.Windows.OfType<View.Auction.IntermediateforMarketWatch>().FirstOrDefault() ?? new View.Auction.IntermediateforMarketWatch();
            IntermediateforMarketWatchVM.GetInstance.LoadIntermediateDatagrid();
            window.Show();
        }
    }
}
