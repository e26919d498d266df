/*
 * Holds one instrument record of 21 values as properties that raise change notifications, so a
 * data-bound list or grid can show it and refresh as values are assigned. Every setter writes its
 * backing field first and then calls NotifyPropertyChanged with the property's own name, so a
 * handler reading the property already sees the new value. No setter compares old and new values
 * or validates input, so assigning the same value again still raises the event, and nothing ties
 * one property to another.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly. It has only
    /// the implicit parameterless constructor, so every long starts at 0 and every String at null
    /// until assigned.
    /// </summary>
    class ScripHelpNCDEXCommodities: INotifyPropertyChanged
    {
        private long _NCDID;
        private long _NCDToken;
        private String _NCDInstrumentName;
        private String _NCDSymbol;
        /// <summary>
        /// Expiry is kept twice, as this long and as the display string below. Nothing in the class
        /// derives one from the other, so code that sets one must set the other itself.
        /// </summary>
        private long _NCDExpiryDate;
        private String _NCDDisplayExpiryDate;
        private long _NCDStrikePrice;
        private String _NCDOptionType;
        private long _NCDBoardLotQuantity;
        private long _NCDTickSize;
        private String _NCDName;
        private long _NCDExerciseStartDate;
        private long _NCDExerciseEndDate;
        /// <summary>
        /// Price numerator and denominator are held as two separate longs. No code here divides
        /// them, so a zero denominator is stored without complaint and any division is left to the
        /// caller.
        /// </summary>
        private long _NCDPriceNumerator;
        private long _NCDPriceDenominator;
        private String _NCDPriceUnit;
        private String _NCDQuantityUnit;
        private String _NCDDeliveryUnit;
        private long _NCDDeliveryLotQuantity;
        private long _NCDSequenceId;
        private String _NCDTokenString;

        public long NCDID
        {
            get { return _NCDID; }
            // The string passed to NotifyPropertyChanged must match the property name exactly.
            // Renaming a property without updating its literal leaves bindings on the new name
            // unaware of changes, and this holds for every setter in the class.
            set { _NCDID = value; NotifyPropertyChanged("NCDID"); }
        }

        public long NCDToken
        {
            get { return _NCDToken; }
            set { _NCDToken = value; NotifyPropertyChanged("NCDToken"); }
        }

        public String NCDInstrumentName
        {
            get { return _NCDInstrumentName; }
            set { _NCDInstrumentName = value; NotifyPropertyChanged("NCDInstrumentName"); }
        }

        public String NCDSymbol
        {
            get { return _NCDSymbol; }
            set { _NCDSymbol = value; NotifyPropertyChanged("NCDSymbol"); }
        }

        public long NCDExpiryDate
        {
            get { return _NCDExpiryDate; }
            set { _NCDExpiryDate = value; NotifyPropertyChanged("NCDExpiryDate"); }
        }

        public String NCDDisplayExpiryDate
        {
            get { return _NCDDisplayExpiryDate; }
            set { _NCDDisplayExpiryDate = value; NotifyPropertyChanged("NCDDisplayExpiryDate"); }
        }

        public long NCDStrikePrice
        {
            get { return _NCDStrikePrice; }
            set { _NCDStrikePrice = value; NotifyPropertyChanged("NCDStrikePrice"); }
        }

        public String NCDOptionType
        {
            get { return _NCDOptionType; }
            set { _NCDOptionType = value; NotifyPropertyChanged("NCDOptionType"); }
        }

        public long NCDBoardLotQuantity
        {
            get { return _NCDBoardLotQuantity; }
            set { _NCDBoardLotQuantity = value; NotifyPropertyChanged("NCDBoardLotQuantity"); }
        }

        public long NCDTickSize
        {
            get { return _NCDTickSize; }
            set { _NCDTickSize = value; NotifyPropertyChanged("NCDTickSize"); }
        }

        public String NCDName
        {
            get { return _NCDName; }
            set { _NCDName = value; NotifyPropertyChanged("NCDName"); }
        }

        public long NCDExerciseStartDate
        {
            get { return _NCDExerciseStartDate; }
            set { _NCDExerciseStartDate = value; NotifyPropertyChanged("NCDExerciseStartDate"); }
        }

        public long NCDExerciseEndDate
        {
            get { return _NCDExerciseEndDate; }
            set { _NCDExerciseEndDate = value; NotifyPropertyChanged("NCDExerciseEndDate"); }
        }

        public long NCDPriceNumerator
        {
            get { return _NCDPriceNumerator; }
            set { _NCDPriceNumerator = value; NotifyPropertyChanged("NCDPriceNumerator"); }
        }

        public long NCDPriceDenominator
        {
            get { return _NCDPriceDenominator; }
            set { _NCDPriceDenominator = value; NotifyPropertyChanged("NCDPriceDenominator"); }
        }

        public String NCDPriceUnit
        {
            get { return _NCDPriceUnit; }
            set { _NCDPriceUnit = value; NotifyPropertyChanged("NCDPriceUnit"); }
        }

        public String NCDQuantityUnit
        {
            get { return _NCDQuantityUnit; }
            set { _NCDQuantityUnit = value; NotifyPropertyChanged("NCDQuantityUnit"); }
        }

        public String NCDDeliveryUnit
        {
            get { return _NCDDeliveryUnit; }
            set { _NCDDeliveryUnit = value; NotifyPropertyChanged("NCDDeliveryUnit"); }
        }

        public long NCDDeliveryLotQuantity
        {
            get { return _NCDDeliveryLotQuantity; }
            set { _NCDDeliveryLotQuantity = value; NotifyPropertyChanged("NCDDeliveryLotQuantity"); }
        }

        public long NCDSequenceId
        {
            get { return _NCDSequenceId; }
            set { _NCDSequenceId = value; NotifyPropertyChanged("NCDSequenceId"); }
        }

        public String NCDTokenString
        {
            get { return _NCDTokenString; }
            set { _NCDTokenString = value; NotifyPropertyChanged("NCDTokenString"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// An empty-string name is the standard PropertyChangedEventArgs signal that all properties
        /// changed, though every caller here passes a specific name.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // With no subscribers the event field is null, and the check skips raising it rather
            // than throwing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
