/*
 * Plain data carriers for a quote order. QuoteOrderRequest holds the outgoing fields for one scrip
 * with a single buy price, sell price, buy quantity and sell quantity. QuoteOrderReply holds the
 * outcome with a rejection count, reason and status. QuoteOrderUMS pairs a record count with an
 * untyped list whose name points at QuoteOrderUMSGrp entries. Every property simply stores and
 * returns its backing field with no validation or conversion, so range checks, scaling and string
 * padding fall to whoever fills or reads these objects. Same-named fields do not share types
 * across the classes, so copying between them needs explicit casts where a wider type narrows.
 */
using System.Collections.Generic;

namespace CommonFrontEnd.Model.Order
{
    /// <summary>
    /// One quote request: a single ScripCode_l with one price and one quantity per side, plus
    /// header fields such as MsgType_l and MsgTag_l and the client and Cpcode strings. Numeric
    /// fields default to zero and the two strings to null until set.
    /// </summary>
    public class QuoteOrderRequest : orderBaseRequest
    {
        private long _MsgType_l;
        private long _OrderReferencetag_ll;
        private int _ProductID_l;
        private long _LocationId_ll;
        private short _CAClass_s;
        /// <summary>
        /// ClientId_ca and Cpcode_ca are held as strings of any length; nothing in this class
        /// trims, pads or checks them.
        /// </summary>
        private string _ClientId_ca;
        private string _Cpcode_ca;
        private int _Filler;
        /// <summary>
        /// MMOrderSize_s and NoofEntries_s are stored as given; nothing here ties NoofEntries_s to
        /// the single set of price and quantity fields this class can hold.
        /// </summary>
        private short _MMOrderSize_s;
        private short _NoofEntries_s;
        private int _ScripCode_l;
        private int _MsgTag_l;
        private int _Filler_l;
        /// <summary>
        /// Prices are plain int values with no fractional part, so a rate with decimals has to be
        /// scaled to an integer before it is stored. With a factor of 100, say, 101.25 becomes
        /// 10125; the factor itself is not defined in this class.
        /// </summary>
        private int _BuyPrice_l;
        private int _SellPrice_l;
        private int _BuyQty_l;
        private int _SellQty_l;



        public long MsgType_l
        {
            get
            {
                return _MsgType_l;
            }

            set
            {
                _MsgType_l = value;
            }
        }

        public long OrderReferencetag_ll
        {
            get
            {
                return _OrderReferencetag_ll;
            }

            set
            {
                _OrderReferencetag_ll = value;
            }
        }

        public int ProductID_l
        {
            get
            {
                return _ProductID_l;
            }

            set
            {
                _ProductID_l = value;
            }
        }

        public long LocationId_ll
        {
            get
            {
                return _LocationId_ll;
            }

            set
            {
                _LocationId_ll = value;
            }
        }

        public short CAClass_s
        {
            get
            {
                return _CAClass_s;
            }

            set
            {
                _CAClass_s = value;
            }
        }

        public string ClientId_ca
        {
            get
            {
                return _ClientId_ca;
            }

            set
            {
                _ClientId_ca = value;
            }
        }

        public string Cpcode_ca
        {
            get
            {
                return _Cpcode_ca;
            }

            set
            {
                _Cpcode_ca = value;
            }
        }

        public int Filler
        {
            get
            {
                return _Filler;
            }

            set
            {
                _Filler = value;
            }
        }

        public short MMOrderSize_s
        {
            get
            {
                return _MMOrderSize_s;
            }

            set
            {
                _MMOrderSize_s = value;
            }
        }

        public short NoofEntries_s
        {
            get
            {
                return _NoofEntries_s;
            }

            set
            {
                _NoofEntries_s = value;
            }
        }

        public int ScripCode_l
        {
            get
            {
                return _ScripCode_l;
            }

            set
            {
                _ScripCode_l = value;
            }
        }

        public int MsgTag_l
        {
            get
            {
                return _MsgTag_l;
            }

            set
            {
                _MsgTag_l = value;
            }
        }

        public int Filler_l
        {
            get
            {
                return _Filler_l;
            }

            set
            {
                _Filler_l = value;
            }
        }

        public int BuyPrice_l
        {
            get
            {
                return _BuyPrice_l;
            }

            set
            {
                _BuyPrice_l = value;
            }
        }

        public int SellPrice_l
        {
            get
            {
                return _SellPrice_l;
            }

            set
            {
                _SellPrice_l = value;
            }
        }

        public int BuyQty_l
        {
            get
            {
                return _BuyQty_l;
            }

            set
            {
                _BuyQty_l = value;
            }
        }

        public int SellQty_l
        {
            get
            {
                return _SellQty_l;
            }

            set
            {
                _SellQty_l = value;
            }
        }
    }

    /// <summary>
    /// Reply container in which NoofRecs is a separate field from lstQuoteOrderUMSGrp. Nothing
    /// keeps the two equal, so readers should not assume NoofRecs matches the list's Count.
    /// </summary>
    public class QuoteOrderUMS : orderBaseReply
    {
        private uint _NoofRecs;
        /// <summary>
        /// Elements are typed as object, so each one must be cast, for example to QuoteOrderUMSGrp,
        /// before its fields can be read. The list is null until a caller assigns one.
        /// </summary>
        private List<object> _lstQuoteOrderUMSGrp;

        public uint NoofRecs
        {
            get
            {
                return _NoofRecs;
            }

            set
            {
                _NoofRecs = value;
            }
        }

        public List<object> lstQuoteOrderUMSGrp
        {
            get
            {
                return _lstQuoteOrderUMSGrp;
            }

            set
            {
                _lstQuoteOrderUMSGrp = value;
            }
        }
    }

    /// <summary>
    /// One group entry for the QuoteOrderUMS list, repeating the request's field names with
    /// different types. ProductID_l, ScripCode_l, the prices and the quantities are long;
    /// OrderReferencetag_ll and LocationId_ll are int; MsgTag_l is uint; and the client, Cpcode and
    /// Filler fields are single chars.
    /// </summary>
    public class QuoteOrderUMSGrp
    {
        private long _MsgType_l;
        /// <summary>
        /// Assigning QuoteOrderRequest.OrderReferencetag_ll, a long, here needs an explicit cast.
        /// In an unchecked context that keeps only the low 32 bits, so 2147483648 becomes
        /// -2147483648.
        /// </summary>
        private int _OrderReferencetag_ll;
        private long _ProductID_l;
        private int _LocationId_ll;
        private short _CAClass_s;
        /// <summary>
        /// ClientId_ca and Cpcode_ca hold one char each, unlike the string fields of
        /// QuoteOrderRequest, so only a single character of an identifier fits here.
        /// </summary>
        private char _ClientId_ca;
        private char _Cpcode_ca;
        private char _Filler;
        private short _MMOrderSize_s;
        private short _NoofEntries_s;
        private long _ScripCode_l;
        /// <summary>
        /// MsgTag_l is unsigned here but int in QuoteOrderRequest, so a negative request tag cast
        /// to uint wraps; for example, -1 becomes 4294967295.
        /// </summary>
        private uint _MsgTag_l;
        private long _Filler_l;
        private long _BuyPrice_l;
        private long _SellPrice_l;
        private long _BuyQty_l;
        private long _SellQty_l;

        public long MsgType_l
        {
            get
            {
                return _MsgType_l;
            }

            set
            {
                _MsgType_l = value;
            }
        }

        public int OrderReferencetag_ll
        {
            get
            {
                return _OrderReferencetag_ll;
            }

            set
            {
                _OrderReferencetag_ll = value;
            }
        }

        public long ProductID_l
        {
            get
            {
                return _ProductID_l;
            }

            set
            {
                _ProductID_l = value;
            }
        }

        public int LocationId_ll
        {
            get
            {
                return _LocationId_ll;
            }

            set
            {
                _LocationId_ll = value;
            }
        }

        public short CAClass_s
        {
            get
            {
                return _CAClass_s;
            }

            set
            {
                _CAClass_s = value;
            }
        }

        public char ClientId_ca
        {
            get
            {
                return _ClientId_ca;
            }

            set
            {
                _ClientId_ca = value;
            }
        }

        public char Cpcode_ca
        {
            get
            {
                return _Cpcode_ca;
            }

            set
            {
                _Cpcode_ca = value;
            }
        }

        public char Filler
        {
            get
            {
                return _Filler;
            }

            set
            {
                _Filler = value;
            }
        }

        public short MMOrderSize_s
        {
            get
            {
                return _MMOrderSize_s;
            }

            set
            {
                _MMOrderSize_s = value;
            }
        }

        public short NoofEntries_s
        {
            get
            {
                return _NoofEntries_s;
            }

            set
            {
                _NoofEntries_s = value;
            }
        }

        public long ScripCode_l
        {
            get
            {
                return _ScripCode_l;
            }

            set
            {
                _ScripCode_l = value;
            }
        }

        public uint MsgTag_l
        {
            get
            {
                return _MsgTag_l;
            }

            set
            {
                _MsgTag_l = value;
            }
        }

        public long Filler_l
        {
            get
            {
                return _Filler_l;
            }

            set
            {
                _Filler_l = value;
            }
        }

        public long BuyPrice_l
        {
            get
            {
                return _BuyPrice_l;
            }

            set
            {
                _BuyPrice_l = value;
            }
        }

        public long SellPrice_l
        {
            get
            {
                return _SellPrice_l;
            }

            set
            {
                _SellPrice_l = value;
            }
        }

        public long BuyQty_l
        {
            get
            {
                return _BuyQty_l;
            }

            set
            {
                _BuyQty_l = value;
            }
        }

        public long SellQty_l
        {
            get
            {
                return _SellQty_l;
            }

            set
            {
                _SellQty_l = value;
            }
        }
    }

    /// <summary>
    /// Result of a quote order, keyed by OrderReferencetag_ll and ResponseId. It carries the scrip
    /// with its buy and sell quantities, NoOfRejectedEntries, a numeric RejectedReason and a Status
    /// code; the meanings of the reason and status values are not defined in this class.
    /// </summary>
    public class QuoteOrderReply : orderBaseReply
    {
        private long _OrderReferencetag_ll;
        private long _ResponseId;
        private int _ProductIdentifier;
        /// <summary>
        /// NoOfRejectedEntries is a short count stored as given; it is not checked against
        /// RejectedReason or Status.
        /// </summary>
        private short _NoOfRejectedEntries;
        private int _ScripCode_l;
        private int _BuyQty_l;
        private int _SellQty_l;
        private int _RejectedReason;
        private short _Status;

        public long OrderReferencetag_ll
        {
            get
            {
                return _OrderReferencetag_ll;
            }

            set
            {
                _OrderReferencetag_ll = value;
            }
        }

        public long ResponseId
        {
            get
            {
                return _ResponseId;
            }

            set
            {
                _ResponseId = value;
            }
        }

        public int ProductIdentifier
        {
            get
            {
                return _ProductIdentifier;
            }

            set
            {
                _ProductIdentifier = value;
            }
        }

        public short NoOfRejectedEntries
        {
            get
            {
                return _NoOfRejectedEntries;
            }

            set
            {
                _NoOfRejectedEntries = value;
            }
        }

        public int ScripCode_l
        {
            get
            {
                return _ScripCode_l;
            }

            set
            {
                _ScripCode_l = value;
            }
        }

        public int BuyQty_l
        {
            get
            {
                return _BuyQty_l;
            }

            set
            {
                _BuyQty_l = value;
            }
        }

        public int SellQty_l
        {
            get
            {
                return _SellQty_l;
            }

            set
            {
                _SellQty_l = value;
            }
        }

        public int RejectedReason
        {
            get
            {
                return _RejectedReason;
            }

            set
            {
                _RejectedReason = value;
            }
        }

        public short Status
        {
            get
            {
                return _Status;
            }

            set
            {
                _Status = value;
            }
        }
    }
}
