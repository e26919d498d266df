/*
 * Keeps a grid of the orders in MemoryManager.OrderDictionary that have status Exits and a pending
 * quantity above zero, and sends modify and cancel requests for them. The constructor subscribes
 * OnOrderChanged to OrderProcessor.OnOrderResponseReceived and then replays every order already in
 * memory through it. Each call runs through the captured UI context and adds, refreshes or removes
 * the row found through PendingOrderKeyInfo, so that dictionary and PendingOrders must always
 * change together. Both modify and cancel send a property-by-property copy from CopyOrder rather
 * than the stored order. Cancels pass through deleteQueue: DeleteOrders queues the keys, and each
 * call to SendNextOrderToDeleteProcess sends at most one accepted cancel.
 */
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
    /// The pending order book: the day's orders still open (status Exits), kept current from the
    /// order replies and UMS; modify the selected order, cancel the selected orders one after the
    /// other (each cancel waits for the reply of the one before).
    /// </summary>
    public class PendingOrderClassicVM : BaseViewModel
    {
        /// <summary>
        /// Captured when the instance is constructed, so it is the UI context only if the first
        /// access to GETInstance happens on the UI thread; OnOrderChanged hands every grid change
        /// to this context.
        /// </summary>
        private readonly System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;

        /// <summary>
        /// Built on first access to GETInstance, and building it subscribes to order replies and
        /// loads the book.
        /// </summary>
        private static PendingOrderClassicVM _getInstance;
        public static PendingOrderClassicVM GETInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new PendingOrderClassicVM();
                return _getInstance;
            }
        }

        /// <summary>
        /// Rows sorted by a column header click since the last reset.
        /// </summary>
        public static int Pendingcount;

        /// <summary>
        /// PendingOrders is the grid list with the newest row first, and PendingOrderKeyInfo
        /// indexes the same row objects by OrderKey so a reply finds its row without a scan; every
        /// add or remove must touch both.
        /// </summary>
        public ObservableCollection<PendingOrder> PendingOrders { get; } = new ObservableCollection<PendingOrder>();
        public Dictionary<string, PendingOrder> PendingOrderKeyInfo { get; } = new Dictionary<string, PendingOrder>();

        /// <summary>
        /// OrderKeys waiting for a cancel, in the order they were selected; both methods that use
        /// it lock on it.
        /// </summary>
        private readonly Queue<string> deleteQueue = new Queue<string>();

        public string selectedColoumnName { get; set; }
        public bool IgnoreTotQtyFocus { get; set; }

        private PendingOrder _selectedOrder;
        public PendingOrder SelectedOrder
        {
            get { return _selectedOrder; }
            set
            {
                _selectedOrder = value;
                OrderModel order;
                // The entry boxes are loaded from the stored order, not from the row; if the key
                // is no longer in memory, TotalQtytxt and RateTxt keep their earlier values.
                if (value != null && MemoryManager.OrderDictionary.TryGetValue(value.OrderKey, out order))
                {
                    TotalQtytxt = order.PendingQuantity;
                    RateTxt = OrderBookRows.Rate(order).ToString();
                }
                NotifyPropertyChanged("SelectedOrder");
            }
        }

        private int _totalQtytxt;
        public int TotalQtytxt { get { return _totalQtytxt; } set { _totalQtytxt = value; NotifyPropertyChanged("TotalQtytxt"); } }

        private string _rateTxt;
        public string RateTxt { get { return _rateTxt; } set { _rateTxt = value; NotifyPropertyChanged("RateTxt"); } }

        private string _reply;
        public string Reply { get { return _reply; } set { _reply = value; NotifyPropertyChanged("Reply"); } }

        private string _totalCount;
        public string TotalCount { get { return _totalCount; } set { _totalCount = value; NotifyPropertyChanged("TotalCount"); } }

        /// <summary>
        /// The rows selected in the grid.
        /// </summary>
        public List<PendingOrder> SelectedOrders { get; set; } = new List<PendingOrder>();

        private RelayCommand _modifyCommand, _deleteCommand, _deleteAllCommand, _bulkPriceCommand;
        public RelayCommand ModifyCommand => _modifyCommand ?? (_modifyCommand = new RelayCommand(e => ModifySelectedOrder()));
        /// <summary>
        /// A multi-selection takes precedence, and otherwise the single SelectedOrder is used; with
        /// neither, null is passed and DeleteOrders answers "Select an order". ToList snapshots the
        /// selection so later clicks do not change what is queued.
        /// </summary>
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(e => DeleteOrders(SelectedOrders != null && SelectedOrders.Count > 0 ? SelectedOrders.ToList() : (SelectedOrder == null ? null : new List<PendingOrder> { SelectedOrder }))));
        /// <summary>
        /// Queues a snapshot of every row in the book, in grid order, which means newest first.
        /// </summary>
        public RelayCommand DeleteAllCommand => _deleteAllCommand ?? (_deleteAllCommand = new RelayCommand(e => DeleteOrders(PendingOrders.ToList())));
        public RelayCommand BulkPriceCommand => _bulkPriceCommand ?? (_bulkPriceCommand = new RelayCommand(e => OpenBulkPriceChange()));

        /// <summary>
        /// Opens the bulk price change for the selected orders.
        /// </summary>
        private void OpenBulkPriceChange()
        {
            if (SelectedOrders == null || SelectedOrders.Count == 0)
            {
                Reply = "Select an order";
                return;
            }
            // The orders are handed over before the window is shown; an already open
            // BulkPriceChnage window is reused, so only one is shown at a time.
            BulkPriceChnageVM.GETInstance.SetOrders(SelectedOrders);
            View.BulkPriceChnage window = System.Windows.Application.Current.Windows.OfType<View.BulkPriceChnage>().FirstOrDefault() ?? new View.BulkPriceChnage();
            window.Show();
            window.Activate();
        }

        public PendingOrderClassicVM()
        {
            // Subscribing before the replay means a reply that arrives during the loop is not
            // lost; an order seen twice only refreshes its existing row, because rows are looked
            // up by key.
            OrderProcessor.OnOrderResponseReceived += OnOrderChanged;
            foreach (OrderModel order in MemoryManager.OrderDictionary.Values)
                OnOrderChanged(order, order.InternalOrderStatus);
        }

        /// <summary>
        /// Puts the order in the book while it is pending, takes it out once it is not.
        /// </summary>
        private void OnOrderChanged(object oOrder, string status)
        {
            OrderModel order = oOrder as OrderModel;
            // Anything that is not an OrderModel, or has no key, cannot be matched to a row and is
            // dropped.
            if (order == null || string.IsNullOrEmpty(order.OrderKey))
                return;
            OrderBookRows.OnUiThread(uiContext, () =>
            {
                // Both conditions are needed: an order still marked Exits but with PendingQuantity
                // 0 goes to the else branch and leaves the book.
                if (order.InternalOrderStatus == Enumerations.OrderExecutionStatus.Exits.ToString() && order.PendingQuantity > 0)
                {
                    PendingOrder row;
                    // A new key gets a row at index 0; a known key keeps its row object, and that
                    // object is updated in place, so the grid selection survives the refresh.
                    if (!PendingOrderKeyInfo.TryGetValue(order.OrderKey, out row))
                    {
                        row = new PendingOrder { OrderKey = order.OrderKey };
                        PendingOrderKeyInfo.Add(order.OrderKey, row);
                        PendingOrders.Insert(0, row);
                    }
                    FillRow(row, order);
                }
                else
                    RemoveOrderFromCollection(order);
                // Recomputed after every change, including a removal of a key that was not in the
                // book.
                TotalCount = PendingOrders.Count.ToString();
            });
        }

        private static void FillRow(PendingOrder row, OrderModel order)
        {
            // "B" and "1" both mean buy; any other value, null included, shows as "S".
            row.BuySell = order.BuySellIndicator == "B" || order.BuySellIndicator == "1" ? "B" : "S";
            // ScripCodeID falls back to Symbol only when it is null; an empty ScripCodeID is kept.
            row.ScripID = order.ScripCodeID ?? order.Symbol;
            row.Price = OrderBookRows.Rate(order);
            // Price keeps the full decimal for sorting, and Rate is its two-place text; for
            // example, 123.4 shows as "123.40".
            row.Rate = row.Price.ToString("0.00");
            row.TotalQty = order.PendingQuantity;
            row.RevQty = order.RevealQty;
            row.SCode = order.ScripCode;
            row.ClientID = order.ClientId;
            row.ClientType = order.ClientType;
            row.OrdID = order.OrderId;
            row.OrdNumber = order.OrderNumber;
            row.RetainTill = order.OrderRetentionStatus;
            row.CPCode = order.ParticipantCode;
            row.Timeonly = OrderBookRows.Time(order);
            row.OrderType = order.OrderType;
            row.Segment = order.Segment;
            row.SegmentID = order.SegmentFlag;
            row.isInstOrder = order.isInstOrder;
            row.IsBOWOrder = order.IsBOWOrder;
        }

        public void RemoveOrderFromCollection(OrderModel order)
        {
            if (order == null || order.OrderKey == null)
                return;
            PendingOrder row;
            // A key that is not in the book leaves both collections unchanged.
            if (PendingOrderKeyInfo.TryGetValue(order.OrderKey, out row))
            {
                PendingOrderKeyInfo.Remove(order.OrderKey);
                PendingOrders.Remove(row);
            }
        }

        /// <summary>
        /// Sends a modify of the selected order with the quantity and rate entered.
        /// </summary>
        public bool ModifySelectedOrder()
        {
            OrderModel order;
            // The selected row must still have its order in memory, because the request is built
            // from that order and not from the row.
            if (SelectedOrder == null || !MemoryManager.OrderDictionary.TryGetValue(SelectedOrder.OrderKey, out order))
            {
                Reply = "Select an order";
                return false;
            }
            decimal rate;
            // RateTxt is parsed with the current culture; an unparsable entry stops the modify
            // before anything is copied or sent.
            if (!decimal.TryParse(RateTxt, out rate))
            {
                Reply = "Invalid rate";
                return false;
            }
            OrderModel modified = CopyOrder(order);
            modified.OrderAction = Enumerations.Order.Modes.U.ToString();
            // PendingDisplayQuantity carries the old pending quantity, and OriginalQty grows by
            // the new entry; for example, OriginalQty 100 with 40 entered becomes 140, and
            // PendingQuantity becomes 40.
            modified.PendingDisplayQuantity = order.PendingQuantity;
            modified.OriginalQty = order.OriginalQty + TotalQtytxt;
            modified.PendingQuantity = TotalQtytxt;
            // Rate is scaled to an integer by 10^decimalPoint, or by 10^2 when decimalPoint is 0
            // or less; for example, 123.45 becomes 12345, or 1234500 with 4 decimals.
            modified.Price = (long)Math.Round(rate * (decimal)Math.Pow(10, order.decimalPoint > 0 ? order.decimalPoint : 2));
            modified.PriceS = rate.ToString();
            Reply = string.Empty;
            OrderRequestProcessor processor = new OrderRequestProcessor(new ModifyOrder());
            // BOW orders go through ProcessBOWRequest, and all others through ProcessRequest; the
            // processor's result is returned as is.
            return modified.IsBOWOrder ? processor.ProcessBOWRequest(modified) : processor.ProcessRequest(modified);
        }

        /// <summary>
        /// Queues the orders for cancelling and sends the first.
        /// </summary>
        public void DeleteOrders(System.Collections.IList rows)
        {
            if (rows == null || rows.Count == 0)
            {
                Reply = "Select an order";
                return;
            }
            lock (deleteQueue)
            {
                // Items that are not PendingOrder are skipped by OfType; keys are appended after
                // any already waiting, so an earlier batch is finished first.
                foreach (PendingOrder row in rows.OfType<PendingOrder>())
                    deleteQueue.Enqueue(row.OrderKey);
            }
            // Sends only the first cancel that is accepted; the remaining keys stay queued.
            SendNextOrderToDeleteProcess();
        }

        /// <summary>
        /// Sends the cancel of the next queued order still pending.
        /// </summary>
        public void SendNextOrderToDeleteProcess()
        {
            // Each pass takes one key; the method returns when the queue is empty or when a cancel
            // is accepted, and a rejected send simply moves on to the next key.
            while (true)
            {
                string key;
                lock (deleteQueue)
                {
                    if (deleteQueue.Count == 0)
                        return;
                    key = deleteQueue.Dequeue();
                }
                OrderModel order;
                // Keys that have left memory, or whose status is no longer Exits (for example
                // filled or already cancelled since they were queued), are dropped without a
                // request.
                if (!MemoryManager.OrderDictionary.TryGetValue(key, out order) || order.InternalOrderStatus != Enumerations.OrderExecutionStatus.Exits.ToString())
                    continue;
                OrderModel cancel = CopyOrder(order);
                cancel.OrderAction = Enumerations.Order.Modes.D.ToString();
                OrderRequestProcessor processor = new OrderRequestProcessor(new DeleteOrder());
                if (cancel.IsBOWOrder ? processor.ProcessBOWRequest(cancel) : processor.ProcessRequest(cancel))
                    return;
            }
        }

        /// <summary>
        /// A copy of the order to send, so the book keeps the order as it stands until the reply.
        /// </summary>
        public static OrderModel CopyOrder(OrderModel order)
        {
            // Copies only the public properties that can be read and written and take no index;
            // fields are not copied, and reference-typed values end up shared between the original
            // and the copy.
            OrderModel copy = new OrderModel();
            foreach (var property in typeof(OrderModel).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                property.SetValue(copy, property.GetValue(order));
            return copy;
        }
    }
}
