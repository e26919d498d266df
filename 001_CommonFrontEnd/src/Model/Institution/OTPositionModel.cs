/*
 * Holds one row of an instruction position view: parent and split instruction identifiers; member,
 * trader and dealer names; timing options; quantities; average prices; and market-volume figures.
 * Almost every setter stores its value and raises NotifyPropertyChanged under the property's own
 * name, even when the value is unchanged. ConditionPrice, OtherTerminalAvgPrice, IncrAvgValuestr
 * and PercentMktVols each also fill a decimal companion, and IncreamentalQuantity fills one from
 * its long. In each of these cases the companion's notification fires before the property's own.
 * The three DG market-volume strings read their long counterparts at the moment they are set, so
 * those longs must be assigned first.
 */
using CommonFrontEnd.ViewModel;
using System;
using static CommonFrontEnd.Common.Enumerations;


namespace CommonFrontEnd.Model.Institution
{
    public class OTPositionModel : BaseViewModel
    {
        private string _lastUpdated;
        private int _parentInstructionID;
        private string _terminalName;
        private string _memberName;
        private string _traderName;
        private string _ownerName;
        private string _InstShortName;
        private string _dealerInstName;
        private string _dealerName;
        private int _splitInstructionID;
        private string _buyOrSell;
        private string _scripID;
        private string _InstMemberDealer;
        private string _scripCode;
        private Boolean _isStartTime;
        private string _startTime;
        private Boolean _isEndTimeEOD;
        private string _aUDFlag;
        private Boolean _isEndTimeCustom;
        private string _endTime;
        private string _duration;
        private string _interval;
        private Boolean _isMaxVolume;
        private string _maxVolume;
        private string _conditionPrice;
        private decimal _ConditionPriceSort;
        private string _account;
        private Common.Enumerations.Order.RetType _retention;
        private long _OtherTerminalPendingQty;
        private long _DG_CuTrdQty;
        private long _OtherTerminalTradedQuantity;
        private long _increamentalQuantity;
        private decimal _increamentalQuantitySort;
        private int _memberID;
        private int _traderID;
        private string _lastUpdateInDateTimeFormat;
        private int _userId;
        private int _dealerId;
        private string _instructionStatus;
        private int _instMember;
        private int _instDealer;
        /// <summary>
        /// _OtherTerminalAvgPriceInPaise and _OtherTerminalAvgPrice are independent fields, and
        /// setting one does not update the other.
        /// </summary>
        private long _OtherTerminalAvgPriceInPaise;
        private string _OtherTerminalAvgPrice;
        private decimal _OtherTerminalAvgPriceSort;
        private long _AvgValue;
        private long _IncrementalAvgValue;
        private decimal _OTIncrAvgPriceSort;
        private string _IncrAvgValuestr;
        private int _UniqueIdentifierID;
        private string _OTFiller;
        private string _GeneratedFrom;
        private string _isOnlineUMS;
        /// <summary>
        /// These three long market-volume fields are compared against MainWindowVM.BLANKVALUE by
        /// the DG string setters further down, which decide from that whether to blank their text.
        /// </summary>
        private long _OTMktVoll;
        private long _OTPMktVoll;
        private long _IncrMktVoll;
        private string _PercentMktVols;
        private decimal _PercentMktVolumeSort;
        private string _DGOTMktVols;
        private string _DGOTPMktVols;
        private string _DGIncrMktVols;
        private decimal _ParentPercentExecution;
        private decimal _SplitPercentExecution;
        public string LastUpdated
        {
            get { return _lastUpdated; }
            set
            {
                _lastUpdated = value;
                NotifyPropertyChanged("LastUpdated");
            }

        }

        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set
            {
                _parentInstructionID = value;
                NotifyPropertyChanged("ParentInstructionID");
            }
        }

        public string TerminalName
        {
            get { return _terminalName; }
            set
            {
                _terminalName = value;
                NotifyPropertyChanged("TerminalName");
            }
        }

        public string MemberName
        {
            get { return _memberName; }
            set
            {
                _memberName = value;
                NotifyPropertyChanged("MemberName");
            }
        }

        public string TraderName
        {
            get { return _traderName; }
            set
            {
                _traderName = value;
                NotifyPropertyChanged("TraderName");
            }
        }

        public string OwnerName
        {
            get { return _ownerName; }
            set
            {
                _ownerName = value;
                NotifyPropertyChanged("OwnerName");
            }
        }

        public string InstShortName
        {
            get { return _InstShortName; }
            set
            {
                _InstShortName = value;
                NotifyPropertyChanged("InstShortName");
            }
        }

        public string DealerInstName
        {
            get { return _dealerInstName; }
            set
            {
                _dealerInstName = value;
                NotifyPropertyChanged("DealerInstName");
            }
        }

        public string DealerName
        {
            get { return _dealerName; }
            set
            {
                _dealerName = value;
                NotifyPropertyChanged("DealerName");
            }
        }

        /// <summary>
        /// SplitInstructionID and ParentInstructionID are set independently, and nothing here
        /// checks that the split belongs to the parent.
        /// </summary>
        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set
            {
                _splitInstructionID = value;
                NotifyPropertyChanged("SplitInstructionID");
            }
        }

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set
            {
                _buyOrSell = value;
                NotifyPropertyChanged("BuyOrSell");
            }
        }

        public string ScripID
        {
            get { return _scripID; }
            set
            {
                _scripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        public string InstMemberDealer
        {
            get { return _InstMemberDealer; }
            set
            {
                _InstMemberDealer = value;
                NotifyPropertyChanged("InstMemberDealer");
            }
        }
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
        /// IsStartTime, IsEndTimeEOD, IsEndTimeCustom and IsMaxVolume are stored apart from
        /// StartTime, EndTime and MaxVolume. No setter here clears or checks the text when a flag
        /// changes.
        /// </summary>
        public Boolean IsStartTime
        {
            get { return _isStartTime; }
            set
            {
                _isStartTime = value;
                NotifyPropertyChanged("IsStartTime");
            }
        }

        public string StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                NotifyPropertyChanged("StartTime");
            }
        }

        public Boolean IsEndTimeEOD
        {
            get { return _isEndTimeEOD; }
            set
            {
                _isEndTimeEOD = value;
                NotifyPropertyChanged("IsEndTimeEOD");
            }
        }

        public string AUDFlag
        {
            get { return _aUDFlag; }
            set
            {
                _aUDFlag = value;
                NotifyPropertyChanged("AUDFlag");
            }
        }

        public Boolean IsEndTimeCustom
        {
            get { return _isEndTimeCustom; }
            set
            {
                _isEndTimeCustom = value;
                NotifyPropertyChanged("IsEndTimeCustom");
            }
        }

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
        /// Duration and Interval are strings stored as given, with no parsing or unit conversion
        /// here.
        /// </summary>
        public string Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                NotifyPropertyChanged("Duration");
            }
        }

        public string Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                NotifyPropertyChanged("Interval");
            }
        }

        public Boolean IsMaxVolume
        {
            get { return _isMaxVolume; }
            set
            {
                _isMaxVolume = value;
                NotifyPropertyChanged("IsMaxVolume");
            }
        }

        public string MaxVolume
        {
            get { return _maxVolume; }
            set
            {
                _maxVolume = value;
                NotifyPropertyChanged("MaxVolume");
            }
        }

        /// <summary>
        /// The field is stored first. A non-null string is then converted with Convert.ToDecimal
        /// using the current culture, so "245.50" gives ConditionPriceSort 245.50. A null leaves
        /// ConditionPriceSort at its previous value. An empty or non-numeric string makes
        /// Convert.ToDecimal throw FormatException after the field has already changed and before
        /// ConditionPrice is notified.
        /// </summary>
        public string ConditionPrice
        {
            get { return _conditionPrice; }
            set
            {
                _conditionPrice = value;
                if (ConditionPrice != null)
                    ConditionPriceSort = Convert.ToDecimal(ConditionPrice);
                NotifyPropertyChanged("ConditionPrice");
            }
        }
        /// <summary>
        /// Written by the ConditionPrice setter. A direct assignment is also accepted, but it is
        /// overwritten the next time ConditionPrice gets a non-null value.
        /// </summary>
        public decimal ConditionPriceSort
        {
            get { return _ConditionPriceSort; }
            set
            {
                _ConditionPriceSort = value;
                NotifyPropertyChanged("ConditionPriceSort");
            }
        }

        public string Account
        {
            get { return _account; }
            set
            {
                _account = value;
                NotifyPropertyChanged("Account");
            }
        }

        /// <summary>
        /// Stores the order retention enumeration value as given, without any range check.
        /// </summary>
        public Common.Enumerations.Order.RetType Retention
        {
            get { return _retention; }
            set
            {
                _retention = value;
                NotifyPropertyChanged("Retention");
            }
        }

        public long OtherTerminalPendingQty
        {
            get { return _OtherTerminalPendingQty; }
            set
            {
                _OtherTerminalPendingQty = value;
                NotifyPropertyChanged("OtherTerminalPendingQty");
            }
        }

        /// <summary>
        /// DG_CuTrdQty, OtherTerminalTradedQuantity and OtherTerminalPendingQty are independent
        /// longs. No setter here derives one from the others or checks that they add up.
        /// </summary>
        public long DG_CuTrdQty
        {
            get { return _DG_CuTrdQty; }
            set
            {
                _DG_CuTrdQty = value;
                NotifyPropertyChanged("DG_CuTrdQty");
            }
        }

        public long OtherTerminalTradedQuantity
        {
            get { return _OtherTerminalTradedQuantity; }
            set
            {
                _OtherTerminalTradedQuantity = value;
                NotifyPropertyChanged("OtherTerminalTradedQuantity");
            }
        }

        /// <summary>
        /// Every assignment also sets IncreamentalQuantitySort. The long-to-decimal conversion is
        /// exact, so 1500 becomes 1500m, and IncreamentalQuantitySort raises its notification
        /// before IncreamentalQuantity does.
        /// </summary>
        public long IncreamentalQuantity
        {
            get { return _increamentalQuantity; }
            set
            {
                _increamentalQuantity = value;
                IncreamentalQuantitySort = Convert.ToDecimal(IncreamentalQuantity);
                NotifyPropertyChanged("IncreamentalQuantity");
            }
        }
        /// <summary>
        /// Mirrors IncreamentalQuantity as a decimal. A direct assignment here is replaced on the
        /// next IncreamentalQuantity set.
        /// </summary>
        public decimal IncreamentalQuantitySort
        {
            get { return _increamentalQuantitySort; }
            set
            {
                _increamentalQuantitySort = value;
                NotifyPropertyChanged("IncreamentalQuantitySort");
            }
        }

        public int MemberID
        {
            get { return _memberID; }
            set
            {
                _memberID = value;
                NotifyPropertyChanged("MemberID");
            }
        }

        public int TraderID
        {
            get { return _traderID; }
            set
            {
                _traderID = value;
                NotifyPropertyChanged("TraderID");
            }
        }


        /// <summary>
        /// LastUpdateInDateTimeFormat and LastUpdated are separate strings, and neither setter
        /// converts into or copies into the other.
        /// </summary>
        public string LastUpdateInDateTimeFormat
        {
            get { return _lastUpdateInDateTimeFormat; }
            set
            {
                _lastUpdateInDateTimeFormat = value;
                NotifyPropertyChanged("LastUpdateInDateTimeFormat");
            }
        }

        public int UserId
        {
            get { return _userId; }
            set
            {
                _userId = value;
                NotifyPropertyChanged("UserId");
            }
        }

        public int DealerId
        {
            get { return _dealerId; }
            set
            {
                _dealerId = value;
                NotifyPropertyChanged("DealerId");
            }
        }

        public string InstructionStatus
        {
            get { return _instructionStatus; }
            set
            {
                _instructionStatus = value;
                NotifyPropertyChanged("InstructionStatus");
            }
        }

        /// <summary>
        /// InstMember and InstDealer are stored separately from MemberID, TraderID, UserId and
        /// DealerId, and nothing here keeps them consistent.
        /// </summary>
        public int InstMember
        {
            get { return _instMember; }
            set
            {
                _instMember = value;
                NotifyPropertyChanged("InstMember");
            }
        }

        public int InstDealer
        {
            get { return _instDealer; }
            set
            {
                _instDealer = value;
                NotifyPropertyChanged("InstDealer");
            }
        }
        public long OtherTerminalAvgPriceInPaise
        {
            get { return _OtherTerminalAvgPriceInPaise; }
            set
            {
                _OtherTerminalAvgPriceInPaise = value;
                NotifyPropertyChanged("OtherTerminalAvgPriceInPaise");
            }
        }
        /// <summary>
        /// Follows the same pattern as ConditionPrice. A non-null string such as "102.35" sets
        /// OtherTerminalAvgPriceSort to 102.35, and null keeps the old sort value. Text that
        /// Convert.ToDecimal cannot parse throws after the field is stored.
        /// </summary>
        public string OtherTerminalAvgPrice
        {
            get { return _OtherTerminalAvgPrice; }
            set
            {
                _OtherTerminalAvgPrice = value;
                if (OtherTerminalAvgPrice != null)
                    OtherTerminalAvgPriceSort = Convert.ToDecimal(OtherTerminalAvgPrice);
                NotifyPropertyChanged("OtherTerminalAvgPrice");
            }
        }
        /// <summary>
        /// Updated by OtherTerminalAvgPrice for non-null text, and it stays at 0 until then.
        /// </summary>
        public decimal OtherTerminalAvgPriceSort
        {
            get { return _OtherTerminalAvgPriceSort; }
            set
            {
                _OtherTerminalAvgPriceSort = value;
                NotifyPropertyChanged("OtherTerminalAvgPriceSort");
            }
        }

        /// <summary>
        /// AvgValue and IncrementalAvgValue are plain longs. OTIncrAvgPriceSort is not derived from
        /// them; it comes only from IncrAvgValuestr.
        /// </summary>
        public long AvgValue
        {
            get { return _AvgValue; }
            set
            {
                _AvgValue = value;
                NotifyPropertyChanged("AvgValue");
            }
        }

        public long IncrementalAvgValue
        {
            get { return _IncrementalAvgValue; }
            set
            {
                _IncrementalAvgValue = value;
                NotifyPropertyChanged("IncrementalAvgValue");
            }
        }
        /// <summary>
        /// Written by IncrAvgValuestr for non-empty text. Otherwise it keeps whatever was last
        /// assigned, starting at 0.
        /// </summary>
        public decimal OTIncrAvgPriceSort
        {
            get { return _OTIncrAvgPriceSort; }
            set
            {
                _OTIncrAvgPriceSort = value;
                NotifyPropertyChanged("OTIncrAvgPriceSort");
            }
        }
        /// <summary>
        /// Unlike ConditionPrice, this setter checks IsNullOrEmpty, so both null and "" skip the
        /// conversion and leave OTIncrAvgPriceSort unchanged. "88.10" sets it to 88.10.
        /// </summary>
        public string IncrAvgValuestr
        {
            get { return _IncrAvgValuestr; }
            set
            {
                _IncrAvgValuestr = value;
                if (!string.IsNullOrEmpty(value))
                    OTIncrAvgPriceSort = Convert.ToDecimal(IncrAvgValuestr);
                NotifyPropertyChanged("IncrAvgValuestr");
            }
        }
        public int UniqueIdentifierID
        {
            get { return _UniqueIdentifierID; }
            set
            {
                _UniqueIdentifierID = value;
                NotifyPropertyChanged("UniqueIdentifierID");
            }
        }
        /// <summary>
        /// OTFiller and IsOnlineUMS store their values without raising a notification, so bound
        /// views do not refresh when they change.
        /// </summary>
        public string OTFiller
        {
            get { return _OTFiller; }
            set
            {
                _OTFiller = value;
            }
        }
        public string GeneratedFrom
        {
            get { return _GeneratedFrom; }
            set
            {
                _GeneratedFrom = value;
                NotifyPropertyChanged("GeneratedFrom");
            }
        }

        public string IsOnlineUMS
        {
            get { return _isOnlineUMS; }
            set
            {
                _isOnlineUMS = value;
            }
        }

        /// <summary>
        /// Setting OTMktVoll does not touch DGOTMktVols. That text is blanked only when it is next
        /// assigned while this value equals MainWindowVM.BLANKVALUE.
        /// </summary>
        public long OTMktVoll
        {
            get { return _OTMktVoll; }
            set
            {
                _OTMktVoll = value;
                NotifyPropertyChanged("OTMktVoll");
            }
        }

        public long OTPMktVoll
        {
            get { return _OTPMktVoll; }
            set
            {
                _OTPMktVoll = value;
                NotifyPropertyChanged("OTPMktVoll");
            }
        }
        public long IncrMktVoll
        {
            get { return _IncrMktVoll; }
            set
            {
                _IncrMktVoll = value;
                NotifyPropertyChanged("IncrMktVoll");
            }
        }
        /// <summary>
        /// A null or empty string sets PercentMktVolumeSort to MainWindowVM.BLANKVALUE instead of
        /// keeping the old value, so blank rows share one fixed sort key. Any other text is
        /// converted, so "12.5" gives 12.5, and unparseable text throws after the field is stored.
        /// </summary>
        public string PercentMktVols
        {
            get { return _PercentMktVols; }
            set
            {
                _PercentMktVols = value;
                if (PercentMktVols != null && PercentMktVols != string.Empty)
                    PercentMktVolumeSort = Convert.ToDecimal(PercentMktVols);
                else PercentMktVolumeSort = MainWindowVM.BLANKVALUE;
                NotifyPropertyChanged("PercentMktVols");
            }
        }
        /// <summary>
        /// Filled by the PercentMktVols setter, including the BLANKVALUE case for null or empty
        /// text.
        /// </summary>
        public decimal PercentMktVolumeSort
        {
            get { return _PercentMktVolumeSort; }
            set
            {
                _PercentMktVolumeSort = value;
                NotifyPropertyChanged("PercentMktVolumeSort");
            }
        }

        /// <summary>
        /// If OTMktVoll equals MainWindowVM.BLANKVALUE at the moment of assignment, the given text
        /// is replaced by an empty string before storing. Changing OTMktVoll afterwards neither
        /// re-blanks nor restores this text.
        /// </summary>
        public string DGOTMktVols
        {
            get { return _DGOTMktVols; }
            set
            {
                if (OTMktVoll == MainWindowVM.BLANKVALUE) value = string.Empty;
                _DGOTMktVols = value;
                NotifyPropertyChanged("DGOTMktVols");
            }
        }

        /// <summary>
        /// Follows the same rule as DGOTMktVols, keyed on OTPMktVoll.
        /// </summary>
        public string DGOTPMktVols
        {
            get { return _DGOTPMktVols; }
            set
            {
                if (OTPMktVoll == MainWindowVM.BLANKVALUE) value = string.Empty;
                _DGOTPMktVols = value;
                NotifyPropertyChanged("DGOTPMktVols");
            }
        }
        /// <summary>
        /// Follows the same rule, keyed on IncrMktVoll, so IncrMktVoll must be set before this for
        /// the blank check to see its current value.
        /// </summary>
        public string DGIncrMktVols
        {
            get { return _DGIncrMktVols; }
            set
            {
                if (IncrMktVoll == MainWindowVM.BLANKVALUE) value = string.Empty;
                _DGIncrMktVols = value;
                NotifyPropertyChanged("DGIncrMktVols");
            }
        }
        /// <summary>
        /// Both execution percentages are stored as given, and this class does not compute them
        /// from the quantity fields.
        /// </summary>
        public decimal ParentPercentExecution
        {
            get { return _ParentPercentExecution; }
            set
            {
                _ParentPercentExecution = value;
                NotifyPropertyChanged("ParentPercentExecution");
            }
        }
        public decimal SplitPercentExecution
        {
            get { return _SplitPercentExecution; }
            set
            {
                _SplitPercentExecution = value;
                NotifyPropertyChanged("SplitPercentExecution");
            }
        }
    }
}
