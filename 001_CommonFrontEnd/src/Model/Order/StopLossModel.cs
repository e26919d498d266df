/*
 * Bindable row for a stop-loss order, pairing the display strings LimitRate and TriggertRate with
 * the numeric LimitRateSort and TriggertRateSort used for ordering, plus client, time, status and
 * segment fields. Most setters store the value and then call the inherited NotifyPropertyChanged
 * with the property name. OrderKey, OnlyOrdID and the SegmentID auto-property store silently. No
 * property derives another, so whoever fills the row must set the string and numeric rate forms
 * together.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Order
{
    public class StopLossModel : BaseViewModel
    {
        /// <summary>
        /// OrderKey raises no change notification; reassigning it leaves any bound view unchanged.
        /// </summary>
        private string _orderKey;
        public string OrderKey
        {
            get
            {
                return _orderKey;
            }
            set { _orderKey = value; }
        }
        private string _BuySell;
        public string BuySell
        {
            get { return _BuySell; }
            set
            {
                _BuySell = value;
                NotifyPropertyChanged("BuySell");

            }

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
            get { return _ScripID; }

            set
            {
                _ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }
        private int _TotalQty;
        public int TotalQty
        {
            get { return _TotalQty; }
            set { _TotalQty = value; NotifyPropertyChanged("TotalQty"); }

        }
        private int _RevQty;
        public int RevQty
        {
            get { return _RevQty; }
            set { _RevQty = value; NotifyPropertyChanged("RevQty"); }

        }
        /// <summary>
        /// LimitRateSort is a double while TriggertRateSort is a decimal, so comparing or copying
        /// between them needs a conversion. A rate such as 0.1 is held exactly only in the decimal
        /// one.
        /// </summary>
        private double _LimitRateSort;
        public double LimitRateSort
        {
            get { return _LimitRateSort; }
            set
            {
                _LimitRateSort = value; NotifyPropertyChanged("LimitRateSort");
            }

        }
        private decimal _TriggertRateSort;
        public decimal TriggertRateSort
        {
            get { return _TriggertRateSort; }
            set
            {
                _TriggertRateSort = value; NotifyPropertyChanged("TriggertRateSort");
            }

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
            set { _TriggertRate = value; NotifyPropertyChanged("TriggertRate"); }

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
                _Timeonly = value; NotifyPropertyChanged("Timeonly");
            }
        }
        private string _OrdID;
        public string OrdID
        {
            get { return _OrdID; }
            set
            {
                _OrdID = value; NotifyPropertyChanged("OrdID");
            }
        }
        /// <summary>
        /// OnlyOrdID is kept apart from OrdID and, unlike it, raises no notification; nothing here
        /// derives one from the other.
        /// </summary>
        private string _OnlyOrdId;
        public string OnlyOrdID
        {
            get { return _OnlyOrdId; }
            set { _OnlyOrdId = value; }
        }
        private string _ClientType;
        public string ClientType
        {
            get { return _ClientType; }
            set
            {
                _ClientType = value; NotifyPropertyChanged("ClientType");
            }
        }
        private string _CPCode;
        public string CPCode
        {
            get { return _CPCode; }
            set { _CPCode = value; NotifyPropertyChanged("CPCode"); }
        }
        /// <summary>
        /// CurrentTime is separate from Time; both are set by callers and neither is refreshed
        /// automatically.
        /// </summary>
        private DateTime _CurrentTime;
        public DateTime CurrentTime
        {
            get { return _CurrentTime; }
            set
            {
                _CurrentTime = value;
                NotifyPropertyChanged("CurrentTime");
            }
        }
        private string _RetaionTillStatus;
        /// <summary>
        /// The notification passes the public property name RetationTillStatus, not the field's
        /// spelling, so renaming the property means updating this literal as well.
        /// </summary>
        public string RetationTillStatus
        {
            get { return _RetaionTillStatus; }
            set
            {
                _RetaionTillStatus = value; NotifyPropertyChanged("RetationTillStatus");
            }
        }
        private string _orderType;
        public string OrderType
        {
            get { return _orderType; }
            set
            {
                _orderType = value;
                NotifyPropertyChanged("OrderType");
            }
        }

        /// <summary>
        /// MarketProtection is a string stored as given, with no parsing or range check.
        /// </summary>
        private string _MarketProtection; 
        public string MarketProtection
        {
            get
            {
                return _MarketProtection;
            }
            set
            {
                _MarketProtection = value; NotifyPropertyChanged("MarketProtection");
            }
        }
        private string _Segment;
        public string Segment
        {
            get { return _Segment; }
            set { _Segment = value; NotifyPropertyChanged("Segment"); }
        }
        private string _ActionBy;
        public string ActionBy
        {
            get { return _ActionBy; }
            set
            {
                _ActionBy = value; NotifyPropertyChanged("ActionBy");
            }
        }
        /// <summary>
        /// SegmentID can be set only within this assembly; Segment is a separate string and nothing
        /// keeps the two in step.
        /// </summary>
        public int SegmentID { get; internal set; }
    }
}
