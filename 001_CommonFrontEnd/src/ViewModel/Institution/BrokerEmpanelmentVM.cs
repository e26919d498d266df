/*
 * Drives a broker-empanelment screen. Candidate brokers come from MainWindowVM.TraderMemory. The
 * empanelled set lives in MainWindowVM.BrokerEmpanelmentMemory, keyed by InstId and broker id
 * joined as digits, and is shown through MappedBrokerList. Add, delete and checkbox edits only
 * mark entries with an AUDFlag of "A", "U" or "D". OnSubmit validates them, collects the flagged
 * entries into BrokerEmpList and calls ProcessBrokerEmpanelmentRequest, which builds one request
 * for INSTAuthenticationProcessor. CSV files, chosen in OnUpload or found by date in AutoUpload,
 * are parsed by ReadCSVFile into static success and error collections. Static flags carry state
 * between these calls, and the randomization setting changes the file rules and the button states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using System.Windows.Input;
using System.IO;
using System.Windows.Controls;
using System.Collections.Concurrent;
using System.Windows;
using CommonFrontEnd.Global;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using CommonFrontEnd.Model.ETIMessageStructure;

using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View.Institution;
using Renci.SshNet;
using Renci.SshNet.Sftp;
using CommonFrontEnd.Processor.Order;
using System.Linq;
using CommonFrontEnd.View;
using CommonFrontEnd.ViewModel.Order;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.ViewModel.Settings;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Shared through GetInstance, and most of its state is static. Flags, counters and parsed CSV
    /// rows set by one call are still present when the next command, window or instance reads them.
    /// Methods here touch WPF windows and bound collections directly, so they must run on the UI
    /// thread.
    /// </summary>
    public class BrokerEmpanelmentVM : BaseViewModel
    {
        /// <summary>
        /// Rows from the last ReadCSVFile run that passed every check. ReadCSVFile clears it at the
        /// start and returns this same object, so callers copy it with ToList before the next parse
        /// empties it. Unlike ErrorCollection, replacing it raises no change notification.
        /// </summary>
        private static ObservableCollection<BrokerEmpanelmentModel> _SuccessCollection = new ObservableCollection<BrokerEmpanelmentModel>();
        public static ObservableCollection<BrokerEmpanelmentModel> SuccessCollection { get => _SuccessCollection; set => _SuccessCollection = value; }

        /// <summary>
        /// Holds one entry per CSV row that failed or drew a DealerID warning, and each line of an
        /// entry starts with the row's data index. When it is non-empty, OnUpload and AutoUpload
        /// write the error file, OnUpload does not archive the input file, and a manual parse opens
        /// the error window.
        /// </summary>
        private static ObservableCollection<string> _ErrorCollection = new ObservableCollection<string>();
        public static ObservableCollection<string> ErrorCollection { get => _ErrorCollection; set { _ErrorCollection = value; NotifyStaticPropertyChanged("ErrorCollection"); } }


        public static int ManualUploadSubmitCount;
        public string winName = string.Empty;
        public int index = 0;
        /// <summary>
        /// Last BrokerEmpanelmentView found among the open windows, refreshed by the constructor
        /// and by RefreshListForSelectedMember. The selection setters read grid indexes from it and
        /// skip that step when no such window is open.
        /// </summary>
        static public BrokerEmpanelmentView Brokerempanelment = null;
        public static CommonFrontEnd.View.Order.BatchOrder batch = null;
        /// <summary>
        /// Submission tallies; OnSubmit resets all three to 0 before each submission.
        /// </summary>
        public int totalSubmittedRequest = 0;
        public int totalSuccessfulRequest = 0;
        public int totalUnsuccessfulRequest = 0;
        public int dgIndex = 0;
        private List<int> actualMappedList = null;
        /// <summary>
        /// Guards against overlapping submissions: OnSubmit refuses to start while it is true, and
        /// Escape leaves the window open. Within this class it is cleared on a validation failure,
        /// an empty submission, an exception, a declined upload, or when
        /// ProcessBrokerEmpanelmentRequest finds nothing to send.
        /// </summary>
        public static bool isProcessing = false;
        INSTAuthenticationProcessor EInstituteBrokerEmpanelmentProcessor = null;
        /// <summary>
        /// Index into BrokerEmpList of the entry that ProcessBrokerEmpanelmentRequest sends.
        /// OnSubmit resets it to 0 and this class never advances it, so each call sends the entry
        /// at whatever index it holds.
        /// </summary>
        public int counter = 0;
        /// <summary>
        /// Folder of the last manually chosen file. It is static, so the open dialog starts there
        /// for every instance during the session.
        /// </summary>
        public static string previousPath = string.Empty;
        DealerTraderModel DealerTraderModel = new DealerTraderModel();
        List<DealerTraderModel> _SelectedAvailableBrokerList = new List<DealerTraderModel>();
        ObservableCollection<BrokerEmpanelmentModel> _SelectedBrokerList = new ObservableCollection<BrokerEmpanelmentModel>();
        /// <summary>
        /// Working AUDFlag letter: SelectBroker sets it to "A" and UnSelectBroker sets it to "D"
        /// before stamping entries.
        /// </summary>
        string AUD = string.Empty;
        /// <summary>
        /// Per-row flags of ReadCSVFile. SebiRegError, ExchgError and ShortNameError are reset at
        /// the start of each row, and together they decide whether that row's DealerID is checked
        /// and whether its warnings are recorded.
        /// </summary>
        public static bool SebiRegError = false;
        public static bool ExchgError = false;
        public static bool ShortNameError = false;
        public static bool InternalIDerror = false;
        public static bool StatusError = false;
        public static bool BkrTypeError = false;
        public static bool ValueLimitError = false;
        /// <summary>
        /// Counts errors that apply only in randomization mode (exchange and rank) over a whole
        /// parse, and is reset when ReadCSVFile starts. Any non-zero value makes OnUpload and
        /// AutoUpload reject the file in that mode.
        /// </summary>
        public static int RandomizationErrorCount = 0;
        /// <summary>
        /// Set once an uploaded file is accepted. While it is true, ProcessBrokerEmpanelmentRequest
        /// sends the file-level "R" request instead of a broker entry, and LoadEmpaneledBrokers
        /// keeps flagged entries without restoring backup values. Escape and a declined upload
        /// clear it.
        /// </summary>
        public static bool IsFileUploaded = false;
        /// <summary>
        /// Selects the "F" request in ProcessBrokerEmpanelmentRequest. That branch is reached only
        /// when no file is uploaded and BrokerEmpList is empty.
        /// </summary>
        public static bool MarkFileUploadStatus = false;
        /// <summary>
        /// When true, OnSubmit skips the value-limit check and clears MappedBrokerList before
        /// sending. The broker request then carries ValueLimit -1 together with the entry's
        /// DealerID and Rank. Escape resets it.
        /// </summary>
        public static bool FileUploadSubmitStatus = false;
        public static bool AutoUploadSubmitStatus = false;
        public static bool ManualUploadSubmitStatus = false;
        /// <summary>
        /// Raised by any error check on the current CSV row. ReadCSVFile lowers it again before the
        /// row ends, so it is false after a parse that runs to the end; OnUpload and AutoUpload
        /// still test it.
        /// </summary>
        public static bool skiptoErrorWindow = false;
        public static int countSebi = 0;
        public static int TotalErrorCount = 0;
        public static int ErrorCount = 0;
        public static bool TempFlag = false;
        bool _IsDataGridReadOnly = true;
        public static bool RandomizationUpload = false;
        public static string manualFileName = string.Empty;
        public static int dgIndexForMappedTrader = 0;
        public static int dgIndexForAvailableTrader = 0;
        /// <summary>
        /// Entries from BrokerEmpanelmentMemory whose AUDFlag is non-empty, rebuilt by OnSubmit on
        /// every submission. ProcessBrokerEmpanelmentRequest reads the entry at counter from this
        /// list.
        /// </summary>
        public static List<BrokerEmpanelmentModel> BrokerEmpList = new List<BrokerEmpanelmentModel>();
        bool _AddEnabled = true;
        bool _IsSubmitEnabled = true;
        bool _DeleteEnabled = true;
        bool _UploadEnabled = true;

        #region constants
        /// <summary>
        /// Upper-case texts that user and file input are compared against after ToUpper. BOTH and
        /// XXX correspond to exchange indexes 2 and 3, which GetActualSelectedExchange and
        /// GetSelectedExchangeFromPD translate in both directions.
        /// </summary>
        public const string BOTH_ZALVITRO_NSE = "BOTH";
        public const string NSE = "NSE";
        public const string ACTIVE = "ACTIVE";
        public const string SUSPENDED = "SUSPENDED";
        public const string INST = "INST";
        public const string NONINST = "NONINST";
        public const string xxx = "XXX";
        public static int Exceptioncode = 500;
        public static BrokerEmpanelmentVM _getinstance;
        #endregion

        #region Public Properties And Constructor
        /// <summary>
        /// Creates the shared instance on first access and returns that instance afterwards. The
        /// constructor is public, so other instances can exist, but the static fields are common to
        /// all of them.
        /// </summary>
        public static BrokerEmpanelmentVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new BrokerEmpanelmentVM();
                }
                return _getinstance;
            }
        }

        /// <summary>
        /// Initialize must run first: LoadBrokers does nothing unless BrokerList exists, and
        /// LoadEmpaneledBrokers appends to MappedBrokerList. The view lookup comes last and leaves
        /// Brokerempanelment null if no BrokerEmpanelmentView window is open yet.
        /// </summary>
        public BrokerEmpanelmentVM()
        {
            this.Initialize();
            ViewSuccessCollection = new List<BrokerEmpanelmentModel>();
            LoadBrokers();
            LoadEmpaneledBrokers();
            Brokerempanelment = Application.Current?.Windows.OfType<BrokerEmpanelmentView>().FirstOrDefault();
        }
        #endregion


        #region commands

        /// <summary>
        /// Each command property builds its RelayCommand on first read and reuses it afterwards.
        /// None of the handlers uses the command parameter.
        /// </summary>
        private RelayCommand _MapBrokerCommand;

        public RelayCommand MapBrokerCommand
        {
            get
            {
                return _MapBrokerCommand ??
                    (_MapBrokerCommand = new RelayCommand(obj =>
                    {
                        SelectBroker();
                    }));
            }
        }




        private RelayCommand _UnSelectBrokerCommand;

        public RelayCommand UnSelectBrokerCommand
        {
            get
            {
                return _UnSelectBrokerCommand ??
                    (_UnSelectBrokerCommand = new RelayCommand(obj =>
                    {
                        UnSelectBroker();
                    }));
            }
        }


        private RelayCommand _SubmitCommand;

        public RelayCommand SubmitCommand
        {
            get
            {
                return _SubmitCommand ??
                    (_SubmitCommand = new RelayCommand(obj =>
                    {
                        OnSubmit();
                    }));
            }
        }

        private RelayCommand _UploadCommand;

        public RelayCommand UploadCommand
        {
            get
            {
                return _UploadCommand ??
                    (_UploadCommand = new RelayCommand(obj =>
                    {
                        OnUpload();
                    }));
            }
        }

        private RelayCommand _CloseWindowsOnEscape;

        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape ??
                    (_CloseWindowsOnEscape = new RelayCommand(e =>
                    {
                        CloseWindowsOnEscape_Click(e);
                    }));
            }
        }

        /// <summary>
        /// While a submission is in progress, Escape does nothing. Otherwise it re-enables every
        /// button and clears the upload flags so the next upload starts fresh. It then returns
        /// focus to the owner window and hides the view instead of closing it, so this view model
        /// keeps its lists for the next time the window is shown.
        /// </summary>
        private void CloseWindowsOnEscape_Click(object e)
        {
            if (isProcessing)
            {
            }
            else
            {
                EnableButtonsOnSubmit();
                EnableButtonsOnUpload();
                FileUploadSubmitStatus = false;
                IsFileUploaded = false;

                CommonFrontEnd.View.Institution.BrokerEmpanelmentView currentWindow = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.BrokerEmpanelmentView>().FirstOrDefault();


                CommonFunctions.SetWindowsLocation(currentWindow);
                if (currentWindow.Owner != null)
                {
                    currentWindow.Owner.IsEnabled = true;
                    currentWindow.Owner.Focus();
                    currentWindow.Owner.Activate();
                }

                CommonFunctions.RemoveFromWindowsDict(currentWindow?.Name);
                currentWindow?.Hide();

                MainWindowVM.FocusOnMainWindow();
            }
        }

        #endregion commands


        #region Variables
        ObservableCollection<DealerTraderModel> _AvailableBrokerList;
        ObservableCollection<BrokerEmpanelmentModel> _MappedBrokerList;

        List<string> _brokerList;
        string _errorMessage;
        string _SelectedBrokerHeader;

        DealerTraderModel _SelectedAvailableBroker;
        BrokerEmpanelmentModel _selectedBroker;

        List<BrokerEmpanelmentModel> _ViewSuccessCollection;
        string _SelectedBrokerFilter;

        bool _Isselected;
        int _RandomUploadCount;
        string _AvailableBrokersCount;
        #endregion Variables

        #region Properties

        /// <summary>
        /// Full list of brokers that can be empanelled. The grid may be showing a filtered query
        /// over this list instead, because RefreshListForSelectedMember assigns the grid's
        /// ItemsSource directly.
        /// </summary>
        public ObservableCollection<DealerTraderModel> AvailableBrokerList
        {
            get { return _AvailableBrokerList; }
            set
            {
                _AvailableBrokerList = value;
                NotifyPropertyChanged("AvailableBrokerList");
                if (AvailableBrokerList != null)
                {
                    int availableBrokerCount = AvailableBrokerList.Count;
                }
            }
        }

        /// <summary>
        /// Rows picked in the available-brokers grid, which SelectBroker empanels one by one.
        /// Assigning a new SelectedBrokerList empties this list.
        /// </summary>
        public List<DealerTraderModel> SelectedAvailableBrokerList
        {
            get { return _SelectedAvailableBrokerList; }
            set
            {
                _SelectedAvailableBrokerList = value;
                NotifyPropertyChanged("SelectedAvailableBrokerList");
            }
        }

        /// <summary>
        /// Besides storing the row, records the grid's selected index in dgIndex and in the static
        /// dgIndexForAvailableTrader. This happens only when a row is selected and the view is
        /// known; clearing the selection leaves both indexes unchanged.
        /// </summary>
        public DealerTraderModel SelectedAvailableBroker
        {
            get { return _SelectedAvailableBroker; }
            set
            {

                _SelectedAvailableBroker = value;
                if (SelectedAvailableBroker != null)
                {
                    if (Brokerempanelment != null)
                    {
                        dgIndex = Brokerempanelment.CustomDataGridAvailableBrokers.SelectedIndex;
                        dgIndexForAvailableTrader = dgIndex;
                    }
                }

                NotifyPropertyChanged("SelectedAvailableBroker");
            }
        }

        /// <summary>
        /// Rows picked in the mapped-brokers grid, which UnSelectBroker reads. Assigning a new
        /// collection also empties SelectedAvailableBrokerList, so any selection in the available
        /// grid is dropped.
        /// </summary>
        public ObservableCollection<BrokerEmpanelmentModel> SelectedBrokerList
        {
            get { return _SelectedBrokerList; }
            set
            {
                _SelectedBrokerList = value;
                NotifyPropertyChanged("SelectedBrokerList");
                SelectedAvailableBrokerList.Clear();
            }
        }

        public ObservableCollection<BrokerEmpanelmentModel> MappedBrokerList
        {
            get { return _MappedBrokerList; }
            set
            {
                _MappedBrokerList = value;
                NotifyPropertyChanged("MappedBrokerList");
            }
        }

        public List<string> BrokerList
        {
            get { return _brokerList; }
            set
            {
                _brokerList = value;
                NotifyPropertyChanged("BrokerList");
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                NotifyPropertyChanged("ErrorMessage");
            }
        }

        public string SelectedBrokerHeader
        {
            get { return _SelectedBrokerHeader; }
            set
            {
                _SelectedBrokerHeader = value;
                NotifyPropertyChanged("SelectedBrokerHeader");
            }
        }

        /// <summary>
        /// Works like SelectedAvailableBroker for the mapped grid, with the index going to dgIndex
        /// and dgIndexForMappedTrader. Both setters write the same dgIndex, so it holds the index
        /// from whichever grid was selected last.
        /// </summary>
        public BrokerEmpanelmentModel SelectedBroker
        {
            get { return _selectedBroker; }
            set
            {

                _selectedBroker = value;
                if (SelectedBroker != null)
                {
                    if (Brokerempanelment != null)
                    {
                        dgIndex = Brokerempanelment.CustomDataGridMappedBrokers.SelectedIndex;
                        dgIndexForMappedTrader = dgIndex;
                    }
                }

                NotifyPropertyChanged("SelectedBroker");
            }
        }

        /// <summary>
        /// Copy of the rows accepted by the last CSV parse, taken with ToList so that later parses
        /// do not change it. OnUpload checks its count in randomization mode, and AutoUpload
        /// reports its count in the success message.
        /// </summary>
        public List<BrokerEmpanelmentModel> ViewSuccessCollection
        {
            get { return _ViewSuccessCollection; }
            set
            {
                _ViewSuccessCollection = value;
                NotifyPropertyChanged("ViewSuccessCollection");
            }
        }

        /// <summary>
        /// Setting it filters the available grid again, and "All" shows every broker. LoadBrokers
        /// sets it to the first BrokerList entry, which is "All".
        /// </summary>
        public string SelectedBrokerFilter//USED FOR SEARCHING AVAILABLETRADERS
        {
            get { return _SelectedBrokerFilter; }
            set
            {
                _SelectedBrokerFilter = value;
                NotifyPropertyChanged("SelectedBrokerFilter");
                OnSelectedMemberNameChanged();
            }
        }
        public bool IsDataGridReadOnly
        {
            get { return _IsDataGridReadOnly; }
            set
            {
                _IsDataGridReadOnly = value;
                NotifyPropertyChanged("IsDataGridReadOnly");
            }
        }

        public bool Isselected
        {
            get { return _Isselected; }
            set
            {
                _Isselected = value;
                NotifyPropertyChanged("Isselected");
            }
        }

        public int RandomUploadCount
        {
            get
            {
                return _RandomUploadCount;
            }
            set
            {
                _RandomUploadCount = value;
                NotifyPropertyChanged("RandomUploadCount");
            }
        }

        public string AvailableBrokersCount
        {
            get { return _AvailableBrokersCount; }
            set
            {
                _AvailableBrokersCount = value;
                NotifyPropertyChanged("AvailableBrokersCount");
            }
        }

        /// <summary>
        /// The Enable/Disable helpers switch the four button flags together. In randomization mode
        /// several paths turn Add and Delete off while leaving Submit and Upload on.
        /// </summary>
        public bool AddEnabled
        {
            get { return _AddEnabled; }
            set
            {
                _AddEnabled = value;
                NotifyPropertyChanged("AddEnabled");
            }
        }

        public bool IsSubmitEnabled
        {
            get { return _IsSubmitEnabled; }
            set
            {
                _IsSubmitEnabled = value;
                NotifyPropertyChanged("IsSubmitEnabled");
            }
        }

        public bool DeleteEnabled
        {
            get { return _DeleteEnabled; }
            set
            {
                _DeleteEnabled = value;
                NotifyPropertyChanged("DeleteEnabled");
            }
        }

        public bool UploadEnabled
        {
            get { return _UploadEnabled; }
            set
            {
                _UploadEnabled = value;
                NotifyPropertyChanged("UploadEnabled");
            }
        }

        #endregion Properties

        #region Functions
        /// <summary>
        /// Gives every list a fresh empty instance. Change notifications fire for the three bound
        /// properties, while actualMappedList is private.
        /// </summary>
        private void Initialize()
        {
            AvailableBrokerList = new ObservableCollection<DealerTraderModel>();
            MappedBrokerList = new ObservableCollection<BrokerEmpanelmentModel>();
            actualMappedList = new List<int>();
            BrokerList = new List<string>();
        }

        /// <summary>
        /// Filters the available brokers by institute-name prefix and hands the result straight to
        /// the grid. "All" becomes the empty string, which every name starts with, so the full list
        /// shows. StartsWith here is case-sensitive. The query is lazy, so the grid enumerates
        /// AvailableBrokerList as it stands when it reads the items.
        /// </summary>
        private void RefreshListForSelectedMember(string searchText)
        {
            searchText = searchText == "All" ? string.Empty : searchText;
            Brokerempanelment = Application.Current?.Windows.OfType<BrokerEmpanelmentView>().FirstOrDefault();
            // For example, with the names "Alpha Securities" and "Beta Capital", the filter "Al"
            // keeps only the first name and "al" keeps neither.
            var _availableTraders = AvailableBrokerList.Select(AvailableTrader => new { AvailableTrader, memberName = AvailableTrader.InstituteName }).Where(a => a.memberName.StartsWith(searchText)).Select(a => a.AvailableTrader);//Code for Institution Members Search
            if (Brokerempanelment != null)
            {
                Brokerempanelment.CustomDataGridAvailableBrokers.ItemsSource = _availableTraders;
            }
        }

        private void OnSelectedMemberNameChanged()
        {
            RefreshListForSelectedMember(SelectedBrokerFilter);
        }

        /// <summary>
        /// Rebuilds the available list and the name filter from TraderMemory. Only entries with
        /// DealerTraderId 0 are offered, one per UserMemberId, and each new institute name is added
        /// to BrokerList after the leading "All". If TraderMemory is empty, AvailableBrokerList
        /// stays empty, BrokerList keeps its old entries and the count header is not updated.
        /// </summary>
        public void LoadBrokers()
        {
            AvailableBrokerList = new ObservableCollection<DealerTraderModel>();
            if (BrokerList != null && AvailableBrokerList != null && MainWindowVM.GetInstance.TraderMemory != null)
            {
                if (MainWindowVM.GetInstance.TraderMemory.Any())
                {

                    AvailableBrokerList.Clear();
                    BrokerList.Clear();

                    BrokerList.Add("All");
                    foreach (var traderkey in MainWindowVM.GetInstance.TraderMemory)
                    {

                        DealerTraderModel traderModel = null;
                        // The lookup uses the key that was just enumerated, so it returns the same
                        // value as traderkey.Value.
                        MainWindowVM.GetInstance.TraderMemory.TryGetValue(traderkey.Key, out traderModel);
                        if (traderModel != null)
                        {
                            // The description is written for every trader read, including traders
                            // that are not offered below. The Active status code gives "Active"
                            // and any other code gives "Suspended".
                            traderModel.UserStatusDescription = traderModel.UserStatus == (short)UserStatus.Active ?
                            UserStatus.Active.ToString() :
                            UserStatus.Suspended.ToString();
                            // DealerTraderId 0 marks the same entries that ReadCSVFile accepts as
                            // broker admins, and all other traders are skipped. Two entries with
                            // the same UserMemberId produce one row, taken from the first entry
                            // seen.
                            if (traderModel.DealerTraderId == 0)
                            {
                                var available = AvailableBrokerList.Where(x => x.UserMemberId == traderModel.UserMemberId).FirstOrDefault();
                                if (available == null)
                                    AvailableBrokerList.Add(traderModel);
                                if (!BrokerList.Any(x => x == traderModel.InstituteName))
                                {
                                    BrokerList.Add(traderModel.InstituteName);
                                }
                            }

                        }
                    }
                    SelectedBrokerFilter = BrokerList.FirstOrDefault();
                    // With three offered brokers the header reads "Available Brokers (3)".
                    AvailableBrokersCount = "Available Brokers (" + AvailableBrokerList.Count.ToString() + ")";
                }

            }
        }

        /// <summary>
        /// Manual CSV upload. It parses the chosen file, logs any errors and, after confirmation,
        /// replaces the empanelment with the file's contents through a file-level request. The
        /// steps run in this order: parse, write the error file, randomization check, confirmation,
        /// archive, send.
        /// </summary>
        public void OnUpload()
        {
            // Hides the dealer/trader and map-trader windows before anything on this screen
            // changes.
            HideImpactedScreen();
            // If an error window from an earlier upload is open, its list is redrawn from its
            // current items.
            BrokerEmpanelmentErrors empanelmentErrors = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.BrokerEmpanelmentErrors>().FirstOrDefault();
            if (empanelmentErrors != null)
            {
                if (empanelmentErrors.listBox.Items != null)
                {

                    empanelmentErrors.listBox.Items.Refresh();

                }

            }

            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            // Starts in the folder of the last upload. On the first upload previousPath is empty,
            // and the dialog picks its own starting folder.
            dlg.InitialDirectory = previousPath;
            dlg.Title = "Browse CSV Files";
            dlg.DefaultExt = "csv";
            dlg.FilterIndex = 1;
            dlg.CheckFileExists = true;
            dlg.Filter = "CSV files (*.csv,*.CSV)|*.csv;*.CSV";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Add, Delete and Submit are disabled as soon as a file is chosen, while Upload
                // itself stays enabled.
                DisableButtonsOnUpload();
                string filename = dlg.FileName;
                manualFileName = filename;
                previousPath = Path.GetDirectoryName(filename);
                string fileExtension = System.IO.Path.GetExtension(filename);
                // The dialog filter limits which files are listed, but a typed name can still
                // carry another extension. This check ignores case, so ".csv" and ".CSV" both
                // pass.
                if (!fileExtension.ToUpper().Equals(".CSV"))
                {
                    MessageBox.Show("Upload CSV File format", "Invalid File", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // ReadCSVFile returns the shared SuccessCollection, and ToList stores a separate
                // copy so the next parse does not change this list.
                if (ViewSuccessCollection == null)
                    ViewSuccessCollection = new List<BrokerEmpanelmentModel>();

                if (ViewSuccessCollection != null)
                {
                    ViewSuccessCollection.Clear();
                    ViewSuccessCollection = ReadCSVFile(filename).ToList();
                }
                // Errors and DealerID warnings alike are written to the log file before any
                // decision is made.
                if (ErrorCollection.Count > 0)
                    WriteErrorsToFile();
                #region Condition for Files using Randomisation
                // In randomization mode, a single exchange or rank error, or a file with no valid
                // rows, rejects the whole upload. Submit and Upload remain available for another
                // try, while Add and Delete stay off.
                if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                {
                    if (RandomizationErrorCount > 0 || ViewSuccessCollection.Count == 0)
                    {
                        MessageBox.Show("File Upload failed due to errors in file after Randomization is selected!", "Alert", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        AddEnabled = false;
                        DeleteEnabled = false;
                        IsSubmitEnabled = true;
                        UploadEnabled = true;
                        return;
                    }
                }
                #endregion

                // Reached only when at least one row is valid. A file whose rows all failed goes
                // to the last else, which only re-enables the buttons.
                if (ViewSuccessCollection != null && ViewSuccessCollection.Count > 0 && skiptoErrorWindow == false)
                {
                    MessageBoxResult result = MessageBox.Show("Mapped brokers from Broker Empanelment will be cleared on file upload.\nDo you want to continue?", "Alert", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    // Set before the answer is known, so it is true after either choice.
                    ManualUploadSubmitStatus = true;
                    if (result == MessageBoxResult.Yes)
                    {
                        AddEnabled = false;
                        DeleteEnabled = false;
                        // From here on, ProcessBrokerEmpanelmentRequest takes its file branch and
                        // sends the "R" request instead of broker entries.
                        IsFileUploaded = true;

                        #region Code for Archiving Read File after pressing YES
                        // The input file moves to the configured output folder only when the parse
                        // produced no errors or warnings; otherwise it stays where it is. A
                        // missing output folder skips the move. A failed move, for example when
                        // the target name already exists, is logged and the upload continues.
                        if (IsFileUploaded && ErrorCollection.Count == 0)
                        {
                            string inputfile = string.Empty;
                            string destinationinputfile = string.Empty;
                            string previouspath = Path.GetDirectoryName(filename);
                            string outputfilepath = INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath;
                            string path = previouspath + "\\";
                            string NewPath = outputfilepath + "\\";

                            string filenameWithoutPath = Path.GetFileName(filename);
                            inputfile = Path.Combine(path, filenameWithoutPath);
                            try
                            {
                                if (System.IO.Directory.Exists(outputfilepath))
                                {
                                    destinationinputfile = System.IO.Path.Combine(NewPath, filenameWithoutPath);
                                    if (File.Exists(inputfile))
                                    {
                                        File.Move(inputfile, destinationinputfile);
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                ExceptionUtility.LogError(ex, -1);
                            }

                        }
                        #endregion
                        ProcessBrokerEmpanelmentRequest();
                    }
                    else
                    {
                        // Declining the upload restores the buttons for the current mode and drops
                        // the uploaded state, while the parsed rows stay in ViewSuccessCollection.
                        isProcessing = false;
                        if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                        {
                            AddEnabled = false;
                            DeleteEnabled = false;
                            IsSubmitEnabled = true;
                            UploadEnabled = true;
                        }
                        else
                        {
                            EnableButtonsOnSubmit();
                            EnableButtonsOnUpload();
                        }
                        IsFileUploaded = false;
                    }
                }

                else
                {
                    // No valid rows, so every button, including Upload, is enabled again.
                    EnableButtonsOnSubmit();
                }
            }
        }



        /// <summary>
        /// Validates the mapped brokers and sends the pending changes. Ticked rows that are already
        /// empanelled become updates ("U"), and their edited values are copied into
        /// BrokerEmpanelmentMemory. Every row not marked for deletion must then pass the short-name
        /// and value-limit rules, and the first failure stops the submission. Finally every memory
        /// entry is normalized, and the flagged ones are collected into BrokerEmpList for
        /// ProcessBrokerEmpanelmentRequest.
        /// </summary>
        public void OnSubmit()
        {
            try
            {
                HideImpactedScreen();
                if (isProcessing == false)
                {
                    // Counters and the request list start from zero so that this submission does
                    // not mix with an earlier one.
                    ErrorMessage = string.Empty;
                    totalSubmittedRequest = 0;
                    totalSuccessfulRequest = 0;
                    totalUnsuccessfulRequest = 0;
                    counter = 0;
                    isProcessing = true;
                    BrokerEmpList.Clear();

                    // In randomization mode the buttons are left as they are during submission.
                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                    {
                        DisableButtonsOnSubmit();
                    }

                    int totalmappedcount = MappedBrokerList.Count;
                    int newlyempanelled = 0;

                    List<Object> emptyListObjects = new List<Object>();
                    for (int i = 0; i < totalmappedcount; i++)
                    {
                        // Only ticked rows with no flag yet, meaning empanelled rows unchanged
                        // since loading, are turned into updates. Rows already flagged "A" or "D"
                        // keep their flag.
                        if (MappedBrokerList[i].Isselected == true)
                        {
                            if (string.IsNullOrEmpty(MappedBrokerList[i].AUDFlag))
                            {
                                MappedBrokerList[i].AUDFlag = "U";
                                BrokerEmpanelmentModel brokerEmpanelMent = new BrokerEmpanelmentModel();
                                // The memory key is the institution id followed by the broker id,
                                // written as decimal digits. For example, InstId 12 and BrokerId
                                // 345 give the key 12345.
                                long key = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + MappedBrokerList[i].BrokerId.ToString());
                                if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                                {
                                    if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(key))
                                    {
                                        MainWindowVM.GetInstance.BrokerEmpanelmentMemory.TryGetValue(key, out brokerEmpanelMent);
                                    }
                                }

                                // If memory had no entry for the key, the new blank model receives
                                // the edited fields and is added to memory below.
                                if (brokerEmpanelMent != null)
                                {
                                    if (MappedBrokerList[i].AUDFlag == "U")
                                    {
                                        brokerEmpanelMent.AUDFlag = MappedBrokerList[i].AUDFlag;
                                        brokerEmpanelMent.BrokerEmpanelShortName = MappedBrokerList[i].BrokerEmpanelShortName;
                                        brokerEmpanelMent.ValueLimit = MappedBrokerList[i].ValueLimit;
                                        brokerEmpanelMent.Exchange = GetActualSelectedExchange(MappedBrokerList[i].selectedExchange);
                                        // Status selector index 0 means Active and any other index
                                        // means Suspended. For the broker type, index 0 means
                                        // NonInst and any other index means Inst.
                                        brokerEmpanelMent.EmpaneledBrokerStatus = MappedBrokerList[i].selectedStatus == 0 ? Convert.ToInt16(UserStatus.Active) : Convert.ToInt16(UserStatus.Suspended);
                                        brokerEmpanelMent.EmpaneledBrokerType = MappedBrokerList[i].selectedBrokerType == 0 ? Convert.ToInt16(BrokerType.NonInst) : Convert.ToInt16(BrokerType.Inst);
                                        // The display strings are chosen by comparing the stored
                                        // codes with 1. The selector indexes are then rebuilt from
                                        // those strings, so codes, strings and indexes agree.
                                        brokerEmpanelMent.strEmpaneledBrokerStatus = brokerEmpanelMent.EmpaneledBrokerStatus == 1 ? UserStatus.Active.ToString() : UserStatus.Suspended.ToString();
                                        brokerEmpanelMent.strEmpaneledBrokerType = brokerEmpanelMent.EmpaneledBrokerType == 1 ? BrokerType.Inst.ToString() : BrokerType.NonInst.ToString();
                                        brokerEmpanelMent.selectedExchange = GetSelectedExchangeFromPD(brokerEmpanelMent.Exchange);
                                        brokerEmpanelMent.selectedStatus = Convert.ToInt16(GetSelectedStatusForUpload(brokerEmpanelMent.strEmpaneledBrokerStatus));
                                        brokerEmpanelMent.selectedBrokerType = Convert.ToInt16(GetSelectedBrokerTypeForUpload(brokerEmpanelMent.strEmpaneledBrokerType));
                                    }
                                }
                                if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                                {

                                    if (!MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(key))
                                    {
                                        MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Add(key, brokerEmpanelMent);
                                    }
                                    else
                                    {
                                        MainWindowVM.GetInstance.BrokerEmpanelmentMemory[key] = brokerEmpanelMent;
                                    }
                                }
                            }
                        }
                    }



                    // Validation pass over every row not marked "D", unchanged rows included. On
                    // the first failure it shows the message, clears isProcessing, enables the
                    // buttons, turns that row's "U" back into an empty flag and returns without
                    // sending anything.
                    for (int i = 0; i < totalmappedcount; i++)
                    {
                        // AUDFlag must be non-null here. ToUpper on a null flag throws, and the
                        // catch below reports a system failure.
                        if (MappedBrokerList[i].AUDFlag.ToUpper() != "D")
                        {
                            if (!string.IsNullOrEmpty(MappedBrokerList[i].BrokerEmpanelShortName))
                            {
                                // A short name may be empty at this point, and only a non-empty
                                // one is checked. Spaces are tested first so that they get their
                                // own message.
                                int spacecount = MappedBrokerList[i].BrokerEmpanelShortName.Count(c => c == ' ');
                                if (spacecount > 0)
                                {
                                    ErrorMessage = "Invalid Short Name - Contains Space for " + MappedBrokerList[i].BrokerName;
                                    isProcessing = false;
                                    this.EnableButtonsOnSubmit();
                                    if (MappedBrokerList[i].AUDFlag == "U")
                                    {
                                        MappedBrokerList[i].AUDFlag = string.Empty;
                                    }
                                    return;
                                }

                            }
                            if (!string.IsNullOrEmpty(MappedBrokerList[i].BrokerEmpanelShortName))
                            {
                                // Anything outside the ASCII letters and digits is refused, for
                                // example "AB-12" or "ÄB12".
                                Regex r = new Regex("[^a-zA-Z0-9]");
                                if (r.IsMatch(MappedBrokerList[i].BrokerEmpanelShortName))
                                {
                                    ErrorMessage = "Special characters not allowed for shortname (" + MappedBrokerList[i].BrokerName + ")";
                                    isProcessing = false;
                                    this.EnableButtonsOnSubmit();
                                    if (MappedBrokerList[i].AUDFlag == "U")
                                    {
                                        MappedBrokerList[i].AUDFlag = string.Empty;
                                    }
                                    return;
                                }
                            }
                            // A limit of 0 or above 1000 is refused. SelectBroker gives new rows a
                            // limit of 0, so a newly mapped broker cannot be submitted until a
                            // limit is entered. Submissions that follow a file upload skip this
                            // check.
                            if ((MappedBrokerList[i].ValueLimit == 0 || MappedBrokerList[i].ValueLimit > 1000) && FileUploadSubmitStatus == false)
                            {
                                ErrorMessage = "Please enter the Value Limit in between 1 - 1000Cr for " + MappedBrokerList[i].BrokerName;
                                isProcessing = false;
                                this.EnableButtonsOnSubmit();
                                if (MappedBrokerList[i].AUDFlag == "U")
                                {
                                    MappedBrokerList[i].AUDFlag = string.Empty;
                                }
                                return;
                            }
                            string SearchShortName = MappedBrokerList[i].BrokerEmpanelShortName;

                            // Short names must be unique across the mapped rows. The comparison is
                            // case-sensitive, so "AB12" and "ab12" count as different, and empty
                            // names are not compared.
                            var shortnamecheckmapped = MappedBrokerList.Where(x => x.BrokerEmpanelShortName == SearchShortName).ToList();
                            if (shortnamecheckmapped != null && shortnamecheckmapped.Count > 1 && SearchShortName != string.Empty)
                            {
                                ErrorMessage = "Short Name must be unique";
                                isProcessing = false;
                                this.EnableButtonsOnSubmit();
                                if (MappedBrokerList[i].AUDFlag == "U")
                                {
                                    MappedBrokerList[i].AUDFlag = string.Empty;
                                }
                                return;
                            }

                            string check = MappedBrokerList[i].Isselected.ToString();

                            var count = MappedBrokerList.Where(x => x.AUDFlag == string.Empty).ToList();
                            if (count != null && shortnamecheckmapped.Count > 1 && SearchShortName != string.Empty)
                            {
                                ErrorMessage = "Short Name must be unique";
                                isProcessing = false;
                                this.EnableButtonsOnSubmit();
                                if (MappedBrokerList[i].AUDFlag == "U")
                                {
                                    MappedBrokerList[i].AUDFlag = string.Empty;
                                }
                                return;
                            }



                        }
                    }
                    BrokerEmpanelmentModel brokerEmpanelMent1 = new BrokerEmpanelmentModel();
                    // This pass runs over a ToList snapshot of the whole memory, so replacing
                    // entries inside the loop does not disturb the enumeration. Each lookup uses a
                    // key rebuilt from the entry's BrokerId.
                    foreach (var item in MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ToList())
                    {
                        long key = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + item.Value.BrokerId.ToString());
                        if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                        {
                            if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(key))
                            {
                                MainWindowVM.GetInstance.BrokerEmpanelmentMemory.TryGetValue(key, out brokerEmpanelMent1);
                            }
                        }
                        // The exchange text, status code and type code are recomputed from the
                        // selector indexes for every entry, whether it is flagged or not.
                        item.Value.Exchange = GetActualSelectedExchange(item.Value.selectedExchange);
                        item.Value.EmpaneledBrokerStatus = item.Value.selectedStatus == 0 ? Convert.ToInt16(UserStatus.Active) : Convert.ToInt16(UserStatus.Suspended);
                        item.Value.EmpaneledBrokerType = item.Value.selectedBrokerType == 0 ? Convert.ToInt16(BrokerType.NonInst) : Convert.ToInt16(BrokerType.Inst);

                        if (brokerEmpanelMent1 != null)
                        {
                            brokerEmpanelMent1.BrokerId = item.Value.BrokerId;
                            brokerEmpanelMent1.BrokerEmpanelShortName = item.Value.BrokerEmpanelShortName;
                            brokerEmpanelMent1.Exchange = item.Value.Exchange;
                            brokerEmpanelMent1.AUDFlag = item.Value.AUDFlag;
                            brokerEmpanelMent1.ValueLimit = item.Value.ValueLimit;
                            brokerEmpanelMent1.EmpaneledBrokerStatus = item.Value.EmpaneledBrokerStatus;
                            brokerEmpanelMent1.EmpaneledBrokerType = item.Value.EmpaneledBrokerType;
                            // Outside randomization mode, every entry's rank is forced to 0.
                            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                            {
                                brokerEmpanelMent1.Rank = 0;
                            }
                            if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                            {

                                if (!MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(key))
                                {
                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Add(key, brokerEmpanelMent1);
                                }
                                else
                                {
                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory[key] = brokerEmpanelMent1;
                                }
                            }
                            // Only entries with a non-empty flag, such as "A", "U" or "D", are
                            // queued. Unchanged entries are written back to memory but not sent.
                            if (!string.IsNullOrEmpty(brokerEmpanelMent1.AUDFlag))
                            {
                                BrokerEmpList.Add(brokerEmpanelMent1);
                            }
                        }
                    }
                    if (BrokerEmpList != null && BrokerEmpList.Count > 0)
                    {
                        // After a file upload, the on-screen list is cleared before sending.
                        if (FileUploadSubmitStatus == true)
                        {
                            MappedBrokerList.Clear();
                        }
                        ProcessBrokerEmpanelmentRequest();
                    }
                    else
                    {
                        isProcessing = false;
                        if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                        {
                            EnableButtonsOnSubmit();
                        }
                        // Nothing was queued. With no mapped rows at all, the user is asked to
                        // empanel brokers. If every mapped row is unflagged, for example four
                        // untouched rows, newlyempanelled equals the row count and the hint asks
                        // for the checkbox, since only ticked rows become updates.
                        if (BrokerEmpList.Count == 0 && MappedBrokerList.Count == 0)
                        {
                            ErrorMessage = "There are no records for submission, kindly empanel brokers";
                            return;
                        }
                        var check = MappedBrokerList.Where(x => string.IsNullOrEmpty(x.AUDFlag));
                        if (check != null)
                        {
                            newlyempanelled = check.Count();
                        }
                        if ((MappedBrokerList.Count != 0) && (MappedBrokerList.Count == newlyempanelled))
                        {
                            ErrorMessage = "Please click on checkbox for updating already empanelled brokers";
                        }
                    }
                }
                else
                {

                    // A second Submit during a running submission only shows this message.
                    ErrorMessage = string.Empty;
                    ErrorMessage = "Please wait !! Old Request is Still processing";
                }
            }
            catch (Exception ex)
            {
                // Any exception during submission unlocks the screen and reports a generic
                // failure. Flags already set on rows are left as they are.
                isProcessing = false;
                EnableButtonsOnSubmit();
                ExceptionUtility.LogError(ex, -1);
                ErrorMessage = "Error : System Failure while Submitting";
            }
        }

        /// <summary>
        /// Builds and sends one request per call, with this priority. An uploaded file sends a
        /// file-level "R" request that carries no broker data. Otherwise the BrokerEmpList entry at
        /// counter is sent. Otherwise, if MarkFileUploadStatus is set, an "F" request is sent. If
        /// none of these applies, the screen is unlocked. The processor is created on first use and
        /// reused.
        /// </summary>
        public void ProcessBrokerEmpanelmentRequest()
        {
            try
            {
                if (IsFileUploaded == true)
                {
                    EInstituteBrokerEmpanelmentRequest brokerEmpanelmentRequest = new EInstituteBrokerEmpanelmentRequest();
                    if (EInstituteBrokerEmpanelmentProcessor == null)
                    {
                        EInstituteBrokerEmpanelmentProcessor = new INSTAuthenticationProcessor();
                    }

                    // Target fields are -1 and the broker fields are empty or zero, so only the
                    // source institution and dealer identify this request.
                    brokerEmpanelmentRequest.TargetMember = -1;
                    brokerEmpanelmentRequest.TargetTrader = -1;
                    brokerEmpanelmentRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                    brokerEmpanelmentRequest.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                    brokerEmpanelmentRequest.RandomKey = 0;
                    brokerEmpanelmentRequest.BrokerID = 0;
                    brokerEmpanelmentRequest.BrokerEmpanelShortName = string.Empty;
                    brokerEmpanelmentRequest.Exchange = string.Empty;
                    brokerEmpanelmentRequest.AUDFlag = "R";
                    brokerEmpanelmentRequest.ValueLimit = 0;
                    brokerEmpanelmentRequest.EmpaneledBrokerStatus = -1;
                    brokerEmpanelmentRequest.EmpaneledBrokerType = -1;
                    brokerEmpanelmentRequest.Rank = 0;
                    EInstituteBrokerEmpanelmentProcessor.ProcessInstituteBrokerEmpanelmentRequest(brokerEmpanelmentRequest);
                }
                else
                if (BrokerEmpList != null && BrokerEmpList.Count > 0)
                {

                    // counter must be a valid index. An out-of-range value throws, and the catch
                    // unlocks the screen with a processing error.
                    int CounterValue = this.counter;
                    BrokerEmpanelmentModel brokerEmpanelmentModel = BrokerEmpList[CounterValue];
                    EInstituteBrokerEmpanelmentRequest brokerEmpanelmentRequest = new EInstituteBrokerEmpanelmentRequest();
                    if (EInstituteBrokerEmpanelmentProcessor == null)
                    {
                        EInstituteBrokerEmpanelmentProcessor = new INSTAuthenticationProcessor();
                    }

                    brokerEmpanelmentRequest.TargetMember = -1;
                    brokerEmpanelmentRequest.TargetTrader = -1;
                    brokerEmpanelmentRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                    brokerEmpanelmentRequest.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                    brokerEmpanelmentRequest.RandomKey = 0;
                    brokerEmpanelmentRequest.BrokerID = brokerEmpanelmentModel.BrokerId;
                    brokerEmpanelmentRequest.BrokerEmpanelShortName = brokerEmpanelmentModel.BrokerEmpanelShortName;
                    brokerEmpanelmentRequest.Exchange = brokerEmpanelmentModel.Exchange;
                    brokerEmpanelmentRequest.AUDFlag = brokerEmpanelmentModel.AUDFlag;
                    // Entries submitted from a file send ValueLimit -1 and keep the DealerID and
                    // Rank read from the file. Screen edits send their own limit with DealerID 0.
                    // In that case Rank is set to 0 only outside randomization mode and is
                    // otherwise not assigned here.
                    if (FileUploadSubmitStatus == true)
                    {
                        brokerEmpanelmentRequest.ValueLimit = -1;
                        brokerEmpanelmentRequest.DealerID = brokerEmpanelmentModel.DealerID;
                        brokerEmpanelmentRequest.Rank = brokerEmpanelmentModel.Rank;
                    }
                    else
                    {
                        brokerEmpanelmentRequest.ValueLimit = brokerEmpanelmentModel.ValueLimit;
                        brokerEmpanelmentRequest.DealerID = 0;
                        if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                        {
                            brokerEmpanelmentRequest.Rank = 0;
                        }
                    }
                    brokerEmpanelmentRequest.EmpaneledBrokerStatus = brokerEmpanelmentModel.EmpaneledBrokerStatus;
                    brokerEmpanelmentRequest.EmpaneledBrokerType = brokerEmpanelmentModel.EmpaneledBrokerType;
                    EInstituteBrokerEmpanelmentProcessor.ProcessInstituteBrokerEmpanelmentRequest(brokerEmpanelmentRequest);
                }
                else if (MarkFileUploadStatus == true)
                {
                    EInstituteBrokerEmpanelmentRequest brokerEmpanelmentRequestdummy = new EInstituteBrokerEmpanelmentRequest();
                    if (EInstituteBrokerEmpanelmentProcessor == null)
                    {
                        EInstituteBrokerEmpanelmentProcessor = new INSTAuthenticationProcessor();
                    }

                    // Unlike the other two requests, this one sets MessageTag to 70 and leaves
                    // Rank unassigned.
                    brokerEmpanelmentRequestdummy.MessageTag = 70;
                    brokerEmpanelmentRequestdummy.TargetMember = -1;
                    brokerEmpanelmentRequestdummy.TargetTrader = -1;
                    brokerEmpanelmentRequestdummy.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                    brokerEmpanelmentRequestdummy.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                    brokerEmpanelmentRequestdummy.RandomKey = 0;
                    brokerEmpanelmentRequestdummy.BrokerID = 0;
                    brokerEmpanelmentRequestdummy.BrokerEmpanelShortName = string.Empty;
                    brokerEmpanelmentRequestdummy.Exchange = string.Empty;
                    brokerEmpanelmentRequestdummy.AUDFlag = "F";
                    brokerEmpanelmentRequestdummy.ValueLimit = 0;
                    brokerEmpanelmentRequestdummy.EmpaneledBrokerStatus = -1;
                    brokerEmpanelmentRequestdummy.EmpaneledBrokerType = -1;
                    EInstituteBrokerEmpanelmentProcessor.ProcessInstituteBrokerEmpanelmentRequest(brokerEmpanelmentRequestdummy);
                }
                else
                {
                    // Nothing to send, so this branch unlocks the screen. It is the only path in
                    // this method that clears isProcessing without an exception.
                    isProcessing = false;
                    this.EnableButtonsOnSubmit();
                }
            }
            catch (Exception ex)
            {
                isProcessing = false;
                EnableButtonsOnSubmit();
                ExceptionUtility.LogError(ex, -1);
                ErrorMessage = "Error : System Failure while Processing Request";
            }

        }

        /// <summary>
        /// Adds the brokers picked in the available grid to the mapped list and to
        /// BrokerEmpanelmentMemory. Brokers already on the mapped list are counted and skipped. A
        /// broker found in memory with "D" (removed on screen but not yet submitted) is flagged "U"
        /// again, and every other broker becomes "A".
        /// </summary>
        private void SelectBroker()
        {
            HideImpactedScreen();
            if (SelectedAvailableBrokerList != null && SelectedAvailableBrokerList.Any())
            {
                AUD = "A";
                int alreadymapcount = 0;

                foreach (DealerTraderModel selectedAvailableTrader in SelectedAvailableBrokerList)
                {
                    // A fresh model is used when memory has no entry for the key, so every new
                    // broker has an object to fill.
                    BrokerEmpanelmentModel brokerEmpanelMent = new BrokerEmpanelmentModel();
                    if (MappedBrokerList.Any(x => x.BrokerId == selectedAvailableTrader.UserMemberId))
                    {
                        alreadymapcount++;
                    }
                    else
                    {
                        long key = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + selectedAvailableTrader.UserMemberId.ToString());
                        if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                        {
                            if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(key))
                            {
                                MainWindowVM.GetInstance.BrokerEmpanelmentMemory.TryGetValue(key, out brokerEmpanelMent);
                            }
                        }

                        if (brokerEmpanelMent != null)
                        {
                            if (brokerEmpanelMent.AUDFlag == "D")
                            {
                                brokerEmpanelMent.AUDFlag = "U";
                            }
                            else
                            {
                                brokerEmpanelMent.AUDFlag = AUD;
                            }
                            brokerEmpanelMent.InstUserId = UtilityLoginDetails.GETInstance.InstId;
                            brokerEmpanelMent.BrokerId = selectedAvailableTrader.UserMemberId;
                            brokerEmpanelMent.SebiRegNo = selectedAvailableTrader.SebiRegNo;
                            // Fields are reset to defaults: ZALVITRO, Active, NonInst, no short name,
                            // limit 0 and rank 0. The user must fill in the short name and limit
                            // before Submit passes validation.
                            brokerEmpanelMent.BrokerEmpanelShortName = string.Empty;
                            brokerEmpanelMent.Exchange = Exchange.ZALVITRO.ToString();
                            brokerEmpanelMent.selectedExchange = 0;
                            brokerEmpanelMent.selectedStatus = 0;
                            brokerEmpanelMent.selectedBrokerType = 0;
                            brokerEmpanelMent.ValueLimit = 0;
                            brokerEmpanelMent.BrokerName = selectedAvailableTrader.InstituteName;
                            brokerEmpanelMent.Isselected = false;
                            brokerEmpanelMent.Rank = 0;
                            if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                            {

                                if (!MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(key))
                                {
                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Add(key, brokerEmpanelMent);
                                }
                                else
                                {
                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory[key] = brokerEmpanelMent;
                                }
                            }
                            // The same object goes into memory and onto the list, so edits made in
                            // the grid change the memory entry too.
                            MappedBrokerList.Add(brokerEmpanelMent);

                        }
                    }
                }
                // The message depends on the counts. Picking 3 brokers of which 1 was already
                // mapped gives "Already Mapped:1 Newly Mapped:2" plus the submit reminder. Picking
                // 3 that were all mapped gives "Already Mapped:3 Newly Mapped:0". If none were
                // mapped, only the reminder is shown.
                int newlymapcount = SelectedAvailableBrokerList.Count - alreadymapcount;

                if (alreadymapcount > 0 && newlymapcount == 0)
                {
                    ErrorMessage = "Already Mapped:" + alreadymapcount.ToString() + " Newly Mapped:" + newlymapcount.ToString();
                }
                else if (newlymapcount > 0 && alreadymapcount != 0)
                {
                    ErrorMessage = "Already Mapped:" + alreadymapcount.ToString() + " Newly Mapped:" + newlymapcount.ToString() + "  Also, please submit if any new brokers are mapped";
                }
                else
                {
                    ErrorMessage = "Please click on submit for saving your changes";
                }
            }
            else
            {
                ErrorMessage = "No broker(s) selected.";
            }
        }

        /// <summary>
        /// Removes the rows picked in the mapped grid after the user confirms, and ticked rows
        /// cannot be removed. Entries never submitted ("A") disappear entirely. Entries already
        /// empanelled (no flag or "U") also leave the list but stay in memory flagged "D", so the
        /// next Submit sends their deletion.
        /// </summary>
        private void UnSelectBroker()
        {
            HideImpactedScreen();
            if (MappedBrokerList != null && MappedBrokerList.Count == 0)
            {
                ErrorMessage = "No empanelled brokers are present";
                return;
            }
            if (SelectedBrokerList != null && SelectedBrokerList.Count == 0)
            {
                ErrorMessage = "Please select a record from empanelled brokers";
                return;
            }
            if (SelectedBrokerList.Where(x => x.Isselected == true).Any())
            {
                ErrorMessage = "For deletion, please uncheck the checkbox for the selected items";
                return;
            }
            MessageBoxResult result = MessageBox.Show("De-empanelment of broker will result in removal of mapping.\nDo you want to continue?", "Alert", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            if (result == MessageBoxResult.Yes)
            {
                if (MappedBrokerList != null && MappedBrokerList.Any() && SelectedBrokerList != null && SelectedBrokerList.Any() && SelectedBrokerList.Count > 0)
                {
                    // Loops over a copy of the shared instance's selection, so removing rows
                    // during the loop does not change the collection being enumerated.
                    ObservableCollection<BrokerEmpanelmentModel> _SelectedBrokerList = new ObservableCollection<BrokerEmpanelmentModel>(GetInstance.SelectedBrokerList);
                    foreach (BrokerEmpanelmentModel selectedItem in _SelectedBrokerList)
                    {
                        BrokerEmpanelmentModel mappedTraderModel = MappedBrokerList.FirstOrDefault(x => x.BrokerId == selectedItem.BrokerId);
                        BrokerEmpanelmentModel brokerEmpanelMent = new BrokerEmpanelmentModel();
                        long key = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + mappedTraderModel.BrokerId.ToString());
                        if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                        {
                            if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(key))
                            {
                                MainWindowVM.GetInstance.BrokerEmpanelmentMemory.TryGetValue(key, out brokerEmpanelMent);
                            }
                        }
                        if (SelectedBrokerList.Count == 0)
                        {
                            ErrorMessage = "Please select a record from empanelled brokers";
                            return;
                        }

                        if (brokerEmpanelMent != null)
                        {
                            #region Remove MappedTrader From  MappedBrokerList
                            // Example: a loaded broker with an empty flag is removed from the list
                            // and from memory, and the next block puts it back into memory as "D".
                            // A broker added this session ("A") is removed from both, and nothing
                            // is sent for it.
                            if ((brokerEmpanelMent.AUDFlag == "A" || string.IsNullOrEmpty(brokerEmpanelMent.AUDFlag)) || brokerEmpanelMent.AUDFlag == "U")
                            {
                                MappedBrokerList.Remove(mappedTraderModel);
                                if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(key))
                                {
                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Remove(key);
                                }
                            }
                            #endregion RemoveMappedTraderFromMappedTraderList

                            if (string.IsNullOrEmpty(brokerEmpanelMent.AUDFlag) || brokerEmpanelMent.AUDFlag == "U")
                            {
                                if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                                {
                                    AUD = "D";
                                    brokerEmpanelMent.AUDFlag = AUD;
                                    if (!MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(key))
                                    {
                                        MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Add(key, brokerEmpanelMent);
                                    }
                                    else
                                    {
                                        MainWindowVM.GetInstance.BrokerEmpanelmentMemory[key] = brokerEmpanelMent;
                                    }
                                }
                            }
                        }
                    }

                    ErrorMessage = "Please click on submit for saving your changes";
                }
                else
                {
                    ErrorMessage = "Please select a record from empanelled brokers";
                }
            }

        }


        /// <summary>
        /// Maps a selector index to the exchange text: 0 is ZALVITRO, 1 is NSE, 2 is BOTH and 3 is XXX.
        /// Any other index falls back to ZALVITRO.
        /// </summary>
        private string GetActualSelectedExchange(int selectedExchange)
        {
            string Exchange = string.Empty;
            try
            {
                switch (selectedExchange)
                {
                    case (int)CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO:
                        Exchange = CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO.ToString();
                        break;
                    case (int)CommonFrontEnd.Common.Enumerations.Exchange.NSE:
                        Exchange = CommonFrontEnd.Common.Enumerations.Exchange.NSE.ToString();
                        break;
                    case 2:
                        Exchange = BOTH_ZALVITRO_NSE;
                        break;
                    case 3:
                        Exchange = xxx;
                        break;
                    default:
                        Exchange = CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO.ToString();
                        break;

                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return Exchange;
        }

        /// <summary>
        /// This is the inverse of GetActualSelectedExchange and is case-insensitive. Unknown text
        /// maps to 0 (ZALVITRO).
        /// </summary>
        public static int GetSelectedExchangeFromPD(string Exchange)
        {
            int ExchanegValue = 0;
            try
            {
                // A null Exchange makes ToUpper throw; the catch logs the exception and 0 is
                // returned.
                switch (Exchange.ToUpper())
                {
                    case "ZALVITRO":
                        ExchanegValue = 0;
                        break;
                    case NSE:
                        ExchanegValue = 1;
                        break;
                    case BOTH_ZALVITRO_NSE:
                        ExchanegValue = 2;
                        break;
                    case xxx:
                        ExchanegValue = 3;
                        break;
                    default:
                        ExchanegValue = 0;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return ExchanegValue;
        }

        /// <summary>
        /// Turns a stored status code into the status selector index: Active gives 0, Suspended
        /// gives 1, and any other code gives 0.
        /// </summary>
        public static short GetSelectedEmpaneledBrokerStatusFromPD(short status)
        {
            short StatusValue = 0;
            try
            {
                switch (status)
                {
                    case ((short)UserStatus.Active):
                        StatusValue = 0;
                        break;
                    case ((short)UserStatus.Suspended):
                        StatusValue = 1;
                        break;
                    default:
                        StatusValue = 0;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return StatusValue;
        }

        /// <summary>
        /// Turns a stored broker-type code into the type selector index: Inst gives 1, NonInst
        /// gives 0, and any other code gives 0.
        /// </summary>
        public static short GetSelectedEmpanledBrokerTypeFromPD(short brokerType)
        {
            short BrokerTypeValue = 0;
            try
            {
                switch (brokerType)
                {
                    case ((short)BrokerType.Inst):
                        BrokerTypeValue = 1;
                        break;
                    case ((short)BrokerType.NonInst):
                        BrokerTypeValue = 0;
                        break;
                    default:
                        BrokerTypeValue = 0;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return BrokerTypeValue;
        }
        /// <summary>
        /// Maps status text to the status selector index while ignoring case, so "Active" from
        /// UserStatus.ToString matches ACTIVE. Unknown text gives 0. Null text throws inside the
        /// try, is logged, and also gives 0.
        /// </summary>
        public static int GetSelectedStatusForUpload(string Status)
        {
            int StatusValue = 0;
            try
            {
                switch (Status.ToUpper())
                {
                    case ACTIVE:
                        StatusValue = 0;
                        break;
                    case SUSPENDED:
                        StatusValue = 1;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1);
            }
            return StatusValue;
        }

        /// <summary>
        /// Maps broker-type text to the type selector index while ignoring case, so "Inst" gives 1
        /// and "NonInst" gives 0. Unknown or null text gives 0, and the null case is logged.
        /// </summary>
        public static int GetSelectedBrokerTypeForUpload(string BrokerType)
        {
            int BrokerTypeValue = 0;
            try
            {
                switch (BrokerType.ToUpper())
                {
                    case INST:
                        BrokerTypeValue = 1;
                        break;
                    case NONINST:
                        BrokerTypeValue = 0;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return BrokerTypeValue;
        }


        /// <summary>
        /// Called by the constructor to fill MappedBrokerList from memory. Pending deletions ("D")
        /// are cancelled. Unflagged entries get selector indexes rebuilt from their stored strings
        /// and their short name and value limit restored from the backups, which discards
        /// unsubmitted edits. Entries still flagged "A" or "U" are dropped from memory, unless a
        /// file was uploaded, in which case every entry is shown as stored. The method appends to
        /// MappedBrokerList without clearing it.
        /// </summary>
        public void LoadEmpaneledBrokers()
        {
            try
            {
                if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                {
                    foreach (var item in MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ToList())
                    {
                        if (item.Value.AUDFlag == "D")
                        {
                            item.Value.AUDFlag = string.Empty;
                        }
                        if (string.IsNullOrEmpty(item.Value.AUDFlag) || IsFileUploaded == true)
                        {
                            int selectedExchange = GetSelectedExchangeFromPD(item.Value.Exchange);
                            item.Value.selectedExchange = selectedExchange;
                            short selectedStatus = Convert.ToInt16(GetSelectedStatusForUpload(item.Value.strEmpaneledBrokerStatus));
                            item.Value.selectedStatus = selectedStatus;
                            short selectedBrokerType = Convert.ToInt16(GetSelectedBrokerTypeForUpload(item.Value.strEmpaneledBrokerType));
                            item.Value.selectedBrokerType = selectedBrokerType;
                            if (item.Value.BrokerEmpanelShortName != item.Value.BackupShortName && IsFileUploaded == false)
                            {
                                item.Value.BrokerEmpanelShortName = item.Value.BackupShortName;
                            }
                            if (item.Value.ValueLimit != item.Value.BackupValueLimit && IsFileUploaded == false)
                            {
                                item.Value.ValueLimit = item.Value.BackupValueLimit;
                            }

                            // The memory entry itself goes onto the list, so grid edits change
                            // memory directly.
                            item.Value.Isselected = false;
                            MappedBrokerList.Add(item.Value);
                        }
                        else
                        {
                            // The key is rebuilt from BrokerId in the same way as elsewhere.
                            // Removing from the dictionary is possible here because the loop
                            // enumerates a ToList snapshot.
                            long key = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + item.Value.BrokerId.ToString());
                            MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Remove(key);
                        }
                    }
                    // The header counts memory after the removals, for example " Empaneled Broker
                    // Count (5)".
                    SelectedBrokerHeader = " Empaneled Broker Count (" + MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Count.ToString() + ")";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }

        }

        /// <summary>
        /// EnableButtonsOnSubmit and DisableButtonsOnSubmit switch all four buttons, while the
        /// Upload variants below leave UploadEnabled alone.
        /// </summary>
        public void EnableButtonsOnSubmit()
        {
            AddEnabled = true;
            UploadEnabled = true;
            DeleteEnabled = true;
            IsSubmitEnabled = true;
        }

        public void DisableButtonsOnSubmit()
        {
            AddEnabled = false;
            UploadEnabled = false;
            DeleteEnabled = false;
            IsSubmitEnabled = false;
        }

        public void EnableButtonsOnUpload()
        {
            IsSubmitEnabled = true;
            AddEnabled = true;
            DeleteEnabled = true;
        }

        public void DisableButtonsOnUpload()
        {
            IsSubmitEnabled = false;
            AddEnabled = false;
            DeleteEnabled = false;
        }

        /// <summary>
        /// Parses a broker CSV into SuccessCollection and ErrorCollection and returns
        /// SuccessCollection itself. The header must name "SAP Broker", "SEBI RegNo", "Broker
        /// Name", "Ord" (checked only in randomization mode) and "Exch". The data columns are short
        /// name, SEBI number, broker name, rank, exchange and DealerID. A row is accepted only when
        /// no error check fires, and DealerID problems are warnings. With result true, the error
        /// window opens if anything was recorded.
        /// </summary>
        public static IEnumerable<BrokerEmpanelmentModel> ReadCSVFile(string fileName, bool result = true)
        {
            try
            {
                // Both collections and all error counters start empty, so results never carry over
                // from a previous file.
                SuccessCollection.Clear();
                ErrorCollection.Clear();
                List<string> lines = new List<string>();
                bool bfFormatError = false;
                string[] columns = new string[7];//limit
                string[] strScrip = new string[7];
                ErrorCount = 0;
                RandomizationErrorCount = 0;
                TotalErrorCount = 0;

                #region Bad Format
                if (System.IO.File.Exists(fileName))
                {
                    lines = System.IO.File.ReadAllLines(fileName).ToList();
                    int LinesCount = lines.Count();

                    // A file holding only the header counts as empty and ends with the "Invalid
                    // File" message, just like an empty file.
                    if (LinesCount == 1)
                    {
                        LinesCount = 0;
                    }
                    if (LinesCount > 0)
                    {
                        #region Header verification
                        // Header columns are counted before trimming. Randomization mode needs at
                        // least 5 columns and the other mode at least 4. Extra columns are
                        // allowed.
                        columns = lines[0].Split(',');
                        if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))//Code for Randomized File Headers format
                        {
                            if (columns.Count() < 5)
                            {
                                MessageBox.Show("Invalid File Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                return SuccessCollection;
                            }
                        }
                        else if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))//Code for Non-Randomized File Headers format
                        {
                            if (columns.Count() < 4)
                            {
                                MessageBox.Show("Invalid File Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                return SuccessCollection;
                            }
                        }

                        columns = CommonFunctions.ConvertDatatoFormat(columns);//Trimming the header values to remove whitespaces and special characters
                        // Names are compared case-sensitively, so a header spelled "sebi regno"
                        // fails.
                        if (columns[0] == "SAP Broker")
                        {
                            if (!columns[0].Length.Equals(10))
                                bfFormatError = true;
                        }
                        else if (columns[0] != "SAP Broker")
                            bfFormatError = true;

                        if (columns[1] == "SEBI RegNo")
                        {
                            if (!columns[1].Length.Equals(10))
                                bfFormatError = true;
                        }
                        else if (columns[1] != "SEBI RegNo")
                            bfFormatError = true;

                        if (columns[2] == "Broker Name")
                        {
                            if (!columns[2].Length.Equals(11))
                                bfFormatError = true;
                        }
                        else if (columns[2] != "Broker Name")
                            bfFormatError = true;

                        if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))//Code for Randomized File Headers format
                        {
                            if (columns[3] == "Ord")
                            {
                                if (!columns[3].Length.Equals(3))
                                    bfFormatError = true;
                            }
                            else if (columns[3] != "Ord")
                                bfFormatError = true;
                        }

                        if (columns[4] == "Exch")
                        {
                            if (!columns[4].Length.Equals(4))
                                bfFormatError = true;
                        }
                        else if (columns[4] != "Exch")
                            bfFormatError = true;
                        #endregion Header verification

                        // One wrong header name rejects the whole file before any row is read.
                        if (bfFormatError)
                        {

                            MessageBox.Show("Invalid File Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            return SuccessCollection;
                        }
                        string BrokerNameError = string.Empty;
                        string BrokerNameError1 = string.Empty;
                        SuccessCollection.Clear();
                        ErrorCollection.Clear();
                        countSebi = 0;
                        // Data rows start at index 1, and each message uses this index. The first
                        // data row is therefore reported as 1, although it is the second line of
                        // the file.
                        for (int i = 1; i < lines.Count; i++)
                        {
                            StringBuilder Error = new StringBuilder();


                            // Slots 0 to 5 are blanked for each row so that a short row cannot
                            // inherit values from the previous row.
                            for (int k = 0; k < 6; k++)
                            {
                                strScrip[k] = "";
                            }
                            // At most six fields are copied, and any further fields are ignored.
                            // For example, "AB12,REG1,Name,5,NSE" fills slots 0 to 4 and leaves
                            // slot 5 (DealerID) empty.
                            int l = (lines[i].Split(',')).Length;
                            if (l > 6)
                            {
                                l = 6;
                            }
                            BrokerEmpanelmentModel itemValue = new BrokerEmpanelmentModel();
                            Array.Copy(lines[i].Split(','), 0, strScrip, 0, l);

                            strScrip = CommonFunctions.ConvertDatatoFormat(strScrip);
                            BrokerNameError = string.Empty;
                            BrokerNameError1 = string.Empty;
                            SebiRegError = false;
                            ExchgError = false;
                            ShortNameError = false;
                            skiptoErrorWindow = false;

                            #region SebiRegNo check

                            #region SebiRegNo Blank check
                            // The SEBI checks run only when TraderMemory is loaded. Without it, a
                            // row can still be accepted without a broker id.
                            if (MainWindowVM.GetInstance.TraderMemory != null)
                            {

                                if (!string.IsNullOrEmpty(strScrip[1]))
                                {
                                    // Takes the DealerTraderId of the first trader with that SEBI
                                    // number. A value other than 0 means the trader is not a
                                    // broker admin. The lookups compare against the trimmed
                                    // number.
                                    int StatusValue = MainWindowVM.GetInstance.TraderMemory.Where(x => x.Value.SebiRegNo == strScrip[1].Trim()).Select(z => z.Value.DealerTraderId).FirstOrDefault();
                                    if (MainWindowVM.GetInstance.TraderMemory.Any(x => x.Value.SebiRegNo == strScrip[1].Trim()))
                                    {
                                        // A SEBI number already accepted earlier in the same file
                                        // counts as a duplicate. The duplicate test comes before
                                        // the broker-admin test, so a row gets at most one of
                                        // these two messages.
                                        if (SuccessCollection.Any(x => x.SebiRegNo == strScrip[1]))
                                        {
                                            skiptoErrorWindow = true;
                                            BrokerNameError = "SEBI RegNo : " + strScrip[1] + " from the file is duplicate and already present";
                                            ErrorCount++;
                                            SebiRegError = true;
                                            Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);

                                        }
                                        else if (StatusValue != 0)
                                        {
                                            skiptoErrorWindow = true;
                                            BrokerNameError = "SEBI RegNo : " + strScrip[1] + " from the file is not of a Broker Admin";
                                            ErrorCount++;
                                            SebiRegError = true;
                                            Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                        }

                                        // The broker id, name and SEBI number come from
                                        // TraderMemory rather than from the file, and they are set
                                        // even when the row failed. The file's broker-name column
                                        // is only checked for being non-blank.
                                        itemValue.SebiRegNo = MainWindowVM.GetInstance.TraderMemory.Where(x => x.Value.SebiRegNo == strScrip[1].Trim()).Select(z => z.Value.SebiRegNo).FirstOrDefault();
                                        itemValue.BrokerName = MainWindowVM.GetInstance.TraderMemory.Where(x => x.Value.SebiRegNo == strScrip[1].Trim()).Select(z => z.Value.InstituteName).FirstOrDefault();
                                        itemValue.AUDFlag = "A";
                                        itemValue.BrokerId = MainWindowVM.GetInstance.TraderMemory.Where(x => x.Value.SebiRegNo == strScrip[1].Trim()).Select(z => z.Value.UserMemberId).FirstOrDefault();
                                    }
                                    else
                                    {
                                        SebiRegError = true;
                                        skiptoErrorWindow = true;
                                        ErrorCount++;
                                        BrokerNameError = "SEBI RegNo : " + strScrip[1] + " from the file is not present in the available broker list";
                                        Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                    }
                                }

                                else
                                {
                                    SebiRegError = true;
                                    skiptoErrorWindow = true;
                                    ErrorCount++;
                                    BrokerNameError = "SEBI RegNo should not be blank in the file";
                                    Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                }

                            }
                            #endregion

                            #endregion

                            #region Broker Name Blank check
                            // A blank broker name sets none of the three error flags, but the row
                            // is still rejected through skiptoErrorWindow.
                            if (string.IsNullOrEmpty(strScrip[2]))
                            {
                                skiptoErrorWindow = true;
                                ErrorCount++;
                                BrokerNameError = " Value of Broker Name cannot be blank";
                                Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                            }

                            #endregion


                            #region Exchange check
                            // The comparison ignores case and surrounding spaces, so "nse" is
                            // accepted, stored with its own casing and mapped to index 1. In this
                            // mode, a bad exchange adds to RandomizationErrorCount instead of
                            // setting ExchgError.
                            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                            {
                                // In randomization mode XXX is not accepted. Only ZALVITRO, NSE and
                                // BOTH pass.
                                if ((strScrip[4].ToUpper().Trim() == "ZALVITRO" || strScrip[4].ToUpper().Trim() == "NSE") || strScrip[4].ToUpper().Trim() == "BOTH")//Randomization requires a valid Exchange selection
                                {
                                    itemValue.Exchange = strScrip[4].Trim();
                                    int selectedExchange = GetSelectedExchangeFromPD(itemValue.Exchange);
                                    itemValue.selectedExchange = selectedExchange;
                                }
                                else
                                {
                                    RandomizationErrorCount++;
                                    skiptoErrorWindow = true;
                                    ErrorCount++;
                                    BrokerNameError = " Value of Exchange for : " + strScrip[1] + " in the file must be either ZALVITRO,NSE,BOTH after Randomization";
                                    Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                }
                            }
                            else if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                            {
                                // Outside randomization mode, XXX is also accepted and maps to
                                // index 3. Any other value sets ExchgError, which also skips the
                                // DealerID check.
                                if ((strScrip[4].ToUpper().Trim() == "ZALVITRO" || strScrip[4].ToUpper().Trim() == "NSE") || strScrip[4].ToUpper().Trim() == "BOTH" || strScrip[4].ToUpper().Trim() == xxx.ToString())
                                {
                                    itemValue.Exchange = strScrip[4].Trim();
                                    int selectedExchange = GetSelectedExchangeFromPD(itemValue.Exchange);
                                    itemValue.selectedExchange = selectedExchange;
                                }
                                else
                                {
                                    ExchgError = true;
                                    skiptoErrorWindow = true;
                                    ErrorCount++;
                                    BrokerNameError = " Value of Exchange for : " + strScrip[2] + " in the file must be either ZALVITRO,NSE,BOTH or XXX";
                                    Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                }
                            }
                            #endregion

                            #region Rank Check - For Randomization , Rank is mandatory
                            // Outside randomization mode, every rank problem is ignored and an
                            // accepted rank becomes 0. In randomization mode, a rank is required.
                            if (!string.IsNullOrEmpty(strScrip[3]))
                            {
                                Regex r2 = new Regex("[^0-9]");
                                if (r2.IsMatch(strScrip[3]))
                                {
                                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                                    {
                                        BrokerNameError = "Special characters and Alphabets are not allowed for rank";
                                        RandomizationErrorCount++;
                                        skiptoErrorWindow = true;
                                        ErrorCount++;
                                        Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                    }

                                }
                                // A rank made only of digits must be above 0 and below 9999, so 1
                                // to 9998 pass while "0" and "9999" are refused. A digit string
                                // too long for Int32 throws, and the outer catch empties the whole
                                // result.
                                if (!r2.IsMatch(strScrip[3]))
                                {
                                    if (Convert.ToInt32(strScrip[3]) < Convert.ToInt32("9999") && Convert.ToInt32(strScrip[3]) > Convert.ToInt32("0"))
                                    {
                                        // Ranks must be unique among rows already accepted, so a
                                        // rank on a rejected row does not block a later row.
                                        if (SuccessCollection.Any(x => x.Rank == Convert.ToInt32(strScrip[3])))
                                        {
                                            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                                            {
                                                BrokerNameError = "Broker Rank/Order must be unique";
                                                RandomizationErrorCount++;
                                                skiptoErrorWindow = true;
                                                ErrorCount++;
                                                Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                            }
                                        }
                                        else
                                        {
                                            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                                            {
                                                itemValue.Rank = Convert.ToInt32(strScrip[3]);
                                            }
                                            else
                                            {
                                                itemValue.Rank = 0;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                                        {
                                            BrokerNameError = "Broker Rank/Order must be in the range 1-9999";
                                            RandomizationErrorCount++;
                                            skiptoErrorWindow = true;
                                            ErrorCount++;
                                            Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                        }
                                    }

                                }

                            }
                            else
                            {

                                if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                                {
                                    BrokerNameError = "Broker Rank/Order cannot be blank";
                                    RandomizationErrorCount++;
                                    skiptoErrorWindow = true;
                                    ErrorCount++;
                                    Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                }
                            }
                            #endregion



                            #region Short Name Blank,Length,Regex Check



                            // Column 0 carries the short name. Being empty, longer than 10
                            // characters, non-alphanumeric or containing spaces are all errors,
                            // and each failing check adds its own message: "AB CD" draws both the
                            // special-character and the space message.
                            if (strScrip[0] == string.Empty)
                            {
                                skiptoErrorWindow = true;
                                ShortNameError = true;
                                ErrorCount++;
                                BrokerNameError = " Blank data is not allowed for any field";
                                Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                            }
                            else
                            {
                                if (strScrip[0].Length > 10)
                                {
                                    skiptoErrorWindow = true;
                                    ShortNameError = true;
                                    ErrorCount++;
                                    BrokerNameError1 = "Short Name for : " + strScrip[2] + " must not be longer than 10 characters ";
                                    Error.AppendLine(i.ToString() + " Error: " + BrokerNameError1);
                                }
                                Regex r1 = new Regex("[^a-zA-Z0-9]");
                                if (r1.IsMatch(strScrip[0]))
                                {
                                    skiptoErrorWindow = true;
                                    ShortNameError = true;
                                    ErrorCount++;
                                    BrokerNameError = " Special characters are not allowed for any field";
                                    Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                }

                                int spacecount = strScrip[0].Count(c => c == ' ');
                                if (spacecount > 0)
                                {
                                    skiptoErrorWindow = true;
                                    ShortNameError = true;
                                    ErrorCount++;
                                    BrokerNameError = " Spaces are not allowed for any field";
                                    Error.AppendLine(i.ToString() + " Error: " + BrokerNameError);
                                }


                            }
                            #endregion Short Name Check

                            // The short name is stored only when no short-name error fired.
                            if (!ShortNameError)
                            {
                                if (!(strScrip[0].Length > 10))
                                {
                                    itemValue.BrokerEmpanelShortName = strScrip[0].Trim();
                                }
                            }







                            #region Writing values into Model only When there no Previous Errors

                            // A SEBI error rejects the row by itself and is counted in countSebi.
                            // skiptoErrorWindow is lowered here so that it does not stay set for
                            // the next row.
                            if (SebiRegError == true)
                            {
                                skiptoErrorWindow = false;
                                countSebi++;
                            }
                            // Accepted rows get fixed defaults: ValueLimit -1, selector indexes 0,
                            // and stored codes 1 and 2 alongside the strings Active and NonInst.
                            if ((!skiptoErrorWindow && !SebiRegError))
                            {

                                itemValue.ValueLimit = -1;
                                itemValue.selectedStatus = 0;
                                itemValue.selectedBrokerType = 0;
                                itemValue.EmpaneledBrokerStatus = 1;
                                itemValue.EmpaneledBrokerType = 2;
                                itemValue.strEmpaneledBrokerStatus = UserStatus.Active.ToString();
                                itemValue.strEmpaneledBrokerType = BrokerType.NonInst.ToString();
                                SuccessCollection.Add(itemValue);
                            }
                            else
                            {
                                // All messages for the rejected row become one ErrorCollection
                                // entry, with one line per failed check.
                                if (ErrorCount > 0)
                                    TotalErrorCount += ErrorCount;
                                ErrorCollection.Add(Error.ToString());
                                ErrorCollection.Remove(string.Empty);
                                skiptoErrorWindow = false;
                            }

                            #endregion Model



                            #region DealerID check
                            // The DealerID column (slot 5) is checked only outside randomization
                            // mode, and only for rows without SEBI, exchange or short-name errors.
                            // An accepted row is already in SuccessCollection, and itemValue is
                            // that same object, so a DealerID set here shows up in the collected
                            // row.
                            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                            {
                                if (!SebiRegError && !ExchgError && !ShortNameError)
                                {
                                    // A blank DealerID is only a warning: the broker is still
                                    // empanelled, with DealerID 0.
                                    if (String.IsNullOrEmpty(strScrip[5].Trim()))
                                    {
                                        InternalIDerror = true;
                                        ErrorCount++;
                                        itemValue.DealerID = 0;
                                        BrokerNameError = "DealerID is blank, broker will be empanelled but not mapped";
                                        Error.AppendLine(i.ToString() + " Warning: " + BrokerNameError);
                                    }
                                    else if (!string.IsNullOrEmpty(strScrip[5].Trim()))
                                    {
                                        int spacecount = strScrip[5].Count(c => c == ' ');

                                        // IsMatch is not anchored, so the pattern passes any value
                                        // that contains a digit or a space. Together with the
                                        // no-space and length tests, both "123" and "12A" reach
                                        // the lookup.
                                        Regex r2 = new Regex("[0-9 ]+");

                                        if (spacecount == 0 && r2.IsMatch(strScrip[5]) && strScrip[5].Length < 10)
                                        {
                                            // DealerIdSelection decides how the value is resolved.
                                            // "1" matches the dealer's InternalID text and takes
                                            // its DealerTraderId, while "2" needs a number that is
                                            // itself a DealerTraderId in DealerMemory. Either
                                            // failure is a warning with DealerID 0, and any other
                                            // selection leaves DealerID unset.
                                            if (INSTFileSettingsVM.GetInstance.DealerIdSelection == "1")//INTERNAL ID=1
                                            {
                                                if (MainWindowVM.GetInstance.DealerMemory.Any(x => x.Value.InternalID == strScrip[5].Trim()))
                                                {
                                                    itemValue.DealerID = MainWindowVM.GetInstance.DealerMemory.Where(x => x.Value.InternalID == strScrip[5].Trim()).Select(z => z.Value.DealerTraderId).FirstOrDefault();
                                                }
                                                else
                                                {
                                                    InternalIDerror = true;
                                                    ErrorCount++;
                                                    itemValue.DealerID = 0;
                                                    BrokerNameError = "Invalid DealerID, broker will be empanelled but not mapped to dealer";
                                                    Error.AppendLine(i.ToString() + " Warning: " + BrokerNameError);
                                                }
                                            }
                                            else if (INSTFileSettingsVM.GetInstance.DealerIdSelection == "2")//DEALER ID=2
                                            {
                                                if (int.TryParse(strScrip[5].Trim(), out int parsedDealerId) && MainWindowVM.GetInstance.DealerMemory.Any(x => x.Value.DealerTraderId == parsedDealerId))
                                                {
                                                    itemValue.DealerID = Convert.ToInt32(strScrip[5].Trim());
                                                }
                                                else
                                                {
                                                    InternalIDerror = true;
                                                    ErrorCount++;
                                                    itemValue.DealerID = 0;
                                                    BrokerNameError = "Invalid DealerID , broker will be empanelled but not mapped to dealer";
                                                    Error.AppendLine(i.ToString() + " Warning: " + BrokerNameError);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Each failing format rule adds its own warning, so a
                                            // single value can produce several.
                                            if (!r2.IsMatch(strScrip[5]))
                                            {
                                                InternalIDerror = true;
                                                ErrorCount++;
                                                itemValue.DealerID = 0;
                                                BrokerNameError = "Invalid DealerID , broker will be empanelled but not mapped to dealer";
                                                Error.AppendLine(i.ToString() + " Warning: " + BrokerNameError);
                                            }
                                            if (spacecount > 0)
                                            {
                                                InternalIDerror = true;
                                                ErrorCount++;
                                                itemValue.DealerID = 0;
                                                BrokerNameError = "Invalid DealerID , broker will be empanelled but not mapped to dealer";
                                                Error.AppendLine(i.ToString() + " Warning: " + BrokerNameError);
                                            }

                                            if (strScrip[5].Length > 10)
                                            {
                                                InternalIDerror = true;
                                                ErrorCount++;
                                                itemValue.DealerID = 0;
                                                BrokerNameError = "Invalid DealerID , broker will be empanelled but not mapped to dealer";
                                                Error.AppendLine(i.ToString() + " Warning: " + BrokerNameError);
                                            }
                                        }
                                    }
                                }
                            }
                            // A row with only DealerID warnings gets its own ErrorCollection
                            // entry, so these warnings also reach the error file and the error
                            // window.
                            if (InternalIDerror && !ShortNameError && !ExchgError && !SebiRegError)
                            {
                                TotalErrorCount += ErrorCount;
                                ErrorCollection.Add(Error.ToString());
                                ErrorCollection.Remove(string.Empty);
                                skiptoErrorWindow = false;
                            }


                            #endregion DealerID check
                        }

                        // The error window opens only for manual parses (result true) and only
                        // while the empanelment view is open, and that view owns it. DisplayData
                        // is called before the window is shown so that it reads the new errors.
                        if (ErrorCollection.Count > 0 && result == true)
                        {
                            BrokerEmpanelmentView brokerEmpanelment = Application.Current?.Windows.OfType<CommonFrontEnd.View.Institution.BrokerEmpanelmentView>().FirstOrDefault();
                            if (brokerEmpanelment != null)
                            {
                                CommonFrontEnd.View.Institution.BrokerEmpanelmentErrors empanelment1 = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.BrokerEmpanelmentErrors>().FirstOrDefault();
                                BrokerEmpanelmentErrorsVM.GetInstance.DisplayData();
                                if (empanelment1 != null)
                                {
                                    empanelment1.Owner = brokerEmpanelment;
                                    empanelment1.Activate();
                                    empanelment1.Show();
                                }
                                else
                                {
                                    empanelment1 = new BrokerEmpanelmentErrors();
                                    empanelment1.Activate();
                                    empanelment1.Owner = brokerEmpanelment;
                                    empanelment1.Activate();
                                    empanelment1.Show();
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid File", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return SuccessCollection;
                    }
                }
                #endregion Bad Format
            }
            catch (Exception ex)
            {
                // A locked or unreadable file shows a message. Every exception is logged, and
                // SuccessCollection is cleared so the caller sees no accepted rows, while
                // ErrorCollection keeps whatever was recorded so far.
                if (ex is IOException || ex is FileLoadException)
                    MessageBox.Show("File already in use / Invalid File format \nClose and Reload the File", "Invalid File", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                ExceptionUtility.LogError(ex, -1);
                SuccessCollection.Clear();
            }
            return SuccessCollection;
        }


        /// <summary>
        /// Writes ErrorCollection to LogFiles/BrokerEmpLogging under the current directory,
        /// creating the folder when needed. The file name joins InstId, DealerId padded to three
        /// digits and the date as ddMMyy, so InstId 101 and DealerId 7 give
        /// "BrokerEmpErrors_101007" followed by the six date digits and ".CSV". An existing file of
        /// that name is deleted first, so each run replaces the day's file.
        /// </summary>
        public void WriteErrorsToFile()
        {
            try
            {
                string folderPath = string.Empty;
                string outputfile = string.Empty;
                StreamWriter writer = null;

                folderPath = string.Format(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "LogFiles/BrokerEmpLogging") + @"/"));

                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                if (Directory.Exists(folderPath))
                {
                    outputfile = string.Format("BrokerEmpErrors_{0}", UtilityLoginDetails.GETInstance.InstId.ToString() + UtilityLoginDetails.GETInstance.DealerId.ToString().PadLeft(3, '0') + CommonFunctions.GetDate().ToString("ddMMyy"));

                    outputfile = folderPath + outputfile + ".CSV";
                    if (File.Exists(outputfile))
                        File.Delete(outputfile);
                    try
                    {
                        writer = new StreamWriter(outputfile, true);

                        if (writer != null)
                        {
                            writer.WriteLine("Errors Generated");
                            for (int j = 0; j <= ErrorCollection.Count - 1; j++)
                            {
                                writer.WriteLine(ErrorCollection[j]);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(ex, -1);
                        MessageBox.Show("Error in Exporting data in CSV Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        // The writer is flushed and closed in finally, so a failure while writing
                        // still releases the file.
                        if (writer != null)
                        {
                            writer.Flush();
                            writer.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
                MessageBox.Show("Error in Exporting data in CSV Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        /// <summary>
        /// Automatically uploads the day's broker master file from the configured input folder,
        /// without opening the error window. It does nothing in randomization mode when
        /// BrokerMasterUpload is set, and with BrokerMasterUpload set most missing-path and
        /// missing-file messages are not shown. On success it marks the file uploaded, sends the
        /// file request, announces the row count and moves the file to the output folder.
        /// </summary>
        public void AutoUpload()
        {
            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True) && UtilityLoginDetails.GETInstance.BrokerMasterUpload == true)
            {
            }
            else
            {

                string filtered = string.Empty;
                string destinationinputfile = string.Empty;
                string outputfilepath = string.Empty;
                string previouspath = INSTAuthenticationProcessor.iNSTFilesettingsModel.InputFilePath;
                string NewPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath;

                DateTime dateValue = DateTime.Now;


                if (System.IO.Directory.Exists(previouspath))
                {
                    try
                    {

                        // Files are matched as BrokerMaster_ followed by today's date as yyyyMMdd,
                        // any suffix and .csv, searching only the top folder.
                        string fileFullName = string.Format("BrokerMaster_{0}{1}{2}", System.DateTime.Now.ToString("yyyy"), System.DateTime.Now.ToString("MM"), System.DateTime.Now.ToString("dd"));

                        string path = previouspath + "\\";
                        string path1 = NewPath + "\\";

                        int colllect = Directory.GetFiles(path, fileFullName + "*.csv", SearchOption.TopDirectoryOnly).Length;
                        if (colllect > 0)
                        {
                            // When several files match, the name that sorts first in descending
                            // order wins, so a file ending "_2.csv" beats one ending "_1.csv".
                            // When none match, filtered stays empty, the path below is the folder
                            // itself, and File.Exists returns false.
                            filtered = System.IO.Path.GetFileName(Directory.GetFiles(path, fileFullName + "*.csv", SearchOption.TopDirectoryOnly).OrderByDescending(x => x).ToList()[0]);
                        }

                        string inputfile = System.IO.Path.Combine(path, filtered);
                        if (File.Exists(inputfile))
                        {
                            try
                            {
                                if (ViewSuccessCollection == null) ViewSuccessCollection = new List<BrokerEmpanelmentModel>();

                                if (ViewSuccessCollection != null)
                                {
                                    ViewSuccessCollection.Clear();
                                    // Passing false keeps the error window closed, while errors
                                    // still go to the log file.
                                    ViewSuccessCollection = ReadCSVFile(inputfile, false).ToList();
                                }
                                if (ErrorCollection.Count > 0)
                                    WriteErrorsToFile();

                                // Outside randomization mode, rows with errors do not block the
                                // upload as long as at least one row was accepted. In
                                // randomization mode, any randomization error blocks it.
                                if (ViewSuccessCollection != null && ViewSuccessCollection.Count > 0 && skiptoErrorWindow == false && RandomizationErrorCount == 0)
                                {
                                    IsFileUploaded = true;
                                    AutoUploadSubmitStatus = true;
                                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                                    {
                                        AddEnabled = false;
                                        DeleteEnabled = false;
                                        IsSubmitEnabled = false;
                                        UploadEnabled = false;
                                    }
                                    // The request is sent before the file is moved and before the
                                    // success message, so the message follows the send rather than
                                    // any reply.
                                    ProcessBrokerEmpanelmentRequest();

                                }
                                else
                                {
                                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                                    {
                                        AddEnabled = false;
                                        DeleteEnabled = false;
                                        IsSubmitEnabled = true;
                                        UploadEnabled = true;
                                    }
                                    MessageBox.Show("Errors in Broker Master Input File. Please correct and upload it again.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }

                                if (System.IO.Directory.Exists(NewPath))
                                {
                                    destinationinputfile = System.IO.Path.Combine(path1, filtered);
                                    // The file is moved only when the output folder exists and no
                                    // file with the same name is already there. Otherwise it stays
                                    // in the input folder.
                                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(filtered + " uploaded successfully. Empaneled Broker count : " + ViewSuccessCollection.Count.ToString(), INST, "Green");
                                    if (File.Exists(inputfile) && IsFileUploaded)
                                    {
                                        if (!File.Exists(destinationinputfile))
                                        {
                                            File.Move(inputfile, destinationinputfile);
                                        }
                                    }

                                }
                                else
                                {
                                    if (UtilityLoginDetails.GETInstance.BrokerMasterUpload == false)
                                    {
                                        MessageBox.Show("Output File Path does not exist.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        return;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                if (ex is FileLoadException)
                                {
                                    ExceptionUtility.LogError(ex, -1);
                                }
                            }
                        }
                        else
                        {
                            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                            {
                                AddEnabled = false;
                                DeleteEnabled = false;
                                IsSubmitEnabled = true;
                                UploadEnabled = true;
                            }
                            // No file for today. In randomization mode, Submit and Upload become
                            // available for a manual upload, and the message appears only when
                            // BrokerMasterUpload is off.
                            if (UtilityLoginDetails.GETInstance.BrokerMasterUpload == false)
                            {
                                MessageBox.Show("Broker Master file is not present in Path : " + previouspath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }

                        }

                    }

                    catch (Exception ex)
                    {
                        if (ex is DirectoryNotFoundException)
                        {
                            ExceptionUtility.LogError(ex, -1);
                        }

                    }


                }
                else
                {
                    // The input folder is missing. Both the message and, in randomization mode,
                    // the button change happen only when BrokerMasterUpload is off.
                    if (UtilityLoginDetails.GETInstance.BrokerMasterUpload == false)
                    {
                        MessageBox.Show("Input File Path does not exist.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                        if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                        {
                            AddEnabled = false;
                            DeleteEnabled = false;
                            IsSubmitEnabled = true;
                            UploadEnabled = true;
                        }
                    }

                }
            }


        }


        /// <summary>
        /// Hides the dealer/trader and map-trader windows if they are open. For each one it
        /// re-enables and focuses the owner and removes the window from the shared window
        /// dictionary. Failures are logged and never stop the calling command.
        /// </summary>
        private void HideImpactedScreen()
        {

            try
            {
                CommonFrontEnd.View.Institution.DealerTraderView dealerTraderView = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.DealerTraderView>().FirstOrDefault();
                if (dealerTraderView != null)
                {
                    CommonFunctions.SetWindowsLocation(dealerTraderView);
                    if (dealerTraderView.Owner != null)
                    {
                        dealerTraderView.Owner.IsEnabled = true;
                        dealerTraderView.Owner.Focus();
                        dealerTraderView.Owner.Activate();
                    }
                    CommonFunctions.RemoveFromWindowsDict(dealerTraderView?.Name);
                    dealerTraderView?.Hide();
                }

                CommonFrontEnd.View.Institution.MapTraderView mapTraderView = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.MapTraderView>().FirstOrDefault();
                if (mapTraderView != null)
                {
                    CommonFunctions.SetWindowsLocation(mapTraderView);
                    if (mapTraderView.Owner != null)
                    {
                        mapTraderView.Owner.IsEnabled = true;
                        mapTraderView.Owner.Focus();
                        mapTraderView.Owner.Activate();
                    }
                    CommonFunctions.RemoveFromWindowsDict(mapTraderView?.Name);
                    mapTraderView?.Hide();
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }


        }

        /// <summary>
        /// Applies only while the limit management window is open. Its Save button is enabled
        /// outside randomization mode and disabled in it.
        /// </summary>
        public void SetLimitsEnableDisable()
        {
            LimitManagementView limitManagement = Application.Current?.Windows.OfType<LimitManagementView>().FirstOrDefault();
            if (limitManagement != null)
            {
                if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                {
                    LimitManagementVM.GetInstance.SaveEnabled = true;
                }
                else if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                {
                    LimitManagementVM.GetInstance.SaveEnabled = false;
                }
            }
        }

        /// <summary>
        /// Applies only while the dealer/trader window is open. Outside randomization mode its five
        /// edit buttons are enabled. In randomization mode the registration, map-trader and
        /// clone-mapping windows are hidden first, and then the five buttons are disabled.
        /// </summary>
        public void ViewMapBrokersEnableDisable()
        {
            try
            {
                CommonFrontEnd.View.Institution.DealerTraderView dealerTraderView = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.DealerTraderView>().FirstOrDefault();
                if (dealerTraderView != null)
                {
                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                    {
                        DealerTraderViewModel.GetInstance.AddIsenable = true;
                        DealerTraderViewModel.GetInstance.MapIsenable = true;
                        DealerTraderViewModel.GetInstance.UnmapIsenable = true;
                        DealerTraderViewModel.GetInstance.CloneDealerIsenable = true;
                        DealerTraderViewModel.GetInstance.EditIsenable = true;
                    }
                    else if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                    {
                        CommonFrontEnd.View.Institution.AddEditDealerTraderRegistrationView traderRegistrationView = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.AddEditDealerTraderRegistrationView>().FirstOrDefault();

                        if (traderRegistrationView != null)
                        {
                            CommonFunctions.SetWindowsLocation(traderRegistrationView);
                            if (traderRegistrationView.Owner != null)
                            {
                                traderRegistrationView.Owner.IsEnabled = true;
                                traderRegistrationView.Owner.Focus();
                                traderRegistrationView.Owner.Activate();
                            }
                            CommonFunctions.RemoveFromWindowsDict(traderRegistrationView?.Name);
                            traderRegistrationView?.Hide();
                        }

                        CommonFrontEnd.View.Institution.MapTraderView mapTraderView = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.MapTraderView>().FirstOrDefault();
                        if (mapTraderView != null)
                        {
                            CommonFunctions.SetWindowsLocation(mapTraderView);
                            if (mapTraderView.Owner != null)
                            {
                                mapTraderView.Owner.IsEnabled = true;
                                mapTraderView.Owner.Focus();
                                mapTraderView.Owner.Activate();
                            }
                            CommonFunctions.RemoveFromWindowsDict(mapTraderView?.Name);
                            mapTraderView?.Hide();
                        }

                        CommonFrontEnd.View.Institution.DealerCloneMapping dealerCloneMapping = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.DealerCloneMapping>().FirstOrDefault();
                        if (dealerCloneMapping != null)
                        {
                            CommonFunctions.SetWindowsLocation(dealerCloneMapping);
                            if (dealerCloneMapping.Owner != null)
                            {
                                dealerCloneMapping.Owner.IsEnabled = true;
                                dealerCloneMapping.Owner.Focus();
                                dealerCloneMapping.Owner.Activate();
                            }
                            CommonFunctions.RemoveFromWindowsDict(dealerCloneMapping?.Name);
                            dealerCloneMapping?.Hide();
                        }

                        DealerTraderViewModel.GetInstance.AddIsenable = false;
                        DealerTraderViewModel.GetInstance.MapIsenable = false;
                        DealerTraderViewModel.GetInstance.UnmapIsenable = false;
                        DealerTraderViewModel.GetInstance.CloneDealerIsenable = false;
                        DealerTraderViewModel.GetInstance.EditIsenable = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Empties the empanelment state and sets the buttons for the current randomization mode.
        /// Memory is emptied, and the mapped broker and mapped trader lists are cleared when their
        /// windows are open. Buttons and dealer rights then follow the mode, and the limit and
        /// dealer/trader windows are updated.
        /// </summary>
        public void EmpanelmentChangesForRandomization()
        {
            if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
            {
                MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Clear();
            }
            BrokerEmpanelmentView brokerEmpanelmentView = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.BrokerEmpanelmentView>().FirstOrDefault();
            if (brokerEmpanelmentView != null)
            {
                if (MappedBrokerList != null)
                {
                    if (MappedBrokerList.Count != 0)
                    {
                        MappedBrokerList.Clear();
                    }
                }
            }
            // Memory was just cleared, so the header reads " Empaneled Broker Count (0)".
            GetInstance.SelectedBrokerHeader = " Empaneled Broker Count (" + MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Count.ToString() + ")";

            DealerTraderView dealerTraderView = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.DealerTraderView>().FirstOrDefault();
            if (dealerTraderView != null)
            {
                if (DealerTraderViewModel.GetInstance.MappedTraderList != null)
                {
                    if (DealerTraderViewModel.GetInstance.MappedTraderList.Count != 0)
                    {
                        DealerTraderViewModel.GetInstance.MappedTraderList.Clear();
                    }
                }
            }

            // Outside randomization mode every button and the dealer add/update right are turned
            // on.
            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
            {
                UploadEnabled = true;
                IsSubmitEnabled = true;
                AddEnabled = true;
                DeleteEnabled = true;
                MainWindowVM.DealerAddUpdateRight = true;

                SetLimitsEnableDisable();
                ViewMapBrokersEnableDisable();
            }
            else if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
            {
                // In randomization mode this path ends with Upload and Submit enabled, Add and
                // Delete disabled, dealer add/update rights removed, and RandomizationUpload set
                // to true.
                RandomizationUpload = false;
                if (RandomizationUpload)
                {
                    UploadEnabled = false;
                    IsSubmitEnabled = false;
                }
                else
                {
                    UploadEnabled = true;
                    IsSubmitEnabled = true;
                    RandomizationUpload = true;
                }
                AddEnabled = false;
                DeleteEnabled = false;
                MainWindowVM.DealerAddUpdateRight = false;

                SetLimitsEnableDisable();
                ViewMapBrokersEnableDisable();
            }
        }

        #endregion
    }
}
