/*
 * Carries a trader password reset request, which names the target trader and the new password, and
 * a reply of a short code and text.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ETraderPwdResetRequest : EBaseRequest
    {
        /// <summary>
        /// This is uint, as EUserRegistrationRequest.TraderID is, so ids copy between them without
        /// a cast.
        /// </summary>
        private uint _reqTraderId;

        private string _password;

        public uint ReqTraderId
        {
            get { return _reqTraderId; }
            set { _reqTraderId = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }

    public class ETraderPwdResetReply : EBaseReply
    {
        private short _replyCode;
        private string _replyMsg;

        public short ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }

        public string ReplyMsg
        {
            get { return _replyMsg; }
            set { _replyMsg = value; }
        }
    }
}
