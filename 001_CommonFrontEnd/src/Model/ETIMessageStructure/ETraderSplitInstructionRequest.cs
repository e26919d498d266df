
/*
 * Describes one split instruction with a ParentInstructionID next to its own SplitInstructionID,
 * plus scrip and ISIN, quantity counters, timing and volume settings, prices, exchange strings,
 * member and trader IDs and filler slots, all as private fields behind plain get/set properties.
 * Nothing here validates, converts or cross-checks values. Its properties match
 * EInstituteSplitInstructionRequest name for name and type for type, but it declares no
 * constructor, so every field, RejectionReason included, starts at its type default: zero for
 * numbers, null for strings.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ETraderSplitInstructionRequest : EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// NoOfRecords is a short count, so a value over 32767 cannot be stored in it.
        /// </summary>
        private short _noOfRecords;
        private short _filler;
        private int _parentInstructionID;
        private int _splitInstructionID;
        private int _scripCode;
        /// <summary>
        /// DisclosedQuantity is int while Quantity is long; copying Quantity into it needs a cast
        /// and values above 2147483647 do not fit.
        /// </summary>
        private int _disclosedQuantity;
        /// <summary>
        /// Duration, Interval and MaxVolume are stored as given with no range or unit check, and an
        /// unset one reads 0.
        /// </summary>
        private int _duration;
        private int _interval;
        private int _maxVolume;
        private int _conditionPrice;
        /// <summary>
        /// Institute and bolt member and trader IDs are four independent ints.
        /// </summary>
        private int _instMember;
        private int _instTrader;
        private int _boltMember;
        private int _boltTrader;

        private short _filler3;
        
        /// <summary>
        /// RetentionType is a short code with no allowed-value check.
        /// </summary>
        private short _retentionType;
        
        /// <summary>
        /// Quantity and the four counters after it are independent longs; for example Quantity 1000
        /// with AcceptedQuantity 600 and TradedQuantity 500 is kept as is, with no remaining amount
        /// computed.
        /// </summary>
        private long _quantity;
        private long _splitIncreamentalQuantity;
        private long _acceptedQuantity;
        private long _deletedQuantity;
        private long _tradedQuantity;

        /// <summary>
        /// The Is* flags are strings, not bools, so null, empty or any text is accepted.
        /// </summary>
        private string _isStartTime;
        private string _isEndTimeEOD;
        private string _isEndTimeCustom;
        private string _isMaxVolume;

        /// <summary>
        /// IsOnlineUMS is a string here but a short in EInstituteParentInstructionRequest, so
        /// moving it between them needs a conversion.
        /// </summary>
        private string _isOnlineUMS;
        private string _priceCondition;
        private string _instructionType;
        private string _buyOrSell;
        private string _copyParentInst;
        private string _aUDFlag;
        private string _isManualInstruction;
        /// <summary>
        /// StartTime and EndTime are strings that nothing here checks against the time flags above.
        /// </summary>
        private string _startTime;
        private string _endTime;
        private string _account;
        
        /// <summary>
        /// Instruction and ReplyText are free text with no length limit applied here.
        /// </summary>
        private string _instruction;

        private string _replyText;

        private string _filler4;

        /// <summary>
        /// The time stamp is kept as an unparsed string.
        /// </summary>
        private string _instructionTimeStamp;



        /// <summary>
        /// IsDeleted and InstructionStatus are strings, so status tests compare text and must allow
        /// for null.
        /// </summary>
        private string _isDeleted;
        private string _instructionStatus;

        /// <summary>
        /// Filler slots of each type are plain properties that this class neither fills nor reads.
        /// </summary>
        private long _longFiller1;
        private long _longFiller2;
        /// <summary>
        /// StopPrice and LTP are whole ints, independent of ConditionPrice.
        /// </summary>
        private int _stopPrice;
        private int _lTP;
        private int _intFiller1;
        private int _intFiller2;
        /// <summary>
        /// AutoRecallStatus is a short stored as given.
        /// </summary>
        private short _AutoRecallStatus;
        private short _shortFiller2;

        private string _charFiller1;
        private string _charFiller2;
        private string _reason2;

        /// <summary>
        /// Audit IDs and FundManagerId are plain ints that read 0 when unset.
        /// </summary>
        private int _createdMemberBy;
        private int _createdTraderBy;
        private int _updatedMemberBy;
        private int _updatedTraderBy;
        private int _fundManagerId;
        /// <summary>
        /// First and last trade times are strings not derived from TradedQuantity.
        /// </summary>
        private string _firstTradeTime;
        private string _lastTradeTime;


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

        /// <summary>
        /// _ISIN is declared beside its property rather than with the other fields; where it is
        /// declared does not change behaviour.
        /// </summary>
        private string _ISIN;

        public string ISIN 
        {
            get { return _ISIN; }
            set { _ISIN = value; }
        }

        /// <summary>
        /// _RejectionReason starts as null here because no constructor assigns it, unlike in
        /// EInstituteSplitInstructionRequest.
        /// </summary>
        private string _RejectionReason;

        public string RejectionReason 
        {
            get { return _RejectionReason; }
            set { _RejectionReason = value; }
        }


        /// <summary>
        /// The first market volume values are longs held independently of Quantity and of each
        /// other.
        /// </summary>
        private long _MktVolZALVITRO_First;
        private long _MktVolNSE_First;
        /// <summary>
        /// IsRandomization is a short, so it can hold values other than 0 and 1.
        /// </summary>
        private short _IsRandomization;
        /// <summary>
        /// ExecuteExch and ListedExch are separate strings with no check that they match.
        /// </summary>
        private string _ExecuteExch;
        private string _ListedExch;
        private short _Priority;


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

        public string ExecuteExch {
			get { return _ExecuteExch; }
			set { _ExecuteExch = value; }
		}

		public string ListedExch {
			get { return _ListedExch; }
			set { _ListedExch = value; }
		}

		
		/// <summary>
		/// Priority is a short with no ordering rule applied here.
		/// </summary>
		public short Priority {
			get { return _Priority; }
			set { _Priority = value; }
		}
    }
}
