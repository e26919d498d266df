/*
 * Backs a window that shows parent instructions in one grid and their split instructions in
 * another, along with filter boxes, value totals, market figures and many button-visibility
 * switches. Each UI action is bound to a RelayCommand that is created on first read and then
 * forwards to a method of this class. Selecting a row in either grid records the grid's selected
 * index in dgIndex, and selecting a parent row also publishes its scrip code to
 * UtilityOrderDetails before the matching change handler runs. Editing a filter property re-runs
 * FilterChange straight away. The button switches are static and raise
 * NotifyStaticPropertyChanged, so every instance and every static binding sees one shared value.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using CommonFrontEnd.View.Institution;
using System.IO.Compression;
using Microsoft.Win32;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
       string[] strArray2;
        /// <summary>
        /// The field is static, so one delegate is shared by all instances. Assigning it with =
        /// replaces any earlier handler, while += chains another one.
        /// </summary>
        public static Action<ScripDetails> ActionRefresh;
        /// <summary>
        /// Backing field for GetInstance. It is public, so other code can read it or set it to
        /// null, and the next GetInstance read then builds a new view model.
        /// </summary>
        public static InstitutionParentSplitInstructionViewModel _getinstance = null;
        /// <summary>
        /// The field is static, so the chat button state is one value shared by every window using
        /// this view model.
        /// </summary>
        static private string _ChatButtonVisiblity;
        /// <summary>
        /// Starts as an empty list, so ListStatus is never null unless something assigns null to
        /// it.
        /// </summary>
        private List<string> _ListStatus = new List<string>();
        private string _SelectedStatus;


        public bool IsFromBatch
        {
            get
            {
                return _IsFromBatch;
            }
            set
            {
                _IsFromBatch = value;
                NotifyPropertyChanged(() => IsFromBatch);
            }
        }
        /// <summary>
        /// Creates the shared instance on the first read and returns that same object on later
        /// reads. The null check and the assignment are not locked, so callers are expected to use
        /// it from a single thread such as the UI thread.
        /// </summary>
        public static InstitutionParentSplitInstructionViewModel  GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new InstitutionParentSplitInstructionViewModel();
                }
                return _getinstance;
            }
        }
        public static string ChatButtonVisiblity
        {
            get { return _ChatButtonVisiblity; }
            set
            {
                _ChatButtonVisiblity = value;
                // Static properties cannot raise the instance PropertyChanged event, so this
                // helper is what tells static bindings to refresh.
                NotifyStaticPropertyChanged(() => ChatButtonVisiblity);
            }
        }

        /// <summary>
        /// The setter raises no change notification, and List&lt;string&gt; raises none for added
        /// or removed items. A control that is already bound keeps showing the old contents after
        /// the list is replaced or edited.
        /// </summary>
        public List<string> ListStatus
        {
            get { return _ListStatus; }
            set { _ListStatus = value; }
        }

        /// <summary>
        /// Every assignment reloads the split instructions, even when the new value equals the old
        /// one. The setter notifies first, then stores the split grid's current row index when the
        /// view exists, then calls LoadSplitInstruction.
        /// </summary>
        public string SelectedStatus
        {
            get { return _SelectedStatus; }
            set
            {
                _SelectedStatus = value;
                NotifyPropertyChanged(() => SelectedStatus);
                if (institutionParentSplitInstructionView != null)
                {
                    // The index is read before LoadSplitInstruction runs, so it still refers to
                    // the row that was selected before the reload.
                    dgIndex = institutionParentSplitInstructionView.DataGridSplitInstruction.SelectedIndex;
                }
                LoadSplitInstruction();
            }
        }
        #region Open_Col_Profile Command
        /// <summary>
        /// Each command below follows the same ?? pattern: the RelayCommand is built on the first
        /// get and the same instance is returned from then on, so bindings always receive one
        /// stable object.
        /// </summary>
        RelayCommand _Open_Col_Profile;

        public RelayCommand Open_Col_Profile
        {
            get
            {
                // The command parameter e is ignored, and Open_Column_Profile takes no arguments.
                return _Open_Col_Profile ?? (_Open_Col_Profile = new RelayCommand(e => Open_Column_Profile()));
            }
        }
        #endregion
        #region AddMenuColProfile Command
        RelayCommand _AddMenuColProfile;
        public RelayCommand AddMenuColProfile
        {
            get
            {
                return _AddMenuColProfile ?? (_AddMenuColProfile = new RelayCommand(e => Load_Column_Profile()));
            }
        }
        #endregion
        #region AddSubMenuProfile
        /// <summary>
        /// Replacing the collection raises PropertyChanged. Adding or removing names in place
        /// relies on ObservableCollection's own CollectionChanged event instead.
        /// </summary>
        private ObservableCollection<string> _AddSubMenuProfile;

        public ObservableCollection<string> AddSubMenuProfile
        {
            get { return _AddSubMenuProfile; }
            set
            {
                _AddSubMenuProfile = value;
                NotifyPropertyChanged(() => AddSubMenuProfile);
            }
        }
        #endregion

        #region OnClickOfSaveColProfile Command
        RelayCommand _OnClickOfSaveColProfile;
        public RelayCommand OnClickOfSaveColProfile
        {
            get
            {
                return _OnClickOfSaveColProfile ?? (_OnClickOfSaveColProfile = new RelayCommand(e => OnClickOfSaveColumnProfileSelection()));
            }
        }
        #endregion
        #region OnClickOfProfile Command
        RelayCommand _OnClickOfProfile;
        public RelayCommand OnClickOfProfile
        {
            get
            {
                // Unlike most commands here, this one passes its command parameter e on to the
                // handler, so the value the binding supplies reaches OnSubmenuSelection.
                return _OnClickOfProfile ?? (_OnClickOfProfile = new RelayCommand(e => OnSubmenuSelection(e)));
            }
        }
        #endregion
        /// <summary>
        /// These static fields are shared by all instances, so any assignment is seen by every
        /// window.
        /// </summary>
        public static SharedMemories.DataAccessLayer oDataAccessLayer1;
        public static SharedMemories.DataAccessLayer oDataAccessLayer;
        public static string SelectedProfilename;
        public static Action LoadColumnProfiling;
        /// <summary>
        /// Name string tied to the non-HighLow column-profile set. The HighLow set further down
        /// uses "Split Instruction View" instead.
        /// </summary>
        const string _columnProfiling = "Parent Instruction View";

        #region AddMenuColProfileHighLow Command
        RelayCommand _AddMenuColProfileHighLow;
        public RelayCommand AddMenuColProfileHighLow
        {
            get
            {
                // Mirrors AddMenuColProfile but calls the HighLow loader. The HighLow commands
                // form a second, independent column-profile set.
                return _AddMenuColProfileHighLow ?? (_AddMenuColProfileHighLow = new RelayCommand(e => Load_Column_Profile_HighLow()));
            }
        }
        #endregion
        #region Open_Col_Profile_HighLow Command
        RelayCommand _Open_Col_Profile_HighLow;

        public RelayCommand Open_Col_Profile_HighLow
        {
            get
            {
                return _Open_Col_Profile_HighLow ?? (_Open_Col_Profile_HighLow = new RelayCommand(e => Open_Column_Profile_HighLow()));
            }
        }
        #endregion
        #region AddSubMenuProfile_HighLow
        private ObservableCollection<string> _AddSubMenuProfile_HL;

     
        #endregion
        #region OnClickOfSaveColProfile_HighLow Command
        RelayCommand _OnClickOfSaveColProfile_HighLow;
        public RelayCommand OnClickOfSaveColProfile_HighLow
        {
            get
            {
                return _OnClickOfSaveColProfile_HighLow ?? (_OnClickOfSaveColProfile_HighLow = new RelayCommand(e => OnClickOfSaveColumnProfileSelection_HighLow()));
            }
        }
        #endregion
        #region OnClickOfProfile_HighLow Command
        RelayCommand _OnClickOfProfile_HighLow;
        public RelayCommand OnClickOfProfile_HighLow
        {
            get
            {
                // Like OnClickOfProfile, this forwards the command parameter e unchanged.
                return _OnClickOfProfile_HighLow ?? (_OnClickOfProfile_HighLow = new RelayCommand(e => OnSubmenuSelection_HighLow(e)));
            }
        }
        #endregion
        /// <summary>
        /// Static HighLow counterparts of the fields above, kept apart so the two profile sets do
        /// not overwrite each other's names or loaders.
        /// </summary>
        public static SharedMemories.DataAccessLayer oDataAccessLayer1HL;
        public static SharedMemories.DataAccessLayer oDataAccessLayerHL;
        public static string SelectedProfilenameHL;
        public static Action LoadColumnProfilingHL;
        const string _columnProfilingHL = "Split Instruction View";

        private ObservableCollection<ParentInstructionModel> _parentInstructionList;
        /// <summary>
        /// Replacing the whole collection notifies bindings. Item additions and removals are
        /// reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<ParentInstructionModel> ParentInstructionList
        {
            get { return _parentInstructionList; }
            set
            {
                _parentInstructionList = value;
                NotifyPropertyChanged(() => ParentInstructionList);
            }
        }
        private ParentInstructionModel _selectedParenInstruction;
        /// <summary>
        /// The setter stores the value first, so the null check below reads the new selection
        /// through the getter.
        /// </summary>
        public ParentInstructionModel SelectedParentInstruction
        {
            get { return _selectedParenInstruction; }
            set
            {
                _selectedParenInstruction = value;
                // The index and scrip-code bookkeeping is skipped both when the selection is
                // cleared to null and when no view is attached.
                if (SelectedParentInstruction != null)
                {
                    if (institutionParentSplitInstructionView != null)
                    {
                        dgIndex = institutionParentSplitInstructionView.DataGridParentInstruction.SelectedIndex;
                        // dgIndex is shared with the split grid and holds whichever grid changed
                        // selection last. This field keeps the parent grid's own index.
                        dgIndexForDataGridParentInstruction = dgIndex;
                        // If ScripCode cannot be converted, Convert.ToInt64 throws, and the
                        // notification and change handler below do not run for that assignment.
                        UtilityOrderDetails.GETInstance.GlobalScripSelectedCode = Convert.ToInt64(SelectedParentInstruction.ScripCode);
                    }
                }
                // These two lines run for every assignment, including null, so
                // OnSelectedParentInstructionChanged also sees deselection.
                NotifyPropertyChanged(() => SelectedParentInstruction);
                OnSelectedParentInstructionChanged();

            }
        }

        private ObservableCollection<MainInstructionModel> _splitInstructionList;
        public ObservableCollection<MainInstructionModel> SplitInstructionList
        {
            get { return _splitInstructionList; }
            set
            {
                _splitInstructionList = value;
                NotifyPropertyChanged(() => SplitInstructionList);
            }
        }

        /// <summary>
        /// The Member* properties only store and notify. Unlike FilterTxtDealer, ScripTextbox,
        /// BuySell and AccountNameTextBox, setting them does not re-run any filter.
        /// </summary>
        private string _MemberAccountName;
        public string MemberAccountName
        {
            get { return _MemberAccountName; }
            set
            {
                _MemberAccountName = value;
                NotifyPropertyChanged(() => MemberAccountName);
            }
        }

        private string _MemberScripId;
        public string MemberScripId
        {
            get { return _MemberScripId; }
            set
            {
                _MemberScripId = value;
                NotifyPropertyChanged(() => MemberScripId);
            }
        }

        private string _MemberDealerName;
        public string MemberDealerName
        {
            get { return _MemberDealerName; }
            set
            {
                _MemberDealerName = value;
                NotifyPropertyChanged(() => MemberDealerName);
            }
        }


        private string _MemberBuysell;
        public string MemberBuysell
        {
            get { return _MemberBuysell; }
            set
            {
                _MemberBuysell = value;
                NotifyPropertyChanged(() => MemberBuysell);
            }
        }
        private MainInstructionModel _selectedSplitInstruction;
        /// <summary>
        /// Follows the same pattern as SelectedParentInstruction but publishes no scrip code. It
        /// stores the split grid's index in both dgIndex and dgIndexForDataGridSplitInstruction.
        /// </summary>
        public MainInstructionModel SelectedSplitInstruction
        {
            get { return _selectedSplitInstruction; }
            set
            {
                _selectedSplitInstruction = value;
                if (SelectedSplitInstruction != null)
                {
                    if (institutionParentSplitInstructionView != null)
                    {
                        dgIndex = institutionParentSplitInstructionView.DataGridSplitInstruction.SelectedIndex;
                        dgIndexForDataGridSplitInstruction = dgIndex;
                    }
                }
                NotifyPropertyChanged(() => SelectedSplitInstruction);
                // Runs for null as well, so the split change handler is told when the selection is
                // cleared.
                OnSelectedSplitInstructionChanged();
            }
        }

        ParentInstructionModel localDummyParentInstructionModel;

        /// <summary>
        /// Replacing the list notifies bindings. Adding to or removing from it in place does not,
        /// because List&lt;T&gt; raises no change events.
        /// </summary>
        public List<ParentInstructionModel> SelectedParentInstructionList
        {
            get { return _SelectedParentInstructionList; }
            set
            {
                _SelectedParentInstructionList = value;
                NotifyPropertyChanged(() => SelectedParentInstructionList);
            }
        }
        public List<MainInstructionModel> SelectedSplitInstructionList
        {
            get { return _SelectedSplitInstructionList; }
            set
            {
                _SelectedSplitInstructionList = value;
                NotifyPropertyChanged(() => _SelectedSplitInstructionList);
            }
        }

        string _replyMessage;
        public string ReplyMessage
        {
            get { return _replyMessage; }
            set
            {
                _replyMessage = value;
                NotifyPropertyChanged(() => ReplyMessage);
            }
        }

        /// <summary>
        /// Plain notifying flag. Setting it only stores the value and raises PropertyChanged.
        /// </summary>
        bool _isParentDeleteRequestSubmited;
        public bool IsParentDeleteRequestSubmited
        {
            get { return _isParentDeleteRequestSubmited; }
            set
            {
                _isParentDeleteRequestSubmited = value;
                NotifyPropertyChanged(() => IsParentDeleteRequestSubmited);
            }
        }

        /// <summary>
        /// A string-typed visibility value whose setter notifies like the others.
        /// </summary>
        public string isVisibleExecuteExchange
        {
            get { return _isVisibleExecuteExchange; }
            set { _isVisibleExecuteExchange = value;
                NotifyPropertyChanged(() => isVisibleExecuteExchange);

            }
        }
        /// <summary>
        /// These static backing fields hold button states as one value shared by every instance.
        /// The private fields that follow are per-instance.
        /// </summary>
        static string _ButtonSplitInParentInstructionVisibility;
        static string _buttonCloneVisibility;
        static string _ButtonParentInstructionVisibility;
        static string _ButtonSplitInstructionVisibility;
        static bool _ButtonParentVisibility;
        static bool _ButtonAllocationVisibility;
        static bool _ButtonRecallVisibilityy;
        static bool _ButtonDeleteVisibility;
        private string _BuySellVisibility;
        private string _DealerNameVisibility;
        private string _SearchButtonVisibility;
        private string _ScripIDVisibility;
        private string _AccountVisibility;
        private string _ParentIDVisibility;

        /// <summary>
        /// Every set, which means every edit when the box is bound to update on each change, stores
        /// the text, notifies, and then re-applies the filter through FilterChange.
        /// </summary>
        public string FilterTxtDealer
        {
            get
            {
                return _FilterTxtDealer;
            }
            set
            {
                _FilterTxtDealer = value;
                NotifyPropertyChanged(() => FilterTxtDealer);
                FilterChange();
            }
        }

        public string ScripTextbox
        {
            get
            {
                return _ScripTextbox;
            }
            set
            {
                _ScripTextbox = value;
                NotifyPropertyChanged(() => ScripTextbox);
                // Same flow as FilterTxtDealer: store, notify, then FilterChange.
                FilterChange();
            }
        }

        public string BuySell
        {
            get
            {
                return _BuySell;
            }
            set
            {
                // Setting the buy/sell filter re-runs FilterChange just as the text filters do.
                _BuySell = value;

                NotifyPropertyChanged(() => BuySell);
                FilterChange();
            }
        }
        public string AccountNameTextBox
        {
            get
            {
                return _AccountNameTextBox;
            }
            set
            {
                _AccountNameTextBox = value;
                NotifyPropertyChanged(() => AccountNameTextBox);  
                // FilterChange runs first, then FilterChange1. This is the only filter setter here
                // that also calls FilterChange1.
                FilterChange();
                FilterChange1();

            }
        }


        /// <summary>
        /// ButtonModifyVisibility holds the modify button state as a string, while
        /// ButtonModifyValue holds a separate bool. Each is static and notifies on its own.
        /// </summary>
        static string _ButtonModifyVisibility;
        static bool _ButtonModifyValue;
        private ObservableCollection<int> _SplitListForFileWriteSFTP;
        /// <summary>
        /// Static bool switch. NotifyStaticPropertyChanged lets XAML bound to the static property
        /// refresh when it changes.
        /// </summary>
        public static bool ParentInstructionVisibility
        {
            get { return _ParentInstructionVisibility; }

            set
            {
                _ParentInstructionVisibility = value;
                NotifyStaticPropertyChanged(() => ParentInstructionVisibility);
            }
        }
        /// <summary>
        /// The string-typed switches below follow the same pattern. Each setter stores the shared
        /// static value and raises the static change notification.
        /// </summary>
        public static string ButtonSplitInParentInstructionVisibility
        {
            get { return _ButtonSplitInParentInstructionVisibility; }

            set
            {
                _ButtonSplitInParentInstructionVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonSplitInParentInstructionVisibility);
            }
        }
        public static string ButtonSFTPInParentInstructionVisibility
        {
            get { return _ButtonSFTPInParentInstructionVisibility; }

            set
            {
                _ButtonSFTPInParentInstructionVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonSFTPInParentInstructionVisibility);
            }
        }
        public static string ButtonCloneVisibility
        {
            get { return _buttonCloneVisibility; }

            set
            {
                _buttonCloneVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonCloneVisibility);
            }
        }

        public static string ButtonParentInstructionVisibility
        {
            get { return _ButtonParentInstructionVisibility; }

            set
            {
                _ButtonParentInstructionVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonParentInstructionVisibility);
            }
        }
        public static string ButtonSplitInstructionVisibility
        {
            get { return _ButtonSplitInstructionVisibility; }

            set
            {
                _ButtonSplitInstructionVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonSplitInstructionVisibility);
            }
        }
        /// <summary>
        /// The bool-typed switches from here to ButtonDeleteVisibility are static too. A value set
        /// from one window applies to every instance.
        /// </summary>
        public static bool ButtonParentVisibility
        {
            get { return _ButtonParentVisibility; }

            set
            {
                _ButtonParentVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonParentVisibility);
            }
        }
        public static bool ParentUploadVisibility
        {
            get { return _ParentUploadVisibility; }

            set
            {
                _ParentUploadVisibility = value;
                NotifyStaticPropertyChanged(() => ParentUploadVisibility);
            }
        }
        public static bool SplitVisibility
        {
            get { return _SplitVisibility; }

            set
            {
                _SplitVisibility = value;
                NotifyStaticPropertyChanged(() => SplitVisibility);
            }
        }
        public static bool ButtonAllocationVisibility
        {
            get { return _ButtonAllocationVisibility; }

            set
            {
                _ButtonAllocationVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonAllocationVisibility);
            }
        }
        public static bool ButtonSplitVisibility
        {
            get { return _ButtonSplitVisibility; }

            set
            {
                _ButtonSplitVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonSplitVisibility);
            }
        }
        public static bool ButtonBulkChangeVisibility
        {
            get { return _ButtonBulkChangeVisibility; }

            set
            {
                _ButtonBulkChangeVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonBulkChangeVisibility);
            }
        }
        /// <summary>
        /// The property is named ButtonRecallVisibility, but its backing field is spelled
        /// _ButtonRecallVisibilityy.
        /// </summary>
        public static bool ButtonRecallVisibility
        {
            get { return _ButtonRecallVisibilityy; }

            set
            {
                _ButtonRecallVisibilityy = value;
                NotifyStaticPropertyChanged(() => ButtonRecallVisibility);
            }
        }
        public static bool ButtonDeleteVisibility
        {
            get { return _ButtonDeleteVisibility; }

            set
            {
                _ButtonDeleteVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonDeleteVisibility);
            }
        }

        /// <summary>
        /// The filter-control visibilities are per-instance and written on one line each. The
        /// setter stores the value and raises PropertyChanged.
        /// </summary>
        public string BuySellVisibility
        {
            get { return _BuySellVisibility; }
            set { _BuySellVisibility = value; NotifyPropertyChanged(() => BuySellVisibility); }
        }
        public string DealerNameVisibility
        {
            get { return _DealerNameVisibility; }
            set { _DealerNameVisibility = value; NotifyPropertyChanged(() => DealerNameVisibility); }
        }
        public string SearchButtonVisibility
        {
            get { return _SearchButtonVisibility; }
            set { _SearchButtonVisibility = value; NotifyPropertyChanged(() => SearchButtonVisibility); }
        }
        public string ScripIDVisibility
        {
            get { return _ScripIDVisibility; }
            set { _ScripIDVisibility = value; NotifyPropertyChanged(() => ScripIDVisibility); }
        }
        public string AccountVisibility
        {
            get { return _AccountVisibility; }
            set { _AccountVisibility = value; NotifyPropertyChanged(() => AccountVisibility); }
        }
        public string ParentIDVisibility
        {
            get { return _ParentIDVisibility; }
            set { _ParentIDVisibility = value; NotifyPropertyChanged(() => ParentIDVisibility); }
        }

        public static string ButtonModifyVisibility
        {
            get { return _ButtonModifyVisibility; }

            set
            {
                _ButtonModifyVisibility = value;
                NotifyStaticPropertyChanged(() => ButtonModifyVisibility);
            }
        }

        public static bool ButtonModifyValue
        {
            get { return _ButtonModifyValue; }

            set
            {
                _ButtonModifyValue = value;
                NotifyStaticPropertyChanged(() => ButtonModifyValue);
            }
        }

        /// <summary>
        /// Replacing the collection notifies bindings. Changes to its integers are reported by
        /// ObservableCollection itself.
        /// </summary>
        public ObservableCollection<int> SplitListForFileWriteSFTP
        {
            get { return _SplitListForFileWriteSFTP; }
            set
            {
                _SplitListForFileWriteSFTP = value;
                NotifyPropertyChanged(() => SplitListForFileWriteSFTP);
            }
        }

        /// <summary>
        /// The NSE and BSE market figures from here to SplitMKTVOLNSE are strings. Any number
        /// formatting happens before assignment, and the setters only store and notify.
        /// </summary>
        private string _SplitLTPNSE;
        public string SplitLTPNSE
        {
            get { return _SplitLTPNSE; }
            set
            {
                _SplitLTPNSE = value;
                NotifyPropertyChanged(() => SplitLTPNSE);
            }
        }

        private string _SplitLTPBSE;
        public string SplitLTPBSE
        {
            get { return _SplitLTPBSE; }
            set
            {
                _SplitLTPBSE = value;
                NotifyPropertyChanged(() => SplitLTPBSE);
            }
        }

        private string _SplitVWAPBSE;
        public string SplitVWAPBSE
        {
            get { return _SplitVWAPBSE; }
            set
            {
                _SplitVWAPBSE = value;
                NotifyPropertyChanged(() => SplitVWAPBSE);
            }
        }

        private string _SplitVWAPNSE;
        public string SplitVWAPNSE
        {
            get { return _SplitVWAPNSE; }
            set
            {
                _SplitVWAPNSE = value;
                NotifyPropertyChanged(() => SplitVWAPNSE);
            }
        }

        private string _SplitMKTVOLBSE;
        public string SplitMKTVOLBSE
        {
            get { return _SplitMKTVOLBSE; }
            set
            {
                _SplitMKTVOLBSE = value;
                NotifyPropertyChanged(() => SplitMKTVOLBSE);
            }
        }

        private string _SplitMKTVOLNSE;
        public string SplitMKTVOLNSE
        {
            get { return _SplitMKTVOLNSE; }
            set
            {
                _SplitMKTVOLNSE = value;
                NotifyPropertyChanged(() => SplitMKTVOLNSE);
            }
        }

        /// <summary>
        /// Per-instance integer collection that is replaced as a whole through this notifying
        /// setter.
        /// </summary>
        private ObservableCollection<int> _MemberListForFileWriteSFTP;
        public ObservableCollection<int> MemberListForFileWriteSFTP
        {
            get { return _MemberListForFileWriteSFTP; }
            set
            {
                _MemberListForFileWriteSFTP = value;
                NotifyPropertyChanged(() => MemberListForFileWriteSFTP);
            }
        }

        /// <summary>
        /// Plain notifying flag. Setting it only stores the value and raises PropertyChanged.
        /// </summary>
        private bool _IsParentBatchHeaderWritten;
        public bool IsParentBatchHeaderWritten
        {
            get { return _IsParentBatchHeaderWritten; }
            set
            {
                _IsParentBatchHeaderWritten = value;
                NotifyPropertyChanged(() => IsParentBatchHeaderWritten);
            }
        }

        /// <summary>
        /// The value properties from here to RemainingValueTextBox are plain notifying strings.
        /// Whatever fills them must format the numbers as text first.
        /// </summary>
        private string _TotalValueTextBox;
        public string TotalValueTextBox
        {
            get
            {
                return _TotalValueTextBox;
            }
            set
            {
                _TotalValueTextBox = value;
                NotifyPropertyChanged(() => TotalValueTextBox);
            }
        }

        private string _totalParentValueTextBox;
        public string TotalParentValueTextBox
        {
            get
            {
                return _totalParentValueTextBox;
            }
            set
            {
                _totalParentValueTextBox = value;
                NotifyPropertyChanged(() => TotalParentValueTextBox);
            }
        }

        private string _allocatedValueTextBox;
        public string AllocatedValueTextBox
        {
            get
            {
                return _allocatedValueTextBox;
            }
            set
            {
                _allocatedValueTextBox = value;
                NotifyPropertyChanged(() => AllocatedValueTextBox);
            }
        }

        private string _RemainingValueTextBox;
        public string RemainingValueTextBox
        {
            get
            {
                return _RemainingValueTextBox;
            }
            set
            {
                _RemainingValueTextBox = value;
                NotifyPropertyChanged(() => RemainingValueTextBox);
            }
        }

        /// <summary>
        /// Wires the bulk-split button to Bulkchange, ignoring the command parameter.
        /// </summary>
        RelayCommand _ButtonSplitBulk;
        public RelayCommand ButtonSplitBulk
        {
            get
            {
                return _ButtonSplitBulk ??
                  (_ButtonSplitBulk = new RelayCommand(e => Bulkchange()));
            }
        }


        RelayCommand _ChatwindowCommand;
        public RelayCommand ChatwindowCommand
        {
            get
            {
                // The selection is read when the command executes, not when it is created. With no
                // split row selected, OpenChatWindow receives 0, otherwise it receives the
                // selected row's SplitInstructionID.
                return _ChatwindowCommand ??
                  (_ChatwindowCommand = new RelayCommand(e => OpenChatWindow(SelectedSplitInstruction != null ? SelectedSplitInstruction.SplitInstructionID : 0)));
            }
        }
        RelayCommand _SelectionChangedParentInstructions;
        public RelayCommand SelectionChangedParentInstructions
        {
            get
            {
                // Bound to parent-grid selection changes, so the totals are recalculated by
                // UpdateTotalValue each time the selection changes.
                return _SelectionChangedParentInstructions ??
                  (_SelectionChangedParentInstructions = new RelayCommand(e => UpdateTotalValue()));
            }
        }

        RelayCommand _AllocationReportForParentBatch;
        public RelayCommand AllocationReportForParentBatch
        {
            get
            {
                // Always passes false to FourPMCreateAllocationReportForParentBatch.
                return _AllocationReportForParentBatch ??
                  (_AllocationReportForParentBatch = new RelayCommand(e => FourPMCreateAllocationReportForParentBatch(false)));
            }
        }

        RelayCommand _ExecutionReportForParentBatch;
        public RelayCommand ExecutionReportForParentBatch
        {
            get
            {
                // Always passes the fixed argument 2 to FourPMCreateFileForParentInstBatch.
                return _ExecutionReportForParentBatch ??
                  (_ExecutionReportForParentBatch = new RelayCommand(e => FourPMCreateFileForParentInstBatch(2)));
            }
        }

        RelayCommand _SFTPCommand;
        public RelayCommand SFTPCommand
        {
            get
            {
                // Ignores its parameter and calls SFTPCommandClick.
                return _SFTPCommand ??
                  (_SFTPCommand = new RelayCommand(e => SFTPCommandClick()));

            }
        }
        RelayCommand _Allocation;
        public RelayCommand Allocation
        {
            get
            {
                // Ignores its parameter and calls AllocationClick.
                return _Allocation ??
                  (_Allocation = new RelayCommand(e => AllocationClick()));

            }
        }

        RelayCommand _myLocationChanged;
        public RelayCommand myLocationChanged
        {
            get
            {
                // Forwards the command parameter unchanged to CommonFunctions.SetWindowsLocation.
                return _myLocationChanged ??
                  (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }
        RelayCommand _ExportExcelParent;
        public RelayCommand ExportExcelParent
        {
            get
            {
                // Exports the parent grid, while ExportExcelSplit below exports the split grid.
                return _ExportExcelParent ??
                  (_ExportExcelParent = new RelayCommand(e => ExportToExcelParentInstruction()));
            }
        }

        RelayCommand _ExportExcelSplit;
        public RelayCommand ExportExcelSplit
        {
            get
            {
                return _ExportExcelSplit ??
                  (_ExportExcelSplit = new RelayCommand(e => ExportToExcelSplitInstruction()));
            }
        }

        RelayCommand _QuickSplit;
        public RelayCommand QuickSplit
        {
            get
            {
                // Despite its name, this command reads a batch instruction file. The separate
                // QuickSplitParentInstructionCommand is the one that calls
                // QuickSplitParentInstruction.
                return _QuickSplit ??
                  (_QuickSplit = new RelayCommand(e => ReadBatchInstructionFile()));

            }
        }
        private int _institutionInstructionCount;

        /// <summary>
        /// Plain notifying count. Setting it only stores the number and raises PropertyChanged.
        /// </summary>
        public int InstitutionInstructionCount
        {
            get { return _institutionInstructionCount; }
            set
            {
                _institutionInstructionCount = value;
                NotifyPropertyChanged(() => InstitutionInstructionCount);
            }
        }

        private string _title;
        /// <summary>
        /// Sets and gets the Title property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                _title = value;
                NotifyPropertyChanged(() => Title);
            }
        }
        RelayCommand _closeWindowOnEscCommand;

        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                // Built once like the other commands. It calls CloseWindowOnEsc whenever the bound
                // key gesture or control executes it.
                return _closeWindowOnEscCommand ??
                    (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));
            }
        }
        /// <summary>
        /// Starts as an empty list, so it is never null before first use.
        /// </summary>
        List<BrokerEmpanelmentModel> _ViewSuccessCollection = new List<BrokerEmpanelmentModel>();

        /// <summary>
        /// Command of Recall Split Instruction
        /// </summary>
        RelayCommand _RecallCommand;
        public RelayCommand RecallCommand
        {
            get
            {
                return _RecallCommand ??
                  (_RecallCommand = new RelayCommand(e => RecallSplitInstruction()));
            }
        }
        /// <summary>
        /// Static and public, so one delegate receives recalled split instructions for all
        /// instances, and assigning it with = replaces any earlier handler.
        /// </summary>
        public static Action<MainInstructionModel> OnRecallSplit;


        RelayCommand _AddCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // Ignores its parameter and calls AddButton.
                return _AddCommand ??
                  (_AddCommand = new RelayCommand(e => AddButton()));
            }
        }
        RelayCommand _ParentInfoCommand;
        public RelayCommand ParentInfoCommand
        {
            get
            {
                // The parent and split info commands each call their own details method,
                // ParentInfoDetails and SplitInfoDetails, with no arguments.
                return _ParentInfoCommand ??
                  (_ParentInfoCommand = new RelayCommand(e => ParentInfoDetails()));
            }
        }
        RelayCommand _SplitInfoCommand;
        public RelayCommand SplitInfoCommand
        {
            get
            {
                return _SplitInfoCommand ??
                  (_SplitInfoCommand = new RelayCommand(e => SplitInfoDetails()));
            }
        }


        RelayCommand _splitParentInstructionCommand;
        public RelayCommand SplitParentInstructionCommand
        {
            get
            {
                // Runs the regular split of a parent instruction, as distinct from
                // QuickSplitParentInstructionCommand below.
                return _splitParentInstructionCommand ??
                  (_splitParentInstructionCommand = new RelayCommand(e => SplitParentInstruction()));
            }
        }

        RelayCommand _quickSplitParentInstructionCommand;
        public RelayCommand QuickSplitParentInstructionCommand
        {
            get
            {
                return _quickSplitParentInstructionCommand ??
                  (_quickSplitParentInstructionCommand = new RelayCommand(e => QuickSplitParentInstruction()));
            }
        }

        RelayCommand _modifyParentInstructionCommand;
        public RelayCommand ModifyParentInstructionCommand
        {
            get
            {
                return _modifyParentInstructionCommand ??
                  (_modifyParentInstructionCommand = new RelayCommand(e => ModifyParentInstruction()));
            }
        }

        RelayCommand _ClearFilter;
        public RelayCommand ClearFilter
        {
            get
            {
                // Clearing the filters goes through ModifyClearFilter.
                return _ClearFilter ??
                    (_ClearFilter = new RelayCommand(e => ModifyClearFilter()));
            }
        }

        RelayCommand _deleteParentInstructionCommand;
        public RelayCommand DeleteParentInstructionCommand
        {
            get
            {
                // Parent deletion goes through DeleteParentInstruction. Split deletion further
                // down uses its own command and method.
                return _deleteParentInstructionCommand ??
                  (_deleteParentInstructionCommand = new RelayCommand(e => DeleteParentInstruction()));
            }
        }

        RelayCommand _modifySplitInstructionCommand;
        public RelayCommand ModifySplitInstructionCommand
        {
            get
            {
                // Split-level modify is separate from ModifyParentInstructionCommand above.
                return _modifySplitInstructionCommand ??
                  (_modifySplitInstructionCommand = new RelayCommand(e => ModifySplitInstruction()));
            }
        }

        RelayCommand _deleteSplitInstructionCommand;
        public RelayCommand DeleteSplitInstructionCommand
        {
            get
            {
                return _deleteSplitInstructionCommand ??
                  (_deleteSplitInstructionCommand = new RelayCommand(e => DeleteSplitInstruction()));
            }
        }

        RelayCommand _CloneParent;
        public RelayCommand CloneParent
        {
            get
            {
                // Ignores its parameter and calls CloneParentInstruction.
                return _CloneParent ??
                  (_CloneParent = new RelayCommand(e => CloneParentInstruction()));
            }
        }
    }

}
