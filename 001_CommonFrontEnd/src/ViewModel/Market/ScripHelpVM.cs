/*
 * Searches one segment's master dictionary at a time and fills that segment's collection with the
 * matches; the view shows only the grid whose visibility string reads Visible. Search runs when
 * the view-model is built, whenever the segment changes, and when SearchCommand fires; setting
 * SearchText alone does not search. Matches applies the same rule to every segment: empty text
 * lets everything through, otherwise it needs an exact scrip code or a case-insensitive piece of
 * the ID or name. Derivative and currency contracts are shaped by Contract, which formats the
 * strike; commodity rows are built inline.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The scrip help: the masters of a segment, narrowed to the scrips whose code, ID or name
    /// holds the text searched for.
    /// </summary>
    internal class ScripHelpVM : BaseViewModel
    {
        public List<string> Segments { get; private set; }

        /// <summary>
        /// Starts on Equity, so the first Search in the constructor lists the whole equity master.
        /// </summary>
        private string _selectedSegment = "Equity";
        public string SelectedSegment
        {
            get { return _selectedSegment; }
            set
            {
                // The four visibility properties depend on this value, so each is notified before
                // the grids are refilled for the new segment.
                _selectedSegment = value;
                NotifyPropertyChanged("SelectedSegment");
                NotifyPropertyChanged("EquityVisibility");
                NotifyPropertyChanged("DerivativeVisibility");
                NotifyPropertyChanged("CurrencyVisibility");
                NotifyPropertyChanged("CommodityVisibility");
                Search();
            }
        }

        /// <summary>
        /// The strings are names of WPF Visibility values. Exactly one of the four is Visible for a
        /// known segment, and none is for any other value.
        /// </summary>
        public string EquityVisibility { get { return SelectedSegment == "Equity" ? "Visible" : "Collapsed"; } }
        public string DerivativeVisibility { get { return SelectedSegment == "Derivative" ? "Visible" : "Collapsed"; } }
        public string CurrencyVisibility { get { return SelectedSegment == "Currency" ? "Visible" : "Collapsed"; } }
        public string CommodityVisibility { get { return SelectedSegment == "Commodity" ? "Visible" : "Collapsed"; } }

        private string _searchText = string.Empty;
        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; NotifyPropertyChanged("SearchText"); }
        }

        private string _searchCount = string.Empty;
        public string SearchCount
        {
            get { return _searchCount; }
            set { _searchCount = value; NotifyPropertyChanged("SearchCount"); }
        }

        public ObservableCollection<ScripHelpModel> EquityCollection { get; private set; }
        public ObservableCollection<ScripHelpZALVITRODerivativeCO> DerivativeCollection { get; private set; }
        public ObservableCollection<ScripHelpZALVITRODerivativeCO> CurrencyCollection { get; private set; }
        public ObservableCollection<ScripHelpZALVITRODerivativeCO> CommodityCollection { get; private set; }

        public RelayCommand SearchCommand { get; private set; }

        public ScripHelpVM()
        {
            Segments = new List<string> { "Equity", "Derivative", "Currency", "Commodity" };
            EquityCollection = new ObservableCollection<ScripHelpModel>();
            DerivativeCollection = new ObservableCollection<ScripHelpZALVITRODerivativeCO>();
            CurrencyCollection = new ObservableCollection<ScripHelpZALVITRODerivativeCO>();
            CommodityCollection = new ObservableCollection<ScripHelpZALVITRODerivativeCO>();
            SearchCommand = new RelayCommand(x => Search());
            Search();
        }

        private bool Matches(long code, string id, string name)
        {
            // Null text counts as empty, and surrounding spaces are trimmed before comparing.
            string text = (SearchText ?? string.Empty).Trim();
            // The code must match in full as text: "500" finds code 500 but not 5001. "AB", by
            // contrast, finds any ID or name that contains those letters in any case.
            return text.Length == 0 || code.ToString() == text
                || (id ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
                || (name ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public void Search()
        {
            // All four collections are cleared, so after a segment switch the hidden grids hold
            // nothing stale.
            EquityCollection.Clear();
            DerivativeCollection.Clear();
            CurrencyCollection.Clear();
            CommodityCollection.Clear();
            // A segment outside the four names leaves every grid empty and keeps SearchCount at
            // its previous value.
            if (SelectedSegment == "Equity")
            {
                foreach (ScripMaster s in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => Matches(x.ScripCode, x.ScripId, x.ScripName)))
                    EquityCollection.Add(new ScripHelpModel
                    {
                        SCID = s.ScripCode, ScripId = s.ScripId, ScripName = s.ScripName, GroupName = s.GroupName,
                        FaceValue = s.FaceValue, MarketLot = s.MarketLot, TickSize = s.TickSize, IsinCode = s.IsinCode,
                        InstrumentType = s.InstrumentType.ToString()
                    });
                SearchCount = EquityCollection.Count.ToString();
            }
            else if (SelectedSegment == "Derivative")
            {
                foreach (DerivativeMaster d in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Where(x => Matches(x.ContractTokenNum, x.ScripId, x.UnderlyingAsset)))
                    DerivativeCollection.Add(Contract(d.ContractTokenNum, d.ScripId, d.AssestTokenNum, d.InstrumentType, d.UnderlyingAsset, d.ExpiryDate, d.StrikePrice, d.OptionType, d.Precision, d.MinimumLotSize, d.TickSize, d.InstrumentName));
                SearchCount = DerivativeCollection.Count.ToString();
            }
            else if (SelectedSegment == "Currency")
            {
                foreach (CurrencyMasterBase d in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Where(x => Matches(x.ContractTokenNum, x.ScripId, x.UnderlyingAsset)))
                    CurrencyCollection.Add(Contract(d.ContractTokenNum, d.ScripId, d.AssestTokenNum, d.InstrumentType, d.UnderlyingAsset, d.ExpiryDate, d.StrikePrice, d.OptionType, d.Precision, d.MinimumLotSize, d.TickSize, d.InstrumentName));
                SearchCount = CurrencyCollection.Count.ToString();
            }
            else if (SelectedSegment == "Commodity")
            {
                // Commodity rows carry no strike, instrument type or tick size. The commodity's
                // description fills ScripID, and its asset fills the underlying.
                foreach (ZALVITROCommodityMasterBaseCO c in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Where(x => Matches(x.ScripCode, x.ScripDesc, x.Asset)))
                    CommodityCollection.Add(new ScripHelpZALVITRODerivativeCO { ContractTokenNum = c.ScripCode, ScripID = c.ScripDesc, UnderlyingAsset = c.Asset, ExpiryDate = c.Expiry, OptionType = c.OptionType, Precision = c.Precision, MinimumLotSize = c.MarketLot });
                SearchCount = CommodityCollection.Count.ToString();
            }
        }

        /// <summary>
        /// Turns the integer strike into a display string by dividing it by ten to the power of the
        /// precision: strike 150000 with precision 2 gives "1500.00". StrikePriceSort keeps the
        /// unscaled integer, so the column sorts by number and not by text.
        /// </summary>
        private static ScripHelpZALVITRODerivativeCO Contract(long token, string id, long asset, string instrumentType, string underlying, string expiry, long strike, string optionType, int precision, int lot, int tickSize, string instrumentName)
        {
            // Token and asset numbers are narrowed from long to int for the model.
            return new ScripHelpZALVITRODerivativeCO
            {
                ContractTokenNum = (int)token, ScripID = id, AssestTokenNum = (int)asset, InstrumentType = instrumentType,
                UnderlyingAsset = underlying, ExpiryDate = expiry, StrikePrice = string.Format("{0:0.00}", strike / Math.Pow(10, precision)),
                StrikePriceSort = (int)strike, OptionType = optionType, Precision = precision, MinimumLotSize = lot,
                TickSize = tickSize, InstrumentName = instrumentName
            };
        }
    }
}
