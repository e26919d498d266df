/*
 * Builds and runs a report window of split instructions. It copies entries from the main window's
 * shared instruction memory into an observable list, skipping rejected, recalled and deleted ones,
 * and fills in member, trader and fund-manager display fields. The list reaches the grid through a
 * ListCollectionView so the user can add and remove grouping levels, and Refresh reloads the list
 * in place and reapplies the remembered groups. Two exports write CSV files: one from the model
 * fields and one from the cells the grid currently shows. Column profiles keep the visible grid
 * columns, their order and their width in SQLite tables. The static ProfileNm records the profile
 * last applied, so the save command knows whether to create a new named profile or overwrite an
 * existing one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.Profiling;
using CommonFrontEnd.View.Settings;
using CommonFrontEnd.ViewModel.Profiling;
using System.Collections.ObjectModel;
using System.Data.SQLite;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Used as one shared instance through GetInstance. The constructor loads data and applies a
    /// column profile at once. That profile step reads the grid from the open
    /// InstructionReportView, and if no such window is open the lookup fails inside a try block and
    /// is only logged.
    /// </summary>
    public class InstructionReportViewModel : BaseViewModel
    {
        #region Variable Declaration

        /// <summary>
        /// Backing field of the lazily created instance. It is public and static, so other code can
        /// also read or replace it directly.
        /// </summary>
        public static InstructionReportViewModel _getinstance = null;
        /// <summary>
        /// Owner given to the profile-name dialog when a new profile is saved.
        /// </summary>
        private static InstructionReportView mWindow = null;
        /// <summary>
        /// Cached report window, looked up among the open application windows in Initialize and
        /// again on Esc. It is null when the view model is created before the window is open.
        /// </summary>
        InstructionReportView instructionReportView = null;
        /// <summary>
        /// Grouping view over SplitInstructionList. Because it wraps that collection object, the
        /// list is cleared and refilled in place on refresh rather than replaced, so this view
        /// keeps tracking it.
        /// </summary>
        ListCollectionView listCollectionView = null;

        private ObservableCollection<MainInstructionModel> _splitInstructionList;
        /// <summary>
        /// Display descriptions of the active grouping levels, in the order they were added.
        /// RemoveGroup and Refresh map these strings back to enum values.
        /// </summary>
        private ObservableCollection<String> _groupList;
        /// <summary>
        /// Grid row index captured when the grouping column selection changes.
        /// </summary>
        public int dgIndex = 0;
        private EnumListItemCollection<ParentSplitGroupingColumns> _groupingColumnList = new EnumListItemCollection<ParentSplitGroupingColumns>();
        private ParentSplitGroupingColumns _selectedColumnName;
        private ObservableCollection<String> _AddSubMenuProfile;

        RelayCommand _myLocationChanged;
        RelayCommand _closeWindowOnEscCommand;
        private RelayCommand _groupCommand;
        private RelayCommand<string> _removeGroupCommand;
        RelayCommand _refreshCommand;
        string _title;
        private RelayCommand _AddMenuColProfile;
        private RelayCommand _Open_Col_Profile;
        private RelayCommand _OnClickOfSaveColProfile;
        private RelayCommand _OnClickOfProfile;
        public static DataAccessLayer oDataAccessLayer;
        public static DataAccessLayer oDataAccessLayer1;

        public static SQLiteDataReader oSQLiteDataReader = null;
        public static SQLiteDataReader obSQLiteDataReader = null;
        /// <summary>
        /// Name of the column profile last applied to the grid: "DEFAULT" for the master column
        /// list, "USERDEFAULT" for the user's default profile, or a user profile name.
        /// GetProfileForWindow sets it, and the save command reads it to choose its branch.
        /// </summary>
        public static string ProfileNm = string.Empty;
        private RelayCommand _ExportExcel;
        private RelayCommand _ExportCustomExcel;
        public static string SelectedProfilename;
        /// <summary>
        /// Static hook. The constructor subscribes SetColumnProfiling to it, so invoking it
        /// reapplies the current default profile to the grid.
        /// </summary>
        public static Action LoadColumnProfiling;
        /// <summary>
        /// Screen name used as the key for this grid in both the master column list and the user
        /// profile table.
        /// </summary>
        private const string _columnProfiling = "Instruction Report View";
        #endregion

        #region Command Properties

        public EnumListItemCollection<ParentSplitGroupingColumns> GroupingColumnList
        {
            get
            {
                return _groupingColumnList;
            }
        }
        #endregion

        #region Public Property

        /// <summary>
        /// Creates the instance on first access and returns that same object afterwards. Creation
        /// runs the constructor, which loads the data and applies the column profile.
        /// </summary>
        public static InstructionReportViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new InstructionReportViewModel();
                }
                return _getinstance;
            }
        }

        public ObservableCollection<MainInstructionModel> SplitInstructionList
        {
            get
            {
                return _splitInstructionList;
            }
            set
            {
                _splitInstructionList = value;
                NotifyPropertyChanged("SplitInstructionList");
            }
        }

        public ObservableCollection<String> GroupList
        {
            get
            {
                return _groupList;
            }
            set
            {
                _groupList = value;
                NotifyPropertyChanged("GroupList");
            }
        }

        public ParentSplitGroupingColumns SelectedColumnName
        {
            get
            {
                return _selectedColumnName;
            }
            // Besides storing the new grouping column, the setter copies the grid's currently
            // selected row index into dgIndex whenever the view is known.
            set
            {
                _selectedColumnName = value;
                if (instructionReportView != null)
                {
                    dgIndex = instructionReportView.DataGridInstructionReport.SelectedIndex;
                }
                NotifyPropertyChanged("SelectedColumnName");
            }
        }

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
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }
        #endregion

        #region Button Commands

        public RelayCommand myLocationChanged
        {
            get
            {
                return _myLocationChanged ??
                    (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }

        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));
            }
        }

        public RelayCommand GroupCommand
        {
            get
            {
                return _groupCommand ??
                    (_groupCommand = new RelayCommand(obj => Group()));
            }
        }

        /// <summary>
        /// Takes a group's display description as its parameter, the same string that is stored in
        /// GroupList.
        /// </summary>
        public RelayCommand<string> RemoveGroupCommand
        {
            get
            {
                return _removeGroupCommand ??
                    (_removeGroupCommand = new RelayCommand<string>(RemoveGroup));
            }
        }

        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ??
                    (_refreshCommand = new RelayCommand(obj => Refresh()));
            }
        }
        public RelayCommand AddMenuColProfile
        {
            get
            {
                return _AddMenuColProfile ??
                    (_AddMenuColProfile = new RelayCommand(e => Load_Column_Profile()));
            }
        }
        public RelayCommand Open_Col_Profile
        {
            get
            {
                return _Open_Col_Profile ??
                    (_Open_Col_Profile = new RelayCommand(e => Open_Column_Profile()));
            }
        }
        public RelayCommand OnClickOfSaveColProfile
        {
            get
            {
                return _OnClickOfSaveColProfile ??
                    (_OnClickOfSaveColProfile = new RelayCommand(e => OnClickOfSaveColumnProfileSelection()));
            }
        }
        /// <summary>
        /// The parameter is the routed event arguments of the clicked submenu item.
        /// OnSubmenuSelection reads the profile name from that item's header.
        /// </summary>
        public RelayCommand OnClickOfProfile
        {
            get
            {
                return _OnClickOfProfile ??
                    (_OnClickOfProfile = new RelayCommand(e => OnSubmenuSelection(e)));
            }
        }
        public RelayCommand ExportExcel
        {
            get
            {
                return _ExportExcel ?? (_ExportExcel = new RelayCommand(e => ExecuteMyCommand()));
            }
        }

        public RelayCommand ExportCustomExcel
        {
            get
            {
                return _ExportCustomExcel ?? (_ExportCustomExcel = new RelayCommand(e => ExecuteMyCustomCommand()));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Loads the data, applies the current default column profile, and then subscribes
        /// SetColumnProfiling to the static hook so later invocations reapply it. Each construction
        /// adds one more subscription to the hook.
        /// </summary>
        public InstructionReportViewModel()
        {
            Initialize();
            SetColumnProfiling();
            LoadColumnProfiling += SetColumnProfiling;
        }
        #endregion

        #region Public Declaration

        private void Initialize()
        {
            // Finds the report window if it is already open. When it is not, the grid key events
            // below are not wired up.
            instructionReportView = Application.Current.Windows.OfType<InstructionReportView>().FirstOrDefault();
            GroupList = new ObservableCollection<string>();
            SplitInstructionList = new ObservableCollection<MainInstructionModel>();
            LoadSplitInstructionList();
            // The title carries the row count; for example, 12 loaded instructions give
            // "Instruction Report - Count: 12". Refresh recomputes it the same way.
            Title = "Instruction Report";
            if (SplitInstructionList != null)
            {
                listCollectionView = new ListCollectionView(SplitInstructionList);
                Title = "Instruction Report - Count: " + SplitInstructionList.Count.ToString();
            }
            if (instructionReportView != null)
                CommonFunctions.SubscribeDatagridKeyEvents(instructionReportView.DataGridInstructionReport, instructionReportView.ButtonRefresh, instructionReportView.ComboBoxColumnName);
        }

        /// <summary>
        /// Appends to SplitInstructionList without clearing it, so a caller must clear the list
        /// first, as Refresh does. Assigning properties of a foreach variable requires
        /// MainInstructionModel to be a reference type, so the display fields are written onto the
        /// same objects held in shared memory.
        /// </summary>
        private void LoadSplitInstructionList()
        {
            if (MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.Any())
            {
                foreach (MainInstructionModel splitInstruction in MainWindowVM.GetInstance.SplitInstructionMemory.Values)
                {
                    // Five statuses are left out of the report. The comparison is exact and
                    // case-sensitive, so any other text, including a different spelling, passes
                    // into the list.
                    if (splitInstruction.NewInstructionStatusDescription != "Rejected-Not Executed"
                        && splitInstruction.NewInstructionStatusDescription != "Rejected-Partially Executed"
                        && splitInstruction.NewInstructionStatusDescription != "Recalled-Not Executed"
                        && splitInstruction.NewInstructionStatusDescription != "Auto Recalled-Not Executed"
                        && splitInstruction.NewInstructionStatusDescription != "Deleted")
                    {
                        // A trader id of -1 gets member-level display values. The member name
                        // comes from the first trader record whose UserMemberId equals the member
                        // id, and the broker-trader text is the member id alone. If no such trader
                        // exists, both fields keep whatever values they already had.
                        if (splitInstruction.TraderID == -1)
                        {
                            var varTrader = MainWindowVM.GetInstance.TraderMemory.Values.Where(x => x.UserMemberId == splitInstruction.MemberID).FirstOrDefault();
                            if (varTrader != null)
                            {
                                splitInstruction.MemberName = varTrader.InstituteName;
                                splitInstruction.MemberTrader = Convert.ToString(splitInstruction.MemberID);
                            }
                        }

                        else
                        {
                            // Otherwise member and trader are joined with a dash; for example,
                            // member 5 and trader 12 give "5-12".
                            splitInstruction.MemberTrader = splitInstruction.MemberID.ToString() + '-' + splitInstruction.TraderID.ToString();
                        }
                        // The dealer lookup key combines institution member and fund manager; for
                        // example, InstMember 12 and FundManagerId 345 give 12 * 10000 + 345 =
                        // 120345. Distinct pairs give distinct keys only while the fund manager id
                        // stays between 0 and 9999. Products beyond the int range wrap in the
                        // default unchecked context.
                        int Key = splitInstruction.InstMember * 10000 + splitInstruction.FundManagerId;

                        // A fund manager id of -1, or no dealer under the key, both give an empty
                        // name.
                        splitInstruction.FundManagerName = splitInstruction.FundManagerId == -1 ? "" : MainWindowVM.GetInstance.DealerMemory.ContainsKey(Key) ? MainWindowVM.GetInstance.DealerMemory[Key].DealerName : "";
                        splitInstruction.Value = CommonFunctions.GetValueInWords(Convert.ToInt64(splitInstruction.SplitQuantity), Convert.ToDecimal(splitInstruction.ConditionPrice));
                        SplitInstructionList.Add(splitInstruction);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the window position, then re-enables, focuses and activates the owner. It removes
        /// the window from the shared window registry and hides it rather than closing it, so the
        /// same view instance stays available to be shown again.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            instructionReportView = Application.Current.Windows.OfType<InstructionReportView>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(instructionReportView);
            if (instructionReportView.Owner != null)
            {
                instructionReportView.Owner.IsEnabled = true;
                instructionReportView.Owner.Focus();
                instructionReportView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(instructionReportView?.Name);
            instructionReportView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        #region Grouping Methods

        /// <summary>
        /// Adds the selected column as a new grouping level unless its description is already in
        /// GroupList, in which case a warning names the column. With an empty instruction list the
        /// user is told to refresh instead.
        /// </summary>
        private void Group()
        {
            if (SplitInstructionList != null && SplitInstructionList.Any())
            {
                if (listCollectionView != null && GroupList != null && !string.IsNullOrWhiteSpace(SelectedColumnName.ToString()))
                {
                    if (!GroupList.Any(x => x == SelectedColumnName.GetEnumDescription()))
                    {
                        ProcessGrouping(SelectedColumnName);

                    }
                    else if (GroupList.Any(x => x == SelectedColumnName.GetEnumDescription()))
                    {
                        string SelectedColumnName = GetSelectedColumnNameDescription(this.SelectedColumnName);
                        MessageBox.Show("Report is already generated for " + SelectedColumnName + ".", "Warning Message");
                    }
                }
            }
            else
            {
                MessageBox.Show("No instruction is present to generate report, please click on refresh to load the instructions.");
            }
        }

        /// <summary>
        /// GroupList gets the display description, while the grouping itself uses the enum member
        /// name as the property path. So each ParentSplitGroupingColumns name must match a property
        /// of MainInstructionModel. Each call appends a level, so groups nest in the order added,
        /// and reassigning ItemsSource makes the grid show the grouped view.
        /// </summary>
        private void ProcessGrouping(ParentSplitGroupingColumns processSelectedColumnName)
        {
            string SelectedColumnName = string.Empty;
            SelectedColumnName = GetSelectedColumnNameDescription(processSelectedColumnName);
            GroupList.Add(SelectedColumnName);
            listCollectionView.GroupDescriptions.Add(new PropertyGroupDescription(processSelectedColumnName.ToString()));
            instructionReportView.DataGridInstructionReport.ItemsSource = listCollectionView;
        }

        /// <summary>
        /// Returns the description for the six listed columns. Any other enum value yields an empty
        /// string.
        /// </summary>
        private string GetSelectedColumnNameDescription(ParentSplitGroupingColumns processSelectedColumnName)
        {
            string SelectedColumnName = string.Empty;
            switch (processSelectedColumnName)
            {
                case ParentSplitGroupingColumns.ScripID:
                    SelectedColumnName = ParentSplitGroupingColumns.ScripID.GetEnumDescription();
                    break;
                case ParentSplitGroupingColumns.BuyOrSell:
                    SelectedColumnName = ParentSplitGroupingColumns.BuyOrSell.GetEnumDescription();
                    break;
                case ParentSplitGroupingColumns.Scheme:
                    SelectedColumnName = ParentSplitGroupingColumns.Scheme.GetEnumDescription();
                    break;
                case ParentSplitGroupingColumns.MemberName:
                    SelectedColumnName = ParentSplitGroupingColumns.MemberName.GetEnumDescription();
                    break;
                case ParentSplitGroupingColumns.OnBehalfDealer:
                    SelectedColumnName = ParentSplitGroupingColumns.OnBehalfDealer.GetEnumDescription();
                    break;
                case ParentSplitGroupingColumns.NewInstructionStatusDescription:
                    SelectedColumnName = ParentSplitGroupingColumns.NewInstructionStatusDescription.GetEnumDescription();
                    break;
            }

            return SelectedColumnName;
        }

        /// <summary>
        /// Removes the description from GroupList first, then maps it back to an enum name to find
        /// the matching group description in the view. A description that matches none of the six
        /// columns is only removed from GroupList, and the view is left as it was.
        /// </summary>
        private void RemoveGroup(string groupName)
        {
            if (GroupList != null && GroupList.Any())
            {
                GroupList.Remove(groupName.ToString());
            }
            PropertyGroupDescription propertyGroupDescription = null;
            if (groupName == ParentSplitGroupingColumns.ScripID.GetEnumDescription())
            {
                propertyGroupDescription = listCollectionView.GroupDescriptions.OfType<PropertyGroupDescription>().FirstOrDefault(x => x.PropertyName == ParentSplitGroupingColumns.ScripID.ToString());

            }
            else if (groupName == ParentSplitGroupingColumns.BuyOrSell.GetEnumDescription())
            {
                propertyGroupDescription = listCollectionView.GroupDescriptions.OfType<PropertyGroupDescription>().FirstOrDefault(x => x.PropertyName == ParentSplitGroupingColumns.BuyOrSell.ToString());

            }
            else if (groupName == ParentSplitGroupingColumns.Scheme.GetEnumDescription())
            {
                propertyGroupDescription = listCollectionView.GroupDescriptions.OfType<PropertyGroupDescription>().FirstOrDefault(x => x.PropertyName == ParentSplitGroupingColumns.Scheme.ToString());
            }
            else if (groupName == ParentSplitGroupingColumns.MemberName.GetEnumDescription())
            {
                propertyGroupDescription = listCollectionView.GroupDescriptions.OfType<PropertyGroupDescription>().FirstOrDefault(x => x.PropertyName == ParentSplitGroupingColumns.MemberName.ToString());
            }
            else if (groupName == ParentSplitGroupingColumns.OnBehalfDealer.GetEnumDescription())
            {
                propertyGroupDescription = listCollectionView.GroupDescriptions.OfType<PropertyGroupDescription>().FirstOrDefault(x => x.PropertyName == ParentSplitGroupingColumns.OnBehalfDealer.ToString());
            }
            else if (groupName == ParentSplitGroupingColumns.NewInstructionStatusDescription.GetEnumDescription())
            {
                propertyGroupDescription = listCollectionView.GroupDescriptions.OfType<PropertyGroupDescription>().FirstOrDefault(x => x.PropertyName == ParentSplitGroupingColumns.NewInstructionStatusDescription.ToString());
            }

            // The grid is rebound only when a matching grouping level was found and removed. The
            // remaining levels keep their order.
            if (propertyGroupDescription != null)
            {
                listCollectionView.GroupDescriptions.Remove(propertyGroupDescription);
                instructionReportView.DataGridInstructionReport.ItemsSource = listCollectionView;
            }
        }


        #endregion

        /// <summary>
        /// Reloads while keeping the grouping. The active group names are copied, GroupList and the
        /// instruction list are emptied, and the list is refilled from shared memory. The copied
        /// names are then replayed through ProcessGrouping, which adds them back to GroupList in
        /// their old order.
        /// </summary>
        private void Refresh()
        {
            List<string> listOfGroupList = new List<string>();

            foreach (string groupList in GroupList)  //This for each will store the existing grouping lists so that once the 
                listOfGroupList.Add(groupList);      // page is refreshed the groups will remain same

            GroupList.Clear();
            SplitInstructionList.Clear();
            LoadSplitInstructionList();
            Title = "Instruction Report - Count: " + SplitInstructionList.Count.ToString();

            // Old group descriptions are dropped before the replay so that levels are not added a
            // second time. This happens only when the reloaded list has rows and the view exists.
            if (SplitInstructionList != null && SplitInstructionList.Any() && listCollectionView != null)
            {
                listCollectionView.GroupDescriptions.Clear();

            }

            if (listOfGroupList != null && listOfGroupList.Any())   //If the above stored list were NOT null -- then the below grouping will be done as per earlier grouping
            {
                foreach (string groupList in listOfGroupList)
                {
                    // Each saved description is mapped back to its enum value; a string matching
                    // none of the six is skipped.
                    if (groupList == ParentSplitGroupingColumns.ScripID.GetEnumDescription())
                    {
                        ProcessGrouping(ParentSplitGroupingColumns.ScripID);
                    }
                    else if (groupList == ParentSplitGroupingColumns.BuyOrSell.GetEnumDescription())
                    {
                        ProcessGrouping(ParentSplitGroupingColumns.BuyOrSell);
                    }
                    else if (groupList == ParentSplitGroupingColumns.Scheme.GetEnumDescription())
                    {
                        ProcessGrouping(ParentSplitGroupingColumns.Scheme);
                    }
                    else if (groupList == ParentSplitGroupingColumns.MemberName.GetEnumDescription())
                    {
                        ProcessGrouping(ParentSplitGroupingColumns.MemberName);
                    }
                    else if (groupList == ParentSplitGroupingColumns.OnBehalfDealer.GetEnumDescription())
                    {
                        ProcessGrouping(ParentSplitGroupingColumns.OnBehalfDealer);
                    }
                    else if (groupList == ParentSplitGroupingColumns.NewInstructionStatusDescription.GetEnumDescription())
                    {
                        ProcessGrouping(ParentSplitGroupingColumns.NewInstructionStatusDescription);
                    }
                }
            }
        }
        /// <summary>
        /// Opens a save dialog in a User folder under the current working directory, creating the
        /// folder if needed, and writes the model-based report when the user confirms.
        /// </summary>
        private void ExecuteMyCommand()
        {
            // The trailing separator makes GetDirectoryName return the User folder itself. For
            // example, with current directory D:\Work, the combined path D:\Work\User/ normalizes
            // to D:\Work\User\, and its directory name is D:\Work\User.
            string InitialPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "User/"))));
            if (!Directory.Exists(InitialPath)) Directory.CreateDirectory(InitialPath);
            Microsoft.Win32.SaveFileDialog ofd = new Microsoft.Win32.SaveFileDialog
            {

                InitialDirectory = InitialPath,
                DefaultExt = ".csv",
                Filter = "CSV Files (.csv)|*.csv",
            };

            var result = ofd.ShowDialog();
            // ShowDialog returns a nullable bool, so the report is saved only when the dialog
            // returns true; cancelling gives false.
            if (result == true)
            {
                SaveInstructionReport(ofd.FileName, false);
            }
        }
        /// <summary>
        /// Writes one header line and one line per item of SplitInstructionList, in list order,
        /// straight from the model fields regardless of grid visibility or grouping. The file is
        /// overwritten as UTF-8, and passing Log as true suppresses the confirmation box. Only
        /// IOException is caught and shown; any other exception leaves the method after the finally
        /// block has flushed and closed the writer.
        /// </summary>
        private void SaveInstructionReport(string FileName, bool Log)
        {
            StreamWriter oExcel = null;
            try
            {
                oExcel = new StreamWriter(FileName, false, System.Text.Encoding.UTF8);
                // The header has 31 columns, and every row written below must supply its cells in
                // the same order.
                oExcel.Write("Broker Name , B/S , Scheme , Scrip ID , ParentID , SplitInst ID , Split Qty , Traded Qty , "
                    + "Avg Price ,  Price  , Price Condition , Status , Broker Remarks , "
                    + "Last Updated , Deleted Qty , Inst. Type , Retention , Disc. Qty % , Start Time, End Time , "
                    + "Duration , Interval , Volume , Broker-Trader ID , "
                    + "Scrip Code , On Behalf Dealer,ISIN,Dealer ID,Fund manager ID,"
                    + "User InstID,Value");
                oExcel.Write(oExcel.NewLine);
                foreach (MainInstructionModel mainInstruction in SplitInstructionList)
                {
                    // The three branches differ only in the Broker-Trader ID and Fund manager ID
                    // cells. With a fund manager, the row gets "member-trader" plus the fund
                    // manager id. With trader -1 and no fund manager, it gets only the member id.
                    // With a trader but no fund manager, it gets "member-trader" and a blank fund
                    // manager cell. Each branch must keep the same column count as the header line above.
                    if (mainInstruction.FundManagerId != -1)
                    {
                        oExcel.Write(mainInstruction.MemberName + "," + mainInstruction.BuyOrSell + "," + mainInstruction.Scheme + "," + mainInstruction.ScripID
                       + "," + mainInstruction.ParentInstructionID.ToString() + "," + mainInstruction.SplitInstructionID.ToString() + "," + mainInstruction.SplitQuantity
                       + "," + mainInstruction.SplitTradedQuantity.ToString() + "," + mainInstruction.AvgPrice.ToString() + "," + mainInstruction.ConditionPrice
                       + "," + mainInstruction.PriceCondition.ToString() + "," + mainInstruction.NewInstructionStatusDescription + ","
                       + mainInstruction.Instruction + "," + mainInstruction.LastUpdated + "," + mainInstruction.DeletedQuantity.ToString() + "," + mainInstruction.InstructionType.ToString()
                       + "," + mainInstruction.Retention.ToString() + "," + mainInstruction.DisclosedQuantity + "," + mainInstruction.StartTime + ","
                       + mainInstruction.EndTime + "," + mainInstruction.Duration + "," + mainInstruction.Interval + "," + mainInstruction.MaxVolume + "," + mainInstruction.MemberID.ToString()
                       + "-" + mainInstruction.TraderID.ToString() + "," + mainInstruction.ScripCode + "," + mainInstruction.OnBehalfDealer + "," + mainInstruction.ISIN
                       + "," + mainInstruction.DealerId.ToString() + "," + mainInstruction.FundManagerId.ToString() + "," + mainInstruction.UserInstId + "," + mainInstruction.Value);
                    }
                    else if (mainInstruction.TraderID == -1)
                    {
                        oExcel.Write(mainInstruction.MemberName + "," + mainInstruction.BuyOrSell + "," + mainInstruction.Scheme + "," + mainInstruction.ScripID
                       + "," + mainInstruction.ParentInstructionID.ToString() + "," + mainInstruction.SplitInstructionID.ToString() + "," + mainInstruction.SplitQuantity
                       + "," + mainInstruction.SplitTradedQuantity.ToString() + "," + mainInstruction.AvgPrice.ToString() + "," + mainInstruction.ConditionPrice
                       + "," + mainInstruction.PriceCondition.ToString() + "," + mainInstruction.NewInstructionStatusDescription + ","
                       + mainInstruction.Instruction + "," + mainInstruction.LastUpdated + "," + mainInstruction.DeletedQuantity.ToString() + "," + mainInstruction.InstructionType.ToString()
                       + "," + mainInstruction.Retention.ToString() + "," + mainInstruction.DisclosedQuantity + "," + mainInstruction.StartTime + ","
                       + mainInstruction.EndTime + "," + mainInstruction.Duration + "," + mainInstruction.Interval + "," + mainInstruction.MaxVolume + "," + mainInstruction.MemberID.ToString()
                       + "," + mainInstruction.ScripCode + "," + mainInstruction.OnBehalfDealer + "," + mainInstruction.ISIN
                       + "," + mainInstruction.DealerId.ToString() + "," + mainInstruction.FundManagerId.ToString() + "," + mainInstruction.UserInstId + "," + mainInstruction.Value);
                    }
                    else
                    {
                        oExcel.Write(mainInstruction.MemberName + "," + mainInstruction.BuyOrSell + "," + mainInstruction.Scheme + "," + mainInstruction.ScripID
                      + "," + mainInstruction.ParentInstructionID.ToString() + "," + mainInstruction.SplitInstructionID.ToString() + "," + mainInstruction.SplitQuantity
                      + "," + mainInstruction.SplitTradedQuantity.ToString() + "," + mainInstruction.AvgPrice.ToString() + "," + mainInstruction.ConditionPrice
                      + "," + mainInstruction.PriceCondition.ToString() + "," + mainInstruction.NewInstructionStatusDescription + ","
                      + mainInstruction.Instruction + "," + mainInstruction.LastUpdated + "," + mainInstruction.DeletedQuantity.ToString() + "," + mainInstruction.InstructionType.ToString()
                      + "," + mainInstruction.Retention.ToString() + "," + mainInstruction.DisclosedQuantity + "," + mainInstruction.StartTime + ","
                      + mainInstruction.EndTime + "," + mainInstruction.Duration + "," + mainInstruction.Interval + "," + mainInstruction.MaxVolume + "," + mainInstruction.MemberID.ToString()
                      + "-" + mainInstruction.TraderID.ToString() + "," + mainInstruction.ScripCode + "," + mainInstruction.OnBehalfDealer + "," + mainInstruction.ISIN
                      + "," + mainInstruction.DealerId.ToString() + ", ," + mainInstruction.UserInstId + "," + mainInstruction.Value);
                    }
                    oExcel.Write(oExcel.NewLine);
                }
                if (!Log) System.Windows.MessageBox.Show("Instruction Report Saved in file :" + FileName.ToString(), "Information",
                MessageBoxButton.OK,System.Windows.MessageBoxImage.Asterisk);
            }
            catch (IOException ex)
            {
                ExceptionUtility.LogError(ex);
                System.Windows.MessageBox.Show(ex.Message, " Error", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally
            {
                if (oExcel != null)
                {
                    oExcel.Flush();
                    oExcel.Close();
                }
            }
        }
        #region ColumnProfiling Methods  
        /// <summary>
        /// Chooses how to save the grid's current column layout based on ProfileNm. With the master
        /// default or no profile applied, it asks for a new name, refuses a name already used for
        /// this screen, inserts the layout under that name, reapplies the default profile and
        /// selects a profile. With USERDEFAULT it overwrites the user's default profile, and with
        /// any other name it overwrites that named profile.
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection()
        {
            if (ProfileNm == "DEFAULT" || ProfileNm == string.Empty)
            {
                System.Windows.MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information",
                MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                // Reuses an open name dialog if there is one, otherwise creates a fixed-size one.
                // Both are shown modally, and an empty name after the dialog closes ends the save
                // without storing anything.
                FileName fileName = Application.Current.Windows.OfType<FileName>().FirstOrDefault();
                if (fileName != null)
                {
                    fileName.Focus();
                    fileName.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    fileName.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                else
                {
                    fileName = new FileName();
                    fileName.ResizeMode = ResizeMode.NoResize;
                    fileName.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    fileName.Activate();
                    fileName.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }

                // Only a name the dialog marked as validated goes on to be saved; otherwise the
                // method ends without writing.
                if (FileNameVM.GetInstance.txtProfileNameValidated)
                {
                    ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfiling);

                    if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        // The duplicate check ignores case, so "Mine" clashes with an existing
                        // "MINE" for this screen.
                        if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => x.FieldName.ToUpper() == FileNameVM.GetInstance.txtProfileName.ToUpper() && x.ScreenName == _columnProfiling))
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            return;
                        }
                    }
                    if (!ColumnProfilingVM.isDeleteChecked)
                    {
                        ColumnProfilingVM.UpdateColumnProfiles();
                    }

                    // The new name is passed to UpdateDefaultProfile before its rows are inserted.
                    // The grid then reapplies the default profile through SetColumnProfiling, and
                    // the profile list is updated before the selected profile is set.
                    ColumnProfilingVM.GetInstance.UpdateDefaultProfile(FileNameVM.GetInstance.txtProfileName, _columnProfiling);

                    InsertIntoDb();
                    SetColumnProfiling();
                    ColumnProfilingVM.UpdateColumnProfiles();

                    string hasDefProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                    // When the default-profile check returns an empty string, the first entry of
                    // the created-profile list becomes the selected profile.
                    if (hasDefProfile.Equals(string.Empty) || hasDefProfile.Equals(null))
                        ColumnProfilingVM.SelectedColProfile = ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    else
                    {
                        ColumnProfilingVM.SelectedColProfile = hasDefProfile;
                    }
                }
            }
            else if (ProfileNm == "USERDEFAULT")
            {
                var hasDefProfileName = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                // An empty name from the default-profile check is reported to the user as a
                // missing default profile, and nothing is saved.
                if (!hasDefProfileName.Equals(string.Empty))
                    SaveColumnProfileInDB(hasDefProfileName);
                else
                {
                    System.Windows.MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information",
                    MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                }
            }
            else
            {
                SaveColumnProfileInDB(ProfileNm);
            }
        }

        /// <summary>
        /// Doubles each single quote so that the value can sit inside a single-quoted SQL literal;
        /// for example, it's becomes it''s. Null stays null and concatenates as an empty string.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Captures the visible grid columns, sorts them by on-screen position, and inserts one
        /// USER_DEFINED_PROFILE row per column under the name typed in the dialog, with member and
        /// trader -1 and the default flag true. Names come from the master list for this screen, so
        /// a grid column with no master entry is not saved.
        /// </summary>
        private void InsertIntoDb()
        {
            DataGrid datagrid = null;
            // Needs the report window to be open. This lookup sits outside the try block, so a
            // missing window throws to the caller.
            datagrid = Application.Current.Windows.OfType<InstructionReportView>().FirstOrDefault().DataGridInstructionReport;
            ObservableCollection<DataGridColumn> datagridColList = datagrid.Columns;
            ObservableCollection<ColumnModel> ColList = new ObservableCollection<ColumnModel>();
            ObservableCollection<ColumnModel> ColList1 = new ObservableCollection<ColumnModel>();

            //fetch all columns from current screen
            int undisplayedColumns = datagrid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();

            for (int i = 0; i < datagrid.Columns.Count; i++)
            {
                if (datagrid.Columns[i].Visibility == Visibility.Visible)
                {
                    ColumnModel ss = new ColumnModel();
                    // SortMemberPath is the column's key. It must equal either the bracketed part
                    // of a master field name or the whole field name.
                    ss.Header = datagrid.Columns[i].SortMemberPath.ToString();
                    ss.index = datagrid.Columns[i].DisplayIndex;
                    // ActualWidth is truncated to whole pixels, so 87.6 becomes 87.
                    ss.width = (int)datagrid.Columns[i].ActualWidth;
                    ColList.Add(ss);
                }
            }
            // Ordering by DisplayIndex stores columns in the order the user arranged them on
            // screen, not the order they are declared in the grid.
            foreach (ColumnModel columnModel in ColList.OrderBy(x => x.index)) //Sorting as per index
            {
                ColList1.Add(columnModel);
            }

            // fetch Master Columns from Memory

            ObservableCollection<Model.Profiling.ColumnProfilingModel> columnModelMemory = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
            List<TouchlineWindow> instructionList = new List<TouchlineWindow>();
            instructionList = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == _columnProfiling).ToList();
            for (int i = 0; i < ColList1.Count; i++)
            {
                for (int k = 0; k < instructionList.Count; k++)
                {
                    // A master field such as "Label(ScripID)" matches the header ScripID through
                    // its bracketed part; otherwise an exact match on the whole field name is
                    // tried. The first master entry that matches wins.
                    if (instructionList[k].FieldName.Contains("(" + ColList1[i].Header + ")"))
                    {
                        Model.Profiling.ColumnProfilingModel cpm = new Model.Profiling.ColumnProfilingModel();
                        cpm.ColumnName = instructionList[k].FieldName;
                        cpm.DefaultProfile = true;
                        cpm.ScreenName = instructionList[k].ScreenName;
                        cpm.ColPriorityValue = instructionList[k].DefaultColumns;
                        cpm.width = ColList1[i].width;
                        columnModelMemory.Add(cpm);
                        break;
                    }
                    else if (instructionList[k].FieldName == ColList1[i].Header)
                    {
                        Model.Profiling.ColumnProfilingModel cpm = new Model.Profiling.ColumnProfilingModel();
                        cpm.ColumnName = instructionList[k].FieldName;
                        cpm.DefaultProfile = true;
                        cpm.ScreenName = instructionList[k].ScreenName;
                        cpm.ColPriorityValue = instructionList[k].DefaultColumns;
                        cpm.width = ColList1[i].width;
                        columnModelMemory.Add(cpm);
                        break;
                    }
                }

            }

            try
            {
                // The data layer is created on first need and shared, through a static field, with
                // the other profile methods.
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                oDataAccessLayer1.OpenConnection(1);

                int Cnt1 = 0;
                foreach (CommonFrontEnd.Model.Profiling.ColumnProfilingModel ecpm in columnModelMemory)
                {

                    // Values are placed into the SQL text after their quotes are doubled.
                    // ColPriorityVal carries the master DefaultColumns value, and the flag is
                    // written through bool.ToString(), so it reads True.
                    string sqlString = "INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width) VALUES ('-1','-1','"
                        + EscapeSqlText(ecpm.ScreenName) + "','" + EscapeSqlText(ecpm.ColumnName) + "','" + EscapeSqlText(FileNameVM.GetInstance.txtProfileName) + "','" + EscapeSqlText(ecpm.ColPriorityValue.ToString()) + "','" + ecpm.DefaultProfile.ToString() + "','" + ecpm.width.ToString() + "');";
                    Cnt1 = oDataAccessLayer1.ExecuteNonQuery(1, sqlString, System.Data.CommandType.Text, null);
                }

                // Cnt1 holds only the count from the last insert, so the success message depends
                // on that row. With no matched columns it stays 0 and no message appears.
                if (Cnt1 > 0)
                    System.Windows.MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information",
                        MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                // Connection 1 is closed and the SQLite pools are cleared even when an insert
                // fails. The failure itself is only logged.
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Overwrites an existing profile. The profile's stored columns are fetched and matched
        /// against the visible grid columns in display order. The profile's rows are then deleted,
        /// and one row per matched column is inserted, keeping its stored priority and default flag
        /// but taking the grid's current width. Any failure, including a missing report window, is
        /// logged.
        /// </summary>
        private void SaveColumnProfileInDB(string profileName)
        {

            try
            {
                // Fills ColumnProfilingVM.FetchedColumnsFromMemory, which the matching loop below
                // reads.
                ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfiling);
                DataGrid datagrid = null;
                datagrid = Application.Current.Windows.OfType<InstructionReportView>().FirstOrDefault().DataGridInstructionReport;
                ObservableCollection<DataGridColumn> datagridColList = datagrid.Columns;
                ObservableCollection<ColumnModel> ColList = new ObservableCollection<ColumnModel>();
                ObservableCollection<ColumnModel> ColList1 = new ObservableCollection<ColumnModel>();
                ObservableCollection<DataGridColumn> oDataGridColumn = datagrid.Columns;

                int undisplayedColumns = datagrid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();

                for (int i = 0; i < datagrid.Columns.Count; i++)
                {
                    if (datagrid.Columns[i].Visibility == Visibility.Visible)
                    {
                        ColumnModel ss = new ColumnModel();
                        ss.Header = datagrid.Columns[i].SortMemberPath.ToString();
                        ss.index = datagrid.Columns[i].DisplayIndex;
                        ss.width = (int)datagrid.Columns[i].ActualWidth;
                        ColList.Add(ss);
                    }
                }

                foreach (ColumnModel columnModel in ColList.OrderBy(x => x.index))   //Sorting as per index
                {
                    ColList1.Add(columnModel);
                }

                // fetch Master Columns from Memory
                int Cnt = 0;
                ObservableCollection<Model.Profiling.ColumnProfilingModel> columnModelMemory = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();

                for (int i = 0; i < ColList1.Count; i++)
                {
                    for (int k = 0; k < ColumnProfilingVM.FetchedColumnsFromMemory.Count; k++)
                    {
                        // A stored name matches if it contains the header anywhere, or if its
                        // bracketed part equals the header; for example, "Label(ScripID)" gives
                        // "ScripID". The contains test runs first, so a header found inside a
                        // longer name matches that name. A stored name without '(' that fails the
                        // first test throws on the split, and the save ends in the catch block.
                        if (ColumnProfilingVM.FetchedColumnsFromMemory[k].ColumnName.Contains(ColList1[i].Header))
                        {
                            Model.Profiling.ColumnProfilingModel cpm = new Model.Profiling.ColumnProfilingModel();
                            cpm.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[k].ColumnName;
                            cpm.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[k].DefaultProfile;
                            cpm.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[k].ScreenName;
                            cpm.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[k].ColPriorityValue;
                            cpm.width = ColList1[i].width;
                            columnModelMemory.Add(cpm);
                            break;
                        }
                        else if (ColumnProfilingVM.FetchedColumnsFromMemory[k].ColumnName.Split('(')[1].Split(')')[0] == ColList1[i].Header)
                        {
                            Model.Profiling.ColumnProfilingModel cpm = new Model.Profiling.ColumnProfilingModel();
                            cpm.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[k].ColumnName;
                            cpm.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[k].DefaultProfile;
                            cpm.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[k].ScreenName;
                            cpm.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[k].ColPriorityValue;
                            cpm.width = ColList1[i].width;
                            columnModelMemory.Add(cpm);
                            break;
                        }
                    }
                }

                // oDataAccessLayer1 must already exist at this point; it is created in
                // GetProfileForWindow or InsertIntoDb.
                oDataAccessLayer1.OpenConnection(1);
                // Delete the existing rows of this profile from DB
                string sqlString = "DELETE FROM USER_DEFINED_PROFILE WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = '" + _columnProfiling + "' AND ProfileName = '" + EscapeSqlText(profileName) + "';";

                // Deleting and then inserting replaces the whole profile, so columns that are now
                // hidden drop out of it.
                var xxx = oDataAccessLayer1.ExecuteNonQuery(1, sqlString, System.Data.CommandType.Text, null);

                int Cnt1 = 0;
                foreach (CommonFrontEnd.Model.Profiling.ColumnProfilingModel ecpm in columnModelMemory)
                {

                    string sqlString1 = "INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width) VALUES ('-1','-1','"
                        + EscapeSqlText(ecpm.ScreenName) + "','" + EscapeSqlText(ecpm.ColumnName) + "','" + EscapeSqlText(profileName) + "','" + EscapeSqlText(ecpm.ColPriorityValue.ToString()) + "','" + ecpm.DefaultProfile.ToString() + "','" + ecpm.width.ToString() + "');";
                    Cnt1 = oDataAccessLayer1.ExecuteNonQuery(1, sqlString1, System.Data.CommandType.Text, null);
                }

                if (Cnt1 > 0)
                    System.Windows.MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information",
                    MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Opens the matching connection and returns a reader over column names and widths.
        /// "DEFAULT" or empty reads the master list on connection 0, "USERDEFAULT" reads the user
        /// rows flagged as default, and any other name reads the rows of that profile. The
        /// connection is left open for the caller to read from and close. The reader is also kept
        /// in the static oSQLiteDataReader, and on an exception the last stored reader is returned,
        /// which may be null or left over from an earlier call.
        /// </summary>
        private static SQLiteDataReader ExecuteUserDefaultProfile(string ProfileNm)
        {
            try
            {
                oDataAccessLayer = oDataAccessLayer ?? new DataAccessLayer();
                string Connection = string.Empty;
                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayer.OpenConnection(0);
                    // Master rows qualify when FEColumns is 1 or 3 and DefaultColumns is 1 or 2.
                    // DISTINCT applies to the pair of field name and width, not to the name alone.
                    Connection = "SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3') AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='" + _columnProfiling + "'";
                    oSQLiteDataReader = oDataAccessLayer.ExecuteDataReader(0, Connection, System.Data.CommandType.Text, null);
                }
                else if (ProfileNm == "USERDEFAULT")
                {
                    oDataAccessLayer1.OpenConnection(1);
                    // The inserts in this class write the flag through bool.ToString(), which
                    // gives True; the query also accepts TRUE.
                    Connection = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfiling + "' AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, Connection, System.Data.CommandType.Text, null);
                }
                else
                {
                    oDataAccessLayer1.OpenConnection(1);
                    Connection = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfiling + "' AND ProfileName ='" + EscapeSqlText(ProfileNm) + "'";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, Connection, System.Data.CommandType.Text, null);
                }

                return oSQLiteDataReader;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                return oSQLiteDataReader;
            }
        }

        /// <summary>
        /// Applies a profile to the grid: every column is hidden, then one column is shown per row
        /// returned by ExecuteUserDefaultProfile, with that row's stored width. An explicit name
        /// other than DEFAULT is used as given. Otherwise the user default is used when
        /// CheckForDefaultProfile reports one, and the master default when it does not. The chosen
        /// name is kept in ProfileNm.
        /// </summary>
        private void GetProfileForWindow(string DefProfileName)
        {
            try
            {
                // The shared master connections are connected and opened for the whole apply and
                // are closed again in the finally block.
                MasterSharedMemory.oDataAccessLayer.Connect(0);
                MasterSharedMemory.oDataAccessLayer.OpenConnection(0);
                MasterSharedMemory.oDataAccessLayer1.Connect(1);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection(1);

                DataGrid datagrid = null;
                datagrid = Application.Current.Windows.OfType<InstructionReportView>().FirstOrDefault().DataGridInstructionReport;
                bool hasDefaultProfile = CommonFunctions.CheckForDefaultProfile(_columnProfiling);
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                if (hasDefaultProfile)
                {
                    if (DefProfileName != "DEFAULT" && !string.IsNullOrEmpty(DefProfileName))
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

                ObservableCollection<DataGridColumn> oDataGridColumn1 = datagrid.Columns;
                foreach (DataGridColumn column in oDataGridColumn1)
                {
                    // Hiding every column first means that any column not listed in the profile
                    // stays hidden.
                    column.Visibility = Visibility.Hidden;
                }
                int cnt = 0;
                // Rows are read in the order the query returns them, and that order decides the
                // column order.
                while (obSQLiteDataReader.Read())
                {
                    string Field = string.Empty;
                    // fontSize holds the column width, and it defaults to 30 when the row has no
                    // width.
                    int fontSize = 30;
                    if (ProfileNm == "DEFAULT")
                    {
                        Field = obSQLiteDataReader["FieldName"]?.ToString().Trim();
                        // oSQLiteDataReader and obSQLiteDataReader refer to the same reader here,
                        // since the latter was assigned the value the former holds. A non-numeric
                        // width throws in the conversion and stops the apply at this row, while
                        // columns already handled keep their changes.
                        string Width = oSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(Width))
                            fontSize = Convert.ToInt32(Width);

                    }
                    else
                    {
                        Field = obSQLiteDataReader["ColumnName"]?.ToString().Trim();
                        string Width = obSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(Width))
                            fontSize = Convert.ToInt32(Width);
                    }
                    string ColumnName = string.Empty;
                    try
                    {
                        // Takes the text between the first '(' and the next ')', so
                        // "Label(ScripID)" gives ScripID. Without a '(' the index fails and the
                        // whole field name is used instead.
                        ColumnName = Field.Split('(')[1].Split(')')[0];
                    }
                    catch (Exception)
                    {
                        ColumnName = Field;
                    }

                    DataGridColumn dgColumn = null;
                    try
                    {
                        dgColumn = datagrid.Columns.Where(x => x.SortMemberPath.ToString() == ColumnName).FirstOrDefault();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (dgColumn != null)
                    {
                        dgColumn.Visibility = Visibility.Visible;
                        // cnt advances for every row, matched or not, so DisplayIndex follows each
                        // row's position in the result.
                        dgColumn.DisplayIndex = cnt;

                        dgColumn.Width = fontSize;
                    }
                    cnt += 1;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                // Closes this class's connections where they exist and the shared master ones,
                // then clears the SQLite pools, whether or not the apply succeeded.
                oDataAccessLayer?.CloseConnection(0);
                oDataAccessLayer1?.CloseConnection(1);
                MasterSharedMemory.oDataAccessLayer.CloseConnection(0);
                MasterSharedMemory.oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// The command parameter must be the RoutedEventArgs of a menu click whose OriginalSource
        /// is the clicked item. That item's header text is the profile name, which is then applied
        /// to the grid; any other parameter makes the cast fail with an exception.
        /// </summary>
        public void OnSubmenuSelection(object sender)
        {
            RoutedEventArgs ss = sender as RoutedEventArgs;
            SelectedProfilename = ((HeaderedItemsControl)ss.OriginalSource).Header.ToString();
            ColumnProfilingVM.FetchColumnsFromMemory(SelectedProfilename, _columnProfiling);

            ObservableCollection<Model.Profiling.ColumnProfilingModel> existingColumns1 = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
            existingColumns1 = ColumnProfilingVM.FetchedColumnsFromMemory;
            List<string> existingColumns = new List<string>();
            for (int i = 0; i < existingColumns1.Count; ++i)
            {
                // Prflname is read from the first fetched entry on every pass, so either every
                // column name is collected or none is.
                string Prflname = existingColumns1.Select(x => x.ColProfile).FirstOrDefault();

                if (SelectedProfilename == Prflname)
                {
                    existingColumns.Add(existingColumns1[i].ColumnName);
                }
            }
            GetProfileForWindow(SelectedProfilename);
        }

        /// <summary>
        /// Refills the bound submenu list in place, so a bound menu picks up the change through
        /// collection notifications rather than through a swapped property.
        /// </summary>
        private void Load_Column_Profile()
        {
            if (AddSubMenuProfile == null)
                AddSubMenuProfile = new ObservableCollection<string>();
            AddSubMenuProfile.Clear();

            ObservableCollection<string> dataList = CommonFunctions.LoadColumnProfileForWindows(_columnProfiling);

            foreach (string collectionText in dataList)
            {
                AddSubMenuProfile.Add(collectionText);

            }
        }

        /// <summary>
        /// Reuses an open ProfileSettings window or creates one owned by the main window, selects
        /// tab index 5, and tells the column-profiling view model which screen to edit. The window
        /// is removed from the shared window registry and then added again, so it is listed there
        /// once.
        /// </summary>
        private void Open_Column_Profile()
        {
            // This local mWindow hides the static field of the same name, so the static owner used
            // by the save dialog is not changed here.
            ProfileSettings mWindow = Application.Current.Windows.OfType<ProfileSettings>().FirstOrDefault();
            if (mWindow != null)
            {
                mWindow.Owner = Application.Current.MainWindow;
                mWindow.Focus();
                mWindow.MainTabControl.SelectedIndex = 5;
                mWindow.Show();
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            else
            {
                mWindow = new ProfileSettings();
                mWindow.ResizeMode = ResizeMode.NoResize;
                mWindow.Owner = Application.Current.MainWindow;
                mWindow.Activate();


                mWindow.MainTabControl.SelectedIndex = 5;
                mWindow.Show();
                var x = mWindow.ColumnProfiling.Content;
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            CommonFunctions.AddInWindowsDict(mWindow);
        }
        /// <summary>
        /// Applies the user's default profile for this screen when the check returns a name,
        /// otherwise the master default.
        /// </summary>
        private void SetColumnProfiling()
        {
            string hasDefaultProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
            if (hasDefaultProfile.Equals(string.Empty) || string.IsNullOrEmpty(hasDefaultProfile))
                GetProfileForWindow("DEFAULT");
            else
                GetProfileForWindow(hasDefaultProfile);
        }

        #endregion
        /// <summary>
        /// Uses the same folder and dialog as the model export but saves through SaveCustomCsv,
        /// which reads the grid's cells.
        /// </summary>
        private void ExecuteMyCustomCommand()
        {
            string InitialPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "User/"))));
            if (!Directory.Exists(InitialPath)) Directory.CreateDirectory(InitialPath);
            Microsoft.Win32.SaveFileDialog ofd = new Microsoft.Win32.SaveFileDialog
            {

                InitialDirectory = InitialPath,
                DefaultExt = ".csv",
                Filter = "CSV Files (.csv)|*.csv",
            };

            var result = ofd.ShowDialog();
            if (result == true)
            {
                SaveCustomCsv(ofd.FileName, false);
            }
        }
        /// <summary>
        /// Exports what the grid shows: the visible column headers, then the visible cell texts of
        /// each item in the grid's Items, joined with commas. Columns are taken in collection
        /// order, not by DisplayIndex, so reordered columns are written in their declared
        /// positions. Any exception is logged and shown, and the writer is flushed and closed in
        /// every case.
        /// </summary>
        private void SaveCustomCsv(string FileName, bool Log)
        {
            StreamWriter oExcel = null;
            try
            {
                oExcel = new StreamWriter(FileName, false, System.Text.Encoding.UTF8);

                DataGrid DataGridDetailExecutedOrder = Application.Current.Windows.OfType<InstructionReportView>().FirstOrDefault().DataGridInstructionReport;

                string oTitleRow = "";
                int t = DataGridDetailExecutedOrder.Columns.Count();
                // k is the number of visible columns, and a comma follows every header except the
                // k-th, so three visible columns give "A,B,C".
                int k = (DataGridDetailExecutedOrder.Columns.Where(x => x.Visibility.ToString() == "Visible").Count());
                int ColCount = 0;
                //Column Data
                for (int c = 0; c < t; c++)
                {
                    if (DataGridDetailExecutedOrder.Columns[c].Visibility == Visibility.Visible)
                    {
                        ColCount++;
                        oTitleRow += DataGridDetailExecutedOrder.Columns[c].Header;
                        if (!(ColCount == k))
                            oTitleRow += ",";
                    }
                }
                oExcel.WriteLine(oTitleRow);

                //Main Data
                for (int r = 0; r < DataGridDetailExecutedOrder.Items.Count; r++)
                {
                    string CellData = "";
                    ColCount = 0;
                    // Scrolling each row into view and forcing a layout pass makes the virtualized
                    // grid create that row's cells, so GetCellContent returns content instead of
                    // null.
                    DataGridDetailExecutedOrder.ScrollIntoView(DataGridDetailExecutedOrder.Items[r]);
                    DataGridDetailExecutedOrder.UpdateLayout();
                    for (int c = 0; c < t; c++)
                    {
                        if (DataGridDetailExecutedOrder.Columns[c].Visibility == Visibility.Visible)
                        {
                            // Each visible cell must render as a TextBlock. Any other content
                            // makes the cast null, and reading Text then throws into the general
                            // catch.
                            CellData += (DataGridDetailExecutedOrder.Columns[c].GetCellContent(DataGridDetailExecutedOrder.Items[r]) as System.Windows.Controls.TextBlock).Text;
                            ColCount++;
                            if (!(ColCount == k))
                                CellData += ",";
                            else
                            {
                                // The line is written once the k-th visible column is reached, and
                                // the inner loop stops there because the columns after it are
                                // hidden. With no visible columns, no data lines are written.
                                oExcel.WriteLine(CellData);
                                break;
                            }
                        }
                    }
                }
                if (!Log) System.Windows.MessageBox.Show("Instruction Report Saved in file :" + FileName.ToString(), "Information",
                MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            catch (IOException iex)
            {
                ExceptionUtility.LogError(iex);
                System.Windows.MessageBox.Show(iex.Message, " Error", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                System.Windows.MessageBox.Show(ex.Message, " Error", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally
            {
                if (oExcel != null)
                {
                    oExcel.Flush();
                    oExcel.Close();
                }
            }

        }
        #endregion

    }
}
