/*
 * Supplies OrderBookVM with the rule for status RstopExist and builds a ReturnedStopLossOrderModel
 * that carries both the limit rate and the trigger rate, each as two-place text and as a sortable
 * decimal.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The returned stop-loss orders (status RstopExist): stop-loss orders cancelled or given back
    /// before their trigger.
    /// </summary>
    public class ReturnedStopLossOrderVM : OrderBookVM<ReturnedStopLossOrderModel>
    {
        protected override bool InBook(OrderModel order)
        {
            // Unlike the pending book, there is no pending-quantity check, so a row appears for
            // every order with this status.
            return order.InternalOrderStatus == Enumerations.OrderExecutionStatus.RstopExist.ToString();
        }

        protected override ReturnedStopLossOrderModel CreateRow(OrderModel order)
        {
            // A decimalPoint of 0 or less falls back to 2 places, which is the same rule the entry
            // screens use when they scale a price up.
            int decimals = order.decimalPoint > 0 ? order.decimalPoint : 2;
            decimal limitRate = OrderBookRows.Rate(order);
            // TriggerPrice is stored as a scaled integer; for example, 10050 with 2 places gives
            // 100.50, shown as "100.50".
            decimal triggerRate = order.TriggerPrice / (decimal)System.Math.Pow(10, decimals);
            return new ReturnedStopLossOrderModel
            {
                OrderKey = order.OrderKey,
                BuySell = BuySell(order),
                Segment = order.Segment,
                SegmentId = order.SegmentFlag,
                SCode = order.ScripCode,
                ScripID = order.ScripCodeID ?? order.Symbol,
                TotalQty = order.PendingQuantity,
                RevQty = order.RevealQty,
                LimitRateString = limitRate.ToString("0.00"),
                LimitRate_Sort = limitRate,
                TriggertRateString = triggerRate.ToString("0.00"),
                TriggerRate_Sort = triggerRate,
                ClientID = order.ClientId,
                ClientType = order.ClientType,
                CPCode = order.ParticipantCode,
                Timeonly = OrderBookRows.Time(order),
                OrdID = order.OrderId,
            };
        }
    }
}
