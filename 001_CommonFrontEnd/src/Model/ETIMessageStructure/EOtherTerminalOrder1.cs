/*
 * Defines a request and a response message type as mutable property bags; each property reads and
 * writes one private backing field with no checks, conversion or side effects. The request carries
 * instruction identifiers, scrip, price and quantity figures, string flags and free text. The
 * response carries a reply code, the two instruction identifiers, a timestamp and reply text.
 * Neither class has constructors or methods, so properties may be set in any order, numeric
 * members start at zero, and string members start as null until assigned.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    #region EOre - OTPO Request structure 
    /// <summary>
    /// Inherits whatever EInstitutionInstructionBaseRequest declares; only the members below are
    /// added here.
    /// </summary>
    public class EOtherTerminalOrderRequest : EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// NoOfRecords is a short, so it holds -32,768 to 32,767; assigning an int needs an
        /// explicit cast, and an unchecked cast wraps, so (short)40000 gives -25,536.
        /// </summary>
        private short _noOfRecords;
        public short NoOfRecords { get { return _noOfRecords; } set { _noOfRecords = value; } }

        private short _filler;
        public short Filler { get { return _filler; } set { _filler = value; } }

        private int _parentInstructionID;
        public int ParentInstructionID { get { return _parentInstructionID; } set { _parentInstructionID = value; } }

        private int _splitInstructionID;
        public int SplitInstructionID { get { return _splitInstructionID; } set { _splitInstructionID = value; } }
        
        private int _scripCode;
        public int ScripCode { get { return _scripCode; } set { _scripCode = value; } }
        
        private int _disclosedQuantity;
        public int DisclosedQuantity { get { return _disclosedQuantity; } set { _disclosedQuantity = value; } }
        
        /// <summary>
        /// The class records no scale or unit for Price, and the setter stores the int exactly as
        /// given.
        /// </summary>
        private int _price;
        public int Price { get { return _price; } set { _price = value; } }
        
        private int _intFiller1;
        public int IntFiller1 { get { return _intFiller1; } set { _intFiller1 = value; } }
        
        private int _intFiller2;
        public int IntFiller2 { get { return _intFiller2; } set { _intFiller2 = value; } }
        
        private short _shortFiller1;
        public short ShortFiller1 { get { return _shortFiller1; } set { _shortFiller1 = value; } }
        
        private short _shortFiller2;
        public short ShortFiller2{ get { return _shortFiller2; } set { _shortFiller2 = value; } }
        
        /// <summary>
        /// The quantities from here on are long rather than int, so they can exceed 2,147,483,647;
        /// copying one into an int such as DisclosedQuantity needs an explicit cast that can drop
        /// the high bits.
        /// </summary>
        private long _quantity;
        public long Quantity { get { return _quantity; } set { _quantity = value; } }
        
        private long _increamentalQuantity;
        public long IncreamentalQuantity { get { return _increamentalQuantity; } set { _increamentalQuantity = value; } }
        
        private long _acceptedQuantity;
        public long AcceptedQuantity { get { return _acceptedQuantity; } set { _acceptedQuantity = value; } }
        
        private long _deletedQuantity;
        public long DeletedQuantity { get { return _deletedQuantity; } set { _deletedQuantity = value; } }
        
        private long _tradedQuantity;
        public long TradedQuantity{ get { return _tradedQuantity; } set { _tradedQuantity = value; } }
        
        private long _MarketVolOT;
        public long MarketVolOT { get { return _MarketVolOT; } set { _MarketVolOT = value; } }

        private long _IncrMarketVolOT;
        public long IncrMarketVolOT { get { return _IncrMarketVolOT; } set { _IncrMarketVolOT = value; } }

        /// <summary>
        /// The flags and texts from here on are strings, not bool or char, so the setter accepts
        /// any text, including null or empty, and nothing restricts them to one character or a
        /// fixed set of values.
        /// </summary>
        private string _isOnlineUMS;
        public string IsOnlineUMS { get { return _isOnlineUMS; } set { _isOnlineUMS = value; } }
        
        private string _buyOrSell;
        public string BuyOrSell { get { return _buyOrSell; } set { _buyOrSell = value; } }
        
        private string _aUDFlag;
        public string AUDFlag { get { return _aUDFlag; } set { _aUDFlag = value; } }
        
        private string _isManualInstruction;
        public string IsManualInstruction { get { return _isManualInstruction; } set { _isManualInstruction = value; } }
        
        private string _terminalName;
        public string TerminalName { get { return _terminalName; } set { _terminalName = value; } }

        private string _instruction;
        public string Instruction { get { return _instruction; } set { _instruction = value; } }

        private string _replyText;
        public string ReplyText { get { return _replyText; } set { _replyText = value; } }

        private string _filler4;
        public string Filler4 { get { return _filler4; } set { _filler4 = value; } }

        private string _instructionTimeStamp;
        public string InstructionTimeStamp { get { return _instructionTimeStamp; } set { _instructionTimeStamp = value; } }

        private string _instructionStatus;
        public string InstructionStatus { get { return _instructionStatus; } set { _instructionStatus = value; } }
        
        private string _charFiller1;
        public string CharFiller1 { get { return _charFiller1; } set { _charFiller1 = value; } }
        
        private string _charFiller2;
        public string CharFiller2 { get { return _charFiller2; } set { _charFiller2 = value; } }
        
        private string _reason2;
        public string Reason2 { get { return _reason2; } set { _reason2 = value; } }
    }
    #endregion

    #region EIR - OTPO Response from BackOffice
    /// <summary>
    /// Has the same members as EOtherTerminalPositionResponse and EOtherTerminalOrderPDResponse,
    /// but the three are distinct sibling types under EInstitutionInstructionBaseReply. A value of
    /// one cannot be cast to another and must be copied member by member.
    /// </summary>
    public class EOtherTerminalOrderResponse : EInstitutionInstructionBaseReply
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
}
