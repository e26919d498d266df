/*
 * Holds returned-order data. EOnlineReturnOrder puts a record count, a message type and an untyped
 * list on top of EorderBaseReply. EOnlineReturnOrderUMS keeps the per-order values, and
 * EOnlineBlockReturnOrder reuses the EOnlineReturnOrder shape unchanged. Every property reads and
 * writes its backing field directly, with no checks. Keeping the count, the list and each record
 * consistent is left to the code that builds these objects.
 */
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Adds a count and a list to EorderBaseReply. Nothing ties NoOfRecs to
    /// lstOnlineReturnOrders.Count, so the two agree only if whoever fills the object sets both.
    /// </summary>
    public class EOnlineReturnOrder : EorderBaseReply
    {
        /// <summary>
        /// This is a short, so it holds at most 32767. An unchecked cast of 40000 stores -25536.
        /// </summary>
        private short _noOfRecs;
        /// <summary>
        /// There is no initializer, so the list is null until a caller assigns one. Because it is a
        /// List&lt;object&gt;, any element type is accepted, and readers must cast each entry.
        /// </summary>
        List<object> _lstOnlineReturnOrders;
        private int _msgType;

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
        public List<object> lstOnlineReturnOrders
        {
            get
            {
                return _lstOnlineReturnOrders;
            }
            set
            {
                _lstOnlineReturnOrders = value;
            }
        }
        public int MsgType
        {
            get
            {
                return _msgType;
            }
            set
            {
                _msgType = value;
            }
        }
    }

    /// <summary>
    /// Has no base class, and nothing here links it to EOnlineReturnOrder. Numeric fields start at
    /// 0 until set.
    /// </summary>
    public class EOnlineReturnOrderUMS
    {
        private int _scripCode;
        private long _orderId;
        private int _pendQty;
        private int _ReplenishQty;
        /// <summary>
        /// The property is spelled LTID here but LTId in EIOCCancelOrderUMS. C# names are
        /// case-sensitive, so code reading both by name must use each spelling.
        /// </summary>
        private int _lTID;
        private int _orderTag;
        private int _custCode;
        private short _cAClass;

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
        public int PendQty
        {
            get
            {
                return _pendQty;
            }
            set
            {
                _pendQty = value;
            }
        }
        public int ReplenishQty
        {
            get
            {
                return _ReplenishQty;
            }
            set
            {
                _ReplenishQty = value;
            }
        }
        public int LTID
        {
            get
            {
                return _lTID;
            }
            set
            {
                _lTID = value;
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
        public int CustCode
        {
            get
            {
                return _custCode;
            }
            set
            {
                _custCode = value;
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
    }
    /// <summary>
    /// Declares no members, so it has exactly EOnlineReturnOrder's fields, including the
    /// null-until-set list, and differs only in its runtime type.
    /// </summary>
    public class EOnlineBlockReturnOrder : EOnlineReturnOrder
    {
    }
}
