/*
 * Edits per-screen column profiles for the grids: which columns a screen shows, in what order and
 * width, and which profile is the screen's default. Most state is static and bound through
 * StaticPropertyChanged, while one lazily created instance holds the editor list. Choosing
 * SelectedWindow reloads the profile names and picks the screen's flagged default, or DEFAULT.
 * Through the SelectedColProfile setter, that choice rebuilds ColumnCollection. Stored profiles
 * are rows of USER_DEFINED_PROFILE for MemberID and TraderID '-1', one row per column and read
 * back by rowid, while DEFAULT is built from the master list in memory. Saving deletes and
 * re-inserts a profile's rows, then refreshes the names.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// Column profiles of the grids (ProfileSettings tab 5). The columns a screen offers come from
    /// MASTER_COLUMN_LIST (MemoryManager.ReadColumnHeaders keeps them in
    /// MasterSharedMemory.objTouchlineCollection); the user's profiles are the rows of
    /// USER_DEFINED_PROFILE for that screen, one row a column, in display order. "DEFAULT" is the
    /// master list and is never written.
    /// </summary>
    public class ColumnProfilingVM : BaseViewModel
    {
        /// <summary>
        /// The built-in profile name. UpdateColumnProfiles puts it first in every list,
        /// SaveProfile_Click refuses it in any letter case, and DeleteProfile_Click refuses it.
        /// </summary>
        public const string DEFAULTPROFILE = "DEFAULT";

        #region Properties

        /// <summary>
        /// Created lazily on first use. The static SelectedColProfile setter calls through it to
        /// rebuild the editor list, so the first profile change creates the instance if the view
        /// has not.
        /// </summary>
        private static ColumnProfilingVM _getInstance;
        public static ColumnProfilingVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new ColumnProfilingVM();
                return _getInstance;
            }
        }

        /// <summary>
        /// WPF hears a static property's change through this event of the class that declares it.
        /// </summary>
        public static event EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
        /// <summary>
        /// The event starts with an empty delegate, so it is never null and can be raised here
        /// without a check.
        /// </summary>
        public static void NotifyStaticPropertyChanged(string propertyName) => StaticPropertyChanged(null, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        private static ObservableCollection<string> _WindowNameCollection = new ObservableCollection<string>();
        public static ObservableCollection<string> WindowNameCollection
        {
            get { return _WindowNameCollection; }
            // Only replacing the collection raises the change, so the code here always assigns a
            // new collection rather than editing the old one.
            set { _WindowNameCollection = value; NotifyStaticPropertyChanged("WindowNameCollection"); }
        }

        private static string _SelectedWindow;
        public static string SelectedWindow
        {
            get { return _SelectedWindow; }
            set
            {
                _SelectedWindow = value;
                NotifyStaticPropertyChanged("SelectedWindow");
                // Names are reloaded before a profile is chosen, so the combo already lists the
                // profile about to be selected.
                UpdateColumnProfiles();
                // An empty result (no profile flagged, or a failed read) falls back to DEFAULT.
                // Setting SelectedColProfile then rebuilds the column list.
                string defaultProfile = CheckUserDefaultProfilePresentOrNNot(value);
                SelectedColProfile = string.IsNullOrEmpty(defaultProfile) ? DEFAULTPROFILE : defaultProfile;
            }
        }

        private static ObservableCollection<string> _cmbCreatedProfileNameCollection = new ObservableCollection<string> { DEFAULTPROFILE };
        public static ObservableCollection<string> cmbCreatedProfileNameCollection
        {
            get { return _cmbCreatedProfileNameCollection; }
            set { _cmbCreatedProfileNameCollection = value; NotifyStaticPropertyChanged("cmbCreatedProfileNameCollection"); }
        }

        private static string _SelectedColProfile;
        public static string SelectedColProfile
        {
            get { return _SelectedColProfile; }
            set
            {
                _SelectedColProfile = value;
                NotifyStaticPropertyChanged("SelectedColProfile");
                // Every assignment, even of the same name, rereads the profile and rebuilds
                // ColumnCollection.
                GetInstance.ShowProfileColumns();
            }
        }

        private static bool _isDeleteChecked;
        public static bool isDeleteChecked
        {
            get { return _isDeleteChecked; }
            set { _isDeleteChecked = value; NotifyStaticPropertyChanged("isDeleteChecked"); }
        }

        /// <summary>
        /// Rows of the profile last read by FetchColumnsFromMemory. ShowProfileColumns reads them,
        /// and IsDefaultProfile is derived from them, right after each fetch.
        /// </summary>
        private static ObservableCollection<ColumnProfilingModel> _FetchedColumnsFromMemory = new ObservableCollection<ColumnProfilingModel>();
        public static ObservableCollection<ColumnProfilingModel> FetchedColumnsFromMemory
        {
            get { return _FetchedColumnsFromMemory; }
            set { _FetchedColumnsFromMemory = value; NotifyStaticPropertyChanged("FetchedColumnsFromMemory"); }
        }

        /// <summary>
        /// The profile names of a screen, each as FieldName with its ScreenName.
        /// </summary>
        private ObservableCollection<TouchlineWindow> _DuplicateCheckMemory = new ObservableCollection<TouchlineWindow>();
        public ObservableCollection<TouchlineWindow> DuplicateCheckMemory
        {
            get { return _DuplicateCheckMemory; }
            set { _DuplicateCheckMemory = value; NotifyPropertyChanged("DuplicateCheckMemory"); }
        }

        private ObservableCollection<TouchlineWindow> _ColumnCollection = new ObservableCollection<TouchlineWindow>();
        public ObservableCollection<TouchlineWindow> ColumnCollection
        {
            get { return _ColumnCollection; }
            set { _ColumnCollection = value; NotifyPropertyChanged("ColumnCollection"); }
        }

        private TouchlineWindow _MySelectedItem;
        public TouchlineWindow MySelectedItem
        {
            get { return _MySelectedItem; }
            set { _MySelectedItem = value; NotifyPropertyChanged("MySelectedItem"); }
        }

        private string _NewProfileName;
        public string NewProfileName
        {
            get { return _NewProfileName; }
            set { _NewProfileName = value; NotifyPropertyChanged("NewProfileName"); }
        }

        /// <summary>
        /// Taken from the loaded profile's rows and written into every row on save. When true,
        /// UpdateDefaultProfile then clears the flag on the screen's other profiles.
        /// </summary>
        private bool _IsDefaultProfile;
        public bool IsDefaultProfile
        {
            get { return _IsDefaultProfile; }
            set { _IsDefaultProfile = value; NotifyPropertyChanged("IsDefaultProfile"); }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        #endregion

        #region Commands

        private RelayCommand _SaveProfile;
        public RelayCommand SaveProfile
        {
            get { return _SaveProfile ?? (_SaveProfile = new RelayCommand(e => SaveProfile_Click())); }
        }

        private RelayCommand _DeleteProfile;
        public RelayCommand DeleteProfile
        {
            get { return _DeleteProfile ?? (_DeleteProfile = new RelayCommand(e => DeleteProfile_Click())); }
        }

        private RelayCommand _MoveUp;
        public RelayCommand MoveUp
        {
            // A step of -1 moves the selected column one place up in ColumnCollection, whose order
            // is the order saved.
            get { return _MoveUp ?? (_MoveUp = new RelayCommand(e => MoveSelectedColumn(-1))); }
        }

        private RelayCommand _MoveDown;
        public RelayCommand MoveDown
        {
            get { return _MoveDown ?? (_MoveDown = new RelayCommand(e => MoveSelectedColumn(1))); }
        }

        #endregion

        public ColumnProfilingVM()
        {
            // One entry per distinct screen in the master list, in first-seen order.
            WindowNameCollection = new ObservableCollection<string>(MasterSharedMemory.objTouchlineCollection.Select(x => x.ScreenName).Distinct());
        }

        #region Profile store

        /// <summary>
        /// The name of the screen's profile flagged as the user's default, or "" when none is.
        /// </summary>
        public static string CheckUserDefaultProfilePresentOrNNot(string screenName)
        {
            DataAccessLayer dataAccess = new DataAccessLayer();
            try
            {
                // Flags are stored as bool.ToString(), which gives "True", so they are matched as
                // text. LIMIT 1 returns a single name even when several rows carry the flag.
                object name = dataAccess.ExecuteScalar((int)DBConstants.USERDATADIR,
                    "SELECT ProfileName FROM USER_DEFINED_PROFILE WHERE MemberID='-1' AND TraderID='-1' AND ScreenName=@screen AND (DefProfile='True' OR DefProfile='TRUE') LIMIT 1",
                    CommandType.Text, new[] { new SQLiteParameter("@screen", screenName) });
                // No row gives null, and a NULL name gives DBNull; both become "".
                return name == null || name == DBNull.Value ? string.Empty : name.ToString();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                // A failed read counts as no default, so the caller falls back to DEFAULT.
                return string.Empty;
            }
            finally
            {
                // The finally block closes the connection on every path, including both returns
                // above.
                dataAccess.CloseConnection((int)DBConstants.USERDATADIR);
            }
        }

        /// <summary>
        /// Reads the columns of one profile of a screen into FetchedColumnsFromMemory, in display
        /// order. "DEFAULT" gives the screen's default columns of the master list.
        /// </summary>
        public static void FetchColumnsFromMemory(string profileName, string screenName)
        {
            ObservableCollection<ColumnProfilingModel> columns = new ObservableCollection<ColumnProfilingModel>();
            if (string.IsNullOrEmpty(profileName) || profileName == DEFAULTPROFILE)
            {
                // DEFAULT holds the screen's master entries whose FEColumns is 1 or 3 and whose
                // DefaultColumns is 1 or 2. Any other combination is left out.
                foreach (TouchlineWindow master in MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == screenName && (x.FEColumns == 1 || x.FEColumns == 3) && (x.DefaultColumns == 1 || x.DefaultColumns == 2)))
                {
                    // ColPriorityValue takes the master's DefaultColumns. DefaultProfile is false,
                    // so DEFAULT never counts as the user's default.
                    columns.Add(new ColumnProfilingModel { ScreenName = screenName, ColumnName = master.FieldName, ColProfile = DEFAULTPROFILE, ColPriorityValue = master.DefaultColumns, width = master.width, DefaultProfile = false });
                }
                FetchedColumnsFromMemory = columns;
                return;
            }

            DataAccessLayer dataAccess = new DataAccessLayer();
            try
            {
                // ORDER BY rowid returns the rows in insertion order, which is the order
                // SaveProfile_Click inserted them, so the display order survives a round trip.
                using (SQLiteDataReader reader = dataAccess.ExecuteDataReader((int)DBConstants.USERDATADIR,
                    "SELECT ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width FROM USER_DEFINED_PROFILE WHERE MemberID='-1' AND TraderID='-1' AND ScreenName=@screen AND ProfileName=@profile ORDER BY rowid",
                    CommandType.Text, new[] { new SQLiteParameter("@screen", screenName), new SQLiteParameter("@profile", profileName) }))
                {
                    while (reader.Read())
                    {
                        ColumnProfilingModel column = new ColumnProfilingModel();
                        column.ScreenName = Convert.ToString(reader["ScreenName"]);
                        column.ColumnName = Convert.ToString(reader["ColumnName"]);
                        column.ColProfile = Convert.ToString(reader["ProfileName"]);
                        // A NULL priority reads as 0 instead of failing the conversion, and the
                        // same holds for Width below.
                        column.ColPriorityValue = Convert.ToInt16(reader["ColPriorityVal"] == DBNull.Value ? 0 : reader["ColPriorityVal"]);
                        // The comparison ignores case, so "True" and "TRUE" both set the flag.
                        column.DefaultProfile = string.Equals(Convert.ToString(reader["DefProfile"]), "True", StringComparison.OrdinalIgnoreCase);
                        column.width = Convert.ToInt32(reader["Width"] == DBNull.Value ? 0 : reader["Width"]);
                        columns.Add(column);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown. Whatever rows were read before it are
                // still published below, possibly none.
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                dataAccess.CloseConnection((int)DBConstants.USERDATADIR);
            }
            FetchedColumnsFromMemory = columns;
        }

        /// <summary>
        /// Fills DuplicateCheckMemory with the names of the screen's stored profiles.
        /// </summary>
        public void LoadFileNameForCheckingDuplication(string screenName)
        {
            ObservableCollection<TouchlineWindow> names = new ObservableCollection<TouchlineWindow>();
            // Each name is wrapped in a TouchlineWindow only to carry FieldName and ScreenName.
            foreach (string name in ReadProfileNames(screenName))
                names.Add(new TouchlineWindow { FieldName = name, ScreenName = screenName });
            DuplicateCheckMemory = names;
        }

        /// <summary>
        /// Makes profileName the screen's only default: every other profile of the screen loses the
        /// flag. The caller then writes the new profile's rows flagged as default.
        /// </summary>
        public void UpdateDefaultProfile(string profileName, string screenName)
        {
            DataAccessLayer dataAccess = new DataAccessLayer();
            try
            {
                // Clearing the other profiles before flagging this one leaves profileName as the
                // screen's only flagged profile once both statements succeed. If the first
                // statement throws, the catch skips the second.
                dataAccess.ExecuteNonQuery((int)DBConstants.USERDATADIR,
                    "UPDATE USER_DEFINED_PROFILE SET DefProfile='False' WHERE MemberID='-1' AND TraderID='-1' AND ScreenName=@screen AND ProfileName<>@profile",
                    CommandType.Text, new[] { new SQLiteParameter("@screen", screenName), new SQLiteParameter("@profile", profileName) });
                dataAccess.ExecuteNonQuery((int)DBConstants.USERDATADIR,
                    "UPDATE USER_DEFINED_PROFILE SET DefProfile='True' WHERE MemberID='-1' AND TraderID='-1' AND ScreenName=@screen AND ProfileName=@profile",
                    CommandType.Text, new[] { new SQLiteParameter("@screen", screenName), new SQLiteParameter("@profile", profileName) });
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                dataAccess.CloseConnection((int)DBConstants.USERDATADIR);
            }
        }

        /// <summary>
        /// Reloads the profile names of the selected screen: "DEFAULT" first, then the stored ones.
        /// </summary>
        public static void UpdateColumnProfiles()
        {
            // DEFAULT is added in code because it has no rows in the table. ReadProfileNames
            // returns the stored names sorted, with DISTINCT because each profile has one row per
            // column.
            ObservableCollection<string> names = new ObservableCollection<string> { DEFAULTPROFILE };
            if (!string.IsNullOrEmpty(SelectedWindow))
            {
                foreach (string name in ReadProfileNames(SelectedWindow))
                    names.Add(name);
            }
            // Assigned as a new collection so the static change notice reaches the combo.
            cmbCreatedProfileNameCollection = names;
        }

        private static List<string> ReadProfileNames(string screenName)
        {
            List<string> names = new List<string>();
            DataAccessLayer dataAccess = new DataAccessLayer();
            try
            {
                using (SQLiteDataReader reader = dataAccess.ExecuteDataReader((int)DBConstants.USERDATADIR,
                    "SELECT DISTINCT ProfileName FROM USER_DEFINED_PROFILE WHERE MemberID='-1' AND TraderID='-1' AND ScreenName=@screen ORDER BY ProfileName",
                    CommandType.Text, new[] { new SQLiteParameter("@screen", screenName) }))
                {
                    while (reader.Read())
                        names.Add(Convert.ToString(reader["ProfileName"]));
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                dataAccess.CloseConnection((int)DBConstants.USERDATADIR);
            }
            return names;
        }

        #endregion

        #region Editor

        /// <summary>
        /// Lists the selected screen's columns, those of the selected profile checked and first, in
        /// the profile's order.
        /// </summary>
        private void ShowProfileColumns()
        {
            ObservableCollection<TouchlineWindow> columns = new ObservableCollection<TouchlineWindow>();
            if (!string.IsNullOrEmpty(SelectedWindow))
            {
                FetchColumnsFromMemory(SelectedColProfile, SelectedWindow);
                // Copies of the master entries are made, so the check, enable and width values set
                // below do not change the shared master list.
                List<TouchlineWindow> master = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == SelectedWindow)
                    .Select(x => new TouchlineWindow { ScreenName = x.ScreenName, FieldName = x.FieldName, DefaultColumns = x.DefaultColumns, FEColumns = x.FEColumns, width = x.width }).ToList();
                foreach (ColumnProfilingModel profileColumn in FetchedColumnsFromMemory)
                {
                    // A profile column no longer in the master list is dropped. A column named
                    // twice in the profile is listed once, at its first position.
                    TouchlineWindow column = master.FirstOrDefault(x => x.FieldName == profileColumn.ColumnName);
                    if (column == null || columns.Contains(column))
                        continue;
                    column.LstColumnIsChecked = true;
                    // A checked column whose DefaultColumns is 1 cannot be unchecked; every other
                    // column can.
                    column.IsLstColumnEnabled = column.DefaultColumns != 1;
                    // The width comes from the profile, not from the master.
                    column.width = profileColumn.width;
                    columns.Add(column);
                }
                // The remaining master columns follow, unchecked and editable, in master order.
                // With master [A, B, C] and profile [C, A], the list is C and A checked, then B
                // unchecked.
                foreach (TouchlineWindow column in master.Where(x => !columns.Contains(x)))
                {
                    column.LstColumnIsChecked = false;
                    column.IsLstColumnEnabled = true;
                    columns.Add(column);
                }
            }
            ColumnCollection = columns;
            // For DEFAULT, or an empty fetch, this is false, since those rows carry DefaultProfile
            // false or there are none.
            IsDefaultProfile = FetchedColumnsFromMemory.Any(x => x.DefaultProfile);
        }

        private void MoveSelectedColumn(int step)
        {
            if (MySelectedItem == null)
                return;
            int index = ColumnCollection.IndexOf(MySelectedItem);
            // With three columns, moving the first up gives target -1 and moving the last down
            // gives target 3; both are ignored. An index of -1 means the item is no longer in the
            // list.
            int target = index + step;
            if (index < 0 || target < 0 || target >= ColumnCollection.Count)
                return;
            ColumnCollection.Move(index, target);
        }

        /// <summary>
        /// Stores the checked columns, in the listed order, as the profile named in NewProfileName
        /// (or the selected one when no new name is given). Returns the rows written.
        /// </summary>
        public int SaveProfile_Click()
        {
            // A typed name saves a new profile or replaces a stored one of that name. With no name
            // typed, the selected profile is overwritten.
            string profileName = string.IsNullOrWhiteSpace(NewProfileName) ? SelectedColProfile : NewProfileName.Trim();
            if (string.IsNullOrEmpty(SelectedWindow))
            {
                Message = "Select a window";
                return 0;
            }
            // The comparison ignores case, so "default" is refused as well.
            if (string.IsNullOrEmpty(profileName) || profileName.Equals(DEFAULTPROFILE, StringComparison.OrdinalIgnoreCase))
            {
                Message = "Enter Profile Name for saving Exchange Default Profile";
                return 0;
            }
            // Only letters and digits are allowed: "Intraday2" passes, while "My Profile" fails on
            // the space.
            if (!profileName.All(char.IsLetterOrDigit))
            {
                Message = "Only Alphanumeric characters are allowed";
                return 0;
            }
            // Only checked columns are stored, in the order ColumnCollection holds after any
            // moves.
            List<TouchlineWindow> checkedColumns = ColumnCollection.Where(x => x.LstColumnIsChecked).ToList();
            if (checkedColumns.Count == 0)
            {
                Message = "Select at least one column";
                return 0;
            }

            int rows = 0;
            DataAccessLayer dataAccess = new DataAccessLayer();
            try
            {
                // Deleting the old rows first makes saving an existing name replace that profile
                // rather than add to it.
                dataAccess.ExecuteNonQuery((int)DBConstants.USERDATADIR,
                    "DELETE FROM USER_DEFINED_PROFILE WHERE MemberID='-1' AND TraderID='-1' AND ScreenName=@screen AND ProfileName=@profile",
                    CommandType.Text, new[] { new SQLiteParameter("@screen", SelectedWindow), new SQLiteParameter("@profile", profileName) });
                foreach (TouchlineWindow column in checkedColumns)
                {
                    // Each checked column becomes one row, with the master's DefaultColumns as
                    // priority and the text "True" or "False" as the default flag. rows sums what
                    // ExecuteNonQuery returns for each insert.
                    rows += dataAccess.ExecuteNonQuery((int)DBConstants.USERDATADIR,
                        "INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width) VALUES ('-1','-1',@screen,@column,@profile,@priority,@default,@width)",
                        CommandType.Text, new[]
                        {
                            new SQLiteParameter("@screen", SelectedWindow), new SQLiteParameter("@column", column.FieldName),
                            new SQLiteParameter("@profile", profileName), new SQLiteParameter("@priority", column.DefaultColumns),
                            new SQLiteParameter("@default", IsDefaultProfile.ToString()), new SQLiteParameter("@width", column.width)
                        });
                }
            }
            catch (Exception ex)
            {
                // On error the method returns 0 with a message and skips the default update and
                // refresh below.
                ExceptionUtility.LogError(ex);
                Message = "Error While Saving Profile";
                return 0;
            }
            finally
            {
                dataAccess.CloseConnection((int)DBConstants.USERDATADIR);
            }

            // Runs after the inserts, so the flag is set on this profile and cleared on the
            // screen's other profiles.
            if (IsDefaultProfile)
                UpdateDefaultProfile(profileName, SelectedWindow);
            NewProfileName = string.Empty;
            UpdateColumnProfiles();
            // Writing the field and raising the change directly selects the saved name in the
            // combo without the setter. The columns just arranged are therefore not reread.
            _SelectedColProfile = profileName;
            NotifyStaticPropertyChanged("SelectedColProfile");
            Message = "Column Profile Saved Successfully";
            return rows;
        }

        /// <summary>
        /// Deletes the selected profile of the selected screen. DEFAULT stays.
        /// </summary>
        public void DeleteProfile_Click()
        {
            // No window, no profile or DEFAULT all stop here with the same message.
            if (string.IsNullOrEmpty(SelectedWindow) || string.IsNullOrEmpty(SelectedColProfile) || SelectedColProfile == DEFAULTPROFILE)
            {
                Message = "Exchange Default Profile cannot be deleted";
                return;
            }
            DataAccessLayer dataAccess = new DataAccessLayer();
            try
            {
                dataAccess.ExecuteNonQuery((int)DBConstants.USERDATADIR,
                    "DELETE FROM USER_DEFINED_PROFILE WHERE MemberID='-1' AND TraderID='-1' AND ScreenName=@screen AND ProfileName=@profile",
                    CommandType.Text, new[] { new SQLiteParameter("@screen", SelectedWindow), new SQLiteParameter("@profile", SelectedColProfile) });
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                dataAccess.CloseConnection((int)DBConstants.USERDATADIR);
            }
            // The delete option is cleared after each attempt that reaches the database, even one
            // that failed and was logged.
            isDeleteChecked = false;
            // Names are reloaded before DEFAULT is selected, so the deleted name is gone from the
            // combo. Selecting DEFAULT then rebuilds the column list from the master list.
            UpdateColumnProfiles();
            SelectedColProfile = DEFAULTPROFILE;
            Message = "Profile Deleted";
        }

        #endregion
    }
}
