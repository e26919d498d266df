/*
 * Holds the fields of an auction market information request and of its reply as plain properties.
 * Each getter returns its backing field and each setter stores the value unchanged, with no checks
 * or conversions. A caller fills EAuctionMarketInfoRequest before sending, and a received reply is
 * read out of EAuctionMarketInfoReply, whose repeating part sits in an untyped list named after
 * EBESTOFFERRATE. Both message classes derive from EBaseRequest, so whatever that base declares
 * travels with the request and the reply alike.
 */
using System;
using System.Collections.Generic;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EAuctionMarketInfoRequest : EBaseRequest
    {
        /// <summary>
        /// A short caps the scrip count at 32767. The setter accepts any short, including zero or
        /// negatives, and nothing here ties the count to ScripCodes_la.
        /// </summary>
        private short _noOfScrips_s;
        private short _filler_s;
        private int _scripCodes_la;
        private int _msgTag_l;

        public short NoOfScrips_s
        {
            get { return _noOfScrips_s; }
            set { _noOfScrips_s = value; }
        }

        public short Filler_s
        {
            get { return _filler_s; }
            set { _filler_s = value; }
        }

        /// <summary>
        /// Declared as a single int, so one request object stores exactly one scrip code value.
        /// </summary>
        public int ScripCodes_la
        {
            get { return _scripCodes_la; }
            set { _scripCodes_la = value; }
        }

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
    }

    public class EAuctionMarketInfoReply : EBaseRequest
    {
        private short _replyCode_s;
        private short _noOfRecs_s;
        private string _replyText_ca;
        private int _msgTag_l;
        private short _auctionNo_s;
        private short _filler_s;
        private string _noticeNo_ca;
        private string _filler_ca;
        private int _scripCode_l;
        private int _cutOffCMP_l;
        private int _aucQty_l;
        private int _ceilPrice_l;
        private int _floorPrice_l;
        private int _cutOffRate_l;
        private int _lTradePrice_l;
        /// <summary>
        /// Cumulative quantity is Int64 while AucQty_l is int. A total such as 3,000,000,000 fits
        /// here, but it would overflow the int auction quantity field, whose maximum is
        /// 2,147,483,647.
        /// </summary>
        private Int64 _cummQty_l;
        /// <summary>
        /// There is no initializer, so the list is null until a caller assigns one. NoOfRecs_s is
        /// stored separately and nothing here keeps it equal to the list's Count. Items are Object,
        /// so readers must cast each one.
        /// </summary>
        private System.Collections.Generic.List<Object> _lstBESTOFFERRATE;

        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        public short NoOfRecs_s
        {
            get { return _noOfRecs_s; }
            set { _noOfRecs_s = value; }
        }

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }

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

        public short Filler_s
        {
            get { return _filler_s; }
            set { _filler_s = value; }
        }

        public string NoticeNo_ca
        {
            get { return _noticeNo_ca; }
            set { _noticeNo_ca = value; }
        }

        public string Filler_ca
        {
            get { return _filler_ca; }
            set { _filler_ca = value; }
        }

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }

        public int CutOffCMP_l
        {
            get { return _cutOffCMP_l; }
            set { _cutOffCMP_l = value; }
        }

        public int AucQty_l
        {
            get { return _aucQty_l; }
            set { _aucQty_l = value; }
        }

        public int CeilPrice_l
        {
            get { return _ceilPrice_l; }
            set { _ceilPrice_l = value; }
        }

        public int FloorPrice_l
        {
            get { return _floorPrice_l; }
            set { _floorPrice_l = value; }
        }

        public int CutOffRate_l
        {
            get { return _cutOffRate_l; }
            set { _cutOffRate_l = value; }
        }

        public int LTradePrice_l
        {
            get { return _lTradePrice_l; }
            set { _lTradePrice_l = value; }
        }

        public Int64 CummQty_l
        {
            get { return _cummQty_l; }
            set { _cummQty_l = value; }
        }

        public System.Collections.Generic.List<Object> lstBESTOFFERRATE
        {
            get { return _lstBESTOFFERRATE; }
            set { _lstBESTOFFERRATE = value; }
        }
    }

    /// <summary>
    /// One best offer entry pairing an int rate with an Int64 quantity. A quantity like
    /// 5,000,000,000 fits, though the rate stays limited to the int range.
    /// </summary>
    public class EBESTOFFERRATE
    {
        private int _offerRate_l;
        private Int64 _offerQty_l;

        public int OfferRate_l
        {
            get { return _offerRate_l; }
            set { _offerRate_l = value; }
        }

        public Int64 OfferQty_l
        {
            get { return _offerQty_l; }
            set { _offerQty_l = value; }
        }
    }


   
}
