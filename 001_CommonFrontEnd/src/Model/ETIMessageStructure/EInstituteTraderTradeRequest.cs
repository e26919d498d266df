/*
 * Carries one trade record as a request on EInstitutionInstructionBaseRequest, adding a record
 * count and an online flag ahead of the trade fields in EInstituteInstructionTradeDetails. Each
 * property reads and writes its own private field with no validation, conversion or change
 * notification, and numbers default to 0 and strings to null. Compared with
 * EInstituteInstructionTradeDetails, the trade ID is spelled TradeID, the trailing short filler is
 * Filler1 and there is no GeneratedFrom, so mapping between the two must be written field by
 * field.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteTraderTradeRequest : EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// NoOfRecords is set independently of everything else in this request, which holds one
        /// trade's fields and no list. Its value is whatever the caller assigns, up to 32,767.
        /// </summary>
        private short _noOfRecords;
        public short NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }
        /// <summary>
        /// IsOnlineUMS is a short rather than a bool, so values other than 0 and 1 are stored as
        /// given.
        /// </summary>
        private short _isOnlineUMS;
        public short IsOnlineUMS
        {
            get { return _isOnlineUMS; }
            set { _isOnlineUMS = value; }
        }
        private int _splitInstructionID;

        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set { _splitInstructionID = value; }
        }
        private int _scripCode;

        public int ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        private int _tradeID;

        public int TradeID
        {
            get { return _tradeID; }
            set { _tradeID = value; }
        }
        private int _rate;

        public int Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
        /// <summary>
        /// Qty and Rate are int, capped at 2,147,483,647. Copying a long quantity such as
        /// EInstitutePersonalDownloadParentInstruction.Quantity into Qty needs an explicit cast,
        /// and 3,000,000,000 would wrap to -1,294,967,296 in an unchecked context.
        /// </summary>
        private int _qty;

        public int Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        private int _oppMemberID;

        public int OppMemberID
        {
            get { return _oppMemberID; }
            set { _oppMemberID = value; }
        }
        private int _oppTraderID;

        public int OppTraderID
        {
            get { return _oppTraderID; }
            set { _oppTraderID = value; }
        }
        private int _transactionTag;

        public int TransactionTag
        {
            get { return _transactionTag; }
            set { _transactionTag = value; }
        }
        private int _custCode;

        public int CustCode
        {
            get { return _custCode; }
            set { _custCode = value; }
        }
        /// <summary>
        /// TransactionID is the one ID-named field held as long, so assigning it to an int field
        /// elsewhere needs a cast.
        /// </summary>
        private long _transactionID;

        public long TransactionID
        {
            get { return _transactionID; }
            set { _transactionID = value; }
        }
        private long _longFiller1;

        public long LongFiller1
        {
            get { return _longFiller1; }
            set { _longFiller1 = value; }
        }
        private long _longFiller2;

        public long LongFiller2
        {
            get { return _longFiller2; }
            set { _longFiller2 = value; }
        }
        private int _intFiller1;

        public int IntFiller1
        {
            get { return _intFiller1; }
            set { _intFiller1 = value; }
        }
        private int _fundManageID;

        public int FundManageID
        {
            get { return _fundManageID; }
            set { _fundManageID = value; }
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
        private short _cAClass;

        public short CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        private short _filler1;

        public short Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }
        /// <summary>
        /// Year to Second are six unparsed strings, so nothing checks that they form a valid time.
        /// A consumer building a DateTime must parse each part and handle null.
        /// </summary>
        private string _year;

        public string Year
        {
            get { return _year; }
            set { _year = value; }
        }
        private string _month;

        public string Month
        {
            get { return _month; }
            set { _month = value; }
        }
        private string _day;

        public string Day
        {
            get { return _day; }
            set { _day = value; }
        }
        private string _hour;

        public string Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }
        private string _minute;

        public string Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }
        private string _second;

        public string Second
        {
            get { return _second; }
            set { _second = value; }
        }
        private string _transactionType;

        public string TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }
        /// <summary>
        /// BuyOrSell, TransactionType, ClientID and CPCode are free strings with no enum or length
        /// check, so comparisons against them depend on exact spelling and case.
        /// </summary>
        private string _buyOrSell;

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        private string _clientID;

        public string ClientID
        {
            get { return _clientID; }
            set { _clientID = value; }
        }
        private string _cPCode;

        public string CPCode
        {
            get { return _cPCode; }
            set { _cPCode = value; }
        }
        private int _instDealer;
        public int InstDealer
        {
            get { return _instDealer; }
            set { _instDealer = value; }
        }

        private int _instDealerId;
        public int InstDealerId
        {
            get { return _instDealerId; }
            set { _instDealerId = value; }
        }
    }
}
