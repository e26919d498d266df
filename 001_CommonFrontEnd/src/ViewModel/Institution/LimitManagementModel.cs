/*
 * Holds four integer limits, a default and a daily value for both the Inst and NonInst broker
 * cases, as bindable properties. Each setter stores its backing field and then calls the inherited
 * NotifyPropertyChanged with that property's name.
 */
namespace CommonFrontEnd.ViewModel.Institution
{
    class LimitManagementModel: BaseViewModel
    {
        public int DefaultInstBroker
        {
            get { return _defaultInstBroker; }
            // The string passed must match the property name exactly. The call runs on every set,
            // even when the value is unchanged.
            set { _defaultInstBroker = value; NotifyPropertyChanged("DefaultInstBroker"); }
        }

        public int DailyInstBroker
        {
            get { return _dailyInstBroker; }
            set { _dailyInstBroker = value; NotifyPropertyChanged("DailyInstBroker"); }
        }

        public int DefaultNonInstBroker
        {
            get { return _defaultNonInstBroker; }
            set { _defaultNonInstBroker = value; NotifyPropertyChanged("DefaultNonInstBroker"); }
        }

        public int DailyNonInstBroker
        {
            get { return _dailyNonInstBroker; }
            set { _dailyNonInstBroker = value; NotifyPropertyChanged("DailyNonInstBroker"); }
        }


        /// <summary>
        /// These fields start at zero until a setter assigns them. Writing to them directly skips
        /// the NotifyPropertyChanged call.
        /// </summary>
        private int _defaultInstBroker;
        private int _dailyInstBroker;
        private int _defaultNonInstBroker;
        private int _dailyNonInstBroker;
    }
}
