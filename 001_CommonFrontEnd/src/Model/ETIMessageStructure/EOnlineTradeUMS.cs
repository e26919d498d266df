/*
 * Holds a message that reports a count and a list of trade detail records, along with a record
 * type. EOnlineTradeUMS derives from EAuctionOrderBaseReply and exposes the records as a
 * List<Object>, so the elements are untyped and whoever reads them must cast them. Nothing in the
 * code requires them to be ED_AUCTRADEDETAILS. ED_AUCTRADEDETAILS is a standalone record of plain
 * get/set properties. The count and the list are set separately, and no code keeps them
 * consistent.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EOnlineTradeUMS : EAuctionOrderBaseReply
    {
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        /// <summary>
        /// NoOfRecords_l is independent of the list. Setting it does not resize the list, and
        /// replacing the list does not update it, so a count of 3 with a list of 2 items is
        /// possible.
        /// </summary>
        private int _noOfRecords_l;

        public int NoOfRecords_l
        {
            get { return _noOfRecords_l; }
            set { _noOfRecords_l = value; }
        }

        /// <summary>
        /// The list starts as null, not empty, so a reader must check for null before enumerating
        /// it. The setter stores the caller's list reference as it is, so later changes to that
        /// list show through this property.
        /// </summary>
        private List<Object> _lstD_AUCTRADEDETAILS;

        public List<Object> lstD_AUCTRADEDETAILS
        {
            get { return _lstD_AUCTRADEDETAILS; }
            set { _lstD_AUCTRADEDETAILS = value; }
        }
    }
    /// <summary>
    /// A detail record with no base class. Every property is a plain get/set with no validation,
    /// with ints defaulting to 0 and strings to null.
    /// </summary>
    public class ED_AUCTRADEDETAILS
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
        /// <summary>
        /// AuctionNo_s is a short, so its range is -32768 to 32767, narrower than the int fields
        /// above it.
        /// </summary>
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
