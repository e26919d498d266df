/*
 * Backs a window that lists brokers taken from the main window's trader memory, exports them to
 * CSV, toggles grid lines, and saves or applies column layouts ("column profiles") for its data
 * grid. On construction it fills the list, subscribes grid key events and applies the user's
 * default profile. To apply a profile it reads rows from the application or user SQLite database,
 * then shows, orders and sizes the matching grid columns. Saving reads the grid's visible columns
 * back, matches them against known column entries for the screen and writes one row per column
 * into USER_DEFINED_PROFILE. The singleton, the cached view, the last chosen profile name and the
 * data-access objects are static and shared, and the view must already be open when the instance
 * is first created.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.Profiling;
using CommonFrontEnd.View.Settings;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class AllTradersViewModel : BaseViewModel
    {
        /// <summary>
        /// Singleton backing field, filled on first access to GetInstance; the constructor's side
        /// effects (loading traders, applying a profile) therefore run once per process.
        /// </summary>
        public static AllTradersViewModel _getinstance;
        /// <summary>
        /// Cached view, set by Initialize when still null and re-read from the open windows in
        /// CloseWindowOnEsc; the grid-lines toggle and the selection setter go through it.
        /// </summary>
        public static AllTradersView allTradersView;

        #region Private Member
        int _availableTradersCount;
        private ObservableCollection<DealerTraderModel> _availableTraderList;
        /// <summary>
        /// Row index of the grid selection, refreshed each time SelectedAvailableTrader is set
        /// while the view is known.
        /// </summary>
        public int dgIndex = 0;
        private DealerTraderModel _selectedAvailableTrader;
        private RelayCommand _closeWindowOnEscCommand;
        private RelayCommand _GridLines_visible;
        private RelayCommand _exportCommand;
        private RelayCommand _Open_Col_Profile;
        private RelayCommand _AddMenuColProfile;
        private ObservableCollection<string> _AddSubMenuProfile;
        private RelayCommand _OnClickOfSaveColProfile;
        private RelayCommand _OnClickOfProfile;
        /// <summary>
        /// Holds the label text; GrdlineVisible_Click passes it by ref to EnableDisableGridLine and
        /// stores whatever label comes back.
        /// </summary>
        private string _GridLinesVisibility = "Disable GridLines";

        /// <summary>
        /// Reader returned by ExecuteUserDefaultProfile; GetProfileForWindow stores that same
        /// reader in obSQLiteDataReader, so the two fields refer to one reader after a load.
        /// </summary>
        public SQLiteDataReader oSQLiteDataReader = null;
        public SQLiteDataReader obSQLiteDataReader = null;
        /// <summary>
        /// Name of the profile currently applied: "DEFAULT" (master list), "USERDEFAULT" (the
        /// user's flagged default) or a user profile name; OnClickOfSaveColumnProfileSelection
        /// branches on it.
        /// </summary>
        public string ProfileNm = string.Empty;
        private static AllTradersView mWindow;
        /// <summary>
        /// Created on demand for the user database (USERDATADIR); oDataAccessLayer below is created
        /// on demand for the application database (APPDATADIR).
        /// </summary>
        public static DataAccessLayer oDataAccessLayer1;
        public static DataAccessLayer oDataAccessLayer;
        /// <summary>
        /// Header text of the profile last picked from the submenu.
        /// </summary>
        public static string SelectedProfilename;
        /// <summary>
        /// Static delegate; each constructed instance adds its SetColumnProfiling, so invoking it
        /// reapplies the default column profile to the grid.
        /// </summary>
        public static Action LoadColumnProfiling;
        /// <summary>
        /// Screen key used in every profile query and lookup; the DELETE in SaveColumnProfileInDB
        /// repeats this text literally, so a change here must be made there too.
        /// </summary>
        private const string _columnProfiling = "View All Brokers";
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AllTradersViewModel()
        {
            // Initialize runs first because SetColumnProfiling looks up the grid of the open view
            // and expects the list and key events in place.
            Initialize();
            SetColumnProfiling();            
            // Adds a handler per construction; GetInstance constructs only once, so normally one
            // handler is added.
            LoadColumnProfiling += SetColumnProfiling;
        }
        #endregion

        #region Public Methods

        #region SetColumnProfiling

        /// <summary>
        /// Looks up the user's default profile name for this screen; an empty result means none is
        /// set, so the master column list ("DEFAULT") is applied instead.
        /// </summary>
        private void SetColumnProfiling()
        {
            string StrDefaultColumnProfile;
            StrDefaultColumnProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
            if (StrDefaultColumnProfile.Equals(string.Empty) || string.IsNullOrEmpty(StrDefaultColumnProfile))
                GetProfileForWindow("DEFAULT");
            else
                GetProfileForWindow(StrDefaultColumnProfile);
        }
        #endregion

        /// <summary>
        /// Refreshes the submenu items in place: the collection is created once and then cleared
        /// and refilled, so bindings keep the same instance.
        /// </summary>
        private void Load_Column_Profile()
        {
            if(AddSubMenuProfile == null)
                AddSubMenuProfile = new ObservableCollection<string>();
            AddSubMenuProfile.Clear();
            ObservableCollection<string> oProfile = CommonFunctions.LoadColumnProfileForWindows(_columnProfiling);
            foreach (var Profit in oProfile)
            {
                AddSubMenuProfile.Add(Profit);
            }
        }

        /// <summary>
        /// To handle the selection from the sub items in column profile menu
        /// </summary>
        /// <param name="sender"></param>
        public void OnSubmenuSelection(object sender)
        {
            // The command parameter is expected to be a RoutedEventArgs whose OriginalSource is
            // the clicked menu item; its Header text is taken as the profile name.
            RoutedEventArgs srcMenuItem = sender as RoutedEventArgs;
            SelectedProfilename = ((HeaderedItemsControl)srcMenuItem.OriginalSource).Header.ToString();
            // Fills the static FetchedColumnsFromMemory, which is read on the next line.
            ColumnProfilingVM.FetchColumnsFromMemory(SelectedProfilename, _columnProfiling);
            ObservableCollection<ColumnProfilingModel> fetchedColumnList = new ObservableCollection<ColumnProfilingModel>();
            fetchedColumnList = ColumnProfilingVM.FetchedColumnsFromMemory;
            List<string> AllowedColumns = new List<string>();
            for (int i = 0; i < fetchedColumnList.Count; i++)
            {
                var model = fetchedColumnList.Select(x => x.ColProfile).FirstOrDefault();
                if (SelectedProfilename == model)
                {
                    AllowedColumns.Add(fetchedColumnList[i].ColumnName);
                }
            }
            // The layout itself is applied by reading the profile's rows from the database, not
            // from the fetched collection.
            GetProfileForWindow(SelectedProfilename);
        }

        /// <summary>
        /// Picks a query from the profile name and whether a default exists, collapses every
        /// column, then makes each returned column visible at the row's position with its width.
        /// Example: rows "X (A)" width 80, then "B" with no width, show the column headed "A" at
        /// display index 0 width 80 and "B" at index 1 width 30.
        /// </summary>
        private void GetProfileForWindow(string DefProfileName)
        {
            try
            {
                // Connects and opens both databases before any query; the finally block closes
                // them again.
                MasterSharedMemory.oDataAccessLayer.Connect((int)DBConstants.APPDATADIR);
                MasterSharedMemory.oDataAccessLayer.OpenConnection((int)DBConstants.APPDATADIR);
                MasterSharedMemory.oDataAccessLayer1.Connect((int)DBConstants.USERDATADIR);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection((int)DBConstants.USERDATADIR);

                DataGrid mDataGrid = null;
                mDataGrid = Application.Current.Windows.OfType<AllTradersView>().FirstOrDefault().CustomDataGridAvailableTraders;
                // Whether a user default profile exists for this screen; it decides between
                // "USERDEFAULT" and "DEFAULT" when no specific name is given.
                bool IsExists = CommonFunctions.CheckForDefaultProfile(_columnProfiling);

                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();

                if (IsExists)
                {
                    // In both branches a real profile name wins; only blank or "DEFAULT" falls
                    // through. With a default present that gives "USERDEFAULT", otherwise
                    // "DEFAULT".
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
                // Every column is collapsed first so columns missing from the profile stay hidden.
                System.Collections.ObjectModel.ObservableCollection<DataGridColumn> dc = mDataGrid.Columns;
                foreach (DataGridColumn dcc in dc)
                {
                    dcc.Visibility = Visibility.Collapsed;
                }

                // Counts every row read, matched or not, and is used as the next DisplayIndex.
                int urcount = 0;
                while (obSQLiteDataReader.Read())
                {
                    string strColumnsName = string.Empty;
                    int strwidth = 30;
                    // The master list stores names in FieldName, user profiles in ColumnName; both
                    // carry Width. Since both reader fields hold the same reader, either one reads
                    // the current row.
                    if (ProfileNm == "DEFAULT")
                    {
                        strColumnsName = obSQLiteDataReader["FieldName"]?.ToString().Trim();
                        string WidthData = oSQLiteDataReader["Width"]?.ToString().Trim();
                        // A width that Convert.ToInt32 cannot parse throws to the outer catch,
                        // ending the loop for the remaining rows.
                        if (!string.IsNullOrEmpty(WidthData)) strwidth = Convert.ToInt32(WidthData);
                    }
                    else
                    {
                        strColumnsName = obSQLiteDataReader["ColumnName"]?.ToString().Trim();
                        string WidthData = obSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(WidthData)) strwidth = Convert.ToInt32(WidthData);
                    }
                    string ColumnName = string.Empty;
                    try
                    {
                        // Stored names may wrap the grid header in parentheses. "X (A)" splits to
                        // "A"; a name with no "(" makes index 1 throw, and the whole name is used.
                        ColumnName = strColumnsName.Split('(')[1].Split(')')[0];
                    }
                    catch (Exception)
                    {
                        ColumnName = strColumnsName;
                    }
                    DataGridColumn dataGridColumn = null;
                    try
                    {
                        // A column whose Header is null throws in ToString; that row is skipped.
                        dataGridColumn = mDataGrid.Columns.Where(x => x.Header.ToString() == ColumnName).FirstOrDefault();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (null != dataGridColumn)
                    {
                        dataGridColumn.Visibility = Visibility.Visible;
                        // Setting DisplayIndex before Width places the column in the order the
                        // rows were returned.
                        dataGridColumn.DisplayIndex = urcount;
                        dataGridColumn.Width = strwidth;
                    }
                    urcount++;

                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the grid keeps whatever columns were already applied.
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // Connections are closed only when both static layers exist; ClearAllPools then
                // releases pooled SQLite connections so the database files are not kept open.
                if (oDataAccessLayer != null && oDataAccessLayer1 != null)
                {
                    oDataAccessLayer.CloseConnection((int)DBConstants.APPDATADIR);
                    oDataAccessLayer1.CloseConnection((int)DBConstants.USERDATADIR);
                    MasterSharedMemory.oDataAccessLayer.CloseConnection((int)DBConstants.APPDATADIR);
                    MasterSharedMemory.oDataAccessLayer1.CloseConnection((int)DBConstants.USERDATADIR);
                    SQLiteConnection.ClearAllPools();
                }
            }
        }
        /// <summary>
        /// Runs one of three queries and returns the open reader; the caller reads it and the
        /// connection is closed later in GetProfileForWindow's finally.
        /// </summary>
        private SQLiteDataReader ExecuteUserDefaultProfile(string ProfileNm)
        {
            try
            {
                string strQuery = string.Empty;
                if (oDataAccessLayer == null)
                    oDataAccessLayer = new DataAccessLayer();
                // Empty or "DEFAULT" reads the master list for this screen, limited to FEColumns 1
                // or 3 and DefaultColumns 1 or 2.
                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayer.OpenConnection((int)DBConstants.APPDATADIR);
                    strQuery = "SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3')  AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='" + _columnProfiling + "'";
                    oSQLiteDataReader = oDataAccessLayer.ExecuteDataReader((int)DBConstants.APPDATADIR, strQuery, System.Data.CommandType.Text, null);
                }
                else if (ProfileNm == "USERDEFAULT")
                {
                    // "USERDEFAULT" reads rows flagged DefProfile true under MemberID and TraderID
                    // '-1'.
                    oDataAccessLayer1.OpenConnection((int)DBConstants.USERDATADIR);
                    strQuery = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfiling + "' AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader((int)DBConstants.USERDATADIR, strQuery, System.Data.CommandType.Text, null);
                }
                else
                {
                    oDataAccessLayer1.OpenConnection((int)DBConstants.USERDATADIR);
                    // Any other name reads that profile's rows, with the name passed through
                    // EscapeSqlText.
                    strQuery = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfiling + "' AND ProfileName ='" + EscapeSqlText(ProfileNm) + "'";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader((int)DBConstants.USERDATADIR, strQuery, System.Data.CommandType.Text, null);
                }
                return oSQLiteDataReader;
            }
            catch (Exception ex)
            {
                // On failure it logs and returns whatever reader the field last held.
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            { }
            return oSQLiteDataReader;
        }

        /// <summary>
        /// Doubles single quotes so that a value can be used inside a SQL string literal.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Example: "a'b" becomes "a''b"; null stays null.
            return value?.Replace("'", "''");
        }

        /// <summary>
        ///  Check Whether Saving in default/userdefault/UserDefined profile and take action according to the profile selected.
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection()
        {
            // Exchange default: a new profile name is asked for and saved as a new profile.
            // "USERDEFAULT": the user's default profile is overwritten under its real name.
            // Otherwise the current named profile is overwritten.
            if (ProfileNm == "DEFAULT" || ProfileNm == string.Empty)
            {
                MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                // Reuses an open name dialog if present; ShowDialog blocks until it closes, and an
                // empty name cancels the save.
                FileName CreateNewProfileWindow = Application.Current.Windows.OfType<FileName>().FirstOrDefault();
                if (CreateNewProfileWindow != null)
                {
                    CreateNewProfileWindow.Focus();
                    CreateNewProfileWindow.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    CreateNewProfileWindow.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                else
                {
                    CreateNewProfileWindow = new FileName();
                    CreateNewProfileWindow.ResizeMode = ResizeMode.NoResize;
                    CreateNewProfileWindow.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    CreateNewProfileWindow.Activate();
                    CreateNewProfileWindow.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }

                if (FileNameVM.GetInstance.txtProfileNameValidated) // for checking whether the SaveProfile mechanism is according to open window of save profile
                {
                    ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfiling);
                    if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        // Duplicate check ignores case, so "Mine" is rejected when "MINE" exists
                        // for this screen.
                        if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => x.FieldName.ToUpper() == FileNameVM.GetInstance.txtProfileName.ToUpper() && x.ScreenName == _columnProfiling))
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    // Runs before InsertIntoDb, which writes the new rows with DefProfile true;
                    // the grid is then reapplied and profile lists refreshed.
                    ColumnProfilingVM.GetInstance.UpdateDefaultProfile(FileNameVM.GetInstance.txtProfileName, _columnProfiling);
                    InsertIntoDb();
                    SetColumnProfiling();
                    ColumnProfilingVM.UpdateColumnProfiles();

                   // Selects the user default in the profiling view if one exists, otherwise the
                   // first created profile.
                   string StrDefaultColumnProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                    if (StrDefaultColumnProfile.Equals(string.Empty) || StrDefaultColumnProfile.Equals(null))
                        ColumnProfilingVM.SelectedColProfile = ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    else
                    {
                        ColumnProfilingVM.SelectedColProfile = StrDefaultColumnProfile;
                    }
                }
            }
            else if (ProfileNm == "USERDEFAULT")
            {

                // Resolves "USERDEFAULT" to the actual profile name, since stored rows are keyed
                // by ProfileName.
                string StrDefaultColumnProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                if (!StrDefaultColumnProfile.Equals(string.Empty))
                    SaveColumnProfileInDB(StrDefaultColumnProfile);
                else
                {
                    // With no default name found, nothing is saved and the user is told.
                    MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                SaveColumnProfileInDB(ProfileNm);
            }
        }
        /// <summary>
        /// Collects the visible columns in on-screen order with their rendered widths and matches
        /// each to a master entry in objTouchlineCollection for this screen. It then inserts one
        /// row per match under the name typed in the dialog.
        /// </summary>
        private void InsertIntoDb()
        {
            DataGrid mDataGrid = null;
            mDataGrid = Application.Current.Windows.OfType<AllTradersView>().FirstOrDefault().CustomDataGridAvailableTraders;            

            System.Collections.ObjectModel.ObservableCollection<DataGridColumn> ColumnHeader = mDataGrid.Columns;                     /// Master List of all cloumns

            ObservableCollection<ColumnModel> visibleColumns = new ObservableCollection<ColumnModel>();
            ObservableCollection<ColumnModel> visibleColumn = new ObservableCollection<ColumnModel>();
            int Visiblecount = mDataGrid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
            for (int incr = 0; incr < mDataGrid.Columns.Count; incr++)
            {

                if (mDataGrid.Columns[incr].Visibility == Visibility.Visible)        ///Finding only visible columns from master list
                {
                    ColumnModel column = new ColumnModel();
                    column.Header = mDataGrid.Columns[incr].Header.ToString();
                    column.index = mDataGrid.Columns[incr].DisplayIndex;
                    // ActualWidth is the rendered width cast to int, so 84.6 is stored as 84.
                    column.width = (int)mDataGrid.Columns[incr].ActualWidth;
                    visibleColumns.Add(column);
                }
            }
            // Sorting by DisplayIndex stores columns in on-screen order rather than declaration
            // order, and that order is replayed on load.
            foreach (ColumnModel cModel in visibleColumns.OrderBy(x => x.index))
            {
                visibleColumn.Add(cModel);
            }

            ObservableCollection<ColumnProfilingModel> FinalAllowedColumns = new ObservableCollection<ColumnProfilingModel>();
            List<TouchlineWindow> AllAllowedColumns = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == _columnProfiling).ToList();    /// fetching data with the help of screen name and windown name
            for (int i = 0; i < visibleColumn.Count; i++)
            {
                for (int j = 0; j < AllAllowedColumns.Count; j++)
                {
                    // An entry matches if its field name contains "(Header)" or equals the header;
                    // the first match wins, and visible columns with no entry are not saved.
                    if (AllAllowedColumns[j].FieldName.Contains("(" + visibleColumn[i].Header + ")"))
                    {
                        ColumnProfilingModel data = new ColumnProfilingModel();
                        data.ColumnName = AllAllowedColumns[j].FieldName;
                        data.DefaultProfile = true;
                        data.ScreenName = AllAllowedColumns[j].ScreenName;
                        data.ColPriorityValue = AllAllowedColumns[j].DefaultColumns;
                        data.width = visibleColumn[i].width;

                        FinalAllowedColumns.Add(data);
                        break;
                    }
                    else if (AllAllowedColumns[j].FieldName == visibleColumn[i].Header)
                    {
                        ColumnProfilingModel data = new ColumnProfilingModel();
                        data.ColumnName = AllAllowedColumns[j].FieldName;
                        data.DefaultProfile = true;
                        data.ScreenName = AllAllowedColumns[j].ScreenName;
                        data.ColPriorityValue = AllAllowedColumns[j].DefaultColumns;
                        data.width = visibleColumn[i].width;

                        FinalAllowedColumns.Add(data);
                        break;
                    }
                }
            }

            try
            {
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                oDataAccessLayer1.OpenConnection((int)DBConstants.USERDATADIR);
                int rowInserted = 0;
                foreach (ColumnProfilingModel columndata in FinalAllowedColumns)
                {
                    // Each row uses MemberID and TraderID '-1', the same values the load queries
                    // filter on.
                    string strInsertQuery = @"INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width)
                                 VALUES (
                                     '-1','-1','" + columndata.ScreenName + "','" + columndata.ColumnName + "','" + EscapeSqlText(FileNameVM.GetInstance.txtProfileName) + "','" + columndata.ColPriorityValue.ToString() + "','" + columndata.DefaultProfile.ToString() + "','" + columndata.width.ToString() + "');";

                    rowInserted = oDataAccessLayer1.ExecuteNonQuery((int)DBConstants.USERDATADIR, strInsertQuery, System.Data.CommandType.Text, null);
                }

                // rowInserted holds only the last insert's result; with no matched columns no
                // message appears.
                if (rowInserted > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // Runs on success and failure so the user database connection is always closed and
                // pools cleared.
                oDataAccessLayer1.CloseConnection((int)DBConstants.USERDATADIR);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Save Column Profile In DB
        /// </summary>
        private void SaveColumnProfileInDB(string profileName)
        {
            // Overwrites an existing profile. It matches visible columns against that profile's
            // stored columns rather than the master list and keeps their flags and priorities.
            // Then it deletes the profile's rows and inserts the new set, so visible columns not
            // already in the profile are dropped.
            try
            {
                ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfiling);

                DataGrid mDataGrid = null;
                mDataGrid = Application.Current.Windows.OfType<AllTradersView>().FirstOrDefault().CustomDataGridAvailableTraders;

                System.Collections.ObjectModel.ObservableCollection<DataGridColumn> ColumnHeader = mDataGrid.Columns;                     /// Master List of all cloumns

                ObservableCollection<ColumnModel> visibleColumns = new ObservableCollection<ColumnModel>();
                ObservableCollection<ColumnModel> visibleColumn = new ObservableCollection<ColumnModel>();
                int Visiblecount = mDataGrid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
                for (int incr = 0; incr < mDataGrid.Columns.Count; incr++)
                {

                    if (mDataGrid.Columns[incr].Visibility == Visibility.Visible)        ///Finding only visible columns from master list
                    {
                        ColumnModel column = new ColumnModel();
                        column.Header = mDataGrid.Columns[incr].Header.ToString();
                        column.index = mDataGrid.Columns[incr].DisplayIndex;
                        column.width = (int)mDataGrid.Columns[incr].ActualWidth;
                        visibleColumns.Add(column);
                    }
                }
                foreach (ColumnModel cModel in visibleColumns.OrderBy(x => x.index))
                {
                    visibleColumn.Add(cModel);
                }
                // Count is not read afterwards.
                int Count = 0;
                ObservableCollection<ColumnProfilingModel> FinalAllowedColumns = new ObservableCollection<ColumnProfilingModel>();
                for (int i = 0; i < visibleColumn.Count; i++)
                {
                    for (int j = 0; j < ColumnProfilingVM.FetchedColumnsFromMemory.Count; j++)
                    {
                        if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName.Contains("(" + visibleColumn[i].Header + ")"))
                        {
                            ColumnProfilingModel data = new ColumnProfilingModel();
                            data.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;
                            data.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            data.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            data.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            data.width = visibleColumn[i].width;
                            FinalAllowedColumns.Add(data);
                            break;
                        }
                        else if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName == visibleColumn[i].Header)
                        {
                            ColumnProfilingModel data = new ColumnProfilingModel();
                            data.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;
                            data.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            data.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            data.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            data.width = visibleColumn[i].width;
                            FinalAllowedColumns.Add(data);
                            break;
                        }

                    }
                }
                // Delete then insert: the profile's rows are replaced wholesale, not updated in
                // place.
                oDataAccessLayer1.OpenConnection((int)DBConstants.USERDATADIR);
                string strDelete = @"DELETE FROM USER_DEFINED_PROFILE
                WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = 'View All Brokers' AND ProfileName = '" + EscapeSqlText(profileName) + "';";

                oDataAccessLayer1.ExecuteNonQuery((int)DBConstants.USERDATADIR, strDelete, System.Data.CommandType.Text, null);

                int rowInserted = 0;

                foreach (ColumnProfilingModel columndata in FinalAllowedColumns)
                {

                    string strInsertQuery = @"INSERT INTO USER_DEFINED_PROFILE (
                                     MemberID,
                                     TraderID,
                                     ScreenName,
                                     ColumnName,
                                     ProfileName,
                                     ColPriorityVal,
                                     DefProfile,
                                     Width
                                 )
                                 VALUES (
                                     '-1','-1','" + columndata.ScreenName + "','" + columndata.ColumnName + "','" + EscapeSqlText(profileName) + "','" + columndata.ColPriorityValue.ToString() + "','" + columndata.DefaultProfile.ToString() + "','" + columndata.width.ToString() + "');";

                    rowInserted = oDataAccessLayer1.ExecuteNonQuery((int)DBConstants.USERDATADIR, strInsertQuery, System.Data.CommandType.Text, null);

                }

                // As in InsertIntoDb, success is judged by the last insert only.
                if (rowInserted > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                oDataAccessLayer1.CloseConnection((int)DBConstants.USERDATADIR);
                SQLiteConnection.ClearAllPools();
            }

        }
        /// <summary>
        /// Open Column Profile
        /// </summary>
        private void Open_Column_Profile()
        {
            // Reuses an open ProfileSettings window if there is one, selects tab index 5 and sets
            // SelectedWindow so the settings page works on this screen.
            var window = Application.Current.Windows.OfType<ProfileSettings>().FirstOrDefault();
            if (window != null)
            {
                window.Owner = Application.Current.MainWindow;
                // Focus the already open window instead of creating a new instance
                window.Focus();
                window.MainTabControl.SelectedIndex = 5;
                window.Show();
                ColumnProfilingVM.SelectedWindow = _columnProfiling;

            }
            else
            {
                window = new ProfileSettings();
                window.ResizeMode = ResizeMode.NoResize;
                window.Owner = Application.Current.MainWindow;
                window.Activate();
                window.MainTabControl.SelectedIndex = 5;
                window.Show();
                var data = window.ColumnProfiling.Content;
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            // Removes any entry under the window's name before adding, so the windows dictionary
            // keeps one entry for it.
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            CommonFunctions.AddInWindowsDict(window);
        }

        /// <summary>
        /// Loads traders, then caches the open view on first use and subscribes grid key events on
        /// each construction; the view must be open here or the lookup yields null.
        /// </summary>
        private void Initialize()
        {
            LoadTraderList();
            if (allTradersView == null)
            {
                allTradersView = Application.Current.Windows.OfType<AllTradersView>().FirstOrDefault();
                CommonFunctions.SubscribeDatagridKeyEvents(allTradersView.CustomDataGridAvailableTraders, allTradersView.ButtonExport, allTradersView.ButtonExport);
            }
            else
            {
                CommonFunctions.SubscribeDatagridKeyEvents(allTradersView.CustomDataGridAvailableTraders, allTradersView.ButtonExport, allTradersView.ButtonExport);
            }

        }
        /// <summary>
        /// Hides rather than closes, so the same view and singleton can be shown again. It saves
        /// the window location and re-enables and focuses the owner first.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            allTradersView = Application.Current.Windows.OfType<AllTradersView>().FirstOrDefault();

            CommonFunctions.SetWindowsLocation(allTradersView);

            if (allTradersView.Owner != null)
            {
                allTradersView.Owner.IsEnabled = true;
                allTradersView.Owner.Focus();
                allTradersView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(allTradersView?.Name);
            allTradersView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Load Trader List
        /// </summary>
        public void LoadTraderList()
        {
            // A new collection is assigned each call, raising a property change so bindings pick
            // up the fresh list.
            AvailableTraderList = new ObservableCollection<DealerTraderModel>();

            if (AvailableTraderList != null && MainWindowVM.GetInstance.TraderMemory != null && MainWindowVM.GetInstance.TraderMemory.Any())
            {
                foreach (KeyValuePair<int, DealerTraderModel> item in MainWindowVM.GetInstance.TraderMemory)
                {
                    DealerTraderModel tempTraderModel = null;
                    // Looks up the same key being enumerated, yielding the entry's model.
                    MainWindowVM.GetInstance.TraderMemory.TryGetValue(item.Key, out tempTraderModel);

                    if (tempTraderModel != null)
                    {
                        // Any status other than Active is shown as Suspended.
                        tempTraderModel.UserStatusDescription = (tempTraderModel.UserStatus == (int)UserStatus.Active) ? UserStatus.Active.ToString() : UserStatus.Suspended.ToString();

                        // Duplicates by UserMemberId are dropped; the first model seen is kept.
                        var data = AvailableTraderList.Where(x => x.UserMemberId == tempTraderModel.UserMemberId).FirstOrDefault();
                        if (data == null)
                            AvailableTraderList.Add(tempTraderModel);
                    }
                }

                // Only updated when trader memory has entries; with empty memory the list is empty
                // but the count keeps its last value.
                AvailableTradersCount = AvailableTraderList.Count;
            }
        }

        /// <summary>
        /// The current label goes in by ref and the returned label is stored, raising a property
        /// change for the menu text.
        /// </summary>
        private void GrdlineVisible_Click()
        {
            string gridlinestatus = GridLinesVisibility;
            CommonFunctions.EnableDisableGridLine(allTradersView.CustomDataGridAvailableTraders, ref gridlinestatus);
            GridLinesVisibility = gridlinestatus;
        }

        /// <summary>
        /// Export current dataset to CSV file.
        /// </summary>
        private void Export()
        {
            StreamWriter outputFile = null;
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            // Resolves Environment.CurrentDirectory plus "User/" to a full path; GetDirectoryName
            // drops the trailing separator, giving the ".../User" folder, created if missing.
            sfd.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));
            if (!Directory.Exists(sfd.InitialDirectory))
                Directory.CreateDirectory(sfd.InitialDirectory);
            sfd.DefaultExt = ".csv";
            sfd.Filter = "CSV Files (.csv)|*.csv";
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    outputFile = new StreamWriter(sfd.FileName, false, Encoding.UTF8);

                    // Header row, then one line per broker: id, institute name, SEBI registration
                    // number, in list order.
                    outputFile.Write("Broker ID,Broker Name, SEBI Reg No.");
                    outputFile.Write(outputFile.NewLine);
                    foreach (var item in AvailableTraderList)
                    {
                        outputFile.Write(item.UserMemberId.ToString() + ',' + item.InstituteName + ',' + item.SebiRegNo);
                        outputFile.Write(outputFile.NewLine);
                    }

                    MessageBox.Show("All Brokers Detail List Saved in file :" + sfd.FileName.ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (IOException IOex)
                {
                    ExceptionUtility.LogError(IOex, -1);
                    MessageBox.Show("The File is already open in an application. please close it and try again", " Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // Flushes and closes the writer on success or failure so the file is released.
                    if (outputFile != null)
                    {
                        outputFile.Flush();
                        outputFile.Close();
                    }
                }
            }
        }
        #endregion

        #region Public Properties
        public ObservableCollection<DealerTraderModel> AvailableTraderList
        {
            get { return _availableTraderList; }
            set
            {
                _availableTraderList = value;
                NotifyPropertyChanged("AvailableTraderList");
            }
        }

        /// <summary>
        /// Besides storing the model, records the grid's SelectedIndex in dgIndex when the view is
        /// known.
        /// </summary>
        public DealerTraderModel SelectedAvailableTrader
        {
            get { return _selectedAvailableTrader; }
            set
            {
                _selectedAvailableTrader = value;
                if (allTradersView != null) dgIndex = allTradersView.CustomDataGridAvailableTraders.SelectedIndex;
                NotifyPropertyChanged("SelectedAvailableTrader");
            }
        }

        /// <summary>
        /// Menu label for the grid-lines toggle, swapped by EnableDisableGridLine.
        /// </summary>
        public string GridLinesVisibility
        {
            get { return _GridLinesVisibility; }
            set
            {
                _GridLinesVisibility = value;
                NotifyPropertyChanged("GridLinesVisibility");
            }
        }

        public int AvailableTradersCount
        {
            get { return _availableTradersCount; }
            set
            {
                _availableTradersCount = value;
                NotifyPropertyChanged("AvailableTradersCount");
            }
        }

        /// <summary>
        /// Commands are created on first access and cached, so bindings always get the same
        /// instance.
        /// </summary>
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ??
                    (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));
            }
        }

        public RelayCommand GridLines_visible
        {
            get { return _GridLines_visible ?? (_GridLines_visible = new RelayCommand(e => GrdlineVisible_Click())); }
        }

        public RelayCommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(e => Export())); }
        }

        public RelayCommand Open_Col_Profile
        {
            get { return _Open_Col_Profile ?? (_Open_Col_Profile = new RelayCommand(e => Open_Column_Profile())); }
        }
        /// <summary>
        /// Refreshes the profile submenu, typically before it opens.
        /// </summary>
        public RelayCommand AddMenuColProfile
        {
            get { return _AddMenuColProfile ?? (_AddMenuColProfile = new RelayCommand(e => Load_Column_Profile())); }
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

        public RelayCommand OnClickOfSaveColProfile
        {
            get
            {
                return _OnClickOfSaveColProfile ??
                    (_OnClickOfSaveColProfile = new RelayCommand(e => OnClickOfSaveColumnProfileSelection()));
            }
        }

        /// <summary>
        /// Passes the command parameter through, which OnSubmenuSelection treats as the menu
        /// click's RoutedEventArgs.
        /// </summary>
        public RelayCommand OnClickOfProfile
        {
            get
            {
                return _OnClickOfProfile ??
                    (_OnClickOfProfile = new RelayCommand(e => OnSubmenuSelection(e)));
            }
        }

        /// <summary>
        /// Get Instance - 
        /// This Unique instance will be used to get do all the view model operation
        /// </summary>
        public static AllTradersViewModel GetInstance
        {
            // Creates the instance on first access; that runs the constructor's loading and
            // profile steps, so the view must already be open.
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new AllTradersViewModel();
                }
                return _getinstance;
            }
        }
        #endregion
    }
}
