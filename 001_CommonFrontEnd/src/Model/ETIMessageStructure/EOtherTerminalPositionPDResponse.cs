/*
 * Data holders for a position request's reply messages. The response returns a reply code and
 * text, echoes the parent and split instruction IDs, and carries a time stamp and two string
 * fillers. The UMS reply carries a short record count and an untyped list, and the repeat entry
 * describes one position record. Properties only store and return values, with no checks. The
 * repeat entry has the same properties as EOnlineOtherTerminalPositionRepeat, except that
 * FundManageID replaces IntFiller2.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EOtherTerminalPositionPDResponse : EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// ReplyCode and ReplyText are independent, so a reply code can be set while the text stays
        /// null.
        /// </summary>
        private int _replyCode;
        private int _parentInstructionID;
        private int _splitInstructionID;
        /// <summary>
        /// Unlike the request, whose fillers are int and short, this response's two fillers are
        /// strings.
        /// </summary>
        private string _filler1;
        private string _filler2;
        private string _instructionTimeStamp;
        private string _replyText;

        public int ReplyCode { get => _replyCode; set => _replyCode = value; }
        public int ParentInstructionID { get => _parentInstructionID; set => _parentInstructionID = value; }
        public int SplitInstructionID { get => _splitInstructionID; set => _splitInstructionID = value; }
        public string Filler1 { get => _filler1; set => _filler1 = value; }
        public string Filler2 { get => _filler2; set => _filler2 = value; }
        public string InstructionTimeStamp { get => _instructionTimeStamp; set => _instructionTimeStamp = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
    }

    /// <summary>
    /// NoOfRecords is a short, at most 32,767, and is not checked against the list's Count; a count
    /// of 40,000 cast to short would read as -25,536.
    /// </summary>
    public class EOtherTerminalPositionPDUMS : EInstitutionInstructionBaseReply
    {
        private short _noOfRecords;
        private short _filler;
        /// <summary>
        /// List elements are typed object, so nothing restricts them to
        /// EOtherTerminalPositionPDUMSRepeat, and each must be cast when read.
        /// </summary>
        private System.Collections.Generic.List<Object> _eOtherTerminalPositionPDUMSRepeat;

        public short NoOfRecords { get => _noOfRecords; set => _noOfRecords = value; }
        public short Filler { get => _filler; set => _filler = value; }
        public System.Collections.Generic.List<object> EOtherTerminalPositionPDUMSRepeat { get => _eOtherTerminalPositionPDUMSRepeat; set => _eOtherTerminalPositionPDUMSRepeat = value; }
    }

    /// <summary>
    /// Has no base type, unlike the other three types in this file.
    /// </summary>
    public class EOtherTerminalPositionPDUMSRepeat
    {
        private int _splitInstructionID;
        private int _parentInstructionID;
        private int _scripCode;
        /// <summary>
        /// TradeID and AvgRate are int, limited to 2,147,483,647, while TransactionID and the
        /// quantities, values and volumes below are long.
        /// </summary>
        private int _tradeID;
        private int _avgRate;
        private int _IntFiller;
        private int _transactionTag;
        private int _custCode;
        private int _instMember;
        private int _instTrader;
        private int _boltMember;
        private int _boltTrader;
        private int _uniqueIdentifierID;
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
        /// <summary>
        /// FundManageID sits where EOnlineOtherTerminalPositionRepeat has IntFiller2, so code that
        /// maps between the two types must handle this one field differently.
        /// </summary>
        private int _fundManageID;
        private short _shortFiller1;
        private short _shortFiller2;
        private short _cAClass;
        private short _filler1;
        /// <summary>
        /// Transaction type, side, flags, client ID and both time stamps are plain strings with no
        /// format check, so comparing time stamps needs parsing by the caller.
        /// </summary>
        private string _transactionType;
        private string _buyOrSell;
        private string _aUDFlag;
        private string _charFiller;
        private string _clientID;
        private string _orderTimeStamp;
        private string _instructionTimeStamp;
        private string _remarks;
        /// <summary>
        /// Exposed through the IncrAvgValue property; it is text, whereas IncrementalValue is a
        /// long.
        /// </summary>
        private string _IncrAvgValuestr;
        private string _generatedFrom;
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
        public int FundManageID { get => _fundManageID; set => _fundManageID = value; }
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
        public string IncrAvgValue { get => _IncrAvgValuestr; set => _IncrAvgValuestr = value; }
        public string GeneratedFrom { get => _generatedFrom; set => _generatedFrom = value; }
        public string OTFiller { get => _OTFiller; set => _OTFiller = value; }
    }
}
