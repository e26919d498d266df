
/*
 * Carries one parent instruction as a mutable record: scrip and ISIN identifiers, side,
 * quantities, prices, member and trader IDs and several filler slots, each in a private field
 * behind a get/set property. Nothing here validates, converts or links fields, so any consistency
 * between them, such as quantities adding up, is left to whoever fills the object. The constructor
 * sets nothing, so every value starts at its type default: zero for numbers and null for strings.
 * The class only adds members to EInstitutionInstructionBaseRequest and overrides none of them.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteParentInstructionRequest : EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// NoOfRecords and IsOnlineUMS are short, so they hold only -32768 to 32767; IsOnlineUMS is
        /// a number here but a string in both split instruction request classes, so copying it
        /// across needs a conversion.
        /// </summary>
        private short _noOfRecords;
        private short _isOnlineUMS;
        private int _scripCode;
        /// <summary>
        /// Quantities are long; Quantity, PendingQuantity, TradedQuantity and DeletedQuantity are
        /// stored independently, so setting one never adjusts the others.
        /// </summary>
        private long _quantity;
        private long _pendingQuantity;
        private long _tradedQuantity;
        private long _deletedQuantity;
        /// <summary>
        /// Price, ConditionPrice, StopPrice and LTP are whole int values with no fractional part.
        /// </summary>
        private int _price;
        private int _conditionPrice;
        private int _parentInstructionID;
        /// <summary>
        /// Condition, side, flag, account and text values are free strings with no length or value
        /// checks, and they remain null until set.
        /// </summary>
        private string _priceCondition;
        private string _buyOrSell;
        private string _aUDFlag;
        private string _account;
        private string _remarks;
        private string _replyText;
        private string _filler3;
        private string _isDeleted;
        /// <summary>
        /// The instruction time stamp is a string, not a DateTime, so it is passed on exactly as
        /// given.
        /// </summary>
        private string _instructionTimeStamp;

        /// <summary>
        /// SplitDeletedQty is a separate long from DeletedQuantity; nothing here derives one from
        /// the other.
        /// </summary>
        private long _splitDeletedQty;
        private long _longFiller2;

        private int _stopPrice;
        private int _lTP;
        
        /// <summary>
        /// The int, short and string filler slots are ordinary properties that this class neither
        /// fills nor reads.
        /// </summary>
        private int _intFiller1;
        private int _intFiller2;
        private short _shortFiller1;
        private short _shortFiller2;
        
        private string _charFiller1;
        private string _charFiller2;
        private string _reason2;

        /// <summary>
        /// Created and updated member and trader values are plain ints, so an unset one reads as
        /// zero.
        /// </summary>
        private int _createdMemberBy;
        private int _createdTraderBy;
        private int _updatedMemberBy;
        private int _updatedTraderBy;
        private int _fundManagerId;
        private int _instMember;
        private int _instTrader;
        private int _boltMember;
        private int _boltTrader;
        /// <summary>
        /// ISIN and ExecutionIntimation are strings with no format check.
        /// </summary>
        private string _ISIN;
        private string _ExecutionIntimation;


        public short NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }


        public short IsOnlineUMS
        {
            get { return _isOnlineUMS; }
            set { _isOnlineUMS = value; }
        }

        public int ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public long Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        public long PendingQuantity
        {
            get { return _pendingQuantity; }
            set { _pendingQuantity = value; }
        }

        public long TradedQuantity
        {
            get { return _tradedQuantity; }
            set { _tradedQuantity = value; }
        }

        public long DeletedQuantity
        {
            get { return _deletedQuantity; }
            set { _deletedQuantity = value; }
        }

        public int Price
        {
            get { return _price; }
            set { _price = value; }
        }

        public int ConditionPrice
        {
            get { return _conditionPrice; }
            set { _conditionPrice = value; }
        }

        /// <summary>
        /// ParentInstructionID is an int, the same type used by the split request and all three
        /// response classes, so IDs can be compared without conversion.
        /// </summary>
        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set { _parentInstructionID = value; }
        }

        public string PriceCondition
        {
            get { return _priceCondition; }
            set { _priceCondition = value; }
        }

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }

        public string AUDFlag
        {
            get { return _aUDFlag; }
            set { _aUDFlag = value; }
        }

        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        public string ReplyText
        {
            get { return _replyText; }
            set { _replyText = value; }
        }

        public string Filler3
        {
            get { return _filler3; }
            set { _filler3 = value; }
        }

        public string IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        public string InstructionTimeStamp
        {
            get { return _instructionTimeStamp; }
            set { _instructionTimeStamp = value; }
        }




        /// <summary>
        /// SplitDeletedQty and LongFiller2 are long, so values above the int range fit without a
        /// cast.
        /// </summary>
        public long SplitDeletedQty
        {
            get { return _splitDeletedQty; }
            set { _splitDeletedQty = value; }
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

        public short ShortFiller1
        {
            get { return _shortFiller1; }
            set { _shortFiller1 = value; }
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


        public string ISIN
        {
            get { return _ISIN; }
            set { _ISIN = value; }
        }

        public string ExecutionIntimation
        {
            get { return _ExecutionIntimation; }
            set { _ExecutionIntimation = value; }
        }


        /// <summary>
        /// The empty constructor leaves every field at its default; unlike
        /// EInstituteSplitInstructionRequest, it sets no string to empty, so every string property
        /// reads null until assigned.
        /// </summary>
        public EInstituteParentInstructionRequest()
        {
        }
    }
}
