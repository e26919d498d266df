/*
 * Holds the state of one instruction record as an object derived from BaseViewModel. Most setters
 * store the value in a private backing field and then call NotifyPropertyChanged with the
 * property's own name; a smaller group stores without notifying. A few setters derive other
 * values: ConditionPrice, SplitQuantity, Quantity and AvgPriceInString parse their string into a
 * decimal *Sort companion, and SplitIncreamentalQuantity copies its long into one. DGOTMktVolumes
 * blanks itself based on OTMktVolumel, so OTMktVolumel must be set first. ShallowCopy returns a
 * field-by-field clone, and other paired values, such as Price and PriceInDecimal, are not kept in
 * step, so the caller must set each one.
 */
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Institution
{
    /// <summary>
    /// Model for Maintain Instruction Data
    /// </summary>
    public class MainInstructionModel : BaseViewModel
    {
        private string _InternalRemarksForSplit;
        public string InternalRemarksForSplit
        {
            get { return _InternalRemarksForSplit; }
            // Each notifying setter here assigns the field first and then passes its property name
            // to NotifyPropertyChanged as a string literal. If a property is renamed, that literal
            // must be renamed with it, or the notification keeps going out under the old name.
            set { _InternalRemarksForSplit = value; NotifyPropertyChanged("InternalRemarksForSplit"); }
        }

        /// <summary>
        /// BalanceQuantitySplit is free text. It is not derived from the long BalanceQuantity, and
        /// BalanceQuantity is not derived from it, so each must be assigned on its own.
        /// </summary>
        private string _BalanceQuantitySplit;
        public string BalanceQuantitySplit
        {
            get
            { return _BalanceQuantitySplit; }
            set
            {
                _BalanceQuantitySplit = value; NotifyPropertyChanged("BalanceQuantitySplit");
            }
        }

        private string _UserInstId;
        public string UserInstId
        {
            get
            { return _UserInstId; }
            set
            {
                _UserInstId = value; NotifyPropertyChanged("UserInstId");
            }
        }

        /// <summary>
        /// Value holds text and Value_d holds a double. Neither setter updates the other, so code
        /// that reads both must assign both.
        /// </summary>
        private string _Value;
        public string Value
        {
            get
            { return _Value; }
            set
            {
                _Value = value; NotifyPropertyChanged("Value");
            }
        }

        private double _Value_d;
        public double Value_d
        {
            get
            { return _Value_d; }
            set
            {
                _Value_d = value; NotifyPropertyChanged("Value_d");
            }
        }
        private string _SummValue;
        public string SummValue
        {
            get
            { return _SummValue; }
            set
            { _SummValue = value; NotifyPropertyChanged("SummValue"); }
        }

        /// <summary>
        /// The property FilterScripWiseKey is backed by a field named _FilterScripWise. Its setter
        /// does not call NotifyPropertyChanged, so changing the key raises no notification.
        /// FilterSchemeWiseKey below behaves the same way.
        /// </summary>
        private string _FilterScripWise;
        public string FilterScripWiseKey
        {
            get
            { return _FilterScripWise; }
            set
            { _FilterScripWise = value;}
        }

        private string _FilterSchemeWise;
        public string FilterSchemeWiseKey
        {
            get
            { return _FilterSchemeWise; }
            set
            { _FilterSchemeWise = value; }
        }

        private string _ISIN;
        public string ISIN
        {
            get
            { return _ISIN; }
            set
            { _ISIN = value; NotifyPropertyChanged("ISIN"); }
        }

        /// <summary>
        /// MemberwiseClone creates a new object of the same runtime type without running a
        /// constructor or field initializers, and copies every field value, including inherited
        /// ones. Value-type, enum and string fields can then be changed on either instance without
        /// affecting the other, while any other reference-typed field refers to the same object in
        /// both. The result is typed object, so callers must cast it back to MainInstructionModel.
        /// </summary>
        public object ShallowCopy()
        {
            return this.MemberwiseClone();
        }

      private string _SchemeName;
        public string SchemeName
        {
            get
            { return _SchemeName; }
            set
            { _SchemeName = value; NotifyPropertyChanged("SchemeName"); }
        }

        /// <summary>
        /// IsSubmitted is a string, not a bool, and its setter stores whatever text it is given
        /// without checking it.
        /// </summary>
        private string _IsSubmitted;
        public string IsSubmitted
        {
            get
            { return _IsSubmitted; }
            set
            { _IsSubmitted = value; NotifyPropertyChanged("IsSubmitted"); }
        }

        private string _Status;
        public string Status
        {
            get
            { return _Status; }
            set
            { _Status = value; NotifyPropertyChanged("Status"); }
        }

        /// <summary>
        /// Assignedqty, TradedQuantitycol, CuAssignedQty and Splitquantitycol are all strings.
        /// Unlike SplitQuantity, none of them is parsed into a decimal companion, so this class
        /// keeps no numeric form of these values.
        /// </summary>
        private string _Assignedqty;
        public string Assignedqty
        {
            get
            { return _Assignedqty; }
            set
            { _Assignedqty = value; NotifyPropertyChanged("Assignedqty"); }
        }

        private string _TradedQuantitycol;
        public string TradedQuantitycol
        {
            get
            { return _TradedQuantitycol; }
            set
            { _TradedQuantitycol = value; NotifyPropertyChanged("TradedQuantitycol"); }
        }

        private string _CuAssignedQty;
        public string CuAssignedQty
        {
            get
            { return _CuAssignedQty; }
            set
            { _CuAssignedQty = value; NotifyPropertyChanged("CuAssignedQty"); }
        }

        private string _Splitquantitycol;
        public string Splitquantitycol
        {
            get
            { return _Splitquantitycol; }
            set
            { _Splitquantitycol = value; NotifyPropertyChanged("Splitquantitycol"); }
        }

        /// <summary>
        /// Tradername (field _Tradername) and TraderName (field _traderName, further down) are two
        /// separate properties with separate storage. Setting one leaves the other unchanged, and
        /// each notifies under its own exact casing.
        /// </summary>
        private string _Tradername;
        public string Tradername
        {
            get
            { return _Tradername; }
            set
            { _Tradername = value; NotifyPropertyChanged("Tradername"); }
        }

        private string _SplitIDcol;
        public string SplitIDcol
        {
            get
            { return _SplitIDcol; }
            set
            { _SplitIDcol = value; NotifyPropertyChanged("SplitIDcol"); }
        }

        /// <summary>
        /// ParentInstructionID and SplitInstructionID are plain ints that start at 0. This class
        /// does not link them to each other or check that a split refers to an existing parent.
        /// </summary>
        private int _parentInstructionID;
        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set
            {
                _parentInstructionID = value;
                NotifyPropertyChanged("ParentInstructionID");
            }
        }


        /// <summary>
        /// DGOTMktVolumes reads OTMktVolumel at the moment DGOTMktVolumes is assigned. Changing
        /// OTMktVolumel afterwards does not revisit DGOTMktVolumes, so text stored earlier stays as
        /// it was.
        /// </summary>
        private long _OTmktVolumel;
        public long OTMktVolumel
        {
            get { return _OTmktVolumel; }
            set
            {
                _OTmktVolumel = value;
                NotifyPropertyChanged("OTMktVolumel");
            }
        }

        private string _DGOTmktVolumes;
        public string DGOTMktVolumes
        {
            get { return _DGOTmktVolumes; }
            set
            {
                // If OTMktVolumel equals MainWindowVM.BLANKVALUE at this moment, the incoming text
                // is replaced by string.Empty, and that empty value is what gets stored and
                // notified. Otherwise the text is stored unchanged. This is why OTMktVolumel has
                // to be assigned before DGOTMktVolumes.
                if (OTMktVolumel == MainWindowVM.BLANKVALUE)
                    value = string.Empty;

                _DGOTmktVolumes = value;
                NotifyPropertyChanged("DGOTMktVolumes");
            }
        }

        /// <summary>
        /// IsOTPositionAvailable is set on its own. Nothing in this class derives it from
        /// OTMktVolumel or DGOTMktVolumes.
        /// </summary>
        private bool _IsOTPositionAvailable;
        public bool IsOTPositionAvailable
        {
            get { return _IsOTPositionAvailable; }
            set
            {
                _IsOTPositionAvailable = value;

                NotifyPropertyChanged("IsOTPositionAvailable");
            }
        }

        private string _terminalName;
        public string TerminalName
        {
            get { return _terminalName; }
            set
            {
                _terminalName = value;

                NotifyPropertyChanged("TerminalName");
            }
        }

        private string _memberName;
        public string MemberName
        {
            get { return _memberName; }
            set
            {
                _memberName = value;

                NotifyPropertyChanged("MemberName");
            }
        }

        private string _traderName;
        public string TraderName
        {
            get { return _traderName; }
            set
            {
                _traderName = value;

                NotifyPropertyChanged("TraderName");
            }
        }

        /// <summary>
        /// InstShortName, DealerInstName, DealerName and InstUserName are display strings stored as
        /// given. They are not derived from the numeric ids such as DealerId, InstDealer or UserId,
        /// which must be set separately.
        /// </summary>
        private string _InstShortName;
        public string InstShortName
        {
            get { return _InstShortName; }
            set
            {
                _InstShortName = value;

                NotifyPropertyChanged("InstShortName");
            }
        }

        private string _dealerInstName;
        public string DealerInstName
        {
            get { return _dealerInstName; }
            set
            {
                _dealerInstName = value;

                NotifyPropertyChanged("DealerInstName");
            }
        }

        private string _dealerName;
        public string DealerName
        {
            get { return _dealerName; }
            set
            {
                _dealerName = value;

                NotifyPropertyChanged("DealerName");
            }
        }

        private string _InstUserName;
        public string InstUserName
        {
            get { return _InstUserName; }
            set
            {
                _InstUserName = value;

                NotifyPropertyChanged("InstUserName");
            }
        }

        private int _splitInstructionID;
        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set
            {
                _splitInstructionID = value;
                NotifyPropertyChanged("SplitInstructionID");
            }
        }

        /// <summary>
        /// Because this initializer is true, a newly constructed instance reads as active until a
        /// caller assigns false. ShallowCopy carries over the current value rather than re-running
        /// this initializer.
        /// </summary>
        private bool _IsInstructionActive = true;
        public bool IsInstructionActive
        {
            get { return _IsInstructionActive; }
            set
            {
                _IsInstructionActive = value;
                NotifyPropertyChanged("IsInstructionActive");
            }
        }

        private string _buyOrSell;
        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set
            {
                _buyOrSell = value;
                NotifyPropertyChanged("BuyOrSell");
            }
        }

        private string _scripID;
        public string ScripID
        {
            get { return _scripID; }
            set
            {
                _scripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        /// <summary>
        /// ScripID and NSEScripID, and likewise ScripCode and NSEScripCode, are independent
        /// strings. Assigning one of a pair does not fill or clear the other.
        /// </summary>
        private string _NSEscripID;
        public string NSEScripID
        {
            get { return _NSEscripID; }
            set
            {
                _NSEscripID = value;
                NotifyPropertyChanged("NSEScripID");
            }
        }

        /// <summary>
        /// InstMemberDealer is a single string. It is not built from the int InstMember and
        /// InstDealer properties, and it does not update them.
        /// </summary>
        private string _InstMemberDealer;
        public string InstMemberDealer
        {
            get { return _InstMemberDealer; }
            set
            {
                _InstMemberDealer = value;
                NotifyPropertyChanged("InstMemberDealer");
            }
        }



        private string _scripCode;
        public string ScripCode
        {
            get { return _scripCode; }
            set
            {
                _scripCode = value;
                NotifyPropertyChanged("ScripCode");
            }
        }

        /// <summary>
        /// This field starts as "-1" rather than null, so a null check on NSEScripCode does not
        /// detect an instance whose NSE code was never assigned. The initial string stays until a
        /// caller assigns the property.
        /// </summary>
        private string _NSEscripCode="-1";
        public string NSEScripCode
        {
            get { return _NSEscripCode; }
            set
            {
                _NSEscripCode = value;
                NotifyPropertyChanged("NSEScripCode");
            }
        }

        /// <summary>
        /// IsStartTime is a flag stored next to the StartTime text. Neither setter touches the
        /// other, so clearing the flag leaves any earlier StartTime string in place.
        /// </summary>
        private bool _isStartTime;
        public bool IsStartTime
        {
            get { return _isStartTime; }
            set
            {
                _isStartTime = value;
                NotifyPropertyChanged("IsStartTime");
            }
        }

        private string _startTime;
        public string StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                NotifyPropertyChanged("StartTime");
            }
        }

        /// <summary>
        /// IsEndTimeEOD and IsEndTimeCustom (further down) are separate bools, and this class does
        /// not make them exclude each other. Setting one true does not set the other false, so a
        /// caller switching end-time modes must clear the other flag itself.
        /// </summary>
        private bool _isEndTimeEOD;
        public bool IsEndTimeEOD
        {
            get { return _isEndTimeEOD; }
            set
            {
                _isEndTimeEOD = value;
                NotifyPropertyChanged("IsEndTimeEOD");
            }
        }

        /// <summary>
        /// IsParentQuickSplit and IsBulkSplit store their values without calling
        /// NotifyPropertyChanged, so changing them raises no notification. Both start false.
        /// </summary>
        private bool _IsParentQuickSplit = false;
        public bool IsParentQuickSplit
        {
            get { return _IsParentQuickSplit; }
            set
            {
                _IsParentQuickSplit = value;                
            }
        }

        private bool _IsBulkSplit = false;
        public bool IsBulkSplit
        {
            get { return _IsBulkSplit; }
            set
            {
                _IsBulkSplit = value;                
            }
        }

        /// <summary>
        /// CopyParentInst and IsManualInstruction are strings whose setters do not call
        /// NotifyPropertyChanged. Their text is stored without any check.
        /// </summary>
        private string _copyParentInst;
        public string CopyParentInst
        {
            get { return _copyParentInst; }
            set { _copyParentInst = value; }
        }

        private string _isManualInstruction;
        public string IsManualInstruction
        {
            get { return _isManualInstruction; }
            set { _isManualInstruction = value; }
        }

        /// <summary>
        /// Assigning AUDFlag does not fill PreviousAUDFlag automatically. A caller that needs the
        /// earlier flag must copy AUDFlag into PreviousAUDFlag before overwriting AUDFlag.
        /// </summary>
        private string _aUDFlag;
        public string AUDFlag
        {
            get { return _aUDFlag; }
            set { _aUDFlag = value; NotifyPropertyChanged("AUDFlag"); }
        }

        private string _previousaUDFlag;
        public string PreviousAUDFlag
        {
            get { return _previousaUDFlag; }
            set { _previousaUDFlag = value; NotifyPropertyChanged("PreviousAUDFlag"); }
        }

        private bool _isEndTimeCustom;
        public bool IsEndTimeCustom
        {
            get { return _isEndTimeCustom; }
            set
            {
                _isEndTimeCustom = value;
                NotifyPropertyChanged("IsEndTimeCustom");
            }
        }

        private string _endTime;
        public string EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                NotifyPropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// Duration and Interval are kept as raw text. Unlike ConditionPrice, neither is parsed, so
        /// a malformed value is stored without error.
        /// </summary>
        private string _duration;
        public string Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                NotifyPropertyChanged("Duration");
            }
        }

        private string _interval;
        public string Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                NotifyPropertyChanged("Interval");
            }
        }

        /// <summary>
        /// IsMaxVolume and MaxVolume are independent. Clearing the flag does not clear the
        /// MaxVolume text, and setting MaxVolume does not raise the flag.
        /// </summary>
        private bool _isMaxVolume;
        public bool IsMaxVolume
        {
            get { return _isMaxVolume; }
            set
            {
                _isMaxVolume = value;
                NotifyPropertyChanged("IsMaxVolume");
            }
        }

        private string _maxVolume;
        public string MaxVolume
        {
            get { return _maxVolume; }
            set
            {
                _maxVolume = value;
                NotifyPropertyChanged("MaxVolume");
            }
        }

        private PriceConditionType _priceCondition;
        public PriceConditionType PriceCondition
        {
            get { return _priceCondition; }
            set
            {
                _priceCondition = value;
                NotifyPropertyChanged("PriceCondition");
            }
        }
      

        /// <summary>
        /// This property and the IsChange* properties that follow are strings, not bools, and each
        /// is stored and notified under its own name. Nothing in this class sets them when the
        /// matching value changes, so the caller must mark each change itself.
        /// IsChangePriceCondition and IsChangeConditionPrice are two distinct properties with
        /// separate storage.
        /// </summary>
        private string _IsChangePriceCondition;
        public string IsChangePriceCondition
        {
            get { return _IsChangePriceCondition; }
            set  {_IsChangePriceCondition = value;  NotifyPropertyChanged("IsChangePriceCondition");}
        }

        private string _IsChangeConditionPrice;
        public string IsChangeConditionPrice
        {
            get { return _IsChangeConditionPrice; }
            set { _IsChangeConditionPrice = value; NotifyPropertyChanged("IsChangeConditionPrice"); }
        }
        
        private string _IsChangeInstruction;
        public string IsChangeInstruction
        {
            get { return _IsChangeInstruction; }
            set { _IsChangeInstruction = value; NotifyPropertyChanged("IsChangeInstruction"); }
        }

        private string _IsChangeSplitIncreamentalQuantity;
        public string IsChangeSplitIncreamentalQuantity
        {
            get { return _IsChangeSplitIncreamentalQuantity; }
            set { _IsChangeSplitIncreamentalQuantity = value; NotifyPropertyChanged("IsChangeSplitIncreamentalQuantity"); }
        }

        private string _IsChangeStartTime;
        public string IsChangeStartTime
        {
            get { return _IsChangeStartTime; }
            set { _IsChangeStartTime = value; NotifyPropertyChanged("IsChangeStartTime"); }
        }

        private string _IsChangeEndTime;
        public string IsChangeEndTime
        {
            get { return _IsChangeEndTime; }
            set { _IsChangeEndTime = value; NotifyPropertyChanged("IsChangeEndTime"); }
        }

        private string _IsChangeInterval;
        public string IsChangeInterval
        {
            get { return _IsChangeInterval; }
            set { _IsChangeInterval = value; NotifyPropertyChanged("IsChangeInterval"); }
        }

        private string _IsChangeDuration;
        public string IsChangeDuration
        {
            get { return _IsChangeDuration; }
            set { _IsChangeDuration = value; NotifyPropertyChanged("IsChangeDuration"); }
        }

        private string _IsChangeMaxVolume;
        public string IsChangeMaxVolume
        {
            get { return _IsChangeMaxVolume; }
            set { _IsChangeMaxVolume = value; NotifyPropertyChanged("IsChangeMaxVolume"); }
        }

        private string _IsChangeAccount;
        public string IsChangeAccount
        {
            get { return _IsChangeAccount; }
            set { _IsChangeAccount = value; NotifyPropertyChanged("IsChangeAccount"); }
        }

        private string _IsChangeRetention;
        public string IsChangeRetention
        {
            get { return _IsChangeRetention; }
            set { _IsChangeRetention = value; NotifyPropertyChanged("IsChangeRetention"); }
        }

        private string _IsChangeDisclosedQuantity;
        public string IsChangeDisclosedQuantity
        {
            get { return _IsChangeDisclosedQuantity; }
            set { _IsChangeDisclosedQuantity = value; NotifyPropertyChanged("IsChangeDisclosedQuantity"); }
        }

        private string _IsChangeInstructionType;
        public string IsChangeInstructionType
        {
            get { return _IsChangeInstructionType; }
            set { _IsChangeInstructionType = value; NotifyPropertyChanged("IsChangeInstructionType"); }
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
                // The string is stored first, then parsed into ConditionPriceSort, and only then
                // is ConditionPrice notified, so ConditionPriceSort's notification fires first. A
                // null value skips the parse and leaves ConditionPriceSort at its previous number
                // rather than zero. An empty or non-numeric string makes Convert.ToDecimal throw
                // FormatException after the field has been assigned, so the ConditionPrice
                // notification is not raised. For example, "245.75" gives 245.75 under a culture
                // that uses a period as the decimal separator.
                if (ConditionPrice != null)
                    ConditionPriceSort = Convert.ToDecimal(ConditionPrice);
                NotifyPropertyChanged("ConditionPrice");
            }
        }

        /// <summary>
        /// ConditionPriceSort has a public setter, so it can be assigned directly and then no
        /// longer match ConditionPrice. It is recomputed only when ConditionPrice is assigned a
        /// non-null value.
        /// </summary>
        private decimal _ConditionPriceSort;
        public decimal ConditionPriceSort
        {
            get { return _ConditionPriceSort; }
            set
            {
                _ConditionPriceSort = value;
                NotifyPropertyChanged("ConditionPriceSort");
            }
        }

        /// <summary>
        /// Scheme and ModifiedScheme (at the end of the class) are separate strings. Setting one
        /// never changes the other.
        /// </summary>
        private string _Scheme;
        public string Scheme
        {
            get { return _Scheme; }
            set { _Scheme = value; NotifyPropertyChanged("Scheme"); }
        }
        /// <summary>
        /// Retention and InstructionType hold enum values exactly as assigned. Nothing in this
        /// class checks them against PriceCondition or any other setting.
        /// </summary>
        private RetType _retention;
        public RetType Retention
        {
            get { return _retention; }
            set { _retention = value; NotifyPropertyChanged("Retention"); }
        }

        private OrderPriceType _instructionType;
        public OrderPriceType InstructionType
        {
            get { return _instructionType; }
            set { _instructionType = value; NotifyPropertyChanged("InstructionType"); }
        }

        private string _splitQuantity;
        public string SplitQuantity
        {
            get { return _splitQuantity; }
            set
            {
                _splitQuantity = value; 
                // This setter follows the same order as ConditionPrice: field, then
                // SplitQuantitySort, then notification. For example, "1500" sets SplitQuantitySort
                // to 1500. Null keeps the previous sort value, and an empty or non-numeric string
                // throws FormatException after _splitQuantity has already changed.
                if (SplitQuantity != null)
                    SplitQuantitySort = Convert.ToDecimal(SplitQuantity);
                NotifyPropertyChanged("SplitQuantity");
            }
        }

        private decimal _SplitQuantitySort;
        public decimal SplitQuantitySort
        {
            get { return _SplitQuantitySort; }
            set
            {
                _SplitQuantitySort = value;
                NotifyPropertyChanged("SplitQuantitySort");
            }
        }

        /// <summary>
        /// SplitTradedQuantity and SplitDeletedQuantity are stored as given. This class does not
        /// subtract them from SplitQuantity or from any other quantity.
        /// </summary>
        private long _splitTradedQuantity;
        public long SplitTradedQuantity
        {
            get { return _splitTradedQuantity; }
            set
            {
                _splitTradedQuantity = value;
                NotifyPropertyChanged("SplitTradedQuantity");
            }
        }

        private long _splitDeletedQuantity;
        public long SplitDeletedQuantity
        {
            get { return _splitDeletedQuantity; }
            set
            {
                _splitDeletedQuantity = value;
                NotifyPropertyChanged("SplitDeletedQuantity");
            }
        }

        /// <summary>
        /// OtherTerminalQuantity and OtherTerminalTradedQuantity are independent longs. Neither is
        /// derived from the split or parent quantities in this class.
        /// </summary>
        private long _OtherTerminalQuantity;
        public long OtherTerminalQuantity
        {
            get { return _OtherTerminalQuantity; }
            set
            {
                _OtherTerminalQuantity = value;
                NotifyPropertyChanged("OtherTerminalQuantity");
            }
        }

        private long _OtherTerminalTradedQuantity;
        public long OtherTerminalTradedQuantity
        {
            get { return _OtherTerminalTradedQuantity; }
            set
            {
                _OtherTerminalTradedQuantity = value;
                NotifyPropertyChanged("OtherTerminalTradedQuantity");
            }
        }

        private long _splitIncreamentalQuantity;
        public long SplitIncreamentalQuantity
        {
            get { return _splitIncreamentalQuantity; }
            set
            {
                _splitIncreamentalQuantity = value;
                // Because the source is a long, Convert.ToDecimal always succeeds here, so the
                // sort companion is refreshed on every assignment. For example, 250 gives
                // SplitIncreamentalQuantitySort 250, and that sort notification fires before
                // SplitIncreamentalQuantity's own.
                SplitIncreamentalQuantitySort = Convert.ToDecimal(SplitIncreamentalQuantity);
                NotifyPropertyChanged("SplitIncreamentalQuantity");
            }
        }
        private long _ModifiedQuantity;
        /// <summary>
        /// Unlike SplitIncreamentalQuantity, this setter does not refresh ModifiedQuantitySort. The
        /// two must be set separately to stay equal.
        /// </summary>
        public long ModifiedQuantity
        {
            get { return _ModifiedQuantity; }
            set
            {
                _ModifiedQuantity = value;
                NotifyPropertyChanged("ModifiedQuantity");
            }
        }

        private decimal _SplitIncreamentalQuantitySort;
        public decimal SplitIncreamentalQuantitySort
        {
            get { return _SplitIncreamentalQuantitySort; }
            set
            {
                _SplitIncreamentalQuantitySort = value;
                NotifyPropertyChanged("SplitIncreamentalQuantitySort");
            }
        }

        private decimal _ModifiedQuantitySort;
        public decimal ModifiedQuantitySort
        {
            get { return _ModifiedQuantitySort; }
            set
            {
                _ModifiedQuantitySort = value;
                NotifyPropertyChanged("ModifiedQuantitySort");
            }
        }

        /// <summary>
        /// DisclosedQuantity is kept as text with no numeric companion and no parse, so a
        /// non-numeric value is stored without error.
        /// </summary>
        private string _disclosedQuantity;
        public string DisclosedQuantity
        {
            get { return _disclosedQuantity; }
            set
            {
                _disclosedQuantity = value;
                NotifyPropertyChanged("DisclosedQuantity");
            }
        }

        /// <summary>
        /// MemberID and TraderID are ints that are separate from the MemberTrader string. Assigning
        /// the ids does not build or update MemberTrader.
        /// </summary>
        private int _memberID;
        public int MemberID
        {
            get { return _memberID; }
            set
            {
                _memberID = value;
                NotifyPropertyChanged("MemberID");
            }
        }

        private int _traderID;
        public int TraderID
        {
            get { return _traderID; }
            set
            {
                _traderID = value;
                NotifyPropertyChanged("TraderID");
            }
        }

        private string _memberTrader;
        public string MemberTrader
        {
            get { return _memberTrader; }
            set
            {
                _memberTrader = value;
                NotifyPropertyChanged("MemberTrader");
            }
        }

        private bool _isGetParentInstruction;
        public bool IsGetParentInstruction
        {
            get { return _isGetParentInstruction; }
            set
            {
                _isGetParentInstruction = value;
                NotifyPropertyChanged("IsGetParentInstruction");
            }
        }

        private string _instruction;
        public string Instruction
        {
            get { return _instruction; }
            set
            {
                _instruction = value;
                NotifyPropertyChanged("Instruction");
            }
        }

        /// <summary>
        /// IsDeleted is a flag that is independent of DeletedQuantity. Setting one leaves the other
        /// as it was.
        /// </summary>
        private bool _isDeleted;
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                _isDeleted = value;
                NotifyPropertyChanged("IsDeleted");
            }
        }

        /// <summary>
        /// LastUpdated and LastUpdateInDateTimeFormat are separate strings. Neither is parsed or
        /// converted from the other, so each must be filled by the caller.
        /// </summary>
        private string _lastUpdated;
        public string LastUpdated
        {
            get { return _lastUpdated; }
            set
            {
                _lastUpdated = value;
                NotifyPropertyChanged("LastUpdated");
            }
        }
        /// <summary>
        /// LastTradeTime and FirstTradeTime are stored as text without parsing or ordering checks,
        /// so this class accepts a first time later than the last.
        /// </summary>
        private string _LastTradeTime;
        public string LastTradeTime
        {
            get
            {
                return _LastTradeTime;
            }
            set
            {
                _LastTradeTime = value;
                NotifyPropertyChanged("LastTradeTime");
            }
        }
        private string _FirstTradeTime;
        public string FirstTradeTime
        {
            get
            {
                return _FirstTradeTime;
            }
            set
            {
                _FirstTradeTime = value;
                NotifyPropertyChanged("FirstTradeTime");
            }
        }

        private string _lastUpdateInDateTimeFormat;
        public string LastUpdateInDateTimeFormat
        {
            get { return _lastUpdateInDateTimeFormat; }
            set
            {
                _lastUpdateInDateTimeFormat = value;
                NotifyPropertyChanged("LastUpdateInDateTimeFormat");
            }
        }

        private int _userId;
        public int UserId
        {
            get { return _userId; }
            set
            {
                _userId = value;
                NotifyPropertyChanged("UserId");
            }
        }

        private int _dealerId;
        public int DealerId
        {
            get { return _dealerId; }
            set
            {
                _dealerId = value;
                NotifyPropertyChanged("DealerId");
            }
        }

        /// <summary>
        /// Setting InstructionStatus does not refresh InstructionStatusDescription or
        /// NewInstructionStatusDescription. Those texts must be assigned separately to match the
        /// status.
        /// </summary>
        private InstructionStatus _instructionStatus;
        public InstructionStatus InstructionStatus
        {
            get { return _instructionStatus; }
            set
            {
                _instructionStatus = value;
                NotifyPropertyChanged("InstructionStatus");
            }
        }


        private string _instructionStatusDescription;
        public string InstructionStatusDescription
        {
            get { return _instructionStatusDescription; }
            set
            {
                _instructionStatusDescription = value;
                NotifyPropertyChanged("InstructionStatusDescription");
            }
        }


        private string _newinstructionStatusDescription;
        public string NewInstructionStatusDescription
        {
            get { return _newinstructionStatusDescription; }
            set
            {
                _newinstructionStatusDescription = value;
                NotifyPropertyChanged("NewInstructionStatusDescription");
            }
        }


        private bool _isAdminInstruction;
        public bool IsAdminInstruction
        {
            get { return _isAdminInstruction; }
            set
            {
                _isAdminInstruction = value;
                NotifyPropertyChanged("IsAdminInstruction");
            }
        }

        /// <summary>
        /// TradedQuantity, BalanceQuantity, AcceptedQuantity and DeletedQuantity are each stored as
        /// given, and no arithmetic links them here. A caller that wants them consistent must set
        /// every one of them.
        /// </summary>
        private long _tradedQuantity;
        public long TradedQuantity
        {
            get { return _tradedQuantity; }
            set
            {
                _tradedQuantity = value;
                NotifyPropertyChanged("TradedQuantity");
            }
        }

        private long _balanceQuantity;
        public long BalanceQuantity
        {
            get { return _balanceQuantity; }
            set
            {
                _balanceQuantity = value;
                NotifyPropertyChanged("BalanceQuantity");
            }
        }

        private long _acceptedQuantity;
        public long AcceptedQuantity
        {
            get { return _acceptedQuantity; }
            set
            {
                _acceptedQuantity = value;
                NotifyPropertyChanged("AcceptedQuantity");
            }
        }

        private long _deletedQuantity;
        public long DeletedQuantity
        {
            get { return _deletedQuantity; }
            set
            {
                _deletedQuantity = value;
                NotifyPropertyChanged("DeletedQuantity");
            }
        }
        private int _instMember;
        public int InstMember
        {
            get { return _instMember; }
            set
            {
                _instMember = value;
                NotifyPropertyChanged("InstMember");
            }
        }

        private int _instDealer;
        public int InstDealer
        {
            get { return _instDealer; }
            set
            {
                _instDealer = value;
                NotifyPropertyChanged("InstDealer");
            }

        }


        /// <summary>
        /// PriceInDecimal stores its value without calling NotifyPropertyChanged. It is not derived
        /// from Price, and Price is not derived from it.
        /// </summary>
        private decimal _priceInDecimal;
        public decimal PriceInDecimal
        {
            get { return _priceInDecimal; }
            set
            {
                _priceInDecimal = value;
            }
        }

        /// <summary>
        /// OldConditionPriceDecimal also stores without notification. It is independent of both
        /// OldConditionPrice and ConditionPriceSort.
        /// </summary>
        private decimal _oldConditionPriceDecimal;

        public decimal OldConditionPriceDecimal
        {
            get { return _oldConditionPriceDecimal; }
            set
            {
                _oldConditionPriceDecimal = value;
            }
        }

        private string _price;
        public string Price
        {
            get { return _price; }
            set
            {
                _price = value;
                NotifyPropertyChanged("Price");
            }
        }

        private string _oldConditionPrice;
        public string OldConditionPrice
        {
            get { return _oldConditionPrice; }
            set
            {
                _oldConditionPrice = value;
                NotifyPropertyChanged("OldConditionPrice");
            }
        }

        /// <summary>
        /// OtherTerminalPriceInDecimal and OtherTerminalPrice both notify but are not kept in step.
        /// Setting the string does not parse it into the decimal.
        /// </summary>
        private decimal _OtherTerminalPriceInDecimal;
        public decimal OtherTerminalPriceInDecimal
        {
            get { return _OtherTerminalPriceInDecimal; }
            set
            {
                _OtherTerminalPriceInDecimal = value;
                NotifyPropertyChanged("OtherTerminalPriceInDecimal");
            }
        }

        private string _OtherTerminalPrice;
        public string OtherTerminalPrice
        {
            get { return _OtherTerminalPrice; }
            set
            {
                _OtherTerminalPrice = value;
                NotifyPropertyChanged("OtherTerminalPrice");
            }
        }

        private long _exchangeQuantity;
        public long ExchangeQuantity
        {
            get { return _exchangeQuantity; }
            set
            {
                _exchangeQuantity = value;
                NotifyPropertyChanged("ExchangeQuantity");
            }
        }

        /// <summary>
        /// This setter does not notify. The value is not captured automatically from
        /// InstructionStatus, so a caller that needs the earlier status must copy InstructionStatus
        /// here before changing it.
        /// </summary>
        private InstructionStatus _InstructionStatusBeforeAcceptReject;
        public InstructionStatus InstructionStatusBeforeAcceptReject
        {
            get { return _InstructionStatusBeforeAcceptReject; }
            set
            {
                _InstructionStatusBeforeAcceptReject = value;
            }
        }

        private string _requestType;
        public string RequestType
        {
            get { return _requestType; }
            set
            {
                _requestType = value;
                NotifyPropertyChanged("RequestType");
            }
        }

        private string _RejectionReason;
        public string RejectionReason
        {
            get { return _RejectionReason; }
            set
            {
                _RejectionReason = value;
                NotifyPropertyChanged("RejectionReason");
            }
        }

        private string _quantity;
        public string Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                // This setter uses the same store, parse and notify sequence as SplitQuantity. For
                // example, "1000" sets QuantitySort to 1000. Null leaves QuantitySort unchanged,
                // and an empty string throws FormatException after _quantity is set.
                if (Quantity != null)
                    QuantitySort = Convert.ToDecimal(Quantity);
                NotifyPropertyChanged("Quantity");
            }
        }

        /// <summary>
        /// ParentPendingQuantity, PendingToSubmitQuantity and PendingQuantity are independent
        /// longs. None of them is computed from Quantity or TradedQuantity in this class.
        /// </summary>
        private long _parentPendingQuantity;
        public long ParentPendingQuantity
        {
            get { return _parentPendingQuantity; }
            set
            {
                _parentPendingQuantity = value;
                NotifyPropertyChanged("ParentPendingQuantity");
            }
        }

        private decimal _QuantitySort;
        public decimal QuantitySort
        {
            get { return _QuantitySort; }
            set
            {
                _QuantitySort = value;
                NotifyPropertyChanged("QuantitySort");
            }
        }

        private long _pendingToSubmitQuantity;
        public long PendingToSubmitQuantity
        {
            get { return _pendingToSubmitQuantity; }
            set
            {
                _pendingToSubmitQuantity = value;
                NotifyPropertyChanged("PendingToSubmitQuantity");
            }
        }

        private long _pendingQuantity;
        public long PendingQuantity
        {
            get { return _pendingQuantity; }
            set
            {
                _pendingQuantity = value;
                NotifyPropertyChanged("PendingQuantity");
            }
        }

        /// <summary>
        /// AvgPrice is a long that AvgPriceInString never updates, and AvgPriceInString does not
        /// update it in return. AvgInPaisa, further down, is likewise separate.
        /// </summary>
        private long _AvgPrice;
        public long AvgPrice
        {
            get { return _AvgPrice; }
            set
            {
                _AvgPrice = value;
                NotifyPropertyChanged("AvgPrice");
            }
        }
        private string _AvgPriceInString;
        public string AvgPriceInString
        {
            get { return _AvgPriceInString; }
            set
            {
                _AvgPriceInString = value;
                // Unlike ConditionPrice, SplitQuantity and Quantity, this setter also rejects
                // string.Empty before parsing, so both null and an empty string leave
                // TradeAvgPriceSort at its previous value. Whitespace or other non-numeric text
                // still throws FormatException. For example, "1234.5" sets TradeAvgPriceSort to
                // 1234.5 under a culture that uses a period as the decimal separator.
                if (AvgPriceInString != null && AvgPriceInString != string.Empty)
                    TradeAvgPriceSort = Convert.ToDecimal(AvgPriceInString);
                NotifyPropertyChanged("AvgPriceInString");
            }
        }

        private decimal _TradeAvgPriceSort;
        public decimal TradeAvgPriceSort
        {
            get { return _TradeAvgPriceSort; }
            set
            {
                _TradeAvgPriceSort = value;
                NotifyPropertyChanged("TradeAvgPriceSort");
            }
        }


        private int _AvgInPaisa;
        public int AvgInPaisa
        {
            get { return _AvgInPaisa; }
            set
            {
                _AvgInPaisa = value;
                NotifyPropertyChanged("AvgInPaisa");
            }
        }


        private int _UniqueIdentifierID;
        public int UniqueIdentifierID
        {
            get { return _UniqueIdentifierID; }
            set
            {
                _UniqueIdentifierID = value;
                NotifyPropertyChanged("UniqueIdentifierID");
            }
        }

        private string _GeneratedFrom;
        public string GeneratedFrom
        {
            get { return _GeneratedFrom; }
            set
            {
                _GeneratedFrom = value;
                NotifyPropertyChanged("GeneratedFrom");
            }
        }

        /// <summary>
        /// TotalTradedValue and TotalSplitAssignedQty are stored as assigned. This class does not
        /// accumulate them from trade or split quantities.
        /// </summary>
        private long _totalTradedValue;
        public long TotalTradedValue
        {
            get { return _totalTradedValue; }
            set
            {
                _totalTradedValue = value;
                NotifyPropertyChanged("TotalTradedValue");
            }
        }

        private long _totalSplitAssignedQty;
        public long TotalSplitAssignedQty
        {
            get { return _totalSplitAssignedQty; }
            set
            {
                _totalSplitAssignedQty = value;
                NotifyPropertyChanged("TotalSplitAssignedQty");
            }
        }

        /// <summary>
        /// IsOnlineUMS is a string whose setter does not call NotifyPropertyChanged.
        /// </summary>
        private string _isOnlineUMS;
        public string IsOnlineUMS
        {
            get { return _isOnlineUMS; }
            set
            {
                _isOnlineUMS = value;
            }
        }

        /// <summary>
        /// Each numeric *By id and its Display*By string, for created and updated member and
        /// trader, are separate properties. Setting an id does not fill its display text, so each
        /// pair must be assigned together to stay consistent.
        /// </summary>
        private int _createdMemberBy;
        public int CreatedMemberBy
        {
            get { return _createdMemberBy; }
            set
            {
                _createdMemberBy = value;
                NotifyPropertyChanged("CreatedMemberBy");
            }
        }

        private string _DisplayCreatedMemberBy;
        public string DisplayCreatedMemberBy
        {
            get { return _DisplayCreatedMemberBy; }
            set
            {
                _DisplayCreatedMemberBy = value;
                NotifyPropertyChanged("DisplayCreatedMemberBy");
            }
        }

        private int _createdTraderBy;
        public int CreatedTraderBy
        {
            get { return _createdTraderBy; }
            set
            {
                _createdTraderBy = value;
                NotifyPropertyChanged("CreatedTraderBy");
            }
        }

        private string _DisplayCreatedTraderBy;
        public string DisplayCreatedTraderBy
        {
            get { return _DisplayCreatedTraderBy; }
            set
            {
                _DisplayCreatedTraderBy = value;
                NotifyPropertyChanged("DisplayCreatedTraderBy");
            }
        }


        private int _updatedMemberBy;
        public int UpdatedMemberBy
        {
            get { return _updatedMemberBy; }
            set
            {
                _updatedMemberBy = value;
                NotifyPropertyChanged("UpdatedMemberBy");
            }
        }

        private string _DisplayUpdatedMemberBy;
        public string DisplayUpdatedMemberBy
        {
            get { return _DisplayUpdatedMemberBy; }
            set
            {
                _DisplayUpdatedMemberBy = value;
                NotifyPropertyChanged("DisplayUpdatedMemberBy");
            }
        }
        /// <summary>
        /// TransmittedQty and OrderDate store their values without calling NotifyPropertyChanged.
        /// OrderDate is kept as unparsed text.
        /// </summary>
        private long _transmittedQty;
        public long TransmittedQty
        {
            get { return _transmittedQty; }
            set { _transmittedQty = value; }
        }

        private string _orderDate;
        public string OrderDate
        {
            get { return _orderDate; }
            set { _orderDate = value; }
        }

        private int _updatedTraderBy;
        public int UpdatedTraderBy
        {
            get { return _updatedTraderBy; }
            set
            {
                _updatedTraderBy = value;
                NotifyPropertyChanged("UpdatedTraderBy");
            }
        }

        private string _DisplayUpdatedTraderBy;
        public string DisplayUpdatedTraderBy
        {
            get { return _DisplayUpdatedTraderBy; }
            set
            {
                _DisplayUpdatedTraderBy = value;
                NotifyPropertyChanged("DisplayUpdatedTraderBy");
            }
        }

        /// <summary>
        /// The int property FundManagerId is backed by the field _fundManagerName, and the string
        /// property FundManagerName is backed by _fundManagerId. Any edit to either accessor must
        /// use the field shown here, not the one its name suggests.
        /// </summary>
        private int _fundManagerName;
        public int FundManagerId
        {
            get { return _fundManagerName; }
            set
            {
                _fundManagerName = value;
                NotifyPropertyChanged("FundManagerId");
            }
        }

        private string _fundManagerId;
        public string FundManagerName
        {
            get { return _fundManagerId; }
            set
            {
                _fundManagerId = value;
                NotifyPropertyChanged("FundManagerName");
            }
        }

        /// <summary>
        /// BoltMember, InstTrader and BoltTrader are independent ints. Assigning them does not
        /// touch InstMember, TraderID or any display string.
        /// </summary>
        private int _boltMember;
        public int BoltMember
        {
            get { return _boltMember; }
            set
            {
                _boltMember = value;
                NotifyPropertyChanged("BoltMember");
            }
        }

        private int _instTrader;
        public int InstTrader
        {
            get { return _instTrader; }
            set
            {
                _instTrader = value;
                NotifyPropertyChanged("InstTrader");
            }
        }

        private int _boltTrader;
        public int BoltTrader
        {
            get { return _boltTrader; }
            set
            {
                _boltTrader = value;
                NotifyPropertyChanged("BoltTrader");
            }
        }
        private string _OnBehalfDealer;
        public string OnBehalfDealer
        {
            get { return _OnBehalfDealer; }
            set
            {
                _OnBehalfDealer = value;
                NotifyPropertyChanged("OnBehalfDealer");
            }
        }

        /// <summary>
        /// The property name starts with a lower-case i, and the notification literal matches that
        /// exact casing.
        /// </summary>
        private bool _isSplitUpdated;
        public bool isSplitUpdated
        {
            get { return _isSplitUpdated; }
            set
            {
                _isSplitUpdated = value;
                NotifyPropertyChanged("isSplitUpdated");
            }
        }


        /// <summary>
        /// SplitPercentExecution is stored as assigned. This class does not compute it from the
        /// traded and split quantities.
        /// </summary>
        private decimal _SplitPercentExecution;
        public decimal SplitPercentExecution
        {
            get { return _SplitPercentExecution; }
            set
            {
                _SplitPercentExecution = value;
                NotifyPropertyChanged("SplitPercentExecution");
            }
        }

        private string _DisplayMemTrdId;
        public string DisplayMemTrdId
        {
            get { return _DisplayMemTrdId; }
            set
            {
                _DisplayMemTrdId = value;
                NotifyPropertyChanged("DisplayMemTrdId");
            }
        }
        /// <summary>
        /// ExceededLimit starts as the string "0" and ExceededLimitResp as the int 0. Neither
        /// setter notifies, and the two are not linked.
        /// </summary>
        private string _ExceededLimit = "0";
        public string ExceededLimit
        {
            get { return _ExceededLimit; }
            set
            {
                _ExceededLimit = value;
            }
        }

        private int _ExceededLimitResp=0;
        public int ExceededLimitResp
        {
            get { return _ExceededLimitResp; }
            set
            {
                _ExceededLimitResp = value;
            }
        }

        #region Mkt Volume
        #region Initial Mkt Volume Req 1/2
        /// <summary>
        /// Holds the ZALVITRO volume from the first of the two market-volume requests. This class stores
        /// it as given and does not check it against MktVolZALVITRO_Last.
        /// </summary>
        private long _MktVolZALVITRO_First;
        public long MktVolZALVITRO_First
        {
            get { return _MktVolZALVITRO_First; }
            set
            {
                _MktVolZALVITRO_First = value;
                NotifyPropertyChanged("MktVolZALVITRO_First");
            }
        }
        /// <summary>
        /// MktVolNSE_First pairs with MktVolZALVITRO_First as the first-request value. Like it,
        /// MktVolNSE_First is stored as given without comparison to MktVolNSE_Last.
        /// </summary>
        private long _MktVolNSE_First;
        public long MktVolNSE_First
        {
            get { return _MktVolNSE_First; }
            set
            {
                _MktVolNSE_First = value;
                NotifyPropertyChanged("MktVolNSE_First");
            }
        }
        #endregion
        #region Final Mkt Volume Req 2/2
        /// <summary>
        /// Holds the ZALVITRO volume from the second market-volume request. Setting it does not
        /// recompute DeltaMktVolZALVITRO.
        /// </summary>
        private long _MktVolZALVITRO_Last;
        public long MktVolZALVITRO_Last
        {
            get { return _MktVolZALVITRO_Last; }
            set
            {
                _MktVolZALVITRO_Last = value;
                NotifyPropertyChanged("MktVolZALVITRO_Last");
            }
        }
        /// <summary>
        /// Setting MktVolNSE_Last does not recompute DeltaMktVolNSE, just as MktVolZALVITRO_Last
        /// leaves its own delta alone.
        /// </summary>
        private long _MktVolNSE_Last;
        public long MktVolNSE_Last
        {
            get { return _MktVolNSE_Last; }
            set
            {
                _MktVolNSE_Last = value;
                NotifyPropertyChanged("MktVolNSE_Last");
            }
        }
        #endregion
        #region Calculated Mkt Volume
        /// <summary>
        /// DeltaMktVolZALVITRO and DeltaMktVolNSE are plain stored values. Nothing in this class
        /// derives them from the First and Last volumes, so a caller that changes those must assign
        /// the deltas again.
        /// </summary>
        private long _DeltaMktVolZALVITRO;
        public long DeltaMktVolZALVITRO
        {
            get { return _DeltaMktVolZALVITRO; }
            set
            {
                _DeltaMktVolZALVITRO = value;
                NotifyPropertyChanged("DeltaMktVolZALVITRO");
            }
        }
        private long _DeltaMktVolNSE;
        public long DeltaMktVolNSE
        {
            get { return _DeltaMktVolNSE; }
            set
            {
                _DeltaMktVolNSE = value;
                NotifyPropertyChanged("DeltaMktVolNSE");
            }
        }
        #endregion
        #endregion

        private bool _SplitColor = false;
        public bool SplitColor
        {
            get { return _SplitColor; }
            set
            {
                _SplitColor = value;
                NotifyPropertyChanged("SplitColor");
            }
        }

        /// <summary>
        /// NoBrokerLoggedin starts false and TraderLoginStatus starts true. They are separate
        /// flags, and setting one does not change the other.
        /// </summary>
        private bool _NoBrokerLoggedin = false;
        public bool NoBrokerLoggedin
        {
            get { return _NoBrokerLoggedin; }
            set
            {
                _NoBrokerLoggedin = value;
                NotifyPropertyChanged("NoBrokerLoggedin");
            }
        }

        private bool _TraderLoginStatus = true;
        public bool TraderLoginStatus
        {
            get { return _TraderLoginStatus; }
            set
            {
                _TraderLoginStatus = value;
                NotifyPropertyChanged("TraderLoginStatus");
            }
        }

        private short _AutoRecallStatus;
        public short AutoRecallStatus
        {
            get { return _AutoRecallStatus; }
            set
            {
                _AutoRecallStatus = value;
                NotifyPropertyChanged("AutoRecallStatus");
            }
        }

        /// <summary>
        /// ModifiedConditionPrice and ModifiedSplitQuantity are unparsed strings with no sort
        /// companions. Setting them leaves ConditionPrice and SplitQuantity unchanged.
        /// </summary>
        private string _ModifiedConditionPrice;
        public string ModifiedConditionPrice
        {
            get { return _ModifiedConditionPrice; }
            set
            {
                _ModifiedConditionPrice = value;
                NotifyPropertyChanged("ModifiedConditionPrice");
            }
        }
        private string _ModifiedSplitQuantity;
        public string ModifiedSplitQuantity
        {
            get { return _ModifiedSplitQuantity; }
            set
            {
                _ModifiedSplitQuantity = value;
                NotifyPropertyChanged("ModifiedSplitQuantity");
            }
        }
        /// <summary>
        /// IsRandomization and Priority are shorts whose setters do not call NotifyPropertyChanged.
        /// </summary>
        private short _IsRandomization;
        public short IsRandomization
        {
            get { return _IsRandomization; }
            set
            {
                _IsRandomization = value;
            }
        }

        private short _Priority;
        public short Priority
        {
            get { return _Priority; }
            set
            {
                _Priority = value;
            }
        }
        /// <summary>
        /// ExecuteExch and ExecuteExchange are two different properties with separate fields.
        /// Neither notifies, and assigning one leaves the other unchanged.
        /// </summary>
        private string _ExecuteExch;
        public string ExecuteExch
        {
            get { return _ExecuteExch; }
            set
            {
                _ExecuteExch = value;
            }
        }
        private string _executeExchange;
        public string ExecuteExchange
        {
            get { return _executeExchange; }
            set
            {
                _executeExchange = value;
            }
        }
        /// <summary>
        /// ListedExch stores its value without notification and is not compared with ExecuteExch or
        /// ExecuteExchange.
        /// </summary>
        private string _ListedExch;
        public string ListedExch
        {
            get { return _ListedExch; }
            set
            {
                _ListedExch = value;
            }
        }

        private string _ModifiedScheme;
        public string ModifiedScheme
        {
            get
            { return _ModifiedScheme; }
            set
            { _ModifiedScheme = value; NotifyPropertyChanged("ModifiedScheme"); }
        }
    }
}
