/*
 * Holds one high/low alert setting row. Each of the six string properties raises PropertyChanged
 * with its own name through the private helper, so bound controls refresh on every assignment. All
 * of them start as null, and none of them is parsed or checked here.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model.Alerts
{
    public class HighLowAlertModel : INotifyPropertyChanged
    {
        private string _Group = null;
        public string Group
        {
            get { return _Group; }
            set
            {
                _Group = value;
                NotifyPropertyChanged("Group");
            }
        }

        private string _HighLow = null;
        public string HighLow
        {
            get { return _HighLow; }
            set
            {
                _HighLow = value;
                NotifyPropertyChanged("HighLow");
            }
        }


        /// <summary>
        /// Kept as text. Turning it into a number, if that is needed, happens outside this class.
        /// </summary>
        private string _HighLowPerChgCheckValue = null;
        public string HighLowPerChgCheckValue
        {
            get { return _HighLowPerChgCheckValue; }
            set
            {
                _HighLowPerChgCheckValue = value;
                NotifyPropertyChanged("HighLowPerChgCheckValue");
            }
        }

        private string _HighLowPerChg = null;
        public string HighLowPerChg
        {
            get { return _HighLowPerChg; }
            set
            {
                _HighLowPerChg = value;
                NotifyPropertyChanged("HighLowPerChg");
            }
        }

        private string _HighLow52Wk = null;
        public string HighLow52Wk
        {
            get { return _HighLow52Wk; }
            set
            {
                _HighLow52Wk = value;
                NotifyPropertyChanged("HighLow52Wk");
            }
        }

        private string _UpperLower = null;
        public string UpperLower
        {
            get { return _UpperLower; }
            set
            {
                _UpperLower = value;
                NotifyPropertyChanged("UpperLower");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The default empty name would signal that every property changed, but each setter here
        /// passes its own name.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            var handler = PropertyChanged;
            // The event is raised only when there is a subscriber, so a model with no listeners
            // can still be assigned without error.
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }
}
