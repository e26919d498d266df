using System;
using System.Collections.Generic;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Request Structure For Quote Mass Cancellation 
    /// </summary>
    public class EQuoteMassCancellationUMS : EBaseReply
    {
        private Int64 _OrderReferencetag_ll;
        private Int32 _InstrumentCode;
        private Int32 _ProductID;
        private Int32 _SessionID;	
        /// <summary>
        /// Count of instruments not cancelled, separate from the repeat list. Nothing here keeps
        /// the two equal.
        /// </summary>
        private Int32 _NotAffectedIntrCount;
        private Int16 _Reason;
        private Int16 _PartyID;
        private string _Group;
        /// <summary>
        /// String flag marking end of data; any test of it must allow for null.
        /// </summary>
        private string _LastMessage;
        private List<Object> _QuoteMassCancelUMSRepeat;
       
        /// <summary>
        /// Order Inquiry Reference
        /// </summary>
        public Int64 OrderReferencetag_ll
        {
            get { return _OrderReferencetag_ll; }
            set { _OrderReferencetag_ll = value; }
        }

        /// <summary>
        /// Column In Quote 
        /// </summary>
        public Int32 InstrumentCode
        {
            get { return _InstrumentCode; }
            set { _InstrumentCode = value; }
        }

        /// <summary>
        /// Product ID of Quote Or Auction
        /// </summary>
        public Int32 ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

        /// <summary>
        /// Specify Sequence id of the Message
        /// </summary>
        public Int32 SessionID
        {
            get { return _SessionID; }
            set { _SessionID = value; }
        }

        /// <summary>
        /// Specify number of rows not cancelled
        /// </summary>
        public Int32 NotAffectedIntrCount
        {
            get { return _NotAffectedIntrCount; }
            set { _NotAffectedIntrCount = value; }
        }

        /// <summary>
        /// Indicate reason of Cancellation
        /// </summary>
        public Int16 Reason
        {
            get { return _Reason; }
            set { _Reason = value; }
        }

        /// <summary>
        /// Party id refners to Style label 1,2,3 or 4
        /// </summary>
        public Int16 PartyID
        {
            get { return _PartyID; }
            set { _PartyID = value; }
        }

        /// <summary>
        /// Indcate  inclusive or exclusive list to follow 
        /// </summary>
        public string Group
        {
            get { return _Group; }
            set { _Group = value; }
        }

        /// <summary>
        /// Char to Indicate Flag of End of data in sesssion
        /// </summary>
        public string LastMessage
        {
            get { return _LastMessage; }
            set { _LastMessage = value; }
        }

        /// <summary>
        /// List part of Quote Repeat in Mass Cancellation UMS
        /// </summary>
        public List<Object> QuoteMassCancelUMSRepeat
        {
            get { return _QuoteMassCancelUMSRepeat; }
            set { _QuoteMassCancelUMSRepeat = value; }
        }

    }
    /// <summary>
    /// Response strucutre For Quote Rejection
    /// </summary>
    public class EQuoteRejectionResponse : EBaseReply
    {
        private Int64 _OrderReferencetag_ll;
        private Int32 _RejectedReasonType;
        /// <summary>
        /// Given separately from RejectedReasonText. Nothing here checks that it matches the
        /// string's Length.
        /// </summary>
        private Int16 _ReasonTextLength;
        private string _RejectedReasonText;
        /// <summary>
        /// Same name and element shape as EQuoteOrderReply's list, but it is a separate field of
        /// this class.
        /// </summary>
        private List<Object> _QuoteOrderResRepeat;

        public Int64 OrderReferencetag_ll
        {
            get { return _OrderReferencetag_ll; }
            set { _OrderReferencetag_ll = value; }
        }

        public Int32 RejectedReasonType
        {
            get { return _RejectedReasonType; }
            set { _RejectedReasonType = value; }
        }

        public Int16 ReasonTextLength
        {
            get { return _ReasonTextLength; }
            set { _ReasonTextLength = value; }
        }

        public string RejectedReasonText
        {
            get { return _RejectedReasonText; }
            set { _RejectedReasonText = value; }
        }
        
        /// <summary>
        /// Group Part of the Quote Rejection Response 
        /// </summary>
        public List<Object> QuoteOrderResRepeat
        {
            get { return _QuoteOrderResRepeat; }
            set { _QuoteOrderResRepeat = value; }
        }
    }
}
