using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The user's workspace: the windows open when it was saved and where they stood. Kept in the
    /// user's profile INI (Profile/TwsPro&lt;name&gt;.ini, section [Workspace]) and in TblWorkSpace,
    /// whose rows with IsOpen=1 are the windows to open again.
    /// </summary>
    public static class ReadConfigurations
    {
        private const string WorkspaceSection = "Workspace";

        /// <summary>
        /// The windows never saved: the main window and the program's own message windows.
        /// </summary>
        private static readonly string[] NotSaved = { "CommonFrontEnd.View.MainWindow", "CommonFrontEnd.View.CommonMessagingWindow", "CommonFrontEnd.View.Trade.PersonalDownloadProgessWindow", "CommonFrontEnd.View.Workspace" };

        public static void SaveConfigurationTWSProfileINI(string path)
        {
            List<WorkspaceModel> windows = new List<WorkspaceModel>();
            foreach (Window window in Application.Current.Windows)
            {
                string name = window.GetType().FullName;
                if (window.IsVisible && name.StartsWith("CommonFrontEnd.") && !NotSaved.Contains(name))
                    windows.Add(new WorkspaceModel { WindowName = name, IsOpen = 1, AdditionalData = string.Join(",", (int)window.Left, (int)window.Top, (int)window.Width, (int)window.Height) });
            }
            SaveWorkspace(windows, path);
        }

        /// <summary>
        /// Marks every stored window closed, then stores the given ones as open, in the table and
        /// in the INI file at path.
        /// </summary>
        public static void SaveWorkspace(IEnumerable<WorkspaceModel> windows, string path)
        {
            IniParser profile = new IniParser(path);
            DataAccessLayer dataAccess = new DataAccessLayer();
            try
            {
                dataAccess.ExecuteNonQuery((int)DBConstants.USERDATADIR, "UPDATE TblWorkSpace SET IsOpen=0", CommandType.Text);
                int index = 0;
                foreach (WorkspaceModel window in windows)
                {
                    dataAccess.ExecuteNonQuery((int)DBConstants.USERDATADIR,
                        "INSERT OR REPLACE INTO TblWorkSpace (WindowName,IsOpen,AdditionalData) VALUES (@name,@open,@data)",
                        CommandType.Text, new[] { new SQLiteParameter("@name", window.WindowName), new SQLiteParameter("@open", window.IsOpen), new SQLiteParameter("@data", window.AdditionalData ?? string.Empty) });
                    profile.AddSetting(WorkspaceSection, "Window" + (++index), window.WindowName + "," + window.AdditionalData);
                }
                profile.AddSetting(WorkspaceSection, "Count", index.ToString());
                profile.SaveSettings();
            }
            finally
            {
                dataAccess.CloseConnection((int)DBConstants.USERDATADIR);
            }
        }
    }
}
