/*
 * Drives the fast order entry window through one shared view model that holds the selected scrip,
 * a quantity aligned to the scrip's market lot, a rate taken from the opposite side of the
 * best-five depth, and client, retention and focus defaults copied from the user profile.
 * Selecting a scrip by code or ID starts a cascade of setters that reloads the lot defaults, the
 * title, the broadcast subscription, the net position and the rate. Submission is gated by the
 * profiled SubmitKey, which is matched against ENTER or ENTER+CTRL in ConfirmProfiledKeyStroke.
 * ValidateFastOrderEntry then runs a chain of checks that stops at the first message, builds the
 * order model and sends it; the exchange answer returns through OrderProcessor.OnOrderResponse.
 * The return-order and square-off entry points prefill the fields while FromRet_SqOff is set, so
 * the lot defaults do not overwrite them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BroadcastMaster;
using BroadcastReceiver;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Order;
using Enumerations = CommonFrontEnd.Common.Enumerations;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// Single view model behind the fast order entry window, reached through GetInstance. Its state
    /// (selected scrip, quantity, rate, client fields) persists while the window is hidden and
    /// shown again.
    /// </summary>
    internal class FastOrderEntryVM : BaseViewModel
    {
        #region "Declaration"

        /// <summary>
        /// Static handle to the window this view model drives. CloseWindowOnEsc and SetTabindex
        /// return early when it is null, FOE_RefreshBtnClick skips its re-registration, and
        /// ConfirmProfiledKeyStroke focuses the submit button through it only when it is set.
        /// </summary>
        public static FastOrderEntryWindow objFOE = null;
        private static FastOrderEntryVM _getinstance;
        /// <summary>
        /// Builds the instance on first read. The constructor reads Application.Current.Windows,
        /// which WPF permits only on the UI thread, and attaches handlers to the first open
        /// FastOrderEntryWindow, so that window has to exist before the first read. No lock is
        /// taken.
        /// </summary>
        public static FastOrderEntryVM GetInstance
        {
            get { 
            if (_getinstance == null)
                    {
                        _getinstance = new FastOrderEntryVM();
                    }
                return _getinstance;
            }
        }

        private string _FOENetPosition;

        private string _FOEHeader;

        private string _FOEReply;

        private List<long> _FOEScripCodeList;

        private List<string> _FOEScripIdList;

        private List<string> _RetType;

        private string _FOESelectedSegName;

        private string _touchlineValue = string.Empty;

        /// <summary>
        /// Static hook that the FOESelectedScripCode setter points at NormalOrderEntryVM's
        /// UpdateTouchlineValue each time a new scrip is selected.
        /// </summary>
        public static System.Action<CommonFrontEnd.Model.ScripDetails> FOETouchlineValue;

        /// <summary>
        /// Static switch read by ChangeFastOrderEntry. While it is true, the quantity already on
        /// screen is kept and QtyMultiplier is forced to 1 instead of the profile default. The
        /// return-order and square-off entry points set it before prefilling and clear it after
        /// UpdateFOEScreenData.
        /// </summary>
        public static bool FromRet_SqOff = false;

        /// <summary>
        /// Text shown in place of a position when the selected scrip has no net-position entry or
        /// has a net quantity of zero. FOENetPositionByScripCode switches between this text and the
        /// NetPos text.
        /// </summary>
        public string DefaultNetPostxt = "               Net Position";
        private string _FOENetPos_NetValue = string.Empty;
        private string _FOENetPos_NetQty = string.Empty;
        private long _QtyMultiplier;
        /// <summary>
        /// Underlying price text built by GetAssetOrSpotPrice and appended after a slash in the
        /// title for segments 2, 3 and 4. An empty value means nothing is appended.
        /// </summary>
        public string LTPstr = string.Empty;

        /// <summary>
        /// Digit buffer for FiveLakhCalculatorCheck. The counter starts TimerCombo on the first
        /// digit, and TimerCombo_Elapsed empties the buffer and zeroes the counter, so only digits
        /// typed within one timer interval are combined.
        /// </summary>
        private int TimeResetCounter = 0;
        private string AppendedChar = string.Empty;
        /// <summary>
        /// Shared out-parameters of the Validations calls. Each step clears Validate_Message before
        /// its call, and any text left afterwards ends the submission and is shown in FOEReply. In
        /// the business checks, Message_Category decides whether a yes/no prompt is offered.
        /// </summary>
        public string Validate_Message = string.Empty;
        public string Message_Category = string.Empty;
        private static Enumerations.Segment Segment;
        /// <summary>
        /// Either "B" or "S", set by FastBuySellWindow. UpdateRateonBuySellSelection uses it to
        /// pick the opposite depth side, and ValidateFastOrderEntry passes it into the order model.
        /// </summary>
        public string BuySellFlag = Enumerations.Order.BuySellFlag.B.ToString();
        /// <summary>
        /// Holds "ENTER" after an Enter keystroke that did not submit on its own, while the code
        /// waits for Ctrl to complete a two-key submit. SubmitBtn_LostFocus and
        /// Fastwindow_Deactivated treat a pending "ENTER" as an abandoned submission.
        /// </summary>
        public string PrevKeyPress = string.Empty;
        /// <summary>
        /// Profile defaults copied in by InitializeProfiledValues. PopulateSegmentwiseInfo,
        /// PopulateRetentionTypes, SetTabindex and the validations read these copies rather than
        /// the global settings directly.
        /// </summary>
        private string _DefaultCPCode;
        private string _DefaultClientId;
        private string _DefaultClientId_NSE;
        private string _DefaultClientType;
        private string _DefaultRetention;
        private string _DefaultMktProt;
        private string _DefaultFocus;
        private bool _Chk5Lstatus;
        private string _DefaultQty_EQT;
        private string _DefaultQty_DERV;
        private string _DefaultQty_CUR;
        private string _DefaultQty_COM;
        private string _DefaultQty_NSE;
        private string _SubmitKey;
        private string _TLFormat;
        /// <summary>
        /// Tab positions bound to the fields. SetTabindex gives the profiled focus field position 1
        /// and numbers the rest in a fixed circular order up to 7.
        /// </summary>
        private int _ScripIdTab;
        private int _ScripCodeTab;
        private int _TotQtyTab;
        private int _RevQtyTab;
        private int _RateTab;

        private int _RetentionTab;

        private int _BuySellBtnTab;

        /// <summary>
        /// Focus flags bound to the view. SetTabindex raises the flag that matches the profiled
        /// focus field, and ConfirmProfiledKeyStroke raises IsSubmitBtnFocus.
        /// </summary>
        private bool _IsScripIdFocus;

        private bool _IsScripCodeFocus;
        private bool _IsQtyFocus;
        private bool _IsRateFocus;
        private bool _IsSubmitBtnFocus;

        /// <summary>
        /// Starts true, so the InitializeProfiledValues call made from the constructor skips
        /// UpdateFOEScreenData while the scrip lists are still unbuilt. The constructor clears it
        /// right after, so later calls refresh the screen.
        /// </summary>
        public static bool FirstTime = true;

        /// <summary>
        /// Static re-entry guard for ConfirmProfiledKeyStroke. It is cleared while one submission
        /// runs and restored in finally. MessageBox.Show pumps messages, so keystrokes and focus
        /// events raised during a prompt reach the method again and are ignored instead of starting
        /// a second order.
        /// </summary>
        public static bool SubmitwithEnterButtonFlag = true;

        #endregion

        #region Properties

        public string TouchlineValue
        {
            get
            {
                return _touchlineValue;
            }

            set
            {
                _touchlineValue = value;
                NotifyPropertyChanged("TouchlineValue");
            }
        }

        public string FOENetPosition
        {
            get
            {
                return _FOENetPosition;
            }

            set
            {
                _FOENetPosition = value;
                NotifyPropertyChanged("FOENetPosition");
            }
        }

        public string FOEHeader
        {
            get
            {
                return _FOEHeader;
            }

            set
            {
                _FOEHeader = value;
                NotifyPropertyChanged("FOEHeader");
            }
        }

        public string FOEReply
        {
            get
            {
                return _FOEReply;
            }

            set
            {
                _FOEReply = value;
                NotifyPropertyChanged("FOEReply");
            }
        }

        public List<long> FOEScripCodeList
        {
            get
            {
                return _FOEScripCodeList;
            }

            set
            {
                _FOEScripCodeList = value;
                NotifyPropertyChanged("FOEScripCodeList");
            }
        }

        public List<string> FOEScripIdList
        {
            get
            {
                return _FOEScripIdList;
            }

            set
            {
                _FOEScripIdList = value;
                NotifyPropertyChanged("FOEScripIdList");
            }
        }

        public List<string> RetType
        {
            get
            {
                return _RetType;
            }

            set
            {
                _RetType = value;
                NotifyPropertyChanged("RetType");
            }
        }

        public string FOESelectedSegName
        {
            get
            {
                return _FOESelectedSegName;
            }

            set
            {
                _FOESelectedSegName = value;
                NotifyPropertyChanged("FOESelectedSegName");
            }
        }

        public string FOENetPos_NetValue
        {
            get
            {
                return _FOENetPos_NetValue;
            }

            set
            {
                _FOENetPos_NetValue = value;
                NotifyPropertyChanged("FOENetPos_NetValue");
            }
        }

        public string FOENetPos_NetQty
        {
            get
            {
                return _FOENetPos_NetQty;
            }

            set
            {
                _FOENetPos_NetQty = value;
                NotifyPropertyChanged("FOENetPos_NetQty");
            }
        }

        /// <summary>
        /// Number of lots in one default quantity step. PopulateSegmentwiseInfo sets it per segment
        /// from the profile and raises 0 to 1, the return and square-off paths force it to 1, and
        /// QtyKeyCommandClick steps the quantity by MarketLot × this value.
        /// </summary>
        public long QtyMultiplier
        {
            get
            {
                return _QtyMultiplier;
            }

            set
            {
                _QtyMultiplier = value;
                NotifyPropertyChanged("QtyMultiplier");
            }
        }

        public string DefaultCPCode
        {
            get
            {
                return _DefaultCPCode;
            }

            set
            {
                _DefaultCPCode = value;
                NotifyPropertyChanged("DefaultCPCode");
            }
        }

        public string DefaultClientId
        {
            get
            {
                return _DefaultClientId;
            }

            set
            {
                _DefaultClientId = value;
                NotifyPropertyChanged("DefaultClientId");
            }
        }

        public string DefaultClientId_NSE
        {
            get
            {
                return _DefaultClientId_NSE;
            }

            set
            {
                _DefaultClientId_NSE = value;
                NotifyPropertyChanged("DefaultClientId_NSE");
            }
        }

        public string DefaultClientType
        {
            get
            {
                return _DefaultClientType;
            }

            set
            {
                _DefaultClientType = value;
                NotifyPropertyChanged("DefaultClientType");
            }
        }

        public string DefaultRetention
        {
            get
            {
                return _DefaultRetention;
            }

            set
            {
                _DefaultRetention = value;
                NotifyPropertyChanged("DefaultRetention");
            }
        }

        public string DefaultMktProt
        {
            get
            {
                return _DefaultMktProt;
            }

            set
            {
                _DefaultMktProt = value;
                NotifyPropertyChanged("DefaultMktProt");
            }
        }

        /// <summary>
        /// Upper-cased in SetTabindex and matched against SCRIPID, SCRIPCODE, ORDERQTY and RATE.
        /// Any other value leaves the tab order and focus as they were.
        /// </summary>
        public string DefaultFocus
        {
            get
            {
                return _DefaultFocus;
            }

            set
            {
                _DefaultFocus = value;
                NotifyPropertyChanged("DefaultFocus");
            }
        }

        /// <summary>
        /// Enables the digit shortcut in FiveLakhCalculatorCheck. When it is false, that method
        /// only clears its buffer.
        /// </summary>
        public bool Chk5Lstatus
        {
            get
            {
                return _Chk5Lstatus;
            }

            set
            {
                _Chk5Lstatus = value;
                NotifyPropertyChanged("Chk5Lstatus");
            }
        }

        public string DefaultQty_EQT
        {
            get
            {
                return _DefaultQty_EQT;
            }

            set
            {
                _DefaultQty_EQT = value;
                NotifyPropertyChanged("DefaultQty_EQT");
            }
        }

        public string DefaultQty_DERV
        {
            get
            {
                return _DefaultQty_DERV;
            }

            set
            {
                _DefaultQty_DERV = value;
                NotifyPropertyChanged("DefaultQty_DERV");
            }
        }

        public string DefaultQty_CUR
        {
            get
            {
                return _DefaultQty_CUR;
            }

            set
            {
                _DefaultQty_CUR = value;
                NotifyPropertyChanged("DefaultQty_CUR");
            }
        }

        public string DefaultQty_COM
        {
            get
            {
                return _DefaultQty_COM;
            }

            set
            {
                _DefaultQty_COM = value;
                NotifyPropertyChanged("DefaultQty_COM");
            }
        }

        public string DefaultQty_NSE
        {
            get
            {
                return _DefaultQty_NSE;
            }

            set
            {
                _DefaultQty_NSE = value;
                NotifyPropertyChanged("DefaultQty_NSE");
            }
        }

        /// <summary>
        /// Compared upper-cased with "ENTER" or with the built "ENTER+CTRL" text in
        /// ConfirmProfiledKeyStroke. Any other value never matches, so no keystroke submits.
        /// </summary>
        public string SubmitKey
        {
            get
            {
                return _SubmitKey;
            }

            set
            {
                _SubmitKey = value;
                NotifyPropertyChanged("SubmitKey");
            }
        }

        public string TLFormat
        {
            get
            {
                return _TLFormat;
            }

            set
            {
                _TLFormat = value;
                NotifyPropertyChanged("TLFormat");
            }
        }

        public int ScripIdTab
        {
            get
            {
                return _ScripIdTab;
            }

            set
            {
                _ScripIdTab = value;
                NotifyPropertyChanged("ScripIdTab");
            }
        }

        public int ScripCodeTab
        {
            get
            {
                return _ScripCodeTab;
            }

            set
            {
                _ScripCodeTab = value;
                NotifyPropertyChanged("ScripCodeTab");
            }
        }

        public int TotQtyTab
        {
            get
            {
                return _TotQtyTab;
            }

            set
            {
                _TotQtyTab = value;
                NotifyPropertyChanged("TotQtyTab");
            }
        }

        public int RevQtyTab
        {
            get
            {
                return _RevQtyTab;
            }

            set
            {
                _RevQtyTab = value;
                NotifyPropertyChanged("RevQtyTab");
            }
        }

        public int RateTab
        {
            get
            {
                return _RateTab;
            }

            set
            {
                _RateTab = value;
                NotifyPropertyChanged("RateTab");
            }
        }

        public int RetentionTab
        {
            get
            {
                return _RetentionTab;
            }

            set
            {
                _RetentionTab = value;
                NotifyPropertyChanged("RetentionTab");
            }
        }

        public int BuySellBtnTab
        {
            get
            {
                return _BuySellBtnTab;
            }

            set
            {
                _BuySellBtnTab = value;
                NotifyPropertyChanged("BuySellBtnTab");
            }
        }

        public bool IsScripIdFocus
        {
            get
            {
                return _IsScripIdFocus;
            }

            set
            {
                _IsScripIdFocus = value;
                NotifyPropertyChanged("IsScripIdFocus");
            }
        }

        public bool IsScripCodeFocus
        {
            get
            {
                return _IsScripCodeFocus;
            }

            set
            {
                _IsScripCodeFocus = value;
                NotifyPropertyChanged("IsScripCodeFocus");
            }
        }

        public bool IsQtyFocus
        {
            get
            {
                return _IsQtyFocus;
            }

            set
            {
                _IsQtyFocus = value;
                NotifyPropertyChanged("IsQtyFocus");
            }
        }

        public bool IsRateFocus
        {
            get
            {
                return _IsRateFocus;
            }

            set
            {
                _IsRateFocus = value;
                NotifyPropertyChanged("IsRateFocus");
            }
        }

        public bool IsSubmitBtnFocus
        {
            get
            {
                return _IsSubmitBtnFocus;
            }

            set
            {
                _IsSubmitBtnFocus = value;
                NotifyPropertyChanged("IsSubmitBtnFocus");
            }
        }

        #endregion Properties

        public FastOrderEntryVM()
        {
            // Profile defaults load first. PopulateRetentionTypes reads DefaultRetention, and the
            // scrip selection made in PopulateScripCode runs PopulateSegmentwiseInfo, which reads
            // the default quantities and client IDs. FirstTime is still true here, so no screen
            // refresh happens yet.
            InitializeProfiledValues();
            FirstTime = false;

            //Block unblock data to be set
            CommonFunctions.BlockUnblockScripGrpOnLoginCheck();

            // PopulateScripCode runs before PopulateScripId because it rebuilds
            // MasterSharedMemory.TempBlockList, which PopulateScripId then removes from the ID
            // list.
            PopulateScripCode();
            PopulateScripId();
            PopulateRetentionTypes();

            // The first code is loaded explicitly. The selection setters may already have loaded
            // it, and a repeat of ChangeFastOrderEntry only reassigns the same defaults.
            if (FOEScripCodeList != null && FOEScripCodeList.Count > 0)
                ChangeFastOrderEntry(FOEScripCodeList[0]);

            // TimerCombo stays disabled until FiveLakhCalculatorCheck sees the first digit of a
            // burst. Its interval bounds how long typed digits keep accumulating.
            TimerCombo = new System.Timers.Timer();

            TimerCombo.Elapsed += TimerCombo_Elapsed;
            TimerCombo.Interval = Global.UtilityOrderDetails.GETInstance.ScripSearchTimeInterval;
            // Handlers are attached once to the window found here, since the singleton constructor
            // runs once.
            CommonFrontEnd.View.Order.FastOrderEntryWindow Objwindow = Application.Current.Windows.OfType<CommonFrontEnd.View.Order.FastOrderEntryWindow>().FirstOrDefault();
            Objwindow.PreviewKeyDown += FastOrderEntry_PreviewKeyDown;
            Objwindow.SubmitBtn.LostFocus += SubmitBtn_LostFocus;
            Objwindow.Deactivated += Fastwindow_Deactivated;
            // Static event that carries responses for every order window. FastOrderReceived keeps
            // only those tagged for this window.
            OrderProcessor.OnOrderResponse += FastOrderReceived;
        }

        /// <summary>
        /// The exchange's answer to an order of this window shows in its reply line.
        /// </summary>
        private void FastOrderReceived(object oModel, string window)
        {
            // Only an OrderModel whose window name is Fast_OE updates the reply line. Other
            // payloads and other windows' responses are ignored.
            OrderModel order = oModel as OrderModel;
            if (order != null && window == Enumerations.WindowName.Fast_OE.ToString())
                FOEReply = ErrorPopUpVm.Reply(order);
        }

        public void SubmitBtn_LostFocus(object sender, RoutedEventArgs e)
        {
            // A pending "ENTER" means the first key of a two-key submit was pressed. When focus
            // then leaves the submit button, the empty argument sends ConfirmProfiledKeyStroke to
            // its default branch, which reports the order as dead. PrevKeyPress is cleared first
            // so this happens once.
            if(PrevKeyPress=="ENTER")
            {
                PrevKeyPress = string.Empty;
                ConfirmProfiledKeyStroke("");
            }
        }

        private void Fastwindow_Deactivated(object sender, EventArgs e)
        {
            // Same handling as SubmitBtn_LostFocus, for the case where the whole window loses
            // activation between Enter and Ctrl.
            if (PrevKeyPress == "ENTER")
            {
                PrevKeyPress = string.Empty;
                ConfirmProfiledKeyStroke("");
            }
        }

        private void FastOrderEntry_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl is acted on here, as the second key of a combined submit. e.Handled is
            // left false, so every key, Ctrl included, still reaches the focused control.
            switch (e.Key)
            {
                case Key.LeftCtrl:
                case Key.RightCtrl:
                    ConfirmProfiledKeyStroke("CTRL");
                    break;

                default:
                  
                    break;
            }
        }

        #region "Button Click Events"

        public void CloseWindowOnEsc()
        {
            if (objFOE == null)
                return;
            // MainWindowVM.CloseFastOE selects which of the two location helpers runs. It is then
            // reset, so the choice applies to this one close only.
            if (MainWindowVM.CloseFastOE)
            {
                CommonFunctions.GetWindowsLocation(objFOE);
                MainWindowVM.CloseFastOE = false;
            }
            else
                CommonFunctions.SetWindowsLocation(objFOE);

            // The owner is re-enabled, focused and activated so that keyboard input returns to it
            // once this window hides.
            if (objFOE.Owner != null)
            {
                objFOE.Owner.IsEnabled = true;
                objFOE.Owner.Focus(); 
                objFOE.Owner.Activate();
            }
            // The name is removed from the open-windows dictionary before hiding. Hide keeps the
            // window object and this view model alive, so the next opening reuses both with their
            // last values.
            CommonFunctions.RemoveFromWindowsDict(objFOE?.Name);
            objFOE?.Hide();

            MainWindowVM.FocusOnMainWindow();

        }

        public void BlockScripGroupsClickFOE_Click()
        {
            CommonFunctions.MessageForScripGroupBlockUnblock();
        }

        private void FOE_RefreshBtnClick()
        {
            // The global refresh flag is raised for the best-five query and lowered at the end of
            // a run that reaches that query.
            Global.UtilityLoginDetails.GETInstance.IsRefreshClickButtobOnNOE = true;
            long ScripCode = -1;
            ScripCode = FOESelectedScripCode;

            // A selection of zero or below cannot be queried. The scrip-code setter stores such
            // values when the input is unknown.
            if (ScripCode <= 0)
            {
                FOEReply = "Invalid Scrip Code - Masters does not contain Scrip Code.";
                return;
            }

            Validate_Message = string.Empty;
            // Checks that the user is logged into the scrip's segment. Any message stops the
            // refresh and is shown in the reply line.
            Validations.ValidateSegLoginForOrders1(Convert.ToString(ScripCode), ref Validate_Message, ref Message_Category);
            if (Validate_Message != string.Empty)
            {
                FOEReply = Validate_Message;
                return;
            }

            // The window's entry in the open-windows dictionary is removed and added again for the
            // current window object.
            if (objFOE != null)
            {
                CommonFunctions.RemoveFromWindowsDict(objFOE?.Name);
                CommonFunctions.AddInWindowsDict(objFOE);
            }

            // The best-five request takes an Int32 code, so the long code is narrowed here.
            // Convert.ToInt32 throws OverflowException for a value above Int32.MaxValue.
            CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(ScripCode));

            BestFiveVM.MemberQueryBF();

            Global.UtilityLoginDetails.GETInstance.IsRefreshClickButtobOnNOE = false;
        }

        public void FastBuySellWindow(Object e)
        {
            // Any parameter other than "SELL" (case-insensitive) selects the buy side, including
            // unexpected values. The side sets the caption, the background colour and BuySellFlag
            // together.
            switch (e.ToString().ToUpper())
            {
                case "SELL":
                    TxtBuyorSellBtn = Enumerations.Order.BuySellTxt.Sell.ToString();
                    FastWindowColour = "#ffd9d9";
                    BuySellFlag = Enumerations.Order.BuySellFlag.S.ToString();
                    break;

                case "BUY":
                default:
                    TxtBuyorSellBtn = Enumerations.Order.BuySellTxt.Buy.ToString();
                    FastWindowColour = "#c8e3f7";
                    BuySellFlag = Enumerations.Order.BuySellFlag.B.ToString();
                    break;
            }
            // UpdateFOEScreenData runs first: it reselects the scrip, which resets the quantity
            // and the title. Only then is the rate refreshed from the depth side that matches the
            // new BuySellFlag. The reply line is cleared last, so messages raised during the
            // refresh do not remain.
            UpdateFOEScreenData();
            UpdateRateonBuySellSelection();
            FOEReply = string.Empty;
        }

        public void SwitchtoNormalOE_Click()
        {
            // Both the stored default and the current order-entry type are switched to Normal.
            Global.UtilityOrderDetails.GETInstance.DefaultOrderEntry = Enumerations.OrderEntryWindow.Normal.ToString();
            Global.UtilityOrderDetails.GETInstance.CurrentOrderEntry = Global.UtilityOrderDetails.GETInstance.DefaultOrderEntry;

            // The normal window opens on the side that NormalOrderEntryVM already has checked.
            // With neither side checked, no window opens, and this window is hidden in either
            // case.
            if (NormalOrderEntryVM.GetInstance.BuyChecked)
                MainWindowVM.GetInstance.OrderEntryBuyWindow_Click(Enumerations.Order.BuySellTxt.Buy.ToString());
            else if (NormalOrderEntryVM.GetInstance.SellChecked)
                MainWindowVM.OrderEntrySellWindow_Click(Enumerations.Order.BuySellTxt.Sell.ToString());

            CloseWindowOnEsc();
        }

        /// <summary>
        /// confirms and closes the fast order entry window when users enters the keystroke to submit order
        /// </summary>
        /// <param name="obj"></param>
        private void ConfirmProfiledKeyStroke(object obj)
        {
            // Focus moves to the submit button on every call, even one the guard below ignores. A
            // later focus change away from the button therefore runs SubmitBtn_LostFocus.
            objFOE?.SubmitBtn.Focus();
            IsSubmitBtnFocus = true;

            string strCtrlKey = string.Empty;

            // Re-entry guard: a call that arrives while a submission is still running is dropped.
            if (!SubmitwithEnterButtonFlag)
                return;
            SubmitwithEnterButtonFlag = false;
            try
            {
                // A null parameter stands for the Enter key. Any other value is upper-cased, so
                // "ctrl" and "CTRL" both reach the CTRL branch, and an empty string falls to the
                // default branch.
                if (obj == null)
                    strCtrlKey = "ENTER";
                else
                    strCtrlKey = obj.ToString().ToUpper();

                bool SubminOrderFlag = false;

                switch (strCtrlKey)
                {
                    case "ENTER":
                        // With SubmitKey set to ENTER, the order goes straight to validation.
                        // Otherwise Enter is remembered in PrevKeyPress and the user is told to
                        // press Ctrl.
                        if (SubmitKey.ToUpper() == strCtrlKey)
                        {
                            SubminOrderFlag = true;
                            PrevKeyPress = string.Empty;
                        }
                        else
                        {
                            PrevKeyPress = strCtrlKey;
                            FOEReply = string.Empty;
                            FOEReply = "Press CTRL key to submit order";
                        }
                        break;

                    case "CTRL":
                        // Builds the combination text. After Enter this gives "ENTER+CTRL", which
                        // submits when SubmitKey has that value; Ctrl without a preceding Enter
                        // gives "+CTRL". PrevKeyPress is emptied either way, so one combination
                        // submits at most once.
                        PrevKeyPress = PrevKeyPress + "+" + strCtrlKey;
                        if (SubmitKey.ToUpper() == PrevKeyPress)
                        {
                            PrevKeyPress = string.Empty;
                            SubminOrderFlag = true;
                        }
                        else
                        {
                            PrevKeyPress = string.Empty;
                        }
                        break;

                    // Reached with an empty string from SubmitBtn_LostFocus and
                    // Fastwindow_Deactivated when a pending Enter was abandoned.
                    default:
                        FOEReply = string.Empty;
                        FOEReply = "Order is dead. Please Resend it.";
                        break;
                }

                if (SubminOrderFlag)
                {
                    // Validation and sending run inside the guarded block. Keystrokes and focus
                    // events raised while its message boxes are open are therefore dropped rather
                    // than starting a second submission.
                    ValidateFastOrderEntry();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. The finally block still reopens the guard.
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                SubmitwithEnterButtonFlag = true;
            }
        }

        public RelayCommand Window_Loaded
        {
            get
            {
                // Every command in this class is created lazily on first read and cached in the
                // fields near the end of the class, so the view always receives the same instance.
                return _Window_Loaded ?? (_Window_Loaded = new RelayCommand((e) => FastWindow_Loaded_Event(e)));
            }
        }

        private void FastWindow_Loaded_Event(object e)
        {
            // The command parameter is taken to be the window itself. The inner TextBox of each
            // editable ComboBox is the standard PART_EditableTextBox template part, which exists
            // only once the template is applied, so this work runs on Loaded.
            FastOrderEntryWindow FastorderWindow = e as FastOrderEntryWindow;
            var scripId = (TextBox)FastorderWindow.ScripIdCombo.Template.FindName("PART_EditableTextBox", FastorderWindow.ScripIdCombo);

            if (scripId != null)
            {
                // Typed scrip IDs and codes are upper-cased as they are entered. Each box commits
                // or reverts its text in editTextBox_LostKeyboardFocus.
                scripId.CharacterCasing = CharacterCasing.Upper;
                scripId.LostKeyboardFocus += editTextBox_LostKeyboardFocus;
            }
            var scripcode = (TextBox)FastorderWindow.ScripCodeCombo.Template.FindName("PART_EditableTextBox", FastorderWindow.ScripCodeCombo);

            if (scripcode != null)
            {
                scripcode.CharacterCasing = CharacterCasing.Upper;
                scripcode.LostKeyboardFocus += editTextBox_LostKeyboardFocus;
            }
        }

        /// <summary>
        /// To Find if the value in the Scrip code text box has been changed. If updated value is greater than 0 and is found in objScripMasterDictAll, a new call is made to
        /// update the selection of scrip and the selected scrip nhas been changed and populated in the Current window. Otherwise,the update occurs to the previously selected
        /// scrip code.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editTextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            TextBox txtBox = (TextBox)sender;
            string ScripID = string.Empty;
            long Scripcode = 0;
            // The name of the TextBox's TemplatedParent tells which ComboBox the focus left.
            if (((FrameworkElement)((System.Windows.Controls.TextBox)sender).TemplatedParent).Name == "ScripIdCombo")
            {
                ScripID = txtBox.Text;
                Scripcode = CommonFunctions.GetScripCodeFromScripID(ScripID);
                // Only a typed ID that differs from the current selection is examined.
                if (ScripID != FOESelectedScripId)
                {
                    // A typed ID is accepted only when the ID map knows it, its scrip's group is
                    // not blocked and its code is not in TempBlockList. Assigning
                    // FOESelectedScripId then drives the code setter and the whole screen refresh.
                    if (MasterSharedMemory.objScripMasterDictMap.ContainsKey(ScripID) && !CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[Scripcode].GroupName) && !MasterSharedMemory.TempBlockList.Contains(Scripcode))
                    {
                        FOESelectedScripId = ScripID;
                    }
                    else
                    {
                        // Otherwise the box reverts to the ID of the current code while that scrip
                        // is still allowed, or to an empty string when it is not.
                        Scripcode = FOESelectedScripCode;
                        if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(Scripcode) && !CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[Scripcode].GroupName) && !MasterSharedMemory.TempBlockList.Contains(Scripcode))
                            ScripID = MasterSharedMemory.objScripMasterDictAll[Scripcode].ScripId;
                        else
                            ScripID = "";
                    }
                    if (ScripID != FOESelectedScripId)
                        FOESelectedScripId = ScripID;
                    // The text box is rewritten in every case, so it shows the accepted or the
                    // reverted ID.
                    txtBox.Text = ScripID;
                }
            }
            else if (((FrameworkElement)((System.Windows.Controls.TextBox)sender).TemplatedParent).Name == "ScripCodeCombo")
            {
                int value;
                // TryParse leaves 0 for empty text, for non-digits and for values past Int32
                // range. Zero counts as no entry, and the current selection is used instead.
                // Example: "ABC" parses to 0, so the code shown before is restored.
                Int32.TryParse(txtBox.Text, out value);
                if (value != 0)
                {
                    Scripcode = Convert.ToInt64(txtBox.Text);
                }
                else
                {
                    ScripID = FOESelectedScripId;
                    Scripcode = FOESelectedScripCode;
                    if (MasterSharedMemory.objScripMasterDictMap.ContainsKey(ScripID) && !CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[Scripcode].GroupName) && !MasterSharedMemory.TempBlockList.Contains(Scripcode))
                        Scripcode = MasterSharedMemory.objScripMasterDictMap[ScripID];
                }
                // Nothing changes when the text already equals the selected code. A differing code
                // is selected only if the master knows it and it is not blocked; otherwise the
                // current selection stays. The box then shows that value, or empty text when it is
                // 0.
                if (txtBox.Text != FOESelectedScripCode.ToString())
                {
                    if (Scripcode != FOESelectedScripCode)
                    {
                        if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(Scripcode) && !CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[Scripcode].GroupName) && !MasterSharedMemory.TempBlockList.Contains(Scripcode))
                            FOESelectedScripCode = Scripcode;
                        else
                            Scripcode = FOESelectedScripCode;
                    }
                    if (Scripcode == 0)
                        txtBox.Text = "";
                    else
                        txtBox.Text = Scripcode.ToString();
                }
            }
            // Marking the event handled stops the routed focus event from bubbling further up the
            // element tree.
            e.Handled = true;
        }
        #endregion

        #region PopulateMethods

        /// <summary>
        /// It takes data from ScripMasterMemory and populates Symbol List
        /// </summary>
        private void PopulateScripId()
        {
            // The list starts empty, so the binding receives an empty list when the master
            // dictionary is missing or empty.
            FOEScripIdList = new List<string>();
            if (MasterSharedMemory.objScripMasterDictAll != null && MasterSharedMemory.objScripMasterDictAll.Count > 0)
            {
                // Scrips whose GroupName is in CommonFunctions.ScripBlockLst are left out.
                FOEScripIdList = (from ScripMasterAll ScripReceivedObj in MasterSharedMemory.objScripMasterDictAll.Values.Cast<ScripMasterAll>()
                                  where !CommonFunctions.ScripBlockLst.Contains(ScripReceivedObj.GroupName)
                                  select ScripReceivedObj.ScripId).ToList<string>();
                // With Scrip4L6LBlock on, the ID of every code in TempBlockList is also removed.
                // TempBlockList is whatever PopulateScripCode last built.
                if (CommonFunctions.Scrip4L6LBlock)
                {
                    // The reverse lookup uses ZALVITRO and the static Segment field, which nothing in
                    // this class assigns.
                    foreach (long p in MasterSharedMemory.TempBlockList)
                    {
                        string ScripId = (CommonFunctions.GetScripId(p, Enumerations.Exchange.ZALVITRO, Segment));
                        if (FOEScripIdList.Contains(ScripId))
                        {
                            FOEScripIdList.Remove(ScripId);
                        }
                    }
                }


                // Selecting the first ID runs the FOESelectedScripId setter, which maps the ID to
                // its code and selects that code as well.
                if (FOEScripIdList.Count() > 0)
                    FOESelectedScripId = FOEScripIdList[0];
            }
        }
        /// <summary>
        /// It takes data from ScripMasterMemory and populates ScripCode List
        /// </summary>
        private void PopulateScripCode()
        {
            FOEScripCodeList = new List<long>();
            if (MasterSharedMemory.objScripMasterDictAll != null && MasterSharedMemory.objScripMasterDictAll.Count > 0)
            {
                FOEScripCodeList = (from ScripMasterAll ScripReceivedObj in MasterSharedMemory.objScripMasterDictAll.Values.Cast<ScripMasterAll>()
                                    where !CommonFunctions.ScripBlockLst.Contains(ScripReceivedObj.GroupName)
                                    select ScripReceivedObj.ScripCode).ToList();
                if (CommonFunctions.Scrip4L6LBlock)
                {
                    // Rebuilds the shared TempBlockList from every master scrip whose code lies
                    // from 400000 to 499998 or from 600000 to 699998, whatever its group; the
                    // upper bounds are strict. Example: 400000 is listed and 499999 is not.
                    MasterSharedMemory.TempBlockList = (from ScripMasterAll ScripReceivedObj in MasterSharedMemory.objScripMasterDictAll.Values.Cast<ScripMasterAll>()
                                                        where ((ScripReceivedObj.ScripCode >= 400000 && ScripReceivedObj.ScripCode < 499999) || (ScripReceivedObj.ScripCode >= 600000 && ScripReceivedObj.ScripCode < 699999))
                                                        select ScripReceivedObj.ScripCode).ToList();

                    // Each code in TempBlockList is then removed from the code list.
                    foreach (long j in MasterSharedMemory.TempBlockList)
                    {
                        if (FOEScripCodeList.Contains(j))
                        {
                            FOEScripCodeList.Remove(j);
                        }
                    }
                }


                // Selecting the first code runs the FOESelectedScripCode setter, which loads the
                // lot, title, net position and rate for it.
                if (FOEScripCodeList.Count() > 0)
                    FOESelectedScripCode = FOEScripCodeList[0];
            }
        }
        /// <summary>
        /// It takes data from SymbolMemory and populates Retention Types
        /// </summary>
        private void PopulateRetentionTypes()
        {
            // The retention choices are fixed: EOS, EOD and IOC, in that order.
            RetType = new List<string>();
            RetTypeSelected = Global.UtilityOrderDetails.GETInstance.SelectedRententionType;

            if (RetTypeSelected == null)
                RetTypeSelected = Enumerations.Order.RetType.EOD.ToString();

            RetType.Add(Enumerations.Order.RetType.EOS.ToString());
            RetType.Add(Enumerations.Order.RetType.EOD.ToString());
            RetType.Add(Enumerations.Order.RetType.IOC.ToString());

            // The final selection is DefaultRetention when the profile has one, and otherwise the
            // first entry, EOS.
            if (RetType.Count > 0)
            {
                if (string.IsNullOrEmpty(DefaultRetention))
                    RetTypeSelected = RetType[0];
                else
                    RetTypeSelected = DefaultRetention;
            }
        }

        #endregion PopulateMethods

        /// <summary>
        /// Function for change in Fast Order Entry. (On Change of Symbol or Series)
        /// Refresh the values like Touchline, Best Five, updated list of scripcode and scripid changes
        /// </summary>
        /// <param name="ScripCode">Scrip Code</param>
        public void ChangeFastOrderEntry(long ScripCode)
        {
            // A code absent from the master dictionary is ignored, and every field keeps its
            // value.
            if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(ScripCode))
            {
                var segno = MasterSharedMemory.objScripMasterDictAll[ScripCode].segmentNo;
                // The square-off entry points later read FOESelectedSegName to decide how the
                // client is looked up.
                FOESelectedSegName = CommonFunctions.GetSegmentID(ScripCode);

                if (FromRet_SqOff == true)
                {
                    QtyMultiplier=1;
                }
                else
                    PopulateSegmentwiseInfo();
               
                // The default quantity is lot × multiplier. Example: lot 75 with multiplier 2
                // gives 150. It goes through the TotalQty setter, which lot-aligns the value and
                // recomputes the revealed quantity. Return and square-off keep their quantity.
                if (FromRet_SqOff == false)
                    TotalQty = Convert.ToString(MasterSharedMemory.objScripMasterDictAll[ScripCode].MarketLot * QtyMultiplier);

                // Code and ID are assigned only when they differ, which ends the setter cascade.
                // The ID setter maps back to this same code, and the code setter only sends a
                // notification for an unchanged value.
                if (FOESelectedScripCode != ScripCode)
                    FOESelectedScripCode = ScripCode;
                var scripID = MasterSharedMemory.objScripMasterDictAll[ScripCode].ScripId;
                if (FOESelectedScripId != scripID)
                    FOESelectedScripId = scripID;
            }
        }

        /// <summary>
        /// Function is used for Populating Multifier and Scrip Selected wise Default values. 
        /// </summary>
        private void PopulateSegmentwiseInfo()
        {
            // Reads FOESelectedScripCode, not the code that ChangeFastOrderEntry received, so
            // callers select the code before this runs. Client name, type and CP code are reset to
            // the profile defaults on every call.
            var segment = CommonFunctions.GetSegmentFromScripCode(FOESelectedScripCode);

            ClientName = DefaultClientId;
            ClientType = DefaultClientType;
            CPCode = DefaultCPCode;

            // Segments 2, 3 and 4 record the code in GlobalScripSelectedCodeDerv, and segments 1,
            // 5 and 7 record it in GlobalScripSelectedCode. Segment 5 reuses the commodity default
            // quantity, and segment 7 also swaps in the separate default client ID.
            switch (segment)
            {
                case 1: //Equity
                    QtyMultiplier = Convert.ToInt32(DefaultQty_EQT);
                    Global.UtilityOrderDetails.GETInstance.GlobalScripSelectedCode = FOESelectedScripCode;

                    break;

                case 2: //Derivatives
                    QtyMultiplier = Convert.ToInt32(DefaultQty_DERV);
                    Global.UtilityOrderDetails.GETInstance.GlobalScripSelectedCodeDerv = FOESelectedScripCode;
                    break;

                case 3: //Currency
                    QtyMultiplier = Convert.ToInt32(DefaultQty_CUR);
                    Global.UtilityOrderDetails.GETInstance.GlobalScripSelectedCodeDerv = FOESelectedScripCode;
                    break;

                case 4: // Commodity
                    Global.UtilityOrderDetails.GETInstance.GlobalScripSelectedCodeDerv = FOESelectedScripCode;
                    QtyMultiplier = Convert.ToInt32(DefaultQty_COM);
                    break;

                case 5: // eGR
                    Global.UtilityOrderDetails.GETInstance.GlobalScripSelectedCode = FOESelectedScripCode;
                    QtyMultiplier = Convert.ToInt32(DefaultQty_COM);
                    break;

                case 7: //NSE Equity
                    Global.UtilityOrderDetails.GETInstance.GlobalScripSelectedCode = FOESelectedScripCode;
                    ClientName = DefaultClientId_NSE;
                    QtyMultiplier = Convert.ToInt32(DefaultQty_NSE);
                    break;
            }

            // Convert.ToInt32 turns a null profile string into 0, and zero is raised to 1 so the
            // default quantity is at least one lot. A segment number not listed keeps the previous
            // multiplier.
            if (QtyMultiplier == 0)
                QtyMultiplier = 1;
        }

        /// <summary>
        /// Function updates Fast Order Entry Title
        /// </summary>
        public void UpdateFastOrderEntryTitle()
        {
            //1. Initialization.
            string Heading = "Fast Order Entry -";
            string Underscore = " ";
            string SegmentName = string.Empty;
            string limitValue = string.Empty;
            string optionalValue = string.Empty;
            string HeaderValue = string.Empty;
            string AssetOrSpot = string.Empty;
            FOEHeader = string.Empty;
            // This local Segment hides the static field of the same name.
            var Segment = CommonFunctions.GetSegmentFromScripCode(FOESelectedScripCode);
            switch (Segment)
            {
                case 1:
                    #region Equity

                    SegmentName = Enumerations.Order.shortScripSegment.EQX.ToString();
                    // Limit.g_Limit is indexed by segment: 0 for equity, 1 for derivatives, 2 for
                    // currency, and 3 for both commodity and eGR. Segment 7 shows no limit.
                    if (Limit.g_Limit != null && Limit.g_Limit.Length != 0)
                        limitValue = CommonFunctions.FOE_GetTraderLimit(Limit.g_Limit[0], limitValue, true);

                    // Equity shows the CP code followed by the scrip's group.
                    optionalValue = CPCode + Underscore + MasterSharedMemory.objScripMasterDictAll[FOESelectedScripCode].GroupName;

                    #endregion Equity

                    break;

                case 2:
                    #region Derivatives

                    SegmentName = Enumerations.Order.shortScripSegment.EDX.ToString();
                    if (Limit.g_Limit != null && Limit.g_Limit.Length != 0)
                        limitValue = CommonFunctions.FOE_GetTraderLimit(Limit.g_Limit[1], limitValue, true);

                    string expiry = MasterSharedMemory.objScripMasterDictAll[FOESelectedScripCode].ExpiryDate;

                    // Expiry dates are stored as yyyyMMdd and shown as dd-MM-yyyy. ParseExact
                    // throws FormatException for any other stored text.
                    string ExpiryDate = DateTime.ParseExact(expiry, "yyyyMMdd", CultureInfo.InvariantCulture)
                                            .ToString("dd-MM-yyyy");
                    // GetAssetOrSpotPrice fills LTPstr. A blank value adds nothing; otherwise " /
                    // " and the price follow the expiry.
                    GetAssetOrSpotPrice(Segment);
                    if (string.IsNullOrEmpty(LTPstr) || string.IsNullOrWhiteSpace(LTPstr))
                        AssetOrSpot = string.Empty;
                    else
                        AssetOrSpot = " / " + LTPstr;

                    optionalValue = CPCode + Underscore + ExpiryDate + AssetOrSpot;

                    #endregion Derivatives

                    break;

                case 3:
                    #region Currency

                    SegmentName = Enumerations.Order.shortScripSegment.CDX.ToString();
                    if (Limit.g_Limit != null && Limit.g_Limit.Length != 0)
                        limitValue = CommonFunctions.FOE_GetTraderLimit(Limit.g_Limit[2], limitValue, true);

                    string expiryDateStr = MasterSharedMemory.objScripMasterDictAll[FOESelectedScripCode].ExpiryDate;

                    string expiryDateGMT = DateTime.ParseExact(expiryDateStr, "yyyyMMdd", CultureInfo.InvariantCulture)
                                                   .ToString("dd-MM-yyyy");
                    GetAssetOrSpotPrice(Segment);
                    if (string.IsNullOrEmpty(LTPstr) || string.IsNullOrWhiteSpace(LTPstr))
                        AssetOrSpot = string.Empty;
                    else
                        AssetOrSpot = " / " + LTPstr;

                    optionalValue = CPCode + Underscore + expiryDateGMT + AssetOrSpot;

                    #endregion Currency

                    break;

                case 4:
                    #region Commodity

                    SegmentName = Enumerations.Order.shortScripSegment.COM.ToString();
                    if (Limit.g_Limit != null && Limit.g_Limit.Length != 0)
                        limitValue = CommonFunctions.FOE_GetTraderLimit(Limit.g_Limit[3], limitValue, true);

                    GetAssetOrSpotPrice(Segment);
                    if (string.IsNullOrEmpty(LTPstr) || string.IsNullOrWhiteSpace(LTPstr))
                        AssetOrSpot = string.Empty;
                    else
                        AssetOrSpot = " / " + LTPstr;
                    optionalValue = CPCode + AssetOrSpot;

                    #endregion Commodity

                    break;

                case 5:
                    #region eGR

                    SegmentName = Enumerations.Order.shortScripSegment.EGR.ToString();
                    if (Limit.g_Limit != null && Limit.g_Limit.Length != 0)
                        limitValue = CommonFunctions.FOE_GetTraderLimit(Limit.g_Limit[3], limitValue, true);

                    optionalValue = CPCode + Underscore + MasterSharedMemory.objScripMasterDictAll[FOESelectedScripCode].GroupName;

                    #endregion eGR

                    break;

                case 7:
                    #region NSEEquity

                    SegmentName = Enumerations.Order.shortScripSegment.NEQUITY.ToString();
                    optionalValue = MasterSharedMemory.objScripMasterDictAll[FOESelectedScripCode].GroupName;

                    #endregion NSEEquity

                    break;
            }

            // The title joins the heading, segment, limit, client name, "/", client type and the
            // segment-specific part with single spaces. An unknown segment leaves the segment,
            // limit and last part empty.
            HeaderValue = Heading + Underscore + SegmentName + Underscore + limitValue + Underscore + ClientName + Underscore + "/" + Underscore + ClientType + Underscore + optionalValue;
            FOEHeader = HeaderValue;
        }

        /// <summary>
        /// Function updates Net Position InFast Order Window and shows warning if valid
        /// </summary>
        public void FOENetPositionByScripCode()
        {

            long scripcode = FOESelectedScripCode;
            if (MemoryManager.ScripNetPosConDict.ContainsKey(scripcode))
            {
                // A zero net quantity shows the default text, just as a missing entry does.
                if (MemoryManager.ScripNetPosConDict[scripcode].NetQty == 0)
                {
                    FOENetPos_NetQty = string.Empty;
                    FOENetPos_NetValue = string.Empty;
                    FOENetPosition = DefaultNetPostxt;
                }
                else
                {
                    var QuntityMultiplier = MasterSharedMemory.objScripMasterDictAll[scripcode].QuantityMultiplier;
                    int Precision = MasterSharedMemory.objScripMasterDictAll[scripcode].Precision;

                    FOENetPos_NetQty = MemoryManager.ScripNetPosConDict[scripcode].NetQty.ToString();
                    double ntvalue = (MemoryManager.ScripNetPosConDict[scripcode].NetValue_d / (MemoryManager.ScripNetPosConDict[scripcode].NetQty * QuntityMultiplier * CommonFunctions.GetTradableLotValue(scripcode)));

                    // Scrips with precision 4 show four decimals; all others show two.
                    if (Precision == 4)
                        FOENetPos_NetValue = string.Format("{0:0.0000}", (ntvalue / Math.Pow(10, Precision)));
                    else
                        FOENetPos_NetValue = string.Format("{0:0.00}", (ntvalue / Math.Pow(10, Precision)));

                    FOENetPosition = "NetPos: " + FOENetPos_NetQty + "@" + FOENetPos_NetValue;

                }
            }
            else
            {
                FOENetPos_NetQty = string.Empty;
                FOENetPos_NetValue = string.Empty;
                FOENetPosition = DefaultNetPostxt;
            }
        }

        /// <summary>
        /// Function is called when user blocks a particulqr group of scrip in "Block/Unblock Scrip" menu in Menu Window
        /// </summary>
        public void BlockUnBlockGroupForFOE()
        {
            // The ID list is filtered before PopulateScripCode rebuilds TempBlockList, so it uses
            // TempBlockList as it stood before this call. Both lists then select their first
            // entry, and ChangeFastOrderEntry resets the quantity for that scrip.
            PopulateScripId();
            PopulateScripCode();

            if (FOEScripCodeList != null && FOEScripCodeList.Count > 0)
                ChangeFastOrderEntry(FOEScripCodeList[0]);
        }

        /// <summary>
        /// It has all the common funtion that is to be called on UI Load and when user clicks buy or sell button.
        /// </summary>
        public void UpdateFOEScreenData()
        {
            // The order matters. ChangeFastOrderEntry resets the quantity and segment defaults, or
            // keeps them while FromRet_SqOff is set; the title then reads the new ClientName and
            // CPCode; and the broadcast subscription for the selected code is made before the net
            // position is read.
            ChangeFastOrderEntry(FOESelectedScripCode);
            UpdateFastOrderEntryTitle();
            NormalOrderEntryVM.GetInstance.SubscribetoBcastMemory((int)FOESelectedScripCode);
            FOENetPositionByScripCode();
            // Retention is reset on every refresh to the profile default, or to the first list
            // entry when there is none. RetType must already have been filled by
            // PopulateRetentionTypes.
            if (!string.IsNullOrEmpty(DefaultRetention))
                RetTypeSelected = DefaultRetention;
            else
                RetTypeSelected = RetType[0];

            // SetTabindex runs last, so focus lands on the profiled field after every bound value
            // is in place.
            SetTabindex();
        }
        private void UpdateRateonBuySellSelection()
        {
            if (FOESelectedScripCode <= 0)
            {
                FOEReply = "Invalid Scrip Code - Masters does not contain Scrip Code.";
                return;
            }
            BroadcastReceiver.ScripDetails ScripDetailsFromBroadcast = new BroadcastReceiver.ScripDetails();
            if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(FOESelectedScripCode))
            {
                int Precision = MasterSharedMemory.objScripMasterDictAll[(long)Convert.ToInt32(FOESelectedScripCode)].Precision;
                // Depth is read from the broadcast dictionary. A scrip with no entry yet gets an
                // empty ScripDetails, which leaves Rate empty.
                ScripDetailsFromBroadcast = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == FOESelectedScripCode).Select(x => x.Value).FirstOrDefault() == null ? new BroadcastReceiver.ScripDetails() : BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == FOESelectedScripCode).Select(x => x.Value).FirstOrDefault();

                CommonFrontEnd.Model.ScripDetails ScripData = new CommonFrontEnd.Model.ScripDetails();
                ScripData = MainWindowVM.UpdateScripDataFromMemory(ScripDetailsFromBroadcast);
                if (ScripData != null)
                {
                    int format = 0;
                    int RateAppend = 0;
                    Rate = string.Empty;
                    var Segmenti = CommonFunctions.GetSegmentFromScripCode(FOESelectedScripCode);
                    // Currency rates (segment 3) use four decimals.
                    if (Segmenti == 3)
                        format = 1;

                    if (ScripData.listBestFive != null && ScripData.listBestFive.Count() > 0)
                    {
                        // A buy order takes the best sell rate, and a sell order the best buy
                        // rate, from the first depth level.
                        if (BuySellFlag == Enumerations.Order.BuySellFlag.B.ToString())
                        {
                            if (ScripData.listBestFive[0].SellRateL != 0)
                            {
                                RateAppend = ScripData.listBestFive[0].SellRateL;
                            }
                            else if (Segmenti == 4)
                            {
                                if (ScripData.listBestFive[0].SellRateL == 0 && ScripData.listBestFive[0].SellQtyL > 0)
                                {
                                    RateAppend = ScripData.listBestFive[0].SellRateL;
                                    format = 2;
                                }
                            }
                        }
                        else if (BuySellFlag == Enumerations.Order.BuySellFlag.S.ToString())
                        {
                            if (ScripData.listBestFive[0].BuyRateL != 0)
                            {
                                RateAppend = ScripData.listBestFive[0].BuyRateL;
                            }
                            else if (Segmenti == 4)
                            {
                                if (ScripData.listBestFive[0].BuyRateL == 0 && ScripData.listBestFive[0].BuyRateL > 0)
                                {
                                    RateAppend = ScripData.listBestFive[0].BuyRateL;
                                    format = 2;
                                }
                            }
                        }
                    }
                  

                    // Rates are integers scaled by 10^Precision. Example: 245050 with precision 2
                    // gives "2450.50", and in segment 3 the value 7412500 with precision 4 gives
                    // "741.2500".
                    switch (format)
                    {
                        case 0:
                            Rate = string.Format("{0:0.00}", ((RateAppend) / Math.Pow(10, Precision)));
                            break;

                        case 1:
                            Rate = string.Format("{0:0.0000}", ((RateAppend) / Math.Pow(10, Precision)));
                            break;

                        case 2:
                            Rate = string.Format("{0:0.00}", (RateAppend));
                            break;

                        default:
                            Rate = string.Empty;
                            break;
                    }
                    // A zero rate leaves the field empty. ValidateFastOrderEntry treats an empty
                    // rate as scenario 1.
                    if (RateAppend == 0)
                        Rate = string.Empty;
                }
            }

        }
        /// <summary>
        /// Sets Tab Index for Fast Order Window
        /// </summary>
        private void SetTabindex()
        {
            if (objFOE == null)
                return;            
            // The profiled field gets tab index 1, and the others follow in a fixed cycle: scrip
            // ID, scrip code, quantity, rate, revealed quantity, retention, buy/sell button.
            // Example: ORDERQTY gives quantity 1, rate 2, revealed quantity 3, retention 4, button
            // 5, scrip ID 6 and scrip code 7. DefaultFocus must not be null, because ToUpper is
            // called on it.
            switch (DefaultFocus.ToUpper())
            {
                case "SCRIPID":
                    ScripIdTab = 1;
                    ScripCodeTab = 2;
                    TotQtyTab = 3;
                    RateTab = 4;
                    RevQtyTab = 5;
                    RetentionTab = 6;
                    BuySellBtnTab = 7;
                    objFOE.ScripIdCombo.Focus();
                    IsScripIdFocus = true;
                    break;

                case "SCRIPCODE":
                    ScripCodeTab = 1;
                    TotQtyTab = 2;
                    RateTab = 3;
                    RevQtyTab = 4;
                    RetentionTab = 5;
                    BuySellBtnTab = 6;
                    ScripIdTab = 7;
                    objFOE.ScripCodeCombo.Focus();
                    IsScripCodeFocus = true;
                    break;

                case "ORDERQTY":
                    TotQtyTab = 1;
                    RateTab = 2;
                    RevQtyTab = 3;
                    RetentionTab = 4;
                    BuySellBtnTab = 5;
                    ScripIdTab = 6;
                    ScripCodeTab = 7;
                    // The whole quantity is selected, so typing replaces it.
                    objFOE.FOETotQty.SelectionStart = 0;
                    objFOE.FOETotQty.SelectionLength = objFOE.FOETotQty.Text.Length;
                    objFOE.FOETotQty.Focus();
                    IsQtyFocus = true;
                    break;

                case "RATE":
                    RateTab = 1;
                    RevQtyTab = 2;
                    RetentionTab = 3;
                    BuySellBtnTab = 4;
                    ScripIdTab = 5;
                    ScripCodeTab = 6;
                    TotQtyTab = 7;
                    objFOE.FOERate.Focus();
                    IsRateFocus = true;
                    break;
            }
            if (objFOE != null)
            {
                // Local tab navigation makes Tab follow these TabIndex values inside the window.
                KeyboardNavigation.SetTabNavigation(objFOE, KeyboardNavigationMode.Local);
            }
        }

        /// <summary>
        /// Function to Call order entry Validations and Model Creation Methods
        /// </summary>
        private void ValidateFastOrderEntry()
        {
            try
            {
                string ScripId = string.Empty;
                string scripCode = string.Empty;
                long ScripCodeLong = 0;
                string TotQty = string.Empty;
                string RevQty = string.Empty;
                string Rat = string.Empty;
                string validType = string.Empty;
                string validOrdType = string.Empty;

                Validate_Message = string.Empty;
                Message_Category = string.Empty;
                OrderModel orderModel;
                orderModel = new OrderModel();
                FOEReply = string.Empty;
                int scenario = 0;

                string buySellType = string.Empty;
                string orderstatus = string.Empty;
                bool GTC = false;
                bool GTD = false;
                string OrdService = Enumerations.Order.Modes.A.ToString();

                #region Validation Methods

                // Trimmed copies of the bound fields are taken once, so every check below sees the
                // same values.
                ScripId = FOESelectedScripId?.TrimStart().TrimEnd();
                ScripCodeLong = FOESelectedScripCode;
                scripCode = Convert.ToString(ScripCodeLong);
                TotQty = TotalQty;
                RevQty = RevealedQty;
                Rat = Rate;
                validType = RetTypeSelected?.TrimStart().TrimEnd();
                // segment holds the segment name. NEquity marks a BOW order, which gets its own
                // client, retention and settlement checks and is sent through ProcessBOWRequest.
                var segment = CommonFunctions.GetSegmentID(ScripCodeLong);
                if (segment == Enumerations.Order.ScripSegment.NEquity.ToString())
                {
                    orderModel.IsBOWOrder = true;
                }
                //Populate Order Type

                if (string.IsNullOrEmpty(Rat) || Rat == "/" || Rat.ToUpper() == ConstantMessages.ORDER_TYPE_PF_CONV)
                {
                    scenario = 1;
                    Rate = ConstantMessages.ORDER_TYPE_PF_CONV;
                    Rat = "";
                }

                // An empty rate, "/" or the ORDER_TYPE_PF_CONV text selects scenario 1. In that
                // case the rate box shows that text, an empty rate goes into the order, and order
                // type G with the GTC flag is used. Any other rate makes a limit order of type L.
                if (scenario == 1)
                {
                    GTC = true;
                    validOrdType = Enumerations.OrderTypeList.G.ToString();
                }
                else if (scenario == 0)
                {
                    validOrdType = Enumerations.OrderTypeList.L.ToString();
                }

                //Populate Buy/Sell
                buySellType = BuySellFlag;

                #endregion Validation Methods

                #region Scrip Code Validation

                // The checks run in a fixed order: scrip code, scrip ID, segment login, code
                // against ID, buy/sell, quantity, revealed quantity, then the price or market
                // checks, retention, client ID, client type and CP code. The first check that
                // leaves a message stops the submission, and its text is shown in the reply line.
                Validations.ValidateScripCode1(scripCode, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                #endregion Scrip Code Valdiation

                #region Scrip ID Validation

                Validate_Message = string.Empty;
                Validations.ValidateScripID1(ScripId, ref Validate_Message, ref Message_Category);

                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                #endregion Scrip ID Validation

                #region Order Window Validation

                Validate_Message = string.Empty;
                Validations.ValidateSegLoginForOrders1(scripCode, ref Validate_Message, ref Message_Category, orderModel.IsBOWOrder);

                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                #endregion Order Window Validation

                #region Scrip Code Vs Scrip ID Validation

                Validate_Message = string.Empty;
                Validations.ValidateScodeVsScripId1(scripCode, ScripId, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                #endregion Scrip Code Vs Scrip ID Validation

                #region Buy/Sell Field Validation

                Validate_Message = string.Empty;
                Validations.ValidateBuySellField1(buySellType, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                #endregion Buy/Sell Field Validation

                #region Quantity Validation

                Validate_Message = string.Empty;
                Validations.ValidateQuantity1(scripCode, TotQty, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                #endregion Quantity Validation

                #region Revealed Quantity Validation

                Validate_Message = string.Empty;
                Validations.VaildateRevealQuantity1(scripCode, RevQty, TotQty, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                #endregion Revealed Quantity Validation

                #region MKT Order Validation

                // Scenario 1 only. A scrip whose strategy ID is not -1 first has its order type
                // checked for strategies; then the profiled market protection and the price
                // against the market picture are checked.
                if (scenario == 1)
                {
                    if (MasterSharedMemory.objScripMasterDictAll[ScripCodeLong].statergyID != -1)
                    {
                        Validate_Message = string.Empty;
                        Validations.ValidateOrderTypeforStatergy(validOrdType, ref Validate_Message, ref Message_Category);
                        if (Validate_Message != string.Empty)
                        {
                            FOEReply = Validate_Message;
                            return;
                        }
                    }

                    Validate_Message = string.Empty;
                    Validations.ValidateMarketProtectionPercentageUI(scripCode, DefaultMktProt, ref Validate_Message, ref Message_Category);
                    if (Validate_Message != string.Empty)
                    {
                        FOEReply = Validate_Message;
                        return;
                    }
                    Validate_Message = string.Empty;
                    Validations.ValidatePriceAdditionalMarketpicture(scripCode, segment, buySellType, OrdService, Rat, validOrdType, ref Validate_Message, ref Message_Category);
                    if (Validate_Message != string.Empty)
                    {
                        FOEReply = Validate_Message;
                        return;
                    }
                }

                #endregion MKT Order Validation

                #region LIMIT Order Validation

                if (scenario == 0)
                {
                    Validate_Message = string.Empty;
                    // Limit orders validate Rate itself, which is the same text the user sees.
                    Validations.ValidatePrice1(scripCode, Rate, ref Validate_Message, ref Message_Category, 'R');
                    if (Validate_Message != string.Empty)
                    {
                        FOEReply = Validate_Message;
                        return;
                    }
                }

                #endregion LIMIT Order Validation

                #region Retention Validation

                Validate_Message = string.Empty;
                // For BOW orders, the segment name goes into ValidateRetention1 through
                // Validate_Message, so the message is not empty going into that call. A message
                // still present afterwards stops the submission.
                if (orderModel.IsBOWOrder)
                    Validate_Message = Enumerations.Order.ScripSegment.NEquity.ToString();
                Validations.ValidateRetention1(validOrdType, validType, ref Validate_Message, ref Message_Category, 'N');
                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                #endregion Retention Validation

                #region Client ID Validation

                Validate_Message = string.Empty;
                Validations.ValidateClientID1(ClientName, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                if (orderModel.IsBOWOrder)
                {
                    Validate_Message = string.Empty;
                    Validations.ValidateBOWClientId(ClientName, ref Validate_Message, ref Message_Category);
                    if (Validate_Message != string.Empty)
                    {
                        FOEReply = Validate_Message;
                        return;
                    }
                }

                #endregion Client ID Validation

                #region Client Type Validation

                Validate_Message = string.Empty;
                Validations.ValidateClientType1(ClientType, ClientName, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }

                #endregion Client Type Validation

                #region CP Code Validation

                Validate_Message = string.Empty;
                string TempCPClient = ClientType;
                string TempCPPart = CPCode;
                // ValidateCPCode1 may rewrite the client type and CP code through the ref copies.
                // A message starting "With rationalisation" does not reach the reply line: the
                // order continues when the call returned true and stops silently otherwise. Any
                // other message stops the order and is shown.
                bool CPCheckStatus = Validations.ValidateCPCode1(scripCode, ref TempCPClient, validOrdType, ref TempCPPart, ref Validate_Message, ref Message_Category, "NOE");
                if (Validate_Message != string.Empty)
                {
                    if (Validate_Message.StartsWith("With rationalisation"))
                    {
                        if (CPCheckStatus)
                        {
                            FOEReply = string.Empty;
                        }
                        else
                        {
                            FOEReply = string.Empty;
                            return;
                        }
                    }
                    else
                    {
                        FOEReply = Validate_Message;
                        return;
                    }
                }
                // The possibly adjusted values are written back to the bound properties before the
                // order model is built.
                ClientType = TempCPClient;
                CPCode = TempCPPart;
                #endregion CP Code Validation

                #region Order Type Selection Checkers for Non Equity Derivatives

                Validate_Message = string.Empty;
                Validations.ValidateOrderType1(validOrdType, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    FOEReply = Validate_Message;
                    return;
                }
                // A failed CPcodecheck ends the submission without writing a reply.
                bool CPChecker = CommonFunctions.CPcodecheck(ClientType, CPCode, segment, ClientName);
                if (!CPChecker)
                {
                    return;
                }
                #endregion Order Type Selection Checkers for Non Equity Derivatives

                #region Trader Entitlement Validation
                if (orderModel.IsBOWOrder)
                {
                    bool ValidationForBOW = false;
                    // BOW orders also need CheckForTradetoTradesettlement to pass.
                    ValidationForBOW = NormalOrderEntryVM.GetInstance.CheckForTradetoTradesettlement(ScripCodeLong);
                    if (!ValidationForBOW)
                        return;
                }
                #endregion Trader Entitlement Validation

                // ScreenId is set before ModelCreation fills the rest of the model through the ref
                // parameter. PendingDisplayQuantity is then taken from TotalQty.
                orderModel.ScreenId = (int)Enumerations.Screenid.FOESCREENID;
                CommonFunctions.ModelCreation(scripCode, ScripId, segment, buySellType, TotQty, RevQty, Rat, orderstatus,
                    ClientType, ClientName, validOrdType, validType, CPCode, GTC, GTD, DefaultMktProt, OrdService, ref orderModel);
                orderModel.PendingDisplayQuantity = Convert.ToInt32(TotalQty);

                #region Business Validations

                Validate_Message = string.Empty;
                FOEReply = string.Empty;

                #region Client Type Business Validation

                // Only a WARNING category leads to a yes/no prompt here. A message of any other
                // category does not stop the order at this step.
                Validations.ValidateClientTypeBussinessValidation(scripCode, ClientType, ClientName, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    if (Message_Category == "WARNING")
                    {
                        Validate_Message += " \nDo you wish to continue?";
                        MessageBoxResult ok = MessageBox.Show(Validate_Message, "Warning Message", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                        if (MessageBoxResult.No == ok)
                            return;
                    }
                }

                #endregion Client Type Business Validation

                // The entitlement, ASM/GSM and order-setting checks apply only to orders that are
                // not BOW. The ASM/GSM check runs only for the Equity segment, and when it fails
                // this method returns without writing a reply.
                if (!orderModel.IsBOWOrder)
                {
                    #region Trader Entitlement Checkers

                    Validate_Message = string.Empty;
                    bool Values = Validations.TraderEntitlementValidations(orderModel, ref Validate_Message, "FastOE");
                    if (!Values)
                    {
                        FOEReply = Validate_Message;
                        return;
                    }

                    #endregion Trader Entitlement Checkers

                    #region ASM GSM CHECKER

                    if (orderModel?.Segment == "Equity")
                    {
                        bool Asmvalidation = Validations.ValidateASMGSM1(orderModel.ScripCode, orderModel.Segment, "FOE"
                            , ref Message_Category);
                        if (!Asmvalidation)
                        {
                            return;
                        }
                    }

                    #endregion ASM GSM CHECKER
                }

                #region Order Settings validation

                if (!orderModel.IsBOWOrder)
                {
                    #region Order Settings validation for Qty, Value for ModifQty and PartProd

                    Validate_Message = string.Empty;
                    bool Value = Validations.OrderSettingValidationForQtyAndValue(orderModel, ref Validate_Message, ref Message_Category);
                    if (!Value)
                    {
                        // ORDER WARNING asks whether to continue. Any other failing category shows
                        // an error box and stops.
                        if (Message_Category == "ORDER WARNING")
                        {
                            Validate_Message += "\nDo you wish to continue?";
                            MessageBoxResult ok = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (MessageBoxResult.No == ok)
                            {
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    #endregion Order Settings validation for Qty, Value for ModifQty and PartProd

                    #region Order Settings validation for Shirt Client Limit for ModifQty and PartProd

                    // The client-limit order setting follows the same warning-or-error rule as the
                    // quantity and value check above.
                    Validate_Message = string.Empty;
                    bool ShirtValue = Validations.OrderSettingValidationForShirtClientLimit(orderModel, ref Validate_Message, ref Message_Category);
                    if (!ShirtValue)
                    {
                        if (Message_Category == "ORDER WARNING")
                        {
                            Validate_Message += "\nDo you wish to continue?";
                            MessageBoxResult ok = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (MessageBoxResult.No == ok)
                            {
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    #endregion Order Settings validation for Shirt Client Limit for ModifQty and PartProd
                }

                #endregion Order Settings validation

                #region Net Position Validation

                // The net-position check shared with the normal entry window has the final say. On
                // success, an add-order processor is created; BOW orders go through
                // ProcessBOWRequest and others through ProcessRequest, and the model's ReplyText
                // is shown.
                bool ValidValue = NormalOrderEntryVM.GetInstance.NetPositionValidation(orderModel);

                if (ValidValue)
                {
                    OrderRequestProcessor x = new OrderRequestProcessor(new AddOrder());
                    if (orderModel.IsBOWOrder)
                        x.ProcessBOWRequest(orderModel);
                    else
                        x.ProcessRequest(orderModel);
                    FOEReply = orderModel.ReplyText;
                }
                else
                    return;

                #endregion Net Position Validation

                #endregion Business Validations
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and the reply line keeps whatever the last step wrote.
                ExceptionUtility.LogError(ex, -1);
            }
        }


        #region ReturnOrderFromPendingOrder

        /// <summary>
        /// Used for populating the Return Order window with the details from Pending Order Book on crteria that the
        /// Return orders have been viewd and are ready to edit.
        /// Called from ReturnOrder(Retain or Submit).
        /// Populated with Scrip Code of the order, the Key for the same and the PendingQuantity, Price and the 
        /// Order Retention Status which are the crucial parameters to be populated in the return window.
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="Key"></param>
        public void PopulateReturnedOrder(long scripCode, string Key)
        {
            // FromRet_SqOff keeps ChangeFastOrderEntry from replacing the prefilled quantity with
            // the lot default while the screen refreshes.
            FromRet_SqOff = true;
            if (MemoryManager.OrderDictionary.ContainsKey(Key))
            {
                // Order-book prices are integers scaled by 10^Precision. Example: 245050 with
                // precision 2 becomes 2450.5, because double.ToString drops the trailing zero.
                int Precision = MasterSharedMemory.objScripMasterDictAll[(long)Convert.ToInt32(scripCode)].Precision;
                TotalQty = MemoryManager.OrderDictionary[Key].PendingQuantity.ToString();
                // The revealed quantity is set to the full pending quantity.
                RevealedQty = TotalQty;
                Rate = (MemoryManager.OrderDictionary[Key].Price / Math.Pow(10, Precision)).ToString();
                ClientType = MemoryManager.OrderDictionary[Key].ClientType;
                RetTypeSelected = MemoryManager.OrderDictionary[Key].OrderRetentionStatus;
                ClientName = MemoryManager.OrderDictionary[Key].ClientId;
                CPCode = MemoryManager.OrderDictionary[Key].ParticipantCode;
                FOESelectedScripCode = scripCode;
                UpdateFOEScreenData();
                FromRet_SqOff = false;
            }
        }

        /// <summary>
        /// Used for populating the Return Order window with the details from Net Positions on crteria that the
        /// Return orders have been viewd and are ready to edit. This flow is for NetPosition Clientwise.
        /// Called from SquareOff Screen
        /// Populated with Scrip Code of the Net Positions where possible
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="selectEntireRow"></param>
        internal void PassByNetPositionClientWiseDetails(long scripCode, CWSWDetailPositionModel selectEntireRow)
        {
            FromRet_SqOff = true;
            int Precision = MasterSharedMemory.objScripMasterDictAll[(long)Convert.ToInt32(scripCode)].Precision;
            string ShortClientId = string.Empty;
            // The branch is chosen from FOESelectedSegName, which is the segment of the scrip
            // selected before this call; scripCode itself is selected only further down.
            if (FOESelectedSegName == Enumerations.Order.ScripSegment.NEquity.ToString())
            {
                // For NEquity, the BOW client whose LoginId equals the row's client ID is found.
                // CPCode is taken from participant entries with ExchangeID 2, a matching
                // FullLoginId and flag "Y"; the last match wins, and with no match CPCode stays
                // empty.
                if (MasterSharedMemory.objBOWClientMasterDictBase != null && MasterSharedMemory.objBOWClientMasterDictBase.Count() > 0 && MasterSharedMemory.objBOWClientMasterDictBase.Values.Any(x => x.LoginId == selectEntireRow.ClientID))
                {
                    BowClientProfilingModel Details = MasterSharedMemory.objBOWClientMasterDictBase.Values.Where(x => x.LoginId == selectEntireRow.ClientID).FirstOrDefault();
                    if (MasterSharedMemory.objBowParticipantUserMaster != null && MasterSharedMemory.objBowParticipantUserMaster.Count > 0)
                    {
                        CPCode = string.Empty;
                        int segment = 2;
                        foreach (var v in MasterSharedMemory.objBowParticipantUserMaster)
                        {
                            if (segment == v.ExchangeID && v.ClientID == Details.FullLoginId && v.Flag == "Y")
                                CPCode = v.ParticipantCode;
                        }
                    }

                }
            }
            else {
                // Otherwise, a Trader looks up the client master by complete client ID to show the
                // short ID. Any other role, or no match, leaves ShortClientId empty.
                if (MasterSharedMemory.objClientMasterDict != null && MasterSharedMemory.objClientMasterDict.Count > 0 && Global.UtilityLoginDetails.GETInstance.Role == Enumerations.Role.Trader.ToString())
                {
                    var client = MasterSharedMemory.objClientMasterDict.Where(x => x.Value.CompleteClientId == selectEntireRow.ClientID).FirstOrDefault();
                    if (client.Value != null && client.Value.CompleteClientId == selectEntireRow.ClientID)
                    {
                        ShortClientId = client.Value.ShortClientId;
                    }
                    else
                    {
                        ShortClientId = string.Empty;
                    }
                }
                else
                {
                    ShortClientId = string.Empty;
                }
            }
            // An empty short ID falls back to the client ID from the row.
            if (ShortClientId == null || ShortClientId == string.Empty)
                ClientName = selectEntireRow.ClientID;
            else
                ClientName = ShortClientId;
            ClientType = selectEntireRow.ClientType;
            // Marks that net-position validation applies to the order about to be entered.
            UtilityOrderDetails.IsNetPositionValidationApplied = true;
            FOESelectedScripCode = scripCode;            
            // Square-off quantity is the absolute net quantity, whichever side the position is on;
            // it follows the code, as the TotalQty setter aligns it to the selected scrip's lot.
            TotalQty = Convert.ToString(Math.Abs(selectEntireRow.NetQty));
            // The quantity after the TotalQty setter has run is also stored globally as the
            // square-off quantity.
            Global.UtilityOrderDetails.GETInstance.SquareOffqty = Convert.ToInt32(TotalQty);
            UpdateFOEScreenData();
            FromRet_SqOff = false;
        }

        /// <summary>
        /// Used for populating the Return Order window with the details from Net Positions on crteria that the
        /// Return orders have been viewd and are ready to edit. This flow is for NetPosition Scripwise.
        /// Called from SquareOff Screen
        /// Populated with Scrip Code of the Net Positions where possible
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="selectEntireRow"></param>
        internal void PassByNetPositionScripWiseDetails(long scripCode, ScripWiseDetailPositionModel selectEntireRow)
        {
            FromRet_SqOff = true;
            int Precision = MasterSharedMemory.objScripMasterDictAll[(long)Convert.ToInt32(scripCode)].Precision;
            string ShortClientId = string.Empty;
            // Same steps as PassByNetPositionClientWiseDetails, for a row from the scrip-wise
            // position view.
            if (FOESelectedSegName == Enumerations.Order.ScripSegment.NEquity.ToString())
            {
                if (MasterSharedMemory.objBOWClientMasterDictBase != null && MasterSharedMemory.objBOWClientMasterDictBase.Count() > 0 && MasterSharedMemory.objBOWClientMasterDictBase.Values.Any(x => x.LoginId == selectEntireRow.ClientID))
                {
                    BowClientProfilingModel Details = MasterSharedMemory.objBOWClientMasterDictBase.Values.Where(x => x.LoginId == selectEntireRow.ClientID).FirstOrDefault();
                    if (MasterSharedMemory.objBowParticipantUserMaster != null && MasterSharedMemory.objBowParticipantUserMaster.Count > 0)
                    {
                        CPCode = string.Empty;
                        int segment = 2;
                        foreach (var v in MasterSharedMemory.objBowParticipantUserMaster)
                        {
                            if (segment == v.ExchangeID && v.ClientID == Details.FullLoginId && v.Flag == "Y")
                                CPCode = v.ParticipantCode;
                        }
                    }

                }
            }
            else {
                if (MasterSharedMemory.objClientMasterDict != null && MasterSharedMemory.objClientMasterDict.Count > 0 && Global.UtilityLoginDetails.GETInstance.Role == Enumerations.Role.Trader.ToString())
                {
                    var client = MasterSharedMemory.objClientMasterDict.Where(x => x.Value.CompleteClientId == selectEntireRow.ClientID).FirstOrDefault();
                    if (client.Value != null && client.Value.CompleteClientId == selectEntireRow.ClientID)
                    {
                        ShortClientId = client.Value.ShortClientId;
                    }
                    else
                    {
                        ShortClientId = string.Empty;
                    }
                }
                else
                {
                    ShortClientId = string.Empty;
                }
            }
            if (ShortClientId == null || ShortClientId == string.Empty)
                ClientName = selectEntireRow.ClientID;
            else
                ClientName = ShortClientId;
            ClientType = selectEntireRow.ClientType;
            UtilityOrderDetails.IsNetPositionValidationApplied = true;
            FOESelectedScripCode = scripCode;
            // The quantity is the absolute net quantity of the row, so a short position of -150
            // gives 150.
            TotalQty = Convert.ToString(Math.Abs(selectEntireRow.NetQty));
            Global.UtilityOrderDetails.GETInstance.SquareOffqty = Convert.ToInt32(TotalQty);
            UpdateFOEScreenData();
            FromRet_SqOff = false;
        }
        #endregion




        /// <summary>
        /// Function that calculates Pressing OemPlus key 5 times to fill 500000
        /// </summary>
        /// <param name="e"></param>
        private void FiveLakhCalculatorCheck(TextCompositionEventArgs e)
        {
            // Active only when the profile enables it. Otherwise any partial buffer is discarded.
            if (Chk5Lstatus)
            {
                bool check = NormalOrderEntryVM.GetInstance.CheckIfNumber(e.Text);

                if (check)
                {
                    // The first digit of a burst starts TimerCombo. When the timer elapses the
                    // buffer is cleared, so a burst lasts at most one ScripSearchTimeInterval.
                    TimeResetCounter += 1;
                    if (TimeResetCounter == 1)
                    {
                        TimerCombo.Enabled = true;
                    }

                    AppendedChar += e.Text;
                    if (AppendedChar.Length > 0)
                    {
                        long val;
                        // Fewer than six digits are added to 500000, and six or more are taken as
                        // the full code. Example: "1", "2" and "3" typed in one burst give 500123,
                        // and "532540" stays 532540.
                        if (AppendedChar.Length < 6)
                            val = Convert.ToInt64(AppendedChar.Trim()) + 500000;
                        else
                            val = Convert.ToInt64(AppendedChar.Trim());

                        // The digit is marked handled, so the text box does not receive it.
                        e.Handled = true;

                        // Only a code present in the filtered code list is selected. Blocked or
                        // unknown codes leave the selection unchanged.
                        if (FOEScripCodeList.Contains(val))
                        {
                            int index = FOEScripCodeList.IndexOf(val);
                            if (index != -1)
                                FOESelectedScripCode = FOEScripCodeList[index];
                        }
                    }
                }
            }
            else
            {
                AppendedChar = string.Empty;
            }
        }

        public void InitializeProfiledValues()
        {
            // Copies the profile settings from UtilityOrderDetails into the Default properties.
            // Other methods read only these copies, so a profile change takes effect once this
            // runs again.
            DefaultCPCode = Global.UtilityOrderDetails.GETInstance.FastCPCode1;
            // ZALVITRO and NSE have separate default client IDs; PopulateSegmentwiseInfo chooses
            // between them by segment.
            DefaultClientId = Global.UtilityOrderDetails.GETInstance.FastZALVITROClientId;
            DefaultClientId_NSE = Global.UtilityOrderDetails.GETInstance.FastNSEClientId;
            DefaultClientType = Global.UtilityOrderDetails.GETInstance.SelectedClientType;
            DefaultRetention = Global.UtilityOrderDetails.GETInstance.SelectedRententionType;
            DefaultMktProt = Global.UtilityOrderDetails.GETInstance.MktProtection;
            DefaultFocus = Global.UtilityOrderDetails.GETInstance.DefaultFocusOESettings;
            Chk5Lstatus = Global.UtilityOrderDetails.GETInstance.Default5LChecked_FOE;
            DefaultQty_EQT = Global.UtilityOrderDetails.GETInstance.DefaultQtyEQ;
            DefaultQty_DERV = Global.UtilityOrderDetails.GETInstance.DefaultQtyDER;
            DefaultQty_CUR = Global.UtilityOrderDetails.GETInstance.DefaultQtyCurr;
            DefaultQty_COM = Global.UtilityOrderDetails.GETInstance.DefaultQtyComm;
            DefaultQty_NSE = Global.UtilityOrderDetails.GETInstance.DefaultQtyNSE;
            SubmitKey = Global.UtilityOrderDetails.GETInstance.SelectedKeystroketoSubmitOrder;
            TLFormat = Global.UtilityOrderDetails.GETInstance.SelectedTouchlineData;
            // FirstTime is true only during construction, before the scrip lists exist. Later
            // calls redraw the screen with the new defaults.
            if(!FirstTime)
            UpdateFOEScreenData();
        }


        private void RateKeyCommandClick(object e)
        {
            // Acts only while the rate box has keyboard focus.
            if (objFOE.FOERate.IsFocused)
            {
                string ScId = Convert.ToString(FOESelectedScripCode);
                string valError = String.Empty;
                FOEReply = string.Empty;
                string sRate = objFOE.FOERate.Text;
                // The market-type text has no price to step.
                if (sRate == "/" || sRate.ToUpper() == ConstantMessages.ORDER_TYPE_PF_CONV)
                    return;
                // A rate that fails ValidatePrice1 is reported instead of stepped. RateKeyFunction
                // moves a valid rate up or down for the selected scrip.
                CommonFrontEnd.Common.Validations.ValidatePrice1(ScId, objFOE.FOERate.Text, ref valError, ref Message_Category, 'R');
                if (valError != string.Empty)
                {
                    FOEReply = valError;
                }
                else if (Convert.ToString(e) == "Up")
                {
                    objFOE.FOERate.Text = CommonFrontEnd.Common.CommonFunctions.RateKeyFunction(objFOE.FOERate.Text, FOESelectedScripCode, "Up");
                }
                else if (Convert.ToString(e) == "Down")
                {
                    objFOE.FOERate.Text = CommonFrontEnd.Common.CommonFunctions.RateKeyFunction(objFOE.FOERate.Text, FOESelectedScripCode, "Down");
                }
            }
        }
        private void QtyKeyCommandClick(object e)
        {
            long quantity = 0;
            // A quantity that does not parse counts as 0.
            Int64.TryParse(TotalQty, out quantity);

            int MarketLot = MasterSharedMemory.objScripMasterDictAll[FOESelectedScripCode].MarketLot;
            // Each step is MarketLot × QtyMultiplier. Example: with lot 50, multiplier 2 and
            // quantity 300, Up gives 400 and Down gives 200; stepping down from 100 or less resets
            // to 100. Any other parameter leaves the quantity as it was, and the quantity is still
            // passed back through the setter.
            if (Convert.ToString(e) == "Up")
            {
                quantity = quantity + (MarketLot * QtyMultiplier);
            }
            else if (Convert.ToString(e) == "Down")
            {
                quantity = quantity - (MarketLot * QtyMultiplier);

                if (quantity <= 0)
                {
                    quantity = (MarketLot * QtyMultiplier);
                }
            }

            // The TotalQty setter validates the result and aligns it to the lot.
            TotalQty = Convert.ToString(quantity);
        }

        private long CalculateTotalQty(long MarketLot, long qty)
        {

            long CalQty;

            // A quantity under one lot becomes one lot. Example: with lot 75, an entry of 50 gives
            // 75.
            if (qty < MarketLot)
            {
                CalQty = MarketLot;

            }
            else
            {
                var quantity = string.Format("{0:0.00}", qty);
                var strarray = quantity.Split('.');
                var Integer = Convert.ToDouble(strarray[0]);
                var Decimal = Convert.ToDouble(strarray[1]);

                // An exact multiple of the lot passes unchanged. Otherwise the quantity rounds up
                // to the next whole lot, or down when the rounded-up value exceeds MAXQTYLIMIT.
                // Example: lot 75 and an entry of 100 give 150, or 75 if 150 is over the limit.
                if (Decimal == 0)
                {
                    long cspQty = (long)Integer;

                    if (cspQty % MarketLot == 0)
                    {
                        CalQty = cspQty;
                    }
                    else
                    {
                        long PrevOrderLot = qty / MarketLot;
                        cspQty = (PrevOrderLot + 1) * MarketLot;
                        if (cspQty > Global.UtilityOrderDetails.GETInstance.MAXQTYLIMIT)
                        {
                            CalQty = PrevOrderLot * MarketLot;
                        }
                        else
                        {
                            CalQty = cspQty;
                        }

                    }

                }
                else
                {
                    long PrevOrderLot = qty / MarketLot;
                    long cspQty = (PrevOrderLot + 1) * MarketLot;
                    if (cspQty > Global.UtilityOrderDetails.GETInstance.MAXQTYLIMIT)
                    {
                        CalQty = PrevOrderLot * MarketLot;
                    }
                    else
                    {
                        CalQty = cspQty;
                    }
                }
            }

            return CalQty;
        }

        /// <summary>
        /// LTPstr is cleared first, so scrips without a ZALVITRO derivative master entry show no
        /// underlying price in the title.
        /// </summary>
        private void GetAssetOrSpotPrice(int Segmenti)
        {
            long AssetTokenNumber = -1;
            LTPstr = string.Empty;
            if (!MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(FOESelectedScripCode))
                return;
            // The underlying token comes from the derivative master entry of the selected scrip.
            AssetTokenNumber = MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[FOESelectedScripCode].AssestTokenNum;
            switch (Segmenti)
            {

                case 2:
                    // In segment 2, a token above 99999 is read as a scrip from broadcast depth. A
                    // token of 99999 or below is looked up among index values, which carry two
                    // implied decimals. Example: IndexValue 2245075 is shown as 22450.75.
                    if (AssetTokenNumber > 99999)
                    {
                        int Decimal = CommonFunctions.GetDecimal((int)AssetTokenNumber);
                        BroadcastReceiver.ScripDetails ScripDetailsFromBroadcast = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == AssetTokenNumber).Select(x => x.Value).FirstOrDefault() == null ? new BroadcastReceiver.ScripDetails() : BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == AssetTokenNumber).Select(x => x.Value).FirstOrDefault();

                        long ltp = 0;
                        // Price fallback order: the last trade rate when trades exist, then the
                        // previous close, then the close, then CommonFunctions.GetPrice.
                        if (ScripDetailsFromBroadcast.NoOfTrades_l > 0)
                            ltp = ScripDetailsFromBroadcast.LastTradeRate_l;
                        else if (ScripDetailsFromBroadcast.PrevClosePrice_l != 0)
                            ltp = ScripDetailsFromBroadcast.PrevClosePrice_l;
                        else
                            ltp = ScripDetailsFromBroadcast.CloseRate_l;
                        if (ltp == 0)
                        {
                            ltp = CommonFunctions.GetPrice(AssetTokenNumber);
                        }

                        // The choice between blank and price tests LastTradeRate_l, while the text
                        // shown is ltp in the token's decimals from GetDecimal. The value passed
                        // to string.Format is already text, which the numeric pattern leaves as it
                        // is.
                        if (Decimal == 4)
                            LTPstr = string.Format("{0:0.0000}", CommonFunctions.GetValueInDecimal((long)ScripDetailsFromBroadcast.LastTradeRate_l,
                                 Decimal) == "0" ? "" : CommonFunctions.GetValueInDecimal(ltp, Decimal));
                        else
                            LTPstr = string.Format("{0:0.00}", CommonFunctions.GetValueInDecimal((long)ScripDetailsFromBroadcast.LastTradeRate_l, Decimal) == "0"
                                        ? "" : CommonFunctions.GetValueInDecimal(ltp, Decimal));
                    }
                    else
                    {
                        if (BroadcastMasterMemory.objIndexDetailsConDict.ContainsKey((int)AssetTokenNumber))
                            LTPstr = string.Format("{0:0.00}", (BroadcastMasterMemory.objIndexDetailsConDict[(int)AssetTokenNumber].IndexValue / Math.Pow(10, 2)));
                    }
                    break;

                // Currency and commodity underlyings are formatted by their own helpers.
                case 3:
                    LTPstr = CommonFunctions.GetCurrencyUnderlyingValue((int)FOESelectedScripCode, AssetTokenNumber);
                    break;

                case 4:
                    LTPstr = CommonFunctions.GetCommodityUnderlyingValue((int)FOESelectedScripCode, AssetTokenNumber);
                    break;
            }
        }

        /// <summary>
        /// System.Timers.Timer raises this on a thread-pool thread. The handler stops the timer and
        /// clears the digit buffer, so the next digit starts a new burst.
        /// </summary>
        private void TimerCombo_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            ((System.Timers.Timer)sender).Enabled = false;
            AppendedChar = string.Empty;
            TimeResetCounter = 0;

        }

        /// <summary>
        /// Stops its timer and writes a dead-order message into the reply line.
        /// </summary>
        private void OrderSendTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            ((System.Timers.Timer)sender).Enabled = false;
            FOEReply = string.Empty;
            FOEReply = "Order is dead.";
        }


        /// <summary>
        /// BuySell_Click and SubmitKeyCommand both pass their parameter to
        /// ConfirmProfiledKeyStroke, so a null parameter counts as Enter.
        /// </summary>
        public RelayCommand BuySell_Click
        {
            get
            {
                return _BuySell_Click ?? (_BuySell_Click = new RelayCommand((e) => ConfirmProfiledKeyStroke(e)));
            }
        }

        public RelayCommand BlockScripGroupsClickFOE
        {
            get
            {
                return _BlockScripGroupsClickFOE ?? (_BlockScripGroupsClickFOE = new RelayCommand((e) => BlockScripGroupsClickFOE_Click()));
            }
        }

        public RelayCommand FastBuyWindow
        {
            get
            {
                return _FastBuyWindow ?? (_FastBuyWindow = new RelayCommand((e) => FastBuySellWindow(e)));
            }
        }

        public RelayCommand RefreshBtnClick
        {
            get
            {
                return _RefreshBtnClick ?? (_RefreshBtnClick = new RelayCommand((e) => FOE_RefreshBtnClick()));
            }
        }

        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand((e) => CloseWindowOnEsc()));
            }
        }

        public RelayCommand SwitchtoNormalOE
        {
            get
            {
                return _switchtoNormalOE ?? (_switchtoNormalOE = new RelayCommand((e) => SwitchtoNormalOE_Click()));
            }
        }

        public RelayCommand SubmitKeyCommand
        {
            get
            {
                return _SubmitKeyCommand ?? (_SubmitKeyCommand = new RelayCommand((e) => ConfirmProfiledKeyStroke(e)));
            }
        }

        public RelayCommand QtyKeyCommand
        {
            get
            {
                return _QtyKeyCommand ?? (_QtyKeyCommand = new RelayCommand((e) => QtyKeyCommandClick(e)));
            }
        }

        public RelayCommand RateKeyCommand
        {
            get
            {
                return _RateKeyCommand ?? (_RateKeyCommand = new RelayCommand((e) => RateKeyCommandClick(e)));
            }
        }


        /// <summary>
        /// Receives the text-input event arguments, so FiveLakhCalculatorCheck can mark digits
        /// handled.
        /// </summary>
        public RelayCommand<TextCompositionEventArgs> FiveLakhCalculator
        {
            get
            {
                return _FiveLakhCalculator ?? (_FiveLakhCalculator = new RelayCommand<TextCompositionEventArgs>((e) => FiveLakhCalculatorCheck(e)));
            }
        }

        RelayCommand _BuySell_Click;
        RelayCommand _BlockScripGroupsClickFOE;
        RelayCommand _FastBuyWindow;
        RelayCommand _RefreshBtnClick;
        RelayCommand _closeWindowOnEscCommand;
        RelayCommand _switchtoNormalOE;
        RelayCommand _SubmitKeyCommand;
        RelayCommand _QtyKeyCommand;
        RelayCommand _RateKeyCommand;
        RelayCommand<TextCompositionEventArgs> _FiveLakhCalculator;
        RelayCommand _Window_Loaded;
        System.Timers.Timer TimerCombo;
        #region Variables and Properties used for Fast Order Entry Binding in UI

        private long _FOESelectedScripCode;

        public long FOESelectedScripCode
        {
            get
            {
                return _FOESelectedScripCode;
            }

            set
            {
                // Zero or a negative value is stored and raises the invalid-code reply, but starts
                // no reload.
                if (value <= 0)
                {
                    _FOESelectedScripCode = value;
                    NotifyPropertyChanged("FOESelectedScripCode");
                    FOEReply = "Invalid Scrip Code - Masters does not contain Scrip Code.";
                }
                else if (_FOESelectedScripCode == value)
                {
                    // Reassigning the same code only sends a notification, which refreshes the
                    // binding and ends the ID/code setter cascade.
                    NotifyPropertyChanged("FOESelectedScripCode");
                }
                else
                {
                    // A new code clears the reply and then reloads, in order: lot and defaults
                    // (only when the ID map holds the code as a value), title, broadcast
                    // subscription, net position, touchline hook and rate. The reply is cleared
                    // again at the end, so messages raised during the reload do not remain.
                    FOEReply = string.Empty;
                    _FOESelectedScripCode = value;
                    NotifyPropertyChanged("FOESelectedScripCode");
                    if (MasterSharedMemory.objScripMasterDictMap.ContainsValue(value))
                        ChangeFastOrderEntry(value);
                    UpdateFastOrderEntryTitle();
                    NormalOrderEntryVM.GetInstance.SubscribetoBcastMemory((int)value);
                    FOENetPositionByScripCode();
                    FOETouchlineValue = NormalOrderEntryVM.GetInstance.UpdateTouchlineValue;
                    UpdateRateonBuySellSelection();
                    FOEReply = string.Empty;
                }
            }
        }

        private string _FOESelectedScripId;

        public string FOESelectedScripId
        {
            get
            {
                return _FOESelectedScripId;
            }

            set
            {
                _FOESelectedScripId = value;
                NotifyPropertyChanged("FOESelectedScripId");
                // A non-blank ID that the ID map knows selects its code through the
                // FOESelectedScripCode setter. An unknown or blank ID only changes the text.
                if (!string.IsNullOrEmpty(value) && !string.IsNullOrWhiteSpace(value))
                {
                    if (MasterSharedMemory.objScripMasterDictMap.ContainsKey(value))
                        FOESelectedScripCode = MasterSharedMemory.objScripMasterDictMap[value];
                }
            }
        }

        private string _totalQty;

        public string TotalQty
        {
            get
            {
                return _totalQty;
            }

            set
            {
                // The raw text is stored first, so invalid input stays visible next to its
                // message. The length checks come before parsing, which keeps Convert.ToInt64
                // within range for 1 to 9 characters; text that is not digits makes it throw
                // FormatException.
                int totqlength = value.Length;

                _totalQty = value;
                if (totqlength == 0)
                {
                    FOEReply = "Invalid Quantity - Null or Empty";
                }
                else if (totqlength > 9)
                {
                    FOEReply = "Invalid Quantity - Too Large";
                }
                else if (Convert.ToInt64(value) <= 0)
                {
                    FOEReply = "Invalid Quantity - Too Small";
                }
                else if (Convert.ToInt64(value) >= Validations.MAXQTYLIMIT)
                {
                    FOEReply = "Invalid Quantity - Too large";
                }
                else if (Convert.ToInt64(value) > 0)
                {
                    // The lot comes from FOESelectedScripCode, so the target scrip must be
                    // selected before TotalQty is set. The aligned value replaces the text, and
                    // when it is a whole number of lots the revealed quantity is recalculated from
                    // it. Example: lot 25 and an entry of 60 give 75.
                    int MarketLot = MasterSharedMemory.objScripMasterDictAll[FOESelectedScripCode].MarketLot;
                    long enteredQty = Convert.ToInt32(value);

                    long CalValue = CalculateTotalQty(MarketLot, enteredQty);
                    _totalQty = Convert.ToString(CalValue);
                    NotifyPropertyChanged("TotalQty");

                    if (CalValue % MarketLot == 0)
                        RevealedQty = CommonFunctions.CalculateRevQty(MarketLot, CalValue).ToString();
                    else
                        RevealedQty = string.Empty;

                    FOEReply = string.Empty;
                }
            }
        }

        private string _revealedQty;

        public string RevealedQty
        {
            get
            {
                return _revealedQty;
            }

            set
            {
                _revealedQty = value;
                NotifyPropertyChanged("RevealedQty");
            }
        }

        private string _rate;

        public string Rate
        {
            get
            {
                return _rate;
            }

            set
            {
                _rate = value;
                // A "/" typed in the rate box is stored as ConstantMessages.ORDER_TYPE_PF_CONV,
                // the text ValidateFastOrderEntry reads as scenario 1.
                if (value == "/" || value.ToUpper() == ConstantMessages.ORDER_TYPE_PF_CONV)
                {
                    _rate = ConstantMessages.ORDER_TYPE_PF_CONV;
                }
                
                NotifyPropertyChanged("Rate");
            }
        }

        private string _RetTypeSelected;

        public string RetTypeSelected
        {
            get
            {
                return _RetTypeSelected;
            }

            set
            {
                _RetTypeSelected = value;
                NotifyPropertyChanged("RetTypeSelected");
            }
        }



        private string _ClientType;
        public string ClientType
        {
            get
            {
                return _ClientType;
            }

            set
            {
                _ClientType = value;
                NotifyPropertyChanged("ClientType");
            }
        }

        private string _ClientName;
        public string ClientName
        {
            get
            {
                return _ClientName;
            }

            set
            {
                _ClientName = value;
                NotifyPropertyChanged("ClientName");
            }
        }

        private string _CPCode;
        public string CPCode
        {
            get
            {
                return _CPCode;
            }

            set
            {
                _CPCode = value;
                NotifyPropertyChanged("CPCode");
            }
        }
        #endregion

        #region Properties for BuySellButtons

        private bool _btnBuySellEnable = true;

        public bool btnBuySellEnable
        {
            get
            {
                return _btnBuySellEnable;
            }

            set
            {
                _btnBuySellEnable = value;
                NotifyPropertyChanged("btnBuySellEnable");
            }
        }

        /// <summary>
        /// Button caption; FastBuySellWindow switches it together with BuySellFlag.
        /// </summary>
        private string _TxtBuyorSellBtn = Enumerations.Order.BuySellTxt.Buy.ToString();

        public string TxtBuyorSellBtn
        {
            get
            {
                return _TxtBuyorSellBtn;
            }

            set
            {
                _TxtBuyorSellBtn = value;
                NotifyPropertyChanged("TxtBuyorSellBtn");
            }
        }

        #endregion Properties for BuySellButtons

        /// <summary>
        /// Window background: "#c8e3f7" on the buy side and "#ffd9d9" on the sell side, set by
        /// FastBuySellWindow.
        /// </summary>
        private string _FastWindowColour = "#c8e3f7";

        public string FastWindowColour
        {
            get
            {
                return _FastWindowColour;
            }

            set
            {
                _FastWindowColour = value;
                NotifyPropertyChanged("FastWindowColour");
            }
        }


    }
}
