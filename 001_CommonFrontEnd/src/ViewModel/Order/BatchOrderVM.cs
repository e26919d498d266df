/*
 * Holds the batch order grid and runs its submit. Rows come from the fast entry fields or a
 * comma-separated file, each passing through CreateBatchOrder, which runs the validations in a
 * fixed order and builds an OrderModel; AddRow then gives the row a BatchKey, and FilterData
 * rebuilds the shown view and the totals. Submit copies the chosen rows into the static
 * BatchOrderQueue and sends only the first one. Every later send happens in
 * TakeActionOnBatchResponse, which matches each Batch-status reply to the queued row at orderId,
 * so one order is in flight at a time. A failed send, the last reply, or a stop request seen at a
 * reply ends in EndBatch, which drops the accepted rows and re-enables the buttons.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The batch order window: orders entered one by one (fast entry) or loaded from a file, each
    /// checked by the order validations before it joins the grid; on submit the selected orders
    /// go out one at a time, each after the reply to the one before (status Batch from the order
    /// processors). Accepted orders leave the grid; refused ones stay with their reply. An
    /// auto-submit time sends the batch at that time of day.
    /// A batch file has one order a line, comma separated:
    /// BuySell,ScripCode,Qty,RevealQty,Rate,TriggerRate,ClientType,ClientId,CPCode,Retention,OrderType
    /// (Rate empty for a market order; OrderType one of OrderTypesBatch with "-": LIMIT-L, MKT-G,
    /// SL-P, SLMKT-P, OCO-L).
    /// </summary>
    public class BatchOrderVM : BaseViewModel
    {
        /// <summary>
        /// This is the context of the thread that constructs the instance. Reply handling and the
        /// auto-submit timer post their work to it, so that grid rows and bound properties change
        /// on that thread.
        /// </summary>
        private readonly System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;

        /// <summary>
        /// This is the public backing field of GetInstance. The getter creates the instance on its
        /// first read and returns the same one afterwards.
        /// </summary>
        public static BatchOrderVM _GetInstance;
        public static BatchOrderVM GetInstance
        {
            get
            {
                if (_GetInstance == null)
                    _GetInstance = new BatchOrderVM();
                return _GetInstance;
            }
        }

        /// <summary>
        /// The orders of the running submit, in sending order.
        /// </summary>
        public static List<object> BatchOrderQueue = new List<object>();

        /// <summary>
        /// Set when the user stops a running batch; the next reply ends it.
        /// </summary>
        public static bool BatchStopped;

        /// <summary>
        /// The place in BatchOrderQueue of the order whose reply is awaited.
        /// </summary>
        public int orderId;

        /// <summary>
        /// Row of each order in BatchOrderCollection by BatchKey, taken at submit.
        /// </summary>
        public Dictionary<string, int> BatchDisplayDict = new Dictionary<string, int>();

        /// <summary>
        /// This is reset to 0 on page up/down, together with a refresh of the filtered view.
        /// </summary>
        public int dgIndex;
        public string selectedColoumnName;
        public Thread AutoSubmitBatchBackGroundThread;
        /// <summary>
        /// Each row added by AddRow takes the next value as its BatchKey, so the keys go 1, 2, 3…
        /// within this instance. A key is not given out again after its row is removed.
        /// </summary>
        private int batchKeyCounter;
        /// <summary>
        /// This counts the accepted replies of the running submit. It is reset at each submit and
        /// shown in CountText.
        /// </summary>
        private int submitCount;

        public ObservableCollection<OrderModel> BatchOrderCollection { get; } = new ObservableCollection<OrderModel>();

        /// <summary>
        /// This is replaced, never edited, each time FilterData runs. The setter's change notice
        /// makes the grid take up the new rows.
        /// </summary>
        private ObservableCollection<OrderModel> _viewCollection = new ObservableCollection<OrderModel>();
        /// <summary>
        /// The rows shown: BatchOrderCollection filtered by side, scrip and client.
        /// </summary>
        public ObservableCollection<OrderModel> ViewCollection { get { return _viewCollection; } set { _viewCollection = value; NotifyPropertyChanged("ViewCollection"); } }

        /// <summary>
        /// The rows selected in the grid: the one list the grid fills (its SelectedItemsList), so
        /// it is emptied and filled in place, never replaced.
        /// </summary>
        public List<OrderModel> SelectedValue { get; } = new List<OrderModel>();

        /// <summary>
        /// Each instance created subscribes to the static OrderProcessor.OnOrderResponseReceived
        /// event. Replies for every order therefore reach TakeActionOnBatchResponse, which filters
        /// them itself.
        /// </summary>
        public BatchOrderVM()
        {
            OrderProcessor.OnOrderResponseReceived += TakeActionOnBatchResponse;
            // The default type is written the same way OrderTypeList writes it. The enum name
            // LIMIT_L becomes "LIMIT-L", so it matches one of the list entries.
            FEOrderTypeSelected = Enumerations.Order.OrderTypesBatch.LIMIT_L.ToString().Replace("_", "-");
            FEBuySell = Enumerations.Order.BuySellFlag.B.ToString();
            FEClientType = Enumerations.Order.ClientTypes.CLIENT.ToString();
            FERetention = Enumerations.Order.RetType.EOD.ToString();
            EnableDisableBatchOrderButtons(true);
            EnableDisableModButtons(true);
            // Rows are entered by hand and auto-submit is offered from the start, as after a
            // batch's reply.
            EnableMainStackButtons(false, true);
            // The time fields start empty and editable, with Set Time shown and Reset Time hidden.
            // This is the same state that OnClickOfResetTime restores.
            isBulkPriceCheckEnable = IsAutoSubmitCheckEnable = true;
            IsSetTimeVisible = "Visible";
            IsResetTimeVisible = "Hidden";
        }

        #region Bound state
        /// <summary>
        /// These are the enum names with '_' turned into '-', for example SL_P becomes "SL-P". This
        /// is the form that CreateBatchOrder compares against and that a batch file's last column
        /// holds.
        /// </summary>
        public List<string> OrderTypeList { get; } = Enum.GetNames(typeof(Enumerations.Order.OrderTypesBatch)).Select(x => x.Replace("_", "-")).ToList();
        public List<string> BuySellList { get; } = new List<string> { "All", "B", "S" };

        /// <summary>
        /// The filters combine in FilterData. "All" or an empty value leaves that filter off, and
        /// the setters do not refresh the view themselves.
        /// </summary>
        private string _filterBuySell = "All", _filterScrip = string.Empty, _filterClient = string.Empty;
        public string FilterBuySell { get { return _filterBuySell; } set { _filterBuySell = value; NotifyPropertyChanged("FilterBuySell"); } }
        public string FilterScrip { get { return _filterScrip; } set { _filterScrip = value; NotifyPropertyChanged("FilterScrip"); } }
        public string FilterClient { get { return _filterClient; } set { _filterClient = value; NotifyPropertyChanged("FilterClient"); } }

        /// <summary>
        /// These fast entry fields are passed as strings, unchanged, to CreateBatchOrder. Escape
        /// clears all of them except buy/sell, client type and retention.
        /// </summary>
        public string FEBuySell { get; set; }
        public string FEScripCode { get; set; }
        public string FEQty { get; set; }
        public string FERevealQty { get; set; }
        public string FERate { get; set; }
        public string FETrgRate { get; set; }
        public string FEClientType { get; set; }
        public string FEClientId { get; set; }
        public string FECPCode { get; set; }
        public string FERetention { get; set; }

        private string _feOrderTypeSelected;
        public string FEOrderTypeSelected { get { return _feOrderTypeSelected; } set { _feOrderTypeSelected = value; NotifyPropertyChanged("FEOrderTypeSelected"); } }

        private string _replyText;
        public string ReplyText { get { return _replyText; } set { _replyText = value; NotifyPropertyChanged("ReplyText"); } }

        private string _countText, _totalBuySellText, _btnSelectAllContent = "Select All";
        public string CountText { get { return _countText; } set { _countText = value; NotifyPropertyChanged("CountText"); } }
        public string TotalBuySellText { get { return _totalBuySellText; } set { _totalBuySellText = value; NotifyPropertyChanged("TotalBuySellText"); } }
        public string btnSelectAllContent { get { return _btnSelectAllContent; } set { _btnSelectAllContent = value; NotifyPropertyChanged("btnSelectAllContent"); } }

        private bool _isFastEntryEnabled, _isBulkPriceCheckEnable, _isBulkPriceChkd, _isAutoSubmitChecked, _isAutoSubmitCheckEnable,
            _isbatchInProcess, _isDataGridReadOnly = true, _isTxtHHEnabled = true, _isTxtMMEnabled = true, _isTxtSSEnabled = true, _isSetTimeEnabled = true,
            _isSubmitEnabled, _isLoadEnabled, _isRemoveEnabled, _isModEnabled, _isMainStackEnabled = true;
        public bool isFastEntryEnabled { get { return _isFastEntryEnabled; } set { _isFastEntryEnabled = value; NotifyPropertyChanged("isFastEntryEnabled"); } }
        public bool isBulkPriceCheckEnable { get { return _isBulkPriceCheckEnable; } set { _isBulkPriceCheckEnable = value; NotifyPropertyChanged("isBulkPriceCheckEnable"); } }
        public bool IsBulkPriceChkd { get { return _isBulkPriceChkd; } set { _isBulkPriceChkd = value; NotifyPropertyChanged("IsBulkPriceChkd"); } }
        public bool IsAutoSubmitChecked { get { return _isAutoSubmitChecked; } set { _isAutoSubmitChecked = value; NotifyPropertyChanged("IsAutoSubmitChecked"); } }
        public bool IsAutoSubmitCheckEnable { get { return _isAutoSubmitCheckEnable; } set { _isAutoSubmitCheckEnable = value; NotifyPropertyChanged("IsAutoSubmitCheckEnable"); } }
        public bool isbatchInProcess { get { return _isbatchInProcess; } set { _isbatchInProcess = value; NotifyPropertyChanged("isbatchInProcess"); } }
        public bool IsDataGridReadOnly { get { return _isDataGridReadOnly; } set { _isDataGridReadOnly = value; NotifyPropertyChanged("IsDataGridReadOnly"); } }
        public bool IsTxtHHEnabled { get { return _isTxtHHEnabled; } set { _isTxtHHEnabled = value; NotifyPropertyChanged("IsTxtHHEnabled"); } }
        public bool IsTxtMMEnabled { get { return _isTxtMMEnabled; } set { _isTxtMMEnabled = value; NotifyPropertyChanged("IsTxtMMEnabled"); } }
        public bool IsTxtSSEnabled { get { return _isTxtSSEnabled; } set { _isTxtSSEnabled = value; NotifyPropertyChanged("IsTxtSSEnabled"); } }
        public bool IsSetTimeEnabled { get { return _isSetTimeEnabled; } set { _isSetTimeEnabled = value; NotifyPropertyChanged("IsSetTimeEnabled"); } }
        public bool IsSubmitEnabled { get { return _isSubmitEnabled; } set { _isSubmitEnabled = value; NotifyPropertyChanged("IsSubmitEnabled"); } }
        public bool IsLoadEnabled { get { return _isLoadEnabled; } set { _isLoadEnabled = value; NotifyPropertyChanged("IsLoadEnabled"); } }
        public bool IsRemoveEnabled { get { return _isRemoveEnabled; } set { _isRemoveEnabled = value; NotifyPropertyChanged("IsRemoveEnabled"); } }
        public bool IsModEnabled { get { return _isModEnabled; } set { _isModEnabled = value; NotifyPropertyChanged("IsModEnabled"); } }
        public bool IsMainStackEnabled { get { return _isMainStackEnabled; } set { _isMainStackEnabled = value; NotifyPropertyChanged("IsMainStackEnabled"); } }

        private string _txtHH, _txtMM, _txtSS, _isSetTimeVisible, _isResetTimeVisible;
        public string txtHH { get { return _txtHH; } set { _txtHH = value; NotifyPropertyChanged("txtHH"); } }
        public string txtMM { get { return _txtMM; } set { _txtMM = value; NotifyPropertyChanged("txtMM"); } }
        public string txtSS { get { return _txtSS; } set { _txtSS = value; NotifyPropertyChanged("txtSS"); } }
        public string IsSetTimeVisible { get { return _isSetTimeVisible; } set { _isSetTimeVisible = value; NotifyPropertyChanged("IsSetTimeVisible"); } }
        public string IsResetTimeVisible { get { return _isResetTimeVisible; } set { _isResetTimeVisible = value; NotifyPropertyChanged("IsResetTimeVisible"); } }
        #endregion

        #region Commands
        private RelayCommand _addCommand, _submitCommand, _loadCommand, _saveCommand, _removeCommand, _selectAllCommand, _setTimeCommand, _resetTimeCommand, _stopCommand;
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(e => OnEntryOfFastOrderEntryFields()));
        public RelayCommand SubmitCommand => _submitCommand ?? (_submitCommand = new RelayCommand(e => OnClickOfSubmitButton()));
        public RelayCommand LoadCommand => _loadCommand ?? (_loadCommand = new RelayCommand(e => OnClickOfLoadButton()));
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(e => OnClickOfSaveButton()));
        public RelayCommand RemoveCommand => _removeCommand ?? (_removeCommand = new RelayCommand(e => OnClickOfRemoveButton()));
        public RelayCommand SelectAllCommand => _selectAllCommand ?? (_selectAllCommand = new RelayCommand(e => OnClickOfSelectAllButton()));
        public RelayCommand SetTimeCommand => _setTimeCommand ?? (_setTimeCommand = new RelayCommand(e => OnClickOfSetTime()));
        public RelayCommand ResetTimeCommand => _resetTimeCommand ?? (_resetTimeCommand = new RelayCommand(e => OnClickOfResetTime()));
        /// <summary>
        /// Stop only raises the flag. The order already sent still gets its reply handled, and the
        /// batch ends at that reply instead of sending the next order.
        /// </summary>
        public RelayCommand StopCommand => _stopCommand ?? (_stopCommand = new RelayCommand(e => BatchStopped = true));
        #endregion

        #region Entry and load
        /// <summary>
        /// Adds the fast entry fields as a batch row when they pass the order validations.
        /// </summary>
        public void OnEntryOfFastOrderEntryFields()
        {
            string error;
            OrderModel order = CreateBatchOrder(FEBuySell, FEScripCode, FEQty, FERevealQty, FERate, FETrgRate, FEClientType, FEClientId, FECPCode, FERetention, FEOrderTypeSelected, out error);
            // On failure, ReplyText shows the first validation message, and the fields keep what
            // was typed so it can be corrected.
            if (order == null)
            {
                ReplyText = error;
                return;
            }
            AddRow(order);
            ReplyText = string.Empty;
        }

        /// <summary>
        /// Reads a batch file: each valid line becomes a row; each refused line goes into
        /// CommonFunctions.ErrorCollection as "line : reason". Returns the number of lines read.
        /// </summary>
        public int LoadBatchLines(IEnumerable<string> lines)
        {
            // The error list is shared with BatchErrorWindowVM, so it is cleared here to keep only
            // this file's refusals.
            CommonFunctions.ErrorCollection.Clear();
            int count = 0;
            foreach (string line in lines)
            {
                // Blank lines are neither counted nor reported. The number in an error message is
                // therefore the line's place among the non-blank lines: a file with a blank first
                // line reports its second line as 1.
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                count++;
                // Each field is trimmed, so " B , 500325 " reads as "B" and "500325". An empty
                // rate between two commas stays an empty field, which marks a market order.
                string[] f = line.Split(',').Select(x => x.Trim()).ToArray();
                string error = null;
                // A line with fewer than 11 fields is refused without being validated. Fields
                // after the eleventh are ignored.
                OrderModel order = f.Length < 11 ? null
                    : CreateBatchOrder(f[0], f[1], f[2], f[3], f[4], f[5], f[6], f[7], f[8], f[9], f[10], out error);
                if (f.Length < 11)
                    error = "Invalid number of fields";
                if (order == null)
                    CommonFunctions.ErrorCollection.Add(count + " : " + error);
                else
                    AddRow(order);
            }
            // The error window computes its success count from this value. For example, 10 lines
            // read with 2 refused gives 8.
            BatchErrorWindowVM.TotalCount = count;
            return count;
        }

        private void OnClickOfLoadButton()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Batch files (*.csv;*.txt)|*.csv;*.txt" };
            if (dialog.ShowDialog() != true)
                return;
            // Valid lines are added even when other lines of the same file are refused. The error
            // window opens only when at least one line was refused.
            LoadBatchLines(File.ReadAllLines(dialog.FileName));
            if (CommonFunctions.ErrorCollection.Count > 0)
            {
                View.Order.BatchErrorWindow errorWindow = new View.Order.BatchErrorWindow { Title = "Load File Errors" };
                errorWindow.ShowDialog();
            }
        }

        private void OnClickOfSaveButton()
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog { Filter = "Batch files (*.csv)|*.csv" };
            if (dialog.ShowDialog() != true)
                return;
            // The columns follow the load format, so a saved file can be loaded back. A row whose
            // OrderType is G is written with an empty rate, and FilterType supplies the batch
            // order type text such as "SL-P".
            File.WriteAllLines(dialog.FileName, BatchOrderCollection.Select(o => string.Join(",", o.BuySellIndicator, o.ScripCode, o.OriginalQty, o.RevealQty,
                o.OrderType == Enumerations.Order.PriceType.G.ToString() ? string.Empty : o.PriceS, o.TriggerPriceS, o.ClientType, o.ClientId, o.ParticipantCode, o.OrderRetentionStatus, o.FilterType)));
        }

        /// <summary>
        /// Checks one batch order with the program's validations and builds it; null with the
        /// reason when it fails.
        /// </summary>
        public OrderModel CreateBatchOrder(string buySell, string scripCode, string qty, string revealQty, string rate, string triggerRate,
            string clientType, string clientId, string cpCode, string retention, string batchOrderType, out string error)
        {
            string message = string.Empty, category = string.Empty;
            // The order type is the text after the last '-': "SL-P" gives "P" and "OCO-L" gives
            // "L". An empty type counts as limit, "L". A value with no '-' is taken whole, because
            // LastIndexOf returns -1 and the substring then starts at 0.
            string orderType = string.IsNullOrEmpty(batchOrderType) ? "L" : batchOrderType.Substring(batchOrderType.LastIndexOf('-') + 1);
            // Only the exact texts "MKT-G" and "SLMKT-P" mark a market order. For these the rate
            // is neither validated nor passed on.
            bool isMarket = batchOrderType == Enumerations.Order.OrderTypesBatch.MKT_G.ToString().Replace("_", "-")
                || batchOrderType == Enumerations.Order.OrderTypesBatch.SLMKT_P.ToString().Replace("_", "-");
            // A trigger is checked and stored for every type ending in "-P", which covers SL-P and
            // SLMKT-P, and for OCO-L.
            bool hasTrigger = orderType == "P" || batchOrderType == Enumerations.Order.OrderTypesBatch.OCO_L.ToString().Replace("_", "-");

            // Each check runs only while message is still empty, so the first failure stops the
            // chain, and that failure is the one reported. The reveal quantity is checked only
            // when given, because an empty one takes the quantity later.
            Validations.ValidateScripCode1(scripCode, ref message, ref category);
            if (message == string.Empty)
                Validations.ValidateBuySellField1(buySell, ref message, ref category);
            if (message == string.Empty)
                Validations.ValidateQuantity1(scripCode, qty, ref message, ref category);
            if (message == string.Empty && !string.IsNullOrEmpty(revealQty))
                Validations.VaildateRevealQuantity1(scripCode, revealQty, qty, ref message, ref category);
            if (message == string.Empty && !isMarket)
                Validations.ValidatePrice1(scripCode, rate, ref message, ref category, 'R');
            if (message == string.Empty && hasTrigger)
                Validations.ValidatePrice1(scripCode, triggerRate, ref message, ref category, 'R');
            if (message == string.Empty)
                Validations.ValidateClientID1(clientId, ref message, ref category);
            if (message == string.Empty)
                Validations.ValidateClientType1(clientType, clientId, ref message, ref category);
            if (message != string.Empty)
            {
                error = message;
                return null;
            }
            // This runs only after every check has passed. The code is parsed to find the segment
            // and scrip id that ModelCreation needs.
            long code = Convert.ToInt64(scripCode);
            string segment = CommonFunctions.GetSegmentID(code);
            string scripId = CommonFunctions.GetScripId(code, Enumerations.Exchange.ZALVITRO.ToString());
            OrderModel order = new OrderModel();
            // The reveal quantity falls back to the quantity, and a market order gets an empty
            // rate and price type G; other orders get price type L.
            CommonFunctions.ModelCreation(scripCode, scripId, segment, buySell, qty, string.IsNullOrEmpty(revealQty) ? qty : revealQty, isMarket ? string.Empty : rate, string.Empty,
                clientType, clientId, isMarket ? Enumerations.Order.PriceType.G.ToString() : Enumerations.Order.PriceType.L.ToString(), retention, cpCode, isMarket, false, string.Empty,
                Enumerations.Order.Modes.A.ToString(), ref order);
            // ModelCreation's fields are then refined. OrderType takes the letter from the batch
            // type, FilterType keeps the full batch text for saving, and the OCO flag is set only
            // for "OCO-L".
            order.OrderType = orderType;
            order.FilterType = batchOrderType;
            order.IsOCOOrder = batchOrderType == Enumerations.Order.OrderTypesBatch.OCO_L.ToString().Replace("_", "-");
            if (hasTrigger)
            {
                decimal trigger;
                decimal.TryParse(triggerRate, out trigger);
                // The trigger is scaled to an integer by the scrip's decimal places, using 2 when
                // decimalPoint is not above zero. For example, "101.25" with 2 places gives 10125,
                // and with 4 places gives 1012500. If the text does not parse, the value becomes
                // 0.
                order.TriggerPrice = (long)Math.Round(trigger * (decimal)Math.Pow(10, order.decimalPoint > 0 ? order.decimalPoint : 2));
                order.TriggerPriceS = triggerRate;
            }
            // The Batch status marks the row as a batch row. Replies for orders with this status
            // are the only ones that TakeActionOnBatchResponse acts on.
            order.IsBatchOrder = true;
            order.InternalOrderStatus = Enumerations.OrderExecutionStatus.Batch.ToString();
            error = string.Empty;
            return order;
        }

        private void AddRow(OrderModel order)
        {
            // The counter is incremented before use, so the first key is "1". The new row appears
            // at once, because FilterData rebuilds the view and the totals.
            order.BatchKey = (++batchKeyCounter).ToString();
            BatchOrderCollection.Add(order);
            FilterData();
        }
        #endregion

        #region Submit
        /// <summary>
        /// Starts sending the selected rows (all rows when none is selected).
        /// </summary>
        public void OnClickOfSubmitButton()
        {
            // The selection is filtered against the grid because it may still hold rows already
            // removed. Only rows present now are sent, in the order the selection or the grid
            // lists them.
            List<OrderModel> toSend = (SelectedValue.Count > 0 ? SelectedValue : BatchOrderCollection.ToList())
                .Where(x => BatchOrderCollection.Contains(x)).ToList();
            if (toSend.Count == 0)
            {
                ReplyText = "Batch orders do not exist";
                return;
            }
            // This maps each BatchKey to its row index in the grid at the moment of submit. A
            // duplicate key keeps the first index.
            BatchDisplayDict = new Dictionary<string, int>();
            for (int i = 0; i < BatchOrderCollection.Count; i++)
                if (!BatchDisplayDict.ContainsKey(BatchOrderCollection[i].BatchKey))
                    BatchDisplayDict.Add(BatchOrderCollection[i].BatchKey, i);
            BatchOrderQueue.Clear();
            for (int i = 0; i < toSend.Count; i++)
            {
                // BatchOrderQueueIndex records the row's place in the queue. The delete flag and
                // the old reply are reset so that a row refused in an earlier run is not removed
                // by its stale state.
                toSend[i].BatchOrderQueueIndex = i;
                toSend[i].BatchDelStatus = false;
                toSend[i].ReplyText = string.Empty;
                BatchOrderQueue.Add(toSend[i]);
            }
            // orderId points at the queue entry whose reply is awaited. It and the counters start
            // at zero before the first send, because the reply handler advances orderId.
            orderId = 0;
            submitCount = 0;
            BatchStopped = false;
            isbatchInProcess = true;
            // This flag is raised for the whole run and lowered again in EndBatch, including when
            // a send fails.
            MainWindowVM.isRequestFromBatch = true;
            // Submit, load and remove stay disabled while orders are in flight. This keeps the
            // grid and the queue from being changed under the running chain.
            EnableDisableBatchOrderButtons(false);
            // Only the first order is sent here. Each following one goes out from the reply
            // handler.
            SendQueued(orderId);
        }

        private void SendQueued(int index)
        {
            OrderModel queued = (OrderModel)BatchOrderQueue[index];
            // A copy is sent, not the grid row. The processor works on the copy, and the reply's
            // code and text are copied back onto the queued row in the reply handler.
            OrderModel order = PendingOrderClassicVM.CopyOrder(queued);
            order.OrderAction = Enumerations.Order.Modes.A.ToString();
            order.IsBatchOrder = true;
            OrderRequestProcessor processor = new OrderRequestProcessor(new AddOrder());
            bool sent = order.IsBOWOrder ? processor.ProcessBOWRequest(order) : processor.ProcessRequest(order);
            // When the request could not be sent, no reply will come to advance the chain. The
            // copy's reply text is therefore shown on the row and the batch ends at once.
            if (!sent)
            {
                queued.ReplyText = order.ReplyText;
                EndBatch();
            }
        }

        /// <summary>
        /// The reply to the order sent last: an accepted order leaves the grid, a refused one stays
        /// with its reply; then the next queued order goes out.
        /// </summary>
        private void TakeActionOnBatchResponse(object oOrder, string status)
        {
            // Replies without the Batch status, or arriving when no batch is running, belong to
            // other windows and are ignored.
            if (status != Enumerations.OrderExecutionStatus.Batch.ToString() || !isbatchInProcess)
                return;
            OrderModel reply = oOrder as OrderModel;
            // The reply is matched by position, not by any order id. Reply i is taken as the
            // answer to queue entry i, which holds because only one order is in flight at a time.
            if (reply == null || orderId >= BatchOrderQueue.Count)
                return;
            // The event may be raised off the UI thread, so the row update and the next send are
            // posted to the context captured at construction.
            OrderBookRows.OnUiThread(uiContext, () =>
            {
                OrderModel queued = (OrderModel)BatchOrderQueue[orderId];
                queued.ReplyCode = reply.ReplyCode;
                queued.ReplyText = reply.ReplyText;
                // Reply code 0 or -784 counts as accepted unless the reply's status is Deleted.
                // Accepted rows are flagged for removal at EndBatch, and any other reply leaves
                // the row in the grid with its text.
                if (new[] { 0, -784 }.Contains(reply.ReplyCode) && reply.InternalOrderStatus != Enumerations.OrderExecutionStatus.Deleted.ToString())
                {
                    queued.BatchDelStatus = true;
                    submitCount++;
                }
                orderId++;
                // For example, 5 queued with 3 accepted so far shows "Selected: 5   Submitted: 3".
                // EndBatch replaces this text with the Total/Shown form.
                CountText = "Selected: " + BatchOrderQueue.Count + "   Submitted: " + submitCount;
                // The stop flag is read only here, after a reply. A stop therefore takes effect
                // before the next send, not in the middle of one.
                if (orderId < BatchOrderQueue.Count && !BatchStopped)
                    SendQueued(orderId);
                else
                    EndBatch();
            });
        }

        private void EndBatch()
        {
            isbatchInProcess = false;
            MainWindowVM.isRequestFromBatch = false;
            // Removing the accepted rows also clears the selection and rebuilds the view. Refused
            // rows stay for another submit.
            RemoveCommonFunction();
            EnableDisableBatchOrderButtons(true);
            BatchOrderTotalBuySellDisplay();
            CountDisplay();
        }
        #endregion

        #region Auto submit
        private void OnClickOfSetTime()
        {
            int hh, mm, ss;
            // Hours and minutes are required, and seconds default to 0 when empty. For example,
            // "9", "15", "" gives 09:15:00, while 24 hours or 60 minutes is refused.
            if (!int.TryParse(txtHH, out hh) || !int.TryParse(txtMM, out mm) || !int.TryParse(string.IsNullOrEmpty(txtSS) ? "0" : txtSS, out ss)
                || hh > 23 || mm > 59 || ss > 59)
            {
                ReplyText = "Invalid time";
                return;
            }
            // The time is always taken on today's date. Setting 09:15 at 10:00 is refused as
            // already elapsed, not carried over to tomorrow.
            DateTime at = DateTime.Today.Add(new TimeSpan(hh, mm, ss));
            if (at <= DateTime.Now)
            {
                ReplyText = "Time already elapsed";
                return;
            }
            // The time fields and Set Time are locked so that only one timer thread runs. Reset is
            // the only way back.
            IsTxtHHEnabled = IsTxtMMEnabled = IsTxtSSEnabled = IsSetTimeEnabled = false;
            IsSetTimeVisible = "Hidden";
            IsResetTimeVisible = "Visible";
            IsAutoSubmitChecked = true;
            IsAutoSubmitCheckEnable = false;
            // The thread checks every 200 ms. It stops early when the auto-submit check is
            // cleared, and then nothing is submitted.
            AutoSubmitBatchBackGroundThread = new Thread(() =>
            {
                while (DateTime.Now < at && IsAutoSubmitChecked)
                    Thread.Sleep(200);
                // When the time is reached, the submit is posted to the captured UI context and
                // runs like a button press, sending the selection or all rows. Because the thread
                // is a background thread, it does not keep the process alive.
                if (IsAutoSubmitChecked)
                    OrderBookRows.OnUiThread(uiContext, OnClickOfSubmitButton);
            }) { IsBackground = true };
            AutoSubmitBatchBackGroundThread.Start();
        }

        private void OnClickOfResetTime()
        {
            // Clearing this flag is what ends the waiting thread's loop without a submit.
            IsAutoSubmitChecked = false;
            txtHH = txtMM = txtSS = string.Empty;
            IsTxtHHEnabled = IsTxtMMEnabled = IsTxtSSEnabled = IsSetTimeEnabled = true;
            IsSetTimeVisible = "Visible";
            IsResetTimeVisible = "Hidden";
            IsAutoSubmitCheckEnable = true;
        }
        #endregion

        #region Grid
        /// <summary>
        /// Takes the accepted orders out of the grid.
        /// </summary>
        public void RemoveCommonFunction()
        {
            // The matching rows are gathered into a list first. Removing items from the
            // ObservableCollection while enumerating a query over it would throw.
            foreach (OrderModel order in BatchOrderCollection.Where(x => x.BatchDelStatus).ToList())
                BatchOrderCollection.Remove(order);
            SelectedValue.Clear();
            FilterData();
        }

        private void OnClickOfRemoveButton()
        {
            // The loop walks a copy of the selection, so changes to SelectedValue while rows are
            // removed cannot break it.
            foreach (OrderModel order in SelectedValue.ToList())
                BatchOrderCollection.Remove(order);
            SelectedValue.Clear();
            FilterData();
        }

        private void OnClickOfSelectAllButton()
        {
            // The button's own caption holds the toggle state. Select All takes only the rows
            // currently shown by the filters, not hidden ones.
            if (btnSelectAllContent == "Select All")
            {
                SelectedValue.Clear();
                SelectedValue.AddRange(ViewCollection);
                btnSelectAllContent = "Deselect All";
            }
            else
                SetSelectAllContent();
        }

        public void SetSelectAllContent()
        {
            SelectedValue.Clear();
            btnSelectAllContent = "Select All";
        }

        public void FilterData()
        {
            // The filters are chained, so a row must pass every active one. For example,
            // FilterBuySell "S" with FilterScrip "50" keeps sell rows whose code or scrip id
            // starts with 50.
            IEnumerable<OrderModel> rows = BatchOrderCollection;
            if (!string.IsNullOrEmpty(FilterBuySell) && FilterBuySell != "All")
                rows = rows.Where(x => x.BuySellIndicator == FilterBuySell);
            // The scrip filter matches a prefix of the numeric code, or a case-insensitive prefix
            // of ScripCodeID. A null id counts as empty.
            if (!string.IsNullOrEmpty(FilterScrip))
                rows = rows.Where(x => x.ScripCode.ToString().StartsWith(FilterScrip) || (x.ScripCodeID ?? string.Empty).StartsWith(FilterScrip, StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(FilterClient))
                rows = rows.Where(x => (x.ClientId ?? string.Empty).StartsWith(FilterClient, StringComparison.OrdinalIgnoreCase));
            // A fresh collection is built from the filtered rows. The counts are refreshed
            // afterwards because CountDisplay reads the new ViewCollection.
            ViewCollection = new ObservableCollection<OrderModel>(rows);
            CountDisplay();
            BatchOrderTotalBuySellDisplay();
        }

        public void UpdateDataGrid(object e)
        {
            FilterData();
        }

        public void CountDisplay()
        {
            // The total counts all grid rows, and the shown count counts the filtered rows only.
            CountText = "Total: " + BatchOrderCollection.Count + "   Shown: " + ViewCollection.Count;
        }

        public void BatchOrderTotalBuySellDisplay()
        {
            // Every row that is not B is counted as a sell.
            int buy = BatchOrderCollection.Count(x => x.BuySellIndicator == Enumerations.Order.BuySellFlag.B.ToString());
            TotalBuySellText = "Buy: " + buy + "   Sell: " + (BatchOrderCollection.Count - buy);
        }

        /// <summary>
        /// The last traded rate of the scrip in the rows of that scrip.
        /// </summary>
        public void updateBatchCollectionForLTP(ScripDetails details)
        {
            if (details == null)
                return;
            // Rows are matched on scrip code. The last traded rate is divided by 100 and shown
            // with two decimals, so 123456 gives "1234.56". A null argument changes nothing.
            foreach (OrderModel order in BatchOrderCollection.Where(x => x.ScripCode == details.ScriptCode_ZalvitroToken_NseToken))
                order.BatchLTPS = (details.lastTradeRateL / 100.0).ToString("0.00");
        }

        public void PageUp_DownPress()
        {
            dgIndex = 0;
            FilterData();
        }

        public void EscapeUsingUserControl(object e)
        {
            // Only the typed values are cleared. Buy/sell, client type, retention and order type
            // keep their current choices.
            FEScripCode = FEQty = FERevealQty = FERate = FETrgRate = FEClientId = FECPCode = string.Empty;
            ReplyText = string.Empty;
        }

        public void EnableDisableBatchOrderButtons(bool value)
        {
            IsSubmitEnabled = value;
            IsLoadEnabled = value;
            IsRemoveEnabled = value;
        }

        public void EnableDisableModButtons(bool value)
        {
            IsModEnabled = value;
        }

        public void EnableMainStackButtons(bool modification, bool fastEntry)
        {
            // The main stack stays enabled when either mode is on. The fast entry flag follows its
            // own argument alone.
            IsMainStackEnabled = fastEntry || modification;
            isFastEntryEnabled = fastEntry;
        }
        #endregion
    }
}
