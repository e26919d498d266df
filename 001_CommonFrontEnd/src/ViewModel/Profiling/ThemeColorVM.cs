/*
 * Lets a dealer pick a background theme, stores the choice in a settings database and applies it
 * by swapping the application's merged resource dictionaries. The constructor connects to the
 * master and settings databases, then loads theme names into StyleType and the static
 * ThemeDictMemory. populateTheme reads a stored theme id back through that dictionary and applies
 * the matching theme. SubmitButtonClick saves the current SelectedStyle for the logged-in member
 * and trader, and applies it only when rows were affected. The connections and the dictionary are
 * static, so every instance shares them, and GetInstance lazily creates one shared instance.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Profiling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Profiling
{
    class ThemeColorVM : BaseViewModel
    {
        /// <summary>
        /// Static, so constructing any instance reconnects and replaces the data access objects
        /// used by all instances.
        /// </summary>
        public static DataAccessLayer oDataAccessLayerMaster = null;
        public static DataAccessLayer oDataAccessLayerSettings = null;
        List<string> _StyleType;
        public List<string> StyleType
        {
            get { return _StyleType; }
            set
            {
                this._StyleType = value;
                NotifyPropertyChanged("StyleType");
            }
        }

        string _SelectedStyle;
        public string SelectedStyle
        {
            get { return _SelectedStyle; }
            set
            {
                _SelectedStyle = value;
                // Any new selection clears Message, so the success text from an earlier submit
                // does not stay on screen.
                this.Message = string.Empty;
                NotifyPropertyChanged("SelectedStyle");
            }
        }


        private RelayCommand _SubmitButton;
        public RelayCommand SubmitButton
        {
            get
            {
                return _SubmitButton ?? (_SubmitButton = new RelayCommand((e) => SubmitButtonClick()));
            }
        }

        /// <summary>
        /// Created on first access. Calling the public constructor directly still builds a separate
        /// instance that overwrites the static connections and reloads themes.
        /// </summary>
        public static ThemeColorVM _getinstance = null;
        public static ThemeColorVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new ThemeColorVM();
                }
                return _getinstance;
            }
        }
        public ThemeColorVM()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Both layers are connected before PopulateThemes, which reads from the master
            // connection.
            oDataAccessLayerMaster = new DataAccessLayer();
            oDataAccessLayerMaster.Connect(Priority.MASTER);

            oDataAccessLayerSettings = new DataAccessLayer();
            oDataAccessLayerSettings.Connect(Priority.SETTINGS);

            PopulateThemes();
        }

        /// <summary>
        /// Keyed by ThemeId. Dictionary.Add throws if an id is already present, including ids added
        /// by an earlier instance, because the dictionary is static.
        /// </summary>
        public static Dictionary<string, ThemesModel> ThemeDictMemory = new Dictionary<string, ThemesModel>();
        private void PopulateThemes()
        {
            StyleType = new List<string>();
            oDataAccessLayerMaster.Connect(Priority.MASTER);
            string query = "SELECT ThemeId,ThemeName FROM BACKGROUND_THEMES";
            SQLiteDataReader dReader = oDataAccessLayerMaster.ExecuteDataReader(Priority.MASTER, query, System.Data.CommandType.Text, null);

            while (dReader.Read())
            {
                ThemesModel th = new ThemesModel();
                th.ThemeId = dReader["ThemeId"].ToString();
                th.ThemeName = dReader["ThemeName"].ToString();
                // Skips BlueTheme and any repeated name. For example, rows (1, Dark) and (2, Dark)
                // store only id 1, and the second row is ignored entirely.
                if (dReader["ThemeName"].ToString() != "BlueTheme" && !StyleType.Contains(dReader["ThemeName"].ToString()))
                {
                    StyleType.Add(dReader["ThemeName"].ToString());
                    ThemeDictMemory.Add(th.ThemeId, th);
                }
            }
            // Only the reader is closed here; the master connection stays as it is.
            dReader.Close();
        }

        RelayCommand _ShortCut_Escape;
        public RelayCommand ShortCut_Escape
        {
            get
            {
                return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand((e) => ThemeColorWindow_Closing(e)));
            }
        }

        private void ThemeColorWindow_Closing(object e)
        {
            // dd and win both refer to the first open ThemeColor window, so they are the same
            // object.
            ThemeColor dd = Application.Current.Windows.OfType<ThemeColor>().FirstOrDefault();
            ThemeColor win = Application.Current.Windows.OfType<ThemeColor>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(win);
            // The owner is re-enabled and activated before this window hides, so input and focus
            // go back to it.
            if (win.Owner != null)
            {
                win.Owner.IsEnabled = true;
                win.Owner.Focus();

                win.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(win?.Name);
            // The window is hidden, not closed, so the same instance can be shown again. Its
            // ErrorMessage is cleared so it reopens empty.
            win.Hide();
            MainWindowVM.FocusOnMainWindow();
            dd.ErrorMessage.Clear();
        }

        ObservableCollection<ThemesModel> _SaveSelectedColumnsInMemory;
        public ObservableCollection<ThemesModel> SaveSelectedColumnsInMemory
        {
            get { return _SaveSelectedColumnsInMemory; }
            set { _SaveSelectedColumnsInMemory = value; NotifyPropertyChanged("SaveSelectedColumnsInMemory"); }
        }

        public string selectedTarget
        {
            get;
            set;
        }

        public static int selectedSource
        {
            get;
            set;
        }
        string _errorMessage;
        public string Message
        {
            get { return _errorMessage; }
            set { _errorMessage = value; NotifyPropertyChanged("Message"); }

        }
        string _CreatedDateTime;
        public string CreatedDateTime
        {
            get { return _CreatedDateTime; }
            set { _CreatedDateTime = value; NotifyPropertyChanged("CreatedDateTime"); }
        }

        public void SubmitButtonClick()
        {
            // With no selection, nothing is saved and Message is left unchanged.
            if (!string.IsNullOrEmpty(SelectedStyle))
            {
                int result=0;
                result=InsertDealerThemeSettings();
                // result is the row count from the insert or update. The catch path also yields 0,
                // so a failed save leaves the current theme in place.
                if (result >0)
                {
                    SaveThemeGlobally(SelectedStyle);
                    this.Message = "Theme Updated Successfully";
                }
            }
        }
        string _MemberID;
        public string MemberID
        {
            get { return _MemberID; }
            set { _MemberID = value; NotifyPropertyChanged("MemberID"); }
        }
        string _TraderID;
        public string TraderID
        {
            get { return _TraderID; }
            set { _TraderID = value; NotifyPropertyChanged("TraderID"); }
        }

        /// <summary>
        /// Reads every stored row without filtering by member or trader. For each row, the last
        /// dictionary entry whose id matches sets SelectedStyle, which also clears Message, and
        /// that theme is applied. If no id matches, SelectedStyle keeps its earlier value and that
        /// theme is applied again. With several rows, the last one read wins.
        /// </summary>
        public void populateTheme()
        {
            oDataAccessLayerSettings.Connect(Priority.SETTINGS);
            oDataAccessLayerSettings.OpenConnection(Priority.SETTINGS);
            string query = "SELECT ThemeId FROM DEALER_STYLE_SETTINGS";
            SQLiteDataReader dReader = oDataAccessLayerSettings.ExecuteDataReader(Priority.SETTINGS, query, System.Data.CommandType.Text, null);
            while (dReader.Read())
            {
                ThemesModel th = new ThemesModel();
                th.ThemeId=dReader["ThemeId"]?.ToString().Trim();
                foreach (var item in ThemeDictMemory.Values.Where(x=>x.ThemeId==th.ThemeId))
                {
                    SelectedStyle = item.ThemeName;
                }
                if (!string.IsNullOrEmpty(SelectedStyle))
                    SaveThemeGlobally(SelectedStyle); 
            }

        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal. For example,
        /// O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        public int InsertDealerThemeSettings()
        {
            int result = 0;
            int recordExist = 0;
            string queryString = string.Empty;
            ThemesModel tt;
            try
            {
                oDataAccessLayerSettings.Connect(Priority.SETTINGS);
                // The count of rows for the current InstId and DealerId decides below whether to
                // insert a new row or update the existing one.
                queryString = "SELECT count(1) as cnt from DEALER_STYLE_SETTINGS where DealerMemberId='" + EscapeSqlValue(UtilityLoginDetails.GETInstance.InstId) + "' and DealerTraderId='" + EscapeSqlValue(UtilityLoginDetails.GETInstance.DealerId) + "'";
                

                recordExist = Convert.ToInt32(oDataAccessLayerSettings.ExecuteScalar(Priority.SETTINGS, queryString, System.Data.CommandType.Text, null));
                // Matches the theme by name and copies only ThemeId and ThemeName, so the
                // CreatedDateTime written below is whatever a new ThemesModel holds. When no name
                // matches, tt is null and using it throws, which the catch turns into a 0 result.
                tt = ThemeDictMemory.Values.Where(x => x.ThemeName==SelectedStyle).Select(c => new ThemesModel { ThemeId = c.ThemeId, ThemeName = c.ThemeName }).FirstOrDefault();

                if (recordExist == 0)
                {
                    queryString = "INSERT INTO DEALER_STYLE_SETTINGS (ThemeId,ThemeName,DealerMemberId,DealerTraderId,CreatedDateTime) VALUES( " +
                   "'" + EscapeSqlValue(tt.ThemeId) + "'," +
                   "'" + EscapeSqlValue(tt.ThemeName) + "'," +
                   "'" + EscapeSqlValue(UtilityLoginDetails.GETInstance.InstId) + "'," +
                   "'" + EscapeSqlValue(UtilityLoginDetails.GETInstance.DealerId) + "'," +
                   "'" + EscapeSqlValue(tt.CreatedDateTime) + "'); ";

                    result = oDataAccessLayerSettings.ExecuteNonQuery(Priority.SETTINGS, queryString, CommandType.Text, null);
                }
                else
                {
                    queryString = "Update DEALER_STYLE_SETTINGS set ThemeId='" + EscapeSqlValue(tt.ThemeId) + "'," +
                    "CreatedDateTime='" + EscapeSqlValue(tt.CreatedDateTime) + "'," +
                    "ThemeName='" + EscapeSqlValue(tt.ThemeName) + "' where " +
                    "DealerMemberId='" + EscapeSqlValue(UtilityLoginDetails.GETInstance.InstId) + "'" +
                    "and DealerTraderId='" + EscapeSqlValue(UtilityLoginDetails.GETInstance.DealerId) + "'";

                    result = oDataAccessLayerSettings.ExecuteNonQuery(Priority.SETTINGS, queryString, CommandType.Text, null);
                }

                // Reached only when the count and the write both succeed.
                oDataAccessLayerSettings.CloseConnection(Priority.SETTINGS);
            }
            catch (Exception ex)
            {
                // Any failure in the count, lookup or write shows this box, logs the exception and
                // returns 0.
                MessageBox.Show("Error While Saving Profile", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                ExceptionUtility.LogError(ex);
                result = 0;
            }
            return result;
        }


        /// <summary>
        /// Clears every merged dictionary before adding the one theme dictionary, so it becomes the
        /// only merged dictionary. A theme name maps to a relative path, for example Dark becomes
        /// Themes/Dark.xaml.
        /// </summary>
        public void SaveThemeGlobally(string theme)
        {
            ResourceDictionary dict = new ResourceDictionary();
            dict.Source = new Uri("Themes/" + theme + ".xaml", UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(dict);
        }

    }


}
