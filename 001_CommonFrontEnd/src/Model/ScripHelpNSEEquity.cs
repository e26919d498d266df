/*
 * Holds one instrument record of 13 values as notifying properties. Each setter stores its field
 * and then raises PropertyChanged named for that property, without comparing against the old
 * value.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Internal by default with only the implicit constructor, so Status starts as '\0', numbers at
    /// 0 and strings at null.
    /// </summary>
    class ScripHelpNSEEquity: INotifyPropertyChanged
    {
        private long _SCID;
        /// <summary>
        /// ScripCode is Int32 here but Int64 in the spread records, so a code taken from those
        /// needs a range check before narrowing.
        /// </summary>
        private Int32 _ScripCode;
        private String _ExchangeCode;
        private String _ScripId;
        private String _ScripName;
        private String _GroupName;
        private Int32 _FaceValue;
        private Int32 _MarketLot;
        /// <summary>
        /// TickSize is a double while FaceValue and MarketLot are Int32, so any price derived from
        /// tick steps here is floating point.
        /// </summary>
        private double _TickSize;
        /// <summary>
        /// Status is a single char. The class defines no set of valid codes and will store and
        /// announce any character.
        /// </summary>
        private char _Status;
        private String _IsinCode;
        private Int32 _CallAuctionIndicator;
        private long _SCSequenceId;

        public long SCID
        {
            get { return _SCID; }
            // Each setter passes its property name as a literal, and that literal must follow any
            // rename of the property for bindings to keep updating.
            set { _SCID = value; NotifyPropertyChanged("SCID"); }
        }

        public Int32 ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; NotifyPropertyChanged("ScripCode"); }
        }

        public String ExchangeCode
        {
            get { return _ExchangeCode; }
            set { _ExchangeCode = value; NotifyPropertyChanged("ExchangeCode"); }
        }

        public String ScripId
        {
            get { return _ScripId; }
            set { _ScripId = value; NotifyPropertyChanged("ScripId"); }
        }

        public String ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; NotifyPropertyChanged("ScripName"); }
        }

        public String GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; NotifyPropertyChanged("GroupName"); }
        }

        public Int32 FaceValue
        {
            get { return _FaceValue; }
            set { _FaceValue = value; NotifyPropertyChanged("FaceValue"); }
        }

        public Int32 MarketLot
        {
            get { return _MarketLot; }
            set { _MarketLot = value; NotifyPropertyChanged("MarketLot"); }
        }

        public double TickSize
        {
            get { return _TickSize; }
            set { _TickSize = value; NotifyPropertyChanged("TickSize"); }
        }

        public char Status
        {
            get { return _Status; }
            set { _Status = value; NotifyPropertyChanged("Status"); }
        }

        public String IsinCode
        {
            get { return _IsinCode; }
            set { _IsinCode = value; NotifyPropertyChanged("IsinCode"); }
        }

        public Int32 CallAuctionIndicator
        {
            get { return _CallAuctionIndicator; }
            set { _CallAuctionIndicator = value; NotifyPropertyChanged("CallAuctionIndicator"); }
        }

        public long SCSequenceId
        {
            get { return _SCSequenceId; }
            set { _SCSequenceId = value; NotifyPropertyChanged("SCSequenceId"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // Without subscribers the event is null and no notification is sent.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
