/*
 * Runs a quote entry window. It holds the form fields and their enable flags, checks the input,
 * builds quote add, modify and delete requests, and keeps the pending, fully executed and returned
 * quote lists that the grid shows. On submit, the built item goes into dummyObservableCollection,
 * both legs go through CommonFunctions.ValidateLimit, and the request is sent.
 * UpdateDataonResponse or QuoteRejectionResponse later reads that first item, updates
 * PendingOrderCollection or releases limits, and clears the list. Trade and mass-cancel messages
 * move quotes between the static lists. Several property setters run logic, so the order of
 * assignments matters.
 */
using BroadcastMaster;
using CommonFrontEnd;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.ViewModel.DigitalClock;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// View model for the quote entry window, built on BaseViewModel's NotifyPropertyChanged. The
    /// quote lists and the current tab are static, so the static reply, trade and cancellation
    /// handlers can update them and reach the form through GetInstance.
    /// </summary>
    class QuoteEntryVM : BaseViewModel
    {
        /// <summary>
        /// Backing field for GetInstance. Nothing in this class sets it back to null, so once it is
        /// created, the window and the static handlers share the same instance.
        /// </summary>
        private static QuoteEntryVM _getinstance;

        /// <summary>
        /// Creates the instance on the first read while _getinstance is null. That first read
        /// therefore also runs the constructor's window lookup, collection setup and default
        /// selections, including filling the grid from PendingOrderCollection.
        /// </summary>
        public static QuoteEntryVM GetInstance
        {
            get
            {
                if (_getinstance.IsNull())
                {
                    _getinstance = new QuoteEntryVM();
                }
                return _getinstance;
            }
        }

        #region Properties
        /// <summary>
        /// True while the pending tab is active. SelectedQuoteEntry and OnSelectedDataGridRow check
        /// it to decide whether a row selection switches to MODIFY and copies the row into every
        /// form field. FullyExecutedButtonClick and ReturnButtonClick set it false, and
        /// PendingButton sets it true again.
        /// </summary>
        public bool IsDataPopulated = false;
        /// <summary>
        /// ValidateMessage and MessageCategory receive the ref outputs of
        /// Validations.ValidateSegLoginForOrders1 in RefreshButtonClick. Both are reset to empty
        /// just before that call, so a message from an earlier refresh cannot block a later one.
        /// </summary>
        private string ValidateMessage = string.Empty;
        private string MessageCategory = string.Empty;
        private bool _SellpercentCheckBox = false;
        /// <summary>
        /// Selects which list the grid shows: 0 pending, 1 fully executed, 2 returned. This matches
        /// the branches of DisplayQuoteOrderCollection. The static handlers pass it back to
        /// DisplayQuoteOrderCollection after each change, so refreshes keep the user's current tab.
        /// </summary>
        public static int QuoteButtonClick = 0;
        /// <summary>
        /// Static counter for quote IDs. Each ADD submit pre-increments it, so the first quote gets
        /// 1 and the next gets 2. Nothing in this class decrements it when a request is rejected.
        /// </summary>
        public static int QuoteId = 0;
        /// <summary>
        /// Passed as the order type argument to every CommonFunctions.ModelCreation call in this
        /// class, so every limit model built for a quote leg carries the same type.
        /// </summary>
        public static string QuoteOrderType = "Q";
        /// <summary>
        /// The order of calls matters here. The collections are created before SetClientType and
        /// LoadOrderlist, whose setters clear fields and fill the grid. IsDataPopulated becomes
        /// true only afterwards. The static collections are reassigned here, so another
        /// construction would replace their contents. FullyExecutedOrderCollection is set only at
        /// its declaration and is not reset.
        /// </summary>
        public QuoteEntryVM()
        {
            // The null-conditional on Application.Current means construction outside a running WPF
            // application leaves mWindow null instead of throwing. The window is found by type,
            // and the first QuoteEntry window is used.
            mWindow = Application.Current?.Windows.OfType<QuoteEntry>().FirstOrDefault();
            QuoteOrderCollection = new ObservableCollection<QuoteEntryModel>();
            dummyObservableCollection = new Collection<QuoteEntryModel>();
            PendingOrderCollection = new Collection<QuoteEntryModel>();
            ReturnOrderCollection = new Collection<QuoteEntryModel>();
            RetainTill = "EOSSES";
            // SetClientType already runs OnSelectionOfClientType through the SelectedClientList
            // setter, so this second call repeats the same CLIENT reset of the CP code and client
            // ID.
            SetClientType();
            OnSelectionOfClientType();
            // LoadOrderlist selects ADD. Through the SelectedOrderType setter, OnchangeOrderType
            // then clears the form, enables every field and fills the grid from
            // PendingOrderCollection.
            LoadOrderlist();
            IsDataPopulated = true;
            QuoteButtonClick = 0;
            // Builds the title text from the trader limit with the same call that
            // UpdateQuoteOrderTitleBar repeats later.
            HeaderTitle = CommonFunctions.GetTraderLimit(0, Limit.g_Limit[0], "N", QuoteTitle, true);
            IsEnablesellpercent = false;
            // Rebuilds the client ID suggestions whenever client profiling reports a change.
            // Nothing in this class detaches the handler.
            ClientProfilingVM.OnClientProfilingChange += PopulateClientIdInputInstant;
            // The first suggestion list comes from the client master dictionary, with short client
            // IDs sorted in order. PopulateClientIdInputInstant may later take the list from
            // client profiling instead, depending on a setting.
            if (MasterSharedMemory.objClientMasterDict.IsNotNullAndNotEmpty()) ClientIDinputlst = MasterSharedMemory.objClientMasterDict.OrderBy(x => x.Value.ShortClientId).Select(x => x.Value.ShortClientId).ToList();
        }

        /// <summary>
        /// Static reference to the window found at construction. CloseWindowOnEsc looks the window
        /// up again into a local variable of the same name and leaves this field unchanged.
        /// </summary>
        public static QuoteEntry mWindow = null;

        private ObservableCollection<string> _cmbOrderTypeList;
        /// <summary>
        /// Order modes offered in the combo box. LoadOrderlist fills it with ADD, MODIFY and DELETE
        /// in that order, and the first entry is the default.
        /// </summary>
        public ObservableCollection<string> cmbOrderTypeList
        {
            get { return _cmbOrderTypeList; }
            set
            {
                _cmbOrderTypeList = value;
                NotifyPropertyChanged("cmbOrderTypeList");
            }
        }
        private ObservableCollection<string> _ClientList;
        /// <summary>
        /// Client type choices. SetClientType fills it with CLIENT and OWN.
        /// </summary>
        public ObservableCollection<string> ClientList
        {
            get { return _ClientList; }
            set
            {
                _ClientList = value;
                NotifyPropertyChanged("ClientList");
            }
        }

        /// <summary>
        /// WPF hears the grid's binding of QuoteOrderCollection through the change event of this
        /// class itself, not BaseViewModel's.
        /// </summary>
        public static new event EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = delegate { };

        private static ObservableCollection<QuoteEntryModel> _QuoteOrderCollection;
        /// <summary>
        /// Binding source for the grid. The setter raises the static change event.
        /// DisplayQuoteOrderCollection only clears and refills the existing instance, so the grid
        /// updates through the collection's own change notifications. Its items are the same object
        /// references held in the source lists.
        /// </summary>
        public static ObservableCollection<QuoteEntryModel> QuoteOrderCollection
        {
            get { return _QuoteOrderCollection; }
            set
            {
                _QuoteOrderCollection = value;
                StaticPropertyChanged(null, new System.ComponentModel.PropertyChangedEventArgs("QuoteOrderCollection"));
            }
        }
        /// <summary>
        /// Holds the item of the request in flight. SubmitButtonClick adds the item before sending.
        /// UpdateDataonResponse and QuoteRejectionResponse read the first element and then clear
        /// the whole list, so each reply is matched with the oldest item added.
        /// </summary>
        public static Collection<QuoteEntryModel> dummyObservableCollection;

        /// <summary>
        /// Accepted quotes that are not fully traded. Entries are found by ScripCode with
        /// FirstOrDefault throughout, and ADD refuses a second quote for a scrip that is already
        /// here. PendingOrderCollection changes only when a reply, trade or cancellation arrives,
        /// never directly on submit.
        /// </summary>
        public static Collection<QuoteEntryModel> PendingOrderCollection;

        /// <summary>
        /// Receives three kinds of entries: quotes whose remaining buy and sell quantities both
        /// reach zero, deleted quotes that had executions, and offline trade records. It is
        /// initialised here, not in the constructor.
        /// </summary>
        public static Collection<QuoteEntryModel> FullyExecutedOrderCollection = new Collection<QuoteEntryModel>();

        /// <summary>
        /// Filled in this class only by QuoteMassCancellationResponse, with copies of cancelled
        /// pending quotes that carry the reason text.
        /// </summary>
        public static Collection<QuoteEntryModel> ReturnOrderCollection;
        private List<string> _ClientIDinputlst;
        /// <summary>
        /// Suggestion list for the client ID input. It is rebuilt as a new list each time, so the
        /// setter's notification reaches the bound view.
        /// </summary>
        public List<string> ClientIDinputlst
        {
            get { return _ClientIDinputlst; }
            set { _ClientIDinputlst = value; NotifyPropertyChanged("ClientIDinputlst"); }
        }

        /// <summary>
        /// ScripCode_Global and ScripId_Global hold the scrip resolved from ScripIDCodeTxt by
        /// Validate or LostFocus. Numeric text is taken as the code and the ID is looked up; any
        /// other text is taken as the ID and the code is looked up. SubmitButtonClick resets both
        /// and calls Validate before reading them.
        /// </summary>
        public static long ScripCode_Global;
        public static string ScripId_Global;
        private string _ScripIDCodeTxt;
        /// <summary>
        /// Free text that may hold either a numeric scrip code or a scrip ID. Every resolver in
        /// this class tries int.TryParse first to tell the two apart.
        /// </summary>
        public string ScripIDCodeTxt
        {
            get { return _ScripIDCodeTxt; }
            set
            {
                _ScripIDCodeTxt = value;
                NotifyPropertyChanged("ScripIDCodeTxt");
            }
        }

        private string _ClientType;
        public string ClientType
        {
            get { return _ClientType; }
            set
            {
                _ClientType = value;
                NotifyPropertyChanged("ClientType");
            }
        }

        private string _CPcodeTxt;
        public string CPcodeTxt
        {
            get { return _CPcodeTxt; }
            set
            {
                _CPcodeTxt = value;
                NotifyPropertyChanged("CPcodeTxt");
            }
        }
        private string _RetainTill;
        /// <summary>
        /// Set to "EOSSES" by the constructor. Every limit model built here passes the EOS return
        /// type instead of reading this value.
        /// </summary>
        public string RetainTill
        {
            get { return _RetainTill; }
            set
            {
                _RetainTill = value;
                NotifyPropertyChanged("RetainTill");
            }
        }
        private string _BuyPosition;
        /// <summary>
        /// BuyPosition, BuyAvgrate, SellPosition and SellAvgrate show executed quantities and
        /// average rates. They are copied from the selected quote's ExectueBuyQty, AvgBuyRate,
        /// ExectueSellQty and AvgSellRate fields, which the trade handlers maintain.
        /// </summary>
        public string BuyPosition
        {
            get { return _BuyPosition; }
            set
            {
                _BuyPosition = value;
                NotifyPropertyChanged("BuyPosition");
            }
        }
        private string _BuyAvgrate;
        public string BuyAvgrate
        {
            get { return _BuyAvgrate; }
            set
            {
                _BuyAvgrate = value;
                NotifyPropertyChanged("BuyAvgrate");
            }
        }
        private string _SellPosition;
        public string SellPosition
        {
            get { return _SellPosition; }
            set
            {
                _SellPosition = value;
                NotifyPropertyChanged("SellPosition");
            }
        }
        private string _SellAvgrate;
        public string SellAvgrate
        {
            get { return _SellAvgrate; }
            set
            {
                _SellAvgrate = value;
                NotifyPropertyChanged("SellAvgrate");
            }
        }
        private string _BuyQuantity;
        /// <summary>
        /// BuyQuantity, BuyRate, SellQuantity and SellRate are bound text. Validate rewrites each
        /// non-empty value into a normalised number string before SubmitButtonClick copies it into
        /// a QuoteEntryModel.
        /// </summary>
        public string BuyQuantity
        {
            get { return _BuyQuantity; }
            set
            {
                _BuyQuantity = value;
                NotifyPropertyChanged("BuyQuantity");
            }
        }
        private string _BuyRate;
        public string BuyRate
        {
            get { return _BuyRate; }
            set
            {
                _BuyRate = value;
                NotifyPropertyChanged("BuyRate");
            }
        }
        private string _SellQuantity;
        public string SellQuantity
        {
            get { return _SellQuantity; }
            set
            {
                _SellQuantity = value;
                NotifyPropertyChanged("SellQuantity");
            }
        }
        private string _SellRate;
        public string SellRate
        {
            get { return _SellRate; }
            set
            {
                _SellRate = value;
                NotifyPropertyChanged("SellRate");
            }
        }
        private string _SellPercent;
        /// <summary>
        /// Percentage over the buy rate. OnSellParentFocusLost uses it to compute SellRate.
        /// Validate rejects zero, more than two decimals, or values above 99.99.
        /// </summary>
        public string SellPercent
        {
            get { return _SellPercent; }
            set
            {
                _SellPercent = value;
                NotifyPropertyChanged("SellPercent");
            }
        }
        /// <summary>
        /// Turns the percent input on or off. Unchecking also empties SellPercent, because Validate
        /// checks any non-empty SellPercent even when the box is unchecked.
        /// </summary>
        public bool SellpercentCheckBox
        {
            get { return _SellpercentCheckBox; }
            set
            {
                _SellpercentCheckBox = value;
                NotifyPropertyChanged("SellpercentCheckBox");
                if (SellpercentCheckBox == true)
                {
                    IsEnablesellpercent = true;
                }
                else
                {
                    IsEnablesellpercent = false;
                    SellPercent = string.Empty;
                }
            }
        }
        private string _Replybox;
        /// <summary>
        /// Single status line for errors, confirmations and client details. Most actions clear it
        /// first, so it only shows the latest outcome.
        /// </summary>
        public string Replybox
        {
            get { return _Replybox; }
            set
            {
                _Replybox = value;
                NotifyPropertyChanged("Replybox");
            }
        }
        private string _SelectedOrderType;
        /// <summary>
        /// The setter has no equality check, so assigning the current mode again still reruns
        /// OnchangeOrderType, which clears or refills the form. Null or empty values skip the mode
        /// change.
        /// </summary>
        public string SelectedOrderType
        {
            get { return _SelectedOrderType; }
            set
            {
                _SelectedOrderType = value;
                NotifyPropertyChanged("SelectedOrderType");
                if (!String.IsNullOrEmpty(SelectedOrderType))
                    OnchangeOrderType();
            }
        }
        private string _SelectedClientList;

        /// <summary>
        /// Every assignment runs OnSelectionOfClientType, which blanks the CP code and resets
        /// ClientID. Changing the client type therefore discards a typed client ID.
        /// </summary>
        public string SelectedClientList
        {
            get { return _SelectedClientList; }
            set
            {
                _SelectedClientList = value;
                NotifyPropertyChanged("SelectedClientList");
                OnSelectionOfClientType();
            }
        }

        private QuoteEntryModel _SelectedQuoteEntry;

        /// <summary>
        /// A row selection changes the mode. In the pending tab (IsDataPopulated true) it switches
        /// to MODIFY, which copies the row into the form. In the returned tab (QuoteButtonClick 2)
        /// it switches to DELETE. In the fully executed tab neither branch applies. A null
        /// selection never changes the mode.
        /// </summary>
        public QuoteEntryModel SelectedQuoteEntry
        {
            get { return _SelectedQuoteEntry; }
            set
            {
                _SelectedQuoteEntry = value;
                NotifyPropertyChanged("SelectedQuoteEntry");
                if (value != null && IsDataPopulated == true)
                {
                    SelectedOrderType = Enumerations.QuoteOrder.MODIFY.ToString();
                }
                else if (value != null && QuoteButtonClick == 2)
                {
                    _SelectedQuoteEntry = value;
                    NotifyPropertyChanged("SelectedQuoteEntry");
                    SelectedOrderType = Enumerations.QuoteOrder.DELETE.ToString();
                }
            }
        }

        private string _QuoteEntryType;
        /// <summary>
        /// Plain field: unlike the other properties, its setter raises no change notification.
        /// </summary>
        public string QuoteEntryType
        {
            get { return _QuoteEntryType; }
            set
            {
                _QuoteEntryType = value;
            }
        }
        private string _SelectedExch;

        public string SelectedExch
        {
            get { return _SelectedExch; }
            set
            {
                _SelectedExch = value;
                NotifyPropertyChanged("SelectedExch");
            }
        }
        /// <summary>
        /// Base text passed to CommonFunctions.GetTraderLimit to build HeaderTitle.
        /// </summary>
        public static string QuoteTitle = "Quote Order Entry\t";



        private bool _IsEnableOrderList;
        /// <summary>
        /// The IsEnable properties drive whether each input is enabled. EnableAllFields and
        /// DisableAllFields set all sixteen together, then OnchangeOrderType and
        /// OnSelectionOfClientType switch single ones back.
        /// </summary>
        public bool IsEnableOrderList
        {
            get { return _IsEnableOrderList; }
            set
            {
                _IsEnableOrderList = value;
                NotifyPropertyChanged("IsEnableOrderList");
            }

        }
        private bool _IsEnableScripcodeorId;
        public bool IsEnableScripcodeorId
        {
            get { return _IsEnableScripcodeorId; }
            set
            {
                _IsEnableScripcodeorId = value;
                NotifyPropertyChanged("IsEnableScripcodeorId");
            }
        }

        private bool _IsEnableBQty;
        public bool IsEnableBQty
        {
            get { return _IsEnableBQty; }
            set
            {
                _IsEnableBQty = value;
                NotifyPropertyChanged("IsEnableBQty");
            }
        }

        private bool _IsEnableBRte;
        public bool IsEnableBRte
        {
            get { return _IsEnableBRte; }
            set
            {
                _IsEnableBRte = value;
                NotifyPropertyChanged("IsEnableBRte");
            }
        }
        private bool _IsEnablesellpercent;
        public bool IsEnablesellpercent
        {
            get { return _IsEnablesellpercent; }
            set
            {
                _IsEnablesellpercent = value;
                NotifyPropertyChanged("IsEnablesellpercent");
            }

        }

        private bool _IsEnableSQty;
        public bool IsEnableSQty
        {
            get { return _IsEnableSQty; }
            set
            {
                _IsEnableSQty = value;
                NotifyPropertyChanged("IsEnableSQty");
            }
        }

        private bool _IsEnableSRte;
        public bool IsEnableSRte
        {
            get { return _IsEnableSRte; }
            set
            {
                _IsEnableSRte = value;
                NotifyPropertyChanged("IsEnableSRte");
            }
        }
        private bool _IsEnableClientID;
        public bool IsEnableClientID
        {
            get { return _IsEnableClientID; }
            set
            {
                _IsEnableClientID = value;
                NotifyPropertyChanged("IsEnableClientID");
            }
        }

        private bool _IsEnableClientType;
        public bool IsEnableClientType
        {
            get { return _IsEnableClientType; }
            set
            {
                _IsEnableClientType = value;
                NotifyPropertyChanged("IsEnableClientType");
            }
        }

        private bool _IsEnableCPcode;
        public bool IsEnableCPcode
        {
            get { return _IsEnableCPcode; }
            set
            {
                _IsEnableCPcode = value;
                NotifyPropertyChanged("IsEnableCPcode");
            }
        }

        private bool _IsEnableBPosition;
        public bool IsEnableBPosition
        {
            get { return _IsEnableBPosition; }
            set
            {
                _IsEnableBPosition = value;
                NotifyPropertyChanged("IsEnableBPosition");
            }
        }
        private bool _IsEnableBAvgRte;
        public bool IsEnableBAvgRte
        {
            get { return _IsEnableBAvgRte; }
            set
            {
                _IsEnableBAvgRte = value;
                NotifyPropertyChanged("IsEnableBAvgRte");
            }
        }
        private bool _IsEnableSPosition;
        public bool IsEnableSPosition
        {
            get { return _IsEnableSPosition; }
            set
            {
                _IsEnableSPosition = value;
                NotifyPropertyChanged("IsEnableSPosition");
            }
        }
        private bool _IsEnableSAvgRte;
        public bool IsEnableSAvgRte
        {
            get { return _IsEnableSAvgRte; }
            set
            {
                _IsEnableSAvgRte = value;
                NotifyPropertyChanged("IsEnableSAvgRte");
            }
        }
        private bool _IsEnableReply;
        public bool IsEnableReply
        {
            get { return _IsEnableReply; }
            set
            {
                _IsEnableReply = value;
                NotifyPropertyChanged("IsEnableReply");
            }
        }
        private bool _IsEnableSubmit;
        public bool IsEnableSubmit
        {
            get { return _IsEnableSubmit; }
            set
            {
                _IsEnableSubmit = value;
                NotifyPropertyChanged("IsEnableSubmit");
            }
        }

        private bool _IsEnableRefresh;
        public bool IsEnableRefresh
        {
            get { return _IsEnableRefresh; }
            set
            {
                _IsEnableRefresh = value;
                NotifyPropertyChanged("IsEnableRefresh");
            }
        }

        private string _RejectedReason;
        /// <summary>
        /// Bound field with notification only. The quote's own RejectedReason on QuoteEntryModel is
        /// set separately by the trade and cancellation handlers.
        /// </summary>
        public string RejectedReason
        {
            get { return _RejectedReason; }
            set
            {
                _RejectedReason = value;
                NotifyPropertyChanged("RejectedReason");
            }
        }

        private string _HeaderTitle;
        /// <summary>
        /// Window title text, set in the constructor and by UpdateQuoteOrderTitleBar.
        /// </summary>
        public string HeaderTitle
        {
            get { return _HeaderTitle; }
            set
            {
                _HeaderTitle = value;
                NotifyPropertyChanged("HeaderTitle");
            }
        }

        private string _ClientID;
        /// <summary>
        /// The setter runs OnChangeofShortClientTxt after notifying. Every assignment, including
        /// those from ClearFields and from row copies, repeats the client lookup and may overwrite
        /// CPcodeTxt and Replybox.
        /// </summary>
        public string ClientID
        {
            get { return _ClientID; }
            set
            {
                _ClientID = value;
                NotifyPropertyChanged("ClientID");
                OnChangeofShortClientTxt();
            }
        }

        private bool _IsScripCodeFocus;
        /// <summary>
        /// The Is...Focus properties are set true by Validate and validator to move focus to the
        /// field at fault. This class never sets them back to false.
        /// </summary>
        public bool IsScripCodeFocus
        {
            get { return _IsScripCodeFocus; }
            set
            {
                _IsScripCodeFocus = value;
                NotifyPropertyChanged("IsScripCodeFocus");
            }
        }

        private bool _IsBuyRateFocus;
        public bool IsBuyRateFocus
        {
            get { return _IsBuyRateFocus; }
            set
            {
                _IsBuyRateFocus = value;
                NotifyPropertyChanged("IsBuyRateFocus");
            }
        }
        private bool _IsBuyQtyFocus;
        public bool IsBuyQtyFocus
        {
            get { return _IsBuyQtyFocus; }
            set
            {
                _IsBuyQtyFocus = value;
                NotifyPropertyChanged("IsBuyQtyFocus");
            }
        }
        private bool _IsSellRateFocus;
        public bool IsSellRateFocus
        {
            get { return _IsSellRateFocus; }
            set
            {
                _IsSellRateFocus = value;
                NotifyPropertyChanged("IsSellRateFocus");
            }
        }
        private bool _IsSellQtyFocus;
        public bool IsSellQtyFocus
        {
            get { return _IsSellQtyFocus; }
            set
            {
                _IsSellQtyFocus = value;
                NotifyPropertyChanged("IsSellQtyFocus");
            }
        }

        private bool _IsSellPercentFocus;
        public bool IsSellPercentFocus
        {
            get { return _IsSellPercentFocus; }
            set
            {
                _IsSellPercentFocus = value;
                NotifyPropertyChanged("IsSellPercentFocus");
            }
        }

        private bool _IsClientFocus;
        public bool IsClientFocus
        {
            get { return _IsClientFocus; }
            set
            {
                _IsClientFocus = value;
                NotifyPropertyChanged("IsClientFocus");
            }
        }
        #endregion Properties

        #region Commands

        private RelayCommand _closeWindowOnEscCommand;
        /// <summary>
        /// Each command is created on first read and cached in its backing field, so the bound view
        /// always gets the same instance.
        /// </summary>
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));
            }
        }

        private RelayCommand _myLocationChanged;
        public RelayCommand myLocationChanged
        {
            get
            {
                // Passes the command parameter from the view straight to
                // CommonFunctions.SetWindowsLocation.
                return _myLocationChanged ?? (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }

        private RelayCommand _PendingCommand;
        public RelayCommand PendingCommand
        {
            get
            {
                return _PendingCommand ?? (_PendingCommand = new RelayCommand(e => PendingButton()));
            }
        }

        private RelayCommand _FullyExectuedCommand;
        /// <summary>
        /// Switches the grid to the fully executed list in read-only mode.
        /// </summary>
        public RelayCommand FullyExectuedCommand
        {
            get
            {

                return _FullyExectuedCommand ?? (_FullyExectuedCommand = new RelayCommand(e => FullyExecutedButtonClick()));
            }
        }
        private RelayCommand _ReturnCommand;
        public RelayCommand ReturnCommand
        {
            get
            {
                return _ReturnCommand ?? (_ReturnCommand = new RelayCommand(e => ReturnButtonClick()));
            }
        }

        private RelayCommand _SubmitButton;
        public RelayCommand SubmitButton
        {
            get
            {
                return _SubmitButton ?? (_SubmitButton = new RelayCommand(e => SubmitButtonClick()));
            }

        }
        private RelayCommand _RefreshButton;

        public RelayCommand RefreshButton
        {
            get
            {
                return _RefreshButton ?? (_RefreshButton = new RelayCommand(e => RefreshButtonClick()));
            }

        }

        private RelayCommand _SellPercentLostFocus;
        public RelayCommand SellPercentLostFocus
        {
            get
            {
                // Runs OnSellParentFocusLost when the percent box loses focus, so SellRate follows
                // the percentage.
                return _SellPercentLostFocus ?? (_SellPercentLostFocus = new RelayCommand(e => OnSellParentFocusLost()));
            }

        }

        private RelayCommand _FocusLostOnField;
        public RelayCommand FocusLostOnField
        {
            get
            {
                // Runs LostFocus, which resolves the scrip text and checks that it is an equity
                // scrip.
                return _FocusLostOnField ?? (_FocusLostOnField = new RelayCommand(e => LostFocus(e)));
            }

        }
        #endregion
        #region Methods

        /// <summary>
        /// Hides the window instead of closing it, so the window and this view model keep their
        /// lists and form state. The owner is re-enabled and activated first so that input returns
        /// to it. The entry is then removed from the window dictionary by name, and focus goes back
        /// to the main window. Errors are only logged.
        /// </summary>
        public void CloseWindowOnEsc()
        {
            try
            {
                // Local lookup that shadows the static mWindow field.
                QuoteEntry mWindow = Application.Current.Windows.OfType<QuoteEntry>().FirstOrDefault();
                if (mWindow.Owner != null)
                {
                    mWindow.Owner.IsEnabled = true;
                    mWindow.Owner.Focus();
                    mWindow.Owner.Activate();
                }
                CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
                mWindow?.Hide();
                MainWindowVM.FocusOnMainWindow();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Reuses and clears the existing list when there is one, so a bound combo box keeps the
        /// same collection. Selecting CLIENT at the end runs OnSelectionOfClientType through the
        /// setter.
        /// </summary>
        private void SetClientType()
        {
            try
            {
                if (ClientList.IsNull()) ClientList = new ObservableCollection<string>();
                else ClientList.Clear();

                ClientList.Add(Enumerations.Order.ClientTypes.CLIENT.ToString());
                ClientList.Add(Enumerations.Order.ClientTypes.OWN.ToString());
                SelectedClientList = Enumerations.Order.ClientTypes.CLIENT.ToString();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Builds a new list each call. Selecting index 0 (ADD) runs OnchangeOrderType through the
        /// SelectedOrderType setter.
        /// </summary>
        private void LoadOrderlist()
        {
            try
            {
                cmbOrderTypeList = new ObservableCollection<string>();

                cmbOrderTypeList.Add(Enumerations.QuoteOrder.ADD.ToString());
                cmbOrderTypeList.Add(Enumerations.QuoteOrder.MODIFY.ToString());
                cmbOrderTypeList.Add(Enumerations.QuoteOrder.DELETE.ToString());
                SelectedOrderType = cmbOrderTypeList[0];
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// CLIENT unlocks the CP code and client ID inputs and blanks both. OWN locks them and
        /// writes "OWN" into ClientID, which later passes Validate's empty check and is sent as the
        /// client ID. Any other value changes nothing.
        /// </summary>
        private void OnSelectionOfClientType()
        {
            try
            {
                if (SelectedClientList == Enumerations.Order.ClientTypes.CLIENT.ToString())
                {
                    IsEnableCPcode = true;
                    IsEnableClientID = true;
                    CPcodeTxt = string.Empty;
                    ClientID = string.Empty;
                }
                else if (SelectedClientList == Enumerations.Order.ClientTypes.OWN.ToString())
                {
                    IsEnableCPcode = false;
                    IsEnableClientID = false;
                    CPcodeTxt = string.Empty;
                    ClientID = Enumerations.Order.ClientTypes.OWN.ToString();
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Applies a mode. ADD clears the form, enables everything and shows the pending list.
        /// MODIFY locks everything except the order list, the four quantity and rate inputs, submit
        /// and refresh, so the scrip and client cannot change. DELETE leaves only submit and the
        /// order list. MODIFY and DELETE both reload the form from the selected row.
        /// </summary>
        public void OnchangeOrderType()
        {
            try
            {
                Replybox = string.Empty;
                if (SelectedOrderType == Enumerations.QuoteOrder.ADD.ToString())
                {
                    ClearFields();
                    EnableAllFields();
                    // Always shows the pending list. QuoteButtonClick is not changed here, so
                    // PendingButton sets it to 0 separately.
                    DisplayQuoteOrderCollection(0);
                }
                else if (SelectedOrderType == Enumerations.QuoteOrder.MODIFY.ToString())
                {
                    DisableAllFields();
                    IsEnableOrderList = true;
                    IsEnableBQty = true;
                    IsEnableBRte = true;
                    IsEnableSQty = true;
                    IsEnableSRte = true;
                    IsEnableSubmit = true;
                    IsEnableRefresh = true;
                    // OnSelectedDataGridRow only copies the whole row while IsDataPopulated is
                    // true. In the returned tab it copies just the position and average fields.
                    OnSelectedDataGridRow();
                }
                else if (SelectedOrderType == Enumerations.QuoteOrder.DELETE.ToString())
                {
                    DisableAllFields();
                    OnSelectedDataGridRow();
                    IsEnableSubmit = true;
                    IsEnableOrderList = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Unlike ClearFields, it keeps ScripIDCodeTxt, ClientID and CPcodeTxt. Because ClientID is
        /// not assigned, the client lookup in its setter does not run.
        /// </summary>
        public void ClearFieldsOnWindowReOpen()
        {
            BuyQuantity = string.Empty;
            SellQuantity = string.Empty;
            BuyRate = string.Empty;
            SellRate = string.Empty;
            Replybox = string.Empty;
            SellPercent = string.Empty;
            BuyPosition = string.Empty;
            BuyAvgrate = string.Empty;
            SellPosition = string.Empty;
            SellAvgrate = string.Empty;
        }
        /// <summary>
        /// Clears every input. ClientID is cleared before CPcodeTxt and Replybox, so whatever the
        /// ClientID setter's lookup writes is then blanked.
        /// </summary>
        private void ClearFields()
        {
            ScripIDCodeTxt = string.Empty;
            BuyQuantity = string.Empty;
            SellQuantity = string.Empty;
            BuyRate = string.Empty;
            SellRate = string.Empty;
            ClientID = string.Empty;
            CPcodeTxt = string.Empty;
            Replybox = string.Empty;
            SellPercent = string.Empty;
            BuyPosition = string.Empty;
            BuyAvgrate = string.Empty;
            SellPosition = string.Empty;
            SellAvgrate = string.Empty;
        }

        /// <summary>
        /// Enables all sixteen input and button flags. Only ADD mode calls this.
        /// </summary>
        private void EnableAllFields()
        {
            IsEnableOrderList = true;
            IsEnableScripcodeorId = true;
            IsEnableBQty = true;
            IsEnableBRte = true;
            IsEnableSQty = true;
            IsEnableSRte = true;
            IsEnableClientID = true;
            IsEnableClientType = true;
            IsEnableCPcode = true;
            IsEnableBPosition = true;
            IsEnableBAvgRte = true;
            IsEnableSPosition = true;
            IsEnableSAvgRte = true;
            IsEnableReply = true;
            IsEnableSubmit = true;
            IsEnableRefresh = true;
        }

        /// <summary>
        /// Disables all sixteen flags. Callers turn individual ones back on afterwards.
        /// </summary>
        private void DisableAllFields()
        {
            IsEnableOrderList = false;
            IsEnableScripcodeorId = false;
            IsEnableBQty = false;
            IsEnableBRte = false;
            IsEnableSQty = false;
            IsEnableSRte = false;
            IsEnableClientID = false;
            IsEnableClientType = false;
            IsEnableCPcode = false;
            IsEnableBPosition = false;
            IsEnableBAvgRte = false;
            IsEnableSPosition = false;
            IsEnableSAvgRte = false;
            IsEnableReply = false;
            IsEnableSubmit = false;
            IsEnableRefresh = false;
        }
        /// <summary>
        /// Assigning ADD reruns OnchangeOrderType even when ADD is already selected, which clears
        /// the form and refills the grid from PendingOrderCollection. IsDataPopulated true lets row
        /// selection switch to MODIFY again, and QuoteButtonClick 0 makes later handler refreshes
        /// show the pending list.
        /// </summary>
        public void PendingButton()
        {
            SelectedOrderType = Enumerations.QuoteOrder.ADD.ToString();
            IsDataPopulated = true;
            GetInstance.Replybox = string.Empty;
            QuoteButtonClick = 0;
        }

        /// <summary>
        /// QuoteButtonClick is set first, so later refreshes by the static handlers stay on this
        /// tab. IsDataPopulated false stops row selection from switching to MODIFY. With every
        /// field disabled, the tab is a read-only view.
        /// </summary>
        public void FullyExecutedButtonClick()
        {
            QuoteButtonClick = 1;
            DisableAllFields();
            IsDataPopulated = false;
            QuoteOrderCollection.Clear();
            GetInstance.Replybox = string.Empty;
            ClearFields();
            DisplayQuoteOrderCollection(1);
        }
        /// <summary>
        /// With QuoteButtonClick at 2, selecting a row in this tab switches to DELETE through
        /// SelectedQuoteEntry and shows the row's positions and averages.
        /// </summary>
        public void ReturnButtonClick()
        {
            QuoteButtonClick = 2;
            IsDataPopulated = false;
            DisableAllFields();
            ClearFields();
            GetInstance.Replybox = string.Empty;
            DisplayQuoteOrderCollection(2);
        }

        /// <summary>
        /// Asks for best-five quotes for the typed scrip. Each check stops at the first failure.
        /// Invalid text and a failed segment-login check put a message in Replybox, while a scrip
        /// blocked by the user returns with no message.
        /// </summary>
        public void RefreshButtonClick()
        {
            Replybox = string.Empty;
            if (!validator())
                return;
            int value;
            long Actual_scripCode = 0;
            string ScripID = string.Empty;
            // Numeric text is the code itself, and other text is looked up as an ID. For example,
            // "123" gives code 123. Because int.TryParse is used, a numeric text too large for an
            // int falls into the ID lookup.
            bool isParsed = int.TryParse(ScripIDCodeTxt, out value);
            if (!isParsed)
            {
                Actual_scripCode = CommonFunctions.GetScripCodeFromScripID(ScripIDCodeTxt);
            }
            else
            {
                Actual_scripCode = Convert.ToInt64(ScripIDCodeTxt);
            }
            ValidateMessage = string.Empty;
            MessageCategory = string.Empty;
            // Catches an ID lookup that returned 0, as well as numeric input of 0 or below.
            if (Actual_scripCode <= 0)
            {
                Replybox = "Invalid ScripID / Code";
                return;
            }
            // The code is passed as text. Any message the check returns is shown, and the refresh
            // stops there.
            Validations.ValidateSegLoginForOrders1(Convert.ToString(Actual_scripCode), ref ValidateMessage, ref MessageCategory);
            if (ValidateMessage != string.Empty)
            {
                Replybox = ValidateMessage;
                return;
            }
            // When this call returns true, the refresh ends silently without asking for best-five
            // data.
            if (CommonFunctions.GetStatusForScripBlockByUser(Actual_scripCode, 1))
            {
                return;
            }
            // The long code is narrowed to int for this call. BestFiveVM.MemberQueryBF runs only
            // after it.
            CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(Actual_scripCode));
            BestFiveVM.MemberQueryBF();
        }

        /// <summary>
        /// Used by Refresh. It checks only that the scrip text resolves. Numeric text must map to a
        /// ZALVITRO scrip ID, and other text must map to a non-zero scrip code.
        /// </summary>
        public bool validator()
        {
            try
            {
                // Empty text fails at once, before either lookup is tried.
                if (string.IsNullOrEmpty(ScripIDCodeTxt))
                {
                    Replybox = "Invalid Scrip Code/ID";
                    IsScripCodeFocus = true;
                    return false;
                }
                int value;
                bool isParsed = int.TryParse(ScripIDCodeTxt, out value);
                if (!isParsed)
                {
                    long ScripCode = CommonFunctions.GetScripCodeFromScripID(ScripIDCodeTxt);
                    if (ScripCode == 0)
                    {
                        Replybox = "Invalid Scrip Code/ID";
                        IsScripCodeFocus = true;
                        return false;
                    }
                }
                else
                {
                    // Numeric text is checked by looking up its scrip ID; an empty result means
                    // the code is unknown.
                    string ScripID = CommonFunctions.GetScripId(Convert.ToInt64(ScripIDCodeTxt), Enumerations.Exchange.ZALVITRO.ToString());
                    if (string.IsNullOrEmpty(ScripID))
                    {
                        Replybox = "Invalid Scrip Code/ID";
                        IsScripCodeFocus = true;
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                return false;
            }
        }
        /// <summary>
        /// Routes by SelectedOrderType. Each branch runs Validate, which resolves the scrip globals
        /// and normalises the inputs. It then builds a QuoteEntryModel with prices in hundredths,
        /// appends it to dummyObservableCollection and calls SendQuoteOrderRequest. The pending
        /// list is only changed when the reply arrives.
        /// </summary>
        public void SubmitButtonClick()
        {
            try
            {
                // Reset here, so the globals hold only what the Validate call below resolves.
                ScripId_Global = string.Empty;
                ScripCode_Global = 0;
                Replybox = string.Empty;
                double price;
                int qty;

                if (SelectedOrderType == Enumerations.QuoteOrder.ADD.ToString())
                {
                    if (Validate())
                    {
                        // Uses the code that Validate just resolved, so only one pending quote per
                        // scrip can exist.
                        var recordExist = PendingOrderCollection.Any(x => x.ScripCode == ScripCode_Global.ToString());
                        if (recordExist)
                        {
                            Replybox = "Duplicate Quote Order not allowed";
                            return;
                        }
                        QuoteEntryModel item = new QuoteEntryModel();
                        // A known short client ID is replaced by the complete client ID. Unmatched
                        // text such as "OWN" is stored as typed.
                        MasterSharedMemory.ClientMaster _client = MasterSharedMemory.objClientMasterDict.Values.Where(x => x.ShortClientId == ClientID).FirstOrDefault();
                        if (_client.IsNotNull()) item.ClientID = _client.CompleteClientId;
                        else item.ClientID = ClientID;
                        item.CPcodeTxt = CPcodeTxt;
                        item.ClientType = SelectedClientList;
                        item.SellPercentage = SellPercent;
                        item.BuyQty = BuyQuantity;
                        item.SellQty = SellQuantity;
                        item.BuyRate = BuyRate;
                        item.SellRate = SellRate;
                        item.ScripCode = Convert.ToString(ScripCode_Global);
                        item.ScripCode_l = ScripCode_Global;
                        item.ScripID = ScripId_Global;
                        // Pre-increment, so the counter and the new item both hold the new value.
                        item.QuoteId = ++QuoteId;
                        item.TimeStamp = CustomDigitalWindowVM.GetInstance.CustomTodaysTime.ToString("HH:mm:ss");
                        item.MMOrderSize_s = 2;
                        item.NoofEntries_s = 1;
                        item.AUDflag = Enumerations.QuoteOrder.ADD.ToString();

                        // Empty rates become "0", so the double parsing below yields 0 and the
                        // side counts as absent.
                        if (string.IsNullOrEmpty(item.BuyRate))
                            item.BuyRate = "0";
                        if (string.IsNullOrEmpty(item.SellRate))
                            item.SellRate = "0";
                        // The segment name is looked up with one less than the number that
                        // GetSegmentFromScripCode returns.
                        int SegmentId = CommonFunctions.GetSegmentFromScripCode(ScripCode_Global);
                        item.Segment = CommonFunctions.GetSegmentName(SegmentId - 1);
                        // The qty variable is reused as a temporary for the product ID. If the
                        // returned text is not an integer, ProductID_l becomes 0.
                        int.TryParse(CommonFunctions.GetProductId(ScripCode_Global, Enumerations.Exchange.ZALVITRO.ToString(), item.Segment), out qty);
                        item.ProductID_l = qty;
                        double.TryParse(item.BuyRate, out price);
                        // Rates are turned into integer hundredths, so "10.25" becomes 1025.
                        // Convert.ToInt32 rounds to the nearest integer instead of truncating, so
                        // "10.257" becomes 1026.
                        item.BuyPrice_l = Convert.ToInt32(price * 100);
                        double.TryParse(item.SellRate, out price);
                        item.SellPrice_l = Convert.ToInt32(price * 100);
                        int.TryParse(item.BuyQty, out qty);
                        item.BuyQty_l = qty;
                        int.TryParse(item.SellQty, out qty);
                        item.SellQty_l = qty;
                        // The quote type comes from which sides have both a quantity and a price.
                        // For example, buy 100 at 10.50 with the sell fields empty gives BuyQty_l
                        // 100, BuyPrice_l 1050 and sell values 0, so the type is "B". A side with
                        // only a quantity or only a price fails all three tests and is reported as
                        // invalid.
                        if (item.BuyQty_l > 0 && item.BuyPrice_l > 0 && item.SellQty_l > 0 && item.SellPrice_l > 0)
                        { item.QuoteType = "A"; }
                        else if (item.BuyQty_l > 0 && item.BuyPrice_l > 0 && item.SellQty_l <= 0 && item.SellPrice_l <= 0)
                        { item.QuoteType = "B"; }
                        else if (item.SellQty_l > 0 && item.SellPrice_l > 0 && item.BuyQty_l <= 0 && item.BuyPrice_l <= 0)
                        { item.QuoteType = "S"; }
                        else
                        { Replybox = "Invalid Quantity or Price"; return; }
                        // Added before sending, so the reply handler can find this item as the
                        // first element.
                        dummyObservableCollection.Add(item);
                        SendQuoteOrderRequest(item);
                    }
                }
                if (SelectedOrderType == Enumerations.QuoteOrder.MODIFY.ToString())
                {
                    if (SelectedQuoteEntry != null)
                    {
                        if (Validate())
                        {
                            // Works on a DeepCopy of the stored pending entry for the selected
                            // row's scrip. The stored entry only changes when UpdateDataonResponse
                            // replaces it after a successful reply.
                            var item = PendingOrderCollection.Where(x => x.ScripCode == SelectedQuoteEntry.ScripCode).Select(y => y).FirstOrDefault().DeepCopy();
                            if (item != null)
                            {
                                // Saves the stored scaled values before they are recomputed.
                                // SendQuoteOrderRequest uses the saved sell or buy values to tell
                                // whether a side that is now empty used to be live.
                                item.PrevBuyPrice_l = item.BuyPrice_l;
                                item.PrevBuyQty_l = item.BuyQty_l;
                                item.PrevSellPrice_l = item.SellPrice_l;
                                item.PrevSellQty_l = item.SellQty_l;
                                item.BuyQty = BuyQuantity;
                                item.SellQty = SellQuantity;
                                item.BuyRate = BuyRate;
                                item.SellRate = SellRate;
                                // The _l fields still hold the stored values here, because they
                                // are recomputed only further down. For an "A" quote whose stored
                                // SellQty_l is 0, for example after trades reduced it in
                                // QuoteOnlineProcessing, any non-zero sell input is refused. The
                                // same rule applies to the buy side.
                                if (item.QuoteType == "A")
                                {
                                    if (item.SellQty_l == 0 && (!string.IsNullOrEmpty(SellQuantity) && SellQuantity != "0" || !string.IsNullOrEmpty(SellRate) && SellRate != "0"))
                                    {
                                        Replybox = "Either Buy Qty/Rate can be Modified OR delete & enter a fresh quote";
                                        return;
                                    }
                                    else if (item.BuyQty_l == 0 && (!string.IsNullOrEmpty(BuyQuantity) && BuyQuantity != "0" || !string.IsNullOrEmpty(BuyRate) && BuyRate != "0"))
                                    {
                                        Replybox = "Either Sell Qty/Rate can be Modified OR delete & enter a fresh quote";
                                        return;
                                    }
                                }
                                // A single-sided buy quote cannot gain a sell side through modify.
                                // Any sell quantity or rate other than empty or "0" is refused.
                                if (item.QuoteType == "B")
                                {
                                    if ((!string.IsNullOrEmpty(SellQuantity) && SellQuantity != "0") || (!string.IsNullOrEmpty(SellRate) && SellRate != "0"))
                                    {
                                        Replybox = "Single Sided Quote, Either Buy Qty/Rate can be Modified OR delete & enter a fresh quote";
                                        return;
                                    }
                                }
                                else if (item.QuoteType == "S")
                                {
                                    // Mirror rule: a single-sided sell quote cannot gain a buy
                                    // side through modify.
                                    if ((!string.IsNullOrEmpty(BuyQuantity) && BuyQuantity != "0") || (!string.IsNullOrEmpty(BuyRate) && BuyRate != "0"))
                                    {
                                        Replybox = "Single Sided Quote, Either Sell Qty/Rate can be Modified OR delete & enter a fresh quote";
                                        return;
                                    }
                                }
                                if (string.IsNullOrEmpty(item.BuyRate))
                                    item.BuyRate = "0";
                                if (string.IsNullOrEmpty(item.SellRate))
                                    item.SellRate = "0";
                                // New timestamp from the application's clock, in the same HH:mm:ss
                                // format used for adds.
                                item.TimeStamp = CustomDigitalWindowVM.GetInstance.CustomTodaysTime.ToString("HH:mm:ss");
                                item.MMOrderSize_s = 1;
                                item.NoofEntries_s = 1;
                                item.AUDflag = Enumerations.QuoteOrder.MODIFY.ToString();
                                double.TryParse(item.BuyRate, out price);
                                item.BuyPrice_l = Convert.ToInt32(price * 100);
                                double.TryParse(item.SellRate, out price);
                                item.SellPrice_l = Convert.ToInt32(price * 100);
                                int.TryParse(item.BuyQty, out qty);
                                item.BuyQty_l = qty;
                                int.TryParse(item.SellQty, out qty);
                                item.SellQty_l = qty;
                                // The type is recomputed from the new values. For example, an "A"
                                // quote of buy 100 at 10 and sell 100 at 11, with the sell fields
                                // cleared, becomes "B". Its saved sell values are above 0, so
                                // SendQuoteOrderRequest sends zeros for the sell leg.
                                if (item.BuyQty_l > 0 && item.BuyPrice_l > 0 && item.SellQty_l > 0 && item.SellPrice_l > 0)
                                { item.QuoteType = "A"; }
                                else if (item.BuyQty_l > 0 && item.BuyPrice_l > 0 && item.SellQty_l <= 0 && item.SellPrice_l <= 0)
                                { item.QuoteType = "B"; }
                                else if (item.SellQty_l > 0 && item.SellPrice_l > 0 && item.BuyQty_l <= 0 && item.BuyPrice_l <= 0)
                                { item.QuoteType = "S"; }
                                else
                                { Replybox = "Invalid Quantity or Price"; return; }
                                dummyObservableCollection.Add(item);
                                SendQuoteOrderRequest(item);
                            }
                        }
                    }
                    else Replybox = "Please select a Quote Order to modify";
                }
                // Delete still runs Validate, so the form must hold a valid scrip, client and at
                // least one non-zero quantity or rate. Row selection copies these in. The request
                // itself uses the stored entry's values.
                if (SelectedOrderType == Enumerations.QuoteOrder.DELETE.ToString())
                {
                    if (SelectedQuoteEntry != null)
                    {
                        if (Validate())
                        {
                            // Copies the stored pending entry for the selected scrip. Only the
                            // mode, sizes and timestamp are changed before sending.
                            var item = PendingOrderCollection.Where(x => x.ScripCode == SelectedQuoteEntry.ScripCode).Select(y => y).FirstOrDefault().DeepCopy();
                            item.TimeStamp = CustomDigitalWindowVM.GetInstance.CustomTodaysTime.ToString("HH:mm:ss");
                            item.MMOrderSize_s = 1;
                            item.NoofEntries_s = 1;
                            item.AUDflag = Enumerations.QuoteOrder.DELETE.ToString();
                            dummyObservableCollection.Add(item);
                            SendQuoteOrderRequest(item);
                        }
                    }
                    else Replybox = "Please select a Quote Order to Delete";

                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Checks the percentage, then sets SellRate to the buy rate raised by that percentage.
        /// When a scrip code is resolved, the rate is rounded down to the tick grid, capped at the
        /// upper circuit limit, and raised by one tick if it equals the buy rate.
        /// </summary>
        public void OnSellParentFocusLost()
        {
            try
            {
                int value;
                bool isParsed = int.TryParse(ScripIDCodeTxt, out value);
                decimal qty = new decimal();
                Replybox = string.Empty;
                if (!String.IsNullOrEmpty(SellPercent))
                {
                    // The decimal-place check runs on the raw text before parsing, so "1.234" is
                    // refused.
                    if (SellPercent.Contains(".") && SellPercent.Substring(SellPercent.IndexOf(".") + 1).Length > 2)
                    {
                        Replybox = "Sell Percentage More than 2 decimal places!";
                        return;
                    }
                    // Non-numeric text parses to 0 and becomes "0", which is then reported as a
                    // missing percentage.
                    decimal.TryParse(SellPercent, out qty);
                    SellPercent = qty.ToString();
                    // The percentage in hundredths: 99.99 gives 9999 and passes, while 100 gives
                    // 10000 and is refused.
                    int CheckforSellpercent = Convert.ToInt32(Convert.ToDecimal(SellPercent) * 100);
                    if (SellPercent == "0")
                    { Replybox = "Please Provide Sell Percentage"; return; }
                    if (CheckforSellpercent > 9999)
                    {
                        Replybox = "Sell Percent can't be greater than  99.99%";
                        return;
                    }
                }
                if (!String.IsNullOrEmpty(SellPercent) && !String.IsNullOrEmpty(BuyRate))
                {
                    double Sellpercent_d = Convert.ToDouble(SellPercent);
                    double buyrate_d = Convert.ToDouble(BuyRate);
                    long ScripCode = 0;
                    if (Sellpercent_d >= 100)
                    {
                        Replybox = "Sell Rate Protection can't be greater than 99.99%";
                        return;
                    }
                    if (!string.IsNullOrEmpty(ScripIDCodeTxt))
                    {
                        // A scrip code is resolved only when the text is a scrip ID. Numeric code
                        // text leaves ScripCode at 0 and takes the plain formula at the end.
                        isParsed = int.TryParse(ScripIDCodeTxt, out value);
                        if (!isParsed)
                            ScripCode = CommonFunctions.GetScripCodeFromScripID(ScripIDCodeTxt);
                    }
                    if (ScripCode > 0)
                    {
                        // Upper circuit limit from the broadcast scrip details. It is 0 when the
                        // scrip has no entry, and that skips the cap below.
                        double circuit_limit = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == ScripCode).Select(x => x.Value.UpperCktLmt_l).FirstOrDefault();
                        // Example: 5 percent over a buy rate of 100 gives 5 * 100 / 100 + 100 =
                        // 105.00.
                        double SellRate_d1 = Math.Round(((Sellpercent_d * buyrate_d) / 100 + buyrate_d), 2);
                        long tickSizeRate = CommonFunctions.GetTickSizeRate(ScripCode, 0);
                        // Number of decimals used to scale the rate to whole units before the tick
                        // check.
                        int decimalcount = CommonFunctions.GetDecimal((int)ScripCode, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);
                        string tickSize = CommonFunctions.GetTickSize(ScripCode);
                        if (!string.IsNullOrEmpty(tickSize))
                        {
                            // The rate is scaled by 10 to the power of decimalcount and compared
                            // with the tick size in the same units. Any remainder is subtracted,
                            // which rounds down. With decimalcount 2 and tick size 5, 105.03 gives
                            // 10503 % 5 = 3, so the rate drops by 0.03 to 105.00.
                            if (Convert.ToDouble(tickSize) != 0 && (Convert.ToInt64(Convert.ToDouble(SellRate_d1) * Math.Pow(10, decimalcount)) % Convert.ToInt64(Convert.ToDouble(tickSize))) != 0)
                            {
                                SellRate_d1 -= (((Convert.ToInt64(Convert.ToDouble(SellRate_d1) * Math.Pow(10, decimalcount)) % Convert.ToInt64(Convert.ToDouble(tickSize)))) / Math.Pow(10, decimalcount));
                            }
                        }
                        else { SellRate_d1 = (Sellpercent_d * buyrate_d / 100) + buyrate_d; }
                        if (circuit_limit > 0)
                        {
                            // The limit is compared with the rate times 100, so it is held in
                            // hundredths. A limit of 10400 caps a computed 105.00 at 104.00.
                            if (SellRate_d1 * 100 > circuit_limit)
                                SellRate_d1 = circuit_limit / 100;
                        }
                        // If rounding or the cap brought the rate back to the buy rate, one tick
                        // is added. With tick size 5 and decimalcount 2, 104.00 becomes 104.05.
                        if (buyrate_d == SellRate_d1)
                            SellRate_d1 = SellRate_d1 + (Convert.ToDouble(tickSize) / Math.Pow(10, decimalcount));
                        SellRate = SellRate_d1.ToString("0.00");
                    }
                    else
                        SellRate = ((Sellpercent_d * buyrate_d / 100) + buyrate_d).ToString("0.00");
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Turns a QuoteEntryModel into a QuoteOrderRequest for add, update or delete, and passes
        /// both legs to ValidateLimit with Limit.ORDAUD. It then sends the request and clears the
        /// form. Any exception is logged, and nothing is sent after the point where it occurred.
        /// </summary>
        private void SendQuoteOrderRequest(CommonFrontEnd.Model.Order.QuoteEntryModel item)
        {

            try
            {
                double price;
                string AUDFlag = string.Empty;
                Model.Order.QuoteOrderRequest QuoteOrderReq = new Model.Order.QuoteOrderRequest();
                QuoteOrderReq.MsgType_l = 1040;
                QuoteOrderReq.OrderReferencetag_ll = item.OrderReferencetag_ll;
                QuoteOrderReq.ProductID_l = Convert.ToInt32(item.ProductID_l);
                QuoteOrderReq.LocationId_ll = Convert.ToInt64(UtilityLoginDetails.GETInstance.SenderLocationId);
                // The client type name (CLIENT or OWN from the form) is parsed as an AccountType.
                // A name that is not in that enum throws, lands in the catch, and no request goes
                // out.
                QuoteOrderReq.CAClass_s = Convert.ToInt16((int)(Enum.Parse(typeof(Enumerations.AccountType), item.ClientType.ToString())));
                QuoteOrderReq.ClientId_ca = item.ClientID;
                QuoteOrderReq.Cpcode_ca = item.CPcodeTxt;
                QuoteOrderReq.Filler = 0;
                QuoteOrderReq.MMOrderSize_s = item.MMOrderSize_s;
                QuoteOrderReq.NoofEntries_s = item.NoofEntries_s;
                // The scrip code text is converted to int for the request field.
                QuoteOrderReq.ScripCode_l = Convert.ToInt32(item.ScripCode);
                QuoteOrderReq.MsgTag_l = item.MsgTag_l;
                QuoteOrderReq.Filler_l = 0;
                // Add sends the scaled values prepared in SubmitButtonClick. For a single-sided
                // quote, the unused leg carries CommonFunctions.NOVALUE_INT in both price and
                // quantity.
                if (item.AUDflag == Enumerations.QuoteOrder.ADD.ToString())
                {
                    AUDFlag = Enumerations.Order.Modes.A.ToString();
                    QuoteOrderReq.BuyPrice_l = Convert.ToInt32(item.BuyPrice_l);
                    QuoteOrderReq.SellPrice_l = Convert.ToInt32(item.SellPrice_l);
                    QuoteOrderReq.BuyQty_l = Convert.ToInt32(item.BuyQty_l);
                    QuoteOrderReq.SellQty_l = Convert.ToInt32(item.SellQty_l);
                    if (item.QuoteType == "B")
                    { QuoteOrderReq.SellPrice_l = CommonFunctions.NOVALUE_INT; QuoteOrderReq.SellQty_l = CommonFunctions.NOVALUE_INT; }
                    else if (item.QuoteType == "S")
                    { QuoteOrderReq.BuyPrice_l = CommonFunctions.NOVALUE_INT; QuoteOrderReq.BuyQty_l = CommonFunctions.NOVALUE_INT; }
                }
                else if (item.AUDflag == Enumerations.QuoteOrder.MODIFY.ToString())
                {
                    AUDFlag = Enumerations.Order.Modes.U.ToString();
                    double.TryParse(item.BuyRate, out price);
                    QuoteOrderReq.BuyPrice_l = Convert.ToInt32(price * 100);
                    double.TryParse(item.SellRate, out price);
                    QuoteOrderReq.SellPrice_l = Convert.ToInt32(price * 100);
                    QuoteOrderReq.BuyQty_l = Convert.ToInt32(item.BuyQty_l);
                    QuoteOrderReq.SellQty_l = Convert.ToInt32(item.SellQty_l);

                    // For a buy-only result, a sell leg that previously had a price or quantity is
                    // sent as zeros. A sell leg that never existed is sent as NOVALUE_INT, as on
                    // add.
                    if (item.QuoteType == "B")
                    {
                        if (item.PrevSellPrice_l > 0 || item.PrevSellQty_l > 0)
                        { QuoteOrderReq.SellPrice_l = 0; QuoteOrderReq.SellQty_l = 0; }
                        else { QuoteOrderReq.SellPrice_l = CommonFunctions.NOVALUE_INT; QuoteOrderReq.SellQty_l = CommonFunctions.NOVALUE_INT; }
                    }
                    else if (item.QuoteType == "S")
                    {
                        if (item.PrevBuyPrice_l > 0 || item.PrevBuyPrice_l > 0)
                        { QuoteOrderReq.BuyPrice_l = 0; QuoteOrderReq.BuyQty_l = 0; }
                        else { QuoteOrderReq.BuyPrice_l = CommonFunctions.NOVALUE_INT; QuoteOrderReq.BuyQty_l = CommonFunctions.NOVALUE_INT; }
                    }
                }
                else if (item.AUDflag == Enumerations.QuoteOrder.DELETE.ToString())
                {
                    AUDFlag = Enumerations.Order.Modes.D.ToString();
                    if (item.QuoteType == "A")
                    {
                        QuoteOrderReq.BuyPrice_l = CommonFunctions.NOVALUE_INT; QuoteOrderReq.SellPrice_l = CommonFunctions.NOVALUE_INT;
                        QuoteOrderReq.BuyQty_l = 0; QuoteOrderReq.SellQty_l = 0;
                    }
                    if (item.QuoteType == "B")
                    { QuoteOrderReq.SellPrice_l = CommonFunctions.NOVALUE_INT; QuoteOrderReq.SellQty_l = CommonFunctions.NOVALUE_INT; QuoteOrderReq.BuyPrice_l = 0; QuoteOrderReq.BuyQty_l = 0; }
                    else if (item.QuoteType == "S")
                    { QuoteOrderReq.BuyPrice_l = CommonFunctions.NOVALUE_INT; QuoteOrderReq.BuyQty_l = CommonFunctions.NOVALUE_INT; QuoteOrderReq.SellPrice_l = 0; QuoteOrderReq.SellQty_l = 0; }

                }

                // Model creation to check limit of the ordered scrip.
                OrderModel _QuoteOrderModel = new OrderModel();
                // Buy leg model, built from the item's buy quantity and rate with the A, U or D
                // mode chosen above.
                CommonFunctions.ModelCreation(item.ScripCode, item.ScripID, item.Segment, Enumerations.Order.BuySellFlag.B.ToString(), item.BuyQty_l.ToString(), item.BuyQty_l.ToString(), item.BuyRate, "", item.ClientType, item.ClientID, QuoteOrderType, Enumerations.Order.RetType.EOS.ToString(), item.CPcodeTxt, false, false, "", AUDFlag, ref _QuoteOrderModel);
                CommonFunctions.ValidateLimit(Enumerations.Order.Exchanges.ZALVITRO.ToString(), 0, Limit.ORDAUD, _QuoteOrderModel.Segment, _QuoteOrderModel);

                // A fresh OrderModel is used for the sell leg, so no values carry over from the
                // buy leg's model.
                _QuoteOrderModel = new OrderModel();
                CommonFunctions.ModelCreation(item.ScripCode, item.ScripID, item.Segment, Enumerations.Order.BuySellFlag.S.ToString(), item.SellQty_l.ToString(), item.SellQty_l.ToString(), item.SellRate, "", item.ClientType, item.ClientID, QuoteOrderType, Enumerations.Order.RetType.EOS.ToString(), item.CPcodeTxt, false, false, "", AUDFlag, ref _QuoteOrderModel);
                CommonFunctions.ValidateLimit(Enumerations.Order.Exchanges.ZALVITRO.ToString(), 0, Limit.ORDAUD, _QuoteOrderModel.Segment, _QuoteOrderModel);
                // The request goes through OrderRequestProcessor with the AddOrder strategy. The
                // form is then cleared. If the reply is a rejection, OnUpdatedDataGridRow fills it
                // back in from the item.
                OrderRequestProcessor processRequest = new OrderRequestProcessor(new AddOrder());
                processRequest.ProcessRequest(QuoteOrderReq);
                ClearFields();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Applies a quote order reply to the item in flight. An accepted reply adds, replaces or
        /// removes the pending entry. A rejected reply releases both legs' limits, puts the item
        /// back in the form and shows the reason text. The in-flight list is cleared at the end in
        /// every case.
        /// </summary>
        public static void UpdateDataonResponse(Model.ETIMessageStructure.EQuoteOrderReply objmodel)
        {
            try
            {
                // Nothing is applied when the reply is null or no request is in flight. The clear
                // at the end still runs.
                if (objmodel.IsNotNull() && dummyObservableCollection.Count >= 1)
                {
                    Model.ETIMessageStructure.QuoteOrderResRepeat objQuoteOrderResRepeat = new Model.ETIMessageStructure.QuoteOrderResRepeat();
                    var item = new QuoteEntryModel();
                    // The item is the oldest in-flight entry. The new QuoteEntryModel created on
                    // the line above is replaced at once.
                    item = dummyObservableCollection[0];
                    // The first repeat entry is read only when the reply reports rejected entries.
                    // Otherwise the default object from above stays in place.
                    if (objmodel.NoOfRejectedEntries > 0)
                        objQuoteOrderResRepeat = (Model.ETIMessageStructure.QuoteOrderResRepeat)objmodel.QuoteOrderResRepeat[0];
                    // Counted as accepted when nothing was rejected, or when the first repeat
                    // entry has Status 0.
                    if (objmodel.NoOfRejectedEntries == 0 || (objmodel.NoOfRejectedEntries > 0 && objQuoteOrderResRepeat.Status == 0))
                    {

                        if (item.AUDflag == Enumerations.QuoteOrder.ADD.ToString())
                        {
                            // The in-flight object itself becomes the pending entry, so later
                            // edits to it show in the list.
                            PendingOrderCollection.Add(item);
                            GetInstance.Replybox = "Order Added Successfully";
                        }
                        if (item.AUDflag == Enumerations.QuoteOrder.MODIFY.ToString())
                        {
                            // Replaces the stored entry for the same scrip with the modified copy.
                            // The replacement moves to the end of the list.
                            var UpdatedItem = PendingOrderCollection.Where(x => x.ScripCode == item.ScripCode).FirstOrDefault();
                            if (UpdatedItem != null)
                            {
                                PendingOrderCollection.Remove(UpdatedItem);
                                PendingOrderCollection.Add(item);
                                GetInstance.Replybox = "Order Updated Successfully";
                            }
                        }
                        if (item.AUDflag == Enumerations.QuoteOrder.DELETE.ToString())
                        {
                            var RemoveItem = PendingOrderCollection.Where(x => x.ScripCode == item.ScripCode).FirstOrDefault();
                            if (RemoveItem != null)
                            {
                                PendingOrderCollection.Remove(RemoveItem);
                                RemoveItem = RemoveItem.DeepCopy();
                                int Quantity = 0;
                                // A deleted quote that had buy or sell executions is copied with
                                // its quantities set to "0" into the fully executed list, so its
                                // trades stay visible. A quote without executions is simply
                                // dropped.
                                if (int.TryParse(RemoveItem.ExectueBuyQty, out Quantity) && Quantity > 0 || (int.TryParse(RemoveItem.ExectueSellQty, out Quantity) && Quantity > 0))
                                {
                                    RemoveItem.BuyQty = "0";
                                    RemoveItem.SellQty = "0";
                                    FullyExecutedOrderCollection.Add(RemoveItem);
                                }
                            }
                            // The delete confirmation is shown even when no pending entry matched
                            // the scrip.
                            GetInstance.Replybox = "Order Deleted Successfully";
                        }
                        // Refreshes whichever tab QuoteButtonClick selects.
                        DisplayQuoteOrderCollection(QuoteButtonClick);
                    }
                    else if (objQuoteOrderResRepeat.Status == 0)
                    {
                        // Removes the scrip's pending entry, keeping executed quantities in the
                        // fully executed list in the same way as the delete branch above.
                        var RemoveItem = PendingOrderCollection.Where(x => x.ScripCode == item.ScripCode).FirstOrDefault();
                        if (RemoveItem != null)
                        {
                            PendingOrderCollection.Remove(RemoveItem);
                            RemoveItem = RemoveItem.DeepCopy();
                            int Quantity = 0;
                            if (int.TryParse(RemoveItem.ExectueBuyQty, out Quantity) && Quantity > 0 || (int.TryParse(RemoveItem.ExectueSellQty, out Quantity) && Quantity > 0))
                            {
                                RemoveItem.BuyQty = "0";
                                RemoveItem.SellQty = "0";
                                FullyExecutedOrderCollection.Add(RemoveItem);
                            }
                        }
                        GetInstance.Replybox = "Order Deleted Successfully";
                        DisplayQuoteOrderCollection(QuoteButtonClick);
                    }
                    else
                    {
                        // Rejection path. It runs only when the reply carries repeat entries, and
                        // uses the first one for the reason code.
                        if (objmodel.QuoteOrderResRepeat.Count > 0)
                        {
                            var Quoteitem = dummyObservableCollection.Select(x => x).FirstOrDefault();
                            Model.ETIMessageStructure.QuoteOrderResRepeat objQuoteOrderResRepeat1 = (Model.ETIMessageStructure.QuoteOrderResRepeat)objmodel.QuoteOrderResRepeat.FirstOrDefault();
                            // Model creation to remove the pending entry of quote.
                            OrderModel _QuoteOrderModel = new OrderModel();
                            // Both legs are passed to ValidateLimit with Limit.REJECTED and mode
                            // A, using the in-flight item's quantities and rates.
                            CommonFunctions.ModelCreation(Quoteitem.ScripCode, Quoteitem.ScripID, Quoteitem.Segment, Enumerations.Order.BuySellFlag.B.ToString(), Quoteitem.BuyQty_l.ToString(), Quoteitem.BuyQty_l.ToString(), Quoteitem.BuyRate, "", Quoteitem.ClientType, Quoteitem.ClientID, QuoteOrderType, Enumerations.Order.RetType.EOS.ToString(), Quoteitem.CPcodeTxt, false, false, "", Enumerations.Order.Modes.A.ToString(), ref _QuoteOrderModel);
                            CommonFunctions.ValidateLimit(Enumerations.Order.Exchanges.ZALVITRO.ToString(), 0, Limit.REJECTED, _QuoteOrderModel.Segment, _QuoteOrderModel);

                            _QuoteOrderModel = new OrderModel();
                            CommonFunctions.ModelCreation(Quoteitem.ScripCode, Quoteitem.ScripID, Quoteitem.Segment, Enumerations.Order.BuySellFlag.S.ToString(), Quoteitem.SellQty_l.ToString(), Quoteitem.SellQty_l.ToString(), Quoteitem.SellRate, "", Quoteitem.ClientType, Quoteitem.ClientID, QuoteOrderType, Enumerations.Order.RetType.EOS.ToString(), Quoteitem.CPcodeTxt, false, false, "", Enumerations.Order.Modes.A.ToString(), ref _QuoteOrderModel);
                            CommonFunctions.ValidateLimit(Enumerations.Order.Exchanges.ZALVITRO.ToString(), 0, Limit.REJECTED, _QuoteOrderModel.Segment, _QuoteOrderModel);

                            // Puts the rejected item's values back in the form, so the user can
                            // correct them and submit again.
                            GetInstance.OnUpdatedDataGridRow(Quoteitem);
                            // The numeric reason code is turned into text by
                            // GetErrorTextForQuotes. Codes it does not list show "Error Unknown".
                            GetInstance.Replybox = GetErrorTextForQuotes(objQuoteOrderResRepeat1.RejectedReason);
                        }
                    }
                }
                // Runs even when the reply was null, so an in-flight item is never matched with a
                // later reply.
                dummyObservableCollection.Clear();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Handles a separate rejection message for the oldest in-flight item. It releases both
        /// legs' limits with Limit.REJECTED and mode A, refills the form, clears the in-flight list
        /// and shows the message's own reason text.
        /// </summary>
        public static void QuoteRejectionResponse(Model.ETIMessageStructure.EQuoteRejectionResponse obj)
        {
            try
            {
                var Quoteitem = dummyObservableCollection.Select(x => x).FirstOrDefault();
                // Model creation to remove the pending entry of quote.
                OrderModel _QuoteOrderModel = new OrderModel();
                CommonFunctions.ModelCreation(Quoteitem.ScripCode, Quoteitem.ScripID, Quoteitem.Segment, Enumerations.Order.BuySellFlag.B.ToString(), Quoteitem.BuyQty_l.ToString(), Quoteitem.BuyQty_l.ToString(), Quoteitem.BuyRate, "", Quoteitem.ClientType, Quoteitem.ClientID, QuoteOrderType, Enumerations.Order.RetType.EOS.ToString(), Quoteitem.CPcodeTxt, false, false, "", Enumerations.Order.Modes.A.ToString(), ref _QuoteOrderModel);
                CommonFunctions.ValidateLimit(Enumerations.Order.Exchanges.ZALVITRO.ToString(), 0, Limit.REJECTED, _QuoteOrderModel.Segment, _QuoteOrderModel);

                _QuoteOrderModel = new OrderModel();
                CommonFunctions.ModelCreation(Quoteitem.ScripCode, Quoteitem.ScripID, Quoteitem.Segment, Enumerations.Order.BuySellFlag.S.ToString(), Quoteitem.SellQty_l.ToString(), Quoteitem.SellQty_l.ToString(), Quoteitem.SellRate, "", Quoteitem.ClientType, Quoteitem.ClientID, QuoteOrderType, Enumerations.Order.RetType.EOS.ToString(), Quoteitem.CPcodeTxt, false, false, "", Enumerations.Order.Modes.A.ToString(), ref _QuoteOrderModel);
                CommonFunctions.ValidateLimit(Enumerations.Order.Exchanges.ZALVITRO.ToString(), 0, Limit.REJECTED, _QuoteOrderModel.Segment, _QuoteOrderModel);

                GetInstance.OnUpdatedDataGridRow(Quoteitem);
                dummyObservableCollection.Clear();
                GetInstance.Replybox = obj.RejectedReasonText;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Clears the grid source and refills it with the same object references from one list: 0
        /// pending, 1 fully executed, 2 returned. Any other value leaves the grid empty.
        /// </summary>
        public static void DisplayQuoteOrderCollection(int x)
        {
            try
            {
                QuoteOrderCollection.Clear();
                if (x == 0)
                {
                    foreach (QuoteEntryModel mItem in PendingOrderCollection)
                    {
                        QuoteOrderCollection.Add(mItem);
                    }
                }
                if (x == 1)
                {
                    foreach (QuoteEntryModel mItem in FullyExecutedOrderCollection)
                    {
                        QuoteOrderCollection.Add(mItem);
                    }
                }
                if (x == 2)
                {
                    foreach (QuoteEntryModel mItem in ReturnOrderCollection)
                    {
                        QuoteOrderCollection.Add(mItem);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Copies the selected row into the form, either fully (pending tab) or only positions and
        /// averages (returned tab). ClientID is assigned before CPcodeTxt because the ClientID
        /// setter's lookup can blank the CP code, and assigning CPcodeTxt last restores the row's
        /// value.
        /// </summary>
        public void OnSelectedDataGridRow()
        {
            try
            {
                if (SelectedQuoteEntry != null && IsDataPopulated == true)
                {
                    BuyRate = !string.IsNullOrEmpty(SelectedQuoteEntry.BuyRate) ? SelectedQuoteEntry.BuyRate : string.Empty;
                    BuyQuantity = !string.IsNullOrEmpty(SelectedQuoteEntry.BuyQty) ? SelectedQuoteEntry.BuyQty : string.Empty;
                    SellQuantity = !string.IsNullOrEmpty(SelectedQuoteEntry.SellQty) ? SelectedQuoteEntry.SellQty : string.Empty;
                    SellRate = !string.IsNullOrEmpty(SelectedQuoteEntry.SellRate) ? SelectedQuoteEntry.SellRate : string.Empty;
                    ScripIDCodeTxt = !string.IsNullOrEmpty(SelectedQuoteEntry.ScripID) ? SelectedQuoteEntry.ScripID : string.Empty;
                    ClientID = !string.IsNullOrEmpty(SelectedQuoteEntry.ClientID) ? SelectedQuoteEntry.ClientID : string.Empty;
                    BuyPosition = !string.IsNullOrEmpty(SelectedQuoteEntry.ExectueBuyQty) ? SelectedQuoteEntry.ExectueBuyQty : string.Empty;
                    SellPosition = !string.IsNullOrEmpty(SelectedQuoteEntry.ExectueSellQty) ? SelectedQuoteEntry.ExectueSellQty : string.Empty;
                    BuyAvgrate = !string.IsNullOrEmpty(SelectedQuoteEntry.AvgBuyRate) ? SelectedQuoteEntry.AvgBuyRate : string.Empty;
                    SellAvgrate = !string.IsNullOrEmpty(SelectedQuoteEntry.AvgSellRate) ? SelectedQuoteEntry.AvgSellRate : string.Empty;
                    CPcodeTxt = !string.IsNullOrEmpty(SelectedQuoteEntry.CPcodeTxt) ? SelectedQuoteEntry.CPcodeTxt : string.Empty;

                }
                else if (SelectedQuoteEntry != null && QuoteButtonClick == 2)
                {
                    BuyPosition = !string.IsNullOrEmpty(SelectedQuoteEntry.ExectueBuyQty) ? SelectedQuoteEntry.ExectueBuyQty : string.Empty;
                    SellPosition = !string.IsNullOrEmpty(SelectedQuoteEntry.ExectueSellQty) ? SelectedQuoteEntry.ExectueSellQty : string.Empty;
                    BuyAvgrate = !string.IsNullOrEmpty(SelectedQuoteEntry.AvgBuyRate) ? SelectedQuoteEntry.AvgBuyRate : string.Empty;
                    SellAvgrate = !string.IsNullOrEmpty(SelectedQuoteEntry.AvgSellRate) ? SelectedQuoteEntry.AvgSellRate : string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Same copy as OnSelectedDataGridRow but from any model and without tab checks. The
        /// rejection handlers use it to restore the submitted values. CPcodeTxt is again assigned
        /// after ClientID, so the client lookup cannot leave it blank.
        /// </summary>
        public void OnUpdatedDataGridRow(QuoteEntryModel oQuoteEntryModel)
        {
            try
            {
                if (oQuoteEntryModel.IsNotNull())
                {
                    BuyRate = !string.IsNullOrEmpty(oQuoteEntryModel.BuyRate) ? oQuoteEntryModel.BuyRate : string.Empty;
                    BuyQuantity = !string.IsNullOrEmpty(oQuoteEntryModel.BuyQty) ? oQuoteEntryModel.BuyQty : string.Empty;
                    SellQuantity = !string.IsNullOrEmpty(oQuoteEntryModel.SellQty) ? oQuoteEntryModel.SellQty : string.Empty;
                    SellRate = !string.IsNullOrEmpty(oQuoteEntryModel.SellRate) ? oQuoteEntryModel.SellRate : string.Empty;
                    ScripIDCodeTxt = !string.IsNullOrEmpty(oQuoteEntryModel.ScripID) ? oQuoteEntryModel.ScripID : string.Empty;
                    ClientID = !string.IsNullOrEmpty(oQuoteEntryModel.ClientID) ? oQuoteEntryModel.ClientID : string.Empty;
                    BuyPosition = !string.IsNullOrEmpty(oQuoteEntryModel.ExectueBuyQty) ? oQuoteEntryModel.ExectueBuyQty : string.Empty;
                    SellPosition = !string.IsNullOrEmpty(oQuoteEntryModel.ExectueSellQty) ? oQuoteEntryModel.ExectueSellQty : string.Empty;
                    BuyAvgrate = !string.IsNullOrEmpty(oQuoteEntryModel.AvgBuyRate) ? oQuoteEntryModel.AvgBuyRate : string.Empty;
                    SellAvgrate = !string.IsNullOrEmpty(oQuoteEntryModel.AvgSellRate) ? oQuoteEntryModel.AvgSellRate : string.Empty;
                    CPcodeTxt = !string.IsNullOrEmpty(oQuoteEntryModel.CPcodeTxt) ? oQuoteEntryModel.CPcodeTxt : string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Maps a quote rejection reason code to its display text with a fixed switch. Any code not
        /// listed falls to "Error Unknown".
        /// </summary>
        public static string GetErrorTextForQuotes(int ReasonCode)
        {
            string ReasonText = string.Empty;
            switch (ReasonCode)
            {
                case 1: ReasonText = "Inactive scrip / Invalid scrip - product mapping"; break;
                case 6: ReasonText = "Duplicate Request For The Same Scrip"; break;
                case 8: ReasonText = "Invalid Price"; break;
                case 16: ReasonText = "No Reference Price Available"; break;
                case 100: ReasonText = "Single Sided Quotes Not Allowed"; break;
                case 103: ReasonText = "Invalid Quoting Model"; break;
                case 106: ReasonText = "Invalid Qty"; break;
                case 107: ReasonText = "Invalid Underlying Price"; break;
                case 108: ReasonText = "Bid Price Not Reasonable"; break;
                case 109: ReasonText = "Ask Price Not Reasonable"; break;
                case 110: ReasonText = "Bid Price Exceeds Range"; break;
                case 111: ReasonText = "Ask Price Exceeds Range"; break;
                case 115: ReasonText = "Instrument State Freeze"; break;
                case 116: ReasonText = "Quote Already Cancelled"; break;
                case 117: ReasonText = "Pre Trade Risk Session Limit Exceeded"; break;
                case 118: ReasonText = "Pre Trade Risk BU Limit Exceeded"; break;
                case 131: ReasonText = "Quoting Allowed Only During Continuous Session"; break;
                case 132: ReasonText = "Location Id Not Set"; break;
                case 133: ReasonText = "Client Code Not Set"; break;
                case 134: ReasonText = "Client Code Modification Not Allowed For Quotes In Case Of Partial Trades"; break;
                case 135: ReasonText = "Client Type Not Set"; break;
                case 136: ReasonText = "Invalid Client Type - Client Code Combination"; break;
                case 137: ReasonText = "OWN Client Type Not Allowed In 4 Lakh And 6 Lakh Scrips"; break;
                case 138: ReasonText = "Message Tag Not Set"; break;
                case 139: ReasonText = "Quote Beyond Price Band In Any One Of The Legs"; break;
                case 140: ReasonText = "Quantity Not A Multiple Of Lot Size"; break;
                case 141: ReasonText = "Quotes Not Allowed In RRM"; break;
                case 142: ReasonText = "Amount Exceeds TVL"; break;
                case 143: ReasonText = "Quotes Not Allowed In Auction"; break;
                case 144: ReasonText = "Client Code Debarred"; break;
                case 145: ReasonText = "Price Not Multiple Of Tick Size"; break;
                case 146: ReasonText = "Quotes Not Allowed In Post Closing"; break;
                case 147: ReasonText = "Participant Code Cannot Be Modified"; break;
                case 148: ReasonText = "Client Type Cannot Be Modified"; break;
                case 149: ReasonText = "Session Id - Scrip Combination Not Allowed For Quoting"; break;
                case 150: ReasonText = "Invalid Participant Code"; break;
                case 151: ReasonText = "Price Band Not Set"; break;
                case 152: ReasonText = "Tick Size Not set"; break;
                case 153: ReasonText = "Only OWN Client Type Can Be Used For Quotes"; break;
                case 154: ReasonText = "Quote Value Should Be Greater Than Or Equal To 5000"; break;
                default: ReasonText = "Error Unknown"; break;
            }
            return ReasonText;
        }

        /// <summary>
        /// Records a trade in the fully executed list, keyed by scrip code and transaction tag. A
        /// new key adds a fresh entry. A known key has its executed quantity and average rate for
        /// the trade's side merged through CalculateAverage. The grid is not refreshed here.
        /// </summary>
        public static void QuoteOfflineProcessing(Model.Trade.TradeUMS oTradeUMS)
        {
            try
            {
                QuoteEntryModel oQuoteEntryModel = new QuoteEntryModel();
                if (oTradeUMS.IsNotNull())
                {
                    oQuoteEntryModel.ClientID = oTradeUMS.Client;
                    oQuoteEntryModel.CPcodeTxt = oTradeUMS.CPCode;
                    oQuoteEntryModel.ClientType = oTradeUMS.ClientType;
                    if (oTradeUMS.BSFlag == Enumerations.Order.BuySellFlag.B.ToString())
                    {
                        oQuoteEntryModel.ExectueBuyQty = oTradeUMS.LastQty.ToString();
                        oQuoteEntryModel.AvgBuyRate = oTradeUMS.RateInRupeesString;
                    }
                    if (oTradeUMS.BSFlag == Enumerations.Order.BuySellFlag.S.ToString())
                    {
                        oQuoteEntryModel.ExectueSellQty = oTradeUMS.LastQty.ToString();
                        oQuoteEntryModel.AvgSellRate = oTradeUMS.RateInRupeesString;
                    }
                    oQuoteEntryModel.ScripCode = oTradeUMS.ScripCode.ToString();
                    oQuoteEntryModel.ScripCode_l = oTradeUMS.ScripCode;
                    oQuoteEntryModel.ScripID = oTradeUMS.ScripID;
                    oQuoteEntryModel.TimeStamp = oTradeUMS.TimeOnly;
                    oQuoteEntryModel.TransactionTag = oTradeUMS.TransactionTag;
                    // The match needs both the scrip code and the transaction tag, so trades of
                    // one scrip with different tags stay separate entries.
                    var isAlreadyPresent = FullyExecutedOrderCollection.Where(x => x.ScripCode_l == oTradeUMS.ScripCode && x.TransactionTag == (long)oTradeUMS.TransactionTag).FirstOrDefault();
                    if (isAlreadyPresent == null)
                        FullyExecutedOrderCollection.Add(oQuoteEntryModel);
                    else
                    {
                        // The entry is removed and re-added below, which moves it to the end of
                        // the list.
                        FullyExecutedOrderCollection.Remove(isAlreadyPresent);
                        if (oTradeUMS.BSFlag == Enumerations.Order.BuySellFlag.B.ToString())
                        {
                            string AvgBuyQty = string.Empty;
                            string AvgBuyRate = string.Empty;
                            CalculateAverage oCalculateAverage = new CalculateAverage();
                            oCalculateAverage.prevQty = isAlreadyPresent.ExectueBuyQty;
                            oCalculateAverage.prevRate = isAlreadyPresent.AvgBuyRate;
                            oCalculateAverage.newQty = oTradeUMS.LastQty.ToString();
                            oCalculateAverage.newRate = oTradeUMS.RateInRupeesString;
                            // FindAverage gets the previous and new quantity and rate. If it
                            // returns null, a message is shown and the entry is re-added with its
                            // old values.
                            CalculateAverage objAverage = oCalculateAverage.FindAverage(oCalculateAverage);
                            if (objAverage == null)
                                GetInstance.Replybox = "Error while calculate buy average";
                            else
                            {
                                isAlreadyPresent.ExectueBuyQty = objAverage.avgQty;
                                isAlreadyPresent.AvgBuyRate = objAverage.avgRate;
                            }
                        }
                        if (oTradeUMS.BSFlag == Enumerations.Order.BuySellFlag.S.ToString())
                        {
                            CalculateAverage oCalculateAverage = new CalculateAverage();
                            oCalculateAverage.prevQty = isAlreadyPresent.ExectueSellQty;
                            oCalculateAverage.prevRate = isAlreadyPresent.AvgSellRate;
                            oCalculateAverage.newQty = oTradeUMS.LastQty.ToString();
                            oCalculateAverage.newRate = oTradeUMS.RateInRupeesString;
                            CalculateAverage objAverage = oCalculateAverage.FindAverage(oCalculateAverage);
                            if (objAverage == null)
                                GetInstance.Replybox = "Error while calculate sell average";
                            else
                            {
                                isAlreadyPresent.ExectueSellQty = objAverage.avgQty;
                                isAlreadyPresent.AvgSellRate = objAverage.avgRate;
                            }
                        }
                        FullyExecutedOrderCollection.Add(isAlreadyPresent);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Applies a trade to the pending quote for its scrip. It merges the executed quantity and
        /// average rate, and reduces the remaining quantity on the traded side. The quote moves to
        /// the fully executed list once both remaining sides reach zero. The grid is refreshed
        /// afterwards, even when the trade is null.
        /// </summary>
        public static void QuoteOnlineProcessing(Model.Trade.TradeUMS oTradeUMS)
        {
            try
            {
                QuoteEntryModel oQuoteEntryModel = new QuoteEntryModel();
                if (oTradeUMS.IsNotNull())
                {
                    oQuoteEntryModel.ClientID = oTradeUMS.Client;
                    oQuoteEntryModel.CPcodeTxt = oTradeUMS.CPCode;
                    oQuoteEntryModel.ClientType = oTradeUMS.ClientType;
                    if (oTradeUMS.BSFlag == Enumerations.Order.BuySellFlag.B.ToString())
                        oQuoteEntryModel.ExectueBuyQty = oTradeUMS.LastQty.ToString();
                    else if (oTradeUMS.BSFlag == Enumerations.Order.BuySellFlag.S.ToString())
                        oQuoteEntryModel.ExectueSellQty = oTradeUMS.LastQty.ToString();
                    oQuoteEntryModel.ScripCode = oTradeUMS.ScripCode.ToString();
                    oQuoteEntryModel.ScripCode_l = oTradeUMS.ScripCode;
                    oQuoteEntryModel.ScripID = oTradeUMS.ScripID;
                    oQuoteEntryModel.TimeStamp = oTradeUMS.TimeOnly;
                    // Matches on scrip code alone, which relies on there being at most one pending
                    // quote per scrip.
                    var isAlreadyPresent = PendingOrderCollection.Where(x => x.ScripCode_l == oTradeUMS.ScripCode).FirstOrDefault();

                    if (isAlreadyPresent == null)
                        PendingOrderCollection.Add(oQuoteEntryModel);
                    else
                    {
                        PendingOrderCollection.Remove(isAlreadyPresent);
                        // The stored entry is removed and replaced by a changed copy, so the
                        // objects already shown keep their old values until the grid is refilled.
                        isAlreadyPresent = isAlreadyPresent.DeepCopy();
                        if (oTradeUMS.BSFlag == Enumerations.Order.BuySellFlag.B.ToString())
                        {
                            string AvgBuyQty = string.Empty;
                            string AvgBuyRate = string.Empty;
                            CalculateAverage oCalculateAverage = new CalculateAverage();
                            oCalculateAverage.prevQty = isAlreadyPresent.ExectueBuyQty;
                            oCalculateAverage.prevRate = isAlreadyPresent.AvgBuyRate;
                            oCalculateAverage.newQty = oTradeUMS.LastQty.ToString();
                            oCalculateAverage.newRate = oTradeUMS.RateInRupeesString;
                            CalculateAverage objAverage = oCalculateAverage.FindAverage(oCalculateAverage);
                            if (objAverage == null)
                            {
                                GetInstance.Replybox = "Error while calculate buy average";
                                isAlreadyPresent.RejectedReason = "Error while calculate buy average";
                            }
                            else
                            {
                                isAlreadyPresent.ExectueBuyQty = objAverage.avgQty;
                                isAlreadyPresent.AvgBuyRate = objAverage.avgRate;
                            }
                            // The remaining buy quantity drops by the traded amount. For example,
                            // 500 less a trade of 200 leaves 300, and the text field is updated to
                            // match.
                            isAlreadyPresent.BuyQty_l = isAlreadyPresent.BuyQty_l - oTradeUMS.LastQty;
                            isAlreadyPresent.BuyQty = isAlreadyPresent.BuyQty_l.ToString();
                        }
                        if (oTradeUMS.BSFlag == Enumerations.Order.BuySellFlag.S.ToString())
                        {
                            CalculateAverage oCalculateAverage = new CalculateAverage();
                            oCalculateAverage.prevQty = isAlreadyPresent.ExectueSellQty;
                            oCalculateAverage.prevRate = isAlreadyPresent.AvgSellRate;
                            oCalculateAverage.newQty = oTradeUMS.LastQty.ToString();
                            oCalculateAverage.newRate = oTradeUMS.RateInRupeesString;
                            CalculateAverage objAverage = oCalculateAverage.FindAverage(oCalculateAverage);
                            if (objAverage == null)
                            {
                                GetInstance.Replybox = "Error while calculate buy average";
                                isAlreadyPresent.RejectedReason = "Error while calculate buy average";
                            }
                            else
                            {
                                isAlreadyPresent.ExectueSellQty = objAverage.avgQty;
                                isAlreadyPresent.AvgSellRate = objAverage.avgRate;
                            }
                            // The remaining sell quantity drops by the traded amount in the same
                            // way.
                            isAlreadyPresent.SellQty_l = isAlreadyPresent.SellQty_l - oTradeUMS.LastQty;
                            isAlreadyPresent.SellQty = isAlreadyPresent.SellQty_l.ToString();
                        }
                        // Both remaining sides at zero moves the quote to fully executed. For
                        // example, a buy-only quote of 500 with a trade of 500 reaches 0 on both
                        // sides. Otherwise the copy goes back to the end of the pending list.
                        if (isAlreadyPresent.BuyQty_l == 0 && isAlreadyPresent.SellQty_l == 0)
                            FullyExecutedOrderCollection.Add(isAlreadyPresent);
                        else
                            PendingOrderCollection.Add(isAlreadyPresent);
                    }
                }
                DisplayQuoteOrderCollection(QuoteButtonClick);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Recomputes the title with the same GetTraderLimit call as the constructor. Errors are
        /// only logged.
        /// </summary>
        public void UpdateQuoteOrderTitleBar()
        {
            try
            {
                HeaderTitle = CommonFunctions.GetTraderLimit(0, Limit.g_Limit[0], "N", QuoteTitle, true);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Handles a mass cancellation for one product. Every pending quote with that ProductID_l
        /// is returned, except those whose scrip code appears among the NotAffectedIntrID values
        /// of the repeat group. Each returned quote has both limit legs released with mode D, is
        /// removed from the pending list, and is added to the returned list with the reason text
        /// for the message's reason code.
        /// </summary>
        public static void QuoteMassCancellationResponse(Model.ETIMessageStructure.EQuoteMassCancellationUMS oEQuoteMassCancellationUMS)
        {
            try
            {
                OrderModel _OrderModel = new OrderModel();
                List<long> ProductIDlist = new List<long>();
                QuoteEntryModel oQuoteEntryModel = new QuoteEntryModel();
                // Collects every NotAffectedIntrID from the repeat group. These values are later
                // compared with scrip codes to decide which quotes are kept.
                for (int count = 0; count < oEQuoteMassCancellationUMS.QuoteMassCancelUMSRepeat.Count; count++)
                {
                    Model.ETIMessageStructure.QuoteMassCancelUMSRepeat oQuote = (Model.ETIMessageStructure.QuoteMassCancelUMSRepeat)oEQuoteMassCancellationUMS.QuoteMassCancelUMSRepeat[count];
                    ProductIDlist.Add(oQuote.NotAffectedIntrID);
                }

                // ToList takes a snapshot first. The loop removes items from
                // PendingOrderCollection, and changing a Collection while enumerating it directly
                // throws InvalidOperationException.
                var CancelledList = PendingOrderCollection.Where(x => x.ProductID_l == oEQuoteMassCancellationUMS.ProductID).Select(x => x).ToList();
                foreach (var item in CancelledList)
                {
                    if (!ProductIDlist.Contains(item.ScripCode_l))
                    {
                        // Model creation to remove the pending entry of quote.
                        CommonFunctions.ModelCreation(item.ScripCode, item.ScripID, item.Segment, Enumerations.Order.BuySellFlag.B.ToString(), item.BuyQty_l.ToString(), item.BuyQty_l.ToString(), item.BuyRate, "", item.ClientType, item.ClientID, QuoteOrderType, Enumerations.Order.RetType.EOS.ToString(), item.CPcodeTxt, false, false, "", Enumerations.Order.Modes.D.ToString(), ref _OrderModel);
                        // The buy leg is passed to ValidateLimit with Limit.ORDAUD and mode D. The
                        // same _OrderModel object is passed by ref to both ModelCreation calls.
                        CommonFunctions.ValidateLimit(Enumerations.Order.Exchanges.ZALVITRO.ToString(), 0, Limit.ORDAUD, _OrderModel.Segment, _OrderModel);
                        CommonFunctions.ModelCreation(item.ScripCode, item.ScripID, item.Segment, Enumerations.Order.BuySellFlag.S.ToString(), item.SellQty_l.ToString(), item.SellQty_l.ToString(), item.SellRate, "", item.ClientType, item.ClientID, QuoteOrderType, Enumerations.Order.RetType.EOS.ToString(), item.CPcodeTxt, false, false, "", Enumerations.Order.Modes.D.ToString(), ref _OrderModel);
                        CommonFunctions.ValidateLimit(Enumerations.Order.Exchanges.ZALVITRO.ToString(), 0, Limit.ORDAUD, _OrderModel.Segment, _OrderModel);
                        // The stored entry is removed, and a DeepCopy of it carries the reason
                        // into the returned list.
                        PendingOrderCollection.Remove(item);
                        oQuoteEntryModel = item.DeepCopy();
                        string ReasonCode = string.Empty;
                        string ReasonText = string.Empty;
                        // The reason text is looked up by the QuoteCancelUMS download type and the
                        // message's reason. The reason code output is not used.
                        CommonFunctions.GetReasonCodeForReturnedOrders(Convert.ToInt32(Enumerations.OrderTypeDownload.QuoteCancelUMS), oEQuoteMassCancellationUMS.Reason, out ReasonCode, out ReasonText);
                        oQuoteEntryModel.RejectedReason = ReasonText;
                        ReturnOrderCollection.Add(oQuoteEntryModel);
                    }
                }
                // Refreshes whichever tab is active, so a user on the pending tab sees the
                // cancelled quotes disappear.
                DisplayQuoteOrderCollection(QuoteButtonClick);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Rebuilds the client ID suggestions. With the "Client Master" setting "IsClientMaster"
        /// equal to "1", it takes the short IDs from client profiling, and leaves the list empty if
        /// that collection is null or empty. Otherwise it reads the client master dictionary. Both
        /// sources are sorted by short client ID.
        /// </summary>
        public void PopulateClientIdInputInstant()
        {
            try
            {
                ClientIDinputlst = new List<string>();
                string IsClientMaster = MainWindowVM.parser.GetSetting("Client Master", "IsClientMaster");
                if (IsClientMaster != null && IsClientMaster == "1")
                {
                    if (ClientProfilingVM.GetInstance.ObjClientCollection.IsNotNull() && ClientProfilingVM.GetInstance.ObjClientCollection.Count > 0)
                        ClientIDinputlst = ClientProfilingVM.GetInstance.ObjClientCollection.OrderBy(x => x.ShortClientId).Select(x => x.ShortClientId).ToList();
                }
                else
                {
                    if (MasterSharedMemory.objClientMasterDict.IsNotNullAndNotEmpty()) ClientIDinputlst = MasterSharedMemory.objClientMasterDict.OrderBy(x => x.Value.ShortClientId).Select(x => x.Value.ShortClientId).ToList();
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Runs on every ClientID assignment, but only for the CLIENT type. A known short client ID
        /// fills the CP code from CPCodeEquity and shows the complete ID, name, mobile number and
        /// email in Replybox. Unknown text clears both fields.
        /// </summary>
        private void OnChangeofShortClientTxt()
        {
            try
            {
                if (SelectedClientList == Enumerations.Order.ClientTypes.CLIENT.ToString())
                {
                    MasterSharedMemory.ClientMaster _client = MasterSharedMemory.objClientMasterDict.Values.Where(x => x.ShortClientId == ClientID).FirstOrDefault();
                    if (_client.IsNotNull())
                    {
                        CPcodeTxt = _client.CPCodeEquity != null ? _client.CPCodeEquity : string.Empty;
                        Replybox = string.Format("{0} {1} {2} {3} {4}", _client.CompleteClientId, _client.FirstName, _client.LastName, _client.MobileNumber, _client.EmailID);
                    }
                    else
                    {
                        // Typing "OWN" switches the client type. Through the setters,
                        // OnSelectionOfClientType then writes "OWN" into ClientID, and this method
                        // runs again but does nothing because the type is now OWN.
                        if (ClientID.Trim() == Enumerations.Order.ClientTypes.OWN.ToString())
                        {
                            SelectedClientList = Enumerations.Order.ClientTypes.OWN.ToString();
                        }
                        Replybox = string.Empty;
                        CPcodeTxt = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Resolves the scrip as soon as the field loses focus, and fills ScripCode_Global and
        /// ScripId_Global the same way Validate does. Failures only show a message, without setting
        /// any focus flag, and an empty field is ignored. The command parameter is not used.
        /// </summary>
        private void LostFocus(object e)
        {
            Replybox = string.Empty;
            if (!string.IsNullOrEmpty(ScripIDCodeTxt))
            {
                try
                {
                    int value;
                    bool isParsed = int.TryParse(ScripIDCodeTxt, out value);
                    if (!isParsed)
                    {
                        ScripCode_Global = CommonFunctions.GetScripCodeFromScripID(ScripIDCodeTxt);
                        if (ScripCode_Global == 0)
                        { Replybox = "Invalid Scrip ID"; return; }
                        ScripId_Global = ScripIDCodeTxt;
                    }
                    else
                    {
                        ScripId_Global = CommonFunctions.GetScripId(Convert.ToInt64(ScripIDCodeTxt), Enumerations.Exchange.ZALVITRO.ToString());
                        if (string.IsNullOrEmpty(ScripId_Global))
                        { Replybox = "Invalid ScripCode"; return; }
                        ScripCode_Global = Convert.ToInt64(ScripIDCodeTxt);
                    }
                    //Check is it equity segment 
                    var Type = MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Cast<ScripMasterBase>().Where(x => x.ScripCode == ScripCode_Global).Select(x => new { Segment = x.Segment, InstrumentType = x.InstrumentType }).FirstOrDefault();
                    // The scrip must exist in the master dictionary with the Equity segment and
                    // instrument type 'E'. A scrip that is missing from the dictionary fails the
                    // same check.
                    if (Type == null || (Type.Segment != (int)Enumerations.Segment.Equity || Type.InstrumentType != 'E'))
                    { Replybox = "Quote Order is allowed for only Equity Scrips"; return; }
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex);
                }
            }
        }
        /// <summary>
        /// Checks the form before a submit and returns false with a message and a focus flag at the
        /// first problem. On success, ScripCode_Global and ScripId_Global hold the resolved scrip,
        /// and the quantity, rate and percent fields hold normalised number strings.
        /// </summary>
        public bool Validate()
        {
            try
            {
                int value;
                bool isParsed = int.TryParse(ScripIDCodeTxt, out value);
                int qty = 0;
                decimal price = new decimal();
                // Scrip text resolution follows the same two paths as LostFocus, so both give the
                // same globals for the same text.
                if (!isParsed)
                {
                    ScripCode_Global = CommonFunctions.GetScripCodeFromScripID(ScripIDCodeTxt);
                    if (ScripCode_Global == 0)
                    { Replybox = "Invalid Scrip ID"; IsScripCodeFocus = true; return false; }
                    ScripId_Global = ScripIDCodeTxt;
                }
                else
                {
                    ScripId_Global = CommonFunctions.GetScripId(Convert.ToInt64(ScripIDCodeTxt), Enumerations.Exchange.ZALVITRO.ToString());
                    if (string.IsNullOrEmpty(ScripId_Global))
                    { Replybox = "Invalid ScripCode"; IsScripCodeFocus = true; return false; }
                    ScripCode_Global = Convert.ToInt64(ScripIDCodeTxt);
                }
                //Check is it equity segment 
                var Type = MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Cast<ScripMasterBase>().Where(x => x.ScripCode == ScripCode_Global).Select(x => new { Segment = x.Segment, InstrumentType = x.InstrumentType }).FirstOrDefault();
                if (Type == null || (Type.Segment != (int)Enumerations.Segment.Equity || Type.InstrumentType != 'E'))
                { Replybox = "Quote Order is allowed for only Equity Scrips"; IsScripCodeFocus = true; return false; }

                // Normalising rewrites the text: "0100" becomes "100", and "abc" fails to parse
                // and becomes "0". A negative value such as "-5" stays "-5" and is refused by the
                // digit-only check below.
                if (!string.IsNullOrEmpty(BuyQuantity))
                {
                    int.TryParse(BuyQuantity, out qty);
                    BuyQuantity = qty.ToString();
                }
                if (!string.IsNullOrEmpty(BuyRate))
                {
                    decimal.TryParse(BuyRate, out price);
                    BuyRate = price.ToString();
                }
                if (!string.IsNullOrEmpty(SellQuantity))
                {
                    int.TryParse(SellQuantity, out qty);
                    SellQuantity = qty.ToString();
                }
                if (!string.IsNullOrEmpty(SellRate))
                {
                    decimal.TryParse(SellRate, out price);
                    SellRate = price.ToString();
                }
                // Refused when every quantity and rate is empty or "0" after normalising. Text
                // that failed to parse ends up here too.
                if ((string.IsNullOrEmpty(BuyQuantity) || BuyQuantity == "0") && (string.IsNullOrEmpty(BuyRate) || BuyRate == "0") && (string.IsNullOrEmpty(SellQuantity) || SellQuantity == "0") && (string.IsNullOrEmpty(SellRate) || SellRate == "0"))
                {
                    Replybox = "No Quantity and Rate entered Or Invalid Quantity and Rate entered";
                    IsBuyQtyFocus = true;
                    return false;
                }
                // Digits only, so negative quantities are refused.
                if (!string.IsNullOrEmpty(BuyQuantity) && !Regex.IsMatch(BuyQuantity, "^[0-9]*$"))
                {
                    Replybox = "Invalid Buy Quantity"; IsBuyQtyFocus = true;
                    return false;
                }
                // A non-zero buy rate is checked by Validations.ValidatePrice1 with mode 'R'. Only
                // its error output stops the submit, and any warning is ignored.
                if (!String.IsNullOrEmpty(BuyRate) && BuyRate != "0")
                {
                    string error = string.Empty, warning = string.Empty;
                    Validations.ValidatePrice1(Convert.ToString(ScripCode_Global), BuyRate, ref error, ref warning, 'R');
                    if (!String.IsNullOrEmpty(error))
                    { Replybox = error; IsBuyRateFocus = true; return false; }
                }
                // Unlike OnSellParentFocusLost, the percentage is normalised before its decimal
                // places are checked. Zero is refused first, then more than two decimals, then
                // anything above 9999 hundredths.
                if (!String.IsNullOrEmpty(SellPercent))
                {
                    decimal.TryParse(SellPercent, out price);
                    SellPercent = price.ToString();
                    int CheckforSellpercent = Convert.ToInt32(Convert.ToDecimal(SellPercent) * 100);
                    if (SellPercent == "0")
                    { Replybox = "Please Provide Sell Percentage"; IsSellPercentFocus = true; return false; }
                    if (SellPercent.Contains(".") && SellPercent.Substring(SellPercent.IndexOf(".") + 1).Length > 2)
                    {
                        Replybox = "Sell Percentage More than 2 decimal places!";
                        IsSellPercentFocus = true;
                        return false;
                    }
                    if (CheckforSellpercent > 9999)
                    {
                        Replybox = "Sell Percent can't be greater than  99.99%";
                        IsSellPercentFocus = true;
                        return false;
                    }
                }
                // Same digit-only rule for the sell quantity.
                if (!String.IsNullOrEmpty(SellQuantity) && !Regex.IsMatch(SellQuantity, "^[0-9]*$"))
                { Replybox = "Invalid Sell Quantity"; IsSellQtyFocus = true; return false; }
                if (!String.IsNullOrEmpty(SellRate) && SellRate != "0")
                {
                    string error = string.Empty, warning = string.Empty;
                    Validations.ValidatePrice1(Convert.ToString(ScripCode_Global), SellRate, ref error, ref warning, 'R');
                    if (error != string.Empty)
                    { Replybox = error; IsSellRateFocus = true; return false; }
                }
                // "OWN", written by OnSelectionOfClientType for the OWN type, passes this check.
                if (String.IsNullOrEmpty(ClientID))
                { Replybox = "No ClientId entered Or Invalid Client ID"; IsClientFocus = true; return false; }
                // Check for the ASM and GSM classification and shows a message if any        
                CommonFunctions.ASMGSMErrorMessage(ScripCode_Global, Enumerations.Segment.Equity.ToString(), "QuoteOrder");
                // The ASM and GSM message above never changes the outcome. Reaching this point
                // means the submit may go ahead with the resolved scrip globals.
                return true;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                return false;
            }
        }
        #endregion
    }
}
