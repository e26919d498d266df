/*
 * Backs the window that chooses which trade columns get exported and in what format, then writes
 * the filtered trades to a file. The user builds an ordered list of column names from a fixed
 * catalogue. They then pick either a pipe or comma format with a save dialog, or one of three
 * preset layouts (BRChecked, BRQChecked, TRChecked) that write to fixed paths. SaveColumnProfile
 * stores these choices through MainWindowVM.parserCustColFile and hands the joined column list to
 * SaveDataInFile. SaveDataInFile filters AdminTradeViewVM.TradeViewDataCollection by the text
 * boxes of an open Saudas_Admin window and writes one value per column through ColumnsWriting. The
 * layout flags, IsDefault and the format flags are tied together in their property setters, so
 * assigning one can clear others and rebuild the selected column list.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using CommonFrontEnd.Common;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Profiling;
using CommonFrontEnd.View.Trade;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.IO;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.ViewModel.Trade;
using CommonFrontEnd.Global;
using CommonFrontEnd.ViewModel.Profiling;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// One shared instance is handed out by GetInstance, while the window reference, the Home/End
    /// row indexes and ChangeInDefault are static. All open views therefore see the same state.
    /// </summary>
    class CustomFileSaveSettingViewModel : BaseViewModel
    {
        /// <summary>
        /// Filled on the first read of GetInstance and returned unchanged afterwards.
        /// </summary>
        public static CustomFileSaveSettingViewModel _getinstance;
        /// <summary>
        /// Starting geometry for the window. Initialize overwrites it with the saved WNDPOSITION
        /// entry when one exists, and closing writes it back. Height is stored as Down and width as
        /// Right.
        /// </summary>
        private int _LeftPosition = 71;
        private int _TopPosition = 17;
        private int _Width = 550;
        private int _Height = 400;
        /// <summary>
        /// Stays true while the pipe/comma choice is open to the user. ReadPreDefinedColls turns it
        /// off when a preset layout is chosen, and the IsDefault setter and
        /// SetNullToAllPredefinedFormats turn it back on.
        /// </summary>
        private bool _IsEnableFileFormat = true;
        private RelayCommand _ShortCut_Escape;
        private RelayCommand _AddSelectedColumns;
        private RelayCommand _AddFillerColumn;
        private RelayCommand _RemoveSelectedColumns;
        private RelayCommand _RemoveAllSelectedColumns;
        private RelayCommand _SaveColProfile;
        private RelayCommand _CearSecreenCommand;
        /// <summary>
        /// Index that the last Home/End key moved to in the selected-columns grid. PrevPndIndex
        /// holds the same for the all-columns grid.
        /// </summary>
        public static int PrevIndex;
        public static int PrevPndIndex;

        /// <summary>
        /// The constructor runs Initialize, which looks up the open CustomFileSaveSetting window
        /// and attaches its key handlers only if it finds one. The first read should therefore come
        /// after that window exists.
        /// </summary>
        public static CustomFileSaveSettingViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new CustomFileSaveSettingViewModel();
                }
                return CustomFileSaveSettingViewModel._getinstance;
            }
        }

        /// <summary>
        /// Every command below is created on first read and cached, so bindings that read the
        /// property again get the same RelayCommand. This one routes the command parameter into the
        /// close-and-save-position path.
        /// </summary>
        public RelayCommand ShortCut_Escape
        {
            get
            {
                return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(
                    (e) => OnCustomFileSaveWindow_Closing(e)));
            }
        }

        /// <summary>
        /// Appends the rows chosen in the all-columns grid (SelectedColumnsList) to the export
        /// list.
        /// </summary>
        public RelayCommand AddSelectedColumns
        {
            get
            {
                return _AddSelectedColumns ?? (_AddSelectedColumns = new RelayCommand(
                    (e) => AddColumnsInSelectedCollsList()));
            }
        }

        /// <summary>
        /// Appends a new Filler column numbered one past the highest existing Filler.
        /// </summary>
        public RelayCommand AddFillerColumn
        {
            get
            {
                return _AddFillerColumn ?? (_AddFillerColumn = new RelayCommand(
                    (e) => AddFillerColumninList()));
            }
        }

        /// <summary>
        /// Removes the rows chosen in the selected-columns grid (SelectedColumnList) from the
        /// export list.
        /// </summary>
        public RelayCommand RemoveSelectedColumns
        {
            get
            {
                return _RemoveSelectedColumns ?? (_RemoveSelectedColumns = new RelayCommand(
                    (e) => RemoveSelectedColumn()));
            }
        }

        /// <summary>
        /// Empties the export list.
        /// </summary>
        public RelayCommand RemoveAllSelectedColumns
        {
            get
            {
                return _RemoveAllSelectedColumns ?? (_RemoveAllSelectedColumns = new RelayCommand(
                    (e) => RemoveAllSelectedColumn()));
            }
        }

        /// <summary>
        /// Stores the profile and then runs the export itself.
        /// </summary>
        public RelayCommand SaveColProfile
        {
            get
            {
                return _SaveColProfile ?? (_SaveColProfile = new RelayCommand(
                    (e) => SaveColumnProfile()));
            }
        }

        /// <summary>
        /// Resets every checkbox and the export list.
        /// </summary>
        public RelayCommand ClearScreenCommand
        {
            get
            {
                return _CearSecreenCommand ?? (_CearSecreenCommand = new RelayCommand(
                    (e) => ClearScreen()));
            }
        }

        /// <summary>
        /// Each geometry setter raises a change notification so the bound window moves or resizes.
        /// Windows_CorporarteActionLocationChanged saves whatever values these hold when the window
        /// closes.
        /// </summary>
        public int LeftPosition
        {
            get { return _LeftPosition; }
            set
            {
                _LeftPosition = value;
                NotifyPropertyChanged("LeftPosition");
            }
        }

        public int TopPosition
        {
            get { return _TopPosition; }
            set
            {
                _TopPosition = value;
                NotifyPropertyChanged("TopPosition");
            }
        }

        public int CustColSaveWidth
        {
            get { return _Width; }
            set
            {
                _Width = value;
                NotifyPropertyChanged("CustColSaveWidth");
            }
        }

        public int CustColSaveHeight
        {
            get { return _Height; }
            set
            {
                _Height = value;
                NotifyPropertyChanged("CustColSaveHeight");
            }
        }

        /// <summary>
        /// Bound to whether the pipe/comma format options can be chosen. The preset layouts switch
        /// it off because they always write their own pipe layout.
        /// </summary>
        public bool IsEnableFileFormat
        {
            get { return _IsEnableFileFormat; }
            set
            {
                _IsEnableFileFormat = value;
                NotifyPropertyChanged("IsEnableFileFormat");
            }
        }

        private bool _BRChecked;
        /// <summary>
        /// Acts like one radio button in a group of three. The field is assigned before the side
        /// effects, so ReadPreDefinedColls already sees this layout as the one chosen. Setting
        /// false only notifies and leaves the column list alone, which lets the other two setters
        /// clear this flag without wiping the list they are about to load.
        /// </summary>
        public bool BRChecked
        {
            get { return _BRChecked; }
            set
            {
                _BRChecked = value;
                NotifyPropertyChanged("BRChecked");
                // Clearing IsDefault first runs that setter's own deselect-and-reload. The
                // explicit DeselectAllColumn and ReadPreDefinedColls then rebuild the list again,
                // so it ends up holding only this layout's columns. The header option is reset,
                // and format choice ends up disabled.
                if (value == true)
                {
                    if (IsDefault == true)
                    {
                        IsDefault = false;
                    }

                    TRChecked = false;
                    BRQChecked = false;
                    IsSaveWithHeader = false;
                    DeselectAllColumn();
                    ReadPreDefinedColls();
                }
            }
        }

        private bool _BRQChecked;
        /// <summary>
        /// Same radio-style behaviour as BRChecked. Setting true clears the other two layouts and
        /// the header option and loads this layout's saved or built-in column list.
        /// </summary>
        public bool BRQChecked
        {
            get { return _BRQChecked; }
            set
            {
                _BRQChecked = value;
                NotifyPropertyChanged("BRQChecked");
                if (value == true)
                {
                    if (IsDefault == true)
                    {
                        IsDefault = false;
                    }

                    BRChecked = false;
                    TRChecked = false;
                    IsSaveWithHeader = false;
                    DeselectAllColumn();
                    ReadPreDefinedColls();
                }
            }
        }

        private bool _TRChecked;
        /// <summary>
        /// Same radio-style behaviour as BRChecked, for the TRChecked layout and its column list.
        /// </summary>
        public bool TRChecked
        {
            get { return _TRChecked; }
            set
            {
                this._TRChecked = value;
                NotifyPropertyChanged("TRChecked");
                if (value == true)
                {
                    if (IsDefault == true)
                    {
                        IsDefault = false;
                    }

                    BRChecked = false;
                    BRQChecked = false;
                    IsSaveWithHeader = false;
                    DeselectAllColumn();
                    ReadPreDefinedColls();
                }
            }
        }

        private bool _IsSaveWithHeader;
        /// <summary>
        /// Written to the "WithHeader" setting. When true, the export writes the column list as the
        /// first line of the file.
        /// </summary>
        public bool IsSaveWithHeader
        {
            get { return _IsSaveWithHeader; }
            set
            {
                _IsSaveWithHeader = value;
                NotifyPropertyChanged("IsSaveWithHeader");
            }
        }

        private bool _IsCommaFormat;
        /// <summary>
        /// Comma and pipe are meant as alternatives. SaveColumnProfile accepts a custom profile
        /// only when exactly one of IsPipeFormat and IsCommaFormat is true.
        /// </summary>
        public bool IsCommaFormat
        {
            get { return _IsCommaFormat; }
            set
            {
                _IsCommaFormat = value;
                NotifyPropertyChanged("IsCommaFormat");
            }
        }

        private bool _IsPipeFormat;
        public bool IsPipeFormat
        {
            get { return _IsPipeFormat; }
            set
            {
                _IsPipeFormat = value;
                NotifyPropertyChanged("IsPipeFormat");
            }
        }

        private static bool _changeInDefault;
        /// <summary>
        /// Static so that it lives with the shared instance and notifies static bindings. It turns
        /// true when columns are edited while IsDefault is on, and SaveColumnProfile then stores
        /// IsDefault as false.
        /// </summary>
        public static bool ChangeInDefault
        {
            get { return _changeInDefault; }
            set
            {
                _changeInDefault = value;
                NotifyStaticPropertyChanged("ChangeInDefault");
            }
        }

        private string _IsNormalDefault;
        /// <summary>
        /// Loaded from the "IsNormalDefault" setting. SaveColumnProfile writes "BRChecked",
        /// "TRChecked", "BRQChecked" or "Nothing" there, depending on which layout or custom format
        /// was saved.
        /// </summary>
        public string IsNormalDefault
        {
            get { return _IsNormalDefault; }
            set
            {
                _IsNormalDefault = value;
                NotifyPropertyChanged("IsNormalDefault");
            }
        }

        private bool _IsDefault;
        /// <summary>
        /// Choosing the default profile selects every catalogue column and clears the three
        /// layouts. Leaving it empties the selection and reloads either the active layout's columns
        /// or the saved custom list. The change notification is raised only after these side
        /// effects.
        /// </summary>
        public bool IsDefault
        {
            get { return _IsDefault; }
            set
            {
                _IsDefault = value;

                // Order matters: SetAllColumns fills the list first, and
                // SetNullToAllPredefinedFormats then clears the layout flags. Their setters only
                // notify when given false, so the full list survives.
                if (value == true)
                {
                    ChangeInDefault = false;
                    SetAllColumns();
                    SetNullToAllPredefinedFormats();
                }
                else if (value == false)
                {
                    if (IsDefault == true)
                        ChangeInDefault = true;
                    DeselectAllColumn();
                    // The layout flags decide the reload source. With a layout chosen, its columns
                    // are loaded and format choice is re-enabled (ReadPreDefinedColls had just
                    // disabled it). With none chosen, the custom list and formats saved in
                    // settings are used.
                    if (BRChecked == true || TRChecked == true || BRQChecked == true)
                    {
                        ReadPreDefinedColls();
                        IsEnableFileFormat = true;
                    }
                    else
                    {
                        ReadCustomColFile();
                    }
                }
                NotifyPropertyChanged("IsDefault");
            }
        }

        /// <summary>
        /// Returns the window to the plain pipe/comma mode, with format choice enabled and no
        /// preset layout selected.
        /// </summary>
        private void SetNullToAllPredefinedFormats()
        {
            if (IsEnableFileFormat == false)
                IsEnableFileFormat = true;
            BRChecked = false;
            BRQChecked = false;
            TRChecked = false;
        }

        private ObservableCollection<string> _AllColumnList;
        /// <summary>
        /// Fixed catalogue of exportable column names, built once by PopulateAllColumns. It is the
        /// source for SetAllColumns and for the left-hand grid.
        /// </summary>
        public ObservableCollection<string> AllColumnList
        {
            get { return _AllColumnList; }
            set
            {
                _AllColumnList = value;
                NotifyPropertyChanged("AllColumnList");
            }
        }

        private ObservableCollection<string> _AllSelectedColumnsList;
        /// <summary>
        /// Ordered export columns. Their order becomes the column order of the written file. The
        /// add paths check Contains, so names are not repeated.
        /// </summary>
        public ObservableCollection<string> AllSelectedColumnsList
        {
            get { return _AllSelectedColumnsList; }
            set
            {
                _AllSelectedColumnsList = value;
                NotifyPropertyChanged("AllSelectedColumnsList");
            }
        }

        private string _SelectedColumn;
        public string SelectedColumn
        {
            get { return _SelectedColumn; }
            set
            {
                _SelectedColumn = value;
                NotifyPropertyChanged("SelectedColumn");
            }
        }

        private List<string> _SelectedColumnsList;
        /// <summary>
        /// Rows chosen in the all-columns grid, which AddColumnsInSelectedCollsList copies into
        /// AllSelectedColumnsList.
        /// </summary>
        public List<string> SelectedColumnsList
        {
            get { return _SelectedColumnsList; }
            set
            {
                _SelectedColumnsList = value;
                NotifyPropertyChanged("SelectedColumnsList");
            }
        }

        private List<string> _SelectedColumnList;
        /// <summary>
        /// Rows chosen in the selected-columns grid, which RemoveSelectedColumn removes from
        /// AllSelectedColumnsList.
        /// </summary>
        public List<string> SelectedColumnList
        {
            get { return _SelectedColumnList; }
            set
            {
                _SelectedColumnList = value;
                NotifyPropertyChanged("SelectedColumnList");
            }
        }

        private List<string> _ProfileTypeList;
        public List<string> ProfileTypeList
        {
            get { return _ProfileTypeList; }
            set
            {
                _ProfileTypeList = value;
                NotifyPropertyChanged("ProfileTypeList");
            }
        }

        private string _SelectedProfile;
        public string SelectedProfile
        {
            get { return _SelectedProfile; }
            set
            {
                _SelectedProfile = value;
                NotifyPropertyChanged("SelectedProfile");
            }
        }

        public CustomFileSaveSettingViewModel()
        {
            Initialize();
        }

        /// <summary>
        /// Static handle to the settings window, captured once in Initialize. The key handlers,
        /// removal, clear and grid-deselect steps all go through it.
        /// </summary>
        private static CustomFileSaveSetting mWindow = null;

        /// <summary>
        /// Order matters here. The lists must exist before PopulateAllColumns and before IsDefault
        /// is assigned, because that setter fills or clears AllSelectedColumnsList and does nothing
        /// while it is null.
        /// </summary>
        private void Initialize()
        {
            mWindow = Application.Current.Windows.OfType<CustomFileSaveSetting>().FirstOrDefault();
            SelectedColumnsList = new List<string>();
            SelectedColumnList = new List<string>();
            AllSelectedColumnsList = new ObservableCollection<string>();
            PopulateAllColumns();
            // An empty InstCustColFileSave means not default. Otherwise the text is parsed with
            // Convert.ToBoolean, so "True" or "False" in any case is accepted and any other text
            // throws FormatException.
            IsDefault = !(MainWindowVM.InstCustColFileSave == string.Empty) && Convert.ToBoolean(MainWindowVM.InstCustColFileSave) ? true : false;
            // The IsDefault setter may already have loaded the saved custom list. The Contains
            // check inside ReadCustomColFile keeps this second pass from adding duplicates.
            ReadCustomColFile();
            if (mWindow != null)
            {
                mWindow.CustomDataGridAllColumns.PreviewKeyDown += new KeyEventHandler(DataGrid_PreviewKeyDown);
                mWindow.CustomDataGridSelectedColumns.PreviewKeyDown += new KeyEventHandler(CustomDataGridSelectedColumns_PreviewKeyDown);
            }
            // Restores the saved geometry only if the "WindowsPosition" entry and each nested
            // level are present. Otherwise the field defaults stay in place.
            if (ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                Model.BoltAppSettingsWindowsPosition boltAppSettingsWindowsPosition = new Model.BoltAppSettingsWindowsPosition();
                boltAppSettingsWindowsPosition = (Model.BoltAppSettingsWindowsPosition)ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];
                if (boltAppSettingsWindowsPosition != null)
                {
                    if (boltAppSettingsWindowsPosition.CUSTCOLSAVEField != null)
                    {
                        if (boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION != null)
                        {
                            CustColSaveHeight = boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION.Down;
                            TopPosition = boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION.Top;
                            LeftPosition = boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION.Left;
                            CustColSaveWidth = boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION.Right;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes unmodified Home and End jump to the first or last row of the selected-columns
        /// grid. Every existing selection is cleared first, so only the target row stays selected.
        /// With modifiers pressed the keys fall through untouched.
        /// </summary>
        private void CustomDataGridSelectedColumns_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case System.Windows.Input.Key.End:
                case System.Windows.Input.Key.Home:
                    // && binds tighter than ||, so this reads (Home with no modifiers) or (End
                    // with no modifiers).
                    if (e.Key == (System.Windows.Input.Key.Home) && Keyboard.Modifiers == ModifierKeys.None || Keyboard.Modifiers == ModifierKeys.None && e.Key == (System.Windows.Input.Key.End))
                    {
                        int selectedIndex = ((System.Windows.Controls.Primitives.Selector)sender).SelectedIndex;

                        // Item count, not an index. With 5 rows, End selects index 4.
                        int lastIndex = mWindow.CustomDataGridSelectedColumns.Items.Count;
                        if (lastIndex > 0)
                        {
                            int indexToSelect = -1;
                            // Clears all four selection stores, the grid's rows, cells and both
                            // item lists, so the previous selection cannot survive alongside the
                            // new one.
                            mWindow.CustomDataGridSelectedColumns.UnselectAll();
                            mWindow.CustomDataGridSelectedColumns.UnselectAllCells();
                            mWindow.CustomDataGridSelectedColumns.SelectedItemsList.Clear();
                            mWindow.CustomDataGridSelectedColumns.SelectedItems.Clear();

                            if (e.Key == Key.Home)
                                indexToSelect = 0;
                            else if (e.Key == Key.End)
                                indexToSelect = lastIndex - 1;
                            if (indexToSelect != -1)
                            {
                                PrevIndex = indexToSelect;
                                mWindow.CustomDataGridSelectedColumns.SelectedIndex = indexToSelect;
                                // Scrolling first brings the target row into view so its container
                                // can be generated. ContainerFromIndex below may still return
                                // null, and focus handling is then skipped.
                                mWindow.CustomDataGridSelectedColumns.ScrollIntoView(mWindow.CustomDataGridSelectedColumns.SelectedItem, mWindow.CustomDataGridSelectedColumns.Columns[0]);

                                DataGridRow dr = mWindow.CustomDataGridSelectedColumns.ItemContainerGenerator.ContainerFromIndex(indexToSelect) as DataGridRow;
                                if (dr != null)
                                {
                                    // Only End marks the key as handled. Home is left for the
                                    // grid's own handling after focus has moved.
                                    if (e.Key == Key.Home)
                                    {
                                        if (!(dr.PredictFocus(System.Windows.Input.FocusNavigationDirection.Up) == null))
                                            dr.MoveFocus(new
                                                TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                                    }
                                    else if (e.Key == Key.End)
                                    {
                                        if (!(dr.PredictFocus(System.Windows.Input.FocusNavigationDirection.Down) == null))
                                            dr.MoveFocus(new
                                                TraversalRequest(System.Windows.Input.FocusNavigationDirection.First));
                                        mWindow.CustomDataGridSelectedColumns.ScrollIntoView(mWindow.CustomDataGridSelectedColumns.SelectedItem, mWindow.CustomDataGridSelectedColumns.Columns[0]);
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Same Home/End behaviour as CustomDataGridSelectedColumns_PreviewKeyDown, applied to the
        /// all-columns grid and recorded in PrevPndIndex.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case System.Windows.Input.Key.End:
                case System.Windows.Input.Key.Home:
                    if (e.Key == (System.Windows.Input.Key.Home) && Keyboard.Modifiers == ModifierKeys.None || Keyboard.Modifiers == ModifierKeys.None && e.Key == (System.Windows.Input.Key.End))
                    {
                        int selectedIndex = ((System.Windows.Controls.Primitives.Selector)sender).SelectedIndex;

                        int lastIndex = mWindow.CustomDataGridAllColumns.Items.Count;
                        if (lastIndex > 0)
                        {
                            int indexToSelect = -1;
                            mWindow.CustomDataGridAllColumns.UnselectAll();
                            mWindow.CustomDataGridAllColumns.UnselectAllCells();
                            mWindow.CustomDataGridAllColumns.SelectedItemsList.Clear();
                            mWindow.CustomDataGridAllColumns.SelectedItems.Clear();

                            if (e.Key == Key.Home)
                                indexToSelect = 0;
                            else if (e.Key == Key.End)
                                indexToSelect = lastIndex - 1;
                            if (indexToSelect != -1)
                            {
                                PrevPndIndex = indexToSelect;
                                mWindow.CustomDataGridAllColumns.SelectedIndex = indexToSelect;
                                mWindow.CustomDataGridAllColumns.ScrollIntoView(mWindow.CustomDataGridAllColumns.SelectedItem, mWindow.CustomDataGridAllColumns.Columns[0]);

                                DataGridRow dr = mWindow.CustomDataGridAllColumns.ItemContainerGenerator.ContainerFromIndex(indexToSelect) as DataGridRow;
                                if (dr != null)
                                {
                                    if (e.Key == Key.Home)
                                    {
                                        if (!(dr.PredictFocus(System.Windows.Input.FocusNavigationDirection.Up) == null))
                                            dr.MoveFocus(new
                                                TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                                    }
                                    else if (e.Key == Key.End)
                                    {
                                        if (!(dr.PredictFocus(System.Windows.Input.FocusNavigationDirection.Down) == null))
                                            dr.MoveFocus(new
                                                TraversalRequest(System.Windows.Input.FocusNavigationDirection.First));
                                        mWindow.CustomDataGridAllColumns.ScrollIntoView(mWindow.CustomDataGridAllColumns.SelectedItem, mWindow.CustomDataGridAllColumns.Columns[0]);
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        #region RemoveColumns
        /// <summary>
        /// Any removal while the default profile is active counts as a change, so the next save
        /// stores IsDefault as false. The alerts separate an empty export list from an empty
        /// selection.
        /// </summary>
        private void RemoveSelectedColumn()
        {
            if (IsDefault == true)
                ChangeInDefault = true;
            if (SelectedColumnList != null && AllSelectedColumnsList != null)
            {
                if (AllSelectedColumnsList.Count == 0)
                {
                    MessageBox.Show("No columns are present in Selected Column list.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else if (SelectedColumnList.Count == 0)
                {
                    MessageBox.Show("No column selected in \"Selected Column\" list to remove.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // Iterates a copy of the selection, so the loop is not affected if
                    // SelectedColumnList changes while rows are being removed from the export
                    // list.
                    var newlist = new ObservableCollection<string>(SelectedColumnList);
                    foreach (var row in newlist)
                    {
                        if (AllSelectedColumnsList.Contains(row))
                        {
                            AllSelectedColumnsList.Remove(row);
                        }
                    }
                    mWindow.CustomDataGridAllColumns.UnselectAllCells();
                }
            }
            else
            {
                MessageBox.Show("No column selected in \"Selected Column\" list to remove.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Also counts as a change to the default profile. An empty list only shows an information
        /// message.
        /// </summary>
        private void RemoveAllSelectedColumn()
        {
            if (IsDefault == true)
                ChangeInDefault = true;
            if (AllSelectedColumnsList != null)
            {
                if (AllSelectedColumnsList.Count == 0)
                {
                    MessageBox.Show("No columns are present in Selected Column list.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    AllSelectedColumnsList.Clear();
                    mWindow.CustomDataGridAllColumns.UnselectAllCells();
                }
            }
            else
            {
                MessageBox.Show("No columns present in \"Selected Column\" list", "Alert!", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion

        /// <summary>
        /// The catalogue is one comma-separated string, split and trimmed. Gaps such as
        /// "Quantity,Pending Quantity" still yield clean names. Each name produces a real value
        /// only if it matches a case label in ColumnsWriting; "Filler" has no label and falls to
        /// the default case.
        /// </summary>
        private void PopulateAllColumns()
        {
            string columns = "Trader Id, Buy/Sell, Scrip Id, Scrip Code, Quantity,Pending Quantity, Rate, Client Id, Time, Date, DateTime," +
                " Order Id, Trade Id, Client Type, Location Id, Deal Code, Custodial Participant Code, Status, Yield, Dirty Price, Member Id," +
                " Order Type, ISIN Code, Scrip Group, Settlement Number, Order Time Stamp, AO/PO Flag, CM Code, Trade Status, " +
                "Trade Confirmation, Reserve Field, Rectification Flag, Decimal Locator, Segment, Trade Modification Time, Session Id, CP Code Confirmation, Old Custodial Participant, Old Custodial Code, Filler";
            Saudas_Admin window = Application.Current.Windows.OfType<Saudas_Admin>().FirstOrDefault();
            AllColumnList = new ObservableCollection<string>();
            string[] colarr = columns.Split(',');

            foreach (string col in colarr)
            {
                AllColumnList.Add(col.Trim());
            }
            return;
        }

        /// <summary>
        /// Replaces the export list with the whole catalogue in catalogue order. Used when the
        /// default profile is switched on.
        /// </summary>
        private void SetAllColumns()
        {
            if (AllColumnList != null && AllSelectedColumnsList != null)
            {
                AllSelectedColumnsList.Clear();
                foreach (var col in AllColumnList)
                {
                    AllSelectedColumnsList.Add(col);
                }
            }
        }

        /// <summary>
        /// Empties the export list without touching any format or layout flag.
        /// </summary>
        private void DeselectAllColumn()
        {
            if (AllSelectedColumnsList != null)
            {
                AllSelectedColumnsList.Clear();
            }
        }

        /// <summary>
        /// Appends in the order of the grid selection and skips names already present, so adding
        /// the same column twice keeps a single entry. Unlike removal, it does not mark
        /// ChangeInDefault.
        /// </summary>
        private void AddColumnsInSelectedCollsList()
        {
            if (SelectedColumnsList != null && AllSelectedColumnsList != null)
            {
                foreach (var row in SelectedColumnsList)
                {
                    if (!AllSelectedColumnsList.Contains(row))
                    {
                        AllSelectedColumnsList.Add(row);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the window rather than closing it, so the shared view model and window can be
        /// shown again. It re-enables and focuses the owner, drops the window from the windows
        /// dictionary, and then saves the current geometry. Any exception along the way is logged
        /// and ends the sequence.
        /// </summary>
        private void OnCustomFileSaveWindow_Closing(object e)
        {
            try
            {
                CustomFileSaveSetting customFileSaveSetting = Application.Current.Windows.OfType<CustomFileSaveSetting>().FirstOrDefault();
                CommonFunctions.SetWindowsLocation(customFileSaveSetting);
                if (customFileSaveSetting.Owner != null)
                {
                    var parentWindow = customFileSaveSetting.Owner;
                    parentWindow.IsEnabled = true;
                    parentWindow.Focus();
                    parentWindow.Activate();
                }
                CommonFunctions.RemoveFromWindowsDict(customFileSaveSetting?.Name);
                // Hide keeps the window object alive, which matters because mWindow still points
                // at it.
                customFileSaveSetting?.Hide();
                MainWindowVM.FocusOnMainWindow();
                // Geometry is saved last, after the window has been hidden.
                Windows_CorporarteActionLocationChanged(e);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Copies the four geometry properties into the shared "WindowsPosition" configuration
        /// object, mapping width to Right and height to Down.
        /// </summary>
        private void Windows_CorporarteActionLocationChanged(object e)
        {
            #region Entry for CustomColSave
            if (CommonFrontEnd.SharedMemories.ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                Model.BoltAppSettingsWindowsPosition boltAppSettingsWindowsPosition = (Model.BoltAppSettingsWindowsPosition)CommonFrontEnd.SharedMemories.ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];
                if (boltAppSettingsWindowsPosition != null)
                {
                    if (boltAppSettingsWindowsPosition.CUSTCOLSAVEField != null)
                    {
                        if (boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION != null)
                        {
                            boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION.Left = Convert.ToInt32(LeftPosition);
                            boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION.Top = Convert.ToInt32(TopPosition);
                            boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION.Right = Convert.ToInt32(CustColSaveWidth);
                            boltAppSettingsWindowsPosition.CUSTCOLSAVEField.WNDPOSITION.Down = Convert.ToInt32(CustColSaveHeight);
                        }
                    }
                }
                // Writes the whole "WindowsPosition" section to the settings XML whenever the key
                // exists, even if the nested entries were null and nothing was copied.
                CommonFrontEnd.SharedMemories.SaveConfiguration.SaveUserConfiguration(CommonFrontEnd.SharedMemories.SettingsManager.AppSettingsXmlPath, "WindowsPosition");
            }
            #endregion
        }

        #region PredefinedColumns
        /// <summary>
        /// Loads the active layout's columns into the export list. It uses the list saved under
        /// "&lt;flag&gt;-CustomColumnList" when that is non-empty, and otherwise a built-in
        /// pipe-separated default. If no layout flag is set, the list stays empty, because
        /// splitting "" yields only an empty entry, which is skipped.
        /// </summary>
        private void ReadPreDefinedColls()
        {
            // A preset layout fixes its own file format, so both format flags are cleared and the
            // choice is disabled.
            if (IsEnableFileFormat == true)
            {
                IsPipeFormat = false;
                IsCommaFormat = false;
                IsEnableFileFormat = false;
            }
            string customizeColumnList = string.Empty;
            if (TRChecked == true)
            {
                if (!string.IsNullOrEmpty(MainWindowVM.parserCustColFile.GetSetting("Trade", "TRChecked-CustomColumnList")))
                    customizeColumnList = MainWindowVM.parserCustColFile.GetSetting("Trade", "TRChecked-CustomColumnList");
                else
                    customizeColumnList = "Scrip Code| Scrip Id|Trade Id|Rate|Quantity|Pending Quantity|Reserve Field|Time|Date|Client Id|Buy/Sell|Order Type|Order Id|Client Type|ISIN Code|Scrip Group|Settlement Number|Order Time Stamp| Custodial Participant Code";
            }
            else if (BRChecked == true)
            {
                if (!string.IsNullOrEmpty(MainWindowVM.parserCustColFile.GetSetting("Trade", "BRChecked-CustomColumnList")))
                    customizeColumnList = MainWindowVM.parserCustColFile.GetSetting("Trade", "BRChecked-CustomColumnList");
                else
                    customizeColumnList = "Member Id|Trader Id|Scrip Code|Scrip Id|Rate|Quantity|Trade Status|CM Code|Time|Date|Client Id|Order Id|Order Type|Buy/Sell|Trade Id|Client Type|ISIN Code|Scrip Group|Settlement Number|Order Time Stamp|AO/PO Flag|Location Id|Trade Modification Time|Session Id|Custodial Participant Code|CP Code Confirmation|Old Custodial Participant|Old Custodial Code|Filler|Filler1|Filler2|Filler3";
            }
            else if (BRQChecked == true)
            {
                if (!string.IsNullOrEmpty(MainWindowVM.parserCustColFile.GetSetting("Trade", "BRQChecked-CustomColumnList")))
                    customizeColumnList = MainWindowVM.parserCustColFile.GetSetting("Trade", "BRQChecked-CustomColumnList");
                else
                    customizeColumnList = "Member Id|Trader Id|Scrip Code|Scrip Id|Rate|Quantity|Pending Quantity|Reserve Field|Time|Date|Client Id|Order Id|Order Type|Buy/Sell|Trade Id|Client Type|ISIN Code|Scrip Group|Settlement Number|Order Time Stamp|Custodial Participant Code";
            }
            if (AllSelectedColumnsList != null)
            {
                // Entries are trimmed before adding, so " Scrip Id" becomes "Scrip Id". Empty
                // pieces from a doubled or trailing '|' are skipped.
                string[] colarr = customizeColumnList.Split('|');

                foreach (string col in colarr)
                {
                    if (!string.IsNullOrEmpty(col))
                    {
                        if (!AllSelectedColumnsList.Contains(col))
                            AllSelectedColumnsList.Add(col.Trim());
                    }
                }
            }
            return;
        }
        #endregion 
        /// <summary>
        /// Loads the saved header and format flags in both modes. A missing setting counts as
        /// false, and any non-boolean text makes Convert.ToBoolean throw. Only the non-default mode
        /// also restores the saved column list; in default mode the list was already filled by
        /// SetAllColumns, and the layouts are cleared instead.
        /// </summary>
        private void ReadCustomColFile()
        {
            if (IsDefault == false)
            {
                IsSaveWithHeader = MainWindowVM.parserCustColFile.GetSetting("Trade", "WithHeader") != null && Convert.ToBoolean(MainWindowVM.parserCustColFile.GetSetting("Trade", "WithHeader")) ? true : false;
                IsPipeFormat = MainWindowVM.parserCustColFile.GetSetting("Trade", "IsPipeFormat") != null && Convert.ToBoolean(MainWindowVM.parserCustColFile.GetSetting("Trade", "IsPipeFormat")) ? true : false;
                IsCommaFormat = MainWindowVM.parserCustColFile.GetSetting("Trade", "IsCommaFormat") != null && Convert.ToBoolean(MainWindowVM.parserCustColFile.GetSetting("Trade", "IsCommaFormat")) ? true : false;
                IsNormalDefault = MainWindowVM.parserCustColFile.GetSetting("Trade", "IsNormalDefault");
                // A null setting becomes an empty string, so the split below is skipped entirely.
                string customizeColumnList = (MainWindowVM.parserCustColFile.GetSetting("Trade", "CustomColumnList")) == null ? string.Empty : (MainWindowVM.parserCustColFile.GetSetting("Trade", "CustomColumnList"));
                if (!string.IsNullOrEmpty(customizeColumnList))
                {
                    if (AllSelectedColumnsList != null)
                    {
                        string[] colarr = customizeColumnList.Split('|');

                        foreach (string col in colarr)
                        {
                            if (!string.IsNullOrEmpty(col))
                            {
                                if (!AllSelectedColumnsList.Contains(col))
                                    AllSelectedColumnsList.Add(col);
                            }
                        }
                    }
                }
            }
            else if (IsDefault == true)
            {
                IsSaveWithHeader = MainWindowVM.parserCustColFile.GetSetting("Trade", "WithHeader") != null && Convert.ToBoolean(MainWindowVM.parserCustColFile.GetSetting("Trade", "WithHeader")) ? true : false;
                IsPipeFormat = MainWindowVM.parserCustColFile.GetSetting("Trade", "IsPipeFormat") != null && Convert.ToBoolean(MainWindowVM.parserCustColFile.GetSetting("Trade", "IsPipeFormat")) ? true : false;
                IsCommaFormat = MainWindowVM.parserCustColFile.GetSetting("Trade", "IsCommaFormat") != null && Convert.ToBoolean(MainWindowVM.parserCustColFile.GetSetting("Trade", "IsCommaFormat")) ? true : false;
                BRChecked = false;
                TRChecked = false;
                BRQChecked = false;
            }
        }

        /// <summary>
        /// Writes the profile to MainWindowVM.parserCustColFile, saves it, and then exports with
        /// the same values. Several settings are added before the checks that can abort with an
        /// alert.
        /// </summary>
        private void SaveColumnProfile()
        {
            string customizeColumnList = "";
            bool ifColumnsAreFillerOnly = true;

            // The header choice is recorded first, before any check that can return early.
            MainWindowVM.parserCustColFile.AddSetting("Trade", "WithHeader", IsSaveWithHeader.ToString());
            // With a preset layout, the format flags (cleared by ReadPreDefinedColls) are stored
            // along with all three layout flags. IsNormalDefault names the chosen layout; when
            // neither BRChecked nor TRChecked is set, BRQChecked is assumed.
            if (BRChecked == true || BRQChecked == true || TRChecked == true)
            {
                MainWindowVM.parserCustColFile.AddSetting("Trade", "IsPipeFormat", IsPipeFormat.ToString());
                MainWindowVM.parserCustColFile.AddSetting("Trade", "IsCommaFormat", IsCommaFormat.ToString());
                MainWindowVM.parserCustColFile.AddSetting("Trade", "BRChecked", BRChecked.ToString());
                MainWindowVM.parserCustColFile.AddSetting("Trade", "BRQChecked", BRQChecked.ToString());
                MainWindowVM.parserCustColFile.AddSetting("Trade", "TRChecked", TRChecked.ToString());
                if (BRChecked == true)
                {
                    MainWindowVM.parserCustColFile.AddSetting("Trade", "IsNormalDefault", "BRChecked");
                }
                else if (TRChecked == true)
                {
                    MainWindowVM.parserCustColFile.AddSetting("Trade", "IsNormalDefault", "TRChecked");
                }
                else
                {
                    MainWindowVM.parserCustColFile.AddSetting("Trade", "IsNormalDefault", "BRQChecked");
                }
            }
            else
            {
                // A custom profile needs exactly one format. Both false or both true fails the
                // inequality and stops with an alert before any column list is stored.
                if (IsPipeFormat != IsCommaFormat)
                {
                    MainWindowVM.parserCustColFile.AddSetting("Trade", "IsPipeFormat", IsPipeFormat.ToString());
                    MainWindowVM.parserCustColFile.AddSetting("Trade", "IsCommaFormat", IsCommaFormat.ToString());
                    MainWindowVM.parserCustColFile.AddSetting("Trade", "IsNormalDefault", "Nothing");
                }
                else
                {
                    MessageBox.Show("Please select file format.", "Alert", MessageBoxButton.OK);
                    return;
                }
            }

            // Joins the export list with '|' and no trailing separator; for example, Rate, Filler1
            // and Time give "Rate|Filler1|Time".
            if (AllSelectedColumnsList != null)
            {
                int lastcolumnindex = (AllSelectedColumnsList.Count() - 1);
                for (int i = 0; i < AllSelectedColumnsList.Count(); i++)
                {
                    if (i == lastcolumnindex)
                    {
                        customizeColumnList += AllSelectedColumnsList[i];
                    }
                    else
                    {
                        customizeColumnList = customizeColumnList + AllSelectedColumnsList[i] + "|";
                    }
                    // The flag stays true only if every name starts with "Filler", so
                    // "Rate|Filler1" passes while "Filler|Filler2" is rejected below.
                    if (!AllSelectedColumnsList[i].StartsWith("Filler"))
                    {
                        ifColumnsAreFillerOnly = false;
                    }
                }
            }

            if (!String.IsNullOrEmpty(customizeColumnList))
            {
                if (ifColumnsAreFillerOnly)
                {
                    MessageBox.Show("You have selected only Filler Columns.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // The list is stored under the active layout's own key, so ReadPreDefinedColls
                // offers it next time. It is also always stored as the general CustomColumnList.
                if (BRChecked == true)
                {
                    MainWindowVM.parserCustColFile.AddSetting("Trade", "BRChecked-CustomColumnList", customizeColumnList);
                }
                else if (TRChecked == true)
                {
                    MainWindowVM.parserCustColFile.AddSetting("Trade", "TRChecked-CustomColumnList", customizeColumnList);
                }
                else if (BRQChecked == true)
                {
                    MainWindowVM.parserCustColFile.AddSetting("Trade", "BRQChecked-CustomColumnList", customizeColumnList);
                }

                MainWindowVM.parserCustColFile.AddSetting("Trade", "CustomColumnList", customizeColumnList);
                MainWindowVM.InstCustColFileSave = IsDefault.ToString();
            }
            else
            {
                MessageBox.Show("Please Select Columns To Save.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // When the default profile was active but its columns were edited, it is saved as not
            // default. Assigning isDev back to IsDefault re-runs that setter, which either
            // restores all columns or reloads the saved lists. The export below still uses the
            // local customizeColumnList built earlier.
            if (IsDefault == true)
            {
                bool isDev = !(ChangeInDefault);
                MainWindowVM.parserCustColFile.AddSetting("Trade", "IsDefault", isDev.ToString());
                MainWindowVM.InstCustColFileSave = isDev.ToString();
                IsDefault = isDev;
            }
            else if (IsDefault == false)
            {
                MainWindowVM.parserCustColFile.AddSetting("Trade", "IsDefault", IsDefault.ToString());
            }
            // Only this call persists the settings added above. Returns before this point leave
            // them unsaved here.
            MainWindowVM.parserCustColFile.SaveSettings();
            string AppendMessage = "Your Profile is saved successfully in'" + MainWindowVM.CustomizeColumnFilePath.ToString() + "' file.";
            SaveDataInFile(IsSaveWithHeader, IsPipeFormat, IsCommaFormat, BRChecked, TRChecked, BRQChecked, customizeColumnList, AppendMessage);
        }

        /// <summary>
        /// IsDefault is cleared first because its setter reloads columns. The list is emptied at
        /// the end so the screen ends up blank. The layout flags are set to false, which only
        /// notifies.
        /// </summary>
        private void ClearScreen()
        {
            IsDefault = false;
            IsSaveWithHeader = false;
            IsPipeFormat = false;
            IsCommaFormat = false;
            BRChecked = false;
            BRQChecked = false;
            TRChecked = false;
            if (AllSelectedColumnsList != null)
            {
                AllSelectedColumnsList.Clear();
            }
            mWindow.CustomDataGridAllColumns.UnselectAllCells();
        }

        /// <summary>
        /// Needs the Saudas_Admin window for its filters. The pipe and comma branches ask for a
        /// path with a save dialog. Without either format, a chosen layout writes to a fixed path
        /// under Export/Trade/Customize. Whenever a file was attempted, the settings window is
        /// closed afterwards, whether the write succeeded or not.
        /// </summary>
        public void SaveDataInFile(bool isSaveWithHeader, bool isPipeFormat, bool isCommaFormat, bool BRChecked
            , bool TRChecked, bool BRQChecked, string customizeColumnList, string AppendMessage)
        {
            Saudas_Admin window = Application.Current.Windows.OfType<Saudas_Admin>().FirstOrDefault();
            if (window == null)
            {
                MessageBox.Show("Please Open Saudas Window.", "Error", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Each filter is the first line of its text box, trimmed. An empty box becomes "", and
            // StartsWith("") is true for every string, so that filter keeps every trade.
            string BuyOrSell = (!string.IsNullOrEmpty(window.BuySelltextBox_Copy.GetLineText(0).Trim())) ? window.BuySelltextBox_Copy.GetLineText(0).Trim() : string.Empty;
            string ScripName = (!string.IsNullOrEmpty(window.ScripIDtxt_Copy.GetLineText(0).Trim())) ? window.ScripIDtxt_Copy.GetLineText(0).Trim() : string.Empty;
            string ClientName = (!string.IsNullOrEmpty(window.ClientIDtxt_Copy.GetLineText(0).Trim())) ? window.ClientIDtxt_Copy.GetLineText(0).Trim() : string.Empty;
            string OrderID = (!string.IsNullOrEmpty(window.OrderIDtxt_Copy.GetLineText(0).Trim())) ? window.OrderIDtxt_Copy.GetLineText(0).Trim() : string.Empty;
            string Segment = (!string.IsNullOrEmpty(window.Comboxsegment.SelectedItem.ToString().Trim())) ? window.Comboxsegment.SelectedItem.ToString().Trim() : string.Empty;
            dynamic DataCollection;
            // All filters are prefix matches, so an order-id box holding "12" keeps orders 12, 120
            // and 1234. The scrip box matches either ScripID or ScripName. Segment "All" drops the
            // segment test. The query is deferred, so it is evaluated again at each Count and at
            // the foreach.
            if (Segment != "All")
                DataCollection = AdminTradeViewVM.TradeViewDataCollection.Where(item => item.BSFlag.Trim().StartsWith(BuyOrSell) && (item.ScripID.Trim().StartsWith(ScripName) || item.ScripName.Trim().StartsWith(ScripName)) && item.Client.Trim().StartsWith(ClientName) && item.OrderID.ToString().Trim().StartsWith(OrderID) && item.Segment.Trim().StartsWith(Segment));
            else
                DataCollection = AdminTradeViewVM.TradeViewDataCollection.Where(item => item.BSFlag.Trim().StartsWith(BuyOrSell) && (item.ScripID.Trim().StartsWith(ScripName) || item.ScripName.Trim().StartsWith(ScripName)) && item.Client.Trim().StartsWith(ClientName) && item.OrderID.ToString().Trim().StartsWith(OrderID));
            if (!string.IsNullOrEmpty(customizeColumnList))
            {
                if (isPipeFormat)
                {
                    // Stops with a warning, and the profile-saved message, when there are no
                    // trades at all or none pass the filters. No file is created then.
                    if (AdminTradeViewVM.TradeViewDataCollection.Count == 0 || Enumerable.Count(DataCollection) == 0)
                    {
                        MessageBox.Show("No Trades to Save.\n\n" + AppendMessage, "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    else
                    {
                        StreamWriter writer = null;
                        Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                        dlg.DefaultExt = ".txt";
                        dlg.Filter = "TXT Files (.TXT)|*.TXT";

                        // Cancelling the dialog writes nothing and only shows the profile-saved
                        // message.
                        Nullable<bool> result = dlg.ShowDialog();

                        if (result == true)
                        {
                            try
                            {
                                // Forces the chosen name to end in .txt before the file is
                                // created.
                                FileExtentionConfirmation(dlg, "txt");

                                writer = File.CreateText(dlg.FileName);

                                // The header is the pipe-joined column list. Each data value is
                                // followed by the separator, so a row for "Rate|Time" reads
                                // "<rate>|<time>|".
                                if (isSaveWithHeader) writer.WriteLine(customizeColumnList);
                                string[] strColoumnArr = customizeColumnList.Split('|');

                                foreach (var dr in DataCollection)
                                {
                                    // The per-row lookup in objScripMasterDictAll throws for a
                                    // scrip code missing from that dictionary. That exception is
                                    // caught by the general handler, which reports an export
                                    // error; rows written until then stay in the file.
                                    for (int precision = MasterSharedMemory.objScripMasterDictAll[Convert.ToInt32(dr.ScripCode)].Precision, i = 0; i < strColoumnArr.Count(); i++)
                                    {
                                        if (!string.IsNullOrEmpty(strColoumnArr[i]))
                                        {
                                            ColumnsWriting(writer, strColoumnArr, dr, i, "|", "Pipe");
                                        }
                                    }
                                    writer.WriteLine();
                                }
                                System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("Trade(s) Saved in file :" + dlg.FileName.ToString() + "\n\n" + AppendMessage, "Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            }
                            catch (System.IO.IOException ex)
                            {
                                CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1);
                                MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            catch (Exception Ex)
                            {
                                CommonFrontEnd.Common.ExceptionUtility.LogError(Ex, -1);
                                MessageBox.Show("Error in Exporting data in TXT Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            finally
                            {
                                // Flush and close the file before the window is hidden, on success
                                // and on failure alike.
                                if (writer != null)
                                {
                                    writer.Flush();
                                    writer.Close();
                                }
                                OnCustomFileSaveWindow_Closing(null);
                            }
                        }
                        else
                        {
                            if (AppendMessage != "")
                            {
                                MessageBox.Show(AppendMessage, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }
                }
                else if (isCommaFormat)
                {
                    if (AdminTradeViewVM.TradeViewDataCollection.Count == 0 || Enumerable.Count(DataCollection) == 0)
                    {
                        MessageBox.Show("No Trades to Save.\n\n" + AppendMessage, "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    else
                    {
                        StreamWriter writer = null;
                        Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                        dlg.DefaultExt = ".csv";
                        dlg.Filter = "CSV Files (.csv)|*.csv";

                        Nullable<bool> result = dlg.ShowDialog();

                        if (result == true)
                        {
                            try
                            {
                                FileExtentionConfirmation(dlg, "csv");
                                writer = File.CreateText(dlg.FileName);
                                // Reuses the pipe-joined list as a comma-separated one, for both
                                // the header and the column split. Each value is then followed by
                                // ",".
                                customizeColumnList = customizeColumnList.Replace('|', ',');
                                if (isSaveWithHeader) writer.WriteLine(customizeColumnList);
                                string[] strColoumnArr = customizeColumnList.Split(',');
                                foreach (var dr in DataCollection)
                                {
                                    for (int precision = MasterSharedMemory.objScripMasterDictAll[Convert.ToInt32(dr.ScripCode)].Precision, i = 0; i < strColoumnArr.Count(); i++)
                                    {
                                        if (!string.IsNullOrEmpty(strColoumnArr[i]))
                                        {
                                            ColumnsWriting(writer, strColoumnArr, dr, i, ",", "Comma");
                                        }
                                    }
                                    writer.WriteLine();
                                }
                                System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("Trade(s) Saved in file :" + dlg.FileName.ToString() + "\n\n" + AppendMessage, "Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            }
                            catch (System.IO.IOException ex)
                            {
                                CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1);
                                MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            catch (Exception Ex)
                            {
                                CommonFrontEnd.Common.ExceptionUtility.LogError(Ex, -1);
                                MessageBox.Show("Error in Exporting data in CSV Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            finally
                            {
                                if (writer != null)
                                {
                                    writer.Flush();
                                    writer.Close();
                                }
                                OnCustomFileSaveWindow_Closing(null);
                            }
                        }
                        else
                        {
                            if (AppendMessage != "")
                            {
                                MessageBox.Show(AppendMessage, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }
                }
                else
                {
                    // No format chosen means one of the preset layouts. It writes without a dialog
                    // to a dated file under the working directory.
                    if ((BRChecked || TRChecked || BRQChecked))
                    {
                        if (AdminTradeViewVM.TradeViewDataCollection.Count == 0 || Enumerable.Count(DataCollection) == 0)
                        {
                            MessageBox.Show("No Trades to Save.\n\n" + AppendMessage, "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        else
                        {
                            string Month = "Month";
                            string customDirUserCode = Month + CommonFunctions.GetDate().Date.ToString("MM");
                            // The TR file name is "Tr", then the date as ddMMyy, then a dot and
                            // the trader id padded to three digits, so trader 7 gives ".007" as
                            // the extension. It sits in a folder "Month" plus the two-digit month.
                            string fileName = string.Format("Tr{0}.{1}", CommonFunctions.GetDate().ToString("ddMMyy"), UtilityLoginDetails.GETInstance.TraderId.ToString().PadLeft(3, '0'));
                            DirectoryInfo myCustomDirectoryTR = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Export/Trade/Customize/TR/") + customDirUserCode + "/"));
                            string customName = string.Format("BR{0}", CommonFunctions.GetDate().ToString("ddMMyy"));
                            // DirectoryInfo is used here only to build a full path string. The BR
                            // path names a file "BR<ddMMyy>.<MemberId>", and the BRQ path names a
                            // file "BRQ<ddMMyy>.txt".
                            DirectoryInfo myCustomDirectoryBR = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Export/Trade/Customize/BR/" + customName + "." + UtilityLoginDetails.GETInstance.MemberId.ToString())));
                            string customNameBRQ = string.Format("BRQ{0}", CommonFunctions.GetDate().ToString("ddMMyy"));
                            DirectoryInfo myCustomDirectoryBRQ = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Export/Trade/Customize/BRQ/" + customNameBRQ + ".txt")));

                            string sourcePath = String.Empty;
                            FileStream file = null;
                            StreamWriter writer = null;
                            if (BRChecked)
                            {
                                try
                                {
                                    // The parent folder is created on demand before the file is
                                    // opened.
                                    string sourceDir = System.IO.Path.GetDirectoryName(myCustomDirectoryBR.ToString());
                                    if (!System.IO.Directory.Exists(sourceDir))
                                    {
                                        System.IO.Directory.CreateDirectory(sourceDir);
                                    }
                                    sourcePath = myCustomDirectoryBR.ToString();
                                    // Any file already at the path is deleted, so the Append mode
                                    // below starts from an empty file. FileShare.Read lets other
                                    // programs read it while it is being written.
                                    if (writer == null && File.Exists(sourcePath)) File.Delete(Path.GetFullPath(sourcePath));
                                    if (file == null)
                                    {
                                        file = new FileStream(sourcePath, FileMode.Append, FileAccess.Write, FileShare.Read);
                                    }
                                    if (writer == null)
                                        writer = new StreamWriter(file);
                                    List<string> lst = new List<string>();
                                    // The header and column order come from the list stored for
                                    // this layout when it differs from the passed list. Otherwise
                                    // the passed list is used. The header line is written only
                                    // when isSaveWithHeader is true.
                                    string filehdr = MainWindowVM.parserCustColFile.GetSetting("Trade", "BRChecked-CustomColumnList");

                                    if (isSaveWithHeader)
                                    {
                                        if (filehdr != customizeColumnList)
                                        {
                                            writer.WriteLine(filehdr);
                                            lst = filehdr.Split('|').ToList();
                                        }
                                        else
                                        {
                                            writer.WriteLine(customizeColumnList);
                                            lst = customizeColumnList.Split('|').ToList();
                                        }
                                    }
                                    else
                                    {
                                        if (filehdr != customizeColumnList)
                                            lst = filehdr.Split('|').ToList();
                                        else
                                            lst = customizeColumnList.Split('|').ToList();
                                    }
                                    foreach (var dr in DataCollection)
                                    {
                                        // Unlike the pipe export, the BR rows end without a
                                        // trailing '|'. The last column is written with an empty
                                        // separator, so "Rate|Time" gives "<rate>|<time>". A last
                                        // column with an empty name is still written and falls to
                                        // the default "0".
                                        for (int precision = MasterSharedMemory.objScripMasterDictAll[Convert.ToInt32(dr.ScripCode)].Precision, nextcolumnIndex = (lst.Count() - 1), i = 0; i < lst.Count(); i++)
                                        {
                                            if (i == nextcolumnIndex)
                                            {
                                                ColumnsWriting(writer, lst.ToArray(), dr, i, "", "BRFormat");
                                            }
                                            else if (!string.IsNullOrEmpty(lst[i]))
                                            {
                                                ColumnsWriting(writer, lst.ToArray(), dr, i, "|", "BRFormat");
                                            }
                                        }
                                        writer.WriteLine();
                                    }
                                    System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("Trade(s) Saved in file :" + sourcePath + "\n\n" + AppendMessage, "Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                }
                                catch (System.IO.IOException ex)
                                {
                                    CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1);
                                    MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                                catch (Exception Ex)
                                {
                                    CommonFrontEnd.Common.ExceptionUtility.LogError(Ex, -1);
                                    MessageBox.Show("Error in Exporting data in " + UtilityLoginDetails.GETInstance.MemberId.ToString() + " Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                finally
                                {
                                    // Closing the FileStream after flushing the writer puts the
                                    // buffered rows on disk. The window is hidden afterwards
                                    // whatever happened.
                                    if (file != null && writer!=null)
                                    {
                                        writer.Flush();
                                        file.Flush();
                                        file.Close();
                                    }
                                    OnCustomFileSaveWindow_Closing(null);
                                }
                            }
                            else if (BRQChecked)
                            {
                                try
                                {
                                    string sourceDir = System.IO.Path.GetDirectoryName(myCustomDirectoryBRQ.ToString());
                                    if (!System.IO.Directory.Exists(sourceDir))
                                    {
                                        System.IO.Directory.CreateDirectory(sourceDir);
                                    }
                                    sourcePath = myCustomDirectoryBRQ.ToString();
                                    if (writer == null && File.Exists(sourcePath)) File.Delete(Path.GetFullPath(sourcePath));
                                    if (file == null)
                                    {
                                        file = new FileStream(sourcePath, FileMode.Append, FileAccess.Write, FileShare.Read);
                                    }
                                    if (writer == null)
                                        writer = new StreamWriter(file);
                                    List<string> lst = new List<string>();
                                    string filehdr = MainWindowVM.parserCustColFile.GetSetting("Trade", "BRQChecked-CustomColumnList");

                                    if (isSaveWithHeader)
                                    {
                                        if (filehdr != customizeColumnList)
                                        {
                                            writer.WriteLine(filehdr);
                                            lst = filehdr.Split('|').ToList();
                                        }
                                        else
                                        {
                                            writer.WriteLine(customizeColumnList);
                                            lst = customizeColumnList.Split('|').ToList();
                                        }
                                    }
                                    else
                                    {
                                        if (filehdr != customizeColumnList)
                                            lst = filehdr.Split('|').ToList();
                                        else
                                            lst = customizeColumnList.Split('|').ToList();
                                    }
                                    foreach (var dr in DataCollection)
                                    {
                                        // BRQ rows, like TR rows, keep a trailing '|' after the
                                        // last value and skip empty column names.
                                        for (int precision = MasterSharedMemory.objScripMasterDictAll[Convert.ToInt32(dr.ScripCode)].Precision, i = 0; i < lst.Count(); i++)
                                        {
                                            if (!string.IsNullOrEmpty(lst[i]))
                                            {
                                                ColumnsWriting(writer, lst.ToArray(), dr, i, "|", "BRQFormat");
                                            }
                                        }
                                        writer.WriteLine();
                                    }
                                    System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("Trade(s) Saved in file :" + sourcePath + "\n\n" + AppendMessage, "Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                }
                                catch (System.IO.IOException ex)
                                {
                                    CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1);
                                    MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                                catch (Exception Ex)
                                {
                                    CommonFrontEnd.Common.ExceptionUtility.LogError(Ex, -1);
                                    MessageBox.Show("Error in Exporting data in txt Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                finally
                                {
                                    if (writer != null && file != null)
                                    {
                                        writer.Flush();
                                        file.Flush();
                                        file.Close();
                                    }
                                    OnCustomFileSaveWindow_Closing(null);
                                }
                            }
                            else if (TRChecked)
                            {
                                try
                                {
                                    string sourceDir = System.IO.Path.GetDirectoryName(myCustomDirectoryTR.ToString());
                                    if (!System.IO.Directory.Exists(sourceDir))
                                    {
                                        System.IO.Directory.CreateDirectory(sourceDir);
                                    }
                                    // The TR directory path ends with "/", so GetDirectoryName
                                    // above returns that folder itself, and the file name is
                                    // appended here.
                                    sourcePath = myCustomDirectoryTR.ToString() + fileName;
                                    if (writer == null && File.Exists(sourcePath)) File.Delete(Path.GetFullPath(sourcePath));
                                    if (file == null)
                                    {
                                        file = new FileStream(sourcePath, FileMode.Append, FileAccess.Write, FileShare.Read);
                                    }
                                    if (writer == null)
                                        writer = new StreamWriter(file);
                                    List<string> lst = new List<string>();
                                    string filehdr = MainWindowVM.parserCustColFile.GetSetting("Trade", "TRChecked-CustomColumnList");

                                    if (isSaveWithHeader)
                                    {
                                        if (filehdr != customizeColumnList)
                                        {
                                            writer.WriteLine(filehdr);
                                            lst = filehdr.Split('|').ToList();
                                        }
                                        else
                                        {
                                            writer.WriteLine(customizeColumnList);
                                            lst = customizeColumnList.Split('|').ToList();
                                        }
                                    }
                                    else
                                    {
                                        if (filehdr != customizeColumnList)
                                            lst = filehdr.Split('|').ToList();
                                        else
                                            lst = customizeColumnList.Split('|').ToList();
                                    }
                                    foreach (var dr in DataCollection)
                                    {
                                        for (int precision = MasterSharedMemory.objScripMasterDictAll[Convert.ToInt32(dr.ScripCode)].Precision, i = 0; i < lst.Count(); i++)
                                        {
                                            if (!string.IsNullOrEmpty(lst[i]))
                                            {
                                                ColumnsWriting(writer, lst.ToArray(), dr, i, "|", "TRFormat");
                                            }
                                        }
                                        writer.WriteLine();
                                    }
                                    System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("Trade(s) Saved in file :" + sourcePath + "\n\n" + AppendMessage, "Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                }
                                catch (System.IO.IOException ex)
                                {
                                    CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1);
                                    MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                                catch (Exception Ex)
                                {
                                    CommonFrontEnd.Common.ExceptionUtility.LogError(Ex, -1);
                                    MessageBox.Show("Error in Exporting data in " + UtilityLoginDetails.GETInstance.TraderId.ToString().PadLeft(3, '0') + " Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                finally
                                {
                                    if (writer != null)
                                    {
                                        writer.Flush();
                                        file.Flush();
                                        file.Close();
                                    }
                                    OnCustomFileSaveWindow_Closing(null);
                                }
                            }
                            else
                            {
                                if (AppendMessage != "")
                                {
                                    MessageBox.Show(AppendMessage, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Please Select Columns To Save.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        #region ColumnsWriting
        /// <summary>
        /// Writes one trade's value for the column strColoumnArr[i], followed by Separator. The
        /// match is on the trimmed name. Several columns depend on the logged-in role, and "Date"
        /// also depends on Filefromats. Columns with no data write only the separator, so the field
        /// positions in the row stay intact.
        /// </summary>
        private static void ColumnsWriting(StreamWriter writer, string[] strColoumnArr, TradeUMS dr, int i, string Separator, string Filefromats)
        {
            switch (strColoumnArr[i].Trim())
            {
                // Admins export each trade's own TraderId. Any other role exports the logged-in
                // TraderId.
                case "Trader Id":
                    writer.Write((CommonFrontEnd.Global.UtilityLoginDetails.GETInstance.Role.ToLower() == "admin" ? dr.TraderId.ToString() : CommonFrontEnd.Global.UtilityLoginDetails.GETInstance.TraderId.ToString()) + Separator);
                    break;
                case "Buy/Sell":
                    writer.Write(dr.BSFlag + Separator);
                    break;
                case "Scrip Id":
                    writer.Write(dr.ScripID + Separator);
                    break;
                case "Scrip Code":
                    writer.Write(dr.ScripCode.ToString() + Separator);
                    break;
                case "Quantity":
                    writer.Write(dr.LastQty.ToString() + Separator);
                    break;
                case "Rate":
                    writer.Write(dr.Rate.ToString() + Separator);
                    break;
                case "Client Id":
                    writer.Write(dr.Client + Separator);
                    break;
                case "Time":
                    writer.Write(dr.TimeOnly + Separator);
                    break;
                case "Date":
                    // For traders, hyphen-separated date parts are written in reverse order:
                    // "a-b-c" becomes "c-b-a" for BRQ and "c/b/a" otherwise. Admins get the date
                    // unchanged for BRQ and with '-' replaced by '/' otherwise. An empty DateOnly
                    // writes nothing.
                    if (Filefromats == "BRQFormat")
                    {
                        if (UtilityLoginDetails.GETInstance.Role.ToLower() == "trader")
                        {
                            if (!string.IsNullOrEmpty(dr.DateOnly))
                            {
                                string[] arr = dr.DateOnly.Split('-');
                                string strDate = string.Empty;
                                for (int d = arr.Length - 1; d >= 0; d--)
                                {
                                    if (d != 0)
                                    {
                                        strDate = strDate + arr[d] + "-";
                                    }
                                    else
                                    {
                                        strDate = strDate + arr[d];
                                    }
                                }
                                writer.Write(strDate + Separator);
                            }
                        }
                        else if (UtilityLoginDetails.GETInstance.Role.ToLower() == "admin")
                        {
                            if (!string.IsNullOrEmpty(dr.DateOnly))
                            {
                                string dt = dr.DateOnly;
                                writer.Write(dt + Separator);
                            }
                        }
                    }
                    else
                    {
                        if (UtilityLoginDetails.GETInstance.Role.ToLower() == "trader")
                        {
                            if (!string.IsNullOrEmpty(dr.DateOnly))
                            {
                                string[] arr = dr.DateOnly.Split('-');
                                string strDate = string.Empty;
                                for (int d = arr.Length - 1; d >= 0; d--)
                                {
                                    if (d != 0)
                                    {
                                        strDate = strDate + arr[d] + "/";
                                    }
                                    else
                                    {
                                        strDate = strDate + arr[d];
                                    }
                                }
                                writer.Write(strDate + Separator);
                            }
                        }
                        else if (UtilityLoginDetails.GETInstance.Role.ToLower() == "admin")
                        {
                            if (!string.IsNullOrEmpty(dr.DateOnly))
                            {
                                var dt = dr.DateOnly.Replace('-', '/');
                                writer.Write(dt + Separator);
                            }
                        }
                    }
                    break;
                // Admins get OppMemberId in this column and traders get LeavesQty.
                case "Pending Quantity":
                    if (UtilityLoginDetails.GETInstance.Role.ToLower() == "admin")
                    {
                        writer.Write(dr.OppMemberId.ToString() + Separator);
                    }
                    else if (UtilityLoginDetails.GETInstance.Role.ToLower() == "trader")
                    {
                        writer.Write(dr.LeavesQty.ToString() + Separator);
                    }
                    break;
                case "DateTime": writer.Write(dr.DateOnly + " " + dr.TimeOnly + Separator);
                    break;
                case "Order Id":
                    writer.Write(dr.OrderID.ToString() + Separator);
                    break;
                case "Trade Id":
                    writer.Write(dr.TradeID.ToString() + Separator);
                    break;
                case "Client Type":
                    writer.Write(dr.ClientType + Separator);
                    break;
                case "Location Id":
                    writer.Write((CommonFrontEnd.Global.UtilityLoginDetails.GETInstance.Role.ToLower() == "admin" ? dr.SenderLocationID.ToString() : CommonFrontEnd.Global.UtilityLoginDetails.GETInstance.SenderLocationId) + Separator);
                    break;
                case "Deal Code":
                    // Filled only when OppTraderId is positive. Otherwise the field is left empty.
                    if (dr.OppTraderId > 0)
                    {
                        writer.Write(dr.OppTraderId.ToString() + Separator);
                    }
                    else
                    {
                        writer.Write(Separator ?? "");
                    }
                    break;
                case "Custodial Participant Code":
                    writer.Write(dr.CPCode.Trim() + Separator);
                    break;
                case "Status":
                    // Falls back to "N" when FreeText3 is null or empty.
                    writer.Write(((!string.IsNullOrEmpty(dr.FreeText3)) ? dr.FreeText3 : "N") + Separator);
                    break;
                case "Yield":
                    writer.Write(Separator ?? "");
                    break;
                // A dirty price whose text is "0" is written as an empty field.
                case "Dirty Price": writer.Write(((dr.UnderlyingDirtyPrice.ToString()) != "0" ? dr.UnderlyingDirtyPrice.ToString() : "") + Separator);
                    break;
                case "Member Id":
                    writer.Write(dr.MemberID.ToString() + Separator);
                    break;
                case "Order Type":
                    writer.Write(dr.OrderType + Separator);
                    break;
                case "Scrip Group":
                    writer.Write(dr.ScripGroup + Separator);
                    break;
                case "ISIN Code":
                    writer.Write(dr.ISIN + Separator);
                    break;
                case "Settlement Number":
                    if (Filefromats == "BRFormat")
                    {
                        // Writes the settlement number for the trade's scrip code, or an empty
                        // field when none is returned.
                        if (!string.IsNullOrEmpty(CommonFunctions.GetSettlementNo(dr.ScripCode)))
                        {
                            var strValue = CommonFunctions.GetSettlementNo(dr.ScripCode);
                            writer.Write(strValue + Separator);
                        }
                        else
                        {
                            writer.Write(Separator ?? "");
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(CommonFunctions.GetSettlementNo(dr.ScripCode)))
                        {
                            writer.Write(CommonFunctions.GetSettlementNo(dr.ScripCode) + Separator);
                        }
                        else
                        {
                            writer.Write(Separator ?? "");
                        }
                    }
                    break;
                case "Order Time Stamp":
                    // A null time stamp is written as "00:00:00".
                    writer.Write((dr.OrderTimeStamp != null ? dr.OrderTimeStamp : "00:00:00") + Separator);
                    break;
                case "AO/PO Flag":
                    writer.Write(Separator ?? "");
                    break;
                case "CM Code":
                    writer.Write(Separator ?? "");
                    break;
                case "Trade Status":
                    writer.Write(dr.Status + Separator);
                    break;
                case "Trade Confirmation":
                    writer.Write(Separator ?? "");
                    break;
                case "Reserve Field":
                    writer.Write(dr.Reserved.ToString() + Separator);
                    break;
                case "Rectification Flag":
                    writer.Write(dr.RectFlag + Separator);
                    break;
                case "Decimal Locator": writer.Write(dr.DecimalLocator.ToString() + Separator);
                    break;
                case "Segment":
                    writer.Write(dr.Segment + Separator);
                    break;
                case "Trade Modification Time": writer.Write(Separator ?? "");
                    break;
                case "CP Code Confirmation": writer.Write(Separator ?? "");
                    break;
                case "Session Id": writer.Write((CommonFrontEnd.Global.UtilityLoginDetails.GETInstance.Role.ToLower() == "admin" ? dr.TraderId.ToString() : CommonFrontEnd.Global.UtilityLoginDetails.GETInstance.TraderId.ToString()) + Separator);
                    break;
                case "Old Custodial Participant": writer.Write(Separator ?? "");
                    break;
                case "Old Custodial Code":
                    writer.Write(Separator ?? "");
                    break;
                // Any name without a case label, including every Filler column, writes "0". For
                // example, "Filler2" in a pipe row adds "0|".
                default: writer.Write("0" + Separator);
                    break;
            }
        }
        #endregion

        #region FileExtentionConfirmation
        /// <summary>
        /// Swaps whatever follows the last '.' in the dialog's file name for the given extension,
        /// keeping any earlier dots. For example, "trades.v2.csv" with "txt" becomes
        /// "trades.v2.txt", and "trades.txt" stays as it is.
        /// </summary>
        private static void FileExtentionConfirmation(Microsoft.Win32.SaveFileDialog dlg, string extention)
        {
            string filename = dlg.FileName;
            string[] arrFileName = filename.Split('.');
            // Replacing the whole last piece with the extension rewrites it entirely.
            arrFileName[arrFileName.Count() - 1] = arrFileName[arrFileName.Count() - 1].Replace(arrFileName[arrFileName.Count() - 1], extention);
            string FinalfilenameWithExtention = "";
            // The pieces are rejoined with '.', and no dot follows the last one.
            for (int loop = 0, hasNext = (arrFileName.Count() - 1); loop < arrFileName.Count(); loop++)
            {
                if (hasNext == loop)
                    FinalfilenameWithExtention += arrFileName[loop];
                else
                    FinalfilenameWithExtention = FinalfilenameWithExtention + arrFileName[loop] + ".";
            }
            dlg.FileName = FinalfilenameWithExtention;
        }
        #endregion

        /// <summary>
        /// Names the new filler one past the highest existing Filler number. For example, "Filler"
        /// and "Filler3" give 0 and 3, so "Filler4" is added; with no fillers present, "Filler1" is
        /// added. Adding a filler also counts as a change to the default profile.
        /// </summary>
        private void AddFillerColumninList()
        {
            if (IsDefault == true)
                ChangeInDefault = true;
            System.Collections.ArrayList lst = new System.Collections.ArrayList();
            if (AllSelectedColumnsList != null)
            {
                string FillerColumn;
                foreach (var row in AllSelectedColumnsList)
                {
                    if (row.StartsWith("Filler"))
                    {
                        // Splitting on 'r' separates the number, since "Filler" ends in r.
                        // "Filler12" gives ["Fille", "12"], and a bare "Filler" gives an empty
                        // second piece, counted as 0.
                        string[] strSplitF = row.Split('r');
                        if (!string.IsNullOrEmpty(strSplitF[1]))
                        {
                            lst.Add((Convert.ToInt16(strSplitF[1])));
                        }
                        else
                        {
                            lst.Add((Convert.ToInt16(0)));
                        }
                    }
                }
                // Sorting the boxed Int16 values puts the largest last, ready for the read below.
                if (lst != null)
                {
                    if (lst.Count > 0)
                        lst.Sort();
                }
                if (lst.Count <= 0)
                {
                    FillerColumn = "Filler" + 1.ToString();
                }
                else
                {
                    // Takes the largest number and adds one, so [0, 3] gives 4.
                    int lastFiller = Convert.ToInt16(lst[lst.Count - 1]) + 1;
                    FillerColumn = "Filler" + lastFiller.ToString();
                }
                AllSelectedColumnsList.Add(FillerColumn);
            }
        }
    }
}
