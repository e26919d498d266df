/*
 * Drives the alert catcher window. DisplayAlerts turns broadcast alert records into rows for two
 * static grids: one for value and quantity alerts, and one for high, low, 52-week, circuit and
 * personal high/low alerts. New rows go in at the top and each grid is capped at MaxAlertRecord.
 * Value and quantity rows are also queued and written every two minutes to a dated CSV under
 * LogFiles/Tws; the constructor reloads that file when it is from today, and
 * AlertHistorySave_MainwindowClose drains the queue and closes the file. Column layouts for both
 * grids are read from and saved to SQLite profile tables. The remaining code wires commands for
 * double-click, details, settings, grid lines, font reset and Tab focus, and relies on the
 * AlertCatcher window being open before the view model is built.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Alerts;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using BroadcastMaster;

namespace CommonFrontEnd.ViewModel.Alerts
{
    /// <summary>
    /// Most state is static: the grid collections, history writer, queue, timer and cached window
    /// are shared by every instance. That lets DisplayAlerts run from broadcast code without a view
    /// model reference. Selection, grid-line labels and the currently applied profile names are
    /// kept per instance.
    /// </summary>
    public class AlertCatcherVM : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Chooses how DisplayAlerts touches the collections. When true, it changes them and shows
        /// the window directly on the calling thread. When false, it sends each change through
        /// uiContext or the application dispatcher.
        /// </summary>
        public static bool WNDMSG_ALERT = false;
        /// <summary>
        /// The AlertCatcher window is looked up once, by the first constructor, and then reused.
        /// The selection setters, Tab helpers and the profile-name dialogs (as owner) all use it.
        /// The lookup assumes the window is already in Application.Current.Windows.
        /// </summary>
        private static CommonFrontEnd.View.Alerts.AlertCatcher mWindow = null;
        /// <summary>
        /// Works with ValidAlertFlag so that DisplayAlerts shows the window on the first alert that
        /// produced a real row. It is cleared when that show happens, and nothing in this class
        /// sets it back to true.
        /// </summary>
        public static bool FirstAlertGenerateFlag = true;
        /// <summary>
        /// Set when a value, quantity or high/low alert passes the scrip checks. Blank alerts and
        /// alert types not handled by the switch leave it as it was.
        /// </summary>
        public static bool ValidAlertFlag = false;
        /// <summary>
        /// Row cap for each grid. At the cap, the row at index MaxAlertRecord - 1 is removed before
        /// the new row is inserted at 0. With 5000 rows the count drops to 4999 and returns to
        /// 5000, so it stays at the cap.
        /// </summary>
        public static int MaxAlertRecord = 5000;
        /// <summary>
        /// Writer on ALERTSLOG.CSV, created by Check_AlertHistory_Log with AutoFlush off. Text
        /// reaches disk only through the explicit Flush calls in the setup, the timer handler and
        /// the shutdown path.
        /// </summary>
        private static StreamWriter AlertHistoryWriter = null;
        /// <summary>
        /// Gate read by the timer handler before and during each drain.
        /// AlertHistorySave_MainwindowClose clears it before taking the lock, so a drain in
        /// progress stops at its next row and any later callback writes nothing.
        /// </summary>
        public static bool AlertHistoryTimerStart = true;
        public static System.Timers.Timer AlertHistoryTimer;
        /// <summary>
        /// Value and quantity rows waiting to be written to the history file. DisplayAlerts fills
        /// it and the timer and shutdown paths empty it, always under AlertHistoryLock. It stays
        /// null until Check_AlertHistory_Log succeeds, and DisplayAlerts skips queuing while it is
        /// null.
        /// </summary>
        private static Queue<AlertCatcherModel> AlertHistoryQueue;
        /// <summary>
        /// Serialises enqueueing in DisplayAlerts, the timed drain and the shutdown drain, so the
        /// writer is never used by two threads at once.
        /// </summary>
        private static readonly object AlertHistoryLock = new object();
        /// <summary>
        /// Captured from whichever thread first runs this type's static initialisation. The Send
        /// calls in DisplayAlerts rely on it being the UI thread's context. The value and quantity
        /// paths skip inserting when it is null.
        /// </summary>
        private static SynchronizationContext uiContext = SynchronizationContext.Current;
        /// <summary>
        /// Current menu text for each grid-line toggle. It is passed by ref to
        /// EnableDisableGridLine and the returned text is stored back and shown as the menu header.
        /// </summary>
        private string _GridLinesVisibility = "Disable GridLines";
        private string _GridLinesVisibility_HighLow = "Disable GridLines";
        private string _ScripID;
        private AlertCatcherModelHighLow _SelectedItemForHighLow;
        /// <summary>
        /// Index of the last non-null selection in the value/quantity grid. The setter also copies
        /// it into the static index used by the Tab focus helper.
        /// </summary>
        public int dgIndex = 0;
        /// <summary>
        /// Used only to push matching rows into the details window's collection through
        /// FillDataToGridFromAlertValQTY.
        /// </summary>
        AlertDetailsVM AlertDetails = new AlertDetailsVM();
        /// <summary>
        /// Readers for the value/quantity grid. ExecuteUserDefaultProfile stores its reader in
        /// oSQLiteDataReader and returns it, and GetProfileForWindow keeps the return value in
        /// obSQLiteDataReader. After each load, both fields therefore refer to the same reader.
        /// </summary>
        public SQLiteDataReader oSQLiteDataReader = null;
        public SQLiteDataReader obSQLiteDataReader = null;
        /// <summary>
        /// Name of the profile last applied to the value/quantity grid. It is either a user profile
        /// name or one of the markers DEFAULT and USERDEFAULT, and the save command branches on it.
        /// </summary>
        public string ProfileNm = string.Empty;
        /// <summary>
        /// Same roles as the three fields above, for the high/low grid.
        /// </summary>
        public SQLiteDataReader oSQLiteDataReaderHL = null;
        public SQLiteDataReader obSQLiteDataReaderHL = null;
        public string ProfileNmHL = string.Empty;
        #endregion

        #region "Commands"
        /// <summary>
        /// Backing fields for the lazily built commands. Each getter creates its RelayCommand on
        /// first access and returns the same instance after that, so bindings always receive one
        /// stable command.
        /// </summary>
        private RelayCommand _DataGridDoubleClick_HighLow;
        private RelayCommand _DataGridDoubleClick_VolumeQty;
        private RelayCommand _CloseWindowsOnEscape;
        private RelayCommand _SettingButtonClick;
        private RelayCommand _DetailsButtonClick;
        private RelayCommand _ApplyDefaultFont;
        private RelayCommand _AddMenuColProfile;
        private RelayCommand _AddMenuColProfileHighLow;
        private RelayCommand _Open_Col_Profile_HighLow;
        private RelayCommand _Open_Col_Profile;
        private RelayCommand _OnClickOfSaveColProfile;
        private RelayCommand _OnClickOfSaveColProfile_HighLow;
        private RelayCommand _OnClickOfProfile_HighLow;
        private RelayCommand _OnClickOfProfile;
        private RelayCommand _GridLines_visible;
        private RelayCommand _GridLines_visible_HighLow;
        /// <summary>
        /// WPF looks for a static event with this name and signature to refresh bindings on static
        /// properties. The empty initial handler means raising it never meets a null delegate.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = (a, b) => { };

        /// <summary>
        /// Static so that all instances and the static DisplayAlerts work on the same two row
        /// collections.
        /// </summary>
        private static ObservableCollection<AlertCatcherModel> _AlertCatcherCollectionValQty;
        private static ObservableCollection<AlertCatcherModelHighLow> _AlertCatcherCollectionHighLow;
        private AlertCatcherModel _SelectedItemValQty;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Static hooks that other code can invoke to reapply the current column profile. Each
        /// constructor adds its own handlers, so every constructed instance reapplies its layout
        /// when one of these is invoked.
        /// </summary>
        public static Action LoadColumnProfiling;
        public static Action LoadColumnProfilingHL;
        /// <summary>
        /// Lazily created data-access objects. The ones ending in 1 open connection index 1, which
        /// holds USER_DEFINED_PROFILE. The others open index 0, which holds MASTER_COLUMN_LIST. The
        /// HL fields serve the high/low grid the same way.
        /// </summary>
        public static CommonFrontEnd.SharedMemories.DataAccessLayer oDataAccessLayer1 = null;
        public static CommonFrontEnd.SharedMemories.DataAccessLayer oDataAccessLayer = null;
        /// <summary>
        /// Last profile name picked from the value/quantity submenu. It is static, so it outlives
        /// the instance that set it.
        /// </summary>
        public static string SelectedProfilename = string.Empty;
        public static CommonFrontEnd.SharedMemories.DataAccessLayer oDataAccessLayer1HL = null;
        public static CommonFrontEnd.SharedMemories.DataAccessLayer oDataAccessLayerHL = null;
        public static string SelectedProfilenameHL = string.Empty;
        /// <summary>
        /// Running count of high/low-family alerts per scrip code, shown in each row's Count. An
        /// entry is created at zero the first time a code is seen and is never removed here, so
        /// counts keep growing for the life of the process.
        /// </summary>
        private static Dictionary<long, int> AlertsCount = new Dictionary<long, int>();
        #endregion

        #region "Constructor"
        /// <summary>
        /// The order inside the constructor matters. The collections must exist before
        /// Check_AlertHistory_Log, because reloading today's history inserts into
        /// AlertCatcherCollectionValQty.
        /// </summary>
        public AlertCatcherVM()
        {
            #region loading alert catcherdata
            // Assigning through the static properties raises StaticPropertyChanged, so bindings
            // switch to the new collections. Rows held by any earlier instance's collections are
            // dropped.
            AlertCatcherCollectionValQty = new ObservableCollection<AlertCatcherModel>();
            AlertCatcherCollectionHighLow = new ObservableCollection<AlertCatcherModelHighLow>();         
            // Opens the history writer and starts the two-minute flush timer. If today's log
            // already exists, its tail is reloaded into the grid first.
            Check_AlertHistory_Log();
            AlertCatcherSettingVM.ApplyDefaultStyle();
            #endregion

            // Applies each grid's stored column layout immediately. GetProfileForWindow looks the
            // AlertCatcher window up by type, so the window must already be open.
            SetColumnProfiling();
            SetColumnProfiling_HL();
            // Subscribing here lets code elsewhere reapply the layouts through the static actions
            // without holding this instance.
            LoadColumnProfiling += new Action(SetColumnProfiling);
            LoadColumnProfilingHL += new Action(SetColumnProfiling_HL);
            // The window is cached only on the first construction. Both branches call
            // SubscribeDatagridKeyEvents for the two grids and the settings button; the first
            // call's third argument differs between the branches.
            if (mWindow == null)
            {
                mWindow = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault();
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.VolumeQtyDatagrid, mWindow.SettButton, mWindow.HighLowDataGrid);
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.HighLowDataGrid, mWindow.VolumeQtyDatagrid, mWindow.SettButton);
            }
            else
            {
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.VolumeQtyDatagrid, mWindow.SettButton, mWindow.SettButton);
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.HighLowDataGrid, mWindow.VolumeQtyDatagrid, mWindow.SettButton);
            }
            
            // Scroll helper objects are created for both grids but are not stored in any field.
            var ValQtyScrollClass = new CommonFunctions.DataGridScrollClass(mWindow.VolumeQtyDatagrid);
            var HighLowScrollClass = new CommonFunctions.DataGridScrollClass(mWindow.HighLowDataGrid);
        }
        #endregion

        /// <summary>
        /// Tab helpers that return focus to the last selected row of a grid, using the static
        /// indices that the selection setters keep up to date.
        /// </summary>
        public static void TabfocusHighlowDatagrid()
        {
            ItemSetFocus(mWindow.HighLowDataGrid, dgIndex1);
        }
        public static void TabfocusVolQtyDatagrid()
        {
            ItemSetFocus(mWindow.VolumeQtyDatagrid, index);
        }
        /// <summary>
        /// Scrolls the row into view first so that WPF generates its container, selects it as a
        /// single full row, then moves keyboard focus into the row. The guard skips empty grids and
        /// indices past the last row. The null-conditional covers a row whose container is still
        /// not realised.
        /// </summary>
        public static void ItemSetFocus(DataGrid Dg, int SelIndex)
        {
            if (Dg.Items.Count >= 1 && SelIndex < Dg.Items.Count)
            {
                Dg.ScrollIntoView(Dg.Items.GetItemAt(SelIndex));
                Dg.SelectionMode = DataGridSelectionMode.Single;
                Dg.SelectionUnit = DataGridSelectionUnit.FullRow;
                Dg.SelectedIndex = SelIndex;
                DataGridRow itemRow = (DataGridRow)Dg.ItemContainerGenerator.ContainerFromIndex(SelIndex);
                itemRow?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        #region Status Bar
        public String ScripID
        {
            get
            {
                return _ScripID;
            }
            set
            {
                _ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }
        #endregion

        #region Grid Selection
        /// <summary>
        /// Setting a non-null row records its grid index for Tab focus; clearing the selection
        /// keeps the old index. For a positive scrip code, and only while the order-entry check
        /// setting is off, it asks MemoryManager to open the scrip window. The code is passed as
        /// text along with the current order entry.
        /// </summary>
        public AlertCatcherModelHighLow SelectedItemForHighLow
        {
            get
            {
                return _SelectedItemForHighLow;
            }
            set
            {
                _SelectedItemForHighLow = value;
                // The index is read from the grid itself, so it is the row's position in the
                // grid's current view.
                if(value!=null)
                    dgIndex1 = mWindow.HighLowDataGrid.SelectedIndex;
                NotifyPropertyChanged("SelectedItemForHighLow");

                if (value != null && value.SCode > 0)
                    if (MemoryManager.InvokeWindowOnScripCodeSelection != null)
                        if (!AlertCatcherSettingVM.EnableOrderEntryCheck)
                            MemoryManager.InvokeWindowOnScripCodeSelection(Convert.ToString(value.SCode), Global.UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToString());
            }
        }
        #endregion

        #region "ICommands"
        public RelayCommand DataGridDoubleClick_HighLow
        {
            get
            {
                return _DataGridDoubleClick_HighLow
                       ?? (_DataGridDoubleClick_HighLow = new RelayCommand(e => DataGrid_DoubleClick_HighLow()));
            }
        }

        public RelayCommand DataGridDoubleClick_VolumeQty
        {
            get
            {
                return _DataGridDoubleClick_VolumeQty
                       ?? (_DataGridDoubleClick_VolumeQty = new RelayCommand(e => DataGrid_DoubleClick_ValQty()));
            }
        }
        /// <summary>
        /// The command parameter is forwarded, but EscapeUsingUserControl locates the window by
        /// type rather than from the parameter.
        /// </summary>
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape
                       ?? (_CloseWindowsOnEscape = new RelayCommand(e => EscapeUsingUserControl(e)));
            }
        }
        public RelayCommand SettingButtonClick
        {
            get
            {
                return _SettingButtonClick
                       ?? (_SettingButtonClick = new RelayCommand(e => SettingButtonClick_execute()));
            }
        }
        public RelayCommand DetailsButtonClick
        {
            get
            {
                return _DetailsButtonClick
                       ?? (_DetailsButtonClick = new RelayCommand(e => DetailsButtonClick_execute()));
            }
        }
        public RelayCommand ApplyDefaultFont
        {
            get
            {
                return _ApplyDefaultFont
                       ?? (_ApplyDefaultFont = new RelayCommand(e => ApplyDefaultFontSetting()));
            }
        }
        public RelayCommand AddMenuColProfile
        {
            get
            {
                return _AddMenuColProfile
                       ?? (_AddMenuColProfile = new RelayCommand(e => Load_Column_Profile()));
            }
        }

        public RelayCommand AddMenuColProfileHighLow
        {
            get
            {
                return _AddMenuColProfileHighLow
                       ?? (_AddMenuColProfileHighLow = new RelayCommand(e => Load_Column_Profile_HighLow()));
            }
        }
        public RelayCommand Open_Col_Profile_HighLow
        {
            get
            {
                return _Open_Col_Profile_HighLow
                       ?? (_Open_Col_Profile_HighLow = new RelayCommand(e => Open_Column_Profile_HighLow()));
            }
        }
        public RelayCommand Open_Col_Profile
        {
            get
            {
                return _Open_Col_Profile
                       ?? (_Open_Col_Profile = new RelayCommand(e => Open_Column_Profile()));
            }
        }
        public RelayCommand OnClickOfSaveColProfile
        {
            get
            {
                return _OnClickOfSaveColProfile
                       ?? (_OnClickOfSaveColProfile = new RelayCommand(e => OnClickOfSaveColumnProfileSelection()));
            }
        }
        public RelayCommand OnClickOfSaveColProfile_HighLow
        {
            get
            {
                return _OnClickOfSaveColProfile_HighLow
                       ?? (_OnClickOfSaveColProfile_HighLow = new RelayCommand(e => OnClickOfSaveColumnProfileSelection_HighLow()));
            }
        }
        public RelayCommand OnClickOfProfile_HighLow
        {
            get
            {
                return _OnClickOfProfile_HighLow
                       ?? (_OnClickOfProfile_HighLow = new RelayCommand(e => OnSubmenuSelection_HighLow(e)));
            }
        }
        /// <summary>
        /// Forwards the command parameter. OnSubmenuSelection expects it to be the RoutedEventArgs
        /// of the clicked menu item.
        /// </summary>
        public RelayCommand OnClickOfProfile
        {
            get
            {
                return _OnClickOfProfile
                       ?? (_OnClickOfProfile = new RelayCommand(e => OnSubmenuSelection(e)));
            }
        }
        public RelayCommand GridLines_visible
        {
            get
            {
                return _GridLines_visible
                       ?? (_GridLines_visible = new RelayCommand(e => GrdlineVisible_Click()));
            }
        }
        public RelayCommand GridLines_visible_HighLow
        {
            get
            {
                return _GridLines_visible_HighLow
                       ?? (_GridLines_visible_HighLow = new RelayCommand(e => GrdlineVisible_HighLow_Click()));
            }
        }
        /// <summary>
        /// Bound menu label. GrdlineVisible_Click also copies it into the MENUGRID menu header
        /// after each toggle.
        /// </summary>
        public string GridLinesVisibility
        {
            get
            {
                return _GridLinesVisibility;
            }
            set
            {
                _GridLinesVisibility = value;
                NotifyPropertyChanged("GridLinesVisibility");
            }
        }
        public string GridLinesVisibility_HighLow
        {
            get
            {
                return _GridLinesVisibility_HighLow;
            }
            set
            {
                _GridLinesVisibility_HighLow = value;
                NotifyPropertyChanged("GridLinesVisibility_HighLow");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// A static property has no instance for PropertyChanged, so changes are announced through
        /// the static event instead.
        /// </summary>
        public static ObservableCollection<AlertCatcherModel> AlertCatcherCollectionValQty
        {
            get
            {
                return _AlertCatcherCollectionValQty;
            }
            set
            {
                _AlertCatcherCollectionValQty = value;
                NotifyStaticPropertyChanged("AlertCatcherCollectionValQty");
            }
        }
        public static ObservableCollection<AlertCatcherModelHighLow> AlertCatcherCollectionHighLow
        {
            get
            {
                return _AlertCatcherCollectionHighLow;
            }
            set
            {
                _AlertCatcherCollectionHighLow = value;
                NotifyStaticPropertyChanged("AlertCatcherCollectionHighLow");
            }
        }
        /// <summary>
        /// A non-null value stores its grid index in dgIndex and in the static index. The
        /// scrip-selection callback fires only for positive codes, so rows whose SCode was never
        /// set, such as blank separators, do not trigger it.
        /// </summary>
        public AlertCatcherModel SelectedItemValQty
        {
            get
            {
                return _SelectedItemValQty;
            }
            set
            {
                _SelectedItemValQty = value;
                if (value != null)
                {
                    dgIndex = mWindow.VolumeQtyDatagrid.SelectedIndex;
                    index = dgIndex;
                }
                NotifyPropertyChanged("SelectedItemValQty");
                if (value != null && value.SCode > 0)
                    if (MemoryManager.InvokeWindowOnScripCodeSelection != null)
                        if (!AlertCatcherSettingVM.EnableOrderEntryCheck)
                            MemoryManager.InvokeWindowOnScripCodeSelection(Convert.ToString(value.SCode), Global.UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToString());
            }
        }

        #endregion

        #region Implementation of other functions needed
        /// <summary>
        /// Raises PropertyChanged for the given name. CallerMemberName would fill in the name when
        /// it is omitted, but every setter here passes it explicitly.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
        /// <summary>
        /// Sender is null because the source is the type rather than an instance.
        /// </summary>
        public static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// A double-click opens the best-five view for the selected scrip. A positive code is first
        /// checked with GetStatusForScripBlockByUser, and a true result stops here. Rows with no
        /// ScripId, such as blank separators, do nothing. Any exception, including one from
        /// converting SCode, is logged instead of thrown.
        /// </summary>
        private void DataGrid_DoubleClick_ValQty()
        {
            try
            {
                if ((SelectedItemValQty != null) && (Convert.ToInt32(SelectedItemValQty.SCode)) > 0)
                {
                    long token = Convert.ToInt32(SelectedItemValQty.SCode);
                    if (Common.CommonFunctions.GetStatusForScripBlockByUser(token, 1))
                    {
                        return;
                    }
                }
                if ((SelectedItemValQty != null) && (SelectedItemValQty.ScripId != null && SelectedItemValQty.ScripId.Trim() != ""))
                {
                   CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(SelectedItemValQty.SCode));
                   BestFiveVM.MemberQueryBF();
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Same flow as the value/quantity double-click, driven by the high/low selection.
        /// </summary>
        private void DataGrid_DoubleClick_HighLow()
        {
            try
            {
                if ((SelectedItemForHighLow != null) && (Convert.ToInt32(SelectedItemForHighLow.SCode)) > 0)
                {
                    long token = Convert.ToInt32(SelectedItemForHighLow.SCode);
                    if (Common.CommonFunctions.GetStatusForScripBlockByUser(token, 1))
                    {
                        return;
                    }
                }

                if ((SelectedItemForHighLow != null) && (SelectedItemForHighLow.ScripId != null && SelectedItemForHighLow.ScripId.Trim() != ""))
                {
                    CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(SelectedItemForHighLow.SCode));
                    BestFiveVM.MemberQueryBF();
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Entry point for broadcast alerts. The argument is cast with as, so it must be an
        /// AlertCatcherData; a null result would fail on AlertType. Dispatch is on the AlertType
        /// text. A type missing from the switch adds no row but still reaches the first-show check
        /// at the end.
        /// </summary>
        public static void DisplayAlerts(object objAlertCatcherData)
        {
            BroadcastReceiver.AlertCatcherData AlertCatcherData = objAlertCatcherData as BroadcastReceiver.AlertCatcherData;

            switch (AlertCatcherData.AlertType)
            {
                // Blank inserts an empty AlertCatcherModel at the top of the value/quantity grid.
                // It is the same kind of empty row that ReadAlertHistoryFile places above restored
                // history.
                case "Blank":
                    AlertCatcherModel objAlertModel = new AlertCatcherModel();
                    // In this branch the collection is changed on the calling thread. Otherwise
                    // each removal and insert goes through uiContext.Send, which is synchronous,
                    // so the broadcast thread waits until the UI thread has applied the change.
                    if (WNDMSG_ALERT)
                    {
                        if (AlertCatcherCollectionValQty.Count >= MaxAlertRecord)
                            AlertCatcherCollectionValQty.RemoveAt(MaxAlertRecord - 1);

                        AlertCatcherCollectionValQty.Insert(0, objAlertModel);
                    }
                    else
                    {
                        if (AlertCatcherCollectionValQty != null && uiContext != null)
                        {
                            if (AlertCatcherCollectionValQty.Count >= MaxAlertRecord)
                                uiContext.Send(x => AlertCatcherCollectionValQty.RemoveAt(MaxAlertRecord - 1), null);

                            uiContext.Send(x => AlertCatcherCollectionValQty.Insert(0, objAlertModel), null);
                        }
                    }
                    break;

                // Value, quantity and combined alerts fill the value/quantity grid and are also
                // queued for the history file.
                case "Value":
                case "Quantity":
                case "ValueQuantity":
                    AlertCatcherModel objAlertModelValQty = new AlertCatcherModel();

                    // Alerts for scrips missing from the master dictionary are dropped silently.
                    // So are codes above 10,000,000, and the break leaves the whole switch. In
                    // both cases ValidAlertFlag keeps its previous value.
                    if (MasterSharedMemory.objScripMasterDictAll.Keys.Contains(AlertCatcherData.ScripCode))
                    {
                        if (AlertCatcherData.ScripCode > (long)1e7)
                            break;
                        
                        ValidAlertFlag = true;
                        objAlertModelValQty.SCode = AlertCatcherData.ScripCode;
                        objAlertModelValQty.ScripId = MasterSharedMemory.objScripMasterDictAll[AlertCatcherData.ScripCode].ScripId;
                        objAlertModelValQty.Value = AlertCatcherData.Value;
                        objAlertModelValQty.DiffValue = AlertCatcherData.DiffValue;
                        // DiffValue is scaled down by 10^7 and shown with two decimals. For
                        // example, 125000000 becomes 12.5 and is formatted as 12.50. The history
                        // CSV stores this string.
                        objAlertModelValQty.DiffValueStr = string.Format("{0:0.00}", Convert.ToDecimal(objAlertModelValQty.DiffValue / Math.Pow(10, 7)));
                       
                        // The raw LTP is divided by 10 to the scrip's precision. With precision 2,
                        // 245075 gives 2450.75; with precision 4, 123456 gives 12.3456. Any other
                        // precision leaves Ltp unset.
                        int precision = MasterSharedMemory.objScripMasterDictAll[Convert.ToInt32(objAlertModelValQty.SCode)].Precision;
                        if (precision == 2)
                        {
                            objAlertModelValQty.Ltp = string.Format("{0:0.00}", AlertCatcherData.LTP / Math.Pow(10, precision)); 
                        }
                        else if (precision == 4)
                        {
                            objAlertModelValQty.Ltp = string.Format("{0:0.0000}", AlertCatcherData.LTP / Math.Pow(10, precision)); 
                        }
                        // Black applies when the previous close is zero. Otherwise Blue or Red
                        // replaces it below.
                        objAlertModelValQty.ScripIdColor_ValQty = "Black";
                        // The percentage change is (LTP - previous close) * 100 / previous close,
                        // rounded to two places; LTP and close are in the same units. LTP 10500
                        // against 10000 gives 5.00, shown as +5.00 in Blue. LTP 9900 gives -1.00
                        // in Red. An exact zero also takes the Red branch.
                        if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l != 0)
                        {
                            if (Math.Round((AlertCatcherData.LTP - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l) * 100 / BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l, 2) > 0)
                            {
                                objAlertModelValQty.ScripIdColor_ValQty = "Blue";
                                objAlertModelValQty.PerChg = string.Format("{0}{1}", "+", Math.Round((AlertCatcherData.LTP - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l) * 100 / BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l, 2).ToString("0.00"));
                            }
                            else
                            {
                                objAlertModelValQty.ScripIdColor_ValQty = "Red";
                                objAlertModelValQty.PerChg = string.Format("{0}", Math.Round((AlertCatcherData.LTP - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l) * 100 / BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l, 2).ToString("0.00"));
                            }
                        }
                        else
                            objAlertModelValQty.PerChg = string.Empty;


                        // Only the cell that triggered the alert is highlighted yellow.
                        // ValueQuantity highlights both the value and the quantity cells.
                        if (AlertCatcherData.AlertType == "Value")
                            objAlertModelValQty.ValQty_ValueBkColor = "Yellow";
                        else if (AlertCatcherData.AlertType == "Quantity")
                            objAlertModelValQty.ValQty_QuantityBkColor = "Yellow";
                        else if (AlertCatcherData.AlertType == "ValueQuantity")
                        {
                            objAlertModelValQty.ValQty_ValueBkColor = "Yellow";
                            objAlertModelValQty.ValQty_QuantityBkColor = "Yellow";
                        }

                        // The time comes from the application's digital clock view model, hours
                        // and minutes only, so alerts within the same minute share one stamp.
                        objAlertModelValQty.Time = ViewModel.DigitalClock.CustomDigitalWindowVM.GetInstance.CustomTodaysTime.ToString("HH:mm");

                        objAlertModelValQty.Group = AlertCatcherData.Group;
                        objAlertModelValQty.Quantity = AlertCatcherData.Quantity;
                        
                        objAlertModelValQty.DiffQuantity = AlertCatcherData.DiffQuantity;

                        // This text form is what the history file records in its Volume/QTY
                        // column.
                        objAlertModelValQty.DiffQuantityStr = Convert.ToString(objAlertModelValQty.DiffQuantity);

                        objAlertModelValQty.Type = AlertCatcherData.AlertType;
                        objAlertModelValQty.BuySell = AlertCatcherData.BuySellInd;
                        
                        // TimeBandPerChg is shown with two decimals and banded by size. Up to 0.4
                        // is Transparent, over 0.4 to 3 is LightGreen, and over 3 to 5 and over 5
                        // use the two hex colours. For example, 2.75 shows +2.75 with LightGreen.
                        if (AlertCatcherData.TimeBandPerChg != 0)
                        {
                            if (AlertCatcherData.TimeBandPerChg > 0)
                            {
                                // Positive values that round to 0.00, such as 0.004, are shown
                                // without a plus sign.
                                if (AlertCatcherData.TimeBandPerChg.ToString("0.00") == "0.00")
                                {
                                    objAlertModelValQty.PerTimeBandChg = string.Format("{0} ", AlertCatcherData.TimeBandPerChg.ToString("0.00"));
                                }
                                else
                                {
                                    objAlertModelValQty.PerTimeBandChg = string.Format("{0}{1} ", "+", AlertCatcherData.TimeBandPerChg.ToString("0.00"));
                                   
                                }

                                if (0 < AlertCatcherData.TimeBandPerChg && AlertCatcherData.TimeBandPerChg <= 0.4)
                                {
                                    objAlertModelValQty.ScripIdColor_ValQty_TimeBandCh = "Transparent";
                                }
                                else if (0.4 < AlertCatcherData.TimeBandPerChg && AlertCatcherData.TimeBandPerChg <= 3)
                                {
                                    objAlertModelValQty.ScripIdColor_ValQty_TimeBandCh = "LightGreen";
                                }
                                else if (3 < AlertCatcherData.TimeBandPerChg && AlertCatcherData.TimeBandPerChg <= 5)
                                {
                                    objAlertModelValQty.ScripIdColor_ValQty_TimeBandCh = "#26d486";
                                }
                                else if (AlertCatcherData.TimeBandPerChg > 5)
                                {
                                    objAlertModelValQty.ScripIdColor_ValQty_TimeBandCh = "#12a648";
                                }
                             }
                            else
                            {
                                objAlertModelValQty.PerTimeBandChg = string.Format("{0} ", AlertCatcherData.TimeBandPerChg.ToString("0.00"));

                                // Negative bands mirror the positive ones by magnitude and reuse
                                // the same colours, so the colour shows the size of the move and
                                // not its direction. A value of exactly -0.4 falls in the
                                // Transparent band.
                                if (0 > AlertCatcherData.TimeBandPerChg && AlertCatcherData.TimeBandPerChg >= -0.4)
                                {
                                    objAlertModelValQty.ScripIdColor_ValQty_TimeBandCh = "Transparent";
                                }
                                else if (-0.4 > AlertCatcherData.TimeBandPerChg && AlertCatcherData.TimeBandPerChg >= -3)
                                {
                                    objAlertModelValQty.ScripIdColor_ValQty_TimeBandCh = "LightGreen";
                                }
                                else if (-3 > AlertCatcherData.TimeBandPerChg && AlertCatcherData.TimeBandPerChg >= -5)
                                {
                                    objAlertModelValQty.ScripIdColor_ValQty_TimeBandCh = "#26d486";
                                }  
                                else if (AlertCatcherData.TimeBandPerChg < -5)
                                {
                                    objAlertModelValQty.ScripIdColor_ValQty_TimeBandCh = "#12a648";
                                }
                             }
                        }
                        else
                            objAlertModelValQty.PerTimeBandChg = "0.00";

                        // DayVolume here is the alert's Quantity as text. The history CSV writes
                        // it in its DayVol column.
                        objAlertModelValQty.DayVolume = objAlertModelValQty.Quantity.ToString();
                        // Sound depends on the value/quantity sound setting. ProcessAlertSound
                        // blocks this thread for the length of the beep before the row is
                        // inserted.
                        if (AlertCatcherSettingVM.VolQtySoundAlert)
                            ProcessAlertSound();

                        if (WNDMSG_ALERT)
                        {
                            if (AlertCatcherCollectionValQty.Count >= MaxAlertRecord)
                                AlertCatcherCollectionValQty.RemoveAt(MaxAlertRecord - 1);

                            AlertCatcherCollectionValQty.Insert(0, objAlertModelValQty);
                        }
                        else
                        {
                            if (AlertCatcherCollectionValQty != null && uiContext != null)
                            {
                                if (AlertCatcherCollectionValQty.Count >= MaxAlertRecord)
                                    uiContext.Send(x => AlertCatcherCollectionValQty.RemoveAt(MaxAlertRecord - 1), null);

                                uiContext.Send(x => AlertCatcherCollectionValQty.Insert(0, objAlertModelValQty), null);
                            }
                        }

                        //Write Alert History in to Queue 
                        lock (AlertHistoryLock)
                            if (AlertHistoryQueue != null)
                                AlertHistoryQueue.Enqueue(objAlertModelValQty);
                    }
                    break;
                // High/low family. Every listed type that passes the scrip checks adds a row to
                // the high/low grid. None of these rows are queued for the history file.
                case "High":
                case "Low":
                case "High52Week":
                case "Low52Week":
                case "UpperCkt":
                case "LowerCkt":
                case "MyLow":
                case "MyHigh":

                    #region load data for highlow
                    AlertCatcherModelHighLow objAlertHighLowModel = new AlertCatcherModelHighLow();

                    // Unknown scrips and codes above 10,000,000 are dropped before ValidAlertFlag
                    // is set, exactly as in the value/quantity path.
                    if (!(MasterSharedMemory.objScripMasterDictAll.Keys.Contains(AlertCatcherData.ScripCode)))
                    {
                        break;
                    }
                    
                    if (AlertCatcherData.ScripCode > (long)1e7)
                        break;
                    ValidAlertFlag = true;
                    objAlertHighLowModel.SCode = AlertCatcherData.ScripCode;
                    objAlertHighLowModel.ScripId = MasterSharedMemory.objScripMasterDictAll[AlertCatcherData.ScripCode].ScripId;
                    objAlertHighLowModel.Type = AlertCatcherData.AlertType;

                    // Circuit alerts colour the type and LTP cells LightGreen, and 52-week alerts
                    // colour them Aqua. MyHigh and MyLow are overridden to Yellow further down.
                    // Plain High and Low keep the model's own defaults.
                    if (objAlertHighLowModel.Type == "UpperCkt" || objAlertHighLowModel.Type == "LowerCkt")
                    {
                        objAlertHighLowModel.TypeColor_HighLow = "LightGreen";
                        objAlertHighLowModel.LTPColor_HighLow = "LightGreen";
                    }
                    else if (objAlertHighLowModel.Type == "High52Week" || objAlertHighLowModel.Type == "Low52Week")
                    {
                        objAlertHighLowModel.TypeColor_HighLow = "Aqua";
                        objAlertHighLowModel.LTPColor_HighLow = "Aqua";

                        // 52-week alerts also pass the new high or low to BestFiveVM, tagged H or
                        // L.
                        if (objAlertHighLowModel.Type == "High52Week")
                            BestFiveVM.FiftyTwoHighLowInfo(objAlertHighLowModel.SCode, AlertCatcherData.High, "H");
                        else
                            BestFiveVM.FiftyTwoHighLowInfo(objAlertHighLowModel.SCode, AlertCatcherData.Low, "L");
                    }

                    // Same precision scaling as the value/quantity LTP. Precisions other than 2
                    // and 4 leave LTP unset.
                    int precision1 = MasterSharedMemory.objScripMasterDictAll[Convert.ToInt32(objAlertHighLowModel.SCode)].Precision;

                    if (precision1 == 2)
                    {
                        objAlertHighLowModel.LTP = string.Format("{0:0.00}", (AlertCatcherData.LTP / Math.Pow(10, precision1))); 
                    }
                    else if (precision1 == 4)
                    {
                            objAlertHighLowModel.LTP = string.Format("{0:0.0000}", (AlertCatcherData.LTP / Math.Pow(10, precision1)));
                    }

                    objAlertHighLowModel.Group = AlertCatcherData.Group;
                    objAlertHighLowModel.LTQ = AlertCatcherData.LTQ;
                    // Day volume comes from the broadcast scrip details, divided by 1000 and shown
                    // with two decimals and a trailing space. For example, 1234500 becomes
                    // 1234.50.
                    objAlertHighLowModel.DayVolume = string.Format("{0:0.00} ", BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].TradedVolume_l / 1000d);
                    // Uses the same percentage formula as above. Positive results get a plus sign.
                    // Zero and negative results are shown as computed, for example 0.00 or -1.00.
                    // A zero previous close leaves the text empty.
                    if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l != 0)
                    {
                        if (Math.Round((AlertCatcherData.LTP - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l) * 100 / BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l, 2) > 0)
                        {
                            objAlertHighLowModel.PerChange = string.Format("{0}{1}", "+", Math.Round((AlertCatcherData.LTP - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l) * 100 / BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l, 2).ToString("0.00"));
                        }
                        else if (Math.Round((AlertCatcherData.LTP - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l) * 100 / BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l, 2) == 0)
                        {

                            objAlertHighLowModel.PerChange = string.Format("{0}", Math.Round((AlertCatcherData.LTP - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l) * 100 / BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l, 2).ToString("0.00"));
                        }
                        else
                        {
                            objAlertHighLowModel.PerChange = string.Format("{0}", Math.Round((AlertCatcherData.LTP - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l) * 100 / BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(AlertCatcherData.ScripCode)].PrevClosePrice_l, 2).ToString("0.00"));
                        }
                    }
                    else
                        objAlertHighLowModel.PerChange = string.Empty;

                    // The scrip code colour follows direction: upward types are Blue and downward
                    // types are Red.
                    if (objAlertHighLowModel.Type == "High" || objAlertHighLowModel.Type == "UpperCkt" || objAlertHighLowModel.Type == "MyHigh" || objAlertHighLowModel.Type == "High52Week")
                        objAlertHighLowModel.ScripcodeColour_HighLow = "Blue";
                    else if (objAlertHighLowModel.Type == "Low" || objAlertHighLowModel.Type == "LowerCkt" || objAlertHighLowModel.Type == "MyLow" || objAlertHighLowModel.Type == "Low52Week")
                        objAlertHighLowModel.ScripcodeColour_HighLow = "Red";
                    else
                        objAlertHighLowModel.ScripcodeColour_HighLow = "Black";
                    // Personal high/low rows are highlighted yellow in three cells and beep only
                    // when the LTP sound setting is on.
                    if (objAlertHighLowModel.Type == "MyLow" || objAlertHighLowModel.Type == "MyHigh")
                    {
                        objAlertHighLowModel.TypeColor_HighLow = "Yellow";
                        objAlertHighLowModel.LTPColor_HighLow = "Yellow";
                        objAlertHighLowModel.Color_MyhighLow = "Yellow";
                        if (AlertCatcherSettingVM.LtpSoundAlert)
                            ProcessAlertSound();  //sound alert for My Low/My High
                    }

                    // The first alert for a scrip adds an entry at 0, and the increment below
                    // makes it 1. The third high/low-family alert of any kind for that scrip
                    // therefore shows Count 3.
                    if (!AlertsCount.ContainsKey(AlertCatcherData.ScripCode))
                        AlertsCount.Add(AlertCatcherData.ScripCode, 0);

                    if (WNDMSG_ALERT)
                    {
                        if (AlertCatcherCollectionHighLow.Count >= MaxAlertRecord)
                            AlertCatcherCollectionHighLow.RemoveAt(MaxAlertRecord - 1);

                        AlertsCount[AlertCatcherData.ScripCode]++;
                        objAlertHighLowModel.Count = Convert.ToString(AlertsCount[AlertCatcherData.ScripCode]);
                        AlertCatcherCollectionHighLow.Insert(0, objAlertHighLowModel);


                    }
                    else
                    {
                        // Here only the collection is checked for null. The count is incremented
                        // on the broadcast thread, and only the removal and insert are sent to the
                        // UI thread.
                        if (AlertCatcherCollectionHighLow != null)
                        {
                            if (AlertCatcherCollectionHighLow.Count >= MaxAlertRecord)
                                uiContext.Send(x => AlertCatcherCollectionHighLow.RemoveAt(MaxAlertRecord - 1), null);

                            AlertsCount[AlertCatcherData.ScripCode]++;
                            objAlertHighLowModel.Count = Convert.ToString(AlertsCount[AlertCatcherData.ScripCode]);
                            uiContext.Send(x => AlertCatcherCollectionHighLow.Insert(0, objAlertHighLowModel), null);
                        }
                    }
                    break;
                    #endregion
            }
            // Runs after every alert type, and the window is shown only once. In the dispatcher
            // branch the flag is cleared inside the UI callback, and Invoke waits for that
            // callback to finish before returning.
            if (FirstAlertGenerateFlag && ValidAlertFlag)
            {
                if (WNDMSG_ALERT)
                {
                    FirstAlertGenerateFlag = false;
                    CommonFrontEnd.View.Alerts.AlertCatcher Aw = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault();
                    if (Aw != null)
                        Aw.Show();
                }
                else
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() =>
                    {
                        FirstAlertGenerateFlag = false;
                        CommonFrontEnd.View.Alerts.AlertCatcher Aw = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault();
                        if (Aw != null)
                            Aw.Show();
                    }));
                }
            }
        }

        #region alert sound
        /// <summary>
        /// Fixed beep of 3200 Hz for 150 ms. Console.Beep blocks the caller for that time.
        /// </summary>
        private static void ProcessAlertSound()
        {
            Console.Beep(3200, 150);
        }
        #endregion


        /// <summary>
        /// Needs a selected value/quantity row with a ScripId; otherwise it shows a prompt. It
        /// snapshots the whole grid into listSelectedScodeAlrtDet and clears the details
        /// collection. It then refills it with every row that has the selected SCode, including
        /// reloaded history rows. Finally it reuses or creates the details window, retitles it and
        /// registers it again.
        /// </summary>
        public void DetailsButtonClick_execute()
        {
            if ((SelectedItemValQty == null) || (SelectedItemValQty.ScripId == null))
            {
                MessageBox.Show("Please Select Scrip to Open Alert Details Window.");
            }
            else
            {
                if (SelectedItemValQty != null)
                {
                    MasterSharedMemory.listSelectedScodeAlrtDet.Clear();
                    MasterSharedMemory.listSelectedScodeAlrtDet.AddRange(AlertCatcherCollectionValQty.ToList());
                }
                CommonFrontEnd.View.Alerts.AlertDetails alertDetailsWindow = Application.Current.Windows.OfType<View.Alerts.AlertDetails>().FirstOrDefault();
                AlertDetailsVM.AlertDetailsCollection.Clear();

                foreach (var Item in MasterSharedMemory.listSelectedScodeAlrtDet.Where(s => s.SCode == SelectedItemValQty.SCode))
                {
                    AlertDetails.FillDataToGridFromAlertValQTY(Item);
                }
                
                if (alertDetailsWindow != null)
                {
                    alertDetailsWindow.Owner = Application.Current.MainWindow;
                    alertDetailsWindow.Focus();
                    alertDetailsWindow.Show();
                }
                else
                {
                    alertDetailsWindow = new CommonFrontEnd.View.Alerts.AlertDetails();
                    alertDetailsWindow.Focus();
                    alertDetailsWindow.Owner = Application.Current.MainWindow;
                    alertDetailsWindow.Show();
                }
                AlertDetailsVM.UpdateADTitle(SelectedItemValQty.ScripId);
                // The window is removed by name and then added again, the same pairing used for
                // the settings and profile windows.
                CommonFunctions.RemoveFromWindowsDict(alertDetailsWindow?.Name);
                CommonFunctions.AddInWindowsDict(alertDetailsWindow);
            }
        }

        /// <summary>
        /// The file layout is fixed. Line one is the session date as dd-MM-yyyy, line two is the
        /// column header, and each later line is one comma-separated alert in header order. If the
        /// existing file's date matches today's login date, its tail is reloaded and the writer
        /// appends. Otherwise, including when the file is missing, the file is overwritten with a
        /// new date and header.
        /// </summary>
        public void Check_AlertHistory_Log()
        {
            DirectoryInfo directoryInfo = null;
            string filePath = "ALERTSLOG.CSV";
            string directoryPath = string.Empty;
            string Today = string.Empty;
            bool AppendAlertHistory = false;

            try
            {
                // The history's code page 1252 is served on .NET by the code pages provider.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                // The path is relative to Environment.CurrentDirectory, so the log location
                // depends on the process's working directory.
                directoryInfo = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "LogFiles/Tws/")));
                if (!Directory.Exists(directoryInfo.ToString()))
                    Directory.CreateDirectory(directoryInfo.ToString());

                directoryPath = directoryInfo.ToString() + filePath;
                Today = Global.UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("dd-MM-yyyy");

                if (File.Exists(directoryPath))
                {
                    // Only the first line is read here. The reader is closed before the full read
                    // and before the writer opens the same file.
                    StreamReader objAlertHistory = new StreamReader(directoryPath, System.Text.Encoding.GetEncoding(1252));
                    string previousAlertHistoryDate = string.Empty;

                    previousAlertHistoryDate = objAlertHistory.ReadLine();
                    objAlertHistory.Close();

                    // Only a CompareDate result of 0 reuses the file. Any other result falls
                    // through to overwriting it.
                    int comparedate = Common.CommonFunctions.CompareDate(previousAlertHistoryDate, Today);

                    if (comparedate == 0)
                    {
                        // Reloading runs before the writer is created, so no writer holds the file
                        // while it is read.
                        ReadAlertHistoryFile();
                        AppendAlertHistory = true;
                    }
                }
                // Append mode keeps today's rows. Because AutoFlush is off, the Flush just after
                // this pushes the new date and header out immediately.
                AlertHistoryWriter = new StreamWriter(directoryPath, AppendAlertHistory, System.Text.Encoding.GetEncoding(1252));
                AlertHistoryWriter.AutoFlush = false;
                if (AppendAlertHistory == false)
                {
                    AlertHistoryWriter.WriteLine(Today);
                    AlertHistoryWriter.WriteLine("Time,ScripId,AlertType,LTP,Value(LAC),Volume/QTY,DayVol,%Ch,Group,Buy/Sell");
                }
                AlertHistoryWriter.Flush();

                // A new queue and timer are created on every call. The 120000 ms interval means
                // queued rows reach disk about every two minutes.
                AlertHistoryQueue = new Queue<AlertCatcherModel>();
                AlertHistoryTimer = new System.Timers.Timer();
                AlertHistoryTimer.Elapsed += AlertHistoryTimer_Elapsed;
                AlertHistoryTimer.Interval = 120000;
                AlertHistoryTimer.Start();
                AlertHistoryTimerStart = true;               
            }
            catch (IOException ex)
            {
                // An IOException, such as the file being held by another process, is logged and
                // reported. The queue and timer are then not created by this call, so
                // DisplayAlerts skips queuing unless an earlier call created them.
                Common.ExceptionUtility.LogError(ex);
                MessageBox.Show("File is being used by another process", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread at each interval. Under the lock it writes only the rows
        /// present on entry, oldest first, one line each. It stops early if AlertHistoryTimerStart
        /// goes false, and flushes once when anything was queued.
        /// </summary>
        public void AlertHistoryTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            lock (AlertHistoryLock)
            if (AlertHistoryQueue != null && AlertHistoryWriter != null && AlertHistoryTimerStart)
            {
                long length = 0;
                long lineCount = AlertHistoryQueue.Count();
                for (length = 0; (length < lineCount) && (AlertHistoryTimerStart); length++)
                {
                    AlertCatcherModel objFoundResult = AlertHistoryQueue.Dequeue();
                    // The column order here must match the header line and the indices
                    // ReadAlertHistoryFile reads back. All three have to change together.
                    AlertHistoryWriter.WriteLine(objFoundResult.Time + "," + objFoundResult.ScripId + "," + objFoundResult.Type + "," + objFoundResult.Ltp + "," + objFoundResult.DiffValueStr + "," + objFoundResult.DiffQuantityStr + "," + objFoundResult.DayVolume + "," + objFoundResult.PerChg + "," + objFoundResult.Group + "," + objFoundResult.BuySell);
                }
                if (lineCount > 0)
                    AlertHistoryWriter.Flush();
            }
        }

        /// <summary>
        /// Shutdown path. It stops the timer and clears the gate before taking the lock, so a
        /// running timer drain stops at its next row and releases the lock. It then writes every
        /// remaining queued row, flushes and closes the writer. The writer field is not cleared,
        /// but the cleared gate keeps any late timer callback from using it.
        /// </summary>
        public static void AlertHistorySave_MainwindowClose()
        {
            try
            {
                if (AlertHistoryTimer != null)
                {
                    AlertHistoryTimerStart = false;
                    AlertHistoryTimer.Enabled = false;
                    AlertHistoryTimer.Stop();
                }
                lock (AlertHistoryLock)
                {
                if (AlertHistoryQueue != null && AlertHistoryWriter != null)
                {

                    long length = 0;
                    long lineCount = AlertHistoryQueue.Count();
                    for (length = 0; (length < lineCount); length++)
                    {
                        AlertCatcherModel objFoundResult = AlertHistoryQueue.Dequeue();
                        AlertHistoryWriter.WriteLine(objFoundResult.Time + "," + objFoundResult.ScripId + "," + objFoundResult.Type + "," + objFoundResult.Ltp + "," + objFoundResult.DiffValueStr + "," + objFoundResult.DiffQuantityStr + "," + objFoundResult.DayVolume + "," + objFoundResult.PerChg + "," + objFoundResult.Group + "," + objFoundResult.BuySell);
                    }
                }
                if (AlertHistoryWriter != null)
                {
                    AlertHistoryWriter.Flush();
                    AlertHistoryWriter.Close();
                }
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Reloads at most the last 500 data rows, skipping the date and header lines. With 1002
        /// lines, first is 502 and rows 502 to 1001 load; with 400 lines, first stays 2 and all 398
        /// rows load. Each row is inserted at index 0, so the newest line ends on top.
        /// </summary>
        private void ReadAlertHistoryFile()
        {
            DirectoryInfo directoryInfo = null;

            directoryInfo = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "LogFiles/Tws/")));
            string filePath = directoryInfo.ToString() + "ALERTSLOG.CSV";
            try
            {
                string[] oAlertLogResult = File.ReadAllLines(filePath, System.Text.Encoding.GetEncoding(1252));
                long objResultcount = oAlertLogResult.LongCount();
                long first = 2;
                if (objResultcount > 502)
                    first = objResultcount - 500;
                else
                    first = 2;
                for (long length = 2; length < objResultcount; length++)
                {
                    if (length >= first)
                    {
                        AlertCatcherModel objAlertModel = new AlertCatcherModel();
                        // Each line needs at least ten comma-separated fields. A shorter line
                        // throws, the general catch logs it, and the remaining lines and the
                        // separator row are skipped.
                        string[] ObjList = oAlertLogResult[length].Split(',');
                        objAlertModel.Time = ObjList[0];
                        objAlertModel.ScripId = ObjList[1];
                        objAlertModel.Type = ObjList[2];
                        objAlertModel.Ltp = ObjList[3];
                        objAlertModel.DiffValueStr = ObjList[4];
                        objAlertModel.DiffQuantityStr = ObjList[5];
                        objAlertModel.DayVolume = ObjList[6];
                        objAlertModel.PerChg = ObjList[7];
                        objAlertModel.Group = ObjList[8];
                        objAlertModel.BuySell = ObjList[9];
                        // The file stores only the ScripId, so SCode is recovered from it. The
                        // details and double-click handlers need that code.
                        objAlertModel.SCode = Common.CommonFunctions.GetScripCodeFromScripID(ObjList[1]);
                        AlertCatcherCollectionValQty.Insert(0, objAlertModel);
                    }
                }

                // One empty row is added above the restored rows, but only when something was
                // loaded.
                AlertCatcherModel objalertmodelvm = new AlertCatcherModel();
                if (AlertCatcherCollectionValQty != null && AlertCatcherCollectionValQty.Count > 0)
                    AlertCatcherCollectionValQty.Insert(0, objalertmodelvm);
            }
            catch (IOException ex)
            {
                Common.ExceptionUtility.LogError(ex);
                MessageBox.Show("File is being used by another process", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Hides the window rather than closing it, so the cached window and the static collections
        /// stay usable. It passes the window to SetWindowsLocation, re-enables and focuses any
        /// owner, unregisters the window and returns focus to the main window.
        /// </summary>
        private void EscapeUsingUserControl(object e)
        {
            CommonFrontEnd.View.Alerts.AlertCatcher window = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(window);
            if (window.Owner != null)
            {
                window.Owner.IsEnabled = true;
                window.Owner.Focus();
                window.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            window?.Hide();
            MainWindowVM.FocusOnMainWindow();

        }
        /// <summary>
        /// Registers the alert window again in the windows dictionary, then reuses or creates the
        /// settings window owned by the main window and registers that too.
        /// </summary>
        private void SettingButtonClick_execute()
        {
            #region SettButton to dock AlertCatcher
            Window AlertCatcherWindow = Application.Current.Windows.OfType<View.Alerts.AlertCatcher>().FirstOrDefault();
            if (AlertCatcherWindow != null)
            {
                CommonFunctions.RemoveFromWindowsDict(AlertCatcherWindow?.Name);
                CommonFunctions.AddInWindowsDict(AlertCatcherWindow);
            }
            #endregion
            CommonFrontEnd.View.Alerts.AlertCatcherSetting AlertSettingsWindow = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcherSetting>().FirstOrDefault();
            
            if (AlertSettingsWindow == null)
            {
                AlertSettingsWindow = new View.Alerts.AlertCatcherSetting();
                AlertSettingsWindow.Activate();
                AlertSettingsWindow.Owner = Application.Current.MainWindow;
                AlertSettingsWindow.Show();
            }
            else
            {
                AlertSettingsWindow.Focus();
                AlertSettingsWindow.Owner = Application.Current.MainWindow;
                AlertSettingsWindow.Show();
            }
            CommonFunctions.RemoveFromWindowsDict(AlertSettingsWindow?.Name);
            CommonFunctions.AddInWindowsDict(AlertSettingsWindow);
        }

        /// <summary>
        /// Toggles grid lines on the value/quantity grid. The label goes in by ref, the returned
        /// label is stored, and it is shown on the menu item named MENUGRID.
        /// </summary>
        private void GrdlineVisible_Click()
        {
            Window window = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault();
            if (window != null)
            {
                string GridLinesVisi = GridLinesVisibility;
                CommonFunctions.EnableDisableGridLine(((CommonFrontEnd.View.Alerts.AlertCatcher)window).VolumeQtyDatagrid, ref GridLinesVisi);
                GridLinesVisibility = GridLinesVisi;
                object weig = ((CommonFrontEnd.View.Alerts.AlertCatcher)window).FindName("MENUGRID");
                ((MenuItem)weig).Header = GridLinesVisi;
            }
        }
        /// <summary>
        /// Same toggle for the high/low grid, updating the menu item named MENUGRID_HL.
        /// </summary>
        private void GrdlineVisible_HighLow_Click()
        {
            Window window = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault();
            if (window != null)
            {
                string GridLinesVisi = GridLinesVisibility_HighLow;
                CommonFunctions.EnableDisableGridLine(((CommonFrontEnd.View.Alerts.AlertCatcher)window).HighLowDataGrid, ref GridLinesVisi);
                GridLinesVisibility_HighLow = GridLinesVisi;

                object weig = ((CommonFrontEnd.View.Alerts.AlertCatcher)window).FindName("MENUGRID_HL");
                ((MenuItem)weig).Header = GridLinesVisi;
            }
        }

        #endregion

        #region ColumnProfiling 
        private ObservableCollection<string> _AddSubMenuProfile;
        private ObservableCollection<string> _AddSubMenuProfile_HL;
        /// <summary>
        /// Screen names that key the rows in both MASTER_COLUMN_LIST and USER_DEFINED_PROFILE. They
        /// are concatenated into the SQL as they stand.
        /// </summary>
        private const string _columnProfiling = "AlertCatcher- Large ValQty Grid";
        private const string _columnProfilingHL = "AlertCatcher- HighLow Grid";

        /// <summary>
        /// Submenu items listing saved profile names. Load_Column_Profile refills them from
        /// CommonFunctions.LoadColumnProfileForWindows.
        /// </summary>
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
        public ObservableCollection<string> AddSubMenuProfile_HL
        {
            get
            {
                return _AddSubMenuProfile_HL;
            }
            set
            {
                _AddSubMenuProfile_HL = value;
                NotifyPropertyChanged("AddSubMenuProfile_HL");
            }
        }
        /// <summary>
        /// Applies the user's default profile for the value/quantity grid when
        /// CheckUserDefaultProfilePresentOrNNot returns a name. Otherwise it passes DEFAULT, which
        /// GetProfileForWindow may still resolve to USERDEFAULT.
        /// </summary>
        private void SetColumnProfiling()
        {
            string ProfilenameExists = ViewModel.Profiling.ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);

            if (ProfilenameExists.Equals(string.Empty) || string.IsNullOrEmpty(ProfilenameExists))
                GetProfileForWindow("DEFAULT");
            else
                GetProfileForWindow(ProfilenameExists);
        }
        private void SetColumnProfiling_HL()
        {
            string ProfilenameExists = ViewModel.Profiling.ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfilingHL);

            if (ProfilenameExists.Equals(string.Empty) || string.IsNullOrEmpty(ProfilenameExists))
                GetProfileForWindow_HL("DEFAULT");
            else
                GetProfileForWindow_HL(ProfilenameExists);
        }
        /// <summary>
        /// Clears the submenu and refills it in place, so the bound collection object stays the
        /// same after the first call.
        /// </summary>
        private void Load_Column_Profile()
        {
            if (AddSubMenuProfile == null)
                AddSubMenuProfile = new ObservableCollection<string>();

            AddSubMenuProfile.Clear();
            ObservableCollection<string> ForItems = Common.CommonFunctions.LoadColumnProfileForWindows(_columnProfiling);
            foreach (var temp in ForItems)
            {
                AddSubMenuProfile.Add(temp);
            }
        }
        /// <summary>
        /// Uses the clicked menu item's Header as the profile name and loads that profile's columns
        /// into ColumnProfilingVM.FetchedColumnsFromMemory. It then applies the profile through
        /// GetProfileForWindow. The argument must be RoutedEventArgs whose OriginalSource is a
        /// HeaderedItemsControl.
        /// </summary>
        public void OnSubmenuSelection(object sender)
        {
            RoutedEventArgs args = sender as RoutedEventArgs;
            SelectedProfilename = ((HeaderedItemsControl)args.OriginalSource).Header.ToString();

            ViewModel.Profiling.ColumnProfilingVM.FetchColumnsFromMemory(SelectedProfilename, _columnProfiling);

            ObservableCollection<Model.Profiling.ColumnProfilingModel> fetchedColumns = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
            fetchedColumns = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory;
            List<string> cloumnList = new List<string>();


            for (int i = 0; i < fetchedColumns.Count; i++)
            {
                var foundProfileName = fetchedColumns.Select(x => x.ColProfile).FirstOrDefault();

                if (SelectedProfilename == foundProfileName)
                {
                    cloumnList.Add(fetchedColumns[i].ColumnName);
                }
            }

            GetProfileForWindow(SelectedProfilename);
        }

        /// <summary>
        /// First resolves which rows to read. A name other than DEFAULT is used as given. Otherwise
        /// USERDEFAULT is used when CheckForDefaultProfile reports a user default for this screen,
        /// and DEFAULT when it does not. For example, DEFAULT with a stored user default becomes
        /// USERDEFAULT. It then hides every column and shows, orders and sizes only the columns the
        /// rows name.
        /// </summary>
        private void GetProfileForWindow(string DefProfileName)
        {
            try
            {
                // Both shared connections are opened before any reader runs: index 0 for the
                // master column list and index 1 for the user profiles.
                MasterSharedMemory.oDataAccessLayer.Connect(0);
                MasterSharedMemory.oDataAccessLayer.OpenConnection(0);
                MasterSharedMemory.oDataAccessLayer1.Connect(1);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection(1);

                DataGrid DcData = null;
                DcData = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault().VolumeQtyDatagrid;
                bool checkStatus;
                checkStatus = Common.CommonFunctions.CheckForDefaultProfile(_columnProfiling);

                // Must exist before ExecuteUserDefaultProfile, which opens connection 1 on it for
                // both user-profile cases.
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();

                if (checkStatus)
                {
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
                // Hiding every column first means columns absent from the profile stay hidden.
                foreach (DataGridColumn item in DcData.Columns)
                {
                    item.Visibility = Visibility.Hidden;
                }

                int index = 0;
                while (obSQLiteDataReader.Read())
                {

                    string columnHeader = string.Empty;
                    // Width of 30 is the fallback when a row's Width is blank.
                    int width = 30;

                    // DEFAULT rows come from MASTER_COLUMN_LIST and carry FieldName; user rows
                    // carry ColumnName. In the DEFAULT branch, Width is read through
                    // oSQLiteDataReader, which is the same reader object as obSQLiteDataReader.
                    if (ProfileNm == "DEFAULT")
                    {
                        columnHeader = Convert.ToString(obSQLiteDataReader["FieldName"]).Trim();
                        string dr = Convert.ToString(oSQLiteDataReader["Width"]).Trim();

                        if (!string.IsNullOrEmpty(dr))
                            width = Convert.ToInt32(dr);
                    }
                    else
                    {
                        columnHeader = Convert.ToString(obSQLiteDataReader["ColumnName"]).Trim();
                        string drr = Convert.ToString(obSQLiteDataReader["Width"]).Trim();

                        if (!string.IsNullOrEmpty(drr))
                            width = Convert.ToInt32(drr);
                    }
                    string ColumnName = string.Empty;

                    try
                    {
                        // Stored names may wrap the grid header in parentheses, so Scrip (SCRIPID)
                        // yields SCRIPID. With no opening parenthesis, the split gives one
                        // element, indexing [1] throws, and the whole name is used instead.
                        ColumnName = columnHeader.Split('(')[1].Split(')')[0];
                    }
                    catch (Exception ex)
                    {
                        ColumnName = columnHeader;
                    }

                    DataGridColumn column = null;
                    try
                    {
                        // Columns are matched on exact header text. If a Header is null, ToString
                        // throws inside the query and the row is skipped without advancing index.
                        column = DcData.Columns.Where(x => x.Header.ToString() == ColumnName).FirstOrDefault();
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }


                    if (column != null)
                    {
                        column.Visibility = Visibility.Visible;
                        // Display positions follow the reader's row order. Index advances for
                        // every row that gets here, matched or not.
                        column.DisplayIndex = index;
                        column.Width = width;
                    }
                    index++;
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
                // Connections are closed only when both static access objects exist. ClearAllPools
                // then releases the pooled SQLite connections.
                if (oDataAccessLayer != null && oDataAccessLayer1 != null)
                {
                    oDataAccessLayer.CloseConnection(0);
                    oDataAccessLayer1.CloseConnection(1);
                    MasterSharedMemory.oDataAccessLayer.CloseConnection(0);
                    MasterSharedMemory.oDataAccessLayer1.CloseConnection(1);
                    SQLiteConnection.ClearAllPools();
                }
            }
        }

        /// <summary>
        /// Returns an open reader for the profile's column rows and also stores it in
        /// oSQLiteDataReader; the caller reads it and then closes the connections. DEFAULT or empty
        /// reads FieldName and Width from MASTER_COLUMN_LIST on connection 0. USERDEFAULT reads
        /// rows flagged DefProfile True, and any other name reads that profile's rows. On an
        /// exception it logs and returns whatever reader the field held before.
        /// </summary>
        private SQLiteDataReader ExecuteUserDefaultProfile(string ProfileNm)
        {
            try
            {
                string SQLQuery = string.Empty;

                if (oDataAccessLayer == null)
                    oDataAccessLayer = new DataAccessLayer();

                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayer.OpenConnection(0);
                    SQLQuery = @"SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3')  AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='" + _columnProfiling + "'";
                    oSQLiteDataReader = oDataAccessLayer.ExecuteDataReader(0, SQLQuery, CommandType.Text, null);
                }
                else if (ProfileNm == "USERDEFAULT")
                {
                    oDataAccessLayer1.OpenConnection(1);
                    // Both True and TRUE match. InsertIntoDb writes DefaultProfile with
                    // bool.ToString, which produces True.
                    SQLQuery = @"SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfiling + @"' AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, SQLQuery, CommandType.Text, null);
                }
                else
                {
                    oDataAccessLayer1.OpenConnection(1);
                    // Doubling single quotes keeps the profile name a valid SQL string literal.
                    // MemberID and TraderID of -1 are the same fixed values every insert in this
                    // class writes.
                    SQLQuery = @"SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfiling + @"' AND ProfileName ='" + ProfileNm.Replace("'", "''") + @"'";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, SQLQuery, CommandType.Text, null);
                }

                return oSQLiteDataReader;
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
            }
            return oSQLiteDataReader;
        }
      
        /// <summary>
        /// Three cases, chosen by ProfileNm. The master DEFAULT layout is never overwritten, so the
        /// user must name a new profile. USERDEFAULT is resolved to the stored default profile's
        /// real name and that profile is overwritten. Any other name is overwritten in place
        /// through SaveColumnProfileInDB.
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection()
        {
            if (ProfileNm == "DEFAULT" || ProfileNm == string.Empty)
            {
                MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information", MessageBoxButton.OK, MessageBoxImage.Information);

                // The FileName dialog is modal. An empty name after it closes ends the save
                // without writing anything.
                View.Profiling.FileName filenameWindow = Application.Current.Windows.OfType<View.Profiling.FileName>().FirstOrDefault();
                if (filenameWindow != null)
                {
                    filenameWindow.Focus();
                    filenameWindow.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    filenameWindow.ShowDialog();
                    if (string.IsNullOrEmpty(ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                else
                {
                    filenameWindow = new View.Profiling.FileName();
                    filenameWindow.ResizeMode = ResizeMode.NoResize;
                    filenameWindow.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    filenameWindow.Activate();
                    filenameWindow.ShowDialog();
                    if (string.IsNullOrEmpty(ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName))
                        return;
                }

                // Only a validated name goes on. A case-insensitive match against existing names
                // for this screen stops with a message, so myprofile clashes with MyProfile.
                if (ViewModel.Profiling.FileNameVM.GetInstance.txtProfileNameValidated)
                {
                    ViewModel.Profiling.ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfiling);
                    if (ViewModel.Profiling.ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        if (ViewModel.Profiling.ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => x.FieldName.ToUpper() == ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName.ToUpper() && x.ScreenName == _columnProfiling))
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    // UpdateDefaultProfile is called with the new name before its rows are
                    // inserted. SetColumnProfiling then reapplies the layout, and the profile
                    // lists are refreshed.
                    ViewModel.Profiling.ColumnProfilingVM.GetInstance.UpdateDefaultProfile(ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName, _columnProfiling);
                    InsertIntoDb();
                    SetColumnProfiling();
                    ViewModel.Profiling.ColumnProfilingVM.UpdateColumnProfiles();

                    string retVal = ViewModel.Profiling.ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                    // SelectedColProfile falls back to the first created profile name when no user
                    // default is found.
                    if (retVal.Equals(string.Empty) || retVal.Equals(null))
                        ViewModel.Profiling.ColumnProfilingVM.SelectedColProfile = ViewModel.Profiling.ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    else
                    {
                        ViewModel.Profiling.ColumnProfilingVM.SelectedColProfile = retVal;
                    }
                }
            }
            else if (ProfileNm == "USERDEFAULT")
            {
                string retVal = ViewModel.Profiling.ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                if (!retVal.Equals(string.Empty))
                    SaveColumnProfileInDB(retVal);
                else
                {
                    MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                SaveColumnProfileInDB(ProfileNm);
            }
        }

        /// <summary>
        /// Saves the grid's visible columns as a new profile under the name typed in the FileName
        /// dialog. Columns are sorted by DisplayIndex, so rows are inserted in on-screen order,
        /// which GetProfileForWindow later turns back into positions. Each column is matched to
        /// this screen's master entries, first by a FieldName containing the header in parentheses,
        /// then by an exact FieldName. Unmatched columns are not saved.
        /// </summary>
        private void InsertIntoDb()
        {
            DataGrid dcData = null;
            dcData = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault().VolumeQtyDatagrid;
            ObservableCollection<DataGridColumn> columnNames = dcData.Columns;

            ObservableCollection<Model.ColumnModel> columns = new ObservableCollection<Model.ColumnModel>();
            ObservableCollection<Model.ColumnModel> sortedColumns = new ObservableCollection<Model.ColumnModel>();

            int counter = dcData.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();

            for (int i = 0; i < dcData.Columns.Count; i++)
            {
                if (dcData.Columns[i].Visibility == Visibility.Visible)
                {
                    Model.ColumnModel obj = new Model.ColumnModel();
                    obj.Header = dcData.Columns[i].Header.ToString();
                    obj.index = dcData.Columns[i].DisplayIndex;
                    // ActualWidth is truncated to a whole number, so 84.7 is stored as 84.
                    obj.width = (int)(dcData.Columns[i].ActualWidth);
                    columns.Add(obj);
                }
            }
            //1. Sorting the columns according to the index of them generated by the grid
            foreach (Model.ColumnModel a in columns.OrderBy(x => x.index))
            {
                sortedColumns.Add(a);
            }
            ObservableCollection<Model.Profiling.ColumnProfilingModel> columnProfilingList = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
            // Master entries for this screen supply the full stored column name and the priority
            // value. DefaultProfile is written as true on every new row.
            List<TouchlineWindow> objTouchlineCollection = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == _columnProfiling).ToList();
            //2.compare the column received with the memory column to take columnname headers
            for (int a = 0; a < sortedColumns.Count; a++)
            {
                for (int b = 0; b < objTouchlineCollection.Count; b++)
                {
                    if (objTouchlineCollection[b].FieldName.Contains('(' + sortedColumns[a].Header + ')'))
                    {
                        Model.Profiling.ColumnProfilingModel obj = new Model.Profiling.ColumnProfilingModel();
                        obj.ColumnName = objTouchlineCollection[b].FieldName;
                        obj.DefaultProfile = true;
                        obj.ScreenName = objTouchlineCollection[b].ScreenName;
                        obj.ColPriorityValue = objTouchlineCollection[b].DefaultColumns;
                        obj.width = sortedColumns[a].width;
                        columnProfilingList.Add(obj);
                        break;
                    }
                    else if (objTouchlineCollection[b].FieldName == sortedColumns[a].Header)
                    {
                        Model.Profiling.ColumnProfilingModel obj = new Model.Profiling.ColumnProfilingModel();
                        obj.ColumnName = objTouchlineCollection[b].FieldName;
                        obj.DefaultProfile = true;
                        obj.ScreenName = objTouchlineCollection[b].ScreenName;
                        obj.ColPriorityValue = objTouchlineCollection[b].DefaultColumns;
                        obj.width = sortedColumns[a].width;
                        columnProfilingList.Add(obj);
                        break;
                    }
                }
            }
            try
            {
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();

                oDataAccessLayer1.OpenConnection(1);

                int resultCount = 0;

                foreach (var temp in columnProfilingList)
                {
                    // Only the profile name has its quotes doubled. Screen and column names go
                    // into the statement as they come from the master list.
                    string sqlQuery = @"INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width)
                                 VALUES (
                                     '-1','-1','" + temp.ScreenName + "','" + temp.ColumnName + "','" + ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName.Replace("'", "''") + "','" + (temp.ColPriorityValue).ToString() + "','" + temp.DefaultProfile.ToString() + "','" + temp.width.ToString() + @"');";

                    resultCount = oDataAccessLayer1.ExecuteNonQuery(1, sqlQuery, CommandType.Text, null);
                }

                // resultCount holds only the last insert's result, so the message reflects the
                // final row. With no matched columns nothing is inserted and no message appears.
                if (resultCount > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }
        /// <summary>
        /// Overwrites an existing profile. It loads that profile's stored columns and keeps only
        /// the visible grid columns that match one of them. It then deletes all rows for the
        /// profile and inserts the matches in display order with their current widths. Grid columns
        /// absent from the stored profile are not written.
        /// </summary>
        private void SaveColumnProfileInDB(string profileName)
        {
            try
            {
                // FetchedColumnsFromMemory must hold this profile's columns before matching. They
                // supply the DefaultProfile flag and priority value carried into the new rows.
                ViewModel.Profiling.ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfiling);

                DataGrid dcData = null;
                dcData = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault().VolumeQtyDatagrid;
                ObservableCollection<DataGridColumn> columnNames = dcData.Columns;

                ObservableCollection<Model.ColumnModel> columns = new ObservableCollection<Model.ColumnModel>();
                ObservableCollection<Model.ColumnModel> sortedColumns = new ObservableCollection<Model.ColumnModel>();

                ObservableCollection<DataGridColumn> columnHeaders = dcData.Columns;
                int counter = dcData.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();

                for (int i = 0; i < dcData.Columns.Count; i++)
                {
                    if (dcData.Columns[i].Visibility == Visibility.Visible)
                    {
                        Model.ColumnModel obj = new Model.ColumnModel();
                        obj.Header = dcData.Columns[i].Header.ToString();
                        obj.index = dcData.Columns[i].DisplayIndex;
                        obj.width = (int)(dcData.Columns[i].ActualWidth);
                        columns.Add(obj);
                    }
                }
                //1. Sorting the columns according to the index of them generated by the grid
                foreach (Model.ColumnModel a in columns.OrderBy(x => x.index))
                {
                    sortedColumns.Add(a);
                }
                ObservableCollection<Model.Profiling.ColumnProfilingModel> columnProfilingList = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
                //2.compare the column received with the memory column to take columnname headers
                int index = 0;

                for (int a = 0; a < sortedColumns.Count; a++)
                {
                    for (int b = 0; b < ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory.Count; b++)
                    {
                        if (ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColumnName.Contains('(' + sortedColumns[a].Header + ')'))
                        {
                            Model.Profiling.ColumnProfilingModel obj = new Model.Profiling.ColumnProfilingModel();
                            obj.ColumnName = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColumnName;
                            obj.DefaultProfile = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].DefaultProfile;
                            obj.ScreenName = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ScreenName;
                            obj.ColPriorityValue = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColPriorityValue;
                            obj.width = sortedColumns[a].width;
                            columnProfilingList.Add(obj);
                            break;
                        }
                        else if (ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColumnName == sortedColumns[a].Header)
                        {
                            Model.Profiling.ColumnProfilingModel obj = new Model.Profiling.ColumnProfilingModel();
                            obj.ColumnName = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColumnName;
                            obj.DefaultProfile = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].DefaultProfile;
                            obj.ScreenName = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ScreenName;
                            obj.ColPriorityValue = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColPriorityValue;
                            obj.width = sortedColumns[a].width;
                            columnProfilingList.Add(obj);
                            break;
                        }
                    }
                }

                // oDataAccessLayer1 is created in GetProfileForWindow or InsertIntoDb; this method
                // uses it without creating it.
                oDataAccessLayer1.OpenConnection(1);

                //Delete the data for which profile is going to save
                string deleteQuery = @" DELETE FROM USER_DEFINED_PROFILE
                WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = '" + _columnProfiling + "' AND ProfileName = '" + profileName.Replace("'", "''") + @"';";

                // Delete-then-insert replaces the whole profile, so afterwards its rows follow the
                // grid's current order and widths. The statements run one by one rather than as a
                // single batch.
                oDataAccessLayer1.ExecuteNonQuery(1, deleteQuery, CommandType.Text, null);

                //Insert the data for which profile is going to save
                int resultCount = 0;
                foreach (var temp in columnProfilingList)
                {
                    string sqlQuery = @"INSERT INTO USER_DEFINED_PROFILE (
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
                                     '-1','-1','" + temp.ScreenName + "','" + temp.ColumnName + "','" + profileName.Replace("'", "''") + "','" + (temp.ColPriorityValue).ToString() + "','" + temp.DefaultProfile.ToString() + "','" + temp.width.ToString() + @"');";
                    resultCount = oDataAccessLayer1.ExecuteNonQuery(1, sqlQuery, CommandType.Text, null);
                }

                if (resultCount > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }
        /// <summary>
        /// Opens the profile settings window on tab index 5, reusing an open one if there is one.
        /// It sets ColumnProfilingVM.SelectedWindow to this grid's screen name and registers the
        /// window.
        /// </summary>
        private void Open_Column_Profile()
        {
            CommonFrontEnd.View.Settings.ProfileSettings window = Application.Current.Windows.OfType<CommonFrontEnd.View.Settings.ProfileSettings>().FirstOrDefault();

            if (window != null)
            {
                window.Owner = Application.Current.MainWindow;
                window.Focus();
                window.MainTabControl.SelectedIndex = 5;
                window.Show();
                ViewModel.Profiling.ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            else
            {
                window = new CommonFrontEnd.View.Settings.ProfileSettings();
                window.ResizeMode = System.Windows.ResizeMode.NoResize;
                window.Owner = Application.Current.MainWindow;
                window.Activate();
                window.MainTabControl.SelectedIndex = 5;
                window.Show();
                object a = window.ColumnProfiling.Content;
                ViewModel.Profiling.ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            CommonFunctions.AddInWindowsDict(window);
        }




        /// <summary>
        /// High/low counterpart of Load_Column_Profile, listing profiles saved under the high/low
        /// screen name.
        /// </summary>
        private void Load_Column_Profile_HighLow()
        {
            if (AddSubMenuProfile_HL == null)
                AddSubMenuProfile_HL = new ObservableCollection<string>();

            AddSubMenuProfile_HL.Clear();
            ObservableCollection<string> ForItems = Common.CommonFunctions.LoadColumnProfileForWindows(_columnProfilingHL);
            foreach (var temp in ForItems)
            {
                AddSubMenuProfile_HL.Add(temp);
            }
        }
        /// <summary>
        /// High/low counterpart of OnSubmenuSelection. It stores the picked name in the static
        /// SelectedProfilenameHL and applies it through GetProfileForWindow_HL.
        /// </summary>
        public void OnSubmenuSelection_HighLow(object sender)
        {
            RoutedEventArgs args = sender as RoutedEventArgs;
            SelectedProfilenameHL = ((HeaderedItemsControl)args.OriginalSource).Header.ToString();

            ViewModel.Profiling.ColumnProfilingVM.FetchColumnsFromMemory(SelectedProfilenameHL, _columnProfilingHL);

            ObservableCollection<Model.Profiling.ColumnProfilingModel> fetchedColumns = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
            fetchedColumns = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory;
            List<string> cloumnList = new List<string>();


            for (int i = 0; i < fetchedColumns.Count; i++)
            {
                var foundProfileName = fetchedColumns.Select(x => x.ColProfile).FirstOrDefault();

                if (SelectedProfilenameHL == foundProfileName)
                {
                    cloumnList.Add(fetchedColumns[i].ColumnName);
                }
            }

            GetProfileForWindow_HL(SelectedProfilenameHL);
        }

        /// <summary>
        /// Same profile resolution and column reveal as GetProfileForWindow, applied to
        /// HighLowDataGrid with the HL reader, profile name and access objects. The shared
        /// MasterSharedMemory connections are opened and closed the same way.
        /// </summary>
        private void GetProfileForWindow_HL(string DefProfileName)
        {
            try
            {
                MasterSharedMemory.oDataAccessLayer.Connect(0);
                MasterSharedMemory.oDataAccessLayer.OpenConnection(0);
                MasterSharedMemory.oDataAccessLayer1.Connect(1);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection(1);

                DataGrid DcData = null;
                DcData = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault().HighLowDataGrid;
                bool checkStatus;
                checkStatus = Common.CommonFunctions.CheckForDefaultProfile(_columnProfilingHL);

                // Must exist before ExecuteUserDefaultProfile_HL opens connection 1 on it for user
                // profiles.
                if (oDataAccessLayer1HL == null)
                    oDataAccessLayer1HL = new DataAccessLayer();

                if (checkStatus)
                {
                    if (!DefProfileName.Equals("DEFAULT") && !string.IsNullOrEmpty(DefProfileName))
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
                foreach (DataGridColumn item in DcData.Columns)
                {
                    item.Visibility = Visibility.Hidden;
                }

                int index = 0;
                while (obSQLiteDataReaderHL.Read())
                {

                    string columnHeader = string.Empty;
                    int width = 30;

                    if (ProfileNmHL == "DEFAULT")
                    {
                        columnHeader = Convert.ToString(obSQLiteDataReaderHL["FieldName"]).Trim();
                        // oSQLiteDataReaderHL is the same reader object as obSQLiteDataReaderHL,
                        // because ExecuteUserDefaultProfile_HL stores and returns it.
                        string dr = Convert.ToString(oSQLiteDataReaderHL["Width"]).Trim();

                        if (!string.IsNullOrEmpty(dr))
                            width = Convert.ToInt32(dr);
                    }
                    else
                    {
                        columnHeader = Convert.ToString(obSQLiteDataReaderHL["ColumnName"]).Trim();
                        string drr = Convert.ToString(obSQLiteDataReaderHL["Width"]).Trim();

                        if (!string.IsNullOrEmpty(drr))
                            width = Convert.ToInt32(drr);
                    }
                    string ColumnName = string.Empty;

                    try
                    {
                        // Same parenthesis extraction as the value/quantity grid, falling back to
                        // the whole name when there is no opening parenthesis.
                        ColumnName = columnHeader.Split('(')[1].Split(')')[0];
                    }
                    catch (Exception ex)
                    {
                        ColumnName = columnHeader;
                    }

                    DataGridColumn column = null;
                    try
                    {
                        column = DcData.Columns.Where(x => x.Header.ToString() == ColumnName).FirstOrDefault();
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }


                    if (column != null)
                    {
                        column.Visibility = Visibility.Visible;
                        column.DisplayIndex = index;
                        column.Width = width;
                    }
                    index++;
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
                // Same closing rule as the value/quantity grid: connections are closed only when
                // both HL access objects exist.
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
        /// High/low counterpart of ExecuteUserDefaultProfile. It uses the high/low screen name and
        /// stores its reader in oSQLiteDataReaderHL.
        /// </summary>
        private SQLiteDataReader ExecuteUserDefaultProfile_HL(string ProfileNm)
        {
            try
            {
                string SQLQuery = string.Empty;

                if (oDataAccessLayerHL == null)
                    oDataAccessLayerHL = new DataAccessLayer();

                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayerHL.OpenConnection(0);
                    SQLQuery = @"SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3')  AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='" + _columnProfilingHL + "'";
                    oSQLiteDataReaderHL = oDataAccessLayerHL.ExecuteDataReader(0, SQLQuery, CommandType.Text, null);
                }
                else if (ProfileNm == "USERDEFAULT")
                {
                    oDataAccessLayer1HL.OpenConnection(1);
                    SQLQuery = @"SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfilingHL + @"' AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReaderHL = oDataAccessLayer1HL.ExecuteDataReader(1, SQLQuery, CommandType.Text, null);
                }
                else
                {
                    oDataAccessLayer1HL.OpenConnection(1);
                    SQLQuery = @"SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfilingHL + @"' AND ProfileName ='" + ProfileNm.Replace("'", "''") + @"'";
                    oSQLiteDataReaderHL = oDataAccessLayer1HL.ExecuteDataReader(1, SQLQuery, CommandType.Text, null);
                }

                return oSQLiteDataReaderHL;
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
            }
            return oSQLiteDataReaderHL;
        }

        /// <summary>
        /// Same three-way save logic as the value/quantity grid, keyed on ProfileNmHL and the
        /// high/low screen name.
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection_HighLow()
        {
            if (ProfileNmHL == "DEFAULT" || ProfileNmHL == string.Empty)
            {
                MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information", MessageBoxButton.OK, MessageBoxImage.Information);

                View.Profiling.FileName filenameWindow = Application.Current.Windows.OfType<View.Profiling.FileName>().FirstOrDefault();
                if (filenameWindow != null)
                {
                    filenameWindow.Focus();
                    filenameWindow.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    filenameWindow.ShowDialog();
                    if (string.IsNullOrEmpty(ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                else
                {
                    filenameWindow = new View.Profiling.FileName();
                    filenameWindow.ResizeMode = ResizeMode.NoResize;
                    filenameWindow.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    filenameWindow.Activate();
                    filenameWindow.ShowDialog();
                    if (string.IsNullOrEmpty(ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName))
                        return;
                }

                if (ViewModel.Profiling.FileNameVM.GetInstance.txtProfileNameValidated)
                {
                    ViewModel.Profiling.ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfilingHL);
                    if (ViewModel.Profiling.ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        if (ViewModel.Profiling.ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => x.FieldName.ToUpper() == ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName.ToUpper() && x.ScreenName == _columnProfilingHL))
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    ViewModel.Profiling.ColumnProfilingVM.GetInstance.UpdateDefaultProfile(ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName, _columnProfilingHL);
                    InsertIntoDb_HL();
                    SetColumnProfiling_HL();
                    ViewModel.Profiling.ColumnProfilingVM.UpdateColumnProfiles();

                    string retVal = ViewModel.Profiling.ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfilingHL);
                    if (retVal.Equals(string.Empty) || retVal.Equals(null))
                        ViewModel.Profiling.ColumnProfilingVM.SelectedColProfile = ViewModel.Profiling.ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    else
                    {
                        ViewModel.Profiling.ColumnProfilingVM.SelectedColProfile = retVal;
                    }
                }
            }
            else if (ProfileNmHL == "USERDEFAULT")
            {
                string retVal = ViewModel.Profiling.ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfilingHL);
                if (!retVal.Equals(string.Empty))
                    SaveColumnProfileInDB_HL(retVal);
                else
                {
                    MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                SaveColumnProfileInDB_HL(ProfileNmHL);
            }

        }

        /// <summary>
        /// High/low counterpart of InsertIntoDb. It matches visible HighLowDataGrid columns against
        /// this screen's master entries and inserts them under the typed name.
        /// </summary>
        private void InsertIntoDb_HL()
        {
            DataGrid dcData = null;
            dcData = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault().HighLowDataGrid;
            ObservableCollection<DataGridColumn> columnNames = dcData.Columns;

            ObservableCollection<Model.ColumnModel> columns = new ObservableCollection<Model.ColumnModel>();
            ObservableCollection<Model.ColumnModel> sortedColumns = new ObservableCollection<Model.ColumnModel>();

            int counter = dcData.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();

            for (int i = 0; i < dcData.Columns.Count; i++)
            {
                if (dcData.Columns[i].Visibility == Visibility.Visible)
                {
                    Model.ColumnModel obj = new Model.ColumnModel();
                    obj.Header = dcData.Columns[i].Header.ToString();
                    obj.index = dcData.Columns[i].DisplayIndex;
                    obj.width = (int)(dcData.Columns[i].ActualWidth);
                    columns.Add(obj);
                }
            }
            //1. Sorting the columns according to the index of them generated by the grid
            foreach (Model.ColumnModel a in columns.OrderBy(x => x.index))
            {
                sortedColumns.Add(a);
            }
            ObservableCollection<Model.Profiling.ColumnProfilingModel> columnProfilingList = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
            List<TouchlineWindow> objTouchlineCollection = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == _columnProfilingHL).ToList();
            //2.compare the column received with the memory column to take columnname headers
            for (int a = 0; a < sortedColumns.Count; a++)
            {
                for (int b = 0; b < objTouchlineCollection.Count; b++)
                {
                    if (objTouchlineCollection[b].FieldName.Contains('(' + sortedColumns[a].Header + ')'))
                    {
                        Model.Profiling.ColumnProfilingModel obj = new Model.Profiling.ColumnProfilingModel();
                        obj.ColumnName = objTouchlineCollection[b].FieldName;
                        obj.DefaultProfile = true;
                        obj.ScreenName = objTouchlineCollection[b].ScreenName;
                        obj.ColPriorityValue = objTouchlineCollection[b].DefaultColumns;
                        obj.width = sortedColumns[a].width;
                        columnProfilingList.Add(obj);
                        break;
                    }
                    else if (objTouchlineCollection[b].FieldName == sortedColumns[a].Header)
                    {
                        Model.Profiling.ColumnProfilingModel obj = new Model.Profiling.ColumnProfilingModel();
                        obj.ColumnName = objTouchlineCollection[b].FieldName;
                        obj.DefaultProfile = true;
                        obj.ScreenName = objTouchlineCollection[b].ScreenName;
                        obj.ColPriorityValue = objTouchlineCollection[b].DefaultColumns;
                        obj.width = sortedColumns[a].width;
                        columnProfilingList.Add(obj);
                        break;
                    }
                }
            }
            try
            {
                if (oDataAccessLayer1HL == null)
                    oDataAccessLayer1HL = new DataAccessLayer();

                oDataAccessLayer1HL.OpenConnection(1);

                int resultCount = 0;

                foreach (var temp in columnProfilingList)
                {
                    string sqlQuery = @"INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width)
                                 VALUES (
                                     '-1','-1','" + temp.ScreenName + "','" + temp.ColumnName + "','" + ViewModel.Profiling.FileNameVM.GetInstance.txtProfileName.Replace("'", "''") + "','" + (temp.ColPriorityValue).ToString() + "','" + temp.DefaultProfile.ToString() + "','" + temp.width.ToString() + @"');";

                    resultCount = oDataAccessLayer1HL.ExecuteNonQuery(1, sqlQuery, CommandType.Text, null);
                }

                if (resultCount > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
                oDataAccessLayer1HL.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// High/low counterpart of SaveColumnProfileInDB. It replaces the named profile's rows with
        /// the matching visible columns in display order.
        /// </summary>
        private void SaveColumnProfileInDB_HL(string profileName)
        {
            try
            {
                ViewModel.Profiling.ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfilingHL);

                DataGrid dcData = null;
                dcData = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault().HighLowDataGrid;
                ObservableCollection<DataGridColumn> columnNames = dcData.Columns;

                ObservableCollection<Model.ColumnModel> columns = new ObservableCollection<Model.ColumnModel>();
                ObservableCollection<Model.ColumnModel> sortedColumns = new ObservableCollection<Model.ColumnModel>();

                ObservableCollection<DataGridColumn> columnHeaders = dcData.Columns;
                int counter = dcData.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();

                for (int i = 0; i < dcData.Columns.Count; i++)
                {
                    if (dcData.Columns[i].Visibility == Visibility.Visible)
                    {
                        Model.ColumnModel obj = new Model.ColumnModel();
                        obj.Header = dcData.Columns[i].Header.ToString();
                        obj.index = dcData.Columns[i].DisplayIndex;
                        obj.width = (int)(dcData.Columns[i].ActualWidth);
                        columns.Add(obj);
                    }
                }
                //1. Sorting the columns according to the index of them generated by the grid
                foreach (Model.ColumnModel a in columns.OrderBy(x => x.index))
                {
                    sortedColumns.Add(a);
                }
                ObservableCollection<Model.Profiling.ColumnProfilingModel> columnProfilingList = new ObservableCollection<Model.Profiling.ColumnProfilingModel>();
                //2.compare the column received with the memory column to take columnname headers
                int index = 0;

                for (int a = 0; a < sortedColumns.Count; a++)
                {
                    for (int b = 0; b < ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory.Count; b++)
                    {
                        if (ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColumnName.Contains('(' + sortedColumns[a].Header + ')'))
                        {
                            Model.Profiling.ColumnProfilingModel obj = new Model.Profiling.ColumnProfilingModel();
                            obj.ColumnName = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColumnName;
                            obj.DefaultProfile = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].DefaultProfile;
                            obj.ScreenName = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ScreenName;
                            obj.ColPriorityValue = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColPriorityValue;
                            obj.width = sortedColumns[a].width;
                            columnProfilingList.Add(obj);
                            break;
                        }
                        else if (ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColumnName == sortedColumns[a].Header)
                        {
                            Model.Profiling.ColumnProfilingModel obj = new Model.Profiling.ColumnProfilingModel();
                            obj.ColumnName = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColumnName;
                            obj.DefaultProfile = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].DefaultProfile;
                            obj.ScreenName = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ScreenName;
                            obj.ColPriorityValue = ViewModel.Profiling.ColumnProfilingVM.FetchedColumnsFromMemory[b].ColPriorityValue;
                            obj.width = sortedColumns[a].width;
                            columnProfilingList.Add(obj);
                            break;
                        }
                    }
                }

                // oDataAccessLayer1HL is created in GetProfileForWindow_HL or InsertIntoDb_HL; it
                // is used here without being created.
                oDataAccessLayer1HL.OpenConnection(1);

                //Delete the data for which profile is going to save
                string deleteQuery = @" DELETE FROM USER_DEFINED_PROFILE
                WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = '" + _columnProfilingHL + "' AND ProfileName = '" + profileName.Replace("'", "''") + @"';";

                oDataAccessLayer1HL.ExecuteNonQuery(1, deleteQuery, CommandType.Text, null);

                //Insert the data for which profile is going to save
                int resultCount = 0;
                foreach (var temp in columnProfilingList)
                {
                    string sqlQuery = @"INSERT INTO USER_DEFINED_PROFILE (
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
                                     '-1','-1','" + temp.ScreenName + "','" + temp.ColumnName + "','" + profileName.Replace("'", "''") + "','" + (temp.ColPriorityValue).ToString() + "','" + temp.DefaultProfile.ToString() + "','" + temp.width.ToString() + @"');";
                    resultCount = oDataAccessLayer1HL.ExecuteNonQuery(1, sqlQuery, CommandType.Text, null);
                }

                if (resultCount > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
                oDataAccessLayer1HL.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }
        /// <summary>
        /// Opens the profile settings window on tab index 5 with SelectedWindow set to the high/low
        /// screen name.
        /// </summary>
        private void Open_Column_Profile_HighLow()
        {
            CommonFrontEnd.View.Settings.ProfileSettings window = Application.Current.Windows.OfType<CommonFrontEnd.View.Settings.ProfileSettings>().FirstOrDefault();

            if (window != null)
            {
                window.Owner = Application.Current.MainWindow;
                window.Focus();
                window.MainTabControl.SelectedIndex = 5;
                window.Show();
                ViewModel.Profiling.ColumnProfilingVM.SelectedWindow = _columnProfilingHL;
            }
            else
            {
                window = new CommonFrontEnd.View.Settings.ProfileSettings();
                window.ResizeMode = System.Windows.ResizeMode.NoResize;
                window.Owner = Application.Current.MainWindow;
                window.Activate();
                window.MainTabControl.SelectedIndex = 5;
                window.Show();
                object a = window.ColumnProfiling.Content;
                ViewModel.Profiling.ColumnProfilingVM.SelectedWindow = _columnProfilingHL;
            }
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            CommonFunctions.AddInWindowsDict(window);
        }
        #endregion
        #region "Default Font Setting"
        /// <summary>
        /// Resets both grids to Segoe UI, size 14, SemiBold, Normal style, and resizes every column
        /// to its content. It then stores the family, size, weight and style in the ALERTCATCHER
        /// section of ParserDefaultCPR and saves it.
        /// </summary>
        private void ApplyDefaultFontSetting()
        {
            var AlertCatcherWindow = Application.Current.Windows.OfType<CommonFrontEnd.View.Alerts.AlertCatcher>().FirstOrDefault();
            DataGrid dg = AlertCatcherWindow.VolumeQtyDatagrid;
            DataGrid dg1 = AlertCatcherWindow.HighLowDataGrid;

            string FamilyName = "Segoe UI";
            double FontSize = Convert.ToDouble("14");

            dg.FontFamily = new FontFamily(FamilyName);
            dg.FontSize = Convert.ToDouble(FontSize);

            dg1.FontFamily = new FontFamily(FamilyName);
            dg1.FontSize = Convert.ToDouble(FontSize);

            if (!String.IsNullOrEmpty("SemiBold"))
            {
                dg.FontWeight = FontWeights.SemiBold;


                dg1.FontWeight = FontWeights.SemiBold;
            }

            if (!(String.IsNullOrEmpty("Normal")))
            {
                dg.FontStyle = FontStyles.Normal;

                dg1.FontStyle = FontStyles.Normal;
            }



            // Each width is dropped to 0 and a layout pass is forced before switching to
            // SizeToCells. The column then measures its cells again with the new font instead of
            // keeping its old width.
            foreach (DataGridColumn col in dg.Columns)
            {
                col.Width = 0;
                dg.UpdateLayout();
                col.Width = new DataGridLength(1.0, DataGridLengthUnitType.SizeToCells);
            }

            foreach (DataGridColumn col in dg1.Columns)
            {
                col.Width = 0;
                dg1.UpdateLayout();
                col.Width = new DataGridLength(1.0, DataGridLengthUnitType.SizeToCells);
            }



            // Values are saved as the grid reports them after the change, for example FontWeight
            // as SemiBold.
            MainWindowVM.ParserDefaultCPR.AddSetting("ALERTCATCHER", "FontFamily", dg.FontFamily.Source);
            MainWindowVM.ParserDefaultCPR.AddSetting("ALERTCATCHER", "FontSize", dg.FontSize.ToString());
            MainWindowVM.ParserDefaultCPR.AddSetting("ALERTCATCHER", "FontWeight", dg.FontWeight.ToString());
            MainWindowVM.ParserDefaultCPR.AddSetting("ALERTCATCHER", "FontStyle", dg.FontStyle.ToString());
            MainWindowVM.ParserDefaultCPR.SaveSettings();
        }

        #endregion

        #region TabpageFocus
        /// <summary>
        /// Last selected row indices for the high/low and value/quantity grids. They are static so
        /// the static Tab helpers can read them, and both start at 0.
        /// </summary>
        public static int dgIndex1 = 0;
        public static int index = 0;
        #endregion
    }
}
