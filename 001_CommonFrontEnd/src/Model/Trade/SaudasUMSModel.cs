/*
 * Holds one trade row as an object a data-bound view can watch. Each property keeps its value in a
 * private backing field, and most setters then call NotifyPropertyChanged with the property's own
 * name, which raises PropertyChanged to every subscriber. The class implements
 * INotifyPropertyChanged itself rather than inheriting a base view model, so the event is its only
 * shared state. Setters do no validation, parsing or equality check, and no property is computed
 * from another. Whoever fills the object therefore decides every value and keeps related fields in
 * step.
 */
using System;

namespace CommonFrontEnd.Model.Trade
{
    /// <summary>
    /// Filling a bound row sends one PropertyChanged event for each notifying property that is set,
    /// because nothing here batches or suspends notifications.
    /// </summary>
    public class SaudasUMSModel : System.ComponentModel.INotifyPropertyChanged
    {

        private int _MemberID;

        public int MemberID
        {
            get { return _MemberID; }
            // Raises the notification even when the new value equals the old one. Every notifying
            // setter here assigns first and notifies second, so a handler that reads the property
            // already sees the new value.
            set
            {
                _MemberID = value;
                this.NotifyPropertyChanged("MemberID");
            }
        }

        private int _TraderId;

        public int TraderId
        {
            get { return _TraderId; }
            set
            {
                _TraderId = value;
                this.NotifyPropertyChanged("TraderId");
            }
        }

        private string _BSFlag;

        /// <summary>
        /// Accepts any string, null included; no check limits it to particular flag values.
        /// </summary>
        public string BSFlag
        {
            get { return _BSFlag; }
            set
            {
                _BSFlag = value;
                this.NotifyPropertyChanged("BSFlag");
            }
        }

        private string _OrdType;

        public string OrdType
        {
            get { return _OrdType; }
            set

            {
                _OrdType = value;
                this.NotifyPropertyChanged("OrdType");
            }
        }

        private int _Segment;

        public int Segment

        {
            get { return _Segment; }
            set
            {

                _Segment = value;
                this.NotifyPropertyChanged("Segment");
            }
        }

        /// <summary>
        /// PendingQty and Qty are set separately, and nothing keeps PendingQty within Qty, so a
        /// caller can store PendingQty 500 with Qty 100.
        /// </summary>
        private long _PendingQty;

        public long PendingQty
        {
            get { return _PendingQty; }
            set
            {
                _PendingQty = value;
                this.NotifyPropertyChanged("PendingQty");
            }
        }

        private long _Qty;

        public long Qty

        {
            get { return _Qty; }
            set
            {
                _Qty = value;
                this.NotifyPropertyChanged("Qty");
            }
        }

        private string _ScripName;

        public string ScripName
        {
            get { return _ScripName; }
            set
            {
                _ScripName = value;
                this.NotifyPropertyChanged("ScripName");
            }
        }

        private long _ScripCode;

        public long ScripCode
        {
            get { return _ScripCode; }
            set
            {
                _ScripCode = value;
                this.NotifyPropertyChanged("ScripCode");
            }
        }

        private long _Reserved;

        public long Reserved
        {
            get { return _Reserved; }
            set
            {
                _Reserved = value;
                this.NotifyPropertyChanged("Reserved");
            }
        }

        /// <summary>
        /// Rate holds text and Rate1 holds a double, and neither setter updates the other, so a
        /// caller that changes the price must set both to keep them agreeing.
        /// </summary>
        private string _Rate;

        public string Rate

        {
            get { return _Rate; }
            set
            {
                _Rate = value;
                this.NotifyPropertyChanged("Rate");
            }
        }

        private double _Rate1;

        public double Rate1
        {
            get { return _Rate1; }
            set
            {
                _Rate1 = value;
                this.NotifyPropertyChanged("Rate1");
            }
        }

        private string _Client;

        public string Client
        {
            get { return _Client; }
            set
            {
                _Client = value;
                this.NotifyPropertyChanged("Client");
            }
        }

        /// <summary>
        /// Time, TimeOnly, Date and the two OrderTimeStamp properties are independent strings; none
        /// is parsed from or derived from another here.
        /// </summary>
        private string _Time;

        public string Time
        {
            get { return _Time; }
            set
            {
                _Time = value;
                this.NotifyPropertyChanged("Time");
            }
        }

        private string _TimeOnly;

        public string TimeOnly
        {
            get { return _TimeOnly; }
            set
            {
                _TimeOnly = value;
                this.NotifyPropertyChanged("TimeOnly");
            }
        }

        private string _OrderTimeStamp;

        public string OrderTimeStamp
        {
            get { return _OrderTimeStamp; }
            set
            {
                _OrderTimeStamp = value;
                this.NotifyPropertyChanged("OrderTimeStamp");
            }
        }

        private string _OrderTimeStamp1;

        public string OrderTimeStamp1

        {
            get { return _OrderTimeStamp1; }
            set
            {
                _OrderTimeStamp1 = value;
                this.NotifyPropertyChanged("OrderTimeStamp1");
            }
        }

        private string _ScripGroup;

        public string ScripGroup
        {
            get { return _ScripGroup; }
            set
            {
                _ScripGroup = value;
                this.NotifyPropertyChanged("ScripGroup");
            }
        }

        /// <summary>
        /// The setter stores the array reference it is given, so later edits to that array's
        /// elements change what this property returns but raise no notification; only assigning a
        /// new array does.
        /// </summary>
        private string[] _SettlNo;

        public string[] SettlNo
        {
            get { return _SettlNo; }
            set
            {
                _SettlNo = value;
                this.NotifyPropertyChanged("SettlNo");
            }
        }

        /// <summary>
        /// Not built from SettlNo; it changes only when set directly.
        /// </summary>
        private string _SettlNoComb;

        public string SettlNoComb
        {
            get { return _SettlNoComb; }
            set

            {
                _SettlNoComb = value;
                this.NotifyPropertyChanged("SettlNoComb");
            }
        }

        private string _Date;

        public string Date

        {
            get { return _Date; }
            set

            {
                _Date = value;
                this.NotifyPropertyChanged("Date");
            }
        }

        private long _OrderId;

        public long OrderId
        {
            get { return _OrderId; }
            set
            {
                _OrderId = value;
                this.NotifyPropertyChanged("OrderId");
            }
        }

        /// <summary>
        /// OrderId is a long but TradeId is a uint, which holds 0 to 4,294,967,295 and cannot take
        /// a negative number.
        /// </summary>
        private uint _TradeId;

        public uint TradeId
        {
            get { return _TradeId; }
            set
            {
                _TradeId = value;
                this.NotifyPropertyChanged("TradeId");
            }
        }

        private string _ClientType;

        public string ClientType
        {
            get { return _ClientType; }
            set
            {
                _ClientType = value;
                this.NotifyPropertyChanged("ClientType");
            }
        }

        private long _RectFlag;

        public long RectFlag
        {
            get { return _RectFlag; }
            set
            {
                _RectFlag = value;
                this.NotifyPropertyChanged("RectFlag");
            }
        }

        private long _LocationId;

        public long LocationId
        {
            get { return _LocationId; }
            set
            {
                _LocationId = value;
                this.NotifyPropertyChanged("LocationId");
            }
        }

        private int _DealCode;

        public int DealCode
        {
            get { return _DealCode; }
            set
            {
                _DealCode = value;
                this.NotifyPropertyChanged("DealCode");
            }
        }

        private string _CPCd;

        public string CPCd
        {
            get { return _CPCd; }
            set
            {
                _CPCd = value;
                this.NotifyPropertyChanged("CPCd");
            }
        }

        private string _Status;

        public string Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                this.NotifyPropertyChanged("Status");
            }
        }

        private long _Yield;

        public long Yield
        {
            get { return _Yield; }
            set
            {
                _Yield = value;
                this.NotifyPropertyChanged("Yield");
            }
        }

        private long _DirtyPrice;

        public long DirtyPrice

        {
            get { return _DirtyPrice; }
            set
            {
                _DirtyPrice = value;
                this.NotifyPropertyChanged("DirtyPrice");
            }
        }

        /// <summary>
        /// Unlike most properties here, this setter raises no PropertyChanged, so a view bound to
        /// it shows a new value only when it reads the property again for some other reason.
        /// </summary>
        private string _ElaspedTime;

        public string ElaspedTime
        {
            get { return _ElaspedTime; }
            set
            {
                _ElaspedTime = value;
            }
        }

        /// <summary>
        /// Also raises no notification on set, so bound views are not told when ScripID changes.
        /// </summary>
        private string _ScripID;

        public string ScripID
        {
            get { return _ScripID; }
            set { _ScripID = value; }
        }

        private string _ISIN;

        public string ISIN

        {
            get { return _ISIN; }
            set
            {
                _ISIN = value;
                this.NotifyPropertyChanged("ISIN");
            }
        }

        /// <summary>
        /// Stays null until a handler attaches, which is the case NotifyPropertyChanged checks for.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so outside code can raise a change for any name. By the INotifyPropertyChanged
        /// convention, the default empty name means all properties may have changed.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")

        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscriber the method returns without creating event args.
            if (handler != null)
            {
                System.ComponentModel.PropertyChangedEventArgs e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }
}
