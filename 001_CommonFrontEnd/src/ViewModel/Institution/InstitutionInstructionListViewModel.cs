/*
 * Backs the institution instruction list window as a lazily created singleton. Initialize fills an
 * ObservableCollection from MainWindowVM.InstructionMemory by the chosen status, and later split
 * instructions arrive through MainWindowVM's accept event. The grid binds through the window's
 * "MyItemsViewSource", is filtered by four search boxes, and shows, orders and sizes its columns
 * from SQLite column profiles that can be saved back. Selecting a row recomputes which order-entry
 * commands are enabled, and commands open or reuse other windows and hand them the selected
 * instruction. The rest writes the list to CSV logs and an iTextSharp PDF, and keeps transmitted
 * quantities in a fixed-layout binary file that is read back into InstructionMemory.
 */
#region namespace
namespace CommonFrontEnd.ViewModel.Institution
{
    #region Using Directives
    using Common;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using Model.ETIMessageStructure;
    using Model.Institution;
    using Processor.INST;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.SQLite;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using View.Institution;
    using Global;
    using View.Order;
    using ViewModel.Order;
    using ViewModel.Profiling;
    using View.Profiling;
    using View.Settings;
    using SharedMemories;
    using Model;
    using System.Windows.Threading;
    using CommonFrontEnd.View.OtherTerminal;
    using CommonFrontEnd.ViewModel.OtherTerminal;
    using Enumerations = CommonFrontEnd.Common.Enumerations;
    #endregion

    public class InstitutionInstructionListViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Backing field for GetInstance. It stays null until the first access builds the view
        /// model; from then on every caller that goes through GetInstance shares this one object
        /// and its list, filter and profile state.
        /// </summary>
        public static InstitutionInstructionListViewModel _getinstance;
        private List<string> _statusList;
        private string _SelectedStatus;
        private string _InstMemberShortName = string.Empty;
        private string _SchemeTextbox = string.Empty;
        private string _BuyandSell = string.Empty;
        private string _MemberScripIdTextbox = string.Empty;
        private string _MemberShortName;
        private string _MemberScheme;
        private string _MemberBuyandSell;
        private string _MemberScriptext;
        private ObservableCollection<MainInstructionModel> _institutionInstructionList;
        private MainInstructionModel _selectedInstitutionInstruction;
        private int _institutionInstructionCount;
        private RelayCommand _closeWindowOnEscCommand;
        private RelayCommand _ClearFilter;
        private RelayCommand _exportBtn;
        private RelayCommand _OtherTerminalCommand;
        private bool _IsEnableInstInstructionList = true;
        private RelayCommand _TransmittedQtyCommand;
        /// <summary>
        /// Static backing field of ReleaseButtonVisiblity. Being static, its value is shared by
        /// every instance, and change notices go through NotifyStaticPropertyChanged rather than
        /// the instance event.
        /// </summary>
        private static string _ReleaseTransButtonVisiblity;
        private RelayCommand _ChatWindowCommand;
        private RelayCommand _AddSplitInstructionCommand;
        private RelayCommand _ModifyCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _OtherTerminalPositionCommand;
        private RelayCommand _DataGridDoubleClick;
        private RelayCommand _normalOrderEntryCommand;
        private RelayCommand _orderSlicingCommand;
        private RelayCommand _viewSummaryCommand;
        private RelayCommand _ViewHistoryCommand;
        private bool _IsModifycommandEnabled = true;
        private bool _IsDeletecommandEnabled = true;
        /// <summary>
        /// Two static data access layers used with connection indexes 0 and 1.
        /// ExecuteUserDefaultProfile reads the master column list through index 0 on
        /// oDataAccessLayer and user profiles through index 1 on oDataAccessLayer1, and the save
        /// methods write through oDataAccessLayer1. Each is created on demand the first time a
        /// method needs it, so either can still be null when a method that checks only one of them
        /// runs.
        /// </summary>
        public static DataAccessLayer oDataAccessLayer1;
        public static DataAccessLayer oDataAccessLayer;
        /// <summary>
        /// Name of the profile last picked from the column profile submenu, taken from the clicked
        /// menu item's header in OnSubmenuSelection. It is static, so every instance sees the same
        /// value.
        /// </summary>
        public static string SelectedProfilename;
        //For Profiling
        public static Action LoadColumnProfiling;
        private RelayCommand _AddMenuColProfile;
        private RelayCommand _Open_Col_Profile;
        private RelayCommand _OnClickOfSaveColProfile;
        private RelayCommand _OnClickOfProfile;
        /// <summary>
        /// Screen key for column profiling. It is the ScreenName passed to ColumnProfilingVM and
        /// CommonFunctions and matches the literal 'Instruction' written into the SQL strings
        /// below, so changing it here alone would split the profile calls from the hard-coded
        /// queries.
        /// </summary>
        private const string _columnProfiling = "Instruction";
        private ObservableCollection<string> _AddSubMenuProfile;
        /// <summary>
        /// ExecuteUserDefaultProfile stores each reader it opens here and also returns it.
        /// GetProfileForWindow keeps the returned value in obSQLiteDataReader, so the two fields
        /// normally refer to the same reader object and either one reads the current row while it
        /// is open.
        /// </summary>
        public SQLiteDataReader oSQLiteDataReader = null;
        public SQLiteDataReader obSQLiteDataReader = null;
        /// <summary>
        /// Profile applied to the grid last: "DEFAULT" for the master list, "USERDEFAULT" when the
        /// default comes from the user profile table, or a user's profile name. GetProfileForWindow
        /// sets it, and the save handler branches on it to choose between asking for a new name and
        /// overwriting.
        /// </summary>
        public string ProfileNm = string.Empty;
        /// <summary>
        /// Taken from the window resource "MyItemsViewSource" once a window is known. FilterChange
        /// installs its predicate on this source's View, so until LoadAcceptedInstructions or
        /// refresh has run with a window, this stays null and filtering only logs an error.
        /// </summary>
        public CollectionViewSource viewSource = null;
        /// <summary>
        /// True while the instruction CSV log still needs its header row. SaveInstructionLog clears
        /// it when the target file already exists and SaveInstructionFile clears it after writing
        /// the header; nothing in this class sets it back to true, so one instance writes at most
        /// one header.
        /// </summary>
        public bool flag_SaveInstructionFiles = true;
        private bool _IsZALVITROOrderEntryEnabled = true;
        private bool _IsViewHistoryEnabled = true;
        private bool _IsNSEOrderEntryEnabled = true;
        private bool _IsOrderSlicingEnabled = true;
        /// <summary>
        /// Instance handed to SaveInstructionFullyFile by Fully_Instructions; the rows that method
        /// writes come from InstitutionInstructionList, not from this object.
        /// </summary>
        private MainInstructionModel institutionInstructionModel = new MainInstructionModel();
        /// <summary>
        /// Header flag for the fully executed log, kept apart from flag_SaveInstructionFiles.
        /// Fully_Instructions clears it when the target file exists and SaveInstructionFullyFile
        /// clears it after writing the header.
        /// </summary>
        public bool flag_SaveInstructionFullyFiles = true;
        /// <summary>
        /// Both IDs start at 0 and are only read, as the instruction IDs passed to the error log
        /// when Modify runs with no row selected.
        /// </summary>
        private int _parentInstructionIDSubmit = 0;
        private int _splitInstructionIDSubmit = 0;
        /// <summary>
        /// Parent delete request built by GenerateParentInstructionDeleteRequest; the same object
        /// is published as MemoryManager.DummyParentInstructionModel before it is sent.
        /// </summary>
        private ParentInstructionModel localDummyParentInstructionModel;
        /// <summary>
        /// Processors created on first use, the split one in GenerateDeleteRequest and the static
        /// parent one in GenerateParentInstructionDeleteRequest, and reused for later requests.
        /// </summary>
        private INSTAuthenticationProcessor EInstituteSplitInstructionProcessor = null;
        public static INSTAuthenticationProcessor EInstituteParentInstructionProcessor = null;
        /// <summary>
        /// Detail texts for CommonFunctions.WriteIntoInstitueErrorLogFile. This class only ever
        /// assigns propertyNameAndValueText1, describing the failed check, so the other three go to
        /// the log as empty strings.
        /// </summary>
        public string propertyNameAndValueText1 = string.Empty;
        public string propertyNameAndValueText2 = string.Empty;
        public string propertyNameAndValueText3 = string.Empty;
        public string propertyNameAndValueText4 = string.Empty;
        /// <summary>
        /// Screen title passed to the error log with each validation failure written by this class.
        /// </summary>
        private string Title = "Instruction";
        #endregion

        #region Singleton Instance
        /// <summary>
        /// Creates the view model on first access and returns the same object afterwards. The
        /// constructor runs Initialize, so this first access also loads the status list, fills the
        /// instruction list and tries to apply the column profile, which needs the list window to
        /// exist before it can reach the grid.
        /// </summary>
        public static InstitutionInstructionListViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new InstitutionInstructionListViewModel();
                }
                return _getinstance;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Every construction runs Initialize, which subscribes this instance to
        /// MainWindowVM.OnSplitInstructionModelAcceptReceive and to LoadColumnProfiling; the
        /// constructor is public, so any object made with new, besides the GetInstance one, also
        /// receives those callbacks.
        /// </summary>
        public InstitutionInstructionListViewModel()
        {
            Initialize();
        }
        #endregion
        #region Properties

        public List<string> StatusList
        {
            get { return _statusList; }
            set { _statusList = value; }
        }

        /// <summary>
        /// Setting the status reloads the list from InstructionMemory through
        /// LoadAcceptedInstructions(null), so a combo change rebuilds the rows at once. This
        /// already happens during Initialize, when LoadStatusFilter selects "-All-".
        /// </summary>
        public string SelectedStatus
        {
            get { return _SelectedStatus; }
            set
            {
                _SelectedStatus = value;
                NotifyPropertyChanged("SelectedStatus");
                LoadAcceptedInstructions(null);
            }
        }

        /// <summary>
        /// The four search texts (institution, scheme, buy/sell, scrip) each reinstall the grid
        /// filter through FilterChange on every change, so typing one character re-filters the
        /// rows; ClearFilterButton resets all four to empty strings.
        /// </summary>
        public string InstMemberShortName
        {
            get
            {
                return _InstMemberShortName;
            }
            set
            {
                _InstMemberShortName = value;
                NotifyPropertyChanged("InstMemberShortName");
                FilterChange();
            }
        }

        public string SchemeTextbox
        {
            get { return _SchemeTextbox; }
            set
            {
                _SchemeTextbox = value;
                NotifyPropertyChanged("SchemeTextbox");
                FilterChange();
            }
        }

        public string BuyandSell
        {
            get { return _BuyandSell; }
            set
            {
                _BuyandSell = value;
                NotifyPropertyChanged("BuyandSell");
                FilterChange();
            }
        }

        public string MemberScripIdTextbox
        {
            get
            {
                return _MemberScripIdTextbox;
            }
            set
            {
                _MemberScripIdTextbox = value;
                NotifyPropertyChanged("MemberScripIdTextbox");
                FilterChange();
            }
        }

        /// <summary>
        /// These four texts are only the placeholder prompts Initialize sets for the search boxes.
        /// They do not feed the filter, which reads InstMemberShortName, SchemeTextbox, BuyandSell
        /// and MemberScripIdTextbox.
        /// </summary>
        public string MemberShortName
        {
            get { return _MemberShortName; }
            set
            {
                _MemberShortName = value;
                NotifyPropertyChanged("MemberShortName");
            }
        }

        public string MemberScheme
        {
            get { return _MemberScheme; }
            set
            {
                _MemberScheme = value;
                NotifyPropertyChanged("MemberScheme");
            }
        }

        public string MemberBuyandSell
        {
            get { return _MemberBuyandSell; }
            set
            {
                _MemberBuyandSell = value;
                NotifyPropertyChanged("MemberBuyandSell");
            }
        }

        public string MemberScriptext
        {
            get { return _MemberScriptext; }
            set
            {
                _MemberScriptext = value;
                NotifyPropertyChanged("MemberScriptext");
            }
        }

        public bool IsEnableInstInstructionList
        {
            get { return _IsEnableInstInstructionList; }
            set
            {
                _IsEnableInstInstructionList = value;
                NotifyPropertyChanged("IsEnableInstInstructionList");
            }
        }

        /// <summary>
        /// DeleteInstruction sets this and IsDeletecommandEnabled to false once a delete request is
        /// sent, which disables both actions; no method in this class sets either back to true.
        /// </summary>
        public bool IsModifycommandEnabled
        {
            get { return _IsModifycommandEnabled; }
            set
            {
                _IsModifycommandEnabled = value;
                NotifyPropertyChanged("IsModifycommandEnabled");
            }
        }

        public bool IsDeletecommandEnabled
        {
            get { return _IsDeletecommandEnabled; }
            set
            {
                _IsDeletecommandEnabled = value;
                NotifyPropertyChanged("IsDeletecommandEnabled");
            }
        }

        /// <summary>
        /// Replacing the collection notifies the binding, but the grid is fed through
        /// viewSource.View, whose Source is reassigned only by LoadAcceptedInstructions and refresh
        /// when the list has rows. Code that swaps in a new collection, as LoadAllInstructions
        /// does, needs one of those to run before the grid shows it.
        /// </summary>
        public ObservableCollection<MainInstructionModel> InstitutionInstructionList
        {
            get { return _institutionInstructionList; }
            set
            {
                _institutionInstructionList = value;
                NotifyPropertyChanged("InstitutionInstructionList");
            }
        }

        /// <summary>
        /// Each selection change runs UpdatefromSelected, so the three order-entry flags follow the
        /// row just selected, and a null selection leaves all three true.
        /// </summary>
        public MainInstructionModel SelectedInstitutionInstruction
        {
            get
            {
                return _selectedInstitutionInstruction;
            }
            set
            {
                _selectedInstitutionInstruction = value;
                NotifyPropertyChanged("SelectedInstitutionInstruction");
                UpdatefromSelected();
            }
        }

        /// <summary>
        /// Enable flags for ZALVITRO order entry, history, NSE order entry and order slicing, bound
        /// by the view. UpdatefromSelected computes the entry and slicing flags; ViewHistory turns
        /// the history flag off.
        /// </summary>
        public bool IsZALVITROOrderEntryEnabled
        {
            get { return _IsZALVITROOrderEntryEnabled; }
            set
            {
                _IsZALVITROOrderEntryEnabled = value;
                NotifyPropertyChanged("IsZALVITROOrderEntryEnabled");
            }
        }
        public bool IsViewHistoryEnabled
        {
            get { return _IsViewHistoryEnabled; }
            set
            {
                _IsViewHistoryEnabled = value;
                NotifyPropertyChanged("IsViewHistoryEnabled");
            }
        }



        public bool IsNSEOrderEntryEnabled
        {
            get { return _IsNSEOrderEntryEnabled; }
            set
            {
                _IsNSEOrderEntryEnabled = value;
                NotifyPropertyChanged("IsNSEOrderEntryEnabled");
            }
        }

        public bool IsOrderSlicingEnabled
        {
            get { return _IsOrderSlicingEnabled; }
            set
            {
                _IsOrderSlicingEnabled = value;
                NotifyPropertyChanged("IsOrderSlicingEnabled");
            }
        }

        /// <summary>
        /// Starts with all three flags true and then narrows them from the scrip's exchange in
        /// MasterSharedMemory.objCommonDictMap and the login state. A scrip not found in that map
        /// leaves everything enabled. For example, an NSE scrip while BOW is not logged in disables
        /// ZALVITRO entry, NSE entry and slicing, so none of the three order actions stays
        /// available.
        /// </summary>
        private void UpdatefromSelected()
        {
            IsZALVITROOrderEntryEnabled = true;
            IsNSEOrderEntryEnabled = true;
            IsOrderSlicingEnabled = true;
            if (SelectedInstitutionInstruction != null)
            {
                // ScripCode is parsed with Convert.ToInt32 and then widened to long, so a code
                // that is not numeric or exceeds the Int32 range throws here, inside the selection
                // setter.
                long ScripCode_l = Convert.ToInt32(SelectedInstitutionInstruction.ScripCode);
                // Scans every value of the shared map for the first entry whose ScripCode_1
                // matches, so each selection costs a pass over the map.
                CommonDictMap c =
                (from x in MasterSharedMemory.objCommonDictMap.Values
                 where x.ScripCode_1 == ScripCode_l
                 select x).FirstOrDefault();
                if (c != null)
                {
                    //If ZALVITRO Scrip is selected from Dealer
                    if (c.Exchange_str == Enumerations.Exchange.ZALVITRO.ToString())
                    {
                        // NSE entry is off for a ZALVITRO-only scrip whatever the terminal type.
                        IsNSEOrderEntryEnabled = false;
                        // A BOW-only terminal cannot place or slice ZALVITRO orders.
                        if (!UtilityLoginDetails.GETInstance.IsZalvitroTerminal && UtilityLoginDetails.GETInstance.IsBowTerminal)
                        {
                            IsOrderSlicingEnabled = false;
                            IsZALVITROOrderEntryEnabled = false;
                        }
                    }
                    //If NSE Scrip is selected from Dealer
                    else if (c.Exchange_str == Enumerations.Exchange.NSE.ToString())
                    {
                        // For an NSE-only scrip ZALVITRO entry is always off, and without a BOW
                        // login NSE entry and slicing go off as well.
                        IsZALVITROOrderEntryEnabled = false;
                        if (!UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                        {
                            IsOrderSlicingEnabled = false;
                            IsNSEOrderEntryEnabled = false;
                        }
                    }
                    //If ALL (ZALVITRO+NSE) Scrip is selected from Dealer
                    else
                    {
                        // Scrips listed on both exchanges (any other Exchange_str) are decided by
                        // the instruction's ExecuteExchange: ZALVITRO turns NSE entry off; NSE
                        // turns ZALVITRO entry off and, without BOW, NSE entry and slicing too;
                        // BOTH turns only NSE entry off without BOW. A value matching none of
                        // these leaves the flags to the terminal check below.
                        if (SelectedInstitutionInstruction.ExecuteExchange == Enumerations.Exchange.ZALVITRO.ToString())
                        {
                            IsNSEOrderEntryEnabled = false;
                        }
                        if (SelectedInstitutionInstruction.ExecuteExchange == Enumerations.Exchange.NSE.ToString())
                        {
                            if (!UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                            {
                                IsOrderSlicingEnabled = false;
                                IsNSEOrderEntryEnabled = false;
                            }
                            IsZALVITROOrderEntryEnabled = false;
                        }
                        if (SelectedInstitutionInstruction.ExecuteExchange == Enumerations.Exchange.BOTH.ToString())
                        {
                            if (!UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                            {
                                IsNSEOrderEntryEnabled = false;
                            }
                        }
                        // Terminal type narrows the choice further: BOW-only drops ZALVITRO entry,
                        // ZALVITRO-only drops NSE entry.
                        if (!UtilityLoginDetails.GETInstance.IsZalvitroTerminal && UtilityLoginDetails.GETInstance.IsBowTerminal)
                        {
                            IsZALVITROOrderEntryEnabled = false;
                        }
                        else if (UtilityLoginDetails.GETInstance.IsZalvitroTerminal && !UtilityLoginDetails.GETInstance.IsBowTerminal)
                        {
                            IsNSEOrderEntryEnabled = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Row count shown by the view. The load methods set it after adding rows, and it counts
        /// the collection, not the rows left visible by the filter.
        /// </summary>
        public int InstitutionInstructionCount
        {
            get { return _institutionInstructionCount; }
            set
            {
                _institutionInstructionCount = value;
                NotifyPropertyChanged("InstitutionInstructionCount");
            }
        }
        /// <summary>
        /// Each command is created on first access and cached in its field, so the view binds to
        /// the same RelayCommand every time; the lambda ignores the parameter except where a
        /// handler takes it, as in NormalOrderEntry and OnSubmenuSelection.
        /// </summary>
        public RelayCommand CloseWindowOnEscCommand
        {
            get { return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc())); }
        }

        public RelayCommand ClearFilter
        {
            get
            {
                return _ClearFilter ?? (_ClearFilter = new RelayCommand(e => ClearFilterButton()));
            }
        }

        public RelayCommand ExportBtn
        {
            get { return _exportBtn ?? (_exportBtn = new RelayCommand(e => ExportDatainCSVFile())); }
        }

        public RelayCommand OtherTerminalCommand
        {
            get { return _OtherTerminalCommand ?? (_OtherTerminalCommand = new RelayCommand(e => OpenOtherTerminalScreen())); }
        }

        /// <summary>
        /// Static property; change notices go through NotifyStaticPropertyChanged so bindings to
        /// the static path update.
        /// </summary>
        public static string ReleaseButtonVisiblity
        {
            get { return _ReleaseTransButtonVisiblity; }
            set
            {
                _ReleaseTransButtonVisiblity = value;
                NotifyStaticPropertyChanged("ReleaseButtonVisiblity");
            }
        }
        /// <summary>
        /// Passes the selected SplitInstructionID, or 0 with no selection; OpenTransmittedWindow
        /// checks the selection itself and would reject 0 anyway.
        /// </summary>
        public RelayCommand TransmittedQtyCommand
        {
            get { return _TransmittedQtyCommand ?? (_TransmittedQtyCommand = new RelayCommand(e => OpenTransmittedWindow(SelectedInstitutionInstruction != null ? SelectedInstitutionInstruction.SplitInstructionID : 0))); }
        }
        public RelayCommand ChatWindowCommand
        {
            get { return _ChatWindowCommand ?? (_ChatWindowCommand = new RelayCommand(e => OpenChatWindow())); }
        }

        public RelayCommand AddSplitInstructionCommand
        {
            get { return _AddSplitInstructionCommand ?? (_AddSplitInstructionCommand = new RelayCommand(e => AddSplitInstruction())); }
        }

        public RelayCommand ModifyCommand
        {
            get { return _ModifyCommand ?? (_ModifyCommand = new RelayCommand(e => ModifyInstruction())); }
        }

        public RelayCommand DeleteCommand
        {
            get { return _DeleteCommand ?? (_DeleteCommand = new RelayCommand(e => DeleteInstruction())); }
        }

        public RelayCommand OtherTerminalPositionCommand
        {
            get { return _OtherTerminalPositionCommand ?? (_OtherTerminalPositionCommand = new RelayCommand(e => OpenOtherTerminalPositionScreen())); }
        }

        public RelayCommand DataGridDoubleClick
        {
            get { return _DataGridDoubleClick ?? (_DataGridDoubleClick = new RelayCommand(e => DataGrid_DoubleClick())); }
        }

        /// <summary>
        /// Passes the command parameter through unchanged; NormalOrderEntry compares its text with
        /// "NSE" to choose the exchange, and any other value goes down the ZALVITRO path.
        /// </summary>
        public RelayCommand NormalOrderEntryCommand
        {
            get { return _normalOrderEntryCommand ?? (_normalOrderEntryCommand = new RelayCommand(e => NormalOrderEntry(e))); }
        }

        public RelayCommand OrderSlicingCommand
        {
            get { return _orderSlicingCommand ?? (_orderSlicingCommand = new RelayCommand(e => OrderSlicing())); }
        }

        public RelayCommand ViewSummaryCommand
        {
            get { return _viewSummaryCommand ?? (_viewSummaryCommand = new RelayCommand(e => ViewSummary())); }
        }
        public RelayCommand ViewHistoryCommand
        {
            get
            {
                return _ViewHistoryCommand ?? (_ViewHistoryCommand = new RelayCommand(e => ViewHistory()));
            }
        }
        /// <summary>
        /// Opens the time-based slicing summary only for an instruction whose SplitInstructionID is
        /// a key of MainWindowVM.TimeBasedOrderSlicingIDMemory, reusing the window when it is
        /// already open. The view model's status, instruction type and slice identifier are set
        /// before RefreshSummary, so the summary loads for this instruction and not for whatever
        /// the window showed before.
        /// </summary>
        private void ViewSummary()
        {
            if (SelectedInstitutionInstruction == null)
            {
                MessageBox.Show("Please Select Instruction To View the Summary");
                return;
            }
            else if (MainWindowVM.GetInstance.TimeBasedOrderSlicingIDMemory != null && MainWindowVM.GetInstance.TimeBasedOrderSlicingIDMemory.Any(x => x.Key == SelectedInstitutionInstruction.SplitInstructionID))
            {
                var windowOrderSliceTimeBasedExecution = Application.Current.Windows.OfType<View.Order.OrderSliceTimeBasedExecution>().FirstOrDefault();
                if (windowOrderSliceTimeBasedExecution != null)
                {
                    windowOrderSliceTimeBasedExecution.Owner = Application.Current.MainWindow;
                    windowOrderSliceTimeBasedExecution.Show();
                    windowOrderSliceTimeBasedExecution.Focus();
                }
                else
                {
                    windowOrderSliceTimeBasedExecution = new View.Order.OrderSliceTimeBasedExecution();
                    windowOrderSliceTimeBasedExecution.Owner = Application.Current.MainWindow;
                    windowOrderSliceTimeBasedExecution.Activate();
                    windowOrderSliceTimeBasedExecution.Show();

                }
                // reset window before loading
                OrderSliceTimeBasedExecutionVM.GetInstance.SelectedTimeBasedStatus = TimeBasedStatus.ALL;
                OrderSliceTimeBasedExecutionVM.GetInstance.SelectedInstructionType = "Institution";
                OrderSliceTimeBasedExecutionVM.GetInstance.SelectedSliceIdentifier = SelectedInstitutionInstruction.SplitInstructionID.ToString();
                OrderSliceTimeBasedExecutionVM.GetInstance.ErrorMessage = String.Empty;

                // pass data to order slice window
                OrderSliceTimeBasedExecutionVM.GetInstance.RefreshSummary();
                // Removing by name before adding keeps one entry per window in the shared windows
                // dictionary; the same remove-then-add pair follows most window opens in this
                // class.
                CommonFunctions.RemoveFromWindowsDict(windowOrderSliceTimeBasedExecution?.Name);
                CommonFunctions.AddInWindowsDict(windowOrderSliceTimeBasedExecution);
            }
            else
            {
                MessageBox.Show("Time based order slicing is not yet done for this instruction.", "Order Slicing Summary", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        /// <summary>
        /// Sends a personal download request for the selected split instruction and opens the
        /// history window to show what comes back. An empty list stops with a message before
        /// anything else. The history command is disabled here, and no method in this class sets
        /// IsViewHistoryEnabled back to true.
        /// </summary>
        private void ViewHistory()
        {
            if (InstitutionInstructionList.Count == 0)
            {
                MessageBox.Show("There are no records present", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (SelectedInstitutionInstruction != null)
            {
                IsViewHistoryEnabled = false;
                EInstitutePersonalDownloadSplitInstructionRequest eInstituteSplitInstructionRequest = new EInstitutePersonalDownloadSplitInstructionRequest();
                eInstituteSplitInstructionRequest.MessageTag = 9999; //as personal download
                eInstituteSplitInstructionRequest.RandomKey = 0;
                eInstituteSplitInstructionRequest.Filler1 = 0;

                //Source Information
                eInstituteSplitInstructionRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                eInstituteSplitInstructionRequest.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;

                //Target Information -Blank -1 to -1 while Personal Request
                eInstituteSplitInstructionRequest.TargetMember = -1;
                eInstituteSplitInstructionRequest.TargetTrader = -1;

                eInstituteSplitInstructionRequest.PDType = 1;
                // Both IDs come from the selected row, so the request names exactly one parent and
                // split pair.
                eInstituteSplitInstructionRequest.ParentInstructionID = SelectedInstitutionInstruction.ParentInstructionID;
                eInstituteSplitInstructionRequest.SplitInstructionID = SelectedInstitutionInstruction.SplitInstructionID;
                // The request is sent through a static processor method first; the history list is
                // cleared and the window opened after the call returns.
                INSTAuthenticationProcessor.ProcessPersonalDownloadSplitInstructionRequest(eInstituteSplitInstructionRequest);

                if (ViewHistoryVM.GetInstance.ViewHistoryList != null)
                    ViewHistoryVM.GetInstance.ViewHistoryList.Clear();
                var windowViewHistoryList = Application.Current.Windows.OfType<View.Institution.ViewHistory>().FirstOrDefault();

                if (windowViewHistoryList != null)
                {
                    windowViewHistoryList.Owner = Application.Current.MainWindow;
                    windowViewHistoryList.Show();
                    windowViewHistoryList.Focus();
                }
                else
                {
                    windowViewHistoryList = new View.Institution.ViewHistory();
                    windowViewHistoryList.Owner = Application.Current.MainWindow;
                    windowViewHistoryList.Activate();
                    windowViewHistoryList.Show();
                }
            }
            else
            {
                MessageBox.Show("Please select a record", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Applies the user's default profile for this screen when ColumnProfilingVM reports one,
        /// else the "DEFAULT" master layout. Initialize, the LoadColumnProfiling action and the
        /// save handler all call it.
        /// </summary>
        private void SetColumnProfiling()
        {
            string DefProfileName = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
            if (DefProfileName.Equals(string.Empty) || string.IsNullOrEmpty(DefProfileName))
                GetProfileForWindow("DEFAULT");
            else
                GetProfileForWindow(DefProfileName);
        }

        #region For Profiling

        /// <summary>
        /// Profiling commands, cached like the others: AddMenuColProfile fills the submenu,
        /// Open_Col_Profile opens the settings window, OnClickOfSaveColProfile saves the grid
        /// layout, and OnClickOfProfile applies the clicked profile with the click's event
        /// arguments as parameter.
        /// </summary>
        public RelayCommand AddMenuColProfile
        {
            get
            {
                return _AddMenuColProfile ?? (_AddMenuColProfile = new RelayCommand(e => Load_Column_Profile()));
            }
        }

        public RelayCommand Open_Col_Profile
        {
            get
            {
                return _Open_Col_Profile ?? (_Open_Col_Profile = new RelayCommand(e => Open_Column_Profile()));
            }
        }

        public RelayCommand OnClickOfSaveColProfile
        {
            get
            {
                return _OnClickOfSaveColProfile ?? (_OnClickOfSaveColProfile = new RelayCommand(e => OnClickOfSaveColumnProfileSelection()));
            }
        }

        public RelayCommand OnClickOfProfile
        {
            get { return _OnClickOfProfile ?? (_OnClickOfProfile = new RelayCommand(e => OnSubmenuSelection(e))); }
        }

        public ObservableCollection<string> AddSubMenuProfile
        {
            get { return _AddSubMenuProfile; }
            set
            {
                _AddSubMenuProfile = value;
                NotifyPropertyChanged("AddSubMenuProfile");
            }
        }

        /// <summary>
        /// Purpose: To load column profiled in submenu
        /// </summary>
        private void Load_Column_Profile()
        {
            // Clears and refills the existing collection rather than replacing it, so a menu
            // already bound to AddSubMenuProfile sees the new names; the collection is created
            // here on first use.
            if (AddSubMenuProfile == null)
                AddSubMenuProfile = new ObservableCollection<string>();
            AddSubMenuProfile.Clear();
            ObservableCollection<string> obsLoadedValues = CommonFunctions.LoadColumnProfileForWindows(_columnProfiling);
            foreach (string AddSubMenuItem in obsLoadedValues)
            {
                AddSubMenuProfile.Add(AddSubMenuItem);
            }
        }

        /// <summary>
        /// Expects the command parameter to be RoutedEventArgs whose OriginalSource is the clicked
        /// menu item, whose header text is the profile name. The name is kept in
        /// SelectedProfilename, its columns are fetched into
        /// ColumnProfilingVM.FetchedColumnsFromMemory, and GetProfileForWindow then applies the
        /// profile to the grid.
        /// </summary>
        public void OnSubmenuSelection(object sender)
        {
            var myMenuItem = sender as RoutedEventArgs;
            SelectedProfilename = ((System.Windows.Controls.HeaderedItemsControl)myMenuItem.OriginalSource).Header.ToString();
            ColumnProfilingVM.FetchColumnsFromMemory(SelectedProfilename, _columnProfiling);
            ObservableCollection<Model.Profiling.ColumnProfilingModel> ColumnsList = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
            ColumnsList = ColumnProfilingVM.FetchedColumnsFromMemory;
            List<string> columnNames = new List<string>();
            for (int j = 0; j < ColumnsList.Count; j++)
            {
                var proName = ColumnsList.Select(x => x.ColProfile).FirstOrDefault();
                if (SelectedProfilename == proName)
                {
                    columnNames.Add(ColumnsList[j].ColumnName);
                }
            }
            GetProfileForWindow(SelectedProfilename);
        }

        #endregion

        /// <summary>
        /// Each setter below calls FilterChange, so the filter is reinstalled four times; after the
        /// last one every search text is empty, StartsWith("") is true for any non-null field, and
        /// all rows show again.
        /// </summary>
        private void ClearFilterButton()
        {
            InstMemberShortName = string.Empty;
            SchemeTextbox = string.Empty;
            BuyandSell = string.Empty;
            MemberScripIdTextbox = string.Empty;
        }

        /// <summary>
        /// Replaces the view's filter with a prefix match on four fields. Institution name is
        /// trimmed on both sides; scheme and buy/sell are compared case-sensitively against the
        /// trimmed text; scrip ID is compared in upper case, so "ab" finds "ABCD" while scheme text
        /// "x1" does not find "X1". The predicate runs later, when the view refreshes, so this
        /// try/catch covers only installing it; a null viewSource is caught, logged, and no filter
        /// is set.
        /// </summary>
        public void FilterChange()
        {
            try
            {
                if (viewSource.View != null)
                {
                    viewSource.View.Filter = (item) =>
                    {
                        return ((((MainInstructionModel)item).InstShortName.Trim().StartsWith(InstMemberShortName.Trim()))
                        && (((MainInstructionModel)item).Scheme.StartsWith(SchemeTextbox.Trim()))
                        && (((MainInstructionModel)item).BuyOrSell.StartsWith(BuyandSell.Trim()))
                        && (((MainInstructionModel)item).ScripID.ToUpperInvariant().StartsWith(MemberScripIdTextbox.ToUpperInvariant().Trim())));
                    };
                }
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e);
            }
        }

        /// <summary>
        /// Applies a stored column profile to the open list window's grid. With a default profile
        /// attached to this screen, "DEFAULT" or an empty name becomes "USERDEFAULT"; otherwise it
        /// stays "DEFAULT"; any other name is read as given. All columns are hidden, then each
        /// returned row makes its matching column visible with the next display index and its
        /// stored width. If no list window is open, reaching its grid throws and the error is only
        /// logged.
        /// </summary>
        private void GetProfileForWindow(string DefProfileName)
        {
            try
            {
                // Opens both shared connections up front, while the reads below go through this
                // class's own static layers; the finally block closes both sets.
                MasterSharedMemory.oDataAccessLayer.Connect(0);
                MasterSharedMemory.oDataAccessLayer.OpenConnection(0);
                MasterSharedMemory.oDataAccessLayer1.Connect(1);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection(1);

                DataGrid Main_Grid = null;
                Main_Grid = Application.Current.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault().DataGridInstruction;
                bool isDefaultProfilattachedToGrid = CommonFunctions.CheckForDefaultProfile(_columnProfiling);
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                if (isDefaultProfilattachedToGrid)
                {
                    if (!DefProfileName.Equals("DEFAULT") && !string.IsNullOrEmpty(DefProfileName))
                    {
                        ProfileNm = DefProfileName;
                        obSQLiteDataReader = ExecuteUserDefaultProfile(ProfileNm);
                    }
                    else
                    {
                        ProfileNm = "USERDEFAULT";
                        obSQLiteDataReader = ExecuteUserDefaultProfile(ProfileNm);
                    }
                }
                else
                {
                    if (DefProfileName != "DEFAULT" && !string.IsNullOrEmpty(DefProfileName))
                    {
                        ProfileNm = DefProfileName;
                        obSQLiteDataReader = ExecuteUserDefaultProfile(ProfileNm);
                    }
                    else
                    {
                        ProfileNm = "DEFAULT";
                        obSQLiteDataReader = ExecuteUserDefaultProfile(ProfileNm);
                    }
                }
                //First hidding all Columns and then enabling which are present in default profile
                var cols = Main_Grid.Columns;
                foreach (var col in cols)
                {
                    col.Visibility = Visibility.Hidden;
                }
                // Counts every returned row, including rows that match no column, so each column's
                // DisplayIndex follows its row position in the query result.
                int columnIndexCounter = 0;
                while (obSQLiteDataReader.Read())
                {
                    string getdataFromsql = string.Empty; ;
                    // Width used when the stored width is blank. A non-numeric width makes
                    // Convert.ToInt32 throw, which ends the whole apply in the outer catch and
                    // leaves the remaining columns hidden.
                    int width = 30;
                    if (ProfileNm == "DEFAULT")
                    {
                        getdataFromsql = obSQLiteDataReader["FieldName"]?.ToString().Trim();
                        // Reads the width through oSQLiteDataReader, which holds the same reader
                        // that ExecuteUserDefaultProfile returned into obSQLiteDataReader, so both
                        // names read the current row. The master list exposes FieldName and the
                        // user profile table ColumnName, which is why the branch follows
                        // ProfileNm.
                        var getDefaultwidth = oSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(getDefaultwidth))
                            width = Convert.ToInt32(getDefaultwidth);
                    }
                    else
                    {
                        getdataFromsql = obSQLiteDataReader["ColumnName"]?.ToString().Trim();
                        var getDefaultwidth = obSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(getDefaultwidth))
                            width = Convert.ToInt32(getDefaultwidth);

                    }
                    string ColumnName = string.Empty;
                    try
                    {
                        // Stored names have the form "Label(Path)"; the text between the first '('
                        // and the next ')' is the binding path matched against SortMemberPath, so
                        // "Scrip ID(ScripID)" gives "ScripID". Only names parsed this way are
                        // added to the PDF header list; a name with no '(' makes the split index
                        // throw and is then used whole.
                        ColumnName = getdataFromsql.Split('(')[1].Split(')')[0];
                        Column_list_pdf_Header_Instruction.Add(ColumnName);
                    }
                    catch (Exception)
                    {
                        ColumnName = getdataFromsql;
                    }
                    DataGridColumn firstcolumn = null;
                    try
                    {
                        // Columns are matched by SortMemberPath, so a grid column whose path
                        // differs from the stored name stays hidden. If evaluating a path throws,
                        // the row is skipped without advancing the display index.
                        firstcolumn = (from x in Main_Grid.Columns where x.SortMemberPath.ToString() == ColumnName select x).FirstOrDefault();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (firstcolumn != null)
                    {
                        firstcolumn.Visibility = Visibility.Visible;
                        firstcolumn.DisplayIndex = columnIndexCounter;
                        firstcolumn.Width = (double)width;
                    }
                    columnIndexCounter++;
                }
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e);
            }
            finally
            {
                // Closes the connections only when both of this class's layers exist, then
                // ClearAllPools closes the pooled SQLite connections so none stay held by the
                // pool.
                if (oDataAccessLayer != null && oDataAccessLayer1 != null)
                {
                    oDataAccessLayer.CloseConnection(0);
                    oDataAccessLayer1.CloseConnection(1);
                    MasterSharedMemory.oDataAccessLayer.CloseConnection(0);
                    MasterSharedMemory.oDataAccessLayer1.CloseConnection(1);
                    // To clear all connection pool before entering into the Grid
                    SQLiteConnection.ClearAllPools();
                }
            }
        }

        /// <summary>
        /// Opens the right connection and returns an open reader of (name, Width) rows: the master
        /// list for "DEFAULT" or empty, the rows marked DefProfile for "USERDEFAULT", and the rows
        /// of the named profile otherwise. User profile queries are fixed to MemberID and TraderID
        /// '-1' and screen 'Instruction'. The reader stays open for the caller; on error the
        /// exception is logged and the previous value of oSQLiteDataReader is returned, which may
        /// be null.
        /// </summary>
        private SQLiteDataReader ExecuteUserDefaultProfile(string ProfileNm)
        {
            try
            {
                string strqry = string.Empty;
                if (oDataAccessLayer == null)
                    oDataAccessLayer = new DataAccessLayer();
                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayer.OpenConnection(0);
                    // Selects master list rows for this screen whose FEColumns is '1' or '3' and
                    // DefaultColumns is '1' or '2'; the result column is FieldName, which
                    // GetProfileForWindow reads in its DEFAULT branch.
                    strqry = "SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3')  AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='Instruction'";
                    oSQLiteDataReader = oDataAccessLayer.ExecuteDataReader(0, strqry, CommandType.Text, null);
                }
                else if (ProfileNm == "USERDEFAULT")
                {
                    oDataAccessLayer1.OpenConnection(1);
                    strqry = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='Instruction' AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, strqry, CommandType.Text, null);
                }
                else
                {
                    oDataAccessLayer1.OpenConnection(1);
                    // Single quotes in the name are doubled so it stays one SQL string literal,
                    // e.g. "Desk's View" becomes "Desk''s View"; a null ProfileNm is treated as
                    // empty.
                    strqry = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='Instruction' AND ProfileName ='" + (ProfileNm ?? string.Empty).Replace("'", "''") + "'";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, strqry, CommandType.Text, null);
                }
                return oSQLiteDataReader;
            }
            catch (Exception ee)
            {
                ExceptionUtility.LogError(ee);
            }
            return oSQLiteDataReader;
        }

        /// <summary>
        /// Saves the grid's current visible columns, order and widths. On the master "DEFAULT"
        /// layout the user must give a new profile name through the FileName dialog; it is checked
        /// against existing names, the rows are inserted and the profile is reapplied. On
        /// "USERDEFAULT" the real default profile name is looked up and that profile overwritten;
        /// any other profile is overwritten in place.
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection()
        {
            if (ProfileNm == "DEFAULT" || ProfileNm == string.Empty)
            {
                MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // The dialog is shown modally in both branches, so the code below runs only after
                // it closes; an empty name means the user gave none and nothing is saved.
                var windowIndex = Application.Current.Windows.OfType<View.Profiling.FileName>().FirstOrDefault();
                if (windowIndex != null)
                {
                    windowIndex.Focus();
                    windowIndex.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    windowIndex.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                else
                {
                    windowIndex = new View.Profiling.FileName();
                    windowIndex.ResizeMode = ResizeMode.NoResize;
                    windowIndex.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    windowIndex.Activate();
                    windowIndex.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                // Names compare case-insensitively within this screen, so an existing "Desk1"
                // blocks a new "DESK1".
                if (FileNameVM.GetInstance.txtProfileNameValidated)
                {
                    ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfiling);
                    if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => x.FieldName.ToUpper() == FileNameVM.GetInstance.txtProfileName.ToUpper() && x.ScreenName == _columnProfiling))
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                    // UpdateDefaultProfile runs before InsertIntoDb; SetColumnProfiling then
                    // reapplies the saved layout and UpdateColumnProfiles rebuilds the profile
                    // menus before the combo selection is set.
                    ColumnProfilingVM.GetInstance.UpdateDefaultProfile(FileNameVM.GetInstance.txtProfileName, _columnProfiling);
                    InsertIntoDb();
                    SetColumnProfiling();

                    // Create sub menu in menu bar
                    ColumnProfilingVM.UpdateColumnProfiles();

                    // After the save the combo shows the user's default profile, or the first
                    // created profile when none is marked default.
                    string DefProfName = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                    if (DefProfName.Equals(string.Empty) || DefProfName.Equals((string)null))
                        ColumnProfilingVM.SelectedColProfile = ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    else
                    {
                        ColumnProfilingVM.SelectedColProfile = DefProfName;
                    }
                }
            }

            else if (ProfileNm == "USERDEFAULT")
            {
                // The grid was loaded from the user's default profile, so that profile's stored
                // name is looked up and its rows replaced; with no default on record the user is
                // told and nothing is written.
                string DefProfName = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                if (!DefProfName.Equals(string.Empty))
                    SaveColumnProfileInDB(DefProfName);
                else
                {
                    MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            else
            {
                SaveColumnProfileInDB(ProfileNm);
            }
        }

        /// <summary>
        /// Writes the grid's current layout as a new profile named in the FileName dialog. Visible
        /// columns are collected with SortMemberPath, DisplayIndex and ActualWidth, sorted by
        /// DisplayIndex, and matched to this screen's entries in
        /// MasterSharedMemory.objTouchlineCollection either by "(Path)" inside FieldName or by an
        /// exact name. Matched entries are inserted with DefProfile true and the touchline's
        /// DefaultColumns as priority; visible columns with no matching entry are left out of the
        /// profile.
        /// </summary>
        private void InsertIntoDb()
        {
            DataGrid Main_Grid = null;
            Main_Grid = Application.Current.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault().DataGridInstruction;
            var cols = Main_Grid.Columns;
            ObservableCollection<ColumnModel> columns = new ObservableCollection<ColumnModel>();
            ObservableCollection<ColumnModel> SortedcColumns = new ObservableCollection<ColumnModel>();
            int i = Main_Grid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
            for (int index = 0; index < Main_Grid.Columns.Count; index++)
            {
                if (Main_Grid.Columns[index].Visibility == Visibility.Visible)
                {
                    ColumnModel columnModel = new ColumnModel();
                    columnModel.Header = Main_Grid.Columns[index].SortMemberPath.ToString();
                    columnModel.index = Main_Grid.Columns[index].DisplayIndex;
                    // ActualWidth is truncated to an int, so a column 87.6 wide is stored as 87.
                    columnModel.width = (int)Main_Grid.Columns[index].ActualWidth;
                    columns.Add(columnModel);
                }
            }
            foreach (var item in columns.OrderBy(x => x.index))
            {
                SortedcColumns.Add(item);
            }
            ObservableCollection<Model.Profiling.ColumnProfilingModel> columnProfileModel = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
            List<TouchlineWindow> touchWindow = (from x in MasterSharedMemory.objTouchlineCollection where x.ScreenName == _columnProfiling select x).ToList();
            for (int j = 0; j < SortedcColumns.Count; j++)
            {
                for (int k = 0; k < touchWindow.Count; k++)
                {
                    // The first touchline entry that matches wins because of the break. The stored
                    // ColumnName is the touchline FieldName, so the "Label(Path)" form that
                    // GetProfileForWindow parses is kept.
                    if (touchWindow[k].FieldName.Contains("(" + SortedcColumns[j].Header + ")"))
                    {
                        Model.Profiling.ColumnProfilingModel columnProfModel = new Model.Profiling.ColumnProfilingModel();
                        columnProfModel.ColumnName = touchWindow[k].FieldName;
                        columnProfModel.DefaultProfile = true;
                        columnProfModel.ScreenName = touchWindow[k].ScreenName;
                        columnProfModel.ColPriorityValue = touchWindow[k].DefaultColumns;
                        columnProfModel.width = SortedcColumns[j].width;
                        columnProfileModel.Add(columnProfModel);
                        break;
                    }
                    else if (touchWindow[k].FieldName == SortedcColumns[j].Header)
                    {
                        Model.Profiling.ColumnProfilingModel columnProfModel = new Model.Profiling.ColumnProfilingModel();
                        columnProfModel.ColumnName = touchWindow[k].FieldName;
                        columnProfModel.DefaultProfile = true;
                        columnProfModel.ScreenName = touchWindow[k].ScreenName;
                        columnProfModel.ColPriorityValue = touchWindow[k].DefaultColumns;
                        columnProfModel.width = SortedcColumns[j].width;
                        columnProfileModel.Add(columnProfModel);
                        break;
                    }
                }
            }
            try
            {
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                oDataAccessLayer1.OpenConnection(1);
                int Queryresult1 = 0;
                // Quotes in the profile name are doubled as in ExecuteUserDefaultProfile; the
                // other values come from the touchline list and the grid and go into the statement
                // unchanged.
                string escapedProfileName = (FileNameVM.GetInstance.txtProfileName ?? string.Empty).Replace("'", "''");
                foreach (var item in columnProfileModel)
                {
                    string CommandText = "INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width)\r\n                                 VALUES (\r\n                                     '-1','-1','" + item.ScreenName + "','" + item.ColumnName + "','" + escapedProfileName + "','" + item.ColPriorityValue.ToString() + "','" + item.DefaultProfile.ToString() + "','" + item.width.ToString() + "');";
                    Queryresult1 = oDataAccessLayer1.ExecuteNonQuery(1, CommandText, CommandType.Text, null);
                }
                // Queryresult1 holds the result of the last insert only, and with no matched
                // columns it stays 0, so no success message appears.
                if (Queryresult1 > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception d3)
            {
                ExceptionUtility.LogError(d3);
            }
            finally
            {
                // Connection 1 is closed and the pools cleared in every case, also after a failed
                // insert.
                oDataAccessLayer1.CloseConnection(1);
                // To clear all connection pool before entering into the Grid
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Overwrites an existing profile with the grid's current order and widths. The profile's
        /// stored columns are fetched first; visible grid columns are sorted by DisplayIndex and
        /// matched to them the same two ways as in InsertIntoDb, keeping each stored column's
        /// DefaultProfile flag and priority and taking only the width from the grid. All rows of
        /// the profile are then deleted and the matched rows inserted, so a visible column that was
        /// not in the profile is not added, and a profile column now hidden is dropped.
        /// </summary>
        private void SaveColumnProfileInDB(string profileName)
        {
            try
            {
                ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfiling);
                DataGrid Main_Grid = Application.Current.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault().DataGridInstruction;
                ObservableCollection<DataGridColumn> cols = Main_Grid.Columns;
                ObservableCollection<ColumnModel> columns = new ObservableCollection<ColumnModel>();
                ObservableCollection<ColumnModel> SortedcColumns = new ObservableCollection<ColumnModel>();
                var cols_Based_On_Their_Index = Main_Grid.Columns;
                int i = Main_Grid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
                for (int index = 0; index < Main_Grid.Columns.Count; index++)
                {
                    if (Main_Grid.Columns[index].Visibility == Visibility.Visible)
                    {
                        ColumnModel columnModel = new ColumnModel();
                        columnModel.Header = Main_Grid.Columns[index].SortMemberPath.ToString();
                        columnModel.index = Main_Grid.Columns[index].DisplayIndex;
                        columnModel.width = (int)Main_Grid.Columns[index].ActualWidth;
                        columns.Add(columnModel);
                    }
                }
                foreach (var item in columns.OrderBy(x => x.index))
                {
                    SortedcColumns.Add(item);
                }
                int index0 = 0;
                ObservableCollection<Model.Profiling.ColumnProfilingModel> columnProfileModel = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
                for (int j = 0; j < SortedcColumns.Count; j++)
                {
                    for (int k = 0; k < ColumnProfilingVM.FetchedColumnsFromMemory.Count; k++)
                    {
                        if (ColumnProfilingVM.FetchedColumnsFromMemory[k].ColumnName.Contains("(" + SortedcColumns[j].Header + ")"))
                        {
                            Model.Profiling.ColumnProfilingModel columnProfModel = new Model.Profiling.ColumnProfilingModel();
                            columnProfModel.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[k].ColumnName;
                            columnProfModel.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[k].DefaultProfile;
                            columnProfModel.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[k].ScreenName;
                            columnProfModel.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[k].ColPriorityValue;
                            columnProfModel.width = SortedcColumns[j].width;
                            columnProfileModel.Add(columnProfModel);
                            break;
                        }
                        else if (ColumnProfilingVM.FetchedColumnsFromMemory[k].ColumnName == SortedcColumns[j].Header)
                        {
                            Model.Profiling.ColumnProfilingModel columnProfModel = new Model.Profiling.ColumnProfilingModel();
                            columnProfModel.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[k].ColumnName;
                            columnProfModel.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[k].DefaultProfile;
                            columnProfModel.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[k].ScreenName;
                            columnProfModel.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[k].ColPriorityValue;
                            columnProfModel.width = SortedcColumns[j].width;
                            columnProfileModel.Add(columnProfModel);
                            break;
                        }
                    }
                }
                oDataAccessLayer1.OpenConnection(1);
                string escapedProfileName = (profileName ?? string.Empty).Replace("'", "''");
                // The delete runs as its own statement before the inserts, so if an insert throws,
                // the profile keeps only the rows inserted before the failure.
                string CommandText1 = "DELETE FROM USER_DEFINED_PROFILE\r\n                WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = 'Instruction' AND ProfileName = '" + escapedProfileName + "';";
                oDataAccessLayer1.ExecuteNonQuery(1, CommandText1, CommandType.Text, null);
                int Queryresult = 0;
                foreach (var item1 in columnProfileModel)
                {
                    string CommandText = "INSERT INTO USER_DEFINED_PROFILE (\r\n                                     MemberID,\r\n                                     TraderID,\r\n                                     ScreenName,\r\n                                     ColumnName,\r\n                                     ProfileName,\r\n                                     ColPriorityVal,\r\n                                     DefProfile,\r\n                                     Width\r\n                                 )\r\n                                 VALUES (\r\n                                     '-1','-1','" + item1.ScreenName + "','" + item1.ColumnName + "','" + escapedProfileName + "','" + item1.ColPriorityValue.ToString() + "','" + item1.DefaultProfile.ToString() + "','" + item1.width.ToString() + "');";
                    Queryresult = oDataAccessLayer1.ExecuteNonQuery(1, CommandText, CommandType.Text, null);
                }
                // As in InsertIntoDb, only the last insert's result decides whether the success
                // message appears.
                if (Queryresult > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception e1)
            {
                ExceptionUtility.LogError(e1);
            }
            finally
            {
                oDataAccessLayer1.CloseConnection(1);
                // To clear all connection pool before entering into the Grid
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Opens or reuses the profile settings window on tab index 5 and sets
        /// ColumnProfilingVM.SelectedWindow to this screen's key, so the profile editor works on
        /// the instruction grid's columns.
        /// </summary>
        private void Open_Column_Profile()
        {
            var windowProfileSettings = Application.Current.Windows.OfType<View.Settings.ProfileSettings>().FirstOrDefault();
            if (windowProfileSettings != null)
            {
                windowProfileSettings.Owner = Application.Current.MainWindow;
                windowProfileSettings.Focus();
                windowProfileSettings.MainTabControl.SelectedIndex = 5;
                windowProfileSettings.Show();
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            else
            {
                windowProfileSettings = new View.Settings.ProfileSettings();
                windowProfileSettings.ResizeMode = ResizeMode.NoResize;
                windowProfileSettings.Owner = Application.Current.MainWindow;
                windowProfileSettings.Activate();
                windowProfileSettings.MainTabControl.SelectedIndex = 5;
                windowProfileSettings.Show();
                object windowProfileSettingsw = windowProfileSettings.ColumnProfiling.Content;
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            CommonFunctions.RemoveFromWindowsDict(windowProfileSettings?.Name);
            CommonFunctions.AddInWindowsDict(windowProfileSettings);
        }

        #endregion

        /// <summary>
        /// Hides the list window instead of closing it, so the singleton view model and its window
        /// can be shown again without rebuilding. The window position is saved first, the owner is
        /// re-enabled and activated, the window is dropped from the windows dictionary, and focus
        /// returns to the main window through MainWindowVM.FocusOnMainWindow.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            institutionInstructionListView = Application.Current.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(institutionInstructionListView);
            if (institutionInstructionListView.Owner != null)
            {
                institutionInstructionListView.Owner.IsEnabled = true;
                institutionInstructionListView.Owner.Focus();
                institutionInstructionListView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(institutionInstructionListView?.Name);
            institutionInstructionListView?.Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();

        }

        /// <summary>
        /// The list is created before LoadStatusFilter because selecting "-All-" there already
        /// reloads rows into it. The accept event is subscribed before the first loads, so split
        /// instructions that arrive later are added as they come. SetColumnProfiling needs the list
        /// window; when the view model is built before the window, that attempt is only logged, and
        /// the profile can be applied later by invoking the LoadColumnProfiling action subscribed
        /// here.
        /// </summary>
        private void Initialize()
        {
            // When no list window exists yet this is null and the key-event hookup below is
            // skipped.
            mWindow = Application.Current?.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault();
            if (ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                BoltAppSettingsWindowsPosition sessionWindowSettings = new BoltAppSettingsWindowsPosition();
                sessionWindowSettings = (BoltAppSettingsWindowsPosition)ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];
            }
            InstitutionInstructionList = new ObservableCollection<MainInstructionModel>();
            LoadStatusFilter();
            MainWindowVM.OnSplitInstructionModelAcceptReceive += LoadAcceptedInstructions;
            // LoadAcceptedInstructions(null) rebuilds from InstructionMemory into the current
            // list; LoadAllInstructions then replaces the list with a new collection holding every
            // instruction when the status is "-All-".
            LoadAcceptedInstructions(null);
            LoadAllInstructions();

            SetColumnProfiling();
            LoadColumnProfiling += SetColumnProfiling;
            if (mWindow != null)
            {
                // Hooks keyboard handling between the grid, the status combo and the add button,
                // only when the window is already known.
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.DataGridInstruction, mWindow.cmbSearchByStatus, mWindow.ButtonAddSplitInstruction);
            }
            MemberShortName = " Search Institution ";
            MemberScheme = "Search Scheme ";
            MemberBuyandSell = "B/S";
            MemberScriptext = " Search Scrip";
        }
        /// <summary>
        /// Shared window references: institutionInstructionListView is looked up again by
        /// CloseWindowOnEsc, and mWindow is set by Initialize, refresh and DataGrid_DoubleClick and
        /// used to bind the view source.
        /// </summary>
        public static InstitutionInstructionListView institutionInstructionListView = null;
        public static InstitutionInstructionListView mWindow = null;
        /// <summary>
        /// Static lists for the PDF export. GetProfileForWindow appends parsed binding paths to
        /// Column_list_pdf_Header_Instruction, and Export_Instructions fills Column_list_pdf_Data
        /// row by row with one cell per header, so the data count is rows times headers.
        /// </summary>
        public static List<string> Column_list_pdf_Header = new List<string>();
        public static List<string> Column_list_pdf_Header_Instruction = new List<string>();
        public static List<string> Column_list_pdf_Data = new List<string>();

        /// <summary>
        /// Opens or reuses the trades window for the selected instruction, restoring it if
        /// minimised, and re-registers the list window and the trades window in the windows
        /// dictionary.
        /// </summary>
        private void DataGrid_DoubleClick()
        {
            MainInstructionModel selectedInstitutionInstruction = SelectedInstitutionInstruction;
            if (selectedInstitutionInstruction != null)
            {
                mWindow = Application.Current.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault();
                if (mWindow != null)
                {
                    CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
                    CommonFunctions.AddInWindowsDict(mWindow);
                }
                var windowInstituteTransaction = Application.Current.Windows.OfType<InstructionTradesView>().FirstOrDefault();
                if (windowInstituteTransaction != null)
                {
                    windowInstituteTransaction.Owner = Application.Current.MainWindow;
                    windowInstituteTransaction.Focus();
                    windowInstituteTransaction.Show();
                    if (windowInstituteTransaction.WindowState == WindowState.Minimized)
                    {
                        windowInstituteTransaction.WindowState = WindowState.Normal;
                    }
                }
                else
                {
                    windowInstituteTransaction = new InstructionTradesView();
                    windowInstituteTransaction.Activate();
                    CommonFunctions.GetWindowsLocation(windowInstituteTransaction);
                    windowInstituteTransaction.Owner = Application.Current.MainWindow;
                    windowInstituteTransaction.Show();
                }
                CommonFunctions.RemoveFromWindowsDict(windowInstituteTransaction?.Name);
                CommonFunctions.AddInWindowsDict(windowInstituteTransaction);
                // Trades are added after the window has been shown and registered, using the split
                // ID of the current selection.
                InstructionTradesVM.GetInstance.AddSplitTradesinGrid(SelectedInstitutionInstruction.SplitInstructionID);
            }
        }

        /// <summary>
        /// Replaces the collection with a new one and fills it from InstructionMemory only when the
        /// status is "-All-"; for any other status the new collection stays empty and
        /// InstitutionInstructionCount keeps its old value.
        /// </summary>
        public void LoadAllInstructions()
        {
            InstitutionInstructionList = new ObservableCollection<MainInstructionModel>();
            if (SelectedStatus == "-All-")
            {
                foreach (var instruction in MainWindowVM.GetInstance.InstructionMemory.Values)
                {
                    InstitutionInstructionList.Add(instruction);
                }
                InstitutionInstructionCount = InstitutionInstructionList.Count;
            }
        }

        /// <summary>
        /// Entry order fixes the combo order. SelectedStatus is set right after "-All-" is added,
        /// which triggers a reload before the other entries exist. Accepted and Rejected appear as
        /// enum names and DA, FE and R as enum descriptions, and LoadAcceptedInstructions compares
        /// against those same forms.
        /// </summary>
        private void LoadStatusFilter()
        {
            StatusList = new List<string>();
            StatusList.Add("-All-");
            SelectedStatus = StatusList[0];
            StatusList.Add(InstructionStatus.Accepted.ToString());
            StatusList.Add(AttributeExtentions.GetEnumDescription(InstructionStatus.DA));
            StatusList.Add(InstructionStatus.Rejected.ToString());
            StatusList.Add(AttributeExtentions.GetEnumDescription(InstructionStatus.FE));
            StatusList.Add(AttributeExtentions.GetEnumDescription(InstructionStatus.R));
        }

        /// <summary>
        /// Works in two modes. With a model, it is an arriving instruction and is added once per
        /// SplitInstructionID if the status filter lets it through; an instruction already listed
        /// is not replaced. With null, the list is cleared and rebuilt from InstructionMemory by
        /// the selected status. Either way the grid is then bound to the window's view source if
        /// there are rows.
        /// </summary>
        private void LoadAcceptedInstructions(MainInstructionModel objInstitutionInstructionModel)
        {
            if (objInstitutionInstructionModel != null)
            {
                if (InstitutionInstructionList != null)
                {
                    if (SelectedStatus == "-All-")
                    {
                        if (!InstitutionInstructionList.Any(x => x.SplitInstructionID == objInstitutionInstructionModel.SplitInstructionID))
                        {
                            InstitutionInstructionList.Add(objInstitutionInstructionModel);
                        }
                        InstitutionInstructionCount = InstitutionInstructionList.Count;
                    }
                    else
                    {
                        // An arriving instruction is compared by the enum name of its status,
                        // while DA, FE and R are listed by description, so under those selections
                        // it is added only when the selected text equals the status's enum name.
                        if (SelectedStatus == objInstitutionInstructionModel.InstructionStatus.ToString())
                        {
                            if (!InstitutionInstructionList.Any(x => x.SplitInstructionID == objInstitutionInstructionModel.SplitInstructionID))
                            {
                                InstitutionInstructionList.Add(objInstitutionInstructionModel);
                            }
                            InstitutionInstructionCount = InstitutionInstructionList.Count;
                        }
                    }
                }
            }
            else if (InstitutionInstructionList != null && MainWindowVM.GetInstance.InstructionMemory != null)
            {
                InstitutionInstructionList.Clear();
                if (SelectedStatus == "-All-")
                {
                    foreach (var instruction in MainWindowVM.GetInstance.InstructionMemory.Values)
                    {
                        if (!InstitutionInstructionList.Any(x => x.SplitInstructionID == instruction.SplitInstructionID))
                        {
                            InstitutionInstructionList.Add(instruction);
                        }
                    }
                    InstitutionInstructionCount = InstitutionInstructionList.Count;
                }
                else if (SelectedStatus == InstructionStatus.Accepted.ToString())
                {
                    foreach (var instruction in MainWindowVM.GetInstance.InstructionMemory.Values)
                    {
                        if (!InstitutionInstructionList.Any(x => x.SplitInstructionID == instruction.SplitInstructionID))
                        {
                            // Accepted shows Accepted instructions flagged "A" or "U"; Accepted
                            // ones flagged "D" appear under the DA entry instead, while Rejected
                            // shows all three flags.
                            if ((instruction.InstructionStatus == InstructionStatus.Accepted && instruction.AUDFlag == "A") ||
                                (instruction.InstructionStatus == InstructionStatus.Accepted && instruction.AUDFlag == "U"))
                                InstitutionInstructionList.Add(instruction);
                        }
                    }
                    InstitutionInstructionCount = InstitutionInstructionList.Count;
                }
                else if (SelectedStatus == AttributeExtentions.GetEnumDescription(InstructionStatus.DA))
                {
                    foreach (var instruction in MainWindowVM.GetInstance.InstructionMemory.Values)
                    {
                        if (!InstitutionInstructionList.Any(x => x.SplitInstructionID == instruction.SplitInstructionID))
                        {
                            if (instruction.InstructionStatus == InstructionStatus.Accepted && instruction.AUDFlag == "D")
                                InstitutionInstructionList.Add(instruction);
                        }
                    }
                    InstitutionInstructionCount = InstitutionInstructionList.Count;
                }
                else if (SelectedStatus == InstructionStatus.Rejected.ToString())
                {
                    foreach (var instruction in MainWindowVM.GetInstance.InstructionMemory.Values)
                    {
                        if (!InstitutionInstructionList.Any(x => x.SplitInstructionID == instruction.SplitInstructionID))
                        {
                            if ((instruction.InstructionStatus == InstructionStatus.Rejected && instruction.AUDFlag == "A") ||
                                (instruction.InstructionStatus == InstructionStatus.Rejected && instruction.AUDFlag == "U") ||
                                (instruction.InstructionStatus == InstructionStatus.Rejected && instruction.AUDFlag == "D"))
                                InstitutionInstructionList.Add(instruction);
                        }
                    }
                    InstitutionInstructionCount = InstitutionInstructionList.Count;
                }
                else if (SelectedStatus == AttributeExtentions.GetEnumDescription(InstructionStatus.FE))
                {
                    foreach (var instruction in MainWindowVM.GetInstance.InstructionMemory.Values)
                    {
                        if (!InstitutionInstructionList.Any(x => x.SplitInstructionID == instruction.SplitInstructionID))
                        {
                            // FE and R filter on status alone, whatever the AUDFlag.
                            if (instruction.InstructionStatus == InstructionStatus.FE)
                                InstitutionInstructionList.Add (instruction);
                        }
                    }
                    InstitutionInstructionCount = InstitutionInstructionList.Count;
                }
                else if (SelectedStatus == AttributeExtentions.GetEnumDescription(InstructionStatus.R))
                {
                    foreach (var instruction in MainWindowVM.GetInstance.InstructionMemory.Values)
                    {
                        if (!InstitutionInstructionList.Any(x => x.SplitInstructionID == instruction.SplitInstructionID))
                        {
                            if (instruction.InstructionStatus == InstructionStatus.R)
                                InstitutionInstructionList.Add(instruction);
                        }
                    }
                    InstitutionInstructionCount = InstitutionInstructionList.Count;
                }
            }
            // Clear and Add act on the same collection, so a grid already bound updates itself;
            // this block binds the first time rows exist and rebinds after the collection was
            // replaced. With no rows the view source keeps its previous Source.
            if (mWindow != null)
            {
                viewSource = (CollectionViewSource)mWindow.FindResource("MyItemsViewSource");
                if (InstitutionInstructionList != null && InstitutionInstructionList.Count > 0)
                {
                    viewSource.Source = InstitutionInstructionList;
                    mWindow.DataGridInstruction.ItemsSource = viewSource.View;
                }
            }
        }

        public void refresh(InstitutionInstructionListView institutionInstructionListView)
        {
            try
            {
                // The view model is made before the window (the opener takes GetInstance first), so
                // the window is kept here for LoadAcceptedInstructions to bind the rows that come.
                mWindow = institutionInstructionListView;
                viewSource = (CollectionViewSource)institutionInstructionListView.FindResource("MyItemsViewSource");
                // Binds only when rows exist; an empty list leaves the view source's Source
                // untouched.
                if (InstitutionInstructionList != null && InstitutionInstructionList.Count > 0)
                {
                    viewSource.Source = InstitutionInstructionList;
                    institutionInstructionListView.DataGridInstruction.ItemsSource = viewSource.View;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Adds the instruction only when status is exactly "Accepted", without a duplicate check,
        /// and recounts the rows in every case.
        /// </summary>
        private void LoadAcceptedInstruction(string status, MainInstructionModel objInstitutionInstruction)
        {
            if (objInstitutionInstruction != null && !string.IsNullOrEmpty(status) && InstitutionInstructionList != null)
            {
                if (status == "Accepted")
                {
                    InstitutionInstructionList.Add(objInstitutionInstruction);
                }
            }
            InstitutionInstructionCount = InstitutionInstructionList.Count;
        }

        /// <summary>
        /// Opens order slicing for the selected instruction only when a user is logged in and the
        /// role is not Admin; otherwise nothing happens and no message is shown. An instruction
        /// found in InstructionMemory must be active and have pending quantity; one not found there
        /// passes straight through. The slicing window is opened or reused, and its view model is
        /// filled only while its IsBusyLoading is true.
        /// </summary>
        private void OrderSlicing()
        {
            if (SelectedInstitutionInstruction != null && UtilityLoginDetails.GETInstance.IsLoggedIN && UtilityLoginDetails.GETInstance.Role != Enumerations.Role.Admin.ToString())
            {
                if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SelectedInstitutionInstruction.SplitInstructionID))
                {
                    if (MainWindowVM.GetInstance.InstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].IsInstructionActive)
                    {
                        if (MainWindowVM.GetInstance.InstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].PendingQuantity == 0)
                        {
                            string ErrorMsg = "No quantity left to place new order(s).";
                            MessageBox.Show(ErrorMsg, "Alert !", MessageBoxButton.OK, MessageBoxImage.Hand);
                            // Records the quantity that failed the check, which is 0 here,
                            // together with the message in the institute error log.
                            propertyNameAndValueText1 = "Quantity : " + MainWindowVM.GetInstance.InstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].PendingQuantity;
                            CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, SelectedInstitutionInstruction.ParentInstructionID, SelectedInstitutionInstruction.SplitInstructionID);
                            return;
                        }
                    }
                    else
                    {
                        CommonFunctions.InactiveInstructionValidation(SelectedInstitutionInstruction.SplitInstructionID);
                        return;
                    }
                }
                var windowOrderSlicing = Application.Current.Windows.OfType<OrderSlicingView>().FirstOrDefault();
                if (windowOrderSlicing != null)
                {
                    windowOrderSlicing.Owner = Application.Current.MainWindow;
                    windowOrderSlicing.Show();
                    windowOrderSlicing.Focus();
                }
                else
                {
                    windowOrderSlicing = new OrderSlicingView();
                    windowOrderSlicing.Owner = Application.Current.MainWindow;
                    windowOrderSlicing.Activate();
                    windowOrderSlicing.Show();
                }

                // The fields below, and the windows dictionary update at the end, happen only when
                // the slicing view model reports IsBusyLoading; otherwise the window is shown with
                // its current contents.
                bool iswinOSS = ((OrderSlicingViewModel)windowOrderSlicing.WindowOrderSlicingView.DataContext).IsBusyLoading;
                if (iswinOSS)
                {
                    ((OrderSlicingViewModel)windowOrderSlicing.LabelControlScripCodeId.DataContext).IsCalledFromMenuBar = true;
                    ((OrderSlicingViewModel)windowOrderSlicing.LabelControlScripCodeId.DataContext).IsInitialLoad = false;
                    ((OrderSlicingViewModel)windowOrderSlicing.LabelControlScripCodeId.DataContext).ScripCodeId = SelectedInstitutionInstruction.ScripID.ToString();
                    // Pending quantity is preferred over the full quantity: Quantity "500" with
                    // 200 pending gives "200", while pending 0 gives "500".
                    if (SelectedInstitutionInstruction.PendingQuantity != 0)
                    {
                        ((OrderSlicingViewModel)windowOrderSlicing.LabelControlScripCodeId.DataContext).Quantity = SelectedInstitutionInstruction.PendingQuantity.ToString();
                    }
                    else
                    {
                        ((OrderSlicingViewModel)windowOrderSlicing.LabelControlScripCodeId.DataContext).Quantity = SelectedInstitutionInstruction.Quantity.ToString();
                    }
                    OrderSlicingViewModel.GetInstance.IsInstituteInstruction = true;
                    // On a BOW-allowed terminal that is BOW but not ZALVITRO, the scrip field
                    // shows the NSE scrip ID instead of ScripID.
                    if (UtilityLoginDetails.GETInstance.IsBowAllowed && !UtilityLoginDetails.GETInstance.IsZalvitroTerminal && UtilityLoginDetails.GETInstance.IsBowTerminal)
                    {
                        ((OrderSlicingViewModel)windowOrderSlicing.LabelControlScripCodeId.DataContext).ScripCodeId = SelectedInstitutionInstruction.NSEScripID;
                    }
                    OrderSlicingViewModel.GetInstance.SelectedInstructionIdentifier = SelectedInstitutionInstruction.SplitInstructionID;
                    ((OrderSlicingViewModel)windowOrderSlicing.LabelControlScripCodeId.DataContext).LastTradedPrice = SelectedInstitutionInstruction.Price;
                    // The scrip's exchange decides the segment. An NSE scrip selects the BOWNSE
                    // segment and uses its ScripID as NSE scrip ID, or the stored NSEScripID when
                    // ScripID is empty; NSEScripCode is then looked up from that ID in the NSE
                    // equity segment.
                    string exciSymbol = CommonFunctions.GetExchangeFromScripcode(Convert.ToInt64(SelectedInstitutionInstruction.ScripCode));
                    if (exciSymbol == Enumerations.Exchange.NSE.ToString().ToUpper())
                    {
                        // isNSEExclScrip is static on OrderSlicingViewModel and stays true until a
                        // later open through the non-NSE branch sets it false.
                        OrderSlicingViewModel.isNSEExclScrip = true;
                        OrderSlicingViewModel.GetInstance.SelectedSegment = Enumerations.SegmentId.BOWNSE.ToString();
                        if (string.IsNullOrEmpty(SelectedInstitutionInstruction.ScripID))
                        {
                            OrderSlicingViewModel.GetInstance.ScripCodeId = SelectedInstitutionInstruction.NSEScripID;
                        }
                        else
                        {
                            OrderSlicingViewModel.GetInstance.ScripCodeId = SelectedInstitutionInstruction.NSEScripID = SelectedInstitutionInstruction.ScripID;
                        }
                        SelectedInstitutionInstruction.NSEScripCode = Convert.ToString(CommonFunctions.GetScripCode(SelectedInstitutionInstruction.NSEScripID, Enumerations.Exchange.NSE, Enumerations.Segment.NEquity));
                    }

                    else
                    {
                        // A scrip listed on both exchanges is mapped to its NSE code and id only
                        // when this is not a ZALVITRO terminal and BOW is logged in.
                        if (exciSymbol == "ALL" && !UtilityLoginDetails.GETInstance.IsZalvitroTerminal && UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                        {
                            SelectedInstitutionInstruction.NSEScripCode = (CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(SelectedInstitutionInstruction.ScripCode))).Item1.ToString();
                            OrderSlicingViewModel.GetInstance.ScripCodeId = SelectedInstitutionInstruction.NSEScripID = CommonFunctions.GetScripId(Convert.ToInt64(SelectedInstitutionInstruction.NSEScripCode), Enumerations.Exchange.NSE.ToString(), Enumerations.Segment.NEquity.ToString());
                        }
                        if (SelectedInstitutionInstruction.ExecuteExchange == Enumerations.Exchange.NSE.ToString())
                            OrderSlicingViewModel.GetInstance.SelectedSegment = Enumerations.SegmentId.BOWNSE.ToString();
                        OrderSlicingViewModel.isNSEExclScrip = false;
                    }
                    // The segment list is locked when the instruction names a single exchange and
                    // open when it is BOTH; any other value leaves the previous setting.
                    if (SelectedInstitutionInstruction.ExecuteExchange == Enumerations.Exchange.ZALVITRO.ToString())
                    {
                        OrderSlicingViewModel.GetInstance.SegmentListEnabled = false;
                    }
                    else if (SelectedInstitutionInstruction.ExecuteExchange == Enumerations.Exchange.NSE.ToString())
                    {
                        OrderSlicingViewModel.GetInstance.SegmentListEnabled = false;
                    }
                    else if (SelectedInstitutionInstruction.ExecuteExchange == Enumerations.Exchange.BOTH.ToString())
                    {
                        OrderSlicingViewModel.GetInstance.SegmentListEnabled = true;
                    }
                    // Open the order slicing as time based when the instruction carries its own timing
                    string startTime = string.IsNullOrEmpty(SelectedInstitutionInstruction.StartTime) ? "Now" : SelectedInstitutionInstruction.StartTime;
                    string endTime = string.IsNullOrEmpty(SelectedInstitutionInstruction.EndTime) ? "EOS" : SelectedInstitutionInstruction.EndTime;

                    // Normal slicing is chosen only when the timer flag is off, StartTime is empty
                    // or "Now" and EndTime is empty or "EOS"; any one failing gives TimeBased.
                    // StartTime "" and EndTime "" with the flag off give Normal, while StartTime
                    // "10:00" gives TimeBased.
                    if (!(OrderSlicingViewModel.GetInstance.IsTimeBasedTimer == false && startTime.Equals("Now") && endTime.Equals("EOS")))
                    {
                        OrderSlicingViewModel.GetInstance.SelectedSliceType = Enumerations.SliceType.TimeBased;
                    }
                    else
                    {
                        OrderSlicingViewModel.GetInstance.SelectedSliceType = Enumerations.SliceType.Normal;
                    }
                    CommonFunctions.RemoveFromWindowsDict(windowOrderSlicing?.Name);
                    CommonFunctions.AddInWindowsDict(windowOrderSlicing);
                }
            }
        }

        #region Save Instruction to File

        /// <summary>
        /// Appends the current list to the instruction CSV log under
        /// CurrentDirectory/BITSInstruction/MonthMM/. The name joins the type, InstId padded to
        /// five digits, DealerId and the date as ddMMyy, so InstId 12 and DealerId 7 give
        /// "INST_Instruction_Request_000127" followed by the date. An existing file suppresses the
        /// header. Only "INST_Instruction_Request" writes rows, and each call appends every listed
        /// row again, not just acknowledgeInstruction.
        /// </summary>
        public void SaveInstructionLog(string InstructionType, MainInstructionModel acknowledgeInstruction)
        {
            DirectoryInfo dir = null;
            string fileName = string.Empty;
            string FullPath = string.Empty;
            StreamWriter sw = null;
            FileStream fs = null;

            string month = "Month" + CommonFunctions.GetDate().Date.ToString("MM");

            string str = InstructionType + "_{0}{1}{2}.csv";
            string p1 = UtilityLoginDetails.GETInstance.InstId.ToString().PadLeft(5, '0');
            string p2 = UtilityLoginDetails.GETInstance.DealerId.ToString();
            fileName = string.Format(str, p1, p2, CommonFunctions.GetDate().ToString("ddMMyy"));
            try
            {
                // Path.Combine supplies the base folder and the rest is joined with '/', which
                // GetFullPath normalises; the DirectoryInfo is used only for its full path string.
                dir = new DirectoryInfo((Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "BITSInstruction/") + month + "/" + fileName)));
                string directoryname = Path.GetDirectoryName(dir.ToString());
                //Check whether Directory / Folder is Exists or Not
                if (!Directory.Exists(directoryname))
                {
                    Directory.CreateDirectory(directoryname);
                }
                FullPath = dir.ToString();
                if (File.Exists(FullPath))
                {
                    flag_SaveInstructionFiles = false;
                }
                if (InstructionType == "INST_Instruction_Request")
                    SaveInstructionFile(FullPath, acknowledgeInstruction);

            }
            catch (Exception ee)
            {
                // Any error lands here, not only a locked file, and the user sees the locked-file
                // text followed by the exception message.
                ExceptionUtility.LogError(ee);
                MessageBox.Show(InstructionType + "Log File is already open in other application. So, Inst instructions can't be saved in Log Files", " Error",
               MessageBoxButton.OK, MessageBoxImage.Hand);
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// Purpose: To Save Instruction Data in instruction Log file
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="institutionInstructionModel"></param>
        public void SaveInstructionFile(string FileName, MainInstructionModel institutionInstructionModel)
        {
            System.IO.StreamWriter sw = null;
            FileStream fs = null;

            try
            {
                // Opens in append mode, so rows go after existing ones, with ReadWrite sharing so
                // another open handle on the file does not block it. Row fields follow the header
                // order, e.g. Balance Qty is PendingQuantity, Remark is Instruction and Time is
                // LastUpdateInDateTimeFormat, so a new column must go into both at the same
                // position. Only IOException is caught here; other errors reach the caller.
                fs = new FileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                sw = new StreamWriter(fs);
                if (flag_SaveInstructionFiles)
                {
                    sw.Write(" Institution Short Name,Script ID, Status, Action, InstMember - Dealer ID, Instruction ID, Scheme, B/S,Execute Exchange, Quantity, Balance Qty, Exchange Pending Qty,Other Terminal Qty, Traded Qty, Avg Price, Price Condition, Deleted Qty,Disc.Qty %, Remark, Start Time, End Time, Time, Duration[In Min.], Interval[In Min.],MaxVolume %, Price, Retention, Inst Type, Script Code,Pend. To Submit Slice Qty, CreatedBy Member, CreatedBy User, UpdatedBy Member,UpdatedBy User, Fund Manager,RejectionReason");
                    sw.Write(sw.NewLine);
                    flag_SaveInstructionFiles = false;
                }
                foreach (MainInstructionModel item in InstitutionInstructionList)
                {
                    sw.Write(item.InstShortName + "," + item.ScripID + "," + item.NewInstructionStatusDescription + "," + item.RequestType + "," + item.InstMemberDealer + "," + item.SplitInstructionID + "," + item.Scheme + "," + item.BuyOrSell + ","
                        + item.ExecuteExchange + "," + item.Quantity + "," + item.PendingQuantity + ","  + item.ExchangeQuantity + "," + item.OtherTerminalQuantity + "," + item.TradedQuantity + "," + item.AvgPriceInString + "," + item.PriceCondition + "," + item.DeletedQuantity + "," + item.DisclosedQuantity + ","
                        + item.Instruction + "," + item.StartTime + "," + item.EndTime + "," + item.LastUpdateInDateTimeFormat + "," + item.Duration + "," + item.Interval + "," + item.MaxVolume + "," + item.Price + "," + item.Retention + "," + item.InstructionType + "," + item.ScripCode + "," + item.PendingToSubmitQuantity + "," + item.DisplayCreatedMemberBy + "," + item.DisplayCreatedTraderBy+ "," + item.DisplayUpdatedMemberBy + "," + item.DisplayUpdatedTraderBy  + "," + item.FundManagerName + "," + item.RejectionReason);
                    sw.Write(sw.NewLine);
                }
            }
            catch (System.IO.IOException e)
            {
                ExceptionUtility.LogError(e);
                MessageBox.Show("The File is already open in an application. please close it and try again", " Error",
                  MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                // The writer is flushed before the stream so buffered text reaches the file before
                // it closes.
                if (sw != null)
                {
                    sw.Flush();
                    fs.Flush();
                    fs.Close();
                }
            }
        }

        #region Export Instructions Instruction

        /// <summary>
        /// Purpose: To Export all Institution Instructions
        /// </summary>
        /// <param name="InstructionType"></param>
        public void Export_Instructions(string InstructionType) // "INST_Instruction_Request"
        {
            // Builds a PDF of the current list in the same monthly folder as the CSV log.
            // GetProfileForWindow("DEFAULT") refills the static header list with the binding paths
            // of the default layout, which also reapplies that layout to the open grid. Each row
            // then adds one cell per header, read from the property the path names, with "-" for
            // unknown paths. The broker dealer code and name stay empty and become the page header
            // texts.
            string instructionFileType = string.Empty; //"_Instruction_Requests"
            if (InstructionType == "INST_Instruction_Request")
            {
                instructionFileType = "INST_Instruction_Requests";
            }
            try
            {
                DirectoryInfo dir = null;
                string fileName = string.Empty;
                string FullPath = string.Empty;

                string month = "Month" + CommonFunctions.GetDate().Date.ToString("MM");
                string str = InstructionType + "_{0}{1}{2}.pdf";
                string p1 = UtilityLoginDetails.GETInstance.InstId.ToString().PadLeft(5, '0');
                string p2 = UtilityLoginDetails.GETInstance.DealerId.ToString();
                fileName = string.Format(str, p1, p2, CommonFunctions.GetDate().ToString("ddMMyy"));
                string BrokerDealerCode = string.Empty;
                string BrokerDealerName = string.Empty;
                int userCode = Convert.ToInt32(UtilityLoginDetails.GETInstance.InstId) * 10000;
                int tempVal = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                userCode = userCode + tempVal;
                dir = new DirectoryInfo((Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "BITSInstruction/") + month + "/" + fileName)));
                //Move all Instruction File to BITS Instruction folder
                string directoryname = Path.GetDirectoryName(dir.ToString());
                //Check whether Directory / Folder is Exists or Not
                if (!Directory.Exists(directoryname))
                {
                    Directory.CreateDirectory(directoryname);
                }
                FullPath = dir.ToString();

                if (File.Exists(FullPath))
                {
                }
                // The three static lists are reset before the profile call, so headers and cells
                // from earlier exports or profile loads do not pile up.
                Column_list_pdf_Header = new List<string>();
                Column_list_pdf_Data = new List<string>();
                Column_list_pdf_Header_Instruction = new List<string>();
                float[] widths;
                if (InstructionType == "INST_Instruction_Request")
                {
                    GetProfileForWindow("DEFAULT");
                    // widths is sized after GetProfileForWindow has filled the header list; the
                    // switch below sets each slot per column, and later rows overwrite it with the
                    // same value.
                    widths = new float[Column_list_pdf_Header_Instruction.Count];
                }
                else
                {
                    widths = new float[Column_list_pdf_Header_Instruction.Count];
                }
                if (InstructionType == "INST_Instruction_Request")
                {
                    instructionFileType = "INST_Instruction_Request_List";
                    var i = 0;
                    foreach (var item in InstitutionInstructionList)
                    {

                        for (int y = 0; y < Column_list_pdf_Header_Instruction.Count; y++)
                        {
                            // Cases are keyed by the grid's binding paths rather than by the
                            // printed property, so the AUDFlag column prints RequestType and
                            // ConditionPrice prints Price. A path without a case prints "-".
                            switch (Column_list_pdf_Header_Instruction[y])
                            {
                                case "InstShortName":
                                    Column_list_pdf_Data.Add(item.InstShortName);
                                    widths[y] = 5;
                                    break;
                                case "ScripID":
                                    Column_list_pdf_Data.Add(item.ScripID);
                                    widths[y] = 3;
                                    break;
                                case "NewInstructionStatusDescription":
                                    Column_list_pdf_Data.Add(item.NewInstructionStatusDescription);
                                    widths[y] = 10;
                                    break;
                                case "AUDFlag":
                                    Column_list_pdf_Data.Add(item.RequestType.ToString());
                                    widths[y] = 8;
                                    break;
                                case "InstMemberDealer":
                                    Column_list_pdf_Data.Add(item.InstMemberDealer.ToString());
                                    widths[y] = 8;
                                    break;
                                case "SplitInstructionID":
                                    Column_list_pdf_Data.Add(item.SplitInstructionID.ToString());
                                    widths[y] = 5;
                                    break;
                                case "BuyOrSell":
                                    Column_list_pdf_Data.Add(item.BuyOrSell);
                                    widths[y] = 3;
                                    break;
                                case "ExecuteExchange":
                                    Column_list_pdf_Data.Add(item.ExecuteExchange.ToString());
                                    widths[y] = 4;
                                    break;
                                case "QuantitySort":
                                    Column_list_pdf_Data.Add(item.QuantitySort.ToString());
                                    widths[y] = 10;
                                    break;
                                case "PendingQuantity":
                                    Column_list_pdf_Data.Add(item.PendingQuantity.ToString());
                                    widths[y] = 8;
                                    break;
                                case "ExchangeQuantity":
                                    Column_list_pdf_Data.Add(item.ExchangeQuantity.ToString());
                                    widths[y] = 8;
                                    break;
                                case "OtherTerminalQuantity":
                                    Column_list_pdf_Data.Add(item.OtherTerminalQuantity.ToString());
                                    widths[y] = 8;
                                    break;
                                case "TradedQuantity":
                                    Column_list_pdf_Data.Add(item.TradedQuantity.ToString());
                                    widths[y] = 8;
                                    break;
                                case "AvgPrice":
                                    Column_list_pdf_Data.Add(item.AvgPrice.ToString());
                                    widths[y] = 10;
                                    break;
                                case "PriceCondition":
                                    Column_list_pdf_Data.Add(item.PriceCondition.ToString());
                                    widths[y] = 8;
                                    break;
                                case "DeletedQuantity":
                                    Column_list_pdf_Data.Add(item.DeletedQuantity.ToString());
                                    widths[y] = 10;
                                    break;
                                case "DisclosedQuantity":
                                    Column_list_pdf_Data.Add(item.DisclosedQuantity.ToString());
                                    widths[y] = 20;
                                    break;
                                case "Instruction":
                                    Column_list_pdf_Data.Add(item.Instruction.ToString());
                                    widths[y] = 6;
                                    break;
                                case "StartTime":
                                    Column_list_pdf_Data.Add(item.StartTime.ToString());
                                    widths[y] = 8;
                                    break;
                                case "EndTime":
                                    Column_list_pdf_Data.Add(item.EndTime.ToString());
                                    widths[y] = 20;
                                    break;
                                case "LastUpdateInDateTimeFormat":
                                    Column_list_pdf_Data.Add(item.LastUpdateInDateTimeFormat.ToString());
                                    widths[y] = 8;
                                    break;
                                case "Duration":
                                    Column_list_pdf_Data.Add(item.Duration.ToString());
                                    widths[y] = 10;
                                    break;
                                case "Interval":
                                    Column_list_pdf_Data.Add(item.Interval.ToString());
                                    widths[y] = 8;
                                    break;
                                case "MaxVolume":
                                    Column_list_pdf_Data.Add(item.MaxVolume.ToString());
                                    widths[y] = 8;
                                    break;
                                case "ConditionPrice":
                                    Column_list_pdf_Data.Add(item.Price);
                                    widths[y] = 8;
                                    break;
                                case "Retention":
                                    Column_list_pdf_Data.Add(item.Retention.ToString());
                                    widths[y] = 8;
                                    break;
                                case "InstructionType":
                                    Column_list_pdf_Data.Add(item.InstructionType.ToString());
                                    widths[y] = 5;
                                    break;
                                case "ScripCode":
                                    Column_list_pdf_Data.Add(item.ScripCode.ToString());
                                    widths[y] = 8;
                                    break;
                                case "PendingToSubmitQuantity":
                                    Column_list_pdf_Data.Add(item.PendingToSubmitQuantity.ToString());
                                    widths[y] = 5;
                                    break;
                                case "DisplayCreatedMemberBy":
                                    Column_list_pdf_Data.Add(item.DisplayCreatedMemberBy);
                                    widths[y] = 5;
                                    break;
                                case "DisplayCreatedTraderBy":
                                    Column_list_pdf_Data.Add(item.DisplayCreatedTraderBy);
                                    widths[y] = 5;
                                    break;
                                case "DisplayUpdatedMemberBy":
                                    Column_list_pdf_Data.Add(item.DisplayUpdatedMemberBy.ToString());
                                    widths[y] = 5;
                                    break;
                                case "DisplayUpdatedTraderBy":
                                    Column_list_pdf_Data.Add(item.DisplayUpdatedTraderBy.ToString());
                                    widths[y] = 5;
                                    break;
                                default:
                                    Column_list_pdf_Data.Add("-");
                                    widths[y] = 4;
                                    break;

                            }
                            // i is the running index into the flat data list, one step per cell
                            // across all rows, so this blanks the cell just added when it is null
                            // or empty.
                            if (string.IsNullOrEmpty(Column_list_pdf_Data[i]))
                                Column_list_pdf_Data[i] = "";
                            i++;
                        }
                    }
                }
                ExportToPDf(FullPath, instructionFileType, BrokerDealerCode, BrokerDealerName, Column_list_pdf_Header_Instruction, Column_list_pdf_Data, widths);
            }
            catch (Exception ee)
            {
                MessageBox.Show(instructionFileType + " :  " + ee.Message);
                ExceptionUtility.LogError(ee);
            }
        }

        /// <summary>
        /// Purpose: To Export all Institution Instructions
        /// </summary>
        /// <param name="FullPath"></param>
        /// <param name="Title"></param>
        /// <param name="Header1"></param>
        /// <param name="Header2"></param>
        /// <param name="Column_Header"></param>
        /// <param name="Column_Data"></param>
        /// <param name="width"></param>
        public void ExportToPDf(string FullPath, string Title, string Header1, string Header2, List<string> Column_Header, List<string> Column_Data, float[] width)
        {

            try
            {
                // Writes the document in two passes. The first builds a Ledger page with title,
                // rule, a two-by-two block of Header1 with date and Header2 with time, and a table
                // whose header row repeats on each page; cells run across rows in order and every
                // second row is shaded. The file is then read back and each page stamped with a
                // footer, page x / y, Header2 and date at the top, two rules and a border, because
                // the page total is known only after the document is closed.
                var document = new iTextSharp.text.Document(PageSize.Ledger, 5f, 5f, 40f, 30f);
                // The font is loaded from the Windows font folder as an embedded CP1252 font; if
                // that file is missing, the whole export ends in the catch below.
                var baseFont = BaseFont.CreateFont(@"c:/windows/fonts/verdana.ttf", BaseFont.CP1252, BaseFont.EMBEDDED);
                var headerFont = new iTextSharp.text.Font(baseFont, 14, iTextSharp.text.Font.NORMAL, BaseColor.Black);
                var subHeaderFont = new iTextSharp.text.Font(baseFont, 10, iTextSharp.text.Font.NORMAL, BaseColor.Black);
                var StatusheaderFont = new iTextSharp.text.Font(baseFont, 10, iTextSharp.text.Font.NORMAL, BaseColor.Blue);
                var StatusRejectedheaderFont = new iTextSharp.text.Font(baseFont, 10, iTextSharp.text.Font.NORMAL, BaseColor.Red);
                var ResultFont = new iTextSharp.text.Font(baseFont, 12, iTextSharp.text.Font.NORMAL, BaseColor.Black);
                var headerTotalAmountFont = new iTextSharp.text.Font(baseFont, 12, iTextSharp.text.Font.NORMAL, BaseColor.Blue);
                var normalFont = new iTextSharp.text.Font(baseFont, 12, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
                var RightFont = new iTextSharp.text.Font(baseFont, 10, iTextSharp.text.Font.NORMAL, BaseColor.Gray);
                var Accented_align_right = new iTextSharp.text.Paragraph(new iTextSharp.text.Chunk(new iTextSharp.text.pdf.draw.LineSeparator(1.0F, 100.0F, BaseColor.Gray, Element.ALIGN_LEFT, 1)));

                //To create new PDF file and getting that reference on the File Stream class            
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(FullPath, FileMode.Create));
                //Open the document for writing data          
                document.Open();
                //Adding Data in the Content of PDF
                var paragraph = new iTextSharp.text.Paragraph(Title, headerFont);
                paragraph.Alignment = Element.ALIGN_CENTER;
                paragraph.SpacingAfter = 5; document.Add(paragraph);
                document.Add(Accented_align_right);
                Accented_align_right.SetLeading(0f, 0f);
                paragraph.SpacingAfter = 5;
                PdfPTable pdfTablePageHeader = new PdfPTable(2);
                pdfTablePageHeader.SpacingBefore = 5;
                pdfTablePageHeader.WidthPercentage = 100;
                PdfPCell cellPageHeader = new PdfPCell(new Phrase(Header1, headerTotalAmountFont));
                cellPageHeader.PaddingLeft = 10;
                cellPageHeader.BorderColor = BaseColor.White;
                pdfTablePageHeader.AddCell(cellPageHeader);
                cellPageHeader = new PdfPCell(new Phrase("Date: " + CommonFunctions.GetDate().ToString("dd/MM/yy"), headerTotalAmountFont));
                cellPageHeader.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
                cellPageHeader.PaddingRight = 10;
                cellPageHeader.BorderColor = BaseColor.White;
                pdfTablePageHeader.AddCell(cellPageHeader);
                cellPageHeader = new PdfPCell(new Phrase(Header2, headerTotalAmountFont));
                cellPageHeader.PaddingLeft = 10;
                cellPageHeader.BorderColor = BaseColor.White;
                pdfTablePageHeader.AddCell(cellPageHeader);
                // "hh" is the 12-hour clock with no AM/PM marker, so 14:05:09 prints as 02:05:09.
                cellPageHeader = new PdfPCell(new Phrase("Time: " + CommonFunctions.GetDate().ToString("hh:mm:ss"), headerTotalAmountFont));
                cellPageHeader.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
                cellPageHeader.PaddingRight = 10;
                cellPageHeader.BorderColor = BaseColor.White;
                cellPageHeader.PaddingBottom = 20;
                pdfTablePageHeader.AddCell(cellPageHeader);
                pdfTablePageHeader.DefaultCell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                document.Add(pdfTablePageHeader);
                // The column count comes from the static header list rather than the Column_Header
                // argument; Export_Instructions passes that same list, so the two agree.
                PdfPTable pdfTable = new PdfPTable(Column_list_pdf_Header_Instruction.Count);
                pdfTable.WidthPercentage = 100;
                iTextSharp.text.Font FontStyle = FontFactory.GetFont("Courier", 10);
                //writing Column Headers in the first row
                for (int j = 0; j < Column_Header.Count; j++)
                {
                    PdfPCell cell1 = new PdfPCell(new Phrase((Column_Header[j]), subHeaderFont));
                    cell1.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell1.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                    cell1.BackgroundColor = new BaseColor(176, 224, 230);
                    cell1.Border = iTextSharp.text.Rectangle.NO_BORDER;
                    pdfTable.AddCell(cell1);
                    // HeaderRows 1 makes the first row, the column names, repeat at the top of
                    // each page; assigning it inside the loop sets the same value each time.
                    pdfTable.HeaderRows = 1;
                }
                //writing g contents from the second row
                int counterRow = 1;
                // counterRow starts at 1 and advances after each row's last cell, so with 3
                // headers cells 0 to 2 form row 1, left plain, and cells 3 to 5 row 2, shaded.
                for (int j = 0; j < Column_Data.Count; j++)
                {
                    PdfPCell cell2 = new PdfPCell(new Phrase(Column_Data[j], subHeaderFont));
                    cell2.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell2.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                    cell2.Border = iTextSharp.text.Rectangle.NO_BORDER;
                    if (counterRow % 2 == 0)
                        cell2.BackgroundColor = new BaseColor(195, 232, 188);
                    if ((j + 1) % (Column_Header.Count) == 0)
                        counterRow++;
                    pdfTable.AddCell(cell2);
                }
                document.Add(pdfTable);
                //Close the document after writing data in it            
                document.Close();
                Byte[] bytes = File.ReadAllBytes(FullPath);

                // The stamper writes into a memory stream; ToArray is taken only after the using
                // block has disposed the stamper, which completes the output, and the file is then
                // overwritten with those bytes.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    PdfReader pdfReader = new PdfReader(bytes);
                    using (PdfStamper _pdfStamper = new PdfStamper(pdfReader, memoryStream))
                    {
                        int pageCount = pdfReader.NumberOfPages;

                        for (int page = 1; page <= pageCount; page++)
                        {
                            iTextSharp.text.Rectangle pageRectangle = new iTextSharp.text.Rectangle(document.PageSize);
                            float _left = pageRectangle.Left + 10;
                            float _top = pageRectangle.Top - 20;
                            float _right = pageRectangle.Right - 100;
                            // Footer texts sit at fixed x positions on y 15, drawn under the page
                            // content.
                            ColumnText.ShowTextAligned(_pdfStamper.GetUnderContent(page),
                           iTextSharp.text.Element.ALIGN_RIGHT, new Phrase("-- Confidential --", RightFont), 650, 15, 0);
                            ColumnText.ShowTextAligned(_pdfStamper.GetUnderContent(page),
                            iTextSharp.text.Element.ALIGN_RIGHT, new Phrase(
                            "Page " + page.ToString() + " / " + pageCount.ToString(), RightFont), 1200, 15, 0);
                            ColumnText.ShowTextAligned(_pdfStamper.GetOverContent(page), Element.ALIGN_LEFT,
                            new Phrase(Header2, RightFont), _left, _top, 0);
                            ColumnText.ShowTextAligned(_pdfStamper.GetOverContent(page), Element.ALIGN_LEFT,
                            new Phrase("Date: " + CommonFunctions.GetDate().ToString("dd/MM/yy"), RightFont), _right, _top, 0);
                            PdfContentByte cb = _pdfStamper.GetOverContent(page);
                            cb.SetColorStroke(BaseColor.LightGray);
                            cb.MoveTo((5), (pageRectangle.Height - 25));
                            cb.LineTo(pageRectangle.Width - 5, pageRectangle.Height - 25);
                            cb.MoveTo(5, pageRectangle.GetBottom(30));
                            cb.LineTo(pageRectangle.Width - 5, pageRectangle.GetBottom(30));
                            cb.Stroke();
                            // The border is inset 5 from each page edge: left and right by the 5
                            // margins, top by 40 - 35 and bottom by 30 - 25, using the margins
                            // given to the Document.
                            pageRectangle.Left += document.LeftMargin;
                            pageRectangle.Right -= document.RightMargin;
                            pageRectangle.Top -= (document.TopMargin - 35);
                            pageRectangle.Bottom += (document.BottomMargin - 25);
                            cb.SetColorStroke(BaseColor.Black);
                            cb.Rectangle(pageRectangle.Left, pageRectangle.Bottom, pageRectangle.Width, pageRectangle.Height);
                            cb.Stroke();
                        }
                    }
                    bytes = memoryStream.ToArray();
                }
                File.WriteAllBytes(FullPath, bytes);
            }
            catch (Exception ee)
            {
                MessageBox.Show(Title + " :  " + ee.ToString());
                ExceptionUtility.LogError(ee);
            }
        }
        #endregion

        #region Save Fully Instruction to File

        /// <summary>
        /// Purpose: To save Institution Instruction in File
        /// </summary>
        /// <param name="InstructionType"></param>
        public void Fully_Instructions(string InstructionType)
        {
            // Same path scheme and header handling as SaveInstructionLog, with its own header
            // flag. For "INST_Instruction_Request" it resolves to the same CSV file
            // SaveInstructionLog appends to.
            DirectoryInfo dir = null;
            string fileName = string.Empty;
            string FullPath = string.Empty;
            StreamWriter sw = null;
            FileStream fs = null;
            string month = "Month" + CommonFunctions.GetDate().Date.ToString("MM");

            string str = InstructionType + "_{0}{1}{2}.csv";
            string p1 = UtilityLoginDetails.GETInstance.InstId.ToString().PadLeft(5, '0');
            string p2 = UtilityLoginDetails.GETInstance.DealerId.ToString();
            fileName = string.Format(str, p1, p2, CommonFunctions.GetDate().ToString("ddMMyy"));
            try
            {
                dir = new DirectoryInfo((Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "BITSInstruction/") + month + "/" + fileName)));
                string directoryname = Path.GetDirectoryName(dir.ToString());
                //Check whether Directory / Folder is Exists or Not
                if (!Directory.Exists(directoryname))
                {
                    Directory.CreateDirectory(directoryname);
                }
                FullPath = dir.ToString();
                if (File.Exists(FullPath))
                {
                    flag_SaveInstructionFullyFiles = false;
                }
                if (InstructionType == "INST_Instruction_Request")
                    SaveInstructionFullyFile(FullPath, institutionInstructionModel);

            }
            catch (Exception ee)
            {
                ExceptionUtility.LogError(ee);
                MessageBox.Show(InstructionType + "Log File is already open in other application. So, Inst instructions can't be saved in Log Files", " Error",
               MessageBoxButton.OK, MessageBoxImage.Hand);
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// Purpose: To Save Institution Fully Executed Add/Update Data in Fully Instruction log file
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="institutionInstructionModel"></param>
        public void SaveInstructionFullyFile(string FileName, MainInstructionModel institutionInstructionModel)
        {
            System.IO.StreamWriter sw = null;
            FileStream fs = null;

            try
            {
                fs = new FileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                sw = new StreamWriter(fs);
                if (flag_SaveInstructionFullyFiles)
                {
                    sw.Write(" Institution Short Name,Script ID, Status, Action, InstMember - Dealer ID, Instruction ID, Scheme, B/S,Execute Exchange, Quantity, Balance Qty, Exchange Pending Qty,Other Terminal Qty, Traded Qty, Avg Price, Price Condition, Deleted Qty,Disc.Qty %, Remark, Start Time, End Time, Time, Duration[In Min.], Interval[In Min.],MaxVolume %, Price, Retention, Inst Type, Script Code,Pend. To Submit Slice Qty, CreatedBy Member, CreatedBy User, UpdatedBy Member,UpdatedBy User, Fund Manager,RejectionReason ");
                    sw.Write(sw.NewLine);
                    flag_SaveInstructionFullyFiles = false;
                }
                // Appends only rows whose RequestType is "Add" or "Update" and whose status
                // description is exactly "Fully Executed"; both branches write the same 36 fields
                // in header order, so a "Delete" row is never logged here.
                foreach (MainInstructionModel item in InstitutionInstructionList)
                {
                    if (item.RequestType == "Add" && item.NewInstructionStatusDescription== "Fully Executed")
                    {
                        sw.Write(item.InstShortName + "," + item.ScripID + "," + item.NewInstructionStatusDescription + "," + item.RequestType + "," + item.InstMemberDealer + "," + item.SplitInstructionID + "," + item.Scheme + "," + item.BuyOrSell + ","
                        + item.ExecuteExchange + "," + item.Quantity + "," + item.PendingQuantity + "," + item.ExchangeQuantity + "," + item.OtherTerminalQuantity + "," + item.TradedQuantity + "," + item.AvgPriceInString + "," + item.PriceCondition + "," + item.DeletedQuantity + "," + item.DisclosedQuantity + ","
                        + item.Instruction + "," + item.StartTime + "," + item.EndTime + "," + item.LastUpdateInDateTimeFormat + "," + item.Duration + "," + item.Interval + "," + item.MaxVolume + "," + item.Price + "," + item.Retention + "," + item.InstructionType + "," + item.ScripCode + "," + item.PendingToSubmitQuantity + "," + item.DisplayCreatedMemberBy + "," + item.DisplayCreatedTraderBy + "," + item.DisplayUpdatedMemberBy + "," + item.DisplayUpdatedTraderBy + "," + item.FundManagerName +"," + item.RejectionReason);
                        sw.Write(sw.NewLine);
                    }
                    else if (item.RequestType == "Update"  && item.NewInstructionStatusDescription== "Fully Executed")
                    {
                        sw.Write(item.InstShortName + "," + item.ScripID + "," + item.NewInstructionStatusDescription + "," + item.RequestType + "," + item.InstMemberDealer + "," + item.SplitInstructionID + "," + item.Scheme + "," + item.BuyOrSell + ","
                        + item.ExecuteExchange + "," + item.Quantity + "," + item.PendingQuantity + "," + item.ExchangeQuantity + "," + item.OtherTerminalQuantity + "," + item.TradedQuantity + "," + item.AvgPriceInString + "," + item.PriceCondition + "," + item.DeletedQuantity + "," + item.DisclosedQuantity + ","
                        + item.Instruction + "," + item.StartTime + "," + item.EndTime + "," + item.LastUpdateInDateTimeFormat + "," + item.Duration + "," + item.Interval + "," + item.MaxVolume + "," + item.Price + "," + item.Retention + "," + item.InstructionType + "," + item.ScripCode + "," + item.PendingToSubmitQuantity + "," + item.DisplayCreatedMemberBy + "," + item.DisplayCreatedTraderBy + "," + item.DisplayUpdatedMemberBy + "," + item.DisplayUpdatedTraderBy + "," + item.FundManagerName + "," + item.RejectionReason);
                        sw.Write(sw.NewLine);
                    }
                }
            }
            catch (System.IO.IOException e)
            {
                ExceptionUtility.LogError(e);
                MessageBox.Show("The File is already open in an application. please close it and try again", " Error",
                  MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                if (sw != null)
                {
                    sw.Flush();
                    fs.Flush();
                    fs.Close();
                }
            }
        }
        #endregion

        #endregion

        #region AddSplitInstruction
        /// <summary>
        /// Requires the INST server connection, with a prompt from CommonFunctions otherwise. An
        /// open split instruction window is reused with its reply text cleared; a new one starts as
        /// created.
        /// </summary>
        private void AddSplitInstruction()
        {
            if (!UtilityLoginDetails.GETInstance.IsInstServerConnected)
            {
                CommonFunctions.IsInstServerConnectedCheck();
                return;
            }
            var windowSplitInstruction = Application.Current.Windows.OfType<InstitutionSplitInstructionView>().FirstOrDefault();
            if (windowSplitInstruction != null)
            {
                windowSplitInstruction.Owner = Application.Current.MainWindow;
                windowSplitInstruction.Show();
                windowSplitInstruction.Focus();
                InstitutionSplitInstructionViewModel.GetInstance.ReplyMessage = "";
            }
            else
            {
                windowSplitInstruction = new InstitutionSplitInstructionView();
                windowSplitInstruction.Owner = Application.Current.MainWindow;
                windowSplitInstruction.Activate();
                windowSplitInstruction.Show();
            }
        }
        #endregion

        #region Modify Instruction
        /// <summary>
        /// Checks run in order: INST server connected, a row selected, slicing not running for this
        /// instruction, created by the logged-in member and trader, instruction active. Only then
        /// is the split instruction window opened or reused, given the split ID, and filled from
        /// InstructionMemory by OnSelectedSplitInstructionIdChanged; update mode is switched on
        /// when the file settings' IsRandomization equals 2.
        /// </summary>
        private void ModifyInstruction()
        {
            if (!UtilityLoginDetails.GETInstance.IsInstServerConnected)
            {
                CommonFunctions.IsInstServerConnectedCheck();
                return;
            }
            if (SelectedInstitutionInstruction != null)
            {
                // Blocks when IsOrderSlicingCompleted is set and the slicing view model's selected
                // instruction is this one; the same guard appears in delete, other terminal and
                // order entry.
                if (UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted && SelectedInstitutionInstruction.SplitInstructionID == OrderSlicingViewModel.GetInstance.SelectedInstructionIdentifier)
                {
                    CommonFunctions.IsOrderSlicingRunningMessage();
                    return;
                }

                // Either ID differing blocks the change, so only the creating member and trader
                // together may modify.
                if (SelectedInstitutionInstruction.CreatedMemberBy != UtilityLoginDetails.GETInstance.MemberId || SelectedInstitutionInstruction.CreatedTraderBy != UtilityLoginDetails.GETInstance.TraderId)
                {
                    string CreatedByValidationMsg = string.Format("Selected instruction {0} Cannot be modified as it is created by other user.", SelectedInstitutionInstruction.SplitInstructionID);
                    MessageBox.Show(CreatedByValidationMsg, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    propertyNameAndValueText1 = "Instrction ID : " + SelectedInstitutionInstruction.SplitInstructionID;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, CreatedByValidationMsg, SelectedInstitutionInstruction.ParentInstructionID, SelectedInstitutionInstruction.SplitInstructionID);
                    return;
                }
                if (!SelectedInstitutionInstruction.IsInstructionActive)
                {
                    CommonFunctions.InactiveInstructionValidation(SelectedInstitutionInstruction.SplitInstructionID);
                    return;
                }
                var windowSplitInstruction = Application.Current.Windows.OfType<InstitutionSplitInstructionView>().FirstOrDefault();
                if (windowSplitInstruction != null)
                {
                    windowSplitInstruction.Owner = Application.Current.MainWindow;
                    windowSplitInstruction.Show();
                    windowSplitInstruction.Focus();
                }
                else
                {
                    windowSplitInstruction = new InstitutionSplitInstructionView();
                    windowSplitInstruction.Owner = Application.Current.MainWindow;
                    CommonFunctions.GetWindowsLocation(windowSplitInstruction);
                    windowSplitInstruction.Activate();
                    windowSplitInstruction.Show();
                }
                CommonFunctions.AddInWindowsDict(windowSplitInstruction);

                InstitutionSplitInstructionViewModel.GetInstance.SelectedSplitInstructionId = SelectedInstitutionInstruction.SplitInstructionID;
                if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == 2)
                    InstitutionSplitInstructionViewModel.GetInstance.IsUpdateSplitInstruction = true;
                OnSelectedSplitInstructionIdChanged(SelectedInstitutionInstruction.SplitInstructionID);
            }
            else
            {
                string ErrorMsg = "Kindly select anyone instruction";
                MessageBox.Show(ErrorMsg, "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                propertyNameAndValueText1 = "No instruction selected";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            }
        }

        /// <summary>
        /// Purpose: Loads the selected split instruction into the split instruction window for modification
        /// </summary>
        /// <param name="SelectedSplitInstructionId"></param>
        private void OnSelectedSplitInstructionIdChanged(int SelectedSplitInstructionId)
        {
            // Loads the instruction from InstructionMemory rather than from the grid row and
            // writes its fields into the split instruction view model and straight into the
            // window's timer text boxes. ModifyInstruction opens the window before calling this,
            // so the lookup finds it. Nothing happens when the ID is not in memory.
            if (MainWindowVM.GetInstance.InstructionMemory != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SelectedSplitInstructionId))
            {
                MainInstructionModel instructionModel = null;
                MainWindowVM.GetInstance.InstructionMemory.TryGetValue(SelectedSplitInstructionId, out instructionModel);
                var windowSplitInstruction = Application.Current.Windows.OfType<InstitutionSplitInstructionView>().FirstOrDefault();
                if (instructionModel != null)
                {
                    // On a non-INST terminal the parent ID passes through null before the real ID
                    // is set, so the assignment moves from null even when the same ID was shown
                    // before.
                    if (!UtilityLoginDetails.GETInstance.IsInstTerminal)
                        InstitutionSplitInstructionViewModel.GetInstance.SelectedParentInstructionId = null;
                    InstitutionSplitInstructionViewModel.GetInstance.SelectedParentInstructionId = instructionModel.ParentInstructionID.ToString();
                    InstitutionSplitInstructionViewModel.GetInstance.SplitInstructionIdentifier = instructionModel.SplitInstructionID.ToString();
                    InstitutionSplitInstructionViewModel.GetInstance.SelectedScripId = instructionModel.ScripID;
                    InstitutionSplitInstructionViewModel.GetInstance.SelectedBuySellFlag = instructionModel.BuyOrSell == Enumerations.Order.BuySellFlag.B.ToString() ? Enumerations.Order.BuySellFlag.B : Enumerations.Order.BuySellFlag.S;
                    InstitutionSplitInstructionViewModel.GetInstance.ParentQuantity = instructionModel.Quantity;
                    InstitutionSplitInstructionViewModel.GetInstance.ParentPendingQuantity = instructionModel.ParentPendingQuantity.ToString();
                    InstitutionSplitInstructionViewModel.GetInstance.IsEndTimeEOD = instructionModel.IsEndTimeEOD;
                    InstitutionSplitInstructionViewModel.GetInstance.IsEndTimeEOD = instructionModel.IsEndTimeEOD;
                    InstitutionSplitInstructionViewModel.GetInstance.IsEndTimeCustom = instructionModel.IsEndTimeCustom;
                    // A stored "0" for duration or interval is shown as an empty field.
                    if (instructionModel.Duration == "0")
                    {
                        InstitutionSplitInstructionViewModel.GetInstance.Duration = string.Empty;
                    }
                    else
                    {
                        InstitutionSplitInstructionViewModel.GetInstance.Duration = instructionModel.Duration;
                    }
                    if (instructionModel.Interval == "0")
                    {
                        InstitutionSplitInstructionViewModel.GetInstance.Interval = string.Empty;
                    }
                    else
                    {
                        InstitutionSplitInstructionViewModel.GetInstance.Interval = instructionModel.Interval;
                    }
                    InstitutionSplitInstructionViewModel.GetInstance.IsStartTime = instructionModel.IsStartTime;
                    if (!InstitutionSplitInstructionViewModel.GetInstance.IsStartTime)
                    {
                        // The start box is filled only when IsStartTime is false; the end box gets
                        // the stored end time for a custom end and today's short date otherwise.
                        windowSplitInstruction.CustomTimerStartTime.Text = instructionModel.StartTime;
                    }
                    InstitutionSplitInstructionViewModel.GetInstance.IsEndTimeCustom = instructionModel.IsEndTimeCustom;
                    windowSplitInstruction.CustomTimerEndTime.Text = InstitutionSplitInstructionViewModel.GetInstance.IsEndTimeCustom ? instructionModel.EndTime : DateTime.Now.ToShortDateString();
                    InstitutionSplitInstructionViewModel.GetInstance.IsNoneVolume = instructionModel.IsMaxVolume;
                    // IsNoneVolume mirrors IsMaxVolume; when it is true the max volume field is
                    // emptied.
                    InstitutionSplitInstructionViewModel.GetInstance.MaxVolume = InstitutionSplitInstructionViewModel.GetInstance.IsNoneVolume ? string.Empty : instructionModel.MaxVolume;
                    InstitutionSplitInstructionViewModel.GetInstance.SelectedPriceConditionType = instructionModel.PriceCondition;
                    // Converted to double and shown with two decimals, so "12.5" becomes "12.50";
                    // text that is not a number throws here.
                    InstitutionSplitInstructionViewModel.GetInstance.ConditionPrice = string.Format("{0:0.00}", Convert.ToDouble(instructionModel.ConditionPrice));
                    InstitutionSplitInstructionViewModel.GetInstance.SelectedRetaintionType = instructionModel.Retention;
                    InstitutionSplitInstructionViewModel.GetInstance.SelectedOrderType = instructionModel.InstructionType;
                    InstitutionSplitInstructionViewModel.GetInstance.SplitQuantity = instructionModel.Quantity;
                    InstitutionSplitInstructionViewModel.GetInstance.TradedQuantity = instructionModel.TradedQuantity.ToString();

                    InstitutionSplitInstructionViewModel.GetInstance.DisclosedQuantity = instructionModel.DisclosedQuantity;
                    InstitutionSplitInstructionViewModel.GetInstance.MemberTraderListFromMemberTraderName();

                    // Dealer keys combine member and dealer as member * 10000 + dealer, so member
                    // 12 and dealer 34 give 120034; the fund manager key below uses the same
                    // scheme.
                    int DealerIdentifier = instructionModel.InstMember * 10000 + instructionModel.InstDealer;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(DealerIdentifier))
                    {
                        InstitutionSplitInstructionViewModel.GetInstance.SelectedMemberName = MainWindowVM.GetInstance.DealerMemory[DealerIdentifier].InstituteName;
                        InstitutionSplitInstructionViewModel.GetInstance.SelectedTraderName = MainWindowVM.GetInstance.DealerMemory[DealerIdentifier].DealerName;
                    }
                    FundManagerLookup objFundManagerLookup = new FundManagerLookup();
                    if (instructionModel.FundManagerId > 0)
                    {
                        int fundManagereIdentifier = instructionModel.InstMember * 10000 + (instructionModel.FundManagerId);

                        objFundManagerLookup.DealerIdentifier = fundManagereIdentifier;
                        objFundManagerLookup.DealerName = instructionModel.FundManagerName;
                        // Selects the FundManagerList entry whose key matches; if none matches,
                        // the selection stays as it was.
                        for (int count = 0; count < InstitutionSplitInstructionViewModel.GetInstance.FundManagerList.Count; count++)
                        {
                            if (InstitutionSplitInstructionViewModel.GetInstance.FundManagerList[count].DealerIdentifier == objFundManagerLookup.DealerIdentifier)
                            {
                                InstitutionSplitInstructionViewModel.GetInstance.SelectedFundManager = InstitutionSplitInstructionViewModel.GetInstance.FundManagerList[count];
                                break;
                            }
                        }
                    }
                    else
                    {
                        objFundManagerLookup.DealerIdentifier = -1;
                        objFundManagerLookup.DealerName = string.Empty;
                    }
                    InstitutionSplitInstructionViewModel.GetInstance.Instruction = instructionModel.Instruction;
                    InstitutionSplitInstructionViewModel.GetInstance.Price = instructionModel.Price;
                    InstitutionSplitInstructionViewModel.GetInstance.Account = instructionModel.Scheme;
                    // Edit mode: split quantity editable, parent quantity and price locked, and
                    // the create flag off.
                    InstitutionSplitInstructionViewModel.GetInstance.IsSplitquantityEnabled = true;
                    InstitutionSplitInstructionViewModel.GetInstance.IsParentquantityEnabled = false;
                    InstitutionSplitInstructionViewModel.GetInstance.IsPriceEnabled = false;
                    InstitutionSplitInstructionViewModel.GetInstance.IsCreateSplitInstruction = false;
                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == 2)
                        InstitutionSplitInstructionViewModel.GetInstance.IsUpdateSplitInstruction = true;
                }
            }
        }
        #endregion

        #region Delete Instruction
        /// <summary>
        /// Same first checks as Modify, then requires an active instruction with pending quantity
        /// and a Yes to the prompt. The delete is sent only when InstructionMemory shows no
        /// exchange quantity and no other terminal quantity and CommonFunctions reports nothing
        /// pending in time slices; pending 300 with 100 at another terminal is refused with a
        /// message.
        /// </summary>
        private void DeleteInstruction()
        {
            if (!UtilityLoginDetails.GETInstance.IsInstServerConnected)
            {
                CommonFunctions.IsInstServerConnectedCheck();
                return;
            }
            if (SelectedInstitutionInstruction != null)
            {
                if (UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted && SelectedInstitutionInstruction.SplitInstructionID == OrderSlicingViewModel.GetInstance.SelectedInstructionIdentifier)
                {
                    CommonFunctions.IsOrderSlicingRunningMessage();
                    return;
                }

                if (SelectedInstitutionInstruction.CreatedMemberBy != UtilityLoginDetails.GETInstance.MemberId || SelectedInstitutionInstruction.CreatedTraderBy != UtilityLoginDetails.GETInstance.TraderId)
                {
                    string CreatedByValidationMsg = string.Format("Selected instruction {0} Cannot be deleted as it is created by other user.", SelectedInstitutionInstruction.SplitInstructionID);
                    MessageBox.Show(CreatedByValidationMsg, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    propertyNameAndValueText1 = "Instruction ID : " + SelectedInstitutionInstruction.SplitInstructionID;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, CreatedByValidationMsg, SelectedInstitutionInstruction.ParentInstructionID, SelectedInstitutionInstruction.SplitInstructionID);
                    return;
                }
                if (SelectedInstitutionInstruction.IsInstructionActive)
                {
                    if (SelectedInstitutionInstruction.PendingQuantity != 0)
                    {
                        string warningMsg = "Do you really want to delete?";
                        MessageBoxResult deleteWarningMsgNo;
                        deleteWarningMsgNo = MessageBox.Show(warningMsg, "Warning", MessageBoxButton.YesNo);
                        if (deleteWarningMsgNo == MessageBoxResult.No)
                        {
                            return;
                        }
                        long TimeSlicePendigToSubmit = 0;
                        TimeSlicePendigToSubmit = CommonFunctions.GetTimeSlicePendigToSubmit(SelectedInstitutionInstruction.SplitInstructionID);
                        if (MainWindowVM.GetInstance.InstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].ExchangeQuantity == 0 &&
                            MainWindowVM.GetInstance.InstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].OtherTerminalQuantity == 0 &&
                            TimeSlicePendigToSubmit == 0)
                        {
                            if (InstitutionSplitInstructionViewModel.institutionSplitInstructionView != null)
                            {
                                InstitutionSplitInstructionViewModel.GetInstance.IsSplitInstructionSubmited = false;
                            }
                            // Both commands are disabled and the row marked "D" and inactive
                            // before the request is built, so the row already reads as deleted
                            // locally whatever the send does.
                            IsDeletecommandEnabled = false;
                            IsModifycommandEnabled = false;
                            SelectedInstitutionInstruction.AUDFlag = "D";
                            SelectedInstitutionInstruction.IsInstructionActive = false;
                            GenerateParentInstructionDeleteRequest(SelectedInstitutionInstruction);
                        }
                        else
                        {
                            MessageBox.Show("Delete pending quantity from pending order window,timeslice window or other terminal quantity to zero against instruction " + SelectedInstitutionInstruction.SplitInstructionID.ToString(), "Warning Message", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                    else
                        CommonFunctions.InactiveInstructionValidation(SelectedInstitutionInstruction.SplitInstructionID);
                }
                else
                {
                    CommonFunctions.InactiveInstructionValidation(SelectedInstitutionInstruction.SplitInstructionID);
                    return;
                }
            }
            else
            {
                string ErrorMsg = "Kindly select anyone instruction";
                MessageBox.Show(ErrorMsg, "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                propertyNameAndValueText1 = "No instruction selected";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, 0, 0);
            }
        }

        /// <summary>
        /// Copies the selected row into a parent instruction model marked deleted with AUDFlag "D",
        /// deleting the whole remaining quantity: pending 250 gives PendingQuantity "250" and
        /// DeletedQuantity 250, with no split deleted quantity. User and dealer come from the
        /// login, and the model is published to MemoryManager before the parent processor, created
        /// on first use, sends it with action "D".
        /// </summary>
        public void GenerateParentInstructionDeleteRequest(MainInstructionModel selectedParentInstruction)
        {
            localDummyParentInstructionModel = new Model.Institution.ParentInstructionModel();
            localDummyParentInstructionModel.ParentInstructionID = selectedParentInstruction.ParentInstructionID;
            localDummyParentInstructionModel.ScripCode = selectedParentInstruction.ScripCode;
            localDummyParentInstructionModel.ScripID = selectedParentInstruction.ScripID;
            localDummyParentInstructionModel.Quantity = selectedParentInstruction.Quantity;
            localDummyParentInstructionModel.PendingQuantity = Convert.ToString(selectedParentInstruction.PendingQuantity);
            localDummyParentInstructionModel.TradedQuantity = selectedParentInstruction.TradedQuantity;
            localDummyParentInstructionModel.DeletedQuantity = Convert.ToInt64(selectedParentInstruction.PendingQuantity);
            localDummyParentInstructionModel.SplitDeletedQuantity = 0;
            localDummyParentInstructionModel.Price = string.Format("{0:0.00}", selectedParentInstruction.Price);
            localDummyParentInstructionModel.PriceCondition = selectedParentInstruction.PriceCondition;
            localDummyParentInstructionModel.ConditionPrice = string.Format("{0:0.00}", selectedParentInstruction.ConditionPrice);
            localDummyParentInstructionModel.Account = selectedParentInstruction.Scheme;
            localDummyParentInstructionModel.BuyOrSell = selectedParentInstruction.BuyOrSell;
            localDummyParentInstructionModel.IsDeleted = true;
            localDummyParentInstructionModel.Remarks = selectedParentInstruction.Instruction;
            localDummyParentInstructionModel.UserId = UtilityLoginDetails.GETInstance.InstId;
            localDummyParentInstructionModel.DealerId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
            localDummyParentInstructionModel.InitiateFrom = 0;  //0 for Instruction
            localDummyParentInstructionModel.AUDFlag = "D";
            localDummyParentInstructionModel.CreatedMemberBy = selectedParentInstruction.CreatedMemberBy;
            localDummyParentInstructionModel.CreatedTraderBy = selectedParentInstruction.CreatedTraderBy;
            localDummyParentInstructionModel.UpdatedMemberBy = selectedParentInstruction.UpdatedMemberBy;
            localDummyParentInstructionModel.UpdatedTraderBy = selectedParentInstruction.UpdatedTraderBy;
            localDummyParentInstructionModel.FundManagerId = selectedParentInstruction.FundManagerId;
            localDummyParentInstructionModel.InstMember = selectedParentInstruction.InstMember;
            localDummyParentInstructionModel.InstTrader = selectedParentInstruction.InstTrader;

            localDummyParentInstructionModel.BoltMember = selectedParentInstruction.BoltMember;
            localDummyParentInstructionModel.BoltTrader = selectedParentInstruction.BoltTrader;

            MemoryManager.DummyParentInstructionModel = localDummyParentInstructionModel;
            if (EInstituteParentInstructionProcessor == null)
            {
                EInstituteParentInstructionProcessor = new INSTAuthenticationProcessor();
            }
            EInstituteParentInstructionProcessor.ProcessInstitueParentInstructionRequest(localDummyParentInstructionModel, "D", true);
        }

        /// <summary>
        /// Split-level delete: marks MemoryManager's dummy split model and UtilityINST.SplitAUD
        /// with "D", then turns the selected row itself into an accepted, deleted, inactive entry
        /// flagged online before the split processor sends that same object.
        /// </summary>
        public void GenerateDeleteRequest()
        {
            if (SelectedInstitutionInstruction != null)
            {
                MemoryManager.DummySplitInstructionModel = new MainInstructionModel();
                MemoryManager.DummySplitInstructionModel.AUDFlag = "D";
                MemoryManager.DummySplitInstructionModel.SplitInstructionID = SelectedInstitutionInstruction.SplitInstructionID;
                UtilityINST.SplitAUD = "D";
                SelectedInstitutionInstruction.AUDFlag = "D";
                SelectedInstitutionInstruction.IsOnlineUMS = "Y";
                SelectedInstitutionInstruction.RequestType = CommonFunctions.GetAUDDetails(SelectedInstitutionInstruction.AUDFlag);
                SelectedInstitutionInstruction.InstructionStatus = InstructionStatus.Accepted;
                SelectedInstitutionInstruction.InstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.Accepted);
                SelectedInstitutionInstruction.NewInstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.Accepted);
                SelectedInstitutionInstruction.IsDeleted = true;
                SelectedInstitutionInstruction.IsInstructionActive = false;
                if (EInstituteSplitInstructionProcessor == null)
                {
                    EInstituteSplitInstructionProcessor = new INSTAuthenticationProcessor();
                }
                EInstituteSplitInstructionProcessor.ProcessInstitueSplitInstructionRequest(SelectedInstitutionInstruction);
            }
        }
        #endregion

        #region Other Terminal Screen

        /// <summary>
        /// Opens or reuses the other terminal window for the selected instruction, refusing when
        /// slicing is running for it, when its status is Rejected or R, or when it is not in
        /// InstructionMemory. Before the instruction is passed on, its position flag is refreshed
        /// whenever an other terminal position exists for it.
        /// </summary>
        private void OpenOtherTerminalScreen()
        {
            if (SelectedInstitutionInstruction != null)
            {
                if (UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted && SelectedInstitutionInstruction.SplitInstructionID == OrderSlicingViewModel.GetInstance.SelectedInstructionIdentifier)
                {
                    CommonFunctions.IsOrderSlicingRunningMessage();
                    return;
                }

                if (SelectedInstitutionInstruction.InstructionStatus == InstructionStatus.Rejected)
                {
                    string ErrorMsg = "Other Terminal entry is not allowed on a rejected instruction.";
                    MessageBox.Show(ErrorMsg, "Alert", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                if (SelectedInstitutionInstruction.InstructionStatus == InstructionStatus.R)
                {
                    string ErrorMsg = "Other Terminal entry is not allowed on a recalled instruction.";
                    MessageBox.Show(ErrorMsg, "Alert", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                // Position keys are the split ID, an underscore and the numeric value of
                // MarketIndex.Primary, so split 501 gives "501_" followed by that number.
                string key = SelectedInstitutionInstruction.SplitInstructionID.ToString() + "_" + (int)MarketIndex.Primary;
                if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SelectedInstitutionInstruction.SplitInstructionID))
                {
                    var otherTerminalWindow = Application.Current.Windows.OfType<View.OtherTerminal.OtherTerminal>().FirstOrDefault();
                    if (otherTerminalWindow != null)
                    {
                        // When a position exists, IsOTPositionAvailable becomes true unless
                        // OTMktVolumel equals MainWindowVM.BLANKVALUE, and is set on both the
                        // other terminal memory entry and the selected row.
                        if (MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(key))
                        {
                            if (SelectedInstitutionInstruction.OTMktVolumel == MainWindowVM.BLANKVALUE)
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].IsOTPositionAvailable = false;
                                SelectedInstitutionInstruction.IsOTPositionAvailable = false;
                            }
                            else
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].IsOTPositionAvailable = true;
                                SelectedInstitutionInstruction.IsOTPositionAvailable = true;
                            }
                        }
                        otherTerminalWindow.Owner = Application.Current.MainWindow;
                        ((OtherTerminalVM)otherTerminalWindow.DataContext).PassToOtherTerminal(SelectedInstitutionInstruction);
                        otherTerminalWindow.Show();
                        otherTerminalWindow.Focus();
                    }
                    else
                    {
                        if (MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(key))
                        {
                            if (SelectedInstitutionInstruction.OTMktVolumel == MainWindowVM.BLANKVALUE)
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].IsOTPositionAvailable = false;
                                SelectedInstitutionInstruction.IsOTPositionAvailable = false;
                            }
                            else
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].IsOTPositionAvailable = true;
                                SelectedInstitutionInstruction.IsOTPositionAvailable = true;
                            }
                        }
                        otherTerminalWindow = new View.OtherTerminal.OtherTerminal();
                        ((OtherTerminalVM)otherTerminalWindow.DataContext).PassToOtherTerminal(SelectedInstitutionInstruction);
                        otherTerminalWindow.Owner = Application.Current.MainWindow;
                        otherTerminalWindow.Activate();
                        otherTerminalWindow.Show();
                    }
                    CommonFunctions.AddInWindowsDict(otherTerminalWindow);
                }
                else
                {
                    MessageBox.Show("This instruction is not present in Instruction List.", "Alert", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            else
            {
                string ErrorMsg = "Please Select Instruction to Open Other Terminal.";
                MessageBox.Show(ErrorMsg, "Alert !", MessageBoxButton.OK, MessageBoxImage.Hand);
                propertyNameAndValueText1 = "No instruction selected";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, 0, 0);
            }
        }
        #endregion

        /// <summary>
        /// Requires a selection, then opens the release window only if the instruction is in memory
        /// with TransmittedQty above 0, prefilling the release quantity with the whole transmitted
        /// quantity. If ReleaseTransmittedViewModel.GetInstance is null, nothing follows after the
        /// error text is cleared.
        /// </summary>
        public void OpenTransmittedWindow(int splitInstructionID)
        {
            if (SelectedInstitutionInstruction != null)
            {
                ReleaseTransmittedViewModel.ErrorMessage = "";

                if (ReleaseTransmittedViewModel.GetInstance != null)
                {
                    if (splitInstructionID > 0 && MainWindowVM.GetInstance.InstructionMemory.ContainsKey(splitInstructionID) &&
                        MainWindowVM.GetInstance.InstructionMemory[splitInstructionID].TransmittedQty > 0)
                    {
                        ReleaseTransmittedViewModel.GetInstance.SplitInstId = splitInstructionID;
                        ReleaseTransmittedViewModel.GetInstance.ReleaseQty = MainWindowVM.GetInstance.InstructionMemory[splitInstructionID].TransmittedQty.ToString();
                        MainWindowVM.GetInstance.TransmittedWindow();
                    }
                    else
                    {
                        string ErrorMsg = "No transmitted quantity left to release";
                        MessageBox.Show(ErrorMsg, "Alert !", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        propertyNameAndValueText1 = "Select instruction";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, 0, 0);
                    }
                }
            }
            else
            {
                string ErrorMsg = "Please Select Instruction to Release";
                MessageBox.Show(ErrorMsg, "Alert !", MessageBoxButton.OK, MessageBoxImage.Hand);
                propertyNameAndValueText1 = "Select instruction";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, 0, 0);
            }
        }

        /// <summary>
        /// Requires the instruction to have an entry in OtherTerminalInstructionMemory; the
        /// position window is then opened or reused, the position flag refreshed as in
        /// OpenOtherTerminalScreen, and the split ID passed to its view model.
        /// </summary>
        private void OpenOtherTerminalPositionScreen()
        {
            if (SelectedInstitutionInstruction != null)
            {
                string key = SelectedInstitutionInstruction.SplitInstructionID.ToString() + "_" + (int)MarketIndex.Primary;
                if (UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted && SelectedInstitutionInstruction.SplitInstructionID == OrderSlicingViewModel.GetInstance.SelectedInstructionIdentifier)
                {
                    CommonFunctions.IsOrderSlicingRunningMessage();
                    return;
                }

                if (!(MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(SelectedInstitutionInstruction.SplitInstructionID)))
                {

                    string ErrorMsg = string.Format("Selected instruction {0} is not having other terminal orders.", SelectedInstitutionInstruction.SplitInstructionID);
                    MessageBox.Show(ErrorMsg, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    propertyNameAndValueText1 = "Instruction ID : " + SelectedInstitutionInstruction.SplitInstructionID;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, SelectedInstitutionInstruction.ParentInstructionID, SelectedInstitutionInstruction.SplitInstructionID);
                    return;
                }
                else
                {
                    var windowOtherTerminalPosition = Application.Current.Windows.OfType<View.OtherTerminal.OtherTerminalPosition>().FirstOrDefault();
                    if (windowOtherTerminalPosition != null)
                    {
                        windowOtherTerminalPosition.Owner = Application.Current.MainWindow;
                        if (MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(key))
                        {
                            if (SelectedInstitutionInstruction.OTMktVolumel == MainWindowVM.BLANKVALUE)
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].IsOTPositionAvailable = false;
                                SelectedInstitutionInstruction.IsOTPositionAvailable = false;
                            }
                            else
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].IsOTPositionAvailable = true;
                                SelectedInstitutionInstruction.IsOTPositionAvailable = true;
                            }
                        }
                        ((OtherTerminalPositionVM)windowOtherTerminalPosition.DataContext).PassToOtherTerminal(SelectedInstitutionInstruction.SplitInstructionID);
                        windowOtherTerminalPosition.Show();
                        windowOtherTerminalPosition.Focus();
                    }
                    else
                    {
                        windowOtherTerminalPosition = new View.OtherTerminal.OtherTerminalPosition();
                        if (MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(key))
                        {
                            if (SelectedInstitutionInstruction.OTMktVolumel == MainWindowVM.BLANKVALUE)
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].IsOTPositionAvailable = false;
                                SelectedInstitutionInstruction.IsOTPositionAvailable = false;
                            }
                            else
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].IsOTPositionAvailable = true;
                                SelectedInstitutionInstruction.IsOTPositionAvailable = true;
                            }
                        }
                        ((OtherTerminalPositionVM)windowOtherTerminalPosition.DataContext).PassToOtherTerminal(SelectedInstitutionInstruction.SplitInstructionID);
                        windowOtherTerminalPosition.Owner = Application.Current.MainWindow;
                        CommonFunctions.GetWindowsLocation(windowOtherTerminalPosition);
                        windowOtherTerminalPosition.Activate();
                        windowOtherTerminalPosition.Show();
                    }
                    CommonFunctions.RemoveFromWindowsDict(windowOtherTerminalPosition?.Name);
                    CommonFunctions.AddInWindowsDict(windowOtherTerminalPosition);
                }
            }
            else
            {
                string ErrorMsg = "Please Select Instruction to Open Other Terminal Postion.";
                MessageBox.Show(ErrorMsg, "Alert !", MessageBoxButton.OK, MessageBoxImage.Hand);
                propertyNameAndValueText1 = "No instruction selected";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, 0, 0);
            }
        }

        /// <summary>
        /// e carries the exchange requested by the view. A scrip blocked for the user stops here
        /// without a message; then slicing, active state and pending quantity are checked. An open
        /// fast order entry window is closed and the mode set to normal. An already open normal
        /// window gets the instruction's side and exchange before it is shown; a new one is shown
        /// and registered first and receives the instruction afterwards.
        /// </summary>
        private void NormalOrderEntry(object e)
        {
            if (SelectedInstitutionInstruction != null)
            {
                long scripCode = Convert.ToInt64(SelectedInstitutionInstruction.ScripCode);
                if (CommonFunctions.GetStatusForScripBlockByUser(scripCode, 1))
                {
                    return;
                }
            }
            if (SelectedInstitutionInstruction != null)
            {
                if (UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted && SelectedInstitutionInstruction.SplitInstructionID == OrderSlicingViewModel.GetInstance.SelectedInstructionIdentifier)
                {
                    CommonFunctions.IsOrderSlicingRunningMessage();
                    return;
                }

                if (SelectedInstitutionInstruction.IsInstructionActive)
                {
                    if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SelectedInstitutionInstruction.SplitInstructionID))
                    {
                        if (MainWindowVM.GetInstance.InstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].PendingQuantity == 0)
                        {
                            string ErrorMsg = "No quantity left to place new order(s).";
                            MessageBox.Show(ErrorMsg, "Alert !", MessageBoxButton.OK, MessageBoxImage.Hand);
                            propertyNameAndValueText1 = "Quantity : " + MainWindowVM.GetInstance.InstructionMemory[SelectedInstitutionInstruction.SplitInstructionID].PendingQuantity;
                            CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, SelectedInstitutionInstruction.ParentInstructionID, SelectedInstitutionInstruction.SplitInstructionID);
                            return;
                        }

                    }

                    // The mode is compared case-insensitively, and this switch makes the next
                    // check true, so fast mode continues straight into the normal window path.
                    if (Global.UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToLower() == Enumerations.OrderEntryWindow.Fast.ToString().ToLower())
                    {
                        Global.UtilityOrderDetails.GETInstance.CurrentOrderEntry = Enumerations.OrderEntryWindow.Normal.ToString();
                        FastOrderEntryVM.GetInstance.CloseWindowOnEsc();
                    }
                    if (Global.UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToLower() == Enumerations.OrderEntryWindow.Normal.ToString().ToLower())
                    {
                        var windowInstructionList = Application.Current.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault();
                        var windowOrderEntry = Application.Current.Windows.OfType<View.Order.NormalOrderEntry>().FirstOrDefault();
                        if (windowOrderEntry != null)
                        {
                            ((NormalOrderEntryVM)windowOrderEntry.DataContext).NormalOrderEntryType = e.ToString();
                            if (SelectedInstitutionInstruction.BuyOrSell == "S")
                            {
                                if (windowOrderEntry.WindowState == System.Windows.WindowState.Minimized) windowOrderEntry.WindowState = System.Windows.WindowState.Normal;
                                // BuySellWindow runs only when the window's colour string differs
                                // from the one for that side, so a window already on the right
                                // side is not switched again.
                                if (((NormalOrderEntryVM)windowOrderEntry.DataContext).WindowColour != "#FFB3A7") ((NormalOrderEntryVM)windowOrderEntry.DataContext).BuySellWindow("SELL");
                                //SELL
                            }
                            if (SelectedInstitutionInstruction.BuyOrSell == "B")
                            {
                                if (windowOrderEntry.WindowState == System.Windows.WindowState.Minimized) windowOrderEntry.WindowState = System.Windows.WindowState.Normal;
                                if (((NormalOrderEntryVM)windowOrderEntry.DataContext).WindowColour != "#89C4F4") ((NormalOrderEntryVM)windowOrderEntry.DataContext).BuySellWindow("BUY");
                                //BUY
                            }
                            // For NSE a BOW login is required; the NSE code is the scrip's own
                            // code for an NSE scrip, else the mapping from the ZALVITRO code,
                            // where "-1" means no NSE listing and the entry stops.
                            if (e.ToString() == Enumerations.Exchange.NSE.ToString())
                            {
                                if (!UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                                {
                                    MessageBox.Show("You are not logged into BOW.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    return;
                                }
                                string exchangeSymbol = CommonFunctions.GetExchangeFromScripcode(Convert.ToInt64(SelectedInstitutionInstruction.ScripCode));
                                if (exchangeSymbol == Enumerations.Exchange.NSE.ToString().ToUpper())
                                {
                                    SelectedInstitutionInstruction.NSEScripCode = SelectedInstitutionInstruction.ScripCode;
                                }
                                else
                                {
                                    SelectedInstitutionInstruction.NSEScripCode = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(SelectedInstitutionInstruction.ScripCode)).Item1.ToString();
                                }
                                if (SelectedInstitutionInstruction.NSEScripCode == "-1")
                                {
                                    MessageBox.Show("Scrip is not available in NSE.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    return;
                                }
                                ((NormalOrderEntryVM)windowOrderEntry.DataContext).PassByInstitutionInstructionViewOrder(SelectedInstitutionInstruction.NSEScripCode, SelectedInstitutionInstruction, Enumerations.Exchange.NSE.ToString());
                            }
                            else
                            {
                                ((NormalOrderEntryVM)windowOrderEntry.DataContext).PassByInstitutionInstructionViewOrder(SelectedInstitutionInstruction.ScripCode, SelectedInstitutionInstruction, Enumerations.Exchange.ZALVITRO.ToString());
                            }
                            windowOrderEntry.Focus();
                            windowOrderEntry.Owner = Application.Current.MainWindow;
                            windowOrderEntry.Show();
                            if (windowInstructionList != null)
                            {
                                CommonFunctions.RemoveFromWindowsDict(windowInstructionList?.Name);
                                CommonFunctions.AddInWindowsDict(windowInstructionList);
                            }
                            CommonFunctions.RemoveFromWindowsDict(windowOrderEntry?.Name);
                            CommonFunctions.AddInWindowsDict(windowOrderEntry);
                        }
                        else
                        {
                            windowOrderEntry = new View.Order.NormalOrderEntry();
                            windowOrderEntry.Owner = Application.Current.MainWindow;
                            ((NormalOrderEntryVM)windowOrderEntry.DataContext).NormalOrderEntryType = e.ToString();
                            if (SelectedInstitutionInstruction.BuyOrSell == "S")
                            {
                                if (((NormalOrderEntryVM)windowOrderEntry.DataContext).WindowColour != "#FFB3A7") ((NormalOrderEntryVM)windowOrderEntry.DataContext).BuySellWindow("SELL");
                                //SELL
                            }
                            if (SelectedInstitutionInstruction.BuyOrSell == "B")
                            {
                                if (((NormalOrderEntryVM)windowOrderEntry.DataContext).WindowColour != "#89C4F4") ((NormalOrderEntryVM)windowOrderEntry.DataContext).BuySellWindow("BUY");
                                //BUY
                            }
                            windowOrderEntry.Activate();
                            windowOrderEntry.Show();
                            if (windowInstructionList != null)
                            {
                                CommonFunctions.RemoveFromWindowsDict(windowInstructionList?.Name);
                                CommonFunctions.AddInWindowsDict(windowInstructionList);
                            }
                            CommonFunctions.RemoveFromWindowsDict(windowOrderEntry?.Name);
                            CommonFunctions.AddInWindowsDict(windowOrderEntry);
                            // A newly opened window maps NSEScripCode the same way as an
                            // already open window before passing it on.
                            if (e.ToString() == Enumerations.Exchange.NSE.ToString())
                            {
                                // The new window has already been shown and registered when this
                                // check runs, so without a BOW login it stays open without
                                // receiving the instruction.
                                if (!UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                                {
                                    MessageBox.Show("You are not logged into BOW.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    return;
                                }
                                string exchangeSymbol = CommonFunctions.GetExchangeFromScripcode(Convert.ToInt64(SelectedInstitutionInstruction.ScripCode));
                                if (exchangeSymbol == Enumerations.Exchange.NSE.ToString().ToUpper())
                                {
                                    SelectedInstitutionInstruction.NSEScripCode = SelectedInstitutionInstruction.ScripCode;
                                }
                                else
                                {
                                    SelectedInstitutionInstruction.NSEScripCode = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(SelectedInstitutionInstruction.ScripCode)).Item1.ToString();
                                }
                                if (SelectedInstitutionInstruction.NSEScripCode == "-1")
                                {
                                    MessageBox.Show("Scrip is not available in NSE.");
                                }
                                else
                                {
                                    ((NormalOrderEntryVM)windowOrderEntry.DataContext).PassByInstitutionInstructionViewOrder(SelectedInstitutionInstruction.NSEScripCode, SelectedInstitutionInstruction, Enumerations.Exchange.NSE.ToString());
                                }
                            }
                            else
                            {
                                ((NormalOrderEntryVM)windowOrderEntry.DataContext).PassByInstitutionInstructionViewOrder(SelectedInstitutionInstruction.ScripCode, SelectedInstitutionInstruction, Enumerations.Exchange.ZALVITRO.ToString());
                            }
                        }
                    }
                }
                else
                {
                    CommonFunctions.InactiveInstructionValidation(SelectedInstitutionInstruction.SplitInstructionID);
                }
            }
            else
            {
                string ErrorMsg = "Please Select Instruction to Submit";
                MessageBox.Show(ErrorMsg, "Alert !", MessageBoxButton.OK, MessageBoxImage.Hand);
                propertyNameAndValueText1 = "Select instruction";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMsg, 0, 0);
            }
        }

        /// <summary>
        /// Without a selection opens the plain chat; with one, the chat view model gets the split
        /// ID and the user whose UserMemberId equals the row's InstMemberDealer, or null if none,
        /// before opening.
        /// </summary>
        private void OpenChatWindow()
        {
            if (SelectedInstitutionInstruction == null)
            {
                MainWindowVM.GetInstance.ChatWindow();
            }
            else
            {
                if (ChatWindowVM.GetInstance != null)
                {
                    ChatWindowVM.GetInstance.SplitTraderInstructionId = SelectedInstitutionInstruction.SplitInstructionID;
                    if (SelectedInstitutionInstruction != null)
                    {
                        var member = ChatWindowVM.UsersList.Where(x => x.UserMemberId == SelectedInstitutionInstruction.InstMemberDealer).FirstOrDefault();
                        ChatWindowVM.GetInstance.SelectedUser = member;
                    }
                    MainWindowVM.GetInstance.ChatWindow();
                }
            }
        }

        /// <summary>
        /// Dummy commands act on the selected row with quantities typed into TradeQuantity and
        /// OrderedQuantity; both handlers reset their quantity to 0 afterwards.
        /// </summary>
        public RelayCommand DummyTradeCommand
        {
            get { return _dummyTradeCommand ?? (_dummyTradeCommand = new RelayCommand(e => DummyTrade())); }
        }

        public RelayCommand DummyOrderCommand
        {
            get { return _dummyOrderCommand ?? (_dummyOrderCommand = new RelayCommand(e => DummyOrder())); }
        }

        RelayCommand _dummyTradeCommand;
        RelayCommand _dummyOrderCommand;

        /// <summary>
        /// Raised by DummyTrade with the added quantity and split ID after the row is updated;
        /// being static, its handlers see trades from any instance.
        /// </summary>
        public static Action<long, int> OnTradeReceive;


        long _tradeQuantity;
        public long TradeQuantity
        {
            get { return _tradeQuantity; }
            set
            {
                _tradeQuantity = value;
                NotifyPropertyChanged("TradeQuantity");
            }
        }

        long _orderedQuantity;
        public long OrderedQuantity
        {
            get { return _orderedQuantity; }
            set
            {
                _orderedQuantity = value;
                NotifyPropertyChanged("OrderedQuantity");
            }
        }

        /// <summary>
        /// Adds TradeQuantity to the traded quantity of the instruction in InstructionMemory and
        /// sets its status: traded equal to Quantity gives FE, anything above 0 gives PE. With
        /// Quantity "1000" and 600 traded, 400 makes it FE and 100 makes it PE at 700. The same
        /// object is written back to memory and to the row's list position, then OnTradeReceive
        /// fires. For a fully traded row or a quantity of 0 or less only the reset happens.
        /// </summary>
        private void DummyTrade()
        {
            if (SelectedInstitutionInstruction != null && Convert.ToInt64(SelectedInstitutionInstruction.Quantity) != SelectedInstitutionInstruction.TradedQuantity)
            {
                if (TradeQuantity > 0)
                {
                    if (InstitutionInstructionList != null && InstitutionInstructionList.Any(x => x.SplitInstructionID == SelectedInstitutionInstruction.SplitInstructionID))
                    {
                        int index = InstitutionInstructionList.IndexOf((from x in InstitutionInstructionList where x.SplitInstructionID == SelectedInstitutionInstruction.SplitInstructionID select x).FirstOrDefault());
                        MainInstructionModel targetedInstruction = null;
                        MainWindowVM.GetInstance.InstructionMemory.TryGetValue(SelectedInstitutionInstruction.SplitInstructionID, out targetedInstruction);
                        if (targetedInstruction != null)
                        {
                            targetedInstruction.TradedQuantity = targetedInstruction.TradedQuantity + TradeQuantity;
                            if (Convert.ToInt64(targetedInstruction.Quantity) == targetedInstruction.TradedQuantity)
                            {
                                targetedInstruction.InstructionStatus = InstructionStatus.FE;
                                targetedInstruction.InstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.FE);
                                targetedInstruction.NewInstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.FE);
                            }
                            else if (targetedInstruction.TradedQuantity > 0)
                            {
                                targetedInstruction.InstructionStatus = InstructionStatus.PE;
                                targetedInstruction.InstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.PE);
                                targetedInstruction.NewInstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.PE);
                            }
                        }
                        MainWindowVM.GetInstance.InstructionMemory[targetedInstruction.SplitInstructionID] = targetedInstruction;
                        InstitutionInstructionList[index] = targetedInstruction;
                        if (OnTradeReceive != null)
                        {
                            OnTradeReceive(TradeQuantity, targetedInstruction.SplitInstructionID);
                        }
                    }
                }
            }
            TradeQuantity = 0;
        }

        /// <summary>
        /// Sets the pending quantity of the instruction in InstructionMemory to OrderedQuantity,
        /// replacing the old value rather than adding to it, and writes it back to memory and the
        /// list position.
        /// </summary>
        private void DummyOrder()
        {
            if (SelectedInstitutionInstruction != null && Convert.ToInt64(SelectedInstitutionInstruction.Quantity) != SelectedInstitutionInstruction.TradedQuantity)
            {
                if (OrderedQuantity > 0)
                {
                    int index = InstitutionInstructionList.IndexOf((from x in InstitutionInstructionList where x.SplitInstructionID == SelectedInstitutionInstruction.SplitInstructionID select x).FirstOrDefault());
                    MainInstructionModel targetedInstruction = null;
                    MainWindowVM.GetInstance.InstructionMemory.TryGetValue(SelectedInstitutionInstruction.SplitInstructionID, out targetedInstruction);
                    if (targetedInstruction != null)
                    {
                        targetedInstruction.PendingQuantity = OrderedQuantity;
                    }
                    MainWindowVM.GetInstance.InstructionMemory[targetedInstruction.SplitInstructionID] = targetedInstruction;
                    InstitutionInstructionList[index] = targetedInstruction;
                }
            }
            OrderedQuantity = 0;
        }

        #region Export in CSV

        /// <summary>
        /// Writes every row of the collection, including rows hidden by the filter, to a file the
        /// user picks, starting in CurrentDirectory\User, which is created if missing. The file is
        /// overwritten and written as UTF-8 with the same 36-column layout as the instruction log.
        /// IO errors get a file-in-use message, other errors a general one, and the writer is
        /// closed either way.
        /// </summary>
        private void ExportDatainCSVFile()
        {
            if (InstitutionInstructionList.Count == 0)
            {
                MessageBox.Show("No Orders to Save", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            StreamWriter sw = null;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // GetDirectoryName of ".../User/" returns ".../User" itself, because the trailing
            // slash makes User the directory part.
            saveFileDialog.InitialDirectory = System.IO.Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "User" + "/"))));
            if (!Directory.Exists(saveFileDialog.InitialDirectory))
                Directory.CreateDirectory(saveFileDialog.InitialDirectory);
            saveFileDialog.DefaultExt = ".csv";
            saveFileDialog.Filter = "CSV Files (.csv)|*.csv";
            bool? result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    sw = new StreamWriter(saveFileDialog.FileName, false, Encoding.UTF8);
                    sw.Write(" Institution Short Name,Script ID, Status, Action, InstMember - Dealer ID, Instruction ID, Scheme, B/S,Execute Exchange, Quantity, Balance Qty, Exchange Pending Qty,Other Terminal Qty, Traded Qty, Avg Price, Price Condition, Deleted Qty,Disc.Qty %, Remark, Start Time, End Time, Time, Duration[In Min.], Interval[In Min.],MaxVolume %, Price, Retention, Inst Type, Script Code,Pend. To Submit Slice Qty, CreatedBy Member, CreatedBy User, UpdatedBy Member,UpdatedBy User, Fund Manager,RejectionReason ");
                    sw.Write(sw.NewLine);
                    foreach (MainInstructionModel item in InstitutionInstructionList)
                    {
                        sw.Write(item.InstShortName + "," + item.ScripID + "," + item.NewInstructionStatusDescription + "," + item.RequestType + "," + item.InstMemberDealer + "," + item.SplitInstructionID + "," + item.Scheme + "," + item.BuyOrSell + ","
                            + item.ExecuteExchange + "," + item.Quantity + "," + item.PendingQuantity + "," + item.ExchangeQuantity + "," + item.OtherTerminalQuantity + "," + item.TradedQuantity + "," + item.AvgPriceInString + "," + item.PriceCondition + "," + item.DeletedQuantity + "," + item.DisclosedQuantity + ","
                            + item.Instruction + "," + item.StartTime + "," + item.EndTime + "," + item.LastUpdateInDateTimeFormat + "," + item.Duration + "," + item.Interval + "," + item.MaxVolume + "," + item.Price + "," + item.Retention + "," + item.InstructionType + "," + item.ScripCode + "," + item.PendingToSubmitQuantity + "," + item.DisplayCreatedMemberBy + "," + item.DisplayCreatedTraderBy + "," + item.DisplayUpdatedMemberBy + "," + item.DisplayUpdatedTraderBy + "," + item.FundManagerName + "," + item.RejectionReason);
                        sw.Write(sw.NewLine);
                    }
                    MessageBox.Show("Instructions Saved in file :" + saveFileDialog.FileName, " Success Message",
                               MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                catch (System.IO.IOException ee)
                {
                    ExceptionUtility.LogError(ee);
                    MessageBox.Show("The File is being used by another process. Close the file and try again.", " Error",
               MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                catch (Exception g)
                {
                    ExceptionUtility.LogError(g);
                    MessageBox.Show("Error in Exporting data in CSV Format", " Error",
              MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Appends one record for the instruction to today's transmitted quantity file under
        /// CurrentDirectory\User\INST, creating the folder if missing. The name joins MemberId,
        /// TraderId, the BOW user ID and the date as ddMMyyyy, e.g. member 12, trader 3 and BOW
        /// user b give "12_3-b_" followed by the date and "-TransmittedQuantity".
        /// </summary>
        public static void WriteBinaryTransmittedFile(MainInstructionModel mainInstructions)
        {
            if (mainInstructions != null)
            {
                string filePath = string.Empty;
                string todaysDate = UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("ddMMyyyy");
                string currentPath = Directory.GetCurrentDirectory();
                string userDirectory = currentPath + @"\User\INST\";
                string binaryFileName = UtilityLoginDetails.GETInstance.MemberId.ToString() + "_" + UtilityLoginDetails.GETInstance.TraderId.ToString() + "-" + MainWindowVM.GetInstance.BOWuserid + "_" + todaysDate +
                    "-TransmittedQuantity";
                filePath = Path.Combine(userDirectory, binaryFileName);
                var exists = File.Exists(filePath);
                CreateDirectoryIfNotExist(filePath);
                WriteToBinaryFile(filePath, mainInstructions);
            }
        }

        /// <summary>
        /// Reads today's file as fixed 58-byte records: 16 bytes date text, 4 split ID, 8 quantity,
        /// 8 pending, 8 transmitted, 6 request type text, 4 member and 4 trader, in the order
        /// WriteTradeDetails writes them. Each record replaces any earlier one for the same split
        /// ID, so the last wins; the transmitted quantities are then copied onto instructions
        /// present in InstructionMemory. A short last record makes BitConverter throw, which is
        /// logged and skips the copy step. Without a file nothing changes.
        /// </summary>
        public static void ReadBinaryTransmittedFile()
        {
            BinaryReader binaryReader = null;
            try
            {
                string filePath = string.Empty;
                string todaysDate = UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("ddMMyyyy");
                string currentPath = Directory.GetCurrentDirectory();
                string userDirectory = currentPath + @"\User\INST\";
                string binaryFileName = UtilityLoginDetails.GETInstance.MemberId.ToString() + "_" + UtilityLoginDetails.GETInstance.TraderId.ToString() + "-" + MainWindowVM.GetInstance.BOWuserid + "_" + todaysDate +
                    "-TransmittedQuantity";

                filePath = Path.Combine(userDirectory,binaryFileName);
                var exists = File.Exists(filePath);

                if (exists)
                {
                    FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    binaryReader = new BinaryReader(fs);

                    while (binaryReader.BaseStream.Position != binaryReader.BaseStream.Length)
                    {
                        MainInstructionModel instruction = new MainInstructionModel();

                        // Text fields are zero-padded when written, so the NUL characters are
                        // stripped on read.
                        instruction.OrderDate = Encoding.ASCII.GetString(binaryReader.ReadBytes(16), 0, 16).Replace("\0", string.Empty);
                        instruction.SplitInstructionID = BitConverter.ToInt32(binaryReader.ReadBytes(4), 0);
                        instruction.Quantity = BitConverter.ToInt64(binaryReader.ReadBytes(8), 0).ToString();
                        instruction.PendingQuantity = BitConverter.ToInt64(binaryReader.ReadBytes(8), 0);
                        instruction.TransmittedQty = BitConverter.ToInt64(binaryReader.ReadBytes(8), 0);
                        instruction.RequestType = Encoding.ASCII.GetString(binaryReader.ReadBytes(6), 0, 6).Replace("\0", string.Empty);
                        instruction.BoltMember = BitConverter.ToInt32(binaryReader.ReadBytes(4), 0);
                        instruction.BoltTrader = BitConverter.ToInt32(binaryReader.ReadBytes(4), 0);

                        if (!MainWindowVM.GetInstance.TempTransmittedQtyInstructionMemory.ContainsKey(Convert.ToInt32(instruction.SplitInstructionID)))
                        {
                            MainWindowVM.GetInstance.TempTransmittedQtyInstructionMemory.Add(Convert.ToInt32(instruction.SplitInstructionID), instruction);
                        }
                        else
                        {
                            MainWindowVM.GetInstance.TempTransmittedQtyInstructionMemory[Convert.ToInt32(instruction.SplitInstructionID)] = instruction;
                        }

                    }

                    foreach (KeyValuePair<int, MainInstructionModel> instructionVal in MainWindowVM.GetInstance.TempTransmittedQtyInstructionMemory.ToList())
                    {
                        if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(Convert.ToInt32(instructionVal.Key)))
                        {
                            MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(instructionVal.Key)].TransmittedQty = instructionVal.Value.TransmittedQty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                if (binaryReader != null)
                {
                    // Closing the reader also closes the file stream it wraps.
                    binaryReader.Close();
                }
            }
        }
        /// <summary>
        /// Posts one "INST-PD" message per instruction in memory with transmitted quantity above 0,
        /// giving split ID, scrip ID and quantity.
        /// </summary>
        public static void PersonalDownloadTransmittedQty()
        {
            foreach (var t in MainWindowVM.GetInstance.InstructionMemory.Values.Where(c => c.TransmittedQty > 0))
            {
                string message = string.Format("Split Id : {0}, Scrip Id : {1}  Transmitted Qty : {2}", t.SplitInstructionID, MainWindowVM.GetInstance.InstructionMemory[t.SplitInstructionID].ScripID, MainWindowVM.GetInstance.InstructionMemory[t.SplitInstructionID].TransmittedQty);
                CommonMessagingWindowVM.ProcessMiscellaneousMessages(message, "INST-PD", "Black");
            }
        }


        /// <summary>
        /// Takes a file path and creates its parent folder when missing; errors are logged, not
        /// thrown.
        /// </summary>
        private static void CreateDirectoryIfNotExist(string binaryFileName)
        {
            try
            {
                string directoryname = Path.GetDirectoryName(binaryFileName);
                if (!Directory.Exists(directoryname))
                {
                    Directory.CreateDirectory(directoryname);
                }
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e);
            }
        }
        /// <summary>
        /// FileMode.Append creates the file when absent and adds each record at its end, so records
        /// accumulate over the day.
        /// </summary>
        private static void WriteToBinaryFile(string binaryFileName, MainInstructionModel mainInstructions)
        {
            using (FileStream fs = new FileStream(binaryFileName, FileMode.Append, FileAccess.Write))
            {
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    WriteTradeDetails(writer, mainInstructions);
                }
            }
        }
        /// <summary>
        /// Encodes one record into a byte list and writes it with a single call, so an error while
        /// encoding, such as an OrderDate that does not parse, writes nothing for that record.
        /// Numbers use BitConverter in the machine's byte order, matching
        /// ReadBinaryTransmittedFile. The writer is flushed and closed here, before the caller's
        /// using blocks dispose it again.
        /// </summary>
        private static void WriteTradeDetails(BinaryWriter writer, MainInstructionModel item)
        {
            try
            {
                List<byte> bytes = new List<byte>();
                #region Encoding

                // "ddMMyyyyhh:mm:ss" is exactly 16 characters and fills the date field. hh is the
                // 12-hour clock without AM/PM, so 14:05 and 02:05 are stored alike.
                string data = Convert.ToDateTime(item.OrderDate).ToString("ddMMyyyyhh:mm:ss");
                byte[] tempBytes = new byte[16];
                var length = data.Length > tempBytes.Length ? tempBytes.Length : data.Length;
                Encoding.ASCII.GetBytes(data, 0, length, tempBytes, 0);
                bytes.AddRange(tempBytes);
                bytes.AddRange(BitConverter.GetBytes(item.SplitInstructionID));

                bytes.AddRange(BitConverter.GetBytes(Convert.ToInt64(item.Quantity)));
                bytes.AddRange(BitConverter.GetBytes(item.PendingQuantity));
                bytes.AddRange(BitConverter.GetBytes(item.TransmittedQty));
                data = item.RequestType;
                // Request types are cut or zero-padded to 6 bytes, so "Update" fills the field and
                // "Add" is followed by three zero bytes.
                tempBytes = new byte[6];
                length = data.Length > tempBytes.Length ? tempBytes.Length : data.Length;
                Encoding.ASCII.GetBytes(data, 0, length, tempBytes, 0);
                bytes.AddRange(tempBytes);
                // The last two fields are the logged-in member and trader, not values from the
                // item; the reader loads them into BoltMember and BoltTrader.
                bytes.AddRange(BitConverter.GetBytes(UtilityLoginDetails.GETInstance.MemberId));
                bytes.AddRange(BitConverter.GetBytes(UtilityLoginDetails.GETInstance.TraderId));
                #endregion
                writer.Write(bytes.ToArray());
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e);
            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
        }
    }
}
#endregion
