/*
 * Carries the values for a delete-order request as plain properties, and derives from
 * EAuctionOrderBaseRequest. No value is checked when it is set.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EDeleteOrderRequest : EAuctionOrderBaseRequest
    {
        
        /// <summary>
        /// Unlike the add and update requests, this type has a MsgType_l field alongside MsgTag_l.
        /// The two are separate ints and neither is derived from the other.
        /// </summary>
        private int _msgType_l;

        public int MsgType_l
        {
            get { return _msgType_l; }
            set { _msgType_l = value; }
        }
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        private int _xActionId_l;

        public int XActionId_l
        {
            get { return _xActionId_l; }
            set { _xActionId_l = value; }
        }

        private string _noticeNo_ca;

        public string NoticeNo_ca
        {
            get { return _noticeNo_ca; }
            set { _noticeNo_ca = value; }
        }

       

    }
}
