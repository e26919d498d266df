/*
 * Holds an offer rate and an offer quantity for one auction entry, and raises PropertyChanged each
 * time either is assigned so that bound views can refresh. The rate is kept as text while the
 * quantity is a 64-bit integer, and nothing here converts between them or checks their values.
 */
using System;
using System.ComponentModel;




namespace CommonFrontEnd.Model.Auction
{
    public class AuctionDetModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Each field has exactly one public property that writes it and raises its notification.
        /// </summary>
        string _Orate;
        Int64 _CuOQty;

        public string OfferRate
        {
            get { return _Orate; }
            set
            {
                _Orate = value;
                // The name passed must match the property name exactly, or bound views will not
                // refresh; the event fires even when the new value equals the old one.
                NotifyPropertyChanged("OfferRate");
            }
        }
        public Int64 OfferQty
        {
            get { return _CuOQty; }
            set
            {
                _CuOQty = value;
                NotifyPropertyChanged("OfferQty");
            }
        }
	 public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When no handler is attached, nothing is raised. With the default empty name, listeners
        /// treat it as "all properties changed."
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {

                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
           
        }
    }
}
