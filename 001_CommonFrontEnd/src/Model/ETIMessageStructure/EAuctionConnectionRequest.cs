using System;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// This File Contain all Auction Order Base Messages sent to ETI
    /// </summary>
    public abstract class EAuctionBaseTradeRequest
    {
        private UInt32 _messageTag;

        /// <summary>
        /// Message Tag for Distinguish the Message
        /// </summary>
        public uint MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
    }

    /// <summary>
    /// Sent from Front End to ETI System while Connecting ETI Sytem
    /// </summary>
    public class EAUCTIONCONNREQ : EAuctionOrderBaseRequest
    {
        /// <summary>
        /// Signed 32-bit. A tag copied from an unsigned uint MessageTag above int.MaxValue does not
        /// fit without a cast.
        /// </summary>
        private int _msgTag_l;

        /// <summary>
        /// Message Tag of the Message which is only visible to member 
        /// </summary>
        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
    }

    /// <summary>
    /// Reply Messageg Sent on Connection Request
    /// </summary>
    public class EAUCTIONCONNREPLY : EAuctionOrderBaseReply
    {
        private short _replyCode_s;
        /// <summary>
        /// Declared as short even though the _l suffix elsewhere marks 32-bit ints. The session
        /// value is therefore limited to the short range.
        /// </summary>
        private short _session_l;
        private string _replyText_ca;

        /// <summary>
        /// Reply Code to be Send for any status
        /// </summary>
        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        /// <summary>
        /// Session ID Return by TFO Application if already Connected
        /// </summary>
        public short Session_l
        {
            get { return _session_l; }
            set { _session_l = value; }
        }

        /// <summary>
        /// Reply Text for Messages
        /// </summary>
        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }
    }

    /// <summary>
    /// Request to Send for Getting the Scrip Details Messages
    /// </summary>
    public class EScripReqMsgREQ : EAuctionOrderBaseRequest
    {
    }

    /// <summary>
    /// Reply Message Recived when Scrip Detail Send
    /// </summary>
    public class EScripReplyMsgREPLY : EAuctionOrderBaseReply
    {
        private int _msgTag_l;
        private short _replyCode_s;
        private string _replyText_ca;

        /// <summary>
        /// Message Tag of the Message which is only visible to member
        /// </summary>
        public int MsgTag_l
        {
          
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        /// <summary>
        /// Reply Code to Describe the status
        /// </summary>
        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        /// <summary>
        /// Reply Text of the Messages
        /// </summary>
        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }
    }

    /// <summary>
    /// Scrip Detail Reply of the Trading Host
    /// </summary>
    public class EScripDetailUMS : EAuctionOrderBaseReply
    {
        private int _msgTag_l;
        /// <summary>
        /// Stored as a single int. Any part numbering across several messages is not modelled in
        /// this class.
        /// </summary>
        private int _noOfRecords_l;
        private short _aucNo_s;
        private short _settlementNo_s;
        private string _noticeNo_ca;
        private string _filler_c;
      
        /// <summary>
        /// The backing field is named _lstScripDetailUMS while the property is
        /// lstScripDetailUMSGRP. Elements are untyped objects and must be cast to
        /// EScripDetailUMSGRP.
        /// </summary>
        private System.Collections.Generic.List<Object> _lstScripDetailUMS;

        /// <summary>
        /// Message Tag of the Message which is only visible to member 
        /// </summary>
        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        /// <summary>
        /// Number of Records that is Recived in some order/sequence
        /// Eg-- 1/5.2/5,3/5,4/5, where 1/5 and follows
        ///  the same tag met this is How order is described 
        /// </summary>
        public int NoOfRecords_l
        {
            get { return _noOfRecords_l; }
            set { _noOfRecords_l = value; }
        }

        /// <summary>
        /// Auction Number Series
        /// </summary>
        public short AucNo_s
        {
            get { return _aucNo_s; }
            set { _aucNo_s = value; }
        }

        /// <summary>
        /// SettlementNumber
        /// </summary>
        public short SettlementNo_s
        {
            get { return _settlementNo_s; }
            set { _settlementNo_s = value; }
        }

        /// <summary>
        /// Notice Number
        /// </summary>
        public string NoticeNo_ca
        {
            get { return _noticeNo_ca; }
            set { _noticeNo_ca = value; }
        }

        /// <summary>
        /// Filler
        /// </summary>
        public string Filler_c
        {
            get { return _filler_c; }
            set { _filler_c = value; }
        }

        /// <summary>
        /// List for Group part of the ScripDetaule UMS
        /// </summary>
        public System.Collections.Generic.List<Object> lstScripDetailUMSGRP
        {
            get { return _lstScripDetailUMS; }
            set { _lstScripDetailUMS = value; }
        }
    }

    /// <summary>
    /// Scrip Detail as Group 
    /// </summary>
    public class EScripDetailUMSGRP 
    {
        private int _scripCode_l;
        private int _cutOffRate_l;
        private int _hawalaRate_l;
        private int _closingRate_l;
        private int _closeOutRate_l;
        private int _floorPrice_l;
        /// <summary>
        /// AuctionQty_l and MktLot_l are both counts of shares. Nothing here checks that the
        /// quantity is a multiple of the lot.
        /// </summary>
        private int _auctionQty_l;
        private int _mktLot_l;
        /// <summary>
        /// A short, unlike the int rates it applies to. For example, with Tick_s 5 a valid rate
        /// moves in steps of 5 paise.
        /// </summary>
        private short _tick_s;
        private string _scripId_ca;
        private string _scripName_ca;
        private string _groupName_c;

        /// <summary>
        /// Scrip Code for Scrip Description
        /// </summary>
        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }

        /// <summary>
        /// CutOffRate of that perticuler Scrip
        /// </summary>
        public int CutOffRate_l
        {
            get { return _cutOffRate_l; }
            set { _cutOffRate_l = value; }
        }

        /// <summary>
        /// Hawala Rate of that Perticuler Scrip in Paise
        /// </summary>
        public int HawalaRate_l
        {
            get { return _hawalaRate_l; }
            set { _hawalaRate_l = value; }
        }

        /// <summary>
        /// Closing Rate of that perticuler Scrip in Paise
        /// </summary>
        public int ClosingRate_l
        {
            get { return _closingRate_l; }
            set { _closingRate_l = value; }
        }

        /// <summary>
        /// Close out rate of that perticuler Scrip in Paise
        /// </summary>
        public int CloseOutRate_l
        {
            get { return _closeOutRate_l; }
            set { _closeOutRate_l = value; }
        }

        /// <summary>
        /// Floor Rate of that perticluer Scrip in Paise
        /// </summary>
        public int FloorPrice_l
        {
            get { return _floorPrice_l; }
            set { _floorPrice_l = value; }
        }

        /// <summary>
        /// Auction Qty Number of share avilabe in the Auction Order Book
        /// </summary>
        public int AuctionQty_l
        {
            get { return _auctionQty_l; }
            set { _auctionQty_l = value; }
        }

        /// <summary>
        /// Market Lot Size of the indivisual Scrip
        /// </summary>
        public int MktLot_l
        {
            get { return _mktLot_l; }
            set { _mktLot_l = value; }
        }

        /// <summary>
        /// Tick value of the Scrip in multiple transaction we create have to move by multiple of that
        /// </summary>
        public short Tick_s
        {
            get { return _tick_s; }
            set { _tick_s = value; }
        }

        /// <summary>
        /// Id of the Scrip 
        /// </summary>
        public string ScripId_ca
        {
            get { return _scripId_ca; }
            set { _scripId_ca = value; }
        }

        /// <summary>
        /// Scriptt Name
        /// </summary>
        public string ScripName_ca
        {
            get { return _scripName_ca; }
            set { _scripName_ca = value; }
        }

        /// <summary>
        /// Name of the Group like Z group
        /// </summary>
        public string GroupName_c
        {
            get { return _groupName_c; }
            set { _groupName_c = value; }
        }

    }
    /// <summary>
    /// Message for End of Auction Download
    /// </summary>
    public class EEndOfAucDownloadUMS : EorderBaseRequest
    {
        private int _memberId_l;
        private int _traderId_l;
        private int _termId_l;
        /// <summary>
        /// Expected record count; it is set or read independently of any list, since this class has
        /// none.
        /// </summary>
        private int _noOfRecs_l;
        private int _msgTag_l;


        /// <summary>
        /// Member ID of the perticular Broker
        /// </summary>
        public int MemberId_l
        {
            get { return _memberId_l; }
            set { _memberId_l = value; }
        }

        /// <summary>
        /// Trader id of the Trader
        /// </summary>
        public int TraderId_l
        {
            get { return _traderId_l; }
            set { _traderId_l = value; }
        }

        /// <summary>
        /// Reserved for Future Arrangement
        /// </summary>
        public int TermId_l
        {
            get { return _termId_l; }
            set { _termId_l = value; }
        }

        /// <summary>
        /// Number of Recors that are expected in the Message
        /// </summary>
        public int NoOfRecs_l
        {
            get { return _noOfRecs_l; }
            set { _noOfRecs_l = value; }
        }

        /// <summary>
        /// Message Tag of the Message which is only visible to member
        /// </summary>
        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
    }
}
