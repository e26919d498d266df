/*
 * Plain data holders for admin trade messages: one request that carries an hour, minute and second
 * as strings, and several replies that derive from a common reply base. Both base classes hold
 * only a uint MessageTag, so every request and reply starts with tag 0 and keeps whatever value a
 * caller assigns. The two UMS reply classes pair a record count with an untyped list intended for
 * the detail group classes declared beside them. Nothing here fills that list, checks its elements
 * or keeps the count equal to the list size. Every property is a plain field wrapper with no
 * checks, so numbers keep their declared width and strings stay null until they are set.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    //Request
    #region "Trade - Base Request"
    public abstract class EBaseTradeRequest
    {
        /// <summary>
        /// Root type for admin trade requests. It holds only the tag and has no constructor, so a
        /// new derived instance reports MessageTag 0 until a caller sets it.
        /// </summary>
        private uint _messageTag;

        public uint MessageTag
        {
            set { _messageTag = value; }
            get { return _messageTag; }
        }
    }
    #endregion

    #region "EAdminTradeRequest"
    /// <summary>
    /// Admin trade request that adds three time-of-day parts to the inherited MessageTag.
    /// </summary>
    public class EAdminTradeRequest : EBaseTradeRequest
    {
        /// <summary>
        /// The three parts are separate strings with no parsing, padding or range check. Values
        /// such as "7", "07" or "99" are stored exactly as given, and each part is null until
        /// assigned.
        /// </summary>
        private string _hour;
        private string _minute;
        private string _second;

        public string Hour
        {
            set { _hour = value; }
            get { return _hour; }
        }

        public string Minute
        {
            set { _minute = value; }
            get { return _minute; }
        }

        public string Second
        {
            set { _second = value; }
            get { return _second; }
        }
    }
    #endregion

    //Reply
    #region "Trade - Base Reply"
    public abstract class EBaseTradeReply
    {
        /// <summary>
        /// Reply-side counterpart of the request base. It is a separate hierarchy from
        /// EBaseTradeRequest, so a reply cannot be passed where the request base is expected, even
        /// though both expose the same MessageTag.
        /// </summary>
        private uint _messageTag;

        public uint MessageTag
        {
            set { _messageTag = value; }
            get { return _messageTag; }
        }
    }
    #endregion

    #region "Trade - Admin Trade Reply"

    /// <summary>
    /// Simplest admin reply. ReplyCode is a signed short covering -32768 to 32767, and this class
    /// does not interpret any of those values.
    /// </summary>
    public class EAdminTradeReply : EBaseTradeReply
    {
        private short _replyCode;
        private short _filler;
        private string _replyMsg;

        public short ReplyCode
        {
            set { _replyCode = value; }
            get { return _replyCode; }
        }

        public short Filler
        {
            set { _filler = value; }
            get { return _filler; }
        }

        public string ReplyMsg
        {
            set { _replyMsg = value; }
            get { return _replyMsg; }
        }
    }
    #endregion


    #region "Trade - End Of Download"
    /// <summary>
    /// NoOfRecords here is a signed Int32, unlike the UInt32 count on EAdminTradeUMS. Copying one
    /// into the other needs an explicit cast, and an unchecked cast of -1 to UInt32 yields
    /// 4294967295.
    /// </summary>
    public class EAdminEndOfDownload : EBaseTradeReply
    {
        private Int32 _noOfRecords;

        public Int32 NoOfRecords
        {
            set { _noOfRecords = value; }
            get { return _noOfRecords; }
        }
    }
    #endregion

    #region "Trade - Admin Trade - Response Out"
    /// <summary>
    /// Reply that pairs a record count with a list of detail rows, and carries MessageTag through
    /// EBaseTradeReply.
    /// </summary>
    public class EAdminTradeUMS : EBaseTradeReply
    {
        private UInt32 _noOfRecords;
        /// <summary>
        /// Typed as List&lt;Object&gt;, so the compiler accepts any element. Readers must cast each
        /// item, for example to EAdminTradeDetailUMSGrp, and a wrong element type surfaces only at
        /// run time as an InvalidCastException on an explicit cast. The field is null until
        /// assigned.
        /// </summary>
        private List<Object> _lstEAdminTradeDetailUMSGrp;

        /// <summary>
        /// Stored apart from the list: setting it does not resize the list, and adding items does
        /// not change it. A count of 3 alongside a list of 2 items is therefore possible.
        /// </summary>
        public UInt32 NoOfRecords
        {
            set { _noOfRecords = value; }
            get { return _noOfRecords; }
        }

        public List<Object> lstEAdminTradeDetailUMSGrp
        {
            get { return _lstEAdminTradeDetailUMSGrp; }
            set { _lstEAdminTradeDetailUMSGrp = value; }
        }
    }
    #endregion

    /// <summary>
    /// One detail row. It has the same member names and types as EAdminTradeDetailOnlineUMSGrp, but
    /// neither class derives from the other. An instance of one cannot be cast to the other, and a
    /// member added to one is absent from the other.
    /// </summary>
    public class EAdminTradeDetailUMSGrp
    {
        /// <summary>
        /// The fields mix signed and unsigned widths. TraderId, Rate and Qty are int, while
        /// ScripCode and TradeId are UInt32 and TransactionId is UInt64. Arithmetic across them
        /// needs casts; for example, a ScripCode above 2147483647 does not fit in an int.
        /// </summary>
        private UInt16 _settlementNo;
        private UInt16 _filler1;
        private int _traderId;
        private UInt32 _scripCode;
        private UInt32 _tradeId;
        private int _rate;
        private int _qty;
        private int _oppMemberId;
        private int _opptraderId;
        /// <summary>
        /// Time stamps stay as strings, and no format is parsed or enforced here.
        /// </summary>
        private string _timeStamp;
        private string _orderTimeStamp;
        private string _clientId;
        private string _transactionType;
        private string _filler2;
        private string _buyOrSell;
        private string _filler3;
        private UInt64 _transactionId;
        private UInt32 _transactionTag;
        private UInt32 _custodian;
        private UInt16 _cAClass;
        private Int16 _filler4;
        /// <summary>
        /// LocationId, DirtyPrice and SequenceNo are 64-bit signed, while Yield stays a 32-bit int.
        /// </summary>
        private long _locationId;
        private int _yield;
        private long _dirtyPrice;
        private UInt16 _PartitionID;
        private UInt16 _Filler5;
        private long _SequenceNo;

        public UInt16 SettlementNo
        {
            set { _settlementNo = value; }
            get { return _settlementNo; }
        }
        public UInt16 Filler1
        {
            set { _filler1 = value; }
            get { return _filler1; }
        }
        public int TraderId
        {
            set { _traderId = value; }
            get { return _traderId; }
        }
        public UInt32 ScripCode
        {
            set { _scripCode = value; }
            get { return _scripCode; }
        }
        public UInt32 TradeId
        {
            set { _tradeId = value; }
            get { return _tradeId; }
        }
        public int Rate
        {
            set { _rate = value; }
            get { return _rate; }
        }
        public int Qty
        {
            set { _qty = value; }
            get { return _qty; }
        }
        public int OppMemberId
        {
            set { _oppMemberId = value; }
            get { return _oppMemberId; }
        }
        public int OppTraderId
        {
            set { _opptraderId = value; }
            get { return _opptraderId; }
        }
        public string TimeStamp
        {
            set { _timeStamp = value; }
            get { return _timeStamp; }
        }
        public string OrderTimeStamp
        {
            set { _orderTimeStamp = value; }
            get { return _orderTimeStamp; }
        }
        public string ClientId
        {
            set { _clientId = value; }
            get { return _clientId; }
        }
        public string TransactionType
        {
            set { _transactionType = value; }
            get { return _transactionType; }
        }
        public string Filler2
        {
            set { _filler2 = value; }
            get { return _filler2; }
        }
        public string BuyOrSell
        {
            set { _buyOrSell = value; }
            get { return _buyOrSell; }
        }
        public string Filler3
        {
            set { _filler3 = value; }
            get { return _filler3; }
        }
        public UInt64 TransactionId
        {
            set { _transactionId = value; }
            get { return _transactionId; }
        }
        public UInt32 TransactionTag
        {
            set { _transactionTag = value; }
            get { return _transactionTag; }
        }
        public UInt32 Custodian
        {
            set { _custodian = value; }
            get { return _custodian; }
        }
        public UInt16 CAClass
        {
            set { _cAClass = value; }
            get { return _cAClass; }
        }
        public Int16 Filler4
        {
            set { _filler4 = value; }
            get { return _filler4; }
        }

        public long LocationId
        {
            set { _locationId = value; }
            get { return _locationId; }
        }

        public int Yield
        {
            set { _yield = value; }
            get { return _yield; }
        }

        public long DirtyPrice
        {
            set { _dirtyPrice = value; }
            get { return _dirtyPrice; }
        }

        public UInt16 PartitionID
        {
            set { _PartitionID = value; }
            get { return _PartitionID; }
        }
        public UInt16 Filler5
        {
            set { _Filler5 = value; }
            get { return _Filler5; }
        }
        public long SequenceNo
        {
            set { _SequenceNo = value; }
            get { return _SequenceNo; }
        }
    }

    #region "Trade - Admin TradeOnline - Response Out"
    /// <summary>
    /// Same shape as EAdminTradeUMS but a separate class. Because its list is also
    /// List&lt;Object&gt;, an EAdminTradeDetailUMSGrp item is accepted as readily as an
    /// EAdminTradeDetailOnlineUMSGrp item; the type system does not keep the two row kinds apart.
    /// </summary>
    public class EAdminTradeOnlineUMS : EBaseTradeReply
    {
        private UInt32 _noOfRecords;
        private List<Object> _lstEAdminTradeDetailOnlineUMSGrp;

        /// <summary>
        /// Like the count on EAdminTradeUMS, this is independent of the list and is never derived
        /// from its Count.
        /// </summary>
        public UInt32 NoOfRecords
        {
            set { _noOfRecords = value; }
            get { return _noOfRecords; }
        }

        public List<Object> lstEAdminTradeDetailOnlineUMSGrp
        {
            get { return _lstEAdminTradeDetailOnlineUMSGrp; }
            set { _lstEAdminTradeDetailOnlineUMSGrp = value; }
        }
    }
    #endregion

    /// <summary>
    /// Member-for-member duplicate of EAdminTradeDetailUMSGrp with no shared base or interface.
    /// Moving data between the two needs a field-by-field copy of all 27 values.
    /// </summary>
    public class EAdminTradeDetailOnlineUMSGrp
    {
        private UInt16 _settlementNo;
        private UInt16 _filler1;
        private int _traderId;
        private UInt32 _scripCode;
        private UInt32 _tradeId;
        private int _rate;
        private int _qty;
        private int _oppMemberId;
        private int _opptraderId;
        private string _timeStamp;
        private string _orderTimeStamp;
        private string _clientId;
        private string _transactionType;
        private string _filler2;
        private string _buyOrSell;
        private string _filler3;
        private UInt64 _transactionId;
        private UInt32 _transactionTag;
        private UInt32 _custodian;
        private UInt16 _cAClass;
        private Int16 _filler4;
        private long _locationId;
        private int _yield;
        private long _dirtyPrice;
        private UInt16 _PartitionID;
        private UInt16 _Filler5;
        private long _SequenceNo;
        public UInt16 SettlementNo
        {
            set { _settlementNo = value; }
            get { return _settlementNo; }
        }
        public UInt16 Filler1
        {
            set { _filler1 = value; }
            get { return _filler1; }
        }
        public int TraderId
        {
            set { _traderId = value; }
            get { return _traderId; }
        }
        public UInt32 ScripCode
        {
            set { _scripCode = value; }
            get { return _scripCode; }
        }
        public UInt32 TradeId
        {
            set { _tradeId = value; }
            get { return _tradeId; }
        }
        public int Rate
        {
            set { _rate = value; }
            get { return _rate; }
        }
        public int Qty
        {
            set { _qty = value; }
            get { return _qty; }
        }
        public int OppMemberId
        {
            set { _oppMemberId = value; }
            get { return _oppMemberId; }
        }
        public int OppTraderId
        {
            set { _opptraderId = value; }
            get { return _opptraderId; }
        }
        public string TimeStamp
        {
            set { _timeStamp = value; }
            get { return _timeStamp; }
        }
        public string OrderTimeStamp
        {
            set { _orderTimeStamp = value; }
            get { return _orderTimeStamp; }
        }
        public string ClientId
        {
            set { _clientId = value; }
            get { return _clientId; }
        }
        public string TransactionType
        {
            set { _transactionType = value; }
            get { return _transactionType; }
        }
        public string Filler2
        {
            set { _filler2 = value; }
            get { return _filler2; }
        }
        public string BuyOrSell
        {
            set { _buyOrSell = value; }
            get { return _buyOrSell; }
        }
        public string Filler3
        {
            set { _filler3 = value; }
            get { return _filler3; }
        }
        public UInt64 TransactionId
        {
            set { _transactionId = value; }
            get { return _transactionId; }
        }
        public UInt32 TransactionTag
        {
            set { _transactionTag = value; }
            get { return _transactionTag; }
        }
        public UInt32 Custodian
        {
            set { _custodian = value; }
            get { return _custodian; }
        }
        public UInt16 CAClass
        {
            set { _cAClass = value; }
            get { return _cAClass; }
        }
        public Int16 Filler4
        {
            set { _filler4 = value; }
            get { return _filler4; }
        }

        public long LocationId
        {
            set { _locationId = value; }
            get { return _locationId; }
        }

        public int Yield
        {
            set { _yield = value; }
            get { return _yield; }
        }

        public long DirtyPrice
        {
            set { _dirtyPrice = value; }
            get { return _dirtyPrice; }
        }

        public UInt16 PartitionID
        {
            set { _PartitionID = value; }
            get { return _PartitionID; }
        }
        public UInt16 Filler5
        {
            set { _Filler5 = value; }
            get { return _Filler5; }
        }
        public long SequenceNo
        {
            set { _SequenceNo = value; }
            get { return _SequenceNo; }
        }
    }
}
