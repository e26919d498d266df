using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Infrastructure;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.View;
using Newtonsoft.Json;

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

        #region Main window
        /// <summary>
        /// The main window, once it is shown.
        /// </summary>
        public static MainWindow mwindow;

        /// <summary>
        /// Gives the focus back to the main window; the windows call it when they close.
        /// </summary>
        public static Action FocusOnMainWindow = () => mwindow?.Activate();

        /// <summary>
        /// The state of the logon and of the personal download of each segment: 0 equity, 1
        /// derivative, 2 currency, 3 commodity, 4 touchline query.
        /// </summary>
        public static List<LogOnStatus> objLogOnStatus = Enumerable.Range(0, 5).Select(x => new LogOnStatus()).ToList();

        /// <summary>
        /// WPF watches the change event of the class that declares a bound static property (Title).
        /// </summary>
        public static new event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };

        private static string _title = "CommonFrontEnd";
        public static string Title
        {
            get { return _title; }
            set { _title = value; StaticPropertyChanged(null, new PropertyChangedEventArgs("Title")); }
        }

        /// <summary>
        /// Names the logged-on member and trader (or institution and dealer) in the title bar.
        /// </summary>
        public static void AssignTitle()
        {
            UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
            Title = login.IsInstTerminal
                ? string.Format("CommonFrontEnd - Institution {0} Dealer {1}", login.InstId, login.DealerId)
                : string.Format("CommonFrontEnd - Member {0} Trader {1}", login.MemberId, login.TraderId);
        }
        #endregion

        /// <summary>
        /// Shows the open window of type T, or a new one, in front of the main window.
        /// </summary>
        private static T ShowWindow<T>() where T : Window, new()
        {
            T window = Application.Current?.Windows.OfType<T>().FirstOrDefault();
            if (window == null)
            {
                window = new T();
                if (Application.Current?.MainWindow != null && !ReferenceEquals(Application.Current.MainWindow, window))
                    window.Owner = Application.Current.MainWindow;
            }
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            window.Show();
            window.Activate();
            return window;
        }

        #region Order entry settings
        /// <summary>
        /// Retail (true) or institutional order entry, from Tws.ini [Login Settings]
        /// RETAILORDERENTRYCHECK at a trader's institution logon; retail until then.
        /// </summary>
        public static bool RetailOrderEntryFlag = true;
        public static bool BlockFloodingKey;
        public static string VisibilityBITSorderentry = ConstantMessages.Collapsed;
        public static bool ScripInfoFlag;
        #endregion

        #region Logs and exit
        public static DirectoryInfo DirectoryCHMFile = IniFile("Help/Tws.chm");

        /// <summary>
        /// The process name of the IML, the program that runs beside this one and is ended with it.
        /// </summary>
        public static string IMLName = "IML";

        /// <summary>
        /// This program's executable, as the installer writes it in Tws.ini.
        /// </summary>
        public static string ExeProcessName = parser.GetSetting("Download Settings", "BOLTPROEXENAME") ?? Process.GetCurrentProcess().ProcessName;

        private static readonly object logLock = new object();

        /// <summary>
        /// Adds a trade, a message window line or an order, one JSON object a line, to the day's log of
        /// its kind: LogFiles/BoltProLogging (LogFiles/INSTLogging on an institution terminal),
        /// file {logType}_{member, 5 digits}_{trader, 3 digits}_{yyyyMMdd}.log.
        /// </summary>
        public static void WriteLogFiles(string logType, object trade = null, CommonMessagingWindowModel message = null, OrderModel order = null)
        {
            try
            {
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                bool inst = login.IsInstTerminal;
                string folder = Path.Combine(Environment.CurrentDirectory, "LogFiles", inst ? "INSTLogging" : "BoltProLogging");
                string file = string.Format("{0}_{1:D5}_{2:D3}_{3:yyyyMMdd}.log", logType, inst ? login.InstId : login.MemberId, inst ? login.DealerId : login.TraderId, DateTime.Now);
                object record = trade ?? (object)message ?? order;
                if (record == null)
                    return;
                lock (logLock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, file), JsonConvert.SerializeObject(record) + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Ends the session: the alert history still queued is written, the IML process and this
        /// program close.
        /// </summary>
        public static void OnCloseApplicationActivity()
        {
            Alerts.AlertCatcherVM.AlertHistorySave_MainwindowClose();
            Process iml = Process.GetProcessesByName(IMLName).FirstOrDefault();
            if (iml != null)
                iml.Kill();
            ExitApplication();
        }

        public static void ExitApplication()
        {
            LogProcessor.GetInstance.StopLogger();
            Application.Current?.Dispatcher.Invoke(() => Application.Current.Shutdown());
        }
        #endregion

        /// <summary>
        /// Opens the index graph from the status bar's tickers.
        /// </summary>
        public void SensexGrpah(object obj)
        {
            OpenIndexGraph(obj);
        }
    }
}
