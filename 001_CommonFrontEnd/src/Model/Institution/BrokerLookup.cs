/*
 * Pairs a broker identifier and name, which are plain auto-properties without notification, with a
 * login status string that raises a change notification when set.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    public class BrokerLookup : BaseViewModel
    {
        public int BrokerId { get; set; }
        public string BrokerName { get; set; }

        private string _IsBrokerLoggedIn;
        public string IsBrokerLoggedIn
        {
            get { return _IsBrokerLoggedIn; }
            set { _IsBrokerLoggedIn = value; NotifyPropertyChanged("IsBrokerLoggedIn"); }
        }
    }
}
