
/*
 * Holds a reply to a split instruction on top of EInstitutionInstructionBaseReply, field for field
 * the same as EInstituteSplitInstructionResponse: reply code, parent and split IDs, two fillers, a
 * time stamp and reply text. Properties store and return values unchanged.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ETraderSplitInstructionResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        private int _parentInstructionID;
        private int _splitInstructionID;
        private string _filler1;
        private string _filler2;
        private string _instructionTimeStamp;
        private string _replyText;

        /// <summary>
        /// ReplyCode is a plain int whose values are not defined here; 0 is both the default and a
        /// value a sender could set, so an unfilled reply cannot be told apart from one carrying 0.
        /// </summary>
        public int ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }
        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set { _parentInstructionID = value; }
        }
        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set { _splitInstructionID = value; }
        }
        public string Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }
        public string Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
        public string InstructionTimeStamp
        {
            get { return _instructionTimeStamp; }
            set { _instructionTimeStamp = value; }
        }
        public string ReplyText
        {
            get { return _replyText; }
            set { _replyText = value; }
        }
        public ETraderSplitInstructionResponse()
        {

        }
    

    }
}
