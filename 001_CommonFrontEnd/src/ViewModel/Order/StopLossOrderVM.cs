/*
 * Serves a stop-loss window that has two halves: an entry form that builds and sends add, modify
 * and cancel requests, and a grid of the stop-loss orders that are waiting in
 * MemoryManager.OrderDictionary. The constructor subscribes to
 * OrderProcessor.OnOrderResponseReceived for the grid and to OnOrderResponse for the reply line,
 * then replays the orders already in memory. Grid changes run through the captured UI context and
 * keep StopLossOrders and rowsByKey in step. Add and modify both pass through BuildOrder, which
 * validates the boxes and returns null with the message in txtReply; a cancel sends a copy of the
 * stored order.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The stop-loss window: enters a stop-loss order (limit rate and trigger rate, order type P,
    /// screen 9) and lists the stop-loss orders waiting for their trigger (status StopExist); the
    /// selected one can be modified or cancelled. Once the exchange triggers an order (SLTrigger)
    /// it leaves this list for the pending book.
    /// </summary>
    public class StopLossOrderVM : BaseViewModel
    {
        /// <summary>
        /// Captured when the instance is constructed, so it is the UI context only if the instance
        /// is first built on the UI thread.
        /// </summary>
        private readonly System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;

        /// <summary>
        /// Built on first access to GetInstance; construction subscribes to both order events.
        /// </summary>
        public static StopLossOrderVM _getinstance;
        public static StopLossOrderVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                    _getinstance = new StopLossOrderVM();
                return _getinstance;
            }
        }

        /// <summary>
        /// Set by the order processors on each stop-loss reply.
        /// </summary>
        public static AutoResetEvent StopLossEvent = new AutoResetEvent(false);

        public ObservableCollection<StopLossModel> StopLossOrders { get; } = new ObservableCollection<StopLossModel>();
        /// <summary>
        /// Indexes the rows in StopLossOrders by OrderKey; the two must always be changed together.
        /// </summary>
        private readonly Dictionary<string, StopLossModel> rowsByKey = new Dictionary<string, StopLossModel>();

        public StopLossOrderVM()
        {
            OrderProcessor.OnOrderResponseReceived += OnOrderChanged;
            OrderProcessor.OnOrderResponse += OnOrderResponse;
            // ToList snapshots the dictionary's values before the loop, so the replay does not
            // enumerate the live collection.
            foreach (OrderModel order in MemoryManager.OrderDictionary.Values.ToList())
                OnOrderChanged(order, order.InternalOrderStatus);
        }

        #region Entry
        /// <summary>
        /// The names of the ClientTypes and RetType enums, offered as the choices in the
        /// drop-downs.
        /// </summary>
        public List<string> ClientTypeList { get; } = Enum.GetNames(typeof(Enumerations.Order.ClientTypes)).ToList();
        public List<string> RetentionList { get; } = Enum.GetNames(typeof(Enumerations.Order.RetType)).ToList();

        private string _scripCode, _scripId;
        /// <summary>A scrip code typed brings its scrip id, and an id typed its code (unless the code shown has that id: RELIANCE of NSE).</summary>
        public string ScripCode { get { return _scripCode; } set { _scripCode = value; NotifyPropertyChanged("ScripCode"); long code; if (long.TryParse(value, out code)) ScripId = CommonFunctions.GetScripId(code, Enumerations.Exchange.ZALVITRO.ToString()); } }
        public string ScripId
        {
            get { return _scripId; }
            set
            {
                _scripId = value;
                NotifyPropertyChanged("ScripId");
                // A nonzero code found for the typed id is written into ScripCode, and that setter
                // in turn looks the id up again from the code; 0 leaves ScripCode as it is.
                long idCode = CommonFunctions.GetScripCodeOfTypedScripID(value, ScripCode);
                if (idCode != 0)
                    ScripCode = idCode.ToString();
            }
        }
        /// <summary>
        /// The entry properties below raise no change notification of their own; SelectedOrder
        /// refreshes them all at once.
        /// </summary>
        public string BuySell { get; set; } = Enumerations.Order.BuySellFlag.B.ToString();
        public string Qty { get; set; }
        public string RevealQty { get; set; }
        public string LimitRate { get; set; }
        public string TriggerRate { get; set; }
        public string ClientType { get; set; } = Enumerations.Order.ClientTypes.CLIENT.ToString();
        public string ClientId { get; set; }
        public string CPCode { get; set; }
        public string Retention { get; set; } = Enumerations.Order.RetType.EOD.ToString();

        private string _txtReply;
        public string txtReply { get { return _txtReply; } set { _txtReply = value; NotifyPropertyChanged("txtReply"); } }

        private StopLossModel _selectedOrder;
        public StopLossModel SelectedOrder
        {
            get { return _selectedOrder; }
            set
            {
                _selectedOrder = value;
                NotifyPropertyChanged("SelectedOrder");
                OrderModel order;
                // The form is loaded from the stored order, not from the grid row. An unknown key
                // leaves the form as it was, although SelectedOrder has already changed.
                if (value != null && MemoryManager.OrderDictionary.TryGetValue(value.OrderKey, out order))
                {
                    ScripCode = order.ScripCode.ToString();
                    ScripId = order.ScripCodeID;
                    BuySell = order.BuySellIndicator;
                    Qty = order.PendingQuantity.ToString();
                    RevealQty = order.RevealQty.ToString();
                    LimitRate = OrderBookRows.Rate(order).ToString();
                    // Uses the same scaling as CreateRow; for example, TriggerPrice 25075 with 2
                    // places gives "250.75".
                    TriggerRate = (order.TriggerPrice / (decimal)Math.Pow(10, order.decimalPoint > 0 ? order.decimalPoint : 2)).ToString();
                    ClientType = order.ClientType;
                    ClientId = order.ClientId;
                    // An empty property name tells bindings that every property may have changed,
                    // which covers the auto-properties set above.
                    NotifyPropertyChanged(string.Empty);
                }
            }
        }

        private RelayCommand _submitCommand, _modifyCommand, _deleteCommand;
        public RelayCommand SubmitCommand => _submitCommand ?? (_submitCommand = new RelayCommand(e => SubmitStopLossOrder()));
        public RelayCommand ModifyCommand => _modifyCommand ?? (_modifyCommand = new RelayCommand(e => ModifyStopLossOrder()));
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(e => DeleteStopLossOrder()));

        /// <summary>
        /// Checks the entry and sends a new stop-loss order; false with the reason in txtReply.
        /// </summary>
        public bool SubmitStopLossOrder()
        {
            // A null result means validation failed, and BuildOrder has already put the message in
            // txtReply.
            OrderModel orderModel = BuildOrder(Enumerations.Order.Modes.A.ToString());
            if (orderModel == null)
                return false;
            return Send(new OrderRequestProcessor(new AddOrder()), orderModel);
        }

        public bool ModifyStopLossOrder()
        {
            OrderModel order;
            if (SelectedOrder == null || !MemoryManager.OrderDictionary.TryGetValue(SelectedOrder.OrderKey, out order))
            {
                txtReply = "Select an order";
                return false;
            }
            // The modify request is built fresh from the entry boxes and only takes its identity
            // from the stored order, so any box the user edited goes into the request.
            OrderModel modified = BuildOrder(Enumerations.Order.Modes.U.ToString());
            if (modified == null)
                return false;
            modified.OrderKey = order.OrderKey;
            modified.OrderId = order.OrderId;
            modified.OrderNumber = order.OrderNumber;
            // PendingDisplayQuantity carries the old pending quantity, and OriginalQty grows by
            // the new one; for example, OriginalQty 200 with 50 entered becomes 250.
            modified.PendingDisplayQuantity = order.PendingQuantity;
            modified.OriginalQty = order.OriginalQty + modified.PendingQuantity;
            return Send(new OrderRequestProcessor(new ModifyOrder()), modified);
        }

        public bool DeleteStopLossOrder()
        {
            OrderModel order;
            if (SelectedOrder == null || !MemoryManager.OrderDictionary.TryGetValue(SelectedOrder.OrderKey, out order))
            {
                txtReply = "Select an order";
                return false;
            }
            // A cancel copies the stored order, so edits in the entry boxes have no effect on it;
            // only the action and ScreenId are overridden.
            OrderModel cancel = PendingOrderClassicVM.CopyOrder(order);
            cancel.OrderAction = Enumerations.Order.Modes.D.ToString();
            cancel.ScreenId = (int)OrderEntryVM.ScreenTypes.StopLoss;
            return Send(new OrderRequestProcessor(new DeleteOrder()), cancel);
        }

        private OrderModel BuildOrder(string mode)
        {
            // The validators run in a fixed order (scrip, side, quantity, limit rate, trigger
            // rate, client), and each one runs only while no earlier one has set a message, so
            // only the first problem is reported.
            string message = string.Empty, category = string.Empty;
            txtReply = string.Empty;
            Validations.ValidateScripCode1(ScripCode, ref message, ref category);
            if (message == string.Empty)
                Validations.ValidateBuySellField1(BuySell, ref message, ref category);
            if (message == string.Empty)
                Validations.ValidateQuantity1(ScripCode, Qty, ref message, ref category);
            if (message == string.Empty)
                Validations.ValidatePrice1(ScripCode, LimitRate, ref message, ref category, 'R');
            if (message == string.Empty)
                Validations.ValidatePrice1(ScripCode, TriggerRate, ref message, ref category, 'R');
            if (message == string.Empty)
                Validations.ValidateClientID1(ClientId, ref message, ref category);
            if (message != string.Empty)
            {
                txtReply = message;
                return null;
            }
            // Safe to convert here only because ValidateScripCode1 has already passed.
            long scripCode = Convert.ToInt64(ScripCode);
            string segment = CommonFunctions.GetSegmentID(scripCode);
            // An id that is still empty is looked up from the code; this assignment re-enters the
            // ScripId setter.
            if (string.IsNullOrEmpty(ScripId))
                ScripId = CommonFunctions.GetScripId(scripCode, Enumerations.Exchange.ZALVITRO.ToString());
            OrderModel orderModel = new OrderModel();
            // A blank reveal quantity defaults to the full Qty. The limit rate is sent as the
            // order price, with price type L.
            CommonFunctions.ModelCreation(ScripCode, ScripId, segment, BuySell, Qty, string.IsNullOrEmpty(RevealQty) ? Qty : RevealQty, LimitRate, string.Empty,
                ClientType, ClientId, Enumerations.Order.PriceType.L.ToString(), Retention, CPCode, false, false, string.Empty, mode, ref orderModel);
            orderModel.OrderType = Enumerations.Order.StopLossType.P.ToString();
            orderModel.IsStopLossOrder = true;
            orderModel.ScreenId = (int)OrderEntryVM.ScreenTypes.StopLoss;
            decimal triggerRate = Convert.ToDecimal(TriggerRate);
            // Uses the decimalPoint that ModelCreation set, or 2 if that is 0 or less; for
            // example, "101.25" becomes 10125. Convert.ToDecimal relies on ValidatePrice1 having
            // accepted TriggerRate.
            orderModel.TriggerPrice = (long)Math.Round(triggerRate * (decimal)Math.Pow(10, orderModel.decimalPoint > 0 ? orderModel.decimalPoint : 2));
            orderModel.TriggerPriceS = TriggerRate;
            return orderModel;
        }

        private bool Send(OrderRequestProcessor processor, OrderModel orderModel)
        {
            bool sent = orderModel.IsBOWOrder ? processor.ProcessBOWRequest(orderModel) : processor.ProcessRequest(orderModel);
            // On failure, txtReply changes only if the processor left a ReplyText on the order;
            // otherwise the previous message stays.
            if (!sent && !string.IsNullOrEmpty(orderModel.ReplyText))
                txtReply = orderModel.ReplyText;
            return sent;
        }

        /// <summary>
        /// The exchange's answer to a stop-loss order shows in the window's reply line.
        /// </summary>
        private void OnOrderResponse(object oOrder, string window)
        {
            OrderModel order = oOrder as OrderModel;
            // Only responses tagged for the Stoploss_OE window reach the reply line; replies for
            // other windows are ignored here.
            if (order != null && window == Enumerations.WindowName.Stoploss_OE.ToString())
                txtReply = ErrorPopUpVm.Reply(order);
        }
        #endregion

        #region Book
        private void OnOrderChanged(object oOrder, string status)
        {
            OrderModel order = oOrder as OrderModel;
            if (order == null || string.IsNullOrEmpty(order.OrderKey))
                return;
            OrderBookRows.OnUiThread(uiContext, () =>
            {
                StopLossModel row;
                // Any existing row is removed first, so a change always rebuilds the row and moves
                // it to the top, while a status other than StopExist (such as SLTrigger) only
                // removes it.
                if (rowsByKey.TryGetValue(order.OrderKey, out row))
                {
                    rowsByKey.Remove(order.OrderKey);
                    StopLossOrders.Remove(row);
                }
                if (order.InternalOrderStatus == Enumerations.OrderExecutionStatus.StopExist.ToString())
                {
                    row = CreateRow(order);
                    rowsByKey.Add(order.OrderKey, row);
                    StopLossOrders.Insert(0, row);
                }
            });
        }

        private static StopLossModel CreateRow(OrderModel order)
        {
            // Same scaling as the entry form, with 2 places when decimalPoint is 0 or less.
            int decimals = order.decimalPoint > 0 ? order.decimalPoint : 2;
            decimal limitRate = OrderBookRows.Rate(order);
            decimal triggerRate = order.TriggerPrice / (decimal)Math.Pow(10, decimals);
            return new StopLossModel
            {
                OrderKey = order.OrderKey,
                BuySell = order.BuySellIndicator,
                SCode = order.ScripCode,
                ScripID = order.ScripCodeID ?? order.Symbol,
                TotalQty = order.PendingQuantity,
                RevQty = order.RevealQty,
                LimitRate = limitRate.ToString("0.00"),
                LimitRateSort = (double)limitRate,
                TriggertRate = triggerRate.ToString("0.00"),
                TriggertRateSort = triggerRate,
                ClientID = order.ClientId,
                ClientType = order.ClientType,
                CPCode = order.ParticipantCode,
                Timeonly = OrderBookRows.Time(order),
                OrdID = order.OrderId,
                OrderType = order.OrderType,
                Segment = order.Segment,
                SegmentID = order.SegmentFlag,
            };
        }
        #endregion
    }
}
