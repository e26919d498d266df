/*
 * Supplies OrderBookVM with the returned-order rule, which is status Return alone whatever the
 * pending quantity, and builds one ReturnedOrderModel row for each such order.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The returned orders: orders the exchange or the risk checks gave back (status Return).
    /// </summary>
    public class ReturnedOrderVM : OrderBookVM<ReturnedOrderModel>
    {
        protected override bool InBook(OrderModel order)
        {
            return order.InternalOrderStatus == Enumerations.OrderExecutionStatus.Return.ToString();
        }

        protected override ReturnedOrderModel CreateRow(OrderModel order)
        {
            // The converted rate is used only for the two-place RateString text.
            decimal rate = OrderBookRows.Rate(order);
            // rateInPaise keeps the order's raw scaled Price for sorting. ReturnReason falls back
            // to ReplyText only when Reason is null, so an empty Reason is kept.
            return new ReturnedOrderModel
            {
                OrderKey = order.OrderKey,
                BuySell = BuySell(order),
                TotalQty = order.PendingQuantity,
                RevQty = order.RevealQty,
                SCode = order.ScripCode,
                ScripID = order.ScripCodeID ?? order.Symbol,
                rateInPaise = order.Price,
                RateString = rate.ToString("0.00"),
                ClientID = order.ClientId,
                ClientType = order.ClientType,
                Timeonly = OrderBookRows.Time(order),
                OrdID = order.OrderId,
                RetainTill = order.OrderRetentionStatus,
                ReturnReason = order.Reason ?? order.ReplyText,
                CPCode = order.ParticipantCode,
                OrderType = order.OrderType,
                segment = order.Segment,
                SegmentID = order.SegmentFlag,
                isInstOrder = order.isInstOrder,
            };
        }
    }
}
