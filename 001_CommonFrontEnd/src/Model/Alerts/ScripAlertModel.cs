/*
 * Holds one scrip's price alert. It keeps numeric percentages and prices alongside separate
 * display strings, and this class computes neither from the other, so callers must update both.
 * The string and double properties raise PropertyChanged. ScripCode, LastTradePrice, ClosePrice,
 * LowerPrice, UpperPrice and PriceSelected are public fields, so they raise no notification and
 * cannot be targets of WPF data binding. Strings start as null and numbers start at 0.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model.Alerts
{
    public class ScripAlertModel : INotifyPropertyChanged
    {
        private string _ScripId = null;
        public string ScripId
        {
            get { return _ScripId; }
            set
            {
                _ScripId = value;
                NotifyPropertyChanged("ScripId");
            }
        }

        /// <summary>
        /// Stored as given. Nothing here checks the sign or range, or that it stays below
        /// UpperPercentage.
        /// </summary>
        private double _LowerPercentage = 0;
        public double LowerPercentage
        {
            get { return _LowerPercentage; }
            set
            {
                _LowerPercentage = value;
                NotifyPropertyChanged("LowerPercentage");
            }
        }

        private double _UpperPercentage = 0;
        public double UpperPercentage
        {
            get { return _UpperPercentage; }
            set
            {
                _UpperPercentage = value;
                NotifyPropertyChanged("UpperPercentage");
            }
        }

        /// <summary>
        /// Display text only. It is not kept in step with the long LowerPrice field.
        /// </summary>
        private string _LowerPriceString = null;
        public string LowerPriceString
        {
            get { return _LowerPriceString; }
            set
            {
                _LowerPriceString = value;
                NotifyPropertyChanged("LowerPriceString");
            }
        }

        private string _UpperPriceString = null;
        public string UpperPriceString
        {
            get { return _UpperPriceString; }
            set
            {
                _UpperPriceString = value;
                NotifyPropertyChanged("UpperPriceString");
            }
        }

        private string _LowerPercentageString = null;
        public string LowerPercentageString
        {
            get { return _LowerPercentageString; }
            set
            {
                _LowerPercentageString = value;
                NotifyPropertyChanged("LowerPercentageString");
            }
        }

        /// <summary>
        /// A separate string from LowerPercentageString. Neither one is computed from the other
        /// here, so both must be set.
        /// </summary>
        private string _LowerPercentageNegString = null;
        public string LowerPercentageNegString
        {
            get { return _LowerPercentageNegString; }
            set
            {
                _LowerPercentageNegString = value;
                NotifyPropertyChanged("LowerPercentageNegString");
            }
        }

        private string _UpperPercentageString = null;
        public string UpperPercentageString
        {
            get { return _UpperPercentageString; }
            set
            {
                _UpperPercentageString = value;
                NotifyPropertyChanged("UpperPercentageString");
            }
        }

        /// <summary>
        /// Text holder. This class does not define or check the allowed states.
        /// </summary>
        private string _TrgState = null;
        public string TrgState
        {
            get { return _TrgState; }
            set
            {
                _TrgState = value;
                NotifyPropertyChanged("TrgState");
            }
        }

        private string _TrgTime = null;
        public string TrgTime
        {
            get { return _TrgTime; }
            set
            {
                _TrgTime = value;
                NotifyPropertyChanged("TrgTime");
            }
        }

        /// <summary>
        /// Public fields rather than properties: bindings cannot observe them and changing them
        /// raises no event.
        /// </summary>
        public long ScripCode;
        public long LastTradePrice;
        public long ClosePrice;
        public long LowerPrice;
        public long UpperPrice;
        /// <summary>
        /// A plain flag next to the price fields. Nothing in this class reads it to choose between
        /// prices and percentages.
        /// </summary>
        public bool PriceSelected;
       
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called by each property setter with that property's name. It does nothing when no one is
        /// subscribed.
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
