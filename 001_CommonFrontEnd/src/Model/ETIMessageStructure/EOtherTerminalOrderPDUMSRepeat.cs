/*
 * Holds one entry of an order-related UMS record set: parent and split instruction IDs, scrip
 * code, disclosed quantity and price, a group of quantity totals, side and flag strings, terminal
 * name, instruction text, reply text, status and time stamp. It has no base type and no logic, and
 * each property returns what it was given. Unset numbers read as 0 and unset strings as null.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EOtherTerminalOrderPDUMSRepeat
    {
        private int _parentInstructionID;
        private int _splitInstructionID;
        private int _scripCode;
        /// <summary>
        /// DisclosedQuantity is an int while Quantity and the other quantities below are long, so a
        /// disclosed value above 2,147,483,647 cannot be stored even where Quantity could hold it.
        /// </summary>
        private int _disclosedQuantity;
        /// <summary>
        /// Price is an int, so it holds only whole numbers; a fractional price cannot be stored in
        /// it as given.
        /// </summary>
        private int _price;
        private int _intFiller1;
        private int _intFiller2;
        private short _shortFiller1;
        private short _shortFiller2;
        /// <summary>
        /// Quantity and the accepted, deleted and traded quantities are separate longs, and nothing
        /// here keeps them consistent: accepted 100 with traded 150 would be stored as given.
        /// </summary>
        private long _quantity;
        private long _increamentalQuantity;
        private long _acceptedQuantity;
        private long _deletedQuantity;
        private long _tradedQuantity;
        private long _MarketVolOT;
        private long _IncrMarketVolOT;
        /// <summary>
        /// IsOnlineUMS and IsManualInstruction are strings rather than bool, so any text, including
        /// null, is accepted.
        /// </summary>
        private string _isOnlineUMS;
        private string _buyOrSell;
        private string _aUDFlag;
        private string _isManualInstruction;
        private string _terminalName;
        private string _instruction;
        private string _replyText;
        private string _filler4;
        /// <summary>
        /// The instruction time stamp and status are strings with no format or value check.
        /// </summary>
        private string _instructionTimeStamp;
        private string _instructionStatus;
        private string _charFiller1;
        private string _charFiller2;
        private string _reason2;

        public int ParentInstructionID { get => _parentInstructionID; set => _parentInstructionID = value; }
        public int SplitInstructionID { get => _splitInstructionID; set => _splitInstructionID = value; }
        public int ScripCode { get => _scripCode; set => _scripCode = value; }
        public int DisclosedQuantity { get => _disclosedQuantity; set => _disclosedQuantity = value; }
        public int Price { get => _price; set => _price = value; }
        public int IntFiller1 { get => _intFiller1; set => _intFiller1 = value; }
        public int IntFiller2 { get => _intFiller2; set => _intFiller2 = value; }
        public short ShortFiller1 { get => _shortFiller1; set => _shortFiller1 = value; }
        public short ShortFiller2 { get => _shortFiller2; set => _shortFiller2 = value; }
        public long Quantity { get => _quantity; set => _quantity = value; }
        public long IncreamentalQuantity { get => _increamentalQuantity; set => _increamentalQuantity = value; }
        public long AcceptedQuantity { get => _acceptedQuantity; set => _acceptedQuantity = value; }
        public long DeletedQuantity { get => _deletedQuantity; set => _deletedQuantity = value; }
        public long TradedQuantity { get => _tradedQuantity; set => _tradedQuantity = value; }
        public long MarketVolOT { get => _MarketVolOT; set => _MarketVolOT = value; }
        public long IncrMarketVolOT { get => _IncrMarketVolOT; set => _IncrMarketVolOT = value; }
        public string IsOnlineUMS { get => _isOnlineUMS; set => _isOnlineUMS = value; }
        public string BuyOrSell { get => _buyOrSell; set => _buyOrSell = value; }
        public string AUDFlag { get => _aUDFlag; set => _aUDFlag = value; }
        public string IsManualInstruction { get => _isManualInstruction; set => _isManualInstruction = value; }
        public string TerminalName { get => _terminalName; set => _terminalName = value; }
        public string Instruction { get => _instruction; set => _instruction = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
        public string Filler4 { get => _filler4; set => _filler4 = value; }
        public string InstructionTimeStamp { get => _instructionTimeStamp; set => _instructionTimeStamp = value; }
        public string InstructionStatus { get => _instructionStatus; set => _instructionStatus = value; }
        public string CharFiller1 { get => _charFiller1; set => _charFiller1 = value; }
        public string CharFiller2 { get => _charFiller2; set => _charFiller2 = value; }
        public string Reason2 { get => _reason2; set => _reason2 = value; }
    }
}
