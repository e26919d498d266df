/*
 * Carries open-interest figures for one series so a view can bind to them: its code, name and id,
 * open interest and its change both as a count and by contract, the OI value, day TTV, and
 * descriptors for segment, asset, instrument type and call/put flag. Each setter writes its
 * backing field and then reports the change through the private NotifyPropertyChanged, except
 * Segment, which only stores. The figures are kept as long or decimal rather than text, so any
 * display formatting happens in the binding or the view.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    public class OpenInterestModel : INotifyPropertyChanged
    {
        private long _SeriesCode;
        private string _SeriesName;
        private string _SeriesID;
        /// <summary>
        /// ChangeInOI and ChangeInOIContract are signed longs and can hold negative changes.
        /// Nothing here derives them from OI or OIContract, so the caller must set each pair
        /// together to keep them consistent.
        /// </summary>
        private long _OI;
        private long _ChangeInOI;
        /// <summary>
        /// decimal keeps the value exact in base ten, so an amount such as 0.1 is not rounded the
        /// way a double would round it.
        /// </summary>
        private decimal _OIValue;
        private long _OIContract;
        private long _ChangeInOIContract;
        private long _DayTTV;

        private int _Segment;
        private string _Asset;
        private string _InstrumentType;
        private string _CallPutFlag;

        #region Properties
        public long SeriesCode
        {
            get
            {
                return _SeriesCode;
            }
            set
            {
                _SeriesCode = value;
                NotifyPropertyChanged("SeriesCode");
            }
        }

        public string SeriesName
        {
            get
            {
                return _SeriesName;
            }
            set
            {
                _SeriesName = value;
                NotifyPropertyChanged("SeriesName");
            }
        }

        public string SeriesID
        {
            get
            {
                return _SeriesID;
            }
            set
            {
                _SeriesID = value;
                NotifyPropertyChanged("SeriesID");
            }
        }

        /// <summary>
        /// OI and OIContract are separate fields with no link between them, so setting one leaves
        /// the other as it was.
        /// </summary>
        public long OI
        {
            get
            {
                return _OI;
            }
            set
            {
                _OI = value;
                NotifyPropertyChanged("OI");
            }
        }

        public long ChangeInOI
        {
            get
            {
                return _ChangeInOI;
            }
            set
            {
                _ChangeInOI = value;
                NotifyPropertyChanged("ChangeInOI");
            }
        }

        public decimal OIValue
        {
            get
            {
                return _OIValue;
            }
            set
            {
                _OIValue = value;
                NotifyPropertyChanged("OIValue");
            }
        }

        public long OIContract
        {
            get
            {
                return _OIContract;
            }
            set
            {
                _OIContract = value;
                NotifyPropertyChanged("OIContract");
            }
        }

        public long ChangeInOIContract
        {
            get
            {
                return _ChangeInOIContract;
            }
            set
            {
                _ChangeInOIContract = value;
                NotifyPropertyChanged("ChangeInOIContract");
            }
        }

        public long DayTTV
        {
            get
            {
                return _DayTTV;
            }
            set
            {
                _DayTTV = value;
                NotifyPropertyChanged("DayTTV");
            }
        }

        public int Segment
        {
            get
            {
                return _Segment;
            }
            // Unlike every other setter here, this one raises no PropertyChanged, so a view bound
            // to Segment is not told when it changes after binding.
            set
            {
                _Segment = value;

            }
        }
        public string Asset
        {
            get
            {
                return _Asset;
            }
            set
            {
                _Asset = value;
                NotifyPropertyChanged("Asset");
            }
        }
        public string InstrumentType
        {
            get
            {
                return _InstrumentType;
            }
            set
            {
                _InstrumentType = value;
                NotifyPropertyChanged("InstrumentType");
            }
        }
        public string CallPutFlag
        {
            get
            {
                return _CallPutFlag;
            }
            set
            {
                _CallPutFlag = value;
                NotifyPropertyChanged("CallPutFlag");
            }
        }


        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Runs only when at least one handler is attached. The name passed must match the property
        /// exactly for a binding on it to refresh.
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
