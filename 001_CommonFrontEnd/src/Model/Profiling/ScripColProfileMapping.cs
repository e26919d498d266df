/*
 * Holds a member ID, trader ID, market watch name and profile name, all as strings. Each setter
 * stores its value and then raises PropertyChanged with its own property name. The class
 * implements INotifyPropertyChanged itself instead of deriving from a base view model, so the
 * event and the private raising method are declared here. Setters do no equality check, so
 * assigning an unchanged value still raises the event.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model.Profiling
{
    public class ScripColProfileMapping : INotifyPropertyChanged
    {

        #region Constructor
        public ScripColProfileMapping() { }

        #endregion
        #region property
        private string _MemberID;
        public string MemberID
        {
            get { return _MemberID; }
            set
            {
                _MemberID = value;
                NotifyPropertyChanged("MemberID");
            }
        }
        private string _TraderID;
        public string TraderID
        {
            get { return _TraderID; }
            set
            {
                _TraderID = value;
                NotifyPropertyChanged("TraderID");
            }
        }
        private string _MarketWatch;
        public string MarketWatch
        {
            get { return _MarketWatch; }
            set
            {
                _MarketWatch = value;
                NotifyPropertyChanged("MarketWatch");
            }
        }
        private string _ProfileName;
        public string ProfileName
        {
            get { return _ProfileName; }
            set
            {
                _ProfileName = value;
                NotifyPropertyChanged("ProfileName");
            }
        }
        #endregion  
        #region Profiling-GetSnapshot
        /// <summary>
        /// Handlers get this instance as sender and the name of the property that was just
        /// assigned.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Method
        /// <summary>
        /// Method to Notify Property
        /// </summary>
        /// <param name="propertyName"></param>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // Nothing is raised when no handler is attached, so setting properties before a view
            // subscribes is silent. Every setter here passes an explicit name, so the default
            // argument is never used.
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, args);
            }
        }
        #endregion
    }
}
