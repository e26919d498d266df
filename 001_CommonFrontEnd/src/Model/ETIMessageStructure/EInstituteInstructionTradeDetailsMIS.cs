/*
 * Holds one trade detail row for an institution instruction. It covers split instruction, scrip,
 * trade and transaction ids, rate and quantity, counterparty member and trader, customer and
 * fund-manager codes, filler values, a timestamp split into six strings, transaction type, side,
 * client, CP code, source, and dealer fields. It has no base class and raises no notifications.
 * Each property reads or writes its field unchanged, so no field is validated, converted or
 * derived from another.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteInstructionTradeDetailsMIS
    {
        /// <summary>
        /// Most ids here are 32-bit ints, while _transactionID is 64-bit. Values copied from 64-bit
        /// sources may need a range check before they fit these fields.
        /// </summary>
        private int _splitInstructionID;
        private int _scripCode;
        private int _tradeId;
        /// <summary>
        /// Rate and quantity are whole numbers with no scale applied here, so any decimal placement
        /// is up to the caller.
        /// </summary>
        private int _rate;
        private int _qty;
        private int _oppMemberID;
        private int _oppTraderID;
        private int _transactionTag;
        private int _custCode;
        private Int64 _transactionID;
        /// <summary>
        /// The filler fields only carry values through and are not read elsewhere in this class.
        /// </summary>
        private Int64 _longFiller1;
        private Int64 _longFiller2;
        private int _intFiller1;
        private int _fundManageID;
        private short _shortFiller1;
        private short _shortFiller2;
        private short _cAClass;
        private short _filler;
        /// <summary>
        /// The timestamp is split into year, month, day, hour, minute and second strings that are
        /// never combined or checked. Building a DateTime needs all six, each parsed separately,
        /// and an empty or null part will make parsing fail.
        /// </summary>
        private string _year;
        private string _month;
        private string _day;
        private string _hour;
        private string _minute;
        private string _second;
        private string _transactionType;
        /// <summary>
        /// The side, client id, CP code and source are free text and default to null.
        /// </summary>
        private string _buyOrSell;
        private string _clientID;
        private string _cPCode;
        private string _generatedfrom;
        /// <summary>
        /// InstDealer and InstDealerId are independent ints, and neither is set from the other.
        /// </summary>
        private int _instDealer;
        private int _instDealerId;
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
        public int TradeId
        {
            get { return _tradeId; }
            set { _tradeId = value; }
        }
        public int Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
        public int Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        public int OppMemberID
        {
            get { return _oppMemberID; }
            set { _oppMemberID = value; }
        }
        public int OppTraderID
        {
            get { return _oppTraderID; }
            set { _oppTraderID = value; }
        }
        public int TransactionTag
        {
            get { return _transactionTag; }
            set { _transactionTag = value; }
        }
        public int CustCode
        {
            get { return _custCode; }
            set { _custCode = value; }
        }
        public Int64 TransactionID
        {
            get { return _transactionID; }
            set { _transactionID = value; }
        }
        /// <summary>
        /// Filler properties store whatever is assigned, with no meaning attached here.
        /// </summary>
        public Int64 LongFiller1
        {
            get { return _longFiller1; }
            set { _longFiller1 = value; }
        }
        public Int64 LongFiller2
        {
            get { return _longFiller2; }
            set { _longFiller2 = value; }
        }
        public int IntFiller1
        {
            get { return _intFiller1; }
            set { _intFiller1 = value; }
        }
        public int FundManageID
        {
            get { return _fundManageID; }
            set { _fundManageID = value; }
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
        public short CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        public short Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }
        public string Year
        {
            get { return _year; }
            set { _year = value; }
        }
        public string Month
        {
            get { return _month; }
            set { _month = value; }
        }
        public string Day
        {
            get { return _day; }
            set { _day = value; }
        }
        public string Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }
        public string Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }
        public string Second
        {
            get { return _second; }
            set { _second = value; }
        }
        public string TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }
        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        /// <summary>
        /// Stored as given; no format or length check is applied.
        /// </summary>
        public string ClientID
        {
            get { return _clientID; }
            set { _clientID = value; }
        }
        public string CPCode
        {
            get { return _cPCode; }
            set { _cPCode = value; }
        }
        public string GeneratedFrom
        {
            get { return _generatedfrom; }
            set { _generatedfrom = value; }
        }
        /// <summary>
        /// Both dealer properties default to 0 when left unset.
        /// </summary>
        public int InstDealer
        {
            get { return _instDealer; }
            set { _instDealer = value; }
        }
        public int InstDealerId
        {
            get { return _instDealerId; }
            set { _instDealerId = value; }
        }
    }
}
