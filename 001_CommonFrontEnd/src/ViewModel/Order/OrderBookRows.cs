using CommonFrontEnd.Model.Order;
using System;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// What the order book windows share: running a change of their rows on the window's thread,
    /// and the rate of an order as the books show it.
    /// </summary>
    public static class OrderBookRows
    {
        /// <summary>
        /// Runs the action on the UI thread when there is one, else at once.
        /// </summary>
        public static void OnUiThread(Action action)
        {
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
                Application.Current.Dispatcher.Invoke(action);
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
