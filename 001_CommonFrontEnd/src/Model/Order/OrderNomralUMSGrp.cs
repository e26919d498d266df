/*
 * Plain data record for one entry of an order group: scrip and order ids, rate and quantities,
 * retention and tags, date and time parts, client and location codes, yield and dirty price. It
 * neither derives from BaseViewModel nor raises change notifications. Nothing here validates or
 * converts the values, so the record carries only what a caller assigns.
 */
using System;


namespace CommonFrontEnd.Model.Order {

    public class OrderNomralUMSGrp {

        /// <summary>
        /// Scrip code and order id are unsigned 32-bit here, whereas OrderModel holds ScripCode as
        /// long and OrderId as text, so copying between them needs a conversion.
        /// </summary>
        private UInt32 _scripCode;

        public UInt32 ScripCode {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        private UInt32 _orderId;

        public UInt32 OrderId {
            get { return _orderId; }
            set { _orderId = value; }
        }
        /// <summary>
        /// Rate is a 32-bit int while DirtyPrice below is 64-bit, so moving a DirtyPrice above
        /// int.MaxValue into Rate overflows.
        /// </summary>
        private int _rate;

        public int Rate {
            get { return _rate; }
            set { _rate = value; }
        }
        private int _originalQty;

        public int OriginalQty {
            get { return _originalQty; }
            set { _originalQty = value; }
        }
        /// <summary>
        /// The pending quantity is stored alongside OriginalQty with no check that it stays within
        /// it.
        /// </summary>
        private int _pendQty;

        public int PendQty {
            get { return _pendQty; }
            set { _pendQty = value; }
        }
        private int _retention;

        public int Retention {
            get { return _retention; }
            set { _retention = value; }
        }
        private int _orderTag;

        public int OrderTag {
            get { return _orderTag; }
            set { _orderTag = value; }
        }
        private int _lTId;

        public int LTId {
            get { return _lTId; }
            set { _lTId = value; }
        }
        private string _type_c;

        public string Type_c {
            get { return _type_c; }
            set { _type_c = value; }
        }
        private string _buyOrSell;

        public string BuyOrSell {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        /// <summary>
        /// Date and time are held as six separate strings, day through second, with no combined
        /// DateTime.
        /// </summary>
        private string _day;

        public string Day {
            get { return _day; }
            set { _day = value; }
        }
        private string _month;

        public string Month {
            get { return _month; }
            set { _month = value; }
        }
        private string _year;

        public string Year {
            get { return _year; }
            set { _year = value; }
        }
        private string _hour;

        public string Hour {
            get { return _hour; }
            set { _hour = value; }
        }
        private string _minute;

        public string Minute {
            get { return _minute; }
            set { _minute = value; }
        }
        private string _second;

        public string Second {
            get { return _second; }
            set { _second = value; }
        }
        private string _clientId;

        public string ClientId {
            get { return _clientId; }
            set { _clientId = value; }
        }
        private int _custCode;

        public int CustCode {
            get { return _custCode; }
            set { _custCode = value; }
        }
        /// <summary>
        /// Unsigned 16-bit, so it ranges from 0 to 65535.
        /// </summary>
        private UInt16 _cAClass;

        public UInt16 CAClass {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        private int _minQty;

        public int MinQty {
            get { return _minQty; }
            set { _minQty = value; }
        }
        /// <summary>
        /// An unsigned 64-bit location id; values above long.MaxValue cannot move into a signed
        /// 64-bit field without overflow.
        /// </summary>
        private UInt64 _locationId;

        public UInt64 LocationId {
            get { return _locationId; }
            set { _locationId = value; }
        }
        private string _cpcode;

        public string Cpcode {
            get { return _cpcode; }
            set { _cpcode = value; }
        }
        /// <summary>
        /// Stored as given; nothing here pads or trims it.
        /// </summary>
        private string _filler;

        public string Filler {
            get { return _filler; }
            set { _filler = value; }
        }
        private int _yield;

        public int Yield {
            get { return _yield; }
            set { _yield = value; }
        }
        private long _dirtyPrice;

        public long DirtyPrice {
            get { return _dirtyPrice; }
            set { _dirtyPrice = value; }
        }
    }
}
