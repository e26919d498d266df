/*
 * Carries a reply on EInstitutionInstructionBaseReply with a reply code, parent and split
 * instruction IDs, two string fillers, a timestamp string and reply text. Three other reply types
 * in this folder have this exact shape, yet no common type ties them, so handling code must name
 * each type or copy the fields one by one.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteTraderTradeResponse : EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// ReplyCode accepts any int, and no codes are defined here.
        /// </summary>
        private int _replyCode;
        public int ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }
        private int _parentInstructionID;

        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set { _parentInstructionID = value; }
        }
        private int _splitInstructionID;

        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set { _splitInstructionID = value; }
        }
        private string _filler1;

        public string Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }
        private string _filler2;

        public string Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
        private string _instructionTimeStamp;

        public string InstructionTimeStamp
        {
            get { return _instructionTimeStamp; }
            set { _instructionTimeStamp = value; }
        }
        private string _replyText;

        public string ReplyText
        {
            get { return _replyText; }
            set { _replyText = value; }
        }
    }
}
