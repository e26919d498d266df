/*
 * Holds one order row of text and numeric fields and implements INotifyPropertyChanged itself
 * instead of inheriting BaseViewModel. Each notifying setter stores its value first and then calls
 * the private NotifyPropertyChanged, which fires PropertyChanged with the property's name only
 * when a handler is attached. BulkOrderQueueIndex, OrderKey, MessageTag, Segment and the
 * auto-properties store without notifying. Several values come in two forms, such as Rate and
 * Price, OCOTrgRate and OCOTrgPrice, and OrdID and OrdId, and the class keeps no link between
 * them, so whoever fills it sets both.
 */
using System;
using CommonFrontEnd.ViewModel;
using System.ComponentModel;

namespace CommonFrontEnd.Model.Order
{
    public class PendingOrder : INotifyPropertyChanged
    {
        private Int32 _BulkOrderQueueIndex;
        private string _orderKey;
        private string _BuySell;
        private string _Timeonly;
        private Int32 _TotalQty;
        private string _protectionPercent;
        private Int32 _RevQty;
        private Int64 _SCode;
        private string _ScripID;
        private string _ScripGroup;
        private string _Rate;
        private decimal _Price;
        private string _ClientID;
        private DateTime _Time;
        private string _OrdNumber;
        private string _ClientType;
        private string _RetainTill;
        /// <summary>
        /// The only field with an initializer: CPCode reads as an empty string rather than null
        /// until assigned, while the other string fields start null.
        /// </summary>
        private string _CPCode=string.Empty;
        private string _OCOTrgRate;
        private decimal _OCOTrgPrice;
        private string _OrderStatus;
        private Int64 _Yield;
        private string _DirtyPrice;
        private string _ActionBy;
        private string _OEREmarks;
        /// <summary>
        /// _OrdID (string) and _OrdId (Int64) differ only in letter case, and so do their
        /// properties and notification names; a binding or call must use the exact case to reach
        /// the intended one.
        /// </summary>
        private string _OrdID;
        private Int64 _OrdId;
        /// <summary>
        /// UInt32, unlike the Int32 MessageTag of BaseMemberQuery: a value above 2147483647 fits
        /// here but not there, and a negative value fits there but not here.
        /// </summary>
        private UInt32 _messageTag;
        private string _orderType;
        private string _segment;
        /// <summary>
        /// PendingQty and TotalQty are independent; nothing here computes PendingQty from TotalQty
        /// or checks that it stays between 0 and TotalQty.
        /// </summary>
        private Int32 _PendingQty;
        private string _DealerName;

        /// <summary>
        /// Plain property; changing it raises no PropertyChanged.
        /// </summary>
        public Int32 BulkOrderQueueIndex
        {
            get { return _BulkOrderQueueIndex; }
            set { _BulkOrderQueueIndex = value; }
        }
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

        public string BuySell { 
            get
            {
               return _BuySell;
            }
            set
            {
               _BuySell = value;
                // The field is written before the event fires, so a handler that reads BuySell
                // during PropertyChanged already sees the new value.
                NotifyPropertyChanged("BuySell");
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

        public Int32 TotalQty 
        {
            get
            {
               return _TotalQty;
            }
            set
            {
               _TotalQty = value;
                NotifyPropertyChanged("TotalQty");
            }
        }

        /// <summary>
        /// ProtectionPercent is text; nothing here parses it or bounds it to the range 0 to 100.
        /// </summary>
        public string ProtectionPercent
        {
            get { return _protectionPercent; }
            set
            {
                _protectionPercent = value;
                NotifyPropertyChanged("ProtectionPercent");
            }
        }

        public Int32 RevQty 
        {
            get
            {
               return _RevQty;
            }
            set
            {
               _RevQty = value;
                NotifyPropertyChanged("RevQty");
            }
        }

        /// <summary>
        /// SCode is numeric and ScripID is text; nothing here checks one against the other.
        /// </summary>
        public Int64 SCode 
        {
            get
            {
               return _SCode;
            }
            set
            {
               _SCode = value;
                NotifyPropertyChanged("SCode");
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
        public string ScripGroup
        {
            get
            {
                return _ScripGroup;
            }
            set
            {
                _ScripGroup = value;
                NotifyPropertyChanged("ScripGroup");
            }

        }

        public String Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                _Rate = value;
                NotifyPropertyChanged("Rate");
            }
        }

        /// <summary>
        /// The decimal Price sits beside the string Rate; setting Rate to "101.50", for example,
        /// leaves Price at whatever it was, 0 by default.
        /// </summary>
        public decimal Price 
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

        /// <summary>
        /// Time and Timeonly are set separately; Timeonly is not derived from Time.
        /// </summary>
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

        public string OrdNumber 
        {
            get
            {
               return _OrdNumber;
            }
            set
            {
               _OrdNumber = value;
                NotifyPropertyChanged("OrdNumber");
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

        public string RetainTill 
        {
            get
            {
               return _RetainTill;
            }
            set
            {
               _RetainTill = value;
                NotifyPropertyChanged("RetainTill");
            }
        }

        public string CPCode
        {
          get
          {
            return _CPCode;
          }
          set
          {
            _CPCode = value;
            NotifyPropertyChanged("CPCode");
          }
        }

        public string OCOTrgRate 
        {
            get
            {
                return _OCOTrgRate;
            }
            set
            {
                _OCOTrgRate = value;
                NotifyPropertyChanged("OCOTrgRate");
            }
        }

        public decimal OCOTrgPrice 
        {
            get
            {
               return _OCOTrgPrice;
            }
            set
            {
               _OCOTrgPrice = value;
                NotifyPropertyChanged("OCOTrgPrice");
            }
        }

        public string OrderStatus 
        {
            get
            {
               return _OrderStatus;
            }
            set
            {
               _OrderStatus = value;
                NotifyPropertyChanged("OrderStatus");
            }
        }

        /// <summary>
        /// Yield is Int64, so it holds only whole numbers; a fractional figure cannot be stored
        /// without scaling.
        /// </summary>
        public Int64 Yield 
        {
            get
            {
               return _Yield;
            }
            set
            {
               _Yield = value;
                NotifyPropertyChanged("Yield");
            }
        }

        public string DirtyPrice 
        {
            get
            {
               return _DirtyPrice;
            }
            set
            {
               _DirtyPrice = value;
                NotifyPropertyChanged("DirtyPrice");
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

        public string OEREmarks 
        {
            get
            {
               return _OEREmarks;
            }
            set
            {
               _OEREmarks = value;
                NotifyPropertyChanged("OEREmarks");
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

        public Int64 OrdId 
        {
            get
            {
               return _OrdId;
            }
            set
            {
               _OrdId = value;
                NotifyPropertyChanged("OrdId");
            }
        }

        public UInt32 MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }

        public string OrderType
        {
            get
            {
                return _orderType;
            }
            set
            {
                _orderType = value;
                NotifyPropertyChanged("OrderType");
            }
        }

        public string Segment
        {
            get { return _segment; }
            set { _segment = value; }
        }

        public Int32 PendingQty
        {
            get
            {
                return _PendingQty;
            }
            set
            {
                _PendingQty = value;
                NotifyPropertyChanged("PendingQty");
            }
        }

        /// <summary>
        /// isInstOrder and IsBOWOrder are plain auto-properties that default to false and raise no
        /// notification.
        /// </summary>
        public bool isInstOrder { get; set; }

        /// <summary>
        /// Anyone can read SegmentID, but only code in the same assembly can assign it.
        /// </summary>
        public int SegmentID
        {
            get;
            internal set;
        }

        public bool IsBOWOrder
        {
            get;
            set;
        }

        /// <summary>
        /// Subscribers attach here; with none attached, NotifyPropertyChanged does nothing, so
        /// setting properties before any subscriber attaches raises nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every caller in this class passes its property's name explicitly, so the default
        /// argument is never used from here.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            // The null test skips raising when no handlers are attached; invoking a null delegate
            // would throw NullReferenceException.
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Declared after the event and helper, but notifies the same way, under the name
        /// "DealerName".
        /// </summary>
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
    }

}
