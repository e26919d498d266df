/*
 * Holds the master record of one scrip as get/set properties over private fields, with no logic
 * beyond storing and returning each value unchanged. ScripMasterBase carries identity, trading
 * parameters such as lot, tick size and precision, and many int fields; ScripMaster adds an
 * exchange code, sequence numbers and corporate-action date strings. No property validates its
 * input, so ranges, formats and nulls are whatever the caller assigns. Defaults differ by field:
 * some strings start empty, others start null, and QuantityMultiplier alone starts at one.
 */
using CommonFrontEnd.Common;

namespace CommonFrontEnd.SharedMemories
{
    public class ScripMasterBase
    {
        /// <summary>
        /// Starts at 1 rather than 0, so on an object that was never filled in, a quantity
        /// multiplied by QuantityMultiplier stays unchanged instead of becoming zero.
        /// </summary>
        private int _quantityMultiplier = 1;
        /// <summary>
        /// Stays 0 until assigned, so code reading MarketLot on an unfilled object sees zero.
        /// </summary>
        private int _marketLot = 0;
        /// <summary>
        /// These strings start empty, so GroupName, ScripName and ScripId read as an empty string,
        /// not null, on a new object.
        /// </summary>
        private string _groupName = string.Empty;
        private long _faceValue = 0;
        private double _tickSize = 0;
        private int _filler2_GSM = 0;
        private string _scripName = string.Empty;
        private string _scripId = string.Empty;
        private long _scripCode = 0;
        private int _precision = 0;
        /// <summary>
        /// Fields from here on have no initializer: the int and decimal ones start at 0, the
        /// strings at null and the char at '\0'. Unlike GroupName or ScripName, ExpiryDate, Status
        /// or IsinCode can therefore be null when read before being set.
        /// </summary>
        private int _SettlementType;
        private string _TradingUnit;
        private int _ASM;
        private int _ASMST;
        private int _SMS;
        private int _IRP;
        private int _Default1;
        private int _ICA;
        private int _Pledge;
        private int _TotalPledge;
        private int _SMP;
        private int _ESM;
        private int _LossMaking;
        private int _Encumbered;
        private int _UnderZGroup;
        private int _Company;
        private int _UnderBanPeriod;
        private int _Derivativecontracts;
        private string _ExpiryDate;
        private string _ZalvitroExclusive;
        private string _Status;
        private string _partitionId;
        private string _marketSegmentID;
        private int _Segment;
        private string _CallAuctionIndicator;
        /// <summary>
        /// decimal, so percentages stored here keep exact decimal fractions, unlike the double
        /// TickSize.
        /// </summary>
        private decimal _iMPercentage;
        private decimal _eMPercentage;
        private char _InstrumentType;
        private int _bowtokenid;
        private string _IsinCode;

        public int SettlementType
        {
            get
            {
                return _SettlementType;
            }
            set
            {
                _SettlementType = value;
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
            }
        }

        public int ASM
        {
            get
            {
                return _ASM;
            }
            set
            {
                _ASM = value;
            }
        }

        public int ASMST
        {
            get
            {
                return _ASMST;
            }
            set
            {
                _ASMST = value;
            }
        }

        public int SMS
        {
            get
            {
                return _SMS;
            }
            set
            {
                _SMS = value;
            }
        }

        public int IRP
        {
            get
            {
                return _IRP;
            }
            set
            {
                _IRP = value;
            }
        }

        public int Default1
        {
            get
            {
                return _Default1;
            }
            set
            {
                _Default1 = value;
            }
        }

        public int ICA
        {
            get
            {
                return _ICA;
            }
            set
            {
                _ICA = value;
            }
        }

        public int Pledge
        {
            get
            {
                return _Pledge;
            }
            set
            {
                _Pledge = value;
            }
        }

        public int TotalPledge
        {
            get
            {
                return _TotalPledge;
            }
            set
            {
                _TotalPledge = value;
            }
        }

        public int SMP
        {
            get
            {
                return _SMP;
            }
            set
            {
                _SMP = value;
            }
        }

        public int ESM
        {
            get
            {
                return _ESM;
            }
            set
            {
                _ESM = value;
            }
        }

        public int LossMaking
        {
            get
            {
                return _LossMaking;
            }
            set
            {
                _LossMaking = value;
            }
        }

        public int Encumbered
        {
            get
            {
                return _Encumbered;
            }
            set
            {
                _Encumbered = value;
            }
        }

        public int UnderZGroup
        {
            get
            {
                return _UnderZGroup;
            }
            set
            {
                _UnderZGroup = value;
            }
        }

        public int Company
        {
            get
            {
                return _Company;
            }
            set
            {
                _Company = value;
            }
        }

        public int UnderBanPeriod
        {
            get
            {
                return _UnderBanPeriod;
            }
            set
            {
                _UnderBanPeriod = value;
            }
        }

        public int Derivativecontracts
        {
            get
            {
                return _Derivativecontracts;
            }
            set
            {
                _Derivativecontracts = value;
            }
        }

        public string ExpiryDate
        {
            get
            {
                return _ExpiryDate;
            }
            set
            {
                _ExpiryDate = value;
            }
        }

        public string ZalvitroExclusive
        {
            get
            {
                return _ZalvitroExclusive;
            }
            set
            {
                _ZalvitroExclusive = value;
            }
        }

        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }

        /// <summary>
        /// Auto-implemented properties that behave like the explicit ones above: each starts at 0
        /// and accepts any int without checks.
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

        /// <summary>
        /// Base version, starting null. ScripMaster hides it with its own field that starts empty,
        /// so for a new ScripMaster m, m.PartitionId is an empty string while
        /// ((ScripMasterBase)m).PartitionId is null.
        /// </summary>
        public string PartitionId
        {
            get
            {
                return _partitionId;
            }
            set
            {
                _partitionId = value;
            }
        }

        public string MarketSegmentID
        {
            get
            {
                return _marketSegmentID;
            }
            set
            {
                _marketSegmentID = value;
            }
        }

        /// <summary>
        /// int here, while ScripMasterAll keeps QuantityMultiplier as long. Copying from there into
        /// this property needs an explicit cast, and a value outside the int range does not survive
        /// it.
        /// </summary>
        public int QuantityMultiplier
        {
            get
            {
                return _quantityMultiplier;
            }
            set
            {
                _quantityMultiplier = value;
            }
        }

        public int Segment
        {
            get
            {
                return _Segment;
            }
            set
            {
                _Segment = value;
            }
        }

        public int MarketLot
        {
            get
            {
                return _marketLot;
            }
            set
            {
                _marketLot = value;
            }
        }

        public string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                _groupName = value;
            }
        }

        /// <summary>
        /// Whole-number long, and the only face-value field in either class, so ScripMaster exposes
        /// it only through this base property.
        /// </summary>
        public long FaceValue
        {
            get
            {
                return _faceValue;
            }
            set
            {
                _faceValue = value;
            }
        }

        /// <summary>
        /// double here, while ScripMaster also carries a NewTickSize string; the two are stored
        /// separately, and setting one never updates the other.
        /// </summary>
        public double TickSize
        {
            get
            {
                return _tickSize;
            }
            set
            {
                _tickSize = value;
            }
        }

        /// <summary>
        /// string in the base, hidden in ScripMaster by an int of the same name. A value written as
        /// "1" through a ScripMasterBase reference does not appear as 1 through a ScripMaster
        /// reference, which still reads its own int.
        /// </summary>
        public string CallAuctionIndicator
        {
            get
            {
                return _CallAuctionIndicator;
            }
            set
            {
                _CallAuctionIndicator = value;
            }
        }

        public int Filler2_GSM
        {
            get
            {
                return _filler2_GSM;
            }
            set
            {
                _filler2_GSM = value;
            }
        }

        public decimal IMPercentage
        {
            get
            {
                return _iMPercentage;
            }
            set
            {
                _iMPercentage = value;
            }
        }

        public decimal EMPercentage
        {
            get
            {
                return _eMPercentage;
            }
            set
            {
                _eMPercentage = value;
            }
        }

        public string ScripName
        {
            get
            {
                return _scripName;
            }
            set
            {
                _scripName = value;
            }
        }

        public string ScripId
        {
            get
            {
                return _scripId;
            }
            set
            {
                _scripId = value;
            }
        }

        /// <summary>
        /// long, matching the ScripCode fields of the record classes, so it can be copied from them
        /// without a cast.
        /// </summary>
        public long ScripCode
        {
            get
            {
                return _scripCode;
            }
            set
            {
                _scripCode = value;
            }
        }

        /// <summary>
        /// Unassigned, this reads as '\0', which differs from the ' ' default used for the char
        /// fields in ScripMaster.
        /// </summary>
        public char InstrumentType
        {
            get
            {
                return _InstrumentType;
            }
            set
            {
                _InstrumentType = value;
            }
        }

        public int Precision
        {
            get
            {
                return _precision;
            }
            set
            {
                _precision = value;
            }
        }

        public int BowTokenID
        {
            get
            {
                return _bowtokenid;
            }
            set
            {
                _bowtokenid = value;
            }
        }

        /// <summary>
        /// Base IsinCode starts null, while ScripMaster's IsinCode starts empty and is a separate
        /// value. An ISIN must therefore be set through the same reference type that later code
        /// reads it from.
        /// </summary>
        public string IsinCode
        {
            get
            {
                return _IsinCode;
            }
            set
            {
                _IsinCode = value;
            }
        }
    }

    /// <summary>
    /// Extends ScripMasterBase with corporate-action dates and exchange fields. It redeclares
    /// PartitionId, ZalvitroExclusive, Status, IsinCode and CallAuctionIndicator, which hides the
    /// base members. Each of those names therefore holds two separate values. Which one is read or
    /// written depends on whether the object is referenced as ScripMaster or as ScripMasterBase,
    /// and assigning through one leaves the other unchanged.
    /// </summary>
    public class ScripMaster : ScripMasterBase
    {
        /// <summary>
        /// Every field of this class has an initializer, unlike most base fields: strings start
        /// empty, ints at 0 and chars at a space.
        /// </summary>
        private int _sCID = 0;
        private string _exchangeCode = string.Empty;
        /// <summary>
        /// Private to ScripMaster and distinct from the base _partitionId; from inside this class
        /// the base value is reachable only through base.PartitionId.
        /// </summary>
        private string _partitionId = string.Empty;
        private char _scripType = ' ';
        /// <summary>
        /// char here, where the base ZalvitroExclusive and Status are strings, so each holds
        /// exactly one character and can never be null.
        /// </summary>
        private char _zalvitroExclusive = ' ';
        private char _status = ' ';
        /// <summary>
        /// Dates in this class are plain strings with no parsing or format check, and an unset date
        /// reads as an empty string rather than null.
        /// </summary>
        private string _exDivDate = string.Empty;
        private string _noDelEndDate = string.Empty;
        private string _noDelStartDate = string.Empty;
        private string _newTickSize = string.Empty;
        /// <summary>
        /// Starts empty, while the hidden base IsinCode field starts null.
        /// </summary>
        private string _isinCode = string.Empty;
        /// <summary>
        /// Starts at 0, while the base CallAuctionIndicator string starts null.
        /// </summary>
        private int _callAuctionIndicator = 0;
        private string _bcStartDate = string.Empty;
        private string _exBonusDate = string.Empty;
        private string _exRightDate = string.Empty;
        private string _filler = string.Empty;
        private string _bcEndDate = string.Empty;
        private int _filler3 = 0;
        private int _sCSequenceId = 0;

        public int SCID
        {
            get
            {
                return _sCID;
            }
            set
            {
                _sCID = value;
            }
        }

        /// <summary>
        /// Starts as an empty string, so a new object's ExchangeCode is never null.
        /// </summary>
        public string ExchangeCode
        {
            get
            {
                return _exchangeCode;
            }
            set
            {
                _exchangeCode = value;
            }
        }

        /// <summary>
        /// Setting m.PartitionId = "P1" on a ScripMaster m changes only this field;
        /// ((ScripMasterBase)m).PartitionId keeps its previous value, which is null on a new
        /// object.
        /// </summary>
        public string PartitionId
        {
            get
            {
                return _partitionId;
            }
            set
            {
                _partitionId = value;
            }
        }

        public char ScripType
        {
            get
            {
                return _scripType;
            }
            set
            {
                _scripType = value;
            }
        }

        /// <summary>
        /// The type changes from string to char, so a base string value cannot be moved here by
        /// plain assignment. Picking a character such as s[0] throws for an empty or null string.
        /// </summary>
        public char ZalvitroExclusive
        {
            get
            {
                return _zalvitroExclusive;
            }
            set
            {
                _zalvitroExclusive = value;
            }
        }

        /// <summary>
        /// Reads ' ' until set, whereas ((ScripMasterBase)m).Status reads null until set.
        /// </summary>
        public char Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public string ExDivDate
        {
            get
            {
                return _exDivDate;
            }
            set
            {
                _exDivDate = value;
            }
        }

        /// <summary>
        /// NoDelStartDate and NoDelEndDate are independent strings; nothing checks their order or
        /// that either holds a date.
        /// </summary>
        public string NoDelEndDate
        {
            get
            {
                return _noDelEndDate;
            }
            set
            {
                _noDelEndDate = value;
            }
        }

        public string NoDelStartDate
        {
            get
            {
                return _noDelStartDate;
            }
            set
            {
                _noDelStartDate = value;
            }
        }

        public string NewTickSize
        {
            get
            {
                return _newTickSize;
            }
            set
            {
                _newTickSize = value;
            }
        }

        public string IsinCode
        {
            get
            {
                return _isinCode;
            }
            set
            {
                _isinCode = value;
            }
        }

        /// <summary>
        /// Only this int is seen through a ScripMaster reference; on a new object it reads 0 while
        /// the hidden base property reads null.
        /// </summary>
        public int CallAuctionIndicator
        {
            get
            {
                return _callAuctionIndicator;
            }
            set
            {
                _callAuctionIndicator = value;
            }
        }

        /// <summary>
        /// BcStartDate and BcEndDate are set independently; nothing checks that the start precedes
        /// the end or that either is a valid date.
        /// </summary>
        public string BcStartDate
        {
            get
            {
                return _bcStartDate;
            }
            set
            {
                _bcStartDate = value;
            }
        }

        public string ExBonusDate
        {
            get
            {
                return _exBonusDate;
            }
            set
            {
                _exBonusDate = value;
            }
        }

        public string ExRightDate
        {
            get
            {
                return _exRightDate;
            }
            set
            {
                _exRightDate = value;
            }
        }

        public string Filler
        {
            get
            {
                return _filler;
            }
            set
            {
                _filler = value;
            }
        }

        public string BcEndDate
        {
            get
            {
                return _bcEndDate;
            }
            set
            {
                _bcEndDate = value;
            }
        }

        public int Filler3
        {
            get
            {
                return _filler3;
            }
            set
            {
                _filler3 = value;
            }
        }

        /// <summary>
        /// Plain int starting at 0; nothing in this class changes it except its own setter.
        /// </summary>
        public int SCSequenceId
        {
            get
            {
                return _sCSequenceId;
            }
            set
            {
                _sCSequenceId = value;
            }
        }
    }
}
