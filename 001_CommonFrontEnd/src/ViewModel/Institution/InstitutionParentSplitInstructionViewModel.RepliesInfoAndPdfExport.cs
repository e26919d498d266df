/*
 * Keeps the parent and split instruction grids in step with server replies, opens the Parent Info
 * and Split Info windows, totals instruction values and writes either grid to a PDF file. Reply
 * handlers look up the latest model in MainWindowVM's SplitInstructionMemory or
 * ParentInstructionMemory dictionaries and write it back into ParentInstructionList or
 * SplitInstructionList at the matching index. Those dictionaries are the shared state that the
 * grids, the totals and the split export all read. The info methods check the selection, set
 * static flags on MainWindowVM, send a personal download request through
 * INSTAuthenticationProcessor and then show the matching window. Export_Parent_Split_PDF builds a
 * dated file path, loads the column profile, flattens each row into one list of cell strings with
 * per-column widths and passes everything to ExportToPDf.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View.Institution;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
        #region Section Parent Instruction
        /// <summary>
        /// Responsible to refresh the split instruction in the list on receiving its response
        /// </summary>
        /// <param name="splitInstructionDetails">Split Instruction Details</param>
        public void OnReceivingInstructionResponse(MainInstructionModel splitInstructionDetails)
        {
            // A null reply is ignored and nothing is refreshed.
            if (splitInstructionDetails != null)
            {
                // Only instructions already shown in the grid are refreshed; a reply for an ID
                // that is not in SplitInstructionList is not added here. The null check on the
                // list comes first so that Any is never called on null.
                if (SplitInstructionList != null &&
                    SplitInstructionList.Any(x => x.SplitInstructionID == splitInstructionDetails.SplitInstructionID))
                {
                    // IndexOf on the first match gives the slot to overwrite; the Any check above
                    // guarantees a match exists, so the index is not -1.
                    int indexNo = SplitInstructionList.IndexOf(SplitInstructionList.FirstOrDefault(x => x.SplitInstructionID == splitInstructionDetails.SplitInstructionID));

                    MainInstructionModel splitInstructionModel = null;
                    // The incoming reply object is not written to the grid; the stored copy from
                    // SplitInstructionMemory is. If the ID is missing from memory, TryGetValue
                    // leaves the model null and the grid row is kept as it was.
                    MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(splitInstructionDetails.SplitInstructionID, out splitInstructionModel);
                    if (splitInstructionModel != null)
                    {
                        // Assigning by index replaces the element rather than editing it in place,
                        // so the grid row becomes the memory's object.
                        SplitInstructionList[indexNo] = splitInstructionModel;
                    }
                }
            }
        }

        /// <summary>
        /// Update Traded quantity in Split instruction
        /// </summary>
        /// <param name="tradedQuantity"> Trade Quantity to Update</param>
        /// <param name="splitInstructionID">Split Instruction ID</param>
        public void UpdateParentAndSplitInstructionTradedQuantityRecevingTrades(long tradedQuantity,
            int splitInstructionID)
        {
            // SplitInstructionList is dereferenced here without a null check, so it must exist
            // before trades arrive. When no row matches, FirstOrDefault gives null and IndexOf
            // gives -1, which the index guard further down handles.
            int splitInstructionIndex = SplitInstructionList.IndexOf(SplitInstructionList.FirstOrDefault(x => x.SplitInstructionID == splitInstructionID));
            MainInstructionModel splitInstructionModel = null;
            // The memory entry drives the update. If the split ID is unknown there, the traded
            // quantity is dropped and neither memory nor grid changes.
            MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(splitInstructionID, out splitInstructionModel);
            if (splitInstructionModel != null)
            {
                // Traded quantity accumulates across calls, with each trade adding its own
                // quantity. Example: 300 already traded plus a trade of 200 gives 500.
                splitInstructionModel.SplitTradedQuantity = splitInstructionModel.SplitTradedQuantity + tradedQuantity;
                // SplitQuantity is converted with Convert.ToInt64 before comparing. The status
                // changes only when the traded total equals the split quantity exactly. With a
                // split quantity of 500, the 300 + 200 example above reaches 500 and flips the
                // status; a total that passes 500 without equalling it leaves the status
                // unchanged.
                if (Convert.ToInt64(splitInstructionModel.SplitQuantity) == splitInstructionModel.SplitTradedQuantity)
                {
                    // The enum, its description and the NewInstructionStatusDescription copy are
                    // set together so the three status fields agree.
                    splitInstructionModel.InstructionStatus = InstructionStatus.FE;
                    splitInstructionModel.InstructionStatusDescription = InstructionStatus.FE.GetEnumDescription();
                    splitInstructionModel.NewInstructionStatusDescription = splitInstructionModel.InstructionStatusDescription;
                }
                // Updating Split Instuction Memory                
                MainWindowVM.GetInstance.SplitInstructionMemory[splitInstructionModel.SplitInstructionID] = splitInstructionModel;
                // A -1 index means the split is in memory but not in the grid. In that case only
                // memory is updated.
                if (splitInstructionIndex >= 0)
                {
                    SplitInstructionList[splitInstructionIndex] = splitInstructionModel;
                }
            }
        }

        /// <summary>
        /// Responsible to display Deleted quantity for the
        /// corresponding instructions in Parent and split Tab.
        /// </summary>
        /// <param name="actualDeletedQuantity">Actual Deleted Quantity</param>
        /// <param name="expectedDeletedQuatity">Expected Deleted Quantity</param>
        /// <param name="splitInstructionID">Split Instruction ID</param>
        private void OnReceivingDeletedQuantityResponse(long actualDeletedQuantity, long expectedDeletedQuatity, int splitInstructionID)
        {
            // Both quantities are only shown to the user. The expected value plays no part in the
            // update below.
            string strMessage = "Actual Deleted Quantity: " + actualDeletedQuantity.ToString() + "\n "
                                    + "Expected Deleted Quantity: " + expectedDeletedQuatity.ToString();
            // MessageBox.Show is modal, so the parent quantity update below runs only after the
            // user closes the box.
            MessageBox.Show(strMessage, "Deleted Quantity Status", MessageBoxButton.OK);
            // Each dictionary and key is checked before indexing. A missing split or parent skips
            // the update instead of throwing KeyNotFoundException.
            if (MainWindowVM.GetInstance.SplitInstructionMemory != null)
            {
                if (MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(splitInstructionID))
                {
                    // The split's ParentInstructionID links the deletion to its parent. The
                    // deleted quantity is accumulated on the parent, not on the split.
                    int getParentInstructionID = MainWindowVM.GetInstance.SplitInstructionMemory[splitInstructionID].ParentInstructionID;
                    if (MainWindowVM.GetInstance.ParentInstructionMemory != null)
                    {
                        if (MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(getParentInstructionID))
                        {
                            // Adds to whatever was already deleted. Example: a parent
                            // DeletedQuantity of 100 with an actual deletion of 30 becomes 130.
                            MainWindowVM.GetInstance.ParentInstructionMemory[getParentInstructionID].DeletedQuantity
                                = MainWindowVM.GetInstance.ParentInstructionMemory[getParentInstructionID].DeletedQuantity + actualDeletedQuantity;

                            // The parent grid row is refreshed only when that parent is already
                            // listed; otherwise only memory holds the new total.
                            if (ParentInstructionList != null &&
                                ParentInstructionList.Any(x => x.ParentInstructionID == getParentInstructionID))
                            {
                                int indexNo = ParentInstructionList.IndexOf(ParentInstructionList.FirstOrDefault(x => x.ParentInstructionID == getParentInstructionID));
                                ParentInstructionModel parentInstructionModel = null;
                                MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(getParentInstructionID, out parentInstructionModel);
                                if (parentInstructionModel != null)
                                {
                                    // Replacing the row with the memory object puts the new
                                    // DeletedQuantity into the parent grid.
                                    ParentInstructionList[indexNo] = parentInstructionModel;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Parent Info Enabling
        /// <summary>
        /// Responsible to disable/enable Parent info button.
        /// </summary>
        public bool IsParentInfoEnabled
        {
            get { return this._isParentInfoEnabled; }
            set
            {
                // Each set raises NotifyPropertyChanged with no equality check, so bindings
                // re-read the value even when it has not changed.
                this._isParentInfoEnabled = value;
                NotifyPropertyChanged("IsParentInfoEnabled");
            }
        }

        /// <summary>
        /// Responsible to show parent Information for the corresponding instruction.
        /// </summary>
        void ParentInfoDetails()
        {
            // Clears any earlier reply text before the checks, so a rejected click also leaves
            // ReplyMessage empty.
            ReplyMessage = string.Empty;
            // The checks run in order: nothing selected, then not exactly one selected row, then
            // the creator check. The first failure shows a message and stops.
            if (SelectedParentInstruction == null)
            {
                MessageBox.Show("Please select a record.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                return;
            }

            // Condition to check row selection
            if (SelectedParentInstructionList.Count != 1)
            {
                // Reached when zero rows or several rows are in SelectedParentInstructionList.
                MessageBox.Show("Please select one split instruction", "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            // Instructions whose CreatedMemberBy is below 50000 are turned away with a pointer to
            // Split Info. Only values of 50000 and above go on to request parent info.
            if (SelectedParentInstruction.CreatedMemberBy < 50000)
            {
                MessageBox.Show(
                       "This instruction is created by the trader, please check the Split Info for corresponding split instruction.",
                       "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            // The Parent Info button is disabled before the request is sent, and this method does
            // not enable it again.
            IsParentInfoEnabled = false;
            // These static flags on MainWindowVM are shared across the application. They are set
            // before ProcessPersonalDownloadParentInstructionRequest is called, so they already
            // hold their new values when the request is processed.
            MainWindowVM.IscallfromParentSplitinfo = true;
            MainWindowVM.GenerateInstCloseReqflag = false;
            MainWindowVM.IsCallFromAllocationReport = false;
            // The request carries the logged-in institution and dealer as source, -1 for both
            // target fields, and fixed tag, key, filler and PDType values. The selected parent's
            // ID is its only instruction-specific field.
            EInstitutePersonalDownloadParentInstructionRequest instituteParentDownloadRequestStr = new EInstitutePersonalDownloadParentInstructionRequest();
            instituteParentDownloadRequestStr.MessageTag = 9999;
            instituteParentDownloadRequestStr.RandomKey = 0;
            instituteParentDownloadRequestStr.Filler1 = 0;
            instituteParentDownloadRequestStr.SourceMember = UtilityLoginDetails.GETInstance.InstId;
            instituteParentDownloadRequestStr.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
            instituteParentDownloadRequestStr.TargetMember = -1;
            instituteParentDownloadRequestStr.TargetTrader = -1;
            instituteParentDownloadRequestStr.PDType = 1;
            instituteParentDownloadRequestStr.ParentInstructionID = SelectedParentInstruction.ParentInstructionID;
            IsParentInfoEnabled = false;
            // The request is sent before the window opens, and nothing here checks a result from
            // the call.
            INSTAuthenticationProcessor.ProcessPersonalDownloadParentInstructionRequest(instituteParentDownloadRequestStr);
            // Clearing the static ParentInfoList, when it exists, drops rows left over from an
            // earlier request.
            if (ParentInfoDetailsVM.ParentInfoList != null)
                ParentInfoDetailsVM.ParentInfoList.Clear();
            // An already open ParentInfoDetails window is reused and brought forward; otherwise a
            // new one is created. In both cases the window is owned by the main window.
            ParentInfoDetails wndInfo = Application.Current.Windows.OfType<ParentInfoDetails>().FirstOrDefault();
            if(wndInfo != null)
            {
                // Show followed by Focus brings the reused window to the front.
                wndInfo.Owner = Application.Current.MainWindow;
                wndInfo.Show();
                wndInfo.Focus();
            }
            else
            {
                wndInfo = new ParentInfoDetails();
                wndInfo.Owner = Application.Current.MainWindow;
                wndInfo.Activate();
                wndInfo.Show();
            }
            // The window is removed from the windows dictionary by name and added again, so the
            // dictionary holds one entry for it whether it was reused or new.
            CommonFunctions.RemoveFromWindowsDict(wndInfo?.Name);
            CommonFunctions.AddInWindowsDict(wndInfo);
        }
        #endregion

        #region Split Info Enabling
        /// <summary>
        /// Responsible to disable/enable split info button.
        /// </summary>
        public bool IsSplitInfoEnabled
        {
            get { return this._isSplitInfoEnabled; }
            set
            {
                // As with IsParentInfoEnabled, every set raises the change notification.
                this._isSplitInfoEnabled = value;
                NotifyPropertyChanged("IsSplitInfoEnabled");
            }
        }

        /// <summary>
        /// Responsible to show split Information for the corresponding instruction.
        /// </summary>
        void SplitInfoDetails()
        {
            // Clears the reply text first, as ParentInfoDetails does.
            ReplyMessage = string.Empty;
            // Exactly one selected split row is required. Any other count goes to the warning at
            // the end of the method.
            if (SelectedSplitInstructionList.Count == 1)
            {
                // Even with one row in the selection list, SelectedSplitInstruction is read
                // separately and can still be null, so it is checked here.
                if (SelectedSplitInstruction == null)
                {
                    MessageBox.Show("Please select a record", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    return;
                }

                // Disables the Split Info button and sets the same static MainWindowVM flags as
                // ParentInfoDetails before sending.
                IsSplitInfoEnabled = false;
                MainWindowVM.IscallfromParentSplitinfo = true;
                MainWindowVM.GenerateInstCloseReqflag = false;
                MainWindowVM.IsCallFromAllocationReport = false;
                // Uses the same fixed header values as the parent request, plus both the parent ID
                // and the split ID of the selected split.
                EInstitutePersonalDownloadSplitInstructionRequest instituteSplitDownloadRequestStruct = new EInstitutePersonalDownloadSplitInstructionRequest();
                instituteSplitDownloadRequestStruct.MessageTag = 9999;
                instituteSplitDownloadRequestStruct.RandomKey = 0;
                instituteSplitDownloadRequestStruct.Filler1 = 0;
                instituteSplitDownloadRequestStruct.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                instituteSplitDownloadRequestStruct.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                instituteSplitDownloadRequestStruct.TargetMember = -1;
                instituteSplitDownloadRequestStruct.TargetTrader = -1;
                instituteSplitDownloadRequestStruct.PDType = 1;
                instituteSplitDownloadRequestStruct.ParentInstructionID = SelectedSplitInstruction.ParentInstructionID;
                instituteSplitDownloadRequestStruct.SplitInstructionID = SelectedSplitInstruction.SplitInstructionID;

                // The request is sent first; the info list is cleared and the window shown
                // afterwards.
                INSTAuthenticationProcessor.ProcessPersonalDownloadSplitInstructionRequest(instituteSplitDownloadRequestStruct);
                if (SplitInfoDetailsVM.SplitInfoList != null)
                    SplitInfoDetailsVM.SplitInfoList.Clear();
                // Unlike the parent path, an open SplitInfoDetails window is not reused.
                // CloseWindowOnEsc is called on the SplitInfoDetailsVM singleton, and a new window
                // is created and shown in its place.
                SplitInfoDetails wndSplitInfo = Application.Current.Windows.OfType<SplitInfoDetails>().FirstOrDefault();
                if (wndSplitInfo != null)
                {
                    SplitInfoDetailsVM.GetInstance.CloseWindowOnEsc();
                    wndSplitInfo = new SplitInfoDetails();
                    wndSplitInfo.Owner = Application.Current.MainWindow;
                    wndSplitInfo.Show();
                    wndSplitInfo.Focus();
                }
                else
                {
                    wndSplitInfo = new SplitInfoDetails();
                    wndSplitInfo.Owner = Application.Current.MainWindow;
                    wndSplitInfo.Activate();
                    wndSplitInfo.Show();
                }
                // Registers the window under its name, replacing any entry left by the earlier
                // window.
                CommonFunctions.RemoveFromWindowsDict(wndSplitInfo?.Name);
                CommonFunctions.AddInWindowsDict(wndSplitInfo);
            }
            else
            {
                // Covers both an empty selection and a multiple selection.
                MessageBox.Show("Please select single instrution to view split info.", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Responsible to show First and last trade time for the corresponding split instruction.
        /// </summary>
        /// <param name="SplitID">Split Instruction ID.</param>
        public void SplitInfoFirstLastTradeTime(int SplitID)
        {
            // For an unknown ID, FirstTradeTime and LastTradeTime keep their previous values and
            // are not cleared.
            if (MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(SplitID))
            {
                // Both fields are reset to empty before being set from memory.
                SplitInfoDetailsVM.GetInstance.FirstTradeTime = string.Empty;
                SplitInfoDetailsVM.GetInstance.LastTradeTime = string.Empty;
                SplitInfoDetailsVM.GetInstance.FirstTradeTime = MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].FirstTradeTime;
                SplitInfoDetailsVM.GetInstance.LastTradeTime = MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].LastTradeTime;
            }
        }

        /// <summary>
        /// Responsible to update the total value, Allocated Value and Remaining value.
        /// </summary>
        public void UpdateValues()
        {
            // LoadMultipleSplits is called first, including on terminals that are not institution
            // terminals and so skip the totals.
            LoadMultipleSplits();
            decimal _totalParentValue, _allocatedRemainingValue;
            // Both totals start at zero, so a list with no matching parents yields three zero
            // values.
            _totalParentValue = _allocatedRemainingValue = new decimal();
            // Totals are computed only on an institution terminal. Otherwise the three value text
            // boxes keep their previous text.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                try
                {
                    // Institution and dealer are packed into one number as InstId * 10000 +
                    // DealerId, so InstId 12 and DealerId 3 give 120003. Each parent's InstMember
                    // and InstTrader are packed the same way, so only the logged-in dealer's
                    // parents are summed.
                    int institutionTerminalId = UtilityLoginDetails.GETInstance.InstId * 10000
                        + UtilityLoginDetails.GETInstance.DealerId;
                    // ParentInstructionList is read without a null check. A null list throws, and
                    // the exception is caught and logged below.
                    foreach (ParentInstructionModel parentInstructionsNew in ParentInstructionList)
                    {
                        int getAllInstitutionTerminalId = parentInstructionsNew.InstMember * 10000
                            + parentInstructionsNew.InstTrader;
                        // Parents whose status text contains "Deleted" are left out of every
                        // total. The match is a case-sensitive substring match.
                        if (!parentInstructionsNew.InstructionStatus.Contains("Deleted") &&
                            institutionTerminalId == getAllInstitutionTerminalId)
                        {
                            // Example: Quantity 100 at ConditionPrice 50 adds 5000 to the total.
                            // With PendingQuantity 40, the same parent adds 2000 to the remaining
                            // value.
                            _totalParentValue = _totalParentValue + (Convert.ToDecimal(parentInstructionsNew.Quantity) * Convert.ToDecimal(parentInstructionsNew.ConditionPrice));
                            _allocatedRemainingValue = _allocatedRemainingValue + (Convert.ToDecimal(parentInstructionsNew.PendingQuantity) * Convert.ToDecimal(parentInstructionsNew.ConditionPrice));
                        }
                    }
                    TotalParentValueTextBox = CommonFunctions.GetValueInWords(_totalParentValue, 1);
                    // Allocated value is derived rather than summed: total minus remaining, so the
                    // example gives 5000 - 2000 = 3000. GetValueInWords formats all three values
                    // with the same second argument, 1.
                    AllocatedValueTextBox = CommonFunctions.GetValueInWords(_totalParentValue - _allocatedRemainingValue, 1);
                    RemainingValueTextBox = CommonFunctions.GetValueInWords(_allocatedRemainingValue, 1);
                }
                catch (Exception ex)
                {
                    // A failure inside the loop is logged, and none of the three text boxes are
                    // updated because they are assigned only after the loop.
                    ExceptionUtility.LogError(ex);
                }
            }
        }

        #endregion

        //Method to export to PDF
        public void Export_Parent_Split_PDF(string InstructionType)
        {
            // Title is chosen from the InstructionType key, and any other key leaves it empty. The
            // catch block also uses Title in its error message.
            string Title = string.Empty;
            if (InstructionType == "ParentInst")
            {
                Title = "Parent Instruction List";
            }
            else if (InstructionType == "SplitInst")
            {
                Title = "Split Instruction List";
            }
            try
            {
                DirectoryInfo directoryInfo = null;

                string PdfFileName = string.Empty;
                string filename = string.Empty;

                string MonthFolderName = "Month";
                string monthfolder;
                // Files are grouped by month: "Month" followed by the two-digit month from
                // CommonFunctions.GetDate, for example Month03.
                monthfolder = MonthFolderName + CommonFunctions.GetDate().ToString("MM");

                //PDF File Name
                string _PdfFileName = InstructionType + "_" + "{0}_{1}_{2}.pdf";
                // InstId is zero-padded to five digits, so 42 becomes 00042, while the dealer ID
                // is not padded. A ParentInst export for institution 42 and dealer 7 is named
                // ParentInst_00042_7_ followed by the dd-MM-yy date and .pdf.
                string instname = UtilityLoginDetails.GETInstance.InstId.ToString().PadLeft(5, '0');
                string dealerid = UtilityLoginDetails.GETInstance.DealerId.ToString();
                string datenow = CommonFunctions.GetDate().ToString("dd-MM-yy");
                PdfFileName = string.Format(_PdfFileName, instname, dealerid, datenow);

                //Display header
                string InstitutionName = string.Empty;
                string DealerName = string.Empty;

                // Get Institute Name
                int InstId = Convert.ToInt32(UtilityLoginDetails.GETInstance.InstId) * 10000;
                int DealerId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                // A missing key leaves that header line empty instead of failing.
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(InstId))
                {
                    InstitutionName = @"Institution Name: " + MainWindowVM.GetInstance.DealerMemory[InstId].InstituteName;
                }
                // Get Dealer Name
                DealerId = InstId + DealerId;
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(DealerId))
                {
                    DealerName = @"Dealer Name: " + MainWindowVM.GetInstance.DealerMemory[(DealerId)].DealerName;

                }
                // The full path is InstInstructionDetails/MonthNN/file name under the current
                // working directory. DirectoryInfo here names the PDF file, not a folder, and is
                // only used to produce the full path string.
                directoryInfo = new DirectoryInfo(Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, @"InstInstructionDetails/" + monthfolder + "/" + PdfFileName)));


                // Creates the month folder when needed; Directory.CreateDirectory also creates
                // InstInstructionDetails if it is absent.
                string parentPath = Path.GetDirectoryName(directoryInfo.ToString());
                if (!Directory.Exists(parentPath))
                {
                    Directory.CreateDirectory(parentPath);
                }
                filename = directoryInfo.ToString();
                //Check if File already exist and if exist then delete it.
                if (File.Exists(filename))
                {
                    // An earlier export with the same name on the same day is deleted, so a
                    // re-export replaces it.
                    File.Delete(filename);
                }

                // The header and data lists are recreated on each export so that cells from an
                // earlier export are not carried over.
                Column_list_pdf_Header = new List<string>();
                Column_list_pdf_Data = new List<string>();
                Column_list_pdf_Header_split = new List<string>();
                float[] columnWidth;
                // The parent path loads its column profile with GetProfileForWindow and sizes the
                // width array from Column_list_pdf_Header. The split path uses
                // GetProfileForWindow_HL and Column_list_pdf_Header_split. Both sizes are read
                // after the profile calls, so they follow whatever those calls put into the lists.
                if (InstructionType == "ParentInst")
                {
                    GetProfileForWindow("DEFAULT");
                    columnWidth = new float[Column_list_pdf_Header.Count];
                }
                else
                {
                    GetProfileForWindow_HL("DEFAULT");
                    columnWidth = new float[Column_list_pdf_Header_split.Count];
                }

                if (InstructionType == "ParentInst")
                {
                    Title = "Parent Instruction List"; // Top title of the page
                    int i = 0;
                    // Parent rows come from the _parentInstructionList backing field.
                    // Column_list_pdf_Data is one flat list of cells: for row r and column j, the
                    // cell sits at r * column count + j, and i tracks that position.
                    foreach (ParentInstructionModel parentInstructionModel in _parentInstructionList)
                    {
                        for (int j = 0; j < Column_list_pdf_Header_split.Count; j++)
                        {
                            // Each header key selects the model property to print and a width for
                            // that column. Widths are rewritten on every row with the same value
                            // for a given key, so the number of rows does not change them.
                            switch (Column_list_pdf_Header_split[j])
                            {
                                case "DisplayCreatedMemberBy":
                                    Column_list_pdf_Data.Add(parentInstructionModel.DisplayCreatedMemberBy);
                                    columnWidth[j] = 5;
                                    break;
                                case "BuyOrSell":
                                    Column_list_pdf_Data.Add(parentInstructionModel.BuyOrSell);
                                    columnWidth[j] = 3;
                                    break;
                                case "ScripID":
                                    Column_list_pdf_Data.Add(parentInstructionModel.ScripID);
                                    columnWidth[j] = 10;
                                    break;
                                case "QuantitySortParent":
                                    Column_list_pdf_Data.Add(parentInstructionModel.QuantitySortParent.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "TradedQuantity":
                                    Column_list_pdf_Data.Add(parentInstructionModel.TradedQuantity.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "PendingQuantitySort":
                                    Column_list_pdf_Data.Add(parentInstructionModel.PendingQuantitySort.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "ConditionPriceSort":
                                    Column_list_pdf_Data.Add(parentInstructionModel.ConditionPriceSort.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "TradeAvgPriceSort":
                                    Column_list_pdf_Data.Add(parentInstructionModel.TradeAvgPriceSort.ToString());
                                    columnWidth[j] = 10;
                                    break;
                                case "LastUpdated":
                                    Column_list_pdf_Data.Add(parentInstructionModel.LastUpdated);
                                    columnWidth[j] = 8;
                                    break;
                                case "InstructionStatus":
                                    Column_list_pdf_Data.Add(parentInstructionModel.InstructionStatus);
                                    columnWidth[j] = 10;
                                    break;
                                case "InternalRemarks":
                                    Column_list_pdf_Data.Add(parentInstructionModel.InternalRemarks);
                                    columnWidth[j] = 20;
                                    break;
                                case "ParentInstructionID":
                                    Column_list_pdf_Data.Add(parentInstructionModel.ParentInstructionID.ToString());
                                    columnWidth[j] = 6;
                                    break;
                                case "Scheme":
                                    // The "Scheme" column prints the Account property.
                                    Column_list_pdf_Data.Add(parentInstructionModel.Account);
                                    columnWidth[j] = 8;
                                    break;
                                case "Remarks":
                                    Column_list_pdf_Data.Add(parentInstructionModel.Remarks);
                                    columnWidth[j] = 20;
                                    break;
                                case "OnBehalfDealer":
                                    Column_list_pdf_Data.Add(parentInstructionModel.OnBehalfDealer);
                                    columnWidth[j] = 8;
                                    break;
                                case "PriceConditionSort":
                                    // PriceCondition is printed by its enum name through ToString.
                                    PriceConditionType priceConditionType = parentInstructionModel.PriceCondition;
                                    Column_list_pdf_Data.Add(priceConditionType.ToString());
                                    columnWidth[j] = 10;
                                    break;
                                case "DisplayCreatedTraderBy":
                                    Column_list_pdf_Data.Add(parentInstructionModel.DisplayCreatedTraderBy);
                                    columnWidth[j] = 8;
                                    break;
                                case "DisplayUpdatedMemberBy":
                                    Column_list_pdf_Data.Add(parentInstructionModel.DisplayUpdatedMemberBy);
                                    columnWidth[j] = 8;
                                    break;
                                case "DisplayUpdatedTraderBy":
                                    Column_list_pdf_Data.Add(parentInstructionModel.DisplayUpdatedTraderBy);
                                    columnWidth[j] = 8;
                                    break;
                                case "FundManagerName":
                                    Column_list_pdf_Data.Add(parentInstructionModel.FundManagerName);
                                    columnWidth[j] = 8;
                                    break;
                                case "DeletedQuantity":
                                    Column_list_pdf_Data.Add(parentInstructionModel.DeletedQuantity.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "PriceSort":
                                    Column_list_pdf_Data.Add(parentInstructionModel.PriceSort.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "ScripCode":
                                    Column_list_pdf_Data.Add(parentInstructionModel.ScripCode);
                                    columnWidth[j] = 5;
                                    break;
                                case "ISIN":
                                    Column_list_pdf_Data.Add(parentInstructionModel.ISIN);
                                    columnWidth[j] = 5;
                                    break;
                                case "UserInstID":
                                    Column_list_pdf_Data.Add(parentInstructionModel.UserInstId);
                                    columnWidth[j] = 5;
                                    break;
                                case "ParentPercentExecution":
                                    Column_list_pdf_Data.Add(parentInstructionModel.ParentPercentExecution.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "LTPBSE":
                                    Column_list_pdf_Data.Add(parentInstructionModel.ParentLTPBSE);
                                    columnWidth[j] = 5;
                                    break;
                                case "LTPNSE":
                                    Column_list_pdf_Data.Add(parentInstructionModel.ParentLTPNSE);
                                    columnWidth[j] = 5;
                                    break;
                                case "Value":
                                    Column_list_pdf_Data.Add(parentInstructionModel.Value);
                                    columnWidth[j] = 5;
                                    break;
                                case "BalanceQuantity":
                                    Column_list_pdf_Data.Add(parentInstructionModel.BalanceQuantity);
                                    columnWidth[j] = 5;
                                    break;
                                // An unknown key still adds a "-" cell with width 4, so each row
                                // keeps one cell per column and the flat indexing stays aligned.
                                default:
                                    Column_list_pdf_Data.Add("-");
                                    columnWidth[j] = 4;
                                    break;
                            }
                            // Null values are replaced with empty strings so every cell passed to
                            // ExportToPDf is non-null. At this point i is the index of the cell
                            // just added.
                            if (String.IsNullOrEmpty(Column_list_pdf_Data[i])) Column_list_pdf_Data[i] = "";
                            i = i + 1;
                        }
                    }
                }
                else if (InstructionType == "SplitInst")
                {
                    Title = "Split Instruction List"; // Top title of the page
                    int num_colhead = 0;
                    // Split rows come from every entry in SplitInstructionMemory, in dictionary
                    // enumeration order, not from the on-screen SplitInstructionList. The export
                    // therefore covers all splits held in memory.
                    foreach (KeyValuePair<int, MainInstructionModel> kvp in MainWindowVM.GetInstance.SplitInstructionMemory)
                    {
                        for (int j = 0; j < Column_list_pdf_Header.Count; j++)
                        {
                            switch (Column_list_pdf_Header_split[j])
                            {
                                case "DisplayCreatedMemberBy":
                                    Column_list_pdf_Data.Add(kvp.Value.DisplayCreatedMemberBy);
                                    columnWidth[j] = 5;
                                    break;
                                case "BuyOrSell":
                                    Column_list_pdf_Data.Add(kvp.Value.BuyOrSell);
                                    columnWidth[j] = 3;
                                    break;
                                // Some keys, such as "Execute Exchange", "Modified Cond Price" and
                                // "Modified Qty", contain spaces and must match the profile's
                                // column names exactly.
                                case "Execute Exchange":
                                    Column_list_pdf_Data.Add(kvp.Value.ExecuteExchange);
                                    columnWidth[j] = 4;
                                    break;
                                case "ScripID":
                                    Column_list_pdf_Data.Add(kvp.Value.ScripID);
                                    columnWidth[j] = 5;
                                    break;
                                case "SplitQuantitySort":
                                    Column_list_pdf_Data.Add(kvp.Value.SplitQuantitySort.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "SplitTradedQuantity":
                                    Column_list_pdf_Data.Add(kvp.Value.SplitTradedQuantity.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "ConditionPriceSort":
                                    Column_list_pdf_Data.Add(kvp.Value.ConditionPriceSort.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "TradeAvgPriceSort":
                                    Column_list_pdf_Data.Add(kvp.Value.TradeAvgPriceSort.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "LastUpdated":
                                    Column_list_pdf_Data.Add(kvp.Value.LastUpdated.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "RequestType":
                                    Column_list_pdf_Data.Add(kvp.Value.RequestType);
                                    columnWidth[j] = 5;
                                    break;
                                case "NewInstructionStatusDescription":
                                    Column_list_pdf_Data.Add(kvp.Value.NewInstructionStatusDescription);
                                    columnWidth[j] = 8;
                                    break;
                                case "Instruction":
                                    Column_list_pdf_Data.Add(kvp.Value.Instruction);
                                    columnWidth[j] = 10;
                                    break;
                                case "TraderName":
                                    // A null or empty TraderName is added as an empty string.
                                    if (!String.IsNullOrEmpty(kvp.Value.TraderName)) Column_list_pdf_Data.Add(kvp.Value.TraderName); else Column_list_pdf_Data.Add("");
                                    columnWidth[j] = 8;
                                    break;
                                case "SplitInstructionID":
                                    Column_list_pdf_Data.Add(kvp.Value.SplitInstructionID.ToString());
                                    columnWidth[j] = 4;
                                    break;
                                case "Scheme":
                                    Column_list_pdf_Data.Add(kvp.Value.Scheme);
                                    columnWidth[j] = 8;
                                    break;
                                case "PriceCondition":
                                    Column_list_pdf_Data.Add(kvp.Value.PriceCondition.ToString());
                                    columnWidth[j] = 4;
                                    break;
                                case "StartTime":
                                    Column_list_pdf_Data.Add(kvp.Value.StartTime.ToString());
                                    columnWidth[j] = 8;
                                    break;
                                case "EndTime":
                                    Column_list_pdf_Data.Add(kvp.Value.EndTime);
                                    columnWidth[j] = 8;
                                    break;
                                case "Duration":
                                    Column_list_pdf_Data.Add(kvp.Value.Duration);
                                    columnWidth[j] = 5;
                                    break;
                                case "Interval":
                                    Column_list_pdf_Data.Add(kvp.Value.Interval);
                                    columnWidth[j] = 5;
                                    break;
                                case "MaxVolume":
                                    Column_list_pdf_Data.Add(kvp.Value.MaxVolume);
                                    columnWidth[j] = 5;
                                    break;
                                case "InstructionType":
                                    Column_list_pdf_Data.Add(kvp.Value.InstructionType.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "Retention":
                                    Column_list_pdf_Data.Add(kvp.Value.Retention.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "DisclosedQuantity":
                                    Column_list_pdf_Data.Add(kvp.Value.DisclosedQuantity);
                                    columnWidth[j] = 5;
                                    break;
                                case "MemberID":
                                    // MemberID is printed joined with TraderID, so member 12 and
                                    // trader 3 give "12-3".
                                    Column_list_pdf_Data.Add(kvp.Value.MemberID.ToString() + "-" + kvp.Value.TraderID.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "DisplayCreatedTraderBy":
                                    Column_list_pdf_Data.Add(kvp.Value.DisplayCreatedTraderBy);
                                    columnWidth[j] = 5;
                                    break;
                                case "DisplayUpdatedMemberBy":
                                    Column_list_pdf_Data.Add(kvp.Value.DisplayUpdatedMemberBy);
                                    columnWidth[j] = 5;
                                    break;
                                case "DisplayUpdatedTraderBy":
                                    Column_list_pdf_Data.Add(kvp.Value.DisplayUpdatedTraderBy);
                                    columnWidth[j] = 5;
                                    break;
                                case "OnBehalfDealer":
                                    Column_list_pdf_Data.Add(kvp.Value.OnBehalfDealer);
                                    columnWidth[j] = 5;
                                    break;
                                case "MemberName":
                                    Column_list_pdf_Data.Add(kvp.Value.MemberName);
                                    columnWidth[j] = 5;
                                    break;
                                case "ParentInstructionID":
                                    Column_list_pdf_Data.Add(kvp.Value.ParentInstructionID.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "SplitDeletedQuantity":
                                    Column_list_pdf_Data.Add(kvp.Value.SplitDeletedQuantity.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "ScripCode":
                                    Column_list_pdf_Data.Add(kvp.Value.ScripCode);
                                    columnWidth[j] = 5;
                                    break;
                                case "FirstTradeTime":
                                    Column_list_pdf_Data.Add(kvp.Value.FirstTradeTime);
                                    columnWidth[j] = 5;
                                    break;
                                case "LastTradeTime":
                                    Column_list_pdf_Data.Add(kvp.Value.LastTradeTime);
                                    columnWidth[j] = 5;
                                    break;
                                case "InternalRemarksForSplit":
                                    Column_list_pdf_Data.Add(kvp.Value.InternalRemarksForSplit);
                                    columnWidth[j] = 15;
                                    break;
                                case "ISIN":
                                    Column_list_pdf_Data.Add(kvp.Value.ISIN);
                                    columnWidth[j] = 5;
                                    break;
                                case "RejectionReason":
                                    Column_list_pdf_Data.Add(kvp.Value.RejectionReason);
                                    columnWidth[j] = 5;
                                    break;
                                case "SplitPercentExecution":
                                    Column_list_pdf_Data.Add(kvp.Value.SplitPercentExecution.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "DeltaMktVolZALVITRO":
                                    Column_list_pdf_Data.Add(kvp.Value.DeltaMktVolZALVITRO.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "DeltaMktVolNSE":
                                    Column_list_pdf_Data.Add(kvp.Value.DeltaMktVolNSE.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "MktVolZALVITRO":
                                    // The market volume columns print the model's _First values.
                                    Column_list_pdf_Data.Add(kvp.Value.MktVolZALVITRO_First.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "MktVolNSE":
                                    Column_list_pdf_Data.Add(kvp.Value.MktVolNSE_First.ToString());
                                    columnWidth[j] = 5;
                                    break;
                                case "Value":
                                    Column_list_pdf_Data.Add(kvp.Value.Value);
                                    columnWidth[j] = 5;
                                    break;
                                case "BalanceQuantitySplit":
                                    Column_list_pdf_Data.Add(kvp.Value.BalanceQuantitySplit);
                                    columnWidth[j] = 5;
                                    break;
                                case "Modified Cond Price":
                                    Column_list_pdf_Data.Add(kvp.Value.ModifiedConditionPrice);
                                    columnWidth[j] = 5;
                                    break;
                                case "Modified Qty":
                                    Column_list_pdf_Data.Add(kvp.Value.ModifiedSplitQuantity);
                                    columnWidth[j] = 5;
                                    break;
                                default:
                                    Column_list_pdf_Data.Add("-");
                                    columnWidth[j] = 4;
                                    break;
                            }
                            // Applies the same null-to-empty replacement as the parent branch;
                            // num_colhead is the flat index of the cell just added.
                            if (String.IsNullOrEmpty(Column_list_pdf_Data[num_colhead])) Column_list_pdf_Data[num_colhead] = "";
                            num_colhead = num_colhead + 1;
                        }
                    }
                }

                // The title, the two name lines, Column_list_pdf_Header, the flat cell list and
                // the widths go to ExportToPDf, which receives the same header list for both
                // instruction types.
                ExportToPDf(filename, Title, InstitutionName, DealerName, Column_list_pdf_Header, Column_list_pdf_Data, columnWidth);
            }
            catch (Exception ex)
            {
                // Any failure, including file access or PDF writing, is shown with the title and
                // then logged. By that point an older file with the same name may already have
                // been deleted.
                MessageBox.Show(Title + " :  " + ex.Message);
                ExceptionUtility.LogError(ex);
            }
        }
    }
}
