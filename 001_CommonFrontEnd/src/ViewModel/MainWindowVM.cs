using System;
using System.IO;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The main window's view model: the settings files and their parsers, the commands of the
    /// menus and the toolbar, and the memories the windows share.
    /// </summary>
    public partial class MainWindowVM : BaseViewModel
    {
        private static MainWindowVM _getInstance;

        public static MainWindowVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new MainWindowVM();
                return _getInstance;
            }
        }

        /// <summary>
        /// Stands for a number that was not entered; grids show it as an empty cell.
        /// </summary>
        public const int BLANKVALUE = -1;

        #region Settings files
        public static DirectoryInfo TwsINIPath = IniFile("Profile/Tws.ini");
        public static DirectoryInfo BoltINIPath = IniFile("BOLT.ini");
        public static DirectoryInfo INSTINIPath = IniFile("Profile/INST.ini");
        public static DirectoryInfo AlertsINIPath = IniFile("Profile/Alerts.ini");
        public static DirectoryInfo OrderSettingsINIPath = IniFile("Profile/OrderSettings.ini");
        public static DirectoryInfo CPRPath = IniFile("Profile/DefaultCPR.ini");
        public static DirectoryInfo CustomizeColumnFilePath = IniFile("Profile/CustomizeColumn.ini");

        public static IniParser parser = new IniParser(TwsINIPath.ToString());
        public static IniParser ParserBoltIni = new IniParser(BoltINIPath.ToString());
        public static IniParser parserINST = new IniParser(INSTINIPath.ToString());
        public static IniParser parserOS = new IniParser(OrderSettingsINIPath.ToString());
        public static IniParser ParserDefaultCPR = new IniParser(CPRPath.ToString());
        public static IniParser parserCustColFile = new IniParser(CustomizeColumnFilePath.ToString());
        public static IniParser parserCustColFileNetPos = new IniParser(CustomizeColumnFilePath.ToString());

        private static DirectoryInfo IniFile(string relativePath)
        {
            return new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, relativePath)));
        }
        #endregion

        /// <summary>
        /// Opens the index graph from the status bar's tickers.
        /// </summary>
        public void SensexGrpah(object obj)
        {
        }
    }
}
