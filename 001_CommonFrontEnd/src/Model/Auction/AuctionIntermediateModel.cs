/*
 * Holds one auction offer as it is being edited: scrip, client, offer quantity, old and new rates,
 * cutoff and floor prices, and the reply, order key and offer id. Every property except FloorPrice
 * raises a notification through the inherited NotifyPropertyChanged, so views bound to it refresh
 * on assignment. Several values are stored twice, once as text and once as a number, and nothing
 * here keeps the two forms in step.
 */
using CommonFrontEnd.ViewModel;


namespace CommonFrontEnd.Model.Auction
{
    public class AuctionIntermediateModel : BaseViewModel
    {
        string _ScripId;
        string _SCode;
        int _OfferQty;
        /// <summary>
        /// The old rate is kept as text here and as an int in _OldRateInInt. Setting one does not
        /// update the other, so callers must set both.
        /// </summary>
        string _OldRate;
        int _OldRateInInt;
        string _NewRate;
        /// <summary>
        /// The cutoff rate is likewise split between this text field and _CutOffRateInDouble, with
        /// no conversion between them.
        /// </summary>
        string _CutoffRate;
        double _CutOffRateInDouble;
        /// <summary>
        /// The field name differs from its property FloorPrice. Searches for the property name will
        /// not find this field.
        /// </summary>
        string _FlooringPrice;
        string _ClientId;
        string _Reply;
        string _OrderKey;
        string _offerId;

        public string ScripId
        {
            get { return _ScripId; }
            set
            {
                _ScripId = value;
                // The string must equal the property name exactly; a mismatch leaves bindings on
                // the old value with no error.
                NotifyPropertyChanged("ScripId");
            }
        }
        public string SCode
        {
            get { return _SCode; }
            set
            {
                _SCode = value;
                NotifyPropertyChanged("SCode");
            }
        }
        public int OfferQty
        {
            get { return _OfferQty; }
            set
            {
                _OfferQty = value;
                NotifyPropertyChanged("OfferQty");
            }
        }
        public string OldRate
        {
            get { return _OldRate; }
            set
            {
                _OldRate = value;
                NotifyPropertyChanged("OldRate");
            }
        }
        public int OldRateInInt
        {
            get { return _OldRateInInt; }
            set
            {
                _OldRateInInt = value;
                NotifyPropertyChanged("OldRateInInt");
            }
        }
        public string NewRate
        {
            get { return _NewRate; }
            set
            {
                _NewRate = value;
                NotifyPropertyChanged("NewRate");
            }
        }
        public string CutoffRate
        {
            get { return _CutoffRate; }
            set
            {
                _CutoffRate = value;
                NotifyPropertyChanged("CutoffRate");
            }
        }
        public double CutOffRateInDouble
        {
            get { return _CutOffRateInDouble; }
            set
            {
                _CutOffRateInDouble = value;
                NotifyPropertyChanged("CutOffRateInDouble");
            }
        }
        /// <summary>
        /// Unlike the other properties, the setter raises no notification. A view bound to
        /// FloorPrice keeps the value it read first, even after this is reassigned.
        /// </summary>
        public string FloorPrice
        {
            get { return _FlooringPrice; }
            set { _FlooringPrice = value; }
        }

        public string ClientId
        {
            get { return _ClientId; }
            set
            {
                _ClientId = value;
                NotifyPropertyChanged("ClientId");
            }
        }
        public string Reply
        {
            get { return _Reply; }
            set
            {
                _Reply = value;
                NotifyPropertyChanged("Reply");
            }
        }

        public string OrderKey
        {
            get { return _OrderKey; }
            set
            {
                _OrderKey = value;
                NotifyPropertyChanged("OrderKey");
            }
        }
        public string OfferId
        {
            get { return _offerId; }
            set
            {
                _offerId = value;
                NotifyPropertyChanged("OfferId");
            }
        }
    }
}
