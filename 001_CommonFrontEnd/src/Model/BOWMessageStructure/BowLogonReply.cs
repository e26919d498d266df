/*
 * Carries the logon result: an overall reply code, separate codes for HTTP, order and broadcast, a
 * session key, a message and a password-change code.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowLogonReply
    {
        public int ReplyCode { get; set; }
        public int ReplyCodeHttp { get; set; }
        public int ReplyCodeOrder { get; set; }
        public int ReplyCodeBcast { get; set; }
        public string SessionKey { get; set; }
        public string ReplyMsg { get; set; }
        public int PasswordChangeCode { get; set;}

    }
}
