/*
 * Request and reply shapes for odd-lot order work: updating a sell order, deleting a buy or sell
 * order, grabbing an odd lot on the buy or sell side, an end-of-download marker, and a
 * best-odd-lot update that carries a list of EBESTODDLOT_ST entries. Requests derive from
 * EorderBaseRequest and the order replies from EorderBaseReply, while the end-of-download and
 * best-odd-lot types derive from EBaseReply. Each class only stores values, and MsgTag_l appears
 * on every class here except EODDLOTEndOfDownload.
 */
using CommonFrontEnd.Common;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Qty_l and AvailableQty_l are two independent ints that nothing here ties together. No rule
    /// such as the available quantity not exceeding the quantity is enforced by this type.
    /// </summary>
    public class EUpdateOddSellOrderRequest : EorderBaseRequest
    {
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }

        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        private int _qty_l;

        public int Qty_l
        {
            get { return _qty_l; }
            set { _qty_l = value; }
        }

        private int _availableQty_l;

        public int AvailableQty_l
        {
            get { return _availableQty_l; }
            set { _availableQty_l = value; }
        }

        private int _rate_l;

        public int Rate_l
        {
            get { return _rate_l; }
            set { _rate_l = value; }
        }

        private long _orderId_l;

        public long OrderId_l
        {
            get { return _orderId_l; }
            set { _orderId_l = value; }
        }

        private string _clientId_ca;

        public string ClientId_ca
        {
            get { return _clientId_ca; }
            set { _clientId_ca = value; }
        }

        private short _retention_s;

        public short Retention_s
        {
            get { return _retention_s; }
            set { _retention_s = value; }
        }

        private int _minQty_l;

        public int MinQty_l
        {
            get { return _minQty_l; }
            set { _minQty_l = value; }
        }

        private int _custCode_l;

        public int CustCode_l
        {
            get { return _custCode_l; }
            set { _custCode_l = value; }
        }

        private short _cAClass_s;

        public short CAClass_s
        {
            get { return _cAClass_s; }
            set { _cAClass_s = value; }
        }

        /// <summary>
        /// The location id is a long while CustCode_l is an int, so it can hold values past the int
        /// range. For example, 3000000000 fits here but would not fit in CustCode_l.
        /// </summary>
        private long _locationId_ll;

        public long LocationId_ll
        {
            get { return _locationId_ll; }
            set { _locationId_ll = value; }
        }

        private string _cPCode_ca;

        public string CPCode_ca
        {
            get { return _cPCode_ca; }
            set { _cPCode_ca = value; }
        }
    }

    /// <summary>
    /// The three order replies (update sell, delete buy, delete sell) share this shape: tag, reply
    /// code, a short rate difference, a transaction id, and the date and time split into six
    /// separate strings. The parts are never combined or parsed here. Building a DateTime means
    /// joining Day_c, Month_c, Year_c, Hour_c, Minute_c and Second_c and parsing the result, which
    /// fails if any part is null or non-numeric.
    /// </summary>
    public class EUpdateOddSellOrderReply : EorderBaseReply
    {
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        private short _replyCode_s;

        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        private short _rateDiff_s;

        public short RateDiff_s
        {
            get { return _rateDiff_s; }
            set { _rateDiff_s = value; }
        }
        /// <summary>
        /// This is a long, the same type as TransactionId_l in the delete requests below, so the
        /// value can be assigned across without conversion.
        /// </summary>
        private long _transactionId_l;

        public long TransactionId_l
        {
            get { return _transactionId_l; }
            set { _transactionId_l = value; }
        }

        /// <summary>
        /// Each date and time part is its own string with no width or range rule. Nothing here pads
        /// or validates them.
        /// </summary>
        private string _day_c;

        public string Day_c
        {
            get { return _day_c; }
            set { _day_c = value; }
        }

        private string _month_c;

        public string Month_c
        {
            get { return _month_c; }
            set { _month_c = value; }
        }

        private string _year_c;

        public string Year_c
        {
            get { return _year_c; }
            set { _year_c = value; }
        }

        private string _hour_c;

        public string Hour_c
        {
            get { return _hour_c; }
            set { _hour_c = value; }
        }

        private string _minute_c;

        public string Minute_c
        {
            get { return _minute_c; }
            set { _minute_c = value; }
        }

        private string _second_c;

        public string Second_c
        {
            get { return _second_c; }
            set { _second_c = value; }
        }

        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }
    }

    /// <summary>
    /// The payload is only scrip code, tag and transaction id; there is no OrderId_l. The buy and
    /// sell delete requests have the same three members and differ only by type, so the class
    /// chosen decides the side.
    /// </summary>
    public class EDeleteOddBuyOrderRequest : EorderBaseRequest
    {
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        private long _transactionId_l;

        public long TransactionId_l
        {
            get { return _transactionId_l; }
            set { _transactionId_l = value; }
        }
    }

    /// <summary>
    /// This reply has the same members as EUpdateOddSellOrderReply, including the six split date
    /// and time strings.
    /// </summary>
    public class EDeleteOddBuyOrderReply : EorderBaseReply
    {
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        private short _replyCode_s;

        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        private short _rateDiff_s;

        public short RateDiff_s
        {
            get { return _rateDiff_s; }
            set { _rateDiff_s = value; }
        }
        private long _transactionId_l;

        public long TransactionId_l
        {
            get { return _transactionId_l; }
            set { _transactionId_l = value; }
        }

        private string _day_c;

        public string Day_c
        {
            get { return _day_c; }
            set { _day_c = value; }
        }

        private string _month_c;

        public string Month_c
        {
            get { return _month_c; }
            set { _month_c = value; }
        }

        private string _year_c;

        public string Year_c
        {
            get { return _year_c; }
            set { _year_c = value; }
        }

        private string _hour_c;

        public string Hour_c
        {
            get { return _hour_c; }
            set { _hour_c = value; }
        }

        private string _minute_c;

        public string Minute_c
        {
            get { return _minute_c; }
            set { _minute_c = value; }
        }

        private string _second_c;

        public string Second_c
        {
            get { return _second_c; }
            set { _second_c = value; }
        }

        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }
    }

    public class EDeleteOddSellOrderRequest : EorderBaseRequest
    {
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        private long _transactionId_l;

        public long TransactionId_l
        {
            get { return _transactionId_l; }
            set { _transactionId_l = value; }
        }
    }

    public class EDeleteOddSellOrderReply : EorderBaseReply
    {
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        private short _replyCode_s;

        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        private short _rateDiff_s;

        public short RateDiff_s
        {
            get { return _rateDiff_s; }
            set { _rateDiff_s = value; }
        }
        private long _transactionId_l;

        public long TransactionId_l
        {
            get { return _transactionId_l; }
            set { _transactionId_l = value; }
        }

        private string _day_c;

        public string Day_c
        {
            get { return _day_c; }
            set { _day_c = value; }
        }

        private string _month_c;

        public string Month_c
        {
            get { return _month_c; }
            set { _month_c = value; }
        }

        private string _year_c;

        public string Year_c
        {
            get { return _year_c; }
            set { _year_c = value; }
        }

        private string _hour_c;

        public string Hour_c
        {
            get { return _hour_c; }
            set { _hour_c = value; }
        }

        private string _minute_c;

        public string Minute_c
        {
            get { return _minute_c; }
            set { _minute_c = value; }
        }

        private string _second_c;

        public string Second_c
        {
            get { return _second_c; }
            set { _second_c = value; }
        }

        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }
    }

    /// <summary>
    /// OrderId_l, Qty_l and Rate_l have the same names and types as the members of EBESTODDLOT_ST.
    /// An entry from EBESTODDLOTUMS.lstBESTODDLOT_ST can therefore be copied into them one to one
    /// without conversion.
    /// </summary>
    public class EOddLotGrabRequest : EorderBaseRequest
    {
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }

        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        /// <summary>
        /// NoOfRecs_s is a short count kept alongside single OrderId_l, Qty_l and Rate_l values.
        /// This type holds no list, so it can describe only one order directly.
        /// </summary>
        private short _noOfRecs_s;

        public short NoOfRecs_s
        {
            get { return _noOfRecs_s; }
            set { _noOfRecs_s = value; }
        }

        private string _clientId_ca;

        public string ClientId_ca
        {
            get { return _clientId_ca; }
            set { _clientId_ca = value; }
        }

        private int _custCode_l;

        public int CustCode_l
        {
            get { return _custCode_l; }
            set { _custCode_l = value; }
        }

        private short _cAClass_s;

        public short CAClass_s
        {
            get { return _cAClass_s; }
            set { _cAClass_s = value; }
        }

        private long _locationId_ll;

        public long LocationId_ll
        {
            get { return _locationId_ll; }
            set { _locationId_ll = value; }
        }

        private long _OrderId_l;

        public long OrderId_l
        {
            get { return _OrderId_l; }
            set { _OrderId_l = value; }
        }

        private int _qty_l;

        public int Qty_l
        {
            get { return _qty_l; }
            set { _qty_l = value; }
        }

        private int _rate_l;

        public int Rate_l
        {
            get { return _rate_l; }
            set { _rate_l = value; }
        }

        private string _cPCode_ca;

        public string CPCode_ca
        {
            get { return _cPCode_ca; }
            set { _cPCode_ca = value; }
        }
    }

    /// <summary>
    /// This is the sell-side twin of EOddLotGrabRequest, with the same members and types. The two
    /// are not related by inheritance, so a method written for one does not accept the other.
    /// </summary>
    public class EOddLotSellGrabRequest : EorderBaseRequest
    {
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }

        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        private short _noOfRecs_s;

        public short NoOfRecs_s
        {
            get { return _noOfRecs_s; }
            set { _noOfRecs_s = value; }
        }

        private string _clientId_ca;

        public string ClientId_ca
        {
            get { return _clientId_ca; }
            set { _clientId_ca = value; }
        }

        private int _custCode_l;

        public int CustCode_l
        {
            get { return _custCode_l; }
            set { _custCode_l = value; }
        }

        private short _cAClass_s;

        public short CAClass_s
        {
            get { return _cAClass_s; }
            set { _cAClass_s = value; }
        }

        private long _locationId_ll;

        public long LocationId_ll
        {
            get { return _locationId_ll; }
            set { _locationId_ll = value; }
        }

        private long _OrderId_l;

        public long OrderId_l
        {
            get { return _OrderId_l; }
            set { _OrderId_l = value; }
        }

        private int _qty_l;

        public int Qty_l
        {
            get { return _qty_l; }
            set { _qty_l = value; }
        }

        private int _rate_l;

        public int Rate_l
        {
            get { return _rate_l; }
            set { _rate_l = value; }
        }

        private string _cPCode_ca;

        public string CPCode_ca
        {
            get { return _cPCode_ca; }
            set { _cPCode_ca = value; }
        }
    }

    /// <summary>
    /// NoOfRecords holds a record count as an int, and the type does no comparison itself. With
    /// NoOfRecords 12 and 12 items collected, the counts agree.
    /// </summary>
    public class EODDLOTEndOfDownload : EBaseReply
    {
        private int _noOfRecords;

        public int NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }
    }

    /// <summary>
    /// Header values (scrip, tag, record count, filler, type) sit alongside the list of
    /// EBESTODDLOT_ST entries. NoOfRecs_s is stored separately from the list and does not track it:
    /// after three entries are added with NoOfRecs_s left at 0, List.Count is 3 while NoOfRecs_s
    /// stays 0.
    /// </summary>
    public class EBESTODDLOTUMS : EBaseReply
    {
        #region Request

        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }

        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        private int _NoOfRecs_s;

        public int NoOfRecs_s
        {
            get { return _NoOfRecs_s; }
            set { _NoOfRecs_s = value; }
        }

        private string _Filler_ca;

        public string Filler_ca
        {
            get { return _Filler_ca; }
            set { _Filler_ca = value; }
        }

        /// <summary>
        /// Type_c is a string, not a char, so nothing here limits it to one character.
        /// </summary>
        private string _Type_c;

        public string Type_c
        {
            get { return _Type_c; }
            set { _Type_c = value; }
        }

        /// <summary>
        /// The list starts as null, not empty. Code that iterates it or calls Add must first assign
        /// a List&lt;EBESTODDLOT_ST&gt;, or a NullReferenceException results.
        /// </summary>
        List<EBESTODDLOT_ST> _lstBESTODDLOT_ST;

        public List<EBESTODDLOT_ST> lstBESTODDLOT_ST
        {
            get { return _lstBESTODDLOT_ST; }
            set { _lstBESTODDLOT_ST = value; }
        }

        #endregion;
    }
}
