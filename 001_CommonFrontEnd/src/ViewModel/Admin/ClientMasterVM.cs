/*
 * Backs the client master admin window, where client entitlement records can be listed, edited,
 * filtered, mapped to traders and moved in and out of CSV files. Records live in
 * MasterSharedMemory.objClientEntitlementDictBase. NewClientMastertCollection holds every client,
 * and ClientMastertCollection holds the rows the grid shows after a search or filter; Reset
 * rebuilds the shown list from the full one, sorted by client ID. Form edits go through
 * ModelCreation or ModifyGrid into the dictionary and then into the full list. The client and
 * mapping uploads check every row, report failures in a BatchErrorWindow through
 * CommonFunctions.ErrorCollection, and apply the file only when no row failed; the trading status
 * upload applies each valid row as it reads it. The class also drives controls of the open
 * ClientMaster window directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.SharedMemories;
using ClientReports = CommonFrontEnd.View.Admin;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using static CommonFrontEnd.Common.CommonFunctions;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.View.Order;
using System.Text;
using System.Globalization;

namespace CommonFrontEnd.ViewModel.Admin
{
    /// <summary>
    /// View model for the ClientMaster window. GetInstance hands out one lazily created shared
    /// instance, but the constructor is public and can also be called directly.
    /// </summary>
    class ClientMasterVM : BaseViewModel
    {
        #region Constructor
        /// <summary>
        /// Header row written by the exports and the sample file. clientUpload_click compares an
        /// uploaded file's first line with this string character for character, so editing it
        /// changes which client files are accepted.
        /// </summary>
        private string ClientExportHeader = "Client Code (Max 11 characters),First Name (Max 20 characters),Last Name (Max 19 characters),Client type (Max 8 characters),Trading Status (Active-1/ Blocked-2/ Inactive-3/Only HO Allowed- 4/Only sell allowed - 5),Mobile No (Max 14 characters),Email ID (Max 50 characters),Filler";
        /// <summary>
        /// ModifyGrid sets this flag. Once it is true, UpdateDataGrid no longer calls Reset when
        /// the grid selection becomes null.
        /// </summary>
        private bool IndexFlag = false;
        /// <summary>
        /// Set when at least one mapped trader ID is found in the trader master. ModelCreation and
        /// ModifyGrid only rebuild and store the trader list when it is true. Because it is a
        /// field, it keeps its value between calls.
        /// </summary>
        private bool traderexist = false;
        public string str = string.Empty;

        /// <summary>
        /// The first ClientMaster window found by a constructor is cached here and shared by every
        /// instance. The TESelectedItem setter reads the grid's selected index through it.
        /// </summary>
        private static ClientReports.ClientMaster mWindow;
        /// <summary>
        /// Backing field for GetInstance; stays null until the property is first read.
        /// </summary>
        private static ClientMasterVM _GetInstance = null;

        /// <summary>
        /// Creates the view model on first read and returns the same object on every later read.
        /// </summary>
        public static ClientMasterVM GetInstance
        {
            get
            {
                if (_GetInstance == null)
                {
                    _GetInstance = new ClientMasterVM();
                }
                return _GetInstance;
            }
        }

        /// <summary>
        /// The order of these calls matters. PopulateAddModify sets SelectedAddModify, whose setter
        /// reaches into the open ClientMaster window. PopulateClientType and PopulateTrdStatus fill
        /// the lists that Reset indexes at position 0, so they must run before any Reset.
        /// FilterPopulation then builds the branch, group and trader filter lists.
        /// </summary>
        public ClientMasterVM()
        {
            // Loads every client from the shared dictionary into both collections before any
            // filter or selection exists.
            PopulateData();
            PopulateAddModify();
            PopulateClientType();
            PopulateTrdStatus();
            PopulateCopyOptions();
            FilterPopulation();
            // The window is looked up only when no instance has cached it yet. Both branches
            // subscribe the grid's copy and paste key handling, so every new instance subscribes
            // on the same window again.
            if (mWindow == null)
            {
                mWindow = Application.Current.Windows.OfType<ClientReports.ClientMaster>().FirstOrDefault();
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.dataGrid, mWindow.button4_Copy, mWindow.comboBox, null, null, null);   //ctr+c&ctr+v
            }
            else
            {
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.dataGrid, mWindow.button4_Copy, mWindow.comboBox, null, null, null);
            }

        }
        #endregion

        #region variables
        /// <summary>
        /// Rows shown in the grid. Search, filter and Reset replace or refill this list from
        /// NewClientMastertCollection; it is never the source of truth.
        /// </summary>
        private ObservableCollection<ClientEntitlementModel> _ClientMastertCollection = new ObservableCollection<ClientEntitlementModel>();

        public ObservableCollection<ClientEntitlementModel> ClientMastertCollection
        {
            get { return _ClientMastertCollection; }
            set { _ClientMastertCollection = value; NotifyPropertyChanged("ClientMastertCollection"); }
        }

        private ObservableCollection<ClientEntitlementModel> _ClientTraderMappingColl = new ObservableCollection<ClientEntitlementModel>();

        public ObservableCollection<ClientEntitlementModel> ClientTraderMappingColl
        {
            get { return _ClientTraderMappingColl; }
            set { _ClientTraderMappingColl = value; NotifyPropertyChanged("ClientTraderMappingColl"); }
        }

        /// <summary>
        /// Every client known to this view model, kept in step with the shared dictionary by the
        /// add, modify, delete, upload and copy paths. Exports and searches read from this list.
        /// </summary>
        private ObservableCollection<ClientEntitlementModel> _NewClientMastertCollection = new ObservableCollection<ClientEntitlementModel>();

        public ObservableCollection<ClientEntitlementModel> NewClientMastertCollection
        {
            get { return _NewClientMastertCollection; }
            set { _NewClientMastertCollection = value; NotifyPropertyChanged("NewClientMastertCollection"); }
        }

        private bool _isMultipleSelectionOn;
        public bool isMultipleSelectionOn
        {
            get { return _isMultipleSelectionOn; }
            set { _isMultipleSelectionOn = value; NotifyPropertyChanged("isMultipleSelectionOn"); }
        }

        /// <summary>
        /// Grid row index recorded whenever a non-null client is selected while the cached window
        /// exists.
        /// </summary>
        public int dgIndex = 0;

        private ClientEntitlementModel _TESelectedItem;
        /// <summary>
        /// Selecting a row while the mode combo shows Add switches it to Modify, which also
        /// disables the client ID text box through the SelectedAddModify setter. Clearing the
        /// selection to null leaves the mode unchanged.
        /// </summary>
        public ClientEntitlementModel TESelectedItem
        {
            get { return _TESelectedItem; }
            set
            {
                _TESelectedItem = value;
                if (value != null)
                {
                    if (mWindow != null)
                        dgIndex = mWindow.dataGrid.SelectedIndex;
                }
                if (value != null && SelectedAddModify == ClientAddModify[0])
                    SelectedAddModify = ClientAddModify[1];
                NotifyPropertyChanged("TESelectedItem");
            }
        }

        private ObservableCollection<ClientEntitlementModel> _SelectedItemsList = new ObservableCollection<ClientEntitlementModel>();
        public ObservableCollection<ClientEntitlementModel> SelectedItemsList
        {
            get { return _SelectedItemsList; }
            set { _SelectedItemsList = value; NotifyPropertyChanged("SelectedItemsList"); }
        }

        private long _RecordCount;
        public long RecordCount
        {
            get
            {
                return _RecordCount;
            }
            set { _RecordCount = value; NotifyPropertyChanged("RecordCount"); }
        }

        /// <summary>
        /// Merge mode for uploads, true by default. FromFileInMemory and
        /// uploadClientMappingInMemory test this before FullReplaceChecked, so when both are true
        /// the merge wins. The upload methods set it back to true after each attempt.
        /// </summary>
        private bool _IncrementalChecked = true;
        public bool IncrementalChecked
        {
            get
            {
                return _IncrementalChecked;
            }
            set
            {
                _IncrementalChecked = value;
                NotifyPropertyChanged("IncrementalChecked");
            }
        }

        /// <summary>
        /// Replace mode for uploads. It is consulted only when IncrementalChecked is false.
        /// </summary>
        private bool _FullReplaceChecked = false;
        public bool FullReplaceChecked
        {
            get { return _FullReplaceChecked; }
            set { _FullReplaceChecked = value; NotifyPropertyChanged("FullReplaceChecked"); }
        }

        //Selected Client ID
        private ClientEntitlementModel _SelectedClientID;
        public ClientEntitlementModel SelectedClientID
        {
            get
            {
                return _SelectedClientID;
            }
            set { _SelectedClientID = value; NotifyPropertyChanged("SelectedClientID"); }
        }


        /// <summary>
        /// Client ID typed in the form. Delete and Modify use it as the dictionary key, and
        /// UpdateDataGrid fills it from the selected row.
        /// </summary>
        private string _ClientID;
        public string ClientID
        {
            get { return _ClientID; }
            set { _ClientID = value; NotifyPropertyChanged("ClientID"); }
        }

        /// <summary>
        /// Form client type that ModelCreation validates and stores. It is separate from
        /// SelectedClientType further down, which this class never reads.
        /// </summary>
        private string _selectedClientType;
        public string selectedClientType
        {
            get { return _selectedClientType; }
            set { _selectedClientType = value; NotifyPropertyChanged("selectedClientType"); }
        }


        private string _EmailAdress;
        public string EmailAdress
        {
            get { return _EmailAdress; }
            set { _EmailAdress = value; NotifyPropertyChanged("EmailAdress"); }
        }

        private string _FNAme;
        public string FNAme
        {
            get { return _FNAme; }
            set { _FNAme = value; NotifyPropertyChanged("FNAme"); }
        }

        private string _LName;
        public string LName
        {
            get { return _LName; }
            set { _LName = value; NotifyPropertyChanged("LName"); }
        }

        private string _cTraderFilter;
        public string cTraderFilter
        {
            get { return _cTraderFilter; }
            set { _cTraderFilter = value; NotifyPropertyChanged("cTraderFilter"); }
        }

        private string _cGroupFilter;
        public string cGroupFilter
        {
            get { return _cGroupFilter; }
            set { _cGroupFilter = value; NotifyPropertyChanged("cGroupFilter"); }
        }

        private string _cBranchFilter;
        public string cBranchFilter
        {
            get { return _cBranchFilter; }
            set { _cBranchFilter = value; NotifyPropertyChanged("cBranchFilter"); }
        }

        /// <summary>
        /// Comma-separated trader IDs for the form, for example "1,10,15". The same comma format is
        /// stored on each model, while the mapping CSV files use '/' between IDs.
        /// </summary>
        private string _Mappedtraders;
        public string Mappedtraders
        {
            get { return _Mappedtraders; }
            set { _Mappedtraders = value; NotifyPropertyChanged("Mappedtraders"); }
        }

        private string _Mobile;
        public string Mobile
        {
            get { return _Mobile; }
            set { _Mobile = value; NotifyPropertyChanged("Mobile"); }
        }

        private string _Status;
        public string Status
        {
            get { return _Status; }
            set { _Status = value; NotifyPropertyChanged("Status"); }
        }


        /// <summary>
        /// The three modes in a fixed order. Code elsewhere uses index 0 to mean Add and index 1 to
        /// mean Modify, so the order must not change.
        /// </summary>
        private BindingList<string> _ClientAddModify = new BindingList<string>();
        public BindingList<string> ClientAddModify
        {
            get
            {
                return _ClientAddModify;
            }
            set
            {
                _ClientAddModify = value;
                NotifyPropertyChanged("ClientAddModify");
            }
        }

        /// <summary>
        /// Copy modes compared by text in Copy_click. Index 0, Append, is the default the list
        /// returns to after a Replace.
        /// </summary>
        private BindingList<string> _copyClientOption;
        public BindingList<string> copyClientOption
        {
            get
            {
                return _copyClientOption;
            }
            set
            {
                _copyClientOption = value;
                NotifyPropertyChanged("copyClientOption");
            }
        }

        private string _selectedCopyOption;
        public string selectedCopyOption
        {
            get
            {
                return _selectedCopyOption;
            }
            set
            {
                _selectedCopyOption = value;
                NotifyPropertyChanged("selectedCopyOption");
            }
        }

        /// <summary>
        /// Holds just "CLIENT". Reset and clientUpload_click both use index 0 as the stored client
        /// type.
        /// </summary>
        private BindingList<string> _ClientType;
        public BindingList<string> ClientType
        {
            get { return _ClientType; }
            set { _ClientType = value; NotifyPropertyChanged("ClientType"); }
        }

        /// <summary>
        /// Trading status names in code order: upload code 1 maps to index 0, and so on up to 5 at
        /// index 4. ExportClient_click and UploadInLocalFile map the same strings back to the
        /// digits 1 to 5.
        /// </summary>
        private BindingList<string> _TraderStatusList;
        public BindingList<string> TraderStatusList
        {
            get { return _TraderStatusList; }
            set { _TraderStatusList = value; NotifyPropertyChanged("TraderStatusList"); }
        }
        #region filter
        /// <summary>
        /// Each filter list starts with fixed entries ("All" and "Unmap" for traders, "All" and
        /// "Not Assigned" for groups, plus "HO(Head Office)" for branches). Filter_click translates
        /// these into the values stored on trader records.
        /// </summary>
        private BindingList<string> _cTraderIDList;
        public BindingList<string> cTraderIDList
        {
            get
            {
                return _cTraderIDList;
            }
            set { _cTraderIDList = value; NotifyPropertyChanged("cTraderIDList"); }
        }
        private BindingList<string> _cGroupList;
        public BindingList<string> cGroupList
        {
            get
            {
                return _cGroupList;
            }
            set { _cGroupList = value; NotifyPropertyChanged("cGroupList"); }
        }

        private BindingList<string> _cBranchList;
        public BindingList<string> cBranchList
        {
            get
            {
                return _cBranchList;
            }
            set { _cBranchList = value; NotifyPropertyChanged("cBranchList"); }
        }
        #endregion
        private string _Replytxt;
        public string Replytxt
        {
            get
            {
                return _Replytxt;
            }
            set
            {
                _Replytxt = value;
                NotifyPropertyChanged("Replytxt");
            }
        }

        private string _txtClientSearch;
        public string txtClientSearch
        {
            get { return _txtClientSearch; }
            set { _txtClientSearch = value; NotifyPropertyChanged("txtClientSearch"); }
        }

        /// <summary>
        /// Only Add mode enables textBox1 on the open ClientMaster window, so the client ID cannot
        /// be retyped while modifying or deleting. The value must not be null because the setter
        /// calls Equals on it, and a ClientMaster window must be open.
        /// </summary>
        private string _SelectedAddModify;
        public string SelectedAddModify
        {
            get
            {
                return _SelectedAddModify;
            }
            set
            {
                _SelectedAddModify = value;
                if (SelectedAddModify.Equals("Add"))
                {
                    System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ClientReports.ClientMaster>(Application.Current.Windows)).textBox1.IsEnabled = true;
                }
                else
                {
                    System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ClientReports.ClientMaster>(Application.Current.Windows)).textBox1.IsEnabled = false;
                }
                NotifyPropertyChanged("SelectedAddModify");
            }
        }
        private string _ADDVis;
        public string ADDVis
        {
            get { return _ADDVis; }
            set { _ADDVis = value; NotifyPropertyChanged("ADDVis"); }
        }

        private string _ModifyVis;
        public string ModifyVis
        {
            get { return _ModifyVis; }
            set { _ModifyVis = value; NotifyPropertyChanged("ModifyVis"); }
        }

        private string _SelectedClientType;
        public string SelectedClientType
        {
            get { return _SelectedClientType; }
            set { _SelectedClientType = value; NotifyPropertyChanged("SelectedClientType"); }
        }

        private string _SelectedTrdStatus;
        public string SelectedTrdStatus
        {
            get { return _SelectedTrdStatus; }
            set { _SelectedTrdStatus = value; NotifyPropertyChanged("SelectedTrdStatus"); }
        }

        /// <summary>
        /// Source client for copying a trader mapping. It is kept through a multi-select copy
        /// because Reset clears it only when multiple selection is off.
        /// </summary>
        private string _FromClientId;
        public string FromClientId
        {
            get { return _FromClientId; }
            set { _FromClientId = value; NotifyPropertyChanged("FromClientId"); }
        }

        /// <summary>
        /// Target clients for a copy, joined with commas, such as "C1002,C1003". UpdateDataGrid
        /// fills it from the grid's multi-selection.
        /// </summary>
        private string _ToClientId;
        public string ToClientId
        {
            get { return _ToClientId; }
            set { _ToClientId = value; NotifyPropertyChanged("ToClientId"); }
        }
        /// <summary>
        /// Backing field of the ClientMasterBack command below. Every command in this region is
        /// created on its first access and then reused from its backing field.
        /// </summary>
        private RelayCommand _TraderRightsWindow;

        public RelayCommand ClientMasterBack
        {
            get
            {
                return _TraderRightsWindow ?? (_TraderRightsWindow = new RelayCommand(e => ClientMasterBack_Click(e)));
            }
        }

        private RelayCommand _ExportClient;
        public RelayCommand ExportClient
        {
            get
            {
                return _ExportClient ?? (_ExportClient = new RelayCommand(e => ExportClient_click(e)));
            }
        }

        private RelayCommand _ExportClientMapping;
        public RelayCommand ExportClientMapping
        {
            get
            {
                return _ExportClientMapping ?? (_ExportClientMapping = new RelayCommand(e => ExportClientMapping_click(e)));
            }
        }

        private RelayCommand _Copy;
        public RelayCommand Copy
        {
            get
            {
                return _Copy ?? (_Copy = new RelayCommand(e => Copy_click(e)));
            }
        }

        private RelayCommand _clientUpload;
        public RelayCommand clientUpload
        {
            get
            {
                return _clientUpload ?? (_clientUpload = new RelayCommand(e => clientUpload_click()));
            }
        }

        private RelayCommand _ClientMappingUpload;
        public RelayCommand ClientMappingUpload
        {
            get
            {
                return _ClientMappingUpload ?? (_ClientMappingUpload = new RelayCommand(e => ClientMappingUpload_click()));
            }
        }

        private RelayCommand _ClientMasterNext;
        public RelayCommand ClientMasterNext
        {
            get
            {
                return _ClientMasterNext ?? (_ClientMasterNext = new RelayCommand(e => ClientMasterNext_Click(e)));
            }
        }

        private RelayCommand _Filter;
        public RelayCommand Filter
        {
            get
            {
                return _Filter ?? (_Filter = new RelayCommand(e => Filter_click(e)));
            }
        }

        private RelayCommand _TraderStatusformat;
        public RelayCommand TraderStatusformat
        {
            get
            {
                return _TraderStatusformat ?? (_TraderStatusformat = new RelayCommand(e => TraderStatusformat_click(e)));
            }
        }

        private RelayCommand _TraderStatusUpload;
        public RelayCommand TraderStatusUpload
        {
            get
            {
                return _TraderStatusUpload ?? (_TraderStatusUpload = new RelayCommand(e => TraderStatusUpload_click()));
            }
        }

        private RelayCommand _sampleUpload;
        public RelayCommand sampleUpload
        {
            get
            {
                return _sampleUpload ?? (_sampleUpload = new RelayCommand(e => sampleUpload_click()));
            }
        }

        private RelayCommand _Submit;
        public RelayCommand Submit
        {
            get
            {
                // Submit runs ModelCreation, which checks the form and then adds, modifies or
                // deletes according to SelectedAddModify.
                return _Submit ?? (_Submit = new RelayCommand(e => ModelCreation()));
            }
        }

        private RelayCommand _btnGo_Click;
        public RelayCommand btnGo_Click
        {
            get
            {
                return _btnGo_Click ?? (_btnGo_Click = new RelayCommand(e => ClientSearch(e)));
            }
        }

        private RelayCommand _OnModify;
        public RelayCommand OnModify
        {
            get
            {
                // Runs ModifyGrid directly, so none of ModelCreation's name, type or email checks
                // are applied on this path.
                return _OnModify ?? (_OnModify = new RelayCommand(e => ModifyGrid()));
            }
        }

        private RelayCommand _SelectionChanged;
        public RelayCommand SelectionChanged
        {
            get
            {
                // Fires on grid selection changes and copies the selected row or rows into the
                // form.
                return _SelectionChanged ?? (_SelectionChanged = new RelayCommand(e => UpdateDataGrid(e)));
            }
        }

        private RelayCommand _ClickToCopyCheck;
        public RelayCommand ClickToCopyCheck
        {
            get
            {
                return _ClickToCopyCheck ?? (_ClickToCopyCheck = new RelayCommand(e => copyCheck(e)));
            }
        }

        private RelayCommand _BranchSelectionChanged;
        public RelayCommand BranchSelectionChanged
        {
            get
            {
                // The branch and group combos share one handler: 1 means the branch changed, and 2
                // means the group changed.
                return _BranchSelectionChanged ?? (_BranchSelectionChanged = new RelayCommand(e => BranchSelectionChanged_click(1)));
            }
        }

        private RelayCommand _GroupSelectionChanged;
        public RelayCommand GroupSelectionChanged
        {
            get
            {
                return _GroupSelectionChanged ?? (_GroupSelectionChanged = new RelayCommand(e => BranchSelectionChanged_click(2)));
            }
        }

        private RelayCommand _ClickToCopyUncheck;
        public RelayCommand ClickToCopyUncheck
        {
            get
            {
                return _ClickToCopyUncheck ?? (_ClickToCopyUncheck = new RelayCommand(e => copyUnCheck()));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// SampleUpload_click
        /// This method opens the file dialog box for the sample uplaod
        /// </summary>
        private void sampleUpload_click()
        {
            // Two writers are used because the method writes two files: the client sample and the
            // mapping sample.
            StreamWriter stream = null;
            StreamWriter stream1 = null;
            try
            {
                Microsoft.Win32.SaveFileDialog saveFile = new Microsoft.Win32.SaveFileDialog();
                // Resolves a "User" folder under the current directory. For example,
                // "<current>\User/" becomes the full path "<current>\User\", and GetDirectoryName
                // drops the trailing separator to give "<current>\User".
                saveFile.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));

                // Creating the folder lets the dialog open there even on first use.
                if (!Directory.Exists(saveFile.InitialDirectory))
                    Directory.CreateDirectory(saveFile.InitialDirectory);

                saveFile.DefaultExt = ".csv";
                saveFile.Filter = "CSV Files (.csv)|*.csv";
                saveFile.FileName = "Sample_Client_Upload_File";

                // If the dialog is cancelled, the method returns before the mapping sample is
                // written.
                if (saveFile.ShowDialog() == true)
                {
                    stream = File.CreateText(saveFile.FileName);
                    if (stream != null)
                    {
                        // The sample starts with the same header that clientUpload_click demands,
                        // followed by five rows that use status codes 1 to 5 in the fifth column
                        // and an empty filler column at the end.
                        stream.WriteLine(ClientExportHeader);
                        stream.WriteLine("C1001,ALPHA,CLIENTONE,CLIENT,2,9000000001,client1@mail.example,");
                        stream.WriteLine("C1002,BRAVO,CLIENTTWO,INST,1,9000000002,client2@mail.example,");
                        stream.WriteLine("C1003,CHARLIE,CLIENTTHREE,INST,5,9000000003,client3@mail.example,");
                        stream.WriteLine("C1004,DELTA,CLIENTFOUR,CLIENT,4,9000000004,client4@mail.example,");
                        stream.WriteLine("C1005,ECHO,CLIENTFIVE,CLIENT,3,9000000005,client5@mail.example,");
                        stream.Flush();
                        // The writer is closed here to finish the file. Closing it again in the
                        // finally block has no further effect.
                        stream.Close();
                    }
                }
                else
                    return;

                // The mapping sample is written beside the chosen file under a fixed name, so it
                // replaces any earlier file with that name.
                string tempPath = System.IO.Path.GetDirectoryName(saveFile.FileName);

                stream1 = File.CreateText(tempPath + "\\Sample_Client_Mapping_Upload_File.csv");
                if (stream1 != null)
                {
                    // This header must match the exact text ClientMappingUpload_click compares,
                    // including the double space. Spaces around '/' in the rows are accepted
                    // because int.TryParse allows leading and trailing white space, so "1 / 10"
                    // yields 1 and 10.
                    stream1.WriteLine("Client ID (Max 10 characters),Trader ID  (Max 20 traders separated by '/')");
                    stream1.WriteLine("C1001,1 / 10 / 15 / 4");
                    stream1.WriteLine("C1002,5");
                    stream1.WriteLine("C1003,1 / 2 / 3 / 4");
                    stream1.WriteLine("C1004,1");
                    stream1.WriteLine("C1005,3 / 5 / 2 / 4");
                    stream1.Flush();
                    stream1.Close();
                }
                // The message names the chosen client file path, and the mapping sample sits in
                // that same folder.
                Replytxt = "Sample files for client and mapping upload are saved in" + saveFile.FileName + " folder";
            }
            catch (IOException ioEx)
            {
                ExceptionUtility.LogError(ioEx);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
                if (stream1 != null)
                    stream1.Close();
            }
        }

        /// <summary>
        /// TraderStatusUpload_click
        /// This method opens the file dialog box for the Status uplaod
        /// </summary>
        private void TraderStatusUpload_click()
        {
            // The dialog setup matches the other upload methods. It opens in the User folder and
            // lists only CSV files.
            Microsoft.Win32.OpenFileDialog openFile = new Microsoft.Win32.OpenFileDialog();
            openFile.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));

            if (!Directory.Exists(openFile.InitialDirectory))
                Directory.CreateDirectory(openFile.InitialDirectory);

            openFile.DefaultExt = ".csv";
            openFile.Filter = "CSV Files (.csv)|*.csv";
            openFile.ReadOnlyChecked = true;
            openFile.Title = "LOAD FILE!";

            // The dialog result is read before anything else. On cancel, the method skips reading
            // the file and ends.
            bool? dlgResult = openFile.ShowDialog();
            StreamReader mReadStream = null;
            FileStream ReadStream = null;
            // ErrorCollection is a shared list that BatchErrorWindow displays, so it is emptied
            // before this upload adds lines for failed rows.
            CommonFunctions.ErrorCollection.Clear();
            ObservableCollection<TraderEntitlementModel> tempTrdEntColl = new ObservableCollection<TraderEntitlementModel>();
            if (dlgResult == true)
            {
                try
                {
                    // FileShare.ReadWrite lets the file be read even while another program keeps
                    // it open for writing. An IOException is still reported by the catch below.
                    ReadStream = File.Open(openFile.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    mReadStream = new StreamReader(ReadStream, System.Text.Encoding.Default);
                    StringBuilder sb = new StringBuilder();
                    int errCount = 0;
                    int count = 0;
                    // The header must split into exactly two fields. An empty file makes ReadLine
                    // return null, so Split throws and the general catch logs the error.
                    string[] columns = mReadStream.ReadLine().Split(',');
                    if (columns.Length != 2)
                    {
                        MessageBox.Show("File Format Not Acceptable", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // The header is checked only by prefix after trimming and upper-casing, so the
                    // sample header with its text in parentheses passes.
                    if (columns[0].Trim().ToUpper().StartsWith("CLIENT CODE") && columns[1].Trim().ToUpper().StartsWith("TRADING STATUS"))
                    {
                        ClientEntitlementModel csEntMdl = null;
                        while (!mReadStream.EndOfStream)
                        {
                            // count is the number of the data row, starting at 1 for the line
                            // after the header. It prefixes each error line shown to the user.
                            count += 1;
                            string[] fileData = mReadStream.ReadLine().Split(',');
                            // Split always returns at least one element, so index 0 exists. The ID
                            // is trimmed and upper-cased before it is compared with the stored
                            // IDs.
                            string clientId = fileData[0]?.Trim().ToUpper();
                            // Each row must have exactly two fields: the client code and the
                            // status code.
                            if (fileData.Length != 2)
                            {
                                sb.Append("Invalid numbers of arguments");
                                errCount += 1;
                            }
                            else if (!String.IsNullOrEmpty(clientId))
                            {
                                // The client is looked up in the full list. The model found is
                                // edited in place further down.
                                csEntMdl = NewClientMastertCollection.FirstOrDefault(x => x.ClientID == clientId);
                                bool validClientId = true;
                                // "E+" catches IDs a spreadsheet turned into scientific notation.
                                // For example, "1.23E+11" parses to 123000000000, which has 12
                                // digits and exceeds 11, so it is rejected. Text with "E+" that is
                                // not a number makes Parse throw, which ends the whole upload
                                // through the general catch.
                                if (clientId.Contains("E+"))
                                {
                                    decimal decimalvalue = decimal.Parse(clientId, NumberStyles.Float);
                                    if (decimalvalue.ToString().Length > 11)
                                    {
                                        sb.Append("Client Id is more than 10 Characters");
                                        errCount += 1;
                                        validClientId = false;
                                    }
                                }
                                else
                                {
                                    // Plain IDs longer than 11 characters are rejected before any
                                    // lookup is reported.
                                    if (clientId.Length > 11)
                                    {
                                        sb.Append("Client Id is more than 10 Characters");
                                        errCount += 1;
                                        validClientId = false;
                                    }
                                }
                                if (validClientId)
                                {
                                    if (csEntMdl == null)
                                    {
                                        sb.Append("Invalid Client Id");
                                        errCount += 1;
                                    }
                                    else
                                    {
                                        // The status field may carry spaces around the digit,
                                        // because TryParse allows leading and trailing white
                                        // space.
                                        if (Int32.TryParse(fileData[1], out int val))
                                        {
                                            bool validStatus = true;
                                            // Codes 1 to 5 become the same status strings that
                                            // TraderStatusList holds, so ExportClient_click can
                                            // turn them back into the same digits.
                                            switch (val)
                                            {
                                                case 1:
                                                    csEntMdl.Status = "Active";
                                                    break;

                                                case 2:
                                                    csEntMdl.Status = "Debarred";
                                                    break;

                                                case 3:
                                                    csEntMdl.Status = "Inactive";
                                                    break;

                                                case 4:
                                                    csEntMdl.Status = "Only HO Allowed";
                                                    break;

                                                case 5:
                                                    csEntMdl.Status = "Only Sell Allowed";
                                                    break;

                                                default:
                                                    sb.Append("Invalid Trading Status");
                                                    validStatus = false;
                                                    break;
                                            }
                                            if (validStatus)
                                            {
                                                // The model has already been changed in place.
                                                // TryUpdate swaps the entry only when the dictionary
                                                // currently holds a value equal to this same model.
                                                CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.TryUpdate(clientId, csEntMdl, csEntMdl);
                                                // Removing and re-adding the edited model raises
                                                // collection-change notices for it and moves it to
                                                // the end of the full list. Reset later re-sorts the
                                                // shown list.
                                                NewClientMastertCollection.Remove(csEntMdl);
                                                NewClientMastertCollection.Add(csEntMdl);
                                            }
                                        }
                                        else
                                        {
                                            sb.Append("Invalid Trading status");
                                            errCount += 1;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                sb.Append("Client Id cannot be empty");
                                errCount += 1;
                            }

                            // Each row that failed gets one line in the error list, for example "3
                            // : Invalid Client Id".
                            if (sb.Length != 0)
                            {
                                CommonFrontEnd.Common.CommonFunctions.ErrorCollection.Add(count + " : " + sb.ToString());
                                sb.Clear();
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("File Format Not Acceptable", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // Both outcomes show the batch window modally, with TotalCount set to the
                    // number of rows read. Rows with a valid status were already applied during
                    // the loop either way.
                    if (errCount == 0)
                    {
                        BatchErrorWindowVM.TotalCount = count;
                        BatchErrorWindow batch = new BatchErrorWindow();
                        batch.Title = "Load File Errors";
                        batch.Owner = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ClientReports.ClientMaster>(Application.Current.Windows));
                        batch.Activate();
                        batch.ShowDialog();
                        batch.Focus();

                        // On success, Reset rebuilds the grid from the full list so the new
                        // statuses appear in sorted order.
                        Reset();
                        Replytxt = "Trading status uploaded successfully";
                    }
                    else
                    {
                        BatchErrorWindowVM.TotalCount = count;
                        BatchErrorWindow batch = new BatchErrorWindow();
                        batch.Title = "Load File Errors";
                        batch.Owner = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ClientReports.ClientMaster>(Application.Current.Windows));
                        batch.Activate();
                        batch.ShowDialog();
                        batch.Focus();
                    }
                }
                catch (IOException ioEx)
                {
                    // An IOException here usually means another program holds the file without
                    // sharing, so the user is asked to close it.
                    MessageBox.Show("The selected file might be in use by some other application. please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex);
                }
                finally
                {
                    // Closing the reader also closes the FileStream it wraps.
                    if (mReadStream != null)
                        mReadStream.Close();
                }
            }

        }

        /// <summary>
        /// TraderStatusformat_click
        /// This method saves the sample format for the trading status upload
        /// </summary>
        /// <param name="e"></param>
        private void TraderStatusformat_click(object e)
        {
            // Writes a two-column sample for the trading status upload in the User folder.
            StreamWriter stream = null;
            try
            {
                Microsoft.Win32.SaveFileDialog saveExport = new Microsoft.Win32.SaveFileDialog();
                saveExport.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));

                if (!Directory.Exists(saveExport.InitialDirectory))
                    Directory.CreateDirectory(saveExport.InitialDirectory);

                saveExport.DefaultExt = ".csv";
                saveExport.Filter = "CSV Files (.csv)|*.csv";
                saveExport.FileName = "Sample_Client_Trading_Status_Uplaod_File";

                // Cancel makes ShowDialog return false, and the method returns without writing
                // anything.
                if (saveExport.ShowDialog().Value == true)
                {
                    // CreateText overwrites any existing file of that name.
                    stream = File.CreateText(saveExport.FileName);
                    // The header starts with "Client Code" and "Trading Status", which are the two
                    // prefixes TraderStatusUpload_click checks for.
                    stream.WriteLine("Client Code (Max 10 characters),Trading Status (Active-1/ Blocked-2/ Inactive-3/Only HO Allowed- 4/Only sell allowed - 5)");
                    stream.WriteLine("C1001,2");
                    stream.WriteLine("C1002,1");
                    stream.WriteLine("C1003,5");
                    stream.WriteLine("C1004,4");
                    stream.WriteLine("C1005,3");
                    Replytxt = "Format Status File saved in file: " + saveExport.FileName;
                }
                else
                    return;
            }
            catch (IOException ioEx)
            {
                MessageBox.Show("this file may be opened in some other application , please close the file and try again.", "Warning", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                // Closing the writer flushes the buffered rows, so the file holds nothing until
                // this point runs.
                if (stream != null)
                    stream.Close();
            }
        }



        /// <summary>
        /// ExportClient_click
        /// This method saves saves the clients tradingStatus in the file
        /// </summary>
        /// <param name="e"></param>
        private void ExportClient_click(object e)
        {
            StreamWriter stream = null;
            try
            {
                Microsoft.Win32.SaveFileDialog saveExport = new Microsoft.Win32.SaveFileDialog();
                saveExport.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));

                if (!Directory.Exists(saveExport.InitialDirectory))
                    Directory.CreateDirectory(saveExport.InitialDirectory);

                saveExport.DefaultExt = ".csv";
                saveExport.Filter = "CSV Files (.csv)|*.csv";

                // The export writes every client in the full list, not just the filtered rows on
                // screen.
                if (saveExport.ShowDialog().Value == true)
                {
                    stream = File.CreateText(saveExport.FileName);
                    // The export uses the same header as the upload, so an exported file can be
                    // uploaded again as it is.
                    stream.Write(ClientExportHeader);
                    stream.WriteLine();
                    int counter = 1;

                    // Rows are written in client ID order. Each status string is mapped back to
                    // its code, and any status not in the list is written as 0, which
                    // clientUpload_click rejects.
                    foreach (var item in NewClientMastertCollection.OrderBy(x=>x.ClientID))
                    {
                        int status = 0;
                        switch (item.Status)
                        {
                            case "Active":
                                status = 1;
                                break;
                            case "Debarred":
                                status = 2;
                                break;
                            case "Inactive":
                                status = 3;
                                break;
                            case "Only HO Allowed":
                                status = 4;
                                break;
                            case "Only Sell Allowed":
                                status = 5;
                                break;
                        }
                        // Each row has seven fields and no filler, which the client upload accepts
                        // because it allows seven or eight fields.
                        stream.Write(item.ClientID + "," + item.FNAme + "," + item.LName + "," + item.Clienttype + "," + status.ToString() + "," + item.Mobile + "," + item.EmailAdress);
                        // A line break is written after every row except the last, so the file
                        // does not end with an empty line. The total from the unsorted list equals
                        // the number of sorted rows.
                        if (counter != NewClientMastertCollection.Count)
                            stream.WriteLine();
                        counter++;
                    }
                    Replytxt = "File exported successfully in " + saveExport.FileName;
                }
                else
                    return;
            }
            catch (IOException ioEx)
            {
                MessageBox.Show("this file may be opened in some other application , please close the file and try again.", "Warning", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

        }


        /// <summary>
        /// ExportClientMapping_click
        /// This method saves saves client mapping in the file
        /// </summary>
        /// <param name="e"></param>
        private void ExportClientMapping_click(object e)
        {
            StreamWriter stream = null;
            // Same header text that ClientMappingUpload_click requires, so this export can be
            // uploaded again.
            string mappingHeader = "Client ID (Max 10 characters),Trader ID  (Max 20 traders separated by '/')";
            try
            {
                Microsoft.Win32.SaveFileDialog saveExport = new Microsoft.Win32.SaveFileDialog();
                saveExport.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));

                if (!Directory.Exists(saveExport.InitialDirectory))
                    Directory.CreateDirectory(saveExport.InitialDirectory);

                saveExport.DefaultExt = ".csv";
                saveExport.Filter = "CSV Files (.csv)|*.csv";

                if (saveExport.ShowDialog().Value == true)
                {
                    stream = File.CreateText(saveExport.FileName);
                    stream.Write(mappingHeader);
                    stream.WriteLine();
                    int counter = 1;

                    foreach (var item in NewClientMastertCollection.OrderBy(x=>x.ClientID))
                    {
                        // Commas are replaced with '/' so the whole trader list stays in the
                        // second CSV column. For example, "1,10,15" becomes "1/10/15", which the
                        // mapping upload splits on '/'.
                        var traders = item.Mappedtraders.Replace(',', '/');

                        // A client with no traders is written as its ID followed by an empty
                        // field, which ClientMappingUpload_click reports as blank.
                        stream.Write(item.ClientID + "," + traders);
                        if (counter != NewClientMastertCollection.Count)
                            stream.WriteLine();
                        counter++;
                    }
                    Replytxt = "Client mapping file exported successfully in " + saveExport.FileName;
                }
                else
                    return;
            }
            catch (IOException ioEx)
            {
                MessageBox.Show("this file may be opened in some other application , please close the file and try again.", "Warning", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

        }

        /// <summary>
        /// Filter_click
        /// This method filters the Client grid
        /// </summary>
        /// <param name="e"></param>
        private void Filter_click(object e)
        {
            // Copies of the three filters are translated into the values stored on trader records.
            // The untranslated properties still decide which combination branch runs below.
            string tempGroupFilter = cGroupFilter, tempBranchFilter = cBranchFilter, tempTraderFilter = cTraderFilter;
            // Takes a snapshot of all trader records, which are used to turn branch and group
            // choices into trader IDs.
            ObservableCollection<TraderEntitlementModel> tempTrdColl = new ObservableCollection<TraderEntitlementModel>(CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values);
            // With no clients loaded, no filtering happens, and the count shown is whatever the
            // grid list already holds.
            if (NewClientMastertCollection.Count > 0)
            {
                // The combo shows "HO(Head Office)", but trader records store the branch as "HO".
                if (tempBranchFilter == "HO(Head Office)")
                {
                    tempBranchFilter = "HO";
                }
                // "Not Assigned" matches traders whose group or branch is an empty string.
                if (tempGroupFilter == "Not Assigned")
                {
                    tempGroupFilter = "";
                }
                if (tempBranchFilter == "Not Assigned")
                {
                    tempBranchFilter = "";
                }
                // "Unmap" becomes an empty string. A client with no traders has Mappedtraders
                // equal to "", whose Split gives [""], so the trader-only branch below matches it.
                if (tempTraderFilter == "Unmap")
                {
                    tempTraderFilter = "";
                }
                // The shown list is emptied first and then refilled with only the clients that
                // match.
                ClientMastertCollection.Clear();


                // When all three filters are "All", Reset shows every client and puts the filters
                // back to their first entries.
                if (cTraderFilter == "All" && cGroupFilter == "All" && cBranchFilter == "All")
                {
                    Reset();
                    Replytxt = RecordCount.ToString() + " Record(s) found";
                }
                else if (cTraderFilter == "All" && cGroupFilter == "All" && cBranchFilter != "All")
                {
                    // The branch is turned into its trader IDs, and a client is kept when any of
                    // its mapped traders is among them. For example, branch traders {1, 4} and
                    // client "4,7" intersect on 4, so the client is kept.
                    List<string> LTraderId = tempTrdColl.Where(x => x.Branch == tempBranchFilter).Select(x => x.TraderId).ToList();


                    foreach (var item in NewClientMastertCollection)
                    {
                        // Mapped traders are stored comma-separated, so splitting on ',' gives the
                        // client's trader IDs as text, comparable with TraderId.
                        List<string> LClientTrd = item.Mappedtraders.Split(',').ToList();
                        int lstCount = LTraderId.Intersect(LClientTrd).Count();
                        if (lstCount != 0)
                        {
                            ClientMastertCollection.Add(item);
                        }
                    }
                }

                else if (cTraderFilter == "All" && cGroupFilter != "All" && cBranchFilter == "All")
                {
                    // Group only: a client is kept when it maps at least one trader in the chosen
                    // group.
                    List<string> LTraderId = tempTrdColl.Where(x => x.TraderGroup == tempGroupFilter).Select(x => x.TraderId).ToList();
                    foreach (var item in NewClientMastertCollection)
                    {
                        List<string> LClientTrd = item.Mappedtraders.Split(',').ToList();
                        int lstCount = LTraderId.Intersect(LClientTrd).Count();
                        if (lstCount != 0)
                        {
                            ClientMastertCollection.Add(item);
                        }
                    }
                }

                else if (cTraderFilter != "All" && cGroupFilter == "All" && cBranchFilter == "All")
                {
                    // Trader only: this branch checks each client's own list and does not consult
                    // the trader master. For example, filter "4" keeps client "1,4".
                    foreach (var item in NewClientMastertCollection)
                    {
                        var LClientMAppedtrd = item.Mappedtraders.Split(',').ToList();
                        if (LClientMAppedtrd.Contains(tempTraderFilter))
                        {
                            ClientMastertCollection.Add(item);
                        }
                    }
                }

                else if (cTraderFilter == "All" && cGroupFilter != "All" && cBranchFilter != "All")
                {
                    // Group and branch: a trader must match both before it counts for a client.
                    List<string> LTraderId = tempTrdColl.Where(x => x.TraderGroup == tempGroupFilter && x.Branch == tempBranchFilter).Select(x => x.TraderId).ToList();
                    foreach (var item in NewClientMastertCollection)
                    {
                        List<string> LClientTrd = item.Mappedtraders.Split(',').ToList();
                        int lstCount = LTraderId.Intersect(LClientTrd).Count();
                        if (lstCount != 0)
                        {
                            ClientMastertCollection.Add(item);
                        }
                    }
                }

                else if (cTraderFilter != "All" && cGroupFilter != "All" && cBranchFilter == "All")
                {
                    // Trader and group: the chosen trader counts only when it belongs to the
                    // chosen group. Otherwise no client matches.
                    List<string> LTraderId = tempTrdColl.Where(x => x.TraderGroup == tempGroupFilter && x.TraderId == tempTraderFilter).Select(x => x.TraderId).ToList();
                    foreach (var item in NewClientMastertCollection)
                    {
                        List<string> LClientTrd = item.Mappedtraders.Split(',').ToList();
                        int lstCount = LTraderId.Intersect(LClientTrd).Count();
                        if (lstCount != 0)
                        {
                            ClientMastertCollection.Add(item);
                        }
                    }
                }

                else if (cTraderFilter != "All" && cGroupFilter == "All" && cBranchFilter != "All")
                {
                    // Trader and branch: the chosen trader counts only when it belongs to the
                    // chosen branch.
                    List<string> LTraderId = tempTrdColl.Where(x => x.Branch == tempBranchFilter && x.TraderId == tempTraderFilter).Select(x => x.TraderId).ToList();
                    foreach (var item in NewClientMastertCollection)
                    {
                        List<string> LClientTrd = item.Mappedtraders.Split(',').ToList();
                        int lstCount = LTraderId.Intersect(LClientTrd).Count();
                        if (lstCount != 0)
                        {
                            ClientMastertCollection.Add(item);
                        }
                    }
                }
                else if (cTraderFilter != "All" && cGroupFilter != "All" && cBranchFilter != "All")
                {
                    // All three filters set: the chosen trader must belong to both the chosen
                    // branch and the chosen group.
                    List<string> LTraderId = tempTrdColl.Where(x => x.Branch == tempBranchFilter && x.TraderId == tempTraderFilter && x.TraderGroup == tempGroupFilter).Select(x => x.TraderId).ToList();
                    foreach (var item in NewClientMastertCollection)
                    {
                        List<string> LClientTrd = item.Mappedtraders.Split(',').ToList();
                        int lstCount = LTraderId.Intersect(LClientTrd).Count();
                        if (lstCount != 0)
                        {
                            ClientMastertCollection.Add(item);
                        }
                    }
                }
            }
            ClientMastertCollection.OrderBy(x => x.ClientID);
            // The count and message reflect how many clients matched the filter.
            RecordCount = ClientMastertCollection.Count;
            // The search box is cleared because the filter result replaces any earlier search
            // result.
            txtClientSearch = "";
            Replytxt = RecordCount.ToString() + " Record(s) found";
        }

        /// <summary>
        /// ClientMasterBack_Click
        /// This method takes to back from ClientMaster to TraderMenu
        /// </summary>
        /// <param name="e"></param>
        private void ClientMasterBack_Click(object e)
        {
            // The form and filters are reset before the trader rights window is shown through the
            // static menu view model.
            Reset();
            TraderEntitlementMenuVM.TraderRightsWindow_Click(e);
        }

        /// <summary>
        /// ClientMasterNext_Click
        /// This method takes to next from ClientMasterNext to BlockUnblock
        /// </summary>
        /// <param name="e"></param>
        private void ClientMasterNext_Click(object e)
        {
            // The form is reset, the scrip block and unblock screen is opened, and this window is
            // hidden rather than closed, so the cached window and instance stay in use.
            Reset();
            TraderEntitlementMenuVM.ScripBlockUnblock_Click(e);
            System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ClientReports.ClientMaster>(Application.Current.Windows)).Hide();
        }

        /// <summary>
        /// ClientSearch
        /// This method search the grid according to the client id
        /// </summary>
        /// <param name="e"></param>
        private void ClientSearch(object e)
        {
            // The shown list is emptied first, and only matches are added back into it.
            ClientMastertCollection.Clear();

            if (!string.IsNullOrEmpty(txtClientSearch))
            {
                foreach (var item in NewClientMastertCollection)
                {

                    // Matching is by prefix and case-sensitive. For example, "C10" matches "C1001"
                    // and "C1002", but "c10" does not, because uploaded IDs are stored in upper
                    // case.
                    if (item.ClientID.StartsWith(txtClientSearch))
                        ClientMastertCollection.Add(item);
                }
                if (ClientMastertCollection.Count == 0)
                {
                    Replytxt = "No matching client(s) found.";
                    RecordCount = ClientMastertCollection.Count();
                }
                else
                {
                    ClientMastertCollection.OrderBy(x => x.ClientID);
                    RecordCount = ClientMastertCollection.Count;
                    Replytxt = RecordCount.ToString() + " Record(s) found.";
                }
            }
            else
            {
                // An empty search clears the message and shows every client again through Reset.
                Replytxt = "";
                Reset();
            }
        }

        /// <summary>
        /// Populate The Filters
        /// </summary>
        public void FilterPopulation()
        {
            // New list objects are created, and the combos are pointed at them below. Later
            // handlers change these same objects in place so the combos follow.
            cTraderIDList = new BindingList<string>();
            cGroupList = new BindingList<string>();
            cBranchList = new BindingList<string>();

            cTraderIDList.Clear();
            cGroupList.Clear();
            cBranchList.Clear();

            // Fixed choices go at the front of each list. "Unmap" selects clients with no traders,
            // and "Not Assigned" selects empty group or branch values.
            cTraderIDList.Insert(0, "All");
            cTraderIDList.Insert(1, "Unmap");

            cGroupList.Insert(0, "All");
            cGroupList.Insert(1, "Not Assigned");

            cBranchList.Insert(0, "All");
            cBranchList.Insert(1, "HO(Head Office)");
            cBranchList.Insert(2, "Not Assigned");

            // Trader IDs are listed in TraderIdSort order. This list holds TraderId values, while
            // BranchSelectionChanged_click refills it with TraderIdSort converted to text.
            foreach (var item in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.OrderBy(x => x.TraderIdSort))
            {
                cTraderIDList.Add(item.TraderId);    //traderid
            }

            foreach (var item in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.OrderBy(x => x.TraderGroup))
            {
                // Each non-empty group is listed once. The values come in group order because the
                // source was sorted first.
                if (!String.IsNullOrEmpty(item.TraderGroup) && !cGroupList.Contains(item.TraderGroup))
                    cGroupList.Add(item.TraderGroup);
            }

            foreach (var item in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.OrderBy(x => x.Branch))
            {
                // "HO" and "HO(Head Office)" are skipped because the fixed entry "HO(Head Office)"
                // already stands for that branch.
                if (!String.IsNullOrEmpty(item.Branch) && !cBranchList.Contains(item.Branch) && item.Branch != "HO" && item.Branch != "HO(Head Office)")
                    cBranchList.Add(item.Branch);
            }
            // The window may not be open yet, so the combos are set only when it is found:
            // comboBox gets branches, comboBox_Copy gets groups and comboBox_Copy1 gets traders.
            var window = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ClientReports.ClientMaster>(Application.Current.Windows));

            if (window != null)
            {
                window.comboBox.ItemsSource = cBranchList;
                window.comboBox_Copy.ItemsSource = cGroupList;
                window.comboBox_Copy1.ItemsSource = cTraderIDList;
            }

            //filter
            cTraderFilter = cTraderIDList[0];
            // Every filter starts at "All", the first entry of its list.
            cGroupFilter = cGroupList[0];
            cBranchFilter = cBranchList[0];
        }

        /// <summary>
        /// Populate Add Modify 
        /// This method set the Add, Modify And delete combo
        /// </summary>
        private void PopulateAddModify()
        {
            try
            {
                // The list is rebuilt in the order Add, Modify, Delete, because other code picks
                // Add and Modify by index.
                ClientAddModify.Clear();
                ClientAddModify.Add("Add");
                ClientAddModify.Add("Modify");
                ClientAddModify.Add("Delete");
                // Selecting Add enables the client ID box through the property setter.
                SelectedAddModify = ClientAddModify[0];
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Populate Copy Options
        /// This method set the "Append and Replace" drop down in combobox
        /// </summary>
        private void PopulateCopyOptions()
        {
            try
            {
                // Append comes first and is the default, so a copy adds traders unless Replace is
                // chosen.
                copyClientOption = new BindingList<string>();
                copyClientOption.Add("Append");
                copyClientOption.Add("Replace");
                selectedCopyOption = copyClientOption[0];
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Populate ClientType
        /// This method set the value to client type (CLIENT) 
        /// </summary>
        private void PopulateClientType()
        {
            try
            {
                ClientType = new BindingList<string>();
                // CLIENT is the only type offered. ModelCreation also requires the selection to
                // equal the name of ClientTypes.CLIENT.
                ClientType.Add("CLIENT");
                selectedClientType = ClientType[0];
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Populate TradingStatus
        /// This method set the value to Trading status (Active, Debarred, Inactive, Only HO Allowed, Only Sell Allowed
        /// </summary>
        private void PopulateTrdStatus()
        {
            // The order here fixes how upload codes 1 to 5 map to status names. Active, at index
            // 0, is the form default.
            TraderStatusList = new BindingList<string>();
            TraderStatusList.Add("Active");
            TraderStatusList.Add("Debarred");
            TraderStatusList.Add("Inactive");
            TraderStatusList.Add("Only HO Allowed");
            TraderStatusList.Add("Only Sell Allowed");
            SelectedTrdStatus = TraderStatusList[0];
        }

        /// <summary>
        /// Populate Data
        /// This method set the data to the grid.
        /// </summary>
        private void PopulateData()
        {
            try
            {
                // Clients are added in key order. The same model objects go into both collections,
                // so a change made to one model shows in both lists.
                foreach (var item in CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.OrderBy(x => x.Key))
                {
                    NewClientMastertCollection.Add(item.Value);
                    ClientMastertCollection.Add(item.Value);
                }
                // RecordCount starts as the number of clients loaded.
                RecordCount = ClientMastertCollection.Count;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// ModelCreation Method
        /// This method creates the model.
        /// </summary>
        private void ModelCreation()
        {
            try
            {
                // For Delete, a row must be selected and the client ID must not be an empty
                // string. The other checks are skipped.
                if (SelectedAddModify == "Delete")
                {
                    if (TESelectedItem == null || ClientID == "")
                    {
                        Replytxt = "No record selected for Deletion";
                        return;
                    }
                    DeleteFromGrid();
                }
                else
                {
                    // For Modify, a row must be selected. Add needs no selection.
                    if (SelectedAddModify == "Modify" && TESelectedItem == null)
                    {
                        Replytxt = "No record selected for updation";
                        return;
                    }

                    // The checks run in this order, and the first one that fails sets the message
                    // and stops: traders, ID, type, first name, last name, then email.
                    if (String.IsNullOrEmpty(Mappedtraders?.Trim()))
                    {
                        Replytxt = "Please specify traders.";
                        return;
                    }
                    if (String.IsNullOrEmpty(ClientID))
                    {
                        Replytxt = "Client ID field cannot be blank";
                        return;
                    }
                    // Only the CLIENT type may be saved from the form.
                    if (selectedClientType != Enum.GetName(typeof(ClientTypes), ClientTypes.CLIENT))
                    {
                        Replytxt = "Invalid Client Type. Please select Client type as Client only.";
                        return;
                    }
                    if (String.IsNullOrEmpty(FNAme?.Trim()))
                    {
                        Replytxt = "First name cannot be empty.";
                        return;
                    }
                    if (String.IsNullOrEmpty(LName?.Trim()))
                    {
                        Replytxt = "Last name cannot be empty.";
                        return;
                    }
                    if (!String.IsNullOrEmpty(EmailAdress) && !Regex.IsMatch(EmailAdress?.Trim(), "^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z]{2,4}$"))
                    {
                        Replytxt = "Enter a valid email";
                        return;
                    }

                    // The model is built here from the form fields. It is used only for Add,
                    // because the Modify branch calls ModifyGrid, which builds its own.
                    ClientEntitlementModel clientmodel = new ClientEntitlementModel();
                    clientmodel.ClientID = ClientID;
                    clientmodel.Clienttype = selectedClientType;
                    clientmodel.EmailAdress = EmailAdress;
                    clientmodel.FNAme = FNAme;
                    clientmodel.LName = LName;
                    // This local StringBuilder collects the valid trader IDs and hides the public
                    // str field inside this method.
                    StringBuilder str = new StringBuilder();
                    clientmodel.Mobile = Mobile;
                    clientmodel.Status = SelectedTrdStatus;
                    if (SelectedAddModify == "Add")
                    {
                        // The duplicate check looks at the shown list, which may be filtered.
                        // TryAdd on the dictionary further down still fails for any key already
                        // present.
                        var alreadyPresent = ClientMastertCollection.Any(x => x.ClientID == ClientID);
                        if (alreadyPresent)
                        {
                            Replytxt = "Client ID already present";
                            return;
                        }
                        // Split always returns at least one part, so traderCount is at least 1.
                        string[] traders = Mappedtraders?.Split(',');
                        int traderCount = traders.Length;
                        if (traderCount > 0)
                        {
                            int traderID = 0;
                            for (int i = 0; i < traderCount; i++)
                            {
                                // Each trader ID can be at most 3 characters, so "1000" is
                                // rejected before it is parsed.
                                if (traders[i].Length > 3)
                                {
                                    Replytxt = "Trader ID invalid";
                                    return;
                                }
                                // Parsing turns each part into the integer key of the trader
                                // dictionary. For example, " 5" parses to 5.
                                if (int.TryParse(traders[i], out traderID))
                                {
                                    // Each trader must exist in the trader master, and the first
                                    // one missing ends the add with its ID in the message.
                                    if (CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.ContainsKey(traderID))
                                    {
                                        traderexist = true;
                                        str.Append(traderID.ToString() + ",");
                                    }
                                    else
                                    {
                                        Replytxt = "Trader " + traders[i] + " not Present in Trader Records";
                                        return;
                                    }
                                }
                                else
                                {
                                    Replytxt = "Trader ID invalid";
                                    return;
                                }
                            }
                            if (traderexist)
                            {
                                // The trailing comma is removed, duplicates are dropped, and the
                                // list is joined again. For example, "1,10,01" collects as
                                // "1,10,1," and ends as "1,10", because parsing turns "01" into 1.
                                str.Remove(str.Length - 1, 1);
                                List<string> lst = new List<string>(str.ToString().Split(',').ToList().Distinct());
                                str.Clear();
                                for (int i = 0; i < lst.Count; i++)
                                {
                                    if (i == lst.Count - 1)
                                        str.Append(lst[i]);
                                    else
                                        str.Append(lst[i] + ",");
                                }
                                clientmodel.Mappedtraders = str.ToString();
                                Mappedtraders = str.ToString();
                                // TryAdd fails when the client ID is already a key in the shared
                                // dictionary. In that case nothing else changes.
                                if (CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.TryAdd(clientmodel.ClientID, clientmodel))
                                {
                                    // The new client joins the full list, and Reset then rebuilds
                                    // the sorted grid, clears the form and returns to Add mode.
                                    NewClientMastertCollection.Add(clientmodel);
                                    Replytxt = "Client details added successfully";
                                    Reset();
                                    TESelectedItem = null;
                                }
                                else
                                {
                                    Replytxt = "Client cannot be added";
                                    return;
                                }
                            }
                        }
                    }
                    else if (SelectedAddModify == "Modify")
                    {
                        ModifyGrid();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// DeleteFrom Grid
        /// This method deletes from the grid.
        /// </summary>
        private void DeleteFromGrid()
        {
            try
            {
                // Nothing happens when no clients are loaded.
                if (NewClientMastertCollection.Count() > 0)
                {
                    // The row's position in the full list is found through the model with this ID
                    // in the shown list.
                    int indexOfItem = NewClientMastertCollection.IndexOf(ClientMastertCollection.Where(x => x.ClientID == ClientID).FirstOrDefault());
                    ClientEntitlementModel model = null;
                    // Removing from the shared dictionary decides the outcome. The lists are
                    // changed only when the removal returned a model.
                    CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.TryRemove(ClientID, out model);

                    if (model != null)
                    {
                        NewClientMastertCollection.RemoveAt(indexOfItem);
                        ClientMastertCollection.Remove(model);
                        // The form is cleared field by field instead of through Reset, so the
                        // current search or filter stays on screen.
                        ClientID = string.Empty;
                        selectedClientType = ClientType[0];
                        EmailAdress = string.Empty;
                        FNAme = string.Empty;
                        LName = string.Empty;
                        Mappedtraders = string.Empty;
                        Mobile = string.Empty;
                        SelectedTrdStatus = TraderStatusList[0];
                        FromClientId = "";
                        ToClientId = "";
                        Replytxt = "Client details deleted successfully.";
                        TESelectedItem = null;
                        // Deletion ends in Add mode with no row selected.
                        SelectedAddModify = ClientAddModify[0];
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Saves the form's changes to the selected client, either from Submit in Modify mode or
        /// from the OnModify command. It replaces the stored model with a new object and then
        /// resets the form.
        /// </summary>
        public void ModifyGrid()
        {
            try
            {
                ClientEntitlementModel model = new ClientEntitlementModel();
                // This flag keeps UpdateDataGrid from resetting the form when the selection clears
                // during this method and later.
                IndexFlag = true;
                // The client's position in the full list is taken before the list is replaced
                // further down.
                int indexOfItem = NewClientMastertCollection.IndexOf(ClientMastertCollection.Where(x => x.ClientID == ClientID).FirstOrDefault());
                // The client must still exist in the shared dictionary, looked up by the trimmed
                // ID.
                if (CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.ContainsKey((ClientID)?.Trim()))
                {
                    // Trader rules match ModelCreation: each ID is under 4 characters, numeric and
                    // present in the trader master. The first failure stops the modify with no
                    // change made.
                    string[] traders = this.Mappedtraders.Split(',');
                    int traderCount = traders.Length;
                    StringBuilder str = new StringBuilder();
                    int traderID = 0;
                    if (traderCount > 0)
                    {
                        for (int i = 0; i < traderCount; i++)
                        {
                            if (traders[i].Length < 4 && int.TryParse(traders[i], out traderID))
                            {
                                if (CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.ContainsKey(traderID))
                                {
                                    traderexist = true;
                                    str.Append(traderID.ToString() + ",");
                                }
                                else
                                {
                                    Replytxt = "Trader " + traders[i] + " not Present in Trader Records.";
                                    return;
                                }
                            }
                            else
                            {
                                Replytxt = "Trader ID invalid";
                                return;
                            }
                        }
                    }
                    // Trailing comma, duplicates and leading zeros are removed the same way as in
                    // ModelCreation. The cleaned list is also written back to the form field.
                    if (traderexist)
                    {
                        str.Remove(str.Length - 1, 1);
                        List<string> lst = new List<string>(str.ToString().Split(',').ToList().Distinct());
                        str.Clear();
                        for (int i = 0; i < lst.Count; i++)
                        {
                            if (i == lst.Count - 1)
                                str.Append(lst[i]);
                            else
                                str.Append(lst[i] + ",");
                        }
                        Mappedtraders = str.ToString();
                        // A fresh model holds every form value, so fields not shown in the form
                        // are not carried over from the old model.
                        model.ClientID = ClientID;
                        model.Clienttype = selectedClientType;
                        model.EmailAdress = EmailAdress;
                        model.FNAme = FNAme;
                        model.LName = LName;
                        model.Mappedtraders = Mappedtraders;
                        model.Mobile = Mobile;
                        model.Status = SelectedTrdStatus;

                        // TryUpdate compares against the value just read by the indexer, so it
                        // succeeds unless that entry changes in between.
                        if (CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.TryUpdate((ClientID)?.Trim(), model, CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase[ClientID]))
                        {
                            // The new object replaces the old one at its position in the full
                            // list.
                            NewClientMastertCollection[indexOfItem] = model;
                            // The shown list is rebuilt from every client, so any filter or search
                            // on screen is dropped.
                            ClientMastertCollection = new ObservableCollection<ClientEntitlementModel>(NewClientMastertCollection.OrderBy(x => x.ClientID));
                            RecordCount = ClientMastertCollection.Count();
                            Replytxt = "Client details updated Successfully";
                        }
                        else
                        {
                            Replytxt = "Client not Modified";
                        }
                    }
                }
                else
                {
                    Replytxt = "Client doesn't exist";
                    return;
                }
                // Reset runs after both a successful and a failed TryUpdate, clearing the form and
                // selection.
                Reset();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// UpdateDataGrid
        /// This method updates the datagrid
        /// </summary>
        /// <param name="e"></param>
        private void UpdateDataGrid(object e)
        {
            // Any selection change puts the form into Modify mode, which also locks the client ID
            // box.
            SelectedAddModify = ClientAddModify[1];

            // In multi-select copy mode, the selected IDs are joined into the target field. For
            // example, C1002 and C1003 become "C1002,C1003".
            if (isMultipleSelectionOn)
            {
                StringBuilder str = new StringBuilder();
                for (int i = 0; i < SelectedItemsList.Count; i++)
                {
                    if (i == SelectedItemsList.Count - 1)
                        str.Append(SelectedItemsList[i].ClientID);
                    else
                    {
                        str.Append(SelectedItemsList[i].ClientID + ",");
                    }
                }
                // ToClientId is overwritten on every selection change, so it always lists exactly
                // the current selection.
                ToClientId = str.ToString();
            }
            // A selected row is copied into the form. It becomes the copy source only outside
            // multi-select mode, so the source chosen earlier is kept. When the selection is
            // cleared, the form is reset unless ModifyGrid has set IndexFlag.
            if (TESelectedItem != null)
            {
                ClientID = TESelectedItem.ClientID;
                selectedClientType = TESelectedItem.Clienttype;
                EmailAdress = TESelectedItem.EmailAdress;
                FNAme = TESelectedItem.FNAme;
                LName = TESelectedItem.LName;
                Mappedtraders = TESelectedItem.Mappedtraders;
                Mobile = TESelectedItem.Mobile;
                SelectedTrdStatus = TESelectedItem.Status;

                if (!isMultipleSelectionOn)
                    FromClientId = TESelectedItem.ClientID;
                Replytxt = "";
            }
            else if (!IndexFlag)
                Reset();
        }

        /// <summary>
        /// This method reset the form to default values
        /// </summary>
        private void Reset()
        {
            // ClientType and TraderStatusList must hold at least one entry each, because the
            // defaults are taken from index 0.
            ClientID = string.Empty;
            selectedClientType = ClientType[0];
            EmailAdress = string.Empty;
            FNAme = string.Empty;
            LName = string.Empty;
            Mappedtraders = string.Empty;
            Mobile = string.Empty;
            SelectedTrdStatus = TraderStatusList[0];

            // The filters go back to their first entries, which are "All" after both
            // FilterPopulation and BranchSelectionChanged_click.
            cTraderFilter = cTraderIDList[0];
            cGroupFilter = cGroupList[0];
            cBranchFilter = cBranchList[0];
            txtClientSearch = "";

            // During a multi-select copy the source client is kept, so only the targets are
            // cleared.
            if (!isMultipleSelectionOn)
            {
                FromClientId = "";
            }
            ToClientId = "";

            // A new sorted collection is assigned through the property, so its change notice
            // rebinds the grid.
            ClientMastertCollection = new ObservableCollection<ClientEntitlementModel>(NewClientMastertCollection.OrderBy(x => x.ClientID));
            RecordCount = ClientMastertCollection.Count();
            // The mode returns to Add before the selection is cleared, so clearing it does not
            // switch the mode to Modify.
            SelectedAddModify = ClientAddModify[0];
            TESelectedItem = null;
        }


        #region Mapping Upload
        /// <summary>
        /// This method uploads the file.
        /// </summary>
        private void ClientMappingUpload_click()
        {
            // Mappings refer to clients, so this upload refuses to start while no clients are
            // loaded.
            if (CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.Count == 0)
            {
                MessageBox.Show("Please Upload Client File Before Uploading Mapping File", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                Microsoft.Win32.OpenFileDialog openFile = new Microsoft.Win32.OpenFileDialog();

                openFile.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));

                if (!Directory.Exists(openFile.InitialDirectory))
                    Directory.CreateDirectory(openFile.InitialDirectory);

                openFile.DefaultExt = ".csv";
                openFile.Filter = "CSV Files (.csv)|*.csv";
                openFile.ReadOnlyChecked = true;
                openFile.Title = "LOAD FILE!";

                // The upload reads only when the dialog returns true. On cancel, only
                // IncrementalChecked is reset.
                bool? dlgResult = openFile.ShowDialog();
                FileStream ReadStream = null;
                StreamReader mReadStream = null;
                Dictionary<string, string> mappingDict = new Dictionary<string, string>();

                if (dlgResult == true)
                {
                    try
                    {
                        // The file is opened with read and write sharing so it can be read while
                        // another program keeps it open.
                        ReadStream = File.Open(openFile.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        mReadStream = new StreamReader(ReadStream, System.Text.Encoding.Default);
                        string firstLine = mReadStream.ReadLine();
                        StringBuilder sb = new StringBuilder();
                        // The error list is emptied before rows are checked.
                        ErrorCollection.Clear();
                        int errCount = 0;
                        // The header must equal this exact text, the same text the export and the
                        // sample write.
                        if (firstLine == "Client ID (Max 10 characters),Trader ID  (Max 20 traders separated by '/')")
                        {
                            int count = 0;
                            while (!mReadStream.EndOfStream)
                            {
                                // count is the number of the data row, starting at 1, and it
                                // prefixes error lines.
                                count++;
                                bool clientIdExists = false;
                                bool traderIdCheck = true;
                                
                                string[] columns = mReadStream.ReadLine().Split(',');
                                // A row with more than two fields has this noted in its error
                                // text, and the row is still checked.
                                if (columns.Length > 2)
                                {
                                    sb.Append("Invalid number of arguments.");
                                }
                                // These locals have the same names as the ClientID and
                                // Mappedtraders properties and hide them here, so nothing in this
                                // loop changes the form.
                                string ClientID = String.Empty, Mappedtraders = String.Empty;
                                if (columns.Count() > 0)
                                    ClientID = columns[0];
                                if (columns.Count() > 1)
                                    Mappedtraders = columns[1];
                                // An ID containing "E+" is treated as scientific notation from a
                                // spreadsheet and is measured after parsing. Here 11 characters or
                                // more is too long.
                                if (!String.IsNullOrEmpty(ClientID))
                                {
                                    if (ClientID.Contains("E+"))
                                    {
                                        decimal decimalvalue = decimal.Parse(ClientID, NumberStyles.Float);
                                        if (decimalvalue.ToString().Length >= 11)
                                        {
                                            sb.Append("Client Id exceeds maximum characters");
                                            errCount += 1;
                                            // This break leaves the whole row loop, so no later
                                            // rows are read. The non-zero errCount stops the file
                                            // from being applied.
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Plain IDs of 11 characters or more also end the reading
                                        // of the file.
                                        if (ClientID.Length >= 11)
                                        {
                                            sb.Append("Client Id exceeds maximum characters.");
                                            errCount += 1;
                                            break;
                                        }
                                    }
                                    // The ID must match a loaded client exactly, with no trimming
                                    // or upper-casing.
                                    if (NewClientMastertCollection.FirstOrDefault(x => x.ClientID == ClientID) != null)
                                    {
                                        clientIdExists = true;

                                    }
                                    else
                                    {
                                        sb.Append("Invalid Client Id.");
                                        errCount += 1;
                                    }
                                }
                                else
                                {
                                     sb.Append("Client Id cannot be blank");
                                    errCount += 1;
                                }
                                // Trader IDs are checked only for rows whose client exists.
                                if (clientIdExists)
                                {
                                    if (!String.IsNullOrEmpty(Mappedtraders))
                                    {
                                        // The raw trader text must be under 500 characters. That
                                        // is the width of the trader field written by
                                        // UploadInLocalFile.
                                        if(Mappedtraders.Length > 499)
                                        {
                                            sb.Append("Mapped Traders Exceeds maximum characters.");
                                            errCount += 1;
                                            break;
                                        }
                                        // Traders are separated by '/'. Each one must parse as an
                                        // integer and exist in the trader master, and the first
                                        // bad one stops checking the row.
                                        List<string> Traders = Mappedtraders.Split('/').ToList();
                                        StringBuilder sbTraders = new StringBuilder();
                                        foreach (string trader in Traders)
                                        {
                                            int traderId = 0;
                                            if (int.TryParse(trader, out traderId))
                                            {
                                                // A trader is accepted only if it exists in the
                                                // trader master, whatever filter is selected.
                                                if (!CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.ContainsKey(traderId))
                                                {
                                                    traderIdCheck = false;
                                                    sb.Append("Invalid Trader Id.");
                                                    errCount += 1;
                                                    break;
                                                }
                                                else
                                                {
                                                    // Valid IDs are written again without spaces or
                                                    // leading zeros. For example, "1 / 10 / 15" becomes
                                                    // "1/10/15" once the final '/' is removed below.
                                                    sbTraders.Append(traderId.ToString() + "/");
                                                }
                                            }
                                            else
                                            {
                                                traderIdCheck = false;
                                                sb.Append("Invalid Trader Id.");
                                                errCount += 1;
                                                break;
                                            }
                                        }
                                        Mappedtraders = sbTraders.ToString();
                                        if (Mappedtraders.Length != 0)
                                            Mappedtraders = Mappedtraders.Remove(Mappedtraders.Length - 1, 1);
                                    }
                                    else
                                    {
                                        traderIdCheck = false;
                                        sb.Append("Mapped Traders cannot be blank.");
                                        errCount += 1;
                                    }
                                }
                                // Only rows with a known client and only valid traders go into the
                                // dictionary. Every other row adds its error line.
                                if (clientIdExists && traderIdCheck)
                                {
                                    // A client listed on several rows collects all of their
                                    // traders. For example, "1/2" and then "3" becomes "1/2/3".
                                    // Duplicates are dropped later by Union or Distinct.
                                    if (mappingDict.ContainsKey(ClientID))
                                        mappingDict[ClientID] = mappingDict[ClientID] + "/" + Mappedtraders;
                                    else
                                        mappingDict.Add(ClientID, Mappedtraders);
                                }
                                else
                                {
                                    ErrorCollection.Add(count + " : " + sb.ToString());
                                    sb.Clear();
                                }
                            }
                            // The mapping is applied only when no row failed. The batch window is
                            // shown and closed before the in-memory update runs.
                            if (errCount == 0)
                            {
                                BatchErrorWindow batch = new BatchErrorWindow();
                                batch.Title = "Load File Errors";
                                batch.Owner = Application.Current.Windows.OfType<ClientReports.ClientMaster>().FirstOrDefault();
                                batch.Activate();
                                batch.ShowDialog();
                                batch.Focus();
                                uploadClientMappingInMemory(mappingDict);
                            }
                            else
                            {
                                BatchErrorWindow batch = new BatchErrorWindow();
                                batch.Title = "Load File Errors";
                                batch.Owner = Application.Current.Windows.OfType<ClientReports.ClientMaster>().FirstOrDefault();
                                batch.Activate();
                                batch.ShowDialog();
                                batch.Focus();
                            }
                        }
                        else
                        {
                            MessageBox.Show("File Format  not acceptable.", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    catch (IOException ex)
                    {
                        ExceptionUtility.LogError(ex);
                        MessageBox.Show("The selected file might be in use by some other application. please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(ex);
                    }
                    finally
                    {
                        // After any attempt, merge mode is selected again. The upload has already
                        // run inside the try block by this point, so the user's choice still
                        // applied to it.
                        IncrementalChecked = true;
                        if (mReadStream != null)
                            mReadStream.Close();
                    }
                }
                else
                {
                    IncrementalChecked = true;
                }
            }
        }

        /// <summary>
        /// This method upload the client mapping to In memory
        /// </summary>
        /// <param name="mappingDictToUpload"></param>
        private void uploadClientMappingInMemory(Dictionary<string, string> mappingDictToUpload)
        {
            // Writes validated mappings into the shared client models, either merged with their
            // existing traders or replacing them, and then resets the grid.
            ClientEntitlementModel ClientModelFromMemory = null;
            ClientEntitlementModel updatedClientModel = new ClientEntitlementModel();

        // An empty dictionary changes nothing and skips the Reset.
        if (mappingDictToUpload.Count() > 0)
            {
                // Merge mode: the file's traders are added to what each listed client already has,
                // and clients not in the file keep their mapping.
                if (IncrementalChecked)
                {
                    foreach (var item in mappingDictToUpload)
                    {
                        // The dictionary is searched by key. Value is null when the ID is not
                        // present, and that client is skipped.
                        ClientModelFromMemory = CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.FirstOrDefault(x => x.Key == item.Key).Value;
                        if (ClientModelFromMemory != null)
                        {
                            // Both variables point at the same model, so the assignment below
                            // changes the stored model in place before TryUpdate runs.
                            updatedClientModel = ClientModelFromMemory;
                            List<string> updatedMappedTraders = new List<string>();
                            // Union keeps the existing order and appends new IDs once each. For
                            // example, existing "1,4" with file "4/7" gives 1, 4, 7. An existing
                            // "" splits to one empty entry, which the next line removes.
                            updatedMappedTraders = ClientModelFromMemory.Mappedtraders.Split(',').ToList<string>().Union(item.Value.Split('/').ToList<string>()).ToList<string>();
                            updatedMappedTraders.RemoveAll(x => x == "");
                            StringBuilder sb = new StringBuilder();
                            sb.Append(updatedMappedTraders[0]);
                            for (int i = 1; i < updatedMappedTraders.Count; i++)
                            {
                                sb.Append("," + updatedMappedTraders[i]);
                            }
                            updatedClientModel.Mappedtraders = sb.ToString();
                         // Because the model was already changed in place, the comparison value is
                         // that same object. The displayed list's model is then given the same
                         // trader text.
                         if (CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.TryUpdate(item.Key, updatedClientModel, ClientModelFromMemory))
                            {
                                var clientModel = NewClientMastertCollection.FirstOrDefault(x => x.ClientID == item.Key);
                                clientModel.Mappedtraders = sb.ToString();
                            }
                        }
                    }
                }
                else if (FullReplaceChecked)
                {
                    // Replace mode: every client's mapping is wiped first, so clients missing from
                    // the file end up with no traders at all.
                    foreach (var item in CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase)
                        item.Value.Mappedtraders = "";
                    foreach (var item in mappingDictToUpload)
                    {
                        ClientModelFromMemory = CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.FirstOrDefault(x => x.Key == item.Key).Value;
                        if (ClientModelFromMemory != null)
                        {
                            updatedClientModel = ClientModelFromMemory;
                            List<string> updatedMappedTraders = new List<string>();
                            // Only the file's traders are kept, once each and in file order. For
                            // example, "3/1/3" becomes "3,1".
                            updatedMappedTraders = (item.Value.Split('/').ToList<string>()).Distinct().ToList();
                            updatedMappedTraders.RemoveAll(x => x == "");
                            List<string> list = updatedMappedTraders.Distinct().ToList();
                            StringBuilder sb = new StringBuilder();
                            sb.Append(updatedMappedTraders[0]);
                            for (int i = 1; i < updatedMappedTraders.Count; i++)
                                sb.Append("," + updatedMappedTraders[i]);
                            updatedClientModel.Mappedtraders = sb.ToString();

                            if (CommonFrontEnd.SharedMemories.MasterSharedMemory.objClientEntitlementDictBase.TryUpdate(item.Key, updatedClientModel, ClientModelFromMemory))
                            {
                                var clientModel = NewClientMastertCollection.FirstOrDefault(x => x.ClientID == item.Key);
                                clientModel.Mappedtraders = sb.ToString();
                            }
                        }
                    }
                }
                // Reset rebuilds the grid so the new mappings show up.
                Reset();
            }
        }
        #endregion

        /// <summary>
        /// This method uploads the file.
        /// </summary>
        private void clientUpload_click()
        {
            // The trader file must be loaded before clients can be uploaded.
            if (MasterSharedMemory.objTraderEntitlementDictBase.Count == 0)
            {
                MessageBox.Show("Please Upload Trader File before uploading Client File", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                Microsoft.Win32.OpenFileDialog openFile = new Microsoft.Win32.OpenFileDialog();

                // The dialog setup matches the other uploads: CSV files, opened in the User
                // folder.
                openFile.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));

                if (!Directory.Exists(openFile.InitialDirectory))
                    Directory.CreateDirectory(openFile.InitialDirectory);

                openFile.DefaultExt = ".csv";
                openFile.Filter = "CSV Files (.csv)|*.csv";
                openFile.ReadOnlyChecked = true;
                openFile.Title = "LOAD FILE!";

                bool? dlgResult = openFile.ShowDialog();
                StreamReader mReadStream = null;
                FileStream ReadStream = null;

                if (dlgResult == true)
                {
                    try
                    {
                        ObservableCollection<ClientEntitlementModel> tempClientCollection = new ObservableCollection<ClientEntitlementModel>();
                        // The file is opened with read and write sharing so it can be read while
                        // another program keeps it open.
                        ReadStream = File.Open(openFile.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        mReadStream = new StreamReader(ReadStream, System.Text.Encoding.Default);

                        // An empty file gives a null first line, which fails the header check
                        // below and shows the format error.
                        string firstLine = mReadStream?.ReadLine();

                        ErrorCollection.Clear();
                        // The first line must equal ClientExportHeader exactly.
                        if (firstLine == ClientExportHeader)
                        {
                            // count is the number of the data row, starting at 1. Valid rows are
                            // gathered in tempClientCollection and applied only when the whole
                            // file passes.
                            int count = 0;
                            StringBuilder sb = new StringBuilder();
                            while (!mReadStream.EndOfStream)
                            {
                                count++;
                                // Each line is split on plain commas, so a value that contains a
                                // comma changes the field count.
                                string[] columns = mReadStream.ReadLine().Split(',');
                                ClientEntitlementModel model = new ClientEntitlementModel();
                                // The loop body checks the whole row and does not use i. Any
                                // failure appends a message and breaks out, and a row that passes
                                // is checked again on each pass with the same result.
                                for (int i = 0; i < columns.Length; i++)
                                {
                                    // A row needs seven fields, or eight with the filler column
                                    // from the header.
                                    if (columns.Length < 7 || columns.Length > 8)
                                    {
                                        sb.Append("Invalid number of arguments.");
                                        break;
                                    }
                                    if (!String.IsNullOrEmpty(columns[0]))
                                    {
                                        // An ID containing "E+" is turned back into digits. For
                                        // example, "1.2E+5" becomes "120000". At most 11
                                        // characters are allowed.
                                        if (columns[0].Contains("E+"))
                                        {
                                            decimal decimalvalue = decimal.Parse(columns[0], NumberStyles.Float);
                                            if (decimalvalue.ToString().Length <= 11)
                                            {
                                                // Duplicates are checked only against earlier rows
                                                // of this file. IDs already in memory are merged or
                                                // replaced later by FromFileInMemory.
                                                if (tempClientCollection.Any(x => x.ClientID == decimalvalue.ToString()))
                                                {
                                                    sb.Append("Complete Client Id should be unique.");
                                                    break;
                                                }
                                                model.ClientID = decimalvalue.ToString().ToUpper();
                                            }
                                            else
                                            {
                                                sb.Append("Client Id exceeds max characters.");
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Plain IDs may be up to 11 characters long.
                                            if (columns[0].Length <= 11)
                                            {
                                                if (tempClientCollection.Any(x => x.ClientID == columns[0].Trim()))
                                                {
                                                    sb.Append("Complete Client Id should be unique.");
                                                    break;
                                                }
                                                // IDs are stored in upper case but not trimmed.
                                                model.ClientID = columns[0].ToUpper();
                                            }
                                            else
                                            {
                                                sb.Append("Client Id exceeds max characters.");
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sb.Append("Client Id cannot be blank.");
                                        break;
                                    }

                                    // The first name must be present and at most 20 characters,
                                    // and it is stored in upper case.
                                    if (!String.IsNullOrEmpty(columns[1]))
                                    {
                                        if (columns[1].Length <= 20)
                                            model.FNAme = columns[1].ToUpper();
                                        else
                                        {
                                            sb.Append("First Name exceeds maximum characters");
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        sb.Append("First Name cannot be blank.");
                                        break;
                                    }
                                    // The last name must be present and at most 19 characters, and
                                    // it is stored in upper case.
                                    if (!String.IsNullOrEmpty(columns[2]))
                                    {
                                        if (columns[2].Length <= 19)
                                            model.LName = columns[2].ToUpper();
                                        else
                                        {
                                            sb.Append("Last Name exceeds maximum characters");
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        sb.Append("Last Name cannot be blank.");
                                        break;
                                    }

                                    // CLIENT, INST and SPLCLI are all accepted and all stored as
                                    // "CLIENT", the single entry of ClientType.
                                    switch (columns[3].ToUpper())
                                    {

                                        case "CLIENT":
                                            model.Clienttype = ClientType[0];
                                            break;

                                        case "INST":
                                            model.Clienttype = ClientType[0];
                                            break;

                                        case "SPLCLI":
                                            model.Clienttype = ClientType[0];
                                            break;

                                        default:
                                            sb.Append("Invalid Client Type.");
                                            break;
                                    }
                                    // A break inside a switch only leaves the switch, so the error
                                    // text is checked here to stop the row.
                                    if (sb.Length != 0)
                                        break;
                                    // The status code, trimmed, picks TraderStatusList at index
                                    // code − 1, so "3" becomes Inactive.
                                    switch (columns[4]?.Trim())
                                    {
                                        case "1":
                                            model.Status = TraderStatusList[0];
                                            break;

                                        case "2":
                                            model.Status = TraderStatusList[1];
                                            break;

                                        case "3":
                                            model.Status = TraderStatusList[2];
                                            break;

                                        case "4":
                                            model.Status = TraderStatusList[3];
                                            break;

                                        case "5":
                                            model.Status = TraderStatusList[4];
                                            break;

                                        default:
                                            sb.Append("Invalid Trading status flag.");
                                            break;
                                    }
                                    if (sb.Length != 0)
                                        break;

                                    // Mobile is optional. When given, it must be at most 14
                                    // characters and, once trimmed, digits only, so a leading plus
                                    // sign is rejected.
                                    if (!String.IsNullOrEmpty(columns[5]))
                                    {
                                        // The pattern finds any run of non-digits, so any match
                                        // fails the check.
                                        Regex regex = new Regex(@"[^0-9]+");
                                        if (columns[5].Length <= 14 && !regex.IsMatch(columns[5].Trim()))
                                        {
                                            model.Mobile = columns[5];
                                        }
                                        else
                                        {
                                            if (columns[5].Length > 14)
                                            {
                                                sb.Append("Mobile no. exceeds maximum limit (14 digits)");
                                                break;
                                            }
                                            else
                                            {
                                                sb.Append("Enter Valid contact number.");
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        model.Mobile = "";
                                    }
                                    // Email is optional. When given, it must be under 50
                                    // characters and match the same pattern used by ModelCreation.
                                    if (!String.IsNullOrEmpty(columns[6]))
                                    {
                                        if (columns[6].Length >= 50)
                                        {
                                            sb.Append("Email ID exceeds maximum characters.");
                                            break;
                                        }
                                        else if (!Regex.IsMatch(columns[6]?.Trim(), "^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z]{2,4}$"))
                                        {
                                            sb.Append("Email ID not valid");
                                            break;
                                        }
                                        else
                                            model.EmailAdress = columns[6];
                                    }
                                    else
                                    {
                                        model.EmailAdress = "";
                                    }
                                    // New clients start with no traders. In merge mode, existing
                                    // clients keep their mapping because FromFileInMemory copies
                                    // only the other fields.
                                    model.Mappedtraders = "";
                                }
                                // A valid row is kept for loading. A failing row adds one line
                                // such as "4 : First Name cannot be blank." and clears the text
                                // for the next row.
                                if (sb.Length == 0)
                                {
                                    tempClientCollection.Add(model);
                                }
                                else
                                {
                                    ErrorCollection.Add(count + " : " + sb.ToString());
                                    sb.Clear();
                                }
                            }
                            // TotalCount is set to the number of valid rows, and the batch window
                            // is shown before anything is loaded.
                            if (ErrorCollection.Count == 0)
                            {
                                BatchErrorWindowVM.TotalCount = tempClientCollection.Count;
                                BatchErrorWindow batch = new BatchErrorWindow();
                                batch.Title = "Load File Errors";
                                batch.Owner = Application.Current.Windows.OfType<ClientReports.ClientMaster>().FirstOrDefault();
                                batch.Activate();
                                batch.ShowDialog();
                                batch.Focus();
                                // The clients are loaded only after the window closes, and only
                                // when every row passed.
                                FromFileInMemory(tempClientCollection);
                            }
                            else
                            {
                                BatchErrorWindowVM.TotalCount = tempClientCollection.Count;
                                BatchErrorWindow batch = new BatchErrorWindow();
                                batch.Title = "Load File Errors";
                                batch.Owner = Application.Current.Windows.OfType<ClientReports.ClientMaster>().FirstOrDefault();
                                batch.Activate();
                                batch.ShowDialog();
                                batch.Focus();
                            }
                        }
                        else
                        {
                            MessageBox.Show("File Format  not acceptable.", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    catch (IOException ex)
                    {
                        ExceptionUtility.LogError(ex);
                        MessageBox.Show("The selected file might be in use by some other application. please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(ex);
                    }
                    finally
                    {
                        // Merge mode is selected again after every attempt. FromFileInMemory has
                        // already run by then, so it used the user's choice.
                        IncrementalChecked = true;
                        if (mReadStream != null)
                            mReadStream.Close();
                    }
                }
                else
                {
                    return;
                }
                IncrementalChecked = true;
            }
        }

        #region upload from file in memory
        /// <summary>
        /// Loads validated client rows into the shared dictionary and the full list, using merge or
        /// replace mode, then resets the grid.
        /// </summary>
        private void FromFileInMemory(ObservableCollection<ClientEntitlementModel> tempClientCollection)
        {
            try
            {
                // Merge mode: new IDs are added, and existing IDs have their name, type, status,
                // mobile and email overwritten while their trader mapping stays.
                if (IncrementalChecked)
                {
                    {
                        foreach (var item in tempClientCollection)
                        {
                            // Value is null when the ID is not a key yet, which marks a new
                            // client.
                            var dictClient = MasterSharedMemory.objClientEntitlementDictBase.FirstOrDefault(x => x.Key == item.ClientID).Value;
                            if (dictClient == null)
                            {
                                MasterSharedMemory.objClientEntitlementDictBase.TryAdd(item.ClientID, item);
                                NewClientMastertCollection.Add(item);
                            }
                            else
                            {
                                // Fields are copied onto the stored model rather than replacing
                                // it, so the stored model keeps its trader list.
                                MasterSharedMemory.objClientEntitlementDictBase[item.ClientID].FNAme = item.FNAme;
                                MasterSharedMemory.objClientEntitlementDictBase[item.ClientID].LName = item.LName;
                                MasterSharedMemory.objClientEntitlementDictBase[item.ClientID].Clienttype = item.Clienttype;
                                MasterSharedMemory.objClientEntitlementDictBase[item.ClientID].Status = item.Status;
                                MasterSharedMemory.objClientEntitlementDictBase[item.ClientID].Mobile = item.Mobile;
                                MasterSharedMemory.objClientEntitlementDictBase[item.ClientID].EmailAdress = item.EmailAdress;

                                // dictClient and the dictionary value are the same model. Removing
                                // and re-adding it raises list notifications for the changed
                                // model.
                                NewClientMastertCollection.Remove(dictClient);
                                NewClientMastertCollection.Add(MasterSharedMemory.objClientEntitlementDictBase[item.ClientID]);
                            }
                        }
                    }
                }
                else if (FullReplaceChecked)
                {
                    // Replace mode: every existing client is dropped, including its trader
                    // mapping, and only the file's clients remain, with no traders.
                    MasterSharedMemory.objClientEntitlementDictBase.Clear();
                    NewClientMastertCollection.Clear();
                    ClientMastertCollection.Clear();
                    foreach (var item in tempClientCollection)
                    {
                        MasterSharedMemory.objClientEntitlementDictBase.TryAdd(item.ClientID, item);
                        NewClientMastertCollection.Add(item);
                    }
                }
                // Reset rebuilds the grid sorted by client ID.
                Reset();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        #endregion
        /// <summary>
        /// This method copy the client.
        /// </summary>
        /// <param name="e"></param>
        private void Copy_click(object e)
        {
            // Both a source client and at least one target are required.
            if (!String.IsNullOrEmpty(FromClientId) && !String.IsNullOrEmpty(ToClientId))
            {
                // Client IDs are checked against the full list, and must match exactly with no
                // trimming.
                var clientList = NewClientMastertCollection.Select(x => x.ClientID).ToList();
                bool errorCheck = true;
                // Targets are separated by commas with no trimming. For example, "C1002, C1003"
                // gives " C1003", which matches no client.
                var ToClient = ToClientId.Split(',').ToList();
                // The source client may not also be one of the targets.
                if (ToClient.Contains(FromClientId))
                {
                    Replytxt = "Same ClientId in To ClientId";
                    return;
                }

                // The source and every target must exist, or the copy is refused with one message.
                if (clientList.Contains(FromClientId))
                {
                    foreach (var item in ToClient)
                    {
                        if (!clientList.Contains(item))
                        {
                            errorCheck = false;
                            break;
                        }
                    }
                }
                else
                    errorCheck = false;
                if (errorCheck)
                {
                    // The source model is read from the shared dictionary, and its trader list is
                    // the one copied.
                    ClientEntitlementModel client_entitlement = MasterSharedMemory.objClientEntitlementDictBase[FromClientId];
                    // Append: each target keeps its traders and gains the source's traders once
                    // each. For example, target "1,4" and source "4,9" give "1,4,9".
                    if (selectedCopyOption == "Append")
                    {
                        string[] ToClientId1 = ToClientId.Split(',');
                        for (int i = 0; i < ToClientId1.Length; i++)
                        {
                            string ToId = ToClientId1[i];

                            ClientEntitlementModel client_entitlement1 = MasterSharedMemory.objClientEntitlementDictBase[ToId];
                            List<string> MappedTraders = new List<string>();

                            MappedTraders = client_entitlement1.Mappedtraders.Split(',').ToList<string>().Union(client_entitlement.Mappedtraders.Split(',').ToList<string>()).ToList<string>();
                            // Union already removes duplicates, so there is at most one empty
                            // entry for Remove to take out.
                            MappedTraders.Remove("");
                            StringBuilder sb = new StringBuilder();
                            if (MappedTraders.Count > 0)
                                sb.Append(MappedTraders[0]);
                            for (int j = 1; j < MappedTraders.Count; j++)
                            {
                                sb.Append("," + MappedTraders[j]);
                            }
                            client_entitlement1.Mappedtraders = sb.ToString();
                        }
                        Replytxt = "Mapped Trader details Appended Successfully ";
                    }
                    else if(selectedCopyOption == "Replace")
                    {
                        // Replace: each target's list becomes an exact copy of the source's, set
                        // on both the dictionary model and the displayed list's model.
                        string[] ToClientId1 = ToClientId.Split(',');
                        for (int i = 0; i < ToClientId1.Length; i++)
                        {
                            string ToId = ToClientId1[i];
                            MasterSharedMemory.objClientEntitlementDictBase[ToId].Mappedtraders = client_entitlement.Mappedtraders;
                            NewClientMastertCollection.FirstOrDefault(x => x.ClientID == ToId).Mappedtraders = client_entitlement.Mappedtraders;
                        }
                        Replytxt = "Mapped Trader details Replaced Successfully ";
                        // After a Replace, the copy option goes back to Append.
                        selectedCopyOption = copyClientOption[0];
                    }
                    // The form is reset after a copy. In multi-select mode, copyUnCheck then
                    // restores single selection and clears the source and targets.
                    Reset();
                    TESelectedItem = null;
                    if (isMultipleSelectionOn)
                        copyUnCheck();


                }
                else
                {
                    Replytxt = "Invalid Client IDs.";
                }
            }
            else
            {
                Replytxt = "From client Id or To Client Id cannot be empty.";
            }
        }

        /// <summary>
        /// Writes every client in the shared dictionary to Profile\NewClientList.zalvitro under the
        /// current directory. FileMode.Create replaces any earlier file.
        /// </summary>
        public void UploadInLocalFile()
        {
            BinaryWriter binWriter = null;
            try
            {
                binWriter = new BinaryWriter(File.Open(Directory.GetCurrentDirectory() + "\\Profile\\NewClientList.zalvitro", FileMode.Create));
                // The record count is written first as a 4-byte integer, followed by one
                // fixed-width record per client.
                binWriter.Write(MasterSharedMemory.objClientEntitlementDictBase.Count());
                foreach (var clientEntitlmentModel in MasterSharedMemory.objClientEntitlementDictBase.Values)
                {
                    // Each text field is padded with '\0' to its width: ID 12, first name 21, last
                    // name 20, type 8, mobile 15, email 51, traders 500. PadRight only pads. The
                    // upload limits (ID 11, names 20 and 19, mobile 14, email under 50) each leave
                    // room for at least one padding character.
                    char[] CharArray = clientEntitlmentModel.ClientID.PadRight(12, '\0').ToCharArray();
                    binWriter.Write(CharArray);

                    // BinaryWriter encodes chars as UTF-8 by default, so a non-ASCII character
                    // takes more than one byte.
                    CharArray = clientEntitlmentModel.FNAme.PadRight(21, '\0').ToCharArray();
                    binWriter.Write(CharArray);

                    CharArray = clientEntitlmentModel.LName.PadRight(20, '\0').ToCharArray();
                    binWriter.Write(CharArray);

                    CharArray = clientEntitlmentModel.Clienttype.PadRight(8, '\0').ToCharArray();
                    binWriter.Write(CharArray);

                    // Status is stored as one character, '1' to '5', in the same order as the
                    // upload codes. An unknown status is written as '\0'.
                    switch (clientEntitlmentModel.Status)
                    {
                        case "Active":
                            binWriter.Write('1');
                            break;
                        case "Debarred":
                            binWriter.Write('2');
                            break;
                        case "Inactive":
                            binWriter.Write('3');
                            break;
                        case "Only HO Allowed":
                            binWriter.Write('4');
                            break;
                        case "Only Sell Allowed":
                            binWriter.Write('5');
                            break;
                        default:
                            binWriter.Write('\0');
                            break;
                    }

                    // A missing mobile or email is written as an all-padding field.
                    CharArray = (clientEntitlmentModel.Mobile ?? string.Empty).PadRight(15, '\0').ToCharArray();
                    binWriter.Write(CharArray);

                    CharArray = (clientEntitlmentModel.EmailAdress ?? string.Empty).PadRight(51, '\0').ToCharArray();
                    binWriter.Write(CharArray);

                    // The trader list keeps its comma-separated form inside the 500-character
                    // field.
                    CharArray = clientEntitlmentModel.Mappedtraders?.PadRight(500, '\0').ToCharArray();
                    binWriter.Write(CharArray);

                    // A 42-character filler ends each record.
                    CharArray = new char[42];
                    binWriter.Write(CharArray.ToString().PadRight(42, '\0').ToCharArray());
                }
            }
            catch (IOException ex)
            {
                ExceptionUtility.LogError(ex);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                // Closing the writer also closes the file stream it wraps.
                if (binWriter != null)
                    binWriter.Close();
            }
        }
        #endregion

        /// <summary>
        /// This method copy check 
        /// </summary>
        /// <param name="e"></param>
        private void copyCheck(object e)
        {
            // Multi-select copy needs a source client first, which UpdateDataGrid sets from a
            // single selected row.
            if (!string.IsNullOrEmpty(FromClientId))
            {
                // Turning this flag on makes UpdateDataGrid fill ToClientId from the selection and
                // leave FromClientId unchanged.
                isMultipleSelectionOn = true;
                SelectedItemsList.Clear();
                TESelectedItem = null;
                MessageBox.Show("Select clients from above client list which are needed to be copied.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);

                var window = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ClientReports.ClientMaster>(Application.Current.Windows));

                // Extended mode lets the user pick several target rows in the grid.
                window.dataGrid.SelectionMode = DataGridSelectionMode.Extended;

                Button click = window.clickToCopy;
                Button cancel = window.cancelCopy;

                // The start button is hidden and the cancel button shown. copyUnCheck swaps them
                // back.
                click.Visibility = Visibility.Hidden;
                click.IsEnabled = false;

                cancel.Visibility = Visibility.Visible;
                cancel.IsEnabled = true;

                // The other action buttons are disabled so nothing else runs while targets are
                // being chosen. copyUnCheck enables the same buttons again.
                window.button1.IsEnabled = false;
                window.button3.IsEnabled = false;
                window.button3_Copy.IsEnabled = false;
                window.button3_Copy1.IsEnabled = false;
                window.button3_Copy3.IsEnabled = false;
                window.button4.IsEnabled = false;
                window.button4_Copy.IsEnabled = false;
            }
            else
            {
                Replytxt = "Select client id to copy from.";
            }
        }

        /// <summary>
        /// This method uncheck copy 
        /// </summary>
        private void copyUnCheck()
        {
            // Leaves multi-select copy mode, called from the cancel button or at the end of a
            // copy.
            isMultipleSelectionOn = false;

            var window = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ClientReports.ClientMaster>(Application.Current.Windows));

            // Single selection returns, so UpdateDataGrid again takes one row as the source.
            window.dataGrid.SelectionMode = DataGridSelectionMode.Single;

            Button click = window.clickToCopy;
            Button cancel = window.cancelCopy;


            click.Visibility = Visibility.Visible;
            click.IsEnabled = true;

            cancel.Visibility = Visibility.Hidden;
            cancel.IsEnabled = false;

            window.button1.IsEnabled = true;
            window.button3.IsEnabled = true;
            window.button3_Copy.IsEnabled = true;
            window.button3_Copy1.IsEnabled = true;
            window.button3_Copy3.IsEnabled = true;
            window.button4.IsEnabled = true;
            window.button4_Copy.IsEnabled = true;
            // The source and targets are cleared so the next copy starts empty.
            FromClientId = "";
            ToClientId = "";
        }

        /// <summary>
        /// This method Branch selection
        /// </summary>
        /// <param name="e"></param>
        private void BranchSelectionChanged_click(int e)
        {
            // Rebuilds the dependent filter lists in place: 1 means the branch changed and refills
            // groups and traders, 2 means the group changed and refills traders.
            try
            {
                if (e == 1)
                {
                    // Both lists are cleared and refilled in place, because the combos are bound
                    // to these same objects.
                    cGroupList.Clear();
                    cTraderIDList.Clear();

                    // The displayed "HO(Head Office)" matches traders stored with branch "HO", and
                    // "Not Assigned" matches an empty branch.
                    if (cBranchFilter == "HO(Head Office)")
                    {
                        foreach (TraderEntitlementModel trdBrn in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == "HO").OrderBy(x => x.TraderIdSort))
                        {
                            if (!cGroupList.Contains(trdBrn.TraderGroup) && trdBrn.TraderGroup != "")
                                cGroupList.Add(trdBrn.TraderGroup);
                            // Trader entries here are TraderIdSort converted to text, added once
                            // each in ascending TraderIdSort order.
                            if (!cTraderIDList.Contains(trdBrn.TraderIdSort.ToString()))
                                cTraderIDList.Add(trdBrn.TraderIdSort.ToString());

                        }
                    }
                    else if (cBranchFilter == "Not Assigned")
                    {
                        // "Not Assigned" collects traders whose branch is an empty string.
                        foreach (TraderEntitlementModel trdBrn in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == "").OrderBy(x => x.TraderIdSort))
                        {
                            if (!cGroupList.Contains(trdBrn.TraderGroup) && trdBrn.TraderGroup != "")
                                cGroupList.Add(trdBrn.TraderGroup);
                            if (!cTraderIDList.Contains(trdBrn.TraderIdSort.ToString()))
                                cTraderIDList.Add(trdBrn.TraderIdSort.ToString());
                        }
                    }
                    else if (cBranchFilter == "All")
                    {
                        // "All" collects groups and traders from every branch.
                        foreach (TraderEntitlementModel trdBrn in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.OrderBy(x => x.TraderIdSort))
                        {
                            if (!cGroupList.Contains(trdBrn.TraderGroup) && trdBrn.TraderGroup != "")
                                cGroupList.Add(trdBrn.TraderGroup);
                            if (!cTraderIDList.Contains(trdBrn.TraderIdSort.ToString()))
                                cTraderIDList.Add(trdBrn.TraderIdSort.ToString());
                        }
                    }
                    else
                    {
                        // Any other choice is a real branch name and is compared directly.
                        foreach (TraderEntitlementModel trdBrn in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == cBranchFilter).OrderBy(x => x.TraderIdSort))
                        {
                            if (!cGroupList.Contains(trdBrn.TraderGroup) && trdBrn.TraderGroup != "")
                                cGroupList.Add(trdBrn.TraderGroup);
                            if (!cTraderIDList.Contains(trdBrn.TraderIdSort.ToString()))
                                cTraderIDList.Add(trdBrn.TraderIdSort.ToString());
                        }
                    }
                    // Groups are sorted in place before the fixed entries go back in front: the
                    // group combo was given this list object when the filters were populated.
                    List<string> sortedGroups = cGroupList.OrderBy(x => x).ToList();
                    // The sorted copy is written back into the same list object.
                    cGroupList.Clear();
                    sortedGroups.ForEach(cGroupList.Add);
                    // The fixed entries are put back in front of the group and trader lists after
                    // sorting, so they stay first.
                    cGroupList.Insert(0, "All");
                    cGroupList.Insert(1, "Not Assigned");

                    cTraderIDList.Insert(0, "All");
                    cTraderIDList.Insert(1, "Unmap");

                    // Changing the branch sets the group and trader filters back to "All".
                    cGroupFilter = "All";
                    cTraderFilter = "All";
                }
                // A group change refills only the trader list, from traders matching both the
                // group and the current branch.
                if (e == 2)
                {
                    cTraderIDList.Clear();
                    // Group "All" lists the branch's traders in the same way as a branch change.
                    if (cGroupFilter == "All")
                    {
                        if (cBranchFilter == "HO(Head Office)")
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == "HO").OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                        else if (cBranchFilter == "Not Assigned")
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == "").OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                        else if (cBranchFilter == "All")
                        {
                            foreach (TraderEntitlementModel trdBrn in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trdBrn.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trdBrn.TraderIdSort.ToString());
                            }
                        }
                        else
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == cBranchFilter).OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                    }
                    else if (cGroupFilter == "Not Assigned")
                    {
                        // "Not Assigned" as a group matches traders whose group is an empty
                        // string, within the chosen branch.
                        if (cBranchFilter == "HO(Head Office)")
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == "HO" && x.TraderGroup == "").OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                        else if (cBranchFilter == "Not Assigned")
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == "" && x.TraderGroup == "").OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                        else if (cBranchFilter == "All")
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.TraderGroup == "").OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                        else
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == cBranchFilter && x.TraderGroup == "").OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                    }
                    else
                    {
                        // Any other group is a real group name and is matched exactly, within the
                        // chosen branch.
                        if (cBranchFilter == "HO(Head Office)")
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == "HO" && x.TraderGroup == cGroupFilter).OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                        else if (cBranchFilter == "Not Assigned")
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == "" && x.TraderGroup == cGroupFilter).OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                        else if (cBranchFilter == "All")
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.TraderGroup == cGroupFilter).OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                        else
                        {
                            foreach (TraderEntitlementModel trd in CommonFrontEnd.SharedMemories.MasterSharedMemory.objTraderEntitlementDictBase.Values.Where(x => x.Branch == cBranchFilter && x.TraderGroup == cGroupFilter).OrderBy(x => x.TraderIdSort))
                            {
                                if (!cTraderIDList.Contains(trd.TraderIdSort.ToString()))
                                    cTraderIDList.Add(trd.TraderIdSort.ToString());
                            }
                        }
                    }
                    // The fixed entries go back in front, and the trader filter returns to "All".
                    cTraderIDList.Insert(0, "All");
                    cTraderIDList.Insert(1, "Unmap");
                    cTraderFilter = "All";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

    }
}
