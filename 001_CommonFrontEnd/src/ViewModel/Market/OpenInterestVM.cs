/*
 * Keeps one open-interest row per contract code. The constructor first seeds rows from the
 * broadcast's scrip details that already carry a nonzero open interest. Each later open-interest
 * broadcast goes through UiThread.Run to Update on the window thread. Update finds or creates the
 * row, fills the contract's names from the derivative master only when the row is created, and
 * overwrites the three figures on every message.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BroadcastMaster;
using BroadcastReceiver;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.TWSBroadcast;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Open interest of the derivative contracts, one row a contract, updated by the broadcast.
    /// </summary>
    public class OpenInterestVM : BaseViewModel
    {
        /// <summary>
        /// Built on the first read of GetInstance; later reads return the same instance and so the
        /// same collection.
        /// </summary>
        private static OpenInterestVM _getInstance;
        public static OpenInterestVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new OpenInterestVM();
                return _getInstance;
            }
        }

        public ObservableCollection<OpenInterestModel> OpenInterestCollection { get; private set; }

        public OpenInterestVM()
        {
            OpenInterestCollection = new ObservableCollection<OpenInterestModel>();
            BroadcastProcessor.OnOpenInterest += oi => UiThread.Run(() => Update(oi));
            // What the broadcast brought before the window was opened.
            foreach (BroadcastReceiver.ScripDetails s in BroadcastMasterMemory.objScripDetailsConDict.Values.Where(x => x.OI != 0))
                Update(new OpenInterestBroadcast { ScripCode = s.ScripCode_l, OI = s.OI, OIValue = s.OIValue, ChangeInOI = s.ChangeInOI });
        }

        public void Update(OpenInterestBroadcast oi)
        {
            // Rows are found by a linear scan on the contract code, so a code seen again updates
            // its row instead of adding a second one.
            OpenInterestModel row = OpenInterestCollection.FirstOrDefault(x => x.SeriesCode == oi.ScripCode);
            if (row == null)
            {
                row = new OpenInterestModel { SeriesCode = oi.ScripCode };
                // A code missing from the derivative master still gets a row, but only SeriesCode
                // and the figures are set on it.
                if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(oi.ScripCode))
                {
                    DerivativeMaster contract = MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[oi.ScripCode];
                    row.SeriesID = contract.ScripId;
                    row.SeriesName = contract.InstrumentName;
                    row.Asset = contract.UnderlyingAsset;
                    row.InstrumentType = contract.InstrumentType;
                    row.CallPutFlag = contract.OptionType;
                    row.Segment = contract.Segment;
                }
                OpenInterestCollection.Add(row);
            }
            row.OI = oi.OI;
            row.ChangeInOI = oi.ChangeInOI;
            // The broadcast value comes in hundredths: 1234550 becomes 12345.50.
            row.OIValue = oi.OIValue / 100m;
        }
    }
}
