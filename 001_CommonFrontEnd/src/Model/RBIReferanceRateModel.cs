/*
 * Holds one reference-rate entry for binding: an int asset code, an asset id, the price both as a
 * long and as a string, and a date string. Each setter raises PropertyChanged with its own name.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    public class RBIReferanceRateModel : INotifyPropertyChanged
    {
        private int _AssetCode;
        private string _AssetId;
        /// <summary>
        /// Price_l and Price are separate fields with no conversion between them, so the caller
        /// must set both to keep the numeric and displayed price in step.
        /// </summary>
        private long _Price_l;
        private string _Price;
        /// <summary>
        /// The date stays a string; nothing here parses it or checks its format.
        /// </summary>
        private string _Date;

        public int AssetCode
        {
            get
            {
                return _AssetCode;
            }
            set
            {
                _AssetCode = value;
                NotifyPropertyChanged("AssetCode");
            }
        }

        public string AssetId
        {
            get
            {
                return _AssetId;
            }
            set
            {
                _AssetId = value;
                NotifyPropertyChanged("AssetId");
            }
        }

        public long Price_l
        {
            get
            {
                return _Price_l;
            }
            set
            {
                _Price_l = value;
                NotifyPropertyChanged("Price_l");
            }
        }

        public string Price
        {
            get
            {
                return _Price;
            }
            set
            {
                _Price = value;
                NotifyPropertyChanged("Price");
            }
        }

        public string Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
                NotifyPropertyChanged("Date");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Skipped when no handler has subscribed.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
