/*
 * Represents one row of a futures chain for data binding. Each setter stores its value and raises
 * a change notification through the inherited NotifyPropertyChanged, so the bound row refreshes.
 * Identifiers such as the asset token and scrip code are 64-bit integers, while prices,
 * quantities, change and open-interest figures are kept as preformatted text with no numeric
 * parsing.
 */
using System;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.OptionChainWindow
{
    public class FutureChainModel : BaseViewModel
    {
        private string _InstrumentType;

        public string InstrumentType
        {
            get { return _InstrumentType; }
            set { _InstrumentType = value; NotifyPropertyChanged("InstrumentType"); }
        }

        /// <summary>
        /// Identifies the underlying asset as a 64-bit number; it is separate from ScripCode, and
        /// neither setter updates the other.
        /// </summary>
        private long _AssetTokenNumber;

        public long AssetTokenNumber
        {
            get { return _AssetTokenNumber; }
            set { _AssetTokenNumber = value; NotifyPropertyChanged("AssetTokenNumber"); }
        }

        private long _ScripCode;

        public long ScripCode
        {
            get { return _ScripCode; }
            set
            {
                _ScripCode = value;
                NotifyPropertyChanged("ScripCode");
            }
        }

        private String _ScripId;

        public String ScripId
        {
            get { return _ScripId; }
            set { _ScripId = value; NotifyPropertyChanged("ScripId"); }
        }

        /// <summary>
        /// The backing field is declared as String while the property uses string; both name
        /// System.String, so no conversion happens.
        /// </summary>
        private String _ExpiryDate;

        public string ExpiryDate
        {
            get { return _ExpiryDate; }
            set { _ExpiryDate = value; NotifyPropertyChanged("ExpiryDate"); }
        }

        /// <summary>
        /// Market figures from here on are stored exactly as given; nothing in this class validates
        /// or formats them, so callers must supply display-ready text.
        /// </summary>
        private string _Ltp;

        public string Ltp
        {
            get { return _Ltp; }
            set { _Ltp = value; NotifyPropertyChanged("Ltp"); }
        }

        private string _Chg;

        public string Chg
        {
            get { return _Chg; }
            set { _Chg = value; NotifyPropertyChanged("Chg"); }
        }

        private string _BRate;

        public string BRate
        {
            get { return _BRate; }
            set { _BRate = value; NotifyPropertyChanged("BRate"); }
        }
        private string _ORate;

        public string ORate
        {
            get { return _ORate; }
            set { _ORate = value; NotifyPropertyChanged("ORate"); }
        }
        private string _BQty;

        public string BQty
        {
            get { return _BQty; }
            set { _BQty = value; NotifyPropertyChanged("BQty"); }
        }

        private string _OQty;

        public string OQty
        {
            get { return _OQty; }
            set { _OQty = value; NotifyPropertyChanged("OQty"); }
        }


        private string _PremDisc;

        public string PremDisc
        {
            get { return _PremDisc; }
            set { _PremDisc = value; NotifyPropertyChanged("PremDisc"); }
        }

        /// <summary>
        /// Open interest and its change are two independent strings; OIChg is not computed from OI
        /// here.
        /// </summary>
        private string _OI;

        public string OI
        {
            get { return _OI; }
            set { _OI = value; NotifyPropertyChanged("OI"); }
        }

        private string _OIChg;

        public string OIChg
        {
            get { return _OIChg; }
            set { _OIChg = value; NotifyPropertyChanged("OIChg"); }
        }
    }
}
