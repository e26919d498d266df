using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// Bulk price change of pending orders: the orders selected in the pending book get a new
    /// rate, or their rate moved by an amount, one modify at a time; each goes out after the reply
    /// to the one before.
    /// </summary>
    public class BulkPriceChnageVM : BaseViewModel
    {
        private static BulkPriceChnageVM _getInstance;
        public static BulkPriceChnageVM GETInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new BulkPriceChnageVM();
                return _getInstance;
            }
        }

        public ObservableCollection<PendingOrder> Orders { get; } = new ObservableCollection<PendingOrder>();
        private readonly Queue<OrderModel> modifyQueue = new Queue<OrderModel>();
        private OrderModel inFlight;

        public BulkPriceChnageVM()
        {
            OrderProcessor.OnOrderResponse += OnOrderResponse;
            OrderProcessor.OnOrderResponseReceived += OnOrderResponse;
        }

        private string _newRate, _changeBy, _reply;
        /// <summary>
        /// The rate every order gets; when empty, ChangeBy moves each order's rate.
        /// </summary>
        public string NewRate { get { return _newRate; } set { _newRate = value; NotifyPropertyChanged("NewRate"); } }
        public string ChangeBy { get { return _changeBy; } set { _changeBy = value; NotifyPropertyChanged("ChangeBy"); } }
        public string Reply { get { return _reply; } set { _reply = value; NotifyPropertyChanged("Reply"); } }

        private RelayCommand _submitCommand;
        public RelayCommand SubmitCommand => _submitCommand ?? (_submitCommand = new RelayCommand(e => SubmitBulkPriceChange()));

        public void SetOrders(IEnumerable<PendingOrder> rows)
        {
            Orders.Clear();
            foreach (PendingOrder row in rows)
                Orders.Add(row);
        }

        /// <summary>
        /// Queues the modifies and sends the first; false with the reason in Reply when the rates
        /// entered are not numbers.
        /// </summary>
        public bool SubmitBulkPriceChange()
        {
            decimal newRate = 0, changeBy = 0;
            bool absolute = !string.IsNullOrWhiteSpace(NewRate);
            if ((absolute && !decimal.TryParse(NewRate, out newRate)) || (!absolute && !decimal.TryParse(ChangeBy, out changeBy)))
            {
                Reply = "Invalid rate";
                return false;
            }
            lock (modifyQueue)
            {
                modifyQueue.Clear();
                foreach (PendingOrder row in Orders)
                {
                    OrderModel order;
                    if (!MemoryManager.OrderDictionary.TryGetValue(row.OrderKey, out order))
                        continue;
                    int decimals = order.decimalPoint > 0 ? order.decimalPoint : 2;
                    decimal rate = absolute ? newRate : OrderBookRows.Rate(order) + changeBy;
                    OrderModel modified = PendingOrderClassicVM.CopyOrder(order);
                    modified.OrderAction = Enumerations.Order.Modes.U.ToString();
                    modified.PendingDisplayQuantity = order.PendingQuantity;
                    modified.OriginalQty = order.OriginalQty + order.PendingQuantity;
                    modified.Price = (long)Math.Round(rate * (decimal)Math.Pow(10, decimals));
                    modified.PriceS = rate.ToString();
                    modifyQueue.Enqueue(modified);
                }
            }
            Reply = string.Empty;
            SendNextRequestFromBulk();
            return true;
        }

        /// <summary>
        /// Sends the next queued modify.
        /// </summary>
        public void SendNextRequestFromBulk()
        {
            while (true)
            {
                OrderModel next;
                lock (modifyQueue)
                {
                    inFlight = null;
                    if (modifyQueue.Count == 0)
                        return;
                    next = modifyQueue.Dequeue();
                    inFlight = next;
                }
                OrderRequestProcessor processor = new OrderRequestProcessor(new ModifyOrder());
                if (next.IsBOWOrder ? processor.ProcessBOWRequest(next) : processor.ProcessRequest(next))
                    return;
                Reply = next.ReplyText;
            }
        }

        /// <summary>
        /// The reply to the modify in flight (same message tag) sends the next; institution orders
        /// are moved on by the order processor itself.
        /// </summary>
        private void OnOrderResponse(object oOrder, string status)
        {
            OrderModel order = oOrder as OrderModel;
            if (order == null || order.isInstOrder)
                return;
            lock (modifyQueue)
            {
                if (inFlight == null || inFlight.MessageTag == 0 || inFlight.MessageTag != order.MessageTag)
                    return;
                inFlight = null;
            }
            SendNextRequestFromBulk();
        }
    }
}
