/*
 * Lets a dealer build, change and delete custom report layouts. All columns in REPORTS_MASTER are
 * read into a lookup keyed by Identifier, and the rows for the selected source fill an
 * available-columns list that the user copies into a mapped list. The create, update and delete
 * mode commands set a group of static enable and visibility properties and set
 * AUDFlagForSaveOrUpdate, which decides whether Save sends an add or an update. Save, update and
 * delete fill an EInstitutionCustomReportRequest with the pipe-joined column identifiers and pass
 * it to INSTAuthenticationProcessor. The public *AfterResponse methods take the reply outcome and
 * then change MasterSharedMemory.CustomReportList and any open report windows. Most state is
 * static and raised through StaticPropertyChanged, so every instance, including the one from
 * GetInstance, shares the same lists, flags and mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using Application = System.Windows.Application;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// View model behind the report column editor. The constructor is public, and each new instance
    /// reconnects the static data layer and reruns Initialize against the same static lists and
    /// flags.
    /// </summary>
    class ReportColumnEditorVM
    {
        /////////////////////////////// Declaration of Variables/////////////////////////////////
        #region Declaration of Public variables

        public static ReportColumnEditorVM _getinstance;
        /// <summary>
        /// Status or validation text shown to the user, such as "Already added". Most actions clear
        /// it first, so only the latest message stays.
        /// </summary>
        private static string _replyMessageReport;
        private static string _ReportName;
        private bool _isMarqueeApplicable;
        /// <summary>
        /// Sent in requests and stored in the shared report list as "1" when true and "0" when
        /// false.
        /// </summary>
        private static bool _ShareFlag;
        /// <summary>
        /// These visibility fields hold Visibility names as strings ("Visible" or "Collapsed"). The
        /// mode handlers and Initialize always set them together as a group.
        /// </summary>
        private static string _SaveButtonVisiblity;
        private static string _MappedColumnListVisiblity;
        private static string _DeleteColumnListVisiblity;
        private static string _ShareFlagVisibility;
        private static string _SaveContentVisibility;
        private static string _SaveTextBoxVisibility;
        private static string _ReportSourceDropVisiblity;
        private static string _ReportNameDropVisiblity;
        private RelayCommand _txtReportName_TextChanged;
        private RelayCommand _CloseWindowsOnEscape;
        private RelayCommand _AddColumnCommand;
        private RelayCommand _RemoveColumnCommand;
        private RelayCommand _SaveReportCommand;
        private RelayCommand _UpdateReportCommand;
        private RelayCommand _DeleteReportCommand;
        private static bool _SaveEnabled;
        private static bool _UpdateEnabled;
        private static bool _DeleteEnabled;
        private static bool _MoveEnabled;
        private static bool _RemoveEnabled;
        private static bool _ReportWindowEnabled;
        private RelayCommand _CreateCommand;
        private RelayCommand _UpdateCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _GenerateReportWCommand;
        /// <summary>
        /// Used by the constructor and PopulateWindowName, which connects it again before each
        /// query.
        /// </summary>
        public static DataAccessLayer oDataAccessLayer;
        /// <summary>
        /// Created on demand by the two static loaders and reused between their calls. It is kept
        /// apart from oDataAccessLayer because those loaders are static.
        /// </summary>
        public static DataAccessLayer oDataAccessLayer1;
        /// <summary>
        /// Columns of the selected source that the user can pick from. LoadColumnNameInMemory
        /// replaces it with a new collection on each load.
        /// </summary>
        private static ObservableCollection<CustomReportWindow> _lstDisplayColumns;
        private static ObservableCollection<CustomReportWindow.MappedReportWindow> _CustomReportCollection;
        /// <summary>
        /// Columns chosen for the report, in report order. Their Identifiers, joined with '|',
        /// become the Fields value that is sent.
        /// </summary>
        private static ObservableCollection<CustomReportWindow.MappedReportWindow> _MappedColumnList;
        private static ObservableCollection<ReportList> _DeleteColumnList;
        /// <summary>
        /// Pipe-joined identifiers built by SaveReport and UpdateRequest. SaveAfterResponse and
        /// UpdateAfterResponse read it again when the reply arrives, so it must still hold the
        /// value that was sent.
        /// </summary>
        public string Combine = "";
        INSTAuthenticationProcessor InstitutionCustomReportRequest = null;
        private List<CustomReportWindow> _SelectedAvailableColumnList = new List<CustomReportWindow>();
        private List<CustomReportWindow.MappedReportWindow> _SelectedMappedColumnList = new List<CustomReportWindow.MappedReportWindow>();
        private List<ReportList> _SelectedDeleteColumnList = new List<ReportList>();
        private string _SelectedAvailableColumn;
        private string _SelectedMappedColumn;
        private ReportList _SelectedDeleteColumn;
        /// <summary>
        /// Report names from delete requests, kept in send order. DeleteAfterResponse takes one
        /// name off the front for each reply.
        /// </summary>
        private Queue<string> _PendingDeleteNames = new Queue<string>();
        private BindingList<string> _WindowNameISource;
        private BindingList<string> _ReportNameISource;
        private static string _SelectedReport;
        private static bool _ScreenWindowEnabled;
        private static bool _isAvailableDatagridEnabled;
        /// <summary>
        /// The defaults put the screen in create mode, matching what Initialize sets up.
        /// </summary>
        private static bool _isCreateChecked = true;
        private static bool _isUpdateChecked = false;
        private static bool _isDeleteChecked = false;
        /// Property EventHandler is Declared to enable Property Changed event to be fired in the back ground 
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
        /// <summary>
        /// Name of the report source, for example "Parent Instructions". LoadColumnNameInMemory
        /// uses it as the Source filter.
        /// </summary>
        private static string _SelectedWindow;
        public static CommonFrontEnd.View.Institution.ReportColumnEditor mWindow = null;
        /// <summary>
        /// "A" means Save adds a new report and "U" means Save updates the loaded one. The loaders
        /// also check it to decide whether the mapped and available lists are cleared.
        /// </summary>
        public static string AUDFlagForSaveOrUpdate = "A";
        /// <summary>
        /// Set by SaveRequest while it scans for a name clash. It stays true after a clash, and
        /// SaveReport is skipped.
        /// </summary>
        public static bool FlagForDuplicateReport = true;
        /// object of datareader to read the report columns from the report master table
        public static SQLiteDataReader oSQLiteDataReader = null;
        /// <summary>
        /// Every REPORTS_MASTER row, keyed by Identifier. LoadReportColumnsInMemory uses it to turn
        /// a stored Fields string back into column entries.
        /// </summary>
        public static Dictionary<string, CustomReportWindow> MasterReportsColumnsMemory = new Dictionary<string, CustomReportWindow>();
        #endregion
                /// //////////////////////////////// Properties////////////////////////////////////////////////
        // These properties notifies the change property events to UI or the functions will be called back based on the 
        // normal property or the static based on the property type declared
        // The RelayCommand are declared toenable control all UI events based on the user interation.//////////////

        #region Get Instance
        public static ReportColumnEditorVM GetInstance
        {
            // Creates the instance the first time it is read. That runs the constructor, and so
            // also the database loads in Initialize.
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new ReportColumnEditorVM();
                }

                return _getinstance;
            }
        }
        #endregion

        #region Reply Message for Report (Validation Message)
        /// <summary>
        /// Error message reply text for the Report fetching
        /// </summary>
        public static string ReplyMessageReport
        {
            get { return _replyMessageReport; }
            set
            {
                _replyMessageReport = value;
                NotifyStaticPropertyChanged("ReplyMessageReport");
            }
        }
        #endregion

        #region Report Name

        public static string ReportName
        {
            get { return _ReportName; }
            set
            {
                _ReportName = value;
                NotifyStaticPropertyChanged("ReportName");
            }
        }
        #endregion

        #region Marquee applicable indicator

        public bool IsMarqueeApplicable
        {
            get { return _isMarqueeApplicable; }
            set
            {
                _isMarqueeApplicable = value;
                NotifyPropertyChanged("IsMarqueeApplicable");
            }
        }
        /// <summary>
        /// Turns the marquee on when the reply text is longer than one character. For example,
        /// "Already added" gives true and a single character gives false.
        /// </summary>
        private void OnCorporateActionDataChanged()
        {
            IsMarqueeApplicable = ReplyMessageReport.Length > 1;
        }
        #endregion

        #region ShareFlag

        public static bool ShareFlag

        {
            get { return _ShareFlag; }
            set
            {
                _ShareFlag = value;
                NotifyStaticPropertyChanged("ShareFlag");
            }
        }
        #endregion

        #region SaveButtonVisiblity

        public static string SaveButtonVisiblity
        {
            get { return _SaveButtonVisiblity; }
            set
            {
                _SaveButtonVisiblity = value;
                NotifyStaticPropertyChanged("SaveButtonVisiblity");
            }
        }
        #endregion

        #region Mapped Column List Visiblity

        public static string MappedColumnListVisiblity
        {
            get { return _MappedColumnListVisiblity; }
            set
            {
                _MappedColumnListVisiblity = value;
                NotifyStaticPropertyChanged("MappedColumnListVisiblity");
            }
        }
        #endregion

        #region DeleteColumnListVisiblity

        public static string DeleteColumnListVisiblity
        {
            get { return _DeleteColumnListVisiblity; }
            set
            {
                _DeleteColumnListVisiblity = value;
                NotifyStaticPropertyChanged("DeleteColumnListVisiblity");
            }
        }
        #endregion

        #region Share Flag Visibility

        public static string ShareFlagVisibility
        {
            get { return _ShareFlagVisibility; }
            set
            {
                _ShareFlagVisibility = value;
                NotifyStaticPropertyChanged("ShareFlagVisibility");
            }
        }
        #endregion

        #region Save Content Visibility

        public static string SaveContentVisibility
        {
            get { return _SaveContentVisibility; }
            set
            {
                _SaveContentVisibility = value;
                NotifyStaticPropertyChanged("SaveContentVisibility");
            }
        }
        #endregion

        #region SaveTextBoxVisibility

        public static string SaveTextBoxVisibility
        {
            get { return _SaveTextBoxVisibility; }
            set
            {
                _SaveTextBoxVisibility = value;
                NotifyStaticPropertyChanged("SaveTextBoxVisibility");
            }
        }
        #endregion

        #region ReportSourceDropVisiblity

        public static string ReportSourceDropVisiblity
        {
            get { return _ReportSourceDropVisiblity; }
            set
            {
                _ReportSourceDropVisiblity = value;
                NotifyStaticPropertyChanged("ReportSourceDropVisiblity");
            }
        }

        #endregion

        #region ReportNameDropVisiblity

        public static string ReportNameDropVisiblity
        {
            get { return _ReportNameDropVisiblity; }
            set
            {
                _ReportNameDropVisiblity = value;
                NotifyStaticPropertyChanged("ReportNameDropVisiblity");
            }
        }
        #endregion

        #region CommandBinding
        public RelayCommand txtReportName_TextChanged
        {
            // Each command is created on its first read and then cached, so the view always binds
            // to the same RelayCommand object.
            get { return _txtReportName_TextChanged ?? (_txtReportName_TextChanged = new RelayCommand(e => txtReportNameChange(e))); }
        }
        //////Window Action when   Escape key is pressed
        public RelayCommand CloseWindowsOnEscape
        {
            get { return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e))); }
        }

        public RelayCommand AddColumnCommand
        {
            // The command parameter is ignored. The add, remove, save, update and delete handlers
            // read the selection properties instead.
            get { return _AddColumnCommand ?? (_AddColumnCommand = new RelayCommand(obj => AddColumnCommand1())); }
        }

        public RelayCommand RemoveColumnCommand
        {
            get { return _RemoveColumnCommand ?? (_RemoveColumnCommand = new RelayCommand(obj => RemoveColumnCommand1())); }
        }

        public RelayCommand SaveReportCommand
        {
            get { return _SaveReportCommand ?? (_SaveReportCommand = new RelayCommand(obj => SaveRequest())); }
        }

        public RelayCommand UpdateReportCommand
        {
            get { return _UpdateReportCommand ?? (_UpdateReportCommand = new RelayCommand(obj => UpdateRequest())); }
        }

        public RelayCommand DeleteReportCommand
        {
            get { return _DeleteReportCommand ?? (_DeleteReportCommand = new RelayCommand(obj => DeleteRequest())); }
        }

        #endregion

        #region SaveEnabled

        public static bool SaveEnabled

        {
            get { return _SaveEnabled; }
            set
            {
                _SaveEnabled = value;
                NotifyStaticPropertyChanged("SaveEnabled");
            }
        }
        #endregion

        #region UpdateEnabled

        public static bool UpdateEnabled

        {
            get { return _UpdateEnabled; }
            set
            {
                _UpdateEnabled = value;
                NotifyStaticPropertyChanged("UpdateEnabled");
            }
        }
        #endregion

        #region DeleteEnabled

        public static bool DeleteEnabled

        {
            get { return _DeleteEnabled; }
            set
            {
                _DeleteEnabled = value;
                NotifyStaticPropertyChanged("DeleteEnabled");
            }
        }
        #endregion

        #region isCreateChecked

        public static bool isCreateChecked

        {
            get { return _isCreateChecked; }
            set
            {
                _isCreateChecked = value;
                NotifyStaticPropertyChanged("isCreateChecked");
            }
        }
        #endregion

        #region MoveEnabled

        public static bool MoveEnabled

        {
            get { return _MoveEnabled; }
            set
            {
                _MoveEnabled = value;
                NotifyStaticPropertyChanged("MoveEnabled");

            }
        }
        #endregion

        #region RemoveEnabled

        public static bool RemoveEnabled

        {
            get { return _RemoveEnabled; }
            set
            {
                _RemoveEnabled = value;
                NotifyStaticPropertyChanged("RemoveEnabled");
            }
        }
        #endregion

        #region isUpdateChecked

        public static bool isUpdateChecked

        {
            get { return _isUpdateChecked; }
            set
            {
                _isUpdateChecked = value;
                NotifyStaticPropertyChanged("isUpdateChecked");
            }
        }
        #endregion

        #region isDeleteChecked

        public static bool isDeleteChecked

        {
            get { return _isDeleteChecked; }
            set
            {
                _isDeleteChecked = value;
                NotifyStaticPropertyChanged("isDeleteChecked");
            }
        }
        #endregion

        #region ReportWindowEnabled

        public static bool ReportWindowEnabled
        {
            get { return _ReportWindowEnabled; }
            set
            {
                _ReportWindowEnabled = value;
                NotifyStaticPropertyChanged("ReportWindowEnabled");
            }
        }
        #endregion

        #region CommandBinding
        public RelayCommand CreateCommand
        {
            // These four commands switch the screen between create, update, delete and report
            // generation.
            get { return _CreateCommand ?? (_CreateCommand = new RelayCommand(e1 => OnChangeOfCreateButton())); }
        }

        public RelayCommand UpdateCommand
        {
            get { return _UpdateCommand ?? (_UpdateCommand = new RelayCommand(e1 => OnChangeOfUpdateButton())); }
        }
        public RelayCommand DeleteCommand
        {
            get { return _DeleteCommand ?? (_DeleteCommand = new RelayCommand(e1 => OnChangeOfDeleteButton())); }
        }
        public RelayCommand GenerateReportWCommand
        {
            get { return _GenerateReportWCommand ?? (_GenerateReportWCommand = new RelayCommand(e1 => OnChangeOfGenerateButton())); }
        }
        #endregion

        #region NotifyProperty Changed
        /// <summary>
        /// Handler for PropertyChanged events to notify the UI changes in the mentioned property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised only for the instance properties, such as the selection lists and the combo
        /// sources.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// WPF binds static properties through an event named StaticPropertyChanged, and the sender
        /// is null because no instance is involved. The empty delegate in its declaration means the
        /// event is never null here.
        /// </summary>
        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Observable Collection

        /// <summary>
        /// Final Display Columns
        /// </summary>
        public static ObservableCollection<CustomReportWindow> lstDisplayColumns
        {
            get { return _lstDisplayColumns; }
            set
            {
                _lstDisplayColumns = value;
                NotifyStaticPropertyChanged("lstDisplayColumns");
            }
        }

        /// <summary>
        /// All the Columns mapped to Report
        /// </summary>
        public static ObservableCollection<CustomReportWindow.MappedReportWindow> CustomReportCollection
        {
            get { return _CustomReportCollection; }
            set
            {
                _CustomReportCollection = value;
                NotifyStaticPropertyChanged("CustomReportCollection");
            }
        }

        /// <summary>
        /// All the Columns mapped to Report
        /// </summary>
        public static ObservableCollection<CustomReportWindow.MappedReportWindow> MappedColumnList
        {
            get { return _MappedColumnList; }
            set
            {
                _MappedColumnList = value;
                NotifyStaticPropertyChanged("MappedColumnList");
            }
        }
        /// <summary>
        /// All Report for deleting
        /// </summary>
        public static ObservableCollection<ReportList> DeleteColumnList
        {
            get { return _DeleteColumnList; }
            set
            {
                _DeleteColumnList = value;
                NotifyStaticPropertyChanged("DeleteColumnList");
            }
        }

        #endregion

        #region Selected List

        /// <summary>
        /// To get and set the Selected Columns from the Availale list
        /// </summary>
        public List<CustomReportWindow> SelectedAvailableColumnList
        {
            get { return _SelectedAvailableColumnList; }
            set
            {
                _SelectedAvailableColumnList = value;
                NotifyPropertyChanged("SelectedAvailableColumnList");
            }
        }
        /// <summary>
        /// To get and set Selected Available Column
        /// </summary>
        public string SelectedAvailableColumn
        {
            get { return _SelectedAvailableColumn; }
            set
            {
                _SelectedAvailableColumn = value;
                NotifyPropertyChanged("SelectedAvailableColumn");
            }
        }
        /// <summary>
        /// To get and set Selected Mapped Columns
        /// </summary>
        public string SelectedMappedColumn
        {
            get { return _SelectedMappedColumn; }
            set
            {
                _SelectedMappedColumn = value;
                NotifyPropertyChanged("SelectedMappedColumn");
            }
        }
        /// <summary>
        /// To get and set the Selected Columns from the Mapped list
        /// </summary>
        public List<CustomReportWindow.MappedReportWindow> SelectedMappedColumnList
        {
            get { return _SelectedMappedColumnList; }
            set
            {
                _SelectedMappedColumnList = value;
                NotifyPropertyChanged("SelectedMappedColumnList");
            }
        }
        /// <summary>
        /// To get and set the Selected Mapped Reports in List to delete
        /// </summary>
        public ReportList SelectedDeleteColumn
        {
            get { return _SelectedDeleteColumn; }
            set
            {
                _SelectedDeleteColumn = value;
                NotifyPropertyChanged("SelectedDeleteColumn");
            }
        }
        /// <summary>
        /// To get and set the Selected Mapped Reports in List to delete
        /// </summary>
        public List<ReportList> SelectedDeleteColumnList
        {
            get { return _SelectedDeleteColumnList; }
            set
            {
                _SelectedDeleteColumnList = value;
                NotifyPropertyChanged("SelectedMappedColumnList");
            }
        }
        #endregion

        #region Binding List

        public BindingList<string> WindowNameISource
        {
            get { return _WindowNameISource; }
            set
            {
                _WindowNameISource = value;
                NotifyPropertyChanged("WindowNameISource");
            }
        }

        public BindingList<string> ReportNameISource
        {
            get { return _ReportNameISource; }
            set
            {
                _ReportNameISource = value;
                NotifyPropertyChanged("ReportNameISource");
            }
        }
        #endregion

        #region Report Name Selection

        public static string SelectedReport
        {
            get { return _SelectedReport; }
            set
            {
                _SelectedReport = value;
                NotifyStaticPropertyChanged("SelectedReport");
                // Setting a report name loads that report's columns straight away, after the
                // change is announced. Setting SelectedReport in code therefore also resets the
                // mapped list.
                LoadReportColumnsInMemory();
            }
        }
        #endregion

        #region ScreenWindowEnabled

        public static bool ScreenWindowEnabled

        {
            get { return _ScreenWindowEnabled; }
            set
            {
                _ScreenWindowEnabled = value;
                NotifyStaticPropertyChanged("ScreenWindowEnabled");
            }
        }

        #endregion

        #region isAvailableDatagridEnabled

        public static bool isAvailableDatagridEnabled

        {
            get { return _isAvailableDatagridEnabled; }
            set
            {
                _isAvailableDatagridEnabled = value;
                NotifyStaticPropertyChanged("isAvailableDatagridEnabled");
            }
        }
        #endregion 

        #region SelectedWindow

        public static string SelectedWindow
        {
            get { return _SelectedWindow; }
            set
            {
                _SelectedWindow = value;
                // The available columns are reloaded from the database before the change is
                // announced. Because of this, the available list is already filled when the view
                // reacts.
                OnChangeOfWindowSelection();
                NotifyStaticPropertyChanged("SelectedWindow");
            }
        }
        #endregion

        #region Intialization
        /// <summary>
        /// Constructor to initialize the object, load the report sources and the report master columns
        /// </summary>
        public ReportColumnEditorVM()
        {
            // This layer is connected to the wholesale database file before Initialize runs
            // PopulateWindowName, which uses it.
            oDataAccessLayer = new DataAccessLayer();
            oDataAccessLayer.Connect(DatabaseFileDetails.CFEWHOLESALE);
            Initialize();
        }

        /// <summary>
        /// The order of steps matters here. PopulateWindowName creates ReportNameISource before
        /// PopulateReportWindow clears it. LoadMasterColumns fills the identifier lookup before any
        /// report can be mapped. Setting SelectedWindow last loads the first available columns.
        /// </summary>
        private void Initialize()
        {
            SaveEnabled = true;
            UpdateEnabled = false;
            DeleteEnabled = false;
            MoveEnabled = true;
            RemoveEnabled = true;
            ReportWindowEnabled = false;
            ScreenWindowEnabled = true;
            AUDFlagForSaveOrUpdate = "A";
            PopulateWindowName();
            // UpdateEnabled and DeleteEnabled are both false at this point, so the report name
            // list stays empty until update or delete mode is chosen.
            PopulateReportWindow();
            LoadMasterColumns();
            isAvailableDatagridEnabled = true;
            ScreenWindowEnabled = true;
            ShareFlagVisibility = "Visible";
            MappedColumnListVisiblity = "Visible";
            DeleteColumnListVisiblity = "Collapsed";
            ReportNameDropVisiblity = "Collapsed";
            ReportSourceDropVisiblity = "Visible";
            SaveTextBoxVisibility = "Visible";
            SaveContentVisibility = "Visible";
            // The assignment goes through the SelectedWindow setter, which runs
            // LoadColumnNameInMemory for this source.
            SelectedWindow = "Parent Instructions";

        }
        #endregion

        #region Update The window

        private void txtReportNameChange(object e)
        {
            if (!string.IsNullOrEmpty(ReportName))
            {
                // Runs of any character that is not a letter, digit or space are removed. For
                // example, "Q1-Report_2!" becomes "Q1Report2". The result is assigned back and
                // raises another change, but a second pass leaves it the same.
                ReportName = Regex.Replace(ReportName, "[^a-zA-Z0-9 ]+", "");
            }
        }
        /// <summary>
        /// The only place a source change reaches the database.
        /// </summary>
        private static void OnChangeOfWindowSelection()
        {
            LoadColumnNameInMemory();
        }

        /// <summary>
        /// Puts the screen back in create mode. AUDFlagForSaveOrUpdate is set to "A" before
        /// SelectedWindow is assigned, so LoadColumnNameInMemory also clears the mapped list. The
        /// explicit Clear afterwards handles a mapped list that is already empty.
        /// </summary>
        private void OnChangeOfCreateButton()
        {
            SaveEnabled = true;
            UpdateEnabled = false;
            DeleteEnabled = false;
            ReportWindowEnabled = false;
            isAvailableDatagridEnabled = true;
            ReportName = "";
            MoveEnabled = true;
            RemoveEnabled = true;
            ScreenWindowEnabled = true;
            SaveButtonVisiblity = "Visible"; ;
            MappedColumnListVisiblity = "Visible";
            DeleteColumnListVisiblity = "Collapsed";
            ReportNameDropVisiblity = "Collapsed";
            ReportSourceDropVisiblity = "Visible";
            SaveTextBoxVisibility = "Visible";
            SaveContentVisibility = "Visible";
            ShareFlagVisibility = "Visible";
            AUDFlagForSaveOrUpdate = "A";
            ReplyMessageReport = "";
            SelectedWindow = "Parent Instructions";
            if (MappedColumnList != null)
            {
                MappedColumnList.Clear();
            }

        }

        /// <summary>
        /// Switches to update mode. UpdateEnabled is set to true before PopulateReportWindow is
        /// called, because that method fills the report names only when UpdateEnabled or
        /// DeleteEnabled is true.
        /// </summary>
        private void OnChangeOfUpdateButton()
        {
            SaveEnabled = true;
            UpdateEnabled = true;
            DeleteEnabled = false;
            MoveEnabled = true;
            RemoveEnabled = true;
            ReportWindowEnabled = true;
            isAvailableDatagridEnabled = false;
            ReportName = "";
            ScreenWindowEnabled = false;
            SaveButtonVisiblity = "Visible"; ;
            MappedColumnListVisiblity = "Visible";
            DeleteColumnListVisiblity = "Collapsed";
            ReportNameDropVisiblity = "Visible";
            ReportSourceDropVisiblity = "Visible";
            SaveTextBoxVisibility = "Collapsed";
            SaveContentVisibility = "Collapsed";
            ShareFlagVisibility = "Visible";
            // The flag must be "U" before SelectedReport is set below. LoadReportColumnsInMemory
            // then clears the available list, and the SelectedWindow change it triggers keeps the
            // newly mapped columns instead of wiping them.
            AUDFlagForSaveOrUpdate = "U";
            ReplyMessageReport = "";
            if (MappedColumnList != null)
            {
                MappedColumnList.Clear();
            }
            PopulateReportWindow();
            // Picking the first name loads that report's columns. For example, with names "Daily"
            // and "Weekly", "Daily" is shown. When the dealer has no reports, nothing is selected
            // and the lists stay empty.
            if (ReportNameISource.Count != 0)
            {
                SelectedReport = ReportNameISource[0];
            }
        }

        /// <summary>
        /// Switches to delete mode and hides the add and mapping controls. AUDFlagForSaveOrUpdate
        /// is left as it was.
        /// </summary>
        private void OnChangeOfDeleteButton()
        {
            SaveEnabled = false;
            UpdateEnabled = false;
            DeleteEnabled = true;
            MoveEnabled = false;
            RemoveEnabled = false;
            isAvailableDatagridEnabled = false;
            ReportName = "";
            ReportWindowEnabled = false;
            SaveButtonVisiblity = "Collapsed";
            MappedColumnListVisiblity = "Collapsed";
            DeleteColumnListVisiblity = "Visible";
            ReportNameDropVisiblity = "Collapsed";
            ReportSourceDropVisiblity = "Collapsed";
            SaveTextBoxVisibility = "Collapsed";
            SaveContentVisibility = "Collapsed";
            ShareFlagVisibility = "Collapsed";
            ScreenWindowEnabled = false;
            ReplyMessageReport = "";
            lstDisplayColumns.Clear();
            if (MappedColumnList != null)
            {
                MappedColumnList.Clear();
            }
            ReportName = "";
            // A new collection is built for each switch, holding only this dealer's report names
            // in the DeleteColumn field.
            DeleteColumnList = new ObservableCollection<ReportList>();
            foreach (ReportList item in MasterSharedMemory.CustomReportList)
            {
                if (item.DealerId == UtilityLoginDetails.GETInstance.DealerId)
                {
                    ReportList newMessage = new ReportList();
                    newMessage.DeleteColumn = item.ReportName;
                    DeleteColumnList.Add(newMessage);
                }
            }
        }
        private void OnChangeOfGenerateButton()
        {
            ReplyMessageReport = "";
            // An open generator window is reused if one exists; otherwise a new one is created. In
            // both cases its owner is set to the main window, it is placed and shown, and it is
            // then registered in the window dictionary.
            GenerateCustomReport wi = Application.Current.Windows.OfType<GenerateCustomReport>().FirstOrDefault();
            if (wi != null)
            {
                wi.Owner = Application.Current.MainWindow;
                wi.Focus();
                CommonFunctions.GetWindowsLocation(wi);
                wi.Show();
            }
            else
            {
                wi = new GenerateCustomReport();
                wi.Owner = Application.Current.MainWindow;
                wi.Activate();
                CommonFunctions.GetWindowsLocation(wi);
                wi.Focus();
                wi.Show();
            }
            CommonFunctions.AddInWindowsDict(wi);
        }
        #endregion

        #region Load Columns based on Selection

        /// <summary>
        /// To Load the columns of the selected report from the master columns in memory.
        /// </summary>
        public static void LoadReportColumnsInMemory()
        {
            // Fills the mapped list from the report named in SelectedReport. In update and delete
            // modes the available list is emptied first. The matching report's ShareFlag sets
            // ShareFlag, and its '|'-separated Fields are looked up in MasterReportsColumnsMemory
            // in stored order. For example, Fields "7|12" maps the columns whose Identifier is 7
            // and then 12.
            ReplyMessageReport = "";
            if (AUDFlagForSaveOrUpdate != "A")
            {
                if (lstDisplayColumns != null)
                {
                    lstDisplayColumns.Clear();
                }
            }
            // Turns the available grid back on, which update mode had disabled.
            isAvailableDatagridEnabled = true;
            if (MappedColumnList != null)
            {
                MappedColumnList.Clear();
            }
            else
            {
                MappedColumnList = new ObservableCollection<CustomReportWindow.MappedReportWindow>();
            }
            // The loop does not stop at the first match. If two shared entries have the same name,
            // the columns of both are appended to the mapped list.
            foreach (ReportList item in MasterSharedMemory.CustomReportList)
            {
                if (SelectedReport == item.ReportName)
                {
                    if (item.ShareFlag == "1")
                    {
                        ShareFlag = true;
                    }
                    else
                    {
                        ShareFlag = false;
                    }
                    string[] tokenExtractMsgId = item.Fields.Split('|');
                    foreach (string identifier in tokenExtractMsgId)
                    {
                        CustomReportWindow.MappedReportWindow newMessage = new CustomReportWindow.MappedReportWindow();
                        // An identifier missing from the lookup makes the Dictionary indexer throw
                        // KeyNotFoundException, and this method does not catch it.
                        newMessage.MappedColumn = MasterReportsColumnsMemory[identifier].ColumnName;
                        newMessage.Binding = MasterReportsColumnsMemory[identifier].Binding;
                        newMessage.ScreenFlag = MasterReportsColumnsMemory[identifier].ScreenFlag;
                        newMessage.Identifier = MasterReportsColumnsMemory[identifier].Identifier;
                        MappedColumnList.Add(newMessage);
                    }

                    // The first mapped column's ScreenFlag picks the source: "1" selects Parent
                    // Instructions and "2" selects Split Instructions. Setting SelectedWindow
                    // reloads the available columns for that source, and other flag values leave
                    // the source unchanged.
                    if (MappedColumnList.ElementAt(0).ScreenFlag == "1")
                    {
                        SelectedWindow = "Parent Instructions";

                    }
                    else if (MappedColumnList.ElementAt(0).ScreenFlag == "2")
                    {
                        SelectedWindow = "Split Instructions";
                    }
                    // ReportName is copied from SelectedReport so that UpdateRequest's equality
                    // check passes until the user changes the name.
                    ReportName = SelectedReport;
                    // Once a report is loaded the source combo is locked, so its columns cannot be
                    // mixed with another source.
                    ScreenWindowEnabled = false;
                }
            }
        }
        /// <summary>
        /// To Load the column name's in memory using DataAccesslayer based on the selection from the combo box.
        /// </summary>
        private static void LoadColumnNameInMemory()
        {
            // In create and delete modes, changing the source throws away the mapped columns. In
            // update mode they are kept, because loading a report sets SelectedWindow after the
            // mapped list has been filled.
            try
            {
                if (AUDFlagForSaveOrUpdate != "U")
                {
                    if (MappedColumnList != null)
                    {
                        MappedColumnList.Clear();
                    }
                }
                if (oDataAccessLayer1 == null) oDataAccessLayer1 = new DataAccessLayer();
                oDataAccessLayer1.Connect(DatabaseFileDetails.CFEWHOLESALE);
                oDataAccessLayer1.OpenConnection(DatabaseFileDetails.CFEWHOLESALE);
                // Single quotes in the source name are doubled, so a quote stays inside the SQL
                // string literal.
                var columnExists = $"SELECT FieldName,ScreenFlag,Binding,Identifier FROM REPORTS_MASTER where Source='{SelectedWindow?.Replace("'", "''")}';";
                oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(DatabaseFileDetails.CFEWHOLESALE, columnExists, CommandType.Text);
                // A new collection replaces the old one, which raises lstDisplayColumns. If the
                // query throws before this line, the previous list stays bound.
                lstDisplayColumns = new ObservableCollection<CustomReportWindow>();
                while (oSQLiteDataReader.Read())
                {
                    CustomReportWindow CustomReportWindowListing = new CustomReportWindow();
                    CustomReportWindowListing.ColumnName = oSQLiteDataReader["FieldName"]?.ToString();
                    CustomReportWindowListing.ScreenFlag = oSQLiteDataReader["ScreenFlag"]?.ToString();
                    CustomReportWindowListing.Binding = oSQLiteDataReader["Binding"]?.ToString();
                    CustomReportWindowListing.Identifier = oSQLiteDataReader["Identifier"]?.ToString();
                    lstDisplayColumns.Add(CustomReportWindowListing);
                }

            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e);

            }
            finally
            {
                if (oDataAccessLayer1 != null)
                {
                    oDataAccessLayer1.CloseConnection(DatabaseFileDetails.CFEWHOLESALE);
                    // Clearing the SQLite pools after closing means no pooled connection keeps the
                    // database file open between loads.
                    SQLiteConnection.ClearAllPools();
                }
            }
        }

        /// <summary>
        /// Reads every REPORTS_MASTER row into MasterReportsColumnsMemory, keyed by Identifier.
        /// Dictionary.Add throws on a repeated identifier, and that includes running this again on
        /// a later construction. The catch then logs the error and ends the load, keeping only the
        /// rows added before it.
        /// </summary>
        private static void LoadMasterColumns()
        {
            try
            {
                if (oDataAccessLayer1 == null) oDataAccessLayer1 = new DataAccessLayer();
                oDataAccessLayer1.Connect(DatabaseFileDetails.CFEWHOLESALE);
                oDataAccessLayer1.OpenConnection(DatabaseFileDetails.CFEWHOLESALE);
                var columnExists = $"SELECT FieldName,ScreenFlag,Binding,Identifier FROM REPORTS_MASTER;";
                oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(DatabaseFileDetails.CFEWHOLESALE, columnExists, CommandType.Text);
                while (oSQLiteDataReader.Read())
                {
                    CustomReportWindow CustomReportWindowListing = new CustomReportWindow();
                    CustomReportWindowListing.ColumnName = oSQLiteDataReader["FieldName"]?.ToString();
                    CustomReportWindowListing.ScreenFlag = oSQLiteDataReader["ScreenFlag"]?.ToString();
                    CustomReportWindowListing.Binding = oSQLiteDataReader["Binding"]?.ToString();
                    CustomReportWindowListing.Identifier = oSQLiteDataReader["Identifier"]?.ToString();
                    MasterReportsColumnsMemory.Add(CustomReportWindowListing.Identifier, CustomReportWindowListing);  
                }
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e);

            }
            finally
            {
                if (oDataAccessLayer1 != null)
                {
                    oDataAccessLayer1.CloseConnection(DatabaseFileDetails.CFEWHOLESALE);
                    SQLiteConnection.ClearAllPools();
                }
            }
        }


        /// <summary>
        /// To Populate the Window Name Combo Box 
        /// </summary>
        public void PopulateWindowName()
        {
            // Both combo sources are replaced with new lists. Only the sources "Parent
            // Instructions" and "Split Instructions" are kept, after trimming. Blank values and
            // any other source names from CFE_REPORT_SOURCE are skipped.
            WindowNameISource = new BindingList<string>();
            ReportNameISource = new BindingList<string>();
            try
            {
                oDataAccessLayer.Connect(DatabaseFileDetails.CFEWHOLESALE);
                oDataAccessLayer.OpenConnection(DatabaseFileDetails.CFEWHOLESALE);
                var query = "SELECT SOURCE FROM CFE_REPORT_SOURCE";
                // This local reader hides the static oSQLiteDataReader field, so the static field
                // is not changed by this query.
                SQLiteDataReader oSQLiteDataReader = oDataAccessLayer.ExecuteDataReader(DatabaseFileDetails.CFEWHOLESALE, query, CommandType.Text);
                while (oSQLiteDataReader.Read())
                {
                    if (!string.IsNullOrEmpty(oSQLiteDataReader["SOURCE"]?.ToString().Trim()))
                    {
                        if (oSQLiteDataReader["SOURCE"]?.ToString().Trim() == "Parent Instructions" || oSQLiteDataReader["SOURCE"]?.ToString().Trim() == "Split Instructions")
                        {
                            WindowNameISource.Add(oSQLiteDataReader["SOURCE"]?.ToString().Trim());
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
                oDataAccessLayer.CloseConnection(DatabaseFileDetails.CFEWHOLESALE);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// To Populate the Report Name Combo Box
        /// </summary>
        public void PopulateReportWindow()
        {
            // The list is cleared in place instead of replaced, so the combo binding keeps the
            // same object. Only the current dealer's reports are listed, and only in update or
            // delete mode.
            if (ReportNameISource == null)
                ReportNameISource = new BindingList<string>();
            else
                ReportNameISource.Clear();
            if (UpdateEnabled == true || DeleteEnabled == true)
            {
                foreach (ReportList item in MasterSharedMemory.CustomReportList)
                {
                    if (item.DealerId == UtilityLoginDetails.GETInstance.DealerId)
                    {
                        ReportNameISource.Add(item.ReportName);
                    }
                }
            }
        }

        #endregion

        #region Closing of the Report Window with ESC

        private void CloseWindowsOnEscape_Click(object e)
        {
            // The editor is hidden instead of closed, and this static view model keeps its state
            // for the next time it is shown. Its owner is enabled and focused again, and the
            // window's location is saved first.
            mWindow = Application.Current.Windows.OfType<ReportColumnEditor>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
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

        #endregion

        #region Add Move and Remove

        /// <summary>
        /// To Add the Selected Columns from the Availble column to MappedColumns
        /// </summary>
        private void AddColumnCommand1()
        {
            // Copies each selected available column into the mapped list, matching duplicates by
            // column name. A duplicate sets "Already added", but the loop goes on, and a later
            // successful add clears the message. For example, selecting A (already mapped) then B
            // shows no message. Selecting B then A shows "Already added".
            ReplyMessageReport = "";
            if (MappedColumnList == null)
            {
                MappedColumnList = new ObservableCollection<CustomReportWindow.MappedReportWindow>();
            }
            if (SelectedAvailableColumnList.Count != 0)
            {
                // The loop runs over a copy, so a change to the selection during the loop does not
                // affect it.
                foreach (var column in SelectedAvailableColumnList.ToList())
                {
                    if (MappedColumnList.Any(x => x.MappedColumn == column.ColumnName))
                    {
                        ReplyMessageReport = "Already added";
                    }
                    else
                    {
                        CustomReportWindow.MappedReportWindow newMessage = new CustomReportWindow.MappedReportWindow();
                        newMessage.MappedColumn = column.ColumnName;
                        newMessage.ScreenFlag = column.ScreenFlag;
                        newMessage.Binding = column.Binding;
                        newMessage.Identifier = column.Identifier;
                        ReplyMessageReport = "";
                        MappedColumnList.Add(newMessage);
                    }
                }

            }
            else
            {
                ReplyMessageReport = "Please select atleast one column to add.";
            }
        }
        /// <summary>
        /// To Remove the Selected Columns from the Mapped list 
        /// </summary>
        private void RemoveColumnCommand1()
        {
            // The selected items are copied into a separate list before any removal, so the
            // removal loop never goes through SelectedMappedColumnList itself.
            ReplyMessageReport = "";
            List<CustomReportWindow.MappedReportWindow> SelectedColumnToRemove = new List<CustomReportWindow.MappedReportWindow>();
            if (SelectedMappedColumnList.Count != 0)
            {
                foreach (object item in SelectedMappedColumnList)
                    SelectedColumnToRemove.Add((CustomReportWindow.MappedReportWindow)item);
                foreach (CustomReportWindow.MappedReportWindow item in SelectedColumnToRemove) MappedColumnList.Remove(item);
            }
            else
            {
                ReplyMessageReport = "Please select atleast one column to remove.";
            }
        }
        #endregion

        #region Add, Update, Delete Requests

        /// <summary>
        /// Initializing the Model and populating it based on the AddColumn List and to Save
        /// </summary>
        private void SaveRequest()
        {
            // Only a null name is rejected here. An empty or whitespace name reaches SaveReport,
            // which reports "Report Name Invalid".
            if (ReportName == null)
            {
                ReplyMessageReport = "Report Name Empty";
            }
            else
            {
                // In add mode, the name is checked against every report in the shared list, from
                // any dealer, using exact and case-sensitive string equality.
                if (AUDFlagForSaveOrUpdate == "A")
                {
                    if (MasterSharedMemory.CustomReportList.Count > 0)
                    {
                        // The flag is reset before each scan, so a clash found by an earlier save
                        // does not block this one.
                        FlagForDuplicateReport = false;
                        foreach (ReportList item in MasterSharedMemory.CustomReportList)
                        {
                            if (ReportName == item.ReportName)
                            {
                                ReplyMessageReport = "Report Name already Exists";
                                FlagForDuplicateReport = true;
                                break;
                            }
                        }
                        if (!FlagForDuplicateReport)
                        {
                            ReplyMessageReport = "";
                            SaveReport();
                        }
                    }
                    else
                    {
                        ReplyMessageReport = "";
                        SaveReport();
                    }
                }
                else if (AUDFlagForSaveOrUpdate == "U")
                {
                    // Update mode sends the Save button down the same path as UpdateReportCommand.
                    UpdateRequest();
                }
            }

        }
        private void SaveReport()
        {

            // Builds the Fields value from the mapped identifiers in list order. For example,
            // identifiers 3, 8 and 15 give "3|8|15", and a single column gives just its identifier
            // with no separator.
            Combine = "";
            if (MappedColumnList == null)
            {
                MappedColumnList = new ObservableCollection<CustomReportWindow.MappedReportWindow>();
            }
            if (MappedColumnList.Count > 0)
            {

                foreach (CustomReportWindow.MappedReportWindow item in MappedColumnList)
                {
                    // A new CustomReportWindow is assigned to the processor's static
                    // dummyCustomReportmodel once for each mapped column.
                    INSTAuthenticationProcessor.dummyCustomReportmodel = new CustomReportWindow();

                    if (Combine != "")
                    {
                        Combine = Combine + "|";
                    }

                    Combine = Combine + item.Identifier;

                }
                EInstitutionCustomReportRequest model = new EInstitutionCustomReportRequest();
                // Add, update and delete all use the same message tag, and AUDFlag tells them
                // apart. The member and trader fields are -1, and the source fields carry the
                // login's InstId and DealerId.
                model.MessageTag = 4069;
                model.TargetMember = -1;
                model.TargetTrader = -1;
                model.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                model.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                model.RandomKey = 0;
                model.AUDFlag = "A";
                if (ShareFlag)
                {
                    model.ShareFlag = "1";
                }
                else
                {
                    model.ShareFlag = "0";

                }
                // The time is local time, formatted by the current culture's default
                // DateTime.ToString format.
                model.LastUpdatedTime = DateTime.Now.ToString();
                model.DealerId = UtilityLoginDetails.GETInstance.DealerId;
                model.Fields = Combine;
                model.InstId = UtilityLoginDetails.GETInstance.InstId;
                // Combine has already been built at this point, so a rejected name still leaves it
                // set. Nothing is sent.
                if (!string.IsNullOrWhiteSpace(ReportName))
                {
                    model.ReportName = ReportName;
                    InstitutionCustomReportRequest = new INSTAuthenticationProcessor();
                    InstitutionCustomReportRequest.ProcessCustomReportRequest(model);
                }
                else
                {
                    ReplyMessageReport = "Report Name Invalid";
                }


            }
            else
            {
                ReplyMessageReport = "No Columns Mapped";
            }

        }

        /// <summary>
        /// To Add the Report based on the Response from SaveRequest
        /// </summary>
        public void SaveAfterResponse(bool EditFlag, string ReplyText)
        {

            // On a successful reply, a new entry is added to the shared report list from the
            // current Combine, ShareFlag and ReportName, and then the mapped list and name are
            // cleared. A failed reply changes nothing.
            if (EditFlag)
            {
                ReportList newMessage = new ReportList();
                newMessage.AUDFlag = "A";
                newMessage.DealerId = UtilityLoginDetails.GETInstance.DealerId;
                newMessage.Fields = Combine;
                if (ShareFlag)
                {
                    newMessage.ShareFlag = "1";
                }
                else
                {
                    newMessage.ShareFlag = "0";

                }
                // The local copy is stamped with UtcNow. The request itself used local time.
                newMessage.LastUpdatedTime = DateTime.UtcNow.ToString();
                newMessage.InstId = UtilityLoginDetails.GETInstance.InstId;
                newMessage.ReportName = ReportName;
                MasterSharedMemory.CustomReportList.Add(newMessage);
                MappedColumnList.Clear();
                ReportName = "";
            }

        }

        private void UpdateRequest()
        {
            // A null name does nothing and shows no message. Any other name must equal
            // SelectedReport, which LoadReportColumnsInMemory set, so renaming a report through
            // this path is refused.
            if (ReportName != null)
            {
                if (SelectedReport == ReportName)
                {
                    // MappedColumnList is read without a null check. This path expects a report to
                    // have been loaded, which creates the list.
                    if (MappedColumnList.Count != 0)
                    {
                        ReplyMessageReport = "";
                        Combine = "";
                        foreach (CustomReportWindow.MappedReportWindow item in MappedColumnList)
                        {
                            INSTAuthenticationProcessor.dummyCustomReportmodel = new CustomReportWindow();

                            if (Combine != "")
                            {
                                Combine = Combine + "|";
                            }

                            Combine = Combine + item.Identifier;

                        }
                        EInstitutionCustomReportRequest model = new EInstitutionCustomReportRequest();
                        model.MessageTag = 4069;
                        model.TargetMember = -1;
                        model.TargetTrader = -1;
                        model.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                        model.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                        model.RandomKey = 0;
                        // Same message layout as SaveReport, but with AUDFlag "U". The report name
                        // is the one already stored, so the server can find it.
                        model.AUDFlag = "U";
                        model.LastUpdatedTime = DateTime.Now.ToString();
                        model.DealerId = UtilityLoginDetails.GETInstance.DealerId;
                        if (ShareFlag)
                        {
                            model.ShareFlag = "1";
                        }
                        else
                        {
                            model.ShareFlag = "0";

                        }
                        model.Fields = Combine;
                        model.InstId = UtilityLoginDetails.GETInstance.InstId;
                        model.ReportName = ReportName;
                        InstitutionCustomReportRequest = new INSTAuthenticationProcessor();
                        InstitutionCustomReportRequest.ProcessCustomReportRequest(model);


                    }
                    else
                    {
                        ReplyMessageReport = "No Columns Mapped";
                    }
                }
                else
                {
                    ReplyMessageReport = "Please select a Report";
                    // The edited name is put back to the loaded report's name, so a second Save
                    // goes through.
                    ReportName = SelectedReport;
                }
            }
        }
        public void UpdateAfterResponse(bool EditFlag)
        {
            // On success, the shared entry with this name is removed by its index in a snapshot
            // and a new entry is appended, so the updated report moves to the end of the list. Any
            // open UserCustomReports window whose title is the report name is regenerated.
            if (EditFlag)
            {
                ReportList newMessage = new ReportList();
                newMessage.AUDFlag = "U";
                newMessage.DealerId = UtilityLoginDetails.GETInstance.DealerId;
                newMessage.Fields = Combine;
                if (ShareFlag)
                {
                    newMessage.ShareFlag = "1";
                }
                else
                {
                    newMessage.ShareFlag = "0";

                }
                newMessage.LastUpdatedTime = DateTime.Now.ToString();
                newMessage.InstId = UtilityLoginDetails.GETInstance.InstId;
                newMessage.ReportName = ReportName;
                int i = 0;
                foreach (ReportList item in MasterSharedMemory.CustomReportList.ToList())
                {
                    if (ReportName == item.ReportName)
                    {
                        MasterSharedMemory.CustomReportList.RemoveAt(i);
                    }
                    i++;
                }
                MasterSharedMemory.CustomReportList.Add(newMessage);
                List<UserCustomReports> wi = Application.Current.Windows.OfType<UserCustomReports>().ToList();
                if (wi != null)
                {
                    foreach (UserCustomReports item in wi)
                        if (item.Title == newMessage.ReportName)
                        {
                            // The generator view model is given the report name first, and then
                            // asked to regenerate.
                            GenarateCustomReportVM.SelectedReportName = newMessage.ReportName;
                            GenarateCustomReportVM.GetInstance.GenerateReport();
                        }
                }
            }

        }
        private void DeleteRequest()
        {
            // A single SelectedDeleteColumn is needed for the confirmation prompt. After a Yes,
            // one request is sent for each item in SelectedDeleteColumnList, which can contain
            // more than that one report.
            if (SelectedDeleteColumn != null)
            {
                DialogResult result1 = System.Windows.Forms.MessageBox.Show("Are you sure you want to permanently delete:\n " + SelectedDeleteColumn.DeleteColumn, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result1 == DialogResult.No)
                {
                    return;
                }
                EInstitutionCustomReportRequest model = new EInstitutionCustomReportRequest(); ;
                model.MessageTag = 4069;
                model.TargetMember = -1;
                model.TargetTrader = -1;
                model.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                model.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                model.RandomKey = 0;
                model.AUDFlag = "D";
                model.DealerId = UtilityLoginDetails.GETInstance.DealerId;
                // Delete requests always send ShareFlag "1" and empty Fields. Only the report name
                // changes between the requests.
                model.ShareFlag = "1";
                model.LastUpdatedTime = DateTime.Now.ToString();
                model.Fields = "";
                model.InstId = UtilityLoginDetails.GETInstance.InstId;
                foreach (ReportList item in SelectedDeleteColumnList)
                {
                    // The same model object is reused, and only its ReportName is overwritten
                    // before each send. Each name is queued before it is sent. For example,
                    // selecting A and B queues A then B, so the first reply is paired with A.
                    model.ReportName = item.DeleteColumn;
                    _PendingDeleteNames.Enqueue(item.DeleteColumn);

                    InstitutionCustomReportRequest = new INSTAuthenticationProcessor();
                    InstitutionCustomReportRequest.ProcessCustomReportRequest(model);
                }

            }
            else
            {
                ReplyMessageReport = "Please select a report to delete.";
            }
        }

        public void DeleteAfterResponse(bool EditFlag)
        {
            // Each reply answers the oldest delete request still pending.
            string deletedName = _PendingDeleteNames.Count > 0 ? _PendingDeleteNames.Dequeue() : SelectedDeleteColumn?.DeleteColumn;

            // On success, any open report window titled with the deleted name is closed. The name
            // is then removed from DeleteColumnList and from the first shared-list entry with that
            // name. A failed reply skips all of this.
            if (EditFlag)
            {
                List<UserCustomReports> wi = Application.Current.Windows.OfType<UserCustomReports>().ToList();
                foreach (UserCustomReports item in wi)
                {
                    if (item.Title == deletedName)
                    {
                        item.Close();
                    }
                }
                int i = 0;
                foreach (ReportList item in DeleteColumnList.ToList())
                {
                    if (item.DeleteColumn == deletedName)
                    {
                        List<ReportList> t = MasterSharedMemory.CustomReportList.Where(x => x.ReportName == deletedName).ToList();
                        int Index = MasterSharedMemory.CustomReportList.IndexOf(t[0]);
                        DeleteColumnList.RemoveAt(i);
                        MasterSharedMemory.CustomReportList.RemoveAt(Index);
                        break;
                    }
                    i++;
                }
            }
            // The generator's report list is reloaded after every reply, whether the delete
            // succeeded or not.
            GenarateCustomReportVM.GetInstance.LoadReports();
        }
        #endregion
    }
}
