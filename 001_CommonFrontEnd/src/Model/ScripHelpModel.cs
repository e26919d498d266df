/*
 * Gathers the descriptive fields of one scrip for lookup or display: identifiers and names,
 * trading and quotation quantities and units, lot, tick and face-value details, settlement and
 * delivery data, corporate-action dates and status flags. Most members follow one pattern: the
 * property writes a private backing field and then raises PropertyChanged through the private
 * NotifyPropertyChanged with its own name. Several dates appear twice, once as the raw string and
 * once as a DateTime, and the class never converts one into the other. The class has no access
 * modifier, so it is internal and only code in the same assembly can refer to it by name.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    class ScripHelpModel : INotifyPropertyChanged
    {
        private long _SCID;
        private string _SettlementType;
        /// <summary>
        /// num1 and num2 are public fields rather than properties. Assigning them raises no
        /// PropertyChanged, and WPF bindings, which read properties, cannot target them. Both start
        /// as null.
        /// </summary>
        public int? num1 = default(int?);
        public long? num2 = default(long?);
        /// <summary>
        /// ScripCode is nullable, so it starts as null rather than 0, and a caller must handle the
        /// no-value case before using it as an int.
        /// </summary>
        private int? _ScripCode = default(int?);
        private string _ExchangeCode;
        private string _ScripId;
        private string _ScripName;
        private string _SecurityName;
        /// <summary>
        /// The quantities, units, multiplier, lot size and similar figures from here down to
        /// SettlementCycle are strings. They are shown as supplied, and a caller that needs
        /// arithmetic must parse them and handle text that does not parse.
        /// </summary>
        private string _TradingQty;
        private string _TradingUnit;
        private string _Multiplier;
        private string _ProductSymbol;
        private string _TradableLotSize;
        private string _CapacityGroupID;
        private string _SingleOrderMaxlot;
        private string _ClosePrice;
        private string _QuotationQty;
        private string _QuotationUnit;
        private string _DeliveryWeight;
        private string _DeliveryUnit;
        private string _SettlementCycle;
        private string _PartitionId;
        private string _ProductId;
        private double _ProductIdSort;
        private string _InstrumentType;
        private string _GroupName;
        private string _ScripType;
        /// <summary>
        /// FaceValue is decimal, so a face value such as 0.1 is held exactly, while TickSize below
        /// is a double and may carry binary rounding.
        /// </summary>
        private decimal _FaceValue;
        /// <summary>
        /// MarketLot is an int and TradableLotSize a string, and the class does not tie them
        /// together.
        /// </summary>
        private int _MarketLot;
        private double _TickSize;
        private string _ZalvitroExclusive;
        private string _Status;
        /// <summary>
        /// Each date below comes as a string and DateTime pair. An unset DateTime holds
        /// DateTime.MinValue, not null, so code reading it must treat that value as no date.
        /// </summary>
        private string _ExDivDate;
        private DateTime _ExDivDateTime;
        private string _NoDelEndDate;
        private DateTime _NoDelEndDateTime;
        private string _NoDelStartDate;
        private DateTime _NoDelStartDateTime;
        private string _NewTickSize;
        private string _IsinCode;
        private string _CallAuctionIndicator;
        /// <summary>
        /// _BcStartDatemyVar backs the BcStartDate property. The field name differs from the
        /// property, but the notification still uses BcStartDate.
        /// </summary>
        private string _BcStartDatemyVar;
        private DateTime _BcStartDateTime;
        private string _ExBonusDate;
        private DateTime _ExBonusDateTime;
        private string _ExRightDate;
        private DateTime _ExRightDateTime;
        private string _FillerSecurityTypeFlag;
        private int _Filler2_GSM;
        private string _BcEndDate;
        private DateTime _BcEndDateTime;
        private long _SCSequenceId;

        public long SCID
        {
            get
            {
                return _SCID;
            }
            set
            {
                _SCID = value;
                NotifyPropertyChanged("SCID");
            }
        }
        /// <summary>
        /// SettlementType and SettlementCycle are both strings, and neither is validated.
        /// </summary>
        public string SettlementType
        {
            get
            {
                return _SettlementType;
            }
            set
            {
                _SettlementType = value;
                NotifyPropertyChanged("SettlementType");
            }
        }

        /// <summary>
        /// The setter is nullable, so assigning null is allowed and still raises the notification.
        /// </summary>
        public int? ScripCode
        {
            get
            {
                return _ScripCode;
            }
            set
            {
                _ScripCode = value;
                NotifyPropertyChanged("ScripCode");
            }
        }
        /// <summary>
        /// ExchangeCode is held as text, and nothing here restricts which codes it may hold.
        /// </summary>
        public string ExchangeCode
        {
            get
            {
                return _ExchangeCode;
            }
            set
            {
                _ExchangeCode = value;
                NotifyPropertyChanged("ExchangeCode");
            }
        }
        public string ScripId
        {
            get
            {
                return _ScripId;
            }
            set
            {
                _ScripId = value;
                NotifyPropertyChanged("ScripId");
            }
        }
        /// <summary>
        /// ScripName and SecurityName are separate strings with no link, so setting one leaves the
        /// other unchanged.
        /// </summary>
        public string ScripName
        {
            get
            {
                return _ScripName;
            }
            set
            {
                _ScripName = value;
                NotifyPropertyChanged("ScripName");
            }
        }
        public string SecurityName
        {
            get
            {
                return _SecurityName;
            }
            set
            {
                _SecurityName = value;
                NotifyPropertyChanged("SecurityName");
            }
        }
        /// <summary>
        /// TradingQty and TradingUnit are separate strings, so a quantity without its unit, or the
        /// reverse, is accepted.
        /// </summary>
        public string TradingQty
        {
            get
            {
                return _TradingQty;
            }
            set
            {
                _TradingQty = value;
                NotifyPropertyChanged("TradingQty");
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
        public string ProductSymbol
        {
            get
            {
                return _ProductSymbol;
            }
            set
            {
                _ProductSymbol = value;
                NotifyPropertyChanged("ProductSymbol");
            }
        }
        public string TradableLotSize
        {
            get
            {
                return _TradableLotSize;
            }
            set
            {
                _TradableLotSize = value;
                NotifyPropertyChanged("TradableLotSize");
            }
        }
        public string CapacityGroupID
        {
            get
            {
                return _CapacityGroupID;
            }
            set
            {
                _CapacityGroupID = value;
                NotifyPropertyChanged("CapacityGroupID");
            }
        }
        public string SingleOrderMaxlot
        {
            get
            {
                return _SingleOrderMaxlot;
            }
            set
            {
                _SingleOrderMaxlot = value;
                NotifyPropertyChanged("SingleOrderMaxlot");
            }

        }
        /// <summary>
        /// ClosePrice is a string, unlike the decimal FaceValue. It is displayed exactly as
        /// supplied and cannot be used in arithmetic without parsing.
        /// </summary>
        public string ClosePrice
        {
            get
            {
                return _ClosePrice;
            }
            set
            {
                _ClosePrice = value;
                NotifyPropertyChanged("ClosePrice");
            }
        }
        public string QuotationQty
        {
            get
            {
                return _QuotationQty;
            }
            set
            {
                _QuotationQty = value;
                NotifyPropertyChanged("QuotationQty");
            }
        }
        public string QuotationUnit
        {
            get
            {
                return _QuotationUnit;
            }
            set
            {
                _QuotationUnit = value;
                NotifyPropertyChanged("QuotationUnit");
            }
        }
        /// <summary>
        /// DeliveryWeight and DeliveryUnit are independent strings, with no check that both are
        /// set.
        /// </summary>
        public string DeliveryWeight
        {
            get
            {
                return _DeliveryWeight;
            }
            set
            {
                _DeliveryWeight = value;
                NotifyPropertyChanged("DeliveryWeight");
            }
        }
        public string DeliveryUnit
        {
            get
            {
                return _DeliveryUnit;
            }
            set
            {
                _DeliveryUnit = value;
                NotifyPropertyChanged("DeliveryUnit");
            }
        }
        public string SettlementCycle
        {
            get
            {
                return _SettlementCycle;
            }
            set
            {
                _SettlementCycle = value;
                NotifyPropertyChanged("SettlementCycle");
            }
        }
        public string PartitionId
        {
            get
            {
                return _PartitionId;
            }
            set
            {
                _PartitionId = value;
                NotifyPropertyChanged("PartitionId");
            }
        }
        public string ProductId
        {
            get
            {
                return _ProductId;
            }
            set
            {
                _ProductId = value;
                NotifyPropertyChanged("ProductId");
            }
        }
        /// <summary>
        /// ProductIdSort is a double kept next to the string ProductId. Nothing here fills it from
        /// ProductId, so the two only agree if the caller sets both.
        /// </summary>
        public double ProductIdSort
        {
            get
            {
                return _ProductIdSort;
            }
            set
            {
                _ProductIdSort = value;
                NotifyPropertyChanged("ProductIdSort");
            }
        }

        /// <summary>
        /// InstrumentType, GroupName and ScripType are plain strings, and the class does not
        /// compare them against any fixed list.
        /// </summary>
        public string InstrumentType
        {
            get
            {
                return _InstrumentType;
            }
            set
            {
                _InstrumentType = value;
                NotifyPropertyChanged("InstrumentType");
            }
        }
        public string GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                _GroupName = value;
                NotifyPropertyChanged("GroupName");
            }
        }
        public string ScripType
        {
            get
            {
                return _ScripType;
            }
            set
            {
                _ScripType = value;
                NotifyPropertyChanged("ScripType");
            }
        }
        public decimal FaceValue
        {
            get
            {
                return _FaceValue;
            }
            set
            {
                _FaceValue = value;
                NotifyPropertyChanged("FaceValue");
            }
        }
        public int MarketLot
        {
            get
            {
                return _MarketLot;
            }
            set
            {
                _MarketLot = value;
                NotifyPropertyChanged("MarketLot");
            }
        }
        /// <summary>
        /// The setter takes any double, including zero or a negative value, because nothing here
        /// checks the range.
        /// </summary>
        public double TickSize
        {
            get
            {
                return _TickSize;
            }
            set
            {
                _TickSize = value;
                NotifyPropertyChanged("TickSize");
            }
        }
        /// <summary>
        /// Stored as plain text with no parsing; the class attaches no meaning to its content.
        /// </summary>
        public string ZalvitroExclusive
        {
            get
            {
                return _ZalvitroExclusive;
            }
            set
            {
                _ZalvitroExclusive = value;
                NotifyPropertyChanged("ZalvitroExclusive");
            }
        }
        /// <summary>
        /// Status is stored as given, and setting it does not change any other property.
        /// </summary>
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
                NotifyPropertyChanged("Status");
            }
        }
        /// <summary>
        /// ExDivDate and ExDivDateTime are set independently, so a view showing one and code
        /// comparing on the other only agree if both are assigned.
        /// </summary>
        public string ExDivDate
        {
            get
            {
                return _ExDivDate;
            }
            set
            {
                _ExDivDate = value;
                NotifyPropertyChanged("ExDivDate");
            }
        }
        public DateTime ExDivDateTime
        {
            get
            {
                return _ExDivDateTime;
            }
            set
            {
                _ExDivDateTime = value;
                NotifyPropertyChanged("ExDivDateTime");
            }
        }
        /// <summary>
        /// NoDelStartDate and NoDelEndDate, each with its DateTime twin, are not checked for order,
        /// so an end before the start is stored as given.
        /// </summary>
        public string NoDelEndDate
        {
            get
            {
                return _NoDelEndDate;
            }
            set
            {
                _NoDelEndDate = value;
                NotifyPropertyChanged("NoDelEndDate");
            }
        }
        public DateTime NoDelEndDateTime
        {
            get
            {
                return _NoDelEndDateTime;
            }
            set
            {
                _NoDelEndDateTime = value;
                NotifyPropertyChanged("NoDelEndDateTime");
            }
        }
        public string NoDelStartDate
        {
            get
            {
                return _NoDelStartDate;
            }
            set
            {
                _NoDelStartDate = value;
                NotifyPropertyChanged("NoDelStartDate");
            }
        }
        public DateTime NoDelStartDateTime
        {
            get
            {
                return _NoDelStartDateTime;
            }
            set
            {
                _NoDelStartDateTime = value;
                NotifyPropertyChanged("NoDelStartDateTime");
            }
        }
        /// <summary>
        /// NewTickSize is kept as a string beside the double TickSize and is never copied into it.
        /// </summary>
        public string NewTickSize
        {
            get
            {
                return _NewTickSize;
            }
            set
            {
                _NewTickSize = value;
                NotifyPropertyChanged("NewTickSize");
            }
        }
        /// <summary>
        /// IsinCode is stored without any check of its length or content.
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
                NotifyPropertyChanged("IsinCode");
            }
        }
        /// <summary>
        /// CallAuctionIndicator is a string flag, and the class reads nothing from it.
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
                NotifyPropertyChanged("CallAuctionIndicator");
            }
        }
        /// <summary>
        /// The notification name BcStartDate matches this property rather than its backing field,
        /// which is what a binding on BcStartDate needs.
        /// </summary>
        public string BcStartDate
        {
            get
            {
                return _BcStartDatemyVar;
            }
            set
            {
                _BcStartDatemyVar = value;
                NotifyPropertyChanged("BcStartDate");
            }
        }
        public DateTime BcStartDateTime
        {
            get
            {
                return _BcStartDateTime;
            }
            set
            {
                _BcStartDateTime = value;
                NotifyPropertyChanged("BcStartDateTime");
            }
        }
        /// <summary>
        /// ExBonusDate and ExRightDate follow the same string plus DateTime pattern, with no
        /// conversion within each pair.
        /// </summary>
        public string ExBonusDate
        {
            get
            {
                return _ExBonusDate;
            }
            set
            {
                _ExBonusDate = value;
                NotifyPropertyChanged("ExBonusDate");
            }
        }
        public DateTime ExBonusDateTime
        {
            get
            {
                return _ExBonusDateTime;
            }
            set
            {
                _ExBonusDateTime = value;
                NotifyPropertyChanged("ExBonusDateTime");
            }
        }
        public string ExRightDate
        {
            get
            {
                return _ExRightDate;
            }
            set
            {
                _ExRightDate = value;
                NotifyPropertyChanged("ExRightDate");
            }
        }
        public DateTime ExRightDateTime
        {
            get
            {
                return _ExRightDateTime;
            }
            set
            {
                _ExRightDateTime = value;
                NotifyPropertyChanged("ExRightDateTime");
            }
        }
        public string FillerSecurityTypeFlag
        {
            get
            {
                return _FillerSecurityTypeFlag;
            }
            set
            {
                _FillerSecurityTypeFlag = value;
                NotifyPropertyChanged("FillerSecurityTypeFlag");
            }
        }
        /// <summary>
        /// Filler2_GSM is an int, unlike the string FillerSecurityTypeFlag above, so it starts at 0
        /// when unset.
        /// </summary>
        public int Filler2_GSM
        {
            get
            {
                return _Filler2_GSM;
            }
            set
            {
                _Filler2_GSM = value;
                NotifyPropertyChanged("Filler2_GSM");
            }
        }
        /// <summary>
        /// BcEndDate is not compared with BcStartDate, so the pair is stored in whatever order the
        /// caller gives.
        /// </summary>
        public string BcEndDate
        {
            get
            {
                return _BcEndDate;
            }
            set
            {
                _BcEndDate = value;
                NotifyPropertyChanged("BcEndDate");
            }
        }
        public DateTime BcEndDateTime
        {
            get
            {
                return _BcEndDateTime;
            }
            set
            {
                _BcEndDateTime = value;
                NotifyPropertyChanged("BcEndDateTime");
            }
        }
        /// <summary>
        /// SCSequenceId is a long separate from SCID, and nothing here derives one from the other.
        /// </summary>
        public long SCSequenceId
        {
            get
            {
                return _SCSequenceId;
            }
            set
            {
                _SCSequenceId = value;
                NotifyPropertyChanged("SCSequenceId");
            }
        }


        /// <summary>
        /// Subscribers get the sender and one property name per change. There is no batching, so
        /// setting many properties raises one event each.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Private, so only the setters in this class raise the event, and only when a handler is
        /// attached.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
