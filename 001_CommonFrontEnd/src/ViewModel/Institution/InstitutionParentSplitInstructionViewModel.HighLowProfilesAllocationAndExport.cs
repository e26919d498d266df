/*
 * Saves the split-instruction grid's column layout (visible columns, their order and widths) as
 * named rows in the USER_DEFINED_PROFILE table of WATCHDB, opens the profile settings window,
 * checks and starts allocation of a parent instruction, and exports the parent instruction list to
 * a CSV file. A save prompts for a new profile name, or reuses the user-default name or the
 * current ProfileNmHL. The layout is read from the live DataGrid and matched against column
 * definitions for the _columnProfilingHL screen before it is written. Both save paths share the
 * oDataAccessLayer1HL field, open it for WATCHDB, and close it again in their finally blocks.
 * ReplyMessage carries the validation text back from the allocation checks.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Profiling;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.Settings;
using Microsoft.Win32;
using Newtonsoft.Json;
using Application = System.Windows.Application;
using CommonFrontEnd;
using CommonFrontEnd.ViewModel;
using System.Data;
using System.Windows.Threading;
namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
        /// <summary>
        /// Chooses the save path from ProfileNmHL. "DEFAULT" or an empty name means the layout is
        /// stored under a new name entered by the user. "USERDEFAULT" resolves to the stored
        /// user-default profile name. Any other value overwrites the profile of that name.
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection_HighLow()
        {
            // The FileName dialog is modal, so the code below runs only after it closes. An
            // existing instance is reused so that only one prompt window exists; otherwise a new
            // one is created.
            if (ProfileNmHL == "DEFAULT" || ProfileNmHL == string.Empty)
            {
                MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                FileName objFileName = Application.Current.Windows.OfType<FileName>().FirstOrDefault();
                if (objFileName != null)
                {
                    objFileName.Focus();
                    objFileName.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    objFileName.ShowDialog();

                    // An empty name after the dialog closes is treated as a cancel, and nothing is
                    // saved.
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                else
                {
                    objFileName = new FileName();
                    objFileName.ResizeMode = ResizeMode.NoResize;
                    objFileName.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    objFileName.Activate();
                    objFileName.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                // The duplicate check and the insert run only when the dialog has marked the
                // entered name as validated; otherwise the method ends without saving.
                if (FileNameVM.GetInstance.txtProfileNameValidated == true)
                {
                    ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfilingHL);
                    if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        // Names are compared upper-cased and only among entries of this screen, so
                        // "Open" and "OPEN" count as the same profile, while the same name on
                        // another screen does not.
                        if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => x.FieldName.ToUpper() == FileNameVM.GetInstance.txtProfileName.ToUpper() && x.ScreenName == _columnProfilingHL))
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    // The new rows are written by InsertIntoDb_HL before SetColumnProfiling_HL and
                    // ColumnProfilingVM.UpdateColumnProfiles are called, and the selection is then
                    // set from the refreshed profile list.
                    ColumnProfilingVM.GetInstance.UpdateDefaultProfile(FileNameVM.GetInstance.txtProfileName, _columnProfilingHL);
                    InsertIntoDb_HL();
                    SetColumnProfiling_HL();
                    ColumnProfilingVM.UpdateColumnProfiles();
                    string DefaultProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfilingHL);
                    // With no user-default profile for this screen, the first entry of the
                    // created-profile list becomes the selection.
                    if (DefaultProfile.Equals(string.Empty) || DefaultProfile.Equals(null))
                        ColumnProfilingVM.SelectedColProfile = ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    else
                    {
                        ColumnProfilingVM.SelectedColProfile = DefaultProfile;
                    }
                }
            }
            else if (ProfileNmHL == "USERDEFAULT")
            {
                string IsUserDefaultAvailable = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfilingHL);
                // An empty string from the lookup means no user-default profile exists, so there
                // is nothing to overwrite and only a message is shown.
                if (!IsUserDefaultAvailable.Equals(string.Empty))
                    SaveColumnProfileInDB_HL(IsUserDefaultAvailable);
                else
                {
                    MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                }


            }
            else
            {
                SaveColumnProfileInDB_HL(ProfileNmHL);
            }

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal; for
        /// example, O'Neil becomes O''Neil. A null input returns null, which string concatenation
        /// turns into nothing, giving the literal ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Inserts the current grid layout as a new profile named
        /// FileNameVM.GetInstance.txtProfileName. It does not delete rows first, so it relies on
        /// the earlier duplicate check to keep profile names unique.
        /// </summary>
        private void InsertIntoDb_HL()
        {
            DataGrid dg = null;

            dg = Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault().DataGridSplitInstruction;

            ObservableCollection<DataGridColumn> columns = dg.Columns;
            ObservableCollection<ColumnModel> ListColumnCollec = new ObservableCollection<ColumnModel>();
            ObservableCollection<ColumnModel> SortedColumnCollec = new ObservableCollection<ColumnModel>();
            int VisibleCount = dg.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
            // Captures only visible columns. SortMemberPath is the key used to find the column
            // definition, and ActualWidth is truncated to an int, so 120.7 is stored as 120.
            for (int l = 0; l < dg.Columns.Count; l++)
            {
                if (dg.Columns[l].Visibility == Visibility.Visible)
                {
                    ColumnModel ColumnModel = new ColumnModel();
                    ColumnModel.Header = dg.Columns[l].SortMemberPath.ToString();
                    ColumnModel.index = dg.Columns[l].DisplayIndex;
                    ColumnModel.width = (int)dg.Columns[l].ActualWidth;
                    ListColumnCollec.Add(ColumnModel);
                }

            }

            // DisplayIndex reflects any reordering the user has done by dragging, so sorting on it
            // stores the order shown on screen rather than the order in which the columns are
            // declared.
            foreach (ColumnModel Column in ListColumnCollec.OrderBy(x => x.index).ToList())
            {
                SortedColumnCollec.Add(Column);
            }
            ObservableCollection<ColumnProfilingModel> SelectedColumn = new ObservableCollection<ColumnProfilingModel>();
            // Column definitions for this screen come from the shared touchline collection; only
            // the field name, the screen name and DefaultColumns are taken from them, and the
            // width comes from the grid.
            List<TouchlineWindow> ColumnFetchedFromMemory = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == _columnProfilingHL).ToList();
            for (int count = 0; count < SortedColumnCollec.Count; count++)
            {
                for (int count1 = 0; count1 < ColumnFetchedFromMemory.Count; count1++)
                {

                    // A definition matches when its field name contains the grid key in
                    // parentheses (for example, key LTP matches "Last Price(LTP)") or equals the
                    // key exactly. The first match wins because of the break, and a visible column
                    // with no match is left out of the profile.
                    if (ColumnFetchedFromMemory[count1].FieldName.Contains("(" + SortedColumnCollec[count].Header + ")"))
                    {
                        ColumnProfilingModel HighLowColumns = new ColumnProfilingModel();
                        HighLowColumns.ColumnName = ColumnFetchedFromMemory[count1].FieldName;
                        HighLowColumns.DefaultProfile = true;
                        HighLowColumns.ScreenName = ColumnFetchedFromMemory[count1].ScreenName;
                        HighLowColumns.ColPriorityValue = ColumnFetchedFromMemory[count1].DefaultColumns;
                        HighLowColumns.width = SortedColumnCollec[count].width;
                        SelectedColumn.Add(HighLowColumns);
                        break;
                    }
                    else if (ColumnFetchedFromMemory[count1].FieldName == SortedColumnCollec[count].Header)
                    {
                        ColumnProfilingModel HighLowColumns = new ColumnProfilingModel();
                        HighLowColumns.ColumnName = ColumnFetchedFromMemory[count1].FieldName;
                        HighLowColumns.DefaultProfile = true;
                        HighLowColumns.ScreenName = ColumnFetchedFromMemory[count1].ScreenName;
                        HighLowColumns.ColPriorityValue = ColumnFetchedFromMemory[count1].DefaultColumns;
                        HighLowColumns.width = SortedColumnCollec[count].width;
                        SelectedColumn.Add(HighLowColumns);
                        break;
                    }

                }
            }
            try
            {
                // The data-access object is created on first use and kept in the field, so later
                // saves reuse it.
                if (oDataAccessLayer1HL == null)
                    oDataAccessLayer1HL = new CommonFrontEnd.SharedMemories.DataAccessLayer();
                oDataAccessLayer1HL.OpenConnection(enumDatabase.WATCHDB);
                int OutPutValue = 0;
                foreach (var ScreenProfile in SelectedColumn)
                {
                    // Each column becomes one row. MemberID and TraderID are fixed at '-1',
                    // DefProfile is always True on this path, and text values go through
                    // EscapeSqlLiteral before being placed in quotes.
                    string UpdateUserDefinedProfile = "INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width)\r\n                                 VALUES (\r\n                                     '-1','-1','" + EscapeSqlLiteral(ScreenProfile.ScreenName) + "','" + EscapeSqlLiteral(ScreenProfile.ColumnName) + "','" + EscapeSqlLiteral(FileNameVM.GetInstance.txtProfileName) + "','" + ScreenProfile.ColPriorityValue.ToString() + "','" + ScreenProfile.DefaultProfile.ToString() + "','" + ScreenProfile.width.ToString() + "');";
                    OutPutValue = oDataAccessLayer1HL.ExecuteNonQuery(enumDatabase.WATCHDB, UpdateUserDefinedProfile, CommandType.Text, null);
                }
                // OutPutValue holds only the result of the last insert, so the success message
                // depends on that row alone. When no columns matched, no insert runs and no
                // message appears.
                if (OutPutValue > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // Runs on both success and failure. ClearAllPools drops pooled SQLite connections
                // so that none stays open on the database after the save.
                oDataAccessLayer1HL.CloseConnection(enumDatabase.WATCHDB);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Replaces an existing profile: its stored definitions supply each column's DefaultProfile
        /// flag and priority, and the grid supplies the new order and widths. Matching works as in
        /// InsertIntoDb_HL, except that it is against ColumnProfilingVM.FetchedColumnsFromMemory.
        /// </summary>
        private void SaveColumnProfileInDB_HL(string profileName)
        {
            try
            {
                // The matching loop below reads ColumnProfilingVM.FetchedColumnsFromMemory after
                // this call, which is given the profile name and this screen's key.
                ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfilingHL);
                DataGrid dg = null;

                dg = Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault().DataGridSplitInstruction;

                ObservableCollection<DataGridColumn> columns = dg.Columns;
                ObservableCollection<ColumnModel> ListColumnCollec = new ObservableCollection<ColumnModel>();
                ObservableCollection<ColumnModel> SortedColumnCollec = new ObservableCollection<ColumnModel>();
                ObservableCollection<DataGridColumn> ColumnCollec = dg.Columns;
                int VisibleCount = dg.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
                for (int l = 0; l < dg.Columns.Count; l++)
                {
                    if (dg.Columns[l].Visibility == Visibility.Visible)
                    {
                        ColumnModel ColumnModel = new ColumnModel();
                        ColumnModel.Header = dg.Columns[l].SortMemberPath.ToString();
                        ColumnModel.index = dg.Columns[l].DisplayIndex;
                        ColumnModel.width = (int)dg.Columns[l].ActualWidth;
                        ListColumnCollec.Add(ColumnModel);
                    }

                }
                //Loop for Sorting Collection on the basis of Index    
                foreach (ColumnModel Column in ListColumnCollec.OrderBy(x => x.index).ToList())
                {
                    SortedColumnCollec.Add(Column);
                }
                int Countt = 0;
                ObservableCollection<ColumnProfilingModel> SelectedColumn = new ObservableCollection<ColumnProfilingModel>();
                for (int count = 0; count < SortedColumnCollec.Count; count++)
                {
                    for (int count1 = 0; count1 < ColumnProfilingVM.FetchedColumnsFromMemory.Count; count1++)
                    {
                        // Column names from the stored profile are matched either by "(key)"
                        // containment or by equality, and the first hit is taken. Stored columns
                        // that are now hidden in the grid are not written back, so hiding a column
                        // removes it from the profile.
                        if (ColumnProfilingVM.FetchedColumnsFromMemory[count1].ColumnName.Contains("(" + SortedColumnCollec[count].Header + ")"))
                        {
                            ColumnProfilingModel HighLowColumns = new ColumnProfilingModel();
                            HighLowColumns.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[count1].ColumnName;
                            HighLowColumns.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[count1].DefaultProfile;
                            HighLowColumns.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[count1].ScreenName;
                            HighLowColumns.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[count1].ColPriorityValue;
                            HighLowColumns.width = SortedColumnCollec[count].width;
                            SelectedColumn.Add(HighLowColumns);
                            break;
                        }
                        else if (ColumnProfilingVM.FetchedColumnsFromMemory[count1].ColumnName == SortedColumnCollec[count].Header)
                        {
                            ColumnProfilingModel HighLowColumns = new ColumnProfilingModel();
                            HighLowColumns.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[count1].ColumnName;
                            HighLowColumns.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[count1].DefaultProfile;
                            HighLowColumns.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[count1].ScreenName;
                            HighLowColumns.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[count1].ColPriorityValue;
                            HighLowColumns.width = SortedColumnCollec[count].width;
                            SelectedColumn.Add(HighLowColumns);
                            break;
                        }
                    }
                }

                oDataAccessLayer1HL.OpenConnection(enumDatabase.WATCHDB);

                // The old rows are deleted before the inserts so that the profile is replaced
                // rather than extended. The delete filters on the fixed screen name 'Split
                // Instruction View' and on MemberID and TraderID '-1'. If nothing matched, the
                // delete still runs, no rows are written back and no message is shown.
                string deleteQueryHL = "DELETE FROM USER_DEFINED_PROFILE\r\n                WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = 'Split Instruction View' AND ProfileName = '" + EscapeSqlLiteral(profileName) + "';";
                oDataAccessLayer1HL.ExecuteNonQuery(enumDatabase.WATCHDB, deleteQueryHL, CommandType.Text, null);
                int OutPutValue = 0;
                foreach (var ScreenProfile in SelectedColumn)
                {
                    // Unlike InsertIntoDb_HL, DefProfile and ColPriorityVal keep the stored values
                    // instead of being forced to True and the touchline default.
                    string UpdateUserDefinedProfileHL = "INSERT INTO USER_DEFINED_PROFILE (\r\n                                     MemberID,\r\n                                     TraderID,\r\n                                     ScreenName,\r\n                                     ColumnName,\r\n                                     ProfileName,\r\n                                     ColPriorityVal,\r\n                                     DefProfile,\r\n                                     Width\r\n                                 )\r\n                                 VALUES (\r\n                                     '-1','-1','" + EscapeSqlLiteral(ScreenProfile.ScreenName) + "','" + EscapeSqlLiteral(ScreenProfile.ColumnName) + "','" + EscapeSqlLiteral(profileName) + "','" + ScreenProfile.ColPriorityValue.ToString() + "','" + ScreenProfile.DefaultProfile.ToString() + "','" + ScreenProfile.width.ToString() + "');";
                    OutPutValue = oDataAccessLayer1HL.ExecuteNonQuery(enumDatabase.WATCHDB, UpdateUserDefinedProfileHL, CommandType.Text, null);
                }
                if (OutPutValue > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
            }

            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                oDataAccessLayer1HL.CloseConnection(enumDatabase.WATCHDB);
                SQLiteConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Brings up the profile settings window on the same tab whether it is already open or
        /// newly created, and points ColumnProfilingVM at this screen's key. The window is shown
        /// modelessly with the main window as owner.
        /// </summary>
        private void Open_Column_Profile_HighLow()
        {
            var OpenMarketHighLowWindow = Application.Current.Windows.OfType<ProfileSettings>().FirstOrDefault();

            if (OpenMarketHighLowWindow != null)
            {
                OpenMarketHighLowWindow.Owner = Application.Current.MainWindow;
                OpenMarketHighLowWindow.Focus();
                OpenMarketHighLowWindow.MainTabControl.SelectedIndex = 5;
                OpenMarketHighLowWindow.Show();
                ColumnProfilingVM.SelectedWindow = _columnProfilingHL;
            }
            else
            {
                OpenMarketHighLowWindow = new ProfileSettings();
                OpenMarketHighLowWindow.ResizeMode = ResizeMode.NoResize;
                OpenMarketHighLowWindow.Owner = Application.Current.MainWindow;
                OpenMarketHighLowWindow.Activate();
                OpenMarketHighLowWindow.MainTabControl.SelectedIndex = 5;
                OpenMarketHighLowWindow.Show();
                var Content1 = OpenMarketHighLowWindow.ColumnProfiling.Content;
                ColumnProfilingVM.SelectedWindow = _columnProfilingHL;
            }
            // Removing by name before adding keeps a single entry for this window in the shared
            // window dictionary when it is reopened.
            CommonFunctions.RemoveFromWindowsDict(OpenMarketHighLowWindow?.Name);
            CommonFunctions.AddInWindowsDict(OpenMarketHighLowWindow);
        }

        /// <summary>
        /// Returns false only for a fully deleted parent (marked deleted, with its quantity equal
        /// to the deleted quantity) whose in-memory copy is not "MD" and has both assigned and
        /// scheme quantity below 1. For example, quantity "100", deleted 100 and assigned 0 is
        /// refused, while the same parent with assigned 50 is allowed.
        /// </summary>
        public bool ValidateDeleteParent(ParentInstructionModel objparentmodel)
        {
            if (objparentmodel.IsDeleted && Convert.ToInt64(objparentmodel.Quantity) == objparentmodel.DeletedQuantity)
            {
                // A parent that is not in ParentInstructionMemory, or a null memory, passes the
                // check, because there is no in-memory state to test.
                if (MainWindowVM.GetInstance.ParentInstructionMemory != null && MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(objparentmodel.ParentInstructionID))
                {
                    if (MainWindowVM.GetInstance.ParentInstructionMemory[objparentmodel.ParentInstructionID].InstructionStatusNew != "MD" && MainWindowVM.GetInstance.ParentInstructionMemory[objparentmodel.ParentInstructionID].ParentTotalAssignedQuantity < 1 && MainWindowVM.GetInstance.ParentInstructionMemory[objparentmodel.ParentInstructionID].ParentTotalSchemeQuantity1 < 1)
                    {
                        ReplyMessage = "Allocation cannot be done for a fully deleted Parent instruction";
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return true;

            }
            else
                return true;
        }


        /// <summary>
        /// Clears ReplyMessage first so that only the outcome of this click is shown. With no
        /// selection, or when the delete check fails, ReplyMessage explains why and allocation does
        /// not start.
        /// </summary>
        public void AllocationClick()
        {
            ReplyMessage = string.Empty;
            if (SelectedParentInstruction != null)
            {
                if (ValidateDeleteParent(SelectedParentInstruction))
                {
                    // MainWindowVM's Allocation call runs before AllocationVM receives the parent
                    // ID and data. Both of those calls read the selection through GetInstance, the
                    // shared instance.
                    MainWindowVM.GetInstance.Allocation();
                    AllocationVM.GetInstance.AddinDataGrid(GetInstance.SelectedParentInstruction.ParentInstructionID);
                    AllocationVM.GetInstance.PopulateData(GetInstance.SelectedParentInstruction);
                }
              
            }
            else
            {
                ReplyMessage = "Please Select the Parent Instruction to be Allocated.";
            }
        }

        #region  Export



        /// <summary>
        /// Despite the name, this writes CSV text, not an Excel workbook. Nothing is written unless
        /// the user confirms the save dialog.
        /// </summary>
        private void ExportToExcelParentInstruction()
        {     //Create SaveFileDialog object 
            SaveFileDialog saveDialog = new SaveFileDialog();
            
            // Resolves the "User" folder under the working directory. With the working directory
            // C:\App, the combined path is C:\App\User/, GetFullPath gives C:\App\User\, and
            // GetDirectoryName trims that to C:\App\User, which is created if missing.
            saveDialog.InitialDirectory = System.IO.Path.Combine(Path.GetDirectoryName(System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.CurrentDirectory, "User/"))));
            if (!Directory.Exists(saveDialog.InitialDirectory))
                Directory.CreateDirectory(saveDialog.InitialDirectory);

            //Set the default extension            
            saveDialog.DefaultExt = ".csv";

            //Add extension filter
            saveDialog.Filter = "CSV Files (.csv)|*.csv";


            //Launch the SaveFileDialog
            bool? userClickedOK = saveDialog.ShowDialog();

            if (userClickedOK == true)
            {
                SaveParentInstruction(saveDialog.FileName, false);
            }
        }

        /// <summary>
        /// Writes one header line and one line per item of _parentInstructionList to FileName. Log
        /// set to true suppresses the confirmation message.
        /// </summary>
        private void SaveParentInstruction(string FileName, bool Log)
        {
            StreamWriter s = null;
            try
            {
                // Passing false for append overwrites an existing file. Encoding.UTF8 writes a
                // byte order mark at the start of the file.
                s = new StreamWriter(FileName, false, Encoding.UTF8);

                // The header is written as is, not through CsvField, and lists 25 names in the
                // same order as the 25 fields written for each row. Adding or moving a column
                // means changing both lines together.
                s.Write("Status, ParentID, B/S, Scrip ID, Qty, Price, ParentPendingQty, TradedQty, DeletedQty, Scheme, Last Updated, Broker Remarks, Internal Remarks, Scrip Code, Price Cond., Cond. Price , CreatedBy Member , Trade Avg Price , On Behalf Dealer , CreatedBy User , UpdatedBy Member , UpdatedBy User , Fund Manager, ISIN, Value");
                s.Write(s.NewLine);

                foreach (ParentInstructionModel item in _parentInstructionList)
                {
                    // Line breaks inside remarks would split one record across two CSV lines, so
                    // they are replaced with spaces in local copies; the model objects keep their
                    // remarks. Values with commas or quotes are quoted by CsvField.
                    string remarks = item.Remarks.Contains("\r\n") ? item.Remarks.Replace("\r\n", " ") : item.Remarks;

                    string internalRemarks = item.InternalRemarks.Contains("\r\n") ? item.InternalRemarks.Replace("\r\n", " ") : item.InternalRemarks;

                    // The "Scheme" column is filled from item.Account, and the numeric fields are
                    // turned into strings before being quoted where needed.
                    s.Write(CommonFunctions.CsvField(item.InstructionStatus) + "," + CommonFunctions.CsvField(item.ParentInstructionID.ToString()) + "," + CommonFunctions.CsvField(item.BuyOrSell) + "," + CommonFunctions.CsvField(item.ScripID) + "," + CommonFunctions.CsvField(item.Quantity) + "," + CommonFunctions.CsvField(item.Price) + "," + CommonFunctions.CsvField(item.PendingQuantity) + "," + CommonFunctions.CsvField(item.TradedQuantity.ToString()) + "," + CommonFunctions.CsvField(item.DeletedQuantity.ToString()) + "," + CommonFunctions.CsvField(item.Account) + "," + CommonFunctions.CsvField(item.LastUpdated) + "," + CommonFunctions.CsvField(remarks) + "," + CommonFunctions.CsvField(internalRemarks) + "," + CommonFunctions.CsvField(item.ScripCode) + "," + CommonFunctions.CsvField(item.PriceCondition.ToString()) + "," + CommonFunctions.CsvField(item.ConditionPrice) + "," + CommonFunctions.CsvField(item.DisplayCreatedMemberBy) + "," + CommonFunctions.CsvField(item.TradeAvgPrice) + "," + CommonFunctions.CsvField(item.OnBehalfDealer) + "," + CommonFunctions.CsvField(item.DisplayCreatedTraderBy) + "," + CommonFunctions.CsvField(item.DisplayUpdatedMemberBy) + "," + CommonFunctions.CsvField(item.DisplayUpdatedTraderBy) + "," + CommonFunctions.CsvField(item.FundManagerName) + "," + CommonFunctions.CsvField(item.ISIN) + "," + CommonFunctions.CsvField(item.Value));
                    s.Write(s.NewLine);
                }
                if (!Log)
                    MessageBox.Show("All Parent Instruction Detail  Saved in file :" + FileName.ToString(), "Information", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (IOException ex)
            {
                // Only IOException is caught, and the message blames a file held open by another
                // program. Other exceptions propagate to the caller, after the finally block has
                // closed the writer.
                Common.ExceptionUtility.LogError(ex, -1);
                MessageBox.Show("The File is already open in an application. please close it and try again", " Error", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {

                // Flushing and closing in finally releases the file even after a failed write; s
                // stays null if the constructor itself failed.
                if (s != null)
                {
                    s.Flush();
                    s.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// Bindable list of BrokerEmpanelmentModel items; assigning a new list raises a change
        /// notification, but changes made inside the list do not.
        /// </summary>
        public List<BrokerEmpanelmentModel> ViewSuccessCollection
        {
            get
            {
                return _ViewSuccessCollection;
            }
            set
            {
                _ViewSuccessCollection = value;
                NotifyPropertyChanged("ViewSuccessCollection");
            }
        }
    }
}
