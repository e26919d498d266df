/*
 * Holds one chat list entry. BrokerLoggedIN and highlightFlag notify on change so login state and
 * highlighting can refresh live. Institute, dealer, member id and chat source/target are plain
 * auto-properties that raise no notification.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    public class UserChatModel : BaseViewModel
    {
        public string InstituteName { get; set; }
        public string DealerName { get; set; }
        public string UserMemberId { get; set; }

        private string _BrokerLoggedIN;
        public string BrokerLoggedIN
        {
            get { return _BrokerLoggedIN; }
            set { _BrokerLoggedIN = value; NotifyPropertyChanged("BrokerLoggedIN"); }
        }

        public string ChatSourceTarget { get; set; }

        private string _highlightFlag;
        public string highlightFlag
        {
            get { return _highlightFlag; }
            set { _highlightFlag = value; NotifyPropertyChanged("highlightFlag"); }
        }
    }
}
