/*
 * Saves and applies column layouts (order, width, visibility) for the two grids of the
 * parent/split instruction view, and filters the parent instruction list. For the parent grid, the
 * visible columns are read in display order and matched against master or stored column
 * definitions. The result is written to USER_DEFINED_PROFILE as a new profile, or it replaces the
 * rows of an existing one. For the split grid ("HL" members), a stored or master profile is read
 * back, every column is hidden, and the listed ones are shown again with the saved order and
 * width. Database work opens connection 0 and/or 1 first, and a finally block closes them and
 * clears the SQLite pools.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.Profiling;
using CommonFrontEnd.View.Settings;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Class InstitutionParentSplitInstructionViewModel.
    /// </summary>
    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
        #region Column Profiling

        /// <summary>
        /// Called when [click of save column profile selection].
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection()
        {
            // DEFAULT or an empty name means no user profile is active yet, so the user must name
            // a new one in the FileName dialog before anything is written.
            if (ProfileNm == "DEFAULT" || ProfileNm == string.Empty)
            {
                MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                // An already open FileName window is reused rather than a second one created.
                // ShowDialog blocks until it closes, and an empty txtProfileName afterwards means
                // no name was given, so nothing is saved.
                FileName newFileNameWindow = System.Windows.Application.Current.Windows.OfType<FileName>().FirstOrDefault();
                if (newFileNameWindow != null)
                {
                    newFileNameWindow.Focus();
                    newFileNameWindow.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    newFileNameWindow.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                else
                {
                    newFileNameWindow = new FileName();
                    newFileNameWindow.ResizeMode = ResizeMode.NoResize;
                    newFileNameWindow.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    newFileNameWindow.Activate();
                    newFileNameWindow.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                // Only a name the dialog marked as validated goes on. A name that is filled in but
                // not validated returns silently.
                if (FileNameVM.GetInstance.txtProfileNameValidated)
                {
                    // LoadFileNameForCheckingDuplication fills DuplicateCheckMemory with the saved
                    // profile names. The name check ignores case, so "myprof" clashes with an
                    // existing "MYPROF" on the same screen.
                    ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfiling);
                    if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => x.FieldName.ToUpper() == FileNameVM.GetInstance.txtProfileName.ToUpper() && x.ScreenName == _columnProfiling))
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    // Order matters: the profile is registered first, then its rows are inserted,
                    // then the grid layout and profile lists are refreshed, so the selection below
                    // can find the new profile.
                    ColumnProfilingVM.GetInstance.UpdateDefaultProfile(FileNameVM.GetInstance.txtProfileName, _columnProfiling);
                    InsertIntoDb();
                    SetColumnProfiling();
                    ColumnProfilingVM.UpdateColumnProfiles();
                    // The selection moves to the user's default profile if one exists, otherwise
                    // to the first entry of cmbCreatedProfileNameCollection.
                    string profileName = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                    if (profileName.Equals(string.Empty) || profileName.Equals(null))
                    {
                        ColumnProfilingVM.SelectedColProfile = ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    }
                    else

                        ColumnProfilingVM.SelectedColProfile = profileName;
                }
            }
            else if (ProfileNm == "USERDEFAULT")
            {
                // USERDEFAULT is a marker, not a stored name, so the real name of the user's
                // default profile is looked up and that profile's rows are replaced.
                string profileName = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                if (!profileName.Equals(string.Empty))
                    SaveColumnProfileInDB(profileName);
                else
                {
                    MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                // Any other current name is an existing user profile, so its stored rows are
                // replaced with the grid's current layout.
                SaveColumnProfileInDB(ProfileNm);
            }
        }
        /// <summary>
        /// Escapes a value for use inside a quoted SQL literal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, for
            // example O'Brien becomes O''Brien. Null stays null, and concatenating null into the
            // query yields an empty literal ''.
            return value?.Replace("'", "''");
        }
        /// <summary>
        /// Inserts the in database.
        /// </summary>
        private void InsertIntoDb()
        {
            DataGrid dg = null;
            // Requires an open InstitutionParentSplitInstructionView. This lookup sits outside the
            // try block, so a missing view throws to the caller.
            dg = System.Windows.Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault().DataGridParentInstruction;
            ObservableCollection<DataGridColumn> DataGridHeaderFilter = dg.Columns;
            ObservableCollection<ColumnModel> ColumnDetailsList = new ObservableCollection<ColumnModel>();
            ObservableCollection<ColumnModel> OrderedColumnInfoList = new ObservableCollection<ColumnModel>();
            int countOfVisibleColumnCountDataGrid = dg.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
            // Only visible columns are kept. Header is the column's SortMemberPath, and
            // ActualWidth is truncated to an int (120.7 becomes 120).
            for (int i = 0; i < dg.Columns.Count; i++)
            {
                if (dg.Columns[i].Visibility == Visibility.Visible)
                {

                    ColumnModel columnModel = new ColumnModel();
                    columnModel.Header = dg.Columns[i].SortMemberPath.ToString();
                    columnModel.index = dg.Columns[i].DisplayIndex;
                    columnModel.width = (int)dg.Columns[i].ActualWidth;

                    ColumnDetailsList.Add(columnModel);
                }
            }
            // Sorting by DisplayIndex stores the on-screen order rather than the Columns
            // collection order. For example, A(display 2), B(0), C(1) is saved as B, C, A.
            foreach (var item in ColumnDetailsList.OrderBy(x => x.index))
            {
                OrderedColumnInfoList.Add(item);
            }

            ObservableCollection<ColumnProfilingModel> ProfilingColList = new ObservableCollection<ColumnProfilingModel>();
            // The master column definitions for this screen supply the full field names and
            // priority values that are stored with each column.
            List<TouchlineWindow> LstInstance1 = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == _columnProfiling).ToList();
            for (int i = 0; i < OrderedColumnInfoList.Count; i++)
            {
                for (int j = 0; j < LstInstance1.Count; j++)
                {
                    // A master field matches if it contains the header in parentheses (a field
                    // "Buy Sell(BuyOrSell)" matches header BuyOrSell) or equals it exactly. The
                    // first match wins through break, and grid columns with no master entry are
                    // left out of the profile.
                    if (LstInstance1[j].FieldName.Contains("(" + OrderedColumnInfoList[i].Header + ")"))
                    {
                        ColumnProfilingModel columnProfilingModel = new ColumnProfilingModel();
                        columnProfilingModel.ColumnName = LstInstance1[j].FieldName;
                        columnProfilingModel.DefaultProfile = true;
                        columnProfilingModel.ScreenName = LstInstance1[j].ScreenName;
                        columnProfilingModel.ColPriorityValue = LstInstance1[j].DefaultColumns;
                        columnProfilingModel.width = OrderedColumnInfoList[i].width;
                        ProfilingColList.Add(columnProfilingModel);
                        break;
                    }
                    else if (LstInstance1[j].FieldName == OrderedColumnInfoList[i].Header)
                    {
                        ColumnProfilingModel columnProfilingModel = new ColumnProfilingModel();
                        columnProfilingModel.ColumnName = LstInstance1[j].FieldName;
                        columnProfilingModel.DefaultProfile = true;
                        columnProfilingModel.ScreenName = LstInstance1[j].ScreenName;
                        columnProfilingModel.ColPriorityValue = LstInstance1[j].DefaultColumns;
                        columnProfilingModel.width = OrderedColumnInfoList[i].width;
                        ProfilingColList.Add(columnProfilingModel);
                        break;
                    }

                }

            }
            try
            {
                // The data access layer is created on first use. Connection 1 is the database that
                // holds USER_DEFINED_PROFILE.
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                oDataAccessLayer1.OpenConnection(1);
                int rowsAccepted = 0;

                foreach (ColumnProfilingModel dc in ProfilingColList)
                {
                    // Every value is written as quoted text with MemberID and TraderID fixed at
                    // '-1'. DefaultProfile becomes "True" through bool.ToString, which the
                    // DefProfile='True' filter in ExecuteUserDefaultProfile_HL later matches.
                    string insertQuery = @"INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width)
                                 VALUES (
                                     '-1','-1','" + EscapeSqlValue(dc.ScreenName) + "','" + EscapeSqlValue(dc.ColumnName) + "','" + EscapeSqlValue(FileNameVM.GetInstance.txtProfileName) + "','" + dc.ColPriorityValue.ToString() + "','" + dc.DefaultProfile.ToString() + "','" + dc.width.ToString() + "');";

                    rowsAccepted = oDataAccessLayer1.ExecuteNonQuery(1, insertQuery, System.Data.CommandType.Text, null);
                }
                // rowsAccepted is overwritten on each insert, so the message reflects the last
                // insert only. If no column matched, the loop never runs and no message appears.
                if (rowsAccepted > 0)
                    System.Windows.MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a failed save only shows as a missing
                // success message.
                ExceptionUtility.LogError(e, -1);
            }
            finally
            {
                // The finally block closes connection 1 even after an error and clears all SQLite
                // connection pools, so no pooled connection stays open on the file.
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }
        /// <summary>
        /// Saves the column profile in database.
        /// </summary>
        /// <param name="profileName">Name of the profile.</param>
        private void SaveColumnProfileInDB(string profileName)
        {
            try
            {
                // FetchColumnsFromMemory loads the stored columns of the named profile into
                // FetchedColumnsFromMemory. Matching against them keeps each column's existing
                // DefaultProfile flag and priority, and only the order and width are taken from
                // the grid.
                ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfiling);
                DataGrid dg = null;
                dg = System.Windows.Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault().DataGridParentInstruction;
                ObservableCollection<DataGridColumn> DataGridHeaderFilter = dg.Columns;
                ObservableCollection<ColumnModel> ColumnDetailsList = new ObservableCollection<ColumnModel>();
                ObservableCollection<ColumnModel> OrderedColumnInfoList = new ObservableCollection<ColumnModel>();
                ObservableCollection<DataGridColumn> datagridColumn = dg.Columns;
                int countOfVisibleColumnCountDataGrid = dg.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
                for (int i = 0; i < dg.Columns.Count; i++)
                {
                    if (dg.Columns[i].Visibility == Visibility.Visible)
                    {

                        ColumnModel columnModel = new ColumnModel();
                        columnModel.Header = dg.Columns[i].SortMemberPath.ToString();
                        columnModel.index = dg.Columns[i].DisplayIndex;
                        columnModel.width = (int)dg.Columns[i].ActualWidth;

                        ColumnDetailsList.Add(columnModel);
                    }
                }

                foreach (var item in ColumnDetailsList.OrderBy(x => x.index))
                {
                    OrderedColumnInfoList.Add(item);
                }

                int i1 = 0;

                ObservableCollection<ColumnProfilingModel> ProfilingColList = new ObservableCollection<ColumnProfilingModel>();


                for (int i = 0; i < OrderedColumnInfoList.Count; i++)
                {
                    // The matching rule is the same as in InsertIntoDb: a "(Header)" substring or
                    // an exact name, first match wins. A visible column that is not in the stored
                    // profile is not added.
                    for (int j = 0; j < ColumnProfilingVM.FetchedColumnsFromMemory.Count; j++)
                    {
                        if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName.Contains("(" + OrderedColumnInfoList[i].Header + ")"))
                        {
                            ColumnProfilingModel columnProfilingModel = new ColumnProfilingModel();
                            columnProfilingModel.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;
                            columnProfilingModel.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            columnProfilingModel.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            columnProfilingModel.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            columnProfilingModel.width = OrderedColumnInfoList[i].width;
                            ProfilingColList.Add(columnProfilingModel);
                            break;
                        }

                        else if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName == OrderedColumnInfoList[i].Header)
                        {
                            ColumnProfilingModel columnProfilingModel = new ColumnProfilingModel();
                            columnProfilingModel.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;
                            columnProfilingModel.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            columnProfilingModel.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            columnProfilingModel.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            columnProfilingModel.width = OrderedColumnInfoList[i].width;
                            ProfilingColList.Add(columnProfilingModel);
                            break;
                        }
                    }
                }


                // Unlike InsertIntoDb, there is no null check here, so oDataAccessLayer1 must
                // already exist when this runs.
                oDataAccessLayer1.OpenConnection(1);

                // The profile's rows are deleted and then rewritten, so columns that are hidden
                // now drop out of the saved profile.
                string deleteQuery = $@"DELETE FROM USER_DEFINED_PROFILE
                WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = '{_columnProfiling}' AND ProfileName = '" + EscapeSqlValue(profileName) + "';";
                oDataAccessLayer1.ExecuteNonQuery(1, deleteQuery, System.Data.CommandType.Text, null);

                int rowsAccepted = 0;

                foreach (ColumnProfilingModel dc in ProfilingColList)
                {
                    string insertQuery = $@"INSERT INTO USER_DEFINED_PROFILE (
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
                                     '-1','-1','" + EscapeSqlValue(dc.ScreenName) + "','" + EscapeSqlValue(dc.ColumnName) + "','" + EscapeSqlValue(profileName) + "','" + dc.ColPriorityValue.ToString() + "','" + dc.DefaultProfile.ToString() + "','" + dc.width.ToString() + "');";

                    // As in InsertIntoDb, only the last insert's row count decides whether the
                    // success message is shown.
                    rowsAccepted = oDataAccessLayer1.ExecuteNonQuery(1, insertQuery, System.Data.CommandType.Text, null);

                }
                if (rowsAccepted > 0)
                    System.Windows.MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e, -1);
            }
            finally
            {
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }
        /// <summary>
        /// Opens the column profile.
        /// </summary>
        private void Open_Column_Profile()
        {
            // An open ProfileSettings window is reused. The tab at index 5 is selected, and Show
            // keeps the window non-modal.
            ProfileSettings ibuy1 = System.Windows.Application.Current.Windows.OfType<ProfileSettings>().FirstOrDefault();
            if (ibuy1 != null)
            {
                ibuy1.Owner = Application.Current.MainWindow;
                ibuy1.Focus();
                ibuy1.MainTabControl.SelectedIndex = 5;
                ibuy1.Show();
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            else
            {
                ibuy1 = new ProfileSettings();
                ibuy1.ResizeMode = ResizeMode.NoResize;
                ibuy1.Owner = Application.Current.MainWindow;
                ibuy1.Activate();
                ibuy1.MainTabControl.SelectedIndex = 5;
                ibuy1.Show();
                var temp = ibuy1.ColumnProfiling.Content;
                // The ColumnProfiling page is created only when the tab has no content yet, so an
                // existing page and its state are kept.
                if (ibuy1.ColumnProfiling.Content == null)
                    ibuy1.ColumnProfiling.Content = new ColumnProfiling();
                // SelectedWindow is set to this screen's key so the profiling page works on this
                // grid's columns.
                ColumnProfilingVM.SelectedWindow = _columnProfiling;

            }
            // Re-registers the window in the shared windows dictionary under its Name. The ?.
            // passes null instead of throwing if ibuy1 is null.
            CommonFunctions.RemoveFromWindowsDict(ibuy1?.Name);
            CommonFunctions.AddInWindowsDict(ibuy1);
        }
        #endregion
        #region Commons for Windows

        /// <summary>
        /// Gets the add sub menu profile h l.
        /// </summary>
        /// <value>The add sub menu profile h l.</value>
        public ObservableCollection<string> AddSubMenuProfile_HL
        {
            // The setter raises PropertyChanged so bindings pick up a replaced collection. Refills
            // done in place through Add and Clear are reported by the collection itself.
            get
            {
                return _AddSubMenuProfile_HL;
            }
            set
            {
                _AddSubMenuProfile_HL = value;
                this.NotifyPropertyChanged("AddSubMenuProfile_HL");
            }
        }
        #endregion

        #region Column Profiling Methods
        /// <summary>
        /// Sets the column profiling.
        /// </summary>
        private void SetColumnProfiling_HL()
        {
            // Applies the user's default profile for the split grid if one exists, and otherwise
            // falls back to the master DEFAULT layout.
            string profileName = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfilingHL);
            if (profileName.Equals(string.Empty) || string.IsNullOrEmpty(profileName))
                GetProfileForWindow_HL("DEFAULT");
            else
                GetProfileForWindow_HL(profileName);
        }


        /// <summary>
        /// Loads the ColumnProfile.
        /// </summary>
        private void Load_Column_Profile_HighLow()
        {
            // The collection is created once and then cleared and refilled in place, so controls
            // bound to it keep the same instance.
            if (AddSubMenuProfile_HL == null)
                AddSubMenuProfile_HL = new ObservableCollection<string>();
            AddSubMenuProfile_HL.Clear();
            ObservableCollection<string> temp = CommonFunctions.LoadColumnProfileForWindows(_columnProfilingHL);
            foreach (var item in temp)
            {
                AddSubMenuProfile_HL.Add(item);
            }
        }


        /// <summary>
        /// Filters the change.
        /// </summary>
        public void FilterChange()
        {
            try
            {
                ICollectionView _collectionView = viewSource.View;
                // Each row is kept only if all four fields start with the trimmed filter text. An
                // empty box matches everything because StartsWith("") is true. Only Account
                // ignores case, by upper-casing both sides; ScripTextbox "50" keeps ScripID
                // "500123" and "50AB".
                Predicate<object> _predicate = new Predicate<object>(item =>
                (((ParentInstructionModel)item).BuyOrSell.Trim().StartsWith(BuySell.ToString().Trim()) && ((ParentInstructionModel)item).OnBehalfDealer.ToString().StartsWith(FilterTxtDealer.ToString().Trim()) && ((ParentInstructionModel)item).ScripID.ToString().StartsWith(ScripTextbox.ToString().Trim()) && ((ParentInstructionModel)item).Account.ToUpperInvariant().ToString().StartsWith(AccountNameTextBox.ToUpperInvariant().ToString().Trim())));
                viewSource.View.Filter = _collectionView.Filter = _predicate;
            }
            catch (Exception ee1)
            {
                ExceptionUtility.LogError(ee1, -1);
            }
        }

        /// <summary>
        /// Filters the change1.
        /// </summary>
        public void FilterChange1()
        {
            try
            {
                // Blank account text leaves the current filter in place. Otherwise Account must
                // equal the upper-cased, trimmed text exactly, and Account itself is not
                // upper-cased.
                if (!string.IsNullOrWhiteSpace(AccountNameTextBox))
                {
                    ICollectionView _collectionView = viewSource.View;
                    Predicate<object> _predicate = item => ((ParentInstructionModel)item).Account.Equals(AccountNameTextBox.ToUpperInvariant().ToString().Trim());
                    _collectionView.Filter = _predicate;
                    viewSource.View.Filter = _collectionView.Filter;
                }
            }
            catch (Exception ee1)
            {
                ExceptionUtility.LogError(ee1, -1);
            }
        }
        /// <summary>
        /// Called when [submenu selection_ high low].
        /// </summary>
        /// <param name="sender">The sender.</param>
        public void OnSubmenuSelection_HighLow(object sender)
        {
            var arg = sender as RoutedEventArgs;
            // The profile name is the Header of the clicked menu item, taken from OriginalSource,
            // so sender must be the RoutedEventArgs of a HeaderedItemsControl click.
            SelectedProfilenameHL = ((System.Windows.Controls.HeaderedItemsControl)(arg.OriginalSource)).Header.ToString();
            ColumnProfilingVM.FetchColumnsFromMemory(SelectedProfilenameHL, _columnProfilingHL);
            ObservableCollection<ColumnProfilingModel> getcolFromMemory = new ObservableCollection<ColumnProfilingModel>();

            getcolFromMemory = ColumnProfilingVM.FetchedColumnsFromMemory;
            List<string> list1 = new List<string>();
            for (int i = 0; i < getcolFromMemory.Count; i++)
            {
                string selectedProfileName = getcolFromMemory.Select(x => x.ColProfile).FirstOrDefault();
                if (SelectedProfilenameHL == selectedProfileName)
                {
                    list1.Add(getcolFromMemory[i].ColumnName);
                }
            }
            // The chosen profile is applied to the split grid, and later saves use it through
            // ProfileNmHL.
            GetProfileForWindow_HL(SelectedProfilenameHL);
        }

        /// <summary>
        /// Gets the profile for window_ high low.
        /// </summary>
        /// <param name="DefProfileName">Name of the definition profile.</param>
        private void GetProfileForWindow_HL(string DefProfileName)
        {
            try
            {
                // Both shared connections are opened up front because the profile may come from
                // the master list (0) or from the user profile table (1).
                MasterSharedMemory.oDataAccessLayer.Connect(0);
                MasterSharedMemory.oDataAccessLayer.OpenConnection(0);
                MasterSharedMemory.oDataAccessLayer1.Connect(1);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection(1);

                DataGrid dg = null;
                dg = System.Windows.Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault().DataGridSplitInstruction;
                // If the user has a default profile, a blank name or DEFAULT resolves to
                // USERDEFAULT; otherwise it resolves to DEFAULT. Any other name is used as given.
                // For example, IsdefProfile false with "" loads the master list, and true with
                // "DEFAULT" loads the user default rows.
                bool IsdefProfile = CommonFunctions.CheckForDefaultProfile(_columnProfilingHL);
                if (oDataAccessLayer1HL == null)
                    oDataAccessLayer1HL = new DataAccessLayer();
                if (IsdefProfile)
                {
                    if (!(DefProfileName.Equals("DEFAULT")) && !string.IsNullOrEmpty(DefProfileName))
                    {
                        ProfileNmHL = DefProfileName;
                        obSQLiteDataReaderHL = ExecuteUserDefaultProfile_HL(ProfileNmHL);
                    }
                    else
                    {
                        ProfileNmHL = "USERDEFAULT";
                        obSQLiteDataReaderHL = ExecuteUserDefaultProfile_HL(ProfileNmHL);

                    }
                }
                else
                {
                    if (DefProfileName != "DEFAULT" && !string.IsNullOrEmpty(DefProfileName))
                    {
                        ProfileNmHL = DefProfileName;
                        obSQLiteDataReaderHL = ExecuteUserDefaultProfile_HL(ProfileNmHL);
                    }
                    else
                    {
                        ProfileNmHL = "DEFAULT";
                        obSQLiteDataReaderHL = ExecuteUserDefaultProfile_HL(ProfileNmHL);
                    }
                }
                var temp = dg.Columns;
                // Every column is hidden first, so only the columns listed by the profile
                // reappear.
                foreach (var item in temp)
                {
                    item.Visibility = Visibility.Hidden;
                }
                int DisplayIndex = 0;
                // Rows arrive in query order, and each row takes the next display position.
                while (obSQLiteDataReaderHL.Read())
                {
                    string ColumnNm = string.Empty;
                    // A column whose stored Width is empty gets 30. DEFAULT rows come from
                    // MASTER_COLUMN_LIST's FieldName, and all other profiles from
                    // USER_DEFINED_PROFILE's ColumnName.
                    int width = 30;
                    if (ProfileNmHL == "DEFAULT")
                    {
                        ColumnNm = obSQLiteDataReaderHL["FieldName"]?.ToString().Trim();
                        string widthStr = oSQLiteDataReaderHL["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(widthStr))
                            width = Convert.ToInt32(widthStr);
                    }
                    else
                    {
                        ColumnNm = obSQLiteDataReaderHL["ColumnName"]?.ToString().Trim();
                        string widthStr = obSQLiteDataReaderHL["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(widthStr))
                            width = Convert.ToInt32(widthStr);
                    }

                    string ColumnName = string.Empty;
                    try
                    {
                        // Takes the text inside the first parentheses, so "Buy Sell(BuyOrSell)"
                        // gives BuyOrSell. A name without '(' makes index 1 throw, and the whole
                        // name is used instead.
                        ColumnName = ColumnNm.Split('(')[1].Split(')')[0];
                    }
                    catch (Exception)
                    {
                        ColumnName = ColumnNm;
                    }

                    DataGridColumn dgChange = null;
                    try
                    {
                        dgChange = dg.Columns.Where(x => x.SortMemberPath.ToString() == ColumnName).FirstOrDefault();
                        // Columns named in this list are left out of the PDF header lists. Any
                        // other column adds its display text before '(' to Column_list_pdf_Header
                        // and its binding name to Column_list_pdf_Header_split.
                        if (!new string[] { "DisplayCreatedMemberBy", "LastUpdated", "TraderName", "SplitInstructionID",
                "StartTime","EndTime","Duration","Interval","MaxVolume","InstructionType","MemberID",
                "DisplayCreatedTraderBy","DisplayUpdatedMemberBy","DisplayUpdatedTraderBy","ParentInstructionID","ScripCode","FirstTradeTime","LastTradeTime","InternalRemarksForSplit","ISIN",
                "RejectionReason","SplitPercentExecution","DeltaMktVolZALVITRO","DeltaMktVolNSE","MktVolZALVITRO","MktVolNSE","Modified Price","Modified Qty"}.Any(x =>
            x.Equals(ColumnName)))
                        {
                            Column_list_pdf_Header.Add(ColumnNm.Split('(')[0]);
                            Column_list_pdf_Header_split.Add(ColumnName);

                        }
                    }
                    catch (Exception)
                    {
                        // A lookup failure skips the row without advancing DisplayIndex, so the
                        // following columns close the gap.
                        continue;
                    }

                    // A profile column with no matching grid column stays hidden, but DisplayIndex
                    // still advances past it.
                    if (dgChange != null)
                    {
                        dgChange.Visibility = Visibility.Visible;
                        dgChange.DisplayIndex = DisplayIndex;
                        dgChange.Width = width;
                    }
                    DisplayIndex = DisplayIndex + 1;
                }
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e, -1);
            }
            finally
            {
                // Connections are closed only when both HL data access layers exist. The shared
                // MasterSharedMemory connections are closed inside the same check.
                if (oDataAccessLayerHL != null && oDataAccessLayer1HL != null)
                {
                    oDataAccessLayerHL.CloseConnection(0);
                    oDataAccessLayer1HL.CloseConnection(1);
                    MasterSharedMemory.oDataAccessLayer.CloseConnection(0);
                    MasterSharedMemory.oDataAccessLayer1.CloseConnection(1);
                    SQLiteConnection.ClearAllPools();
                }
            }
        }

        /// <summary>
        /// Executes the user default profile_ high low.
        /// </summary>
        /// <param name="ProfileNm">The profile nm.</param>
        /// <returns>SQLiteDataReader.</returns>
        private SQLiteDataReader ExecuteUserDefaultProfile_HL(string ProfileNm)
        {
            try
            {
                string FetchCommandStr = string.Empty;
                if (oDataAccessLayerHL == null)
                    oDataAccessLayerHL = new DataAccessLayer();
                // The master list on connection 0 gives the default layout, limited to FEColumns 1
                // or 3 and DefaultColumns 1 or 2. Connection 1 gives either the rows flagged as
                // user default or the rows of one named profile. oDataAccessLayer1HL must already
                // be created, which GetProfileForWindow_HL does before calling this.
                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayerHL.OpenConnection(0);
                    FetchCommandStr = "SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3')  AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='Split Instruction View'";
                    oSQLiteDataReaderHL = oDataAccessLayerHL.ExecuteDataReader(0, FetchCommandStr, System.Data.CommandType.Text, null);
                }
                else if (ProfileNm == "USERDEFAULT")
                {
                    oDataAccessLayer1HL.OpenConnection(1);
                    FetchCommandStr = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='Split Instruction View' AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReaderHL = oDataAccessLayer1HL.ExecuteDataReader(1, FetchCommandStr, System.Data.CommandType.Text, null);
                }
                else
                {
                    oDataAccessLayer1HL.OpenConnection(1);
                    FetchCommandStr = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='Split Instruction View' AND ProfileName ='" + EscapeSqlValue(ProfileNm) + "'";
                    oSQLiteDataReaderHL = oDataAccessLayer1HL.ExecuteDataReader(1, FetchCommandStr, System.Data.CommandType.Text, null);
                }
                // The reader is also kept in oSQLiteDataReaderHL. The caller must read it while
                // its connection is still open.
                return oSQLiteDataReaderHL;
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e, -1);
            }
            // Reached only after an exception. It returns whatever reader the field last held,
            // which may be null or an earlier reader.
            return oSQLiteDataReaderHL;
        }

        #endregion
    }
}
