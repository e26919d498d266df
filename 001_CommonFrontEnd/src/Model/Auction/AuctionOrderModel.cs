/*
 * Carries one auction order from entry through reply. It holds the order's raw fields, reply text
 * and code, a date and time split into parts, screen and batch bookkeeping, and segment and
 * exchange tags. Only AucBatchReply, ReplyText_Intermediate, OfferRate, EQ_LTP and ClientId_s
 * raise change notifications through the inherited NotifyPropertyChanged. Every other member is a
 * plain property that views will not see change after binding. The same value often appears in
 * more than one form, such as OfferRate, OfferRate_s and OfferRate_l, and nothing here keeps those
 * forms in agreement.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Auction
{
    public class AuctionOrderModel : BaseViewModel
    {
        private string _AucBatchReply;
        /// <summary>
        /// Both queue indexes start at -1, which can never be a valid zero-based position. Code
        /// reading them can therefore tell that no position has been assigned yet.
        /// </summary>
        private int _batchOrderQueueIndex = -1;
        private int _AuctionTouchLine_BatchQueueIndex = -1;
        private string _ReplyText_Intermediate;
        private string _OfferRate;
        private string _ClientId_s;
        /// <summary>
        /// Starts as an empty string rather than null, so reading EQ_LTP before any assignment
        /// yields "" rather than null.
        /// </summary>
        private string _EQ_LTP = string.Empty;
 
        public string InternalOrderStatus { get; set; }
        public string ReplyText_ca { get; set; }
        public int ScripCode_l { get; set; }
        public Int64 CeilPrice_l { get; set; }
        public UInt32 MessageTag { get; set; }
        public string AUD { get; set; }
        /// <summary>
        /// Time is separate from the Day_c to Second_c parts below. None of them is derived from
        /// the others.
        /// </summary>
        public string Time { get; set; }
        public string ScripId_ca { get; set; }
        public string OfferId_l { get; set; }
        public string OrderKey_l { get; set; }
        public string DelvType_ca { get; set; }
        public Int64 Rate_l { get; set; }
        public Int64 Filler_l { get; set; }
        public Int64 ExecQty_l { get; set; }
        public Int64 Tag_l { get; set; }
        public string Day_c { get; set; }
        public string Month_c { get; set; }
        public string Year_c { get; set; }
        public string Hour_c { get; set; }
        public string Minute_c { get; set; }
        public string Second_c { get; set; }
        public Int16 ReplyCode_s { get; set; }
        public string ScripName_ca { get; set; }
        public string NoticeNo_ca { get; set; }
        public int ClosingRate_l { get; set; }
        public int FloorPrice_l { get; set; }
        public int MktLot_l { get; set; }
        public string Filler_ca { get; set; }
        /// <summary>
        /// The offer rate exists as this int, as the string OfferRate_s, and as the notifying
        /// OfferRate. Each must be set on its own.
        /// </summary>
        public int OfferRate_l { get; set; }
        public int OfferQty_l { get; set; }
        public string ClientId_ca { get; set; }
        public string CurrentScreenId { get; set; }
        public string BatchKey { get; set; }
        public int ScreenId { get; set; }
        public bool OrderFomLoadButton { get; set; }
        public string BuySellIndicator { get; set; }
        public string ClientType { get; set; }
        public string OrderType { get; set; }
        public string OfferRate_s { get; set; }
        public string BatchLTPS { get; set; }
        /// <summary>
        /// Plain accessors over the -1 default field. Assigning here raises no notification.
        /// </summary>
        public int BatchOrderQueueIndex
        {
            get { return _batchOrderQueueIndex; }
            set { _batchOrderQueueIndex = value; }
        }
        public bool IsAuctionBatchOrder { get; set; }
        public string AucBatchReply
        {
            get { return _AucBatchReply; }
            // The notification is raised after the field is written, so handlers read the new
            // reply text.
            set { _AucBatchReply = value; NotifyPropertyChanged("AucBatchReply"); }
        }

        public bool TouchLineBatchDelStatus { get; set; }
        public int AuctionTouchLine_BatchQueueIndex
        {
            get { return _AuctionTouchLine_BatchQueueIndex; }
            set { _AuctionTouchLine_BatchQueueIndex = value; }
        }
        public bool IsAuctionTouchLine_BatchOrder { get; set; }
        public string ReplyText_Intermediate
        {
            get { return _ReplyText_Intermediate; }
            set { _ReplyText_Intermediate = value; NotifyPropertyChanged("ReplyText_Intermediate"); }
        }
        public string OfferRate
        {
            get { return _OfferRate; }
            set { _OfferRate = value; NotifyPropertyChanged("OfferRate"); }
        }
        public string EQ_LTP
        {
            get { return _EQ_LTP; }
            set { _EQ_LTP = value; NotifyPropertyChanged("EQ_LTP"); }
        }
        public string ScripName { get; set; }
        public string ClientId_s
        {
            get { return _ClientId_s; }
            set
            {
                _ClientId_s = value;
                NotifyPropertyChanged("ClientId_s");
            }
        }
       /// <summary>
       /// The members from here on are auto-properties with default values: null strings, 0 for
       /// ints and false for bools.
       /// </summary>
       public string  ScripCodeID{get;set;}
       public int SegmentFlag { get; set; }
       public string Segment { get; set; }
       public bool BatchDelStatus { get; set; }
       public string Exchange { get; set; }
       public int decimalPoint { get; set; }
    }
}
