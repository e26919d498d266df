/*
 * Holds a trade query message with a record count and a list of detail records, along with the
 * record type ETQ_AUCTRADEDETAILS. The message derives from EAuctionOrderBaseReply and stores its
 * records as List<Object>. Readers must cast each element, and nothing in the code restricts what
 * is added. ETQ_AUCTRADEDETAILS has the same properties as ED_AUCTRADEDETAILS but is a separate
 * type with no shared base. An instance of one cannot be cast to the other, so values must be
 * copied field by field.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ETradeQueryUMS : EAuctionOrderBaseReply
    {
        /// <summary>
        /// The count is a plain int set separately from the list. For example, a count of 5 may sit
        /// beside a null list, so consumers should not index the list by it without checking.
        /// </summary>
        private int _noOfRecords_l;

        public int NoOfRecords_l
        {
            get { return _noOfRecords_l; }
            set { _noOfRecords_l = value; }
        }
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        /// <summary>
        /// Starts as null. Assigning a list keeps a reference to the caller's instance rather than
        /// a copy, so adding to that list later also changes what this property returns.
        /// </summary>
        private List<Object> _lstTQ_AUCTRADEDETAILS;

        public List<Object> lstTQ_AUCTRADEDETAILS
        {
            get { return _lstTQ_AUCTRADEDETAILS; }
            set { _lstTQ_AUCTRADEDETAILS = value; }
        }

    }
    /// <summary>
    /// A record with no base class. Each property stores and returns a private field, with ints
    /// defaulting to 0 and strings to null.
    /// </summary>
    public class ETQ_AUCTRADEDETAILS
    {
        private int _traderId_l;

        public int TraderId_l
        {
            get { return _traderId_l; }
            set { _traderId_l = value; }
        }
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }
        private int _offerId_l;

        public int OfferId_l
        {
            get { return _offerId_l; }
            set { _offerId_l = value; }
        }
        private int _rate_l;

        public int Rate_l
        {
            get { return _rate_l; }
            set { _rate_l = value; }
        }
        private int _filler_l;

        public int Filler_l
        {
            get { return _filler_l; }
            set { _filler_l = value; }
        }
        private int _execQty_l;

        public int ExecQty_l
        {
            get { return _execQty_l; }
            set { _execQty_l = value; }
        }
        private int _tag_l;

        public int Tag_l
        {
            get { return _tag_l; }
            set { _tag_l = value; }
        }
        /// <summary>
        /// The trade time is split into six strings that are never combined or checked here.
        /// </summary>
        private string _day_c;

        public string Day_c
        {
            get { return _day_c; }
            set { _day_c = value; }
        }
        private string _month_c;

        public string Month_c
        {
            get { return _month_c; }
            set { _month_c = value; }
        }
        private string _year_c;

        public string Year_c
        {
            get { return _year_c; }
            set { _year_c = value; }
        }
        private string _hour_c;

        public string Hour_c
        {
            get { return _hour_c; }
            set { _hour_c = value; }
        }
        private string _minute_c;

        public string Minute_c
        {
            get { return _minute_c; }
            set { _minute_c = value; }
        }
        private string _second_c;

        public string Second_c
        {
            get { return _second_c; }
            set { _second_c = value; }
        }
        private string _delvtype_ca;

        public string Delvtype_ca
        {
            get { return _delvtype_ca; }
            set { _delvtype_ca = value; }
        }
        private string _clientId_ca;

        public string ClientId_ca
        {
            get { return _clientId_ca; }
            set { _clientId_ca = value; }
        }
        private string _noticeNo;

        public string NoticeNo
        {
            get { return _noticeNo; }
            set { _noticeNo = value; }
        }
        private string _filler_c;

        public string Filler_c
        {
            get { return _filler_c; }
            set { _filler_c = value; }
        }
        private short _auctionNo_s;

        public short AuctionNo_s
        {
            get { return _auctionNo_s; }
            set { _auctionNo_s = value; }
        }
        private short _filler_s;

        public short Filler_s
        {
            get { return _filler_s; }
            set { _filler_s = value; }
        }
    }
}
