/*
 * Two singleton view-models each hold one detail record for a details window and fill it through
 * Show. ScripInfoVM looks the code up in the equity master and copies its fields, book-closure and
 * ex-dividend dates included, into a ScripHelpModel. ScripInfo2VM looks the code up in the
 * derivative master only and formats the strike the way ScripHelpVM does. Show returns false when
 * the code is absent and leaves the record shown before unchanged.
 */
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The details of one scrip from the masters (ScripInfo window).
    /// </summary>
    internal class ScripInfoVM : BaseViewModel
    {
        /// <summary>
        /// Built on the first read; later reads return the same instance, so the window shows
        /// whatever Show set last.
        /// </summary>
        private static ScripInfoVM _getInstance;
        public static ScripInfoVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new ScripInfoVM();
                return _getInstance;
            }
        }

        private ScripHelpModel _scrip;
        public ScripHelpModel Scrip
        {
            get { return _scrip; }
            set { _scrip = value; NotifyPropertyChanged("Scrip"); }
        }

        public bool Show(long scripCode)
        {
            if (!MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(scripCode))
                return false;
            ScripMaster s = MasterSharedMemory.objMastertxtDictBaseZALVITRO[scripCode];
            // Assigning a new model through the setter raises Scrip's change notice, so the whole
            // record rebinds at once.
            Scrip = new ScripHelpModel
            {
                SCID = s.ScripCode, ScripId = s.ScripId, ScripName = s.ScripName, GroupName = s.GroupName, FaceValue = s.FaceValue,
                MarketLot = s.MarketLot, TickSize = s.TickSize, IsinCode = s.IsinCode, InstrumentType = s.InstrumentType.ToString(),
                BcStartDate = s.BcStartDate, BcEndDate = s.BcEndDate, ExDivDate = s.ExDivDate
            };
            return true;
        }
    }

    /// <summary>
    /// The details of one derivative, currency or commodity contract (ScripInfo2 window).
    /// </summary>
    public class ScripInfo2VM : BaseViewModel
    {
        private static ScripInfo2VM _getInstance;
        public static ScripInfo2VM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new ScripInfo2VM();
                return _getInstance;
            }
        }

        private ScripHelpZALVITRODerivativeCO _contract;
        public ScripHelpZALVITRODerivativeCO Contract
        {
            get { return _contract; }
            set { _contract = value; NotifyPropertyChanged("Contract"); }
        }

        public bool Show(long scripCode)
        {
            DerivativeMaster d;
            // Only the derivative master is searched, so a code present only in another master
            // makes Show return false.
            if (!MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out d))
                return false;
            // The strike is divided by ten to the power of the contract's precision: 2500 with
            // precision 2 shows "25.00".
            Contract = new ScripHelpZALVITRODerivativeCO
            {
                ContractTokenNum = (int)d.ContractTokenNum, ScripID = d.ScripId, UnderlyingAsset = d.UnderlyingAsset,
                InstrumentType = d.InstrumentType, ExpiryDate = d.ExpiryDate, OptionType = d.OptionType,
                StrikePrice = string.Format("{0:0.00}", d.StrikePrice / System.Math.Pow(10, d.Precision)),
                MinimumLotSize = d.MinimumLotSize, TickSize = d.TickSize, InstrumentName = d.InstrumentName
            };
            return true;
        }
    }
}
