/*
 * Pairs a member-trader label with a login flag. Only MemberTrader raises a change notification,
 * so a changed LogOnStatus shows in a bound view only after a fresh read.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Institution
{
    public class MemberTraderLoginStatus : BaseViewModel
    {
        private string _MemberTrader;
        private Boolean _LogonStatus;
        public string MemberTrader
        {
            get { return _MemberTrader; }
            set
            {
                _MemberTrader = value;
                NotifyPropertyChanged("MemberTrader");
            }
        }

        public Boolean LogOnStatus
        {
            get { return _LogonStatus; }
            set
            {
                _LogonStatus = value;

            }
        }
    }
}
