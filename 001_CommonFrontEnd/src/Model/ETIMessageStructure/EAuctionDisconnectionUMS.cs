/*
 * Holds a disconnection message as four plain properties. It derives from EAuctionOrderBaseReply,
 * so it can be handled as that base type like the other auction replies. Nothing is validated on
 * assignment.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EAuctionDisconnectionUMS : EAuctionOrderBaseReply
    {
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        private short _ReplyCode_s;

        public short ReplyCode_s
        {
            get { return _ReplyCode_s; }
            set { _ReplyCode_s = value; }
        }
        /// <summary>
        /// Session_l is stored as a short, so its range is -32768 to 32767.
        /// </summary>
        private short _session_l;

        public short Session_l
        {
            get { return _session_l; }
            set { _session_l = value; }
        }
        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }

    }
}
