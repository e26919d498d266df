/*
 * Models a quote order placement and its reply. EQuoteOrderRequest gathers the order and client
 * details together with one scrip's buy and sell price and quantity into settable properties.
 * EQuoteOrderReply returns a reference tag, response id, product identifier and rejected entry
 * count, and QuoteOrderResRepeat describes one per-scrip result that a reply's list can hold.
 * Getters and setters pass values straight through with no checks.
 */
using System;
using System.Collections.Generic;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Request Structure For Quote Order
    /// </summary>
    public class EQuoteOrderRequest : EAuctionOrderBaseRequest
    {
        /// <summary>
        /// MsgType_l and OrderReferencetag_ll are Int64 while ProductID_l is Int32. Each keeps its
        /// own width, so a value above 2,147,483,647 fits the first two but not the product id.
        /// </summary>
        private Int64 _MsgType_l;
        private Int64 _OrderReferencetag_ll;
        private Int32 _ProductID_l;
        private Int64 _LocationId_ll;
        private Int16 _CAClass_s;                // Client A/C
        private string _ClientId_ca;
        private string _Cpcode_ca;
        private string _Filler;
        private Int16 _MMOrderSize_s;            //MM Order
        /// <summary>
        /// A short count of entries, capped at 32767. It is separate from the single buy and sell
        /// fields below, and setting it adds no entries.
        /// </summary>
        private Int16 _NoofEntries_s;
        private Int32 _ScripCode_l;
        private Int32 _MsgTag_l;
        private Int32 _Filler_l;
        /// <summary>
        /// Buy and sell sides sit in parallel int pairs, so one request holds both sides of a quote
        /// for ScripCode_l. A side never assigned keeps a price and quantity of zero, which here
        /// cannot be told apart from an explicit zero.
        /// </summary>
        private Int32 _BuyPrice_l;
        private Int32 _SellPrice_l;
        private Int32 _BuyQty_l;
        private Int32 _SellQty_l;

        public Int64 MsgType_l
        {
            get { return _MsgType_l; }
            set { _MsgType_l = value; }
        }

        public Int64 OrderReferencetag_ll
        {
            get { return _OrderReferencetag_ll; }
            set { _OrderReferencetag_ll = value; }
        }

        public Int32 ProductID_l
        {
            get { return _ProductID_l; }
            set { _ProductID_l = value; }
        }

        public Int64 LocationId_ll
        {
            get { return _LocationId_ll; }
            set { _LocationId_ll = value; }
        }

        public Int16 CAClass_s
        {
            get { return _CAClass_s; }
            set { _CAClass_s = value; }
        }

        public string ClientId_ca
        {
            get { return _ClientId_ca; }
            set { _ClientId_ca = value; }
        }

        public string Cpcode_ca
        {
            get { return _Cpcode_ca; }
            set { _Cpcode_ca = value; }
        }

        public string Filler
        {
            get { return _Filler; }
            set { _Filler = value; }
        }

        public Int16 MMOrderSize_s
        {
            get { return _MMOrderSize_s; }
            set { _MMOrderSize_s = value; }
        }

        public Int16 NoofEntries_s
        {
            get { return _NoofEntries_s; }
            set { _NoofEntries_s = value; }
        }

        public Int32 ScripCode_l
        {
            get { return _ScripCode_l; }
            set { _ScripCode_l = value; }
        }

        public Int32 MsgTag_l
        {
            get { return _MsgTag_l; }
            set { _MsgTag_l = value; }
        }

        public Int32 Filler_l
        {
            get { return _Filler_l; }
            set { _Filler_l = value; }
        }

        public Int32 BuyPrice_l
        {
            get { return _BuyPrice_l; }
            set { _BuyPrice_l = value; }
        }

        public Int32 SellPrice_l
        {
            get { return _SellPrice_l; }
            set { _SellPrice_l = value; }
        }

        public Int32 BuyQty_l
        {
            get { return _BuyQty_l; }
            set { _BuyQty_l = value; }
        }

        public Int32 SellQty_l
        {
            get { return _SellQty_l; }
            set { _SellQty_l = value; }
        }
    }

    /// <summary>
    /// Structure For reply after Quote Order Placement
    /// </summary>
    public class EQuoteOrderReply : EBaseReply
    {
        /// <summary>
        /// Has the same name and Int64 width as the request's OrderReferencetag_ll, so the value
        /// fits back without narrowing.
        /// </summary>
        private Int64 _OrderReferencetag_ll;
        private Int64 _ResponseId;
        private Int32 _ProductIdentifier;
        /// <summary>
        /// A short count kept apart from QuoteOrderResRepeat; assigning it neither fills nor checks
        /// the list.
        /// </summary>
        private Int16 _NoOfRejectedEntries;
        /// <summary>
        /// Null until assigned. Items are Object and the class QuoteOrderResRepeat below shares the
        /// property's name, so readers cast each element.
        /// </summary>
        private List<Object> _QuoteOrderResRepeat;

        public Int64 OrderReferencetag_ll
        {
            get { return _OrderReferencetag_ll; }
            set { _OrderReferencetag_ll = value; }
        }

        public Int64 ResponseId
        {
            get { return _ResponseId; }
            set { _ResponseId = value; }
        }

        public Int32 ProductIdentifier
        {
            get { return _ProductIdentifier; }
            set { _ProductIdentifier = value; }
        }

        public Int16 NoOfRejectedEntries
        {
            get { return _NoOfRejectedEntries; }
            set { _NoOfRejectedEntries = value; }
        }

        public List<Object> QuoteOrderResRepeat
        {
            get { return _QuoteOrderResRepeat; }
            set { _QuoteOrderResRepeat = value; }
        }

    }

    /// <summary>
    /// Structure For group in Quote Order reply
    /// </summary>
    public class QuoteOrderResRepeat 
    {
        /// <summary>
        /// One result row per scrip, whose int quantities match the request's buy and sell fields
        /// in width. RejectedReason and Status are stored separately, and nothing here derives one
        /// from the other.
        /// </summary>
        private Int32 _ScripCode_l;
        private Int32 _BuyQty_l;
        private Int32 _SellQty_l;
        private Int32 _RejectedReason;
        private Int16 _Status;

        public Int32 ScripCode_l
        {
            get { return _ScripCode_l; }
            set { _ScripCode_l = value; }
        }

        public Int32 BuyQty_l
        {
            get { return _BuyQty_l; }
            set { _BuyQty_l = value; }
        }

        public Int32 SellQty_l
        {
            get { return _SellQty_l; }
            set { _SellQty_l = value; }
        }

        public Int32 RejectedReason
        {
            get { return _RejectedReason; }
            set { _RejectedReason = value; }
        }

        public Int16 Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }

}
