/*
 * Defines the request, reply and record shapes the trade code passes around. BaseTradeRequest and
 * BaseTradeReply carry only a MessageTag. TradeRequest, TradeResponse and EndOfDownload inherit
 * that tag and add exchange, market, sequence, reply and count fields. BasicTradeUMS and its
 * subclass TradeUMS describe a single trade, and NetPosition holds buy, sell, net and P/L figures.
 * None of these types raises change notifications; the only logic is the TradeUMS id constructor
 * and the OppTraderIds setter, which depends on OppTraderId being assigned first.
 */
using System;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.Model.Trade
{
    public class BaseTradeRequest
    {
        private uint _messageTag;

        public uint MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
    }
    public class BaseTradeReply
    {
        private uint _messageTag;

        public uint MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
    }

    public class TradeRequest : BaseTradeRequest
    {
        private string _hour;

        private string _minute;

        private string _second;

        public string Filler { get; set; }

        public ushort Exchange { get; set; }

        public ushort Market { get; set; }

        /// <summary>
        /// The begin and end sequence numbers are independent ulongs; no check keeps
        /// AppBeginSequenceNum at or below AppEndSequenceNum.
        /// </summary>
        public ulong AppBeginSequenceNum { get; set; }

        public ulong AppEndSequenceNum { get; set; }

        public ushort PartitionID { get; set; }

        public ushort ReservedField { get; set; }

        /// <summary>
        /// Hour, Minute and Second are strings here, while TradeUMS keeps the same parts as sbytes;
        /// nothing converts between them.
        /// </summary>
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
    }

    public class TradeResponse : BaseTradeReply
    {
        private short _filler1;

        private string _replyMsg;

        public ushort Exchange { get; set; }

        public ushort Market { get; set; }

        /// <summary>
        /// ReplyCode is signed, so negative codes can be stored; ReplyMsg is kept separately and is
        /// not looked up from the code.
        /// </summary>
        public short ReplyCode { get; set; }

        public ushort ApplTotalMsgCount { get; set; }

        public short Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }

        public string ReplyMsg
        {
            get { return _replyMsg; }
            set { _replyMsg = value; }
        }
    }

    public class BasicTradeUMS
    {
        public string Client { get; set; }

        public string BSFlag { get; set; }

        public string ClientType { get; set; }

        public string ScripName { get; set; }

        public string ScripID { get; set; }

        public string ScripGroup { get; set; }

        /// <summary>
        /// SettlNo, SettlementNo and TradeSettlNo are separate members; setting one does not fill
        /// the others.
        /// </summary>
        public string[] SettlNo { get; set; }

        public string SettlementNo { get; set; }

        public ushort TradeSettlNo { get; set; }

        public string ISIN { get; set; }

        public string DateTime { get; set; }

        public int TraderId { get; set; }

        /// <summary>
        /// Rate, RateInRupees and RateInRupeesString are stored independently. Nothing here
        /// converts between them or applies DecimalLocator, so the code that fills a trade must
        /// keep all three in step.
        /// </summary>
        public long Rate { get; set; }

        public decimal RateInRupees { get; set; }

        public string RateInRupeesString { get; set; }

        public long MemberID { get; set; }

        public long Reserved { get; set; }

        public string TimeOnly { get; set; }

        public string DateOnly { get; set; }

        public string OrderTimeStamp { get; set; }

        public string OrderTimeStamp1 { get; set; }

        public int DecimalLocator { get; set; }

        public string RectFlag { get; set; }

        public string Status { get; set; }

        public string OrderType { get; set; }
    }

    /// <summary>
    /// Declares its own MessageTag, Exchange and Market because it does not derive from
    /// BaseTradeReply.
    /// </summary>
    public class TradeUMS : BasicTradeUMS
    {
        public TradeUMS()
        {

        }
        /// <summary>
        /// Looks up id in MemoryManager.TradeMemoryConDict and casts the entry to TradeUMS, so an
        /// entry of another runtime type makes the cast throw. Only TraderId is copied, and every
        /// other member keeps its default, for example ScripCode 0 and Client null, so the result
        /// is not a full copy of the stored trade.
        /// </summary>
        public TradeUMS(int id)
        {
               TraderId= ((TradeUMS)MemoryManager.TradeMemoryConDict[id]).TraderId;
        }

        public int ParentID { get; set; }

        public int SplitID { get; set; }

        public bool IsInstTrade { get; set; }

        public ushort CAClass { get; set; }

        public uint Custodian { get; set; }

        public int OppMemberId { get; set; }

        public int OppTraderId { get; set; }

        private string _OppTraderIds;

        public string OppTraderIds
        {
            get { return _OppTraderIds; }
            // Reads OppTraderId at the moment of assignment, so OppTraderId must be set first.
            // When OppTraderId equals MainWindowVM.BLANKVALUE, any incoming text is replaced by an
            // empty string. A later change to OppTraderId does not clear a value that is already
            // stored.
            set
            {
                if (OppTraderId == MainWindowVM.BLANKVALUE) value = string.Empty;
                _OppTraderIds = value;
            }
        }

        public ulong TransactionId { get; set; }

        public uint TransactionTag { get; set; }

        public ushort Filler1 { get; set; }

        public string Filler2 { get; set; }

        public string Filler3 { get; set; }

        public short Filler4 { get; set; }

        public long ScripCode { get; set; }

        public ushort Exchange { get; set; }

        public ushort Market { get; set; }

        public long ApplSeqNum { get; set; }

        public long LastPx { get; set; }

        public long Yield { get; set; }

        /// <summary>
        /// Yield1 and UnderlyingDirtyPrice1 are strings kept alongside the long Yield and
        /// UnderlyingDirtyPrice; neither is filled from its partner here.
        /// </summary>
        public string Yield1 { get; set; }

        public long UnderlyingDirtyPrice { get; set; }

        public string UnderlyingDirtyPrice1 { get; set; }

        public ulong OrderID { get; set; }

        public long SenderLocationID { get; set; }

        public long SequenceNo { get; set; }

        public ushort PartitionID { get; set; }

        public long internalSequenceNum { get; set; }

        public uint MessageTag { get; set; }

        public uint TradeID { get; set; }

        public uint RootPartyIDSessionID { get; set; }

        public uint CumQty { get; set; }

        public uint LeavesQty { get; set; }

        public uint MarketSegmentID { get; set; }

        public int LastQty { get; set; }

        public uint SideTradeID { get; set; }

        public ushort Msecond { get; set; }

        /// <summary>
        /// Year and Msecond are ushorts, while Month, Day, Hour, Minute and Second are sbytes that
        /// hold -128 to 127. Nothing here checks that they form a valid date or time.
        /// </summary>
        public ushort Year { get; set; }

        public sbyte Month { get; set; }

        public sbyte Day { get; set; }

        public sbyte Hour { get; set; }

        public sbyte Minute { get; set; }

        public sbyte Second { get; set; }

        public sbyte MultiLegReportingType { get; set; }

        public sbyte AccountType { get; set; }

        public sbyte MatchType { get; set; }

        public sbyte Side { get; set; }

        public sbyte AggressorIndicator { get; set; }

        public sbyte TradingCapacity { get; set; }

        public sbyte ApplResendFlag { get; set; }

        public string FreeText1 { get; set; }

        public string CPCode { get; set; }

        public string FreeText3 { get; set; }

        public string OrderCategory { get; set; }

        public sbyte OrdType { get; set; }

        public byte RelatedProductComplex { get; set; }

        public string Filler5 { get; set; }

        public long QuantityMultiplier { get; set; }

        public int SegmentId { get; set; }

        public string Segment { get; set; }

        public string DealerName { get; set; }

        public string BrokerName { get; set; }

        /// <summary>
        /// Not computed from the trade's other fields in this class; it holds whatever a caller
        /// assigns.
        /// </summary>
        public string UniqueTradeKey { get; set; }

    }


    public class EndOfDownload : BaseTradeReply
    {
        private ushort _maxReqCount;

        private ushort _reqCount;

        public ushort Exchange { get; set; }

        public ushort Market { get; set; }

        /// <summary>
        /// NoofRecords is an int, while MaxReqCount and ReqCount are ushorts capped at 65,535; no
        /// relation between them is enforced.
        /// </summary>
        public int NoofRecords { get; set; }

        public ushort MaxReqCount
        {
            get { return _maxReqCount; }
            set { _maxReqCount = value; }
        }

        public ushort ReqCount
        {
            get { return _reqCount; }
            set { _reqCount = value; }
        }
    }
    /// <summary>
    /// Every member is a plain auto-property, so NetQty, NetValue, the average rates and the P/L
    /// figures are not derived from the buy and sell values here. Whoever fills an instance must
    /// keep them consistent.
    /// </summary>
    public class NetPosition
    {
        public string ClientId { get; set; }

        public string ClientType { get; set; }

        public string TraderId { get; set; }

        public double BuyValue { get; set; }

        public int BuyQty { get; set; }

        public double SellValue { get; set; }

        public int SellQty { get; set; }

        public double GrossPurchase { get; set; }

        public double GrossSell { get; set; }

        public long NetValue { get; set; }

        public long NetPL { get; set; }

        public long RealPL { get; set; }

        public long UnRealPL { get; set; }

        public string ScripName { get; set; }

        public string ScripId { get; set; }

        public long ScripCode { get; set; }

        public double AvgBuyRate { get; set; }

        public double AvgSellRate { get; set; }

        public int NetQty { get; set; }

        public long BEP { get; set; }

        public string ISINNum { get; set; }

        public string SettlementNo { get; set; }

        public string SettlementType { get; set; }

        public string Segment { get; set; }

        /// <summary>
        /// The SW-suffixed members are separate totals beside the per-row figures and are not
        /// summed from them in this class.
        /// </summary>
        public int TotalBuyQtySW { get; set; }

        public int TotalSellQtySW { get; set; }

        public double TotalBuyValSW { get; set; }

        public double TotalSellValSW { get; set; }

        public double TotalAvgBuyRateSW { get; set; }

        public double TotalAvgSellRateSW { get; set; }

        public int TotalNetQtySW { get; set; }

        public long TotalNetValueSW { get; set; }

        public int TotalBEPSW { get; set; }

        public long TotalNetPLSW { get; set; }

        public long TotalRealPLSW { get; set; }

        public long TotalUnRealPLSW { get; set; }

        public double TotalGrossPurchase { get; set; }

        public double TotalGrossSell { get; set; }
    }
}
