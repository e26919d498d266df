/*
 * Carries the fields of one order request: scrip, quantity, prices, identifiers, client and
 * order-type codes, and instrument descriptors for derivatives. It has no base class, raises no
 * notifications and checks nothing. Each property simply reads or writes its backing field, so any
 * value, including negative quantities or a null client id, is stored as given.
 */
using System;

namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BOWOrderRequest
    {
        private int _msgType;
        /// <summary>
        /// The scrip code is held as a long here, while several auction models in this program keep
        /// it as an int. Copying between them needs an explicit conversion.
        /// </summary>
        private long _scripCode;
        /// <summary>
        /// MessageTag is unsigned. Values copied from a signed int tag, as in PDRequest, need a
        /// cast, and negative values wrap to large ones.
        /// </summary>
        private UInt32 _messageTag;
        private int _qty;
        private int _revealQty;
        /// <summary>
        /// Price and trigger price are whole numbers with no scale applied here. Any decimal
        /// placement is up to the code that fills them.
        /// </summary>
        private long _price;
        private long _triggerPrice;
        private Int64 _orderId;
        private Int64 _locationId;
        private short _segment;

        /// <summary>
        /// These string fields default to null, not empty, until set.
        /// </summary>
        private string _clientId;
        private string _cPcode;
        private string _aUDCode;
        private string _buyOrSell;
        private string _ordType;

        /// <summary>
        /// These short fields default to 0 when left unset.
        /// </summary>
        private short _cAClass;
        private short _mktProtection;
        private short _retention;
        private short _fillerB1;


        private Int64 _internalToken;
        private string _instrname; 
        private string _scripId;
        private Int64 _BowUSId;
        /// <summary>
        /// TotQty is held apart from Qty and RevealQty. Nothing here checks that RevealQty is at
        /// most Qty, or relates either to TotQty.
        /// </summary>
        private int _totqty;
        private string _seriesGrpName;
        /// <summary>
        /// Expiry, strike, option type, instrument type and underlying are all kept as text, with
        /// no parsing or format checks.
        /// </summary>
        private string _ExpiryDate;
        private string _StrikePrice;
        private string _OptionType;
        private string _InstrumentType;
        private string _UnderLyingAsset;

        public int MsgType
        {
            get { return _msgType; }
            set { _msgType = value; }
        }

        public long ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        public UInt32 MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
        public int Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        /// <summary>
        /// Stored exactly as assigned. Whether it may exceed Qty is not checked in this class.
        /// </summary>
        public int RevealQty
        {
            get { return _revealQty; }
            set { _revealQty = value; }
        }
        public long Price
        {
            get { return _price; }
            set { _price = value; }
        }
        /// <summary>
        /// Stored independently of Price. No ordering between the two is enforced here.
        /// </summary>
        public long TriggerPrice
        {
            get { return _triggerPrice; }
            set { _triggerPrice = value; }
        }
        public Int64 OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        public Int64 LocationId
        {
            get { return _locationId; }
            set { _locationId = value; }
        }
        public short Segment
        {
            get { return _segment; }
            set { _segment = value; }
        }

        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        public string CPcode
        {
            get { return _cPcode; }
            set { _cPcode = value; }
        }
        public string AUDCode
        {
            get { return _aUDCode; }
            set { _aUDCode = value; }
        }
        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }
        public string OrdType
        {
            get { return _ordType; }
            set { _ordType = value; }
        }

        public short CAClass
        {
            get { return _cAClass; }
            set { _cAClass = value; }
        }
        public short MktProtection
        {
            get { return _mktProtection; }
            set { _mktProtection = value; }
        }
        public short Retention
        {
            get { return _retention; }
            set { _retention = value; }
        }
        public short FillerB1
        {
            get { return _fillerB1; }
            set { _fillerB1 = value; }
        }

        public Int64 InternalToken
        {
            get { return _internalToken; }
            set { _internalToken = value; }
        }
        public string Instrname
        {
            get { return _instrname; }
            set { _instrname = value; }
        }
        public string ScripId
        {
            get { return _scripId; }
            set { _scripId = value; }
        }
        /// <summary>
        /// The property name BOW_USId differs from its field _BowUSId.
        /// </summary>
        public Int64 BOW_USId
        {
            get { return _BowUSId; }
            set { _BowUSId = value; }
        }
        /// <summary>
        /// Plain storage; it is not computed from Qty.
        /// </summary>
        public int TotQty
        {
            get { return _totqty; }
            set { _totqty = value; }
        }
        public string SeriesGrpName
        {
            get { return _seriesGrpName; }
            set { _seriesGrpName = value; }
        }
        public string ExpiryDate
        {
            get { return _ExpiryDate; }
            set { _ExpiryDate = value; }
        }
        public string StrikePrice
        {
            get { return _StrikePrice; }
            set { _StrikePrice = value; }
        }
        public string OptionType
        {
            get { return _OptionType; }
            set { _OptionType = value; }
        }
        public string InstrumentType
        {
            get { return _InstrumentType; }
            set { _InstrumentType = value; }
        }
        public string UnderLyingAsset
        {
            get { return _UnderLyingAsset; }
            set { _UnderLyingAsset = value; }
        }
    }
}
