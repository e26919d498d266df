/*
 * Bindable row for a returned stop-loss order, holding each rate three ways. There is the raw
 * string (LimitRate, TriggertRate), a display string (LimitRateString, TriggertRateString) and a
 * decimal used for sorting (LimitRate_Sort, TriggerRate_Sort). Unlike OCOTrgRate in
 * ReturnedOrderModel, none of these is derived from another, so whoever fills a row must set the
 * string and decimal forms together or the sort order and the shown text will disagree. Apart from
 * OrderKey and the SegmentId auto-property, each setter calls the inherited NotifyPropertyChanged
 * with its own property name.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Order
{
    public class ReturnedStopLossOrderModel : BaseViewModel
    {

        private string _BuySell;
        public string BuySell
        {
            get { return _BuySell; }

            set { _BuySell = value; NotifyPropertyChanged("BuySell"); }
        }
        private string _Segment;
        public string Segment
        {
            get { return _Segment; }

            set { _Segment = value; NotifyPropertyChanged("Segment"); }
        }
        private long _SCode;
        public long SCode
        {
            get { return _SCode; }

            set { _SCode = value; NotifyPropertyChanged("SCode"); }
        }
        private string _ScripID;
        public string ScripID
        {
            get { return _ScripID; }

            set { _ScripID = value; NotifyPropertyChanged("ScripID"); }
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
        private string _LimitRate;
        public string LimitRate
        {
            get { return _LimitRate; }

            set { _LimitRate = value; NotifyPropertyChanged("LimitRate"); }
        }
        private string _LimitRateString;
        public string LimitRateString
        {
            get { return _LimitRateString; }

            set { _LimitRateString = value; NotifyPropertyChanged("LimitRateString"); }
        }
        /// <summary>
        /// Set independently of LimitRate. A limit string of "250.75" sorts as 250.75 only if
        /// 250.75m is also assigned here; left unset it sorts as 0.
        /// </summary>
        private decimal _LimitRate_Sort;
        public decimal LimitRate_Sort
        {
            get { return _LimitRate_Sort; }

            set { _LimitRate_Sort = value; NotifyPropertyChanged("LimitRate_Sort"); }

        }
        private string _TriggertRate;
        public string TriggertRate
        {
            get
            {

                return _TriggertRate;

            }
            set { _TriggertRate = value; NotifyPropertyChanged("TriggertRate"); }

        }
        /// <summary>
        /// Same rule as LimitRate_Sort: it stays 0 until assigned, so unset rows group together at
        /// one end of a trigger-rate sort.
        /// </summary>
        private decimal _TriggerRate_Sort;
        public decimal TriggerRate_Sort
        {
            get { return _TriggerRate_Sort; }

            set { _TriggerRate_Sort = value; NotifyPropertyChanged("TriggerRate_Sort"); }

        }
        private string _TriggertRateString;
        public string TriggertRateString
        {
            get { return _TriggertRateString; }

            set { _TriggertRateString = value; NotifyPropertyChanged("TriggertRateString"); }
        }
        private string _ClientID;
        public string ClientID
        {
            get { return _ClientID; }

            set { _ClientID = value; NotifyPropertyChanged("ClientID"); }
        }
        private string _CPcode;
        public string CPCode
        {
            get { return _CPcode; }

            set { _CPcode = value; NotifyPropertyChanged("CPCode"); }
        }
        private string _ActionBy;
        public string ActionBy
        {
            get { return _ActionBy; }

            set { _ActionBy = value; NotifyPropertyChanged("ActionBy"); }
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
            get { return _Timeonly; }

            set { _Timeonly = value; NotifyPropertyChanged("Timeonly"); }
        }
        private string _OrdID;
        public string OrdID
        {
            get { return _OrdID; }

            set { _OrdID = value; NotifyPropertyChanged("OrdID"); }
        }
        private string _ClientType;
        public string ClientType
        {
            get { return _ClientType; }

            set { _ClientType = value; NotifyPropertyChanged("ClientType"); }
        }
        
         /// <summary>
         /// OrderKey stores without notification, so changing it does not refresh a bound view.
         /// </summary>
         private string _orderKey;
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
        /// <summary>
        /// SegmentId can be set only from within this assembly and raises no notification. Its
        /// casing differs from SegmentID on the other order models, which matters for name-based
        /// binding.
        /// </summary>
        public int SegmentId { get; internal set; }
    }
}
