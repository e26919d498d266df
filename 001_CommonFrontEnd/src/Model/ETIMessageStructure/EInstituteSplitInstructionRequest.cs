
/*
 * Describes one split instruction as a mutable record: a ParentInstructionID next to its own
 * SplitInstructionID, scrip and ISIN, quantity counters, timing and volume settings, prices,
 * exchange strings, member and trader IDs and filler slots. Each value sits in a private field
 * behind a get/set property that performs no validation or conversion. The only logic is the
 * constructor, which sets RejectionReason to an empty string; every other field starts at its type
 * default. ETraderSplitInstructionRequest declares the same properties with the same types, so the
 * two can be mapped field by field.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteSplitInstructionRequest : EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// NoOfRecords and Filler are short values, limited to -32768 to 32767.
        /// </summary>
        private short _noOfRecords;
        private short _filler;
        private int _parentInstructionID;
        private int _splitInstructionID;
        private int _scripCode;
        /// <summary>
        /// DisclosedQuantity and MaxVolume are int while Quantity and the other counters are long,
        /// so assigning a long quantity to them needs an explicit cast and values above 2147483647
        /// do not fit.
        /// </summary>
        private int _disclosedQuantity;
        /// <summary>
        /// Duration and Interval are bare ints; no unit is attached here and nothing checks that
        /// they are positive or consistent with each other.
        /// </summary>
        private int _duration;
        private int _interval;
        private int _maxVolume;
        private int _conditionPrice;
        /// <summary>
        /// Institute and bolt member and trader IDs are independent ints that read 0 when not set.
        /// </summary>
        private int _instMember;
        private int _instTrader;
        private int _boltMember;
        private int _boltTrader;

        private short _filler3;
        private string _ISIN;
        /// <summary>
        /// RetentionType is a short code; no set of allowed values is enforced here.
        /// </summary>
        private short _retentionType;
        private long _quantity;
        /// <summary>
        /// SplitIncreamentalQuantity, AcceptedQuantity, DeletedQuantity and TradedQuantity are
        /// stored separately from Quantity; nothing here keeps them summing to it or below it, so
        /// Quantity 1000 with TradedQuantity 1200 is stored as given.
        /// </summary>
        private long _splitIncreamentalQuantity;
        private long _acceptedQuantity;
        private long _deletedQuantity;
        private long _tradedQuantity;
        /// <summary>
        /// The Is* flags and the condition, type and side values are strings rather than bool or
        /// enum, so any text, empty or null can be stored, and their meaning is up to the code that
        /// reads them.
        /// </summary>
        private string _isStartTime;
        private string _isEndTimeEOD;
        private string _isEndTimeCustom;
        private string _isMaxVolume;
        private string _isOnlineUMS;
        private string _priceCondition;
        private string _instructionType;
        private string _buyOrSell;
        private string _copyParentInst;
        private string _aUDFlag;
        private string _isManualInstruction;
        /// <summary>
        /// StartTime and EndTime are strings kept apart from the IsStartTime, IsEndTimeEOD and
        /// IsEndTimeCustom flags; setting one does not change the others.
        /// </summary>
        private string _startTime;
        private string _endTime;
        private string _account;


        /// <summary>
        /// Instruction, ReplyText and Filler4 are free text with no length limit applied here.
        /// </summary>
        private string _instruction;

        private string _replyText;
        private string _filler4;

        /// <summary>
        /// The time stamp is an unparsed string, so its format is whatever the sender used.
        /// </summary>
        private string _instructionTimeStamp;

        
        /// <summary>
        /// IsDeleted and InstructionStatus are strings, so testing them means comparing text, and
        /// both are null when unset.
        /// </summary>
        private string _isDeleted;
        private string _instructionStatus;

        /// <summary>
        /// The long, int, short and string filler slots are ordinary properties this class neither
        /// fills nor reads.
        /// </summary>
        private long _longFiller1;
        private long _longFiller2;
        private int _stopPrice;
        private int _lTP;
        private int _intFiller1;
        private int _intFiller2;
        /// <summary>
        /// AutoRecallStatus is a short stored as given, alongside ShortFiller2.
        /// </summary>
        private short _AutoRecallStatus;
        private short _shortFiller2;

        private string _charFiller1;
        private string _charFiller2;
        private string _reason2;

        /// <summary>
        /// Created and updated member and trader IDs and FundManagerId are plain ints with 0 as
        /// their unset value.
        /// </summary>
        private int _createdMemberBy;
        private int _createdTraderBy;
        private int _updatedMemberBy;
        private int _updatedTraderBy;
        private int _fundManagerId;
        /// <summary>
        /// FirstTradeTime and LastTradeTime are strings and are not derived from TradedQuantity or
        /// any other field.
        /// </summary>
        private string _firstTradeTime;
        private string _lastTradeTime;
        /// <summary>
        /// _RejectionReason is the only field the constructor gives a non-default value.
        /// </summary>
        private string _RejectionReason;
        /// <summary>
        /// The two first market volume values are long and independent of each other and of
        /// Quantity.
        /// </summary>
        private long _MktVolZALVITRO_First;
        private long _MktVolNSE_First;
        /// <summary>
        /// IsRandomization holds a short number, not a bool, so values other than 0 and 1 can be
        /// stored.
        /// </summary>
        private short _IsRandomization;
        /// <summary>
        /// ExecuteExch and ListedExch are separate strings, so an instruction can carry a different
        /// value in each.
        /// </summary>
        private string _ExecuteExch;
        private string _ListedExch;
        private short _Priority;



        public short NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }

        public short Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }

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

        public int ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public int DisclosedQuantity
        {
            get { return _disclosedQuantity; }
            set { _disclosedQuantity = value; }
        }

        public int Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public int MaxVolume
        {
            get { return _maxVolume; }
            set { _maxVolume = value; }
        }

        public int ConditionPrice
        {
            get { return _conditionPrice; }
            set { _conditionPrice = value; }
        }

        public int InstMember
        {
            get { return _instMember; }
            set { _instMember = value; }
        }

        public int InstTrader
        {
            get { return _instTrader; }
            set { _instTrader = value; }
        }

        public int BoltMember
        {
            get { return _boltMember; }
            set { _boltMember = value; }
        }

        public int BoltTrader
        {
            get { return _boltTrader; }
            set { _boltTrader = value; }
        }

        public short Filler3
        {
            get { return _filler3; }
            set { _filler3 = value; }
        }


        public string ISIN
        {
            get { return _ISIN; }
            set { _ISIN = value; }
        }

        public short RetentionType
        {
            get { return _retentionType; }
            set { _retentionType = value; }
        }

        public long Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// SplitIncreamentalQuantity is settable on its own; Quantity is not recomputed when it
        /// changes.
        /// </summary>
        public long SplitIncreamentalQuantity
        {
            get { return _splitIncreamentalQuantity; }
            set { _splitIncreamentalQuantity = value; }
        }

        public long AcceptedQuantity
        {
            get { return _acceptedQuantity; }
            set { _acceptedQuantity = value; }
        }

        public long DeletedQuantity
        {
            get { return _deletedQuantity; }
            set { _deletedQuantity = value; }
        }

        public long TradedQuantity
        {
            get { return _tradedQuantity; }
            set { _tradedQuantity = value; }
        }

        public string IsStartTime
        {
            get { return _isStartTime; }
            set { _isStartTime = value; }
        }

        public string IsEndTimeEOD
        {
            get { return _isEndTimeEOD; }
            set { _isEndTimeEOD = value; }
        }

        public string IsEndTimeCustom
        {
            get { return _isEndTimeCustom; }
            set { _isEndTimeCustom = value; }
        }

        public string IsMaxVolume
        {
            get { return _isMaxVolume; }
            set { _isMaxVolume = value; }
        }

        public string IsOnlineUMS
        {
            get { return _isOnlineUMS; }
            set { _isOnlineUMS = value; }
        }

        public string PriceCondition
        {
            get { return _priceCondition; }
            set { _priceCondition = value; }
        }

        public string InstructionType
        {
            get { return _instructionType; }
            set { _instructionType = value; }
        }

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }

        public string CopyParentInst
        {
            get { return _copyParentInst; }
            set { _copyParentInst = value; }
        }

        public string AUDFlag
        {
            get { return _aUDFlag; }
            set { _aUDFlag = value; }
        }

        public string IsManualInstruction
        {
            get { return _isManualInstruction; }
            set { _isManualInstruction = value; }
        }

        public string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }



        public string Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }
        public string ReplyText
        {
            get { return _replyText; }
            set { _replyText = value; }
        }
        public string Filler4
        {
            get { return _filler4; }
            set { _filler4 = value; }
        }
        public string InstructionTimeStamp
        {
            get { return _instructionTimeStamp; }
            set { _instructionTimeStamp = value; }
        }
        public string IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }
        public string InstructionStatus
        {
            get { return _instructionStatus; }
            set { _instructionStatus = value; }
        }

        public long LongFiller1
        {
            get { return _longFiller1; }
            set { _longFiller1 = value; }
        }

        public long LongFiller2
        {
            get { return _longFiller2; }
            set { _longFiller2 = value; }
        }


        public int StopPrice
        {
            get { return _stopPrice; }
            set { _stopPrice = value; }
        }

        public int LTP
        {
            get { return _lTP; }
            set { _lTP = value; }
        }

        public int IntFiller1
        {
            get { return _intFiller1; }
            set { _intFiller1 = value; }
        }

        public int IntFiller2
        {
            get { return _intFiller2; }
            set { _intFiller2 = value; }
        }

        /// <summary>
        /// AutoRecallStatus is exposed with the same type as in ETraderSplitInstructionRequest, so
        /// it copies across without a cast.
        /// </summary>
        public short AutoRecallStatus
        {
            get { return _AutoRecallStatus; }
            set { _AutoRecallStatus = value; }
        }

        public short ShortFiller2
        {
            get { return _shortFiller2; }
            set { _shortFiller2 = value; }
        }

        public string CharFiller1
        {
            get { return _charFiller1; }
            set { _charFiller1 = value; }
        }

        public string CharFiller2
        {
            get { return _charFiller2; }
            set { _charFiller2 = value; }
        }

        public string Reason2
        {
            get { return _reason2; }
            set { _reason2 = value; }
        }

        public int CreatedMemberBy
        {
            get { return _createdMemberBy; }
            set { _createdMemberBy = value; }
        }

        public int CreatedTraderBy
        {
            get { return _createdTraderBy; }
            set { _createdTraderBy = value; }
        }

        public int UpdatedMemberBy
        {
            get { return _updatedMemberBy; }
            set { _updatedMemberBy = value; }
        }

        public int UpdatedTraderBy
        {
            get { return _updatedTraderBy; }
            set { _updatedTraderBy = value; }
        }

        public int FundManagerId
        {
            get { return _fundManagerId; }
            set { _fundManagerId = value; }
        }

        public string FirstTradeTime
        {
            get { return _firstTradeTime; }
            set { _firstTradeTime = value; }
        }

        public string LastTradeTime
        {
            get { return _lastTradeTime; }
            set { _lastTradeTime = value; }
        }

        public string RejectionReason
        {
            get { return _RejectionReason; }
            set { _RejectionReason = value; }
        }

        public long MktVolZALVITRO_First
        {
            get { return _MktVolZALVITRO_First; }
            set { _MktVolZALVITRO_First = value; }
        }

        public long MktVolNSE_First
        {
            get { return _MktVolNSE_First; }
            set { _MktVolNSE_First = value; }
        }

        public short IsRandomization
        {
            get { return _IsRandomization; }
            set { _IsRandomization = value; }
        }

        public string ExecuteExch
        {
            get { return _ExecuteExch; }
            set { _ExecuteExch = value; }
        }

        public string ListedExch
        {
            get { return _ListedExch; }
            set { _ListedExch = value; }
        }


        /// <summary>
        /// Priority is a short with no ordering rule applied here; any value from -32768 to 32767
        /// is stored.
        /// </summary>
        public short Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }



        
        /// <summary>
        /// Setting RejectionReason to string.Empty means reads return an empty string, not null,
        /// until it is replaced; ETraderSplitInstructionRequest has no such constructor, so its
        /// RejectionReason starts as null.
        /// </summary>
        public EInstituteSplitInstructionRequest()
        {
            RejectionReason = string.Empty;
        }

    }
}
