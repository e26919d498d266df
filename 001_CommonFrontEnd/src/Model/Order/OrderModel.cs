/*
 * Carries one order through the front end: its identity, scrip, quantities, price, timestamp
 * parts, batch and basket bookkeeping, time-based slicing state and exchange reply fields. Only
 * some members notify the view. Properties with backing fields call the inherited
 * NotifyPropertyChanged, while the many auto-properties change silently, so a bound grid refreshes
 * only for the former. Setting BuySellIndicator also drives setcolor, which gives the row its blue
 * or red colour. A nested Scrip_Code_ID type supplies its own change event, independent of
 * BaseViewModel.
 */
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.ViewModel;
using System;
using System.ComponentModel;
using System.Linq;

namespace CommonFrontEnd.Model.Order
{
    public class OrderModel : BaseViewModel
    {

        /// <summary>
        /// Starts at -1, so an order never placed in a batch queue has an index that no list
        /// position (0 or more) can match; BatchOrderQueueIndex exposes it without notification.
        /// </summary>
        private int _batchOrderQueueIndex = -1;
        /// <summary>
        /// Auto-properties in this class raise no change notification, so updating them does not
        /// refresh a bound view.
        /// </summary>
        public String InternalOrderStatus { get; set; }

        #region Time Based Trader

        public int SplitID { get; set; }

        public int SliceID { get; set; }

        public int PartialMsgTag { get; set; }
        
        /// <summary>
        /// The batch, basket and order-kind flags default to false and are set only by callers;
        /// none of them triggers a notification.
        /// </summary>
        public bool BatchDelStatus { get; set; }
        public bool IsBatchOrderRetry { get; set; }
        public bool NotAffectedOrder { get; set; }
        public bool IsOCOOrder { get; set; }
        public bool IsRRMOrder { get; set; }
        public bool IsBatchOrder { get; set; }
        public bool isInstOrder { get; set; }
        public bool IsStopLossOrder { get; set; }
        public bool IsStopLossTrigger { get; set; }
        public int BatchOrderQueueIndex
        {
            get { return _batchOrderQueueIndex; }
            set { _batchOrderQueueIndex = value; }
        }
        public String GrabAction { get; set; }
        public long NetOrderValue { get; set; }
        public int ScreenId { get; set; }
        public String OddLotAUDCode { get; set; }
        public String CurrentScreenId { get; set; }
        public int PendingDisplayQuantity { get; set; }
        /// <summary>
        /// Pending quantities are plain ints set by callers; nothing here recalculates them from
        /// TradedQty or KillQty.
        /// </summary>
        public int PendingQuantity { get; set; }
        /// <summary>
        /// SliceTimer, like RRMCancelTime, holds DateTime.MinValue until a caller assigns it.
        /// </summary>
        public DateTime SliceTimer { get; set; }
        public String BatchKey { get; set; }
        public String BasketOrderKey { get; set; }
        public bool BasketResubmit { get; set; }
        public bool BasketFullexec { get; set; }
        public int RevealQty { get; set; }
        public int TradedQty { get; set; }
        public int KillQty { get; set; }
        public String OrderKey { get; set; }
        public String OrderSliceKey { get; set; }
        public String PrimarySliceOrderId { get; set; }
        /// <summary>
        /// The reply code does not notify, whereas ReplyText does, so a view bound to ReplyCode
        /// will not see later changes.
        /// </summary>
        public short ReplyCode { get; set; }
        public String SliceRefID { get; set; }
        #endregion Time Based Trader
        private String _ReplyText;
        public string ReplyText
        {
            get { return _ReplyText; }
            set { _ReplyText = value; NotifyPropertyChanged("ReplyText"); }
        }


        public DateTime RRMCancelTime { get; set; }

        public string Exchange { get; set; }

        public string Segment { get; set; }

        public string InstShortName { get; set; }

        public int SegmentFlag { get; set; }

        public string OfferRateS { get; set; }

        /// <summary>
        /// Prices come in pairs, a numeric value (Price, TriggerPrice) and a text value (PriceS,
        /// TriggerPriceS); none of these setters keeps a pair in sync.
        /// </summary>
        public string PriceS { get; set; }

        public long TriggerPrice { get; set; }

        public string TriggerPriceS { get; set; }

        public bool OrderFomLoadButton { get; set; }

        /// <summary>
        /// A silent 64-bit code here, distinct from the nested Scrip_Code_ID type, whose ScripCode
        /// does notify.
        /// </summary>
        public long ScripCode { get; set; }

        public string ScripCodeID { get; set; }

        public string ScripName { get; set; }

        public string OrderAction { get; set; }

        public string SenderLocationID { get; set; }

        public string OrderType { get; set; }

        public string NewOrderType { get; set; }

        public bool GrabOrder { get; set; }

        /// <summary>
        /// Standalone holder for a scrip's code, id and name, with its own PropertyChanged event
        /// and raiser instead of inheriting BaseViewModel.
        /// </summary>
        public class Scrip_Code_ID
        {

            public Scrip_Code_ID()
            {

            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Copies the event to a local first, so a handler removed on another thread between
            /// the null check and the call cannot cause a null invocation. With the default empty
            /// name, the event carries an empty property name, which WPF treats as "all properties
            /// changed".
            /// </summary>
            public void NotifyPropertyChanged(String propertyName = "")
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Defaults are 0 and String.Empty, so a fresh instance never returns a null id or name
            /// unless a caller assigns null.
            /// </summary>
            private long _scripCode = 0;

            public long ScripCode
            {
                get { return _scripCode; }
                set
                {
                    _scripCode = value;
                    NotifyPropertyChanged("ScripCode");
                }
            }

            private String _scripId = String.Empty;
            public String ScripId
            {
                get { return _scripId; }
                set { _scripId = value; NotifyPropertyChanged("ScripId"); }
            }
            private String _scripName = String.Empty;
            public String ScripName
            {
                get { return _scripName; }
                set { _scripName = value; NotifyPropertyChanged("ScripName"); }
            }

        }

        private long _BatchLTP;
        /// <summary>
        /// Declared Int64 over a long field; both are System.Int64. BatchLTPS below holds the text
        /// form and is set separately.
        /// </summary>
        public Int64 BatchLTP
        {
            get { return _BatchLTP; }
            set
            {
                _BatchLTP = value;
                NotifyPropertyChanged("BatchLTP");
            }
        }


        public string ClientType { get; set; }

        public string Group { get; set; }
        public string OrderNumber { get; set; }

        public string OrderRemarks { get; set; }

        public string OrderRetentionStatus { get; set; }

        public string ParticipantCode { get; set; }

        public string ProtectionPercentage { get; set; }

        public string Reason { get; set; }

        public string Symbol { get; set; }

        public string Status { get; set; }

        public int MarketLot { get; set; }

        public string TickSize { get; set; }

        public string FilterType { get; set; }

        private String _BatchLTPS;
        public string BatchLTPS
        {
            get { return _BatchLTPS; }
            set
            {
                _BatchLTPS = value;
                NotifyPropertyChanged("BatchLTPS");
            }
        }

        private string _BuySellIndicator;

        /// <summary>
        /// The setter order matters. The field is stored and BuySellIndicator is notified first;
        /// then callColorSet reads the property back to choose setcolor, which raises its own
        /// notification. The value must not be null, since Contains is called on it.
        /// </summary>
        public string BuySellIndicator
        {
            get { return _BuySellIndicator; }
            set
            {
                _BuySellIndicator = value;
                NotifyPropertyChanged("BuySellIndicator");
                callColorSet(value);
            }
        }

        private String _OrderId;

        public String OrderId
        {
            get { return _OrderId; }
            set
            {
                _OrderId = value;
                NotifyPropertyChanged("OrderId");
            }
        }

        private int _OriginalQty;

        /// <summary>
        /// OriginalQty notifies, while the related PendingQuantity, TradedQty and VolumeRemaining
        /// do not.
        /// </summary>
        public int OriginalQty
        {
            get { return _OriginalQty; }
            set
            {
                _OriginalQty = value;
                NotifyPropertyChanged("OriginalQty");
            }
        }

        private long _Price;
        public long Price
        {
            get
            {
                return _Price;
            }
            set
            {
                _Price = value;
                NotifyPropertyChanged("Price");
            }
        }

        public uint MessageTag { get; set; }

        public ushort PartitionID { get; set; }

        public short ExecRestatementReason { get; set; }

        /// <summary>
        /// Timestamp parts are separate strings, each set on its own; nothing here validates them
        /// or combines them into a DateTime.
        /// </summary>
        public string Msecond { get; set; }

        public string Year { get; set; }

        public string Month { get; set; }

        public string Day { get; set; }

        public string Hour { get; set; }

        public string Minute { get; set; }

        public string Second { get; set; }

        private string _setcolor;
        /// <summary>
        /// Holds a colour name as text; it is "Blue" or "Red" when set from BuySellIndicator, and
        /// callers may assign any other string directly.
        /// </summary>
        public string setcolor
        {
            get
            {
                return _setcolor;
            }
            set
            {
                _setcolor = value;
                NotifyPropertyChanged("setcolor");
            }
        }
        /// <summary>
        /// Ignores its parameter and reads BuySellIndicator instead, which already holds the same
        /// value. The match is ordinal and case-sensitive: "B" or "Buy" gives "Blue", while "S",
        /// "Sell" or a lower-case "b" gives "Red".
        /// </summary>
        private void callColorSet(String value)
        {
            if (BuySellIndicator.Contains("B"))
            {
                setcolor = "Blue";
            }
            else
            {
                setcolor = "Red";
            }
        }
        #region TBT
        /// <summary>
        /// Time-based slicing state: each setter notifies, so a view tracking slice progress
        /// updates as the ids, status, description and the processed or deleted flags change.
        /// </summary>
        private int _timeBasedSliceID;
        public int TimeBasedSliceID
        {
            get
            {
                return _timeBasedSliceID;
            }
            set
            {
                _timeBasedSliceID = value;
                NotifyPropertyChanged("TimeBasedSliceID");
            }
        }

        private int _timeBasedSliceUniqueID;
        public int TimeBasedSliceUniqueID
        {
            get
            {
                return _timeBasedSliceUniqueID;
            }
            set
            {
                _timeBasedSliceUniqueID = value;
                NotifyPropertyChanged("TimeBasedSliceUniqueID");
            }
        }

        /// <summary>
        /// Starts as String.Empty rather than null, so string methods can be called on it before
        /// any assignment.
        /// </summary>
        private String _timeBasedIdentifier = String.Empty;
        public String TimeBasedIdentifier
        {
            get
            {
                return _timeBasedIdentifier;
            }
            set
            {
                _timeBasedIdentifier = value;
                NotifyPropertyChanged("TimeBasedIdentifier");
            }
        }

        private TimeBasedStatus _timeBasedStatus;
        public TimeBasedStatus TimeBasedStatus
        {
            get
            {
                return _timeBasedStatus;
            }
            set
            {
                _timeBasedStatus = value;
                NotifyPropertyChanged("TimeBasedStatus");
            }
        }

        private bool _timeBasedInstructionDeleted;
        public bool TimeBasedInstructionDeleted
        {
            get
            {
                return _timeBasedInstructionDeleted;
            }
            set
            {
                _timeBasedInstructionDeleted = value;
                NotifyPropertyChanged("TimeBasedInstructionDeleted");
            }
        }

        private bool _isTimeBasedInstructionProcessed;
        public bool IsTimeBasedInstructionProcessed
        {
            get
            {
                return _isTimeBasedInstructionProcessed;
            }
            set
            {
                _isTimeBasedInstructionProcessed = value;
                NotifyPropertyChanged("IsTimeBasedInstructionProcessed");
            }
        }

        private string _timeBasedStatusDescription;
        public string TimeBasedStatusDescription
        {
            get
            {
                return _timeBasedStatusDescription;
            }
            set
            {
                _timeBasedStatusDescription = value;
                NotifyPropertyChanged("TimeBasedStatusDescription");
            }
        }
        #endregion

        public string ActualApproverId { get; set; }

        public string AdminUsId { get; set; }

        public string AlphaChar { get; set; }

        public string ApproverRemarks { get; set; }


        public string BackOfficeId { get; set; }

        public Boolean BatchOrder { get; set; }

        public bool BlockDeal { get; set; }

        public string ZalvitroToken { get; set; }

        public bool Delivery { get; set; }

        public String Destination { get; set; }

        public int DisclosedVolumeRemaining { get; set; }

        public String ExcelFlag { get; set; }

        public string ExpiryDate { get; set; }

        public string FIELD3 { get; set; }

        public string GoodTillCancel { get; set; }

        public string GoodTillDate { get; set; }

        public bool ImmediateOrCancel { get; set; }

        public string InstitutionalClient { get; set; }

        public string InstrumentName { get; set; }

        public string LoginId { get; set; }

        public string Ltp { get; set; }

        public int Mode { get; set; }

        public string MWLegID { get; set; }

        public int NO_OF_PARAMETERS { get; set; }

        public string NseToken { get; set; }

        public string OptionType { get; set; }

        public string InstrumentType { get; set; }

        public string UnderLyingAsset { get; set; }

        public bool IsBOWOrder { get; set; }

        /// <summary>
        /// A plain int; nothing in this class applies it to Price or to the text prices.
        /// </summary>
        public int decimalPoint { get; set; }

        public string ParticipantType { get; set; }

        public bool ProClientIndicator { get; set; }

        public string RollOver { get; set; }

        public String RowState { get; set; }

        public String Series { get; set; }

        public string Settlor { get; set; }

        public string SolicitorPeriod { get; set; }

        public string Source { get; set; }

        public string StrikePrice { get; set; }

        public string TransactionCode { get; set; }

        public bool UsedForBulkOrders { get; set; }

        public string UserId { get; set; }

        public string UserRemarks { get; set; }

        public int VolumeRemaining { get; set; }

        public int Token { get; set; }

        public string Time { get; set; }

        public string MarketSegmentID { get; set; }

        public String ExecInst { get; set; }

        public string FreeText3 { get; set; }

        public string Filler_c { get; set; }

        public long Yield { get; set; }

        /// <summary>
        /// Leaves, cumulative and cancelled quantities are independent ints; the class does not
        /// check that they add up to OriginalQty.
        /// </summary>
        public int LeavesQty { get; set; }

        public int CumQty { get; set; }

        public int CxlQty { get; set; }

        public int TargetSessionID { get; set; }

        public int EnteringSessionID { get; set; }

        public int InstCxlQty { get; set; }

        public byte ResponseType { get; set; }

        public string OrdStatus { get; set; }

        public string ActionBy { get; set; }

        public string IsOnline { get; set; }

        public string ExecType { get; set; }

        public String ApplMsgID { get; set; }

        public String ClientId { get; set; }

        public String Triggered { get; set; }

        /// <summary>
        /// Stored as given without notification, like most members here.
        /// </summary>
        public string ProductComplex { get; set; }

        public string OrderSlicingSegment { get; set; }

    }
}
