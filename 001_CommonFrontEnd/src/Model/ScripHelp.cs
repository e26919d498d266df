/*
 * Defines four bindable records for scrip data: a commodity contract in ScripHelpMCXCommodities, a
 * wide contract and strategy record in ScripHelpZALVITRO_BCX_CO_CFE, a strategy-leg subset in
 * ZALVITRO_BCX_SPD_CFE, and a search-result row in ScripSearchModel. Every property has a private
 * backing field and a setter. The setter stores the value and then calls its class's own private
 * NotifyPropertyChanged with the property's name, which raises PropertyChanged when anyone has
 * subscribed. The classes share no state and do no validation or conversion. Unset fields keep
 * their type defaults: 0, null or DateTime.MinValue.
 */
using System.ComponentModel;
using System;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Commodity contract record whose properties all carry the MC prefix. Its numeric properties
    /// are longs, except the two general ratio parts, which are decimals; the rest are strings. A
    /// new instance starts with every number at 0 and every string null.
    /// </summary>
    internal class ScripHelpMCXCommodities : INotifyPropertyChanged
    {
        private long _MCID;
        public long MCID
        {
            get { return this._MCID; }
            // The setter has no equality check, so assigning the value MCID already holds still
            // raises PropertyChanged, and listeners run again for an unchanged value.
            set { 
                // The field is written before the notification, so a handler that reads MCID back
                // during the event sees the new value; swapping these two lines would hand it the
                // old one.
                this._MCID = value;
                // The literal must match the property name exactly, because listeners match on it.
                // A typo here raises an event that no binding to MCID reacts to, and the compiler
                // does not catch it.
                NotifyPropertyChanged("MCID");
            }
        }

        private long _MCSequenceId;
        public long MCSequenceId
        {
            get { return this._MCSequenceId; }
            set
            {
                this._MCSequenceId = value;
                NotifyPropertyChanged("MCSequenceId");
            }
        }

        private string _MCInstrumentName;
        public string MCInstrumentName
        {
            get { return this._MCInstrumentName; }
            set
            {
                this._MCInstrumentName = value;
                NotifyPropertyChanged("MCInstrumentName");
            }
        }

        /// <summary>
        /// A long, while ScripHelpZALVITRO_BCX_CO_CFE keeps ScripCode and its leg tokens as ints;
        /// nothing in these classes maps one onto the other.
        /// </summary>
        private long _MCToken;
        public long MCToken
        {
            get { return this._MCToken; }
            set
            {
                this._MCToken = value;
                NotifyPropertyChanged("MCToken");
            }
        }

        private long _MCUnderlyingAsset;
        public long MCUnderlyingAsset
        {
            get { return this._MCUnderlyingAsset; }
            set
            {
                this._MCUnderlyingAsset = value;
                NotifyPropertyChanged("MCUnderlyingAsset");
            }
        }


        private string _MCContractCode;
        public string MCContractCode
        {
            get { return this._MCContractCode; }
            set
            {
                this._MCContractCode = value;
                NotifyPropertyChanged("MCContractCode");
            }
        }


        /// <summary>
        /// Stored as a long, so it has no fractional part. The strike price in
        /// ScripHelpZALVITRO_BCX_CO_CFE is a string, so moving a value between the two classes needs a
        /// parse or a format.
        /// </summary>
        private long _MCStrikePrice;
        public long MCStrikePrice
        {
            get { return this._MCStrikePrice; }
            set
            {
                this._MCStrikePrice = value;
                NotifyPropertyChanged("MCStrikePrice");
            }
        }


        private string _MCOptionType;
        public string MCOptionType
        {
            get { return this._MCOptionType; }
            set
            {
                this._MCOptionType = value;
                NotifyPropertyChanged("MCOptionType");
            }
        }

        
        /// <summary>
        /// The numeric expiry is kept apart from MCDisplayExpiryDate. The two have separate fields
        /// and setters, so whoever fills one must fill the other, or the two values disagree.
        /// </summary>
        private long _MCExpiryDate;
        public long MCExpiryDate
        {
            get { return this._MCExpiryDate; }
            set
            {
                this._MCExpiryDate = value;
                NotifyPropertyChanged("MCExpiryDate");
            }
        }


        /// <summary>
        /// Null until set, so a view bound to it shows nothing for a row whose code filled only
        /// MCExpiryDate.
        /// </summary>
        private string _MCDisplayExpiryDate;
        public string MCDisplayExpiryDate
        {
            get { return this._MCDisplayExpiryDate; }
            set
            {
                this._MCDisplayExpiryDate = value;
                NotifyPropertyChanged("MCDisplayExpiryDate");
            }
        }


        private string _MCContractDescription;
        public string MCContractDescription
        {
            get { return this._MCContractDescription; }
            set
            {
                this._MCContractDescription = value;
                NotifyPropertyChanged("MCContractDescription");
            }
        }


        /// <summary>
        /// MCQuotationUnit and MCQuotationMetric are separate properties with separate
        /// notifications; a change to one raises an event for that name only.
        /// </summary>
        private long _MCQuotationUnit;
        public long MCQuotationUnit
        {
            get { return this._MCQuotationUnit; }
            set
            {
                this._MCQuotationUnit = value;
                NotifyPropertyChanged("MCQuotationUnit");
            }
        }


        private string _MCQuotationMetric;
        public string MCQuotationMetric
        {
            get { return this._MCQuotationMetric; }
            set
            {
                this._MCQuotationMetric = value;
                NotifyPropertyChanged("MCQuotationMetric");
            }
        }

        
        private long _MCBoardLot;
        public long MCBoardLot
        {
            get { return this._MCBoardLot; }
            set
            {
                this._MCBoardLot = value;
                NotifyPropertyChanged("MCBoardLot");
            }
        }

        
        /// <summary>
        /// MCPriceTick and MCBoardLot are whole-number longs here. ScripHelpZALVITRO_BCX_CO_CFE holds
        /// the tick size as a string and the lot as an int, so values copied between the classes
        /// need conversion.
        /// </summary>
        private long _MCPriceTick;
        public long MCPriceTick
        {
            get { return this._MCPriceTick; }
            set
            {
                this._MCPriceTick = value;
                NotifyPropertyChanged("MCPriceTick");
            }
        }


        /// <summary>
        /// Held as a string, so any arithmetic with it needs a parse first; decimal.Parse throws
        /// ArgumentNullException on null and FormatException on non-numeric text.
        /// </summary>
        private string _MCPQFactor;
        public string MCPQFactor
        {
            get { return this._MCPQFactor; }
            set
            {
                this._MCPQFactor = value;
                NotifyPropertyChanged("MCPQFactor");
            }
        }


        /// <summary>
        /// Same name and string type as TradingUnit in ScripHelpZALVITRO_BCX_CO_CFE, so the value
        /// copies across as a plain assignment.
        /// </summary>
        private string _MCTradingUnit;
        public string MCTradingUnit
        {
            get { return this._MCTradingUnit; }
            set
            {
                this._MCTradingUnit = value;
                NotifyPropertyChanged("MCTradingUnit");
            }
        }

        
        /// <summary>
        /// This numerator and denominator are decimals here but ints in ScripHelpZALVITRO_BCX_CO_CFE.
        /// Both start at 0 until assigned, so a ratio taken before the denominator is set divides
        /// by zero and throws DivideByZeroException.
        /// </summary>
        private decimal _MCGeneralNumerator;
        public decimal MCGeneralNumerator
        {
            get { return this._MCGeneralNumerator; }
            set
            {
                this._MCGeneralNumerator = value;
                NotifyPropertyChanged("MCGeneralNumerator");
            }
        }

        
        /// <summary>
        /// With MCGeneralNumerator 3 and this at 4, dividing gives 0.75 exactly, because decimal
        /// keeps the fraction. The same values in the int pair of ScripHelpZALVITRO_BCX_CO_CFE
        /// divide to 0.
        /// </summary>
        private decimal _MCGeneralDenominator;
        public decimal MCGeneralDenominator
        {
            get { return this._MCGeneralDenominator; }
            set
            {
                this._MCGeneralDenominator = value;
                NotifyPropertyChanged("MCGeneralDenominator");
            }
        }


        /// <summary>
        /// A free string with no parsing or checks; whatever is assigned, null included, is stored
        /// and announced as is.
        /// </summary>
        private string _MCField3;
        public string MCField3
        {
            get { return this._MCField3; }
            set
            {
                this._MCField3 = value;
                NotifyPropertyChanged("MCField3");
            }
        }


        // Declare the event 
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the NotifyPropertyChanged method to raise the event 
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // The null test skips raising when no one has subscribed, as on a fresh instance, so
            // setters can run while an object is filled before any listener attaches.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                // A new PropertyChangedEventArgs is built on each call that has listeners, so
                // every property set allocates one object once something is subscribed.
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                // Raises with this instance as sender, so one handler attached to many rows can
                // tell which row changed, and with the name so it can tell which property changed.
                PropertyChanged(this, e);
            }
        }
    }

    /// <summary>
    /// Wide contract record. Most identifiers are ints; InstrumentID and NTAScripCode are longs.
    /// Each schedule date is stored both as a string and as a DateTime, and price, general and lot
    /// values each come as an int numerator and denominator pair. Two strategy leg tokens each have
    /// a Sort twin. Nothing links the paired fields, so callers must fill both halves.
    /// </summary>
    internal class ScripHelpZALVITRO_BCX_CO_CFE : INotifyPropertyChanged
    {
        private string _ProductType;
        public string ProductType
        {
            get { return this._ProductType; }
            set
            {
                this._ProductType = value;
                NotifyPropertyChanged("ProductType");
            }
        }

        private int _ProductID;
        public int ProductID
        {
            get { return this._ProductID; }
            set
            {
                this._ProductID = value;
                NotifyPropertyChanged("ProductID");
            }
        }


        /// <summary>
        /// Same name and int type as ScripSearchModel.ScripCode, so a search row's code assigns
        /// here without a cast. NTAScripCode below is a long and needs an explicit cast to become
        /// an int.
        /// </summary>
        private int _ScripCode;
        public int ScripCode
        {
            get { return this._ScripCode; }
            set
            {
                this._ScripCode = value;
                NotifyPropertyChanged("ScripCode");
            }
        }

        private int _AssetCode;
        public int AssetCode
        {
            get { return this._AssetCode; }
            set
            {
                this._AssetCode = value;
                NotifyPropertyChanged("AssetCode");
            }
        }

        private string _AssetSymbol;
        public string AssetSymbol
        {
            get { return this._AssetSymbol; }
            set
            {
                this._AssetSymbol = value;
                NotifyPropertyChanged("AssetSymbol");
            }
        }

        private string _Asset;
        public string Asset
        {
            get { return this._Asset; }
            set
            {
                this._Asset = value;
                NotifyPropertyChanged("Asset");
            }
        }

        private string _AssetGroup;
        public string AssetGroup
        {
            get { return this._AssetGroup; }
            set
            {
                this._AssetGroup = value;
                NotifyPropertyChanged("AssetGroup");
            }
        }

        private string _OptionType;
        public string OptionType
        {
            get { return this._OptionType; }
            set
            {
                this._OptionType = value;
                NotifyPropertyChanged("OptionType");
            }
        }

        /// <summary>
        /// long.Parse of a string with a fractional part such as "105.50" throws FormatException,
        /// and a null StrikePrice throws ArgumentNullException. Converting to MCStrikePrice
        /// therefore needs a check or TryParse.
        /// </summary>
        private string _StrikePrice;
        public string StrikePrice
        {
            get { return this._StrikePrice; }
            set
            {
                this._StrikePrice = value;
                NotifyPropertyChanged("StrikePrice");
            }
        }

        /// <summary>
        /// The string form of the expiry. ExpiryDateTime holds the DateTime form in its own field,
        /// and setting either one leaves the other and its listeners untouched.
        /// </summary>
        private string _Expiry;
        public string Expiry
        {
            get { return this._Expiry; }
            set
            {
                this._Expiry = value;
                NotifyPropertyChanged("Expiry");
            }
        }

        /// <summary>
        /// A binary double, unlike the decimal ratios in ScripHelpMCXCommodities, so a price such
        /// as 0.1 is held only approximately and sums can drift in the last digits.
        /// </summary>
        private double _BasePrice;
        public double BasePrice
        {
            get { return this._BasePrice; }
            set
            {
                this._BasePrice = value;
                NotifyPropertyChanged("BasePrice");
            }
        }

        private string _AssetDescription;
        public string AssetDescription
        {
            get { return this._AssetDescription; }
            set
            {
                this._AssetDescription = value;
                NotifyPropertyChanged("AssetDescription");
            }
        }

        private int _QuoteQty;
        public int QuoteQty
        {
            get { return this._QuoteQty; }
            set
            {
                this._QuoteQty = value;
                NotifyPropertyChanged("QuoteQty");
            }
        }
        private string _QuoteUnit;
        public string QuoteUnit
        {
            get { return this._QuoteUnit; }
            set
            {
                this._QuoteUnit = value;
                NotifyPropertyChanged("QuoteUnit");
            }
        }

        /// <summary>
        /// Copying MCBoardLot here needs a long-to-int cast. An unchecked cast of 2,147,483,648
        /// wraps to -2,147,483,648 silently, while a checked cast or Convert.ToInt32 throws
        /// OverflowException.
        /// </summary>
        private int _TradableLot;
        public int TradableLot
        {
            get { return this._TradableLot; }
            set
            {
                this._TradableLot = value;
                NotifyPropertyChanged("TradableLot");
            }
        }

        /// <summary>
        /// A string, so comparing two tick sizes compares text: "0.05" and "0.050" are unequal as
        /// strings though equal as numbers.
        /// </summary>
        private string _TickSize;
        public string TickSize
        {
            get { return this._TickSize; }
            set
            {
                this._TickSize = value;
                NotifyPropertyChanged("TickSize");
            }
        }

        /// <summary>
        /// Turning this into ContractStartDateTime is left to callers. DateTime.Parse throws
        /// FormatException on badly formed text, while DateTime.TryParse returns false and yields
        /// DateTime.MinValue.
        /// </summary>
        private string _ContractStart;
        public string ContractStart
        {
            get { return this._ContractStart; }
            set
            {
                this._ContractStart = value;
                NotifyPropertyChanged("ContractStart");
            }
        }

        private string _ContractEnd;
        public string ContractEnd
        {
            get { return this._ContractEnd; }
            set
            {
                this._ContractEnd = value;
                NotifyPropertyChanged("ContractEnd");
            }
        }

        private string _TenderStart;
        public string TenderStart
        {
            get { return this._TenderStart; }
            set
            {
                this._TenderStart = value;
                NotifyPropertyChanged("TenderStart");
            }
        }

        private string _TenderEnd;
        public string TenderEnd
        {
            get { return this._TenderEnd; }
            set
            {
                this._TenderEnd = value;
                NotifyPropertyChanged("TenderEnd");
            }
        }

        private string _DeliveryStart;
        public string DeliveryStart
        {
            get { return this._DeliveryStart; }
            set
            {
                this._DeliveryStart = value;
                NotifyPropertyChanged("DeliveryStart");
            }
        }

        private string _DeliveryEnd;
        public string DeliveryEnd
        {
            get { return this._DeliveryEnd; }
            set
            {
                this._DeliveryEnd = value;
                NotifyPropertyChanged("DeliveryEnd");
            }
        }

        private string _MaturityDate;
        public string MaturityDate
        {
            get { return this._MaturityDate; }
            set
            {
                this._MaturityDate = value;
                NotifyPropertyChanged("MaturityDate");
            }
        }

        /// <summary>
        /// A string rather than a bool, so any test on it is a string comparison, and a null flag
        /// equals no literal.
        /// </summary>
        private string _DeleteFlag;
        public string DeleteFlag
        {
            get { return this._DeleteFlag; }
            set
            {
                this._DeleteFlag = value;
                NotifyPropertyChanged("DeleteFlag");
            }
        }

        private string _ScripDesc;
        public string ScripDesc
        {
            get { return this._ScripDesc; }
            set
            {
                this._ScripDesc = value;
                NotifyPropertyChanged("ScripDesc");
            }
        }

        /// <summary>
        /// With PriceNumerator 1 and PriceDenominator 4, int division gives 0; casting either side
        /// to decimal first gives 0.25.
        /// </summary>
        private int _PriceNumerator;
        public int PriceNumerator
        {
            get { return this._PriceNumerator; }
            set
            {
                this._PriceNumerator = value;
                NotifyPropertyChanged("PriceNumerator");
            }
        }


        /// <summary>
        /// Starts at 0, and int division by 0 throws DivideByZeroException, so a ratio read before
        /// this is set fails instead of returning a value.
        /// </summary>
        private int _PriceDenominator;
        public int PriceDenominator
        {
            get { return this._PriceDenominator; }
            set
            {
                this._PriceDenominator = value;
                NotifyPropertyChanged("PriceDenominator");
            }
        }


        /// <summary>
        /// Copying MCGeneralNumerator here needs an explicit cast, which truncates toward zero:
        /// 2.5m becomes 2. A decimal outside int range throws OverflowException.
        /// </summary>
        private int _GeneralNumerator;
        public int GeneralNumerator
        {
            get { return this._GeneralNumerator; }
            set
            {
                this._GeneralNumerator = value;
                NotifyPropertyChanged("GeneralNumerator");
            }
        }


        private int _GeneralDenominator;
        public int GeneralDenominator
        {
            get { return this._GeneralDenominator; }
            set
            {
                this._GeneralDenominator = value;
                NotifyPropertyChanged("GeneralDenominator");
            }
        }

        /// <summary>
        /// The lot pair follows the same int rules as the price pair: division truncates, and it
        /// throws when the denominator is 0.
        /// </summary>
        private int _LotNumerator;
        public int LotNumerator
        {
            get { return this._LotNumerator; }
            set
            {
                this._LotNumerator = value;
                NotifyPropertyChanged("LotNumerator");
            }
        }


        private int _LotDenominator;
        public int LotDenominator
        {
            get { return this._LotDenominator; }
            set
            {
                this._LotDenominator = value;
                NotifyPropertyChanged("LotDenominator");
            }
        }

        /// <summary>
        /// default(DateTime) is DateTime.MinValue, so an unset expiry sorts before every real date
        /// and compares as earlier than any DateTime.Now.
        /// </summary>
        private DateTime _ExpiryDateTime;
        public DateTime ExpiryDateTime
        {
            get { return this._ExpiryDateTime; }
            set
            {
                this._ExpiryDateTime = value;
                NotifyPropertyChanged("ExpiryDateTime");
            }
        }

        private DateTime _ContractStartDateTime;
        public DateTime ContractStartDateTime
        {
            get { return this._ContractStartDateTime; }
            set
            {
                this._ContractStartDateTime = value;
                NotifyPropertyChanged("ContractStartDateTime");
            }
        }

        private DateTime _ContractEndDateTime;
        public DateTime ContractEndDateTime
        {
            get { return this._ContractEndDateTime; }
            set
            {
                this._ContractEndDateTime = value;
                NotifyPropertyChanged("ContractEndDateTime");
            }
        }

        private DateTime _TenderStartDateTime;
        public DateTime TenderStartDateTime
        {
            get { return this._TenderStartDateTime; }
            set
            {
                this._TenderStartDateTime = value;
                NotifyPropertyChanged("TenderStartDateTime");
            }
        }

        private DateTime _TenderEndDateTime;
        public DateTime TenderEndDateTime
        {
            get { return this._TenderEndDateTime; }
            set
            {
                this._TenderEndDateTime = value;
                NotifyPropertyChanged("TenderEndDateTime");
            }
        }

        private DateTime _DeliveryStartDateTime;
        public DateTime DeliveryStartDateTime
        {
            get { return this._DeliveryStartDateTime; }
            set
            {
                this._DeliveryStartDateTime = value;
                NotifyPropertyChanged("DeliveryStartDateTime");
            }
        }

        private DateTime _DeliveryEndDateTime;
        public DateTime DeliveryEndDateTime
        {
            get { return this._DeliveryEndDateTime; }
            set
            {
                this._DeliveryEndDateTime = value;
                NotifyPropertyChanged("DeliveryEndDateTime");
            }
        }

        private DateTime _MaturityDateDateTime;
        public DateTime MaturityDateDateTime
        {
            get { return this._MaturityDateDateTime; }
            set
            {
                this._MaturityDateDateTime = value;
                NotifyPropertyChanged("MaturityDateDateTime");
            }
        }

        private int _Precision;
        public int Precision
        {
            get { return this._Precision; }
            set
            {
                this._Precision = value;
                NotifyPropertyChanged("Precision");
            }
        }

        private string _TradingCurrency;
        public string TradingCurrency
        {
            get { return this._TradingCurrency; }
            set
            {
                this._TradingCurrency = value;
                NotifyPropertyChanged("TradingCurrency");
            }
        }

        private int _DeliveryWeight;
        public int DeliveryWeight
        {
            get { return this._DeliveryWeight; }
            set
            {
                this._DeliveryWeight = value;
                NotifyPropertyChanged("DeliveryWeight");
            }
        }

        private string _DeliveryUnit;
        public string DeliveryUnit
        {
            get { return this._DeliveryUnit; }
            set
            {
                this._DeliveryUnit = value;
                NotifyPropertyChanged("DeliveryUnit");
            }
        }

        private string _ProductMonth;
        public string ProductMonth
        {
            get { return this._ProductMonth; }
            set
            {
                this._ProductMonth = value;
                NotifyPropertyChanged("ProductMonth");
            }
        }

        private int _CapacityGroupID;
        public int CapacityGroupID
        {
            get { return this._CapacityGroupID; }
            set
            {
                this._CapacityGroupID = value;
                NotifyPropertyChanged("CapacityGroupID");
            }
        }

        private string _InstrumentLongName;
        public string InstrumentLongName
        {
            get { return this._InstrumentLongName; }
            set
            {
                this._InstrumentLongName = value;
                NotifyPropertyChanged("InstrumentLongName");
            }
        }

        /// <summary>
        /// No setter checks any quantity against this value, and it accepts any int, negatives and
        /// 0 included; it is only stored and announced.
        /// </summary>
        private int _MaxOrderSize;
        public int MaxOrderSize
        {
            get { return this._MaxOrderSize; }
            set
            {
                this._MaxOrderSize = value;
                NotifyPropertyChanged("MaxOrderSize");
            }
        }

        private string _TradingUnit;
        public string TradingUnit
        {
            get { return this._TradingUnit; }
            set
            {
                this._TradingUnit = value;
                NotifyPropertyChanged("TradingUnit");
            }
        }

        private long _InstrumentID;
        public long InstrumentID
        {
            get { return this._InstrumentID; }
            set
            {
                this._InstrumentID = value;
                NotifyPropertyChanged("InstrumentID");
            }
        }

        /// <summary>
        /// ComplexInstrumentType is an int here but a string in ZALVITRO_BCX_SPD_CFE. Copying it between
        /// the two classes needs a conversion.
        /// </summary>
        private int _ComplexInstrumentType;
        public int ComplexInstrumentType
        {
            get { return this._ComplexInstrumentType; }
            set
            {
                this._ComplexInstrumentType = value;
                NotifyPropertyChanged("ComplexInstrumentType");
            }
        }

        private int _PartitionID;
        public int PartitionID
        {
            get { return this._PartitionID; }
            set
            {
                this._PartitionID = value;
                NotifyPropertyChanged("PartitionID");
            }
        }

        private int _DeliveryMechanism;
        public int DeliveryMechanism
        {
            get { return this._DeliveryMechanism; }
            set
            {
                this._DeliveryMechanism = value;
                NotifyPropertyChanged("DeliveryMechanism");
            }
        }

        private int _AllowedDeviationQty;
        public int AllowedDeviationQty
        {
            get { return this._AllowedDeviationQty; }
            set
            {
                this._AllowedDeviationQty = value;
                NotifyPropertyChanged("AllowedDeviationQty");
            }
        }

        private string _AssetClass;
        public string AssetClass
        {
            get { return this._AssetClass; }
            set
            {
                this._AssetClass = value;
                NotifyPropertyChanged("AssetClass");
            }
        }

        private string _UnderlyingIdentifier;
        public string UnderlyingIdentifier
        {
            get { return this._UnderlyingIdentifier; }
            set
            {
                this._UnderlyingIdentifier = value;
                NotifyPropertyChanged("UnderlyingIdentifier");
            }
        }

        private string _UnderlyingFutureTokenNo;
        public string UnderlyingFutureTokenNo
        {
            get { return this._UnderlyingFutureTokenNo; }
            set
            {
                this._UnderlyingFutureTokenNo = value;
                NotifyPropertyChanged("UnderlyingFutureTokenNo");
            }
        }

        private string _ContractEndTimeIindicator;
        public string ContractEndTimeIindicator
        {
            get { return this._ContractEndTimeIindicator; }
            set
            {
                this._ContractEndTimeIindicator = value;
                // Listeners receive this exact spelling. Renaming the property without changing
                // the literal leaves bindings to the new name without updates.
                NotifyPropertyChanged("ContractEndTimeIindicator");
            }
        }

        private int _ContractTokenNum_Leg1;
        public int ContractTokenNum_Leg1
        {
            get { return this._ContractTokenNum_Leg1; }
            set
            {
                this._ContractTokenNum_Leg1 = value;
                NotifyPropertyChanged("ContractTokenNum_Leg1");
            }
        }

        /// <summary>
        /// ContractTokenNum_Leg1 and ContractTokenNumLeg1Sort have separate fields. Setting the leg
        /// token does not set its Sort twin, so code that sorts on the twin must assign it too.
        /// </summary>
        private int _ContractTokenNumLeg1Sort;
        public int ContractTokenNumLeg1Sort
        {
            get { return this._ContractTokenNumLeg1Sort; }
            set
            {
                this._ContractTokenNumLeg1Sort = value;
                NotifyPropertyChanged("ContractTokenNumLeg1Sort");
            }
        }

        private int _ContractTokenNum_Leg2;
        public int ContractTokenNum_Leg2
        {
            get { return this._ContractTokenNum_Leg2; }
            set
            {
                this._ContractTokenNum_Leg2 = value;
                NotifyPropertyChanged("ContractTokenNum_Leg2");
            }
        }

        /// <summary>
        /// Independent of ContractTokenNum_Leg2 in the same way as the Leg1 pair.
        /// </summary>
        private int _ContractTokenNumLeg2Sort;
        public int ContractTokenNumLeg2Sort
        {
            get { return this._ContractTokenNumLeg2Sort; }
            set
            {
                this._ContractTokenNumLeg2Sort = value;
                NotifyPropertyChanged("ContractTokenNumLeg2Sort");
            }
        }

        /// <summary>
        /// A long, while ScripCode above is an int; moving a value from here to there needs a cast
        /// that can overflow.
        /// </summary>
        private long _NTAScripCode;
        public long NTAScripCode
        {
            get { return this._NTAScripCode; }
            set
            {
                this._NTAScripCode = value;
                NotifyPropertyChanged("NTAScripCode");
            }
        }

        private int _StrategyID;
        public int StrategyID
        {
            get { return this._StrategyID; }
            set
            {
                this._StrategyID = value;
                NotifyPropertyChanged("StrategyID");
            }
        }

        /// <summary>
        /// The class has slots for two leg tokens only, and nothing checks this count against them.
        /// </summary>
        private int _NoofLegsinStrategy;
        public int NoofLegsinStrategy
        {
            get { return this._NoofLegsinStrategy; }
            set
            {
                this._NoofLegsinStrategy = value;
                NotifyPropertyChanged("NoofLegsinStrategy");
            }
        }

        /// <summary>
        /// A string here and in ZALVITRO_BCX_SPD_CFE, so the value copies between the two classes
        /// as a plain assignment.
        /// </summary>
        private string _Eligibility;
        public string Eligibility
        {
            get { return this._Eligibility; }
            set
            {
                this._Eligibility = value;
                NotifyPropertyChanged("Eligibility");
            }
        }

        // Declare the event 
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the NotifyPropertyChanged method to raise the event 
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // Each class has its own copy of this helper and event, so a listener must subscribe
            // to each instance it watches; subscribing to one row hears nothing from another.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }

    /// <summary>
    /// Strategy record with its own ContractTokenNum. It also has the leg tokens, NTAScripCode,
    /// StrategyID, NoofLegsinStrategy and Eligibility under the same names and types as in
    /// ScripHelpZALVITRO_BCX_CO_CFE, so those copy across as plain assignments. It has no Sort
    /// twins for the legs.
    /// </summary>
    internal class ZALVITRO_BCX_SPD_CFE : INotifyPropertyChanged
    {
        /// <summary>
        /// No property of this name exists in ScripHelpZALVITRO_BCX_CO_CFE, and nothing here
        /// relates it to the two leg tokens.
        /// </summary>
        private int _ContractTokenNum;
        public int ContractTokenNum
        {
            get { return this._ContractTokenNum; }
            set
            {
                this._ContractTokenNum = value;
                NotifyPropertyChanged("ContractTokenNum");
            }
        }

        private int _ContractTokenNum_Leg1;
        public int ContractTokenNum_Leg1
        {
            get { return this._ContractTokenNum_Leg1; }
            set
            {
                this._ContractTokenNum_Leg1 = value;
                NotifyPropertyChanged("ContractTokenNum_Leg1");
            }
        }

        private int _ContractTokenNum_Leg2;
        public int ContractTokenNum_Leg2
        {
            get { return this._ContractTokenNum_Leg2; }
            set
            {
                this._ContractTokenNum_Leg2 = value;
                NotifyPropertyChanged("ContractTokenNum_Leg2");
            }
        }

        private long _NTAScripCode;
        public long NTAScripCode
        {
            get { return this._NTAScripCode; }
            set
            {
                this._NTAScripCode = value;
                NotifyPropertyChanged("NTAScripCode");
            }
        }

        private int _StrategyID;
        public int StrategyID
        {
            get { return this._StrategyID; }
            set
            {
                this._StrategyID = value;
                NotifyPropertyChanged("StrategyID");
            }
        }
        private int _NoofLegsinStrategy;
        public int NoofLegsinStrategy
        {
            get { return this._NoofLegsinStrategy; }
            set
            {
                this._NoofLegsinStrategy = value;
                NotifyPropertyChanged("NoofLegsinStrategy");
            }
        }
        private string _Eligibility;
        public string Eligibility
        {
            get { return this._Eligibility; }
            set
            {
                this._Eligibility = value;
                NotifyPropertyChanged("Eligibility");
            }
        }
        /// <summary>
        /// This is a string here but an int in ScripHelpZALVITRO_BCX_CO_CFE, so values moving between
        /// the classes need a conversion.
        /// </summary>
        private string _ComplexInstrumentType;
        public string ComplexInstrumentType
        {
            get { return this._ComplexInstrumentType; }
            set
            {
                this._ComplexInstrumentType = value;
                NotifyPropertyChanged("ComplexInstrumentType");
            }
        }

        // Declare the event 
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the NotifyPropertyChanged method to raise the event 
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // With no subscriber, setting properties on this class only stores values.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }

    /// <summary>
    /// One row of scrip search results. ScripCode is an int, as in ScripHelpZALVITRO_BCX_CO_CFE, so
    /// codes copy across directly.
    /// </summary>
    internal class ScripSearchModel : INotifyPropertyChanged
    {
        /// <summary>
        /// A string identifier kept beside the int ScripCode. The two are set separately, and
        /// nothing keeps them in step.
        /// </summary>
        private string _ScripID;
        public string ScripID
        {
            get { return this._ScripID; }
            set
            {
                this._ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        private string _ScripName;
        public string ScripName
        {
            get { return this._ScripName; }
            set
            {
                this._ScripName = value;
                NotifyPropertyChanged("ScripName");
            }
        }

        private int _ScripCode;
        public int ScripCode
        {
            get { return this._ScripCode; }
            set
            {
                this._ScripCode = value;
                NotifyPropertyChanged("ScripCode");
            }
        }

        /// <summary>
        /// Stored as given, with no length or format check, and null until set.
        /// </summary>
        private string _ISIN;
        public string ISIN
        {
            get { return this._ISIN; }
            set
            {
                this._ISIN = value;
                NotifyPropertyChanged("ISIN");
            }
        }

        /// <summary>
        /// The backing field is camel-cased unlike the others, but the notification passes the
        /// property name GroupName, which is what listeners match on.
        /// </summary>
        private string _groupName;
        public string GroupName
        {
            get { return this._groupName; }
            set
            {
                this._groupName = value;
                NotifyPropertyChanged("GroupName");
            }
        }

        // Declare the event 
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the NotifyPropertyChanged method to raise the event 
        private void NotifyPropertyChanged(string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }
}
