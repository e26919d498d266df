/*
 * Backs a workspace screen that lists saved profile names and restores previously open windows.
 * PopulateWorkspace reads profile names from the Profile folder and loads the TblWorkSpace rows
 * flagged open into one static collection shared by every instance. The restore command reopens
 * each recorded window by its type name, using its saved bounds. The save command writes the
 * current configuration to a profile file and clears and reloads the list. For traders it then
 * shows the Workspace window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel
{
    public class WorkspaceVM : BaseViewModel
    {
        /// <summary>
        /// Static, so every WorkspaceVM instance reads and appends to the same collection.
        /// </summary>
        private static ObservableCollection<WorkspaceModel> _lstDisplayColumns = new ObservableCollection<WorkspaceModel>();
        /// <summary>
        /// PopulateWorkspace only appends to it.
        /// </summary>
        public static ObservableCollection<WorkspaceModel> lstDisplayColumns
        {
            get { return _lstDisplayColumns; }
            // Raises the static change notification, because instance notification cannot reach
            // bindings to a static property.
            set { _lstDisplayColumns = value; NotifyStaticPropertyChanged("lstDisplayColumns"); }
        }


        /// <summary>
        /// Created on first access to GetInstance. The constructor is public too, and each extra
        /// instance appends the open-window rows to the shared list again.
        /// </summary>
        private static WorkspaceVM _getinstance;
        public static WorkspaceVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                    _getinstance = new WorkspaceVM();
                return _getinstance;
            }
        }

        private List<string> _Workspace;
        public List<string> Workspace
        {
            get
            {
                return _Workspace;
            }
            set
            {
                _Workspace = value;
                NotifyPropertyChanged("Workspace");
            }
        }

        private string _SelectedWorkspace;
        public string SelectedWorkspace
        {
            get
            {
                return _SelectedWorkspace;
            }
            set
            {
                _SelectedWorkspace = value;
                NotifyPropertyChanged("SelectedWorkspace");
            }
        }

        private RelayCommand _SaveWorkspace;
        public RelayCommand SaveWorkspace
        {
            get
            {
                // Built once on first access; it passes a null hotkey to the save handler.
                return _SaveWorkspace ?? (_SaveWorkspace = new RelayCommand(e => SaveWorkspace_Click(null)));
            }
        }

        private RelayCommand _RestoreWorkspace;
        public RelayCommand RestoreWorkspace
        {
            get
            {
                return _RestoreWorkspace ?? (_RestoreWorkspace = new RelayCommand(e => RestoreWorkspace_Click()));
            }
        }

        public WorkspaceVM()
        {
            PopulateWorkspace();
        }

        /// <summary>
        /// Opens each saved window that is not open yet where it stood when saved.
        /// </summary>
        private void RestoreWorkspace_Click()
        {
            // Walks the rows PopulateWorkspace loaded, so it restores nothing until population has
            // succeeded.
            foreach (WorkspaceModel item in lstDisplayColumns)
            {
                try
                {
                    // WindowName must be a full type name in this assembly. A missing type or a
                    // type that is not a Window is skipped quietly.
                    Type type = typeof(WorkspaceVM).Assembly.GetType(item.WindowName);
                    if (type == null || !typeof(Window).IsAssignableFrom(type))
                        continue;
                    // Reuses an open window of exactly this type, otherwise creates one through
                    // its parameterless constructor. If construction throws, the catch below logs
                    // it.
                    Window window = Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.GetType() == type) ?? (Window)Activator.CreateInstance(type);
                    // AdditionalData is read as "Left,Top,Width,Height", for example
                    // "10,20,800,600". Null or any other part count leaves the window's bounds as
                    // they are.
                    string[] place = (item.AdditionalData ?? string.Empty).Split(',');
                    if (place.Length == 4)
                    {
                        window.Left = Convert.ToDouble(place[0]);
                        window.Top = Convert.ToDouble(place[1]);
                        window.Width = Convert.ToDouble(place[2]);
                        window.Height = Convert.ToDouble(place[3]);
                    }
                    window.Show();
                }
                catch (Exception ex)
                {
                    // Logs the failure and moves on, so one bad row does not stop the others.
                    ExceptionUtility.LogError(ex);
                }
            }
        }

        private void PopulateWorkspace()
        {
            DataAccessLayer dataaccess = new DataAccessLayer();
            // The Substring strips the prefix, so "TwsProABC.ini" gives "ABC". A missing Profile
            // folder throws into the empty catch, which leaves Workspace unchanged and loads no
            // rows.
            try
            {
                // The saved workspaces: the profiles Profile/TwsPro<name>.ini that the save writes.
                Workspace = Directory.GetFiles(System.IO.Path.Combine(UtilityApplicationDetails.GetInstance.CurrentDirectory, "Profile"), "TwsPro*.ini").Select(x => System.IO.Path.GetFileNameWithoutExtension(x).Substring("TwsPro".Length)).ToList();

                // Connection slot 1 is used for opening, querying and closing.
                dataaccess.OpenConnection(1);
                // Only rows marked open are loaded; closed windows are never restored.
                string Query = "SELECT * FROM TblWorkSpace WHERE IsOpen=1;";

                SQLiteDataReader rdr = dataaccess.ExecuteDataReader(1, Query, System.Data.CommandType.Text, null);
                List<WorkspaceModel> lst = new List<WorkspaceModel>();
                while (rdr.Read())
                {
                    WorkspaceModel objWorkspaceMdl = new WorkspaceModel();

                    // An empty or null column leaves the model's default value in place.
                    string WindowName = rdr["WindowName"]?.ToString().Trim();
                    if (!string.IsNullOrEmpty(WindowName)) objWorkspaceMdl.WindowName = WindowName;

                    string IsOpen = rdr["IsOpen"]?.ToString().Trim();
                    // A non-numeric IsOpen throws and ends population. Rows already read are lost
                    // because they have not yet been added to the shared list.
                    if (!string.IsNullOrEmpty(IsOpen)) objWorkspaceMdl.IsOpen = Convert.ToInt32(IsOpen);

                    string AdditionalData = rdr["AdditionalData"]?.ToString().Trim();
                    if (!string.IsNullOrEmpty(AdditionalData)) objWorkspaceMdl.AdditionalData = AdditionalData;

                    lst.Add(objWorkspaceMdl);
                }

                // Appends only after every row has been read, so a mid-read failure adds nothing.
                foreach (WorkspaceModel item in lst)
                {
                    // Appends without clearing, so a caller that repopulates must Clear first, as
                    // the save handler does.
                    lstDisplayColumns.Add(item);
                }

            }
            catch (Exception)
            { return; }
            finally  // use to dispose the class.
            {
                // Runs even after the early return in the catch, so the connection is closed on
                // failure too.
                dataaccess.CloseConnection(1);
            }
        }

        private void SaveOpenWindows_Click()
        {
            bool isOpen = false;
            WindowCollection wc = new WindowCollection();
            wc = Application.Current.Windows;

            int wcCount = wc.Count;
            for (int i = wcCount - 1; i >= 0; i--)
            {
                Window oWindow = wc[i];
                string[] array = { "Microsoft.XamlDiagnostics.WpfTap.WpfVisualTreeService.Adorners.AdornerLayerWindow",
                                   "CommonFrontEnd.View.MainWindow",
                                   "CommonFrontEnd.View.CommonMessagingWindow",
                                   "CommonFrontEnd.View.Trade.PersonalDownloadProgessWindow",
                                   "System.Windows.Window" };
                if (!array.Any(x => x == oWindow.ToString()))
                {
                    if (oWindow.Visibility == Visibility.Visible)
                    {
                        if (oWindow.WindowState == WindowState.Maximized || oWindow.WindowState == WindowState.Normal)
                        {
                            if (isOpen == false)
                            {
                                if (oWindow.ToString() == "CommonFrontEnd.View.BulkPriceChnage")
                                {
                                    oWindow.Close();
                                }
                                else
                                {
                                    oWindow.Hide();
                                }
                                isOpen = true;
                            }
                            else
                            {
                                oWindow.Focus();
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saves the current layout as a profile and, for traders, brings up the Workspace window.
        /// </summary>
        private void SaveWorkspace_Click(Common.HotKey _hotKey)
        {
            // Does nothing when no user is logged in.
            if (UtilityLoginDetails.GETInstance.IsLoggedIN)
            {

                try
                {
                    string Path = string.Empty;
                    // MemberId is followed by TraderId padded to five digits; MemberId "1" and
                    // TraderId 42 give "100042". The guard skips saving when the result is
                    // "000000".
                    string userName = String.Format("{0}{1}", UtilityLoginDetails.GETInstance.MemberId, Convert.ToString(UtilityLoginDetails.GETInstance.TraderId).PadLeft(5, '0'));
                    if (!string.IsNullOrEmpty(userName) && userName != "000000")
                    {
                        // The placeholder OOOOOO is replaced with the login's FileName. FileName
                        // "ABC" writes Profile/TwsProABC.ini, which PopulateWorkspace later lists
                        // as "ABC".
                        DirectoryInfo d = new DirectoryInfo(System.IO.Path.GetFullPath(System.IO.Path.Combine(UtilityApplicationDetails.GetInstance.CurrentDirectory, @"Profile/TwsProOOOOOO.ini")));

                        Path = d.ToString().Replace("OOOOOO", UtilityLoginDetails.GETInstance.FileName);
                        ReadConfigurations.SaveConfigurationTWSProfileINI(Path);
                        // Clears first because PopulateWorkspace only appends; without this every
                        // row would appear twice.
                        lstDisplayColumns.Clear();
                        PopulateWorkspace();
                    }

                    // Only the Trader role reaches the Workspace window; other roles save and stop
                    // here.
                    if (UtilityLoginDetails.GETInstance.Role == Common.Enumerations.Role.Trader.ToString())
                    {
                        // Reuses an existing Workspace window if one is open. Otherwise it creates
                        // one owned by the main window, so it stays tied to the main window.
                        Workspace WKSP = Application.Current.Windows.OfType<Workspace>().FirstOrDefault();
                        if (WKSP != null)
                        {
                            WKSP.Activate();
                            WKSP.Show();
                        }
                        else
                        {
                            WKSP = new Workspace();
                            WKSP.Activate();
                            WKSP.Owner = Application.Current.MainWindow;
                            WKSP.Activate();
                            WKSP.Show();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in saving or showing is logged and not rethrown.
                    ExceptionUtility.LogError(ex);
                }
                finally
                {
                }
            }
        }
    }
}
