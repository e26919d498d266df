/*
 * Defines request and reply shapes for trade limits. ETradeLimitRequest and ETradeGWLimitRequest
 * derive from EBaseRequest. ETradeLimitReply carries one trader's limit figures,
 * ETradeGWLimitReply carries a count plus an untyped list, and EGroupWiseLimitDet holds one
 * group's buy and sell values. ETradeLimitOnlineUMS repeats the limit figures of ETradeLimitReply
 * without MsgType, ReplyCode, ReplyTxt and TraderId, as a separate class rather than a subclass.
 * Every property is a plain get/set with no checks.
 */
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Adds no members. Its constructor is empty, so building one does only what EBaseRequest's
    /// constructor does.
    /// </summary>
    public class ETradeLimitRequest : EBaseRequest
    {
        public ETradeLimitRequest()
        {
        }
    }
    public class ETradeLimitReply
    {
        private int _msgType;
        private short _replyCode;
        /// <summary>
        /// MsgTag is a uint, so it cannot be negative and holds values up to 4294967295. Copying it
        /// into an int needs a cast.
        /// </summary>
        private uint _msgTag;
        private string _replyTxt;
        /// <summary>
        /// TraderId is an int here but a uint in ETradeGWLimitRequest. An unchecked cast of the
        /// uint 3000000000 to int gives -1294967296, so ids above 2147483647 do not survive a move
        /// between the two.
        /// </summary>
        private int _traderId;
        private string _alias;
        private int _nXActionId;
        private int _bXActionId;
        /// <summary>
        /// The gross limits and net value are longs. DefaultBuy, DefaultSell, MaxQuantity and
        /// MaxValue below are ints, capped at 2147483647.
        /// </summary>
        private long _grossLimitBuy;
        private long _grossLimitSell;
        private long _netValue;
        private int _defaultBuy;
        private int _defaultSell;
        private int _maxQuantity;
        private int _maxValue;

        public int MsgType
        {
            get { return _msgType; }
            set { _msgType = value; }
        }

        public short ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }

        public uint MsgTag
        {
            get { return _msgTag; }
            set { _msgTag = value; }
        }

        public string ReplyTxt
        {
            get { return _replyTxt; }
            set { _replyTxt = value; }
        }

        public int TraderId
        {
            get { return _traderId; }
            set { _traderId = value; }
        }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        public int NXActionId
        {
            get { return _nXActionId; }
            set { _nXActionId = value; }
        }

        public int BXActionId
        {
            get { return _bXActionId; }
            set { _bXActionId = value; }
        }

        public long GrossLimitBuy
        {
            get { return _grossLimitBuy; }
            set { _grossLimitBuy = value; }
        }

        public long GrossLimitSell
        {
            get { return _grossLimitSell; }
            set { _grossLimitSell = value; }
        }

        public long NetValue
        {
            get { return _netValue; }
            set { _netValue = value; }
        }

        public int DefaultBuy
        {
            get { return _defaultBuy; }
            set { _defaultBuy = value; }
        }

        public int DefaultSell
        {
            get { return _defaultSell; }
            set { _defaultSell = value; }
        }

        public int MaxQuantity
        {
            get { return _maxQuantity; }
            set { _maxQuantity = value; }
        }

        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
    }

    public class ETradeGWLimitRequest : EBaseRequest
    {
        /// <summary>
        /// This is a uint, so a negative trader id cannot be stored here. Values from int sources
        /// need a cast.
        /// </summary>
        private uint _TraderId;

        public uint TraderId
        {
            get { return _TraderId; }
            set { _TraderId = value; }
        }
    }

    public class ETradeGWLimitReply
    {
        private short _replycode;
        private uint _msgtag;
        private string _ReplyTxt;
        /// <summary>
        /// This count is an int, while EOnlineReturnOrder uses a short. Nothing ties it to
        /// lstTraderGwLimitGrp.Count.
        /// </summary>
        private int _NoOfRecs;
        /// <summary>
        /// The list is null until assigned and is typed object. The element type is not checked, so
        /// readers cast each entry.
        /// </summary>
        List<object> _lstTraderGwLimitGrp;

        public short ReplyCode
        {
            get { return _replycode; }
            set { _replycode = value; }
        }

        public uint MsgTag
        {
            get { return _msgtag; }
            set { _msgtag = value; }
        }

        public string ReplyTxt
        {
            get { return _ReplyTxt; }
            set { _ReplyTxt = value; }
        }

        public int NoOfRecs
        {
            get { return _NoOfRecs; }
            set { _NoOfRecs = value; }
        }

        public List<object> lstTraderGwLimitGrp
        {
            get { return _lstTraderGwLimitGrp; }
            set { _lstTraderGwLimitGrp = value; }
        }
    }

    /// <summary>
    /// Has no base class. GroupName and Filler may be null, and BuyValue and SellValue start at 0
    /// until set.
    /// </summary>
    public class EGroupWiseLimitDet
    {
        private string _groupname;
        private string _filler;
        private long _buyvalue;
        private long _sellvalue;

        public string GroupName
        {
            get { return _groupname; }
            set { _groupname = value; }
        }
        public string Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }
        public long BuyValue
        {
            get { return _buyvalue; }
            set { _buyvalue = value; }
        }
        public long SellValue
        {
            get { return _sellvalue; }
            set { _sellvalue = value; }
        }
    }

    /// <summary>
    /// for Limit Summary record response
    /// </summary>
    public class ETradeLimitOnlineUMS
    {
        /// <summary>
        /// The fields share names and types with ETradeLimitReply's limit fields, so a copy between
        /// the two can go field by field with no conversion.
        /// </summary>
        private uint _msgTag;
        private string _alias;
        private int _nXActionId;
        private int _bXActionId;
        private long _grossLimitBuy;
        private long _grossLimitSell;
        private long _netValue;
        private int _defaultBuy;
        private int _defaultSell;
        private int _maxQuantity;
        private int _maxValue;
        
        public uint MsgTag
        {
            get { return _msgTag; }
            set { _msgTag = value; }
        }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        public int NXActionId
        {
            get { return _nXActionId; }
            set { _nXActionId = value; }
        }

        public int BXActionId
        {
            get { return _bXActionId; }
            set { _bXActionId = value; }
        }

        public long GrossLimitBuy
        {
            get { return _grossLimitBuy; }
            set { _grossLimitBuy = value; }
        }

        public long GrossLimitSell
        {
            get { return _grossLimitSell; }
            set { _grossLimitSell = value; }
        }

        public long NetValue
        {
            get { return _netValue; }
            set { _netValue = value; }
        }

        public int DefaultBuy
        {
            get { return _defaultBuy; }
            set { _defaultBuy = value; }
        }

        public int DefaultSell
        {
            get { return _defaultSell; }
            set { _defaultSell = value; }
        }

        public int MaxQuantity
        {
            get { return _maxQuantity; }
            set { _maxQuantity = value; }
        }

        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
    }

    /// <summary>
    /// Adds no members. It has ETradeGWLimitReply's fields, including the null-until-set list, and
    /// differs only in runtime type.
    /// </summary>
    public class ETradeGWLimitOnlineUMS: ETradeGWLimitReply
    {
    }

    /// <summary>
    /// Adds no members, so its GroupName, Filler, BuyValue and SellValue behave exactly as in
    /// EGroupWiseLimitDet.
    /// </summary>
    public class EGroupWiseLimitOnlineDet : EGroupWiseLimitDet
    {
    }


}
