/*
 * Defines reply shapes for several kinds of order event, each a plain property bag.
 * EMarketOrderUMS, EIOCCancelOrderUMS, ESLTriggerUMS, ECancelledOrderUMS and EBowCancelledOrderUMS
 * add single-event fields to EorderBaseReply. EMassCancelUMS and ERRMUMS pair a count with an
 * untyped list, and ENoOFNotAffectedOrdersUMSGrp and ERRMDetailUMSGrp each describe one standalone
 * entry. Every property reads and writes its backing field directly, with no validation,
 * conversion or cross-field check. Timestamps are split into string parts, and counts sit beside
 * lists without being tied to them. Keeping these consistent is left to the code that fills the
 * objects.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// for  Reply Market Order
    /// </summary>
    public class EMarketOrderUMS : EorderBaseReply
    {
        /// <summary>
        /// The property is named MessageType here rather than MsgType as in EOrderReply. Code
        /// reading both by property name must use each class's own name.
        /// </summary>
        private int _messageType;
        private int _scripCode;
        /// <summary>
        /// OrderId is a long in every order class in this file, so ids above 2147483647 fit.
        /// </summary>
        private long _orderId;
        private int _orderTag;
        /// <summary>
        /// CnvtdRate is stored as given. Nothing in this class computes it from another field.
        /// </summary>
        private int _cnvtdRate;
        /// <summary>
        /// Yield is an int and DirtyPrice a long, the same types EOrderReply uses, so these values
        /// copy across without casts.
        /// </summary>
        private int _yield;
        private long _dirtyPrice;

        public int MessageType
        {
            get
            {
                return _messageType;
            }
            set
            {
                _messageType = value;
            }
        }
        public int ScripCode
        {
            get
            {
                return _scripCode;
            }
            set
            {
                _scripCode = value;
            }
        }
        public long OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
            }
        }
        public int OrderTag
        {
            get
            {
                return _orderTag;
            }
            set
            {
                _orderTag = value;
            }
        }
        public int CnvtdRate
        {
            get
            {
                return _cnvtdRate;
            }
            set
            {
                _cnvtdRate = value;
            }
        }
        public int Yield
        {
            get
            {
                return _yield;
            }
            set
            {
                _yield = value;
            }
        }
        public long DirtyPrice
        {
            get
            {
                return _dirtyPrice;
            }
            set
            {
                _dirtyPrice = value;
            }
        }
    }
    /// <summary>
    /// for  IOC Cancel Order
    /// </summary>
    public class EIOCCancelOrderUMS : EorderBaseReply
    {
        /// <summary>
        /// Carries a type, scrip, order id, killed quantity and LTId only. There are no timestamp
        /// or side fields of its own.
        /// </summary>
        private int _messageType;
        private int _scripCode;
        private long _orderId;
        /// <summary>
        /// KilledQty is an int that nothing here relates to any other quantity. A zero value is
        /// indistinguishable from an unset one.
        /// </summary>
        private int _killedQty;
        /// <summary>
        /// The property is spelled LTId here but LTID in EOnlineReturnOrderUMS. C# names are
        /// case-sensitive, so the two are not interchangeable by name.
        /// </summary>
        private int _lTId;

        public int MessageType
        {
            get
            {
                return _messageType;
            }
            set
            {
                _messageType = value;
            }
        }
        public int ScripCode
        {
            get
            {
                return _scripCode;
            }
            set
            {
                _scripCode = value;
            }
        }
        public long OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
            }
        }
        public int KilledQty
        {
            get
            {
                return _killedQty;
            }
            set
            {
                _killedQty = value;
            }
        }
        public int LTId
        {
            get
            {
                return _lTId;
            }
            set
            {
                _lTId = value;
            }
        }
    }

    // SL Trigger

    public class ESLTriggerUMS : EorderBaseReply
    {
        /// <summary>
        /// Holds a single triggered order's details. Its time parts stop at seconds, with no
        /// MilliSecond field as EOrderReply has.
        /// </summary>
        private int _scripCode;
        private long _orderId;
        /// <summary>
        /// Rate is an int stored as given. No scaling or conversion happens in this class.
        /// </summary>
        private int _rate;
        private int _qty;
        /// <summary>
        /// RevealQty and Qty are independent ints. Nothing here checks that RevealQty stays at or
        /// below Qty.
        /// </summary>
        private int _revealQty;
        private int _orderTag;
        /// <summary>
        /// Type and BuyOrSell are free strings with no allowed-value check.
        /// </summary>
        private string _type;
        private string _buyOrSell;
        /// <summary>
        /// Each date and time part is a separate string with no parsing. Any part may be null until
        /// set, and padding stays as the producer wrote it.
        /// </summary>
        private string _day;
        private string _month;
        private string _year;
        private string _hour;
        private string _minute;
        private string _second;
        /// <summary>
        /// ClientId is a string while Custodian is an int. Both are kept exactly as assigned.
        /// </summary>
        private string _clientId;
        private int _custodian;
        /// <summary>
        /// CAClass and Retention are shorts, limited to -32768 to 32767. Wider values need an
        /// explicit cast before assignment.
        /// </summary>
        private short _cAClass;
        private short _retention;
        /// <summary>
        /// LocationId is a long, wider than the int fields beside it.
        /// </summary>
        private long _locationId;

        public int ScripCode
        {
            get
            {
                return _scripCode;
            }
            set
            {
                _scripCode = value;
            }
        }
        public long OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
            }
        }
        public int Rate
        {
            get
            {
                return _rate;
            }
            set
            {
                _rate = value;
            }
        }
        public int Qty
        {
            get
            {
                return _qty;
            }
            set
            {
                _qty = value;
            }
        }
        public int RevealQty
        {
            get
            {
                return _revealQty;
            }
            set
            {
                _revealQty = value;
            }
        }
        public int OrderTag
        {
            get
            {
                return _orderTag;
            }
            set
            {
                _orderTag = value;
            }
        }
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        public string BuyOrSell
        {
            get
            {
                return _buyOrSell;
            }
            set
            {
                _buyOrSell = value;
            }
        }
        public string Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
            }
        }
        public string Month
        {
            get
            {
                return _month;
            }
            set
            {
                _month = value;
            }
        }
        public string Year
        {
            get
            {
                return _year;
            }
            set
            {
                _year = value;
            }
        }
        public string Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                _hour = value;
            }
        }
        public string Minute
        {
            get
            {
                return _minute;
            }
            set
            {
                _minute = value;
            }
        }
        public string Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }
        public string ClientId
        {
            get
            {
                return _clientId;
            }
            set
            {
                _clientId = value;
            }
        }
        public int Custodian
        {
            get
            {
                return _custodian;
            }
            set
            {
                _custodian = value;
            }
        }
        public short CAClass
        {
            get
            {
                return _cAClass;
            }
            set
            {
                _cAClass = value;
            }
        }
        public short Retention
        {
            get
            {
                return _retention;
            }
            set
            {
                _retention = value;
            }
        }
        public long LocationId
        {
            get
            {
                return _locationId;
            }
            set
            {
                _locationId = value;
            }
        }

    }

    /// <summary>
    /// For UMS cancelled Order
    /// </summary>
    public class ECancelledOrderUMS : EorderBaseReply
    {
        /// <summary>
        /// NoOfRecs is an int on a class that has no list, so there is nothing here to check it
        /// against.
        /// </summary>
        private int _noOfRecs;
        /// <summary>
        /// InstrmntCode is an int, like ScripCode in other classes. The names differ, so code
        /// mapping between these types must name each property explicitly.
        /// </summary>
        private int _instrmntCode;
        private int _quantity;
        /// <summary>
        /// Reason is an int code. No meaning is attached to its values in this class.
        /// </summary>
        private int _reason;
        /// <summary>
        /// The four int fillers and the four string fillers further down are stored as given.
        /// Nothing in the class reads or fills them.
        /// </summary>
        private int _filler1;
        private int _filler2;
        private int _filler3;
        private int _filler4;
        private long _orderId;
        /// <summary>
        /// The date parts are declared year first here but day first in EOrderReply. Each property
        /// is independent, so this order changes nothing within the class.
        /// </summary>
        private string _year;
        private string _month;
        private string _day;
        private string _hour;
        private string _minute;
        private string _second;
        private string _filler5;
        private string _filler6;
        private string _filler7;
        private string _filler8;

        public int NoOfRecs
        {
            get
            {
                return _noOfRecs;
            }
            set
            {
                _noOfRecs = value;
            }
        }
        public int InstrmntCode
        {
            get
            {
                return _instrmntCode;
            }
            set
            {
                _instrmntCode = value;
            }
        }
        public int Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }
        public int Reason
        {
            get
            {
                return _reason;
            }
            set
            {
                _reason = value;
            }
        }
        public int Filler1
        {
            get
            {
                return _filler1;
            }
            set
            {
                _filler1 = value;
            }
        }
        public int Filler2
        {
            get
            {
                return _filler2;
            }
            set
            {
                _filler2 = value;
            }
        }
        public int Filler3
        {
            get
            {
                return _filler3;
            }
            set
            {
                _filler3 = value;
            }
        }
        public int Filler4
        {
            get
            {
                return _filler4;
            }
            set
            {
                _filler4 = value;
            }
        }
        public long OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
            }
        }
        public string Year
        {
            get
            {
                return _year;
            }
            set
            {
                _year = value;
            }
        }
        public string Month
        {
            get
            {
                return _month;
            }
            set
            {
                _month = value;
            }
        }
        public string Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
            }
        }
        public string Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                _hour = value;
            }
        }
        public string Minute
        {
            get
            {
                return _minute;
            }
            set
            {
                _minute = value;
            }
        }
        public string Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }
        public string Filler5
        {
            get
            {
                return _filler5;
            }
            set
            {
                _filler5 = value;
            }
        }
        public string Filler6
        {
            get
            {
                return _filler6;
            }
            set
            {
                _filler6 = value;
            }
        }
        public string Filler7
        {
            get
            {
                return _filler7;
            }
            set
            {
                _filler7 = value;
            }
        }
        public string Filler8
        {
            get
            {
                return _filler8;
            }
            set
            {
                _filler8 = value;
            }
        }

    }
    /// <summary>
    /// BOw version of cancelled Order
    /// </summary>
    public class EBowCancelledOrderUMS : EorderBaseReply
    {
        /// <summary>
        /// Declares the same nineteen fields, names and types as ECancelledOrderUMS. The two
        /// classes are related only through EorderBaseReply, so a change to one does not carry to
        /// the other.
        /// </summary>
        private int _noOfRecs;
        private int _instrmntCode;
        private int _quantity;
        /// <summary>
        /// Reason is kept as a raw int. The class maps no value to a meaning.
        /// </summary>
        private int _reason;
        private int _filler1;
        private int _filler2;
        private int _filler3;
        private int _filler4;
        private long _orderId;
        /// <summary>
        /// Year, Month, Day, Hour, Minute and Second are separate strings with no parsing or range
        /// check. Each is null until set.
        /// </summary>
        private string _year;
        private string _month;
        private string _day;
        private string _hour;
        private string _minute;
        private string _second;
        private string _filler5;
        private string _filler6;
        private string _filler7;
        private string _filler8;

        public int NoOfRecs
        {
            get
            {
                return _noOfRecs;
            }
            set
            {
                _noOfRecs = value;
            }
        }
        public int InstrmntCode
        {
            get
            {
                return _instrmntCode;
            }
            set
            {
                _instrmntCode = value;
            }
        }
        public int Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }
        public int Reason
        {
            get
            {
                return _reason;
            }
            set
            {
                _reason = value;
            }
        }
        public int Filler1
        {
            get
            {
                return _filler1;
            }
            set
            {
                _filler1 = value;
            }
        }
        public int Filler2
        {
            get
            {
                return _filler2;
            }
            set
            {
                _filler2 = value;
            }
        }
        public int Filler3
        {
            get
            {
                return _filler3;
            }
            set
            {
                _filler3 = value;
            }
        }
        public int Filler4
        {
            get
            {
                return _filler4;
            }
            set
            {
                _filler4 = value;
            }
        }
        public long OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
            }
        }
        public string Year
        {
            get
            {
                return _year;
            }
            set
            {
                _year = value;
            }
        }
        public string Month
        {
            get
            {
                return _month;
            }
            set
            {
                _month = value;
            }
        }
        public string Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
            }
        }
        public string Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                _hour = value;
            }
        }
        public string Minute
        {
            get
            {
                return _minute;
            }
            set
            {
                _minute = value;
            }
        }
        public string Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }
        public string Filler5
        {
            get
            {
                return _filler5;
            }
            set
            {
                _filler5 = value;
            }
        }
        public string Filler6
        {
            get
            {
                return _filler6;
            }
            set
            {
                _filler6 = value;
            }
        }
        public string Filler7
        {
            get
            {
                return _filler7;
            }
            set
            {
                _filler7 = value;
            }
        }
        public string Filler8
        {
            get
            {
                return _filler8;
            }
            set
            {
                _filler8 = value;
            }
        }

    }

    /// <summary>
    /// Mass Cancel order Message
    /// </summary>
    public class EMassCancelUMS : EorderBaseReply
    {
        /// <summary>
        /// LastFragment is a string, not a bool, so the reader interprets and compares its text.
        /// </summary>
        private string _lastFragment;
        private string _massActionReason;
        /// <summary>
        /// MassActionReportID is a string while SecurityID is a long. No conversion links them.
        /// </summary>
        private string _massActionReportID;
        private string _pad2;
        private long _securityID;
        /// <summary>
        /// The explicit 0 initializers here and on _partitionID and _noOFNotAffectedOrders match
        /// the default a numeric field already has.
        /// </summary>
        private int _marketSegmentID = 0;
        private int _fillerl1;
        private int _fillerl2;
        private int _fillerl3;
        private short _partitionID = 0;
        /// <summary>
        /// This is a short count beside the list. It holds at most 32767, and nothing ties it to
        /// the list's Count.
        /// </summary>
        private short _noOFNotAffectedOrders = 0;
        /// <summary>
        /// The list is null until assigned and typed object. Nothing limits its entries to
        /// ENoOFNotAffectedOrdersUMSGrp, so readers cast each one.
        /// </summary>
        List<object> _lstNoOFNotAffectedOrdersUMSGrp;

        public string LastFragment
        {
            get
            {
                return _lastFragment;
            }
            set
            {
                _lastFragment = value;
            }
        }
        public string MassActionReason
        {
            get
            {
                return _massActionReason;
            }
            set
            {
                _massActionReason = value;
            }
        }
        public string MassActionReportID
        {
            get
            {
                return _massActionReportID;
            }
            set
            {
                _massActionReportID = value;
            }
        }
        public string Pad2
        {
            get
            {
                return _pad2;
            }
            set
            {
                _pad2 = value;
            }
        }

        /// <summary>
        /// SecurityID is a long and MarketSegmentID an int. Both start at 0, so an unset value
        /// looks like a zero id.
        /// </summary>
        public long SecurityID
        {
            get
            {
                return _securityID;
            }
            set
            {
                _securityID = value;
            }
        }
        public int MarketSegmentID
        {
            get
            {
                return _marketSegmentID;
            }
            set
            {
                _marketSegmentID = value;
            }
        }
        public int Fillerl1
        {
            get
            {
                return _fillerl1;
            }
            set
            {
                _fillerl1 = value;
            }
        }
        public int Fillerl2
        {
            get
            {
                return _fillerl2;
            }
            set
            {
                _fillerl2 = value;
            }
        }
        public int Fillerl3
        {
            get
            {
                return _fillerl3;
            }
            set
            {
                _fillerl3 = value;
            }
        }
        /// <summary>
        /// PartitionID is a short, so values outside -32768 to 32767 cannot be stored.
        /// </summary>
        public short PartitionID
        {
            get
            {
                return _partitionID;
            }
            set
            {
                _partitionID = value;
            }
        }
        public short NoOFNotAffectedOrders
        {
            get
            {
                return _noOFNotAffectedOrders;
            }
            set
            {
                _noOFNotAffectedOrders = value;
            }
        }
        public List<object> lstNoOFNotAffectedOrdersUMSGrp
        {
            get
            {
                return _lstNoOFNotAffectedOrdersUMSGrp;
            }
            set
            {
                _lstNoOFNotAffectedOrdersUMSGrp = value;
            }
        }

    }

    /// <summary>
    /// Holds one entry's two long ids and has no base class. Nothing here links it to
    /// EMassCancelUMS beyond a caller placing it in that list.
    /// </summary>
    public class ENoOFNotAffectedOrdersUMSGrp
    {
        private long _notAffectedOrderID;
        private long _notAffOrigClOrdID;
        public long NotAffectedOrderID
        {
            get
            {
                return _notAffectedOrderID;
            }
            set
            {
                _notAffectedOrderID = value;
            }
        }
        public long NotAffOrigClOrdID
        {
            get
            {
                return _notAffOrigClOrdID;
            }
            set
            {
                _notAffOrigClOrdID = value;
            }
        }
    }

    /// <summary>
    /// Pairs a short NoOfRecs with an untyped list, like EMassCancelUMS. The count and the list are
    /// set separately, and nothing checks that they agree.
    /// </summary>
    public class ERRMUMS : EorderBaseReply
    {
        private short _noOfRecs;
        /// <summary>
        /// Dummy is stored and returned as given. Nothing in the class uses it.
        /// </summary>
        private short _dummy;
        /// <summary>
        /// The list is null until assigned. Because it is a List&lt;object&gt;, it accepts any
        /// entry type, so readers cast to the detail type they expect.
        /// </summary>
        List<object> _lstRRMDetailUMSGrp;

        public short NoOfRecs
        {
            get
            {
                return _noOfRecs;
            }
            set
            {
                _noOfRecs = value;
            }
        }
        public short Dummy
        {
            get
            {
                return _dummy;
            }
            set
            {
                _dummy = value;
            }
        }
        public List<object> lstRRMDetailUMSGrp
        {
            get
            {
                return _lstRRMDetailUMSGrp;
            }
            set
            {
                _lstRRMDetailUMSGrp = value;
            }
        }
    }

    /// <summary>
    /// A single detail record with no base class. Numeric fields start at 0 and strings at null
    /// until set.
    /// </summary>
    public class ERRMDetailUMSGrp
    {
        private int _scripCode;
        /// <summary>
        /// Rate, Qty and AvailableQty are ints while Value, ValueUtilized and RRMValue are longs.
        /// No product or difference among them is computed here, so each holds whatever the
        /// producer set.
        /// </summary>
        private int _rate;
        private int _qty;
        private int _availableQty;
        private int _orderTag;
        /// <summary>
        /// TermId and MktType are ints stored as given, with no range or allowed-value check.
        /// </summary>
        private int _termId;
        private int _mktType;
        private int _filler1;
        /// <summary>
        /// Event and Errorcode are shorts, each limited to -32768 to 32767.
        /// </summary>
        private short _event;
        private short _errorcode;
        private short _retention;
        private short _filler2;
        private long _orderId;
        private long _value;
        private long _valueUtilized;
        private long _rRMValue;
        private long _filler3;
        /// <summary>
        /// The timestamp is split into separate string parts with no parsing. Any part may be null
        /// until set.
        /// </summary>
        private string _year;
        private string _month;
        private string _day;
        private string _hour;
        private string _minute;
        private string _second;
        private string _filler4;
        private string _filler5;
        /// <summary>
        /// Type and Message are free strings. This class does not keep Message consistent with
        /// Errorcode.
        /// </summary>
        private string _type;
        private string _message;
        private string _cpcode;
        private string _filler6;
        /// <summary>
        /// Client is a string, unlike the int CustCode in EOnlineReturnOrderUMS. Copying between
        /// them needs an explicit conversion.
        /// </summary>
        private string _client;

        public int ScripCode
        {
            get
            {
                return _scripCode;
            }
            set
            {
                _scripCode = value;
            }
        }
        public int Rate
        {
            get
            {
                return _rate;
            }
            set
            {
                _rate = value;
            }
        }
        public int Qty
        {
            get
            {
                return _qty;
            }
            set
            {
                _qty = value;
            }
        }
        public int AvailableQty
        {
            get
            {
                return _availableQty;
            }
            set
            {
                _availableQty = value;
            }
        }
        public int OrderTag
        {
            get
            {
                return _orderTag;
            }
            set
            {
                _orderTag = value;
            }
        }
        public int TermId
        {
            get
            {
                return _termId;
            }
            set
            {
                _termId = value;
            }
        }
        public int MktType
        {
            get
            {
                return _mktType;
            }
            set
            {
                _mktType = value;
            }
        }
        public int Filler1
        {
            get
            {
                return _filler1;
            }
            set
            {
                _filler1 = value;
            }
        }
        public short Event
        {
            get
            {
                return _event;
            }
            set
            {
                _event = value;
            }
        }
        public short Errorcode
        {
            get
            {
                return _errorcode;
            }
            set
            {
                _errorcode = value;
            }
        }
        public short Retention
        {
            get
            {
                return _retention;
            }
            set
            {
                _retention = value;
            }
        }
        public short Filler2
        {
            get
            {
                return _filler2;
            }
            set
            {
                _filler2 = value;
            }
        }
        public long OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
            }
        }
        public long Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
        public long ValueUtilized
        {
            get
            {
                return _valueUtilized;
            }
            set
            {
                _valueUtilized = value;
            }
        }
        public long RRMValue
        {
            get
            {
                return _rRMValue;
            }
            set
            {
                _rRMValue = value;
            }
        }
        public long Filler3
        {
            get
            {
                return _filler3;
            }
            set
            {
                _filler3 = value;
            }
        }
        public string Year
        {
            get
            {
                return _year;
            }
            set
            {
                _year = value;
            }
        }
        public string Month
        {
            get
            {
                return _month;
            }
            set
            {
                _month = value;
            }
        }
        public string Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
            }
        }
        public string Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                _hour = value;
            }
        }
        public string Minute
        {
            get
            {
                return _minute;
            }
            set
            {
                _minute = value;
            }
        }
        public string Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }
        /// <summary>
        /// filler4, filler5 and filler6 have lower-case property names, unlike the rest. C# is
        /// case-sensitive, so code must use them exactly as spelled.
        /// </summary>
        public string filler4
        {
            get
            {
                return _filler4;
            }
            set
            {
                _filler4 = value;
            }
        }
        public string filler5
        {
            get
            {
                return _filler5;
            }
            set
            {
                _filler5 = value;
            }
        }
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }
        public string Cpcode
        {
            get
            {
                return _cpcode;
            }
            set
            {
                _cpcode = value;
            }
        }
        public string filler6
        {
            get
            {
                return _filler6;
            }
            set
            {
                _filler6 = value;
            }
        }
        public string Client
        {
            get
            {
                return _client;
            }
            set
            {
                _client = value;
            }
        }
    }
}
