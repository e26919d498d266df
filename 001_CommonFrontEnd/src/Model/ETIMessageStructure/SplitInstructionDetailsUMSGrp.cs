/*
 * Defines one flat record that holds a whole split instruction in a single object: identifiers,
 * scrip and price limits, timing and volume settings, member and trader codes, quantity totals,
 * string flags and texts, created and updated codes, trade times and exchange fields. Each
 * property is a direct get and set over a private field with no validation, so the object holds
 * exactly what was last assigned. Numbers default to zero and strings to null. It has no base
 * class, so it carries only the members declared here.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
	#region SplitInstructionDetailsUMSGrp Struct
    /// <summary>
    /// ParentInstructionID, SplitInstructionID, ScripCode, DisclosedQuantity, Quantity,
    /// AcceptedQuantity, DeletedQuantity and TradedQuantity have the same names and types as on
    /// EOtherTerminalOrderRequest, so they copy across directly. The incremental quantity is named
    /// SplitIncreamentalQuantity here but IncreamentalQuantity there.
    /// </summary>
    public class SplitInstructionDetailsUMSGrp
    {
        private int _parentInstructionID;
        public int ParentInstructionID { get { return _parentInstructionID; } set { _parentInstructionID = value; } }

        private int _splitInstructionID;
        public int SplitInstructionID { get { return _splitInstructionID; } set { _splitInstructionID = value; } }

        private int _scripCode;
        public int ScripCode { get { return _scripCode; } set { _scripCode = value; } }

        private int _disclosedQuantity;
        public int DisclosedQuantity { get { return _disclosedQuantity; } set { _disclosedQuantity = value; } }

        /// <summary>
        /// Duration and Interval are plain ints with no unit recorded here, and nothing relates
        /// them to StartTime and EndTime, which are separate strings.
        /// </summary>
        private int _duration;
        public int Duration { get { return _duration; } set { _duration = value; } }

        private int _interval;
        public int Interval { get { return _interval; } set { _interval = value; } }

        /// <summary>
        /// MaxVolume is an int while the quantity totals are long, so a quantity above
        /// 2,147,483,647 cannot go into it without a lossy cast. IsMaxVolume is a separate string,
        /// and setting one does not change the other.
        /// </summary>
        private int _maxVolume;
        public int MaxVolume { get { return _maxVolume; } set { _maxVolume = value; } }

        private int _conditionPrice;
        public int ConditionPrice { get { return _conditionPrice; } set { _conditionPrice = value; } }

        private int _instMember;
        public int InstMember { get { return _instMember; } set { _instMember = value; } }

        private int _instTrader;
        public int InstTrader { get { return _instTrader; } set { _instTrader = value; } }

        private int _boltMember;
        public int BoltMember { get { return _boltMember; } set { _boltMember = value; } }

        private int _boltTrader;
        public int BoltTrader { get { return _boltTrader; } set { _boltTrader = value; } }

        private short _filler3;
        public short Filler3 { get { return _filler3; } set { _filler3 = value; } }

        /// <summary>
        /// RetentionType is a short with no named values here, so any short is accepted.
        /// </summary>
        private short _retentionType;
        public short RetentionType { get { return _retentionType; } set { _retentionType = value; } }

        /// <summary>
        /// The five quantity fields are independent longs. Nothing enforces that AcceptedQuantity
        /// plus DeletedQuantity stays within Quantity, so Quantity 100 with AcceptedQuantity 80 and
        /// DeletedQuantity 50 is stored as is.
        /// </summary>
        private long _quantity;
        public long Quantity { get { return _quantity; } set { _quantity = value; } }

        private long _splitIncreamentalQuantity;
        public long SplitIncreamentalQuantity { get { return _splitIncreamentalQuantity; } set { _splitIncreamentalQuantity = value; } }

        private long _acceptedQuantity;
        public long AcceptedQuantity { get { return _acceptedQuantity; } set { _acceptedQuantity = value; } }

        private long _deletedQuantity;
        public long DeletedQuantity { get { return _deletedQuantity; } set { _deletedQuantity = value; } }

        private long _tradedQuantity;
        public long TradedQuantity { get { return _tradedQuantity; } set { _tradedQuantity = value; } }

        /// <summary>
        /// The Is… members and the other flags are strings rather than bools, so any text, empty or
        /// null is stored without parsing. Callers must compare them against the exact text used
        /// where they are filled.
        /// </summary>
        private string _isStartTime;
        public string IsStartTime { get { return _isStartTime; } set { _isStartTime = value; } }

        private string _isEndTimeEOD;
        public string IsEndTimeEOD { get { return _isEndTimeEOD; } set { _isEndTimeEOD = value; } }

        private string _isEndTimeCustom;
        public string IsEndTimeCustom { get { return _isEndTimeCustom; } set { _isEndTimeCustom = value; } }

        private string _isMaxVolume;
        public string IsMaxVolume { get { return _isMaxVolume; } set { _isMaxVolume = value; } }

        private string _isOnlineUMS;
        public string IsOnlineUMS { get { return _isOnlineUMS; } set { _isOnlineUMS = value; } }

        private string _priceCondition;
        public string PriceCondition { get { return _priceCondition; } set { _priceCondition = value; } }

        private string _instructionType;
        public string InstructionType { get { return _instructionType; } set { _instructionType = value; } }

        private string _buyOrSell;
        public string BuyOrSell { get { return _buyOrSell; } set { _buyOrSell = value; } }

        private string _copyParentInst;
        public string CopyParentInst { get { return _copyParentInst; } set { _copyParentInst = value; } }

        private string _aUDFlag;
        public string AUDFlag { get { return _aUDFlag; } set { _aUDFlag = value; } }

        private string _isManualInstruction; 
        public string IsManualInstruction { get { return _isManualInstruction; } set { _isManualInstruction = value; } }

        /// <summary>
        /// StartTime, EndTime and InstructionTimeStamp are kept as text, so no format or ordering
        /// check happens here, and an EndTime earlier than StartTime is stored without complaint.
        /// </summary>
        private string _startTime;
        public string StartTime { get { return _startTime; } set { _startTime = value; } }

        private string _endTime;
        public string EndTime { get { return _endTime; } set { _endTime = value; } }

        private string _account;
        public string Account { get { return _account; } set { _account = value; } }

        private string _instruction;
        public string Instruction { get { return _instruction; } set { _instruction = value; } }

        private string _replyText;
        public string ReplyText { get { return _replyText; } set { _replyText = value; } }

        private string _filler4;
        public string Filler4 { get { return _filler4; } set { _filler4 = value; } }

        private string _instructionTimeStamp;
        public string InstructionTimeStamp { get { return _instructionTimeStamp; } set { _instructionTimeStamp = value; } }

        private string _isDeleted;
        public string IsDeleted { get { return _isDeleted; } set { _isDeleted = value; } }

        private string _instructionStatus;
        public string InstructionStatus { get { return _instructionStatus; } set { _instructionStatus = value; } }

        private long _longFiller1;
        public long LongFiller1 { get { return _longFiller1; } set { _longFiller1 = value; } }

        private long _longFiller2;
        public long LongFiller2 { get { return _longFiller2; } set { _longFiller2 = value; } }

        /// <summary>
        /// StopPrice and LTP are ints like ConditionPrice and are stored unchanged with no scale
        /// recorded, so all three must be read in the unit they were written in.
        /// </summary>
        private int _stopPrice;
        public int StopPrice { get { return _stopPrice; } set { _stopPrice = value; } }

        private int _lTP;
        public int LTP { get { return _lTP; } set { _lTP = value; } }

        private int _intFiller1;
        public int IntFiller1 { get { return _intFiller1; } set { _intFiller1 = value; } }

        private int _intFiller2;
        public int IntFiller2 { get { return _intFiller2; } set { _intFiller2 = value; } }

        /// <summary>
        /// AutoRecallStatus has no named values here, so its default of zero looks the same as an
        /// assigned zero.
        /// </summary>
        private short _AutoRecallStatus;
        public short AutoRecallStatus { get { return _AutoRecallStatus; } set { _AutoRecallStatus = value; } }

        private short _shortFiller2;
        public short ShortFiller2 { get { return _shortFiller2; } set { _shortFiller2 = value; } }

        private string _charFiller1;
        public string CharFiller1 { get { return _charFiller1; } set { _charFiller1 = value; } }

        private string _charFiller2;
        public string CharFiller2 { get { return _charFiller2; } set { _charFiller2 = value; } }

        private string _reason2;
        public string Reason2 { get { return _reason2; } set { _reason2 = value; } }

        /// <summary>
        /// The created and updated member and trader codes are four independent ints, so setting
        /// the updated pair leaves the created pair untouched.
        /// </summary>
        private int _createdMemberBy;
        public int CreatedMemberBy { get { return _createdMemberBy; } set { _createdMemberBy = value; } }

        private int _createdTraderBy;
        public int CreatedTraderBy { get { return _createdTraderBy; } set { _createdTraderBy = value; } }

        private int _updatedMemberBy;
        public int UpdatedMemberBy { get { return _updatedMemberBy; } set { _updatedMemberBy = value; } }

        private int _updatedTraderBy;
        public int UpdatedTraderBy { get { return _updatedTraderBy; } set { _updatedTraderBy = value; } }

        private int _fundManagerId;
        public int FundManagerId { get { return _fundManagerId; } set { _fundManagerId = value; } }
		/// <summary>
		/// FirstTradeTime and LastTradeTime are strings, like the fields of the same names on the
		/// two trade status types, so values copy across without conversion.
		/// </summary>
		private string _firstTradeTime;
        public string FirstTradeTime { get { return _firstTradeTime; } set { _firstTradeTime = value; } }

        private string _lastTradeTime;
        public string LastTradeTime { get { return _lastTradeTime; } set { _lastTradeTime = value; } }

        private string _ISIN;
        public string ISIN { get { return _ISIN; } set { _ISIN = value; } }

        private string _RejectionReason;
        public string RejectionReason { get { return _RejectionReason; } set { _RejectionReason = value; } }

        private long _MktVolZALVITRO_First;
        public long MktVolZALVITRO_First { get { return _MktVolZALVITRO_First; } set { _MktVolZALVITRO_First = value; } }

        private long _MktVolNSE_First;
        public long MktVolNSE_First { get { return _MktVolNSE_First; } set { _MktVolNSE_First = value; } }

        /// <summary>
        /// IsRandomization is a short, unlike the string Is… flags above, so tests on it compare
        /// numbers, not text.
        /// </summary>
        private short _IsRandomization;
        public short IsRandomization { get { return _IsRandomization; } set { _IsRandomization = value; } }

        private string _ExecuteExch;
        public string ExecuteExch { get { return _ExecuteExch; } set { _ExecuteExch = value; } }

        private string _ListedExch;
        public string ListedExch { get { return _ListedExch; } set { _ListedExch = value; } }

        /// <summary>
        /// Priority is a short in the range -32,768 to 32,767, and nothing in this class orders
        /// records by it.
        /// </summary>
        private short _Priority;
        public short Priority { get { return _Priority; } set { _Priority = value; } }
    }
    #endregion
}
