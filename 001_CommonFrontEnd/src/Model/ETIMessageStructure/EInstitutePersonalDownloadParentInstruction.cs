/*
 * Holds one parent instruction record as a flat bag of settable values. It carries a scrip code,
 * several quantities, prices, flags and text, audit IDs for who created and updated it, and filler
 * slots. Each property reads and writes its own private field with no validation or change
 * notification, so nothing keeps the quantities consistent or restricts the flag values. Numbers
 * default to 0 and strings to null, and unlike the request and reply types in this folder it
 * derives from no base class.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstitutePersonalDownloadParentInstruction
    {
        private int _scripCode;
        public int ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        /// <summary>
        /// Quantity, PendingQuantity, TradedQuantity and DeletedQuantity are independent longs, and
        /// nothing here recomputes one from the others. Setting TradedQuantity to 30 leaves
        /// PendingQuantity exactly as it was.
        /// </summary>
        private long _quantity;

        public long Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
        private long _pendingQuantity;

        public long PendingQuantity
        {
            get { return _pendingQuantity; }
            set { _pendingQuantity = value; }
        }
        private long _tradedQuantity;

        public long TradedQuantity
        {
            get { return _tradedQuantity; }
            set { _tradedQuantity = value; }
        }
        private long _deletedQuantity;

        public long DeletedQuantity
        {
            get { return _deletedQuantity; }
            set { _deletedQuantity = value; }
        }
        /// <summary>
        /// Price, ConditionPrice, StopPrice and LTP are int while the quantities are long.
        /// Arithmetic mixing them promotes to long, so a long result assigned back to a price field
        /// needs an explicit cast.
        /// </summary>
        private int _price;

        public int Price
        {
            get { return _price; }
            set { _price = value; }
        }
        private int _conditionPrice;

        public int ConditionPrice
        {
            get { return _conditionPrice; }
            set { _conditionPrice = value; }
        }
        private int _parentInstructionID;

        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set { _parentInstructionID = value; }
        }
        private int _filler1;

        public int Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }
        private int _filler2;

        public int Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
        /// <summary>
        /// PriceCondition, BuyOrSell, AUDFlag and IsDeleted are strings, not enums or bools, so any
        /// text, including null or empty, is accepted. Comparisons against them depend on exact
        /// spelling and case.
        /// </summary>
        private string _priceCondition;

        public string PriceCondition
        {
            get { return _priceCondition; }
            set { _priceCondition = value; }
        }
        private string _buyOrSell;

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        private string _aUDFlag;

        public string AUDFlag
        {
            get { return _aUDFlag; }
            set { _aUDFlag = value; }
        }
        private string _account;

        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }
        private string _remarks;

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }
        private string _replyText;

        public string ReplyText
        {
            get { return _replyText; }
            set { _replyText = value; }
        }
        private string _filler3;

        public string Filler3
        {
            get { return _filler3; }
            set { _filler3 = value; }
        }
        private string _isDeleted;

        public string IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }
        /// <summary>
        /// InstructionTimeStamp is held as a string with no parsing, so its format is whatever the
        /// producer wrote. A consumer that needs a DateTime must parse it and handle null.
        /// </summary>
        private string _instructionTimeStamp;

        public string InstructionTimeStamp
        {
            get { return _instructionTimeStamp; }
            set { _instructionTimeStamp = value; }
        }
        /// <summary>
        /// SplitDeletedQty and SplitIncrementalQty are stored apart from DeletedQuantity and
        /// Quantity and are not summed into them here.
        /// </summary>
        private long _splitDeletedQty;

        public long SplitDeletedQty
        {
            get { return _splitDeletedQty; }
            set { _splitDeletedQty = value; }
        }
        private long _splitIncrementalQty;

        public long SplitIncrementalQty
        {
            get { return _splitIncrementalQty; }
            set { _splitIncrementalQty = value; }
        }
        private int _stopPrice;

        public int StopPrice
        {
            get { return _stopPrice; }
            set { _stopPrice = value; }
        }
        private int _lTP;

        public int LTP
        {
            get { return _lTP; }
            set { _lTP = value; }
        }

        /// <summary>
        /// SplitInstructionID sits beside ParentInstructionID so one record can carry both IDs, and
        /// neither is checked against the other.
        /// </summary>
        private int _splitInstructionID;

        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set { _splitInstructionID = value; }
        }

        private int _intFiller2;

        public int IntFiller2
        {
            get { return _intFiller2; }
            set { _intFiller2 = value; }
        }

        private short _shortFiller1;

        public short ShortFiller1
        {
            get { return _shortFiller1; }
            set { _shortFiller1 = value; }
        }

        private short _shortFiller2;

        public short ShortFiller2
        {
            get { return _shortFiller2; }
            set { _shortFiller2 = value; }
        }

        private string _charFiller1;

        public string CharFiller1
        {
            get { return _charFiller1; }
            set { _charFiller1 = value; }
        }

        private string _charFiller2;

        public string CharFiller2
        {
            get { return _charFiller2; }
            set { _charFiller2 = value; }
        }

        private string _reason2;

        public string Reason2
        {
            get { return _reason2; }
            set { _reason2 = value; }
        }

        /// <summary>
        /// The created and updated member and trader IDs are four independent ints, so setting the
        /// updated pair leaves the created pair untouched.
        /// </summary>
        private int _createdMemberBy;
        public int CreatedMemberBy
        {
            get { return _createdMemberBy; }
            set { _createdMemberBy = value; }
        }

        private int _createdTraderBy;
        public int CreatedTraderBy
        {
            get { return _createdTraderBy; }
            set { _createdTraderBy = value; }
        }

        private int _updatedMemberBy;
        public int UpdatedMemberBy
        {
            get { return _updatedMemberBy; }
            set { _updatedMemberBy = value; }
        }

        private int _updatedTraderBy;
        public int UpdatedTraderBy
        {
            get { return _updatedTraderBy; }
            set { _updatedTraderBy = value; }
        }

        private int _fundManagerId;
        public int FundManagerId
        {
            get { return _fundManagerId; }
            set { _fundManagerId = value; }
        }
        /// <summary>
        /// InstMember, InstTrader, BoltMember and BoltTrader are further independent int IDs whose
        /// unassigned value is 0. A stored 0 therefore cannot be told apart from a field that was
        /// never set.
        /// </summary>
        private int _instMember;
        public int InstMember
        {
            get { return _instMember; }
            set { _instMember = value; }
        }

        private int _instTrader;
        public int InstTrader
        {
            get { return _instTrader; }
            set { _instTrader = value; }
        }

        private int _boltMember;
        public int BoltMember
        {
            get { return _boltMember; }
            set { _boltMember = value; }
        }

        private int _boltTrader;
        public int BoltTrader
        {
            get { return _boltTrader; }
            set { _boltTrader = value; }
        }
        /// <summary>
        /// ISIN and ExecutionIntimation are plain strings with no length or format check.
        /// </summary>
        private string _ISIN;

        public string ISIN
        {
            get { return _ISIN; }
            set { _ISIN = value; }
        }
        private string _ExecutionIntimation;

        public string ExecutionIntimation
        {
            get { return _ExecutionIntimation; }
            set { _ExecutionIntimation = value; }
        }
    }
}
