/*
 * Carries a reply on EInstitutionInstructionBaseReply holding a reply code, parent and split
 * instruction IDs, two string fillers, a timestamp string and reply text. All of them are plain
 * stored values with no checks.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstitutePersonalDownloadSplitInstructionResponse : EInstitutionInstructionBaseReply
    {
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
        /// <summary>
        /// InstructionTimeStamp is a string rather than a DateTime, so no format is enforced.
        /// Consumers must parse it and handle null, which is its value until assigned.
        /// </summary>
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
