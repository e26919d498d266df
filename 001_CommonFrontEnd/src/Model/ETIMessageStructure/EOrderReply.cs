/*
 * Defines two reply shapes, EOrderReply and EBowOrderReply. Each adds the same twenty-seven fields
 * to EorderBaseReply: quantities, a transaction id, a timestamp split into separate strings, side,
 * order type, reply code and text, tags, fillers, yield and dirty price. The two classes share
 * nothing beyond that base, so a field added or retyped in one is not reflected in the other.
 * Every property is a plain field-backed get/set with no validation or conversion. Value checks
 * and agreement between fields are left to the code that fills and reads these objects.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Holds only state. Value-type fields start at 0 and string fields at null, so an unfilled
    /// reply reads as zero quantities and null timestamp parts.
    /// </summary>
    public class EOrderReply : EorderBaseReply
    {
        /// <summary>
        /// MsgType is an int while ReplyCode beside it is a short. A value moved from an int into
        /// ReplyCode needs an explicit cast.
        /// </summary>
        private int _msgType;
        /// <summary>
        /// A short holds -32768 to 32767. For example, an unchecked cast of the int 40000 stores
        /// -25536 here.
        /// </summary>
        private short _replyCode;
        /// <summary>
        /// The filler fields are stored and returned as given. Nothing in this class reads or
        /// derives them.
        /// </summary>
        private short _fillerA;
        /// <summary>
        /// CancelledQty, PendingQty and TotalTradedQty are independent ints. No sum or relation
        /// among them is computed or checked here.
        /// </summary>
        private int _cancelledQty;
        /// <summary>
        /// This is a long, unlike the int quantities around it, so it holds ids above 2147483647.
        /// </summary>
        private long _transactionId;
        /// <summary>
        /// The date and time parts are separate strings with no parsing. Padding and format ("07"
        /// versus "7") stay as the producer set them, and an unset part stays null. Building a
        /// DateTime from them is left to the reader.
        /// </summary>
        private string _day;
        private string _month;
        private string _year;
        private string _hour;
        private string _minute;
        private string _second;
        /// <summary>
        /// MilliSecond is a string like the other time parts, so no 0 to 999 range is enforced.
        /// </summary>
        private string _milliSecond;
        private string _aUDCode;
        /// <summary>
        /// BuyOrSell and OrderType are free strings, and this class checks no set of allowed
        /// values.
        /// </summary>
        private string _buyOrSell;
        private string _orderType;
        private string _fillerB;
        /// <summary>
        /// ReplyTxt sits beside the numeric ReplyCode, but nothing here keeps the two consistent.
        /// </summary>
        private string _replyTxt;
        private string _fillerC;
        private string _cpcode;
        /// <summary>
        /// MsgTag2 is a string while MsgTag3 is an int, so comparing the two tags needs a
        /// conversion.
        /// </summary>
        private string _msgTag2;
        private int _msgTag3;
        private int _pendingQty;
        private int _totalTradedQty;
        private short _fillerB1;
        private short _fillerB2;
        /// <summary>
        /// Yield is an int and DirtyPrice a long. Both are stored as raw integers, and no scaling
        /// or conversion happens in this class.
        /// </summary>
        private int _yield;
        private long _dirtyPrice;

        public int MsgType
        {
            get
            {
                return _msgType;
            }
            set
            {
                _msgType = value;
            }
        }
        public short ReplyCode
        {
            get
            {
                return _replyCode;
            }
            set
            {
                _replyCode = value;
            }
        }
        public short FillerA
        {
            get
            {
                return _fillerA;
            }
            set
            {
                _fillerA = value;
            }
        }
        public int CancelledQty
        {
            get
            {
                return _cancelledQty;
            }
            set
            {
                _cancelledQty = value;
            }
        }
        public long TransactionId
        {
            get
            {
                return _transactionId;
            }
            set
            {
                _transactionId = value;
            }
        }
        /// <summary>
        /// Setting Day alone leaves Month and Year untouched. A caller changing the date must set
        /// each part.
        /// </summary>
        public string Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
            }
        }
        public string Month
        {
            get
            {
                return _month;
            }
            set
            {
                _month = value;
            }
        }
        public string Year
        {
            get
            {
                return _year;
            }
            set
            {
                _year = value;
            }
        }
        public string Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                _hour = value;
            }
        }
        public string Minute
        {
            get
            {
                return _minute;
            }
            set
            {
                _minute = value;
            }
        }
        public string Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }
        public string MilliSecond
        {
            get
            {
                return _milliSecond;
            }
            set
            {
                _milliSecond = value;
            }
        }
        public string AUDCode
        {
            get
            {
                return _aUDCode;
            }
            set
            {
                _aUDCode = value;
            }
        }
        public string BuyOrSell
        {
            get
            {
                return _buyOrSell;
            }
            set
            {
                _buyOrSell = value;
            }
        }
        public string OrderType
        {
            get
            {
                return _orderType;
            }
            set
            {
                _orderType = value;
            }
        }
        public string FillerB
        {
            get
            {
                return _fillerB;
            }
            set
            {
                _fillerB = value;
            }
        }
        public string ReplyTxt
        {
            get
            {
                return _replyTxt;
            }
            set
            {
                _replyTxt = value;
            }
        }
        public string FillerC
        {
            get
            {
                return _fillerC;
            }
            set
            {
                _fillerC = value;
            }
        }
        public string Cpcode
        {
            get
            {
                return _cpcode;
            }
            set
            {
                _cpcode = value;
            }
        }
        /// <summary>
        /// Because this property is a string, a null MsgTag2 is possible, whereas MsgTag3 below
        /// always reads at least its default 0.
        /// </summary>
        public string MsgTag2
        {
            get
            {
                return _msgTag2;
            }
            set
            {
                _msgTag2 = value;
            }
        }
        public int MsgTag3
        {
            get
            {
                return _msgTag3;
            }
            set
            {
                _msgTag3 = value;
            }
        }		
	    public int PendingQty
        {
            get
            {
                return _pendingQty;
            }
            set
            {
                _pendingQty = value;
            }
        }
        public int TotalTradedQty
        {
            get
            {
                return _totalTradedQty;
            }
            set
            {
                _totalTradedQty = value;
            }
        }
        public short FillerB1
        {
            get
            {
                return _fillerB1;
            }
            set
            {
                _fillerB1 = value;
            }
        }
        public short FillerB2
        {
            get
            {
                return _fillerB2;
            }
            set
            {
                _fillerB2 = value;
            }
        }
        public int Yield
        {
            get
            {
                return _yield;
            }
            set
            {
                _yield = value;
            }
        }
        /// <summary>
        /// DirtyPrice is a long while Yield above is an int. Copying DirtyPrice into an int field
        /// needs a cast and loses values above 2147483647.
        /// </summary>
        public long DirtyPrice
        {
            get
            {
                return _dirtyPrice;
            }
            set
            {
                _dirtyPrice = value;
            }
        }

    }
    /// <summary>
    /// Declares the same fields, names and types as EOrderReply but does not derive from it. An
    /// EBowOrderReply is therefore not an EOrderReply and cannot be passed where one is expected.
    /// Code handling both must treat them as separate types, or use only the EorderBaseReply
    /// members they share.
    /// </summary>
    public class EBowOrderReply : EorderBaseReply
    {
        private int _msgType;
        /// <summary>
        /// This is a short, as in EOrderReply, so the two replies copy this field without a cast.
        /// </summary>
        private short _replyCode;
        private short _fillerA;
        private int _cancelledQty;
        /// <summary>
        /// This is a long, so transaction ids above the int range fit, matching EOrderReply.
        /// </summary>
        private long _transactionId;
        /// <summary>
        /// The timestamp is split into separate strings with no parsing or range checks. Each part
        /// may be null until set.
        /// </summary>
        private string _day;
        private string _month;
        private string _year;
        private string _hour;
        private string _minute;
        private string _second;
        private string _milliSecond;
        /// <summary>
        /// AUDCode, BuyOrSell, OrderType and Cpcode are free strings. This class applies no
        /// allowed-value check to any of them.
        /// </summary>
        private string _aUDCode;
        private string _buyOrSell;
        private string _orderType;
        private string _fillerB;
        private string _replyTxt;
        private string _fillerC;
        private string _cpcode;
        private string _msgTag2;
        private int _msgTag3;
        /// <summary>
        /// PendingQty and TotalTradedQty are not derived from CancelledQty or from each other. Each
        /// holds exactly what was last assigned.
        /// </summary>
        private int _pendingQty;
        private int _totalTradedQty;
        private short _fillerB1;
        private short _fillerB2;
        /// <summary>
        /// Yield and DirtyPrice keep the same int and long types as in EOrderReply, so values move
        /// between the two reply classes unchanged.
        /// </summary>
        private int _yield;
        private long _dirtyPrice;

        public int MsgType
        {
            get
            {
                return _msgType;
            }
            set
            {
                _msgType = value;
            }
        }
        public short ReplyCode
        {
            get
            {
                return _replyCode;
            }
            set
            {
                _replyCode = value;
            }
        }
        public short FillerA
        {
            get
            {
                return _fillerA;
            }
            set
            {
                _fillerA = value;
            }
        }
        public int CancelledQty
        {
            get
            {
                return _cancelledQty;
            }
            set
            {
                _cancelledQty = value;
            }
        }
        public long TransactionId
        {
            get
            {
                return _transactionId;
            }
            set
            {
                _transactionId = value;
            }
        }
        public string Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
            }
        }
        public string Month
        {
            get
            {
                return _month;
            }
            set
            {
                _month = value;
            }
        }
        public string Year
        {
            get
            {
                return _year;
            }
            set
            {
                _year = value;
            }
        }
        public string Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                _hour = value;
            }
        }
        public string Minute
        {
            get
            {
                return _minute;
            }
            set
            {
                _minute = value;
            }
        }
        public string Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }
        public string MilliSecond
        {
            get
            {
                return _milliSecond;
            }
            set
            {
                _milliSecond = value;
            }
        }
        public string AUDCode
        {
            get
            {
                return _aUDCode;
            }
            set
            {
                _aUDCode = value;
            }
        }
        public string BuyOrSell
        {
            get
            {
                return _buyOrSell;
            }
            set
            {
                _buyOrSell = value;
            }
        }
        public string OrderType
        {
            get
            {
                return _orderType;
            }
            set
            {
                _orderType = value;
            }
        }
        public string FillerB
        {
            get
            {
                return _fillerB;
            }
            set
            {
                _fillerB = value;
            }
        }
        public string ReplyTxt
        {
            get
            {
                return _replyTxt;
            }
            set
            {
                _replyTxt = value;
            }
        }
        public string FillerC
        {
            get
            {
                return _fillerC;
            }
            set
            {
                _fillerC = value;
            }
        }
        public string Cpcode
        {
            get
            {
                return _cpcode;
            }
            set
            {
                _cpcode = value;
            }
        }
        public string MsgTag2
        {
            get
            {
                return _msgTag2;
            }
            set
            {
                _msgTag2 = value;
            }
        }
        public int MsgTag3
        {
            get
            {
                return _msgTag3;
            }
            set
            {
                _msgTag3 = value;
            }
        }
        public int PendingQty
        {
            get
            {
                return _pendingQty;
            }
            set
            {
                _pendingQty = value;
            }
        }
        public int TotalTradedQty
        {
            get
            {
                return _totalTradedQty;
            }
            set
            {
                _totalTradedQty = value;
            }
        }
        public short FillerB1
        {
            get
            {
                return _fillerB1;
            }
            set
            {
                _fillerB1 = value;
            }
        }
        public short FillerB2
        {
            get
            {
                return _fillerB2;
            }
            set
            {
                _fillerB2 = value;
            }
        }
        public int Yield
        {
            get
            {
                return _yield;
            }
            set
            {
                _yield = value;
            }
        }
        public long DirtyPrice
        {
            get
            {
                return _dirtyPrice;
            }
            set
            {
                _dirtyPrice = value;
            }
        }
    }
}
