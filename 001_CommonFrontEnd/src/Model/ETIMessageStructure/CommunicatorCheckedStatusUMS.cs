/*
 * Holds a reply built on EInstitutionInstructionBaseReply, so it can be passed wherever that base
 * type is expected. It carries an integer reply code, two string fillers and a reply text, and
 * each property only stores and returns its field with no checks.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class CommunicatorCheckedStatusUMS : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        public int ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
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
        private string _replyText;
        public string ReplyText
        {
            get { return _replyText; }
            set { _replyText = value; }
        }
    }
}
