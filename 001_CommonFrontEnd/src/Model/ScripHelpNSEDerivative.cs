/*
 * Holds one instrument record of 15 values as notifying properties. Each setter writes its field
 * and then raises PropertyChanged with its own name, so bound views see the new value when the
 * event arrives. No setter checks for an unchanged value or validates input.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Marked internal explicitly, which matches the default visibility of its sibling records.
    /// Only the implicit constructor exists, so numbers start at 0 and strings at null.
    /// </summary>
    internal class ScripHelpNSEDerivative : INotifyPropertyChanged
    {
        private long _BOWID;
        /// <summary>
        /// A long here, while the NSE and ZALVITRO currency records hold ContractTokenNum as Int32.
        /// </summary>
        private long _ContractTokenNum;
        private Int32 _AssestTokenNum;
        private String _InstrumentType;
        private String _UnderlyingAsset;
        private String _ExpiryDate;
        /// <summary>
        /// Kept as text, so sorting on it is lexical and "100" orders before "95". The ZALVITRO currency
        /// record carries a decimal StrikePriceSort for numeric order, and this record has none.
        /// </summary>
        private String _StrikePrice;
        private String _OptionType;
        /// <summary>
        /// A string, whereas the ZALVITRO currency record uses a char.
        /// </summary>
        private String _Precision;
        /// <summary>
        /// MinimumLotSize is a long here and an Int32 in the NSE currency record, so copying a
        /// value from this record to that one needs an explicit narrowing cast.
        /// </summary>
        private long _MinimumLotSize;
        /// <summary>
        /// TickSize is a double, so a value such as 0.05 is held in binary floating point, and
        /// exact equality with a computed price step can fail.
        /// </summary>
        private double _TickSize;
        private String _InstrumentName;
        /// <summary>
        /// Multiplying MinimumLotSize by this Int32 yields a long, since C# widens the Int32
        /// operand.
        /// </summary>
        private Int32 _QuantityMultiplier;
        private String _DeleteFlag;
        private String _InBannedPeriod;

        public long BOWID
        {
            get { return _BOWID; }
            set { _BOWID = value; NotifyPropertyChanged("BOWID"); }
        }

        public long ContractTokenNum
        {
            get { return _ContractTokenNum; }
            // The long width is kept through the setter, so a token above Int32.MaxValue
            // (2147483647) is held intact here.
            set { _ContractTokenNum = value; NotifyPropertyChanged("ContractTokenNum"); }
        }

        public Int32 AssestTokenNum
        {
            get { return _AssestTokenNum; }
            set { _AssestTokenNum = value; NotifyPropertyChanged("AssestTokenNum"); }
        }

        public String InstrumentType
        {
            get { return _InstrumentType; }
            set { _InstrumentType = value; NotifyPropertyChanged("InstrumentType"); }
        }

        public String UnderlyingAsset
        {
            get { return _UnderlyingAsset; }
            set { _UnderlyingAsset = value; NotifyPropertyChanged("UnderlyingAsset"); }
        }

        public String ExpiryDate
        {
            get { return _ExpiryDate; }
            set { _ExpiryDate = value; NotifyPropertyChanged("ExpiryDate"); }
        }

        public String StrikePrice
        {
            get { return _StrikePrice; }
            // A numerically equal strike written differently, such as "95" and "95.00", is stored
            // as a different string and raises the notification like any other value.
            set { _StrikePrice = value; NotifyPropertyChanged("StrikePrice"); }
        }

        public String OptionType
        {
            get { return _OptionType; }
            set { _OptionType = value; NotifyPropertyChanged("OptionType"); }
        }

        public String Precision
        {
            get { return _Precision; }
            set { _Precision = value; NotifyPropertyChanged("Precision"); }
        }

        public long MinimumLotSize
        {
            get { return _MinimumLotSize; }
            set { _MinimumLotSize = value; NotifyPropertyChanged("MinimumLotSize"); }
        }

        public double TickSize
        {
            get { return _TickSize; }
            set { _TickSize = value; NotifyPropertyChanged("TickSize"); }
        }

        public String InstrumentName
        {
            get { return _InstrumentName; }
            set { _InstrumentName = value; NotifyPropertyChanged("InstrumentName"); }
        }

        public Int32 QuantityMultiplier
        {
            get { return _QuantityMultiplier; }
            set { _QuantityMultiplier = value; NotifyPropertyChanged("QuantityMultiplier"); }
        }

        public String DeleteFlag
        {
            get { return _DeleteFlag; }
            set { _DeleteFlag = value; NotifyPropertyChanged("DeleteFlag"); }
        }

        public String InBannedPeriod
        {
            get { return _InBannedPeriod; }
            set { _InBannedPeriod = value; NotifyPropertyChanged("InBannedPeriod"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // The event is raised only when at least one handler is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
