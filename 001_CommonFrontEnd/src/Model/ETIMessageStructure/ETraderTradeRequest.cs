/*
 * Defines trade download messages. ETraderTradeRequest holds an hour, a minute and a second as
 * strings, plus a filler. ETraderTradeReply holds a short code, ETraderTradeUMS holds a count and
 * an untyped list, ETraderTradeUMSGrp describes one trade, and ETraderTradeEndOfDownload holds a
 * signed count. All but the record class derive from EBaseTradeRequest or EBaseTradeReply. None of
 * them checks or converts values.
 */
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ETraderTradeRequest : EBaseTradeRequest
    {
        /// <summary>
        /// The time parts are strings, so no range check applies; "25" is stored as readily as
        /// "09".
        /// </summary>
        string _hour;
        string _minute;
        string _second;
        /// <summary>
        /// Filler is a string with no default, so it is null unless set.
        /// </summary>
        string _filler;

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

        public string Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }
    }
    public class ETraderTradeReply : EBaseTradeReply
    {
        /// <summary>
        /// This is short, as in the password replies, so codes range from -32768 to 32767.
        /// </summary>
        private short _ReplyCode;

        public short ReplyCode
        {
            get { return _ReplyCode; }
            set { _ReplyCode = value; }
        }
    }
    public class ETraderTradeEndOfDownload : EBaseTradeReply
    {

        /// <summary>
        /// This is int here but uint in ETraderTradeUMS.NoOfRecords, so comparing the two needs a
        /// cast, and a uint above 2147483647 does not fit in an int.
        /// </summary>
        private int _noOfRecords;

        public int NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }

    }

    public class ETraderTradeUMS : EBaseTradeReply
    {
        /// <summary>
        /// Set on its own; nothing keeps it equal to lstETraderTradeUMSGrp.Count, and the list is
        /// null until assigned.
        /// </summary>
        private uint _noOfRecords;

        /// <summary>
        /// Because the elements are object, any type can be added and each must be cast back when
        /// read.
        /// </summary>
        private List<object> _lstETraderTradeUMSGrp;

        public uint NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }

        public List<object> lstETraderTradeUMSGrp
        {
            get { return _lstETraderTradeUMSGrp; }
            set { _lstETraderTradeUMSGrp = value; }
        }
    }

    /// <summary>
    /// Has the same member set and types as ETraderTradeOnlineUMSGrp, so the two stay
    /// interchangeable only while their members match.
    /// </summary>
    public class ETraderTradeUMSGrp
    {
        private uint _scripCode;

        private uint _tradeId;

        /// <summary>
        /// These are signed int, so a negative rate or quantity can be stored; nothing here rejects
        /// it.
        /// </summary>
        private int _rate;

        private int _qty;

        private int _oppMemberId;

        private int _opptraderId;

        /// <summary>
        /// Day through Second are separate strings; building a DateTime means joining and parsing
        /// them, allowing for parts that are null.
        /// </summary>
        private string _day;
        private string _month;
        private string _year;
        private string _hour;
        private string _minute;
        private string _second;
        private string _clientId;
        private string _transactionType;
        private string _buyOrSell;

        private string _orderTimeStamp;

        /// <summary>
        /// This is a ulong id; casting it to long overflows for values past 9223372036854775807.
        /// </summary>
        private ulong _transactionId;

        private uint _transactionTag;

        private uint _custCode;

        private ushort _cAClass;

        private uint _yield;

        /// <summary>
        /// Yield and DirtyPrice are whole-number types, so any fixed decimal scale is applied by
        /// the code that reads them.
        /// </summary>
        private ulong _dirtyPrice;


        public uint ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public uint TradeId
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

        public int OppMemberId
        {
            get { return _oppMemberId; }
            set { _oppMemberId = value; }
        }

        public int OppTraderId
        {
            get { return _opptraderId; }
            set { _opptraderId = value; }
        }

        public string Day
        {
            get { return _day; }
            set { _day = value; }
        }

        public string Month
        {
            get { return _month; }
            set { _month = value; }
        }

        public string Year
        {
            get { return _year; }
            set { _year = value; }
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

        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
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

        public string OrderTimeStamp
        {
            get { return _orderTimeStamp; }
            set { _orderTimeStamp = value; }
        }

        public ulong TransactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }

        public uint TransactionTag
        {
            get { return _transactionTag; }
            set { _transactionTag = value; }
        }

        public uint CustCode
        {
            get { return _custCode; }
            set { _custCode = value; }
        }

        public ushort CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }

        public uint Yield
        {
            get { return _yield; }
            set { _yield = value; }
        }

        public ulong DirtyPrice
        {
            get { return _dirtyPrice; }
            set { _dirtyPrice = value; }
        }

    }
}
