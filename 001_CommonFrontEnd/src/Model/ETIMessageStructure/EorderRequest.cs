/*
 * Plain data holders for order messages: request, reply, UMS (a count plus an untyped list) and
 * group (one order row) classes, plus a flat order request. Four abstract bases each hold only a
 * uint MessageTag and are unrelated to one another, so an order request and an order reply cannot
 * be handled through a shared base type. The Ret, StopLoss, RetStopLoss and trade enhancement
 * query variants are empty subclasses that reuse the normal request, reply and UMS shapes, and
 * they differ only in their runtime type. The stop-loss group and the two trade enhancement row
 * classes define their own members, with some widths and signedness differing from the normal
 * group. No property validates, converts or supplies defaults, so numbers start at 0 and strings
 * at null.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    #region "Order - Base Request"
    public abstract class EorderBaseRequest
    {
        /// <summary>
        /// Shared by every order request subclass here, including EOrderNomralRequest and
        /// ETraderEndOfDownload. It starts at 0 because no constructor sets it.
        /// </summary>
        private uint _messageTag;
        public uint MessageTag
        {
            set { _messageTag = value; }
            get { return _messageTag; }
        }
    }
    #endregion

    #region "Order - Base Reply"
    /// <summary>
    /// Reply counterpart. It is separate from EorderBaseRequest and from the admin trade bases, so
    /// each object belongs to exactly one of these hierarchies.
    /// </summary>
    public abstract class EorderBaseReply
    {
        private uint _messageTag;
        public uint MessageTag
        {
            set { _messageTag = value; }
            get { return _messageTag; }
        }
    }
    #endregion
    
    #region "Auction - Base Request"
    /// <summary>
    /// Has the same single MessageTag member as the order bases, but is its own root type. An is or
    /// as test against an order base is therefore false for auction request objects.
    /// </summary>
    public abstract class EAuctionOrderBaseRequest
    {
        private uint _messageTag;
        public uint MessageTag
        {
            set { _messageTag = value; }
            get { return _messageTag; }
        }
    }
    #endregion

    #region "Auction - Base Reply"
    /// <summary>
    /// Auction reply root, likewise unrelated to EorderBaseReply despite the identical member.
    /// </summary>
    public abstract class EAuctionOrderBaseReply
    {
        private uint _messageTag;
        public uint MessageTag
        {
            set { _messageTag = value; }
            get { return _messageTag; }
        }
    }
    #endregion


    #region "Order - Order Nomral"
    /// <summary>
    /// Time is held as three separate strings plus Filler. Nothing combines them into a DateTime or
    /// range-checks them, so a caller must format and validate each part. This class is also the
    /// base of the Ret, StopLoss, RetStopLoss and trade enhancement query requests.
    /// </summary>
    public class EOrderNomralRequest : EorderBaseRequest
    {
        private string _hour;
        private string _minute;
        private string _second;
        private string _filler;
        public string Hour
        {
            set { _hour = value; }
            get { return _hour; }
        }
        public string Minute
        {
            set { _minute = value; }
            get { return _minute; }
        }
        public string Second
        {
            set { _second = value; }
            get { return _second; }
        }
        public string Filler
        {
            set { _filler = value; }
            get { return _filler; }
        }
    }

    /// <summary>
    /// Carries a signed Int16 ReplyCode. The Ret, StopLoss, RetStopLoss and trade enhancement query
    /// replies derive from it and add nothing.
    /// </summary>
    public class EOrderNomralReply : EorderBaseReply
    {
        private Int16 _ReplyCode;
        public Int16 ReplyCode
        {
            set { _ReplyCode = value; }
            get { return _ReplyCode; }
        }
    }

    /// <summary>
    /// Count-plus-list reply. The Ret, StopLoss and RetStopLoss UMS classes reuse it unchanged.
    /// </summary>
    public class EOrderNomralUMS : EorderBaseReply
    {
        private UInt32 _noOfRecs;
        /// <summary>
        /// Because this is List&lt;Object&gt;, the same list type holds EOrderNomralUMSGrp rows for
        /// the normal reply and EOrderStopLossUMSGrp rows for the stop-loss replies, even though
        /// those two group types are unrelated. Readers must check and cast each element. The list
        /// is null until assigned.
        /// </summary>
        private List<Object> _lstEOrderNomralUMSGrp;

        /// <summary>
        /// Backed by _noOfRecs and independent of the list's Count; neither one updates the other.
        /// </summary>
        public UInt32 NoOfRecords
        {
            set { _noOfRecs = value; }
            get { return _noOfRecs; }
        }

        public List<Object> lstEOrderNomralUMSGrp
        {
            get { return _lstEOrderNomralUMSGrp; }
            set { _lstEOrderNomralUMSGrp = value; }
        }
    }

    /// <summary>
    /// One order row. Date and time are six separate strings (Day, Month, Year, Hour, Minute,
    /// Second) rather than one value, so sorting rows by time first requires combining them. Note
    /// that "9" and "09" compare differently as strings.
    /// </summary>
    public class EOrderNomralUMSGrp
    {
        /// <summary>
        /// ScripCode is unsigned here, but signed Int32 in EOrderStopLossUMSGrp and int in
        /// EOrderRequest. A value above 2147483647 fits here but not in those classes.
        /// </summary>
        private uint _scripCode;
        private long _orderId;
        private Int32 _rate;
        private Int32 _revealQty;
        private Int32 _pendQty;
        private Int32 _retention;
        private Int32 _orderTag;
        private Int32 _TriggerRate;
        private string _type_c;
        private string _buyOrSell;
        private string _day;
        private string _month;
        private string _year;
        private string _hour;
        private string _minute;
        private string _second;
        private string _clientId;
        private Int32 _custCode;
        /// <summary>
        /// CAClass is UInt16 here but Int16 in the stop-loss group and in EOrderRequest. An
        /// unchecked cast of 65535 to Int16 gives -1.
        /// </summary>
        private UInt16 _cAClass;
        private Int32 _minQty;
        /// <summary>
        /// LocationId is UInt64 here but a signed 64-bit type in the other classes, so values above
        /// 9223372036854775807 do not carry over without overflow.
        /// </summary>
        private UInt64 _locationId;
        private string _cpcode;
        private string _filler;
        private Int32 _yield;
        private Int64 _dirtyPrice;
        /// <summary>
        /// ActionBy and IsOnline are strings, not bools. Any text can be stored, and no value is
        /// checked.
        /// </summary>
        private string _actionBy;
        private string _isOnline;

        public uint ScripCode
        {
            set { _scripCode = value; }
            get { return _scripCode; }
        }
        public long OrderId
        {
            set { _orderId = value; }
            get { return _orderId; }
        }
        public Int32 Rate
        {
            set { _rate = value; }
            get { return _rate; }
        }
        public Int32 RevealQty
        {
            set { _revealQty = value; }
            get { return _revealQty; }
        }
        public Int32 PendQty
        {
            set { _pendQty = value; }
            get { return _pendQty; }
        }
        public Int32 Retention
        {
            set { _retention = value; }
            get { return _retention; }
        }
        public Int32 OrderTag
        {
            set { _orderTag = value; }
            get { return _orderTag; }
        }
        public Int32 TriggerRate
        {
            set { _TriggerRate = value; }
            get { return _TriggerRate; }
        }
        public string Type_c
        {
            set { _type_c = value; }
            get { return _type_c; }
        }
        public string BuyOrSell
        {
            set { _buyOrSell = value; }
            get { return _buyOrSell; }
        }
        public string Day
        {
            set { _day = value; }
            get { return _day; }
        }
        public string Month
        {
            set { _month = value; }
            get { return _month; }
        }
        public string Year
        {
            set { _year = value; }
            get { return _year; }
        }
        public string Hour
        {
            set { _hour = value; }
            get { return _hour; }
        }
        public string Minute
        {
            set { _minute = value; }
            get { return _minute; }
        }
        public string Second
        {
            set { _second = value; }
            get { return _second; }
        }

        public string ClientId
        {
            set { _clientId = value; }
            get { return _clientId; }
        }
        
        public Int32 CustCode
        {
            set { _custCode = value; }
            get { return _custCode; }
        }
        
        public UInt16 CAClass
        {
            set { _cAClass = value; }
            get { return _cAClass; }
        }
        
        public Int32 MinQty
        {
            set { _minQty = value; }
            get { return _minQty; }
        }
        
        public UInt64 LocationId
        {
            set { _locationId = value; }
            get { return _locationId; }
        }
        public string Cpcode
        {
            set { _cpcode = value; }
            get { return _cpcode; }
        }
        public string Filler
        {
            set { _filler = value; }
            get { return _filler; }
        }
        public Int32 Yield
        {
            set { _yield = value; }
            get { return _yield; }
        }
        public Int64 DirtyPrice
        {
            set { _dirtyPrice = value; }
            get { return _dirtyPrice; }
        }
        public string ActionBy
        {
            set { _actionBy = value; }
            get { return _actionBy; }
        }
        public string IsOnline
        {
            set { _isOnline = value; }
            get { return _isOnline; }
        }
    }
    #endregion


    #region "Trade - End Of Download"
    /// <summary>
    /// Derives from the request base EorderBaseRequest and adds a signed Int32 count. It has the
    /// same shape as EAdminEndOfDownload in the admin trade file, but the two are unrelated types.
    /// </summary>
    public class ETraderEndOfDownload : EorderBaseRequest
    {
        private Int32 _noOfRecords;

        public Int32 NoOfRecords
        {
            set { _noOfRecords = value; }
            get { return _noOfRecords; }
        }
    }
    #endregion
    #region "Order - Order Ret"
    /// <summary>
    /// The Ret classes inherit every member unchanged, and only the runtime type tells them apart
    /// from the normal classes. A test such as "is EOrderNomralRequest" is also true for
    /// EOrderRetRequest, so a type switch must check the derived type before the base.
    /// </summary>
    public class EOrderRetRequest : EOrderNomralRequest
    {
    }

    public class EOrderRetReply : EOrderNomralReply
    {
    }

    public class EOrderRetUMS : EOrderNomralUMS
    {
    }

    /// <summary>
    /// Inherits the full normal group, so a Ret row has exactly the members of EOrderNomralUMSGrp.
    /// </summary>
    public class EOrderRetUMSGrp : EOrderNomralUMSGrp
    {
    }
    #endregion

    #region "Order - Order StopLoss"

    /// <summary>
    /// The stop-loss request, reply and UMS reuse the normal shapes; only their group class below
    /// differs.
    /// </summary>
    public class EOrderStopLossRequest : EOrderNomralRequest
    {
    }

    public class EOrderStopLossReply : EOrderNomralReply
    {
    }

    public class EOrderStopLossUMS : EOrderNomralUMS
    {
    }

    /// <summary>
    /// Not derived from EOrderNomralUMSGrp. It has TrgRate and LmtRate instead of Rate and
    /// TriggerRate, Qty instead of PendQty, CustodianCode instead of CustCode, Type instead of
    /// Type_c, and no MinQty, Yield or DirtyPrice. Code reading order rows therefore needs a
    /// separate path for it.
    /// </summary>
    public class EOrderStopLossUMSGrp
    {
        /// <summary>
        /// ScripCode is signed here, unlike the uint ScripCode of the normal group.
        /// </summary>
        private Int32 _scripCode;
        /// <summary>
        /// SLOrderId is a long, the same width as OrderId in the normal group.
        /// </summary>
        private long _sLOrderId;
        private Int32 _trgRate;
        private Int32 _lmtRate;
        private Int32 _qty;
        private Int32 _revealQty;
        private Int32 _retention;
        private Int32 _orderTag;
        private string _type;
        private string _buyOrSell;
        private string _day;
        private string _month;
        private string _year;
        private string _hour;
        private string _minute;
        private string _second;
        private string _clientId;
        private Int32 _custodianCode;
        /// <summary>
        /// CAClass and LocationId are signed (Int16, Int64), whereas the normal group uses UInt16
        /// and UInt64.
        /// </summary>
        private Int16 _cAClass;
        private Int64 _locationId;
        private string _cpcode;
        private string _filler;
        private string _actionBy;
        private string _isOnline;

        public Int32 ScripCode
        {
            set { _scripCode = value; }
            get { return _scripCode; }
        }
        public long SLOrderId
        {
            set { _sLOrderId = value; }
            get { return _sLOrderId; }
        }
        public Int32 TrgRate
        {
            set { _trgRate = value; }
            get { return _trgRate; }
        }
        public Int32 LmtRate
        {
            set { _lmtRate = value; }
            get { return _lmtRate; }
        }
        public Int32 Qty
        {
            set { _qty = value; }
            get { return _qty; }
        }
        public Int32 RevealQty
        {
            set { _revealQty = value; }
            get { return _revealQty; }
        }
        public Int32 Retention
        {
            set { _retention = value; }
            get { return _retention; }
        }
        public Int32 OrderTag
        {
            set { _orderTag = value; }
            get { return _orderTag; }
        }
        public string Type
        {
            set { _type = value; }
            get { return _type; }
        }
        public string BuyOrSell
        {
            set { _buyOrSell = value; }
            get { return _buyOrSell; }
        }
        public string Day
        {
            set { _day = value; }
            get { return _day; }
        }
        public string Month
        {
            set { _month = value; }
            get { return _month; }
        }
        public string Year
        {
            set { _year = value; }
            get { return _year; }
        }
        public string Hour
        {
            set { _hour = value; }
            get { return _hour; }
        }
        public string Minute
        {
            set { _minute = value; }
            get { return _minute; }
        }
        public string Second
        {
            set { _second = value; }
            get { return _second; }
        }

        public string ClientId
        {
            set { _clientId = value; }
            get { return _clientId; }
        }
        
        public Int32 CustodianCode
        {
            set { _custodianCode = value; }
            get { return _custodianCode; }
        }
        
        public Int16 CAClass
        {
            set { _cAClass = value; }
            get { return _cAClass; }
        }
        
        
        public Int64 LocationId
        {
            set { _locationId = value; }
            get { return _locationId; }
        }
        public string Cpcode
        {
            set { _cpcode = value; }
            get { return _cpcode; }
        }
        public string Filler
        {
            set { _filler = value; }
            get { return _filler; }
        }
        public string ActionBy
        {
            set { _actionBy = value; }
            get { return _actionBy; }
        }
        public string IsOnline
        {
            set { _isOnline = value; }
            get { return _isOnline; }
        }
    }
    #endregion

    #region "Order - Order RetStopLoss"
    /// <summary>
    /// The RetStopLoss request, reply and UMS reuse the normal shapes, while its group class below
    /// inherits the stop-loss group.
    /// </summary>
    public class EOrderRetStopLossRequest : EOrderNomralRequest
    {
    }

    public class EOrderRetStopLossReply : EOrderNomralReply
    {
    }

    public class EOrderRetStopLossUMS : EOrderNomralUMS
    {
    }

    /// <summary>
    /// Because it derives from EOrderStopLossUMSGrp, an "is EOrderStopLossUMSGrp" test is also true
    /// for RetStopLoss rows.
    /// </summary>
    public class EOrderRetStopLossUMSGrp : EOrderStopLossUMSGrp
    {
    }
    #endregion

    #region "Order - Trade Enhancement Inquiry"
    /// <summary>
    /// The trade enhancement query request and reply reuse the normal request and reply types
    /// unchanged.
    /// </summary>
    public class ETradeEnhancementQueryRequest : EOrderNomralRequest
    {
    }

    public class ETradeEnhancementQueryReply : EOrderNomralReply
    {
    }

    /// <summary>
    /// Has no base class and therefore no MessageTag, unlike the other message classes in this
    /// file. Its members match ETradeEnhancementUMS exactly, but the two types are unrelated.
    /// </summary>
    public class ETradeEnhancementQueryUMS
    {
        private Int32 _instrumentCode_l;
        private Int32 _rate_l;
        /// <summary>
        /// TransactTime_ll, TransactionId_ll and ApplSeqNum_ll are Int64. Date_l is a single Int32,
        /// not the split day, month and year strings used by the order groups.
        /// </summary>
        private Int64 _transactTime_ll;
        private Int64 _transactionId_ll;
        private Int64 _applSeqNum_ll;
        private Int32 _trader_l;
        private Int32 _tradeId_l;
        private Int32 _productIdentifier_l;
        private Int32 _date_l;
        private Int32 _qty_l;
        private Int16 _caClass_s;
        private Int16 _partitionId_s;
        /// <summary>
        /// The remaining fields are strings with no length or value checks.
        /// </summary>
        private string _buyOrSell_c;
        private string _acceptanceIndicator_c;
        private string _cpcode_ca;
        private string _clientId_ca;
        private string _filler_c;
        public Int32 InstrumentCode_l
        {
            set { _instrumentCode_l = value; }
            get { return _instrumentCode_l; }
        }
        public Int32 Rate_l
        {
            set { _rate_l = value; }
            get { return _rate_l; }
        }
        public Int64 TransactTime_ll
        {
            set { _transactTime_ll = value; }
            get { return _transactTime_ll; }
        }
        public Int64 TransactionId_ll
        {
            set { _transactionId_ll = value; }
            get { return _transactionId_ll; }
        }
        public Int64 ApplSeqNum_ll
        {
            set { _applSeqNum_ll = value; }
            get { return _applSeqNum_ll; }
        }
        public Int32 Trader_l
        {
            set { _trader_l = value; }
            get { return _trader_l; }
        }
        public Int32 TradeId_l
        {
            set { _tradeId_l = value; }
            get { return _tradeId_l; }
        }
        public Int32 ProductIdentifier_l
        {
            set { _productIdentifier_l = value; }
            get { return _productIdentifier_l; }
        }
        public Int32 Date_l
        {
            set { _date_l = value; }
            get { return _date_l; }
        }
        public Int32 Qty_l
        {
            set { _qty_l = value; }
            get { return _qty_l; }
        }
        public Int16 CAClass_s
        {
            set { _caClass_s = value; }
            get { return _caClass_s; }
        }
        public Int16 PartitionId_s
        {
            set { _partitionId_s = value; }
            get { return _partitionId_s; }
        }
        public string BuyOrSell_c
        {
            set { _buyOrSell_c = value; }
            get { return _buyOrSell_c; }
        }
        public string AcceptanceIndicator_c
        {
            set { _acceptanceIndicator_c = value; }
            get { return _acceptanceIndicator_c; }
        }
        public string Cpcode_ca
        {
            set { _cpcode_ca = value; }
            get { return _cpcode_ca; }
        }
        public string ClientId_ca
        {
            set { _clientId_ca = value; }
            get { return _clientId_ca; }
        }
        public string Filler_c
        {
            set { _filler_c = value; }
            get { return _filler_c; }
        }
    }




    /// <summary>
    /// Standalone duplicate of ETradeEnhancementQueryUMS. Copying between them requires assigning
    /// all 17 members one by one.
    /// </summary>
    public class ETradeEnhancementUMS
    {
        private Int32 _instrumentCode_l;
        private Int32 _rate_l;
        private Int64 _transactTime_ll;
        private Int64 _transactionId_ll;
        private Int64 _applSeqNum_ll;
        private Int32 _trader_l;
        private Int32 _tradeId_l;
        private Int32 _productIdentifier_l;
        private Int32 _date_l;
        private Int32 _qty_l;
        private Int16 _caClass_s;
        private Int16 _partitionId_s;
        private string _buyOrSell_c;
        private string _acceptanceIndicator_c;
        private string _cpcode_ca;
        private string _clientId_ca;
        private string _filler_c;
        public Int32 InstrumentCode_l
        {
            set { _instrumentCode_l = value; }
            get { return _instrumentCode_l; }
        }
        public Int32 Rate_l
        {
            set { _rate_l = value; }
            get { return _rate_l; }
        }
        public Int64 TransactTime_ll
        {
            set { _transactTime_ll = value; }
            get { return _transactTime_ll; }
        }
        public Int64 TransactionId_ll
        {
            set { _transactionId_ll = value; }
            get { return _transactionId_ll; }
        }
        public Int64 ApplSeqNum_ll
        {
            set { _applSeqNum_ll = value; }
            get { return _applSeqNum_ll; }
        }
        public Int32 Trader_l
        {
            set { _trader_l = value; }
            get { return _trader_l; }
        }
        public Int32 TradeId_l
        {
            set { _tradeId_l = value; }
            get { return _tradeId_l; }
        }
        public Int32 ProductIdentifier_l
        {
            set { _productIdentifier_l = value; }
            get { return _productIdentifier_l; }
        }
        public Int32 Date_l
        {
            set { _date_l = value; }
            get { return _date_l; }
        }
        public Int32 Qty_l
        {
            set { _qty_l = value; }
            get { return _qty_l; }
        }
        public Int16 CAClass_s
        {
            set { _caClass_s = value; }
            get { return _caClass_s; }
        }
        public Int16 PartitionId_s
        {
            set { _partitionId_s = value; }
            get { return _partitionId_s; }
        }
        public string BuyOrSell_c
        {
            set { _buyOrSell_c = value; }
            get { return _buyOrSell_c; }
        }
        public string AcceptanceIndicator_c
        {
            set { _acceptanceIndicator_c = value; }
            get { return _acceptanceIndicator_c; }
        }
        public string Cpcode_ca
        {
            set { _cpcode_ca = value; }
            get { return _cpcode_ca; }
        }
        public string ClientId_ca
        {
            set { _clientId_ca = value; }
            get { return _clientId_ca; }
        }
        public string Filler_c
        {
            set { _filler_c = value; }
            get { return _filler_c; }
        }
    }
    #endregion

    #region "Order - Request "
    /// <summary>
    /// Flat order request deriving from EorderBaseRequest. It carries an int MsgType, a string
    /// MsgTag2 and an Int32 MsgTag3 alongside the inherited uint MessageTag, and none of these are
    /// kept in step with one another.
    /// </summary>
    public class EOrderRequest : EorderBaseRequest
    {
        /// <summary>
        /// In C#, int and Int32 are the same type, so the mixed spellings change nothing: MsgType,
        /// ScripCode and CustCode are 32-bit signed, like Qty.
        /// </summary>
        private int _msgType;
        private int _scripCode;
        /// <summary>
        /// Qty, RevealQty and MinQty are independent fields. Nothing here keeps RevealQty or MinQty
        /// at or below Qty.
        /// </summary>
        private Int32 _qty;
        private Int32 _revealQty;
        private Int32 _rate;
        private Int32 _triggeredRate;
        private Int32 _minQty;
        private int _custCode;
        private Int32 _filler;
        private Int32 _fillerA1;
        private Int32 _msgTag3;
        /// <summary>
        /// OrderId and LocationId are 64-bit signed.
        /// </summary>
        private long _orderId;
        private long _locationId;
        private Int32 _fillerA3;
        private Int16 _fillerB1;
        private Int16 _fillerB2;
        private string _clientId;
        private string _cPcode;
        private string _msgTag2;
        private string _fillerCA;
        private string _aUDCode;
        /// <summary>
        /// BuyOrSell and OrdType are free-form strings, and any text is stored as given.
        /// </summary>
        private string _buyOrSell;
        private string _ordType;
        private string _fillerA5;
        private Int16 _cAClass;
        private Int16 _mktProtection;
        /// <summary>
        /// Retention is Int16 here but Int32 in the group classes. Copying a group value of 32768
        /// into this field with an unchecked cast yields -32768.
        /// </summary>
        private Int16 _retention;
        private Int16 _fillerA;

        public int MsgType
        {
            set { _msgType = value; }
            get { return _msgType; }
        }

        public int ScripCode
        {
            set { _scripCode = value; }
            get { return _scripCode; }
        }

        public Int32 Qty
        {
            set { _qty = value; }
            get { return _qty; }
        }

        public Int32 RevealQty
        {
            set { _revealQty = value; }
            get { return _revealQty; }
        }

        public Int32 Rate
        {
            set { _rate = value; }
            get { return _rate; }
        }

        public Int32 TriggeredRate
        {
            set { _triggeredRate = value; }
            get { return _triggeredRate; }
        }

        public Int32 MinQty
        {
            set { _minQty = value; }
            get { return _minQty; }
        }

        public int CustCode
        {
            set { _custCode = value; }
            get { return _custCode; }
        }

        public Int32 Filler
        {
            set { _filler = value; }
            get { return _filler; }
        }

        public Int32 FillerA1
        {
            set { _fillerA1 = value; }
            get { return _fillerA1; }
        }

        public Int32 MsgTag3
        {
            set { _msgTag3 = value; }
            get { return _msgTag3; }
        }

        public long OrderId
        {
            set { _orderId = value; }
            get { return _orderId; }
        }

        public long LocationId
        {
            set { _locationId = value; }
            get { return _locationId; }
        }

        public Int32 FillerA3
        {
            set { _fillerA3 = value; }
            get { return _fillerA3; }
        }

        public Int16 FillerB1
        {
            set { _fillerB1 = value; }
            get { return _fillerB1; }
        }

        public Int16 FillerB2
        {
            set { _fillerB2 = value; }
            get { return _fillerB2; }
        }

        public string ClientId
        {
            set { _clientId = value; }
            get { return _clientId; }
        }

        public string CPcode
        {
            set { _cPcode = value; }
            get { return _cPcode; }
        }

        public string MsgTag2
        {
            set { _msgTag2 = value; }
            get { return _msgTag2; }
        }

        public string FillerCA
        {
            set { _fillerCA = value; }
            get { return _fillerCA; }
        }

        public string AUDCode
        {
            set { _aUDCode = value; }
            get { return _aUDCode; }
        }

        public string BuyOrSell
        {
            set { _buyOrSell = value; }
            get { return _buyOrSell; }
        }

        public string OrdType
        {
            set { _ordType = value; }
            get { return _ordType; }
        }

        public string FillerA5
        {
            set { _fillerA5 = value; }
            get { return _fillerA5; }
        }

        public Int16 CAClass
        {
            set { _cAClass = value; }
            get { return _cAClass; }
        }

        public Int16 MktProtection
        {
            set { _mktProtection = value; }
            get { return _mktProtection; }
        }

        public Int16 Retention
        {
            set { _retention = value; }
            get { return _retention; }
        }

        public Int16 FillerA
        {
            set { _fillerA = value; }
            get { return _fillerA; }
        }

    }
    #endregion

}
