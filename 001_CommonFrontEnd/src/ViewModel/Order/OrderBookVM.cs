/*
 * Keeps the rows in step by OrderKey. The constructor subscribes to
 * OrderProcessor.OnOrderResponseReceived and then runs each order already held through the same
 * handler. Every change drops the order's old row, asks the subclass's InBook whether the order
 * still belongs, and if so puts a fresh CreateRow result at the top. Orders, rowsByKey and
 * TotalCount are changed only inside OnUiThread.
 */
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// A book of the day's orders in one state (returned, fully executed, returned stop-loss):
    /// filled from MemoryManager.OrderDictionary and kept current from OrderProcessor's events.
    /// </summary>
    public abstract class OrderBookVM<TRow> : BaseViewModel where TRow : class
    {
        /// <summary>
        /// Field initializers run before the constructor subscribes, so the view model must be made
        /// on the window's thread for changes to be sent there.
        /// </summary>
        private readonly System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;

        public ObservableCollection<TRow> Orders { get; } = new ObservableCollection<TRow>();
        protected readonly Dictionary<string, TRow> rowsByKey = new Dictionary<string, TRow>();

        private TRow _selectedOrder;
        public TRow SelectedOrder { get { return _selectedOrder; } set { _selectedOrder = value; NotifyPropertyChanged("SelectedOrder"); } }

        private string _totalCount = "0";
        public string TotalCount { get { return _totalCount; } set { _totalCount = value; NotifyPropertyChanged("TotalCount"); } }

        protected OrderBookVM()
        {
            OrderProcessor.OnOrderResponseReceived += OnOrderChanged;
            // ToList takes a snapshot, so a change to the dictionary during the loop cannot break
            // it; an order that also arrives by event is replaced, not added twice.
            foreach (OrderModel order in MemoryManager.OrderDictionary.Values.ToList())
                OnOrderChanged(order, order.InternalOrderStatus);
        }

        /// <summary>
        /// Whether the order belongs in this book.
        /// </summary>
        protected abstract bool InBook(OrderModel order);

        protected abstract TRow CreateRow(OrderModel order);

        private void OnOrderChanged(object oOrder, string status)
        {
            OrderModel order = oOrder as OrderModel;
            if (order == null || string.IsNullOrEmpty(order.OrderKey))
                return;
            OrderBookRows.OnUiThread(uiContext, () =>
            {
                TRow row;
                // Removing first moves a changed order to the top and drops one that has left the
                // state; the Add below then never meets an existing key.
                if (rowsByKey.TryGetValue(order.OrderKey, out row))
                {
                    rowsByKey.Remove(order.OrderKey);
                    Orders.Remove(row);
                }
                if (InBook(order))
                {
                    row = CreateRow(order);
                    rowsByKey.Add(order.OrderKey, row);
                    Orders.Insert(0, row);
                }
                TotalCount = Orders.Count.ToString();
            });
        }

        protected static string BuySell(OrderModel order)
        {
            // "B" or "1" is a buy; anything else, null included, shows as "S".
            return order.BuySellIndicator == "B" || order.BuySellIndicator == "1" ? "B" : "S";
        }
    }
}
