/*
 * Holds one instrument's percentage row: its code, scrip name and ID, and two percentages, each
 * stored as a display string plus a decimal sort value. It also has a one-character Identifier.
 * Each setter stores the value and raises this class's own PropertyChanged through its private
 * NotifyPropertyChanged, which does nothing when no one has subscribed.
 */
using System.ComponentModel;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model
{
    public class VarPercentageBroadcastModel : BaseViewModel
    {
        private long _InstrumentCode;

        public long InstrumentCode
        {
            get { return _InstrumentCode; }
            set
            {
                _InstrumentCode = value;
                NotifyPropertyChanged("InstrumentCode");
            }
        }

        private string _ScripName;

        public string ScripName
        {
            get { return _ScripName; }
            set
            {
                _ScripName = value;
                NotifyPropertyChanged("ScripName");
            }
        }

        private string _ScripID;

        public string ScripID
        {
            get { return _ScripID; }
            set
            {
                _ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }     



        /// <summary>
        /// The decimal twin of the VARIMPercetage string. The two are set independently, so a view
        /// that sorts on one and shows the other needs both assigned, or order and text disagree.
        /// </summary>
        private decimal _VARIMPercetageSort;

        public decimal VARIMPercetageSort
        {
            get { return _VARIMPercetageSort; }
            set
            {
                _VARIMPercetageSort = value;
                NotifyPropertyChanged("VARIMPercetageSort");
            }
        }


        private string _VARIMPercetage;

        public string VARIMPercetage
        {
            get { return this._VARIMPercetage; }
            set
            {
                this._VARIMPercetage = value;
                NotifyPropertyChanged("VARIMPercetage");
            }
        }

        private decimal _ELMVARPercentageSort;

        public decimal ELMVARPercentageSort
        {
            get { return this._ELMVARPercentageSort; }
            set
            {
                this._ELMVARPercentageSort = value;
                NotifyPropertyChanged("ELMVARPercentageSort");
            }
        }

        private string _ELMVARPercentage;

        public string ELMVARPercentage
        {
            get { return this._ELMVARPercentage; }
            set
            {
                this._ELMVARPercentage = value;
                NotifyPropertyChanged("ELMVARPercentage");
            }
        }

        /// <summary>
        /// A char, so it reads '\0' until assigned.
        /// </summary>
        private char _Identifier;

        public char Identifier
        {
            get { return this._Identifier; }
            set
            {
                this._Identifier = value;
                NotifyPropertyChanged("Identifier");
            }
        }

        /// <summary>
        /// The setters call the private NotifyPropertyChanged declared in this class, which C# name
        /// lookup finds first, so they raise this event rather than any declared in BaseViewModel.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }
}
