using CommonFrontEnd.Model.Order;
using System;
using System.Threading;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// What the order book windows share: running a change of their rows on the window's thread,
    /// and the rate of an order as the books show it.
    /// </summary>
    public static class OrderBookRows
    {
        /// <summary>
        /// Runs the action on the thread of the given context (the window's, taken when its view
        /// model was made), or at once when there is none or it is the current one.
        /// </summary>
        public static void OnUiThread(SynchronizationContext uiContext, Action action)
        {
            if (uiContext != null && SynchronizationContext.Current != uiContext)
                uiContext.Send(x => action(), null);
            else
                action();
        }

        /// <summary>
        /// The order's rate in rupees (prices are held in paise, or in the segment's decimals).
        /// </summary>
        public static decimal Rate(OrderModel order)
        {
            int decimals = order.decimalPoint > 0 ? order.decimalPoint : 2;
            return order.Price / (decimal)Math.Pow(10, decimals);
        }

        public static string Time(OrderModel order)
        {
            return string.IsNullOrEmpty(order.Hour) ? order.Time : order.Hour + ":" + order.Minute + ":" + order.Second;
        }
    }
}
