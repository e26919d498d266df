/*
 * Holds one large-value/quantity alert setting for a group. BothAlert, IsSelectedGroup, the group
 * name, the value and quantity thresholds, and the alert type raise PropertyChanged.
 * DisableAlerts, SoundAlert and MarketWatch do not, so a bound view will not see changes to those
 * after binding. The thresholds are longs that start at 0, and the strings start as null.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model.Alerts
{
    public class LargeValueQtyModel : INotifyPropertyChanged
    {
      
        /// <summary>
        /// Raises no notification. This class does not check this flag before any alert fields are
        /// used.
        /// </summary>
        private bool _DisableAlerts;
        public bool DisableAlerts
        {
            get { return _DisableAlerts; }
            set
            {
                _DisableAlerts = value;               
            }
        }

        /// <summary>
        /// Does not notify, unlike BothAlert. The two flags are not linked in this class.
        /// </summary>
        private bool _SoundAlert = false;
        public bool SoundAlert
        {
            get { return _SoundAlert; }
            set
            {
                _SoundAlert = value; 
            }
        }

        private bool _BothAlert = false;
        public bool BothAlert
        {
            get { return _BothAlert; }
            set
            {
                _BothAlert = value;
                NotifyPropertyChanged("BothAlert");
            }
        }

        private bool _IsSelectedGroup = false;
        public bool IsSelectedGroup
        {
            get { return _IsSelectedGroup; }
            set
            {
                _IsSelectedGroup = value;
                NotifyPropertyChanged("IsSelectedGroup");
            }
        }

        private string _GroupForLargeValueAndQty = null;
        public string GroupForLargeValueAndQty
        {
            get { return _GroupForLargeValueAndQty; }
            set
            {
                _GroupForLargeValueAndQty = value;
                NotifyPropertyChanged("GroupForLargeValueAndQty");
            }
        }

        /// <summary>
        /// The default 0 means a new row has no threshold until one is assigned. This class sets no
        /// unit or range.
        /// </summary>
        private long _ValuesForGroup = 0;
        public long ValuesForGroup
        {
            get { return _ValuesForGroup; }
            set
            {
                _ValuesForGroup = value;
                NotifyPropertyChanged("ValuesForGroup");
            }
        }

        private long _QtyForGroup = 0;
        public long QtyForGroup
        {
            get { return _QtyForGroup; }
            set
            {
                _QtyForGroup = value;
                NotifyPropertyChanged("QtyForGroup");
            }
        }

        private string _AlertTypeForLargeValQty = null;
        public string AlertTypeForLargeValQty
        {
            get { return _AlertTypeForLargeValQty; }
            set
            {
                _AlertTypeForLargeValQty = value;
                NotifyPropertyChanged("AlertTypeForLargeValQty");
            }
        }
       

        /// <summary>
        /// A plain store with no notification and no default other than null.
        /// </summary>
        private string _MarketWatch = null;
        public string MarketWatch
        {
            get { return _MarketWatch; }
            set { _MarketWatch = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscriber, the event is skipped, so setters work the same way on models that
        /// are not bound.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }
}
