/*
 * Mutable record classes holding instrument master data: equity scrips, exchange derivatives,
 * commodity contracts and spreads, and currency contracts. Alongside them sit a token-to-scrip
 * detail record and a set of per-scrip integer flags. Every member is a get/set property over a
 * private field or an auto-property, so values pass in and out unchanged, with no validation,
 * conversion or change notification. The only links between the types are inheritance:
 * ZALVITROCommodityMasterBaseCO and ZALVITROCommodityMasterSpread share the three members of
 * ZALVITROCommodityMasterBase, and DerivativeMaster extends DerivativeMasterBase while redeclaring
 * several of its properties. No call order is needed; an instance starts from its field
 * initializers and the language defaults, and callers fill it through the setters.
 */
namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// Holds one equity scrip record. Every string member starts as string.Empty and every numeric
    /// one as 0, so a new instance returns no null from a getter unless a caller later assigns null
    /// through a setter.
    /// </summary>
    public class NseEquityBase
    {
        /// <summary>
        /// SCID is the only int identifier in this class, while ScripCode, SCSequenceId and
        /// InternalToken are long, so a long value moved into SCID needs a narrowing cast.
        /// </summary>
        private int _sCID;

        private long _ScripCode;

        private long _NSCBoardLotQuantity;

        private long _SCSequenceId;

        private int _Segment;

        /// <summary>
        /// InternalToken has the same long type on ZalvitroBowDetailBase, so a value can be
        /// assigned between the two records without a cast.
        /// </summary>
        private long _InternalToken;

        public int SCID
        {
            get { return _sCID; }
            set { _sCID = value; }
        }

        public string ScripId
        {
            get { return _ScripId; }
            set { _ScripId = value; }
        }

        public string ScripIdNse
        {
            get { return _ScripIdNse; }
            set { _ScripIdNse = value; }
        }

        public string SCSeries
        {
            get { return _SCSeries; }
            set { _SCSeries = value; }
        }

        public string ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; }
        }

        /// <summary>
        /// ScripCode is long here but int on ZALVITROCommodityMasterBaseCO. Moving a code from this
        /// record into that one needs a narrowing cast, and a value above int.MaxValue
        /// (2,147,483,647) does not keep its value through that cast.
        /// </summary>
        public long ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }

        /// <summary>
        /// Any long is accepted, including 0 or a negative number; code that divides a quantity by
        /// this lot size must handle 0 itself.
        /// </summary>
        public long NSCBoardLotQuantity
        {
            get { return _NSCBoardLotQuantity; }
            set { _NSCBoardLotQuantity = value; }
        }

        public double TickSize
        {
            get { return _TickSize; }
            set { _TickSize = value; }
        }

        public long SCSequenceId
        {
            get { return _SCSequenceId; }
            set { _SCSequenceId = value; }
        }

        public string ISIN
        {
            get { return _ISIN; }
            set { _ISIN = value; }
        }

        public int Segment
        {
            get { return _Segment; }
            set { _Segment = value; }
        }

        public long InternalToken
        {
            get { return _InternalToken; }
            set { _InternalToken = value; }
        }

        /// <summary>
        /// These four strings start as string.Empty, while the string fields of NseDerivativeBase
        /// and ZALVITROCommodityMasterBaseCO have no initializer and read as null until set.
        /// </summary>
        private string _ScripId = string.Empty;

        private string _ScripIdNse = string.Empty;

        private string _SCSeries = string.Empty;

        private string _ScripName = string.Empty;

        /// <summary>
        /// TickSize is a double in this record, unlike the int tick sizes in the ZALVITRO masters.
        /// </summary>
        private double _TickSize = 0;

        private string _ISIN = string.Empty;
    }
    /// <summary>
    /// Holds one derivative contract record with long identifiers, dates and strike and a double
    /// tick size. None of its string fields has an initializer, so InstrumentType, OptionType,
    /// DisplayExpiryDate and the other strings read as null on a new instance, and a caller that
    /// formats or compares them must allow for null.
    /// </summary>
    public class NseDerivativeBase

    {
        private long _ContractInternalID;

        private long _ContractInternalTokenID;

        private string _InstrumentType;

        private string _UnderlyingAsset;

        /// <summary>
        /// The expiry is kept twice, as a long and as display text. Nothing here derives one from
        /// the other, so a caller that sets one must also set the other to keep them in step.
        /// </summary>
        private long _LongExpiryDate;

        private string _DisplayExpiryDate;

        /// <summary>
        /// StrikePrice is a long here. ZALVITROCommodityMasterCO stores the strike as an int, so a
        /// strike copied from this record into that one can overflow.
        /// </summary>
        private long _StrikePrice;

        private string _OptionType;

        private long _LotQuantity;

        private double _TickSize;

        private string _InstrumentName;

        /// <summary>
        /// No check keeps ExerciseStartDate at or before ExerciseEndDate; the pair is stored
        /// exactly as given.
        /// </summary>
        private long _ExerciseStartDate;

        private long _ExerciseEndDate;

        private long _NCNSCID;

        private long _NCNSequenceId;

        private long _NCNField1;

        private int _Segment;

        private string _NCNProductType;

        /// <summary>
        /// NCNInBannedPeriod is a string, so it holds whatever text the caller supplies, including
        /// null, rather than a bool.
        /// </summary>
        private string _NCNInBannedPeriod;

        public long ContractInternalID
        {
            get { return _ContractInternalID; }
            set { _ContractInternalID = value; }
        }

        public long ContractInternalTokenID
        {
            get { return _ContractInternalTokenID; }
            set { _ContractInternalTokenID = value; }
        }

        public string InstrumentType
        {
            get { return _InstrumentType; }
            set { _InstrumentType = value; }
        }

        public string UnderlyingAsset
        {
            get { return _UnderlyingAsset; }
            set { _UnderlyingAsset = value; }
        }

        public long LongExpiryDate
        {
            get { return _LongExpiryDate; }
            set { _LongExpiryDate = value; }
        }

        public string DisplayExpiryDate
        {
            get { return _DisplayExpiryDate; }
            set { _DisplayExpiryDate = value; }
        }

        /// <summary>
        /// StrikePrice is long here, as on DerivativeMasterBase and CurrencyMasterBase, so a strike
        /// copies to either of those without a cast.
        /// </summary>
        public long StrikePrice
        {
            get { return _StrikePrice; }
            set { _StrikePrice = value; }
        }

        public string OptionType
        {
            get { return _OptionType; }
            set { _OptionType = value; }
        }

        public long LotQuantity
        {
            get { return _LotQuantity; }
            set { _LotQuantity = value; }
        }

        public double TickSize
        {
            get { return _TickSize; }
            set { _TickSize = value; }
        }

        public string InstrumentName
        {
            get { return _InstrumentName; }
            set { _InstrumentName = value; }
        }

        public long ExerciseStartDate
        {
            get { return _ExerciseStartDate; }
            set { _ExerciseStartDate = value; }
        }

        public long ExerciseEndDate
        {
            get { return _ExerciseEndDate; }
            set { _ExerciseEndDate = value; }
        }

        public long NCNSCID
        {
            get { return _NCNSCID; }
            set { _NCNSCID = value; }
        }

        public long NCNSequenceId
        {
            get { return _NCNSequenceId; }
            set { _NCNSequenceId = value; }
        }

        public long NCNField1
        {
            get { return _NCNField1; }
            set { _NCNField1 = value; }
        }

        public int Segment
        {
            get { return _Segment; }
            set { _Segment = value; }
        }

        public string NCNProductType
        {
            get { return _NCNProductType; }
            set { _NCNProductType = value; }
        }

        public string NCNInBannedPeriod
        {
            get { return _NCNInBannedPeriod; }
            set { _NCNInBannedPeriod = value; }
        }
    }
    /// <summary>
    /// Pairs an InternalToken with an NSE scrip code, name and id. Both strings start as
    /// string.Empty and both numbers as 0. NseScripCode is long like NseEquityBase.ScripCode, so
    /// the value can be assigned across without conversion.
    /// </summary>
    public class ZalvitroBowDetailBase
    {
        private long _InternalToken;

        private long _NseScripCode;

        public long InternalToken
        {
            get { return _InternalToken; }
            set { _InternalToken = value; }
        }

        public long NseScripCode
        {
            get { return _NseScripCode; }
            set { _NseScripCode = value; }
        }

        public string ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; }
        }

        public string ScripId
        {
            get { return _ScripId; }
            set { _ScripId = value; }
        }

        private string _ScripName = string.Empty;

        private string _ScripId = string.Empty;
    }
    /// <summary>
    /// Holds the three members shared by the outright commodity record and the commodity spread
    /// record. Code typed to this base class can read the token, complex instrument type and
    /// strategy of either derived record, but nothing beyond those three.
    /// </summary>
    public class ZALVITROCommodityMasterBase
    {
        private long _contractTokenNumber;

        private int _complexInstrumentType;

        private int _strategyID;

        public long ContractTokenNumber
        {
            get { return _contractTokenNumber; }
            set { _contractTokenNumber = value; }
        }

        public int ComplexInstrumentType
        {
            get { return _complexInstrumentType; }
            set { _complexInstrumentType = value; }
        }

        public int StrategyID
        {
            get { return _strategyID; }
            set { _strategyID = value; }
        }
    }
    /// <summary>
    /// Holds one outright commodity contract. Most numeric members are int, and every string member
    /// reads as null on a new instance because none has an initializer. ContractTokenNumber,
    /// ComplexInstrumentType and StrategyID come from the base class and are not redeclared here.
    /// </summary>
    public class ZALVITROCommodityMasterBaseCO : ZALVITROCommodityMasterBase
    {
        private int _TradableLot;

        private int _ScripCode;

        private string _productType;

        private int _productID;

        private int _assetCode;

        private string _assetSymbol;

        private string _asset;

        private string _assetGroup;

        private string _optionType;
        
        private int _strikePrice;

        /// <summary>
        /// The expiry is held three ways: Expiry and DisplayExpiry as text and ExpiryDate as a
        /// DateTime. Nothing keeps them consistent, and ExpiryDate reads as DateTime.MinValue until
        /// it is set.
        /// </summary>
        private string _expiry;

        private System.DateTime _expiryDate;

        private string _displayExpiry;

        private int _basePrice;

        private string _assetDescription;

        private int _quoteQty;

        private string _quoteUnit;

        private int _MarketLot;

        private int _QuantityMultiplier;

        private int _tickSize;

        /// <summary>
        /// Contract, tender and delivery windows and the maturity date are raw strings, so no
        /// parsing happens here and any format the caller supplies is stored unchanged. To compare
        /// them as dates, the caller must parse them first, and null or malformed text will not
        /// parse.
        /// </summary>
        private string _contractStart;

        private string _contractEnd;

        private string _tenderStart;

        private string _tenderEnd;

        private string _deliveryStart;

        private string _deliveryEnd;

        private string _maturityDate;

        /// <summary>
        /// DeleteFlag is a string here but a char on DerivativeMasterBase and CurrencyMasterBase.
        /// Copying across needs a conversion, and a null or empty string has no character to take.
        /// </summary>
        private string _deleteFlag;

        private string _scripDesc;

        private string _scripDesc1;

        /// <summary>
        /// Price, general and lot values each get a numerator/denominator pair, all int and all 0
        /// until set. A ratio such as PriceNumerator / PriceDenominator computed before both are
        /// assigned is 0 / 0, which throws DivideByZeroException in int arithmetic.
        /// </summary>
        private int _priceNumerator;

        private int _priceDenominator;

        private int _generalNumerator;

        private int _generalDenominator;

        private int _lotNumerator;

        private int _lotDenominator;

        private int _precision;

        private string  _tradingCurrency;

        private int _deliveryWeight;

        private string _deliveryUnit;

        private string _productMonth;

        private int _capacityGroupID;

        private string _instrumentLongName;

        private int _maxOrderSize;

        private string _tradingUnit;


        /// <summary>
        /// InstrumentID is long, while ProductID, PartitionID and CapacityGroupID beside it are
        /// int, so moving values between these members is not type-neutral.
        /// </summary>
        private long _instrumentID;

        private int _partitionID;

        private int _deliveryMechanism;

        private int _allowedDeviationQty;

        private string _assetClass;

        private string _underlyingIdentifier;

        /// <summary>
        /// UnderlyingFutureTokenNo is text, while the inherited ContractTokenNumber is long.
        /// Matching an underlying to a contract token therefore needs a parse, and null or
        /// non-numeric text will not parse.
        /// </summary>
        private string _underlyingFutureTokenNo;

        private string _contractEndTimeIindicator;

        public int TradableLot
        {
            get { return _TradableLot; }
            set { _TradableLot = value; }
        }

        public int ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }
        public string ProductType
        {
            get { return _productType; }
            set { _productType = value; }
        }
        public int ProductID
        {
            get { return _productID; }
            set { _productID = value; }
        }
        public int AssetCode
        {
            get { return _assetCode; }
            set { _assetCode = value; }
        }
        public string  AssetSymbol
        {
            get{return _assetSymbol; }
            set { _assetSymbol = value;}
        }
        public string Asset
        {
            get { return _asset; }
            set { _asset = value; }
        }
        public string AssetGroup
        {
            get { return _assetGroup; }
            set { _assetGroup = value; }
        }
        public string OptionType
        {
            get { return _optionType; }
            set { _optionType = value; }
        }

        public int StrikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }
        }

        public string Expiry
        {
            get { return _expiry; }
            set { _expiry = value; }
        }

        public System.DateTime ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }

        public string DisplayExpiry
        {
            get { return _displayExpiry; }
            set { _displayExpiry = value; }
        }

        public int BasePrice
        {
            get { return _basePrice; }
            set { _basePrice = value; }
        }

        public string AssetDescription
        {
            get { return _assetDescription; }
            set { _assetDescription = value; }
        }
        public int QuoteQty
        {
            get { return _quoteQty; }
            set { _quoteQty = value; }
        }
        public string QuoteUnit
        {
            get { return _quoteUnit; }
            set { _quoteUnit = value; }
        }
        public int MarketLot
        {
            get { return _MarketLot; }
            set { _MarketLot = value; }
        }
        public int QuantityMultiplier
        {
            get { return _QuantityMultiplier; }
            set { _QuantityMultiplier = value; }
        }
        public int TickSize
        {
            get { return _tickSize; }
            set { _tickSize = value; }
        }

        public string ContractStart
        {
            get { return _contractStart; }
            set { _contractStart = value; }
        }
        public string  ContractEnd
        {
            get { return _contractEnd; }
            set { _contractEnd = value; }
        }

        public string TenderStart
        {
            get { return _tenderStart; }
            set { _tenderStart = value; }
        }

        public string TenderEnd
        {
            get { return _tenderEnd; }
            set { _tenderEnd = value; }
        }

        public string DeliveryStart
        {
            get { return _deliveryStart; }
            set { _deliveryStart = value; }
        }

        public string DeliveryEnd
        {
            get { return _deliveryEnd; }
            set { _deliveryEnd = value; }
        }
        public string MaturityDate
        {
            get { return _maturityDate; }
            set { _maturityDate = value; }
        }

        public string DeleteFlag
        {
            get { return _deleteFlag; }
            set { _deleteFlag = value; }
        }

        public string ScripDesc
        {
            get { return _scripDesc; }
            set { _scripDesc = value; }
        }

        public string ScripDesc1
        {
            get { return _scripDesc1; }
            set { _scripDesc1 = value; }
        }

        public int PriceNumerator
        {
            get { return _priceNumerator; }
            set { _priceNumerator = value; }
        }

        public int PriceDenominator
        {
            get { return _priceDenominator; }
            set { _priceDenominator = value; }
        }

        public int GeneralNumerator
        {
            get { return _generalNumerator; }
            set { _generalNumerator = value; }
        }

        public int GeneralDenominator
        {
            get { return _generalDenominator; }
            set { _generalDenominator = value; }
        }

        public int LotNumerator
        {
            get { return _lotNumerator; }
            set { _lotNumerator = value; }
        }

        public int LotDenominator
        {
            get { return _lotDenominator; }
            set { _lotDenominator = value; }
        }

        public int Precision
        {
            get { return _precision; }
            set { _precision = value; }
        }
        public string TradingCurrency
        {
            get { return _tradingCurrency; }
            set { _tradingCurrency = value; }
        }
        public int DeliveryWeight
        {
            get { return _deliveryWeight; }
            set { _deliveryWeight= value; }
        }

        public string DeliveryUnit
        {
            get { return _deliveryUnit; }
            set { _deliveryUnit= value; }
        }

        public string ProductMonth
        {
            get { return _productMonth; }
            set { _productMonth = value; }
        }

        public int CapacityGroupID
        {
            get { return _capacityGroupID; }
            set { _capacityGroupID = value; }
        }
        public string InstrumentLongName
        {
            get { return _instrumentLongName; }
            set { _instrumentLongName = value; }
        }

        public int MaxOrderSize
        {
            get { return _maxOrderSize; }
            set { _maxOrderSize = value; }
        }

        public string TradingUnit
        {
            get { return _tradingUnit; }
            set { _tradingUnit = value; }
        }
        public long InstrumentID
        {
            get { return _instrumentID; }
            set { _instrumentID= value; }
        }
        public int PartitionID
        {
            get { return _partitionID; }
            set { _partitionID = value; }
        }
        public int DeliveryMechanism
        {
            get { return _deliveryMechanism; }
            set { _deliveryMechanism = value; }
        }
        public int AllowedDeviationQty
        {
            get { return _allowedDeviationQty; }
            set { _allowedDeviationQty = value; }
        }
        public string AssetClass
        {
            get { return _assetClass; }
            set { _assetClass = value; }
        }
        public string UnderlyingIdentifier
        {
            get { return _underlyingIdentifier; }
            set { _underlyingIdentifier = value; }
        }
        public string UnderlyingFutureTokenNo
        {
            get { return _underlyingFutureTokenNo; }
            set { _underlyingFutureTokenNo = value; }
        }
        public string ContractEndTimeIindicator
        {
            get { return _contractEndTimeIindicator; }
            set { _contractEndTimeIindicator = value; }
        }
    }
    /// <summary>
    /// Holds one commodity spread built from two leg contracts. There are only two leg token
    /// properties, and NoofLegsinStrategy is stored independently of them, so nothing ties the
    /// count to the legs kept here; a count of 3 has no third token field. NTAScripCode and both
    /// leg tokens are long.
    /// </summary>
    public class ZALVITROCommodityMasterSpread : ZALVITROCommodityMasterBase
    {
        private int _noofLegsinStrategy;


        private string _Eligibility;
       
        /// <summary>
        /// NTAScripCode is long, matching DerivativeMaster.NTAScripCode, so it copies across
        /// without a cast.
        /// </summary>
        private long _NTAScripCode;
       
        private long _ContractTokenNumLeg1;

        private long _ContractTokenNumLeg2;

        public int NoofLegsinStrategy
        {
            get { return _noofLegsinStrategy; }
            set { _noofLegsinStrategy= value; }
        }
        public string Eligibility
        {
            get { return _Eligibility; }
            set { _Eligibility= value; }
        }
        public long NTAScripCode
        {
            get { return _NTAScripCode; }
            set { _NTAScripCode= value; }
        }
        public long ContractTokenNumLeg1
        {
            get { return _ContractTokenNumLeg1; }
            set { _ContractTokenNumLeg1 = value; }
        }
        public long ContractTokenNumLeg2
        {
            get { return _ContractTokenNumLeg2; }
            set { _ContractTokenNumLeg2 = value; }
        }
    }
    /// <summary>
    /// Holds one derivative master record. GroupName starts as "DF", Precision and UnderlyingMarket
    /// as 0, and AssetCode and ProductCode as string.Empty. The other strings start as null and
    /// DeleteFlag as '\0'. StrikePrice is long while TickSize and BasePrice are int.
    /// </summary>
    public class DerivativeMasterBase
    {
        //Member var 
        private string _groupName = "DF";

        private int _Segment;

        private long _bowId;

        private long _contractTokenNum;

        private long _assestTokenNum;

        private string _instrumentType;

        private string _scripId;

        private string _underlyingAsset;

        /// <summary>
        /// ExpiryDate is text here, while NseDerivativeBase keeps LongExpiryDate as a long, so
        /// moving an expiry between the two needs a conversion by the caller.
        /// </summary>
        private string _expiryDate;

        private string _displayExpiryDate;

        private long _strikePrice;

        private string _optionType;

        private int _precision = 0;

        private int _minimumLotSize;

        /// <summary>
        /// QuantityMultiplier is int here but long on CurrencyMasterBase.
        /// </summary>
        private int _QuantityMultiplier;

        private int _tickSize;

        private string _instrumentName;

        private string _contractType;

        private string _scripGroup;

        private int _strategyID;

        private int _complexInstrumentType;

        private string _assetCode = string.Empty;

        private int _partitionID;

        private int _productID;

        private int _capacityGroupID;

        private int _underlyingMarket = 0;

        private int _basePrice;

        private char _deleteFlag;

        private string _productCode = string.Empty;

        /// <summary>
        /// ScripGroup and DerScripGroup are separate fields with no link; setting one leaves the
        /// other unchanged, and DerScripGroup reads null until set.
        /// </summary>
        private string _DerScripGroup;

        public int Segment
        {
            get { return _Segment; }
            set { _Segment= value; }
        }

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        public long BowId
        {
            get { return _bowId; }
            set { _bowId= value; }
        }
        public long ContractTokenNum
        {
            get { return _contractTokenNum; }
            set { _contractTokenNum = value; }
        }
        public long AssestTokenNum
        {
            get { return _assestTokenNum; }
            set { _assestTokenNum= value; }
        }
        public string InstrumentType
        {
            get { return _instrumentType; }
            set { _instrumentType = value; }
        }

        public string ScripId
        {
            get { return _scripId; }
            set { _scripId= value; }
        }
        public string UnderlyingAsset
        {
            get { return _underlyingAsset; }
            set { _underlyingAsset = value; }
        }
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }
        public string DisplayExpiryDate
        {
            get { return _displayExpiryDate; }
            set { _displayExpiryDate = value; }
        }
        public long StrikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }
        }
        public string OptionType
        {
            get { return _optionType; }
            set { _optionType = value; }
        }

        public int Precision
        {
            get { return _precision; }
            set { _precision = value; }
        }
        public int MinimumLotSize
        {
            get { return _minimumLotSize; }
            set { _minimumLotSize = value; }
        }

        public int QuantityMultiplier
        {
            get { return _QuantityMultiplier; }
            set { _QuantityMultiplier = value; }
        }
        public int TickSize
        {
            get { return _tickSize; }
            set { _tickSize = value; }
        }
        public string InstrumentName
        {
            get { return _instrumentName; }
            set { _instrumentName = value; }
        }
        public string ContractType
        {
            get { return _contractType; }
            set { _contractType = value; }
        }
        public string ScripGroup
        {
            get { return _scripGroup; }
            set { _scripGroup = value; }
        }
        public int StrategyID
        {
            get { return _strategyID; }
            set { _strategyID = value; }
        }
        public int ComplexInstrumentType
        {
            get { return _complexInstrumentType; }
            set { _complexInstrumentType = value; }
        }
        public string AssetCode
        {
            get { return _assetCode; }
            set { _assetCode= value; }
        }
        public int PartitionID
        {
            get { return _partitionID; }
            set { _partitionID = value; }
        }
        public int ProductID
        {
            get { return _productID;}
            set { _productID= value; }
        }
        public int CapacityGroupID
        {
            get { return _capacityGroupID; }
            set { _capacityGroupID= value; }
        }
        public int BasePrice
        {
            get { return _basePrice; }
            set { _basePrice = value; }
        }
        /// <summary>
        /// A char defaults to '\0', so an unset DeleteFlag is '\0' rather than any letter, and a
        /// check for "not set" has to compare against '\0'.
        /// </summary>
        public char DeleteFlag
        {
            get { return _deleteFlag; }
            set { _deleteFlag = value; }
        }
        public int UnderlyingMarket
        {
            get { return _underlyingMarket; }
            set { _underlyingMarket= value; }
        }
        public string ProductCode
        {
            get { return _productCode; }
            set { _productCode = value; }
        }
        public string DerScripGroup
        {
            get { return _DerScripGroup; }
            set { _DerScripGroup = value; }
        }
    }
    /// <summary>
    /// Extends DerivativeMasterBase with spread and leg members, but also redeclares
    /// QuantityMultiplier, UnderlyingMarket, ProductCode, StrategyID and ComplexInstrumentType with
    /// its own backing fields. These hide the base properties rather than override them, so each of
    /// these names has two stored values on one object. A DerivativeMaster reference uses the field
    /// declared here, while the same object seen as DerivativeMasterBase uses the base field. For
    /// example, setting ProductCode to "X" through a DerivativeMaster leaves
    /// ((DerivativeMasterBase)obj).ProductCode at string.Empty.
    /// </summary>
    public class DerivativeMaster : DerivativeMasterBase
    {
        private int _quantityMultiplier;
        public int QuantityMultiplier
        {
            get { return _quantityMultiplier; }
            set { _quantityMultiplier = value; }
        }

        /// <summary>
        /// This field starts at 0 like the base one, but a write through a DerivativeMaster
        /// reference never reaches the base field, so the two can drift apart.
        /// </summary>
        private int _underlyingMarket;
        public int UnderlyingMarket
        {
            get { return _underlyingMarket; }
            set { _underlyingMarket = value; }
        }

        /// <summary>
        /// This _productCode has no initializer and reads null on a new instance, while the hidden
        /// base ProductCode starts as string.Empty, so the two views of one object can differ even
        /// before any write.
        /// </summary>
        private string _productCode;
        public string ProductCode
        {
            get { return _productCode; }
            set { _productCode = value; }
        }

        /// <summary>
        /// CurrScripGroup also exists on CurrencyMasterBase, but DerivativeMaster does not derive
        /// from that class, so no shared type lets code reach this member on both.
        /// </summary>
        private string _CurrScripGroup;
        public string CurrScripGroup
        {
            get { return _CurrScripGroup; }
            set { _CurrScripGroup = value; }
        }

        /// <summary>
        /// The leg tokens here are int, while ZALVITROCommodityMasterSpread stores its leg tokens as
        /// long. Copying between the two types narrows the value, and a token above int.MaxValue
        /// will not fit.
        /// </summary>
        private int _contractTokenNum_Leg1;
        public int ContractTokenNum_Leg1
        {
            get { return _contractTokenNum_Leg1; }
            set { _contractTokenNum_Leg1 = value; }
        }

        private int _contractTokenNum_Leg2;
        public int ContractTokenNum_Leg2
        {
            get { return _contractTokenNum_Leg2; }
            set { _contractTokenNum_Leg2 = value; }
        }

        /// <summary>
        /// NTAScripCode is long, as on ZALVITROCommodityMasterSpread, so this member copies across
        /// without conversion, unlike the two int leg tokens above.
        /// </summary>
        private long _NTAscripCode;
        public long NTAScripCode
        {
            get { return _NTAscripCode; }
            set { _NTAscripCode = value; }
        }

        private int _strategyID;
        /// <summary>
        /// Hides the base StrategyID, and ZALVITROCommodityMasterBase has its own StrategyID too.
        /// On this object, the value read depends on whether the reference is typed
        /// DerivativeMaster or DerivativeMasterBase.
        /// </summary>
        public int StrategyID
        {
            get { return _strategyID; }
            set { _strategyID = value; }
        }

        private int _noofLegsinStrategy;
        /// <summary>
        /// As on ZALVITROCommodityMasterSpread, only two leg token members exist, so this count is
        /// stored independently of them.
        /// </summary>
        public int NoofLegsinStrategy
        {
            get { return _noofLegsinStrategy; }
            set { _noofLegsinStrategy = value; }
        }

        /// <summary>
        /// Eligibility is a char here but a string in ZALVITROCommodityMasterSpread. An unset char is
        /// '\0', not an empty string, and a multi-character value cannot be copied across.
        /// </summary>
        private char _eligibility;
        public char Eligibility
        {
            get { return _eligibility; }
            set { _eligibility = value; }
        }

        private int _complexInstrumentType;
        /// <summary>
        /// Hides the base ComplexInstrumentType in the same way as StrategyID; writes through a
        /// DerivativeMasterBase reference land in a different field.
        /// </summary>
        public int ComplexInstrumentType

        {
            get { return _complexInstrumentType; }
            set { _complexInstrumentType = value; }
        }

        private string _inBannedPeriod;
        /// <summary>
        /// InBannedPeriod is a string, like NseDerivativeBase.NCNInBannedPeriod, so it copies from
        /// there directly. ASMGSM.UnderBanPeriod is an int, so moving between that and this text
        /// form needs a conversion by the caller.
        /// </summary>
        public string InBannedPeriod
        {
            get { return _inBannedPeriod; }
            set { _inBannedPeriod = value; }
        }
    }
    /// <summary>
    /// Holds a set of int indicators for one scrip, keyed by the long ScripCode. Every member is an
    /// int that starts at 0, and no range is enforced, so any int, negative values included, is
    /// stored as given. Some members use explicit backing fields and the rest use auto-properties;
    /// callers see no difference between the two forms.
    /// </summary>
    public class ASMGSM
    {
        /// <summary>
        /// ScripCode is long, the same type as NseEquityBase.ScripCode and
        /// ZalvitroBowDetailBase.NseScripCode, so a code from either can be assigned here without a
        /// cast.
        /// </summary>
        private long _ScripCode;
        
        public long ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }

        private int _GSM;
        
        public int GSM
        {
            get { return _GSM; }
            set { _GSM = value; }
        }

        private int _ASM;
        
        public int ASM
        {
            get { return _ASM; }
            set { _ASM = value; }
        }
        
        private int _ASMST;

        public int ASMST
        {
            get { return _ASMST; }
            set { _ASMST = value; }
        }

        private int _Default1;
        
        public int Default1
        {
            get { return _Default1; }
            set { _Default1 = value; }
        }
        
        private int _ICA;
        
        public int ICA
        {
            get { return _ICA; }
            set { _ICA = value; }
        }

        private int _Pledge;
        
        public int Pledge
        {
            get { return _Pledge; }
            set { _Pledge = value; }
        }

        private int _TotalPledge;
        
        public int TotalPledge
        {
            get { return _TotalPledge; }
            set { _TotalPledge = value; }
        }
        
        private int _SMP;
        
        public int SMP
        {
            get { return _SMP; }
            set { _SMP = value; }
        }
        
        private int _ESM;
        
        public int ESM
        {
            get { return _ESM; }
            set { _ESM = value; }
        }
        
        private int _LossMaking;
        
        public int LossMaking
        {
            get { return _LossMaking; }
            set { _LossMaking = value; }
        }
        
        private int _Encumbered;
        
        public int Encumbered
        {
            get { return _Encumbered; }
            set { _Encumbered = value; }
        }

        private int _UnderZGroup;
        
        public int UnderZGroup
        {
            get { return _UnderZGroup; }
            set { _UnderZGroup = value; }
        }

        private int _Company;
        
        public int Company
        {
            get { return _Company; }
            set { _Company = value; }
        }
        
        private int _UnderBanPeriod;
        
        public int UnderBanPeriod
        {
            get { return _UnderBanPeriod; }
            set { _UnderBanPeriod = value; }
        }
        
        private int _Derivativecontracts;
        
        public int Derivativecontracts
        {
            get { return _Derivativecontracts; }
            set { _Derivativecontracts = value; }
        }
        
        private int _SMS;
        
        public int SMS
        {
            get { return _SMS; }
            set { _SMS = value; }
        }

        private int _IRP;

        public int IRP
        {
            get { return _IRP; }
            set { _IRP = value; }
        }
        /// <summary>
        /// From here on the members are auto-properties with no named field, so code inside the
        /// class must go through the property to read or write them; they also start at 0.
        /// </summary>
        public int AddOnPriceBand { get; set; }
        public int PEGreater50 { get; set; }
        public int EPSisZero { get; set; }
        public int UniquePanTraded100 { get; set; }
        public int MandatorySME { get; set; }
        public int SMEnotRegularTraded { get; set; }
        public int ClosePrice25Per5Day { get; set; }
        public int ClosePrice40Per15Day { get; set; }
        public int ClosePrice100Per60Day { get; set; }
        public int ClosePrice25Per15Day { get; set; }
        public int ClosePrice50Per1Month { get; set; }
        public int ClosePrice90Per3Month { get; set; }
        public int ClosePrice25Per1Month { get; set; }
        public int ClosePrice50Per3Month { get; set; }
        public int ClosePrice200Per365day { get; set; }
        public int ClosePrice75Per6Month { get; set; }
        public int ClosePrice100Per365day { get; set; }
        public int HighLowPrice75Per1Month { get; set; }
        public int HighLowPrice150Per3Month { get; set; }
        public int HighLowPrice75Per3Month { get; set; }
        public int HighLowPrice300Per365Day { get; set; }
        public int HighLowPrice100Per6Month { get; set; }
        public int HighLowPrice200Per365Day { get; set; }
        public int HighLowPrice150Per12Month { get; set; }
    }
    /// <summary>
    /// Holds one currency derivative record with nearly the same members as DerivativeMasterBase.
    /// It is a separate class, not a subclass, so an instance cannot be passed where a
    /// DerivativeMasterBase is expected. GroupName and ScripGroup both start as "CD". It has
    /// CurrScripGroup but no AssetCode, ProductCode or DerScripGroup, and QuantityMultiplier is
    /// long rather than int.
    /// </summary>
    public class CurrencyMasterBase
    {
        //Member var 
        private string _groupName = "CD";

        private int _Segment;

        private long _bowId;

        private long _contractTokenNum;

        private long _assestTokenNum;

        private string _instrumentType;

        private string _scripId;

        private string _underlyingAsset;

        private string _expiryDate;

        private string _displayExpiryDate;

        private long _strikePrice;

        private string _optionType;

        private int _precision = 0;

        private int _minimumLotSize;

        private int _tickSize;

        private string _instrumentName;

        private string _contractType;

        /// <summary>
        /// ScripGroup starts with the same "CD" text as GroupName, but the two are separate fields;
        /// changing one does not change the other.
        /// </summary>
        private string _scripGroup = "CD";

        /// <summary>
        /// QuantityMultiplier is long here. Copying it into DerivativeMasterBase.QuantityMultiplier
        /// needs a narrowing cast, and a value such as 3,000,000,000 exceeds int.MaxValue
        /// (2,147,483,647) and does not keep its value.
        /// </summary>
        private long _quantityMultiplier;

        private int _strategyID;

        private int _complexInstrumentType;

        private int _partitionID;

        private int _productID;

        private int _capacityGroupID;

        /// <summary>
        /// UnderlyingMarket is set to 0 explicitly, which is the same as the int default, so a new
        /// instance reads 0 either way.
        /// </summary>
        private int _underlyingMarket = 0;

        private int _basePrice;

        /// <summary>
        /// DeleteFlag defaults to '\0' as in DerivativeMasterBase, while
        /// ZALVITROCommodityMasterBaseCO keeps its flag as a string.
        /// </summary>
        private char _deleteFlag;

        private string _CurrScripGroup;

        public int Segment
        {
            get { return _Segment; }
            set { _Segment = value; }
        }
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        public long BowId
        {
            get { return _bowId; }
            set { _bowId = value; }
        }
        public long ContractTokenNum
        {
            get { return _contractTokenNum; }
            set { _contractTokenNum = value; }
        }
        public long AssestTokenNum
        {
            get { return _assestTokenNum; }
            set { _assestTokenNum = value; }
        }
        public string InstrumentType
        {
            get { return _instrumentType; }
            set { _instrumentType = value; }
        }

        public string ScripId
        {
            get { return _scripId; }
            set { _scripId = value; }
        }
        public string UnderlyingAsset
        {
            get { return _underlyingAsset; }
            set { _underlyingAsset = value; }
        }
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }
        public string DisplayExpiryDate
        {
            get { return _displayExpiryDate; }
            set { _displayExpiryDate = value; }
        }
        public long StrikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }
        }
        public string OptionType
        {
            get { return _optionType; }
            set { _optionType = value; }
        }

        public int Precision
        {
            get { return _precision; }
            set { _precision = value; }
        }
        public int MinimumLotSize
        {
            get { return _minimumLotSize; }
            set { _minimumLotSize = value; }
        }

        public int TickSize
        {
            get { return _tickSize; }
            set { _tickSize = value; }
        }
        public string InstrumentName
        {
            get { return _instrumentName; }
            set { _instrumentName = value; }
        }
        public string ContractType
        {
            get { return _contractType; }
            set { _contractType = value; }
        }
        public string ScripGroup
        {
            get { return _scripGroup; }
            set { _scripGroup = value; }
        }
        public long QuantityMultiplier
        {
            get { return _quantityMultiplier; }
            set { _quantityMultiplier = value; }
        }
       
        public int StrategyID
        {
            get { return _strategyID; }
            set { _strategyID = value; }
        }
        public int ComplexInstrumentType
        {
            get { return _complexInstrumentType; }
            set { _complexInstrumentType = value; }
        }
        public int PartitionID
        {
            get { return _partitionID; }
            set { _partitionID = value; }
        }
        public int ProductID
        {
            get { return _productID; }
            set { _productID = value; }
        }
        public int CapacityGroupID
        {
            get { return _capacityGroupID; }
            set { _capacityGroupID = value; }
        }
        public int UnderlyingMarket
        {
            get { return _underlyingMarket; }
            set { _underlyingMarket = value; }
        }
        public int BasePrice
        {
            get { return _basePrice; }
            set { _basePrice = value; }
        }
        public char DeleteFlag
        {
            get { return _deleteFlag; }
            set { _deleteFlag = value; }
        }
       
        /// <summary>
        /// CurrScripGroup has no initializer and reads null on a new instance, unlike ScripGroup,
        /// which starts as "CD".
        /// </summary>
        public string CurrScripGroup
        {
            get { return _CurrScripGroup; }
            set { _CurrScripGroup = value; }
        }

    }
}
