/*
 * Bindable row for an index listing. Each string and number property stores its value and raises
 * PropertyChanged with its own name, so a bound view refreshes field by field. Index is the
 * exception: it starts at 0 and changes without any notification. Change and percentage values are
 * kept as ready-made text, and unlike AllIndicesModel no colour is derived from them here.
 */
using System;

namespace CommonFrontEnd.Model
{
    public class AllIndicesWindow : System.ComponentModel.INotifyPropertyChanged
    {
        private int index = 0;
        /// <summary>
        /// Assigning Index raises no PropertyChanged, so a bound control shows the new value only
        /// when it rereads the property for some other reason.
        /// </summary>
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        private string _IndexId;
        private long _IndexCode;
        private double _PreviousIndexClose;
        private double _IndexValue;
        private string _ChangeInValue;
        private string _perChange;
        private string _PrevLTP1;
        private double _IndicativeClose;

        public string IndexId
        {
            get { return _IndexId; }
            set { _IndexId = value; this.NotifyPropertyChanged("IndexId"); }
        }
        /// <summary>
        /// This is long here, whereas AllIndicesModel.IndexCode is int.
        /// </summary>
        public long IndexCode
        {
            get { return _IndexCode; }
            set { _IndexCode = value; this.NotifyPropertyChanged("IndexCode"); }
        }
        public double PreviousIndexClose
        {
            get { return _PreviousIndexClose; }
            set { _PreviousIndexClose = value; this.NotifyPropertyChanged("PreviousIndexClose"); }
        }
        public double IndexValue
        {
            get { return _IndexValue; }
            set { _IndexValue = value; this.NotifyPropertyChanged("IndexValue"); }
        }
        public string ChangeInValue
        {
            get { return _ChangeInValue; }
            set { _ChangeInValue = value; this.NotifyPropertyChanged("ChangeInValue"); }
        }
        public string perChange
        {
            get { return _perChange; }
            set { _perChange = value; this.NotifyPropertyChanged("perChange"); }
        }
        public string PrevLTP1
        {
            get { return _PrevLTP1; }
            set { _PrevLTP1 = value; this.NotifyPropertyChanged("PrevLTP1"); }
        }
        public double IndicativeClose
        {
            get { return _IndicativeClose; }
            set { _IndicativeClose = value; this.NotifyPropertyChanged("IndicativeClose"); }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The local copy of the delegate stops a concurrent unsubscribe from leaving a null
        /// handler between the check and the call.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
