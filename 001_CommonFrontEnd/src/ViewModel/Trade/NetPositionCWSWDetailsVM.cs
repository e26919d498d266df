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
    /// One client's positions scrip by scrip; the rows of all clients are kept in
    /// MemoryManager.ClientScripDetNetPosConDict for the position file. Square-off hands the selected
    /// row to fast order entry.
    /// </summary>
    public class NetPositionCWSWDetailsVM : BaseViewModel
    {
        /// <summary>
        /// Client whose details are shown, set by the client-wise window before it opens this one.
        /// </summary>
        public static string SelectedClientId { get; set; }

        public ObservableCollection<CWSWDetailPositionModel> CWSWDetailsCollection { get; set; } = new ObservableCollection<CWSWDetailPositionModel>();

        private CWSWDetailPositionModel _SelectedRow;
        public CWSWDetailPositionModel SelectedRow
        {
            get { return _SelectedRow; }
            set { _SelectedRow = value; NotifyPropertyChanged("SelectedRow"); }
        }

        private RelayCommand _SquareOffCommand;
        public RelayCommand SquareOffCommand { get { return _SquareOffCommand ?? (_SquareOffCommand = new RelayCommand(e => SquareOff())); } }

        public NetPositionCWSWDetailsVM()
        {
            UMSProcessor.OnTradeCWSWReceived += () => UiThread.Run(Refresh);
            Refresh();
        }

        public void Refresh()
        {
            CWSWDetailsCollection.Clear();
            foreach (CWSWDetailPositionModel row in StoreDetailRows())
            {
                if (string.IsNullOrEmpty(SelectedClientId) || row.ClientID == SelectedClientId)
                    CWSWDetailsCollection.Add(row);
            }
        }

        /// <summary>
        /// The detail rows of the client-wise positions, kept in
        /// MemoryManager.ClientScripDetNetPosConDict for the position file as each trade is stored.
        /// </summary>
        public static List<CWSWDetailPositionModel> StoreDetailRows()
        {
            List<CWSWDetailPositionModel> rows = new List<CWSWDetailPositionModel>();
            foreach (var item in MemoryManager.NetPositionCWDemoDict)
            {
                NetPosition position = item.Value as NetPosition;
                if (position == null)
                    continue;
                CWSWDetailPositionModel row = ToDetailRow<CWSWDetailPositionModel>(position);
                MemoryManager.ClientScripDetNetPosConDict.AddOrUpdate(item.Key, row, (k, old) => row);
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// A detail row from a position; rates are kept at four decimals by UMSProcessor.
        /// </summary>
        public static T ToDetailRow<T>(NetPosition position) where T : CWSWDetailPositionModel, new()
        {
            return new T
            {
                ClientID = position.ClientId,
                ClientType = position.ClientType,
                ScripCode = position.ScripCode,
                ScripId = position.ScripId,
                ScripName = position.ScripName,
                Segment = position.Segment,
                BuyQty = position.BuyQty,
                SellQty = position.SellQty,
                NetQty = position.NetQty,
                BuyValue = position.BuyValue,
                SellValue = position.SellValue,
                NetValue = position.NetValue,
                AvgBuyRateString = string.Format("{0:0.00}", position.AvgBuyRate / 10000),
                AvgSellRateString = string.Format("{0:0.00}", position.AvgSellRate / 10000),
                BEP = position.BEP,
                ISINNum = position.ISINNum,
                SettlementNo = position.SettlementNo,
                SettlementType = position.SettlementType
            };
        }

        private void SquareOff()
        {
            if (SelectedRow == null || SelectedRow.NetQty == 0)
                return;
            // A bought position is squared off by a sale, a sold one by a purchase.
            MainWindowVM.OpenFastOrderEntry().FastBuySellWindow(SelectedRow.NetQty > 0 ? "Sell" : "Buy");
            FastOrderEntryVM.GetInstance.PassByNetPositionClientWiseDetails(SelectedRow.ScripCode, SelectedRow);
        }
    }
}
