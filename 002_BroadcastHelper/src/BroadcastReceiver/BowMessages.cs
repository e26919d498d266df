/*
 * Defines mutable holders for order requests, replies, order and trade notifications, client
 * profile, margin, index and scrip-code records. No member holds logic beyond get and set. Most
 * properties wrap a private field with an explicit initial value, so numbers start at zero and
 * strings start null unless set to string.Empty. Byte-array members either get a fixed-size buffer
 * for each instance or stay null until assigned. The same member names recur with different
 * integer widths across classes, so moving values between classes often needs explicit casts.
 */
using System;

namespace BroadcastReceiver
{
    /// <summary>
    /// Carries one order's identifiers, quantities, prices, client and code strings, and instrument
    /// descriptors. Every numeric field starts at zero and every string starts null, so reading a
    /// string that was never set yields null, not empty text.
    /// </summary>
    public class BOWOrderRequest
    {
        public int MsgType
        {
            get { return _msgType; }
            set { _msgType = value; }
        }
        private int _msgType = 0;

        /// <summary>
        /// Declared long here, but int in BowOrderReply and uint in BowOrderUMS. An unchecked cast
        /// into either keeps only the low 32 bits, so 4294967297 becomes 1 in both targets.
        /// </summary>
        public long ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        private long _scripCode = 0;

        /// <summary>
        /// Unsigned here, ranging from 0 to 4294967295, while PDRequest and BowPDResponse declare
        /// MessageTag as int. Casting a value above 2147483647 to int wraps it negative, so
        /// 3000000000 becomes -1294967296.
        /// </summary>
        public uint MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
        private uint _messageTag = 0;

        public int Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        private int _qty = 0;

        /// <summary>
        /// Nothing here ties RevealQty to Qty or TotQty. The class accepts any combination,
        /// including a RevealQty larger than Qty, so any relation between them is up to the code
        /// that fills the object.
        /// </summary>
        public int RevealQty
        {
            get { return _revealQty; }
            set { _revealQty = value; }
        }
        private int _revealQty = 0;

        /// <summary>
        /// Price and TriggerPrice are long with no scale applied in this class. BowOrderUMS and
        /// BOWSLTriggerUMS hold rates as int, so a price above 2147483647 does not survive a cast
        /// into them.
        /// </summary>
        public long Price
        {
            get { return _price; }
            set { _price = value; }
        }
        private long _price = 0;

        public long TriggerPrice
        {
            get { return _triggerPrice; }
            set { _triggerPrice = value; }
        }
        private long _triggerPrice = 0;

        public long OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        private long _orderId = 0;

        /// <summary>
        /// Signed long here and in BowOrderDetails and BOWSLTriggerUMS, but ulong in BowOrderUMS.
        /// An unchecked cast of a negative value such as -1 to ulong gives 18446744073709551615.
        /// </summary>
        public long LocationId
        {
            get { return _locationId; }
            set { _locationId = value; }
        }
        private long _locationId = 0;

        public short Segment
        {
            get { return _segment; }
            set { _segment = value; }
        }
        private short _segment = 0;

        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        private string _clientId;

        public string CPcode
        {
            get { return _cPcode; }
            set { _cPcode = value; }
        }
        private string _cPcode;

        public string AUDCode
        {
            get { return _aUDCode; }
            set { _aUDCode = value; }
        }
        private string _aUDCode;
        
        /// <summary>
        /// Text here, while BowOrderReply keeps BuyOrSell as a one-byte array and BOWSLTriggerUMS
        /// as a byte array. Converting between these forms needs an explicit encoding step in the
        /// calling code.
        /// </summary>
        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        private string _buyOrSell;

        public string OrdType
        {
            get { return _ordType; }
            set { _ordType = value; }
        }
        private string _ordType;

        public short CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        private short _cAClass = 0;

        public short MktProtection
        {
            get { return _mktProtection; }
            set { _mktProtection = value; }
        }
        private short _mktProtection = 0;

        /// <summary>
        /// Short here, but int in BowOrderUMS. Casting an int back to short keeps only the low 16
        /// bits, so 40000 becomes -25536.
        /// </summary>
        public short Retention
        {
            get { return _retention; }
            set { _retention = value; }
        }
        private short _retention = 0;

        public short FillerB1
        {
            get { return _fillerB1; }
            set { _fillerB1 = value; }
        }
        private short _fillerB1 = 0;

        public long InternalToken
        {
            get { return _internalToken; }
            set { _internalToken = value; }
        }
        private long _internalToken = 0;

        public string Instrname
        {
            get { return _instrname; }
            set { _instrname = value; }
        }
        private string _instrname;

        public string ScripId
        {
            get { return _scripId; }
            set { _scripId = value; }
        }
        private string _scripId;

        /// <summary>
        /// Long here, but BowClientResponse.USID is int, so copying this value there needs a cast
        /// that truncates anything above 2147483647.
        /// </summary>
        public long BOW_USId
        {
            get { return _BowUSId; }
            set { _BowUSId = value; }
        }
        private long _BowUSId = 0;

        /// <summary>
        /// Another quantity with no link to Qty or RevealQty inside this class. It starts at zero
        /// and stays zero unless set.
        /// </summary>
        public int TotQty
        {
            get { return _totqty; }
            set { _totqty = value; }
        }
        private int _totqty = 0;

        public string SeriesGrpName
        {
            get { return _seriesGrpName; }
            set { _seriesGrpName = value; }
        }
        private string _seriesGrpName;

        public string ExpiryDate
        {
            get { return _ExpiryDate; }
            set { _ExpiryDate = value; }
        }
        private string _ExpiryDate;

        /// <summary>
        /// Unlike Price and TriggerPrice, the strike is kept as text. It is neither parsed nor
        /// validated here, and turning it into a number fails on null or empty input.
        /// </summary>
        public string StrikePrice
        {
            get { return _StrikePrice; }
            set { _StrikePrice = value; }
        }
        private string _StrikePrice;

        public string OptionType
        {
            get { return _OptionType; }
            set { _OptionType = value; }
        }
        private string _OptionType;

        public string InstrumentType
        {
            get { return _InstrumentType; }
            set { _InstrumentType = value; }
        }
        private string _InstrumentType;

        public string UnderLyingAsset
        {
            get { return _UnderLyingAsset; }
            set { _UnderLyingAsset = value; }
        }
        private string _UnderLyingAsset;
    }

    /// <summary>
    /// Mixes auto-properties, field-backed properties and public byte-array fields. Each instance
    /// allocates its own arrays at the sizes shown, 96 bytes in all and zero-filled. Because the
    /// array fields are public and writable, a caller can replace any of them with an array of
    /// another length or with null.
    /// </summary>
    public class BowOrderReply
    {
        /// <summary>
        /// Short here, but int in BowAlertUMS, BowListMarginPositionReply and BowCHGPasswordReply.
        /// Widening to int is implicit; narrowing back needs a cast.
        /// </summary>
        public short ReplyCode { get; set; }

        public int MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }
        private int _messageType = 0;

        public short FillerA { get; set; }

        public int CancelledQty { get; set; }

        /// <summary>
        /// Long here, but ulong in BowTradeUMS and BowOnlineTradeUMS. Copying a negative value into
        /// them with an unchecked cast wraps it to a very large unsigned number.
        /// </summary>
        public long TransactionId { get; set; }

        public int MsgTag3 { get; set; }

        public int PendingQty { get; set; }

        public int TotalTradedQty { get; set; }

        public short FillerB1 { get; set; }

        public short FillerB2 { get; set; }

        /// <summary>
        /// Signed int here, but uint in BowOrderUMS. A value above 2147483647 from there wraps
        /// negative when cast into this property.
        /// </summary>
        public int ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        private int _scripCode = 0;

        public long OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        private long _orderId = 0;

        public int OrderTag
        {
            get { return _orderTag; }
            set { _orderTag = value; }
        }
        private int _orderTag = 0;

        public int CnvtdRate
        {
            get { return _cnvtdRate; }
            set { _cnvtdRate = value; }
        }
        private int _cnvtdRate = 0;

        public int Yield
        {
            get { return _yield; }
            set { _yield = value; }
        }
        private int _yield = 0;

        public long DirtyPrice
        {
            get { return _dirtyPrice; }
            set { _dirtyPrice = value; }
        }
        private long _dirtyPrice = 0;

        /// <summary>
        /// Each date and time part is a one-element byte array, so a reader takes element 0. One
        /// byte holds only 0 to 255, so no part here can carry a larger value.
        /// </summary>
        public byte[] Day = new byte[1];

        public byte[] Month = new byte[1];

        public byte[] Year = new byte[1];

        public byte[] Hour = new byte[1];

        public byte[] Minute = new byte[1];

        public byte[] Second = new byte[1];

        /// <summary>
        /// Four bytes, enough for one 32-bit value. This class fixes no byte order, and
        /// BitConverter.ToInt32 on it follows the machine's endianness.
        /// </summary>
        public byte[] MilliSecond = new byte[4];

        public byte[] AUDCode = new byte[1];

        public byte[] BuyOrSell = new byte[1];

        public byte[] OrderType = new byte[1];

        public byte[] FillerB = new byte[3];

        /// <summary>
        /// A fixed 50-byte buffer. Text shorter than 50 bytes leaves trailing zero bytes, so
        /// decoding the whole array yields trailing NUL characters unless the reader trims them.
        /// </summary>
        public byte[] ReplyTxt = new byte[50];

        public byte[] FillerC = new byte[2];

        /// <summary>
        /// Thirteen bytes here, while BOWOrderRequest and BowOrderDetails hold CPcode as a string
        /// of any length. Longer text must be cut to fit when copied here.
        /// </summary>
        public byte[] Cpcode = new byte[13];

        public byte[] MsgTag2 = new byte[15];

    }

    /// <summary>
    /// Pairs an int reply code with two 300-byte buffers allocated for each instance. The buffers
    /// stay zero-filled until written.
    /// </summary>
    public class BowAlertUMS
    {
        public int ReplyCode { get; set; }
        public byte[] ErrorMsg = new byte[300];
        public byte[] StatusMsg = new byte[300];
    }

    /// <summary>
    /// Seven of its nine string properties start as string.Empty, but CreatedAt and Flag start
    /// null. Calling Length or Trim on those two in a fresh instance, without a null check, throws
    /// NullReferenceException.
    /// </summary>
    public class BowClientResponse
    {
        /// <summary>
        /// Int here, while BOWOrderRequest.BOW_USId is long, so a value from there needs a
        /// narrowing cast.
        /// </summary>
        public int USID
        {
            get { return _uSID; }
            set { _uSID = value; }
        }
        private int _uSID = 0;

        public string FirstName
        {
            get { return _firstname; }
            set { _firstname = value; }
        }
        private string _firstname = string.Empty;

        public string LastName
        {
            get { return _lastname; }
            set { _lastname = value; }
        }
        private string _lastname = string.Empty;

        public string LoginId
        {
            get { return _loginid; }
            set { _loginid = value; }
        }
        private string _loginid = string.Empty;

        public string BackOfficeId
        {
            get { return _backofficeId; }
            set { _backofficeId = value; }
        }
        private string _backofficeId = string.Empty;

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _status = string.Empty;

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _type = string.Empty;

        /// <summary>
        /// Held as text, not DateTime, so no format is enforced or checked here.
        /// </summary>
        public string CreatedAt
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }
        private string _createdAt;

        public string Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        private string _flag;

        public string AdminUsId
        {
            get { return _adminUsId; }
            set { _adminUsId = value; }
        }
        private string _adminUsId = string.Empty;
    }

    /// <summary>
    /// All auto-properties, starting at zero or null. Nothing here computes MessageLength from the
    /// other fields, so it stays 0 unless set.
    /// </summary>
    public class PDRequest
    {
        public int SlotNum { get; set; }

        public int MessageLength { get; set; }

        public int MessageType { get; set; }

        public int MessageTag { get; set; }

        public string PDType { get; set; }

        public int ExchangeType { get; set; }

        public int SegmentType { get; set; }
    }

    /// <summary>
    /// Repeats PDRequest's slot, length, type, tag and PDType members and adds a short ReplyCode
    /// and a ReplyMessage string. It has no ExchangeType or SegmentType, so those request values
    /// are not carried on this object.
    /// </summary>
    public class BowPDResponse
    {
        public int SlotNum { get; set; }

        public int MessageLength { get; set; }

        public int MessageType { get; set; }

        public short ReplyCode { get; set; }

        public int MessageTag { get; set; }

        public string ReplyMessage { get; set; }

        public string PDType { get; set; }
    }

    public class BowPDEndOfUMS
    {
        /// <summary>
        /// Short here, with a maximum of 32767, while BowOnlineTradeUMS.NoOfRecords is uint. A
        /// larger count cannot be stored in this property.
        /// </summary>
        public short NoOfRecords { get; set; }

        public int MessageTag { get; set; }

        public string PDType { get; set; }
        
    }

    /// <summary>
    /// Carries one order notification, with numeric ids, quantities and rates and the date and time
    /// split into six strings. BowOrderReply keeps the same parts as one-byte arrays instead, and
    /// here they start null.
    /// </summary>
    public class BowOrderUMS
    {
        public uint ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        private uint _scripCode = 0;

        public long OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        private long _orderId = 0;

        /// <summary>
        /// Int here, but long as Price in BOWOrderRequest. Assigning a long needs an explicit cast
        /// that truncates values outside the int range.
        /// </summary>
        public int Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
        private int _rate = 0;

        public int RevealQty
        {
            get { return _revealQty; }
            set { _revealQty = value; }
        }
        private int _revealQty = 0;

        public int PendQty
        {
            get { return _pendQty; }
            set { _pendQty = value; }
        }
        private int _pendQty = 0;

        public int Retention
        {
            get { return _retention; }
            set { _retention = value; }
        }
        private int _retention = 0;

        public int OrderTag
        {
            get { return _orderTag; }
            set { _orderTag = value; }
        }
        private int _orderTag = 0;

        public int TriggerRate
        {
            get { return _TriggerRate; }
            set { _TriggerRate = value; }
        }
        private int _TriggerRate = 0;

        public string Type_c
        {
            get { return _type_c; }
            set { _type_c = value; }
        }
        private string _type_c;

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        private string _buyOrSell;

        public string Day
        {
            get { return _day; }
            set { _day = value; }
        }
        private string _day;

        public string Month
        {
            get { return _month; }
            set { _month = value; }
        }
        private string _month;

        public string Year
        {
            get { return _year; }
            set { _year = value; }
        }
        private string _year;

        public string Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }
        private string _hour;

        public string Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }
        private string _minute;

        public string Second
        {
            get { return _second; }
            set { _second = value; }
        }
        private string _second;

        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        private string _clientId;

        public int CustCode
        {
            get { return _custCode; }
            set { _custCode = value; }
        }
        private int _custCode = 0;

        /// <summary>
        /// Ushort here, ranging from 0 to 65535, but short in BOWOrderRequest, BowOrderDetails and
        /// BOWSLTriggerUMS. The value 65535 fits here but becomes -1 when cast to short.
        /// </summary>
        public ushort CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        private ushort _cAClass = 0;

        public int MinQty
        {
            get { return _minQty; }
            set { _minQty = value; }
        }
        private int _minQty = 0;

        public ulong LocationId
        {
            get { return _locationId; }
            set { _locationId = value; }
        }
        private ulong _locationId = 0;

        public string Cpcode
        {
            get { return _cpcode; }
            set { _cpcode = value; }
        }
        private string _cpcode;

        public string Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }
        private string _filler;

        /// <summary>
        /// Yield is int and DirtyPrice is long here, but uint and ulong in BowTradeUMS and
        /// BowOnlineTradeUMS. A negative value wraps to a large unsigned number when cast across.
        /// </summary>
        public int Yield
        {
            get { return _yield; }
            set { _yield = value; }
        }
        private int _yield = 0;

        public long DirtyPrice
        {
            get { return _dirtyPrice; }
            set { _dirtyPrice = value; }
        }
        private long _dirtyPrice = 0;

        public string ActionBy
        {
            get { return _actionBy; }
            set { _actionBy = value; }
        }
        private string _actionBy;

        /// <summary>
        /// Text rather than bool, so no fixed set of values is enforced here. Whatever reads it has
        /// to interpret the string itself.
        /// </summary>
        public string  IsOnline
        {
            get { return _isOnline; }
            set { _isOnline = value; }
        }
        private string _isOnline;
    }

    /// <summary>
    /// Carries one trade notification, with all numbers starting at zero and all strings null. Its
    /// date, time, client and type parts are strings, while BowOnlineTradeUMS keeps the same parts
    /// as byte arrays, so moving a record between them needs an explicit encode or decode step.
    /// </summary>
    public class BowTradeUMS
    {
        public uint ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        private uint _scripCode = 0;

        /// <summary>
        /// Unsigned here, covering 0 to 4294967295. Storing it in a signed int elsewhere wraps
        /// values above 2147483647 negative.
        /// </summary>
        public uint TradeId
        {
            get { return _tradeId; }
            set { _tradeId = value; }
        }
        private uint _tradeId = 0;

        public int Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
        private int _rate = 0;

        public int Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        private int _qty = 0;

        public int OppMemberId
        {
            get { return _oppMemberId; }
            set { _oppMemberId = value; }
        }
        private int _oppMemberId = 0;

        public int OppTraderId
        {
            get { return _opptraderId; }
            set { _opptraderId = value; }
        }
        private int _opptraderId = 0;

        public string Day
        {
            get { return _day; }
            set { _day = value; }
        }
        private string _day;

        public string Month
        {
            get { return _month; }
            set { _month = value; }
        }
        private string _month;

        public string Year
        {
            get { return _year; }
            set { _year = value; }
        }
        private string _year;

        public string Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }
        private string _hour;

        public string Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }
        private string _minute;

        public string Second
        {
            get { return _second; }
            set { _second = value; }
        }
        private string _second;

        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        private string _clientId;

        public string TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }
        private string _transactionType;

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        private string _buyOrSell;

        /// <summary>
        /// Held as a string apart from the six date and time parts, and no check here keeps the two
        /// consistent.
        /// </summary>
        public string OrderTimeStamp
        {
            get { return _orderTimeStamp; }
            set { _orderTimeStamp = value; }
        }
        private string _orderTimeStamp;

        public ulong TransactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }
        private ulong _transactionId = 0;

        public uint TransactionTag
        {
            get { return _transactionTag; }
            set { _transactionTag = value; }
        }
        private uint _transactionTag = 0;

        /// <summary>
        /// Uint here, but int in BowOrderUMS. The same 32 bits read back as negative in int when
        /// the value is above 2147483647.
        /// </summary>
        public uint CustCode
        {
            get { return _custCode; }
            set { _custCode = value; }
        }
        private uint _custCode = 0;

        public ushort CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        private ushort _cAClass = 0;

        public uint Yield
        {
            get { return _yield; }
            set { _yield = value; }
        }
        private uint _yield = 0;

        public ulong DirtyPrice
        {
            get { return _dirtyPrice; }
            set { _dirtyPrice = value; }
        }
        private ulong _dirtyPrice = 0;


        
    }

    /// <summary>
    /// Has the same member names as BowTradeUMS plus NoOfRecords, but Year comes before Month and
    /// Day. Its text and time parts are byte arrays of no preset length that start null, so a
    /// reader has to check them for null before indexing.
    /// </summary>
    public class BowOnlineTradeUMS
    {
        public uint NoOfRecords
        { 
            get { return _NoOfRecords; }
            set { _NoOfRecords = value; }
        }
        /// <summary>
        /// This backing field is public, so it can be written directly as well as through
        /// NoOfRecords. Both paths store the same value.
        /// </summary>
        public uint _NoOfRecords = 0;

        public uint ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        private uint _scripCode = 0;

        public uint TradeId
        {
            get { return _tradeId; }
            set { _tradeId = value; }
        }
        private uint _tradeId = 0;

        public int Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
        private int _rate = 0;

        public int Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        private int _qty = 0;

        public int OppMemberId
        {
            get { return _oppMemberId; }
            set { _oppMemberId = value; }
        }
        private int _oppMemberId = 0;

        public int OppTraderId
        {
            get { return _opptraderId; }
            set { _opptraderId = value; }
        }
        private int _opptraderId = 0;

        /// <summary>
        /// No length is fixed here; the array's size is whatever the assigning code supplies, and
        /// element access on an unassigned array throws NullReferenceException.
        /// </summary>
        public byte[] Year
        {
            get { return _year; }
            set { _year = value; }
        }
        private byte[] _year;

        public byte[] Month
        {
            get { return _month; }
            set { _month = value; }
        }
        private byte[] _month;

        public byte[] Day
        {
            get { return _day; }
            set { _day = value; }
        }
        private byte[] _day;

        public byte[] Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }
        private byte[] _hour;

        public byte[] Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }
        private byte[] _minute;

        public byte[] Second
        {
            get { return _second; }
            set { _second = value; }
        }
        private byte[] _second;

        public byte[] ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        private byte[] _clientId;

        public byte[] TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }
        private byte[] _transactionType;

        public byte[] BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        private byte[] _buyOrSell;

        public byte[] OrderTimeStamp
        {
            get { return _orderTimeStamp; }
            set { _orderTimeStamp = value; }
        }
        private byte[] _orderTimeStamp;

        public ulong TransactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }
        private ulong _transactionId = 0;

        public uint TransactionTag
        {
            get { return _transactionTag; }
            set { _transactionTag = value; }
        }
        private uint _transactionTag = 0;

        public uint CustCode
        {
            get { return _custCode; }
            set { _custCode = value; }
        }
        private uint _custCode = 0;

        public ushort CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        private ushort _cAClass = 0;

        public uint Yield
        {
            get { return _yield; }
            set { _yield = value; }
        }
        private uint _yield = 0;

        public ulong DirtyPrice
        {
            get { return _dirtyPrice; }
            set { _dirtyPrice = value; }
        }
        private ulong _dirtyPrice = 0;
    }

    /// <summary>
    /// Shares most order members with BOWOrderRequest, and each shared member has the same type, so
    /// copying between them needs no casts. It omits MsgType, MktProtection, TotQty, BOW_USId and
    /// the instrument descriptors, and adds two string order ids.
    /// </summary>
    public class BowOrderDetails
    {
        public long ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        private long _scripCode = 0;

        public uint MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
        private uint _messageTag = 0;

        public int Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        private int _qty = 0;

        public int RevealQty
        {
            get { return _revealQty; }
            set { _revealQty = value; }
        }
        private int _revealQty = 0;

        public long Price
        {
            get { return _price; }
            set { _price = value; }
        }
        private long _price = 0;

        public long TriggerPrice
        {
            get { return _triggerPrice; }
            set { _triggerPrice = value; }
        }
        private long _triggerPrice = 0;

        public long OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        private long _orderId = 0;

        public short Segment
        {
            get { return _segment; }
            set { _segment = value; }
        }
        private short _segment = 0;

        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        private string _clientId;

        public string CPcode
        {
            get { return _cPcode; }
            set { _cPcode = value; }
        }
        private string _cPcode;

        public string AUDCode
        {
            get { return _aUDCode; }
            set { _aUDCode = value; }
        }
        private string _aUDCode;

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        private string _buyOrSell;

        public string OrdType
        {
            get { return _ordType; }
            set { _ordType = value; }
        }
        private string _ordType;

        public string ScripId
        {
            get { return _scripId; }
            set { _scripId = value; }
        }
        private string _scripId;

        /// <summary>
        /// A string, while OrderId is long. The two are stored separately, and nothing here keeps
        /// them in step.
        /// </summary>
        public string InternalOrderId
        {
            get { return _internalOrderId; }
            set { _internalOrderId = value; }
        }
        private string _internalOrderId;

        public short Retention
        {
            get { return _retention; }
            set { _retention = value; }
        }
        private short _retention = 0;

        public short CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        private short _cAClass = 0;

        public long InternalToken
        {
            get { return _internalToken; }
            set { _internalToken = value; }
        }
        private long _internalToken = 0;

        public long LocationId
        {
            get { return _locationId; }
            set { _locationId = value; }
        }
        private long _locationId = 0;

        public string BITSInternalOrderId
        {
            get { return _BITSinternalOrderId; }
            set { _BITSinternalOrderId = value; }
        }
        private string _BITSinternalOrderId;

    }

    /// <summary>
    /// Uses InstrmntCode and Quantity where other classes use ScripCode and Qty. Its four int
    /// fillers start at zero, and its four byte-array fillers start null with no preset size.
    /// </summary>
    public class BowCancelledOrder
    {
        public int InstrmntCode
        {
            get { return _instrmntCode; }
            set { _instrmntCode = value; }
        }
        private int _instrmntCode = 0;

        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
        private int _quantity = 0;

        /// <summary>
        /// Plain int with no set of allowed values defined here. It starts at zero, which cannot be
        /// told apart from a reason that was never set.
        /// </summary>
        public int Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }
        private int _reason = 0;

        public int Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }
        private int _filler1 = 0;

        public int Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
        private int _filler2 = 0;

        public int Filler3
        {
            get { return _filler3; }
            set { _filler3 = value; }
        }
        private int _filler3 = 0;

        public int Filler4
        {
            get { return _filler4; }
            set { _filler4 = value; }
        }
        private int _filler4 = 0;

        public long OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        private long _orderId = 0;

        /// <summary>
        /// Year, Month and Day are declared in that order and held as strings, unlike the one-byte
        /// arrays in BowOrderReply.
        /// </summary>
        public string Year
        {
            get { return _year; }
            set { _year = value; }
        }
        private string _year;

        public string Month
        {
            get { return _month; }
            set { _month = value; }
        }
        private string _month;

        public string Day
        {
            get { return _day; }
            set { _day = value; }
        }
        private string _day;

        public string Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }
        private string _hour;

        public string Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }
        private string _minute;

        public string Second
        {
            get { return _second; }
            set { _second = value; }
        }
        private string _second;

        public byte[] Filler5
        {
            get { return _filler5; }
            set { _filler5 = value; }
        }
        private byte[] _filler5;

        public byte[] Filler6
        {
            get { return _filler6; }
            set { _filler6 = value; }
        }
        private byte[] _filler6;

        public byte[] Filler7
        {
            get { return _filler7; }
            set { _filler7 = value; }
        }
        private byte[] _filler7;

        public byte[] Filler8
        {
            get { return _filler8; }
            set { _filler8 = value; }
        }
        private byte[] _filler8;

    }

    /// <summary>
    /// Mixes int and long numbers with byte-array text and time parts that start null. ScripCode is
    /// int here, as in BowOrderReply, but uint in BowOrderUMS and BowTradeUMS.
    /// </summary>
    public class BOWSLTriggerUMS
    {
        public int ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        private int _scripCode = 0;

        public long OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        private long _orderId = 0;

        public int Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
        private int _rate = 0;

        public int Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        private int _qty = 0;

        public int RevealQty
        {
            get { return _revealQty; }
            set { _revealQty = value; }
        }
        private int _revealQty = 0;

        public int OrderTag
        {
            get { return _orderTag; }
            set { _orderTag = value; }
        }
        private int _orderTag = 0;

        public byte[] Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private byte[] _type;

        public byte[] BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        private byte[] _buyOrSell;

        public byte[] Day
        {
            get { return _day; }
            set { _day = value; }
        }
        private byte[] _day;

        public byte[] Month
        {
            get { return _month; }
            set { _month =value; }
        }
        private byte[] _month;

        public byte[] Year
        {
            get { return _year; }
            set { _year = value; }
        }
        private byte[] _year;

        public byte[] Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }
        private byte[] _hour;

        public byte[] Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }
        private byte[] _minute;

        public byte[] Second
        {
            get { return _second; }
            set { _second = value; }
        }
        private byte[] _second;

        public byte[] ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        private byte[] _clientId;

        /// <summary>
        /// Int here, while BowOrderUMS.CustCode is int and BowTradeUMS.CustCode is uint, so mapping
        /// between them may need a cast.
        /// </summary>
        public int Custodian
        {
            get { return _custodian; }
            set { _custodian = value; }
        }
        private int _custodian = 0;

        public short CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        private short _cAClass = 0;

        public short Retention
        {
            get { return _retention; }
            set { _retention = value; }
        }
        private short _retention = 0;

        public long LocationId
        {
            get { return _locationId; }
            set { _locationId = value; }
        }
        private long _locationId = 0;

    }

    public class BowListMarginPositionRequest
    {
        public string USLoginId { get; set; }
    }

    /// <summary>
    /// Holds seven 20-byte amount buffers and a 300-byte message, allocating 440 bytes for each
    /// instance. The amounts are raw bytes, so the reader has to decode and trim them before any
    /// numeric parse.
    /// </summary>
    public class BowListMarginPositionReply
    {
        public int ReplyCode { get; set; }

        public byte[] CashDeposit = new byte[20];

        public byte[] AdditionalDeposit = new byte[20];

        public byte[] PLMargin = new byte[20];

        public byte[] MTMMargin = new byte[20];

        public byte[] EquitySales = new byte[20];
        
        public byte[] DepositUsed = new byte[20];
        
        public byte[] DepositRemaining = new byte[20];

        public byte[] ReplyMsg = new byte[300];
    }

    /// <summary>
    /// All four values, including the current and change values, are strings that start null. No
    /// numeric check happens here, and parsing is left to the reader.
    /// </summary>
    public class NSEIndices
    {
        public string IndicesID { 
            get { return _indicesID; }
            set { _indicesID = value; }
        }
        private string _indicesID;

        public string IndicesName
        {
            get { return _indicesName; }
            set { _indicesName = value; }
        }
        private string _indicesName;

        public string IndicesCurrentValue
        {
            get { return _indicesCurrentValue; }
            set { _indicesCurrentValue = value; }
        }
        private string _indicesCurrentValue;

        public string IndicesChangeValue
        {
            get { return _indicesChangeValue; }
            set { _indicesChangeValue = value; }
        }
        private string _indicesChangeValue;
    }

    /// <summary>
    /// Pairs two long scrip codes that both start at 0, so a zero cannot be told apart from a code
    /// that was never set.
    /// </summary>
    public class NseSegmentScripCodes
    {
        public long EqScripCode { get; set; }
        public long DervScripCode { get; set; }
    }
}
