/*
 * Covers three jobs for the parent and split instruction window: handing off a batch file,
 * exporting CSV files, and setting the window up. SFTPForParentBatch builds the name of today's
 * execution report from the dealer ID and an INI batch counter. If that file exists, it moves it
 * to the configured output folder, saves the new counter and clears the parent batch header flag
 * in the same INI file. SaveSplitInstruction writes splits to CSV, either from the on-screen list
 * or from the shared split memory, and SaveInstructionLog picks the monthly log path it writes to.
 * Initialize creates the lists and view source the other members use, subscribes to instruction,
 * trade and login events, and sets visibility by role.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;
using System.Windows.Data;
using CommonFrontEnd.Common;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using CommonFrontEnd.Global;
using System.Windows.Controls;
using CommonFrontEnd.View;
using System.IO.Compression;
using CommonFrontEnd.View.OtherTerminal;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Processor.INST;
using System.Net;
using CommonFrontEnd.ViewModel.OtherTerminal;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
        #region SFTP

        /// <summary>
        /// Moves today's execution report out of the dated ExecReports folder into the configured
        /// output folder and advances the stored batch counter. For example, dealer 101 with stored
        /// counter "2" looks for 101_ExecReport_&lt;ddMMyyyy&gt;_3.csv. Any exception is logged and
        /// swallowed, so the caller never learns whether a move happened.
        /// </summary>
        public void SFTPForParentBatch()
        {
            // One timestamp feeds both the folder name and the file name, so both always name the
            // same day.
            DateTime now = DateTime.Now;

            // Each buffer receives one INI value, and 255 is passed alongside it as the buffer
            // length.
            StringBuilder lpReturnedString1 = new StringBuilder(255);
            StringBuilder lpReturnedString8 = new StringBuilder(255);

            StringBuilder lpReturnedString22 = new StringBuilder(255);
            StringBuilder lpReturnedString32 = new StringBuilder(255);
            StringBuilder lpReturnedString18 = new StringBuilder(255);
            var DealerCodeSFTP = UtilityLoginDetails.GETInstance.DealerId.ToString();

            try
            {
                string outputFilePath = INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath;
                // The folder is "ExecReports_" followed by the two-digit day, the two-digit month
                // and the four-digit year, with no separators.
                string dateFolder = string.Format("ExecReports_{0}{1}{2}", now.Date.ToString("dd"), now.Date.ToString("MM"), now.Date.ToString("yyyy"));
                DirectoryInfo directoryFileCreatorPath = new DirectoryInfo(Path.GetFullPath(Path.Combine(outputFilePath, dateFolder)));
                // A missing key yields the empty default, which the next check treats like "0".
                TitleBarHelperClass.GetPrivateProfileString("SFTP Batch Count", "SFTPCount", "", lpReturnedString18, 255, MainWindowVM.INSTINIPath.ToString());
                var batchCount = lpReturnedString18.ToString();
                // Both an empty value and "0" start numbering at 1. Any other value must parse as
                // Int64; non-numeric text throws, and the catch below ends the call with nothing
                // moved.
                if (string.IsNullOrEmpty(batchCount) || batchCount == "0")
                {
                    batchCount = "1";
                }
                else
                {
                    batchCount = (Convert.ToInt64(lpReturnedString18.ToString()) + 1).ToString();
                }
                var fileName = $"{DealerCodeSFTP}_ExecReport_{now.Date.ToString("dd")}{now.Date.ToString("MM")}{now.Date.ToString("yyyy")}_{batchCount}.csv";
                // The name is joined with a backslash onto the full folder path that DirectoryInfo
                // holds.
                string FullFilePath = directoryFileCreatorPath + @"\" + fileName;


                var todayDate = UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("dd-MM-yyy");
                string serverURL = string.Empty;
                string serverIP = string.Empty;
                string UserName = string.Empty;


                // The server address, port and user name are read from the same INI file as the
                // counter.
                TitleBarHelperClass.GetPrivateProfileString("INST File Settings", "IPAddress", "", lpReturnedString1, 255, MainWindowVM.INSTINIPath.ToString());
                serverIP = lpReturnedString1.ToString();
                serverURL = lpReturnedString1.ToString();
                TitleBarHelperClass.GetPrivateProfileString("Port", "Port", "", lpReturnedString8, 255, MainWindowVM.INSTINIPath.ToString());
                var PortValue = lpReturnedString8.ToString();

                TitleBarHelperClass.GetPrivateProfileString("Username", "Username", "", lpReturnedString32, 255, MainWindowVM.INSTINIPath.ToString());
                var Username = lpReturnedString32.ToString();
                var Password = "<sftp-password>";

                // Everything below runs only when the report for the next batch number already
                // exists; otherwise the call does nothing.
                if (File.Exists(FullFilePath))
                {
                    TitleBarHelperClass.GetPrivateProfileString("Output File Path", "Output File Path", "", lpReturnedString22, 255, MainWindowVM.INSTINIPath.ToString());
                    outputFilePath = lpReturnedString22.ToString();
                    outputFilePath = INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath;

                    string OutputFilePath = outputFilePath;

                    // The destination folder is created if needed, so File.Move has a directory to
                    // move into.
                    if (!Directory.Exists(OutputFilePath.ToString()))
                    {
                        Directory.CreateDirectory(OutputFilePath.ToString());
                    }

                    TitleBarHelperClass.GetPrivateProfileString("SFTP Batch Count", "SFTPCount", "", lpReturnedString18, 255, MainWindowVM.INSTINIPath.ToString());
                    var batchCountForFile = lpReturnedString18.ToString();

                    string todayFilePath = Path.Combine(directoryFileCreatorPath.ToString(), fileName);
                    string fileToLocalPath = Path.Combine(OutputFilePath.ToString(), fileName);
                    // The move is skipped when the destination already holds a file of that name.
                    // In that case the counter and header flag stay as they were, so the next call
                    // looks for the same batch number again.
                    if (File.Exists(todayFilePath))
                    {
                        if (!File.Exists(fileToLocalPath))
                        {
                            File.Move(todayFilePath, fileToLocalPath);

                            // The counter saved is the number in fileName, which is stored + 1,
                            // or 1 when none or "0" was stored. For example, stored "3" gives
                            // _4.csv here and saves 4, so the next call looks for _5.
                            batchCountForFile = batchCount;
                            MainWindowVM.parserINST.AddSetting("SFTP Batch Count", "SFTPCount", batchCountForFile);
                            MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                            // The header flag is cleared both in memory and in the INI file.
                            // Initialize reads the INI key back, so the cleared state survives a
                            // restart.
                            IsParentBatchHeaderWritten = false;
                            MainWindowVM.parserINST.AddSetting("Parent Batch Header", "IsParentBatchHeaderWritten", "false");
                            MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Errors such as a malformed counter or a failed move are only logged here.
                ExceptionUtility.LogError(ex);
            }
            finally
            {
            }
        }

        public void SFTPCommandClick()
        {
        }
        #endregion


        /// <summary>
        /// Maps status text to a code by substring match: 1 for "Partially Executed", 2 for "Fully
        /// Executed", otherwise 0. The partial check comes first, so text containing both phrases
        /// yields 1. A null status throws.
        /// </summary>
        public int StatusValue(string InstructionStatus)
        {
            if (InstructionStatus.Contains("Partially Executed"))
            {
                return 1;
            }
            else if (InstructionStatus.Contains("Fully Executed"))
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Scans TraderMemory and returns the SebiRegNo of the first trader, in enumeration order,
        /// whose UserMemberId equals MemberID. It returns an empty string when none matches.
        /// </summary>
        public string GetSebiNumber(int MemberID)
        {
            string sebiregno = string.Empty;
            foreach (var item in MainWindowVM.GetInstance.TraderMemory)
            {
                if (MemberID == item.Value.UserMemberId)
                {
                    sebiregno = item.Value.SebiRegNo;

                    break;
                }
            }
            return sebiregno;
        }
        /// <summary>
        /// Lets the user choose a CSV path, then exports the on-screen split list to it; cancelling
        /// the dialog writes nothing.
        /// </summary>
        private void ExportToExcelSplitInstruction()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            // The trailing slash makes GetDirectoryName return the User folder itself. For
            // example, "<current>\User/" gives "<current>\User", which is created if it is
            // missing.
            sfd.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));
            if (!Directory.Exists(sfd.InitialDirectory)) Directory.CreateDirectory(sfd.InitialDirectory);
            sfd.DefaultExt = ".csv";
            sfd.Filter = "CSV Files (.csv)|*.csv";
            bool? result = sfd.ShowDialog();
            if (result == true)
            {
                // Log is false, so the displayed SplitInstructionList is written with quoted
                // fields and a confirmation is shown.
                SaveSplitInstruction(sfd.FileName, false);
            }
            else
            { }
        }

        /// <summary>
        /// Overwrites FileName with a UTF-8 header row plus one row per split. With Log false it
        /// writes SplitInstructionList, quoting fields through CsvField, and shows a message. With
        /// Log true it writes every entry in SplitInstructionMemory with plain concatenation and
        /// shows no message.
        /// </summary>
        private void SaveSplitInstruction(string FileName, bool Log)
        {
            System.IO.StreamWriter file = null;
            try
            {
                file = new System.IO.StreamWriter(FileName, false, Encoding.UTF8);
                // This column order must match the field order in both WriteLine calls below;
                // adding a column means editing all three.
                file.Write("Broker-Name, Trader-Name, B/S, Execute Exchange,Scrip ID, Price , Qty, Traded Qty, Action, Status, Deleted Qty, Scheme, Price Condition, MemberID, Trader ID, Last Updated, SplitInst ID, ParentID, Start Time, End Time, Duration, Interval, Volume, Broker Remarks, Split Internal Remarks, Inst. Type, Retention, Disc. Qty (%), Scrip Code, Trade Avg Price, CreatedBy Member, CreatedBy User, UpdatedBy Member,UpdatedBy User,On Behalf Dealer,First Trade Time,Last Trade Time,ISIN,RejectionReason,Value,Delta Mkt Vol-ZALVITRO,Delta Mkt Vol-NSE,Mkt Vol-ZALVITRO,Mkt Vol-NSE,Balance Quantity,Modified Price,Modified Qty");
                file.Write(file.NewLine);

                if (!Log)
                {
                    foreach (var Minst in SplitInstructionList)
                    {
                        // Only the CRLF pair in the two remark fields becomes a space, in local
                        // copies, so each split stays on one CSV line; the model objects keep their
                        // remarks. Values with commas or quotes are quoted by CsvField.
                        string instruction = Minst.Instruction.Contains("\r\n") ? Minst.Instruction.Replace("\r\n", " ") : Minst.Instruction;
                        string internalRemarksForSplit = Minst.InternalRemarksForSplit.Contains("\r\n") ? Minst.InternalRemarksForSplit.Replace("\r\n", " ") : Minst.InternalRemarksForSplit;

                        file.WriteLine(CommonFunctions.CsvField(Minst.MemberName) + "," + CommonFunctions.CsvField(Minst.TraderName) + "," + CommonFunctions.CsvField(Minst.BuyOrSell) + "," + CommonFunctions.CsvField(Minst.ExecuteExchange) + "," + CommonFunctions.CsvField(Minst.ScripID) + "," + CommonFunctions.CsvField(Minst.ConditionPrice) + "," + CommonFunctions.CsvField(Minst.SplitQuantity) + "," + CommonFunctions.CsvField(Minst.SplitTradedQuantity.ToString()) + "," + CommonFunctions.CsvField(Minst.RequestType) + "," + CommonFunctions.CsvField(Minst.NewInstructionStatusDescription) + "," + CommonFunctions.CsvField(Minst.SplitDeletedQuantity.ToString()) + "," + CommonFunctions.CsvField(Minst.Scheme) + "," + CommonFunctions.CsvField(Minst.PriceCondition.ToString()) + "," + CommonFunctions.CsvField(Minst.MemberID.ToString()) + "," + CommonFunctions.CsvField(Minst.TraderID.ToString()) + "," + CommonFunctions.CsvField(Minst.LastUpdated) + "," + CommonFunctions.CsvField(Minst.SplitInstructionID.ToString()) + "," + CommonFunctions.CsvField(Minst.ParentInstructionID.ToString()) + "," + CommonFunctions.CsvField(Minst.StartTime) + "," + CommonFunctions.CsvField(Minst.EndTime) + "," + CommonFunctions.CsvField(Minst.Duration) + "," + CommonFunctions.CsvField(Minst.Interval) + "," + CommonFunctions.CsvField(Minst.MaxVolume) + "," + CommonFunctions.CsvField(instruction) + "," + CommonFunctions.CsvField(internalRemarksForSplit) + "," + CommonFunctions.CsvField(Minst.InstructionType.ToString()) + "," + CommonFunctions.CsvField(Minst.Retention.ToString()) + "," + CommonFunctions.CsvField(Minst.DisclosedQuantity) + "," + CommonFunctions.CsvField(Minst.ScripCode) + "," + CommonFunctions.CsvField(Minst.AvgPriceInString) + "," + CommonFunctions.CsvField(Minst.DisplayCreatedMemberBy) + "," + CommonFunctions.CsvField(Minst.DisplayCreatedTraderBy) + "," + CommonFunctions.CsvField(Minst.DisplayUpdatedMemberBy) + "," + CommonFunctions.CsvField(Minst.DisplayUpdatedTraderBy) + "," + CommonFunctions.CsvField(Minst.OnBehalfDealer) + "," + CommonFunctions.CsvField(Minst.FirstTradeTime) + "," + CommonFunctions.CsvField(Minst.LastTradeTime) + "," + CommonFunctions.CsvField(Minst.ISIN.ToString()) + "," + CommonFunctions.CsvField(Minst.RejectionReason) + "," + CommonFunctions.CsvField(Minst.Value) + "," + CommonFunctions.CsvField(Minst.DeltaMktVolZALVITRO.ToString()) + "," + CommonFunctions.CsvField(Minst.DeltaMktVolNSE.ToString()) + "," + CommonFunctions.CsvField(Minst.MktVolZALVITRO_First.ToString()) + "," + CommonFunctions.CsvField(Minst.MktVolNSE_First.ToString()) + "," + CommonFunctions.CsvField(Minst.BalanceQuantitySplit) + "," + CommonFunctions.CsvField(Minst.ModifiedConditionPrice) + "," + CommonFunctions.CsvField(Minst.ModifiedSplitQuantity));
                    }

                    // Shown only on the export path; SaveInstructionLog passes Log true and gets
                    // no dialog.
                    MessageBox.Show("All Split Instruction Detail  Saved in file :" + FileName.ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {

                    // The log copy covers the whole shared split memory, not just the rows
                    // currently shown in the grid.
                    foreach (var item in MainWindowVM.GetInstance.SplitInstructionMemory)
                    {
                        // Fields go into the line as their raw text; only the on-screen export
                        // routes them through CsvField.
                        file.WriteLine(item.Value.MemberName + "," + item.Value.TraderName + "," + item.Value.BuyOrSell + "," + item.Value.ExecuteExchange + "," + item.Value.ScripID + "," + item.Value.ConditionPrice + "," + item.Value.SplitQuantity + "," + item.Value.SplitTradedQuantity.ToString() + "," + item.Value.RequestType + "," + item.Value.NewInstructionStatusDescription + "," + item.Value.SplitDeletedQuantity.ToString() + "," + item.Value.Scheme + "," + item.Value.PriceCondition.ToString() + "," + item.Value.MemberID.ToString() + "," + item.Value.TraderID.ToString() + "," + item.Value.LastUpdated + "," + item.Value.SplitInstructionID.ToString() + "," + item.Value.ParentInstructionID.ToString() + "," + item.Value.StartTime + "," + item.Value.EndTime + "," + item.Value.Duration + "," + item.Value.Interval + "," + item.Value.MaxVolume + "," + item.Value.Instruction + "," + item.Value.InternalRemarksForSplit + "," + item.Value.InstructionType.ToString() + "," + item.Value.Retention.ToString() + "," + item.Value.DisclosedQuantity + "," + item.Value.ScripCode + "," + item.Value.AvgPriceInString + "," + item.Value.DisplayCreatedMemberBy + "," + item.Value.DisplayCreatedTraderBy + "," + item.Value.DisplayUpdatedMemberBy + "," + item.Value.DisplayUpdatedTraderBy + "," + item.Value.OnBehalfDealer + "," + item.Value.FirstTradeTime + "," + item.Value.LastTradeTime + "," + item.Value.ISIN.ToString() + "," + item.Value.RejectionReason + "," + item.Value.Value + "," + item.Value.DeltaMktVolZALVITRO.ToString() + "," + item.Value.DeltaMktVolNSE.ToString() + "," + item.Value.MktVolZALVITRO_First.ToString() + "," + item.Value.MktVolNSE_First.ToString() + "," + item.Value.BalanceQuantitySplit + "," + item.Value.ModifiedConditionPrice + "," + item.Value.ModifiedSplitQuantity);
                    }

                }
            }
            catch (System.IO.IOException e)
            {
                // Only IOException is handled here, with a message that assumes the file is locked
                // by another program. Other exceptions reach the caller: SaveInstructionLog
                // catches them, but ExportToExcelSplitInstruction does not.
                ExceptionUtility.LogError(e);
                MessageBox.Show("The File is already open in an application. please close it and try again", " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // The writer is null only when its constructor threw; otherwise it is flushed and
                // closed even after a failure.
                if (file != null)
                {
                    file.Flush();
                    file.Close();
                }
            }
        }

        /// <summary>
        /// Writes the split or parent instruction log to
        /// InstInstructionDetails/Month&lt;MM&gt;/&lt;type&gt;_&lt;InstId&gt;_&lt;DealerId&gt;_&lt;dd-MM-yy&gt;.csv,
        /// with the month taken from CommonFunctions.GetDate. For example, InstId 42, dealer 7 and
        /// type "SplitInst" give SplitInst_00042_7_&lt;dd-MM-yy&gt;.csv, because InstId is padded
        /// to five digits.
        /// </summary>
        public void SaveInstructionLog(string InstructionType)
        {
            DirectoryInfo RootPath = null;
            string FileName = string.Empty;
            string RootPath1 = string.Empty;
            var Month = "Month";
            string PreviousMonth = Month + CommonFunctions.GetDate().Date.ToString("MM");
            string fileFormat = string.Format(InstructionType + "_{0}_{1}_{2}" + ".csv", UtilityLoginDetails.GETInstance.InstId.ToString().PadLeft(5, '0'), UtilityLoginDetails.GETInstance.DealerId.ToString(), CommonFunctions.GetDate().ToString("dd-MM-yy"));

            try
            {
                // DirectoryInfo is used here only to hold the full path string; its parent folder
                // is created if it is missing.
                RootPath = new DirectoryInfo(Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, @"InstInstructionDetails/" + PreviousMonth + @"/" + fileFormat)));
                String parent = Path.GetDirectoryName(RootPath.ToString());
                if (!Directory.Exists(parent))
                {
                    Directory.CreateDirectory(parent);
                }

                RootPath1 = RootPath.ToString();
                // Any earlier log for the same type and day is deleted, so each call rewrites the
                // file in full.
                if (File.Exists(RootPath1))
                {
                    File.Delete(RootPath1);
                }
                // Only "SplitInst" and "ParentInst" are written. Any other type still creates the
                // folder and deletes a matching file, but writes nothing.
                if (InstructionType == "SplitInst")
                    SaveSplitInstruction(RootPath1, true);
                else if (InstructionType == "ParentInst")
                    SaveParentInstruction(RootPath1, true);
            }
            catch (Exception ex)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// When FillInfoTradesViewFlag is set, opens the other-terminal position screen filtered to
        /// the selected split's ID and focuses its text box. Errors are logged only.
        /// </summary>
        private void DataGrid_DoubleClick()
        {
            try
            {
                if (SharedMemories.MemoryManager.FillInfoTradesViewFlag)
                {


                    MainWindowVM.GetInstance.OpenOtherTerminalPositionScreen();
                    // Both OT and ZALVITRO are set true on the position screen's view model before
                    // the filter is applied.
                    OtherTerminalPositionVM.GetInstance.OT = true;
                    OtherTerminalPositionVM.GetInstance.ZALVITRO = true;

                    if (SelectedSplitInstruction != null)
                    {
                        // The filter is set only when a split is selected; otherwise the screen
                        // opens with its existing filter.
                        OtherTerminalPositionVM.GetInstance.SplitIDFilterTxt = SelectedSplitInstruction.SplitInstructionID.ToString();
                    }

                    var OAVW = Application.Current.Windows.OfType<OtherTerminalPosition>().FirstOrDefault();
                    if (OAVW != null)
                    {
                        OAVW.textBox_Copy2.Focus();
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Hides the window rather than closing it, so Initialize can later find the same instance
        /// in Application.Current.Windows and reuse it.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            institutionParentSplitInstructionView = System.Windows.Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault();
            // The window's location is saved before it is hidden.
            CommonFunctions.SetWindowsLocation(institutionParentSplitInstructionView);
            if (institutionParentSplitInstructionView.Owner != null)
            {
                // The owner is re-enabled and activated so input goes back to it once this window
                // is hidden.
                institutionParentSplitInstructionView.Owner.IsEnabled = true;
                institutionParentSplitInstructionView.Owner.Focus();
                institutionParentSplitInstructionView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(institutionParentSplitInstructionView?.Name);
            institutionParentSplitInstructionView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        /// <summary>
        /// Sets up the window in a fixed order. It finds or creates the view and sets visibility by
        /// role, then creates fresh collections and subscribes to events. Next it loads parents,
        /// sets the title and columns, restores the header flag, and binds the grid through the
        /// filtered view. Each call subscribes the handlers again.
        /// </summary>
        private void Initialize()
        {
            mWindow = Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault();
            LoadStatusFilter();
            if (mWindow == null)
            {
                mWindow = new InstitutionParentSplitInstructionView();
            }
            ChatButtonVisiblity = MainWindowVM.OpenChatWindowvisiblity;
            // Admins on a logged-in institution terminal get the split, parent, split-in-parent,
            // SFTP and clone buttons collapsed; everyone else gets the first four visible.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal && UtilityLoginDetails.GETInstance.IsLoggedIN && UtilityLoginDetails.GETInstance.Role?.ToLower() == Enumerations.Role.InstAdmin.ToString().ToLower())
            {
                ButtonSplitInstructionVisibility = "Collapsed";
                ButtonParentInstructionVisibility = "Collapsed";
                ButtonSplitInParentInstructionVisibility = "Collapsed";
                ButtonSFTPInParentInstructionVisibility = "Collapsed";
                ButtonCloneVisibility = "Collapsed";
            }
            else
            {
                ButtonSplitInParentInstructionVisibility = "Visible";
                ButtonSplitInstructionVisibility = "Visible";
                ButtonParentInstructionVisibility = "Visible";
                ButtonSFTPInParentInstructionVisibility = "Visible";
                ButtonCloneVisibility = "Collapsed";
            }
            // These role checks run after the admin check and override it. For example, an admin
            // whose NewRole is "Fund Manager" ends with SFTP and Clone visible and both split
            // buttons collapsed. A non-admin Chief Dealer keeps the four buttons visible and also
            // gets Clone.
            if (UtilityLoginDetails.GETInstance.NewRole == "Fund Manager")
            {
                ButtonSplitInParentInstructionVisibility = "Collapsed";
                ButtonSplitInstructionVisibility = "Collapsed";
                ButtonSFTPInParentInstructionVisibility = "Visible";
                ButtonCloneVisibility = "Visible";
            }
            else if (UtilityLoginDetails.GETInstance.NewRole == Common.ConstantMessages.ChiefDealer)
            {
                ButtonCloneVisibility = "Visible";
            }
            // The dealer, scrip, parent ID, buy/sell and account filters are shown only for
            // InstAdmin, Fund Manager, Chief Dealer and Dealer; every other role gets them
            // collapsed.
            if (UtilityLoginDetails.GETInstance.Role?.ToLower() == Enumerations.Role.InstAdmin.ToString().ToLower() || UtilityLoginDetails.GETInstance.NewRole == "Fund Manager" || UtilityLoginDetails.GETInstance.NewRole == Common.ConstantMessages.ChiefDealer || UtilityLoginDetails.GETInstance.NewRole == "Dealer")
            {
                DealerNameVisibility = "Visible";
                ScripIDVisibility = "Visible";
                ParentIDVisibility = "Visible";
                BuySellVisibility = "Visible";
                AccountVisibility = "Visible";
            }
            else
            {
                DealerNameVisibility = "Collapsed";
                ParentIDVisibility = "Collapsed";
                ScripIDVisibility = "Collapsed";
                BuySellVisibility = "Collapsed";
                AccountVisibility = "Collapsed";
            }

            institutionParentSplitInstructionView = System.Windows.Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault();
            // New empty collections replace any earlier ones, so earlier contents are dropped. The
            // parent list is filled just below and bound to the grid further down.
            ParentInstructionList = new ObservableCollection<ParentInstructionModel>();
            SplitInstructionList = new ObservableCollection<MainInstructionModel>();
            SplitListForFileWriteSFTP = new ObservableCollection<int>();
            MemberListForFileWriteSFTP = new ObservableCollection<int>();
            // These handlers keep the lists current as instructions are accepted, rejected or
            // traded, quantities are deleted, and traders log on or off.
            InstitutionInstructionListAcknowledgeViewModel.OnAcceptRejectInstruction += OnReceivingInstructionResponse;
            InstitutionInstructionListViewModel.OnTradeReceive += UpdateParentAndSplitInstructionTradedQuantityRecevingTrades;
            InstitutionInstructionListAcknowledgeViewModel.OnDeleteQuantity += OnReceivingDeletedQuantityResponse;
            OnMemberTraderLogOnLogOff += UpdateSplitInstructionList;

            LoadParentInstructionList();

            if (institutionParentSplitInstructionView != null)
            {
                // Key events for each grid are wired to a pair of buttons; this is skipped when
                // the view is not open yet.
                CommonFunctions.SubscribeDatagridKeyEvents(institutionParentSplitInstructionView.DataGridParentInstruction, institutionParentSplitInstructionView.ButtonRecall, institutionParentSplitInstructionView.ButtonQuickSplit);
                CommonFunctions.SubscribeDatagridKeyEvents(institutionParentSplitInstructionView.DataGridSplitInstruction, institutionParentSplitInstructionView.ButtonDeleteParent, institutionParentSplitInstructionView.ButtonSplitBulk);
            }

            if (SelectedParentInstruction != null)
            {
                // For example, 12 parents with parent 345 selected give "Parent - Split
                // Instructions - Count: 12 -  Selected Parent Id: 345".
                Title = "Parent - Split Instructions - Count: " + ParentInstructionList.Count.ToString() + " -  Selected Parent Id: " + SelectedParentInstruction.ParentInstructionID.ToString();
            }
            else
            {
                Title = "Parent - Split Instructions - Count: " + ParentInstructionList.Count.ToString();
            }

            SetColumnProfiling();
            SetColumnProfiling_HL();
            // Column layouts are applied now and again each time these events are raised.
            LoadColumnProfiling += SetColumnProfiling;
            LoadColumnProfilingHL += SetColumnProfiling_HL;
            SetAccessRights();

            StringBuilder lpReturnedString1 = new StringBuilder(255);
            // The flag is false only for the exact text "false" or a missing key. Any other
            // non-empty value, including "False", makes it true.
            TitleBarHelperClass.GetPrivateProfileString("Parent Batch Header", "IsParentBatchHeaderWritten", "", lpReturnedString1, 255, MainWindowVM.INSTINIPath.ToString());
            string headerWrittenValue = lpReturnedString1.ToString();
            if (!string.IsNullOrEmpty(headerWrittenValue))
            {
                if (headerWrittenValue == "false")
                {
                    IsParentBatchHeaderWritten = false;

                }
                else
                {
                    IsParentBatchHeaderWritten = true;
                }
            }
            else
            {
                IsParentBatchHeaderWritten = false;
            }

            if (mWindow != null)
            {
                // The grid is bound to the view rather than the collection, so ViewSource_Filter
                // is applied to every parent row.
                viewSource = (CollectionViewSource)mWindow.FindResource("MyItemsViewSource");
                this.viewSource.Filter += ViewSource_Filter;
                this.viewSource.Source = ParentInstructionList;
                mWindow.DataGridParentInstruction.ItemsSource = this.viewSource.View;
            }
            UpdateValues();

            // These strings are the initial text of the search boxes.
            MemberAccountName = " Search Scheme";
            MemberScripId = "Search Scrip ";
            MemberDealerName = "Search Dealer Name";
            MemberBuysell = "B/S";
            RefreshLTPForZALVITROFirst();
            ActionRefresh += Refresh_LTP_MktVol;
        }

        /// <summary>
        /// Accepts every parent row. If the cast fails, the exception is swallowed and Accepted
        /// keeps the default of true that FilterEventArgs starts with.
        /// </summary>
        private void ViewSource_Filter(object sender, FilterEventArgs e)
        {
            try
            {
                ParentInstructionModel item = (ParentInstructionModel)e.Item;
                e.Accepted = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets ButtonModifyValue to true only when the FullyExecuted right is checked; when it is
        /// unchecked, the value set earlier is left as it was.
        /// </summary>
        public void SetAccessRights()
        {
            if (InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory[Convert.ToInt32(Enumerations.AccessRights.FullyExecuted)].LstInstRightIsChecked)
            {
                ButtonModifyValue = InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory[Convert.ToInt32(Enumerations.AccessRights.FullyExecuted)].LstInstRightIsChecked;
            }
        }

        /// <summary>
        /// Copies a trader's log-on status onto every split whose key matches. The key is built as
        /// "MemberID_TraderID", so member 15 with trader 3 matches "15_3". Both IsInstructionActive
        /// and TraderLoginStatus take the same value.
        /// </summary>
        private void UpdateSplitInstructionList(MemberTraderLoginStatus objMemberTraderLoginStatus)
        {
            if (SplitInstructionList != null && SplitInstructionList.Any())
            {
                foreach (var item in SplitInstructionList)
                {
                    var KeyCheck = item.MemberID.ToString() + "_" + item.TraderID.ToString();
                    if (objMemberTraderLoginStatus.MemberTrader == KeyCheck)
                    {
                        item.IsInstructionActive = objMemberTraderLoginStatus.LogOnStatus;
                        item.TraderLoginStatus = objMemberTraderLoginStatus.LogOnStatus;
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds ParentInstructionList from ParentInstructionMemory, recomputing each parent's
        /// Value and BalanceQuantity on the way. It does nothing until Initialize has created the
        /// list.
        /// </summary>
        public void LoadParentInstructionList()
        {
            if (ParentInstructionList != null && MainWindowVM.GetInstance != null && MainWindowVM.GetInstance.ParentInstructionMemory != null)
            {
                ParentInstructionList.Clear();
                foreach (var item in MainWindowVM.GetInstance.ParentInstructionMemory)
                {
                    ParentInstructionModel targetParentInstruction = null;
                    MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(item.Key, out targetParentInstruction);
                    if (targetParentInstruction != null)
                    {
                        targetParentInstruction.Value = CommonFunctions.GetValueInWords(Convert.ToInt64(targetParentInstruction.Quantity), Convert.ToDecimal(targetParentInstruction.ConditionPrice));
                        // Balance equals quantity minus pending, traded and deleted. For example,
                        // 1000 − 300 − 500 − 100 gives "100". Any quantity text that cannot be
                        // converted throws.
                        targetParentInstruction.BalanceQuantity = Convert.ToString(Convert.ToDecimal(targetParentInstruction.Quantity) - Convert.ToDecimal(targetParentInstruction.PendingQuantity) - Convert.ToDecimal(targetParentInstruction.TradedQuantity) - Convert.ToDecimal(targetParentInstruction.DeletedQuantity));
                        ParentInstructionList.Add(targetParentInstruction);
                        // The count is updated after every add and ends equal to the number of
                        // parents loaded.
                        InstitutionInstructionCount = ParentInstructionList.Count;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes a parent's row from ParentInstructionMemory, then copies its quantities into
        /// the parent and split instruction windows when they are open on that parent. The parent
        /// must already be in ParentInstructionList, because IndexOf returns -1 otherwise and the
        /// indexed assignment throws.
        /// </summary>
        public void UpdateParentWindowFromParentUpdate(int parentInstructionID)
        {
            var index = ParentInstructionList.IndexOf(ParentInstructionList.FirstOrDefault(x => x.ParentInstructionID == parentInstructionID));
            ParentInstructionModel targetParentInstruction = null;
            MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(parentInstructionID, out targetParentInstruction);
            if (targetParentInstruction != null)
            {
                // Assigning the slot replaces the row, so the grid shows the updated parent.
                ParentInstructionList[index] = targetParentInstruction;
                GetInstance.UpdateValues();
                var ParentInstructionWindow = System.Windows.Application.Current.Windows.OfType<InstitutionParentInstructionView>().FirstOrDefault();
                if (ParentInstructionWindow != null)
                {
                    if (InstitutionParentInstructionViewModel.GetInstance.SelectedParentInstructionId == parentInstructionID)
                    {
                        // The parent window shows the parent's pending quantity as its
                        // SplitQuantity.
                        InstitutionParentInstructionViewModel.GetInstance.SplitQuantity = targetParentInstruction.PendingQuantity;

                    }
                }
                var SplitInstructionWindow = System.Windows.Application.Current.Windows.OfType<InstitutionSplitInstructionView>().FirstOrDefault();
                if (SplitInstructionWindow != null)
                {
                    if (Convert.ToInt32(InstitutionSplitInstructionViewModel.GetInstance.SelectedParentInstructionId) == targetParentInstruction.ParentInstructionID)
                    {
                        InstitutionSplitInstructionViewModel.GetInstance.ParentQuantity = targetParentInstruction.Quantity;
                        InstitutionSplitInstructionViewModel.GetInstance.ParentPendingQuantity = targetParentInstruction.PendingQuantity;

                    }
                }
            }
        }

        /// <summary>
        /// Changes a parent's PendingQuantity for a split action: "BLOCK" subtracts ActionQuantity
        /// and "RELEASE" adds it. For example, 500 pending with a BLOCK of 200 gives "300". Any
        /// other action leaves the quantity unchanged, but the row is still reassigned.
        /// </summary>
        public void UpdateParentQtyFromSplitAction(int ParentInstructionID, string ActiononParent, string ActionQuantity)
        {
            var index = ParentInstructionList.IndexOf(ParentInstructionList.FirstOrDefault(x => x.ParentInstructionID == ParentInstructionID));
            ParentInstructionModel targetParentInstruction = null;
            MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(ParentInstructionID, out targetParentInstruction);
            if (targetParentInstruction != null)
            {
                if (ActiononParent == "BLOCK")
                {
                    targetParentInstruction.PendingQuantity = (Convert.ToInt64(targetParentInstruction.PendingQuantity) - Convert.ToInt64(ActionQuantity)).ToString();
                }
                else if (ActiononParent == "RELEASE")
                {
                    targetParentInstruction.PendingQuantity = (Convert.ToInt64(targetParentInstruction.PendingQuantity) + Convert.ToInt64(ActionQuantity)).ToString();
                }
                // As in UpdateParentWindowFromParentUpdate, the parent must be in the list, or an
                // index of -1 makes this assignment throw.
                ParentInstructionList[index] = targetParentInstruction;
            }
        }
    }
}
