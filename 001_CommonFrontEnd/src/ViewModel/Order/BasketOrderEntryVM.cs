/*
 * addbtnClick turns a basket and a number of units into one row per scrip, and SubmitBasket tags
 * every row with a new slice reference and starts the chain. SendBasketOrder sends the order at
 * orderId and returns to wait. The basket-order reply reaches TakeActionOnBasketResponse, which
 * marks the row, advances orderId and calls SendBasketOrder again on the context held in
 * uiContext. An order the processor refuses is counted as rejected, and the loop moves straight
 * on. After the last row the buttons come back, and RefreshUI sums into each row the executions of
 * the orders carrying the slice reference.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The basket order entry window: a basket defined in basket profiling (its scrips with their
    /// shares per basket unit) is bought or sold as a number of units, one IOC order a scrip,
    /// sent one after the other (screen 18): each order goes out after the reply to the one
    /// before. The grid shows each scrip's order and what came of it.
    /// </summary>
    public class BasketOrderEntryVM : BaseViewModel
    {
        /// <summary>
        /// Captured when the instance is created. Replies arrive on another thread and are posted
        /// back through this context, so the grid changes and the next send run where the bindings
        /// live.
        /// </summary>
        private readonly System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;

        /// <summary>
        /// Created on the first read. The constructor subscribes to the order replies, so each
        /// instance made adds one more handler.
        /// </summary>
        public static BasketOrderEntryVM _getInstance;
        public static BasketOrderEntryVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new BasketOrderEntryVM();
                return _getInstance;
            }
        }

        /// <summary>
        /// SubmitBasket resets the two counts and sets the flag; RefreshUI shows the counts.
        /// </summary>
        public static bool isSingleBasketOrderSubmitted;
        public static int submittedOrdersCount;
        public static int rejectedOrdersCount;

        /// <summary>
        /// The place in ScripsList of the order whose reply is awaited.
        /// </summary>
        public int orderId;
        public int lastSubmittedOrderId;
        public MessageBoxResult lastStoredResult = MessageBoxResult.Yes;
        public bool DisplayMessageBoxForTEClientValidation;
        /// <summary>
        /// Holds the reference of the latest submission; RefreshUI uses it to pick that
        /// submission's orders out of the order dictionary.
        /// </summary>
        private string sliceRefId;

        public ObservableCollection<string> BasketIdCombo { get; } = new ObservableCollection<string>();
        public ObservableCollection<BasketOEModel> ScripsList { get; } = new ObservableCollection<BasketOEModel>();

        public BasketOrderEntryVM()
        {
            // Replies of every kind come through this event; TakeActionOnBasketResponse keeps only
            // the basket-order ones.
            OrderProcessor.OnOrderResponseReceived += TakeActionOnBasketResponse;
            LoadBaskets();
            IsAddEnabled = true;
        }

        #region Bound state
        public List<string> ClientTypeList { get; } = Enum.GetNames(typeof(Enumerations.Order.ClientTypes)).ToList();
        public string SelectedBasketId { get; set; }
        public string BuySell { get; set; } = Enumerations.Order.BuySellFlag.B.ToString();
        public string ClientType { get; set; } = Enumerations.Order.ClientTypes.CLIENT.ToString();
        public string ClientId { get; set; }
        public string CPCode { get; set; }

        private double _bsktValue;
        /// <summary>
        /// Value of what the basket's orders executed, in rupees.
        /// </summary>
        public double BsktValue { get { return _bsktValue; } set { _bsktValue = value; NotifyPropertyChanged("BsktValue"); } }

        /// <summary>
        /// Starts at one unit, so a basket can be added without entering a count.
        /// </summary>
        private int _bsktQty = 1;
        /// <summary>
        /// Number of basket units: each scrip's order is its shares times this.
        /// </summary>
        public int BsktQty { get { return _bsktQty; } set { _bsktQty = value; NotifyPropertyChanged("BsktQty"); } }

        private string _viewReply;
        public string ViewReply { get { return _viewReply; } set { _viewReply = value; NotifyPropertyChanged("ViewReply"); } }

        private bool _isAddEnabled, _isResubmitEnable, _isSubmitEnabled;
        public bool IsAddEnabled { get { return _isAddEnabled; } set { _isAddEnabled = value; NotifyPropertyChanged("IsAddEnabled"); } }
        public bool IsResubmitEnable { get { return _isResubmitEnable; } set { _isResubmitEnable = value; NotifyPropertyChanged("IsResubmitEnable"); } }
        public bool IsSubmitEnabled { get { return _isSubmitEnabled; } set { _isSubmitEnabled = value; NotifyPropertyChanged("IsSubmitEnabled"); } }

        private RelayCommand _addCommand, _submitCommand, _resubmitCommand;
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(e => addbtnClick()));
        public RelayCommand SubmitCommand => _submitCommand ?? (_submitCommand = new RelayCommand(e => SubmitBasket(false)));
        public RelayCommand ResubmitCommand => _resubmitCommand ?? (_resubmitCommand = new RelayCommand(e => SubmitBasket(true)));
        #endregion

        /// <summary>
        /// The baskets defined in basket profiling.
        /// </summary>
        public void LoadBaskets()
        {
            BasketIdCombo.Clear();
            if (MasterSharedMemory.objBasketDict == null)
                return;
            foreach (string basketId in MasterSharedMemory.objBasketDict.Keys.OrderBy(x => x))
                BasketIdCombo.Add(basketId);
        }

        /// <summary>
        /// Fills the grid with the selected basket's scrips: the quantity of each is its shares
        /// times the number of units.
        /// </summary>
        public void addbtnClick()
        {
            ViewReply = string.Empty;
            List<string> entries = null;
            // TryGetValue fills entries with the basket's scrip strings. An empty selection or a
            // missing dictionary fails before the lookup.
            if (string.IsNullOrEmpty(SelectedBasketId) || MasterSharedMemory.objBasketDict == null || !MasterSharedMemory.objBasketDict.TryGetValue(SelectedBasketId, out entries))
            {
                ViewReply = "Basket does not exists";
                return;
            }
            // Zero or negative units would give empty or negative quantities, so the grid is left
            // as it was.
            if (BsktQty <= 0)
            {
                ViewReply = "Enter the number of basket units";
                return;
            }
            ScripsList.Clear();
            foreach (string entry in entries)
            {
                // ScripID_Shares_BasketID_percent, as basket profiling writes it.
                string[] parts = entry.Split('_');
                int shares;
                // A share count that is missing or not a number becomes 0. Such a row gets
                // quantity 0 and is skipped when sending.
                int.TryParse(parts.Length > 1 ? parts[1] : "0", out shares);
                string scripId = parts[0];
                long scripCode = Convert.ToInt64(CommonFunctions.GetScripCodeFromScripID(scripId));
                // With entry "ABC_10_B1_25" and 3 units, OriginalQty and ActualQty are both 30 and
                // Weightage is "25". ActualQty stays the target, while OriginalQty is what the
                // next send asks for.
                BasketOEModel row = new BasketOEModel
                {
                    ScripCodeID = scripId,
                    ScripCode = scripCode,
                    Weightage = parts.Length > 3 ? parts[3] : string.Empty,
                    Shares = shares.ToString(),
                    OriginalQty = shares * BsktQty,
                    ActualQty = shares * BsktQty,
                    BuySellIndicator = BuySell,
                    ClientType = ClientType,
                    ClientId = ClientId,
                    ParticipantCode = CPCode,
                    ScreenId = (int)Enumerations.InteractiveScreens.BasketOrder,
                };
                ScripsList.Add(row);
            }
            // Submit is offered only when the basket produced at least one row.
            IsSubmitEnabled = ScripsList.Count > 0;
        }

        /// <summary>
        /// Sends the basket's first order; the others follow reply by reply. A resubmit sends only
        /// the scrips not fully executed, for what they still lack.
        /// </summary>
        public void SubmitBasket(bool resubmit)
        {
            if (ScripsList.Count == 0)
            {
                ViewReply = "Add a basket first";
                return;
            }
            // The reference is the time of day to the millisecond, written as nine digits from
            // hours through milliseconds.
            sliceRefId = DateTime.Now.ToString("HHmmssfff");
            foreach (BasketOEModel row in ScripsList)
            {
                row.BasketResubmit = resubmit;
                row.SliceRefID = sliceRefId;
                // On resubmit a row asks only for what is still missing: a target of 30 with 12
                // executed sends 18. A fully executed row gets 0 and is skipped.
                if (resubmit)
                    row.OriginalQty = Math.Max(row.ActualQty - row.ExecQty, 0);
                row.ReplyText = string.Empty;
            }
            // The chain starts at the first row with fresh counts. Disabling the buttons keeps the
            // basket from being changed or sent again while the chain runs.
            orderId = 0;
            submittedOrdersCount = 0;
            rejectedOrdersCount = 0;
            isSingleBasketOrderSubmitted = true;
            EnableaddBtn(false);
            SendBasketOrder(null);
        }

        /// <summary>
        /// Sends the order at orderId (skipping scrips with nothing to send); after the last one
        /// the window is enabled again.
        /// </summary>
        public void SendBasketOrder(OrderModel lastReply)
        {
            // A reply passed in with a code other than 0 or -784 has its text written to its row.
            if (lastReply != null && lastReply.ReplyCode != 0 && lastReply.ReplyCode != -784)
                MarkRow(lastReply);
            while (orderId < ScripsList.Count)
            {
                BasketOEModel row = ScripsList[orderId];
                // Rows with nothing to send are passed over without waiting for any reply.
                if (row.OriginalQty <= 0)
                {
                    orderId++;
                    continue;
                }
                string message = string.Empty, category = string.Empty;
                OrderModel order = new OrderModel();
                // Each scrip's order is an IOC order for its whole quantity, built from the row's
                // side and client details.
                CommonFunctions.ModelCreation(row.ScripCode.ToString(), row.ScripCodeID, CommonFunctions.GetSegmentID(row.ScripCode), row.BuySellIndicator, row.OriginalQty.ToString(), row.OriginalQty.ToString(),
                    string.Empty, string.Empty, row.ClientType, row.ClientId, Enumerations.Order.PriceType.G.ToString(), Enumerations.Order.RetType.IOC.ToString(), row.ParticipantCode, true, false,
                    string.Empty, Enumerations.Order.Modes.A.ToString(), ref order);
                order.ScreenId = (int)Enumerations.InteractiveScreens.BasketOrder;
                order.SliceRefID = row.SliceRefID;
                order.BasketResubmit = row.BasketResubmit;
                order.BasketOrderKey = row.ScripCodeID;
                OrderRequestProcessor processor = new OrderRequestProcessor(new AddOrder());
                // The order was accepted for sending: stop here and let the reply handler advance
                // the chain.
                if (processor.ProcessRequest(order))
                    return;
                // The order was refused before sending: keep its reply text, count it as rejected
                // and move to the next row at once.
                row.ReplyText = order.ReplyText;
                rejectedOrdersCount++;
                orderId++;
            }
            // Reached only when no row is left, either after the last reply or because every
            // remaining row was skipped or refused.
            EnableaddBtn(true);
            RefreshUI(sliceRefId);
        }

        private void TakeActionOnBasketResponse(object oOrder, string status)
        {
            // Only basket-order replies are handled. Once orderId is past the last row, late
            // replies change nothing.
            if (status != Enumerations.OrderExecutionStatus.BasketOrder.ToString())
                return;
            OrderModel reply = oOrder as OrderModel;
            if (reply == null || orderId >= ScripsList.Count)
                return;
            // Marking the row, counting and sending the next order all run on the context captured
            // at creation.
            OrderBookRows.OnUiThread(uiContext, () =>
            {
                MarkRow(reply);
                submittedOrdersCount++;
                orderId++;
                SendBasketOrder(null);
            });
        }

        private void MarkRow(OrderModel reply)
        {
            // Rows are found by scrip code and slice reference, so replies from earlier
            // submissions do not overwrite this one's rows. When the same scrip appears twice, the
            // first row is marked.
            BasketOEModel row = ScripsList.FirstOrDefault(x => x.ScripCode == reply.ScripCode && x.SliceRefID == reply.SliceRefID);
            if (row != null)
                row.ReplyText = reply.ReplyText;
        }

        public void EnableaddBtn(bool value)
        {
            IsAddEnabled = value;
            IsResubmitEnable = value;
            // Submit stays off while the grid is empty, even when the other buttons are enabled.
            IsSubmitEnabled = value && ScripsList.Count > 0;
        }

        /// <summary>
        /// Shows what each scrip of the basket sent under refId has executed.
        /// </summary>
        public void RefreshUI(string refId)
        {
            if (string.IsNullOrEmpty(refId))
                return;
            // Only orders carrying this submission's reference are counted.
            List<OrderModel> orders = MemoryManager.OrderDictionary.Values.Where(x => x.SliceRefID == refId).ToList();
            // Order values are kept in hundredths; their sum over the submission, divided by 100,
            // is the basket value.
            BsktValue = orders.Sum(x => x.NetOrderValue) / 100.0;
            foreach (BasketOEModel row in ScripsList)
            {
                List<OrderModel> rowOrders = orders.Where(x => x.ScripCode == row.ScripCode).ToList();
                if (rowOrders.Count == 0)
                    continue;
                int traded = rowOrders.Sum(x => x.TradedQty);
                long value = rowOrders.Sum(x => x.NetOrderValue);
                // On resubmit the earlier executed quantity is kept and this submission's trades
                // are added: 12 before plus 18 now gives 30. A first submit starts from 0.
                row.ExecQty = (row.BasketResubmit ? row.ExecQty : 0) + traded;
                // The kill quantity is what the target still lacks, and it never drops below 0.
                row.KillQty = Math.Max(row.ActualQty - row.ExecQty, 0);
                // The average price is value divided by traded quantity, scaled from hundredths: a
                // value of 1525000 for 10 shares shows "1525.00". With nothing traded, it is
                // blank.
                row.AvgPriceS = traded > 0 ? (value / (double)traded / 100).ToString("0.00") : string.Empty;
            }
            ViewReply = "Submitted: " + submittedOrdersCount + "   Rejected: " + rejectedOrdersCount;
        }
    }
}
