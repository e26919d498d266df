
/*
 * Holds a reply to a parent instruction on top of EInstitutionInstructionBaseReply: a reply code,
 * parent and split instruction IDs, two filler strings, a time stamp string and reply text.
 * Properties are plain get/set pairs and the empty constructor sets nothing, so an unfilled reply
 * reads ReplyCode 0 with null strings.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteParentInstructionResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        /// <summary>
        /// The IDs are ints like those in the request classes, so a reply can be matched to its
        /// request by direct comparison.
        /// </summary>
        private int _parentInstructionID;
        private int _splitInstructionID;
        private string _filler1;
        private string _filler2;
        private string _instructionTimeStamp;
        private string _replyText;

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
        public EInstituteParentInstructionResponse()
        {

        }
    
    }
}
