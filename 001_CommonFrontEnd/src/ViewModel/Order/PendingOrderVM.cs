/*
 * Supplies OrderBookVM with the pending rule, which is status Exits and a pending quantity above
 * zero, and builds one PendingOrder row for each such order.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The plain pending order list: the day's orders still open (status Exits).
    /// </summary>
    public class PendingOrderVM : OrderBookVM<PendingOrder>
    {
        protected override bool InBook(OrderModel order)
        {
            return order.InternalOrderStatus == Enumerations.OrderExecutionStatus.Exits.ToString() && order.PendingQuantity > 0;
        }

        protected override PendingOrder CreateRow(OrderModel order)
        {
            // Rate is computed once, so the sortable Price and the two-place Rate text always
            // agree; for example, 99.5 gives Price 99.5 and Rate "99.50".
            decimal rate = OrderBookRows.Rate(order);
            return new PendingOrder
            {
                OrderKey = order.OrderKey,
                BuySell = BuySell(order),
                ScripID = order.ScripCodeID ?? order.Symbol,
                SCode = order.ScripCode,
                TotalQty = order.PendingQuantity,
                RevQty = order.RevealQty,
                Price = rate,
                Rate = rate.ToString("0.00"),
                ClientID = order.ClientId,
                ClientType = order.ClientType,
                OrdID = order.OrderId,
                Timeonly = OrderBookRows.Time(order),
                Segment = order.Segment,
            };
        }
    }
}
