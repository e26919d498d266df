/*
 * Data holders for an online position update. It has a reply that carries a short record count and
 * an untyped list, and a repeat entry for one position record with instruction IDs, scrip code,
 * trade and transaction identifiers, quantities, values, market volumes, member and trader
 * numbers, client ID and time stamps. Properties only store and return values, with no checks
 * between them, and numbers default to 0 and strings and the list to null until set.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EOnlineOtherTerminalPosition : EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// The count is a short, so it holds at most 32,767. It is not derived from or checked
        /// against the list's Count, so the two can disagree.
        /// </summary>
        private short _noOfRecords;
        private short _filler;
        /// <summary>
        /// Elements are typed as object, so a reader must cast each one, and nothing restricts them
        /// to EOnlineOtherTerminalPositionRepeat.
        /// </summary>
        private System.Collections.Generic.List<object> _eOnlineOtherTerminalPositionRepeat;

        public short NoOfRecords { get => _noOfRecords; set => _noOfRecords = value; }
        public short Filler { get => _filler; set => _filler = value; }
        public System.Collections.Generic.List<object> EOnlineOtherTerminalPositionRepeat { get => _eOnlineOtherTerminalPositionRepeat; set => _eOnlineOtherTerminalPositionRepeat = value; }
    }

    /// <summary>
    /// Has the same properties as EOtherTerminalPositionPDUMSRepeat except that this type has
    /// IntFiller2 where the other has FundManageID. The two are unrelated types, so one cannot be
    /// cast to the other.
    /// </summary>
    public class EOnlineOtherTerminalPositionRepeat
    {
        private int _splitInstructionID;
        private int _parentInstructionID;
        private int _scripCode;
        private int _tradeID;
        /// <summary>
        /// AvgRate is an int while the quantity and value fields are long, so a rate above
        /// 2,147,483,647 cannot be stored.
        /// </summary>
        private int _avgRate;
        private int _IntFiller;
        private int _transactionTag;
        private int _custCode;
        private int _instMember;
        private int _instTrader;
        private int _boltMember;
        private int _boltTrader;
        private int _uniqueIdentifierID;
        /// <summary>
        /// TransactionID and the quantity, value and volume fields that follow are long, with a
        /// range up to 9,223,372,036,854,775,807.
        /// </summary>
        private long _transactionID;
        private long _incrementalQty;
        private long _qty;
        private long _tradeValue;
        private long _incrementalValue;
        private long _MarketVolOT;
        private long _OTPMarketVol;
        private long _IncrOTPMarketVol;
        private long _CuTrdQty;
        private int _intFiller1;
        private int _intFiller2;
        private short _shortFiller1;
        private short _shortFiller2;
        private short _cAClass;
        private short _filler1;
        /// <summary>
        /// Side, flag, client and time stamp values are all plain strings with no parsing or format
        /// check, so ordering or comparing time stamps needs parsing by the caller.
        /// </summary>
        private string _transactionType;
        private string _buyOrSell;
        private string _aUDFlag;
        private string _charFiller;
        private string _clientID;
        private string _orderTimeStamp;
        private string _instructionTimeStamp;
        private string _remarks;
        private string _generatedFrom;
        /// <summary>
        /// Exposed through the IncrAvgValue property; it holds text, unlike the numeric
        /// IncrementalValue.
        /// </summary>
        private string _IncrAvgValuestr;
        private string _OTFiller;

        public int SplitInstructionID { get => _splitInstructionID; set => _splitInstructionID = value; }
        public int ParentInstructionID { get => _parentInstructionID; set => _parentInstructionID = value; }
        public int ScripCode { get => _scripCode; set => _scripCode = value; }
        public int TradeID { get => _tradeID; set => _tradeID = value; }
        public int AvgRate { get => _avgRate; set => _avgRate = value; }
        public int IntFiller { get => _IntFiller; set => _IntFiller = value; }
        public int TransactionTag { get => _transactionTag; set => _transactionTag = value; }
        public int CustCode { get => _custCode; set => _custCode = value; }
        public int InstMember { get => _instMember; set => _instMember = value; }
        public int InstTrader { get => _instTrader; set => _instTrader = value; }
        public int BoltMember { get => _boltMember; set => _boltMember = value; }
        public int BoltTrader { get => _boltTrader; set => _boltTrader = value; }
        public int UniqueIdentifierID { get => _uniqueIdentifierID; set => _uniqueIdentifierID = value; }
        public long TransactionID { get => _transactionID; set => _transactionID = value; }
        public long IncrementalQty { get => _incrementalQty; set => _incrementalQty = value; }
        public long Qty { get => _qty; set => _qty = value; }
        public long TradeValue { get => _tradeValue; set => _tradeValue = value; }
        public long IncrementalValue { get => _incrementalValue; set => _incrementalValue = value; }
        public long MarketVolOT { get => _MarketVolOT; set => _MarketVolOT = value; }
        public long OTPMarketVol { get => _OTPMarketVol; set => _OTPMarketVol = value; }
        public long IncrOTPMarketVol { get => _IncrOTPMarketVol; set => _IncrOTPMarketVol = value; }
        public long CuTrdQty { get => _CuTrdQty; set => _CuTrdQty = value; }
        public int IntFiller1 { get => _intFiller1; set => _intFiller1 = value; }
        public int IntFiller2 { get => _intFiller2; set => _intFiller2 = value; }
        public short ShortFiller1 { get => _shortFiller1; set => _shortFiller1 = value; }
        public short ShortFiller2 { get => _shortFiller2; set => _shortFiller2 = value; }
        public short CAClass { get => _cAClass; set => _cAClass = value; }
        public short Filler1 { get => _filler1; set => _filler1 = value; }
        public string TransactionType { get => _transactionType; set => _transactionType = value; }
        public string BuyOrSell { get => _buyOrSell; set => _buyOrSell = value; }
        public string AUDFlag { get => _aUDFlag; set => _aUDFlag = value; }
        public string CharFiller { get => _charFiller; set => _charFiller = value; }
        public string ClientID { get => _clientID; set => _clientID = value; }
        public string OrderTimeStamp { get => _orderTimeStamp; set => _orderTimeStamp = value; }
        public string InstructionTimeStamp { get => _instructionTimeStamp; set => _instructionTimeStamp = value; }
        public string Remarks { get => _remarks; set => _remarks = value; }
        public string GeneratedFrom { get => _generatedFrom; set => _generatedFrom = value; }
        public string IncrAvgValue { get => _IncrAvgValuestr; set => _IncrAvgValuestr = value; }
        public string OTFiller { get => _OTFiller; set => _OTFiller = value; }
    }
}
