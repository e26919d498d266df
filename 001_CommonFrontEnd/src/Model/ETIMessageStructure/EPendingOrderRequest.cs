/*
 * Holds the pending order exchange as three data classes. EPendingOrderRequest carries the tag,
 * auction number and notice number that are sent out, EPendingOrderReply holds the reply code and
 * tag, and EPendingOrderUMS holds a record count with an untyped list of order detail items. All
 * properties store and return their values unchanged.
 */
using System;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EPendingOrderRequest : EAuctionOrderBaseRequest
    {
        private int _msgTag_l;
        private short _auctionNo_s;
        private string _noticeNo_c;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        public short AuctionNo_s
        {
            get { return _auctionNo_s; }
            set { _auctionNo_s = value; }
        }

        public string NoticeNo_c
        {
            get { return _noticeNo_c; }
            set { _noticeNo_c = value; }
        }
    }

    public class EPendingOrderReply : EAuctionOrderBaseReply
    {
        private short _replyCode_s;
        private int _msgTag_l;


        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
    }

    public class EPendingOrderUMS : EAuctionOrderBaseReply
    {
        private int _NoOfRecs_l;
        private int _msgTag_l;
        /// <summary>
        /// Null until assigned, with items typed as Object. NoOfRecs_l is kept separately, so
        /// matching it with the list's Count is up to the caller.
        /// </summary>
        private System.Collections.Generic.List<Object> _lstEAUCORDERDETAILS;

        public int NoOfRecs_l
        {
            get { return _NoOfRecs_l; }
            set { _NoOfRecs_l = value; }
        }

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        public System.Collections.Generic.List<Object> lstEAUCORDERDETAILS
        {
            get { return _lstEAUCORDERDETAILS; }
            set { _lstEAUCORDERDETAILS = value; }
        }
    }
}
