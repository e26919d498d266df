/*
 * Holds one row of hourly trading statistics for a bound view: a time period, open, high, low and
 * close, quantity, two value fields, an average rate and a trade count, every one kept as a
 * string. Each setter stores the incoming text and then calls NotifyPropertyChanged with the
 * property's own name, which raises PropertyChanged so a bound view rereads that one value.
 * Nothing here parses or checks the text, so whatever the caller supplies, null included, is shown
 * as given.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    public class HourlyStatisticsModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields stay null until their setter runs, because the class has no constructor
        /// that fills them.
        /// </summary>
        private string _timeperiod;
        private string _open;
        private string _high;
        private string _low;
        private string _close;
        private string _Qty;
        private string _value;
        private string _value1;
        private string _avgrate;
        private string _trades;

        /// <summary>
        /// Setters do not compare the old and new text, so assigning an equal string still raises
        /// PropertyChanged.
        /// </summary>
        public string timeperiod
        {
            get
            {
                return _timeperiod;
            }
            set
            {
                _timeperiod = value;
                NotifyPropertyChanged("timeperiod");
            }
        }

        public string open
        {
            get
            {
                return _open;
            }
            set
            {
                _open = value;
                NotifyPropertyChanged("open");
            }
        }

        public string high
        {
            get
            {
                return _high;
            }
            set
            {
                _high = value;
                NotifyPropertyChanged("high");
            }
        }

        public string low
        {
            get
            {
                return _low;
            }
            set
            {
                _low = value;
                NotifyPropertyChanged("low");
            }
        }

        public string close
        {
            get
            {
                return _close;
            }
            set
            {
                _close = value;
                NotifyPropertyChanged("close");
            }
        }

        public string Qty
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

        /// <summary>
        /// Inside this setter the keyword value means the incoming argument, not the property, so
        /// _value receives the new text rather than reading itself.
        /// </summary>
        public string value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                NotifyPropertyChanged("value");
            }
        }

        public string value1
        {
            get
            {
                return _value1;
            }
            set
            {
                _value1 = value;
                NotifyPropertyChanged("value1");
            }
        }

        public string avgrate
        {
            get
            {
                return _avgrate;
            }
            set
            {
                _avgrate = value;
                NotifyPropertyChanged("avgrate");
            }
        }


        public string trades
        {
            get
            {
                return _trades;
            }
            set
            {
                _trades = value;
                NotifyPropertyChanged("trades");
            }
        }




        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This helper is public, unlike the private ones in the other models, so outside code can
        /// raise a notification for any name it passes. The null check skips the call when nothing
        /// has subscribed.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
