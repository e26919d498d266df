/*
 * Defines the request and reply shapes for position, first and last trade status, and PDType
 * exchanges as mutable property bags whose every property passes straight through to a private
 * backing field. Requests derive from EInstitutionInstructionBaseRequest and replies from
 * EInstitutionInstructionBaseReply. Several reply shapes repeat the same members but share no type
 * beyond that base. No class has constructors or methods, so numeric members start at zero,
 * strings and the list start as null, and callers may fill properties in any order.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    #region EOrp - OTPP Request structure
    /// <summary>
    /// Holds identifiers, member and trader codes, value and volume totals and string descriptors
    /// for one position record. Nothing here relates IncrementalQty to Qty or IncrementalValue to
    /// TradeValue, so any consistency within each pair has to be kept by whoever fills the object.
    /// </summary>
    public class EOtherTerminalPositionRequest : EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// As in the order request, NoOfRecords is a short capped at 32,767, while the other counts
        /// and totals below are int or long.
        /// </summary>
        private short _noOfRecords;
        public short NoOfRecords { get { return _noOfRecords; } set { _noOfRecords = value; } }

        private short _filler;
        public short Filler { get { return _filler; } set { _filler = value; } }
    
        private int _splitInstructionID;
        public int SplitInstructionID { get { return _splitInstructionID; } set { _splitInstructionID = value; } }
    
        private int _parentInstructionID;
        public int ParentInstructionID { get { return _parentInstructionID; } set { _parentInstructionID = value; } }

        private int _scripCode;
        public int ScripCode { get { return _scripCode; } set { _scripCode = value; } }

        private int _tradeID;
        public int TradeID { get { return _tradeID; } set { _tradeID = value; } }

        /// <summary>
        /// AvgRate is an int while TradeValue and IncrementalValue are long, so a rate derived from
        /// a value can overflow it. For example, 10,000,000,000 divided by 2 gives 5,000,000,000,
        /// which does not fit.
        /// </summary>
        private int _avgRate;
        public int AvgRate { get { return _avgRate; } set { _avgRate = value; } }

        private int _IntFiller;
        public int IntFiller { get { return _IntFiller; } set { _IntFiller = value; } }
        
        private int _transactionTag;
        public int TransactionTag { get { return _transactionTag; } set { _transactionTag = value; } }

        private int _custCode;
        public int CustCode { get { return _custCode; } set { _custCode = value; } }

        private int _instMember;
        public int InstMember { get { return _instMember; } set { _instMember = value; } }

        private int _instTrader;
        public int InstTrader { get { return _instTrader; } set { _instTrader = value; } }

        private int _boltMember;
        public int BoltMember { get { return _boltMember; } set { _boltMember = value; } }

        private int _boltTrader;
        public int BoltTrader { get { return _boltTrader; } set { _boltTrader = value; } }

        private int _uniqueIdentifierID;
        public int UniqueIdentifierID { get { return _uniqueIdentifierID; } set { _uniqueIdentifierID = value; } }
        
        /// <summary>
        /// TransactionID is a long while TradeID and UniqueIdentifierID are int, so an identifier
        /// above 2,147,483,647 fits here but not in those neighbouring fields.
        /// </summary>
        private long _transactionID;
        public long TransactionID { get { return _transactionID; } set { _transactionID = value; } }
        
        private long _incrementalQty;
        public long IncrementalQty { get { return _incrementalQty; } set { _incrementalQty = value; } }

        private long _qty;
        public long Qty { get { return _qty; } set { _qty = value; } }
        
        private long _tradeValue;
        public long TradeValue { get { return _tradeValue; } set { _tradeValue = value; } }
        
        private long _incrementalValue;
        public long IncrementalValue { get { return _incrementalValue; } set { _incrementalValue = value; } }

        /// <summary>
        /// MarketVolOT, OTPMarketVol, IncrOTPMarketVol and CuTrdQty are four separate longs. No
        /// property computes one from another, so setting IncrOTPMarketVol leaves OTPMarketVol
        /// unchanged.
        /// </summary>
        private long _MarketVolOT;
        public long MarketVolOT { get { return _MarketVolOT; } set { _MarketVolOT = value; } }

        private long _OTPMarketVol;
        public long OTPMarketVol { get { return _OTPMarketVol; } set { _OTPMarketVol = value; } }

        private long _IncrOTPMarketVol;
        public long IncrOTPMarketVol { get { return _IncrOTPMarketVol; } set { _IncrOTPMarketVol = value; } }

        private long _CuTrdQty;
        public long CuTrdQty { get { return _CuTrdQty; } set { _CuTrdQty = value; } }

        private int _intFiller1;
        public int IntFiller1 { get { return _intFiller1; } set { _intFiller1 = value; } }
        
        /// <summary>
        /// FundManageID here, FundManager on the trade status types and FundManagerId on
        /// SplitInstructionDetailsUMSGrp are differently named int properties. Code that maps
        /// between these types has to pair them by hand.
        /// </summary>
        private int _fundManageID;
        public int FundManageID { get { return _fundManageID; } set { _fundManageID = value; } }
        
        private short _shortFiller1;
        public short ShortFiller1 { get { return _shortFiller1; } set { _shortFiller1 = value; } }
        
        private short _shortFiller2;
        public short ShortFiller2 { get { return _shortFiller2; } set { _shortFiller2 = value; } }
        
        private short _cAClass;
        public short CAClass { get { return _cAClass; } set { _cAClass = value; } }

        private short _filler1;
        public short Filler1 { get { return _filler1; } set { _filler1 = value; } }
        
        /// <summary>
        /// Everything from TransactionType down is a string. BuyOrSell and AUDFlag accept any text,
        /// null or empty, and the timestamps are kept as text, so no date parsing or format check
        /// happens when they are set.
        /// </summary>
        private string _transactionType;
        public string TransactionType { get { return _transactionType; } set { _transactionType = value; } }
     
        private string _buyOrSell;
        public string BuyOrSell { get { return _buyOrSell; } set { _buyOrSell = value; } }
    
        private string _aUDFlag;
        public string AUDFlag { get { return _aUDFlag; } set { _aUDFlag = value; } }
        
        private string _charFiller;
        public string CharFiller { get { return _charFiller; } set { _charFiller = value; } }
        
        private string _clientID;
        public string ClientID { get { return _clientID; } set { _clientID = value; } }
    
        private string _orderTimeStamp;
        public string OrderTimeStamp { get { return _orderTimeStamp; } set { _orderTimeStamp = value; } }
    
        private string _instructionTimeStamp;
        public string InstructionTimeStamp { get { return _instructionTimeStamp; } set { _instructionTimeStamp = value; } }
    
        private string _remarks;
        public string Remarks { get { return _remarks; } set { _remarks = value; } }

        private string _GeneratedFrom;
        public string GeneratedFrom { get { return _GeneratedFrom; } set { _GeneratedFrom = value; } }

        /// <summary>
        /// The public name IncrAvgValue is backed by _IncrAvgValuestr, so searching for the field
        /// name and for the property name gives different hits. It holds text, unlike the numeric
        /// value fields above.
        /// </summary>
        private string _IncrAvgValuestr;
        public string IncrAvgValue { get { return _IncrAvgValuestr; } set { _IncrAvgValuestr = value; } }

        private string _OTFiller;
        public string OTFiller { get { return _OTFiller; } set { _OTFiller = value; } }
    }
    #endregion

    #region EIRp - OTPP Response from BackOffice
    /// <summary>
    /// Has the same seven members as EOtherTerminalOrderResponse, with filler, timestamp and reply
    /// text all strings.
    /// </summary>
    public class EOtherTerminalPositionResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        public int ReplyCode { get { return _replyCode; } set { _replyCode = value; } }

        private int _parentInstructionID;
        public int ParentInstructionID { get { return _parentInstructionID; } set { _parentInstructionID = value; } }

        private int _splitInstructionID;
        public int SplitInstructionID { get { return _splitInstructionID; } set { _splitInstructionID = value; } }

        private string _filler1;
        public string Filler1 { get { return _filler1; } set { _filler1 = value; } }

        private string _filler2;
        public string Filler2 { get { return _filler2; } set { _filler2 = value; } }

        private string _instructionTimeStamp;
        public string InstructionTimeStamp { get { return _instructionTimeStamp; } set { _instructionTimeStamp = value; } }

        private string _replyText;
        public string ReplyText { get { return _replyText; } set { _replyText = value; } }
    }

    /// <summary>
    /// Uses SplitID rather than SplitInstructionID and holds the trade times as strings.
    /// FirstLastTrade and IsOnline are ints, not bools, so any integer is accepted and zero is
    /// their default.
    /// </summary>
    public class FirstLastTradeStatusRequest : EInstitutionInstructionBaseRequest
    {
        private int _splitID;
        public int SplitID { get { return _splitID; } set { _splitID = value; } }

        private string _firstTradeTime;
        public string FirstTradeTime { get { return _firstTradeTime; } set { _firstTradeTime = value; } }

        private string _lastTradeTime;
        public string LastTradeTime { get { return _lastTradeTime; } set { _lastTradeTime = value; } }

        private string _filler;
        public string Filler { get { return _filler; } set { _filler = value; } }

        private int _FundManager;
        public int FundManager { get { return _FundManager; } set { _FundManager = value; } }

        private int _FirstLastTrade;
        public int FirstLastTrade { get { return _FirstLastTrade; } set { _FirstLastTrade = value; } }

        private int _IsOnline;
        public int IsOnline { get { return _IsOnline; } set { _IsOnline = value; } }
    }

    /// <summary>
    /// Declares exactly the same seven members as FirstLastTradeStatusRequest but on the reply
    /// base, so neither can be assigned to the other. Filling one from the other means copying
    /// SplitID, both times, Filler, FundManager, FirstLastTrade and IsOnline one by one.
    /// </summary>
    public class FirstLastTradeStatusUMS : EInstitutionInstructionBaseReply
    {
        private int _splitID;
        public int SplitID { get { return _splitID; } set { _splitID = value; } }

        private string _firstTradeTime;
        public string FirstTradeTime { get { return _firstTradeTime; } set { _firstTradeTime = value; } }

        private string _lastTradeTime;
        public string LastTradeTime { get { return _lastTradeTime; } set { _lastTradeTime = value; } }

        private string _filler;
        public string Filler { get { return _filler; } set { _filler = value; } }

        private int _FundManager;
        public int FundManager { get { return _FundManager; } set { _FundManager = value; } }

        private int _FirstLastTrade;
        public int FirstLastTrade { get { return _FirstLastTrade; } set { _FirstLastTrade = value; } }

        private int _IsOnline;
        public int IsOnline { get { return _IsOnline; } set { _IsOnline = value; } }
    }
    #endregion

    #region EOpdr - OTP - PD Request from FE
    /// <summary>
    /// Starts with an int Filler1 and ends with a short Filler2; both default to zero like every
    /// other numeric member here.
    /// </summary>
    public class EOtherTerminalOrderPDRequest : EInstitutionInstructionBaseRequest
    {
        private int _filler1;
        public int Filler1 { get { return _filler1; } set { _filler1 = value; } }

        private int _parentInstructionID;
        public int ParentInstructionID { get { return _parentInstructionID; } set { _parentInstructionID = value; } }

        private int _splitInstructionID;
        public int SplitInstructionID { get { return _splitInstructionID; } set { _splitInstructionID = value; } }
        
        /// <summary>
        /// PDType is a short with no enum or check in this class, so any value from -32,768 to
        /// 32,767 is stored as given.
        /// </summary>
        private short _pDType;
        public short PDType { get { return _pDType; } set { _pDType = value; } }

        private short _filler2;
        public short Filler2 { get { return _filler2; } set { _filler2 = value; } }
    }
    #endregion

    #region EIPDr - OTP - PD Response from BackOffice
    /// <summary>
    /// Repeats the seven members of the other two response types in this namespace.
    /// </summary>
    public class EOtherTerminalOrderPDResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        public int ReplyCode { get { return _replyCode; } set { _replyCode = value; } }

        private int _parentInstructionID;
        public int ParentInstructionID { get { return _parentInstructionID; } set { _parentInstructionID = value; } }

        private int _splitInstructionID;
        public int SplitInstructionID { get { return _splitInstructionID; } set { _splitInstructionID = value; } }

        private string _filler1;
        public string Filler1 { get { return _filler1; } set { _filler1 = value; } }

        private string _filler2;
        public string Filler2 { get { return _filler2; } set { _filler2 = value; } }

        private string _instructionTimeStamp;
        public string InstructionTimeStamp { get { return _instructionTimeStamp; } set { _instructionTimeStamp = value; } }

        private string _replyText;
        public string ReplyText { get { return _replyText; } set { _replyText = value; } }
    }
    #endregion

    #region EOpdr - OTP - PD Response from BackOffice
    /// <summary>
    /// Carries a count and a list instead of fixed fields for each entry. The element type is
    /// object, so entries of any type can be added, and readers must cast each one back; an
    /// explicit cast to the wrong type throws InvalidCastException.
    /// </summary>
    public class EOtherTerminalOrderPDUMS : EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// NoOfRecords is stored apart from the list and nothing here keeps the two equal. For
        /// example, NoOfRecords 3 with a list of 2 entries is accepted, so readers should not
        /// assume one matches the other.
        /// </summary>
        private short _noOfRecords;
        public short NoOfRecords { get { return _noOfRecords; } set { _noOfRecords = value; } }

        private short _filler;
        public short Filler { get { return _filler; } set { _filler = value; } }

        /// <summary>
        /// The list starts as null, not empty, so calling Count or Add on
        /// EOtherTerminalOrderPDUMSRepeat before it is assigned throws NullReferenceException.
        /// </summary>
        private System.Collections.Generic.List<object> _eOtherTerminalOrderPDUMSRepeat;
        public System.Collections.Generic.List<object> EOtherTerminalOrderPDUMSRepeat { get { return _eOtherTerminalOrderPDUMSRepeat; } set { _eOtherTerminalOrderPDUMSRepeat = value; } }
    }
    #endregion
}
