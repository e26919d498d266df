/*
 * Holds the reply to an institution password change: an int reply code, reply text, a
 * ResetPassword string and one filler string, all added to the shared reply base as plain
 * properties with no checks.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EChangePWDINSTResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        private string _resetPassword;
        private string _filler2;
        private string _replyText;

        public int ReplyCode { get { return _replyCode; } set { _replyCode = value; } }

        public string ResetPassword { get { return _resetPassword; } set { _resetPassword = value; } }

        public string Filler2 { get { return _filler2; } set { _filler2 = value; } }

        public string ReplyText { get { return _replyText; } set { _replyText = value; } }

    }

}
