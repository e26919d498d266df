/*
 * Holds one slice of an order as plain strings and counts such as SliceType, Value, Qty, ActualQty
 * and KillQty. Only Reason calls the inherited NotifyPropertyChanged, so a bound view is told of a
 * change only when Reason is reassigned.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Order
{
    public class SliceDetials : BaseViewModel
    {
        public string FullMessageTag { get; set; }
        private int _PartialMsgTag;
        public int PartialMsgTag
        {
            get { return _PartialMsgTag; }
            set
            {
                _PartialMsgTag = value;
            }
        }
        public string SliceType { get; set; }
        public string Value { get; set; }
        public string Qty { get; set; }
        public string BuySell { get; set; }
        /// <summary>
        /// ActualQty and KillQty are ints while Qty is a string; nothing here keeps them
        /// consistent.
        /// </summary>
        public int ActualQty { get; set; }
        public int KillQty { get; set; }
        public string scripID { get; set; }
        public string tValue { get; set; }
        public string avgPrice { get; set; }
        public string BasktProt { get; set; }
        public string clientID { get; set; }
        public string clientType { get; set; }
        public string SliceRefID { get; set; }
        public string CPCode { get; set; }

        private string _Reason; 
        public string Reason 
        {
            get{return _Reason;}
            set
            {
                _Reason = value; NotifyPropertyChanged("Reason");
            }
        }
        
    }
}
