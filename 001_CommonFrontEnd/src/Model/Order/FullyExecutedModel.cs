/*
 * Holds the fields of an executed order row (side, scrip, quantity, average rate, client, times,
 * order id, dealer) for binding, pairing display text with numeric companions used for ordering.
 * Most setters store the value and then call the inherited NotifyPropertyChanged with the
 * property's name. The text and numeric forms, AvgRate with AvgRateInDoubleForSorting, OrdID with
 * OrdIdForSort and ScripCode with ScripCodeInInteger, are set independently, so whoever fills the
 * model keeps each pair consistent.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Order
{
    public class FullyExecutedModel : BaseViewModel
    {
        private string _BuySell;
        private string _ScripID;
        private string _ScripCode;
        private long _ScripCodeInInteger;
        private string _ScripGroup;
        private int _Qty;
        private string _AvgRate;
        private double _AvgRateInDouble;
        private string _ClientID;
        /// <summary>
        /// Timeonly is a separate string, not computed from _Time; updating one leaves the other
        /// unchanged.
        /// </summary>
        private DateTime _Time;
        private string _Timeonly;
        private string _OrdID;
        private ulong _OrdIdForSort;
        private string _OrdType;
        private string _ClientType;
        private string _AvgDirtyPrice;
        private string _DealerName;
        private string _ActionBy;
        private string _orderKey;
        private string _CPcode;
        private bool _IsInstTrade;

        public string BuySell
        {
            get
            {
                return _BuySell;
            }
            set
            {
                _BuySell = value;
                NotifyPropertyChanged("BuySell");
            }
        }

        public string ScripID
        {
            get
            {
                return _ScripID;
            }
            set
            {
                _ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        /// <summary>
        /// Qty is an int, so unlike the text fields it cannot be null and reads 0 before it is set.
        /// </summary>
        public int Qty
        {
            get
            {
                return _Qty;
            }
            set
            {
                _Qty = value;
                NotifyPropertyChanged("Qty");
            }
        }

        public string AvgRate
        {
            get
            {
                return _AvgRate;
            }
            set
            {
                _AvgRate = value;
                NotifyPropertyChanged("AvgRate");
            }
        }

        /// <summary>
        /// Numeric companion of AvgRate: comparing numbers orders 9.5 before 10.25, whereas
        /// comparing the strings "9.5" and "10.25" as text puts "10.25" first because '1' sorts
        /// before '9'. The notification uses the property name, not the field's name.
        /// </summary>
        public double AvgRateInDoubleForSorting
        {
            get
            {
                return _AvgRateInDouble;
            }
            set
            {
                _AvgRateInDouble = value;
                NotifyPropertyChanged("AvgRateInDoubleForSorting");
            }
        }

        public string ClientID
        {
            get
            {
                return _ClientID;
            }
            set
            {
                _ClientID = value;
                NotifyPropertyChanged("ClientID");
            }
        }

        public DateTime Time
        {
            get
            {
                return _Time;
            }
            set
            {
                _Time = value;
                NotifyPropertyChanged("Time");
            }
        }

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

        public string OrdID
        {
            get
            {
                return _OrdID;
            }
            set
            {
                _OrdID = value;
                NotifyPropertyChanged("OrdID");
            }
        }

        /// <summary>
        /// Numeric order id; a ulong holds ids up to 18446744073709551615, and as with AvgRate,
        /// text comparison of OrdID would put "100" before "99".
        /// </summary>
        public ulong OrdIdForSort
        {
            get
            {
                return _OrdIdForSort;
            }
            set
            {
                _OrdIdForSort = value;
                NotifyPropertyChanged("OrdIdForSort");
            }
        }

        public string OrdType
        {
            get
            {
                return _OrdType;
            }
            set
            {
                _OrdType = value;
                NotifyPropertyChanged("OrdType");
            }
        }

        public string ClientType
        {
            get
            {
                return _ClientType;
            }
            set
            {
                _ClientType = value;
                NotifyPropertyChanged("ClientType");
            }
        }

        public string AvgDirtyPrice
        {
            get
            {
                return _AvgDirtyPrice;
            }
            set
            {
                _AvgDirtyPrice = value;
                NotifyPropertyChanged("AvgDirtyPrice");
            }
        }

        public string DealerName
        {
            get
            {
                return _DealerName;
            }
            set
            {
                _DealerName = value;
                NotifyPropertyChanged("DealerName");
            }
        }

        public string ActionBy
        {
            get
            {
                return _ActionBy;
            }
            set
            {
                _ActionBy = value;
                NotifyPropertyChanged("ActionBy");
            }
        }

        /// <summary>
        /// This setter stores the field without calling NotifyPropertyChanged, so a change raises
        /// no notification from here; the same holds for ScripCode, ScripCodeInInteger and
        /// ScripGroup below.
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

        public string ScripCode
        {
            get
            {
                return _ScripCode;
            }
            set
            {
                _ScripCode = value;
            }
        }

        /// <summary>
        /// Long form of ScripCode kept separately; nothing here parses ScripCode, so the two can
        /// disagree if only one is set.
        /// </summary>
        public long ScripCodeInInteger
        {
            get
            {
                return _ScripCodeInInteger;
            }
            set
            {
                _ScripCodeInInteger = value;
            }
        }

        public string ScripGroup
        {
            get
            {
                return _ScripGroup;
            }
            set
            {
                _ScripGroup = value;
            }
        }

        public string CPCode
        {
            get
            {
                return _CPcode;
            }
            set
            {
                _CPcode = value;
                NotifyPropertyChanged("CPCode");
            }
        }

        /// <summary>
        /// Lowercase auto-property with no notification; it and SegmentID are independent and
        /// nothing maps one to the other.
        /// </summary>
        public string segment { get; set; }

        /// <summary>
        /// Any code can read SegmentID, but with an internal setter only code in the same assembly
        /// can assign it.
        /// </summary>
        public int SegmentID
        {
            get;
            internal set;
        }

        /// <summary>
        /// Defaults to false until set, and notifies like the other bindable properties.
        /// </summary>
        public bool IsInstTrade
        {
            get
            {
                return _IsInstTrade;
            }
            set
            {
                _IsInstTrade = value;
                NotifyPropertyChanged("IsInstTrade");
            }
        }
    }
}
