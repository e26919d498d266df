/*
 * Represents one strike row of an option chain for data binding, pairing call-side values (C
 * prefix) with put-side values (P prefix) around a shared strike and expiry. Every setter stores
 * its value and raises a change notification through the inherited NotifyPropertyChanged, so a
 * bound cell refreshes when that single value changes. Figures are kept as display text. The class
 * does no parsing, formatting or cross-field calculation, so callers must keep related fields
 * consistent.
 */
using System;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.OptionChainWindow
{
    public class OptionChainModel : BaseViewModel
    {
        #region variables

        /// <summary>
        /// The call and put legs of the same strike carry their own scrip codes, separate from the
        /// row-level ScripCode.
        /// </summary>
        private long _CallScripCode;
        private long _PutScripCode;

        /// <summary>
        /// The strike is held twice, as a number and as text; neither setter updates the other, so
        /// callers must assign both to keep them in step.
        /// </summary>
        private long _OcStrkPrcLong;

        private string _OcStrkPrc;
        private long _ScripCode;
        /// <summary>
        /// Stored and notified only; nothing here applies it to the text values.
        /// </summary>
        private long _Precision;

        private string _CCallOI;

        private string _COIChg;
        private string _CBQty;
        private string _COQty;
        private string _CBRate;
        private string _CORate;
        private string _CLTP;
        private string _CChg;

        private String _ExpiryDate;
        private String _UnderlyingAsset;

        private string _PChg;
        private string _PLTP;
        private string _PBRate;
        private string _PORate;
        private string _PBQty;

        private string _POQty;

        private string _POIChg;

        private string _PPutOI;

        /// <summary>
        /// The colour fields are plain strings set by callers; this class never derives them from
        /// the open-interest values.
        /// </summary>
        private string _Color_CCallOI;

        private string _Color_PPutOI;

        #endregion

        #region Properties

        public long CallScripCode
        {
            get { return _CallScripCode; }
            set
            {
                _CallScripCode = value;
                NotifyPropertyChanged("CallScripCode");
            }
        }
        public long PutScripCode
        {
            get { return _PutScripCode; }
            set
            {
                _PutScripCode = value;
                NotifyPropertyChanged("PutScripCode");
            }
        }

        public long OcStrkPrcLong
        {
            get { return _OcStrkPrcLong; }
            set { _OcStrkPrcLong = value; NotifyPropertyChanged("OcStrkPrcLong"); }
        }


        public string OcStrkPrc
        {
            get { return _OcStrkPrc; }
            set { _OcStrkPrc = value; NotifyPropertyChanged("OcStrkPrc"); }
        }

        public long ScripCode
        {
            get { return _ScripCode; }
            set
            {
                _ScripCode = value;
                NotifyPropertyChanged("ScripCode");
            }
        }
        public long Precision
        {
            get { return _Precision; }
            set
            {
                _Precision = value;
                NotifyPropertyChanged("Precision");
            }
        }

        /// <summary>
        /// Notifies only CCallOI and leaves Color_CCallOI untouched, so a caller that changes open
        /// interest must also set the colour if the highlight should follow it.
        /// </summary>
        public string CCallOI
        {
            get { return _CCallOI; }
            set
            {
                _CCallOI = value;

                NotifyPropertyChanged("CCallOI");
            }
        }

        /// <summary>
        /// Declared as String while its field is string; both name System.String.
        /// </summary>
        public String COIChg
        {
            get { return _COIChg; }
            set { _COIChg = value; NotifyPropertyChanged("COIChg"); }
        }

        public string CBQty
        {
            get { return _CBQty; }
            set { _CBQty = value; NotifyPropertyChanged("CBQty"); }
        }

        public string COQty
        {
            get { return _COQty; }
            set { _COQty = value; NotifyPropertyChanged("COQty"); }
        }

        public string CBRate
        {
            get { return _CBRate; }
            set { _CBRate = value; NotifyPropertyChanged("CBRate"); }
        }

        public string CORate
        {
            get { return _CORate; }
            set { _CORate = value; NotifyPropertyChanged("CORate"); }
        }

        public string CLTP
        {
            get { return _CLTP; }
            set { _CLTP = value; NotifyPropertyChanged("CLTP"); }
        }
        public string CChg
        {
            get { return _CChg; }
            set { _CChg = value; NotifyPropertyChanged("CChg"); }
        }
        public String ExpiryDate
        {
            get { return _ExpiryDate; }
            set { _ExpiryDate = value; NotifyPropertyChanged("ExpiryDate"); }
        }

        public String UnderlyingAsset
        {
            get { return _UnderlyingAsset; }
            set { _UnderlyingAsset = value; NotifyPropertyChanged("UnderlyingAsset"); }
        }
        public string PChg
        {
            get { return _PChg; }
            set { _PChg = value; NotifyPropertyChanged("PChg"); }
        }

        public string PLTP
        {
            get { return _PLTP; }
            set { _PLTP = value; NotifyPropertyChanged("PLTP"); }
        }

        public string PBRate
        {
            get { return _PBRate; }
            set { _PBRate = value; NotifyPropertyChanged("PBRate"); }
        }

        public string PORate
        {
            get { return _PORate; }
            set { _PORate = value; NotifyPropertyChanged("PORate"); }
        }

        public string PBQty
        {
            get { return _PBQty; }
            set { _PBQty = value; NotifyPropertyChanged("PBQty"); }
        }
        public string POQty
        {
            get { return _POQty; }
            set { _POQty = value; NotifyPropertyChanged("POQty"); }
        }

        /// <summary>
        /// Follows the same store-then-notify order as the other setters, so a handler reading
        /// POIChg during the notification sees the new value.
        /// </summary>
        public string POIChg
        {
            get { return _POIChg; }
            set
            {
                _POIChg = value;
                NotifyPropertyChanged("POIChg");
            }
        }

        public string PPutOI
        {
            get { return _PPutOI; }
            set { _PPutOI = value; NotifyPropertyChanged("PPutOI"); }
        }
        /// <summary>
        /// The string passed to NotifyPropertyChanged must match the property name exactly, or a
        /// binding on that name will not refresh.
        /// </summary>
        public string Color_CCallOI
        {
            get { return _Color_CCallOI; }
            set { _Color_CCallOI = value; NotifyPropertyChanged("Color_CCallOI"); }
        }

        public string Color_PPutOI
        {
            get { return _Color_PPutOI; }
            set { _Color_PPutOI = value; NotifyPropertyChanged("Color_PPutOI"); }
        }

        #endregion
    }
}
