/*
 * Carries a scrip's status, group and code as bindable properties. Each setter stores the value
 * and then calls NotifyPropertyChanged, inherited from BaseViewModel, with the property's own
 * name, and does no equality check or validation of its own.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Trade
{
    public class ScripAllowed : BaseViewModel
    {
        private string _Status;

        public string Status

        {
            get { return _Status; }
            set
            {
                this._Status = value;
                this.NotifyPropertyChanged("Status");
            }
        }

        private string _Group;

        public string Group

        {
            get { return _Group; }
            set
            {
                this._Group = value;
                this.NotifyPropertyChanged("Group");
            }
        }

        private long _ScripCode;

        public long ScripCode

        {
            get { return _ScripCode; }
            set
            {
                this._ScripCode = value;
                this.NotifyPropertyChanged("ScripCode");
            }
        }
    }
}
