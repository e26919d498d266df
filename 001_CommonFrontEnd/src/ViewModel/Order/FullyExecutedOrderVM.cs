/*
 * Supplies the executed-order book's rule and row shape to the OrderBookVM base: InBook admits an
 * order only when its InternalOrderStatus is exactly Executed, and CreateRow turns each admitted
 * order into a FullyExecutedModel.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The fully executed orders (status Executed), with the average rate of their trades.
    /// </summary>
    public class FullyExecutedOrderVM : OrderBookVM<FullyExecutedModel>
    {
        protected override bool InBook(OrderModel order)
        {
            return order.InternalOrderStatus == Enumerations.OrderExecutionStatus.Executed.ToString();
        }

        protected override FullyExecutedModel CreateRow(OrderModel order)
        {
            // A decimalPoint of zero or below falls back to 2 places.
            int decimals = order.decimalPoint > 0 ? order.decimalPoint : 2;
            // NetOrderValue is spread over the traded quantity, then unscaled; e.g. 1,250,000 over
            // 100 shares at 2 decimals gives 1,250,000 / 100 / 100 = 125.0, shown as "125.0000".
            // No traded quantity gives 0 instead of dividing by zero.
            double avgRate = order.TradedQty > 0 ? order.NetOrderValue / (double)order.TradedQty / System.Math.Pow(10, decimals) : 0;
            ulong orderId;
            // An OrderId that does not parse leaves orderId at 0, so such rows sort as 0.
            ulong.TryParse(order.OrderId, out orderId);
            return new FullyExecutedModel
            {
                OrderKey = order.OrderKey,
                BuySell = BuySell(order),
                ScripID = order.ScripCodeID ?? order.Symbol,
                ScripCode = order.ScripCode.ToString(),
                ScripCodeInInteger = order.ScripCode,
                Qty = order.TradedQty,
                AvgRate = avgRate.ToString("0.0000"),
                AvgRateInDoubleForSorting = avgRate,
                ClientID = order.ClientId,
                ClientType = order.ClientType,
                Timeonly = OrderBookRows.Time(order),
                OrdID = order.OrderId,
                OrdIdForSort = orderId,
                OrdType = order.OrderType,
                CPCode = order.ParticipantCode,
                segment = order.Segment,
                SegmentID = order.SegmentFlag,
                IsInstTrade = order.isInstOrder,
            };
        }
    }
}
