/*
 * Bindable row for a returned order, keeping display strings such as Rate, LimitRate and
 * TriggertRate alongside raw values like rateInPaise, SCode and Time. Most setters store the value
 * and then call the inherited NotifyPropertyChanged with the property's own name, so a bound view
 * can refresh that column. rateInPaise, OrderKey and the auto-properties at the end store
 * silently. The one derived value is OCOTrgRatesort, refreshed from OCOTrgRate so the trigger rate
 * can be ordered numerically rather than as text.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Order
{
    public class ReturnedOrderModel : BaseViewModel
    {
        /// <summary>
        /// Stored without a change notification, so a view bound to rateInPaise does not update
        /// when it is reassigned. Rate and RateString are not derived from it here.
        /// </summary>
        private long _rateInPaise;
        public long rateInPaise
        {
            get { return _rateInPaise; }
            set
            {
                _rateInPaise = value;
            }
        }

        /// <summary>
        /// BuySell is a free-form string; no particular values are checked here.
        /// </summary>
        private string _BuySell;
        public string BuySell
        {
            get { return _BuySell; }
            set
            {
                _BuySell = value; NotifyPropertyChanged("BuySell");
            }
        }
        private int _TotalQty;
        public int TotalQty
        {
            get { return _TotalQty; }
            set
            {
                _TotalQty = value; NotifyPropertyChanged("TotalQty");
            }
        }
        private int _RevQty;
        public int RevQty
        {
            get { return _RevQty; }
            set { _RevQty = value; NotifyPropertyChanged("RevQty"); }

        }
        private long _SCode;
        public long SCode
        {
            get { return _SCode; }
            set
            {
                _SCode = value; NotifyPropertyChanged("SCode");
            }
        }
        private string _ScripID;
        public string ScripID
        {
            get
            {

                return _ScripID;

            }
            set
            {
                _ScripID = value; NotifyPropertyChanged("ScripID");
            }
        }
        private string _Rate;
        public string Rate
        {
            get { return _Rate; }
            set
            {
                _Rate = value; NotifyPropertyChanged("Rate");
            }
        }
        private string _RateString;
        public string RateString
        {
            get { return _RateString; }
            set
            {
                
                _RateString = value;
                
                    NotifyPropertyChanged("RateString");

            }
        }
        private string _ClientID;
        public string ClientID
        {
            get { return _ClientID; }
            set { _ClientID = value; NotifyPropertyChanged("ClientID"); }
        }
        private DateTime _Time;
        public DateTime Time
        {
            get { return _Time; }
            set { _Time = value; NotifyPropertyChanged("Time"); }
        }
        private string _Timeonly;
        public string Timeonly
        {
            get
            {
                return _Timeonly;
            }
            set
            {
                _Timeonly = value;
                NotifyPropertyChanged("Timeonly");
            }
        }
        private string _OrdID;
        public string OrdID
        {
            get { return _OrdID; }
            set { _OrdID = value; NotifyPropertyChanged("OrdID"); }
        }
        private string _LimitRate;
        public string LimitRate
        {
            get { return _LimitRate; }
            set { _LimitRate = value; NotifyPropertyChanged("LimitRate"); }
        }
        private string _TriggertRate;
        public string TriggertRate
        {
            get { return _TriggertRate; }
            set
            {
                _TriggertRate = value;
                NotifyPropertyChanged("TriggertRate");
            }
        }
        private string _ClientType;
        public string ClientType
        {
            get { return _ClientType; }
            set { _ClientType = value; NotifyPropertyChanged("ClientType"); }
        }
        private string _RetainTill;
        public string RetainTill
        {
            get { return _RetainTill; }
            set { _RetainTill = value; NotifyPropertyChanged("RetainTill"); }
        }
        private string _ReturnReason;
        public string ReturnReason
        {
            get { return _ReturnReason; }
            set { _ReturnReason = value; NotifyPropertyChanged("ReturnReason"); }
        }
        private string _CPCode;
        public string CPCode
        {
            get { return _CPCode; }
            set { _CPCode = value; NotifyPropertyChanged("CPCode"); }
        }
        private string _OCOTrgRate;
        public string OCOTrgRate
        {
            get { return _OCOTrgRate; }
            set
            {
                _OCOTrgRate = value;
                // The field is assigned first because the check reads back through the OCOTrgRate
                // getter. Null or empty input leaves OCOTrgRatesort at its previous value.
                // Otherwise Convert.ToDecimal parses with the current culture, so "12.50" gives
                // 12.50m under a culture using a dot. A non-numeric string throws FormatException
                // before the OCOTrgRate notification is raised.
                if (OCOTrgRate != null && !string.IsNullOrEmpty(OCOTrgRate))
                    OCOTrgRatesort = Convert.ToDecimal(OCOTrgRate);
                NotifyPropertyChanged("OCOTrgRate");
            }
        }
        private decimal _OCOTrgRatesort;
        /// <summary>
        /// Can also be set directly, in which case it no longer follows OCOTrgRate until that
        /// setter runs again with a non-empty value.
        /// </summary>
        public decimal OCOTrgRatesort
        {
            get { return _OCOTrgRatesort; }
            set { _OCOTrgRatesort = value; NotifyPropertyChanged("OCOTrgRatesort"); }
        }
        private long _Yield;
        public long Yield
        {
            get { return _Yield; }
            set { _Yield = value; NotifyPropertyChanged("Yield"); }
        }
        private string _DirtyPrice;
        public string DirtyPrice
        {
            get { return _DirtyPrice; }
            set { _DirtyPrice = value; NotifyPropertyChanged("DirtyPrice"); }
        }
        private string _ActionBy;
        public string ActionBy
        {
            get { return _ActionBy; }
            set { _ActionBy = value; NotifyPropertyChanged("ActionBy"); }
        }
        private string _OnlyOrderID;
        public string OnlyOrderID
        {
            get { return _OnlyOrderID; }
            set { _OnlyOrderID = value; NotifyPropertyChanged("OnlyOrderID"); }
        }

        private string _OrderType; 
        public string OrderType
        {
            get { return _OrderType; }
            set
            {
                _OrderType = value;  NotifyPropertyChanged("OrderType"); 
            }
        }
        private string _orderKey;
        /// <summary>
        /// OrderKey raises no change notification; reassigning it does not refresh a bound view.
        /// </summary>
        public string OrderKey
        {
            get
            {
                return _orderKey;
            }
            set
            {
                _orderKey = value;
            }
        }
        public string segment { get; set; }
        /// <summary>
        /// SegmentID can be assigned only from inside this assembly, while segment is publicly
        /// settable; nothing here keeps the two consistent.
        /// </summary>
        public int SegmentID { get; internal set; }

        /// <summary>
        /// These auto-properties raise no change notification.
        /// </summary>
        public bool isInstOrder { get; set; }
        public string InstShortName { get; set; }
    }
}
