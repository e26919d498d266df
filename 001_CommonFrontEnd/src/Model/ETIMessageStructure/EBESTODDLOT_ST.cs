/*
 * Plain holders for odd-lot data. EBESTODDLOT_ST carries one order's id, quantity and rate, and it
 * is the element type of the list inside EBESTODDLOTUMS. The two grab-reply classes add a message
 * tag, a reply code and reply text to whatever EorderBaseReply holds. None of these types
 * validates or converts anything: each property just stores and returns its backing field.
 */
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EBESTODDLOT_ST
    {
        private long _OrderId_l;

        public long OrderId_l
        {
            get { return _OrderId_l; }
            set { _OrderId_l = value; }
        }

        private int _qty_l;

        public int Qty_l
        {
            get { return _qty_l; }
            set { _qty_l = value; }
        }

        private int _rate_l;

        public int Rate_l
        {
            get { return _rate_l; }
            set { _rate_l = value; }
        }
    }

    /// <summary>
    /// EOddLotSellGrabReply below has exactly these three members, so the buy and sell replies
    /// differ only by type. A handler that must tell them apart has to go by the class, not by the
    /// fields.
    /// </summary>
    public class EOddLotGrabReply : EorderBaseReply
    {
        private int _msgTag_l;
        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        private short _replyCode_s;
        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }
    }

    public class EOddLotSellGrabReply : EorderBaseReply
    {
        private int _msgTag_l;
        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        private short _replyCode_s;
        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }
    }
}
