/*
 * Holds one order line of a basket. Order-key fields, cancel identifiers and filters are plain
 * auto-properties. The values shown on screen (price, quantities, scrip name, side, reply text,
 * basket value, percentages and quantity) pass their own name to the inherited
 * NotifyPropertyChanged on every assignment. Only those setters announce a change; the other
 * properties are never announced. No property is computed from another, so SuggestedBasketValue,
 * value, percent, percent1, percents, quantity and ApproxQty hold whatever the caller works out.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Order
{
    public class BasketOEModel: BaseViewModel
    {
        #region OrderKey

        public int SliceID { get; set; }
        public int PartialMsgTag { get; set; }
        public string Exchange { get; set; }
        public string Segment { get; set; }
        public string OrderAction { get; set; }
        
        public string OrderType { get; set; }
        public string ClientType { get; set; }
        public int MarketLot { get; set; }
        public uint MessageTag { get; set; }
        /// <summary>
        /// A plain flag with no notification, so a view that reads it will not see later changes.
        /// </summary>
        public bool userBasketOrNot { get; set; }
        #endregion

        #region Might be useful in updates

        #region Use in Cancel Request
        public string ClientId { get; set; }
        public int ScreenId { get; set; }
        public string OrderRetentionStatus { get; set; }
        public ushort PartitionID { get; set; }
        public string MarketSegmentID { get; set; }
        #endregion

        #endregion

        #region Additional Filter
        public string ExecInst { get; set; }
        public string FreeText3 { get; set; }
        public string Filler_c { get; set; }
        public int RevealQty { get; set; }
        /// <summary>
        /// A long like Price; this class applies no decimal scaling, so the unit is whatever the
        /// producer of the value uses.
        /// </summary>
        public long TriggerPrice { get; set; }
        public string ParticipantCode { get; set; }
        public string ProtectionPercentage { get; set; }
        public string SliceRefID { get; set; }
        #endregion

        #region Property

        /// <summary>
        /// The Price setter notifies on every assignment, even when the value does not change,
        /// because it does no equality check; the same holds for every notifying property here.
        /// </summary>
        private long _Price;
        public long Price
        {
            get { return _Price; }
            set
            {
                _Price = value;
                NotifyPropertyChanged("Price");
            }
        }

        private int _OriginalQty;
        public int OriginalQty
        {
            get { return _OriginalQty; }
            set
            {
                _OriginalQty = value;
                NotifyPropertyChanged("OriginalQty");
            }
        }

        private int _ActualQty;
        public int ActualQty
        {
            get { return _ActualQty; }
            set
            {
                _ActualQty = value;
                NotifyPropertyChanged("ActualQty");
            }
        }

        private int _ExecQty;
        public int ExecQty
        {
            get { return _ExecQty; }
            set
            {
                _ExecQty = value;
                NotifyPropertyChanged("ExecQty");
            }
        }

        private int _KillQty;
        public int KillQty
        {
            get { return _KillQty; }
            set
            {
                _KillQty = value;
                NotifyPropertyChanged("KillQty");
            }
        }

        /// <summary>
        /// _scripName starts as string.Empty, while the other string backing fields here start
        /// null, so an unset ScripName binds as blank rather than null.
        /// </summary>
        private string _scripName = string.Empty;
        public string ScripName
        {
            get { return _scripName; }
            set
            {
                _scripName = value;
                NotifyPropertyChanged("ScripName");
            }
        }


        private string _BuySellIndicator;
        public string BuySellIndicator
        {
            get { return _BuySellIndicator; }
            set
            {
                _BuySellIndicator = value;
                NotifyPropertyChanged("BuySellIndicator");
            }
        }

        private string _ReplyText;
        public string ReplyText
        {
            get { return _ReplyText; }
            set
            {
                _ReplyText = value;
                NotifyPropertyChanged("ReplyText");
            }
        }

        #endregion

        /// <summary>
        /// ValueS and AvgPriceS are text kept apart from the numeric value field; setting one does
        /// not update the other.
        /// </summary>
        public string ValueS { get; set; }
        private string _UniqueKey;
        public string UniqueKey
        {
            get { return _UniqueKey; }
            set { _UniqueKey = value; }
        }

        private string _ScripCodeID;
        public string ScripCodeID
        {
            get { return _ScripCodeID; }
            set { _ScripCodeID = value; }
        }

        public bool BasketResubmit { get; set; }
        public string AvgPriceS { get; set; }
        private double _value;
        /// <summary>
        /// The property is named value, so inside its setter value means the incoming setter
        /// argument. _value = value stores the new number, not the property.
        /// </summary>
        public double value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyPropertyChanged("value");
            }
        }

        private long _ScripCode;
        public long ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }

        private int _ApproxQty;
        public int ApproxQty
        {
            get { return _ApproxQty; }
            set
            {
                _ApproxQty = value;
                NotifyPropertyChanged("ApproxQty");
            }
        }

        /// <summary>
        /// percent does not notify, while percent1 and percents do. All three are independent, so
        /// setting percent = 12.5 leaves percents unchanged until the caller formats and assigns
        /// it.
        /// </summary>
        private double _percent;
        public double percent
        {
            get { return _percent; }
            set { _percent = value; }
        }
        private double _percent1;
        public double percent1
        {
            get { return _percent1; }
            set
            {
                _percent1 = value;
                NotifyPropertyChanged("percent1");
            }
        }
        private string _percents;
        public string percents
        {
            get { return _percents; }
            set
            {
                _percents = value;
                NotifyPropertyChanged("percents");
            }
        }
        public double SuggestedBasketValue { get; set; }
        public double SuggestedValueForMinQty { get; set; }
        /// <summary>
        /// LTPInPa is a long and LTP a string; they are stored separately and not kept in step.
        /// </summary>
        public long LTPInPa { get; set; }
        /// <summary>
        /// quantity is a double and ApproxQty an int. Neither is rounded from the other here, so
        /// both must be assigned by the caller.
        /// </summary>
        private double _quantity;
        public double quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                NotifyPropertyChanged("quantity");
            }
        }
        private string _Weightage;
        public string Weightage
        {
            get { return _Weightage; }
            set { _Weightage = value; }
        }
        private string _LTP;
        public string LTP
        {
            get { return _LTP; }
            set { _LTP = value; }
        }
        private string _Shares;
        public string Shares
        {
            get { return _Shares; }
            set { _Shares = value; }
        }
      
    }
}
