/*
 * Holds the fields of one trade tied to a split instruction: scrip, trade and transaction
 * identifiers, rate and quantity, counterparty member and trader, client codes and a timestamp
 * split into parts. Every property is a plain pass-through to its backing field. Although the
 * class derives from BaseViewModel, no setter raises a change notification, so bound views see
 * updates only on a fresh read. Numeric fields start at 0 and string fields at null until
 * assigned.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    public class InstitutionInstructionTradeModel : BaseViewModel
    {
        private int _splitInstructionID;
        private int _scripCode;
        private int _tradeID;
        /// <summary>
        /// Rate and Qty are int, so they cannot hold a value above 2,147,483,647. The class applies
        /// no conversion to Rate and keeps whatever integer the caller supplies.
        /// </summary>
        private int _rate;
        private int _qty;
        private int _oppMemberID;
        private int _oppTraderID;
        private int _transactionTag;
        private int _custCode;
        /// <summary>
        /// _transactionID is long while _tradeID is int, so transaction identifiers can go beyond
        /// the int range that trade identifiers are limited to.
        /// </summary>
        private long _transactionID;
        private short _cAClass;
        private short _filler;
        /// <summary>
        /// The timestamp is kept as six separate strings rather than one DateTime. No parsing or
        /// validation happens here, so "7" and "07" are each stored exactly as given, and joining
        /// the parts is left to the reader.
        /// </summary>
        private string _year;
        private string _month;
        private string _day;
        private string _hour;
        private string _minute;
        private string _second;
        private string _transactionType;
        private string _buyOrSell;
        private string _clientID;
        private string _cPCode;
        private string _GeneratedFrom;

       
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

        public int TradeID
        {
            get { return _tradeID; }
            set { _tradeID = value; }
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

        public long TransactionID
        {
            get { return _transactionID; }
            set { _transactionID = value; }
        }

        public short CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }

        /// <summary>
        /// Filler is stored and returned unchanged, and nothing in this class reads it.
        /// </summary>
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
            get { return _GeneratedFrom; }
            set { _GeneratedFrom = value; }
        }       
    }

    
}
