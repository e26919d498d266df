/*
 * Holds one instrument record of 15 values as notifying properties for binding. Each setter stores
 * its value and then raises PropertyChanged with its own name, with no equality check or
 * validation.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Internal by default and built only through the implicit constructor, so Int32 members start
    /// at 0 and strings at null.
    /// </summary>
    class ScripHelpNSECurrencyCO: INotifyPropertyChanged
    {
        private long _BOWID;
        private Int32 _ContractTokenNum;
        private Int32 _AssestTokenNum;
        private String _InstrumentType;
        private String _UnderlyingAsset;
        private String _ExpiryDate;
        /// <summary>
        /// StrikePrice and TickSize are Int32 here, while the NSE derivative record keeps
        /// StrikePrice as a string and TickSize as a double. A strike of 95 therefore sorts before
        /// 100 in this record, unlike the lexical order there.
        /// </summary>
        private Int32 _StrikePrice;
        private String _OptionType;
        /// <summary>
        /// Precision is text, so any numeric use of it needs parsing by the caller; nothing here
        /// checks its content.
        /// </summary>
        private String _Precision;
        private Int32 _MinimumLotSize;
        private Int32 _TickSize;
        private String _InstrumentName;
        private Int32 _QuantityMultiplier;
        /// <summary>
        /// DeleteFlag and InBannedPeriod are free strings. This class gives no allowed values and
        /// raises a change notification for any assignment, including null.
        /// </summary>
        private String _DeleteFlag;
        private String _InBannedPeriod;

        public long BOWID
        {
            get { return _BOWID; }
            // Each notification names the property by a string literal, so a property rename must
            // update the matching literal or bound views stop refreshing that value.
            set { _BOWID = value; NotifyPropertyChanged("BOWID"); }
        }

        public Int32 ContractTokenNum
        {
            get { return _ContractTokenNum; }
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

        public Int32 StrikePrice
        {
            get { return _StrikePrice; }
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

        public Int32 MinimumLotSize
        {
            get { return _MinimumLotSize; }
            set { _MinimumLotSize = value; NotifyPropertyChanged("MinimumLotSize"); }
        }

        public Int32 TickSize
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
            // Raising is skipped while no handler is attached, because the event field is then
            // null.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
