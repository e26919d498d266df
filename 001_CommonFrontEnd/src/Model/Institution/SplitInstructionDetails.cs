/*
 * Carries the full settings of one split instruction. These include parent and split IDs, side and
 * scrip, the scheduling window and interval, maximum volume, price condition and price, retention
 * and instruction type. They also include the quantity with its traded, deleted and incremental
 * counts, the member, trader, user and dealer IDs, and status and audit fields. Unlike the row
 * models beside it, it does not derive from BaseViewModel and raises no change notifications, so a
 * view bound to it will not see later changes. Every property is a direct get/set with no
 * validation, and paired flags and values are never cross-checked. Ints and enums start at zero,
 * bools at false and strings at null.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Model.Institution;

namespace CommonFrontEnd.Model.Institution
{
    public class SplitInstructionDetails
    {
        private int _parentInstructionID;
        private int _splitInstructionID;
        private string _buyOrSell;
        private string _scripID;
        private string _scripCode;
        /// <summary>
        /// IsStartTime and StartTime are stored separately, and StartTime is not cleared when the
        /// flag is false. Readers must check the flag before trusting the time text.
        /// </summary>
        private bool _isStartTime;
        private string _startTime;
        /// <summary>
        /// IsEndTimeEOD and IsEndTimeCustom are independent bools, so both can be true, or both
        /// false, at the same time. EndTime is kept regardless, so consumers must decide which
        /// setting wins.
        /// </summary>
        private bool _isEndTimeEOD;
        private bool _isEndTimeCustom;
        private string _endTime;
        /// <summary>
        /// Duration, Interval, StartTime and EndTime are plain strings, and no format is enforced
        /// or parsed here.
        /// </summary>
        private string _duration;
        private string _interval;
        /// <summary>
        /// This follows the same flag-plus-value pattern as the start time: MaxVolume text is kept
        /// even when IsMaxVolume is false.
        /// </summary>
        private bool _isMaxVolume;
        private string _maxVolume;
        private PriceConditionType _priceCondition;
        private string _conditionPrice;
        private string _account;
        private RetType _retention;
        private OrderPriceType _instructionType;
        /// <summary>
        /// SplitQuantity is text while the traded, deleted and incremental quantities are longs.
        /// Any comparison or arithmetic between them requires the caller to parse SplitQuantity
        /// first, and none is done here.
        /// </summary>
        private string _splitQuantity;
        private long _splitTradedQuantity;
        private long _splitDeletedQuantity;
        /// <summary>
        /// RejectionReason is a numeric code rather than text, and this class holds no mapping from
        /// the code to a message.
        /// </summary>
        private long _RejectionReason;
        private long _splitIncreamentalQuantity;
        private string _disclosedQuantity;
        private int _memberID;
        private int _traderID;
        /// <summary>
        /// IsGetParentInstruction, IsDeleted and IsAdminInstruction are plain flags with no
        /// behaviour attached in this class.
        /// </summary>
        private bool _isGetParentInstruction;
        private string _instruction;
        private bool _isDeleted;
        /// <summary>
        /// LastUpdated is kept as text, so its format depends on whoever sets it.
        /// </summary>
        private string _lastUpdated;
        private int _userId;
        private int _dealerId;
        /// <summary>
        /// InstructionStatus and InstructionStatusDescription are set independently, so the
        /// description text can disagree with the enum value.
        /// </summary>
        private InstructionStatus _instructionStatus;
        private string _instructionStatusDescription;
        private bool _isAdminInstruction;

        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set { _parentInstructionID = value; }
        }

        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set { _splitInstructionID = value; }
        }

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }

        public string ScripID
        {
            get { return _scripID; }
            set { _scripID = value; }
        }

        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public bool IsStartTime
        {
            get { return _isStartTime; }
            set { _isStartTime = value; }
        }

        public string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public bool IsEndTimeEOD
        {
            get { return _isEndTimeEOD; }
            set { _isEndTimeEOD = value; }
        }

        public bool IsEndTimeCustom
        {
            get { return _isEndTimeCustom; }
            set { _isEndTimeCustom = value; }
        }

        public string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public string Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        public string Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public bool IsMaxVolume
        {
            get { return _isMaxVolume; }
            set { _isMaxVolume = value; }
        }

        public string MaxVolume
        {
            get { return _maxVolume; }
            set { _maxVolume = value; }
        }

        public PriceConditionType PriceCondition
        {
            get { return _priceCondition; }
            set { _priceCondition = value; }
        }

        public string ConditionPrice
        {
            get { return _conditionPrice; }
            set { _conditionPrice = value; }
        }

        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }

        public RetType Retention
        {
            get { return _retention; }
            set { _retention = value; }
        }

        public OrderPriceType InstructionType
        {
            get { return _instructionType; }
            set { _instructionType = value; }
        }

        public string SplitQuantity
        {
            get { return _splitQuantity; }
            set { _splitQuantity = value; }
        }

        public long SplitTradedQuantity
        {
            get { return _splitTradedQuantity; }
            set { _splitTradedQuantity = value; }
        }
   
        public long SplitDeletedQuantity
        {
            get { return _splitDeletedQuantity; }
            set { _splitDeletedQuantity = value; }
        }

        public long RejectionReason
        {
            get { return _RejectionReason; }
            set { _RejectionReason = value; }
        }

        public long SplitIncreamentalQuantity
        {
            get { return _splitIncreamentalQuantity; }
            set { _splitIncreamentalQuantity = value; }
        }

        public string DisclosedQuantity
        {
            get { return _disclosedQuantity; }
            set { _disclosedQuantity = value; }
        }

        public int MemberID
        {
            get { return _memberID; }
            set { _memberID = value; }
        }

        public int TraderID
        {
            get { return _traderID; }
            set { _traderID = value; }
        }

        public bool IsGetParentInstruction
        {
            get { return _isGetParentInstruction; }
            set { _isGetParentInstruction = value; }
        }

        public string Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        public string LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; }
        }

        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public int DealerId
        {
            get { return _dealerId; }
            set { _dealerId = value; }
        }

        public InstructionStatus InstructionStatus
        {
            get { return _instructionStatus; }
            set { _instructionStatus = value; }
        }

        public string InstructionStatusDescription
        {
            get { return _instructionStatusDescription; }
            set { _instructionStatusDescription = value; }
        }

        public bool IsAdminInstruction
        {
            get { return _isAdminInstruction; }
            set { _isAdminInstruction = value; }
        }
    }
}
