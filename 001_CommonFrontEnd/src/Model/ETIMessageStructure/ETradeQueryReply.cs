/*
 * Holds a reply to a trade query as four plain properties, and derives from
 * EAuctionOrderBaseReply. Unlike the order replies, it carries no timestamp or transaction id. It
 * has only the message tag, the reply code, a short filler and the reply text, none of which is
 * validated.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ETradeQueryReply : EAuctionOrderBaseReply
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
        private short _filler_s;

        public short Filler_s
        {
            get { return _filler_s; }
            set { _filler_s = value; }
        }
        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }
      
        

       

    }
}
