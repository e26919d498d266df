/*
 * Backs the auction batch offer window. Offers come in one at a time through a four-token
 * fast-entry line or in bulk from a pipe-delimited .OFF file; each is validated and kept in
 * AutionBatchCollection, which the grid shows. Selected rows can be edited through the Mod*
 * fields, removed, saved back to an .OFF file, or submitted. Submission is sequential:
 * OnClickOfSubmitButton queues the selection in the static BatchOrderQueue and sends only the
 * first offer, and TakeActionOnBatchResponse sends each next one when the previous reply arrives,
 * using BatchKey through BatchDisplayDict to find the row to update. One shared instance is
 * reached through getinstance, and the window reference, cancel flag, queue and queue position are
 * static.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Processor.Auction;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Auction;
using CommonFrontEnd.ViewModel.Profiling;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;
using System.Windows.Controls;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Model;
using System.Text.RegularExpressions;

namespace CommonFrontEnd.ViewModel.Auction
{
    public class AuctionBatchVM :BaseViewModel
    {
        /// <summary>
        /// Static, so the load dialog reopens in the directory of the last picked file for every
        /// instance; it stays empty until the first pick.
        /// </summary>
        public static string previousPath = string.Empty;
        /// <summary>
        /// Row limit for the grid. Fast entry refuses a new row once the grid already holds 5000
        /// rows (count &gt;= limit), while a file load is refused only when the file itself yields
        /// more than 5000 records.
        /// </summary>
        public static double MAXBUFFERCNT = 5000;
        /// <summary>
        /// Built from the window-name enum with underscores turned into spaces, e.g. Auction_Batch
        /// becomes "Auction Batch", and handed to the file reader when loading.
        /// </summary>
        public string winName = string.Empty;
        /// <summary>
        /// Static stop switch for the submit chain: while it is true, TakeActionOnBatchResponse
        /// ignores incoming batch replies, so no further queued offer is sent. Submit sets it to
        /// false and closing the window sets it to true.
        /// </summary>
        public static bool BatchCancelFlag = false;
        /// <summary>
        /// When set, closing the window also forces BatchCancelFlag to true.
        /// </summary>
        public bool isRetryContinuing = false;
        /// <summary>
        /// Read on window close; when true, the auto-submit controls are reset there and the flag
        /// is cleared.
        /// </summary>
        public bool AutoSubmit = false;
        /// <summary>
        /// Static reference to the open AuctionBatch window, found by searching
        /// Application.Current.Windows. It stays null until such a window exists, which is why most
        /// uses below either check it or look it up again.
        /// </summary>
        public static AuctionBatch batch = null;
        /// <summary>
        /// Static delegate that every constructed instance adds its EnableDisableBatchOrderButtons
        /// to, so other code can switch this window's buttons without holding the view model.
        /// </summary>
        public static System.Action<bool> EnableDisableAction;
        private string Validate_Message = string.Empty;
        private string Message_Category = string.Empty;
        /// <summary>
        /// Number of offers placed in BatchOrderQueue by the last submit.
        /// </summary>
        public int count = 0;
        /// <summary>
        /// Count of accepted replies (reply code 0) in the current submit run; it is reset just
        /// before the first offer is sent and shown as "Submitted" in the status line.
        /// </summary>
        public int submitcount = 0;
        public bool batchSubmitCompleted = false;
        public int deleteCount = 0;
        /// <summary>
        /// Grid row of the reply being handled, looked up by BatchKey in BatchDisplayDict; it is a
        /// field so it can be passed to TryGetValue as an out argument.
        /// </summary>
        public int index;
        /// <summary>
        /// Maps BatchKey to the row index in AutionBatchCollection; it is rebuilt by submit and by
        /// remove. When two rows share a key, only the first row's index is stored.
        /// </summary>
        public Dictionary<string, int> BatchDisplayDict;
        public Dictionary<string, int> FullBatchDict;
        public Dictionary<string, int> SuccessDict;
        /// <summary>
        /// Mirrors the Select All button caption; the handlers compare it with the exact strings
        /// "Select All" and "Deselect All" to decide what the button does next.
        /// </summary>
        private string _btnSelectAllContent = "Select All";

        private static AuctionBatchVM _getinstance;
        /// <summary>
        /// Creates the shared view model on first read and finds the window if it is not yet known.
        /// Every read while the window is visible subscribes the grid, the fast-entry box and the
        /// second text box to the common key handling again, so key wiring can happen after the
        /// window has been created.
        /// </summary>
        public static AuctionBatchVM getinstance
        {
            get
            {
                if(_getinstance == null)
                    _getinstance = new AuctionBatchVM();
                if (batch == null)
                    batch = Application.Current.Windows.OfType<AuctionBatch>().FirstOrDefault();
                if (batch != null)
                {
                    if (batch.IsVisible)
                    {
                        CommonFunctions.SubscribeDatagridKeyEvents(batch.BatchGrid, batch.FastEntry, batch.textBox_Copy1, null, null, null);
                    }
                }
                return _getinstance;
            }
        }

        string _Replytext;
        /// <summary>
        /// Status line text; every action writes its result or its validation message here.
        /// </summary>
        public string Replytext
        {
            get { return _Replytext; }
            set
            {
                _Replytext = value;
                NotifyPropertyChanged("Replytext");
            }
        }

        /// <summary>
        /// Holds "Visible" or "Hidden" as text for the Set Time control; the auto-submit checkbox
        /// handler keeps it "Visible".
        /// </summary>
        string _IsSetTimeVisible;
        public string IsSetTimeVisible
        {
            get { return _IsSetTimeVisible; }
            set
            {
                _IsSetTimeVisible = value;
                NotifyPropertyChanged("IsSetTimeVisible");
            }
        }

        /// <summary>
        /// Counterpart of IsSetTimeVisible; the auto-submit checkbox handler sets it to "Hidden" in
        /// both states.
        /// </summary>
        string _IsResetTimeVisible;
        public string IsResetTimeVisible
        {
            get { return _IsResetTimeVisible; }
            set
            {
                _IsResetTimeVisible = value;
                NotifyPropertyChanged("IsResetTimeVisible");
            }
        }

        /// <summary>
        /// Receives the same value as the buttons through EnableDisableBatchOrderButtons, and is
        /// set to false only while a fast entry is being processed.
        /// </summary>
        bool _IsDataGridReadOnly;
        public bool IsDataGridReadOnly
        {
            get { return _IsDataGridReadOnly; }
            set
            {
                _IsDataGridReadOnly = value;
                NotifyPropertyChanged("IsDataGridReadOnly");
            }
        }
        string _FEOrderTypeSelected;
        public string FEOrderTypeSelected
        {
            get { return _FEOrderTypeSelected; }
            set
            {
                _FEOrderTypeSelected = value;
                NotifyPropertyChanged("FEOrderTypeSelected");
                // Each change of order type re-evaluates whether market protection and trigger
                // rate inputs apply and resets market protection.
                OnChangeOfFEOrderType();
            }
        }

        string _IsFETrgRateVisible;
        /// <summary>
        /// Gets or sets the IsFETrgRateVisible value and also use to enable/Disable  the Future/Option Trigger rate text property in user control.
        /// </summary>
        public string IsFETrgRateVisible
        {
            get { return _IsFETrgRateVisible; }
            set
            {
                _IsFETrgRateVisible = value;
                NotifyPropertyChanged("IsFETrgRateVisible");
            }
        }
        string _ModBSFlag;
        public string ModBSFlag
        {
            get { return _ModBSFlag; }
            set
            {
                _ModBSFlag = value;
                NotifyPropertyChanged("ModBSFlag");
            }
        }

        string _ModRetainSelected;
        public string ModRetainSelected
        {
            get { return _ModRetainSelected; }
            set
            {
                _ModRetainSelected = value;
                NotifyPropertyChanged("ModRetainSelected");
            }
        }

        string _FEClientSelected;
        public string FEClientSelected
        {
            get { return _FEClientSelected; }
            set
            {
                _FEClientSelected = value;
                NotifyPropertyChanged("FEClientSelected");
                // Every assignment, including the resets in ClearData and ClearFieldData, also
                // runs OnChangeOfFastEntryRetain, which clears FECPCode.
                OnChangeOfFastEntryRetain();
            }
        }

        /// <summary>
        /// Starts true only when the user is logged in. Later EnableDisableBatchOrderButtons turns
        /// it on and off together with the other batch buttons.
        /// </summary>
        bool _IsSubmitEnabled;
        public bool IsSubmitEnabled
        {
            get { return _IsSubmitEnabled; }
            set
            {
                _IsSubmitEnabled = value;
                NotifyPropertyChanged("IsSubmitEnabled");
            }
        }

        /// <summary>
        /// True only for client types other than CLIENT and OWN, as set by
        /// OnChangeOfFastEntryRetain.
        /// </summary>
        bool _IsFECPCodeEnable;
        public bool IsFECPCodeEnable
        {
            get { return _IsFECPCodeEnable; }
            set
            {
                _IsFECPCodeEnable = value;
                NotifyPropertyChanged("IsFECPCodeEnable");
            }
        }

        /// <summary>
        /// Reset to EOD by ClearData and ClearFieldData.
        /// </summary>
        string _FERetainSelected;
        public string FERetainSelected
        {
            get { return _FERetainSelected; }
            set
            {
                _FERetainSelected = value;
                NotifyPropertyChanged("FERetainSelected");
            }
        }
        private RelayCommand _SelectionChanged;
        public RelayCommand SelectionChanged
        {
            get
            {
                // Each command below is created on first read and cached in its backing field, so
                // the view binds to one instance. This one refreshes the edit panel and the
                // select-all caption from the current selection.
                return _SelectionChanged ?? (_SelectionChanged = new RelayCommand(e => UpdateDataGrid(e)));
            }
        }

        private RelayCommand _BtnChange;
        public RelayCommand BtnChange
        {
            get
            {
                // Rebuilds the single selected row from the edit panel fields.
                return _BtnChange ?? (_BtnChange = new RelayCommand(e1 => OnClickOfChangeButton()));
            }
        }
        private RelayCommand _btnSubmit;
        public RelayCommand btnSubmit
        {
            get
            {
                // Starts a sequential submit of the selected rows.
                return _btnSubmit ?? (_btnSubmit = new RelayCommand(e1 => OnClickOfSubmitButton()));
            }
        }
        bool _IsBatchStopButtonEnable;
        /// <summary>
        /// flag set the Batch stop button to enable / disable the stop button in Auction Batch.
        /// </summary>
        public bool IsBatchStopButtonEnable
        {
            get { return _IsBatchStopButtonEnable; }
            set
            {
                _IsBatchStopButtonEnable = value;
                NotifyPropertyChanged("IsBatchStopButtonEnable");
            }
        }
        string _FECPCode;
        /// <summary>
        /// Gets or sets FECPCode flag and use to evaluate the CP Code property.
        /// </summary>
        public string FECPCode
        {
            get { return _FECPCode; }
            set
            {
                _FECPCode = value;
                NotifyPropertyChanged("FECPCode");
            }
        }
        public string btnSelectAllContent
        {
            get { return _btnSelectAllContent; }
            set
            {
                _btnSelectAllContent = value;
                NotifyPropertyChanged("btnSelectAllContent");
            }
        }


        /// <summary>
        /// Starts as "1.0" and is overwritten on every order type change.
        /// </summary>
        string _FOMktProt = "1.0";
        /// <summary>
        /// Gets or Sets the Market protection price 
        /// </summary>
        public string FOMktProt
        {
            get { return _FOMktProt; }
            set
            {
                _FOMktProt = value;
                NotifyPropertyChanged("FOMktProt");
            }
        }

        bool _IsBatchLoadButtonEnable;
        public bool IsBatchLoadButtonEnable
        {
            get { return _IsBatchLoadButtonEnable; }
            set
            {
                _IsBatchLoadButtonEnable = value;
                NotifyPropertyChanged("IsBatchLoadButtonEnable");
            }
        }

        /// <summary>
        /// Caption text that carries the grid's row count; BatchOrderTotalBuySellDisplay refreshes
        /// it after adds, edits, removals and submits.
        /// </summary>
        string _BatchOrderTitleCount;
        public string BatchOrderTitleCount
        {
            get { return _BatchOrderTitleCount; }
            set
            {
                _BatchOrderTitleCount = value;
                NotifyPropertyChanged("BatchOrderTitleCount");
            }
        }
        /// <summary>
        /// The Mod* properties back the edit panel: UpdateDataGrid fills them from a single
        /// selected row, OnClickOfChangeButton reads them back to rebuild that row, and most other
        /// actions clear them.
        /// </summary>
        string _ModTotQty;
        public string ModTotQty
        {
            get { return _ModTotQty; }
            set
            {
                _ModTotQty = value;
                NotifyPropertyChanged("ModTotQty");
            }
        }

        string _ModRevealQty;
        public string ModRevealQty
        {
            get { return _ModRevealQty; }
            set
            {
                _ModRevealQty = value;
                NotifyPropertyChanged("ModRevealQty");
            }
        }

        string _ModScripID;
        public string ModScripID
        {
            get { return _ModScripID; }
            set
            {
                _ModScripID = value;
                NotifyPropertyChanged("ModScripID");
            }
        }
        string _ModTrgRate;
        public string ModTrgRate
        {
            get { return _ModTrgRate; }
            set
            {
                _ModTrgRate = value;
                NotifyPropertyChanged("ModTrgRate");
            }
        }
        string _ModRate;
        public string ModRate
        {
            get { return _ModRate; }
            set
            {
                _ModRate = value;
                NotifyPropertyChanged("ModRate");
            }
        }

        bool _IsModClientIDEnable;
        public bool IsModClientIDEnable
        {
            get { return _IsModClientIDEnable; }
            set
            {
                _IsModClientIDEnable = value;
                NotifyPropertyChanged("IsModClientIDEnable");
            }
        }

        string _ModClientID;
        public string ModClientID
        {
            get { return _ModClientID; }
            set
            {
                _ModClientID = value;
                NotifyPropertyChanged("ModClientID");
            }
        }

        bool _IsSetTimeEnabled;
        /// <summary>
        /// Gets or sets the IsSetTimeEnabled flag.
        /// </summary>
        public bool IsSetTimeEnabled
        {
            get { return _IsSetTimeEnabled; }
            set
            {
                _IsSetTimeEnabled = value;
                NotifyPropertyChanged("IsSetTimeEnabled");
            }
        }
        bool _IsTxtSSEnabled;
        /// <summary>
        /// Gets or sets the IsTxtSSEnabled flag.
        /// </summary>
        public bool IsTxtSSEnabled
        {
            get { return _IsTxtSSEnabled; }
            set
            {
                _IsTxtSSEnabled = value;
                NotifyPropertyChanged("IsTxtSSEnabled");
            }
        }

        bool _IsTxtMMEnabled;
        /// <summary>
        /// Gets or sets the IsTxtMMEnabled flag.
        /// </summary>
        public bool IsTxtMMEnabled
        {
            get { return _IsTxtMMEnabled; }
            set
            {
                _IsTxtMMEnabled = value;
                NotifyPropertyChanged("IsTxtMMEnabled");
            }
        }
        /// <summary>
        /// Gets or sets the IsAutoSubmitCheck flag.
        /// </summary>
        public bool IsAutoSubmitCheckEnable
        {
            get { return _IsAutoSubmitCheckEnable; }
            set
            {
                _IsAutoSubmitCheckEnable = value;
                NotifyPropertyChanged("IsAutoSubmitCheckEnable");
            }
        }
        bool _IsTxtHHEnabled;
        /// <summary>
        /// Gets or sets the IsTxtHHEnabled flag.
        /// </summary>
        public bool IsTxtHHEnabled
        {
            get { return _IsTxtHHEnabled; }
            set
            {
                _IsTxtHHEnabled = value;
                NotifyPropertyChanged("IsTxtHHEnabled");
            }
        }
        bool _IsBatchSelectDeselectButtonEnable;
        /// <summary>
        /// flag set the Batch Select All button to enable / disable in Auction Batch.
        /// </summary>
        public bool IsBatchSelectDeselectButtonEnable
        {
            get { return _IsBatchSelectDeselectButtonEnable; }
            set
            {
                _IsBatchSelectDeselectButtonEnable = value;
                NotifyPropertyChanged("IsBatchSelectDeselectButtonEnable");
            }
        }
        bool _IsBatchSaveButtonEnable;
        /// <summary>
        /// flag set the Batch Save button to enable / disable in Auction Batch.
        /// </summary>
        public bool IsBatchSaveButtonEnable
        {
            get { return _IsBatchSaveButtonEnable; }
            set
            {
                _IsBatchSaveButtonEnable = value;
                NotifyPropertyChanged("IsBatchSaveButtonEnable");
            }
        }
        
        bool _IsFOMktProtEnabled;
        public bool IsFOMktProtEnabled
        {
            get { return _IsFOMktProtEnabled; }
            set
            {
                _IsFOMktProtEnabled = value;
                NotifyPropertyChanged("IsFOMktProtEnabled");
            }
        }
        bool _IsBatchChangeButtonEnable;
        /// <summary>
        /// flag set the Batch Change button to enable / disable in Auction Batch.
        /// </summary>
        public bool IsBatchChangeButtonEnable
        {
            get { return _IsBatchChangeButtonEnable; }
            set
            {
                _IsBatchChangeButtonEnable = value;
                NotifyPropertyChanged("IsBatchChangeButtonEnable");
            }
        }
        bool _IsBatchRemoveButtonEnable;
        /// <summary>
        /// flag set the Batch Remove button to enable / disable in Auction Batch.
        /// </summary>
        public bool IsBatchRemoveButtonEnable
        {
            get { return _IsBatchRemoveButtonEnable; }
            set
            {
                _IsBatchRemoveButtonEnable = value;
                NotifyPropertyChanged("IsBatchRemoveButtonEnable");
            }
        }

        /// <summary>
        /// Setting this also refreshes the time-entry controls. While it is unchecked, closing the
        /// window clears the grid and entry data.
        /// </summary>
        public bool IsAutoSubmitChecked
        {
            get { return _IsAutoSubmitChecked; }
            set
            {
                _IsAutoSubmitChecked = value;
                NotifyPropertyChanged("IsAutoSubmitChecked");
                CheckPropertiesOnCheckOfAutoSubmitCheckBox();
            }
        }
        /// <summary>
        /// Raw fast-entry text, expected to hold scrip, quantity, rate and client id separated by
        /// whitespace; it is cleared once a row has been added.
        /// </summary>
        string _FOEntryString;
        public string FOEntryString
        {
            get { return _FOEntryString; }
            set
            {
                _FOEntryString = value;
                NotifyPropertyChanged("FOEntryString");
            }
        }


        string _scripCode_IdTxt;
        /// <summary>
        /// Gets or Sets the string which comprises of ScripCode or ScripID
        /// </summary>
        public string scripCode_IdTxt
        {
            get { return _scripCode_IdTxt; }
            set
            {
                _scripCode_IdTxt = value;
                NotifyPropertyChanged("scripCode_IdTxt");
            }
        }

        string _clientIdTxt;
        public string clientIdTxt
        {
            get { return _clientIdTxt; }
            set
            {
                _clientIdTxt = value;
                NotifyPropertyChanged("clientIdTxt");
            }
        }
        /// <summary>
        /// Backing fields for IsAutoSubmitCheckEnable and IsAutoSubmitChecked, declared here
        /// although their properties appear earlier.
        /// </summary>
        bool _IsAutoSubmitCheckEnable = true;
        private bool _IsAutoSubmitChecked = false;
        string _AuctionBatchHeader;
        public string AuctionBatchHeader
        {
            get { return _AuctionBatchHeader; }
            set
            {
                _AuctionBatchHeader = value;
                NotifyPropertyChanged("AuctionBatchHeader");
            }
        }

        private RelayCommand _myLocationChanged;
        public RelayCommand myLocationChanged
        {
            get
            {
                // Stores the window position through the common helper when the view reports a
                // move.
                return _myLocationChanged ?? (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }

        private RelayCommand _Savebatch;
        public RelayCommand Savebatch
        {
            get
            {
                // Savebatch and BtnSave both run the same save routine.
                return _Savebatch ?? (_Savebatch = new RelayCommand(e1 => OnClickOfSaveButton()));
            }
        }


        private RelayCommand _BtnLoadFile;
        public RelayCommand BtnLoadFile
        {
            get
            {
                // Appends rows from an .OFF file chosen in a dialog.
                return _BtnLoadFile ?? (_BtnLoadFile = new RelayCommand(e1 => OnClickOfLoadButton()));
            }
        }
        private RelayCommand _BtnSave;
        public RelayCommand BtnSave
        {
            get
            {
                return _BtnSave ?? (_BtnSave = new RelayCommand(e1 => OnClickOfSaveButton()));
            }
        }

        private RelayCommand _BtnSelectAll;
        public RelayCommand BtnSelectAll
        {
            get
            {
                // Selects or deselects every row, depending on the current caption.
                return _BtnSelectAll ?? (_BtnSelectAll = new RelayCommand(e => OnClickOfSelectAllButton(e)));
            }
        }
        private RelayCommand _BtnRemove;
        public RelayCommand BtnRemove
        {
            get
            {
                // Deletes the selected rows after a Yes/No confirmation.
                return _BtnRemove ?? (_BtnRemove = new RelayCommand(e1 => OnClickOfRemoveButton()));
            }
        }

        private RelayCommand _FastOrderCommand;
        public RelayCommand FastOrderCommand
        {
            get
            {
                // Raised from the fast-entry box; it parses and validates one line and appends it
                // to the grid.
                return _FastOrderCommand ?? (_FastOrderCommand = new RelayCommand(e1 => OnEntryOfFastOrderEntryFields()));
            }
        }

        /// <summary>
        /// To Handle Escape key of the Keyboard on Window Close
        /// </summary>
        private RelayCommand _Escape_OnWindowClose;
        public RelayCommand Escape_OnWindowClose
        {
            get
            {
                // Hides the window instead of closing it, so the same window and view model are
                // reused the next time it is opened.
                return _Escape_OnWindowClose ?? (_Escape_OnWindowClose = new RelayCommand(e => EscapeUsingUserControl(e)));
            }
        }

        //Backup copy of all auction offer Model data.
        ObservableCollection<AuctionOrderModel> _CopyOfAutionBatchCollection;
        public ObservableCollection<AuctionOrderModel> CopyOfAutionBatchCollection
        {
            get { return _CopyOfAutionBatchCollection; }
            set
            {
                _CopyOfAutionBatchCollection = value;
                NotifyPropertyChanged("CopyOfAutionBatchCollection");
            }
        }


        AuctionOrderModel _BatchGridSelectedItem;
        /// <summary>
        /// The current grid row, read by UpdateDataGrid and OnClickOfChangeButton. Its setter also
        /// records the grid's selected index and the row's scrip code.
        /// </summary>
        public AuctionOrderModel BatchGridSelectedItem
        {
            get { return _BatchGridSelectedItem; }
            set
            {
                _BatchGridSelectedItem = value;
                // A null value (cleared selection) leaves dgIndex and SelectedScripCode as they
                // were; a non-null value reads the index from the window, so the window reference
                // must be set.
                if (value != null)
                    dgIndex = batch.BatchGrid.SelectedIndex;
                if (BatchGridSelectedItem != null)
                {
                    SelectedScripCode = value.ScripCode_l;
                }
                NotifyPropertyChanged("BatchGridSelectedItem");
            }
        }

        ObservableCollection<AuctionOrderModel> _AutionBatchCollection;
        /// <summary>
        /// Rows shown in the grid. RemoveCommonFunction can replace the whole instance, so code
        /// holding the old reference would not see later changes. The indexes in BatchDisplayDict
        /// refer to this collection as it was when the dictionary was built.
        /// </summary>
        public ObservableCollection<AuctionOrderModel> AutionBatchCollection
        {
            get { return _AutionBatchCollection; }
            set
            {
                _AutionBatchCollection = value;
                NotifyPropertyChanged("AutionBatchCollection");
            }
        }

        List<AuctionOrderModel> _ViewSuccessCollection;
        /// <summary>
        /// Records read from the last loaded file before they are rebuilt into grid rows; it is
        /// cleared along with the grid in CollectionsToClear.
        /// </summary>
        public List<AuctionOrderModel> ViewSuccessCollection
        {
            get { return _ViewSuccessCollection; }
            set
            {
                _ViewSuccessCollection = value;
                NotifyPropertyChanged("ViewSuccessCollection");
            }
        }

        /// <summary>
        /// Static list of the offers to send in the current submit run, in selection order. It
        /// holds objects, so every read casts back to AuctionOrderModel.
        /// </summary>
        public static List<object> BatchOrderQueue = new List<object>();
        ObservableCollection<AuctionOrderModel> _BatchOrderCollection;
        public ObservableCollection<AuctionOrderModel> BatchOrderCollection
        {
            get { return _BatchOrderCollection; }
            set
            {
                _BatchOrderCollection = value;
                NotifyPropertyChanged("BatchOrderCollection");
            }
        }
        /// <summary>
        /// Static position in BatchOrderQueue of the offer whose reply is awaited; submit sets it
        /// to 0 and each handled reply increments it once.
        /// </summary>
        public static int orderId = 0;
        List<AuctionOrderModel> _SelectedValue = new List<AuctionOrderModel>();
        /// <summary>
        /// Selected rows. Submit sends them in this list's order, and Change acts only when it
        /// holds exactly one row.
        /// </summary>
        public List<AuctionOrderModel> SelectedValue
        {
            get { return this._SelectedValue; }
            set
            {
                this._SelectedValue = value;
                NotifyPropertyChanged("SelectedValue");
            }
        }
        ObservableCollection<AuctionOrderModel> _RebindBatchOrderCollection;
        /// <summary>
        /// Scratch collection for building the surviving rows during removal; each use starts from
        /// a fresh instance.
        /// </summary>
        public ObservableCollection<AuctionOrderModel> RebindBatchOrderCollection
        {
            get { return _RebindBatchOrderCollection; }
            set
            {
                _RebindBatchOrderCollection = value;
                NotifyPropertyChanged("RebindBatchOrderCollection");
            }
        }

        ObservableCollection<AuctionOrderModel> _RebindFullBatchCollection;
        public ObservableCollection<AuctionOrderModel> RebindFullBatchCollection
        {
            get { return _RebindFullBatchCollection; }
            set
            {
                _RebindFullBatchCollection = value;
                NotifyPropertyChanged("RebindFullBatchCollection");
            }
        }


        public int dgIndex = 0;
        static BatchAuctionErrorWindow batchError = null;
        public static int BatchLoadOrderSubmitted = 0;
        /// <summary>
        /// Scrip code of the last non-null selected row, written by the BatchGridSelectedItem
        /// setter.
        /// </summary>
        static int SelectedScripCode = 0;
        /// <summary>
        /// Starts with empty collections, all batch buttons enabled, a read-only grid and Submit
        /// enabled only when logged in. It attaches to the static EnableDisableAction and to the
        /// processor's static batch-reply event, so each constructed instance adds its own
        /// handlers; getinstance constructs only once.
        /// </summary>
        public AuctionBatchVM()
        {
            AutionBatchCollection = new ObservableCollection<AuctionOrderModel>();
            winName = Enumerations.WindowName.Auction_Batch.ToString().Replace("_", " ");

            BatchOrderCollection = new ObservableCollection<AuctionOrderModel>();
            ViewSuccessCollection = new List<AuctionOrderModel>();
            batch = Application.Current.Windows.OfType<AuctionBatch>().FirstOrDefault();
            scripCode_IdTxt = "";
            clientIdTxt = "";
            // Passing true enables every batch button and also makes the grid read-only.
            EnableDisableBatchOrderButtons(true);
            IsModClientIDEnable = true;
            if (UtilityLoginDetails.GETInstance.IsLoggedIN)
                IsSubmitEnabled = true;
            else
                IsSubmitEnabled = false;
            // Resets the button caption to Select All if the window is already open.
            SetSelectAllContent();
            if (ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                BoltAppSettingsWindowsPosition objwindowpos = new BoltAppSettingsWindowsPosition();
                objwindowpos = (BoltAppSettingsWindowsPosition)ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];              
            }
            EnableDisableAction += new Action<bool>(EnableDisableBatchOrderButtons);
            // Batch replies arrive through this event and drive the submit chain.
            AuctionOrderBaseProcessor.AuctionBatchOrderResponseReceived += TakeActionOnBatchResponse;
            AuctionBatchHeader = CommonFunctions.Prepare_Auction_Window_Headers("Auction Batch Offer Entry");
            // If the window already exists, its grid keys are wired now; otherwise getinstance
            // does this once the window is visible.
            if (batch!=null)
                CommonFunctions.SubscribeDatagridKeyEvents(batch.BatchGrid, batch.FastEntry, batch.textBox_Copy1, null, null, null);
        }

        /// <summary>
        /// Handles one reply in the sequential submit chain. Only replies with the AuctionBatch
        /// execution status are handled, and none while BatchCancelFlag is set. The reply's
        /// BatchKey finds the grid row: reply code 0 marks the row delivered and counts it, and any
        /// other code only records the reply text on the row. Then orderId moves on, and either the
        /// next queued offer is sent or, once the queue is exhausted, the buttons come back,
        /// delivered rows are removed and the pending view is refiltered.
        /// </summary>
        private void TakeActionOnBatchResponse(object Order, string status)
        {
            if (status == Enumerations.OrderExecutionStatus.AuctionBatch.ToString())
            {
                if (BatchCancelFlag)
                    return;
                AuctionOrderModel ord = new AuctionOrderModel();
                ord = (AuctionOrderModel)Order;
                if (BatchDisplayDict.ContainsKey(ord.BatchKey))
                {
                    BatchDisplayDict.TryGetValue(ord.BatchKey, out index);
                }
                // Reply code 0 counts as accepted. Example: replies 0, 5, 0 for three queued
                // offers leave submitcount at 2 and two rows flagged with BatchDelStatus.
                if (index != -1&& ord.ReplyCode_s==0)
                {
                    AutionBatchCollection[index].BatchDelStatus = true;
                    AutionBatchCollection[index].AucBatchReply = ord.ReplyText_ca;
                    submitcount++;
                }
                else
                {
                    AutionBatchCollection[index].AucBatchReply = ord.ReplyText_ca;
                    Replytext = string.Empty;
                }
                // Moves to the next queued offer. With 3 queued, the replies for positions 0 and 1
                // send offers 1 and 2, and the reply for position 2 makes orderId 3, which ends
                // the run.
                orderId++;
                if (orderId < BatchOrderQueue.Count)
                {
                    ((AuctionOrderModel)BatchOrderQueue[orderId]).IsAuctionBatchOrder = true;
                    // Turns the text rate into the integer rate sent with the order by scaling it
                    // by 100; 0.005 is added before Convert.ToInt32, which rounds to the nearest
                    // integer. Example: "101.50" gives 10150.0 and then 10150.
                    double offervalue = (Convert.ToDouble(((AuctionOrderModel)BatchOrderQueue[orderId]).OfferRate_s)) * 100;
                    ((AuctionOrderModel)BatchOrderQueue[orderId]).OfferRate_l = Convert.ToInt32(offervalue + 0.005);
                    ((AuctionOrderModel)BatchOrderQueue[orderId]).DelvType_ca = " ";
                    //BatchOrder Object added to the Queue for the sequential batch order processing
                    AuctionOrderRequestProcessor batchOrderRqProcessor = new AuctionOrderRequestProcessor(new AddAuctionOrder());
                    // Each request gets a new processor around a new AddAuctionOrder; the reply to
                    // it re-enters this method.
                    batchOrderRqProcessor.ProcessRequest((AuctionOrderModel)BatchOrderQueue[orderId]);
                    // "Selected" is the size of the whole selection, not the queue position
                    // reached so far.
                    Replytext = "Selected: " + SelectedValue.Count.ToString() + "   Submitted: " + submitcount.ToString();
                }
                else
                {
                    // The queue is finished: restore the buttons, then drop the rows flagged
                    // BatchDelStatus (the accepted ones), leaving rejected rows in the grid with
                    // their reply text.
                    EnableDisableBatchOrderButtons(true);
                    Replytext = "Selected: " + SelectedValue.Count.ToString() + "   Submitted: " + submitcount.ToString();
                    RemoveCommonFunction();
                    // Asks the pending auction view model to refilter its data after the run.
                    AuctionPendingVM.GetInstance.FilterData();
                }
            }
        }
        /// <summary>
        /// Starts a submit run. The auction limits are validated first; on failure the message is
        /// shown and the buttons are restored. Otherwise the run state is reset, BatchDisplayDict
        /// is rebuilt from the grid, and the selected rows are copied into BatchOrderQueue with
        /// their position stored in BatchOrderQueueIndex. Only the first offer is sent here;
        /// TakeActionOnBatchResponse sends the rest one by one as their replies arrive.
        /// </summary>
        private void OnClickOfSubmitButton()
        {
            Validate_Message = string.Empty;
            bool retVal = Validations.ValidateAuctionLimits(ref Validate_Message, ref Message_Category);
            if (!retVal)
            {
                Replytext = Validate_Message;
                EnableDisableBatchOrderButtons(true);
                // Returns the caption to Select All if every row had been selected.
                if(btnSelectAllContent=="Deselect All")
                SetSelectAllContent();
            }
            else
            {
                CopyOfAutionBatchCollection = new ObservableCollection<AuctionOrderModel>();
                string CPCode = string.Empty;
                string BatchKey = string.Empty;
                string StrExch = string.Empty;
                string StrSeries = string.Empty;
                string StrSett_no = string.Empty;
                // Clearing the cancel flag lets replies of this run be processed.
                BatchCancelFlag = false;
                batchSubmitCompleted = false;
                BatchLoadOrderSubmitted = 0;
                deleteCount = 0;
                BatchDisplayDict = new Dictionary<string, int>();
                FullBatchDict = new Dictionary<string, int>();
                int CollectionCount = AutionBatchCollection.Count;
                int FullCollectionCount = AutionBatchCollection.Count;
                // Example: rows with keys "100_7" and "200_8" give {"100_7": 0, "200_8": 1}, which
                // the reply handler uses to find the row to update.
                for (int i = 0; i < FullCollectionCount; i++)/*add the auction batch collection into the dictionary*/
                {
                    if (!BatchDisplayDict.ContainsKey(AutionBatchCollection[i].BatchKey))
                        BatchDisplayDict.Add(AutionBatchCollection[i].BatchKey, i);
                }
                int SelectedCount = SelectedValue.Count;
                // The buttons are disabled only when something is selected, and they stay disabled
                // until the chain ends or sending the first offer fails.
                if (SelectedCount > 0)
                    EnableDisableBatchOrderButtons(false);

                // The queue is static, so clearing it discards anything a previous run left
                // behind.
                BatchOrderQueue?.Clear();

                // Each selected row's delivered flag is cleared, so only replies from this run can
                // mark it for removal.
                for (int i = 0; i < SelectedCount; i++)/*add the selected batch collection into the BatchOrderQueue*/
                {
                    SelectedValue[i].BatchOrderQueueIndex = i;
                    SelectedValue[i].BatchDelStatus = false;
                    BatchOrderQueue.Add(SelectedValue[i]);
                }
                count = BatchOrderQueue.Count;
                // orderId 0 means the reply now awaited belongs to the first queued offer.
                orderId = 0;
                if (AutionBatchCollection.Count > 0)
                {
                    if (BatchOrderQueue.Count > 0)
                    {
                        try
                        {
                            //For First BatchOrder.
                            int BatchOrderCount = 0;
                            // The first offer is sent as a fresh model that carries only the
                            // request fields copied from the queued row, with OfferId_l set to
                            // "0".
                            AuctionOrderModel objFOOrderModel = new AuctionOrderModel();
                            AuctionOrderModel CollectionofObj = (AuctionOrderModel)(BatchOrderQueue[0]);

                            objFOOrderModel.BatchOrderQueueIndex = CollectionofObj.BatchOrderQueueIndex;
                            objFOOrderModel.ScripCode_l = CollectionofObj.ScripCode_l;
                            objFOOrderModel.OfferQty_l = CollectionofObj.OfferQty_l;
                            // Scales the rate text by 100 to get the integer rate: "101.50" gives
                            // 10150.
                            double offervalue = (Convert.ToDouble(CollectionofObj.OfferRate_s)) * 100;
                            objFOOrderModel.OfferRate_l = Convert.ToInt32(offervalue);
                            objFOOrderModel.OfferId_l = BatchOrderCount.ToString();
                            objFOOrderModel.ClientId_ca = CollectionofObj.ClientId_ca;
                            objFOOrderModel.DelvType_ca = " ";
                            objFOOrderModel.BatchKey = CollectionofObj.BatchKey;
                            objFOOrderModel.BatchDelStatus = CollectionofObj.BatchDelStatus;
                            objFOOrderModel.IsAuctionBatchOrder = true;
                            // submitcount is reset just before the first send, so only accepted
                            // replies from this run are counted.
                            submitcount = 0;
                            //BatchOrder object added to the Queue for the sequential batch order processing
                            AuctionOrderRequestProcessor batchOrderRqProcessor = new AuctionOrderRequestProcessor(new AddAuctionOrder());
                            batchOrderRqProcessor.ProcessRequest(objFOOrderModel);
                            if (AutionBatchCollection.Count == 0 && btnSelectAllContent == "Deselect All")
                                SetSelectAllContent();
                            BatchOrderTotalBuySellDisplay();
                            // Returns focus to the grid while a selection exists and rows remain.
                            if (SelectedValue.Count > 0)
                            {
                                if (AutionBatchCollection.Count > 0)
                                    batch.BatchGrid.Focus();
                            }
                            // Clears the edit panel once the first offer has been sent.
                            ModBSFlag = string.Empty;
                            ModTotQty = string.Empty;
                            ModRevealQty = string.Empty;
                            ModScripID = string.Empty;
                            ModRate =string.Empty;
                            ModClientID = string.Empty;
                            ModTrgRate = string.Empty;
                        }
                        catch (Exception ex)
                        {
                            // If sending the first offer fails, the chain never starts, so the
                            // buttons are restored here.
                            ExceptionUtility.LogError(ex);
                            EnableDisableBatchOrderButtons(true);
                        }
                    }
                    else
                    {
                        Replytext = "Select Offer before Submitting";
                    }
                }
                else
                {
                    Replytext = "Auction Batch Offers do not exist";
                }
            }
        }

        /// <summary>
        /// Sets the button's visible text (with an access key on A) and the caption string
        /// together. When the window reference is null neither changes, so the two stay in step.
        /// </summary>
        private void SetDeSelectAllContent()
        {
            if (batch != null)
            {
                batch.SelectAllDeselectAll.Content = new AccessText { Text = "Deselect _All" };
                btnSelectAllContent = "Deselect All";
            }
        }

        /// <summary>
        /// Enum names become display text by replacing underscores with dashes, e.g. MKT_G becomes
        /// "MKT-G" and SL_P becomes "SL-P". Market protection is enabled for MKT-G, SLMKT-P and
        /// OCO-L, and the trigger rate is shown for SLMKT-P, SL-P and OCO-L, so SLMKT-P and OCO-L
        /// get both.
        /// </summary>
        private void OnChangeOfFEOrderType()
        {
            /*Enable the MktProt TextBox when Mkt(G) or SL-MKT(P) is selected*/
            if (FEOrderTypeSelected == Enumerations.Order.OrderTypesBatch.MKT_G.ToString().Replace("_", "-") || FEOrderTypeSelected == Enumerations.Order.OrderTypesBatch.SLMKT_P.ToString().Replace("_", "-") || FEOrderTypeSelected == Enumerations.Order.OrderTypesBatch.OCO_L.ToString().Replace("_", "-"))
                IsFOMktProtEnabled = true;
            else
                IsFOMktProtEnabled = false;
            /*Enable the TrgRate TextBox when SL-MKT(P),SL-P or OCO(L) is selected*/
            if (FEOrderTypeSelected == Enumerations.Order.OrderTypesBatch.SLMKT_P.ToString().Replace("_", "-") || FEOrderTypeSelected == Enumerations.Order.OrderTypesBatch.SL_P.ToString().Replace("_", "-") || FEOrderTypeSelected == Enumerations.Order.OrderTypesBatch.OCO_L.ToString().Replace("_", "-"))
                IsFETrgRateVisible = "Visible";
            else
                IsFETrgRateVisible = "Hidden";
            // Market protection is reset from the user's order settings on every type change,
            // falling back to "1.00" when none is set.
            FOMktProt = FOMktProt = UtilityOrderDetails.GETInstance.MktProtection == null ? string.Format("{0:0.00}", "1.00") : string.Format("{0:0.00}", UtilityOrderDetails.GETInstance.MktProtection);

        }
        /// <summary>
        /// Set SelectAllContent set to "Select _All".
        /// </summary>
        public void SetSelectAllContent()
        {
            // Skipped entirely when the window is not known, leaving the caption as it was.
            if (batch != null)
            {
                batch.SelectAllDeselectAll.Content = new AccessText { Text = "Select _All" };
                btnSelectAllContent = "Select All";
            }
        }
        /// <summary>
        /// Fast order Functionality into batch offer Grid
        /// </summary>
        private void OnEntryOfFastOrderEntryFields()
        {
            Replytext = string.Empty;
            string CPCode = string.Empty;
            string StrSett_no = string.Empty;
            IsDataGridReadOnly = false;
            string[] strArray;
            try
            {
                // A null FOEntryString throws on Trim and ends in the catch. An empty or blank
                // line does not throw: splitting "" yields one empty token, which then fails the
                // four-token check with "Invalid number of Parameters". Example: "12345   10 101.5
                // AB01" gives four tokens, because a run of spaces counts as one separator.
                strArray = Regex.Split(FOEntryString.Trim(), @"\s+", RegexOptions.IgnorePatternWhitespace);
            }
            catch (Exception ex)
            {
                Replytext = "Empty String Not Allowed";
                IsDataGridReadOnly = true;
                return;
            }

            // Checked before parsing, so a full grid rejects even a malformed line.
            if (AutionBatchCollection.Count >= MAXBUFFERCNT)
            {
                System.Windows.Forms.MessageBox.Show("Maximum Buffer Capacity = 5000. Order Not Loaded", "Batch Upload Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                IsDataGridReadOnly = true;
                return;
            }

            int intLength = strArray.Length;
            if (intLength == 4)
            {
                AuctionOrderModel objFOOrderModel = new AuctionOrderModel();
                //Parse all user enter fields for Fast Order Entry
                int intScripCodeorScripID = 0;
                string ScripID = "";
                string StrSett_no1 = "";
                // A numeric first token is taken as a scrip code and must exist in the auction
                // master. Any other token is treated as a scrip ID and resolved to a code, where 0
                // means it was not found.
                bool isScripAvailable = int.TryParse(strArray[0], out intScripCodeorScripID);
                if (!isScripAvailable)
                {
                    intScripCodeorScripID = CommonFunctions.GetAuctionScripCodeFromScripID(strArray[0]);
                    if (intScripCodeorScripID == 0)
                    {
                        Replytext = "Invalid ScripID";
                        IsDataGridReadOnly = true;
                        return;
                    }
                    ScripID = strArray[0];

                }
                else
                {
                    if (MainWindowVM.AuctionMaster.ContainsKey(intScripCodeorScripID))
                    {
                        ScripID = MainWindowVM.AuctionMaster[intScripCodeorScripID].ScripId_ca;
                    }
                    else
                    {
                        Replytext = "Invalid Scrip Code : Master does not contain the Scripcode";
                        IsDataGridReadOnly = true;
                        return;
                    }
                }
                string StrExch = Enumerations.Segment.Equity.ToString();
                if (StrExch == "")
                {
                    Replytext = "Equity Masters is not Updated";
                    IsDataGridReadOnly = true;
                }

                string qty = strArray[1]?.TrimStart(new char[] { }).TrimEnd(new char[] { });
                string rate = strArray[2]?.TrimStart(new char[] { }).TrimEnd(new char[] { });
                string TrgRateValue = string.Empty;
                string tempSArray = strArray[3]?.TrimStart(new char[] { }).TrimEnd(new char[] { });
                if (CPCode == Enumerations.Order.ClientTypes.CLIENT.ToString())
                {
                    tempSArray = string.IsNullOrEmpty(strArray[3]) ? strArray[3]?.TrimStart(new char[] { }).TrimEnd(new char[] { }).ToUpper() : strArray[3];
                }
                // Each validator reports through Validate_Message, so the message is cleared
                // before every call, and a non-empty message stops the entry.
                Validate_Message = string.Empty;
                Validations.ValidateAuctionScripCode1(Convert.ToString(intScripCodeorScripID), ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    Replytext = Validate_Message;
                    IsDataGridReadOnly = true;
                    return;
                }

                Validate_Message = string.Empty;
                Validations.ValidateAuctionScripID1(ScripID, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    Replytext = Validate_Message;
                    IsDataGridReadOnly = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateAuctionQuantity1(Convert.ToString(intScripCodeorScripID), qty, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    Replytext = Validate_Message;
                    IsDataGridReadOnly = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateAuctionPrice1(Convert.ToString(intScripCodeorScripID), rate, ref Validate_Message, ref Message_Category, 'R');
                if (Validate_Message != string.Empty)
                {
                    Replytext = Validate_Message;
                    IsDataGridReadOnly = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateClientID1(tempSArray, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    Replytext = Validate_Message;
                    IsDataGridReadOnly = true;
                    return;
                }
                else
                {
                    // AuctionModelCreation fills the model from the validated text fields; the
                    // lines after it set the key, naming and screen fields on top of that.
                    CommonFunctions.AuctionModelCreation(Convert.ToString(intScripCodeorScripID), ScripID, StrExch, qty, rate, tempSArray, ref objFOOrderModel);
                    objFOOrderModel.ScreenId = 11;
                    objFOOrderModel.ScripCodeID = ScripID;
                    objFOOrderModel.ScripName = ScripID;
                    // Get Message Tag Number
                    objFOOrderModel.MessageTag = GetOrderMessageTag();
                    objFOOrderModel.OrderFomLoadButton = false;
                    // The key joins scrip code and message tag, e.g. scrip 12345 with tag 42 gives
                    // "12345_42". Because the tag grows with each entry, two rows for the same
                    // scrip still get different keys, which the reply and remove lookups depend
                    // on.
                    objFOOrderModel.BatchKey = string.Format("{0}_{1}", objFOOrderModel.ScripCode_l, objFOOrderModel.MessageTag);
                    objFOOrderModel.DelvType_ca = " ";
                    // Stores the rate as text with two decimals, e.g. "101.5" becomes "101.50";
                    // submit later scales this text by 100.
                    objFOOrderModel.OfferRate_s = getAuctionFormatPrice(rate);
                    //validation invoked from here for the Order Submit
                    // Batch Order Submit Settings Validation (for short client)
                    bool objFlag = Validations.OrderSettingValidationForShortClient_Auction(objFOOrderModel, ref Validate_Message, ref Message_Category);
                    // The category "ORDER WARNING" lets the user continue after answering Yes; any
                    // other failure shows an error and drops the entry.
                    if (!objFlag)
                    {
                        if (Message_Category == "ORDER WARNING")
                        {
                            Validate_Message += "\nDo you wish to continue?";
                            MessageBoxResult result2 = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (MessageBoxResult.No == result2)
                            {
                                IsDataGridReadOnly = true;
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                            IsDataGridReadOnly = true;
                            return;
                        }
                    }
                    Validate_Message = string.Empty;
                    // Entitlement failures whose message starts with "Warning : " ask for
                    // confirmation; other failures stop with the message in the status line.
                    bool TraderValResult = Validations.TraderEntitlementValidations(objFOOrderModel, ref Validate_Message, ConstantMessages.AuctionBatchOrderFastorder);
                    if (!TraderValResult)
                    {
                        // Remove(10) keeps the first ten characters, which is exactly the length
                        // of "Warning : ", so this is a prefix test.
                        if (Validate_Message.Remove(10) == "Warning : ")
                        {
                            Validate_Message += "\nDo you wish to continue?";
                            MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            // On No, an inactive-client warning and any other warning give
                            // different status messages; on Yes the entry goes on.
                            if (Validate_Message.Contains("Inactive") && MessageBoxResult.No == result)
                            {
                                Replytext = "Client: " + objFOOrderModel.ClientId_ca + " is  Inactive.";
                                IsDataGridReadOnly = true;
                                return;
                            }
                            else if (MessageBoxResult.No == result)
                            {
                                Replytext = "Client: " + objFOOrderModel.ClientId_ca + " is not present in Client List. Please Add.";
                                IsDataGridReadOnly = true;
                                return;
                            }
                        }
                        else
                        {
                            Replytext = Validate_Message;
                            IsDataGridReadOnly = true;
                            return;
                        }
                    }
                    // Follows the same warning-or-error pattern as the short-client check above.
                    bool buyValueFlag = Validations.OrderSettingValidationForQtyAndValue(objFOOrderModel, ref Validate_Message, ref Message_Category);
                    if (!buyValueFlag)
                    {
                        if (Message_Category == "ORDER WARNING")
                        {
                            Validate_Message += "\nDo you wish to continue?";
                            MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (MessageBoxResult.No == result)
                            {
                                IsDataGridReadOnly = true;
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                            IsDataGridReadOnly = true;
                            return;
                        }
                    }
                    else
                    {
                        // When this check passes, a short client id found in the client list is
                        // replaced by the complete id; an unknown id is kept as typed.
                        string stringData = SetCompleteClientID(objFOOrderModel.ClientId_ca);
                        if (!string.IsNullOrEmpty(stringData))
                            objFOOrderModel.ClientId_ca = stringData;
                    }

                    // Reached only after every check has passed or been confirmed.
                    AutionBatchCollection.Add(objFOOrderModel);
                    scripCode_IdTxt = "";
                    clientIdTxt = "";
                    BatchOrderTotalBuySellDisplay();
                    FOEntryString = string.Empty;
                    // A new row means not every row is selected any more, so the caption returns
                    // to Select All.
                    if (btnSelectAllContent == "Deselect All")
                        SetSelectAllContent();
                    Replytext = "1 Offer Loaded in the Grid";
                }
            }
            else
            {
                Replytext = "Invalid number of Parameters";
            }
            IsDataGridReadOnly = true;
            if (batch!=null)
            {
                // Focus returns to the entry box, ready for the next line.
                batch.FastEntry.Focus();
            }
        }

        /// <summary>
        /// Formats a rate with exactly two decimals through decimal, e.g. "101.5" gives "101.50"
        /// and "7" gives "7.00". Convert.ToDecimal uses the current culture and throws on text it
        /// cannot parse.
        /// </summary>
        string getAuctionFormatPrice(string rate)
        {
            string price = string.Empty;
            price = string.Format("{0:0.00}", Convert.ToDecimal(rate)).ToString();
            return price;
        }
        /// <summary>
        /// OnClickOfChangeButton Functionality into batch offer Grid
        /// </summary>
        private void OnClickOfChangeButton()
        {
            Replytext = string.Empty;
            string CPCode = string.Empty;
            string StrSett_no1 = string.Empty;
            if (AutionBatchCollection.Count > 0)
            {
                if (SelectedValue.Count == 1)
                {
                    if (SelectedValue != null && SelectedValue.Count == 1)
                    {
                        if (BatchGridSelectedItem != null)
                        {
                            if (batch == null)
                            {
                                // The window reference may not be known yet, so it is looked up
                                // before use.
                                batch = Application.Current.Windows.OfType<AuctionBatch>().FirstOrDefault();
                            }
                            if (batch != null)
                            {
                                AuctionOrderModel objFOOrderModel = new AuctionOrderModel();
                                string type = Enumerations.Order.Modes.A.ToString();
                                long ScripCode_l = 0;
                                string ScripID = "";
                                string BatchOrderType = "";
                                string tempQty = "";
                                string tempPrice = "";
                                string tempCPCode = "";
                                string tempSValue = "";
                                ScripCode_l = BatchGridSelectedItem.ScripCode_l;
                                tempQty = ModTotQty;
                                tempPrice = ModRate;
                                tempCPCode = ModClientID;
                                // The scrip ID comes from the auction master entry with the row's
                                // scrip code; it is null when no entry matches.
                                ScripID = MainWindowVM.AuctionMaster.Values.Where(x => x.ScripCode_l == ScripCode_l).Select(x => x.ScripId_ca).FirstOrDefault();
                                string StrExch = Enumerations.Segment.Equity.ToString();
                                string StrSett_no = string.Empty;
                                Validate_Message = string.Empty;
                                Validations.ValidateAuctionScripCode1(Convert.ToString(ScripCode_l), ref Validate_Message, ref Message_Category);
                                if (Validate_Message != string.Empty)
                                {
                                    Replytext = Validate_Message;
                                    return;
                                }

                                Validate_Message = string.Empty;
                                Validations.ValidateAuctionScripID1(ScripID, ref Validate_Message, ref Message_Category);
                                if (Validate_Message != string.Empty)
                                {
                                    Replytext = Validate_Message;
                                    return;
                                }
                                Validate_Message = string.Empty;
                                Validations.ValidateAuctionQuantity1(Convert.ToString(ScripCode_l), tempQty, ref Validate_Message, ref Message_Category);
                                if (Validate_Message != string.Empty)
                                {
                                    Replytext = Validate_Message;
                                    return;
                                }
                                Validate_Message = string.Empty;
                                Validations.ValidateAuctionPrice1(Convert.ToString(ScripCode_l), tempPrice, ref Validate_Message, ref Message_Category, 'R');
                                if (Validate_Message != string.Empty)
                                {
                                    Replytext = Validate_Message;
                                    return;
                                }

                                Validate_Message = string.Empty;
                                Validations.ValidateClientID1(tempCPCode, ref Validate_Message, ref Message_Category);
                                if (Validate_Message != string.Empty)
                                {
                                    Replytext = Validate_Message;
                                    return;
                                }

                                string tempOfferPrice = getAuctionFormatPrice(tempPrice);
                                CommonFunctions.AuctionModelCreation(Convert.ToString(ScripCode_l), ScripID, StrExch, tempQty, tempPrice, tempCPCode, ref objFOOrderModel);

                                // Finds the row's position from the first row with the same
                                // BatchKey rather than from the grid's index.
                                int Index = AutionBatchCollection.IndexOf(AutionBatchCollection.Where(x => x.BatchKey == BatchGridSelectedItem.BatchKey).FirstOrDefault());

                                objFOOrderModel.ScreenId = 11;
                                objFOOrderModel.ScripCodeID = ScripID;
                                objFOOrderModel.ScripName_ca = ScripID;
                                objFOOrderModel.MessageTag = BatchGridSelectedItem.MessageTag;
                                objFOOrderModel.OrderFomLoadButton = false;
                                // Scales the rate text by 100 to get the integer rate: "101.5"
                                // gives 10150.
                                double offervalue = Convert.ToDouble(tempPrice) * 100;
                                objFOOrderModel.OfferRate_l = Convert.ToInt32(offervalue);
                                objFOOrderModel.SegmentFlag = BatchGridSelectedItem.SegmentFlag;
                                objFOOrderModel.BatchKey = BatchGridSelectedItem.BatchKey;
                                Validate_Message = string.Empty;
                                Replytext = string.Empty;
                                // Only the category "WARNING" prompts here; after Yes, or with any
                                // other category, the change goes on.
                                Validations.ValidateClientTypeBussinessValidation(Convert.ToString(ScripCode_l), tempCPCode, tempSValue, ref Validate_Message, ref Message_Category);
                                if (Validate_Message != string.Empty)
                                {
                                    if (Message_Category == "WARNING")
                                    {
                                        Validate_Message += " \nDo you wish to continue?";
                                        MessageBoxResult result = MessageBox.Show(Validate_Message, "Warning Message", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                        if (MessageBoxResult.No == result)
                                        {
                                            Replytext = Validate_Message;
                                            return;
                                        }
                                    }
                                }
                                //Batch Order Submit Settings Validation (for short client)
                                bool retValue = Validations.OrderSettingValidationForShortClient_Auction(objFOOrderModel, ref Validate_Message, ref Message_Category);
                                if (!retValue)
                                {
                                    if (Message_Category == "ORDER WARNING")
                                    {
                                        Validate_Message += "\nDo you wish to continue?";
                                        MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                        if (MessageBoxResult.No == result)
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

                                bool buyValueFlag = Validations.OrderSettingValidationForQtyAndValue(objFOOrderModel, ref Validate_Message, ref Message_Category);
                                if (!buyValueFlag)
                                {
                                    if (Message_Category == "ORDER WARNING")
                                    {
                                        Validate_Message += "\nDo you wish to continue?";
                                        MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                        if (MessageBoxResult.No == result)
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

                                // Replaces a known short client id with its complete id before the
                                // entitlement check runs on the model.
                                string stringData = SetCompleteClientID(tempCPCode);
                                if (!string.IsNullOrEmpty(stringData))
                                    objFOOrderModel.ClientId_ca = stringData;


                                Validate_Message = string.Empty;
                                // Both entitlement failure paths report the client as not being in
                                // the client list; answering Yes to a warning lets the change
                                // proceed.
                                bool TraderValResult = Validations.TraderEntitlementValidations(objFOOrderModel, ref Validate_Message, ConstantMessages.AuctionBatchOrderFastorder);
                                if (!TraderValResult)
                                {
                                    if (Validate_Message.Remove(10) == "Warning : ")
                                    {
                                        Validate_Message += "\nDo you wish to continue?";
                                        MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                        if (MessageBoxResult.No == result)
                                        {
                                            Replytext = "Client: " + objFOOrderModel.ClientId_ca + " is not present in Client List. Please Add.";
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        Replytext = "Client: " + objFOOrderModel.ClientId_ca + " is not present in Client List. Please Add.";
                                        return;
                                    }
                                }

                                // The BatchLTPS display value is recomputed through
                                // DisplayBatchLTPClosePrice and copied to both the old item and
                                // the new model.
                                objFOOrderModel.BatchLTPS = CommonFunctions.DisplayBatchLTPClosePrice(objFOOrderModel.ScripCode_l, objFOOrderModel.decimalPoint);
                                BatchGridSelectedItem.BatchLTPS = objFOOrderModel.BatchLTPS;
                                // Assigning through the indexer, rather than editing the item,
                                // raises the collection's replace notification, so the grid
                                // redraws that row.
                                AutionBatchCollection[Index] = objFOOrderModel;
                                Replytext = "Offer Updated";
                                ModBSFlag = string.Empty;
                                ModTotQty = string.Empty;
                                ModRevealQty = string.Empty;
                                ModScripID = string.Empty;
                                ModRate = string.Empty;
                                ModClientID = string.Empty;
                            }
                        }
                        else
                        {
                            Replytext = "Can't find Offer";
                        }
                        BatchOrderTotalBuySellDisplay();
                    }
                    else
                    {
                        Replytext = "Please Select the Offer to Modify";
                        ModBSFlag = string.Empty;
                        ModTotQty = string.Empty;
                        ModRevealQty = string.Empty;
                        ModScripID = string.Empty;
                        ModRate = string.Empty;
                        ModClientID = string.Empty;
                    }
                }
                else
                {
                    if(SelectedValue.Count==0)
                        Replytext = "Please Select Offer to Modify";
                    else
                        Replytext = "Multiple Offer Selected";
                }
            }
            else
            {
                Replytext = "Batch Offer(s) does not exist";
            }
        }
        /// <summary>
        /// Runs on grid selection change. With several rows selected the edit panel is cleared;
        /// with exactly one, the panel is filled from BatchGridSelectedItem so Change can edit it.
        /// The caption then follows the selection: Deselect All only when every row is selected,
        /// e.g. 3 of 3, and Select All otherwise, including for an empty grid.
        /// </summary>
        public void UpdateDataGrid(object e)
        {
            if (SelectedValue.Count > 1)
            {
                Replytext = string.Empty;
                ModBSFlag = string.Empty;
                ModTotQty = string.Empty;
                ModRevealQty = string.Empty;
                ModScripID = string.Empty;
                ModRate = string.Empty;
                ModTrgRate = string.Empty;
                ModClientID = string.Empty;
            }
            if (SelectedValue.Count ==1)
            {
                if (AutionBatchCollection != null)
                {
                    Replytext = SelectedValue.Count.ToString() + " Offer(s) Selected";
                    // Relies on BatchGridSelectedItem already holding the selected row when the
                    // selection count reaches one.
                    ModTotQty = BatchGridSelectedItem.OfferQty_l.ToString();
                    ModScripID = BatchGridSelectedItem.ScripCodeID.ToString();
                    // ModRate takes the two-decimal rate text, the same text Change later scales
                    // by 100.
                    ModRate = Convert.ToString(BatchGridSelectedItem.OfferRate_s);
                    ModClientID = BatchGridSelectedItem.ClientId_ca;
                    int decPoint = CommonFunctions.GetDecimal(Convert.ToInt32(BatchGridSelectedItem.ScripCode_l), "ZALVITRO", BatchGridSelectedItem.Segment);
                }
            }
            if (AutionBatchCollection.Count != 0 && SelectedValue.Count == AutionBatchCollection.Count)
            {
                SetDeSelectAllContent();
                Replytext = SelectedValue.Count.ToString() + " Offer(s) Selected";
            }
            else
            {
                SetSelectAllContent();
            }
        }

        /// <summary>
        /// Function to Select or Desect All rows in the grid
        /// </summary>
        private void OnClickOfSelectAllButton(object e1)
        {
            if (AutionBatchCollection?.Count > 0)
            {

                if (btnSelectAllContent == "Select All")
                {
                    // ToList makes SelectedValue a separate list, so later changes to the grid
                    // collection do not alter it.
                    SelectedValue = AutionBatchCollection.ToList();
                    if (batch != null)
                    {
                        batch.BatchGrid.SelectAll();
                        batch.BatchGrid.Focus();
                    }
                    Replytext = SelectedValue.Count.ToString() + " Offer(s) Selected";
                    SetDeSelectAllContent();
                    ClearSelectedValue();
                }
                else if (btnSelectAllContent == "Deselect All")
                {
                    // The count is read before the list is cleared, e.g. 4 selected rows give "4
                    // Offer(s) Deselected".
                    Replytext = SelectedValue.Count.ToString() + " Offer(s) Deselected";
                    SelectedValue.Clear();
                    if (batch != null)
                    {
                        batch.BatchGrid.UnselectAll();
                        batch.BatchGrid.Focus();
                    }
                    SetSelectAllContent();
                    ClearSelectedValue();
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("No Offer(s) to select", "Warning", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Increments the shared MaxMessageTag and returns the new value, e.g. 41 becomes 42 and 42
        /// is returned. The value is stored back before conversion, so the next call continues from
        /// it.
        /// </summary>
        public uint GetOrderMessageTag()
        {
            UtilityLoginDetails.GETInstance.MaxMessageTag = UtilityLoginDetails.GETInstance.MaxMessageTag + 1;
            return Convert.ToUInt32(UtilityLoginDetails.GETInstance.MaxMessageTag);
        }
        /// <summary>
        /// Resets fast entry and the edit panel after a partial removal. Setting FEClientSelected
        /// to CLIENT runs OnChangeOfFastEntryRetain, which disables CP code entry and clears
        /// FECPCode.
        /// </summary>
        public void ClearData()
        {
            FOEntryString = string.Empty;
            BatchGridSelectedItem = null;
            ModBSFlag = string.Empty;
            ModTotQty = string.Empty;
            ModRevealQty = string.Empty;
            ModScripID = string.Empty;
            ModRate = string.Empty;
            ModClientID = string.Empty;
            FECPCode = string.Empty;
            FEClientSelected = Enumerations.Order.ClientTypes.CLIENT.ToString();
            FERetainSelected = Enumerations.Order.RetType.EOD.ToString();
        }

        /// <summary>
        /// Deletes the selected rows after a Yes/No confirmation. Each selected row is looked up by
        /// BatchKey and flagged with BatchDelStatus, RemoveCommonFunction rebuilds the grid from
        /// the unflagged rows, and the shared SuccessAuctionCollection is filtered the same way.
        /// The status line reports the change in row count, any exception is logged, and the title
        /// count is refreshed in finally on every path.
        /// </summary>
        private void OnClickOfRemoveButton()
        {
            try
            {
                Replytext = string.Empty;
                if (AutionBatchCollection.Count > 0)
                {
                    if (SelectedValue?.Count > 0)
                    {
                        if (MessageBox.Show("Do you want to Delete Offer ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            FullBatchDict = new Dictionary<string, int>();
                            BatchDisplayDict = new Dictionary<string, int>();
                            SuccessDict = new Dictionary<string, int>();
                            int BatchDictIndex = 0;
                            int SuccessDictIndex = 0;
                            int FullBatchIndex = 0;
                            int collectionCount = AutionBatchCollection.Count;
                            // Key-to-index map built from the grid as it is now; on duplicate keys
                            // the first row wins.
                            for (int i = 0; i < collectionCount; i++)/*add the auction batch collection into the dictionary*/
                            {
                                if (!BatchDisplayDict.ContainsKey(AutionBatchCollection[i].BatchKey))
                                    BatchDisplayDict.Add(AutionBatchCollection[i].BatchKey, i);
                            }
                            int SelectedCount = SelectedValue.Count;
                            int Count = AutionBatchCollection.Count;
                            for (int i = 0; i < SelectedCount; i++)
                            {
                                // Rows are flagged only while a current item exists.
                                if (BatchGridSelectedItem != null)
                                {
                                    if (BatchDisplayDict.ContainsKey(SelectedValue[i].BatchKey))
                                        BatchDisplayDict.TryGetValue(SelectedValue[i].BatchKey, out BatchDictIndex);
                                    if (BatchDictIndex != -1)
                                        AutionBatchCollection[BatchDictIndex].BatchDelStatus = true;
                                }
                            }
                            // Removes all flagged rows in one pass.
                            RemoveCommonFunction();
                            if (CommonFunctions.SuccessAuctionCollection?.Count > 0)
                            {
                                if (CommonFunctions.SuccessAuctionCollection.Any(x => !x.BatchDelStatus))
                                {
                                    // A fresh instance is built here, so the grid collection,
                                    // which RemoveCommonFunction may just have set to the previous
                                    // instance, is not touched.
                                    RebindBatchOrderCollection = new ObservableCollection<AuctionOrderModel>();
                                    foreach (AuctionOrderModel order in CommonFunctions.SuccessAuctionCollection)
                                    {
                                        if (!order.BatchDelStatus)
                                            RebindBatchOrderCollection.Add(order);
                                    }
                                    CommonFunctions.SuccessAuctionCollection.Clear();
                                    CommonFunctions.SuccessAuctionCollection = RebindBatchOrderCollection;
                                }
                            }
                            // Example: 10 rows before and 7 after give "3 Offer(s) deleted".
                            Replytext = (Count - AutionBatchCollection.Count).ToString() + " Offer(s) deleted";
                            // An emptied grid resets every entry field; otherwise only the
                            // fast-entry and edit fields are cleared.
                            if (AutionBatchCollection.Count == 0)
                            {
                                ClearFieldData();
                                if (BatchGridSelectedItem == null)
                                {
                                    SetSelectAllContent();
                                }
                            }
                            else
                                ClearData();
                        }
                    }
                    else
                    {
                        Replytext = "Select Offer(s) to delete ";
                    }
                }
                else
                {
                    Replytext = "Batch Offer(s) do not exist";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                BatchOrderTotalBuySellDisplay();
            }
        }
        /// <summary>
        /// Runs after every change to the row count; a failure is only logged, so it cannot break
        /// the caller.
        /// </summary>
        public void BatchOrderTotalBuySellDisplay()
        {
            try
            {
                BatchOrderTitleCount = "Batch Submission - Orders (Total Count : " + AutionBatchCollection.Count + ")";
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Drops every row whose BatchDelStatus is true. When some rows survive, they are copied
        /// into a new collection, the old collection and ViewSuccessCollection are cleared, and the
        /// new collection is assigned, which raises the property change so the grid rebinds. When
        /// no row survives, both are only cleared. Example: rows A, B, C with B flagged leave a new
        /// collection holding A and C.
        /// </summary>
        public void RemoveCommonFunction()
        {
            if (AutionBatchCollection.Any(x => !x.BatchDelStatus))
            {
                RebindBatchOrderCollection = new ObservableCollection<AuctionOrderModel>();
                foreach (AuctionOrderModel order in AutionBatchCollection)
                {
                    if (!order.BatchDelStatus)
                        RebindBatchOrderCollection.Add(order);
                }
                // The survivors are already in the new collection, so clearing the old one first
                // does not lose them.
                CollectionsToClear();
                AutionBatchCollection = RebindBatchOrderCollection;
            }
            else
            {
                CollectionsToClear();
            }
        }

        private void CollectionsToClear()
        {
            AutionBatchCollection.Clear();
            ViewSuccessCollection.Clear();
        }
        /// <summary>
        /// CP code entry is enabled only for client types other than CLIENT and OWN, and the code
        /// is cleared on every change.
        /// </summary>
        private void OnChangeOfFastEntryRetain()
        {
            if (FEClientSelected == Enumerations.Order.ClientTypes.CLIENT.ToString() || FEClientSelected == Enumerations.Order.ClientTypes.OWN.ToString())
            {
                IsFECPCodeEnable = false;
            }
            else
            {
                IsFECPCodeEnable = true;
            }
            FECPCode = string.Empty;
        }
        /// <summary>
        /// Writes the grid to an .OFF file chosen in a save dialog, one line per row: scrip code,
        /// quantity, a rate field and client id, each followed by a pipe. An existing file is
        /// deleted and written anew. An IOException is reported as the file being open elsewhere
        /// and any other error as an export failure; the writer is flushed and closed in finally
        /// either way. A cancelled dialog changes nothing.
        /// </summary>
        private void OnClickOfSaveButton()
        {
            if (AutionBatchCollection != null && AutionBatchCollection.Count > 0)
            {
                Replytext = string.Empty;
                StreamWriter sr = null;
                System.Windows.Forms.SaveFileDialog obj = new System.Windows.Forms.SaveFileDialog();
                obj.DefaultExt = ".OFF";
                obj.FilterIndex = 1;
                obj.Filter = "Data Files(.OFF)|*.OFF";
                if (obj.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        if (!File.Exists(Path.GetFullPath(obj.FileName)))
                        {
                            sr = File.CreateText(obj.FileName);
                            foreach (AuctionOrderModel Order in AutionBatchCollection)
                            {
                                string StrExch = Enumerations.Segment.Equity.ToString();
                                int decPoint = CommonFunctions.GetDecimal(Order.ScripCode_l, "ZALVITRO", StrExch);
                                sr.WriteLine(Order.ScripCode_l.ToString() + "|" + Order.OfferQty_l.ToString() + "|" + Order.OfferRate_l.ToString() + "|" + Order.ClientId_ca + "|");
                            }
                        }
                        else
                        {
                            // Deleting and then creating means none of the old content survives.
                            File.Delete(Path.GetFullPath(obj.FileName));
                            sr = File.CreateText(obj.FileName);
                            foreach (AuctionOrderModel Order in AutionBatchCollection)
                            {
                                string StrExch = Enumerations.Segment.Equity.ToString();
                                int decPoint = CommonFunctions.GetDecimal(Order.ScripCode_l, "ZALVITRO", StrExch);
                                sr.WriteLine(Order.ScripCode_l.ToString() + "|" + Order.OfferQty_l.ToString() + "|" + Order.OfferRate_s + "|" + Order.ClientId_ca + "|");
                            }
                        }
                        Replytext = AutionBatchCollection.Count.ToString() + " Offer(s) Saved in file :" + obj.FileName.ToString();
                    }
                    catch (IOException ex)
                    {
                        ExceptionUtility.LogError(ex);
                        MessageBox.Show("The File is Open in another application. close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(ex);
                        MessageBox.Show("Error in Exporting data in Format");
                    }
                    finally
                    {
                        if (sr != null)
                        {
                            //Flush and close object;
                            sr.Flush();
                            sr.Close();
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                Replytext = "No Offers Present";
            }
        }

        /// <summary>
        /// One switch for all batch buttons. The grid's read-only flag takes the same value, so
        /// enabling the buttons locks the grid and disabling them unlocks it.
        /// </summary>
        public void EnableDisableBatchOrderButtons(bool value)
        {
            IsBatchSelectDeselectButtonEnable = value;
            IsBatchLoadButtonEnable = value;
            IsSubmitEnabled = value;
            IsBatchSaveButtonEnable = value;
            IsBatchChangeButtonEnable = value;
            IsBatchRemoveButtonEnable = value;
            IsDataGridReadOnly = value;
        }
        /// <summary>
        /// Full reset used when the grid empties or the window closes. It empties
        /// BatchOrderCollection, the fast-entry text and the edit panel, and returns client type
        /// and retention to CLIENT and EOD, which also clears FECPCode through
        /// OnChangeOfFastEntryRetain.
        /// </summary>
        private void ClearFieldData()
        {
            if (BatchOrderCollection != null)
                BatchOrderCollection.Clear();
            scripCode_IdTxt = string.Empty;
            clientIdTxt = string.Empty;
            FOEntryString = string.Empty;
            BatchGridSelectedItem = null;
            ModBSFlag = string.Empty;
            ModTotQty = string.Empty;
            ModRevealQty = string.Empty;
            ModScripID = string.Empty;
            ModRate =string.Empty;
            ModClientID = string.Empty;
            FECPCode = string.Empty;
            FEClientSelected = Enumerations.Order.ClientTypes.CLIENT.ToString();
            FERetainSelected = Enumerations.Order.RetType.EOD.ToString();
        }

        /// <summary>
        /// Checking enables the hour, minute and second boxes and Set Time, and unchecking disables
        /// them. In both states the checkbox stays enabled, Set Time stays visible and Reset Time
        /// stays hidden.
        /// </summary>
        private void CheckPropertiesOnCheckOfAutoSubmitCheckBox()
        {
            if (IsAutoSubmitChecked == true)
            {
                IsTxtHHEnabled = true;
                IsTxtMMEnabled = true;
                IsTxtSSEnabled = true;
                IsSetTimeEnabled = true;
                IsAutoSubmitCheckEnable = true;
                IsSetTimeVisible = "Visible";
                IsResetTimeVisible = "Hidden";
            }
            else
            {
                IsTxtHHEnabled = false;
                IsTxtMMEnabled = false;
                IsTxtSSEnabled = false;
                IsSetTimeEnabled = false;
                IsAutoSubmitCheckEnable = true;
                IsSetTimeVisible = "Visible";
                IsResetTimeVisible = "Hidden";
            }
        }

        /// <summary>
        /// Maps a short client id to its complete id from the client profiling list. Example: if
        /// the list holds short id "AB01", that entry's CompleteClientId is returned. An id not in
        /// the list gives an empty string, which callers take as "keep the original". When several
        /// entries share a short id, the first one after ordering by short id is used.
        /// </summary>
        private string SetCompleteClientID(string clientId)
        {
            var shortClientIdList = ClientProfilingVM.GetInstance.ObjClientCollection.OrderBy(x => x.ShortClientId).Select(x => x.ShortClientId).ToList();
            List<ClientProfilingModel> handleClientCodePopUp = ClientProfilingVM.GetInstance.ObjClientCollection.OrderBy(x => x.ShortClientId).ToList();
            if (shortClientIdList.Contains(clientId))
            {
                return handleClientCodePopUp.Where(x => x.ShortClientId == clientId).Select(x => x.CompleteClientId).FirstOrDefault().ToString();
            }
            else return string.Empty;
        }

        /// <summary>
        /// To Handle Escape button of Keyboard inside Window
        /// </summary>
        /// <param name="e"></param>
        public void EscapeUsingUserControl(object e)
        {
            // Looks the window up into a local variable that is separate from the static batch
            // field.
            AuctionBatch batch = Application.Current.Windows.OfType<AuctionBatch>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(batch);
            if (batch.Owner != null)
            {
                batch.Owner.IsEnabled = true;
                batch.Owner.Focus();
                batch.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(batch?.Name);
            batch.Hide();
            MainWindowVM.FocusOnMainWindow();
            if (!IsAutoSubmitChecked)
            {
                ClearFieldData();
                CommonFunctions.SuccessCollection.Clear();
                BatchOrderCollection.Clear();
                AutionBatchCollection.Clear();
                btnSelectAllContent = "Select All";
            }
            // Together with the check below, this leaves the flag true whatever its value was
            // before.
            if (BatchCancelFlag == false)
            {
                BatchCancelFlag = true;
            }
            if (isRetryContinuing)
            {
                BatchCancelFlag = true;
            }
            EnableDisableBatchOrderButtons(true);
            IsBatchStopButtonEnable = false;
            if (BatchOrderCollection.Count == 0)
            {
                EnableAutoSubmitButons();
            }
            if (AutoSubmit)
            {
                EnableAutoSubmitButons();
                AutoSubmit = false;
            }
            Replytext = string.Empty;
        }
        /// <summary>
        /// Setting IsAutoSubmitChecked to false also runs the checkbox handler, which disables the
        /// time boxes and Set Time.
        /// </summary>
        public void EnableAutoSubmitButons()
        {
            IsSetTimeEnabled = false;
            IsAutoSubmitChecked = false;
            IsAutoSubmitCheckEnable = true;
        }
        /// <summary>
        /// Clears the selection when the button shows "Deselect _All"
        /// </summary>
        private void ClearSelectedValue()
        {
            if (btnSelectAllContent == "Deselect _All")
            {
                SelectedValue.Clear();
                btnSelectAllContent = "Select _All";
            }
        }

        /// <summary>
        /// To Load the Batch file
        /// </summary>
        private void OnClickOfLoadButton()
        {
            if (btnSelectAllContent == "Deselect All")
            {
                SelectedValue.Clear();
                if (batch != null)
                {
                    batch.BatchGrid.UnselectAll();
                    batch.BatchGrid.Focus();
                }
                SetSelectAllContent();
                ClearSelectedValue();
                ModTotQty = string.Empty;
                ModScripID = string.Empty;
                ModRate = string.Empty;
                ModClientID = string.Empty;
            }
            Replytext = string.Empty;
            EnableDisableBatchOrderButtons(false);
            // Clears the shared success collection and the file records of any earlier load before
            // reading a new file.
            CommonFunctions.SuccessAuctionCollection.Clear();
            ViewSuccessCollection = new List<AuctionOrderModel>();
            System.Windows.Forms.OpenFileDialog file = new System.Windows.Forms.OpenFileDialog();

            file.InitialDirectory = previousPath;
            file.Title = "Browse OFF Files";
            file.DefaultExt = "OFF";
            file.FilterIndex = 1;
            file.CheckFileExists = true;
            file.Filter = "Data files (*.OFF)|*.OFF";
            if (file.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Remembers the directory for the next load, even if this file is then rejected.
                previousPath = Path.GetDirectoryName(file.FileName);
                ViewSuccessCollection = new List<AuctionOrderModel>();
                string filepath = file.FileName;
                string fileformat = Path.GetExtension(file.FileName);
                // Refuses any extension other than .OFF, compared case-insensitively, so ".off"
                // passes.
                if (!fileformat.ToUpper().Equals(".OFF"))
                {
                    MessageBox.Show("Upload File format", "Invalid File", MessageBoxButton.OK, MessageBoxImage.Information);
                    EnableDisableBatchOrderButtons(true);
                    return;
                }
                StreamReader reader;
                try
                {
                    // FileShare.ReadWrite lets the file be read while another program has it open
                    // for writing; an IO failure still shows the file-in-use message.
                    FileStream fs = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    reader = new StreamReader(fs);
                }
                catch (Exception ex)
                {
                    if (ex is IOException || ex is FileLoadException)
                    {
                        MessageBox.Show("File already in use \nClose and Reload the File", "Invalid File", MessageBoxButton.OK, MessageBoxImage.Information);
                        EnableDisableBatchOrderButtons(true);
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
                ViewSuccessCollection = CommonFunctions.ReadAuctionFile(winName, reader).ToList();
                int i = 1;

                if (ViewSuccessCollection.Count > 0)
                {
                    // More than 5000 records refuses the whole file; exactly 5000 is accepted.
                    if (ViewSuccessCollection.Count > MAXBUFFERCNT)
                    {
                        System.Windows.Forms.MessageBox.Show("Maximum 5000 records can be uploaded through the file", "Batch Upload Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    List<AuctionOrderModel> list = new List<AuctionOrderModel>();
                    foreach (AuctionOrderModel csvLine in ViewSuccessCollection)
                    {
                        AuctionOrderModel objFOOrderModel = new AuctionOrderModel();
                        objFOOrderModel.BatchLTPS = csvLine.BatchLTPS;
                        // The rate is passed as the integer rate text, and both rate forms are
                        // then copied over directly from the record.
                        CommonFunctions.AuctionModelCreation(Convert.ToString(csvLine.ScripCode_l), csvLine.ScripCodeID, csvLine.Segment, Convert.ToString(csvLine.OfferQty_l), Convert.ToString(csvLine.OfferRate_l), csvLine.ClientId_ca, ref objFOOrderModel);
                        int Index = 0;
                        // The error count is per record, so one bad record does not block the
                        // others.
                        int Flag = 0;
                        int ErrorCont = 0;
                        string object_Message = string.Empty;
                        // Segment code 1 marks an equity scrip, 0 means the equity master is not
                        // updated, and any other value means an invalid scrip code; each case
                        // other than 1 shows a message box and counts an error.
                        int objFlag = CommonFunctions.GetSegmentFromScripCode(csvLine.ScripCode_l);
                        string StrExch = string.Empty;
                        objFOOrderModel.OfferRate_l = csvLine.OfferRate_l;
                        objFOOrderModel.OfferRate_s = csvLine.OfferRate_s;


                        if (objFlag == 1)
                        {
                            csvLine.Segment = "EQX";
                            StrExch = Enumerations.Segment.Equity.ToString();
                        }
                        else if (objFlag == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("Equity Masters is not Updated", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            ErrorCont = ErrorCont + 1;
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Invalid Scrip Code", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            ErrorCont = ErrorCont + 1;
                        }

                        objFOOrderModel.ScripCode_l = csvLine.ScripCode_l;
                        objFOOrderModel.ScripCodeID = MainWindowVM.AuctionMaster.Values.Where(x => x.ScripCode_l == objFOOrderModel.ScripCode_l).Select(x => x.ScripId_ca).FirstOrDefault();
                        objFOOrderModel.OfferQty_l = csvLine.OfferQty_l;
                        // A known short client id is replaced by its complete id; otherwise the id
                        // from the file is kept.
                        string stringData = SetCompleteClientID(csvLine.ClientId_ca);
                        if (!string.IsNullOrEmpty(stringData))
                            objFOOrderModel.ClientId_ca = stringData;
                        else
                            objFOOrderModel.ClientId_ca = csvLine.ClientId_ca;
                        objFOOrderModel.BatchKey = csvLine.BatchKey;
                        //Batch Order Submit Settings Validation (for short client)
                        bool retValue = Validations.OrderSettingValidationForShortClient_Auction(objFOOrderModel, ref Validate_Message, ref Message_Category);
                        if (!retValue)
                        {
                            if (Message_Category == "ORDER WARNING")
                            {
                                Validate_Message += "\nDo you wish to continue?";
                                MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                if (MessageBoxResult.No == result)
                                {
                                    ErrorCont++;
                                    continue;
                                }
                            }
                            else
                            {
                                MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                                continue;
                            }
                        }
                        if (Flag == 0)
                        {
                            // Only records with no counted error are added.
                            if (ErrorCont == 0)
                            {
                                AutionBatchCollection.Add(objFOOrderModel);
                            }
                        }
                    }
                    scripCode_IdTxt = "";
                    clientIdTxt = "";
                }
                else
                {
                    Replytext = "No Records loaded";
                }
            }
            else
            {
                // The dialog was cancelled, so the buttons are restored.
                EnableDisableBatchOrderButtons(true);
            }
        }
    }
}
