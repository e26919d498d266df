/*
 * Backs a dialog that picks which net-position columns to export, stores that choice and the file
 * format in a settings parser, and then writes every held position to a pipe-delimited .txt or
 * comma-delimited .csv file. The column catalog is built in code, and the chosen list is edited
 * through add, remove and remove-all commands. In default mode every catalog column is chosen,
 * while custom mode reloads the last saved list. Saving first writes the settings through
 * MainWindowVM.parserCustColFileNetPos and then calls SaveDataInFileNetPos. That method walks
 * MemoryManager.ClientScripDetNetPosConDict and lets ColumnsWriting turn each column name into one
 * field.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Profiling;
using CommonFrontEnd.View.Trade;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// One instance is normally reached through GetInstance, so the chosen columns and format flags
    /// outlive the window being hidden and shown again.
    /// </summary>
    class CustomNetPositionSaveVM : BaseViewModel
    {

        #region Private Fields

        /// <summary>
        /// Backing field for GetInstance; it is created on first access and never reset in this
        /// class.
        /// </summary>
        public static CustomNetPositionSaveVM _getinstance;
        /// <summary>
        /// These four defaults apply only when no stored window position is found in the
        /// configuration during Initialize.
        /// </summary>
        private int _LeftPosition = 71;
        private int _TopPosition = 17;
        private int _Width = 550;
        private int _Height = 400;
        private bool _IsEnableFileFormat = true;

        private RelayCommand _ShortCut_Escape;
        private RelayCommand _AddSelectedColumns;
        private RelayCommand _RemoveSelectedColumns;
        private RelayCommand _RemoveAllSelectedColumns;
        private RelayCommand _SaveColProfile;

        /// <summary>
        /// Holds the first open CustomFileSaveSetting window found at construction, or null if none
        /// is open then.
        /// </summary>
        private static CustomFileSaveSetting mWindow;
        bool _IsCommaFormat = false;
        bool _IsPipeFormat = false;
        /// <summary>
        /// Static, so it is shared through NotifyStaticPropertyChanged; true means the user removed
        /// columns while in default mode, which makes the next save turn default mode off.
        /// </summary>
        private static bool _changeInDefault = false;
        /// <summary>
        /// Read from the settings in custom mode only, and always saved back as "Nothing" by
        /// SaveColumnProfile.
        /// </summary>
        string _IsNormalDefault;
        private bool _IsDefault;
        /// <summary>
        /// The full catalog filled by PopulateAllColumns; its names are the keys ColumnsWriting
        /// switches on.
        /// </summary>
        private ObservableCollection<string> _AllColumnList;
        /// <summary>
        /// The columns to export, in output order; SaveColumnProfile joins them with '|' and the
        /// export writes them in this same order.
        /// </summary>
        private ObservableCollection<string> _AllSelectedColumnsList;
        private String _SelectedColumn;
        /// <summary>
        /// Items highlighted on the catalog side; AddColumnsInSelectedCollsList copies these into
        /// AllSelectedColumnsList.
        /// </summary>
        private List<string> _SelectedColumnsList;
        /// <summary>
        /// Items highlighted on the chosen side; RemoveSelectedColumn deletes these from
        /// AllSelectedColumnsList.
        /// </summary>
        private List<string> _SelectedColumnList;
        private List<string> _ProfileTypeList;
        private string _SelectedProfile;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Lazily creates the shared instance on first read; the constructor stays public, so a
        /// separate instance can still be made with new.
        /// </summary>
        public static CustomNetPositionSaveVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new CustomNetPositionSaveVM();
                }

                return _getinstance;
            }
        }

        /// <summary>
        /// Each command is built once on first access and then reused; Escape runs the same
        /// hide-and-refocus path used after an export.
        /// </summary>
        public RelayCommand ShortCut_Escape { get { return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(e => this.OnCustomFileSaveWindow_Closing(e))); } }
        public RelayCommand AddSelectedColumns { get { return _AddSelectedColumns ?? (_AddSelectedColumns = new RelayCommand(e => this.AddColumnsInSelectedCollsList())); } }
        public RelayCommand RemoveSelectedColumns { get { return _RemoveSelectedColumns ?? (_RemoveSelectedColumns = new RelayCommand(e => this.RemoveSelectedColumn())); } }
        public RelayCommand RemoveAllSelectedColumns { get { return _RemoveAllSelectedColumns ?? (_RemoveAllSelectedColumns = new RelayCommand(e => this.RemoveAllSelectedColumn())); } }
        public RelayCommand SaveColProfile { get { return _SaveColProfile ?? (_SaveColProfile = new RelayCommand(e => this.SaveColumnProfile())); } }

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

        /// <summary>
        /// Bound as the dialog width; Initialize fills it from the stored position's Right value.
        /// </summary>
        public int CustColSaveWidth
        {
            get { return _Width; }
            set
            {
                _Width = value;
                NotifyPropertyChanged("CustColSaveWidth");
            }
        }

        /// <summary>
        /// Bound as the dialog height; Initialize fills it from the stored position's Down value.
        /// </summary>
        public int CustColSaveHeight
        {
            get { return _Height; }
            set
            {
                _Height = value;
                NotifyPropertyChanged("CustColSaveHeight");
            }
        }

        public bool IsEnableFileFormat
        {
            get { return _IsEnableFileFormat; }
            set
            {
                _IsEnableFileFormat = value;
                NotifyPropertyChanged("IsEnableFileFormat");
            }
        }

        /// <summary>
        /// IsCommaFormat and IsPipeFormat act as a pair: a save is accepted only when exactly one
        /// of them is true.
        /// </summary>
        public bool IsCommaFormat
        {
            get
            {
                return _IsCommaFormat;
            }
            set
            {
                _IsCommaFormat = value;
                NotifyPropertyChanged("IsCommaFormat");
            }
        }
        public bool IsPipeFormat
        {
            get
            {
                return _IsPipeFormat;
            }
            set
            {
                _IsPipeFormat = value;
                NotifyPropertyChanged("IsPipeFormat");
            }
        }
        public static bool ChangeInDefault
        {
            get
            {
                return _changeInDefault;
            }
            set
            {
                _changeInDefault = value;
                NotifyStaticPropertyChanged("ChangeInDefault");
            }
        }
        public string IsNormalDefault
        {
            get
            { return _IsNormalDefault; }
            set
            {
                _IsNormalDefault = value;
                NotifyPropertyChanged("IsNormalDefault");
            }
        }

        /// <summary>
        /// The setter runs its side effects on every assignment, even when the value does not
        /// change, so assigning true again re-selects the whole catalog.
        /// </summary>
        public bool IsDefault
        {
            get { return _IsDefault; }
            set
            {
                _IsDefault = value;
                // Default mode clears the change flag and copies the entire catalog into the
                // chosen list.
                if (value)
                {
                    ChangeInDefault = false;
                    SetAllColumns();
                }
                else if (value == false)
                {
                    if (IsDefault) ChangeInDefault = true;
                    // Custom mode empties the chosen list and then refills it from the saved
                    // CustomColumnList setting, so columns picked earlier in default mode are
                    // dropped.
                    DeselectAllColumn();
                    ReadCustomColFile();
                }
                NotifyPropertyChanged("IsDefault");
            }
        }

        public ObservableCollection<string> AllColumnList
        {
            get { return _AllColumnList; }
            set
            {
                _AllColumnList = value;
                NotifyPropertyChanged("AllColumnList");
            }
        }

        public ObservableCollection<string> AllSelectedColumnsList
        {
            get { return _AllSelectedColumnsList; }
            set
            {
                _AllSelectedColumnsList = value;
                NotifyPropertyChanged("AllSelectedColumnsList");
            }
        }

        public string SelectedColumn
        {
            get { return _SelectedColumn; }
            set
            {
                _SelectedColumn = value;
                NotifyPropertyChanged("SelectedColumn");
            }
        }

        public List<string> SelectedColumnsList
        {
            get { return _SelectedColumnsList; }
            set
            {
                _SelectedColumnsList = value;
                NotifyPropertyChanged("SelectedColumnsList");
            }
        }

        public List<string> SelectedColumnList
        {
            get { return _SelectedColumnList; }
            set
            {
                _SelectedColumnList = value;
                NotifyPropertyChanged("SelectedColumnList");
            }
        }

        public List<string> ProfileTypeList
        {
            get { return _ProfileTypeList; }
            set
            {
                _ProfileTypeList = value;
                NotifyPropertyChanged("ProfileTypeList");
            }
        }

        public string SelectedProfile
        {
            get { return _SelectedProfile; }
            set
            {
                _SelectedProfile = value;
                NotifyPropertyChanged("SelectedProfile");
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomNetPositionSaveVM"/> class.
        /// </summary>
        public CustomNetPositionSaveVM()
        {
            // Initialize must finish before bindings read the lists, because the IsDefault setter
            // it calls works on AllSelectedColumnsList and AllColumnList.
            Initialize();

        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            mWindow = Application.Current.Windows.OfType<CustomFileSaveSetting>().FirstOrDefault();
            // The lists are created before IsDefault is assigned, since that setter clears or
            // fills AllSelectedColumnsList and would find nothing to fill otherwise.
            SelectedColumnsList = new List<string>();
            SelectedColumnList = new List<string>();
            AllSelectedColumnsList = new ObservableCollection<string>();
            // The catalog must exist before IsDefault is set to true, or SetAllColumns would have
            // no source to copy from.
            PopulateAllColumns();
            // The stored mode text is read with Convert.ToBoolean, so "True" or "False" in any
            // letter case is accepted, a null string yields false, and other text throws
            // FormatException.
            if (MainWindowVM.InstCustColFileSave != string.Empty)
                IsDefault = Convert.ToBoolean(MainWindowVM.InstCustColFileSave);
            else
                IsDefault = false;

            // When IsDefault is false, its setter has already loaded the saved list, so this
            // second read adds nothing new because of the Contains check in ReadCustomColFile.
            ReadCustomColFile();

            //////POSITIONs

            Dictionary<string, object> ConfigurationDict = new Dictionary<string, object>();
            // The local dictionary created above is replaced at once by the shared configuration
            // dictionary, which is the one actually read.
            ConfigurationDict = CommonFrontEnd.SharedMemories.ConfigurationMasterMemory.ConfigurationDict;
            if (ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                BoltAppSettingsWindowsPosition customizeWindowSizesTemp = new BoltAppSettingsWindowsPosition();
                // The cast assumes the WindowsPosition entry is a BoltAppSettingsWindowsPosition;
                // another type there would throw InvalidCastException.
                customizeWindowSizesTemp = (BoltAppSettingsWindowsPosition)CommonFrontEnd.SharedMemories.ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];
                if (customizeWindowSizesTemp != null)
                {
                    if (customizeWindowSizesTemp.CUSTCOLSAVEField != null && customizeWindowSizesTemp.CUSTCOLSAVEField != null)
                    {
                        if (customizeWindowSizesTemp.CUSTCOLSAVEField.WNDPOSITION != null)
                        {
                            // The stored rectangle fields map to size as well as position: Down
                            // becomes the height and Right becomes the width, not far-edge
                            // coordinates.
                            CustColSaveHeight = customizeWindowSizesTemp.CUSTCOLSAVEField.WNDPOSITION.Down;
                            TopPosition = customizeWindowSizesTemp.CUSTCOLSAVEField.WNDPOSITION.Top;
                            LeftPosition = customizeWindowSizesTemp.CUSTCOLSAVEField.WNDPOSITION.Left;
                            CustColSaveWidth = customizeWindowSizesTemp.CUSTCOLSAVEField.WNDPOSITION.Right;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the settings columns.
        /// </summary>
        private void ReadCustomColFile()
        {
            // Both branches load the two format flags, each falling back to false when its key is
            // missing; only custom mode also loads the column list.
            if (IsDefault == false)
            {
                // Convert.ToBoolean here throws FormatException if the stored text is not a
                // boolean word.
                IsPipeFormat = MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "IsPipeFormat") != null ? Convert.ToBoolean(MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "IsPipeFormat")) : false;
                IsCommaFormat = MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "IsCommaFormat") != null ? Convert.ToBoolean(MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "IsCommaFormat")) : false;
                IsNormalDefault = MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "IsNormalDefault");
                // Example: a stored value of "Client Id|BEP||ISIN" adds Client Id, BEP and ISIN,
                // skipping the empty piece and any name already in the list.
                var tempVal = MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "CustomColumnList") == null ? string.Empty : MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "CustomColumnList");
                if (!string.IsNullOrEmpty(tempVal))
                {
                    if (AllSelectedColumnsList != null)
                    {
                        string[] strColumnArr = tempVal.Split('|');
                        foreach (string str in strColumnArr)
                        {
                            if (!string.IsNullOrEmpty(str))
                            {
                                if (!AllSelectedColumnsList.Contains(str))
                                    AllSelectedColumnsList.Add(str);
                            }
                        }
                    }
                }
            }
            else if (IsDefault)
            {
                IsPipeFormat = MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "IsPipeFormat") != null ? Convert.ToBoolean(MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "IsPipeFormat")) : false;
                IsCommaFormat = MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "IsCommaFormat") != null ? Convert.ToBoolean(MainWindowVM.parserCustColFileNetPos.GetSetting("Trade", "IsCommaFormat")) : false;

            }
        }

        /// <summary>
        /// Adds the columns in selected colls list.
        /// </summary>
        private void AddColumnsInSelectedCollsList()
        {
            // Catalog items are appended in the order they were highlighted, and duplicates are
            // skipped; unlike removal, adding does not set ChangeInDefault.
            if (SelectedColumnsList != null)
            {
                if (AllSelectedColumnsList != null)
                {
                    foreach (string col in SelectedColumnsList)
                    {
                        if (!AllSelectedColumnsList.Contains(col))
                        {
                            AllSelectedColumnsList.Add(col);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Removes the selected column.
        /// </summary>
        private void RemoveSelectedColumn()
        {
            // Any attempt at removal in default mode marks the default set as changed, even if a
            // check below then stops the removal.
            if (IsDefault) ChangeInDefault = true;
            if (SelectedColumnList != null && AllSelectedColumnsList != null)
            {

                // An empty chosen list is reported before an empty highlight, so only one alert
                // appears even when both are empty.
                if (this.AllSelectedColumnsList.Count == 0)
                {
                    MessageBox.Show("No columns are present in Selected Column list.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                if (this.SelectedColumnList.Count == 0)
                {
                    MessageBox.Show("No column selected in \"Selected Column\" list to remove.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                if (AllSelectedColumnsList != null)
                {
                    // Removal loops over a copy of the highlighted names rather than over
                    // SelectedColumnList itself, so the loop does not depend on that list staying
                    // fixed while items are removed.
                    ObservableCollection<string> tempList = new ObservableCollection<string>(SelectedColumnList);
                    foreach (var temp in tempList)
                    {
                        if (AllSelectedColumnsList.Contains(temp))
                        {
                            AllSelectedColumnsList.Remove(temp);
                        }
                    }
                }
            }
            else
            {
                // Reached only when one of the two lists is null, and it shows the same text as
                // the empty-highlight case.
                MessageBox.Show("No column selected in \"Selected Column\" list to remove.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

        }
        /// <summary>
        /// Replaces the chosen list with the full catalog in catalog order, so a save in default
        /// mode exports all 16 columns.
        /// </summary>
        private void SetAllColumns()
        {
            if (AllColumnList != null && AllSelectedColumnsList != null)
            {
                AllSelectedColumnsList.Clear();
                foreach (string Column in AllColumnList)
                {
                    AllSelectedColumnsList.Add(Column);
                }
            }
        }
        private void DeselectAllColumn()
        {
            if (AllSelectedColumnsList != null)
            {
                AllSelectedColumnsList.Clear();
            }
        }

        /// <summary>
        /// Populates all columns.
        /// </summary>
        private void PopulateAllColumns()
        {
            // Each name here has a matching case label in ColumnsWriting, and no name contains '|'
            // or ','; a name without a matching label would export as nothing, and a name
            // containing either separator would split apart when the list is saved or exported.
            string columns = "Client Id,Scrip Code,Scrip Id,Client Type,ISIN,Segment,BEP,BuyQty,AvgBuyRate,SellQty,AvgSellRate,Settlement No,Settlement Type,AvgBuyValue,AvgSellValue,Exchange";
            AllColumnList = new ObservableCollection<string>();

            string[] strColumnArr = columns.Split(',');
            foreach (string str in strColumnArr)
            {
                // Trim removes stray spaces around each comma-split piece, so the names match the
                // trimmed switch keys exactly.
                AllColumnList.Add(str.Trim());
            }
        }

        #endregion Methods

        #region Commands

        /// <summary>
        /// Removes all selected columns.
        /// </summary>
        private void RemoveAllSelectedColumn()
        {
            // As with single removal, this marks the default set as changed before it checks
            // whether there is anything to clear.
            if (IsDefault) ChangeInDefault = true;
            if (AllSelectedColumnsList != null)
            {
                if (this.AllSelectedColumnsList.Count == 0)
                {
                    MessageBox.Show("No columns are present in Selected Column list.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                else
                    AllSelectedColumnsList.Clear();
            }
            else
            {
                MessageBox.Show("No columns present in \"Selected Column\" list", "Alert!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

        }

        private void OnCustomFileSaveWindow_Closing(object e)
        {
            try
            {
                // The window is looked up by type at close time, so this finds the first open
                // CustomNetPositionSave window whether the call comes from Escape or from the end
                // of an export.
                CustomNetPositionSave CurrentWindow = Application.Current.Windows.OfType<CustomNetPositionSave>().FirstOrDefault();
                CommonFunctions.SetWindowsLocation(CurrentWindow);
                if (CurrentWindow != null)
                {
                    // The owner is re-enabled, focused and activated before this window is hidden,
                    // so input goes back to the owner.
                    if (CurrentWindow.Owner != null)
                    {
                        CurrentWindow.Owner.IsEnabled = true;
                        CurrentWindow.Owner.Focus();
                        CurrentWindow.Owner.Activate();
                    }
                }
                CommonFunctions.RemoveFromWindowsDict(CurrentWindow?.Name);
                // Hide, rather than Close, keeps the window instance alive, and the singleton view
                // model keeps its chosen columns.
                CurrentWindow?.Hide();
                MainWindowVM.FocusOnMainWindow();

            }
            catch (Exception ex)
            {
                // Any failure while hiding is logged with code -1 and not passed on to the caller.
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Saves the column profile.
        /// </summary>
        public void SaveColumnProfile()
        {
            string customizeColumnList = "";
            // True only when exactly one format is on: both true gives true == false, and both
            // false gives false == true, and either of those shows the alert.
            if (IsPipeFormat == !IsCommaFormat)
            {
                MainWindowVM.parserCustColFileNetPos.AddSetting("Trade", "IsPipeFormat", IsPipeFormat.ToString());
                MainWindowVM.parserCustColFileNetPos.AddSetting("Trade", "IsCommaFormat", IsCommaFormat.ToString());
                // The format keys are added to the parser before the column check below, but they
                // reach disk only if SaveSettings at the end is reached.
                MainWindowVM.parserCustColFileNetPos.AddSetting("Trade", "IsNormalDefault", "Nothing");
            }
            else
            {
                MessageBox.Show("Please select file format.", "Alert", System.Windows.MessageBoxButton.OK);
                return;
            }
            if (AllSelectedColumnsList != null)
            {
                // The join puts '|' after every item except the last; for Client Id, BEP and ISIN
                // the result is "Client Id|BEP|ISIN".
                int count = AllSelectedColumnsList.Count() - 1;
                for (int i = 0; i < AllSelectedColumnsList.Count(); i++)
                {
                    if (i == count)
                    {
                        customizeColumnList += AllSelectedColumnsList[i];
                    }
                    else
                    {
                        customizeColumnList = customizeColumnList + AllSelectedColumnsList[i] + "|";
                    }
                }
            }
            if (!string.IsNullOrEmpty(customizeColumnList))
            {
                MainWindowVM.parserCustColFileNetPos.AddSetting("Trade", "CustomColumnList", customizeColumnList);
                // The in-memory mode is updated here and may be overwritten in the IsDefault
                // branch below.
                MainWindowVM.InstCustColFileSave = IsDefault.ToString();
            }
            else
            {
                MessageBox.Show("Please Select Columns To Save.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // In default mode the stored flag becomes the opposite of ChangeInDefault: an
            // untouched default set saves True, and after a removal it saves False.
            if (IsDefault)
            {
                bool temp = !ChangeInDefault;
                MainWindowVM.parserCustColFileNetPos.AddSetting("Trade", "IsDefault", temp.ToString());
                MainWindowVM.InstCustColFileSave = temp.ToString();
                // Assigning through the property re-runs its side effects: True reloads the whole
                // catalog and clears the change flag, while False reloads the custom list that was
                // just added to the parser.
                IsDefault = temp;
            }
            else if (!IsDefault)
            {
                MainWindowVM.parserCustColFileNetPos.AddSetting("Trade", "IsDefault", IsDefault.ToString());
            }

            // Settings are persisted before the export dialog appears, so the profile is kept even
            // if the user then cancels the file dialog.
            MainWindowVM.parserCustColFileNetPos.SaveSettings();
            string msg = "Your Profile is saved successfully in'" + MainWindowVM.parserCustColFileNetPos.ToString() + "' file.";
            // The export uses the pipe-joined list built above, not the chosen list as it stands
            // after the IsDefault reassignment.
            SaveDataInFileNetPos(IsPipeFormat, IsCommaFormat, customizeColumnList);

        }

        /// <summary>
        /// Saves the net positions in the selected file format.
        /// </summary>
        public void SaveDataInFileNetPos(bool isPipeFormat, bool isCommaFormat, string customizeColumnList)
        {
            // Only the flag checked first wins; SaveColumnProfile has already made sure exactly
            // one format flag is set.
            if (!string.IsNullOrEmpty(customizeColumnList))
            {
                if (isPipeFormat)
                {
                    // With no positions the warning appears and the window stays open, since the
                    // hide step below is never reached.
                    if (MemoryManager.ClientScripDetNetPosConDict.Count == 0)
                    {
                        MessageBox.Show("No Trades to Save.\n\n", "Warning!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    else
                    {
                        StreamWriter Writer = null;
                        SaveFileDialog dlg = new SaveFileDialog();
                        dlg.DefaultExt = ".txt";
                        dlg.Filter = "TXT Files (.TXT)|*.TXT";

                        // Show save file dialog box
                        bool? result = dlg.ShowDialog();

                        // Process save file dialog box results
                        if (result == true)
                        {
                            try
                            {
                                // File.CreateText overwrites an existing file at the chosen path.
                                Writer = File.CreateText(dlg.FileName);
                                // Write the header of selected columns
                                Writer.WriteLine(customizeColumnList);
                                string[] strColoumnArr = customizeColumnList.Split('|');
                                //calling of all trades to be write in file.
                                foreach (CWSWDetailPositionModel dr in (MemoryManager.ClientScripDetNetPosConDict.Values).ToList())
                                {
                                    for (int arrIndex = 0; arrIndex < strColoumnArr.Count(); arrIndex++)
                                    {
                                        if (!string.IsNullOrEmpty(strColoumnArr[arrIndex]))
                                        {
                                            // Each call writes one field plus the separator; for
                                            // the header "Client Id|BEP" a row comes out as
                                            // "C001|102.5|".
                                            ColumnsWriting(Writer, strColoumnArr, dr, arrIndex, "|", "Pipe");
                                        }
                                    }
                                    Writer.WriteLine();
                                }
                                System.Windows.Forms.DialogResult res = System.Windows.Forms.MessageBox.Show("Trade(s) Saved in file :" + dlg.FileName.ToString() + "\n\n",
                                    "Message",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Information);
                            }
                            catch (IOException ex)
                            {
                                ExceptionUtility.LogError(ex, -1);
                                // Any IOException, for example from creating or writing the file,
                                // gets this "file already open" text.
                                MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                            catch (Exception ex)
                            {
                                ExceptionUtility.LogError(ex, -1);
                                MessageBox.Show("Error in Exporting data in TXT Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            finally
                            {
                                // The finally block closes the writer and hides the window on
                                // success and failure alike; only a cancelled dialog skips the
                                // hide.
                                if (Writer != null)
                                {
                                    Writer.Flush();
                                    Writer.Close();
                                }

                                OnCustomFileSaveWindow_Closing(null);
                            }
                        }
                        else
                        {
                            // A cancelled file dialog leaves the window open with the settings
                            // already saved.
                            return;
                        }
                    }
                }

                else if (isCommaFormat)
                {
                    if (MemoryManager.ClientScripDetNetPosConDict.Count == 0)
                    {
                        MessageBox.Show("No Trades to Save.\n\n", "Warning!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    else
                    {
                        StreamWriter writer = null;
                        SaveFileDialog dlg = new SaveFileDialog();
                        dlg.DefaultExt = ".csv";
                        dlg.Filter = "CSV Files (.csv)|*.csv";

                        // Show save file dialog box
                        bool? result = dlg.ShowDialog();

                        // Process save file dialog box results
                        if (result == true)
                        {
                            try
                            {
                                //Forces the csv extension on the chosen file name.
                                FileExtentionConfirmation(dlg, "csv");
                                writer = File.CreateText(dlg.FileName);
                                // Write the header of selected columns
                                customizeColumnList = customizeColumnList.Replace('|', ',');
                                writer.WriteLine(customizeColumnList);
                                string[] strColoumnArr = customizeColumnList.Split(',');
                                //calling of all trades to be write in file.
                                foreach (CWSWDetailPositionModel dr in (MemoryManager.ClientScripDetNetPosConDict.Values).ToList())
                                {
                                    for (int arrIndex = 0; arrIndex < strColoumnArr.Count(); arrIndex++)
                                    {
                                        if (!string.IsNullOrEmpty(strColoumnArr[arrIndex]))
                                        {
                                            // The "Comma" and "Pipe" format arguments are not used
                                            // inside ColumnsWriting; only the separator changes
                                            // the output.
                                            ColumnsWriting(writer, strColoumnArr, dr, arrIndex, ",", "Comma");
                                        }
                                    }
                                    writer.WriteLine();
                                }
                                System.Windows.Forms.DialogResult res = System.Windows.Forms.MessageBox.Show("Trade(s) Saved in file :" + dlg.FileName.ToString() + "\n\n",
                                    "Message",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Information);
                            }
                            catch (IOException ex)
                            {
                                ExceptionUtility.LogError(ex, -1);
                                MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                            catch (Exception ex)
                            {
                                ExceptionUtility.LogError(ex, -1);
                                MessageBox.Show("Error in Exporting data in CSV Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            finally
                            {
                                if (writer != null)
                                {
                                    writer.Flush();
                                    writer.Close();
                                }

                                // This ends the same way as the pipe branch: the writer is flushed
                                // and closed, then the dialog is hidden even if writing failed.
                                OnCustomFileSaveWindow_Closing(null);
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                // Reached only by a direct call with an empty list, since SaveColumnProfile
                // returns before calling this when the list is empty.
                MessageBox.Show("Please Select Columns To Save.", "Alert!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

        }

        /// <summary>
        /// Writes one column value of a position.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="strColoumnArr">The column names.</param>
        /// <param name="dr">The position.</param>
        /// <param name="i">The column index.</param>
        /// <param name="Separator">The separator.</param>
        /// <param name="Filefromats">The file format.</param>
        private static void ColumnsWriting(System.IO.StreamWriter writer, string[] strColoumnArr,
            CWSWDetailPositionModel dr, int i, string Separator, string Filefromats)
        {


            // A name is trimmed before matching; a name that matches no case writes nothing, not
            // even the separator, which shifts the later fields in that row.
            switch (strColoumnArr[i].Trim())
            {
                case "Client Id":
                    writer.Write(dr.ClientID + Separator);
                    break;
                case "Client Type":
                    writer.Write(dr.ClientType + Separator);
                    break;
                case "Scrip Code":
                    writer.Write(dr.ScripCode.ToString() + Separator);
                    break;
                case "Scrip Id":
                    // The name comes from the scrip master keyed by ScripCode; a missing code
                    // throws KeyNotFoundException, which the caller's general catch turns into an
                    // export error message.
                    writer.Write(MasterSharedMemory.objScripMasterDictAll[dr.ScripCode].ScripId + Separator);
                    break;
                case "BEP":
                    writer.Write(dr.BEP.ToString() + Separator);
                    break;
                case "BuyQty":
                    writer.Write(dr.BuyQty.ToString() + Separator);
                    break;
                case "SellQty":
                    writer.Write(dr.SellQty.ToString() + Separator);
                    break;
                case "AvgBuyRate":
                    // The rate is written as its preformatted string, while the value columns
                    // below turn that string into a decimal.
                    writer.Write(dr.AvgBuyRateString + Separator);
                    break;
                case "AvgSellRate":
                    writer.Write(dr.AvgSellRateString + Separator);
                    break;
                case "Settlement No":
                    writer.Write(dr.SettlementNo + Separator);
                    break;
                case "Settlement Type":
                    writer.Write(dr.SettlementType + Separator);
                    break;
                case "AvgBuyValue":
                    // Convert.ToDecimal parses the rate string using the current culture; for
                    // example "101.50" with BuyQty 20 writes 2030.00.
                    writer.Write((Convert.ToString(Convert.ToDecimal(dr.AvgBuyRateString) * Convert.ToDecimal(dr.BuyQty))) + Separator);
                    break;
                case "AvgSellValue":
                    // This is the same rule on the sell side: the average sell rate times SellQty,
                    // for example "99.25" times 4 gives 397.00.
                    writer.Write((Convert.ToString(Convert.ToDecimal(dr.AvgSellRateString) * Convert.ToDecimal(dr.SellQty))) + Separator);
                    break;
                case "Exchange":
                    // Only "NEquity" maps to NSE, and the other five listed segments map to ZALVITRO. A
                    // segment outside this list writes no value and no separator for this column.
                    if (dr.Segment == "Equity")
                        writer.Write(Exchange.ZALVITRO.ToString() + Separator);
                    else if (dr.Segment == "Derivative")
                        writer.Write(Exchange.ZALVITRO.ToString() + Separator);
                    else if (dr.Segment == "Debt")
                        writer.Write(Exchange.ZALVITRO.ToString() + Separator);
                    else if (dr.Segment == "Currency")
                        writer.Write(Exchange.ZALVITRO.ToString() + Separator);
                    else if (dr.Segment == "Commodity")
                        writer.Write(Exchange.ZALVITRO.ToString() + Separator);
                    else if (dr.Segment == "NEquity")
                        writer.Write(Exchange.NSE.ToString() + Separator);
                    break;
                case "Segment":
                    // The raw segment text is written here, the same value the Exchange case maps
                    // to an exchange name.
                    writer.Write(dr.Segment + Separator);
                    break;
                case "ISIN":
                    writer.Write(dr.ISINNum + Separator);
                    break;
            }

        }

        private static void FileExtentionConfirmation(SaveFileDialog dlg, string extention)
        {
            // The path is split on every '.', so dots in folder names make extra pieces, but only
            // the last piece is replaced.
            string filename = dlg.FileName;
            string[] temp = filename.Split('.');
            temp[temp.Count() - 1] = temp[temp.Count() - 1].Replace(temp[temp.Count() - 1], extention);//changes the extention of the file 
            string newFileName = "";
            int count = temp.Count() - 1;
            // The pieces are joined again with '.' between them and none after the last, which
            // rebuilds the path with the new extension.
            for (int i = 0; i < temp.Count(); i++)
            {
                if (count == i)
                    newFileName += temp[i];
                else
                    newFileName = newFileName + temp[i] + ".";
            }
            dlg.FileName = newFileName;
        }

        #endregion Commands
    }
}
