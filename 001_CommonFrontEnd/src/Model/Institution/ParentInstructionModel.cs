/*
 * Holds one parent instruction as bindable state: ids, scrip and member details, quantities,
 * prices, statuses, audit ids with display names, and back-colour strings. Most setters store the
 * value and then call NotifyPropertyChanged with the property's name. IsClone, AUDFlag and
 * FileType store without notifying, and ReplyCode_s is a plain auto-property. Six setters also
 * convert the new value into a numeric companion property (AbsoluteQuantity, TradeAvgPrice, Price,
 * Quantity, PendingQuantity, PriceCondition, ConditionPrice), so the companion is set and notified
 * before the original property. All other properties are independent and are filled by callers one
 * at a time.
 */
using System;
using System.Runtime.CompilerServices;
using CommonFrontEnd;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    /// <summary>
    /// Each setter passes its own name to NotifyPropertyChanged as a string literal, so renaming a
    /// property also means changing that literal to the same text, or the notification will name a
    /// property that no longer exists.
    /// </summary>
    public class ParentInstructionModel : BaseViewModel
    {
        /// <summary>
        /// The seven back-colour properties are plain strings that start as null. Nothing here
        /// checks their format or sets them from other fields, so any colour logic lives with
        /// whoever assigns them.
        /// </summary>
        private string _CndPriceBackColor;
        public string CndPriceBackColor
        {
            get
            {
                return _CndPriceBackColor;
            }
            set
            {
                _CndPriceBackColor = value;
                NotifyPropertyChanged("CndPriceBackColor");
            }
        }
        private string _PriceBackColor;
        public string PriceBackColor
        {
            get
            {
                return _PriceBackColor;
            }
            set
            {
                _PriceBackColor = value;
                NotifyPropertyChanged("PriceBackColor");
            }
        }
        private string _PriceCndBackColor;
        public string PriceCndBackColor
        {
            get
            {
                return _PriceCndBackColor;
            }
            set
            {
                _PriceCndBackColor = value;
                NotifyPropertyChanged("PriceCndBackColor");
            }
        }
        private string _AccountBackColor;
        public string AccountBackColor
        {
            get
            {
                return _AccountBackColor;
            }
            set
            {
                _AccountBackColor = value;
                NotifyPropertyChanged("AccountBackColor");
            }
        }
        private string _RemarksBackColor;
        public string RemarksBackColor
        {
            get
            {
                return _RemarksBackColor;
            }
            set
            {
                _RemarksBackColor = value;
                NotifyPropertyChanged("RemarksBackColor");
            }
        }
        private string _InternalRemarksBackColor;
        public string InternalRemarksBackColor
        {
            get
            {
                return _InternalRemarksBackColor;
            }
            set
            {
                _InternalRemarksBackColor = value;
                NotifyPropertyChanged("InternalRemarksBackColor");
            }
        }
        private string _QuantityBackColor;
        public string QuantityBackColor
        {
            get
            {
                return _QuantityBackColor;
            }
            set
            {
                _QuantityBackColor = value;
                NotifyPropertyChanged("QuantityBackColor");
            }
        }
        /// <summary>
        /// The setter stores the flag without calling NotifyPropertyChanged, so a change to IsClone
        /// after an object is bound is not announced. Starts false.
        /// </summary>
        private bool _isClone = false;
        public bool IsClone
        {
            get
            {
                return _isClone;
            }
            set
            {
                _isClone = value;
            }
        }
        private string _ParentSplitColor;
        public string ParentSplitColor
        {
            get
            {
                return _ParentSplitColor;
            }
            set
            {
                _ParentSplitColor = value;
                NotifyPropertyChanged("ParentSplitColor");
            }
        }
        /// <summary>
        /// A bool flag that starts false. It is separate from the ParentSplitColor string, and
        /// neither setter changes the other.
        /// </summary>
        private bool _ParentColor = false;
        public bool ParentColor
        {
            get
            {
                return _ParentColor;
            }
            set
            {
                _ParentColor = value;
                NotifyPropertyChanged("ParentColor");
            }
        }

        private string _ParentSplitStatus;
        public string ParentSplitStatus
        {
            get
            {
                return _ParentSplitStatus;
            }
            set
            {
                _ParentSplitStatus = value;
                NotifyPropertyChanged("ParentSplitStatus");
            }
        }
        private string _ISIN;
        public string ISIN
        {
            get
            {
                return _ISIN;
            }
            set
            {
                _ISIN = value;
                NotifyPropertyChanged("ISIN");
            }
        }
        private bool _ExecutionIntimation;
        public bool ExecutionIntimation
        {
            get
            {
                return _ExecutionIntimation;
            }
            set
            {
                _ExecutionIntimation = value;
                NotifyPropertyChanged("ExecutionIntimation");
            }
        }

        private string _BrokerTraderID;
        public string BrokerTraderID
        {
            get
            {
                return _BrokerTraderID;
            }
            set
            {
                _BrokerTraderID = value;
                NotifyPropertyChanged("BrokerTraderID");
            }
        }



        private string _SplitID;
        public string SplitID
        {
            get
            {
                return _SplitID;
            }
            set
            {
                _SplitID = value;
                NotifyPropertyChanged("SplitID");
            }
        }


        /// <summary>
        /// ParentTotalSchemeQuantity and ParentTotalSchemeQuantity1 are two separate Int64 values.
        /// Setting one leaves the other unchanged, and nothing here keeps them equal.
        /// </summary>
        private Int64 _ParentTotalSchemeQuantity;
        public Int64 ParentTotalSchemeQuantity
        {
            get
            {
                return _ParentTotalSchemeQuantity;
            }
            set
            {
                _ParentTotalSchemeQuantity = value;
                NotifyPropertyChanged("ParentTotalSchemeQuantity");
            }
        }

        private Int64 _ParentTotalSchemeQuantity1;
        public Int64 ParentTotalSchemeQuantity1
        {
            get
            {
                return _ParentTotalSchemeQuantity1;
            }
            set
            {
                _ParentTotalSchemeQuantity1 = value;
                NotifyPropertyChanged("ParentTotalSchemeQuantity1");
            }
        }

        /// <summary>
        /// The parent and scheme-wise assigned totals are stored as given. Nothing checks that
        /// assigned stays within the scheme total or keeps these values consistent with each other.
        /// </summary>
        private Int64 _ParentTotalAssignedQuantity;
        public Int64 ParentTotalAssignedQuantity
        {
            get
            {
                return _ParentTotalAssignedQuantity;
            }
            set
            {
                _ParentTotalAssignedQuantity = value;
                NotifyPropertyChanged("ParentTotalAssignedQuantity");
            }
        }

        private Int64 _SchemewiseSplitAssignedQuantity;
        public Int64 SchemewiseSplitAssignedQuantity
        {
            get
            {
                return _SchemewiseSplitAssignedQuantity;
            }
            set
            {
                _SchemewiseSplitAssignedQuantity = value;
                NotifyPropertyChanged("SchemewiseSplitAssignedQuantity");
            }
        }

        /// <summary>
        /// This is an auto-property with no backing field and no notification, so only a later read
        /// sees a new value.
        /// </summary>
        public Int16 ReplyCode_s { get; set; }

        /// <summary>
        /// BalanceQuantity and Submitted are display text only. Unlike Quantity, they get no
        /// numeric companion, so comparisons on them compare characters.
        /// </summary>
        private string _BalanceQuantity;
        public string BalanceQuantity
        {
            get
            {
                return _BalanceQuantity;
            }
            set
            {

                _BalanceQuantity = value;
                NotifyPropertyChanged("BalanceQuantity");
            }
        }
        private string _Submitted;
        public string Submitted
        {
            get
            {
                return _Submitted;
            }
            set
            {

                _Submitted = value;
                NotifyPropertyChanged("Submitted");
            }
        }

        /// <summary>
        /// The AbsoluteQuantity setter writes this value. Assigning Absoluevalueint directly does
        /// not change the AbsoluteQuantity text, so the two can then disagree.
        /// </summary>
        private Int64 _Absoluevalueint;
        public Int64 Absoluevalueint
        {
            get
            {
                return _Absoluevalueint;
            }
            set
            {
                _Absoluevalueint = value;
                NotifyPropertyChanged("Absoluevalueint");
            }
        }

        private string _AbsoluteQuantity;
        public string AbsoluteQuantity
        {
            get
            {
                return _AbsoluteQuantity;
            }
            // The text is stored first and then converted, so a bad value leaves the new text in
            // the field while Absoluevalueint keeps its old number.
            set
            {
                _AbsoluteQuantity = value;
                // Convert.ToInt64 gives 0 for null and 250 for "250". It throws FormatException
                // for text that is not a whole number, including "" and "12.5", and throws
                // OverflowException beyond the Int64 range. When it throws, the AbsoluteQuantity
                // notification is not raised.
                Absoluevalueint = Convert.ToInt64(value);
                NotifyPropertyChanged("AbsoluteQuantity");
            }
        }

        /// <summary>
        /// OriginalQuantity, QuantityinPercentage and SchemeName are stored as given, with no
        /// parsing or range check.
        /// </summary>
        private string _OriginalQuantity;
        public string OriginalQuantity
        {
            get
            {
                return _OriginalQuantity;
            }
            set
            {

                _OriginalQuantity = value;
                NotifyPropertyChanged("OriginalQuantity");
            }
        }

        private string _QuantityinPercentage;
        public string QuantityinPercentage
        {
            get
            {
                return _QuantityinPercentage;
            }
            set
            {

                _QuantityinPercentage = value;
                NotifyPropertyChanged("QuantityinPercentage");
            }
        }

        private string _SchemeName;
        public string SchemeName
        {
            get
            {
                return _SchemeName;
            }
            set
            {

                _SchemeName = value;
                NotifyPropertyChanged("SchemeName");
            }
        }
        private int _parentInstructionID;
        public int ParentInstructionID
        {
            get
            {
                return _parentInstructionID;
            }

            set
            {
                _parentInstructionID = value;
                NotifyPropertyChanged("ParentInstructionID");
            }
        }

        /// <summary>
        /// The setter does not notify, so a change to AUDFlag is invisible to anything waiting for
        /// notifications from this object.
        /// </summary>
        private string _aUDFlag;
        public string AUDFlag
        {
            get
            {
                return _aUDFlag;
            }

            set
            {
                _aUDFlag = value;
            }
        }


        private string _buyOrSell;
        public string BuyOrSell
        {
            get
            {
                return _buyOrSell;
            }

            set
            {
                _buyOrSell = value;
                NotifyPropertyChanged("BuyOrSell");
            }
        }

        private string _scripID;
        public string ScripID
        {
            get
            {
                return _scripID;
            }

            set
            {
                _scripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        private string _scripCode;
        public string ScripCode
        {
            get
            {
                return _scripCode;
            }

            set
            {
                _scripCode = value;
                NotifyPropertyChanged("ScripCode");
            }
        }

        private string _MemberName;
        public string MemberName
        {
            get
            {
                return _MemberName;
            }

            set
            {
                _MemberName = value;
                NotifyPropertyChanged("MemberName");
            }
        }

        private string _Tradername;
        public string Tradername
        {
            get
            {
                return _Tradername;
            }

            set
            {
                _Tradername = value;
                NotifyPropertyChanged("Tradername");
            }
        }

        /// <summary>
        /// AvgPrice and TotalTradedValue are Int64 values set independently. They are not derived
        /// from TradeAvgPrice or TradedQuantity here.
        /// </summary>
        private Int64 _AvgPrice;
        public Int64 AvgPrice
        {
            get
            {
                return _AvgPrice;
            }

            set
            {
                _AvgPrice = value;
                NotifyPropertyChanged("AvgPrice");
            }
        }
        private Int64 _TotalTradedValue;
        public Int64 TotalTradedValue
        {
            get
            {
                return _TotalTradedValue;
            }

            set
            {
                _TotalTradedValue = value;
                NotifyPropertyChanged("TotalTradedValue");
            }
        }

        /// <summary>
        /// The text form of the average trade price. Its setter also keeps TradeAvgPriceSort as a
        /// decimal copy.
        /// </summary>
        private String _TradeAvgPrice;
        public String TradeAvgPrice
        {
            get
            {
                return _TradeAvgPrice;
            }

            set
            {
                _TradeAvgPrice = value;
                // The guard reads the property back, so the field must already hold the new value.
                // Null and "" skip the conversion, and TradeAvgPriceSort keeps whatever it held
                // before rather than resetting to 0.
                if (TradeAvgPrice != null && TradeAvgPrice != string.Empty)
                {
                    // Convert.ToDecimal(string) parses with the current culture. Under a culture
                    // that uses '.' as the decimal point, "101.25" becomes 101.25m. Text that does
                    // not parse throws FormatException after the field has already changed.
                    TradeAvgPriceSort = Convert.ToDecimal(TradeAvgPrice);
                }
                NotifyPropertyChanged("TradeAvgPrice");
            }
        }

        /// <summary>
        /// A decimal copy makes comparisons numeric. As strings, "10" orders before "9"; as
        /// decimals, 9 comes first. Setting this property directly leaves TradeAvgPrice unchanged.
        /// </summary>
        private decimal _TradeAvgPriceSort;
        public decimal TradeAvgPriceSort
        {
            get
            {
                return _TradeAvgPriceSort;
            }

            set
            {
                _TradeAvgPriceSort = value;
                NotifyPropertyChanged("TradeAvgPriceSort");
            }
        }

        private string _price;
        public string Price
        {
            get
            {

                return _price;
            }

            set
            {

                _price = value;
                // Same pattern as TradeAvgPrice. Null or "" leaves PriceSort unchanged, and any
                // other text must parse as a decimal in the current culture or the setter throws
                // before announcing Price.
                if (Price != null && Price != "")
                    PriceSort = Convert.ToDecimal(Price);
                NotifyPropertyChanged("Price");
            }
        }

        /// <summary>
        /// PriceSort only follows Price through Price's setter. A direct assignment does not update
        /// the Price text.
        /// </summary>
        private decimal _PriceSort;
        public decimal PriceSort
        {
            get
            {
                return _PriceSort;
            }

            set
            {
                _PriceSort = value;
                NotifyPropertyChanged("PriceSort");
            }
        }

        private string _quantity;
        public string Quantity
        {
            get
            {
                return _quantity;
            }

            set
            {

                _quantity = value;
                // Only null skips the conversion here. "" and other non-numeric text reach
                // Convert.ToDecimal, which throws FormatException. By then the field already holds
                // the new text, but Quantity is not notified. For example, "1500" gives 1500m.
                if (Quantity != null)
                    QuantitySortParent = Convert.ToDecimal(Quantity);
                NotifyPropertyChanged("Quantity");
            }
        }
        /// <summary>
        /// Holds the last successful conversion of Quantity. It stays unchanged when Quantity is
        /// set to null.
        /// </summary>
        private decimal _QuantitySortParent;
        public decimal QuantitySortParent
        {
            get
            {
                return _QuantitySortParent;
            }

            set
            {
                _QuantitySortParent = value;
                NotifyPropertyChanged("QuantitySortParent");
            }
        }
        private string _pendingQuantity;
        public string PendingQuantity
        {
            get
            {
                return _pendingQuantity;
            }

            set
            {
                _pendingQuantity = value;
                // Same rule as Quantity: null keeps the old PendingQuantitySort, and any other
                // value must parse as a decimal or the setter throws after storing the text.
                if (PendingQuantity != null)
                    PendingQuantitySort = Convert.ToDecimal(PendingQuantity);
                NotifyPropertyChanged("PendingQuantity");
            }
        }

        private decimal _PendingQuantitySort;
        public decimal PendingQuantitySort
        {
            get
            {
                return _PendingQuantitySort;
            }

            set
            {
                _PendingQuantitySort = value;
                NotifyPropertyChanged("PendingQuantitySort");
            }
        }


        /// <summary>
        /// The traded quantity is an Int64 held separately from the string Quantity and
        /// PendingQuantity. Nothing here recomputes one from the others.
        /// </summary>
        private Int64 _tradedQuantity;
        public Int64 TradedQuantity
        {
            get
            {
                return _tradedQuantity;
            }

            set
            {
                _tradedQuantity = value;
                NotifyPropertyChanged("TradedQuantity");
            }
        }

        /// <summary>
        /// SplitIncrementalQty, SplitAcceptedQty, DeletedQuantity and SplitDeletedQuantity are
        /// separate counters. No setter checks them against each other or against the parent
        /// totals, and negative values are accepted.
        /// </summary>
        private Int64 _splitIncrementalQty;
        public Int64 SplitIncrementalQty
        {
            get
            {
                return _splitIncrementalQty;
            }

            set
            {
                _splitIncrementalQty = value;
                NotifyPropertyChanged("SplitIncrementalQty");
            }
        }

        private Int64 _splitAcceptedQty;
        public Int64 SplitAcceptedQty
        {
            get
            {
                return _splitAcceptedQty;
            }

            set
            {
                _splitAcceptedQty = value;
                NotifyPropertyChanged("SplitAcceptedQty");
            }
        }


        private Int64 _deletedQuantity;
        public Int64 DeletedQuantity
        {
            get
            {
                return _deletedQuantity;
            }

            set
            {
                _deletedQuantity = value;
                NotifyPropertyChanged("DeletedQuantity");
            }
        }


        private Int64 _splitDeletedQuantity;
        public Int64 SplitDeletedQuantity
        {
            get
            {
                return _splitDeletedQuantity;
            }

            set
            {
                _splitDeletedQuantity = value;
                NotifyPropertyChanged("SplitDeletedQuantity");
            }
        }

        /// <summary>
        /// Setting IsDeleted only changes the flag. DeletedQuantity and the other quantities are
        /// left as they are.
        /// </summary>
        private bool _isDeleted;
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }

            set
            {
                _isDeleted = value;
                NotifyPropertyChanged("IsDeleted");
            }
        }

        private PriceConditionType _priceCondition;
        public PriceConditionType PriceCondition
        {
            get
            {
                return _priceCondition;
            }

            set
            {
                _priceCondition = value;
                // Convert.ToDecimal on an enum value gives its underlying number, so
                // PriceConditionSort holds the enum member's numeric value rather than its name.
                PriceConditionSort = Convert.ToDecimal(PriceCondition);
                NotifyPropertyChanged("PriceCondition");
            }
        }

        /// <summary>
        /// Assigning this directly does not change PriceCondition, so the two stay in step only
        /// when callers set PriceCondition.
        /// </summary>
        private decimal _PriceConditionSort;
        public decimal PriceConditionSort
        {
            get
            {
                return _PriceConditionSort;
            }

            set
            {
                _PriceConditionSort = value;
                NotifyPropertyChanged("PriceConditionSort");
            }
        }

        private string _conditionPrice;
        public string ConditionPrice
        {
            get
            {
                return _conditionPrice;
            }

            set
            {
                _conditionPrice = value;
                // Only null is skipped. "" or non-numeric text throws FormatException from
                // Convert.ToDecimal after the text is stored, and ConditionPrice is then not
                // notified.
                if (ConditionPrice != null)
                {
                    ConditionPriceSort = Convert.ToDecimal(ConditionPrice);
                }
                NotifyPropertyChanged("ConditionPrice");
            }
        }

        /// <summary>
        /// Keeps the previous decimal when ConditionPrice is set to null, instead of falling back
        /// to 0.
        /// </summary>
        private decimal _ConditionPriceSort;
        public decimal ConditionPriceSort
        {
            get
            {
                return _ConditionPriceSort;
            }

            set
            {
                _ConditionPriceSort = value;
                NotifyPropertyChanged("ConditionPriceSort");
            }
        }

        /// <summary>
        /// Account, Remarks and InternalRemarks are free text stored unchanged. Their back-colour
        /// counterparts near the top are separate properties.
        /// </summary>
        private string _account;
        public string Account
        {
            get
            {
                return _account;
            }

            set
            {
                _account = value;
                NotifyPropertyChanged("Account");
            }
        }

        private string _remarks;
        public string Remarks
        {
            get
            {
                return _remarks;
            }

            set
            {
                _remarks = value;
                NotifyPropertyChanged("Remarks");
            }
        }
        private string _InternalRemarks;
        public string InternalRemarks
        {
            get
            {
                return _InternalRemarks;
            }

            set
            {
                _InternalRemarks = value;
                NotifyPropertyChanged("InternalRemarks");
            }
        }



        /// <summary>
        /// The last-update moment is kept as text, so nothing here parses it or orders it as a time
        /// value.
        /// </summary>
        private string _lastUpdated;
        public string LastUpdated
        {
            get
            {
                return _lastUpdated;
            }

            set
            {
                _lastUpdated = value;
                NotifyPropertyChanged("LastUpdated");
            }
        }

        /// <summary>
        /// UserId and DealerId are ints that default to 0 until a caller assigns them.
        /// </summary>
        private int _userId;
        public int UserId
        {
            get
            {
                return _userId;
            }

            set
            {
                _userId = value;
                NotifyPropertyChanged("UserId");
            }
        }

        private int _dealerId;
        public int DealerId
        {
            get
            {
                return _dealerId;
            }

            set
            {
                _dealerId = value;
                NotifyPropertyChanged("DealerId");
            }
        }

        private short _initiateFrom;
        public short InitiateFrom
        {
            get
            {
                return _initiateFrom;
            }

            set
            {
                _initiateFrom = value;
                NotifyPropertyChanged("InitiateFrom");
            }
        }

        private string _instructionStatus;
        public string InstructionStatus
        {
            get
            {
                return _instructionStatus;
            }

            set
            {
                _instructionStatus = value;
                NotifyPropertyChanged("InstructionStatus");
            }
        }
        /// <summary>
        /// InstructionStatus and InstructionStatusNew are independent strings. Setting either one
        /// does not copy to or clear the other.
        /// </summary>
        private string _instructionStatusNew;
        public string InstructionStatusNew
        {
            get
            {
                return _instructionStatusNew;
            }

            set
            {
                _instructionStatusNew = value;
                NotifyPropertyChanged("InstructionStatusNew");
            }
        }


        /// <summary>
        /// Each numeric creator or updater id has a matching Display string. The pairs are not kept
        /// in step here, so a caller that changes an id also has to set its display text.
        /// </summary>
        private int _createdMemberBy;
        public int CreatedMemberBy
        {
            get
            {
                return _createdMemberBy;
            }

            set
            {
                _createdMemberBy = value;
                NotifyPropertyChanged("CreatedMemberBy");
            }
        }
        private string _DisplayCreatedMemberBy;
        public string DisplayCreatedMemberBy
        {
            get
            {
                return _DisplayCreatedMemberBy;
            }

            set
            {
                _DisplayCreatedMemberBy = value;
                NotifyPropertyChanged("DisplayCreatedMemberBy");
            }
        }
        private int _createdTraderBy;
        public int CreatedTraderBy
        {
            get
            {
                return _createdTraderBy;
            }

            set
            {
                _createdTraderBy = value;
                NotifyPropertyChanged("CreatedTraderBy");
            }
        }
        private string _DisplayCreatedTraderBy;
        public string DisplayCreatedTraderBy
        {
            get
            {
                return _DisplayCreatedTraderBy;
            }

            set
            {
                _DisplayCreatedTraderBy = value;
                NotifyPropertyChanged("DisplayCreatedTraderBy");
            }
        }

        private int _updatedMemberBy;
        public int UpdatedMemberBy
        {
            get
            {
                return _updatedMemberBy;
            }

            set
            {
                _updatedMemberBy = value;
                NotifyPropertyChanged("UpdatedMemberBy");
            }
        }
        private string _DisplayUpdatedMemberBy;
        public string DisplayUpdatedMemberBy
        {
            get
            {
                return _DisplayUpdatedMemberBy;
            }

            set
            {
                _DisplayUpdatedMemberBy = value;
                NotifyPropertyChanged("DisplayUpdatedMemberBy");
            }
        }
        private int _updatedTraderBy;
        public int UpdatedTraderBy
        {
            get
            {
                return _updatedTraderBy;
            }

            set
            {
                _updatedTraderBy = value;
                NotifyPropertyChanged("UpdatedTraderBy");
            }
        }
        private string _DisplayUpdatedTraderBy;
        public string DisplayUpdatedTraderBy
        {
            get
            {
                return _DisplayUpdatedTraderBy;
            }

            set
            {
                _DisplayUpdatedTraderBy = value;
                NotifyPropertyChanged("DisplayUpdatedTraderBy");
            }
        }
        /// <summary>
        /// The int FundManagerId is stored in _fundManagerName, and the string FundManagerName
        /// below is stored in _fundManagerId. Code inside the class should use the properties so it
        /// reads the field with the right type.
        /// </summary>
        private int _fundManagerName;
        public int FundManagerId
        {
            get
            {
                return _fundManagerName;
            }

            set
            {
                _fundManagerName = value;
                NotifyPropertyChanged("FundManagerId");
            }
        }
        private string _fundManagerId;
        public string FundManagerName
        {
            get
            {
                return _fundManagerId;
            }

            set
            {
                _fundManagerId = value;
                NotifyPropertyChanged("FundManagerName");
            }
        }
        /// <summary>
        /// InstMember, InstTrader, InstDealer, BoltMember and BoltTrader are ints that start at 0,
        /// each set on its own.
        /// </summary>
        private int _instMember;
        public int InstMember
        {
            get
            {
                return _instMember;
            }

            set
            {
                _instMember = value;
                NotifyPropertyChanged("InstMember");
            }
        }
        private int _instTrader;
        public int InstTrader
        {
            get
            {
                return _instTrader;
            }

            set
            {
                _instTrader = value;
                NotifyPropertyChanged("InstTrader");
            }
        }
        private int _instDealer;
        public int InstDealer
        {
            get
            {
                return _instDealer;
            }

            set
            {
                _instDealer = value;
                NotifyPropertyChanged("InstDealer");
            }
        }
        private int _boltMember;
        public int BoltMember
        {
            get
            {
                return _boltMember;
            }

            set
            {
                _boltMember = value;
                NotifyPropertyChanged("BoltMember");
            }
        }
        private int _boltTrader;
        public int BoltTrader
        {
            get
            {
                return _boltTrader;
            }

            set
            {
                _boltTrader = value;
                NotifyPropertyChanged("BoltTrader");
            }
        }

        /// <summary>
        /// OnBehalfDealer is a string, unlike the int dealer ids above. Nothing converts between
        /// the two forms here.
        /// </summary>
        private string _OnBehalfDealer;
        public string OnBehalfDealer
        {
            get
            {
                return _OnBehalfDealer;
            }

            set
            {
                _OnBehalfDealer = value;
                NotifyPropertyChanged("OnBehalfDealer");
            }
        }

        /// <summary>
        /// An Int16 rather than a bool, so callers can store values other than 0 and 1. Nothing
        /// here limits its range.
        /// </summary>
        private Int16 _IsOnlineUMS;
        public Int16 IsOnlineUMS
        {
            get
            {
                return _IsOnlineUMS;
            }

            set
            {
                _IsOnlineUMS = value;
                NotifyPropertyChanged("IsOnlineUMS");
            }
        }

        private string _UserInstId;
        public string UserInstId
        {
            get
            {
                return _UserInstId;
            }
            set
            {
                _UserInstId = value;
                NotifyPropertyChanged("UserInstId");
            }
        }

        /// <summary>
        /// Like IsClone and AUDFlag, this setter does not notify, so a change to FileType is only
        /// seen on a later read.
        /// </summary>
        private string _FileType;
        public string FileType
        {
            get
            {
                return _FileType;
            }
            set
            {
                _FileType = value;
            }
        }

        /// <summary>
        /// A decimal stored as given. It is not computed here from TradedQuantity or the parent
        /// totals, and nothing enforces a 0–100 range.
        /// </summary>
        private decimal _ParentPercentExecution;
        public decimal ParentPercentExecution
        {
            get
            {
                return _ParentPercentExecution;
            }
            set
            {
                _ParentPercentExecution = value;
                NotifyPropertyChanged("ParentPercentExecution");
            }
        }

        /// <summary>
        /// ParentLTPBSE and ParentLTPNSE are text with no numeric companion, so comparing them
        /// orders by characters, not by value.
        /// </summary>
        private string _ParentLTPBSE;
        public string ParentLTPBSE
        {
            get
            {
                return _ParentLTPBSE;
            }
            set
            {
                _ParentLTPBSE = value;
                NotifyPropertyChanged("ParentLTPBSE");
            }
        }

        private string _ParentLTPNSE;
        public string ParentLTPNSE
        {
            get
            {
                return _ParentLTPNSE;
            }
            set
            {
                _ParentLTPNSE = value;
                NotifyPropertyChanged("ParentLTPNSE");
            }
        }

        private string _Value;
        public string Value
        {
            get
            {
                return _Value;
            }
            // Inside this setter, lowercase value is the incoming C# argument and Value is the
            // property, so writing Value here instead of value would call the setter again
            // recursively.
            set
            {
                _Value = value;
                NotifyPropertyChanged("Value");
            }
        }
    }
}
