/*
 * Backs the ScripInfo3 window with bindable details of one scrip. The data comes either from the
 * commodity master collections in MasterSharedMemory or from an EGR security dictionary that the
 * constructor loads from a SQLite table. The view is filled through SetDataCommodityCO (with
 * SetDataCommoditySPD adding spread fields) or through SetDataEGR. Each fill clears the data
 * fields, sets captions and visibility strings for its kind, then copies and formats values into
 * properties whose setters raise PropertyChanged. The same properties carry different data per
 * kind, which the caption properties name. The window reference, data access layer and EGR
 * dictionary are static, and GetInstance lazily keeps one shared instance.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand through NotifyPropertyChanged, which every setter
    /// calls with a literal name; renaming a property without renaming its string would stop that
    /// binding from updating.
    /// </summary>
    class ScripInfo3VM : INotifyPropertyChanged
    {
        #region Private property
        /// <summary>
        /// Backing fields for the displayed values. The string fields receive text already
        /// formatted by the SetData methods (dates as dd-MM-yyyy, prices with two decimals), while
        /// the int and long fields receive numbers as read or parsed.
        /// </summary>
        private string _ProductType;
        private string _Asset;
        private string _Expiry;
        private string _StrikePrice;
        private string _OptionType;
        private string _Scripcode;
        private string _ContractName;
        private string _AssetGroup;
        private int _Quoteqty;
        private string _QuoteUnit;
        private int _TradableLot;
        private string _TradingUnit;
        /// <summary>
        /// Holds the value behind the TickSize property; the field and property names differ, so a
        /// search for one will not find the other.
        /// </summary>
        private string _TickSizee;
        private string _ScripDescription;
        private string _TenderStartDate;
        private string _TenderEndDate;
        private string _DeliveryStartDate;
        private string _DeliveryEndDate;
        private int _DeliveryMechanism;
        private int _DeliveryWeight;
        private string _DeliveryUnit;
        private string _SpreadContractLeg1;
        private string _SpreadContractLeg2;
        private int _CapacityGroupID;
        private int _AllowedDeviationQTY;
        private string _Multiplier;
        private int _BasePrice;
        private string _AssetDescription;
        private long _ContractTokenNum_Leg1;
        private long _ContractTokenNum_Leg2;
        private long _NTAScripCode;
        private int _StrategyId;
        private int _NoofLegsinStrategy;
        private string _Eligibility;
        /// <summary>
        /// Visibility switches kept as strings; the SetData methods in this class write only
        /// "Visible" or "Collapsed", the names of the WPF Visibility values.
        /// </summary>
        private string _SPDVisible;
        private string _COVisible;
        private string _AllowDeviationVisible;
        private string _TradableLotVisible;
        private string _DeliveryUnitVisible;
        private string _ProductSymbolVisible;
        private string _CapacityGroupIDVisible;
        /// <summary>
        /// Caption texts for the shared data fields. Because the same data properties carry
        /// different meanings for commodity and EGR scrips, these captions are what tell the user
        /// which meaning applies.
        /// </summary>
        private string _ProductTypeLable;
        private string _AssetLable;
        private string _ContractNameLable;
        private string _ExpiryLable;
        private string _OptionTypeLable;
        private string _ScripCodeLable;
        private string _AssetGroupLable;
        private string _StrikePriceLabel;
        private string _TenderstartdateLable;
        private string _TenderenddateLable;
        private string _ScripdescriptionLable;
        private string _DeliverymechanismLable;
        private string _MultiplierLable;
        private string _QuoteQtyLabel;
        private string _QuoteUnitLabel;
        private string _DeliveryWeightLable;
        /// <summary>
        /// Static reference to the ScripInfo3 window, found by type among the open application
        /// windows; it is null if no such window was open when it was last looked up.
        /// </summary>
        private static ScripInfo3 mWindow;
        private RelayCommand _myLocationChanged;

        #endregion Private property


        #region Public property
        /// <summary>
        /// Static data access layer shared by every instance; each constructor call replaces it
        /// with a new one and calls Connect on it.
        /// </summary>
        public static CommonFrontEnd.SharedMemories.DataAccessLayer oDataAccessLayerScripInfo;
        /// <summary>
        /// EGR securities keyed by SecurityCode widened to long, filled by GetEGRDataFromDatabse
        /// and read by SetDataEGR. Being static, it is replaced for every instance whenever any new
        /// instance loads data.
        /// </summary>
        public static Dictionary<long, ScripHelpModel> objEGRDataBaseZALVITRO;

        /// <summary>
        /// Each property below stores the value and raises PropertyChanged with its own name on
        /// every set, even when the value is unchanged, so bound controls refresh on each
        /// assignment.
        /// </summary>
        public string ProductType
        {
            get
            {
                return _ProductType;
            }
            set
            {
                _ProductType = value;
                NotifyPropertyChanged("ProductType");
            }
        }

        public string Asset
        {
            get
            {
                return _Asset;
            }
            set
            {
                _Asset = value;
                NotifyPropertyChanged("Asset");
            }
        }

        public string Expiry
        {
            get
            {
                return _Expiry;
            }
            set
            {
                _Expiry = value;
                NotifyPropertyChanged("Expiry");
            }
        }
        public string StrikePrice
        {
            get
            {
                return _StrikePrice;
            }
            set
            {
                _StrikePrice = value;
                NotifyPropertyChanged("StrikePrice");
            }
        }
        public string OptionType
        {
            get
            {
                return _OptionType;
            }
            set
            {
                _OptionType = value;
                NotifyPropertyChanged("OptionType");
            }
        }
        public string Scripcode
        {
            get
            {
                return _Scripcode;
            }
            set
            {
                _Scripcode = value;
                NotifyPropertyChanged("Scripcode");
            }
        }
        public string ContractName
        {
            get
            {
                return _ContractName;
            }
            set
            {
                _ContractName = value;
                NotifyPropertyChanged("ContractName");
            }
        }
        public string AssetGroup
        {
            get
            {
                return _AssetGroup;
            }
            set
            {
                _AssetGroup = value;
                NotifyPropertyChanged("AssetGroup");
            }
        }
        public int Quoteqty
        {
            get
            {
                return _Quoteqty;
            }
            set
            {
                _Quoteqty = value;
                NotifyPropertyChanged("Quoteqty");
            }
        }
        public string QuoteUnit
        {
            get
            {
                return _QuoteUnit;
            }
            set
            {
                _QuoteUnit = value;
                NotifyPropertyChanged("QuoteUnit");
            }
        }
        public int TradableLot
        {
            get
            {
                return _TradableLot;
            }
            set
            {
                _TradableLot = value;
                NotifyPropertyChanged("TradableLot");
            }
        }
        public string TradingUnit
        {
            get
            {
                return _TradingUnit;
            }
            set
            {
                _TradingUnit = value;
                NotifyPropertyChanged("TradingUnit");
            }
        }
        /// <summary>
        /// Exposed as TickSize but stored in _TickSizee. Commodity scrips show it divided by 100
        /// with two decimals; EGR scrips show the raw double as text.
        /// </summary>
        public string TickSize
        {
            get
            {
                return _TickSizee;
            }
            set
            {
                _TickSizee = value;
                NotifyPropertyChanged("TickSize");
            }
        }
        public string ScripDescription
        {
            get { return _ScripDescription; }
            set
            {
                _ScripDescription = value;
                NotifyPropertyChanged("ScripDescription");
            }
        }
        public string TenderStartDate
        {
            get
            {
                return _TenderStartDate;
            }
            set
            {
                _TenderStartDate = value;
                NotifyPropertyChanged("TenderStartDate");
            }
        }
        public string TenderEndDate
        {
            get
            {
                return _TenderEndDate;
            }
            set
            {
                _TenderEndDate = value;
                NotifyPropertyChanged("TenderEndDate");
            }
        }
        public string DeliveryStartDate
        {
            get
            {
                return _DeliveryStartDate;
            }
            set
            {
                _DeliveryStartDate = value;
                NotifyPropertyChanged("DeliveryStartDate");
            }
        }
        public string DeliveryEndDate
        {
            get
            {
                return _DeliveryEndDate;
            }
            set
            {
                _DeliveryEndDate = value;
                NotifyPropertyChanged("DeliveryEndDate");
            }
        }
        /// <summary>
        /// DeliveryMechanism and DeliveryWeight are ints; for EGR securities they hold the parsed
        /// settlement cycle and tradable lot size, with 0 when that text is not an integer.
        /// </summary>
        public int DeliveryMechanism
        {
            get { return _DeliveryMechanism; }
            set
            {
                _DeliveryMechanism = value;
                NotifyPropertyChanged("DeliveryMechanism");
            }
        }
        public int DeliveryWeight
        {
            get { return _DeliveryWeight; }
            set
            {
                _DeliveryWeight = value;
                NotifyPropertyChanged("DeliveryWeight");
            }
        }
        public string DeliveryUnit
        {
            get { return _DeliveryUnit; }
            set
            {
                _DeliveryUnit = value;
                NotifyPropertyChanged("DeliveryUnit");
            }
        }
        public string SpreadContractLeg1
        {
            get
            {
                return _SpreadContractLeg1;
            }
            set
            {
                _SpreadContractLeg1 = value;
                NotifyPropertyChanged("SpreadContractLeg1");
            }
        }
        public string SpreadContractLeg2
        {
            get
            {
                return _SpreadContractLeg2;
            }
            set
            {
                _SpreadContractLeg2 = value;
                NotifyPropertyChanged("SpreadContractLeg2");
            }
        }
        public int CapacityGroupID
        {
            get { return _CapacityGroupID; }
            set
            {
                _CapacityGroupID = value;
                NotifyPropertyChanged("CapacityGroupID");
            }
        }
        public int AllowedDeviationQTY
        {
            get { return _AllowedDeviationQTY; }
            set
            {
                _AllowedDeviationQTY = value;
                NotifyPropertyChanged("AllowedDeviationQTY");
            }
        }
        public string Multiplier
        {
            get
            {
                return _Multiplier;
            }
            set
            {
                _Multiplier = value;
                NotifyPropertyChanged("Multiplier");
            }
        }
        public int BasePrice
        {
            get
            {
                return _BasePrice;
            }
            set
            {
                _BasePrice = value;
                NotifyPropertyChanged("BasePrice");
            }
        }
        public string AssetDescription
        {
            get
            {
                return _AssetDescription;
            }
            set
            {
                _AssetDescription = value;
                NotifyPropertyChanged("AssetDescription");
            }
        }
        /// <summary>
        /// Leg token numbers come from the commodity spread collection and are written only when
        /// the scrip code has an entry there.
        /// </summary>
        public long ContractTokenNum_Leg1
        {
            get
            {
                return _ContractTokenNum_Leg1;
            }
            set
            {
                _ContractTokenNum_Leg1 = value;
                NotifyPropertyChanged("ContractTokenNum_Leg1");
            }
        }
        public long ContractTokenNum_Leg2
        {
            get
            {
                return _ContractTokenNum_Leg2;
            }
            set
            {
                _ContractTokenNum_Leg2 = value;
                NotifyPropertyChanged("ContractTokenNum_Leg2");
            }
        }
        /// <summary>
        /// NTAScripCode, StrategyId and NoofLegsinStrategy are written only by SetDataCommoditySPD
        /// and are not reset by ClearField.
        /// </summary>
        public long NTAScripCode
        {
            get
            {
                return _NTAScripCode;
            }
            set
            {
                _NTAScripCode = value;
                NotifyPropertyChanged("NTAScripCode");
            }
        }
        public int StrategyId
        {
            get
            {
                return _StrategyId;
            }
            set
            {
                _StrategyId = value;
                NotifyPropertyChanged("StrategyId");
            }
        }
        public int NoofLegsinStrategy
        {
            get
            {
                return _NoofLegsinStrategy;
            }
            set
            {
                _NoofLegsinStrategy = value;
                NotifyPropertyChanged("NoofLegsinStrategy");
            }
        }
        public string Eligibility
        {
            get
            {
                return _Eligibility;
            }
            set
            {
                _Eligibility = value;
                NotifyPropertyChanged("Eligibility");
            }
        }
        /// <summary>
        /// Within this class SPDVisible is set only to Collapsed, by both the commodity and the EGR
        /// fill.
        /// </summary>
        public string SPDVisible
        {
            get
            {
                return _SPDVisible;
            }
            set
            {
                _SPDVisible = value;
                NotifyPropertyChanged("SPDVisible");
            }
        }
        public string COVisible
        {
            get
            {
                return _COVisible;
            }
            set
            {
                _COVisible = value;
                NotifyPropertyChanged("COVisible");
            }
        }
        public string AllowDeviationVisible
        {
            get { return _AllowDeviationVisible; }
            set
            {
                _AllowDeviationVisible = value;
                NotifyPropertyChanged("AllowDeviationVisible");
            }
        }
        public string TradableLotVisible
        {
            get { return _TradableLotVisible; }
            set
            {
                _TradableLotVisible = value;
                NotifyPropertyChanged("TradableLotVisible");
            }
        }
        public string DeliveryUnitVisible
        {
            get { return _DeliveryUnitVisible; }
            set
            {
                _DeliveryUnitVisible = value;
                NotifyPropertyChanged("DeliveryUnitVisible");
            }
        }
        public string ProductSymbolVisible
        {
            get { return _ProductSymbolVisible; }
            set
            {
                _ProductSymbolVisible = value;
                NotifyPropertyChanged("ProductSymbolVisible");
            }
        }
        public string CapacityGroupIDVisible
        {
            get { return _CapacityGroupIDVisible; }
            set
            {
                _CapacityGroupIDVisible = value;
                NotifyPropertyChanged("CapacityGroupIDVisible");
            }
        }

        public string ProductTypeLable
        {
            get { return _ProductTypeLable; }
            set
            {
                _ProductTypeLable = value;
                NotifyPropertyChanged("ProductTypeLable");
            }
        }
        public string AssetLable
        {
            get { return _AssetLable; }
            set
            {
                _AssetLable = value;
                NotifyPropertyChanged("AssetLable");
            }
        }
        public string ContractNameLable
        {
            get { return _ContractNameLable; }
            set
            {
                _ContractNameLable = value;
                NotifyPropertyChanged("ContractNameLable");
            }
        }
        public string ExpiryLable
        {
            get { return _ExpiryLable; }
            set
            {
                _ExpiryLable = value;
                NotifyPropertyChanged("ExpiryLable");
            }
        }
        public string OptionTypeLable
        {
            get { return _OptionTypeLable; }
            set
            {
                _OptionTypeLable = value;
                NotifyPropertyChanged("OptionTypeLable");
            }
        }
        public string ScripCodeLable
        {
            get { return _ScripCodeLable; }
            set
            {
                _ScripCodeLable = value;
                NotifyPropertyChanged("ScripCodeLable");
            }
        }
        public string AssetGroupLable
        {
            get { return _AssetGroupLable; }
            set
            {
                _AssetGroupLable = value;
                NotifyPropertyChanged("AssetGroupLable");
            }
        }
        public string StrikePriceLabel
        {
            get { return _StrikePriceLabel; }
            set
            {
                _StrikePriceLabel = value;
                NotifyPropertyChanged("StrikePriceLabel");
            }
        }
        public string TenderstartdateLable
        {
            get { return _TenderstartdateLable; }
            set
            {
                _TenderstartdateLable = value;
                NotifyPropertyChanged("TenderstartdateLable");
            }
        }
        public string TenderenddateLable
        {
            get { return _TenderenddateLable; }
            set
            {
                _TenderenddateLable = value;
                NotifyPropertyChanged("TenderenddateLable");
            }
        }
        public string ScripdescriptionLable
        {
            get { return _ScripdescriptionLable; }
            set
            {
                _ScripdescriptionLable = value;
                NotifyPropertyChanged("ScripdescriptionLable");
            }
        }
        public string DeliverymechanismLable
        {
            get { return _DeliverymechanismLable; }
            set
            {
                _DeliverymechanismLable = value;
                NotifyPropertyChanged("DeliverymechanismLable");
            }
        }
        public string MultiplierLable
        {
            get { return _MultiplierLable; }
            set
            {
                _MultiplierLable = value;
                NotifyPropertyChanged("MultiplierLable");
            }
        }
        public string QuoteQtyLabel
        {
            get { return _QuoteQtyLabel; }
            set
            {
                _QuoteQtyLabel = value;
                NotifyPropertyChanged("QuoteQtyLabel");
            }
        }
        public string QuoteUnitLabel
        {
            get { return _QuoteUnitLabel; }
            set
            {
                _QuoteUnitLabel = value;
                NotifyPropertyChanged("QuoteUnitLabel");
            }
        }
        public string DeliveryWeightLable
        {
            get { return _DeliveryWeightLable; }
            set
            {
                _DeliveryWeightLable = value;
                NotifyPropertyChanged("DeliveryWeightLable");
            }
        }
        /// <summary>
        /// Built once on first read and then reused, so bindings keep the same command object; on
        /// execute it passes the command parameter to CommonFunctions.SetWindowsLocation.
        /// </summary>
        public RelayCommand myLocationChanged
        {
            get
            {
                if (_myLocationChanged == null)
                {
                    _myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e));
                }

                return _myLocationChanged;
            }
        }
        private RelayCommand _CloseOnEscape;
        /// <summary>
        /// Lazily created like myLocationChanged; executing it runs CloseOnEscape_Click with the
        /// command parameter, which that method does not use.
        /// </summary>
        public RelayCommand CloseOnEscape
        {
            get
            {
                if (_CloseOnEscape == null)
                {
                    _CloseOnEscape = new RelayCommand((e) => CloseOnEscape_Click(e));
                }

                return _CloseOnEscape;
            }
        }
        #endregion Public property

        #region Constructor

        /// <summary>
        /// Finds the window, creates and connects the data layer, then loads the EGR dictionary, in
        /// that order, since GetEGRDataFromDatabse uses the data layer. Each call resets all three
        /// static fields, so creating a second instance reloads the dictionary for every instance.
        /// </summary>
        public ScripInfo3VM()
        {
            // Takes the first ScripInfo3 among the open windows, or null if none is open yet.
            mWindow = Application.Current.Windows.OfType<ScripInfo3>().FirstOrDefault();
            oDataAccessLayerScripInfo = new DataAccessLayer();
            // Connect runs before the load, and GetEGRDataFromDatabse then opens and closes the
            // connection itself around its query.
            oDataAccessLayerScripInfo.Connect();
            GetEGRDataFromDatabse();
        }
        #endregion Constructor

        #region Close E

        private static ScripInfo3VM _getInstance;
        /// <summary>
        /// Creates the instance on first read, which also runs the constructor's database load, and
        /// returns the same instance afterwards. The constructor stays public, so other code can
        /// still make separate instances that overwrite the static fields.
        /// </summary>
        public static ScripInfo3VM GetInstance
        {
            get
            {
                if (_getInstance == null)
                {
                    _getInstance = new ScripInfo3VM();
                }

                return _getInstance;
            }
        }
        /// <summary>
        /// Escape handler. When the window is showing, it clears the main window's scrip-info flag,
        /// saves the window position and hands control back to the owner. It then removes the
        /// window's name through CommonFunctions.RemoveFromWindowsDict and hides the window. Hiding
        /// rather than closing keeps the window and this view model for the next display.
        /// </summary>
        private void CloseOnEscape_Click(object e)
        {
            // Does nothing when the window is already hidden, so a repeated Escape has no effect.
            if (mWindow.IsVisible)
            {
                MainWindowVM.ScripInfoFlag = false;
                // Refreshes the stored window reference from the open windows before the position
                // is saved and the owner is handled.
                mWindow = Application.Current.Windows.OfType<ScripInfo3>().FirstOrDefault();
                // Saves the window position through the same helper that myLocationChanged calls.
                CommonFunctions.SetWindowsLocation(mWindow);
                // Re-enables, focuses and activates the owner before this window hides, so the
                // owner can take input again; a window without an owner skips this.
                if (mWindow.Owner != null)
                {
                    mWindow.Owner.IsEnabled = true;
                    mWindow.Owner.Focus();
                    mWindow.Owner.Activate();
                }
                // The null-conditional calls pass null to RemoveFromWindowsDict and skip Hide when
                // the re-lookup found no window.
                CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
                mWindow?.Hide();
                // Focus is moved to the main window last, after the hide.
                MainWindowVM.FocusOnMainWindow();
            }
        }
        #endregion 

        #region set Data
        /// <summary>
        /// Fills the view for a commodity scrip. It clears the data fields, shows the
        /// commodity-only rows and sets commodity captions. Then, when the code is in the commodity
        /// master and has more than six characters, it copies and formats the master record. A code
        /// that fails either check leaves the cleared fields under the new captions.
        /// </summary>
        internal void SetDataCommodityCO(int scripcode)
        {
            ClearField();
            // All commodity rows are made visible here except the spread section, whose SPDVisible
            // is collapsed further down only when the master holds the code.
            COVisible = "Visible";
            AllowDeviationVisible = "Visible";
            TradableLotVisible = "Visible";
            DeliveryUnitVisible = "Visible";
            ProductSymbolVisible = "Visible";
            CapacityGroupIDVisible = "Visible";
            ProductTypeLable = "Product Type";
            // Leading spaces in some captions are part of the displayed text.
            AssetLable = "  Asset";
            ContractNameLable = "Contract Name";
            ExpiryLable = "Expiry";
            OptionTypeLable = "Option Type";
            ScripCodeLable = "Scrip Code";
            AssetGroupLable = "Asset Group";
            StrikePriceLabel = "Strike Price";
            TenderstartdateLable = "Tender Start Date";
            TenderenddateLable = "Tender End Date";
            ScripdescriptionLable = "Scrip description";
            DeliverymechanismLable = "  Delivery mechanism";
            MultiplierLable = "Multiplier (Calculated)";
            QuoteQtyLabel = "Quote qty";
            QuoteUnitLabel = "Quote Unit";
            DeliveryWeightLable = "Delivery Weight";

            // Any walks the collection entry by entry to test for the key before the indexer reads
            // it.
            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Any(x => x.Key == scripcode))
            {
                // Only codes of seven or more characters are filled: 1234567 passes, 123456 does
                // not. For a negative code the minus sign counts as a character.
                if (scripcode.ToString().Length > 6)
                {
                    ProductType = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].ProductType;
                    Asset = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].Asset;
                    // Expiry is converted to DateTime and shown in dd-MM-yyyy form, the same form
                    // used for the tender and delivery dates below.
                    Expiry = Convert.ToDateTime(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].Expiry).ToString("dd-MM-yyyy");
                    ContractName = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].InstrumentLongName;
                    string option_type = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].OptionType;
                    // An empty option type is shown as FUT; a null one does not equal "" and is
                    // passed through as null.
                    if (option_type == "")
                        OptionType = "FUT";
                    else
                        OptionType = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].OptionType;
                    // Strike price is stored in hundredths, so a stored 150025 is shown as
                    // 1500.25. A stored value whose text is "0" is shown blank rather than as
                    // 0.00.
                    string strike_price = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].StrikePrice.ToString();
                    if (strike_price == "0")
                        StrikePrice = "";
                    else
                        StrikePrice = (Convert.ToDecimal(strike_price) / 100).ToString("0.00");
                    // Quote quantity and unit, asset group, trading unit and the contract token
                    // number, shown as Scripcode, are copied as stored.
                    Quoteqty = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].QuoteQty;
                    QuoteUnit = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].QuoteUnit;
                    AssetGroup = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].AssetGroup;
                    Scripcode = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].ContractTokenNumber.ToString();
                    TradingUnit = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].TradingUnit;
                    // Tick size is also stored in hundredths: a stored 5 becomes 0.05.
                    TickSize = string.Format("{0:0.00}", Convert.ToDecimal(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].TickSize) / 100);

                    // Each date is formatted once to test for DateTime.MinValue, which formats as
                    // 01-01-0001 and is shown as blank. Any other date is converted again and
                    // shown in the same form. Tender end and both delivery dates use the same
                    // test.
                    string TenderStart = Convert.ToDateTime(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].TenderStart).ToString("dd-MM-yyyy");
                    if (TenderStart == "01-01-0001")
                        TenderStartDate = string.Empty;
                    else
                        TenderStartDate = Convert.ToDateTime(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].TenderStart).ToString("dd-MM-yyyy");
                    string TenderEnd = Convert.ToDateTime(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].TenderEnd).ToString("dd-MM-yyyy");
                    if (TenderEnd == "01-01-0001")
                        TenderEndDate = string.Empty;
                    else
                        TenderEndDate = Convert.ToDateTime(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].TenderEnd).ToString("dd-MM-yyyy");


                    ScripDescription = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].ScripDesc1;
                    // These numeric delivery, capacity and deviation values are copied unchanged.
                    DeliveryMechanism = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].DeliveryMechanism;
                    DeliveryWeight = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].DeliveryWeight;
                    // TradableLot takes the master QuantityMultiplier, while Multiplier below
                    // comes from a different collection, objScripMasterDictAll, which must also
                    // hold the code for this fill to succeed.
                    TradableLot = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].QuantityMultiplier;
                    DeliveryUnit = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].DeliveryUnit;
                    CapacityGroupID = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].CapacityGroupID;
                    AllowedDeviationQTY = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].AllowedDeviationQty;
                    Multiplier = Convert.ToString(MasterSharedMemory.objScripMasterDictAll[scripcode].TradableLotValue);
                    string DeliveryStart = Convert.ToDateTime(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].DeliveryStart).ToString("dd-MM-yyyy");
                    if (DeliveryStart == "01-01-0001")
                        DeliveryStartDate = string.Empty;
                    else
                        DeliveryStartDate = Convert.ToDateTime(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].DeliveryStart).ToString("dd-MM-yyyy");
                    string DeliveryEnd = Convert.ToDateTime(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].DeliveryEnd).ToString("dd-MM-yyyy");
                    if (DeliveryEnd == "01-01-0001")
                        DeliveryEndDate = string.Empty;
                    else
                        DeliveryEndDate = Convert.ToDateTime(MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scripcode].DeliveryEnd).ToString("dd-MM-yyyy");


                    // Eligibility is cleared and the spread section collapsed here;
                    // SetDataCommoditySPD later fills Eligibility and spread values but sets no
                    // visibility.
                    Eligibility = string.Empty;
                    SPDVisible = "Collapsed";

                    // Leg tokens are copied only when the spread collection has the code;
                    // otherwise they keep the values they held before, since ClearField does not
                    // reset them.
                    if (MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO.Any(x => x.Key == scripcode))
                    {
                        ContractTokenNum_Leg1 = MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO[scripcode].ContractTokenNumLeg1;
                        ContractTokenNum_Leg2 = MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO[scripcode].ContractTokenNumLeg2;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the spread-specific fields from the commodity spread collection without clearing
        /// or checking anything first, so the code must already be a key there. All other fields,
        /// captions and visibility strings are left as they are.
        /// </summary>
        internal void SetDataCommoditySPD(int scripcode)
        {
            ContractTokenNum_Leg1 = MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO[scripcode].ContractTokenNumLeg1;
            ContractTokenNum_Leg2 = MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO[scripcode].ContractTokenNumLeg2;
            NTAScripCode = MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO[scripcode].NTAScripCode;
            StrategyId = MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO[scripcode].StrategyID;
            NoofLegsinStrategy = MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO[scripcode].NoofLegsinStrategy;
            Eligibility = MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO[scripcode].Eligibility;
        }

        /// <summary>
        /// Resets the data fields to empty text or 0, raising PropertyChanged for each. Captions,
        /// visibility strings, Eligibility, the leg tokens, NTAScripCode, StrategyId,
        /// NoofLegsinStrategy, BasePrice, AssetDescription and the spread leg texts are left
        /// untouched.
        /// </summary>
        public void ClearField()
        {
            ProductType = string.Empty;
            Asset = string.Empty;
            ContractName = string.Empty;
            Expiry = string.Empty;
            OptionType = string.Empty;
            Scripcode = string.Empty;
            AssetGroup = string.Empty;
            StrikePrice = string.Empty;
            ScripDescription = string.Empty;
            Quoteqty = 0;
            QuoteUnit = string.Empty;
            TradingUnit = string.Empty;
            TickSize = string.Empty;
            TenderStartDate = string.Empty;
            TenderEndDate = string.Empty;
            DeliveryMechanism = 0;
            DeliveryWeight = 0;
            TradableLot = 0;
            DeliveryUnit = string.Empty;
            CapacityGroupID = 0;
            AllowedDeviationQTY = 0;
            Multiplier = string.Empty;
            DeliveryStartDate = string.Empty;
            DeliveryEndDate = string.Empty;

        }

        /// <summary>
        /// Fills the view for an EGR security from the static dictionary. It clears the data
        /// fields, collapses every optional row and relabels the shared fields. For example,
        /// ProductType then shows the group name, Expiry the status text and OptionType the ISIN
        /// code. Data is copied only for codes present in the dictionary with six or more
        /// characters.
        /// </summary>
        public void SetDataEGR(int scripcode)
        {
            // GetEGRDataFromDatabse must have filled the dictionary first, which the constructor
            // does.
            ClearField();
            // Every optional row, including the spread section, is collapsed for EGR securities.
            SPDVisible = "Collapsed";
            COVisible = "Collapsed";
            AllowDeviationVisible = "Collapsed";
            TradableLotVisible = "Collapsed";
            DeliveryUnitVisible = "Collapsed";
            ProductSymbolVisible = "Collapsed";
            CapacityGroupIDVisible = "Collapsed";
            ProductTypeLable = "Group Name";
            AssetLable = "  Scrip ID";
            ContractNameLable = "Contract Name";
            ExpiryLable = "Status";
            OptionTypeLable = "ISIN Code";
            ScripCodeLable = "Scrip Code";
            AssetGroupLable = "Capacity Group ID";
            StrikePriceLabel = "Trading Unit";
            TenderstartdateLable = "Partition ID";
            TenderenddateLable = "Product ID";
            ScripdescriptionLable = "Security Type Flag";
            DeliverymechanismLable = "  Settlement Cycle";
            MultiplierLable = "Product Symbol";
            QuoteQtyLabel = "Call Auction Indicator";
            // Both MultiplierLable and this caption read Product Symbol, but only QuoteUnit
            // receives the symbol; Multiplier stays empty from ClearField.
            QuoteUnitLabel = "Product Symbol";
            DeliveryWeightLable = "Tradable Lot";
            // The code must be a key, because it is read by indexer below, with the int widened
            // to the long key.
            if (objEGRDataBaseZALVITRO.ContainsKey(scripcode))
            {
                // Only codes of six or more characters are filled: 500325 passes, while 99999
                // leaves the cleared fields.
                if (scripcode.ToString().Length > 5)
                {
                    Asset = objEGRDataBaseZALVITRO[scripcode].ScripId;
                    string status = objEGRDataBaseZALVITRO[scripcode].Status;
                    if (status == "A")
                        Expiry = "Active";
                    else if (status == "I")
                        Expiry = "Inactive";
                    else
                        Expiry = "";
                    ContractName = objEGRDataBaseZALVITRO[scripcode].SecurityName;
                    ProductType = objEGRDataBaseZALVITRO[scripcode].GroupName;
                    OptionType = objEGRDataBaseZALVITRO[scripcode].IsinCode;
                    // StrikePrice and TradingUnit both receive the trading unit text, matching the
                    // Trading Unit caption set above for StrikePrice.
                    StrikePrice = objEGRDataBaseZALVITRO[scripcode].TradingUnit;
                    // These strings are parsed to int, and a null, empty or non-numeric value
                    // gives 0.
                    Quoteqty = ParseIntOrZero(objEGRDataBaseZALVITRO[scripcode].CallAuctionIndicator);
                    QuoteUnit = objEGRDataBaseZALVITRO[scripcode].ProductSymbol;
                    AssetGroup = objEGRDataBaseZALVITRO[scripcode].CapacityGroupID;
                    // Shows the stored code, which equals the lookup key because the keys are
                    // built from it at load time.
                    Scripcode = objEGRDataBaseZALVITRO[scripcode].ScripCode.ToString();
                    TradingUnit = objEGRDataBaseZALVITRO[scripcode].TradingUnit;
                    // The double tick size is shown with default formatting and is not divided by
                    // 100, unlike commodity tick sizes.
                    TickSize = objEGRDataBaseZALVITRO[scripcode].TickSize.ToString();

                    // PartitionId and ProductId are the two parts of the PartitionId column, split
                    // when the dictionary was loaded.
                    TenderStartDate = objEGRDataBaseZALVITRO[scripcode].PartitionId;
                    TenderEndDate = objEGRDataBaseZALVITRO[scripcode].ProductId;
                    ScripDescription = objEGRDataBaseZALVITRO[scripcode].FillerSecurityTypeFlag.ToString();
                    // Settlement cycle and tradable lot size are stored as text and parsed here,
                    // so a value such as "2" becomes 2.
                    DeliveryMechanism = ParseIntOrZero(objEGRDataBaseZALVITRO[scripcode].SettlementCycle);
                    DeliveryWeight = ParseIntOrZero(objEGRDataBaseZALVITRO[scripcode].TradableLotSize);
                }
            }
        }

        /// <summary>
        /// Returns the parsed int, or 0 when TryParse fails. Text like "3.5" or a number outside
        /// the int range also gives 0, while surrounding spaces are allowed, so " 7 " gives 7.
        /// </summary>
        private static int ParseIntOrZero(string value)
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Loads every row of ZALVITRO_EGR_SECURITIES, ordered by SecurityID. Any failure is logged and
        /// not rethrown. If opening the connection fails, the existing dictionary is kept as it
        /// was. The connection is closed in finally in every case.
        /// </summary>
        public void GetEGRDataFromDatabse()
        {
            try
            {
                // If OpenConnection throws, control goes to the catch before the dictionary is
                // replaced.
                oDataAccessLayerScripInfo.OpenConnection();
                string strQuery = @"SELECT SecurityCode,ExchangeCode,SecurityID,SecurityName,PartitionId,GroupName,TradingUnit,TradableLotSize,TickSize,Status,CapacityGroupID,ISINCode,SettlementCycle,CallAuctionIndicator,SecurityTypeFlag,ProductSymbol
                              FROM ZALVITRO_EGR_SECURITIES ORDER BY SecurityID ASC";
                // The old dictionary is replaced before the query runs, so a failure from here on
                // leaves a new dictionary holding only the rows read so far.
                objEGRDataBaseZALVITRO = new Dictionary<long, ScripHelpModel>();
                SQLiteDataReader objSQLiteDataReader = oDataAccessLayerScripInfo.ExecuteDataReader(strQuery, CommandType.Text);
                // Each row becomes one ScripHelpModel; the SQL ordering by SecurityID fixes the
                // order in which rows are added.
                while (objSQLiteDataReader.Read())
                {
                    ScripHelpModel objScripHelpModel = new ScripHelpModel();
                    // SecurityCode must convert to an int; a null or non-numeric value throws and
                    // ends the load.
                    objScripHelpModel.ScripCode = Convert.ToInt32(objSQLiteDataReader["SecurityCode"]);
                    objScripHelpModel.ExchangeCode = objSQLiteDataReader["ExchangeCode"].ToString();
                    objScripHelpModel.ScripId = objSQLiteDataReader["SecurityID"].ToString();
                    objScripHelpModel.SecurityName = objSQLiteDataReader["SecurityName"].ToString();
                    // PartitionId is stored as two parts joined by '-': for "12-34", PartitionId
                    // gets "12" and ProductId gets "34". Parts after the second are dropped, and
                    // text with no '-' throws at str[1], which ends the load.
                    string[] str = objSQLiteDataReader["PartitionId"].ToString().Split('-');
                    objScripHelpModel.PartitionId = str[0];
                    objScripHelpModel.ProductId = str[1];
                    // Database nulls in the text columns become empty strings, both through
                    // Convert.ToString and through ToString on DBNull.
                    objScripHelpModel.TradingUnit = Convert.ToString(objSQLiteDataReader["TradingUnit"]);
                    objScripHelpModel.GroupName = objSQLiteDataReader["GroupName"].ToString();
                    objScripHelpModel.ProductSymbol = objSQLiteDataReader["ProductSymbol"].ToString();
                    objScripHelpModel.FillerSecurityTypeFlag = Convert.ToString(objSQLiteDataReader["SecurityTypeFlag"]);
                    objScripHelpModel.CallAuctionIndicator = Convert.ToString(objSQLiteDataReader["CallAuctionIndicator"]);
                    objScripHelpModel.TradableLotSize = Convert.ToString(objSQLiteDataReader["TradableLotSize"]);
                    // TickSize must convert to a double; a null or non-numeric value throws and
                    // ends the load.
                    objScripHelpModel.TickSize = Convert.ToDouble(objSQLiteDataReader["TickSize"]);
                    objScripHelpModel.Status = Convert.ToString(objSQLiteDataReader["Status"]);
                    objScripHelpModel.CapacityGroupID = Convert.ToString(objSQLiteDataReader["CapacityGroupID"]);
                    objScripHelpModel.IsinCode = Convert.ToString(objSQLiteDataReader["ISINCode"]);
                    objScripHelpModel.SettlementCycle = Convert.ToString(objSQLiteDataReader["SettlementCycle"]);
                    // Keys are the code widened to long. Add throws on a repeated SecurityCode,
                    // which stops the load with the earlier rows kept.
                    objEGRDataBaseZALVITRO.Add(Convert.ToInt64(objScripHelpModel.ScripCode), objScripHelpModel);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                oDataAccessLayerScripInfo.CloseConnection();
            }
        }
        #endregion set Data

        #region Property Changed Event

        /// <summary>
        /// Bound controls subscribe here; a SetData call raises it once per assigned property, so
        /// one fill sends many notifications.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached. The default empty name tells WPF
        /// that every property may have changed, though every caller in this class passes a name.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
        #endregion Property Changed Event

    }
}
