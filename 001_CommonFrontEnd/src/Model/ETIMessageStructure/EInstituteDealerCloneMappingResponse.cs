/*
 * Reply to a clone-mapping request, holding just an int reply code and reply text.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteDealerCloneMappingResponse : EInstitutionInstructionBaseReply
    {
        private int _ReplyCode;
        private string _ReplyText;

        public int ReplyCode { get => _ReplyCode; set => _ReplyCode = value; }
        public string ReplyText { get => _ReplyText; set => _ReplyText = value; }
    }
}
