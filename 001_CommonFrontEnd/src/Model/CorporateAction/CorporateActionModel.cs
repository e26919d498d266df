/*
 * Carries one corporate action row for data binding. Each setter stores its value and then raises
 * PropertyChanged with the property's name through NotifyPropertyChanged. Dates are held as text
 * in exDate, recordDate and the book closure fields, alongside separate exDateSort and
 * recordDateSort strings and two DateTime fields. The class derives none of these from another, so
 * each holds only what was last assigned.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model.CorporateAction
{

    public class CorporateActionModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Private backing fields; the public setters below are the only members that change them.
        /// </summary>
        private Int32 _bcrduniqueness;
        /// <summary>
        /// Int64 holds values up to 9223372036854775807, unlike the Int32 bcrduniqueness beside it.
        /// </summary>
        private Int64 _scripCode;

        public Int32 bcrduniqueness
        {
            get { return _bcrduniqueness; }
            // The setter assigns first and then notifies, so a handler that reads bcrduniqueness
            // sees the new value. There is no equality check, so assigning the same value still
            // raises the event.
            set
            {
                _bcrduniqueness = value;
                // The string passed must match the property name exactly, including its lower-case
                // first letter. A renamed property with a stale literal would leave bound
                // listeners unaware of changes.
                NotifyPropertyChanged("bcrduniqueness");
            }
        }

        public Int64 scripCode
        {
            get { return _scripCode; }
            set
            {
                _scripCode = value;
                NotifyPropertyChanged("scripCode");
            }
        }

        private string _scripID;
        public string ScripID
        {
            get { return _scripID; }
            set
            {
                _scripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        private string _group;
        public string Group
        {
            get { return _group; }
            set
            {
                _group = value;
                NotifyPropertyChanged("Group");
            }
        }

        private string _bookClosureFrom;
        public string bookClosureFrom
        {
            get { return _bookClosureFrom; }
            set
            {
                _bookClosureFrom = value;
                NotifyPropertyChanged("bookClosureFrom");
            }
        }

        private string _bookClosureTo;
        public string bookClosureTo
        {
            get { return _bookClosureTo; }
            set
            {
                _bookClosureTo = value;
                NotifyPropertyChanged("bookClosureTo");
            }
        }

        private string _purposeOrEvent;
        public string purposeOrEvent
        {
            get { return _purposeOrEvent; }
            set
            {
                _purposeOrEvent = value;
                NotifyPropertyChanged("purposeOrEvent");
            }
        }

        private string _exDate;
        public string exDate
        {
            get { return _exDate; }
            set
            {
                _exDate = value;
                NotifyPropertyChanged("exDate");
            }
        }

        /// <summary>
        /// exDateSort is kept apart from exDate, and nothing here fills one from the other, so each
        /// must be set on its own.
        /// </summary>
        private string _exDateSort;
        public string exDateSort
        {
            get { return _exDateSort; }
            set
            {
                _exDateSort = value;
                NotifyPropertyChanged("exDateSort");
            }
        }

        private string _scripName;
        public string scripName
        {
            get { return _scripName; }
            set
            {
                _scripName = value;
                NotifyPropertyChanged("scripName");
            }
        }

        private string _bcOrRdFlag;
        public string bcOrRdFlag
        {
            get { return _bcOrRdFlag; }
            set
            {
                _bcOrRdFlag = value;
                NotifyPropertyChanged("bcOrRdFlag");
            }
        }

        private string _applicableFor;
        public string applicableFor
        {
            get { return _applicableFor; }
            set
            {
                _applicableFor = value;
                NotifyPropertyChanged("applicableFor");
            }
        }

        private string _NDStartSetlNumber;
        public string NDStartSetlNumber
        {
            get { return _NDStartSetlNumber; }
            set
            {
                _NDStartSetlNumber = value;
                NotifyPropertyChanged("NDStartSetlNumber");
            }
        }

        private string _NDEndSetlNumber;
        public string NDEndSetlNumber
        {
            get { return _NDEndSetlNumber; }
            set
            {
                _NDEndSetlNumber = value;
                NotifyPropertyChanged("NDEndSetlNumber");
            }
        }

        private string _deliverySettlement;
        public string deliverySettlement
        {
            get { return _deliverySettlement; }
            set
            {
                _deliverySettlement = value;
                NotifyPropertyChanged("deliverySettlement");
            }
        }

        private string _NdStartDate;
        public string NdStartDate
        {
            get { return _NdStartDate; }
            set
            {
                _NdStartDate = value;
                NotifyPropertyChanged("NdStartDate");
            }
        }

        private string _ndEndDate;
        public string ndEndDate
        {
            get { return _ndEndDate; }
            set
            {
                _ndEndDate = value;
                NotifyPropertyChanged("ndEndDate");
            }
        }

        private string _recordDate;
        public string recordDate
        {
            get { return _recordDate; }
            set
            {
                _recordDate = value;
                NotifyPropertyChanged("recordDate");
            }
        }

        private string _recordDateSort;
        public string recordDateSort
        {
            get { return _recordDateSort; }
            set
            {
                _recordDateSort = value;
                NotifyPropertyChanged("recordDateSort");
            }
        }

        private string _NdOrNDAndExFlag;
        public string NdOrNDAndExFlag
        {
            get { return _NdOrNDAndExFlag; }
            set
            {
                _NdOrNDAndExFlag = value;
                NotifyPropertyChanged("NdOrNDAndExFlag");
            }
        }

        private string _DisplayNdOrNDAndExFlag;
        public string DisplayNdOrNDAndExFlag
        {
            get { return _DisplayNdOrNDAndExFlag; }
            set
            {
                _DisplayNdOrNDAndExFlag = value;
                NotifyPropertyChanged("DisplayNdOrNDAndExFlag");
            }
        }

        /// <summary>
        /// An unset DateTime holds DateTime.MinValue rather than null, so a model whose
        /// BcStartDateTime was never assigned still reports a value.
        /// </summary>
        private DateTime _BcStartDateTime;
        public DateTime BcStartDateTime
        {
            get { return _BcStartDateTime; }
            set
            {
                _BcStartDateTime = value;
                NotifyPropertyChanged("BcStartDateTime");
            }
        }

        private DateTime _BcEndDateTime;
        public DateTime BcEndDateTime
        {
            get { return _BcEndDateTime; }
            set
            {
                _BcEndDateTime = value;
                NotifyPropertyChanged("BcEndDateTime");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so other code can raise a notification for any name. When no handler is
        /// attached, PropertyChanged is null and the call does nothing.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                this.PropertyChanged(this, e);
            }
        }

    }
}
