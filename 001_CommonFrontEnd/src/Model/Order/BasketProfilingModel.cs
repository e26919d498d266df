/*
 * Holds one scrip's row in basket profiling: its identifiers, last traded price as a long and as a
 * string, weightage, shares, computed value, percentages and quantity. Every member has the same
 * name and type as a member of BasketOEModel. Only value, ApproxQty, percent1, percents and
 * quantity call the inherited NotifyPropertyChanged. The other members are plain storage whose
 * later changes are never announced. No arithmetic happens here; each figure is set by the caller.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Order
{
    public class BasketProfilingModel:BaseViewModel
    {
        public long LTPInPa { get; set; }
        //set intermidiate suggested basket value
        public double SuggestedValueForMinQty { get; set; }
        private string _UniqueKey;
        public string UniqueKey
        {
            get { return _UniqueKey; }
            set { _UniqueKey = value; }
        }

        private string _ScripCodeID;
        public string ScripCodeID
        {
            get { return _ScripCodeID; }
            set { _ScripCodeID = value; }
        }


        /// <summary>
        /// Inside this setter value is the incoming argument, so _value = value stores the new
        /// number and then announces "value".
        /// </summary>
        private double _value;
        public double value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyPropertyChanged("value");
            }
        }

        private long _ScripCode;
        public long ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }

        private int _ApproxQty;
        public int ApproxQty
        {
            get { return _ApproxQty; }
            set
            {
                _ApproxQty = value;
                NotifyPropertyChanged("ApproxQty");
            }
        }

        /// <summary>
        /// Unlike percent1 and percents, percent raises no notification, and setting it does not
        /// touch the other two.
        /// </summary>
        private double _percent;
        public double percent
        {
            get { return _percent; }
            set { _percent = value; }
        }
        private double _percent1;
        public double percent1
        {
            get{ return _percent1; }
            set
            {
                _percent1 = value;
                NotifyPropertyChanged("percent1");
            }
        }

        private string _percents;
        public string percents
        {
            get { return _percents; }
            set
            {
                _percents = value;
                NotifyPropertyChanged("percents");
            }
        }
        private double _quantity;
        public double quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                NotifyPropertyChanged("quantity");
            }
        }
        private string _Weightage;
        public string Weightage
        {
            get { return _Weightage; }
            set { _Weightage = value; }
        }
        /// <summary>
        /// LTP is a string and kept apart from the long LTPInPa, so both must be set for a row to
        /// be consistent.
        /// </summary>
        private string _LTP;
        public string LTP
        {
            get { return _LTP; }
            set { _LTP = value; }
        }
        private string _Shares;
        public string Shares
        {
            get { return _Shares; }
            set { _Shares = value; }
        }
    }
}
