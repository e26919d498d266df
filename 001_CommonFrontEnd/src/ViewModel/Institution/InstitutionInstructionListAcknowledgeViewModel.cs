/*
 * Drives the screen where a dealer accepts or rejects split instructions that are waiting for
 * acknowledgement. One shared instance, reached through GetInstance, loads pending items from
 * MainWindowVM.AcknowledgeInstructionMemory into an observable list. It adds new items raised by
 * MainWindowVM events and updates traded quantities raised by InstitutionInstructionListViewModel.
 * Accept and Reject validate the grid selection, change the status and flags on each model, queue
 * the rows that pass, and send only the first; SendNextAcceptOrRejectRequest sends the rest one at
 * a time and OnReceivingAcceptedRejectedResponse moves each confirmed split into InstructionMemory
 * and out of the pending list. Grid column layouts are read from and saved to SQLite profile
 * tables, and the list can be written to a daily CSV log, a CSV export and a PDF report.
 */
namespace CommonFrontEnd.ViewModel.Institution
{
    using CommonFrontEnd.Common;
    using static CommonFrontEnd.Common.Enumerations;
    using CommonFrontEnd.Global;
    using CommonFrontEnd.Model;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.Model.Institution;
    using CommonFrontEnd.Model.Profiling;
    using CommonFrontEnd.Processor.INST;
    using CommonFrontEnd.SharedMemories;
    using CommonFrontEnd.View.Institution;
    using CommonFrontEnd.View.Order;
    using CommonFrontEnd.View.Profiling;
    using CommonFrontEnd.View.Settings;
    using CommonFrontEnd.ViewModel.Order;
    using CommonFrontEnd.ViewModel.Profiling;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using iTextSharp.text.pdf.draw;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Derives from BaseViewModel for NotifyPropertyChanged. Every property setter here raises it
    /// with the property's own name, and the five filter setters also re-run FilterChange.
    /// </summary>
    public class InstitutionInstructionListAcknowledgeViewModel : BaseViewModel
    {
        #region Region : Globlal Declaration
        /// <summary>
        /// Set by CloseWindowOnEsc to the open acknowledgement view, which it then hides rather
        /// than closes, so the same window object can be shown again later.
        /// </summary>
        public static InstitutionInstructionListAcknowledgeView institutionInstructionListAcknowledgeView = null;
        /// <summary>
        /// Backing field for GetInstance. Once built, the same view model, with its list, its queue
        /// and its event subscriptions, is returned on every later read while this field holds it.
        /// </summary>
        public static InstitutionInstructionListAcknowledgeViewModel _getinstance;
        public static string ErrorMsgTransmit = "";
        /// <summary>
        /// Counts the replies handled for the current accept/reject queue.
        /// SendNextAcceptOrRejectRequest uses it as the index of the next queued item to send and
        /// resets it to zero after the last one.
        /// </summary>
        public static int RemoveAcceptRejectInstructionIndexNo = 0;

        /// <summary>
        /// Captured once in Initialize. CreateSplitInstructionModel, the owner of the profile-name
        /// dialog and the view-source lookup all go through it, so it stays null if the view was
        /// not among the open windows when the instance was built.
        /// </summary>
        private static InstitutionInstructionListAcknowledgeView mWindow = null;
        public static Action<MainInstructionModel> OnAcceptRejectInstruction;
        /// <summary>
        /// Raised by OnReceivingAcceptedRejectedResponse for an accepted delete whose response
        /// status is DA, when a handler is attached, with two quantities and the split instruction
        /// ID.
        /// </summary>
        public static Action<long, long, int> OnDeleteQuantity;
        /// <summary>
        /// PDF working lists. Column_list_pdf_Header_Instruction collects the field names parsed
        /// from profile rows in GetProfileForWindow and sets the PDF column count, and
        /// Column_list_pdf_Data holds the PDF cells row after row; Export_Instructions replaces all
        /// three with new empty lists before each export.
        /// </summary>
        public static List<string> Column_list_pdf_Header = new List<string>();
        public static List<string> Column_list_pdf_Header_Instruction = new List<string>();
        public static List<string> Column_list_pdf_Data = new List<string>();
        /// <summary>
        /// Static layers for connection 1 (user profile table) and connection 0 (master column
        /// list). GetProfileForWindow or InsertIntoDb creates the first and
        /// ExecuteUserDefaultProfile creates the second on first use; each method opens the
        /// connection it needs and closes it in a finally block.
        /// </summary>
        public static DataAccessLayer oDataAccessLayer1;
        public static DataAccessLayer oDataAccessLayer;
        #endregion

        #region Region: Property
        private ObservableCollection<MainInstructionModel> _acknowledgeInstructionList;
        private MainInstructionModel _selectedAcknowledgeInstruction;
        private int _acknowledgeInstructionCount;
        private string _MemberAccountName;
        private string _MemberScripId;
        private string _MemberInstitutionName;
        private string _MemberBuysell;
        private string _MemberTxtReqtype;
        private string _replyMessage;
        private string _RejectionReason;
        private bool _IsrequiredReason;
        #endregion Property End

        #region Get Instance
        /// <summary>
        /// Builds the instance on the first read and returns the same one afterwards. That first
        /// read runs Initialize, which needs the acknowledgement view window to be open already.
        /// </summary>
        public static InstitutionInstructionListAcknowledgeViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new InstitutionInstructionListAcknowledgeViewModel();
                }
                return _getinstance;
            }
        }
        #endregion

        #region property
        /// <summary>
        /// The pending split instructions shown in the grid, and also the source for the CSV
        /// export, the daily log and the PDF. CreateSplitInstructionModel keeps at most one entry
        /// per SplitInstructionID, and OnReceivingAcceptedRejectedResponse removes confirmed ones.
        /// </summary>
        public ObservableCollection<MainInstructionModel> AcknowledgeInstructionList
        {
            get
            {
                return _acknowledgeInstructionList;
            }
            set
            {
                _acknowledgeInstructionList = value;
                NotifyPropertyChanged("AcknowledgeInstructionList");
            }
        }

        /// <summary>
        /// Holds the rows picked in the grid. Accept, Reject and ChatScreen read it, and the row
        /// objects in it are changed in place when they are queued, so the grid and the shared
        /// memory see the same status changes.
        /// </summary>
        public ObservableCollection<MainInstructionModel> SelectedAcknowledgeInstructionList
        {
            get
            {
                return _selectedAcknowledgeInstructionList;
            }
            set
            {
                _selectedAcknowledgeInstructionList = value;
                NotifyPropertyChanged("SelectedAcknowledgeInstructionList");
            }
        }

        /// <summary>
        /// The single current row. Accept compares its SplitInstructionID with the order-slicing
        /// selection, and ChatScreen uses its InstMemberDealer to find the chat user.
        /// </summary>
        public MainInstructionModel SelectedAcknowledgeInstruction
        {
            get
            {
                return _selectedAcknowledgeInstruction;
            }
            set
            {
                _selectedAcknowledgeInstruction = value;
                NotifyPropertyChanged("SelectedAcknowledgeInstruction");
            }
        }

        /// <summary>
        /// Each method here that adds rows to or removes rows from AcknowledgeInstructionList sets
        /// this to the list's Count afterwards.
        /// </summary>
        public int AcknowledgeInstructionCount
        {
            get
            {
                return _acknowledgeInstructionCount;
            }
            set
            {
                _acknowledgeInstructionCount = value;
                NotifyPropertyChanged("AcknowledgeInstructionCount");
            }

        }

        /// <summary>
        /// Each of the five filter setters stores its text, notifies, then calls FilterChange, so a
        /// change in any filter box re-filters the grid at once. ClearFilterButton relies on this
        /// to reset the view.
        /// </summary>
        public string FilterTxtReqtype    //Request type
        {
            get { return _FilterTxtReqtype; }
            set
            {
                this._FilterTxtReqtype = value; this.NotifyPropertyChanged("FilterTxtReqtype");
                FilterChange();
            }
        }
        public string FilterTxtInstitutionName
        {
            get { return _FilterTxtInstitutionName; }
            set
            {
                this._FilterTxtInstitutionName = value; this.NotifyPropertyChanged("FilterTxtInstitutionName");
                FilterChange();
            }
        }
        public string ScripTextbox
        {
            get { return _ScripTextbox; }
            set
            {
                this._ScripTextbox = value; this.NotifyPropertyChanged("ScripTextbox");
                FilterChange();
            }
        }
        public string BuySell
        {
            get { return _BuySell; }
            set
            {
                this._BuySell = value; this.NotifyPropertyChanged("BuySell");
                FilterChange();
            }
        }

        public string AccountNameTextBox
        {
            get { return _AccountNameTextBox; }
            set
            {
                this._AccountNameTextBox = value; this.NotifyPropertyChanged("AccountNameTextBox");
                FilterChange();
            }
        }


        /// <summary>
        /// The Member* strings are fixed display texts assigned once at the end of Initialize;
        /// nothing else in this class changes them.
        /// </summary>
        public string MemberAccountName
        {
            get { return _MemberAccountName; }
            set
            {
                _MemberAccountName = value;
                NotifyPropertyChanged("MemberAccountName");
            }
        }
        public string MemberScripId
        {
            get { return _MemberScripId; }
            set
            {
                _MemberScripId = value;
                NotifyPropertyChanged("MemberScripId");
            }
        }
        public string MemberInstitutionName
        {
            get { return _MemberInstitutionName; }
            set
            {
                _MemberInstitutionName = value;
                NotifyPropertyChanged("MemberInstitutionName");
            }
        }

        public string MemberBuysell
        {
            get { return _MemberBuysell; }
            set
            {
                _MemberBuysell = value;
                NotifyPropertyChanged("MemberBuysell");
            }
        }

        public string MemberTxtReqtype
        {
            get { return _MemberTxtReqtype; }
            set
            {
                _MemberTxtReqtype = value;
                NotifyPropertyChanged("MemberTxtReqtype");
            }
        }

        /// <summary>
        /// Status or validation text for the user. Accept, Reject and the reply queue write it;
        /// ClearFields and OnReceiveingInstruction blank it.
        /// </summary>
        public string ReplyMessage
        {
            get
            {
                return _replyMessage;
            }
            set
            {
                _replyMessage = value;
                NotifyPropertyChanged("ReplyMessage");
            }
        }

        /// <summary>
        /// Text typed for a rejection. Accept refuses to run while it is non-empty, even when it
        /// holds only spaces. Reject requires text that is not whitespace and refuses commas and
        /// apostrophes. SendNextAcceptOrRejectRequest empties it once a queue completes.
        /// </summary>
        public string RejectionReason
        {
            get
            {
                return _RejectionReason;
            }
            set
            {
                _RejectionReason = value;
                NotifyPropertyChanged("RejectionReason");
            }
        }

        public bool IsrequiredReason
        {
            get
            {
                return _IsrequiredReason;
            }
            set
            {
                _IsrequiredReason = value;
                NotifyPropertyChanged("IsrequiredReason");
            }
        }

        /// <summary>
        /// Set to false by Accept or Reject just before the first queued item is sent, and back to
        /// true by SendNextAcceptOrRejectRequest after the reply to the last item, so it stays
        /// false for the whole run of a queue.
        /// </summary>
        private bool _IsEnableInstructionAcknowledgeScreen = true;
        public bool IsEnableInstructionAcknowledgeScreen
        {
            get { return _IsEnableInstructionAcknowledgeScreen; }
            set
            {
                _IsEnableInstructionAcknowledgeScreen = value;
                NotifyPropertyChanged("IsEnableInstructionAcknowledgeScreen");
            }
        }

        private string _IsChangePriceCondition = "false";
        public string IsChangePriceCondition
        {
            get { return _IsChangePriceCondition; }
            set
            {
                _IsChangePriceCondition = value;
                NotifyPropertyChanged("IsChangePriceCondition");
            }
        }
        #endregion

        #region Commands
        private RelayCommand _closeWindowOnEscCommand;
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                // Escape hides the window through CloseWindowOnEsc. Each command in this class is
                // created on its first read and the same object is returned afterwards.
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand((e) => this.CloseWindowOnEsc()));
            }
        }

        private RelayCommand _acceptCommand;
        public RelayCommand AcceptCommand
        {
            get
            {
                return _acceptCommand ?? (_acceptCommand = new RelayCommand((e) => this.Accept()));
            }
        }

        private RelayCommand _rejectCommand;
        public RelayCommand RejectCommand
        {
            get
            {
                return _rejectCommand ?? (_rejectCommand = new RelayCommand((e) => this.Reject()));
            }
        }
        private RelayCommand _SoundAlertOnOff;
        public RelayCommand SoundAlertOnOff
        {
            get
            {
                return _SoundAlertOnOff ?? (_SoundAlertOnOff = new RelayCommand((e) => this.SoundAlertOnOffSetting()));
            }
        }

        private RelayCommand _OpenInstructionWindowCommand;
        public RelayCommand OpenInstructionWindowCommand
        {
            get
            {
                // Opens the instruction entry screen through MainWindowVM; nothing in this class
                // takes part.
                return _OpenInstructionWindowCommand ?? (_OpenInstructionWindowCommand = new RelayCommand((e) => MainWindowVM.GetInstance.InstructionScreen()));
            }
        }

        private RelayCommand _OpenChatWindowCommand;
        public RelayCommand OpenChatWindowCommand
        {
            get
            {
                return _OpenChatWindowCommand ?? (_OpenChatWindowCommand = new RelayCommand((e) => this.ChatScreen()));
            }
        }

        /// <summary>
        /// Detail strings passed with every validation error to WriteIntoInstitueErrorLogFile. Only
        /// the first is assigned in this class, so the other three are always passed as empty
        /// strings.
        /// </summary>
        public string propertyNameAndValueText1 = String.Empty;
        public string propertyNameAndValueText2 = String.Empty;
        public string propertyNameAndValueText3 = String.Empty;
        public string propertyNameAndValueText4 = String.Empty;
        /// <summary>
        /// Both IDs stay zero. They are passed with the validation errors that are not tied to one
        /// instruction, while per-row errors pass the row's own IDs.
        /// </summary>
        private int _parentInstructionIDSubmit = 0;
        private int _splitInstructionIDSubmit = 0;

        /// <summary>
        /// Screen title written into each validation error log entry.
        /// </summary>
        string Title = "Instruction Acknowledgement";

        /// <summary>
        /// Replaced in Initialize by the stored InstructionSoundAlert setting.
        /// CreateSplitInstructionModel plays the alert when it is empty or "On", and
        /// SoundAlertOnOffSetting flips it.
        /// </summary>
        public string SoundAlertP = "On";

        #endregion

        #region event
        /// <summary>
        /// oSQLiteDataReader is the last reader returned by ExecuteUserDefaultProfile.
        /// GetProfileForWindow keeps the same reader in obSQLiteDataReader and reads the profile
        /// rows from it.
        /// </summary>
        public SQLiteDataReader oSQLiteDataReader = null; public SQLiteDataReader obSQLiteDataReader = null;
        private ObservableCollection<MainInstructionModel> _selectedAcknowledgeInstructionList = new ObservableCollection<MainInstructionModel>();
        private List<MainInstructionModel> bitsList = new List<MainInstructionModel>();
        private string _FilterTxtReqtype = string.Empty;
        private string _FilterTxtInstitutionName = string.Empty;
        private string _ScripTextbox = string.Empty;
        private string _BuySell = string.Empty;
        private string _AccountNameTextBox = string.Empty;

        /// <summary>
        /// Name of the profile last applied by GetProfileForWindow: DEFAULT, USERDEFAULT or a user
        /// profile name. OnClickOfSaveColumnProfileSelection chooses its save path from this value.
        /// </summary>
        public string ProfileNm = string.Empty;
        /// <summary>
        /// CollectionViewSource found under the key MyItemsViewSource in the view's resources. The
        /// grid shows its View, and FilterChange sets the filter on that View.
        /// </summary>
        public CollectionViewSource viewSource = null;

        /// <summary>
        /// Queue built by Accept or Reject from the selection, in selection order. The first item
        /// is sent at once and SendNextAcceptOrRejectRequest walks the rest, clearing the queue
        /// after the last.
        /// </summary>
        private List<MainInstructionModel> dummySelectedAcknowledgeInstructionList = new List<MainInstructionModel>();
        /// <summary>
        /// While true, SaveInstructionFile writes the CSV header before the rows. It turns false
        /// once a header is written, or when SaveInstructionLog finds the day's file already
        /// present.
        /// </summary>
        public bool flag_SaveInstructionFile = true;
        MainInstructionModel institutionInstructionModel = new MainInstructionModel();
        #endregion

        #region Constructor
        /// <summary>
        /// Construction runs Initialize, which reads the open view window, loads pending items,
        /// subscribes to the feed events and applies the column profile.
        /// </summary>
        public InstitutionInstructionListAcknowledgeViewModel()
        {
            Initialize();
        }
        #endregion

        #region column profiling

        private RelayCommand _AddMenuColProfile;
        public RelayCommand AddMenuColProfile
        {
            get
            {
                return _AddMenuColProfile ?? (_AddMenuColProfile = new RelayCommand((e) => this.Load_Column_Profile()));
            }
        }

        private RelayCommand _Open_Col_Profile;
        public RelayCommand Open_Col_Profile
        {
            get
            {
                return _Open_Col_Profile ?? (_Open_Col_Profile = new RelayCommand((e) => this.Open_Column_Profile()));
            }
        }

        private RelayCommand _OnClickOfSaveColProfile;
        public RelayCommand OnClickOfSaveColProfile
        {
            get
            {
                return _OnClickOfSaveColProfile ?? (_OnClickOfSaveColProfile = new RelayCommand((e) => this.OnClickOfSaveColumnProfileSelection()));
            }
        }
        private RelayCommand _OnClickOfProfile;
        public RelayCommand OnClickOfProfile
        {
            get
            {
                // The command parameter is the routed event args of the clicked submenu item,
                // passed unchanged to OnSubmenuSelection.
                return _OnClickOfProfile ?? (_OnClickOfProfile = new RelayCommand((e) => this.OnSubmenuSelection(e)));
            }
        }
        /// <summary>
        /// Screen key used for every profile lookup. It also equals the ScreenName literal written
        /// into the SQL of ExecuteUserDefaultProfile and SaveColumnProfileInDB, so the two must
        /// stay in step.
        /// </summary>
        private const string _columnProfiling = "Instruction Acknowledgement";
        /// <summary>
        /// Applies the user's saved default profile if one exists, otherwise the DEFAULT layout.
        /// Example: no saved default returns an empty string, so GetProfileForWindow("DEFAULT")
        /// runs. Initialize also attaches this method to LoadColumnProfiling.
        /// </summary>
        private void SetColumnProfiling()
        {
            string selectedProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
            if (selectedProfile.Equals(string.Empty) || string.IsNullOrEmpty(selectedProfile))
                GetProfileForWindow("DEFAULT");
            else
                GetProfileForWindow(selectedProfile);
        }
        public static string SelectedProfilename;

        /// <summary>
        /// Initialize adds SetColumnProfiling to this action, so code outside this class can
        /// re-apply the current default layout by invoking it.
        /// </summary>
        public static Action LoadColumnProfiling;

        private RelayCommand _ExportExcel;
        public RelayCommand ExportExcel
        {
            get
            {
                return _ExportExcel ?? (_ExportExcel = new RelayCommand((e) => this.ExportToExcel()));
            }
        }

        private ObservableCollection<string> _AddSubMenuProfile;
        public ObservableCollection<string> AddSubMenuProfile
        {
            get
            {
                return _AddSubMenuProfile;
            }
            set
            {
                _AddSubMenuProfile = value;
                NotifyPropertyChanged("AddSubMenuProfile");
            }
        }

        /// <summary>
        /// Fills the profile submenu with the profile names stored for this screen. The existing
        /// collection is cleared and refilled rather than replaced, so whatever already holds it
        /// receives the change notifications.
        /// </summary>
        private void Load_Column_Profile()
        {
            if (AddSubMenuProfile == null)
                AddSubMenuProfile = new ObservableCollection<string>();
            AddSubMenuProfile.Clear();
            ObservableCollection<String> ColProfileForThisWindow = CommonFunctions.LoadColumnProfileForWindows(_columnProfiling);
            foreach (string value in ColProfileForThisWindow)
            {
                AddSubMenuProfile.Add(value);

            }
        }

        /// <summary>
        /// Handles a submenu click. The clicked item's Header text is the profile name; its columns
        /// are fetched into ColumnProfilingVM memory, and GetProfileForWindow then applies the
        /// profile to the grid. The sender must be a RoutedEventArgs whose OriginalSource is a
        /// HeaderedItemsControl, otherwise an exception is thrown before anything is applied.
        /// </summary>
        public void OnSubmenuSelection(object sender)
        {
            RoutedEventArgs item = sender as RoutedEventArgs;
            SelectedProfilename = ((System.Windows.Controls.HeaderedItemsControl)item.OriginalSource).Header.ToString();
            ColumnProfilingVM.FetchColumnsFromMemory(SelectedProfilename, _columnProfiling);
            ObservableCollection<ColumnProfilingModel> FetchCol = new ObservableCollection<ColumnProfilingModel>();
            FetchCol = ColumnProfilingVM.FetchedColumnsFromMemory;
            List<string> ProfileNamesList = new List<string>();
            for (int i = 0; i < FetchCol.Count; i++)
            {
                string profilename = FetchCol.Select(x => x.ColProfile).FirstOrDefault();
                if (SelectedProfilename == profilename)
                {
                    ProfileNamesList.Add(FetchCol[i].ColumnName);
                }
            }
            GetProfileForWindow(SelectedProfilename);
        }

        /// <summary>
        /// Builds one predicate from all five filter texts and assigns it to the view. An item
        /// stays visible only when every field starts with its trimmed filter text, and an empty
        /// filter always matches because StartsWith of an empty string is true. Example: BuySell
        /// "B" and ScripTextbox "AB" keep a row with BuyOrSell "Buy" and ScripID "ABC". Scheme and
        /// RequestType are compared in upper case; the other three fields are case-sensitive.
        /// </summary>
        public void FilterChange()
        {
            try
            {
                // A null viewSource throws here and lands in the catch, so a filter change made
                // before Initialize has set viewSource only logs an error.
                if (viewSource.View != null)
                {
                    ICollectionView view = viewSource.View;
                    Predicate<object> filter = new Predicate<object>(item => ((MainInstructionModel)item).BuyOrSell.Trim().StartsWith(BuySell.ToString().Trim(' ')) &&
                                                                            ((MainInstructionModel)item).TraderName.ToString().StartsWith(FilterTxtInstitutionName.ToString().Trim(' ')) &&
                                                                            ((MainInstructionModel)item).ScripID.ToString().StartsWith(ScripTextbox.ToString().Trim(' ')) &&
                                                                             ((MainInstructionModel)item).Scheme.ToUpper().ToUpperInvariant().ToString().StartsWith(AccountNameTextBox.ToUpper().ToUpperInvariant().ToString().Trim(' ')) &&
                                                                            ((MainInstructionModel)item).RequestType.ToUpper().ToString().StartsWith(FilterTxtReqtype.ToUpper().ToUpperInvariant().ToString().Trim(' ')));

                    // Assigning Filter makes the view evaluate every item again at once.
                    view.Filter = filter;
                    viewSource.View.Filter = view.Filter;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Lays out the grid from a profile. Every column is hidden, then each profile row shows
        /// the grid column whose SortMemberPath matches, in row order and with the stored width.
        /// The rows come from ExecuteUserDefaultProfile, whose query depends on the ProfileNm
        /// chosen below, and field names are also collected for the PDF columns. The open
        /// acknowledgement view must exist; without it the lookup fails, the error is logged and
        /// the grid stays as it was.
        /// </summary>
        private void GetProfileForWindow(string DefProfileName)
        {
            try
            {

                // The shared layers in MasterSharedMemory are connected and opened before the
                // query. The finally block closes them only when both static layers of this class
                // also exist.
                MasterSharedMemory.oDataAccessLayer.Connect(0);
                MasterSharedMemory.oDataAccessLayer.OpenConnection(0);
                MasterSharedMemory.oDataAccessLayer1.Connect(1);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection(1);

                DataGrid grid = null;
                InstitutionInstructionListAcknowledgeView win = System.Windows.Application.Current.Windows.OfType<InstitutionInstructionListAcknowledgeView>().FirstOrDefault<InstitutionInstructionListAcknowledgeView>();
                grid = win.DataGridAcknowledgeInstruction;
                bool IsDefaultProfile = CommonFunctions.CheckForDefaultProfile(_columnProfiling);
                // Created here so that ExecuteUserDefaultProfile can use it for connection 1.
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                // Profile choice. With a user default flagged, an empty or DEFAULT request becomes
                // USERDEFAULT; without one it stays DEFAULT; any other name is used as given.
                // Example: CheckForDefaultProfile true and DefProfileName "DEFAULT" load the rows
                // flagged as the user's default.
                if (IsDefaultProfile)
                {

                    if (!DefProfileName.Equals("DEFAULT") && !String.IsNullOrEmpty(DefProfileName))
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
                    if (DefProfileName != "DEFAULT" && !String.IsNullOrEmpty(DefProfileName))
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

                // Hiding every column first means any column not named by a profile row stays
                // hidden.
                ObservableCollection<DataGridColumn> col = grid.Columns;
                foreach (var column in col)
                {
                    column.Visibility = System.Windows.Visibility.Hidden;
                }

                // index follows the profile row order and becomes each shown column's
                // DisplayIndex. It still advances when a row matches no grid column, so the later
                // columns keep the position of their row.
                int index = 0;
                while (obSQLiteDataReader.Read())
                {
                    String ColumnName = String.Empty;

                    // Width falls back to 30 when the row has no Width value. A non-numeric Width
                    // throws and ends the whole layout through the outer catch.
                    int ColWidth = 30;
                    // DEFAULT rows come from MASTER_COLUMN_LIST and name the field FieldName; user
                    // profile rows name it ColumnName.
                    if (ProfileNm == "DEFAULT")
                    {
                        ColumnName = obSQLiteDataReader["FieldName"]?.ToString().Trim();
                        string value = oSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(value))
                            ColWidth = Convert.ToInt32(value);
                    }
                    else
                    {
                        ColumnName = obSQLiteDataReader["ColumnName"]?.ToString().Trim();
                        string value = obSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(value))
                            ColWidth = Convert.ToInt32(value);
                    }

                    string SortColumnName = string.Empty;
                    try
                    {
                        // A stored name carries the sort member in parentheses, so "Req
                        // (RequestType)" yields "RequestType". Only names with parentheses are
                        // added to the PDF column list. A name without '(' throws
                        // IndexOutOfRangeException here and is then used whole.
                        SortColumnName = ColumnName.Split('(')[1].Split(')')[0];
                        Column_list_pdf_Header_Instruction.Add(SortColumnName);
                    }
                    catch (Exception)
                    {
                        SortColumnName = ColumnName;
                    }
                    DataGridColumn dgColumn = null;
                    try
                    {
                        // Matching is on SortMemberPath. A grid column with no SortMemberPath
                        // makes ToString throw, which skips this profile row without advancing
                        // index.
                        dgColumn = grid.Columns.Where(x => (x.SortMemberPath.ToString() == SortColumnName)).FirstOrDefault();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (dgColumn != null)
                    {
                        dgColumn.Visibility = System.Windows.Visibility.Visible;
                        dgColumn.DisplayIndex = index;
                        dgColumn.Width = ColWidth;
                    }
                    index++;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // Connections are closed only when both static layers of this class were created;
                // ClearAllPools then empties the SQLite connection pools.
                if (oDataAccessLayer != null && oDataAccessLayer1 != null)
                {
                    oDataAccessLayer.CloseConnection(0);
                    oDataAccessLayer1.CloseConnection(1);
                    MasterSharedMemory.oDataAccessLayer.CloseConnection(0);
                    MasterSharedMemory.oDataAccessLayer1.CloseConnection(1);
                    SQLiteConnection.ClearAllPools();
                }

            }

        }

        /// <summary>
        /// Doubles each apostrophe so the value can sit inside a single-quoted SQL literal; for
        /// example it's becomes it''s. A null input returns null, which concatenates as an empty
        /// string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Runs one of three queries and returns the open reader. DEFAULT or empty reads the master
        /// column list on connection 0, USERDEFAULT reads the rows flagged as default profile on
        /// connection 1, and any other name reads that profile's rows on connection 1. The caller
        /// reads the rows and closes the connection. On an exception the error is logged and the
        /// field's earlier value is returned, either a reader from an earlier call or null.
        /// </summary>
        private SQLiteDataReader ExecuteUserDefaultProfile(string ProfileNm)
        {
            try
            {
                string queryString = String.Empty;
                if (oDataAccessLayer == null)
                    oDataAccessLayer = new DataAccessLayer();
                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayer.OpenConnection(0);
                    queryString = "SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3')  AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='Instruction Acknowledgement'";
                    oSQLiteDataReader = oDataAccessLayer.ExecuteDataReader(0, queryString, System.Data.CommandType.Text, null);
                }
                else if (ProfileNm == "USERDEFAULT")
                {
                    // Relies on oDataAccessLayer1 having been created already, which
                    // GetProfileForWindow does before it calls this method.
                    oDataAccessLayer1.OpenConnection(1);
                    queryString = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='Instruction Acknowledgement' AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, queryString, System.Data.CommandType.Text, null);
                }
                else
                {
                    oDataAccessLayer1.OpenConnection(1);
                    queryString = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='Instruction Acknowledgement' AND ProfileName ='" + EscapeSql(ProfileNm) + "'";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, queryString, System.Data.CommandType.Text, null);
                }
                return oSQLiteDataReader;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return oSQLiteDataReader;
        }

        /// <summary>
        /// Saves the grid's visible columns, their order and their widths. A DEFAULT or empty
        /// profile is not overwritten: the user is asked for a new name and a new profile is
        /// inserted. USERDEFAULT overwrites the saved default profile under its real name, and any
        /// other profile is overwritten in place.
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection()
        {

            if (ProfileNm == "DEFAULT" || ProfileNm == string.Empty)
            {
                MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                // An open name dialog is reused, otherwise a new one is made. Either way it is
                // shown modally, and an empty name ends the save.
                FileName fileNameWin = System.Windows.Application.Current.Windows.OfType<FileName>().FirstOrDefault<FileName>();
                if (fileNameWin != null)
                {
                    fileNameWin.Focus();
                    fileNameWin.Owner = (Window)mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    fileNameWin.ShowDialog();
                    if (String.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                else
                {
                    fileNameWin = new FileName();
                    fileNameWin.ResizeMode = System.Windows.ResizeMode.NoResize;
                    fileNameWin.Owner = (Window)mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    fileNameWin.Activate();
                    fileNameWin.ShowDialog();
                    if (String.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }

                // The new name is checked case-insensitively against this screen's existing
                // profiles. Example: an existing "Mine" blocks saving "MINE".
                if (FileNameVM.GetInstance.txtProfileNameValidated)
                {
                    ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfiling);
                    if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        bool DuplicateFileExist = ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => (x.FieldName.ToUpper() == FileNameVM.GetInstance.txtProfileName.ToUpper() && (x.ScreenName == _columnProfiling)));
                        if (DuplicateFileExist)
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    // Order of steps: UpdateDefaultProfile runs before the new rows are inserted,
                    // SetColumnProfiling then re-applies whatever is now the default, and
                    // UpdateColumnProfiles refreshes the profile lists before the combo selection
                    // is set.
                    ColumnProfilingVM.GetInstance.UpdateDefaultProfile(FileNameVM.GetInstance.txtProfileName, _columnProfiling);
                    InsertIntoDb();
                    SetColumnProfiling();
                    ColumnProfilingVM.UpdateColumnProfiles();
                    string DefaultProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                    // Without a default profile the first created profile name is selected; an
                    // empty cmbCreatedProfileNameCollection would throw at that index.
                    if (DefaultProfile.Equals(string.Empty) || DefaultProfile.Equals(null))
                        ColumnProfilingVM.SelectedColProfile = ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    else
                    {
                        ColumnProfilingVM.SelectedColProfile = DefaultProfile;
                    }
                }
            }
            else if (ProfileNm == "USERDEFAULT")
            {
                // ProfileNm USERDEFAULT only records that the rows flagged as default were loaded.
                // The real profile name is looked up so that those rows are replaced under it.
                string DefaultProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                if (!DefaultProfile.Equals(string.Empty))
                    SaveColumnProfileInDB(DefaultProfile);
                else
                {
                    MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                SaveColumnProfileInDB(ProfileNm);
            }
        }

        /// <summary>
        /// Inserts a new profile under the name typed into FileNameVM, with one row per visible
        /// grid column in display order, DefProfile true and the column's current width. Each
        /// visible SortMemberPath is matched against this screen's master fields. The first field
        /// that either contains "(name)" or equals the name wins, and columns with no match are not
        /// stored.
        /// </summary>
        private void InsertIntoDb()
        {
            DataGrid DataGridRef = null;
            InstitutionInstructionListAcknowledgeView win = System.Windows.Application.Current.Windows.OfType<InstitutionInstructionListAcknowledgeView>().FirstOrDefault<InstitutionInstructionListAcknowledgeView>();
            DataGridRef = win.DataGridAcknowledgeInstruction;
            ObservableCollection<DataGridColumn> CurrentDisplayColumns = DataGridRef.Columns;
            ObservableCollection<ColumnModel> VisibleColumns = new ObservableCollection<ColumnModel>();
            ObservableCollection<ColumnModel> SortedVisibleColumns = new ObservableCollection<ColumnModel>();
            int VisibleColumnCount = DataGridRef.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();

            for (int i = 0; i < DataGridRef.Columns.Count; i++)
            {
                if (DataGridRef.Columns[i].Visibility == Visibility.Visible)
                {
                    ColumnModel temp = new ColumnModel();
                    temp.Header = DataGridRef.Columns[i].SortMemberPath.ToString();
                    temp.index = DataGridRef.Columns[i].DisplayIndex;
                    // ActualWidth is the rendered width, truncated to int; 84.6 is stored as 84.
                    temp.width = (int)DataGridRef.Columns[i].ActualWidth;
                    VisibleColumns.Add(temp);
                }
            }

            // Sorting by DisplayIndex stores the columns in their on-screen order, not the grid's
            // declaration order.
            foreach (var t in VisibleColumns.OrderBy(x => x.index))
            {
                SortedVisibleColumns.Add(t);
            }

            ObservableCollection<ColumnProfilingModel> DefaultColumnCollection = new ObservableCollection<ColumnProfilingModel>();

            // Master fields for this screen come from MasterSharedMemory.objTouchlineCollection,
            // so a profile can only hold columns listed there.
            var globalModel = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == _columnProfiling).ToList();
            for (int i = 0; i < SortedVisibleColumns.Count; i++)
            {
                for (int k = 0; k < globalModel.Count; k++)
                {
                    if (globalModel[k].FieldName.Contains("(" + SortedVisibleColumns[i].Header + ")"))
                    {
                        ColumnProfilingModel obj = new ColumnProfilingModel();
                        obj.ColumnName = globalModel[k].FieldName;
                        obj.DefaultProfile = true;
                        obj.ScreenName = globalModel[k].ScreenName;
                        obj.ColPriorityValue = globalModel[k].DefaultColumns;
                        obj.width = SortedVisibleColumns[i].width;
                        DefaultColumnCollection.Add(obj);
                        break;
                    }
                    else if (globalModel[k].FieldName == SortedVisibleColumns[i].Header)
                    {
                        ColumnProfilingModel obj = new ColumnProfilingModel();
                        obj.ColumnName = globalModel[k].FieldName;
                        obj.DefaultProfile = true;
                        obj.ScreenName = globalModel[k].ScreenName;
                        obj.ColPriorityValue = globalModel[k].DefaultColumns;
                        obj.width = SortedVisibleColumns[i].width;
                        DefaultColumnCollection.Add(obj);
                        break;
                    }
                }
            }

            try
            {
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                oDataAccessLayer1.OpenConnection(1);

                // Only the result of the last insert decides the success message. With no matching
                // columns nothing is inserted and no message appears.
                int result = 0;
                foreach (ColumnProfilingModel obj in DefaultColumnCollection)
                {

                    // Text values pass through EscapeSql. Priority, flag and width are written
                    // with ToString, so DefProfile is stored as "True", which the USERDEFAULT
                    // query in ExecuteUserDefaultProfile accepts.
                    string query = "INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width)\r\n                                 VALUES (\r\n                                     '-1','-1','" + EscapeSql(obj.ScreenName) + "','" + EscapeSql(obj.ColumnName) +
                    "','" + EscapeSql(FileNameVM.GetInstance.txtProfileName) + "','" + obj.ColPriorityValue.ToString() + "','" + obj.DefaultProfile.ToString() + "','" + obj.width.ToString() + "');";
                    result = oDataAccessLayer1.ExecuteNonQuery(1, query, System.Data.CommandType.Text, null);
                }

                if (result > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);

            }

            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // Connection 1 is closed and the pools cleared whether or not the inserts
                // succeeded.
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Replaces a stored profile with the grid's current layout. Visible columns are matched
        /// against the profile's own rows fetched into ColumnProfilingVM memory. The existing rows
        /// for the name are deleted, and the matches are re-inserted in display order with their
        /// old priority and default flag but the current widths. Visible columns not among the
        /// fetched rows are not saved. oDataAccessLayer1 must already exist; GetProfileForWindow
        /// creates it when Initialize applies a profile.
        /// </summary>
        private void SaveColumnProfileInDB(string profileName)
        {

            try
            {
                ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfiling);
                DataGrid DataGridRef = null;
                InstitutionInstructionListAcknowledgeView win = System.Windows.Application.Current.Windows.OfType<InstitutionInstructionListAcknowledgeView>().FirstOrDefault<InstitutionInstructionListAcknowledgeView>();
                DataGridRef = win.DataGridAcknowledgeInstruction;
                ObservableCollection<DataGridColumn> CurrentDisplayColumns = DataGridRef.Columns;
                ObservableCollection<ColumnModel> VisibleColumns = new ObservableCollection<ColumnModel>();
                ObservableCollection<ColumnModel> SortedVisibleColumns = new ObservableCollection<ColumnModel>();
                ObservableCollection<DataGridColumn> Columns = DataGridRef.Columns;
                int VisibleColumnCount = DataGridRef.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();


                for (int i = 0; i < DataGridRef.Columns.Count; i++)
                {
                    if (DataGridRef.Columns[i].Visibility == Visibility.Visible)
                    {
                        ColumnModel temp = new ColumnModel();
                        temp.Header = DataGridRef.Columns[i].SortMemberPath.ToString();
                        temp.index = DataGridRef.Columns[i].DisplayIndex;
                        temp.width = (int)DataGridRef.Columns[i].ActualWidth;
                        VisibleColumns.Add(temp);
                    }

                }


                foreach (var t in VisibleColumns.OrderBy(x => x.index))
                {
                    SortedVisibleColumns.Add(t);
                }
                int indexCounter = 0;
                ObservableCollection<ColumnProfilingModel> DefaultColumnCollection = new ObservableCollection<ColumnProfilingModel>();


                for (int i = 0; i < SortedVisibleColumns.Count; i++)
                {
                    for (int j = 0; j < ColumnProfilingVM.FetchedColumnsFromMemory.Count; j++)
                    {
                        if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName.Contains("(" + SortedVisibleColumns[i].Header + ")"))
                        {
                            ColumnProfilingModel obj = new ColumnProfilingModel();
                            obj.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;
                            obj.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            obj.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            obj.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            obj.width = SortedVisibleColumns[i].width;
                            DefaultColumnCollection.Add(obj);
                            break;
                        }
                        else if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName == SortedVisibleColumns[i].Header)
                        {
                            ColumnProfilingModel obj = new ColumnProfilingModel();
                            obj.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;
                            obj.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            obj.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            obj.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            obj.width = SortedVisibleColumns[i].width;
                            DefaultColumnCollection.Add(obj);
                            break;
                        }
                    }

                }
                // Deleting first leaves the profile with exactly the rows inserted below.
                oDataAccessLayer1.OpenConnection(1);
                string queryDelete = "DELETE FROM USER_DEFINED_PROFILE\r\n                WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = 'Instruction Acknowledgement' AND ProfileName = '" + EscapeSql(profileName) + "';";
                oDataAccessLayer1.ExecuteNonQuery(1, queryDelete, System.Data.CommandType.Text, null);

                int result = 0;
                foreach (ColumnProfilingModel obj in DefaultColumnCollection)
                {
                    string query = "INSERT INTO USER_DEFINED_PROFILE (\r\n                                     MemberID,\r\n                                     TraderID,\r\n                                     ScreenName,\r\n                                     ColumnName,\r\n                                     ProfileName,\r\n                                     ColPriorityVal,\r\n                                     DefProfile,\r\n                                     Width\r\n                                 )\r\n                                 VALUES (\r\n                                     '-1','-1','" + EscapeSql(obj.ScreenName) + "','" + EscapeSql(obj.ColumnName) +
                                     "','" + EscapeSql(profileName) + "','" + obj.ColPriorityValue.ToString() + "','" + obj.DefaultProfile.ToString() + "','" + obj.width.ToString() + "');";
                    result = oDataAccessLayer1.ExecuteNonQuery(1, query, System.Data.CommandType.Text, null);
                }

                if (result > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Opens the shared profile settings window, reusing one that is already open, selects the
        /// tab at index 5 and sets this screen in ColumnProfilingVM as the one being edited. The
        /// window is then re-registered in the windows dictionary under its name.
        /// </summary>
        private void Open_Column_Profile()
        {
            ProfileSettings wind = System.Windows.Application.Current.Windows.OfType<ProfileSettings>().FirstOrDefault<ProfileSettings>();
            if (wind != null)
            {
                wind.Owner = Application.Current.MainWindow;
                wind.Focus();
                wind.MainTabControl.SelectedIndex = 5;
                wind.Show();
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            else
            {
                wind = new ProfileSettings();
                wind.ResizeMode = System.Windows.ResizeMode.NoResize;
                wind.Owner = Application.Current.MainWindow;
                wind.Activate();
                wind.MainTabControl.SelectedIndex = 5;
                wind.Show();
                object selectedItem1 = wind.ColumnProfiling.Content;
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            CommonFunctions.RemoveFromWindowsDict(wind?.Name);
            CommonFunctions.AddInWindowsDict(wind);
        }

        #endregion
        #region Method
        /// <summary>
        /// Escape clears the reply text, stores the window position, gives focus back to the owner
        /// and hides the view. The view is hidden rather than closed, so this single instance keeps
        /// its list and subscriptions while the window is out of sight.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            ClearFields();
            institutionInstructionListAcknowledgeView = System.Windows.Application.Current.Windows.OfType<InstitutionInstructionListAcknowledgeView>().FirstOrDefault<InstitutionInstructionListAcknowledgeView>();
            CommonFunctions.SetWindowsLocation(institutionInstructionListAcknowledgeView);
            if (institutionInstructionListAcknowledgeView.Owner != null)
            {
                institutionInstructionListAcknowledgeView.Owner.IsEnabled = true;
                institutionInstructionListAcknowledgeView.Owner.Focus();
                institutionInstructionListAcknowledgeView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(institutionInstructionListAcknowledgeView?.Name);
            institutionInstructionListAcknowledgeView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        #endregion

        #region ExportToPDf
        /// <summary>
        /// Writes the PDF in two passes. The first pass builds a centred title, a rule, a two-row
        /// heading table with Header1 and Header2 on the left and the current date and time on the
        /// right, then a data table filled row by row from Column_Data. The second pass reopens the
        /// saved bytes with PdfStamper and adds to every page a footer with the page count, a top
        /// line with Header2 and the date, rules and a border. The page count is known only after
        /// the first pass closes the document. Errors are shown and logged, not rethrown.
        /// </summary>
        public void ExportToPDf(string FullPath, string Title, string Header1, string Header2, List<string> Column_Header, List<string> Column_Data, float[] width)
        {
            try
            {
                // Ledger page size with 5-point side margins, 40 at the top and 30 at the bottom.
                // The stamping pass draws its border from these margins.
                Document document = new Document(PageSize.Ledger, 5f, 5f, 40f, 30f);
                // Every font is built from the Verdana file in the Windows font folder, embedded
                // with the CP1252 encoding. If that file is not there, CreateFont throws and the
                // export ends in the catch.
                BaseFont bfArial = BaseFont.CreateFont("c:/windows/fonts/verdana.ttf", BaseFont.CP1252, BaseFont.EMBEDDED);
                Font font18 = new Font(bfArial, 14, Font.NORMAL, BaseColor.Black);
                Font TimesNewRomanGreen = new Font(bfArial, 10f, Font.NORMAL, BaseColor.Black);
                Font TimesNewRomanBlue = new Font(bfArial, 10f, Font.NORMAL, BaseColor.Blue);
                Font TimesNewRomanRed = new Font(bfArial, 10f, Font.NORMAL, BaseColor.Red);
                Font TimesNewRomanGreenBold = new Font(bfArial, 12f, Font.NORMAL, BaseColor.Black);
                Font TimesNewRomanBlueBold = new Font(bfArial, 12f, Font.NORMAL, BaseColor.Blue);
                Font TimesNewRomanRedBold = new Font(bfArial, 12f, Font.NORMAL, BaseColor.Black);
                Font grayFont = new Font(bfArial, 10, Font.NORMAL, BaseColor.Gray);
                Paragraph prgHeading = new Paragraph(new Chunk(new LineSeparator(1f, 100, BaseColor.Gray, Element.ALIGN_LEFT, 1)));

                // The FileStream opened here is closed by document.Close, which has to happen
                // before the file is read back for stamping.
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(FullPath, FileMode.Create));

                document.Open();

                Paragraph prgHeading3 = new Paragraph(Title, font18);
                prgHeading3.Alignment = Element.ALIGN_CENTER;
                prgHeading3.SpacingAfter = 5f;
                document.Add(prgHeading3);
                document.Add(prgHeading);
                prgHeading.SetLeading(0.0F, 0.0F);
                prgHeading3.SpacingAfter = 5f;
                PdfPTable tableHeading = new PdfPTable(2);
                tableHeading.SpacingBefore = 5f;
                tableHeading.WidthPercentage = 100;

                PdfPCell cell;

                cell = new PdfPCell(new Phrase(Header1, TimesNewRomanBlueBold));
                cell.PaddingLeft = 10f;
                cell.BorderColor = BaseColor.White;
                tableHeading.AddCell(cell);

                // Date and time come from CommonFunctions.GetDate and are formatted dd/MM/yy and
                // hh:mm:ss, the latter on a 12-hour clock.
                cell = new PdfPCell(new Phrase("Date: " + CommonFunctions.GetDate().ToString("dd/MM/yy"), TimesNewRomanBlueBold));
                cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                cell.PaddingRight = 10f;
                cell.BorderColor = BaseColor.White;

                tableHeading.AddCell(cell);
                cell = new PdfPCell(new Phrase(Header2, TimesNewRomanBlueBold));
                cell.PaddingLeft = 10f;
                cell.BorderColor = BaseColor.White;
                tableHeading.AddCell(cell);

                cell = new PdfPCell(new Phrase("Time: " + CommonFunctions.GetDate().ToString("hh:mm:ss"), TimesNewRomanBlueBold));
                cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                cell.PaddingRight = 10f;
                cell.BorderColor = BaseColor.White;
                cell.PaddingBottom = 20f;

                tableHeading.AddCell(cell);
                tableHeading.DefaultCell.Border = 0;
                document.Add(tableHeading);

                // The column count is taken from the static Column_list_pdf_Header_Instruction,
                // the same list that Export_Instructions passes as Column_Header.
                PdfPTable table = new PdfPTable(Column_list_pdf_Header_Instruction.Count);
                table.WidthPercentage = 100;
                Font font = FontFactory.GetFont(FontFactory.COURIER, 10);
                for (int i = 0; i < Column_Header.Count; i++)
                {
                    PdfPCell cell1 = new PdfPCell(new Phrase(Column_Header[i], TimesNewRomanGreen));
                    cell1.HorizontalAlignment = Element.ALIGN_CENTER;
                    cell1.VerticalAlignment = Element.ALIGN_CENTER;
                    cell1.BackgroundColor = new BaseColor(176, 224, 230);
                    cell1.Border = 0;
                    table.AddCell(cell1);
                    // HeaderRows = 1 makes the first row repeat at the top of each page the table
                    // spans.
                    table.HeaderRows = 1;
                }

                // r is the 1-based data row number, and even rows get the second background
                // colour. Column_Data is flat: with 3 columns, cells 0 to 2 form row 1 with no
                // fill, and at i = 2 the test (2 + 1) % 3 == 0 moves r to 2, so cells 3 to 5 are
                // shaded. The shading test runs before the increment, so a row's last cell still
                // uses its own row number.
                int r = 1;
                for (int i = 0; i < Column_Data.Count; i++)
                {
                    PdfPCell cell2 = new PdfPCell(new Phrase(Column_Data[i], TimesNewRomanGreen));
                    cell2.HorizontalAlignment = Element.ALIGN_CENTER;
                    cell2.VerticalAlignment = Element.ALIGN_CENTER;
                    cell2.Border = 0;
                    if (r % 2 == 0)
                        cell2.BackgroundColor = new BaseColor(195, 232, 188);

                    if ((i + 1) % Column_Header.Count == 0)
                    {
                        r++;
                    }
                    table.AddCell(cell2);
                }

                document.Add(table);

                document.Close();
                // Second pass: the closed file is read into memory, stamped into a MemoryStream,
                // and the result is written back over the same path.
                byte[] bytes = File.ReadAllBytes(FullPath);
                using (MemoryStream stream = new MemoryStream())
                {
                    PdfReader reader = new PdfReader(bytes);
                    using (PdfStamper stamper = new PdfStamper(reader, stream))
                    {
                        int pages = reader.NumberOfPages;
                        for (int i = 1; i <= pages; i++)
                        {
                            // Each page gets a fresh copy of the document page size, so the margin
                            // changes made below do not carry over to the next page.
                            Rectangle PageNoRect = new Rectangle(document.PageSize);
                            float left = PageNoRect.Left + 10;
                            float top = PageNoRect.Top - 20;
                            float right = PageNoRect.Right - 100;

                            // Under-content puts the footer text beneath the page content. Its x
                            // positions are fixed points, not derived from the page size.
                            ColumnText.ShowTextAligned(stamper.GetUnderContent(i), Element.ALIGN_RIGHT, new Phrase("-- Confidential --", grayFont), 650, 15, 0);
                            ColumnText.ShowTextAligned(stamper.GetUnderContent(i), Element.ALIGN_RIGHT, new Phrase("Page " + i.ToString() + " / " + pages.ToString(), grayFont), 1200, 15, 0);
                            ColumnText.ShowTextAligned(stamper.GetOverContent(i), Element.ALIGN_LEFT, new Phrase(Header2, grayFont), left, top, 0);
                            ColumnText.ShowTextAligned(stamper.GetOverContent(i), Element.ALIGN_LEFT, new Phrase("Date: " + CommonFunctions.GetDate().ToString("dd/MM/yy"), grayFont), right, top, 0);
                            PdfContentByte cbo = stamper.GetOverContent(i);

                            cbo.SetColorStroke(BaseColor.LightGray);
                            cbo.MoveTo(5, PageNoRect.Height - 25);
                            cbo.LineTo(PageNoRect.Width - 5, PageNoRect.Height - 25);
                            cbo.MoveTo(5, PageNoRect.GetBottom(30));
                            cbo.LineTo(PageNoRect.Width - 5, PageNoRect.GetBottom(30));
                            cbo.Stroke();

                            // Insets the border by the margins, with the top moved back up by 35
                            // and the bottom back down by 25. With top margin 40 the top drops by
                            // 5, with bottom margin 30 the bottom rises by 5, and the side margins
                            // of 5 leave the border 5 points in from every edge.
                            PageNoRect.Left += document.LeftMargin;
                            PageNoRect.Right -= document.RightMargin;
                            PageNoRect.Top -= document.TopMargin - 35;
                            PageNoRect.Bottom += document.BottomMargin - 25;
                            cbo.SetColorStroke(BaseColor.Black);
                            cbo.Rectangle(PageNoRect.Left, PageNoRect.Bottom, PageNoRect.Width, PageNoRect.Height);
                            cbo.Stroke();
                        }
                    }
                    bytes = stream.ToArray();
                }
                File.WriteAllBytes(FullPath, bytes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Title + " :  " + ex.ToString());
                ExceptionUtility.LogError(ex, -1);
            }
        }

        #endregion

        #region ExportToExcel
        /// <summary>
        /// Writes every row of AcknowledgeInstructionList, not only the filtered view, to a CSV
        /// file chosen by the user, with a fixed header. Fields are joined with commas as they are.
        /// The dialog starts in a User folder under the current directory, which is created if
        /// absent, and a cancelled dialog writes nothing.
        /// </summary>
        private void ExportToExcel()
        {
            StreamWriter outputfile = null;
            SaveFileDialog dlg = new SaveFileDialog();
        
            // GetDirectoryName on the path with a trailing separator drops only that separator, so
            // the result names the User folder itself.
            dlg.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));
            if (!Directory.Exists(dlg.InitialDirectory))
                Directory.CreateDirectory(dlg.InitialDirectory);
            dlg.DefaultExt = ".csv";
            dlg.Filter = "CSV Files (.csv)|*.csv";
            bool? result = dlg.ShowDialog();
            if (result == true)
            {

                try
                {
                    // UTF-8 with append set to false, so an existing file is overwritten.
                    outputfile = new StreamWriter(dlg.FileName, false, Encoding.UTF8);

                    // Header and row both have 30 fields in the same order. Institution Name is
                    // filled from TraderName, Remark from Instruction and Instruction ID from
                    // SplitInstructionID.
                    outputfile.Write("Req. Type,Institution Short Name, B/S,Scrip ID, Quantity, Institution Name,Price Condition,Remark,Dealer Name,Incremental Qty,Price,Start Time,End Time,Time,Interval,Duration,InstMember -Dealer ID,Instruction ID, Scheme,Retention,Inst. Type,Disc. Qty %,Scrip Code,CreatedBy Member,CreatedBy User,UpdatedBy Member,UpdatedBy User,FundManager Name,Max Volume %,Execute Exchange");

                    outputfile.Write(outputfile.NewLine);
                    foreach (var dr in _acknowledgeInstructionList)
                    {
                        outputfile.Write(dr.RequestType + "," + dr.InstShortName + "," + dr.BuyOrSell + "," + dr.ScripID + "," + dr.Quantity + "," + dr.TraderName + "," + dr.PriceCondition.ToString() +
                                            "," + dr.Instruction + "," + dr.MemberName + "," + dr.SplitIncreamentalQuantity.ToString() + "," + Convert.ToDouble(dr.ConditionPrice).ToString()
                                            + "," + dr.StartTime + "," + dr.EndTime + "," + dr.LastUpdateInDateTimeFormat + "," + dr.Interval + "," + dr.Duration + "," + dr.InstMemberDealer + "," +
                                            dr.SplitInstructionID.ToString() + "," + dr.Scheme + "," + dr.Retention.ToString() + "," + dr.InstructionType.ToString() + "," + dr.DisclosedQuantity
                                            + "," + dr.ScripCode + "," + dr.DisplayCreatedMemberBy + "," + dr.DisplayCreatedTraderBy +
                                             "," + dr.DisplayUpdatedMemberBy + "," + dr.DisplayUpdatedTraderBy + "," + dr.FundManagerName + "," + dr.MaxVolume + "," + dr.ExecuteExchange);
                        outputfile.Write(outputfile.NewLine);
                    }
                    MessageBox.Show("All Instruction Acknowledgement Details  Saved in file :" + dlg.FileName.ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (IOException ex)
                {
                    ExceptionUtility.LogError(ex, -1);
                    MessageBox.Show("The File is already open in an application. please close it and try again", " Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    if (outputfile != null)
                    {
                        // Once the writer exists, Flush and Close run on every path and release
                        // the file.
                        outputfile.Flush();
                        outputfile.Close();
                    }
                }
            }
        }
        #endregion
        private RelayCommand _ClearFilter;
        public RelayCommand ClearFilter
        {
            get
            {
                return _ClearFilter ?? (_ClearFilter = new RelayCommand((e) => this.ClearFilterButton()));
            }
        }
        /// <summary>
        /// Each assignment goes through its setter, so FilterChange runs five times. After the last
        /// one every filter is empty and all rows match.
        /// </summary>
        private void ClearFilterButton()
        {
            FilterTxtInstitutionName = string.Empty;
            BuySell = string.Empty;
            ScripTextbox = string.Empty;
            AccountNameTextBox = string.Empty;
            FilterTxtReqtype = string.Empty;
        }

        /// <summary>
        /// Only the reply text is cleared; the filters and the rejection reason keep their values.
        /// </summary>
        public void ClearFields()
        {
            ReplyMessage = String.Empty;
        }

        /// <summary>
        /// Called from the constructor, so it runs once per instance. It captures the open view,
        /// reads the sound setting, fills the list from shared memory, subscribes to the
        /// new-instruction, accept/reject response and trade events, and applies the column
        /// profile. The view must already be open, because FindResource below is called on mWindow.
        /// </summary>
        private void Initialize()
        {
            // Application.Current is null-checked, and FirstOrDefault gives null when the view is
            // not among the open windows.
            mWindow = System.Windows.Application.Current?.Windows.OfType<InstitutionInstructionListAcknowledgeView>().FirstOrDefault<InstitutionInstructionListAcknowledgeView>();
            if (ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                BoltAppSettingsWindowsPosition boltAppSettingsWindowsPosition = new BoltAppSettingsWindowsPosition();
                boltAppSettingsWindowsPosition = (BoltAppSettingsWindowsPosition)ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];
            }
            // If GetSetting returns null or an empty string, CreateSplitInstructionModel treats
            // the alert as On.
            SoundAlertP = MainWindowVM.parser.GetSetting("Institution", "InstructionSoundAlert");
            AcknowledgeInstructionList = new ObservableCollection<MainInstructionModel>();
            LoadAckonwledgeInstructionList();
            // The handlers are attached each time a view model is constructed. GetInstance builds
            // only one, so each event gets one handler from here.
            MainWindowVM.OnSplitInstructionModelReceive += OnReceiveingInstruction;
            MainWindowVM.OnSplitInstructionModelResponse += OnReceiveingResponseAcceptOrRejectInstruction;
            InstitutionInstructionListViewModel.OnTradeReceive += UpdateTraderQuantityOnReceivingTrades;

            // Runs after the list is loaded. GetProfileForWindow needs the view window and only
            // logs an error without it.
            SetColumnProfiling();
            LoadColumnProfiling += SetColumnProfiling;
            if (mWindow != null)
            {

                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.DataGridAcknowledgeInstruction, mWindow.ButtonReject, mWindow.ButtonAccept,null,null,null);
            }
            viewSource = (CollectionViewSource)mWindow.FindResource("MyItemsViewSource");
            // The view source is bound here only when rows already exist. Otherwise
            // CreateSplitInstructionModel binds it when the first instruction arrives.
            if (AcknowledgeInstructionList != null && AcknowledgeInstructionList.Count > 0)
            {
                viewSource.Source = AcknowledgeInstructionList;
                mWindow.DataGridAcknowledgeInstruction.ItemsSource = viewSource.View;
            }
            MemberAccountName = " Search Scheme";
            MemberScripId = "Search Scrip ";
            MemberInstitutionName = "Search Institution ";
            MemberBuysell = "B/S";
            MemberTxtReqtype = "Req.Type";
        }

        private void ViewSource_Filter(object sender, FilterEventArgs e)
        {
            try
            {
                MainInstructionModel s = (MainInstructionModel)e.Item;
                e.Accepted = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies every non-null instruction from MainWindowVM.AcknowledgeInstructionMemory, keyed
        /// by split instruction ID, into the list. The entries are the same objects as the memory
        /// values, so a change made through one is seen through the other. The count is set only
        /// when the memory has entries.
        /// </summary>
        private void LoadAckonwledgeInstructionList()
        {
            if (AcknowledgeInstructionList != null && MainWindowVM.GetInstance.AcknowledgeInstructionMemory != null && MainWindowVM.GetInstance.AcknowledgeInstructionMemory.Any())
            {
                foreach (var pair in MainWindowVM.GetInstance.AcknowledgeInstructionMemory)
                {
                    MainInstructionModel value = null;
                    MainWindowVM.GetInstance.AcknowledgeInstructionMemory.TryGetValue(pair.Key, out value);

                    if (value != null)
                    {
                        AcknowledgeInstructionList.Add(value);
                    }
                }
                AcknowledgeInstructionCount = AcknowledgeInstructionList.Count;
            }
        }

        /// <summary>
        /// Handler for MainWindowVM.OnSplitInstructionModelResponse, attached in Initialize. It
        /// looks the ID up in pending memory and acts only when the stored status already reads
        /// Accepted or Rejected; unknown IDs and other statuses are ignored.
        /// </summary>
        private void OnReceiveingResponseAcceptOrRejectInstruction(int InstructionId)
        {
            // When the server confirms an accept or reject, the entry is handed on to
            // OnReceivingAcceptedRejectedResponse, which drops it from pending memory and the
            // visible list.
            if (MainWindowVM.GetInstance.AcknowledgeInstructionMemory.ContainsKey(InstructionId))
            {
                if ((MainWindowVM.GetInstance.AcknowledgeInstructionMemory[InstructionId].InstructionStatus == InstructionStatus.Rejected) || (MainWindowVM.GetInstance.AcknowledgeInstructionMemory[InstructionId].InstructionStatus == InstructionStatus.Accepted))
                {
                    OnReceivingAcceptedRejectedResponse(MainWindowVM.GetInstance.AcknowledgeInstructionMemory[InstructionId]);
                }
            }
        }

        /// <summary>
        /// Handler for MainWindowVM.OnSplitInstructionModelReceive. It clears the reply, adds the
        /// instruction through CreateSplitInstructionModel and appends the list to the day's
        /// acknowledgement log. A null instruction or null pending memory does nothing more than
        /// clear the reply.
        /// </summary>
        public void OnReceiveingInstruction(MainInstructionModel ackonwledgementInstruction)
        {
            ReplyMessage = String.Empty;
            if (ackonwledgementInstruction != null && MainWindowVM.GetInstance.AcknowledgeInstructionMemory != null)
            {
                CreateSplitInstructionModel(ackonwledgementInstruction);

                SaveInstructionLog("INST_Ackonwledgement_Request", ackonwledgementInstruction);
            }
        }

        /// <summary>
        /// Builds the day's log path BITSLog/Month&lt;MM&gt;/&lt;type&gt;_&lt;InstId padded to 5
        /// digits&gt;&lt;DealerId&gt;&lt;ddMMyy&gt;.csv under the current directory and creates its
        /// folder. Example: InstId 12 and DealerId 3 give &lt;type&gt;_000123 followed by the
        /// six-digit date. An existing file clears flag_SaveInstructionFile so that no second
        /// header is written. Only the acknowledgement-request type goes on to write; any other
        /// type only prepares the path.
        /// </summary>
        public void SaveInstructionLog(string InstructionType, MainInstructionModel ackonwledgementInstruction)
        {
            DirectoryInfo Dir = null;
            string strLogFileName = string.Empty;
            string strDailyLogFileName = string.Empty;
            StreamWriter outputfile = null;          // Stream
            FileStream fsout = null;                 //FileStream
            string MonthFolder = "Month" + CommonFunctions.GetDate().Date.ToString("MM");
            string LogFileNameFormat = InstructionType + "_{0}{1}{2}.csv";
            string InstId = (UtilityLoginDetails.GETInstance.InstId).ToString().PadLeft(5, '0');
            string DealerId = (UtilityLoginDetails.GETInstance.DealerId).ToString();
            strLogFileName = string.Format(LogFileNameFormat, InstId, DealerId, CommonFunctions.GetDate().ToString("ddMMyy"));
            try
            {

                // DirectoryInfo is used here only to build the full path; the folder part is
                // created below when absent.
                Dir = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"BITSLog/" + MonthFolder + "/" + strLogFileName)));
                String DirPath = Path.GetDirectoryName(Dir.ToString());
                if (!Directory.Exists(DirPath))
                {
                    Directory.CreateDirectory(DirPath);
                }
                strDailyLogFileName = Dir.ToString();
                if (File.Exists(strDailyLogFileName))
                {
                    flag_SaveInstructionFile = false;
                }
                if (InstructionType == "INST_Ackonwledgement_Request")
                    SaveInstructionFile(strDailyLogFileName);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Appends to the file, opened with FileShare.ReadWrite so that others may keep it open at
        /// the same time. After the optional header, each list row whose RequestType is Add, Update
        /// or Delete is written, so every call appends all such rows present at that moment.
        /// </summary>
        public void SaveInstructionFile(string FileName)
        {
            FileStream fsout = null;
            StreamWriter outputfile = null;
            try
            {
                fsout = new FileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                outputfile = new StreamWriter(fsout);

                if (flag_SaveInstructionFile)
                {
                    outputfile.Write("Req. Type,Institution Short Name, B/S, Scrip ID, Scheme ,Price,Quantity, Institution Name,Price Condition,Modified Quantity,New Price ,Remark,Dealer Name,Incremental Qty,Start Time,End Time,Time,Interval,Duration,InstMember -Dealer ID,Instruction ID,Retention,Inst. Type,Disc. Qty %,Scrip Code,CreatedBy Member,CreatedBy User,UpdatedBy Member,UpdatedBy User,FundManager Name,Max Volume %,IsOnlineUMS,Execute Exchange");
                    outputfile.Write(outputfile.NewLine);
                    flag_SaveInstructionFile = false;

                }

                foreach (var dr in AcknowledgeInstructionList)
                {

                    if (dr.RequestType == "Add" || dr.RequestType == "Update" || dr.RequestType == "Delete")
                    {
                        outputfile.Write(dr.RequestType + "," + dr.InstShortName + "," + dr.BuyOrSell + "," + dr.ScripID + "," + dr.Scheme + "," + Convert.ToDouble(dr.OldConditionPrice).ToString() + "," + dr.Quantity + "," + dr.TraderName + "," + dr.PriceCondition.ToString() + "," + dr.ModifiedQuantity.ToString() + "," + dr.Price +
                                            "," + dr.Instruction + "," + dr.MemberName + "," + dr.SplitIncreamentalQuantity.ToString() + "," + dr.StartTime + "," + dr.EndTime + "," + dr.LastUpdateInDateTimeFormat + "," + dr.Interval + "," + dr.Duration + "," + dr.InstMemberDealer + "," +
                                            dr.SplitInstructionID.ToString() + "," + dr.Retention.ToString() + "," + dr.InstructionType.ToString() + "," + dr.DisclosedQuantity + "," + dr.ScripCode + "," + dr.DisplayCreatedMemberBy + "," + dr.DisplayCreatedTraderBy + "," + dr.DisplayUpdatedMemberBy + "," + dr.DisplayUpdatedTraderBy + ","
                                            + dr.FundManagerName + "," + dr.MaxVolume + "," + dr.IsOnlineUMS + "," + dr.ExecuteExchange);
                        outputfile.Write(outputfile.NewLine);
                    }
                }

            }
            catch (IOException ex)
            {
                ExceptionUtility.LogError(ex, -1);
                MessageBox.Show("The File is already open in an application. please close it and try again", " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // The stream is flushed and closed only when the writer was created, so a failure
                // while opening the FileStream leaves nothing to close.
                if (outputfile != null)
                {
                    outputfile.Flush();
                    fsout.Flush();
                    fsout.Close();
                }
            }
        }
        /// <summary>
        /// Writes the pending list to a PDF named like the CSV log but ending in .pdf. It first
        /// calls GetProfileForWindow("DEFAULT"), which becomes USERDEFAULT when a user default
        /// exists; this refills Column_list_pdf_Header_Instruction with the profile's field names
        /// and also lays out the grid again. For the acknowledgement-request type, each row adds
        /// one cell per column through the switch below.
        /// </summary>
        public void Export_Instructions(string InstructionType)
        {
            string FileNameFormat = string.Empty;
            if (InstructionType == "INST_Ackonwledgement_Request")
            {
                FileNameFormat = "INST_Ackonwledgement_Requests";
            }
            try
            {
                DirectoryInfo Dir = null;
                string strLogFileName = string.Empty;
                string strDailyLogFileName = string.Empty;
                string MonthFolder = "Month" + CommonFunctions.GetDate().Date.ToString("MM");
                string LogFileNameFormat = InstructionType + "_{0}{1}{2}.pdf";
                string InstId = (UtilityLoginDetails.GETInstance.InstId).ToString().PadLeft(5, '0');
                string DealerId = (UtilityLoginDetails.GETInstance.DealerId).ToString();
                strLogFileName = string.Format(LogFileNameFormat, InstId, DealerId, CommonFunctions.GetDate().ToString("ddMMyy"));
                string Col_Header_1 = string.Empty;
                string Col_Header_2 = string.Empty;
                int if_id = Convert.ToInt32(UtilityLoginDetails.GETInstance.InstId) * 10000;
                int IDId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                int tot_ins_id = if_id + IDId;
                Dir = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"BITSLog/" + MonthFolder + "/" + strLogFileName)));
                String DirPath = Path.GetDirectoryName(Dir.ToString());
                if (!Directory.Exists(DirPath))
                {
                    Directory.CreateDirectory(DirPath);
                }
                strDailyLogFileName = Dir.ToString();
                // The static lists are replaced before GetProfileForWindow adds to them, so names
                // from earlier layouts do not reach this export.
                Column_list_pdf_Header = new List<string>();
                Column_list_pdf_Data = new List<string>();
                Column_list_pdf_Header_Instruction = new List<string>();

                float[] width;
                if (InstructionType == "INST_Ackonwledgement_Request")
                {
                    GetProfileForWindow("DEFAULT");
                    width = new float[Column_list_pdf_Header_Instruction.Count];
                }
                else
                {
                    width = new float[Column_list_pdf_Header_Instruction.Count];
                }
                if (InstructionType == "INST_Ackonwledgement_Request")
                {
                    FileNameFormat = "INST_Ackonwledgement_Request_List";
                    int DataCountInst = 0;
                    foreach (var dr in AcknowledgeInstructionList)
                    {
                        for (int i = 0; i < Column_list_pdf_Header_Instruction.Count; i++)
                        {
                            // Maps each field name to the row's value and a relative width, and
                            // unknown names get "-". Some names read a different property, for
                            // example PriceInDecimal writes OldConditionPrice and Account writes
                            // Scheme.
                            switch (Column_list_pdf_Header_Instruction[i])
                            {
                                case "RequestType":
                                    Column_list_pdf_Data.Add(dr.RequestType);
                                    width[i] = 5f;
                                    break;
                                case "InstShortName":
                                    Column_list_pdf_Data.Add(dr.InstShortName);
                                    width[i] = 3f;
                                    break;
                                case "TraderName":
                                    Column_list_pdf_Data.Add(dr.TraderName);
                                    width[i] = 10f;
                                    break;
                                case "ScripID":
                                    Column_list_pdf_Data.Add(dr.ScripID.ToString());
                                    width[i] = 8f;
                                    break;
                                case "BuyOrSell":
                                    Column_list_pdf_Data.Add(dr.BuyOrSell.ToString());
                                    width[i] = 8f;
                                    break;
                                case "QuantitySort":
                                    Column_list_pdf_Data.Add(dr.QuantitySort.ToString());
                                    width[i] = 8f;
                                    break;
                                case "SplitIncreamentalQuantitySort":
                                    Column_list_pdf_Data.Add(dr.SplitIncreamentalQuantitySort.ToString());
                                    width[i] = 8f;
                                    break;
                                case "PriceConditionSort":
                                    Column_list_pdf_Data.Add(dr.PriceCondition.ToString());
                                    width[i] = 10f;
                                    break;
                                case "PriceInDecimal":
                                    Column_list_pdf_Data.Add(dr.OldConditionPrice);
                                    width[i] = 8f;
                                    break;
                                case "Instruction":
                                    Column_list_pdf_Data.Add(dr.Instruction.ToString());
                                    width[i] = 10f;
                                    break;
                                case "StartTime":
                                    Column_list_pdf_Data.Add(dr.StartTime);
                                    width[i] = 20f;
                                    break;
                                case "EndTime":
                                    Column_list_pdf_Data.Add(dr.EndTime.ToString());
                                    width[i] = 6f;
                                    break;
                                case "LastUpdateInDateTimeFormat":
                                    Column_list_pdf_Data.Add(dr.LastUpdateInDateTimeFormat);
                                    width[i] = 8f;
                                    break;
                                case "Interval":
                                    Column_list_pdf_Data.Add(dr.Interval);
                                    width[i] = 20f;
                                    break;
                                case "Duration":
                                    Column_list_pdf_Data.Add(dr.Duration);
                                    width[i] = 8f;
                                    break;
                                case "MaxVolume":
                                    Column_list_pdf_Data.Add(dr.MaxVolume);
                                    width[i] = 10f;
                                    break;
                                case "InstMemberDealer":
                                    Column_list_pdf_Data.Add(dr.InstMemberDealer);
                                    width[i] = 8f;
                                    break;
                                case "SplitInstructionID":
                                    var InstID = dr.SplitInstructionID;
                                    Column_list_pdf_Data.Add(InstID.ToString());
                                    width[i] = 8f;
                                    break;
                                case "Account":
                                    Column_list_pdf_Data.Add(dr.Scheme);
                                    width[i] = 8f;
                                    break;
                                case "Retention":
                                    var Retention = dr.Retention;
                                    Column_list_pdf_Data.Add(Retention.ToString());
                                    width[i] = 8f;
                                    break;
                                case "InstructionType":
                                    Column_list_pdf_Data.Add(dr.InstructionType.ToString());
                                    width[i] = 5f;
                                    break;
                                case "DisclosedQuantity":
                                    Column_list_pdf_Data.Add(dr.DisclosedQuantity.ToString());
                                    width[i] = 8f;
                                    break;
                                case "ScripCode":
                                    Column_list_pdf_Data.Add(dr.ScripCode);
                                    width[i] = 5f;
                                    break;
                                case "DisplayCreatedMemberBy":
                                    Column_list_pdf_Data.Add(dr.DisplayCreatedMemberBy);
                                    width[i] = 5f;
                                    break;
                                case "DisplayCreatedTraderBy":
                                    Column_list_pdf_Data.Add(dr.DisplayCreatedTraderBy);
                                    width[i] = 5f;
                                    break;
                                case "DisplayUpdatedMemberBy":
                                    Column_list_pdf_Data.Add(dr.UpdatedMemberBy.ToString());
                                    width[i] = 5f;
                                    break;
                                case "DisplayUpdatedTraderBy":
                                    Column_list_pdf_Data.Add(dr.UpdatedTraderBy.ToString());
                                    width[i] = 5f;
                                    break;
                                case "FundManagerName":
                                    Column_list_pdf_Data.Add(dr.FundManagerName);
                                    width[i] = 5f;
                                    break;
                                case "ExecuteExchange":
                                    Column_list_pdf_Data.Add(dr.ExecuteExchange.ToString());
                                    width[i] = 5f;
                                    break;
                                default:
                                    Column_list_pdf_Data.Add("-");
                                    width[i] = 4f;
                                    break;
                            }

                            // DataCountInst is the flat index of the cell just added. A null or
                            // empty value is stored as "", so every cell has text.
                            if (String.IsNullOrEmpty(Column_list_pdf_Data[DataCountInst]))
                                Column_list_pdf_Data[DataCountInst] = "";

                            DataCountInst++;
                        }
                    }
                }
                // The title passed is FileNameFormat, and both sub-headers are empty strings.
                ExportToPDf(strDailyLogFileName, FileNameFormat, Col_Header_1, Col_Header_2, Column_list_pdf_Header_Instruction, Column_list_pdf_Data, width);
            }
            catch (Exception ex)
            {
                MessageBox.Show(FileNameFormat + " :  " + ex.Message);
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Adds the instruction unless a row with the same SplitInstructionID is already listed, so
        /// a repeated message only refreshes the count, the sound and the binding. The alert plays
        /// on every call while the setting is empty or On. The view source is rebound to the list
        /// whenever the view window is known.
        /// </summary>
        private void CreateSplitInstructionModel(MainInstructionModel ackonwledgementInstruction)
        {
            if (AcknowledgeInstructionList != null)
            {
                if (!AcknowledgeInstructionList.Any(x => x.SplitInstructionID == ackonwledgementInstruction.SplitInstructionID))
                {
                    AcknowledgeInstructionList.Add(ackonwledgementInstruction);
                }
            }
            AcknowledgeInstructionCount = AcknowledgeInstructionList.Count;
            if (string.IsNullOrEmpty(SoundAlertP) || SoundAlertP == "On")
            {
                CommonFunctions.SoundAlert("INTSRUCTMSG");
            }

            if (mWindow != null)
            {
                viewSource = (CollectionViewSource)mWindow.FindResource("MyItemsViewSource");
                if (AcknowledgeInstructionList.Count > 0 || viewSource.View != null)
                {
                    viewSource.Source = AcknowledgeInstructionList;
                    mWindow.DataGridAcknowledgeInstruction.ItemsSource = viewSource.View;
                }
            }

        }

        private long GetTotalPendingQuantity(int splitInstructionID)
        {
            return 0;
        }

        /// <summary>
        /// Returns the traded quantity recorded in InstructionMemory for the split, or 0 when the
        /// memory is null or lacks the ID.
        /// </summary>
        private long GetTotalTradedQuantity(int splitInstructionID)
        {
            long totalTradedQuantity = 0;
            if (MainWindowVM.GetInstance.InstructionMemory != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey(splitInstructionID))
            {
                totalTradedQuantity = MainWindowVM.GetInstance.InstructionMemory[splitInstructionID].TradedQuantity;
            }
            return totalTradedQuantity;
        }

        /// <summary>
        /// Accepts the selected rows. Update and Delete rows are first checked against what has
        /// already been transmitted. Then the server connection, order slicing, an empty list and a
        /// non-empty rejection reason can each stop the action. Each selected row is adjusted by
        /// its status and request type and queued, and only the first queued row is sent here;
        /// SendNextAcceptOrRejectRequest sends the rest one at a time.
        /// </summary>
        private void Accept()
        {
            if (SelectedAcknowledgeInstructionList != null && SelectedAcknowledgeInstructionList.Any() && dummySelectedAcknowledgeInstructionList != null)
            {
                foreach (var item in SelectedAcknowledgeInstructionList)
                {
                    // Update and Delete rows are read from InstructionMemory by indexer, so they
                    // must be present there. An update may not go below the transmitted quantity,
                    // and a delete is blocked when transmitted exceeds quantity minus pending.
                    // Example: quantity 100, pending 40 and transmitted 70 give 70 > 60, so the
                    // accept stops with the pending-with-exchange message.
                    if (item.AUDFlag == "U" && MainWindowVM.GetInstance.InstructionMemory[item.SplitInstructionID].TransmittedQty > item.ModifiedQuantity)
                    {
                        ReplyMessage = "Updated Quantity is less than Transmitted quantity. Previous Quantities are already pending with the exchange";
                        return;
                    }
                    else if (item.AUDFlag == "D" && MainWindowVM.GetInstance.InstructionMemory[item.SplitInstructionID].TransmittedQty > (Convert.ToInt64(item.Quantity) - MainWindowVM.GetInstance.InstructionMemory[item.SplitInstructionID].PendingQuantity))
                    {
                        ReplyMessage = String.Format("{0} Quantities are already pending with the exchange.", MainWindowVM.GetInstance.InstructionMemory[item.SplitInstructionID].TransmittedQty);
                        return;
                    }
                }
            }

            if (!UtilityLoginDetails.GETInstance.IsInstServerConnected)
            {
                CommonFunctions.IsInstServerConnectedCheck();
            }
            else
            {
                // The slicing window, if open, decides below whether its list of instruction IDs
                // is kept in step with the accepts and deletes.
                OrderSlicingView orderslicingviewObj = System.Windows.Application.Current?.Windows.OfType<OrderSlicingView>().FirstOrDefault<OrderSlicingView>();
                // When IsOrderSlicingCompleted is set and the current row is the instruction
                // selected in OrderSlicingViewModel, a running-slicing message is shown and
                // nothing is sent.
                if (UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted && SelectedAcknowledgeInstruction != null && SelectedAcknowledgeInstruction.SplitInstructionID == OrderSlicingViewModel.GetInstance.SelectedInstructionIdentifier)
                {
                    CommonFunctions.IsOrderSlicingRunningMessage();
                    return;
                }
                else if (AcknowledgeInstructionList == null || AcknowledgeInstructionList.Count() == 0)
                {
                    ReplyMessage = "No instruction is present to Accept.";
                    propertyNameAndValueText1 = "No instruction present";
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                    return;
                }

                else if (!String.IsNullOrEmpty(RejectionReason) || !String.IsNullOrWhiteSpace(RejectionReason))
                {
                    // Any text in RejectionReason, even spaces, blocks the accept, because the
                    // first test already fails on a non-empty string.
                    ReplyMessage = "Rejection Reason should be blank to Accept instruction.";
                    propertyNameAndValueText1 = "Rejection Reason should be empty.";
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                    return;
                }
                if (SelectedAcknowledgeInstructionList != null && SelectedAcknowledgeInstructionList.Any() && dummySelectedAcknowledgeInstructionList != null)
                {
                    // The queue is rebuilt on each accept. The rows changed below are the selected
                    // row objects themselves, not copies.
                    dummySelectedAcknowledgeInstructionList.Clear();
                    foreach (var dr in SelectedAcknowledgeInstructionList)
                    {
                        // Fully executed (FE) items are skipped. The other items are still
                        // queued and sent.
                        if (dr.InstructionStatus != InstructionStatus.FE)
                        {
                            switch (dr.InstructionStatus)
                            {
                                case InstructionStatus.N:
                                    // An accepted Add registers the split ID for order slicing. It
                                    // also resolves the matching NSE code and ID from the ZALVITRO
                                    // scrip code, which must parse as a long.
                                    if (dr.RequestType == "Add")
                                    {
                                        dr.AUDFlag = "A";
                                        dr.InstructionStatus = InstructionStatus.Accepted;
                                        dr.InstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                                        dr.NewInstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                                        // This check always holds because the status was set to
                                        // Accepted just above. Every accepted Add is therefore
                                        // registered for slicing, and added to the slicing
                                        // window's list when that window is open.
                                        if (dr.InstructionStatus.ToString().ToUpper() == InstructionStatus.Accepted.ToString().ToUpper())
                                        {
                                            MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.Add(dr.SplitInstructionID);
                                            MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.OrderBy(y => y);

                                            if (orderslicingviewObj != null)
                                            {
                                                OrderSlicingViewModel.GetInstance.InstructionIdentifierList.Add(dr.SplitInstructionID);
                                            }
                                        }
                                        Tuple<long, string, string> NSEScripCodeForZALVITROScripCode = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(dr.ScripCode));
                                        dr.NSEScripCode = NSEScripCodeForZALVITROScripCode.Item1.ToString();
                                        dr.NSEScripID = NSEScripCodeForZALVITROScripCode.Item2;
                                    }
                                    else if (dr.RequestType == "Update")
                                    {
                                        // For a reduction, the quantity may not fall below what
                                        // was transmitted. Example: quantity 50 with 60
                                        // transmitted gives -10, so the row is logged and skipped.
                                        if (dr.SplitIncreamentalQuantity < 0)
                                        {
                                            if (Convert.ToInt64(dr.Quantity) - (MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].TransmittedQty) < 0)
                                            {
                                                ReplyMessage = "Cannot reduce more quantity";
                                                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                                                continue;
                                            }
                                        }
                                        // An update for a split that is not in InstructionMemory
                                        // is still queued, with its status N unchanged.
                                        if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(dr.SplitInstructionID))
                                        {
                                            long otherTerminalPendingQty = 0;
                                            long totalPenQty = 0;
                                            long totalTSPendingQty = 0;
                                            // totalPenQty adds the time-slice quantity not yet
                                            // submitted, the other-terminal pending quantity (read
                                            // only when OtherTerminalQuantity is positive) and
                                            // ExchangeQuantity. Zero means nothing of this split
                                            // is outstanding anywhere.
                                            totalTSPendingQty = CommonFunctions.GetTimeSlicePendigToSubmit(dr.SplitInstructionID);
                                            if (MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].OtherTerminalQuantity > 0)
                                            {
                                                otherTerminalPendingQty = MainWindowVM.GetInstance.OtherTerminalInstructionMemory[dr.SplitInstructionID].PendingQuantity;
                                            }
                                            totalPenQty = totalTSPendingQty + otherTerminalPendingQty + MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].ExchangeQuantity;
                                            // A zero or positive increment is accepted with
                                            // AcceptedQuantity equal to the increment, and the
                                            // split is registered for slicing if it is not
                                            // already.
                                            if (dr.SplitIncreamentalQuantity >= 0)
                                            {
                                                dr.InstructionStatus = InstructionStatus.Accepted;
                                                dr.AUDFlag = "U";
                                                dr.AcceptedQuantity = dr.SplitIncreamentalQuantity;
                                                dr.InstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                                                dr.NewInstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                                                if (MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers != null && MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.Contains(dr.SplitInstructionID) == false)
                                                {
                                                    MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.Add(dr.SplitInstructionID);
                                                }
                                                if (orderslicingviewObj != null && OrderSlicingViewModel.GetInstance.InstructionIdentifierList.Contains(dr.SplitInstructionID) == false)
                                                {
                                                    OrderSlicingViewModel.GetInstance.InstructionIdentifierList.Add(dr.SplitInstructionID);
                                                }
                                            }
                                            else
                                            {
                                                // A reduction is accepted when the pending quantity
                                                // covers it: increment -30 with pending 50 is
                                                // accepted as -30.
                                                if (MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].PendingQuantity >= (-1 * dr.SplitIncreamentalQuantity))
                                                {
                                                    dr.IsInstructionActive = false;
                                                    dr.InstructionStatus = InstructionStatus.Accepted;
                                                    dr.AUDFlag = "U";

                                                    dr.AcceptedQuantity = dr.SplitIncreamentalQuantity;
                                                    dr.InstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                                                    dr.NewInstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                                                }
                                                else
                                                {
                                                    // Otherwise the reduction is accepted only when
                                                    // nothing is outstanding and some quantity has
                                                    // traded, and then it cuts just what remains.
                                                    // Example: increment -80, pending 50, totalPenQty 0
                                                    // and traded 50 give AcceptedQuantity -50. With
                                                    // anything outstanding the user is warned and the
                                                    // row is skipped.
                                                    if (totalPenQty == 0 && MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].TradedQuantity > 0)
                                                    {
                                                        dr.IsInstructionActive = false;
                                                        dr.InstructionStatus = InstructionStatus.Accepted;
                                                        dr.AUDFlag = "U";
                                                        dr.AcceptedQuantity = MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].PendingQuantity * (-1);
                                                        dr.InstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                                                        dr.NewInstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show("Delete/update pending quantity from pending order window,timeslice window or other terminal window against instruction " + dr.SplitInstructionID.ToString(), "Warning Message", MessageBoxButton.OK, MessageBoxImage.Warning);
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (dr.RequestType == "Delete")
                                    {
                                        // A delete is accepted only when the exchange,
                                        // other-terminal and unsent time-slice quantities are all
                                        // zero, and DeletedQuantity then takes the split's pending
                                        // quantity. A delete for a split not in InstructionMemory
                                        // is queued with status N unchanged.
                                        if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(dr.SplitInstructionID))
                                        {
                                            long totalTSPendingQty = 0;
                                            totalTSPendingQty = CommonFunctions.GetTimeSlicePendigToSubmit(dr.SplitInstructionID);
                                            if ((MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].ExchangeQuantity == 0) && MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].OtherTerminalQuantity == 0 && totalTSPendingQty == 0)
                                            {
                                                dr.IsInstructionActive = false;
                                                dr.InstructionStatus = InstructionStatus.Accepted;
                                                dr.AUDFlag = "D";
                                                dr.InstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                                                dr.NewInstructionStatusDescription = InstructionStatus.Deleted.GetEnumDescription();
                                                dr.DeletedQuantity = MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].PendingQuantity;
                                            }
                                            else
                                            {
                                                MessageBox.Show("Delete pending quantity from pending order window,timeslice window or other terminal quantity to zero against instruction " + dr.SplitInstructionID.ToString(), "Warning Message", MessageBoxButton.OK, MessageBoxImage.Warning);
                                                continue;
                                            }
                                        }
                                        // The split leaves both slicing lists for every delete
                                        // that the warning above has not skipped.
                                        if (MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers != null && MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.Contains(dr.SplitInstructionID))
                                        {
                                            MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.Remove(dr.SplitInstructionID);
                                        }
                                        if (orderslicingviewObj != null && OrderSlicingViewModel.GetInstance.InstructionIdentifierList.Contains(dr.SplitInstructionID))
                                        {
                                            OrderSlicingViewModel.GetInstance.InstructionIdentifierList.Remove(dr.SplitInstructionID);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // Every row that reaches this point, including rows whose status is
                            // not N, is queued and written to the instruction request log.
                            dummySelectedAcknowledgeInstructionList.Add(dr);
                            InstitutionInstructionListViewModel.GetInstance.SaveInstructionLog("INST_Instruction_Request", dr);
                        }
                        else if (dr.InstructionStatus == InstructionStatus.FE)
                        {
                            // A fully executed row is taken out of the slicing lists, logged as a
                            // validation error and not queued. ReplyMessage keeps the message for
                            // the last such row.
                            if (MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers != null && MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.Contains(dr.SplitInstructionID))
                            {
                                MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.Remove(dr.SplitInstructionID);
                            }
                            if (orderslicingviewObj != null && OrderSlicingViewModel.GetInstance.InstructionIdentifierList.Contains(dr.SplitInstructionID))
                            {
                                OrderSlicingViewModel.GetInstance.InstructionIdentifierList.Remove(dr.SplitInstructionID);
                            }
                            ReplyMessage = "Selected instruction is fully executed.";
                            propertyNameAndValueText1 = "Instruction id : " + dr.SplitInstructionID.ToString();
                            CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, dr.ParentInstructionID, dr.SplitInstructionID);
                            continue;

                        }
                    }
                    // Only the first queued item is rechecked here, since it is the one sent now.
                    // Later items are sent as they stand by SendNextAcceptOrRejectRequest.
                    if (dummySelectedAcknowledgeInstructionList != null && dummySelectedAcknowledgeInstructionList.Any())
                    {
                        // The screen flag goes false before the send and is set back after the
                        // reply to the last item.
                        IsEnableInstructionAcknowledgeScreen = false;
                        // If the split became fully executed in the meantime, an accepted
                        // reduction (increment 0 or less) or an accepted delete is turned into a
                        // rejection with a warning before it is sent.
                        if (dummySelectedAcknowledgeInstructionList[0].InstructionStatus == InstructionStatus.Accepted && dummySelectedAcknowledgeInstructionList[0].AUDFlag == "U")
                        {
                            if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(dummySelectedAcknowledgeInstructionList[0].SplitInstructionID))
                            {
                                if (MainWindowVM.GetInstance.InstructionMemory[dummySelectedAcknowledgeInstructionList[0].SplitInstructionID].InstructionStatus == InstructionStatus.FE)
                                {
                                    if (dummySelectedAcknowledgeInstructionList[0].SplitIncreamentalQuantity <= 0)
                                    {
                                        MessageBox.Show("This instruction is fully executed. No action can be taken on this.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);

                                        if (dummySelectedAcknowledgeInstructionList[0].InstructionStatus == InstructionStatus.Accepted && dummySelectedAcknowledgeInstructionList[0].AUDFlag == "U")
                                        {
                                            dummySelectedAcknowledgeInstructionList[0].InstructionStatus = InstructionStatus.Rejected;
                                            dummySelectedAcknowledgeInstructionList[0].AUDFlag = "U";
                                            dummySelectedAcknowledgeInstructionList[0].InstructionStatusDescription = InstructionStatus.Rejected.ToString();
                                            dummySelectedAcknowledgeInstructionList[0].NewInstructionStatusDescription = InstructionStatus.Rejected.ToString();
                                            // RequestType is derived again from the AUD flag
                                            // through GetAUDDetails.
                                            dummySelectedAcknowledgeInstructionList[0].RequestType = CommonFunctions.GetAUDDetails(dummySelectedAcknowledgeInstructionList[0].AUDFlag);
                                        }
                                    }
                                }

                            }
                        }
                        else if (dummySelectedAcknowledgeInstructionList[0].InstructionStatus == InstructionStatus.Accepted && dummySelectedAcknowledgeInstructionList[0].AUDFlag == "D")
                        {
                            if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(dummySelectedAcknowledgeInstructionList[0].SplitInstructionID))
                            {
                                if (MainWindowVM.GetInstance.InstructionMemory[dummySelectedAcknowledgeInstructionList[0].SplitInstructionID].InstructionStatus == InstructionStatus.FE)
                                {
                                    MessageBox.Show("This instruction is fully executed. No action can be taken on this.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);

                                    dummySelectedAcknowledgeInstructionList[0].InstructionStatus = InstructionStatus.Rejected;
                                    dummySelectedAcknowledgeInstructionList[0].InstructionStatusDescription = InstructionStatus.Rejected.ToString();
                                    dummySelectedAcknowledgeInstructionList[0].NewInstructionStatusDescription = InstructionStatus.Rejected.ToString();
                                    dummySelectedAcknowledgeInstructionList[0].AUDFlag = "D";
                                }
                            }
                        }
                        SendSplitInstructionAcceptReject(dummySelectedAcknowledgeInstructionList[0], dummySelectedAcknowledgeInstructionList[0].InstructionStatus);
                    }
                }
                else
                {
                    ReplyMessage = "Please Select the Instruction to accept.";
                    propertyNameAndValueText1 = "Select the instruction";
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                    return;
                }
            }
        }

        /// <summary>
        /// Called once for each server reply to an accept or reject. It increments
        /// RemoveAcceptRejectInstructionIndexNo, reports that count and sends the item at that
        /// index. Example with three queued: Accept sends item 0; replies raise the counter to 1
        /// and 2, sending items 1 and 2; the third reply makes it 3, which is not below 3. The
        /// queue is then cleared, the counter reset, the screen enabled and RejectionReason
        /// emptied, leaving "3 Instruction/s accepted successfully."
        /// </summary>
        public void SendNextAcceptOrRejectRequest(InstructionStatus status, string action)
        {
            try
            {
                if (dummySelectedAcknowledgeInstructionList != null)
                {
                    if (dummySelectedAcknowledgeInstructionList?.Count > 0)
                    {
                        RemoveAcceptRejectInstructionIndexNo = RemoveAcceptRejectInstructionIndexNo + 1;

                        // Only Accepted or Rejected combined with A, U or D changes the message;
                        // any other pair leaves the previous text.
                        if (((status == InstructionStatus.Accepted) && (action == "A")) || ((status == InstructionStatus.Accepted) && (action == "U")) || ((status == InstructionStatus.Accepted) && (action == "D")))
                        {
                            ReplyMessage = RemoveAcceptRejectInstructionIndexNo.ToString() + " Instruction/s accepted successfully.";
                        }
                        else if (((status == InstructionStatus.Rejected) && (action == "A")) || ((status == InstructionStatus.Rejected) && (action == "U")) || ((status == InstructionStatus.Rejected) && (action == "D")))
                        {
                            ReplyMessage = RemoveAcceptRejectInstructionIndexNo.ToString() + " Instruction/s rejected successfully.";
                        }

                        // While items remain, the next one is sent and its reply drives the
                        // following call. After the last item, the queue and counter are reset and
                        // the screen is re-enabled.
                        if (RemoveAcceptRejectInstructionIndexNo < dummySelectedAcknowledgeInstructionList?.Count)
                        {
                            SendSplitInstructionAcceptReject(dummySelectedAcknowledgeInstructionList[RemoveAcceptRejectInstructionIndexNo], dummySelectedAcknowledgeInstructionList[RemoveAcceptRejectInstructionIndexNo].InstructionStatus);
                        }
                        else
                        {
                            RemoveAcceptRejectInstructionIndexNo = 0;
                            dummySelectedAcknowledgeInstructionList?.Clear();
                            IsEnableInstructionAcknowledgeScreen = true;
                            RejectionReason = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Applies a confirmed accept or reject. A split new to InstructionMemory, such as a first
        /// Add or a rejected one, gets its quantities set and is stored, and may be added to the
        /// instruction list window according to that window's status filter. For a known split, an
        /// accepted delete zeros the pending quantity and marks the split deleted; any other change
        /// folds the increment into Quantity and recomputes pending and traded. In every case the
        /// entry then leaves pending memory and the acknowledgement list.
        /// </summary>
        public void OnReceivingAcceptedRejectedResponse(MainInstructionModel acknowledgeInstruction)
        {
            InstitutionInstructionListView institutionInstructionListView = System.Windows.Application.Current?.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault<InstitutionInstructionListView>();
            int removeCounter = 0;
            // Both branches need InstructionMemory to be non-null. With a null memory only the
            // removal at the end runs.
            if (MainWindowVM.GetInstance.InstructionMemory != null && !MainWindowVM.GetInstance.InstructionMemory.ContainsKey(acknowledgeInstruction.SplitInstructionID))
            {
                SplitInstructionDetailsUMS obj1 = new SplitInstructionDetailsUMS();
                obj1.SourceMember = UtilityLoginDetails.GETInstance.MemberId;
                obj1.SourceTrader = UtilityLoginDetails.GETInstance.TraderId;
                obj1.TargetMember = acknowledgeInstruction.InstMember;
                obj1.TargetTrader = acknowledgeInstruction.InstDealer;
                if (acknowledgeInstruction.InstructionStatus == InstructionStatus.Accepted && acknowledgeInstruction.AUDFlag == "A")
                {
                    int TotalPendingQty = 0;
                    // For an accepted Add, the pending quantity comes from existing orders. None
                    // means the whole quantity is pending, and a fully traded split has nothing
                    // pending. Example: quantity 100 with 100 traded gives pending 0.
                    TotalPendingQty = CommonFunctions.GetTotalPendingQtyOfInstruction(acknowledgeInstruction.SplitInstructionID, TotalPendingQty);
                    if (TotalPendingQty == 0)
                    {
                        acknowledgeInstruction.PendingQuantity = Convert.ToInt64(acknowledgeInstruction.Quantity);

                        if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(acknowledgeInstruction.SplitInstructionID))
                            acknowledgeInstruction.OtherTerminalQuantity = MainWindowVM.GetInstance.InstructionMemory[acknowledgeInstruction.SplitInstructionID].OtherTerminalQuantity;
                    }
                    else
                    {
                        acknowledgeInstruction.PendingQuantity = TotalPendingQty;
                        if (acknowledgeInstruction.TradedQuantity > 0)
                        {
                            if (acknowledgeInstruction.TradedQuantity == Convert.ToInt64(acknowledgeInstruction.Quantity))
                            {
                                acknowledgeInstruction.PendingQuantity = 0;
                            }
                        }
                    }
                }
                acknowledgeInstruction.InstMemberDealer = acknowledgeInstruction.InstMember.ToString() + " - " + acknowledgeInstruction.InstDealer.ToString();
                // Only Accepted and Rejected results are stored, and a rejected one skips the
                // status update.
                if (MainWindowVM.GetInstance.InstructionMemory != null && !MainWindowVM.GetInstance.InstructionMemory.ContainsKey(acknowledgeInstruction.SplitInstructionID) && (acknowledgeInstruction.InstructionStatus == InstructionStatus.Accepted || acknowledgeInstruction.InstructionStatus == InstructionStatus.Rejected))
                {
                    MainWindowVM.GetInstance.InstructionMemory.Add(acknowledgeInstruction.SplitInstructionID, acknowledgeInstruction);
                    if (acknowledgeInstruction.InstructionStatus != InstructionStatus.Rejected)
                    {
                        CommonFunctions.UpdateInstructionStatus(acknowledgeInstruction.SplitInstructionID);
                    }
                }
                if (institutionInstructionListView != null && InstitutionInstructionListViewModel.GetInstance != null && InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList != null && (acknowledgeInstruction.InstructionStatus == InstructionStatus.Accepted || acknowledgeInstruction.InstructionStatus == InstructionStatus.Rejected))
                {

                    // The instruction list window gets the row only if its current filter would
                    // show it. -All- takes Accepted, Rejected or R, while the Accepted, Rejected
                    // and R filters each take only their own status.
                    if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == "-All-")           // for  -All- 
                    {
                        if ((acknowledgeInstruction.InstructionStatus == InstructionStatus.Accepted) || (acknowledgeInstruction.InstructionStatus == InstructionStatus.Rejected) || (acknowledgeInstruction.InstructionStatus == InstructionStatus.R))
                        {
                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Add(acknowledgeInstruction);
                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionCount = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Count;
                        }

                    }
                    if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == "Accepted") //for Accepted 
                    {
                        if (acknowledgeInstruction.InstructionStatus == InstructionStatus.Accepted)
                        {
                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Add(acknowledgeInstruction);
                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionCount = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Count;
                        }
                    }
                    else if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == "Rejected") // for Rejected 
                    {
                        if (acknowledgeInstruction.InstructionStatus == InstructionStatus.Rejected)
                        {
                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Add(acknowledgeInstruction);
                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionCount = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Count;
                        }
                    }
                    else if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == "R")
                    {
                        if (acknowledgeInstruction.InstructionStatus == InstructionStatus.R)
                        {
                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Add(acknowledgeInstruction);
                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionCount = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Count;
                        }
                    }
                }
            }
            else if (MainWindowVM.GetInstance.InstructionMemory != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey(acknowledgeInstruction.SplitInstructionID))
            {
                long otherTerminalPendingQty = 0;
                long totalPenQty = 0;
                // For an accepted delete, the stored model is updated field by field instead of
                // being replaced by the response.
                if (acknowledgeInstruction.InstructionStatus == InstructionStatus.Accepted && acknowledgeInstruction.AUDFlag == "D")
                {
                    MainInstructionModel institutionInstructionModel = null;
                    MainWindowVM.GetInstance.InstructionMemory.TryGetValue(acknowledgeInstruction.SplitInstructionID, out institutionInstructionModel);
                    if (institutionInstructionModel != null)
                    {
                        long deleteAcceptedQty = Convert.ToInt64(institutionInstructionModel.Quantity);
                        // With nothing at the exchange, the untraded remainder is deleted
                        // outright. Example: quantity 100 and traded 30 give DeletedQuantity 70
                        // and pending 0.
                        if (institutionInstructionModel.ExchangeQuantity == 0)
                        {
                            institutionInstructionModel.DeletedQuantity = Convert.ToInt64(institutionInstructionModel.Quantity) - institutionInstructionModel.TradedQuantity;
                            institutionInstructionModel.PendingQuantity = 0;
                            CommonFunctions.PersonalDownloadFirstTraseLastTrade(institutionInstructionModel.SplitInstructionID);
                        }
                        institutionInstructionModel.InstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
                        institutionInstructionModel.NewInstructionStatusDescription = InstructionStatus.Deleted.GetEnumDescription();
                        institutionInstructionModel.UpdatedMemberBy = acknowledgeInstruction.UpdatedMemberBy;
                        institutionInstructionModel.UpdatedTraderBy = acknowledgeInstruction.UpdatedTraderBy;
                        institutionInstructionModel.DisplayUpdatedMemberBy = acknowledgeInstruction.DisplayUpdatedMemberBy;
                        institutionInstructionModel.DisplayUpdatedTraderBy = acknowledgeInstruction.DisplayUpdatedTraderBy;
                        institutionInstructionModel.LastUpdated = acknowledgeInstruction.LastUpdated;
                        institutionInstructionModel.LastUpdateInDateTimeFormat = acknowledgeInstruction.LastUpdateInDateTimeFormat;
                        MainWindowVM.GetInstance.InstructionMemory[acknowledgeInstruction.SplitInstructionID] = institutionInstructionModel;
                        CommonFunctions.UpdateInstructionStatus(acknowledgeInstruction.SplitInstructionID);

                        // The list window row is replaced by the stored model under -All- and
                        // removed under Accepted. Under the DA or FE filters it is added when the
                        // status checked there is FE.
                        if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == "-All-")   //for -All-
                        {
                            if (institutionInstructionListView != null && InstitutionInstructionListViewModel.GetInstance != null && InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList != null)
                            {
                                int index = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.IndexOf(InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.FirstOrDefault(x => x.SplitInstructionID == acknowledgeInstruction.SplitInstructionID));
                                if (index >= 0)
                                {
                                    InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList[index] = MainWindowVM.GetInstance.InstructionMemory[acknowledgeInstruction.SplitInstructionID];
                                }
                            }
                        }
                        else if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == "Accepted")   //for Accepted
                        {
                            if (institutionInstructionListView != null && InstitutionInstructionListViewModel.GetInstance != null && InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList != null)
                            {
                                int index = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.IndexOf(InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.FirstOrDefault(x => x.SplitInstructionID == acknowledgeInstruction.SplitInstructionID));
                                if (index >= 0)
                                {
                                    if (acknowledgeInstruction.InstructionStatus == InstructionStatus.Accepted && acknowledgeInstruction.AUDFlag == "D")
                                    {
                                        InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.RemoveAt(index);
                                        InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionCount = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Count;
                                    }
                                    else if (acknowledgeInstruction.InstructionStatus == InstructionStatus.FE)
                                    {
                                        InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.RemoveAt(index);
                                        InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionCount = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Count;
                                    }
                                    else
                                    {
                                        InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList[index] = acknowledgeInstruction;
                                    }
                                }
                            }
                        }
                        else if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == InstructionStatus.DA.GetEnumDescription())
                        {
                            if (acknowledgeInstruction.InstructionStatus == InstructionStatus.FE)
                            {
                                InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Add(institutionInstructionModel);
                                InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionCount = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Count;
                            }
                        }
                        else if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == InstructionStatus.FE.GetEnumDescription())
                        {
                            if (institutionInstructionModel.InstructionStatus == InstructionStatus.FE)
                            {
                                if (!InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Any(x => x.SplitInstructionID == institutionInstructionModel.SplitInstructionID))
                                {
                                    InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Add(institutionInstructionModel);
                                }
                                InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionCount = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Count;
                            }
                        }
                        if (acknowledgeInstruction.InstructionStatus == InstructionStatus.DA && OnDeleteQuantity != null)
                        {
                            OnDeleteQuantity(otherTerminalPendingQty, totalPenQty, acknowledgeInstruction.SplitInstructionID);
                        }
                    }
                }
                else
                {
                    // For any other response, Quantity absorbs SplitIncreamentalQuantity, but a
                    // cut cannot exceed the pending quantity. Example: quantity 100, increment -30
                    // and pending 50 give 70; increment -80 with pending 50 gives 50. The
                    // increment is then reset to 0.
                    long totalRequestedQty = Convert.ToInt64(acknowledgeInstruction.Quantity);
                    int totalPendingQty = 0;
                    int actualTradedQty = 0;
                    if (acknowledgeInstruction.SplitIncreamentalQuantity < 0)
                    {
                        long requestedQty = acknowledgeInstruction.SplitIncreamentalQuantity * -1;
                        long pendingQty = MainWindowVM.GetInstance.InstructionMemory[acknowledgeInstruction.SplitInstructionID].PendingQuantity;
                        if (pendingQty < requestedQty)
                        {
                            pendingQty *= -1;
                            totalRequestedQty += pendingQty;
                        }
                        else
                        {
                            totalRequestedQty += acknowledgeInstruction.SplitIncreamentalQuantity;
                        }
                    }
                    else
                    {
                        totalRequestedQty += acknowledgeInstruction.SplitIncreamentalQuantity;
                    }
                    acknowledgeInstruction.SplitIncreamentalQuantity = 0;
                    acknowledgeInstruction.Quantity = totalRequestedQty.ToString();
                    int tempPendingQty = 0;
                    int tempTradedQty = 0;
                    totalPendingQty = CommonFunctions.GetTotalPendingQtyOfInstruction(acknowledgeInstruction.SplitInstructionID, totalPendingQty);
                    tempTradedQty = CommonFunctions.GetTotalTradedQtyofInstruction(acknowledgeInstruction.SplitInstructionID, tempTradedQty);
                    acknowledgeInstruction.OtherTerminalQuantity = MainWindowVM.GetInstance.InstructionMemory[acknowledgeInstruction.SplitInstructionID].OtherTerminalQuantity;
                    // With no pending orders and no trades, the whole quantity is pending.
                    // Otherwise pending is the quantity minus the pending-order and traded
                    // quantities: quantity 70 with 20 pending and 30 traded gives 20.
                    if (totalPendingQty == 0 && tempTradedQty == 0)
                    {
                        acknowledgeInstruction.PendingQuantity = Convert.ToInt64(acknowledgeInstruction.Quantity);
                    }
                    else
                    {
                        tempPendingQty = totalPendingQty + tempTradedQty;
                        acknowledgeInstruction.AvgPrice = CommonFunctions.GetTotalAvgPriceofInstruction(acknowledgeInstruction, actualTradedQty);
                        acknowledgeInstruction.AvgPriceInString = CommonFunctions.GetValueInDecimal(acknowledgeInstruction.AvgPrice, 4);
                        acknowledgeInstruction.PendingQuantity = Convert.ToInt64(acknowledgeInstruction.Quantity) - tempPendingQty;
                    }
                    acknowledgeInstruction.TradedQuantity = tempTradedQty;
                    acknowledgeInstruction.ExchangeQuantity = MainWindowVM.GetInstance.InstructionMemory[acknowledgeInstruction.SplitInstructionID].ExchangeQuantity;
                    acknowledgeInstruction.InstMemberDealer = acknowledgeInstruction.InstMember.ToString() + " - " + acknowledgeInstruction.InstDealer.ToString();
                    acknowledgeInstruction.IsInstructionActive = true;

                    if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(acknowledgeInstruction.SplitInstructionID))
                    {
                        // The response object replaces the stored model, so later readers of
                        // InstructionMemory see the recomputed quantities.
                        MainWindowVM.GetInstance.InstructionMemory[acknowledgeInstruction.SplitInstructionID] = acknowledgeInstruction;
                        CommonFunctions.UpdateInstructionStatus(acknowledgeInstruction.SplitInstructionID);
                    }
                    CommonFunctions.PersonalDownloadFirstTraseLastTrade(acknowledgeInstruction.SplitInstructionID);
                    if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == "-All-")   //for All 
                    {
                        if (institutionInstructionListView != null && InstitutionInstructionListViewModel.GetInstance != null && InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList != null)
                        {
                            int index = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.IndexOf(InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.FirstOrDefault(x => x.SplitInstructionID == acknowledgeInstruction.SplitInstructionID));
                            if (index >= 0)
                            {
                                InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList[index] = acknowledgeInstruction;
                            }
                        }
                    }
                    else if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == "Accepted")   //for Accepted
                    {
                        if (institutionInstructionListView != null && InstitutionInstructionListViewModel.GetInstance != null && InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList != null)
                        {
                            int index = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.IndexOf(InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.FirstOrDefault(x => x.SplitInstructionID == acknowledgeInstruction.SplitInstructionID));
                            if (index >= 0)
                            {
                                InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList[index] = acknowledgeInstruction;
                            }
                        }
                    }
                }
            }

            // Runs for every response: the split leaves pending memory and the grid list, and the
            // count is refreshed.
            if (MainWindowVM.GetInstance.AcknowledgeInstructionMemory != null && MainWindowVM.GetInstance.AcknowledgeInstructionMemory.ContainsKey(acknowledgeInstruction.SplitInstructionID))
            {
                MainWindowVM.GetInstance.AcknowledgeInstructionMemory.Remove(acknowledgeInstruction.SplitInstructionID);
            }
            if (AcknowledgeInstructionList != null && AcknowledgeInstructionList.Any())
            {
                AcknowledgeInstructionList.Remove(acknowledgeInstruction);
                removeCounter++;
            }


            AcknowledgeInstructionCount = AcknowledgeInstructionList.Count;
        }

        /// <summary>
        /// Maps a queued model onto one ETraderSplitInstructionRequest and hands it to
        /// INSTAuthenticationProcessor. The status sent is the one decided by Accept or Reject;
        /// quantities go as longs, prices as whole hundredths, and flags as "Y"/"N" strings. The
        /// split's entry in AcknowledgeInstructionMemory must exist, because its
        /// InstructionStatusBeforeAcceptReject is set by indexer. A null model sends nothing.
        /// </summary>
        private void SendSplitInstructionAcceptReject(MainInstructionModel acknowledgeInstruction, InstructionStatus status)
        {
            if (acknowledgeInstruction != null)
            {
                ETraderSplitInstructionRequest transmitSplitInstruction = new ETraderSplitInstructionRequest();
                transmitSplitInstruction.NoOfRecords = 1;
                if (status == InstructionStatus.Accepted && acknowledgeInstruction.AUDFlag == "D")
                {
                    transmitSplitInstruction.DeletedQuantity = acknowledgeInstruction.DeletedQuantity;
                }
                if (status == InstructionStatus.Accepted && acknowledgeInstruction.AUDFlag == "U")
                {
                    transmitSplitInstruction.AcceptedQuantity = acknowledgeInstruction.AcceptedQuantity;
                }
                transmitSplitInstruction.Account = acknowledgeInstruction.Scheme;
                transmitSplitInstruction.AUDFlag = acknowledgeInstruction.AUDFlag;
                transmitSplitInstruction.BuyOrSell = acknowledgeInstruction.BuyOrSell;
                // Price in hundredths: "12.34" becomes 1234.
                transmitSplitInstruction.ConditionPrice = Convert.ToInt32(Convert.ToDouble(acknowledgeInstruction.ConditionPrice) * 100);
                transmitSplitInstruction.CopyParentInst = acknowledgeInstruction.CopyParentInst;
                transmitSplitInstruction.DeletedQuantity = acknowledgeInstruction.DeletedQuantity;
                transmitSplitInstruction.DisclosedQuantity = Convert.ToInt32(acknowledgeInstruction.DisclosedQuantity);
                transmitSplitInstruction.Duration = Convert.ToInt16(acknowledgeInstruction.Duration);
                transmitSplitInstruction.EndTime = Convert.ToString(acknowledgeInstruction.EndTime);
                transmitSplitInstruction.IsEndTimeEOD = (acknowledgeInstruction.IsEndTimeEOD) ? "Y" : "N";
                transmitSplitInstruction.Filler3 = 0;
                // Both exchange fields start empty; ExecuteExch is filled further down from the
                // scrip code.
                transmitSplitInstruction.ListedExch = transmitSplitInstruction.ExecuteExch = string.Empty;
                // A delete reason held by SplitDeleteReasonVM replaces the instruction remark
                // whenever it is non-null.
                if (SplitDeleteReasonVM.GetInstance.SplitDeleteReason != null)
                {
                    transmitSplitInstruction.Instruction = SplitDeleteReasonVM.GetInstance.SplitDeleteReason;
                }
                else
                {
                    transmitSplitInstruction.Instruction = Convert.ToString(acknowledgeInstruction.Instruction);
                }

                // InstructionType 0 is sent as "L" and any other value as "G"; further down,
                // PriceCondition AVG is sent as "A" and any other value as "C".
                transmitSplitInstruction.InstructionType = ((int)acknowledgeInstruction.InstructionType == 0 ? "L" : "G");
                transmitSplitInstruction.Interval = Convert.ToInt16(acknowledgeInstruction.Interval);
                transmitSplitInstruction.IsManualInstruction = "N";
                transmitSplitInstruction.IsOnlineUMS = "Y";
                transmitSplitInstruction.IsEndTimeCustom = (acknowledgeInstruction.IsEndTimeCustom) ? "Y" : "N";
                transmitSplitInstruction.IsMaxVolume = (acknowledgeInstruction.IsMaxVolume) ? "Y" : "N";
                transmitSplitInstruction.SplitIncreamentalQuantity = acknowledgeInstruction.SplitIncreamentalQuantity;
                transmitSplitInstruction.ParentInstructionID = Convert.ToInt32(acknowledgeInstruction.ParentInstructionID);
                transmitSplitInstruction.PriceCondition = (acknowledgeInstruction.PriceCondition == PriceConditionType.AVG ? "A" : "C");
                transmitSplitInstruction.SplitInstructionID = Convert.ToInt32(acknowledgeInstruction.SplitInstructionID);
                transmitSplitInstruction.Quantity = Convert.ToInt64(acknowledgeInstruction.Quantity);
                transmitSplitInstruction.InstructionStatus = status.ToString();
                MainWindowVM.GetInstance.AcknowledgeInstructionMemory[acknowledgeInstruction.SplitInstructionID].InstructionStatusBeforeAcceptReject = status;
                transmitSplitInstruction.ReplyText = "";
                transmitSplitInstruction.RetentionType = Convert.ToInt16(acknowledgeInstruction.Retention);
                transmitSplitInstruction.ScripCode = Convert.ToInt32(acknowledgeInstruction.ScripCode);
                transmitSplitInstruction.SourceMember = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                transmitSplitInstruction.SourceTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                transmitSplitInstruction.SplitInstructionID = Convert.ToInt32(acknowledgeInstruction.SplitInstructionID);
                transmitSplitInstruction.StartTime = Convert.ToString(acknowledgeInstruction.StartTime);                            //hh:mm:ss
                transmitSplitInstruction.IsStartTime = (acknowledgeInstruction.IsStartTime) ? "Y" : "N";
                transmitSplitInstruction.TargetMember = Convert.ToInt32(acknowledgeInstruction.InstMember);
                transmitSplitInstruction.TargetTrader = Convert.ToInt32(acknowledgeInstruction.InstDealer);
                transmitSplitInstruction.TradedQuantity = Convert.ToInt64(acknowledgeInstruction.TradedQuantity);
                transmitSplitInstruction.MaxVolume = Convert.ToInt32(acknowledgeInstruction.MaxVolume);
                transmitSplitInstruction.Filler4 = acknowledgeInstruction.InternalRemarksForSplit;                   //internal remark
                transmitSplitInstruction.InstructionTimeStamp = acknowledgeInstruction.LastUpdated;
                transmitSplitInstruction.IsDeleted = acknowledgeInstruction.IsDeleted ? "Y" : "N";
                // InstMember and InstTrader copy the target pair, and BoltMember and BoltTrader
                // copy the source pair, so each pair is sent under two names.
                transmitSplitInstruction.InstMember = transmitSplitInstruction.TargetMember;
                transmitSplitInstruction.InstTrader = transmitSplitInstruction.TargetTrader;
                transmitSplitInstruction.BoltMember = transmitSplitInstruction.SourceMember;
                transmitSplitInstruction.BoltTrader = transmitSplitInstruction.SourceTrader;
                transmitSplitInstruction.CreatedMemberBy = acknowledgeInstruction.CreatedMemberBy;
                transmitSplitInstruction.CreatedTraderBy = acknowledgeInstruction.CreatedTraderBy;
                transmitSplitInstruction.UpdatedMemberBy = acknowledgeInstruction.UpdatedMemberBy;
                transmitSplitInstruction.UpdatedTraderBy = acknowledgeInstruction.UpdatedTraderBy;
                transmitSplitInstruction.FundManagerId = acknowledgeInstruction.FundManagerId;
                transmitSplitInstruction.LocalTimeStamp = string.Empty;
                transmitSplitInstruction.CharFiller1 = string.Empty;
                transmitSplitInstruction.CharFiller2 = string.Empty;
                transmitSplitInstruction.Reason2 = string.Empty;
                transmitSplitInstruction.FirstTradeTime = (string.IsNullOrEmpty(acknowledgeInstruction.FirstTradeTime) ? string.Empty : acknowledgeInstruction.FirstTradeTime);
                transmitSplitInstruction.LastTradeTime = (string.IsNullOrEmpty(acknowledgeInstruction.LastTradeTime) ? string.Empty : acknowledgeInstruction.LastTradeTime);
                transmitSplitInstruction.ISIN = ((acknowledgeInstruction.ISIN != null) ? acknowledgeInstruction.ISIN : string.Empty);
                transmitSplitInstruction.RejectionReason = (string.IsNullOrEmpty(acknowledgeInstruction.RejectionReason) ? string.Empty : acknowledgeInstruction.RejectionReason);
                transmitSplitInstruction.MktVolZALVITRO_First = acknowledgeInstruction.MktVolZALVITRO_First;
                transmitSplitInstruction.MktVolNSE_First = acknowledgeInstruction.MktVolNSE_First;

                string strExchange = CommonFunctions.GetExchangeFromScripcode(transmitSplitInstruction.ScripCode);
                // The exchange name is mapped to one letter: ZALVITRO gives "B", NSE gives "N",
                // anything else gives "A".
                strExchange = (strExchange == Exchange.ZALVITRO.ToString()) ? "B" : (strExchange == Exchange.NSE.ToString()) ? "N" : "A";
                // The mapping above always gives a letter, so ExecuteExch gets one here and
                // replaces the empty value set earlier.
                transmitSplitInstruction.ExecuteExch = string.IsNullOrEmpty(strExchange) ? string.Empty : strExchange;



                // A request line is also written to the messaging window, with wording chosen by
                // the AUD flag.
                if (acknowledgeInstruction.AUDFlag == "A")
                    CommonMessagingWindowVM.CMWSplitINST(acknowledgeInstruction, "Split Add " + acknowledgeInstruction.InstructionStatusDescription + " Request Sent", "Req", "4033");
                else if (acknowledgeInstruction.AUDFlag == "U")
                    CommonMessagingWindowVM.CMWSplitINST(acknowledgeInstruction, "Split Update " + acknowledgeInstruction.InstructionStatusDescription + " Request Sent", "Req", "4033");
                else if (acknowledgeInstruction.AUDFlag == "D")
                    CommonMessagingWindowVM.CMWSplitINST(acknowledgeInstruction, "Split Delete " + acknowledgeInstruction.InstructionStatusDescription + " Request Sent", "Req", "4033");

                // A new processor object is created for each request.
                INSTAuthenticationProcessor objHandler = new INSTAuthenticationProcessor();
                objHandler.ProcessAcceptRejectInstructionAcknowledementUMSRequest(transmitSplitInstruction);
            }
        }

        /// <summary>
        /// No selection opens the chat window. One selection opens it and selects the user whose
        /// UserMemberId equals the current row's InstMemberDealer ("member - dealer"), or null if
        /// there is none. More than one selection shows an error.
        /// </summary>
        private void ChatScreen()
        {
            if (SelectedAcknowledgeInstructionList.Count == 0)
            {
                MainWindowVM.GetInstance.ChatWindow();
            }
            if (SelectedAcknowledgeInstructionList.Count == 1)
            {
                if (ChatWindowVM.GetInstance != null)
                {
                    UserChatModel item = ChatWindowVM.UsersList.Where(x => (x.UserMemberId == SelectedAcknowledgeInstruction.InstMemberDealer)).FirstOrDefault();
                    MainWindowVM.GetInstance.ChatWindow();
                    ChatWindowVM.GetInstance.SelectedUser = item;
                }
            }
            if (SelectedAcknowledgeInstructionList.Count > 1)
            {
                MessageBox.Show("Please select only single split instruction.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Rejects the selected rows after checks on the connection, the list, the reason text and,
        /// for a single row, the awaiting-delete status. After a Yes to the confirmation, the
        /// reason is copied to each row, pending Adds and Updates become Rejected and are queued,
        /// and a delete is queued only if InstructionMemory shows the split fully executed. Every
        /// selected row is logged, queued or not, and only the first queued row is sent.
        /// </summary>
        private void Reject()
        {
            if (!UtilityLoginDetails.GETInstance.IsInstServerConnected)
            {
                CommonFunctions.IsInstServerConnectedCheck();
            }
            else if (AcknowledgeInstructionList == null || AcknowledgeInstructionList.Count() == 0)
            {
                ReplyMessage = "No instruction is present to Reject.";
                propertyNameAndValueText1 = "No instruction";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                return;
            }
            else if (String.IsNullOrEmpty(RejectionReason) || String.IsNullOrWhiteSpace(RejectionReason))
            {
                ReplyMessage = "Please provide Rejection Reason.";
                propertyNameAndValueText1 = "No Rejection Reason";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                return;
            }
            else
            {
                if (!String.IsNullOrWhiteSpace(RejectionReason))
                {
                    // Commas and apostrophes in the reason are refused before any row is changed.
                    if (RejectionReason.Contains(",") || RejectionReason.Contains("'"))
                    {
                        ReplyMessage = "Comma(,) or Apostrophe(') is not allowed in Rejection Reason.";
                        propertyNameAndValueText1 = "Comma is not allowed";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                        return;
                    }
                }
                if (SelectedAcknowledgeInstructionList != null && SelectedAcknowledgeInstructionList.Any())
                {
                    // A single awaiting-delete row may be rejected only when InstructionMemory
                    // shows its split fully executed; it is then marked Rejected ahead of the
                    // queue step. Otherwise the action stops with a message.
                    if (SelectedAcknowledgeInstructionList.Count == 1)
                    {
                        if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SelectedAcknowledgeInstructionList[0].SplitInstructionID))
                        {
                            if (MainWindowVM.GetInstance.InstructionMemory[SelectedAcknowledgeInstructionList[0].SplitInstructionID].InstructionStatus == InstructionStatus.FE)
                            {
                                if (SelectedAcknowledgeInstructionList[0].InstructionStatus == InstructionStatus.N && SelectedAcknowledgeInstructionList[0].AUDFlag == "D")
                                {
                                    SelectedAcknowledgeInstructionList[0].InstructionStatus = InstructionStatus.Rejected;
                                }
                            }
                            else if (SelectedAcknowledgeInstructionList[0].InstructionStatus == InstructionStatus.N && SelectedAcknowledgeInstructionList[0].AUDFlag == "D")
                            {
                                ReplyMessage = "Reject action is not allowed on an Awaiting Delete instruction.";
                                propertyNameAndValueText1 = "No instruction";
                                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, SelectedAcknowledgeInstructionList[0].ParentInstructionID, SelectedAcknowledgeInstructionList[0].SplitInstructionID);
                                return;
                            }
                        }
                        else
                        {
                            if (SelectedAcknowledgeInstructionList[0].InstructionStatus == InstructionStatus.N && SelectedAcknowledgeInstructionList[0].AUDFlag == "D")
                            {
                                ReplyMessage = "Reject action is not allowed on an Awaiting Delete instruction. ";
                                propertyNameAndValueText1 = "No instruction";
                                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, SelectedAcknowledgeInstructionList[0].ParentInstructionID, SelectedAcknowledgeInstructionList[0].SplitInstructionID);
                                return;
                            }
                        }
                    }
                    // This Windows Forms box makes Button2 the default, so pressing Enter answers
                    // No.
                    System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("Are you sure, you want to reject the selected Instruction/s?", "Question", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                    if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (SelectedAcknowledgeInstructionList != null && SelectedAcknowledgeInstructionList.Any() && dummySelectedAcknowledgeInstructionList != null)
                        {
                            int count = 0;
                            dummySelectedAcknowledgeInstructionList.Clear();
                            foreach (var dr in SelectedAcknowledgeInstructionList)
                            {
                                dr.RejectionReason = RejectionReason;
                                if (dr.InstructionStatus == InstructionStatus.N && dr.AUDFlag == "A")
                                {
                                    dr.InstructionStatus = InstructionStatus.Rejected;
                                    dr.InstructionStatusDescription = InstructionStatus.Rejected.GetEnumDescription();
                                    dr.NewInstructionStatusDescription = InstructionStatus.Rejected.GetEnumDescription();
                                    dummySelectedAcknowledgeInstructionList.Add(dr);
                                }
                                else if (dr.InstructionStatus == InstructionStatus.N && dr.AUDFlag == "U")
                                {
                                    dr.InstructionStatus = InstructionStatus.Rejected;
                                    dr.InstructionStatusDescription = InstructionStatus.Rejected.GetEnumDescription();
                                    dummySelectedAcknowledgeInstructionList.Add(dr);
                                }
                                else if ((dr.InstructionStatus == InstructionStatus.N && dr.AUDFlag == "D") || (dr.InstructionStatus == InstructionStatus.Rejected && dr.AUDFlag == "D"))
                                {
                                    // In a multi-row selection, a delete whose split is not fully
                                    // executed is neither queued nor reported.
                                    if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(dr.SplitInstructionID))
                                    {
                                        if (MainWindowVM.GetInstance.InstructionMemory[dr.SplitInstructionID].InstructionStatus == InstructionStatus.FE)
                                        {
                                            dr.InstructionStatus = InstructionStatus.Rejected;
                                            dummySelectedAcknowledgeInstructionList.Add(dr);
                                        }
                                    }
                                }
                                InstitutionInstructionListViewModel.GetInstance.SaveInstructionLog("INST_Instruction_Request", dr);
                            }
                            if (dummySelectedAcknowledgeInstructionList != null && dummySelectedAcknowledgeInstructionList.Any())
                            {
                                IsEnableInstructionAcknowledgeScreen = false;
                                SendSplitInstructionAcceptReject(dummySelectedAcknowledgeInstructionList[0], dummySelectedAcknowledgeInstructionList[0].InstructionStatus);
                            }
                        }
                        else
                        {
                            ReplyMessage = "Please select instruction to reject.";
                            propertyNameAndValueText1 = "Reject instruction";
                            CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                            return;
                        }
                    }
                }
                else
                {
                    ReplyMessage = "Please Select the Instruction to reject .";
                    propertyNameAndValueText1 = "No instruction selected";
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                    return;
                }
            }
        }

        /// <summary>
        /// Handler for InstitutionInstructionListViewModel.OnTradeReceive. It adds a fill to the
        /// pending memory entry and marks it FE when the traded quantity reaches Quantity; for
        /// example quantity 100, traded 60 and a fill of 40 give 100 and FE. The list slot is
        /// replaced with the memory entry so the grid row refreshes. IDs not in the list or not in
        /// memory change nothing.
        /// </summary>
        private void UpdateTraderQuantityOnReceivingTrades(long tradedQuantity, int instructionID)
        {
            if (AcknowledgeInstructionList != null && AcknowledgeInstructionList.Any(x => x.SplitInstructionID == instructionID))
            {
                int index = AcknowledgeInstructionList.IndexOf(AcknowledgeInstructionList.FirstOrDefault(x => x.SplitInstructionID == instructionID));
                MainInstructionModel tempInstructionModel = null;
                MainWindowVM.GetInstance.AcknowledgeInstructionMemory.TryGetValue(instructionID, out tempInstructionModel);
                if (tempInstructionModel != null)
                {
                    tempInstructionModel.TradedQuantity = tempInstructionModel.TradedQuantity + tradedQuantity;
                    if (Convert.ToInt64(tempInstructionModel.Quantity) == tempInstructionModel.TradedQuantity)
                    {
                        tempInstructionModel.InstructionStatus = InstructionStatus.FE;
                    }
                    MainWindowVM.GetInstance.AcknowledgeInstructionMemory[tempInstructionModel.SplitInstructionID] = tempInstructionModel;
                    AcknowledgeInstructionList[index] = tempInstructionModel;
                }
            }
        }

        /// <summary>
        /// Toggles the stored sound setting and the field together. Any value other than On or Off,
        /// including an empty one, is treated as On and switched Off.
        /// </summary>
        private void SoundAlertOnOffSetting()
        {
            if (SoundAlertP == "On")
            {
                MainWindowVM.parser.AddSetting("Institution", "InstructionSoundAlert", "Off");
                SoundAlertP = "Off";
                MessageBox.Show("Sound Alert is turn Off.", "Instruction Acknowledgement Alert Setting", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else if (SoundAlertP == "Off")
            {
                MainWindowVM.parser.AddSetting("Institution", "InstructionSoundAlert", "On");
                SoundAlertP = "On";
                MessageBox.Show("Sound Alert is On.", "Instruction Acknowledgement Alert Setting", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MainWindowVM.parser.AddSetting("Institution", "InstructionSoundAlert", "Off");
                SoundAlertP = "Off";
                MessageBox.Show("Sound Alert is turn Off.", "Instruction Acknowledgement Alert Setting", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
    }

}
