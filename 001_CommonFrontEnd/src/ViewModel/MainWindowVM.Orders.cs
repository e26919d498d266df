using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Order;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The orders' part of the main window: the order menu and toolbar commands, the flags the
    /// order screens share, the time-based slice scheduler and the order log.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Order flags
        public static bool isRequestFromBatch;
        public static bool isRequestFromBasket;
        public static bool isReqSendingContinue;
        public static bool IsMarketRequestCompleted = true;
        public static bool CloseFastOE;

        /// <summary>
        /// Scrips open for block deals (Sub Systems/BLOCKDEAL.ini), by scrip code.
        /// </summary>
        public static Dictionary<int, string> BlockDealScrip = new Dictionary<int, string>();

        /// <summary>
        /// Institution orders confirmed in the pop-up, newest first.
        /// </summary>
        public static ObservableCollection<InstitutionalPOEModel> InstitutionOrderCollection = new ObservableCollection<InstitutionalPOEModel>();

        /// <summary>
        /// Opens the pop-up as each institution order arrives, from the start.
        /// </summary>
        private static readonly Order.InstitutionalPOEVM InstitutionOrderPopUp = Order.InstitutionalPOEVM.GetInstance;

        /// <summary>
        /// The user's saved baskets are read once the exchange accepts the logon (their file is
        /// the user's).
        /// </summary>
        private static readonly bool BasketsAtLogon = ReadBasketsAtLogon();

        private static bool ReadBasketsAtLogon()
        {
            SharedMemories.MemoryManager.OnLogonReplyReceived += reply =>
            {
                if (reply.ReplyCode == 0)
                    SharedMemories.MasterSharedMemory.ReadBaskets();
            };
            return true;
        }

        private string _loggingOrder;
        /// <summary>
        /// "1" when the order latency log (Timer files/...stopwatch.csv) is kept: [Order Log]
        /// LoggingOrder of Profile/OrderSettings.ini. The log starts on the first read.
        /// </summary>
        public string LoggingOrder
        {
            get
            {
                if (_loggingOrder == null)
                {
                    _loggingOrder = parserOS.GetSetting("Order Log", "LoggingOrder") ?? "0";
                    if (_loggingOrder == "1")
                        StopwatchUtility.StartStopWatchUtility();
                }
                return _loggingOrder;
            }
            set { _loggingOrder = value; }
        }
        #endregion

        #region Time-based slicing
        public static System.Timers.Timer timeBasedSliceTimer;
        public static Mutex TimeBasedOrderSlicingDetailMutex = new Mutex();
        public static AutoResetEvent TimeBasedSlicingAutoResetEvent = new AutoResetEvent(true);

        /// <summary>
        /// Slices waiting for their time, by TimeBasedIdentifier.
        /// </summary>
        public Dictionary<string, OrderModel> TimeBasedOrderSlicingDetailMemory = new Dictionary<string, OrderModel>();

        /// <summary>
        /// The comma-separated TimeBasedIdentifiers of each sliced order or instruction.
        /// </summary>
        public Dictionary<int, string> TimeBasedOrderSlicingIDMemory = new Dictionary<int, string>();

        public int TimeBasedSlicingNormalOrderCounter;

        /// <summary>
        /// Starts the scheduler: every second the slices whose time has come are sent, one at a
        /// time (each waits for the reply of the one before).
        /// </summary>
        public static void ExecuteSliceOnTime()
        {
            if (timeBasedSliceTimer != null)
                return;
            timeBasedSliceTimer = new System.Timers.Timer(1000);
            timeBasedSliceTimer.AutoReset = true;
            timeBasedSliceTimer.Elapsed += (s, e) => SendDueSlices(DateTime.Now);
            timeBasedSliceTimer.Enabled = true;
        }

        /// <summary>
        /// Sends the slices due at the given time that are neither sent nor deleted.
        /// </summary>
        public static int SendDueSlices(DateTime now)
        {
            List<OrderModel> due;
            TimeBasedOrderSlicingDetailMutex.WaitOne();
            try
            {
                due = GetInstance.TimeBasedOrderSlicingDetailMemory.Values
                    .Where(x => !x.IsTimeBasedInstructionProcessed && !x.TimeBasedInstructionDeleted && x.SliceTimer <= now)
                    .OrderBy(x => x.SliceTimer).ToList();
                foreach (OrderModel slice in due)
                    slice.IsTimeBasedInstructionProcessed = true;
            }
            finally
            {
                TimeBasedOrderSlicingDetailMutex.ReleaseMutex();
            }
            OrderRequestProcessor processor = new OrderRequestProcessor(new AddOrder());
            foreach (OrderModel slice in due)
            {
                TimeBasedSlicingAutoResetEvent.WaitOne(5000);
                if (slice.IsBOWOrder)
                    processor.ProcessBOWRequest(slice);
                else
                    processor.ProcessRequest(slice);
            }
            return due.Count;
        }
        #endregion


        #region Order windows
        /// <summary>
        /// Shows the one open window of type T, creating it if none is open.
        /// </summary>
        private static T ShowOrderWindow<T>(Func<T> create) where T : Window
        {
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? create();
            window.Show();
            window.Activate();
            return window;
        }

        public void OrderEntryBuyWindow_Click(string buySell)
        {
            OpenNormalOrderEntry(buySell);
        }

        public static void OrderEntrySellWindow_Click(string buySell)
        {
            OpenNormalOrderEntry(buySell);
        }

        /// <summary>
        /// Opens the order entry the order profile names (UtilityOrderDetails.CurrentOrderEntry)
        /// on the side given; refused under "Inst Order Entry" (BITS order settings), as order
        /// slicing and the option chain refuse it.
        /// </summary>
        private static void OpenNormalOrderEntry(string buySell)
        {
            if (!RetailOrderEntryFlag)
            {
                Common.CommonFunctions.InstOrderEntrySettingMessage();
                return;
            }
            if (string.Equals(UtilityOrderDetails.GETInstance.CurrentOrderEntry, Common.Enumerations.OrderEntryWindow.Fast.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                OpenFastOrderEntry().FastBuySellWindow(buySell);
                return;
            }
            Order.NormalOrderEntryVM.GetInstance.BuySellWindow(buySell);
            ShowOrderWindow(() => new NormalOrderEntry());
        }

        /// <summary>
        /// Shows fast order entry as the option chain opens it: an open window is restored and
        /// its profiled values read again; a new one is registered on its view model and put where
        /// it was last.
        /// </summary>
        internal static Order.FastOrderEntryVM OpenFastOrderEntry()
        {
            FastOrderEntryWindow window = Application.Current.Windows.OfType<FastOrderEntryWindow>().FirstOrDefault();
            if (window != null)
            {
                if (window.WindowState == WindowState.Minimized) window.WindowState = WindowState.Normal;
                window.Show();
                Order.FastOrderEntryVM.GetInstance.InitializeProfiledValues();
            }
            else
            {
                window = new FastOrderEntryWindow();
                Order.FastOrderEntryVM.objFOE = window;
                Common.CommonFunctions.GetWindowsLocation(window);
                window.Show();
            }
            window.Activate();
            Common.CommonFunctions.AddInWindowsDict(window);
            return Order.FastOrderEntryVM.GetInstance;
        }

        private RelayCommand _orderEntryBuyCommand, _orderEntrySellCommand, _stopLossEntryCommand, _batchOrderCommand,
            _basketEntryCommand, _basketProfileCommand, _quoteOrderEntryCommand, _pendingOrderCommand, _returnedOrderCommand,
            _fullyExecutedOrderCommand, _retStopLossOrderCommand, _orderSlicingCommand, _timeBasedSliceExecutionCommand;

        public RelayCommand OrderEntryBuyCommand => _orderEntryBuyCommand ?? (_orderEntryBuyCommand = new RelayCommand(e => OrderEntryBuyWindow_Click(Common.Enumerations.Order.BuySellTxt.Buy.ToString())));
        public RelayCommand OrderEntrySellCommand => _orderEntrySellCommand ?? (_orderEntrySellCommand = new RelayCommand(e => OrderEntrySellWindow_Click(Common.Enumerations.Order.BuySellTxt.Sell.ToString())));
        public RelayCommand StopLossEntryCommand => _stopLossEntryCommand ?? (_stopLossEntryCommand = new RelayCommand(e => ShowOrderWindow(() => new StopLossOrderEntry())));
        public RelayCommand BatchOrderCommand => _batchOrderCommand ?? (_batchOrderCommand = new RelayCommand(e => ShowOrderWindow(() => new BatchOrder())));
        public RelayCommand BasketEntryCommand => _basketEntryCommand ?? (_basketEntryCommand = new RelayCommand(e => ShowOrderWindow(() => new BasketOrderEntry())));
        public RelayCommand BasketProfileCommand => _basketProfileCommand ?? (_basketProfileCommand = new RelayCommand(e => ShowOrderWindow(() => new BasketProfiling())));
        public RelayCommand QuoteOrderEntryCommand => _quoteOrderEntryCommand ?? (_quoteOrderEntryCommand = new RelayCommand(e => ShowOrderWindow(() => new QuoteEntry())));
        public RelayCommand PendingOrderCommand => _pendingOrderCommand ?? (_pendingOrderCommand = new RelayCommand(e => ShowOrderWindow(() => new PendingOrderClassic())));
        public RelayCommand ReturnedOrderCommand => _returnedOrderCommand ?? (_returnedOrderCommand = new RelayCommand(e => ShowOrderWindow(() => new ReturnedOrders())));
        public RelayCommand FullyExecutedOrderCommand => _fullyExecutedOrderCommand ?? (_fullyExecutedOrderCommand = new RelayCommand(e => ShowOrderWindow(() => new FullyExecutedOrder())));
        public RelayCommand RetStopLossOrderCommand => _retStopLossOrderCommand ?? (_retStopLossOrderCommand = new RelayCommand(e => ShowOrderWindow(() => new ReturnedStopLossOrder())));
        public RelayCommand OrderSlicingCommand => _orderSlicingCommand ?? (_orderSlicingCommand = new RelayCommand(e => ShowOrderWindow(() => new OrderSlicingView())));
        public RelayCommand TimeBasedSliceExecutionCommand => _timeBasedSliceExecutionCommand ?? (_timeBasedSliceExecutionCommand = new RelayCommand(e => ShowOrderWindow(() => new OrderSliceTimeBasedExecution())));
        #endregion
    }
}
