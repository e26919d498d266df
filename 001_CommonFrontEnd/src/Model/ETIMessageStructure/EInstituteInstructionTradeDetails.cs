/*
 * Carries one trade record as a flat set of settable values: identifiers and amounts as int or
 * long, the time split into separate strings, and codes as strings. Each property reads and writes
 * its own private field with no validation, conversion or change notification, so readers get
 * exactly what a caller assigned. Unassigned numbers stay 0 and unassigned strings stay null.
 * Unlike the request and reply types in this folder, it derives from no base class.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteInstructionTradeDetails
    {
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
        private int _tradeId;

        public int TradeId
        {
            get { return _tradeId; }
            set { _tradeId = value; }
        }
        private int _rate;

        public int Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
        /// <summary>
        /// Qty and Rate are int, capped at 2,147,483,647. A long quantity such as
        /// EInstitutePersonalDownloadParentInstruction.Quantity needs an explicit cast to fit here,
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
        /// TransactionID is the one ID-named field held as long while the other IDs here are int,
        /// so moving it into an int field needs a cast.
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
        /// <summary>
        /// The short fields range from -32,768 to 32,767, and an int assigned to any of them needs
        /// an explicit cast.
        /// </summary>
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
        private short _filler;

        public short Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }
        /// <summary>
        /// The time is kept as six separate strings from Year to Second with no parsing, so nothing
        /// checks that they form a valid time or share a padding width. A consumer building a
        /// DateTime has to parse each part and handle null.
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
        /// BuyOrSell is a free string rather than an enum or bool, so any text, including null or
        /// empty, is accepted. Comparisons against it depend on exact spelling and case.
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
        /// <summary>
        /// GeneratedFrom has no counterpart in EInstituteTraderTradeRequest, so a field-by-field
        /// copy into that type has nowhere to put it.
        /// </summary>
        private string _generatedfrom;

        public string GeneratedFrom
        {
            get { return _generatedfrom; }
            set { _generatedfrom = value; }
        }

        /// <summary>
        /// InstDealer and InstDealerId are separate ints that are not tied together here, so
        /// setting one leaves the other unchanged.
        /// </summary>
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
