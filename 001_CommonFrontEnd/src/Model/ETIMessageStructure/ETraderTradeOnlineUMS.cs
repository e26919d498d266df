/*
 * Carries online trade updates. ETraderTradeOnlineUMS holds a record count and an untyped list,
 * and ETraderTradeOnlineUMSGrp describes one trade. The record class declares the same properties
 * with the same types as ETraderTradeUMSGrp, so values copy between the two field by field.
 * Nothing here validates or converts values.
 */
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ETraderTradeOnlineUMS : EBaseTradeReply
    {
        /// <summary>
        /// Kept separately from the list; nothing ties it to lstETraderTradeOnlineUMSGrp.Count.
        /// </summary>
        private uint _noOfRecords;
        /// <summary>
        /// Typed as object, so each entry must be cast when read; the field is null until a list is
        /// assigned.
        /// </summary>
        private List<object> _lstETraderTradeOnlineUMSGrp;
        public uint NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }

        public List<object> lstETraderTradeOnlineUMSGrp
        {
            get { return _lstETraderTradeOnlineUMSGrp; }
            set { _lstETraderTradeOnlineUMSGrp = value; }
        }

    }
    public class ETraderTradeOnlineUMSGrp
    {
        private uint _scripCode;

        private uint _tradeId;

        /// <summary>
        /// Rate and Qty are signed int while ScripCode and TradeId are uint, so arithmetic that
        /// mixes them needs casts.
        /// </summary>
        private int _rate;

        private int _qty;

        private int _oppMemberId;

        private int _opptraderId;

        /// <summary>
        /// The trade time comes as six separate strings. A caller that needs one DateTime must join
        /// and parse them itself, allowing for any part still null because it was never set.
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

        /// <summary>
        /// OrderTimeStamp is a separate string and is not derived from the six parts above.
        /// </summary>
        private string _orderTimeStamp;

        /// <summary>
        /// ulong is the widest id here; narrowing it to long or int needs an explicit cast and can
        /// overflow.
        /// </summary>
        private ulong _transactionId;

        private uint _transactionTag;

        private uint _custCode;

        private ushort _cAClass;

        /// <summary>
        /// Yield is uint and DirtyPrice is ulong; both are whole numbers, so any decimal scaling is
        /// left to the code that reads them.
        /// </summary>
        private uint _yield;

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
