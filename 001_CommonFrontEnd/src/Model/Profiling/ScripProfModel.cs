/*
 * Holds one scrip's descriptive fields for profiling screens: a selection and file block, a large
 * set of exchange, contract and per-segment fields, and a PropertyChanged event it raises itself.
 * Only expDate, FileName, IsSelected, AllSelectedScrips, StrikePrice, IsSelected1, Is4LSelected,
 * Is5LSelected, Is6LSelected and ExpiryDate raise it; changes to every other property are never
 * announced. IsSelected and IsSelected1 depend on the static flags ScripProfilingVM.isSelectedTrue
 * and isSelectedTrue1. A write is dropped while the matching flag is false, so the view model must
 * set that flag before assigning. No property derives from another, so related forms such as
 * strikePrice, strikePriceSort and StrikePrice stay in step only if the caller sets each one.
 */
using System;
using CommonFrontEnd.ViewModel;
using System.ComponentModel;

namespace CommonFrontEnd.Model.Profiling
{
    public class ScripProfModel : INotifyPropertyChanged
    {
        #region Constructor
        public ScripProfModel() { }
        #endregion
        #region Fields
        #region Remaining Parameters
        /// <summary>
        /// _expDate has no initializer and starts null, unlike the Share_Bazar strings below, which
        /// start as string.Empty.
        /// </summary>
        private string _expDate;
        /// <summary>
        /// GSM, ASM, SMS and IRP are ints that start at 0 and have plain setters, so a change after
        /// a view reads them is not announced.
        /// </summary>
        private int _GSM = 0;
        private int _ASM = 0;
        private int _SMS = 0;
        private int _IRP = 0;
        /// <summary>
        /// index backs Index. It starts at 0 and nothing in this class assigns it, so it holds
        /// whatever position the caller stores.
        /// </summary>
        private int index = 0;

        public string expDate
        {
            get { return _expDate; }
            set
            {
                _expDate = value;
                NotifyPropertyChanged("expDate");
            }
        }
        public int GSM
        {
            get { return _GSM; }
            set { _GSM = value; }
        }

        public int ASM
        {
            get { return _ASM; }
            set { _ASM = value; }
        }
        public int SMS
        {
            get { return _SMS; }
            set { _SMS = value; }
        }
        public int IRP
        {
            get { return _IRP; }
            set { _IRP = value; }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }

        }
        #endregion

        #region Optimise_X
        /// <summary>
        /// FileName notifies on every assignment, including a repeat of the same value, because the
        /// setter has no equality check.
        /// </summary>
        private string _FileName;
        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                NotifyPropertyChanged("FileName");
            }
        }
        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // The write is gated on a static flag shared by every ScripProfModel instance.
                // While ScripProfilingVM.isSelectedTrue is false, both the store and the
                // notification are skipped. For example, with the flag false, setting IsSelected =
                // true leaves it false and raises nothing, so a two-way binding can push a value
                // the model discards.
                if (ScripProfilingVM.isSelectedTrue)
                {
                    _IsSelected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }
        /// <summary>
        /// AllSelectedScrips is stored on its own and is not gated. Setting it changes IsSelected
        /// neither on this instance nor on any other.
        /// </summary>
        private bool _AllSelectedScrips;
        public bool AllSelectedScrips
        {
            get { return _AllSelectedScrips; }
            set
            {
                _AllSelectedScrips = value;
                NotifyPropertyChanged("AllSelectedScrips");
            }
        }

        #endregion

        #region Share_Bazar
        /// <summary>
        /// Share_Bazar fields start as 0, 0L, 0d, string.Empty or a space character, so an unfilled
        /// row reads as blank values rather than null. The char fields start as ' ', not '\0'.
        /// </summary>
        private long _scripCode = 0L;
        private string _exchangeCode = string.Empty;
        private int _assetTokenNumber = 0;
        private string _scripId = string.Empty;
        private string _scripName = string.Empty;
        private string _partitionId = string.Empty;
        /// <summary>
        /// SegmentFlag, ScripType, ZalvitroExclusive and Status are single chars, so each holds
        /// exactly one character and a longer code cannot be stored in them.
        /// </summary>
        private char _SegmentFlag = ' ';
        private string _groupName = string.Empty;
        private char _scripType = ' ';
        /// <summary>
        /// FaceValue is a long, TickSize a double and NewTickSize a string. The class converts
        /// between none of them, so each must be filled by the caller.
        /// </summary>
        private long _faceValue = 0L;
        private int _marketLot = 0;
        private double _tickSize = 0d;
        private char _zalvitroExclusive = ' ';
        private char _status = ' ';
        /// <summary>
        /// The date fields in this region are strings with no parsing here. Their format is
        /// whatever the source supplies, and any sort on them compares text, not dates.
        /// </summary>
        private string _exDivDate = string.Empty;
        private string _noDelEndDate = string.Empty;
        private string _noDelStartDate = string.Empty;
        private string _newTickSize = string.Empty;
        private string _isinCode = string.Empty;
        private int _callAuctionIndicator = 0;
        private string _bcStartDate = string.Empty;
        private string _exBonusDate = string.Empty;
        private string _exRightDate = string.Empty;
        private string _filler = string.Empty;
        private int _filler2 = 0;
        private string _bcEndDate = string.Empty;
        private int _filler3 = 0;
        /// <summary>
        /// InstrumentType and DecimalPoint are plain ints. DecimalPoint is not applied to any price
        /// inside this class.
        /// </summary>
        private int _InstrumentType = 0;
        private int _decimalPoint = 0;

        public long ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        public string ExchangeCode
        {
            get { return _exchangeCode; }
            set { _exchangeCode = value; }
        }
        public int AssetTokenNumber
        {
            get { return _assetTokenNumber; }
            set { _assetTokenNumber = value; }
        }
        public string ScripId
        {
            get { return _scripId; }
            set { _scripId = value; }
        }
        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }
        public string PartitionId
        {
            get { return _partitionId; }
            set { _partitionId = value; }
        }
        public char SegmentFlag
        {
            get { return _SegmentFlag; }
            set { _SegmentFlag = value; }
        }
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        public char ScripType
        {
            get { return _scripType; }
            set { _scripType = value; }
        }
        public long FaceValue
        {
            get { return _faceValue; }
            set { _faceValue = value; }
        }
        public int MarketLot
        {
            get { return _marketLot; }
            set { _marketLot = value; }
        }
        public double TickSize
        {
            get { return _tickSize; }
            set { _tickSize = value; }
        }
        public char ZalvitroExclusive
        {
            get { return _zalvitroExclusive; }
            set { _zalvitroExclusive = value; }
        }
        public char Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string ExDivDate
        {
            get { return _exDivDate; }
            set { _exDivDate = value; }
        }
        public string NoDelEndDate
        {
            get { return _noDelEndDate; }
            set { _noDelEndDate = value; }
        }
        public string NoDelStartDate
        {
            get { return _noDelStartDate; }
            set { _noDelStartDate = value; }
        }
        public string NewTickSize
        {
            get { return _newTickSize; }
            set { _newTickSize = value; }
        }
        public string IsinCode
        {
            get { return _isinCode; }
            set { _isinCode = value; }
        }
        public int CallAuctionIndicator
        {
            get { return _callAuctionIndicator; }
            set { _callAuctionIndicator = value; }
        }
        public string BcStartDate
        {
            get { return _bcStartDate; }
            set { _bcStartDate = value; }
        }
        public string ExBonusDate
        {
            get { return _exBonusDate; }
            set { _exBonusDate = value; }
        }
        public string ExRightDate
        {
            get { return _exRightDate; }
            set { _exRightDate = value; }
        }
        public string Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }
        public int Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
        public string BcEndDate
        {
            get { return _bcEndDate; }
            set { _bcEndDate = value; }
        }
        public int Filler3
        {
            get { return _filler3; }
            set { _filler3 = value; }
        }
        public int InstrumentType
        {
            get { return _InstrumentType; }
            set { _InstrumentType = value; }
        }
        public int DecimalPoint
        {
            get { return _decimalPoint; }
            set { _decimalPoint = value; }
        }
        #endregion

        #region Other_Scrips
        /// <summary>
        /// strikePrice (double), strikePriceSort (decimal) and StrikePrice (string) are three
        /// separate fields, and only the string one notifies. For example, setting StrikePrice =
        /// "100" leaves strikePrice and strikePriceSort at 0 until they are set too.
        /// </summary>
        private double _strikePrice;
        public double strikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }
        }
        /// <summary>
        /// decimal holds base-10 values exactly, so ordering on strikePriceSort is not affected by
        /// the binary rounding a double can carry.
        /// </summary>
        private decimal _strikePriceSort;
        public decimal strikePriceSort
        {
            get { return _strikePriceSort; }
            set { _strikePriceSort = value; }
        }
        private string _StrikePrice;
        public string StrikePrice
        {
            get { return _StrikePrice; }
            set
            {
                _StrikePrice = value;
                NotifyPropertyChanged("StrikePrice");
            }
        }
        private bool _IsSelected1;
        public bool IsSelected1
        {
            get { return _IsSelected1; }
            set
            {
                // Same gate as IsSelected, but on the separate static flag isSelectedTrue1, so the
                // two selection properties can be enabled one without the other.
                if (ScripProfilingVM.isSelectedTrue1)
                {
                    _IsSelected1 = value;
                    NotifyPropertyChanged("IsSelected1");
                }
            }
        }
        /// <summary>
        /// Is4LSelected, Is5LSelected and Is6LSelected always store and notify, unlike the gated
        /// IsSelected and IsSelected1. They are independent, and nothing here limits how many can
        /// be true at once.
        /// </summary>
        private bool _Is4LSelected;
        public bool Is4LSelected
        {
            get { return _Is4LSelected; }
            set
            {
                _Is4LSelected = value;
                NotifyPropertyChanged("Is4LSelected");
            }
        }
        private bool _Is5LSelected;
        public bool Is5LSelected
        {
            get { return _Is5LSelected; }
            set
            {
                _Is5LSelected = value;
                NotifyPropertyChanged("Is5LSelected");
            }
        }
        private bool _Is6LSelected;
        public bool Is6LSelected
        {
            get { return _Is6LSelected; }
            set
            {
                _Is6LSelected = value;
                NotifyPropertyChanged("Is6LSelected");
            }
        }
        /// <summary>
        /// Fields from here to the end of Other_Scrips have no initializers, so their strings start
        /// null and their numbers 0, unlike the Share_Bazar fields.
        /// </summary>
        private string _assetSymbol;
        public string AssetSymbol
        {
            get { return _assetSymbol; }
            set { _assetSymbol = value; }
        }
        private string _asset;
        public string Asset
        {
            get { return _asset; }
            set { _asset = value; }
        }
        private string _assetGroup;
        public string AssetGroup
        {
            get { return _assetGroup; }
            set { _assetGroup = value; }
        }
        /// <summary>
        /// Expiry and DisplayExpiry are separate strings, and DisplayExpiry is not derived from
        /// Expiry here. Neither notifies, and neither is linked to expDate or ExpiryDate.
        /// </summary>
        private string _expiry;
        public string Expiry
        {
            get { return _expiry; }
            set { _expiry = value; }
        }
        private string _displayExpiry;
        public string DisplayExpiry
        {
            get { return _displayExpiry; }
            set { _displayExpiry = value; }
        }
        private string _assetDescription;
        public string AssetDescription
        {
            get { return _assetDescription; }
            set { _assetDescription = value; }
        }
        private int _quoteQty;
        public int QuoteQty
        {
            get { return _quoteQty; }
            set { _quoteQty = value; }
        }
        private string _quoteUnit;
        public string QuoteUnit
        {
            get { return _quoteUnit; }
            set { _quoteUnit = value; }
        }
        private string _contractStart;
        public string ContractStart
        {
            get { return _contractStart; }
            set { _contractStart = value; }
        }
        private string _contractEnd;
        public string ContractEnd
        {
            get { return _contractEnd; }
            set { _contractEnd = value; }
        }
        private string _tenderStart;
        public string TenderStart
        {
            get { return _tenderStart; }
            set { _tenderStart = value; }
        }
        private string _tenderEnd;
        public string TenderEnd
        {
            get { return _tenderEnd; }
            set { _tenderEnd = value; }
        }
        private string _deliveryStart;
        public string DeliveryStart
        {
            get { return _deliveryStart; }
            set { _deliveryStart = value; }
        }
        private string _deliveryEnd;
        public string DeliveryEnd
        {
            get { return _deliveryEnd; }
            set { _deliveryEnd = value; }
        }
        private string _maturityDate;
        public string MaturityDate
        {
            get { return _maturityDate; }
            set { _maturityDate = value; }
        }
        private string _scripDesc;
        public string ScripDesc
        {
            get { return _scripDesc; }
            set { _scripDesc = value; }
        }
        /// <summary>
        /// The numerator and denominator pairs are stored as raw ints and never divided in this
        /// class, so forming each ratio, and handling a zero denominator, is up to the code that
        /// reads them.
        /// </summary>
        private int _priceNumerator;
        public int PriceNumerator
        {
            get { return _priceNumerator; }
            set { _priceNumerator = value; }
        }
        private int _priceDenominator;
        public int PriceDenominator
        {
            get { return _priceDenominator; }
            set { _priceDenominator = value; }
        }
        private int _generalNumerator;
        public int GeneralNumerator
        {
            get { return _generalNumerator; }
            set { _generalNumerator = value; }
        }
        private int _generalDenominator;
        public int GeneralDenominator
        {
            get { return _generalDenominator; }
            set { _generalDenominator = value; }
        }
        private int _lotNumerator;
        public int LotNumerator
        {
            get { return _lotNumerator; }
            set { _lotNumerator = value; }
        }
        private int _lotDenominator;
        public int LotDenominator
        {
            get { return _lotDenominator; }
            set { _lotDenominator = value; }
        }
        private string _tradingCurrency;
        public string TradingCurrency
        {
            get { return _tradingCurrency; }
            set { _tradingCurrency = value; }
        }
        private int _deliveryWeight;
        public int DeliveryWeight
        {
            get { return _deliveryWeight; }
            set { _deliveryWeight = value; }
        }
        private string _deliveryUnit;
        public string DeliveryUnit
        {
            get { return _deliveryUnit; }
            set { _deliveryUnit = value; }
        }
        private string _productMonth;
        public string ProductMonth
        {
            get { return _productMonth; }
            set { _productMonth = value; }
        }
        private string _instrumentLongName;
        public string InstrumentLongName
        {
            get { return _instrumentLongName; }
            set { _instrumentLongName = value; }
        }
        /// <summary>
        /// MaxOrderSize and AllowedDeviationQty are plain ints with no range check here; a negative
        /// or zero value is stored as given.
        /// </summary>
        private int _maxOrderSize;
        public int MaxOrderSize
        {
            get { return _maxOrderSize; }
            set { _maxOrderSize = value; }
        }
        private string _tradingUnit;
        public string TradingUnit
        {
            get { return _tradingUnit; }
            set { _tradingUnit = value; }
        }
        private long _instrumentID;
        public long InstrumentID
        {
            get { return _instrumentID; }
            set { _instrumentID = value; }
        }
        private int _deliveryMechanism;
        public int DeliveryMechanism
        {
            get { return _deliveryMechanism; }
            set { _deliveryMechanism = value; }
        }
        private int _allowedDeviationQty;
        public int AllowedDeviationQty
        {
            get { return _allowedDeviationQty; }
            set { _allowedDeviationQty = value; }
        }
        private string _assetClass;
        public string AssetClass
        {
            get { return _assetClass; }
            set { _assetClass = value; }
        }
        private string _underlyingIdentifier;
        public string UnderlyingIdentifier
        {
            get { return _underlyingIdentifier; }
            set { _underlyingIdentifier = value; }
        }
        /// <summary>
        /// UnderlyingFutureTokenNo is a string, while UnderlyingId in the NSEFO region is an int;
        /// the two are not linked.
        /// </summary>
        private string _underlyingFutureTokenNo;
        public string UnderlyingFutureTokenNo
        {
            get { return _underlyingFutureTokenNo; }
            set { _underlyingFutureTokenNo = value; }
        }
        private string _contractEndTimeIindicator;
        public string ContractEndTimeIindicator
        {
            get { return _contractEndTimeIindicator; }
            set { _contractEndTimeIindicator = value; }
        }
        private string _DerScripGroup;
        public string DerScripGroup
        {
            get { return _DerScripGroup; }
            set { _DerScripGroup = value; }
        }
        #endregion

        #region Diff_Segments

        #region CM
        private long _parentScripCode = 0L;
        /// <summary>
        /// The public property itself is named _ParentScripCode, with a leading underscore, so
        /// bindings and assignments must use that exact name.
        /// </summary>
        public long _ParentScripCode
        { get { return _parentScripCode; } set { _parentScripCode = value; } }
        private string _productType = string.Empty;
        public string ProductType
        { get { return _productType; } set { _productType = value; } }
        #endregion

        #region ZALVITRO-Derivatives
        /// <summary>
        /// NTAScripCode is separate from ScripCode; nothing here copies one into the other.
        /// </summary>
        private long _NTAScripCode = 0L;
        public long NTAScripCode
        { get { return _NTAScripCode; } set { _NTAScripCode = value; } }
        private string _assetCode = string.Empty;
        public string AssetCode
        { get { return _assetCode; } set { _assetCode = value; } }

        /// <summary>
        /// ExpiryDate starts as string.Empty and notifies, whereas expDate starts null. Assigning
        /// one leaves the other unchanged.
        /// </summary>
        private string _expiryDate = string.Empty;
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set
            {
                _expiryDate = value;
                NotifyPropertyChanged("ExpiryDate");
            }
        }
        private string _optionType = string.Empty;
        public string OptionType
        { get { return _optionType; } set { _optionType = value; } }
        #endregion

        #region NSECM
        /// <summary>
        /// Precision is a char and Precision1 an int; they are not kept in step, so each must be
        /// set for the segment that uses it.
        /// </summary>
        private char _precision = ' ';
        public char Precision
        { get { return _precision; } set { _precision = value; } }
        private int _precision1;
        public int Precision1
        { get { return _precision1; } set { _precision1 = value; } }

        /// <summary>
        /// PartitionID is an int here, while PartitionId in Share_Bazar is a string. The names
        /// differ only in case, so binding paths and reflection lookups must use the exact casing.
        /// </summary>
        private int _partitionID = 0;
        public int PartitionID
        { get { return _partitionID; } set { _partitionID = value; } }
        #endregion

        #region NSEFO
        private int _productID = 0;
        public int ProductID
        { get { return _productID; } set { _productID = value; } }
        private int _capacityGroupID = 0;
        public int CapacityGroupID
        { get { return _capacityGroupID; } set { _capacityGroupID = value; } }
        private int _minimumLotSize = 0;
        public int MinimumLotSize
        { get { return _minimumLotSize; } set { _minimumLotSize = value; } }
        private int _quantityMultiplier = 0;
        public int QuantityMultiplier
        { get { return _quantityMultiplier; } set { _quantityMultiplier = value; } }
        private string _seriesCode = string.Empty;
        public string SeriesCode
        { get { return _seriesCode; } set { _seriesCode = value; } }
        /// <summary>
        /// SecurityID1 is a long, separate from the double SecurityID in the NSECOMBO region.
        /// </summary>
        private long _securityID1 = 0L;
        public long SecurityID1
        { get { return _securityID1; } set { _securityID1 = value; } }
        private string _instrumentName = string.Empty;
        public string InstrumentName
        { get { return _instrumentName; } set { _instrumentName = value; } }
        private int _rbiRate = 0;
        public int RBIRate
        { get { return _rbiRate; } set { _rbiRate = value; } }
        private int _underlyingMarket = 0;
        public int UnderlyingMarket
        { get { return _underlyingMarket; } set { _underlyingMarket = value; } }
        private int _underlyingId;
        public int UnderlyingId
        { get { return _underlyingId; } set { _underlyingId = value; } }
        #endregion

        #region NSECURRENCY
        private char _contractType = ' ';
        public char ContractType
        { get { return _contractType; } set { _contractType = value; } }
        private string _productCode = string.Empty;
        public string ProductCode
        { get { return _productCode; } set { _productCode = value; } }
        private int _basePrice = 0;
        public int BasePrice
        { get { return _basePrice; } set { _basePrice = value; } }
        private char _deleteFlag = ' ';
        public char DeleteFlag
        { get { return _deleteFlag; } set { _deleteFlag = value; } }
        #endregion

        #region NSECOMBO
        private int _seriesIDofleg1 = 0;
        public int SeriesIDofleg1
        { get { return _seriesIDofleg1; } set { _seriesIDofleg1 = value; } }
        private int _seriesIDofleg2 = 0;
        public int SeriesIDofleg2
        { get { return _seriesIDofleg2; } set { _seriesIDofleg2 = value; } }
        /// <summary>
        /// SecurityID is a double, so an integer identifier above 2^53 cannot be held exactly,
        /// unlike the long SecurityID1.
        /// </summary>
        private double _securityID = 0d;
        public double SecurityID
        { get { return _securityID; } set { _securityID = value; } }
        private int _strategyID = 0;
        public int StrategyID
        { get { return _strategyID; } set { _strategyID = value; } }
        /// <summary>
        /// NoofLegsinStrategy is not checked against the leg fields. SeriesIDofleg1 and
        /// SeriesIDofleg2 exist whatever the count is.
        /// </summary>
        private int _noofLegsinStrategy = 0;
        public int NoofLegsinStrategy
        { get { return _noofLegsinStrategy; } set { _noofLegsinStrategy = value; } }
        #endregion

        #region NSESLB
        private char _eligibility = ' ';
        public char Eligibility
        { get { return _eligibility; } set { _eligibility = value; } }
        /// <summary>
        /// Independent of AssetCode in the ZALVITRO-Derivatives region, despite the similar name.
        /// </summary>
        private string _assetCode1 = string.Empty;
        public string AssetCode1
        { get { return _assetCode1; } set { _assetCode1 = value; } }
        private int _complexInstrumentType = 0;
        public int ComplexInstrumentType
        { get { return _complexInstrumentType; } set { _complexInstrumentType = value; } }
        #endregion

        #region NSECDX
        private string _indexID = string.Empty;
        public string IndexID
        { get { return _indexID; } set { _indexID = value; } }
        private int _noOfConstituents = 0;
        public int NoOfConstituents
        { get { return _noOfConstituents; } set { _noOfConstituents = value; } }
        private int _indexCodeSub = 0;
        public int IndexCodeSub
        { get { return _indexCodeSub; } set { _indexCodeSub = value; } }
        /// <summary>
        /// ScripCodeSyb is an int while ScripCode is a long, so a code above int.MaxValue fits only
        /// in ScripCode.
        /// </summary>
        private int _scripCodeSyb = 0;
        public int ScripCodeSyb
        { get { return _scripCodeSyb; } set { _scripCodeSyb = value; } }
        private long _noOfShares = 0L;
        public long NoOfShares
        { get { return _noOfShares; } set { _noOfShares = value; } }
        #endregion
        #endregion

        #region Profiling-GetSnapshot
        /// <summary>
        /// Subscribers get this instance as sender and the name of the property just assigned.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #endregion
        #region Method

        /// <summary>
        /// Method to Notify Property
        /// </summary>
        /// <param name="propertyName"></param>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // Nothing is raised when no handler is attached, so filling a model before a view
            // subscribes is silent. Every caller in this class passes an explicit property name.
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, args);
            }
        }
        #endregion
    }
}
