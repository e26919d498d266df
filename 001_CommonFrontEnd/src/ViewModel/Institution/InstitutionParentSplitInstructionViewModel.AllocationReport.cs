/*
 * Builds a CSV allocation report of split instructions for the logged-in institution, and
 * separately resends a stored parent instruction with its execution intimation flag set.
 * FourPMCreateAllocationReportForParentBatch filters the parent-to-split map into
 * LocalSplitInstructionModel and an independent queue, DeepCopyLocalSplitInstructionModel, opens
 * the output file, writes the header and hands off to AllocationReportProcess.
 * GenerateSplitInfoLocalMemory files the rows held in SplitInfoDetailsVM.SplitInfoList under their
 * split ID in LocalSplitInfoDict, pops one split ID from the queue, and either continues the loop
 * or calls GenerateAllocationFile. That last step writes one line per kept split, using
 * GetTimeAndQuantity on the stored rows, and closes the shared writer and stream.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
        #region Create Allocation Report

        /// <summary>
        /// Sends the personal download request for the split details of the given parent and split instruction
        /// </summary>
        /// <param name="ParentId"></param>
        /// <param name="SplitId"></param>
        private void SplitDetailsForAllocationReport(int ParentId,int SplitId)
        {
            // Split info stays disabled while the report runs; it is turned back on when
            // GenerateSplitInfoLocalMemory empties the queue, or in the catch blocks of that
            // method and GenerateAllocationFile.
            IsSplitInfoEnabled = false;
            MainWindowVM.IscallfromParentSplitinfo = false;
            MainWindowVM.GenerateInstCloseReqflag = false;
            // Set before the request goes out and cleared again by GenerateSplitInfoLocalMemory
            // once it has stored the rows, as well as in the catch blocks of that method and
            // GenerateAllocationFile.
            MainWindowVM.IsCallFromAllocationReport = true;
            EInstitutePersonalDownloadSplitInstructionRequest splitInstructionModel = new EInstitutePersonalDownloadSplitInstructionRequest();
            splitInstructionModel.MessageTag = 9999u;
            splitInstructionModel.RandomKey = 0;
            splitInstructionModel.Filler1 = 0;
            // The request is addressed from the logged-in institution and dealer taken from
            // UtilityLoginDetails, for exactly the parent and split IDs passed in.
            splitInstructionModel.SourceMember = UtilityLoginDetails.GETInstance.InstId;
            splitInstructionModel.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
            splitInstructionModel.TargetMember = -1;
            splitInstructionModel.TargetTrader = -1;
            splitInstructionModel.PDType = 1; //Split details
            splitInstructionModel.ParentInstructionID = ParentId; // Parent Instruction ID is changed variable
            splitInstructionModel.SplitInstructionID = SplitId; // Split Instruction ID is changed variable
            
            INSTAuthenticationProcessor.ProcessPersonalDownloadSplitInstructionRequest(splitInstructionModel);
            // Guarantees a non-null collection so GenerateSplitInfoLocalMemory can read and clear
            // it; an existing list keeps its rows.
            if (SplitInfoDetailsVM.SplitInfoList == null) SplitInfoDetailsVM.SplitInfoList = new ObservableCollection<MainInstructionModel>();
            // If a split info window is already open it is closed through its view model, and the
            // local reference is replaced by a new instance owned by the main window.
            SplitInfoDetails splitInfoDetails = Application.Current.Windows.OfType<SplitInfoDetails>().FirstOrDefault();
            if (splitInfoDetails != null)
            {               
                #region Original Split Info Window setting
                SplitInfoDetailsVM.GetInstance.CloseWindowOnEsc();
                
                #endregion
                splitInfoDetails = new SplitInfoDetails();

                splitInfoDetails.Owner = Application.Current.MainWindow;
            }
        }
        public void GenerateSplitInfoLocalMemory()
        {
            // Consumes one split from DeepCopyLocalSplitInstructionModel per call, treating it as
            // a queue of parent ID to pending split IDs. First throws on an empty map and sits
            // outside the try, so this may only be called while at least one split ID is pending.
            // Example: with {10:[101,102]} the first call stores the rows, leaves {10:[102]} and
            // calls AllocationReportProcess; the second leaves {} and calls
            // GenerateAllocationFile.
            KeyValuePair<int,List<int>> TopDictRecord = DeepCopyLocalSplitInstructionModel.First();
            int SplitId = TopDictRecord.Value[0];
            try
            {
                List<MainInstructionModel> localList = new List<MainInstructionModel>();
                // Rows are keyed by the SplitInstructionID of their first row, so the list is
                // taken to belong to one split; a null or empty list stores nothing, and
                // GetTimeAndQuantity later logs the missing key and writes blank quantity and time
                // for that split.
                if (SplitInfoDetailsVM.SplitInfoList != null && SplitInfoDetailsVM.SplitInfoList.Count > 0)
                {
                    // ToList copies the rows, so clearing SplitInfoList further down does not
                    // empty the stored list.
                    localList = SplitInfoDetailsVM.SplitInfoList.ToList();
                    // A repeated split ID replaces the earlier rows rather than throwing on Add.
                    if(!LocalSplitInfoDict.ContainsKey(localList[0].SplitInstructionID))
                    {
                        LocalSplitInfoDict.Add(localList[0].SplitInstructionID, localList);
                    }
                    else
                    {
                        LocalSplitInfoDict[localList[0].SplitInstructionID] = localList;
                    }
                }
                MainWindowVM.IsCallFromAllocationReport = false;
                
                // The dequeue runs even when no rows were stored, so the loop advances by one
                // split on every call.
                DequeueLocalSplitInstructionDict(TopDictRecord, ref DeepCopyLocalSplitInstructionModel);
                
                // Emptied so the next split's rows are not mixed with this one's.
                if (SplitInfoDetailsVM.SplitInfoList != null) SplitInfoDetailsVM.SplitInfoList.Clear();
                if(DeepCopyLocalSplitInstructionModel.Count>0)
                {
                    AllocationReportProcess();
                }
                else
                {
                    GenerateAllocationFile();
                    IsSplitInfoEnabled = true;
                }
            }
            catch (Exception ex)
            {
                // On failure the loop stops: split info is re-enabled and the allocation-report
                // flag cleared so the user can start again.
                ExceptionUtility.LogError(ex);
                IsSplitInfoEnabled = true;
                MainWindowVM.IsCallFromAllocationReport = false;
                SplitInfoDetailsVM.SplitInfoList.Clear();
            }
        }
        private void DequeueLocalSplitInstructionDict(KeyValuePair<int, List<int>> TopDictRecord,ref Dictionary<int,List<int>> LocalDict)
        {
            // The KeyValuePair carries a reference to the same List stored in the dictionary, so
            // RemoveAt changes the queue itself; once the list is empty the parent key is dropped
            // and First moves on to the next parent.
            TopDictRecord.Value.RemoveAt(0);
            if (TopDictRecord.Value.Count == 0)
            {
                LocalDict.Remove(TopDictRecord.Key);
            }
        }
        private void GetTimeAndQuantity(int SplitID,ref string Quantity,ref string LastTime, ref int Status)
        {
            // Outputs are reset first, so a failed lookup leaves empty strings rather than the
            // previous split's values; Status is only ever set to 0 here.
            Quantity = string.Empty;
            LastTime = string.Empty;
            Status = 0;
            int AcceptedCount = 0;
            try
            {
                // Walks the stored rows from newest to oldest. The first accepted row sets
                // Quantity and each accepted add sets LastTime; two hits end the loop. Example:
                // rows [accepted add at t1, accepted non-add, accepted delete]: index 2 sets
                // Quantity (count 1), index 1 matches neither test, index 0 sets LastTime to t1
                // (count 2). If the newest row is an accepted add, both tests hit on it and the
                // loop ends at once.
                for (int SplitRecord = LocalSplitInfoDict[SplitID].Count - 1; SplitRecord >= 0; SplitRecord--)
                {
                    if (LocalSplitInfoDict[SplitID][SplitRecord].InstructionStatusDescription.ToLower().Contains("accepted") && AcceptedCount < 1)
                    {
                        if (LocalSplitInfoDict[SplitID][SplitRecord].RequestType.ToLower().Contains("delete"))
                        {
                            // For an accepted delete the quantity is what actually traded, read
                            // from SplitInstructionMemory, instead of the quantity on the row.
                            Quantity = Convert.ToString(MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].SplitTradedQuantity);
                        }
                        else Quantity = LocalSplitInfoDict[SplitID][SplitRecord].SplitQuantity;
                        // To avoid considering the last accepted add for the split quantity of the last accepted delete
                        AcceptedCount++;           
                    }
                    if (LocalSplitInfoDict[SplitID][SplitRecord].RequestType.ToLower().Contains("add") && LocalSplitInfoDict[SplitID][SplitRecord].InstructionStatusDescription.ToLower().Contains("accepted"))
                    {

                        // Only the time of day of LastUpdated is kept, as HH:mm:ss; an unparseable
                        // value throws into the catch below.
                        LastTime = Convert.ToDateTime(LocalSplitInfoDict[SplitID][SplitRecord].LastUpdated).ToString("HH:mm:ss");
                        AcceptedCount++;
                        
                    }
                    if(AcceptedCount==2)
                    {
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                // A split ID missing from LocalSplitInfoDict or SplitInstructionMemory, or a bad
                // date, is only logged; the outputs keep whatever was set before the exception.
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Generate allocation file
        /// </summary>
        public void GenerateAllocationFile()
        {
            string  LastTime = string.Empty;
            string Quantity = string.Empty;
            int Status = 0;
            // DealerReferenceID equal to "1" switches both dealer columns to the InternalID stored
            // in DealerMemory; any other value writes the numeric trader IDs instead.
            string ExchangeReportingCentralDealerID = INSTAuthenticationProcessor.iNSTFilesettingsModel.DealerReferenceID.ToString();
            string DealerDetails = UtilityLoginDetails.GETInstance.DealerId.ToString();

            try
            {
                // Iterates LocalSplitInstructionModel, the filtered map the queue was copied from,
                // so every kept split is written even though the queue is empty by now.
                foreach(int ParentID in LocalSplitInstructionModel.Keys)
                {
                    string dealerId = string.Empty;
                    string dealerTraderId = string.Empty;
                    int localDealerCompositeKey = 0;
                    int InstId = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].InstMember;
                    // DealerMemory keys combine member and trader as member * 10000 + trader;
                    // member 12 and trader 34 give 120034. The chief dealer column uses the trader
                    // who created the parent and stays empty when that key is absent.
                    localDealerCompositeKey = InstId * 10000 + MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].CreatedTraderBy;
                    if (!string.IsNullOrEmpty(ExchangeReportingCentralDealerID) && !string.IsNullOrWhiteSpace(ExchangeReportingCentralDealerID) && ExchangeReportingCentralDealerID == "1" && MainWindowVM.GetInstance.DealerMemory.ContainsKey(localDealerCompositeKey))
                    {
                        dealerTraderId = MainWindowVM.GetInstance.DealerMemory[localDealerCompositeKey].InternalID;
                    }
                    else if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(localDealerCompositeKey))
                        dealerTraderId = Convert.ToString(MainWindowVM.GetInstance.DealerMemory[localDealerCompositeKey].DealerTraderId);

                    if ((!string.IsNullOrEmpty(ExchangeReportingCentralDealerID) && !string.IsNullOrWhiteSpace(ExchangeReportingCentralDealerID) && ExchangeReportingCentralDealerID == "1"))
                    {
                        // In InternalID mode the dealer column looks up the parent's InstTrader
                        // without a ContainsKey check, so a missing key throws and the catch below
                        // ends the report; otherwise the InstTrader number is written.
                        int localTraderId = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].InstTrader;

                        localDealerCompositeKey = InstId * 10000 + localTraderId;
                        dealerId = MainWindowVM.GetInstance.DealerMemory[localDealerCompositeKey].InternalID;
                    }
                    else
                    {
                        dealerId = Convert.ToString(MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].InstTrader);

                    }
                    string userInstId = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].UserInstId;
                    string isin = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].ISIN;
                    string buyOrSell = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].BuyOrSell;
                    string quantity = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].Quantity;
                    string priceCondition = Convert.ToString(MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].PriceCondition);
                    // Prices are multiplied by 100 before writing, so a condition price of 12.5 is
                    // written as 1250; the split price below is scaled the same way.
                    double conditionPrice = Convert.ToDouble(MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].ConditionPrice) * 100;
                    string internalRemarks = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].InternalRemarks;
                    foreach (int SplitID in LocalSplitInstructionModel[ParentID])
                    {
                            double splitConditionPrice = Convert.ToDouble(MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].ConditionPrice) * 100;
                            string execBroker = MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].Instruction;
                            string scheme = MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].Scheme;
                            string audFlag = MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].AUDFlag;
                            // A delete flag is written as an add in the AUD column.
                            audFlag = audFlag == "D" ? "A" : audFlag;
                            string SebiRegno = GetSebiNumber(MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].MemberID);

                            GetTimeAndQuantity(SplitID, ref Quantity, ref LastTime , ref Status);
                            // Field order matches the header written in
                            // FourPMCreateAllocationReportForParentBatch: the parent quantity goes
                            // in Quantity and the value from GetTimeAndQuantity in Split Quantity.
                            // Values are joined with commas as they are.
                            AllocationReportWriter.WriteLine(dealerId + "," + dealerTraderId + "," + userInstId + "," + audFlag + "," + isin + "," + buyOrSell + "," + quantity + "," + priceCondition + "," + conditionPrice.ToString() + "," + scheme + "," + execBroker + "," + internalRemarks + "," + Quantity + "," + splitConditionPrice.ToString() + "," + LastTime + "," + SebiRegno);
                    }
                }
                // The writer is flushed and closed before the stream it wraps; the message then
                // shows the stream's Name, the path built by GetNextSeq.
                AllocationReportWriter.Flush();
                AllocationReportWriter.Close();
                AllocationReportFS.Close();
                // ShowAllocationFileMessage is set only for full reports, so incremental runs
                // finish without a dialog.
                if (ShowAllocationFileMessage)
                {
                    MessageBox.Show("Allocation report saved at '" + AllocationReportFS.Name + "'");
                }
                // Re-enables the allocation report action that
                // FourPMCreateAllocationReportForParentBatch turned off at its start.
                MainWindowVM.AllocationReportEnabled = true;
            }
            catch (Exception ex)
            {
                // On any failure the action is re-enabled, writer and stream are closed if they
                // exist, and the split-info flags and list are reset as at the end of
                // GenerateSplitInfoLocalMemory.
                MainWindowVM.AllocationReportEnabled = true;
                ExceptionUtility.LogError(ex);
                if (AllocationReportWriter != null)
                {
                    AllocationReportWriter.Close();
                }
                if (AllocationReportFS != null)
                {
                    AllocationReportFS.Close();
                }
                IsSplitInfoEnabled = true;
                MainWindowVM.IsCallFromAllocationReport = false;
                SplitInfoDetailsVM.SplitInfoList.Clear();
            }
        }

        /// <summary>
        /// Creates Allocation report for 4 PM
        /// </summary>
        public void FourPMCreateAllocationReportForParentBatch(bool IsIncrementalFile)
        {
            StringBuilder LastIncrementalFileTime = new StringBuilder(255);
            StringBuilder LastIncrementalFileSeq = new StringBuilder(255);
            DateTime TodaysDateTime=DateTime.Now;
            string SplitUpdatedDateTime = string.Empty;
            string splitLastChanged = string.Empty;
            string DealerDetails = UtilityLoginDetails.GETInstance.DealerId.ToString();
            string AllocationReportFileName = string.Empty;
            bool Added = false;
            // Reads the last incremental run time from the INI file at INSTINIPath into a
            // 255-character buffer, with an empty default when the entry is missing.
            TitleBarHelperClass.GetPrivateProfileString("INST File Time", "Last File Time", "", LastIncrementalFileTime, 255, MainWindowVM.INSTINIPath.ToString());
            DateTime LastFileTime;
            string strLastFileTime = LastIncrementalFileTime.ToString();
            string OutPutPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath;
            // A missing or unparseable time is replaced by a fixed timestamp string.
            // strLastFileTime, not LastFileTime, is what the filter and GetNextSeq use later, so
            // this string must stay parseable by Convert.ToDateTime.
            if (!DateTime.TryParse(strLastFileTime, out LastFileTime))
            {
                strLastFileTime = "2023-01-13 00:00:00";
            }
            // Without an output path nothing is built and the report action is left as it was.
            if (!string.IsNullOrEmpty(OutPutPath))
            {
                try
                {
                    // To send messages to all, and extract all split details
                    MainWindowVM.AllocationReportEnabled = false;
                    // The report action stays off for the run; the no-entry branches, the catch
                    // below and GenerateAllocationFile set it back to true.
                    if (LocalSplitInstructionModel != null)
                    {
                        LocalSplitInstructionModel.Clear();
                    }
                    if (IsIncrementalFile)
                    {
                        // For incremental runs the INI time is overwritten with now before
                        // filtering; the previous value, already held in strLastFileTime, is what
                        // splits and the sequence date are compared against.
                        TitleBarHelperClass.WritePrivateProfileString("INST File Time", "Last File Time", TodaysDateTime.ToString("yyyy-MM-dd HH:mm:ss"), MainWindowVM.INSTINIPath.ToString());
                    }
                    // Both maps start from the same parent-to-split lists;
                    // LocalSplitInstructionModel keeps the kept splits for writing while the deep
                    // copy is consumed one entry at a time by GenerateSplitInfoLocalMemory.
                    LocalSplitInstructionModel = new Dictionary<int, List<int>>();
                    DeepCopyLocalSplitInstructionModel = new Dictionary<int, List<int>>();
                    // keys and deep copy of keys in local split instruction model
                    foreach (KeyValuePair<int, List<int>> parentMemory in MainWindowVM.GetInstance.ParentIDSplitIDpairMemory)
                    {
                        // Separate list copies for each map, apart from parentMemory.Value, so the
                        // removals below neither change the shared memory nor disturb the foreach
                        // over parentMemory.Value.
                        List<int> splitIDlist = new List<int>(parentMemory.Value);
                        List<int> deepCopySplitIDlist = new List<int>(parentMemory.Value);
                        if (!DeepCopyLocalSplitInstructionModel.ContainsKey(parentMemory.Key))
                        {
                            LocalSplitInstructionModel.Add(parentMemory.Key, splitIDlist);
                            DeepCopyLocalSplitInstructionModel.Add(parentMemory.Key, deepCopySplitIDlist);
                        }
                        else
                        {
                            LocalSplitInstructionModel[parentMemory.Key] = splitIDlist;
                            DeepCopyLocalSplitInstructionModel[parentMemory.Key] = deepCopySplitIDlist;
                        }

                        Added = false;
                        // Only parents that GetInstructionStatus rates 1 or 2 are considered; all
                        // others leave both maps at once.
                        if (GetInstructionStatus(parentMemory.Key) == 1 ||
                            GetInstructionStatus(parentMemory.Key) == 2)
                        {
                            foreach (int splitID in parentMemory.Value)
                            {
                                splitLastChanged = MainWindowVM.GetInstance.SplitInstructionMemory[splitID].LastUpdated;
                                // Add-flagged splits are dropped when their status contains AR, or
                                // when it contains neither Accepted nor FE; accepted deletes are
                                // dropped when nothing traded. Any other split sets Added when it
                                // changed after the last incremental file time.
                                if (MainWindowVM.GetInstance.SplitInstructionMemory[splitID].InstructionStatus.ToString().Contains(InstructionStatus.AR.ToString()) && MainWindowVM.GetInstance.SplitInstructionMemory[splitID].AUDFlag == "A")
                                {
                                    DeepCopyLocalSplitInstructionModel[parentMemory.Key].Remove(splitID);
                                    LocalSplitInstructionModel[parentMemory.Key].Remove(splitID);
                                }
                                else if(!MainWindowVM.GetInstance.SplitInstructionMemory[splitID].InstructionStatus.ToString().Contains("Accepted") && !MainWindowVM.GetInstance.SplitInstructionMemory[splitID].InstructionStatus.ToString().Contains("FE")&& MainWindowVM.GetInstance.SplitInstructionMemory[splitID].AUDFlag == "A")
                                {
                                    DeepCopyLocalSplitInstructionModel[parentMemory.Key].Remove(splitID);
                                    LocalSplitInstructionModel[parentMemory.Key].Remove(splitID);
                                }
                                else if(MainWindowVM.GetInstance.SplitInstructionMemory[splitID].AUDFlag == "D" && MainWindowVM.GetInstance.SplitInstructionMemory[splitID].SplitTradedQuantity<=0 && MainWindowVM.GetInstance.SplitInstructionMemory[splitID].InstructionStatus.ToString().Contains("Accepted"))
                                {
                                    DeepCopyLocalSplitInstructionModel[parentMemory.Key].Remove(splitID);
                                    LocalSplitInstructionModel[parentMemory.Key].Remove(splitID);
                                }
                                else if (IsIncrementalFile && Convert.ToDateTime(splitLastChanged) > Convert.ToDateTime(strLastFileTime))
                                {
                                    Added = true;
                                }
                                // When a parent's last split is removed the parent leaves both
                                // maps, so an empty parent never reaches the queue.
                                if(DeepCopyLocalSplitInstructionModel[parentMemory.Key].Count==0)
                                {
                                    DeepCopyLocalSplitInstructionModel.Remove(parentMemory.Key);
                                    LocalSplitInstructionModel.Remove(parentMemory.Key);
                                }
                            }
                            // In incremental mode a parent survives only if at least one kept
                            // split changed since the last file; Added is reset for each parent
                            // above.
                            if (IsIncrementalFile && Added == false)
                            {
                                DeepCopyLocalSplitInstructionModel.Remove(parentMemory.Key);
                                LocalSplitInstructionModel.Remove(parentMemory.Key);
                            }
                        }
                        else
                        {
                            DeepCopyLocalSplitInstructionModel.Remove(parentMemory.Key);
                            LocalSplitInstructionModel.Remove(parentMemory.Key);
                        }
                    }
                    // Only a non-empty queue opens a file; with nothing to report a full run shows
                    // an error while an incremental run ends silently.
                    if(DeepCopyLocalSplitInstructionModel.Count>0)
                    {
                        ShowAllocationFileMessage = !IsIncrementalFile;
                        string filepath = string.Format("{0}_AllocationReport_", UtilityLoginDetails.GETInstance.InstId);
                        // The name starts with the institution ID and _AllocationReport_, followed
                        // by the date part from GetNextSeq. FileMode.Create overwrites a file of
                        // the same name, and FileShare.ReadWrite lets others open it while it is
                        // written.
                        AllocationReportFileName = GetNextSeq(OutPutPath, filepath, Convert.ToDateTime(strLastFileTime), TodaysDateTime, IsIncrementalFile);
                        AllocationReportFS = new FileStream(AllocationReportFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                        AllocationReportWriter = new StreamWriter(AllocationReportFS);
                        // Header columns, in the order GenerateAllocationFile writes each line.
                        AllocationReportWriter.WriteLine("Chief Dealer ID,Dealer ID,User Inst ID,AUD Flag,ISIN Code,B/S,Quantity,Price condition,Condition Price,Scheme,Broker Remarks,Internal Remarks,Split Quantity,Split Price,Allocation Time,SEBI Registration Number");
                        // The file stays open in the shared fields until GenerateAllocationFile
                        // closes it.
                        AllocationReportProcess();
                    }
                    else if(!IsIncrementalFile)
                    {
                        MessageBox.Show("No valid instructions for allocation report", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        MainWindowVM.AllocationReportEnabled = true;
                    }
                    else
                    {
                        MainWindowVM.AllocationReportEnabled = true;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex);
                    
                    // FileLoadException derives from IOException, so both show the file-in-use
                    // message; other exceptions flush the writer and close the stream instead.
                    if (ex is IOException || ex is System.IO.FileLoadException)
                    {
                        MessageBox.Show("File already in use \nClose the file to create allocation report", "Invalid File",
                            MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        if (AllocationReportWriter != null)
                        {
                            AllocationReportWriter.Flush();
                        }
                        if (AllocationReportFS != null)
                        {
                            AllocationReportFS.Close();
                        }
                    }
                    
                    MainWindowVM.AllocationReportEnabled = true;
                }
            }
            else
            {
                MessageBox.Show("Output file path is not available. Please add the output file path to save Allocation report.", "", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private int GetInstructionStatus(int ParentID)
        {
            string instructionStatus = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].InstructionStatus;
            // Status text is compared in lower case: 1 for fully or partially split, 2 when it
            // holds both deleted and fully executed, 0 otherwise, which excludes the parent. The
            // split test runs first, so it wins when both match.
            if (instructionStatus.ToLower().Contains("fully split") || instructionStatus.ToLower().Contains("partially split"))
            {
                return 1;
            }
            else if (instructionStatus.ToLower().Contains("deleted") && instructionStatus.ToLower().Contains("fully executed"))
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Gets the allocation file sequence number that is to be generated in the next iteration
        /// </summary>
        /// <returns> 
        ///         Allocation file with next seq number appended
        /// </returns>
        public string GetNextSeq(string OutPutPath, string AllocationReportFileName, DateTime LastIncrementalFileTime,
            DateTime TodaysDateTime,bool IncrementalFile)
        {
            string outputFilePath = string.Empty;
            // Incremental files go into a per-day subfolder named AllocationReport_ plus day,
            // month and two-digit year of TodaysDateTime; full reports go straight into the output
            // path.
            string dirName = string.Format("AllocationReport_{0}{1}{2}", TodaysDateTime.Date.ToString("dd"), TodaysDateTime.Date.ToString("MM"), TodaysDateTime.Date.ToString("yy"));
            string NextFileSeq = "1";
            StringBuilder LastIncrementalFileSeq = new StringBuilder(255);

            if (IncrementalFile)
                outputFilePath = Path.Combine(OutPutPath + "\\" + dirName);
            else
                outputFilePath = Path.Combine(OutPutPath); // To store the All_Allocation_Report in current date 

            // The folder is created on first use, along with any missing parent folders.
            if (!Directory.Exists(outputFilePath))
            {
                Directory.CreateDirectory(outputFilePath);
            }
            string FilePath = outputFilePath + "//" + AllocationReportFileName;
            // Get the file created datetime and compare it to the todays date
            if (Convert.ToDateTime( LastIncrementalFileTime.Date.ToString()) <  Convert.ToDateTime( TodaysDateTime.Date.ToString()))
            {
                NextFileSeq = "1";
            }
            else
            {
                TitleBarHelperClass.GetPrivateProfileString("INST File Time", "Last File Seq", "0", LastIncrementalFileSeq, 255, MainWindowVM.INSTINIPath.ToString());
                NextFileSeq = LastIncrementalFileSeq.ToString();
                NextFileSeq = Convert.ToString(Convert.ToInt32(NextFileSeq) + 1);
            }

            // Full reports are named with date and time as ddMMyyyy_HHmmss and leave the INI
            // sequence alone; incremental files use ddMMyyyy_ plus the sequence, which is written
            // back so the next run on the same day continues from it.
            if(!IncrementalFile)
            {
                FilePath = FilePath + TodaysDateTime.ToString("ddMMyyyy") + "_" + TodaysDateTime.ToString("HHmmss");
            }
            else
            {
                FilePath =  FilePath +  TodaysDateTime.ToString("ddMMyyyy") +"_"+ NextFileSeq;
                TitleBarHelperClass.WritePrivateProfileString("INST File Time", "Last File Seq", NextFileSeq, MainWindowVM.INSTINIPath.ToString());
            }

            return FilePath + ".csv";
        }


        /// <summary>
        /// Sends the parent instruction update with the execution intimation flag set
        /// </summary>
        /// <param name="ParentID"></param>
        public  void SendParentUpdateForExecutionIntimationFlagForFE(int ParentID)
        {
            // Rebuilds a ParentInstructionModel from the stored parent with ExecutionIntimation
            // set to true and sends it. ParentID must be a key of ParentInstructionMemory, since
            // every field is read through its indexer without a check.
            localDummyParentInstructionModel = new ParentInstructionModel();
            localDummyParentInstructionModel.ScripCode = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].ScripCode;
            localDummyParentInstructionModel.ScripID = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].ScripID;
            localDummyParentInstructionModel.ISIN = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].ISIN;
            localDummyParentInstructionModel.ExecutionIntimation = true;
            localDummyParentInstructionModel.ParentInstructionID = ParentID;
            localDummyParentInstructionModel.Quantity = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].Quantity;
            localDummyParentInstructionModel.PendingQuantity = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].PendingQuantity;
            localDummyParentInstructionModel.Price = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].Price;
            localDummyParentInstructionModel.PriceCondition =MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].PriceCondition;
            localDummyParentInstructionModel.ConditionPrice = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].ConditionPrice;
            localDummyParentInstructionModel.Account = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].Account;
            localDummyParentInstructionModel.BuyOrSell = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].BuyOrSell;
            localDummyParentInstructionModel.IsDeleted = false;
            localDummyParentInstructionModel.Remarks = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].Remarks;
            localDummyParentInstructionModel.InternalRemarks = MainWindowVM.GetInstance.ParentInstructionMemory[ParentID].InternalRemarks;
            localDummyParentInstructionModel.UserId = UtilityLoginDetails.GETInstance.InstId;
            localDummyParentInstructionModel.DealerId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
            localDummyParentInstructionModel.InitiateFrom = 0;
            // An ID of 0 makes the request an add with empty LastUpdated; any other ID is an
            // update carrying the stored LastUpdated. The same A or U choice is passed to the
            // processor at the end.
            localDummyParentInstructionModel.AUDFlag = localDummyParentInstructionModel.ParentInstructionID ==0 ? "A" : "U";
            if (localDummyParentInstructionModel.AUDFlag == "A") localDummyParentInstructionModel.LastUpdated = string.Empty;
            else localDummyParentInstructionModel.LastUpdated = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].LastUpdated;
            // Fund managers copy identity fields from the stored parent and resolve display names
            // through DealerMemory keys built as member * 10000 + trader; each lookup is guarded,
            // so a missing dealer leaves that name unset.
            if (UtilityLoginDetails.GETInstance.NewRole == "Fund Manager") //for fundmanger
            {
                ParentInstructionModel model = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID];
                int dealerMemory = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                localDummyParentInstructionModel.InstMember = model.InstMember;
                localDummyParentInstructionModel.InstTrader = model.InstTrader;
                localDummyParentInstructionModel.FundManagerId = model.FundManagerId;
                localDummyParentInstructionModel.BoltMember = model.BoltMember;
                localDummyParentInstructionModel.BoltTrader = model.BoltTrader;
                localDummyParentInstructionModel.CreatedMemberBy = model.CreatedMemberBy;
                localDummyParentInstructionModel.CreatedTraderBy = model.CreatedTraderBy;
                localDummyParentInstructionModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                localDummyParentInstructionModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                int localFundMangerCompositeKey = UtilityLoginDetails.GETInstance.InstId * 10000 + model.FundManagerId;
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(localFundMangerCompositeKey))
                {
                    localDummyParentInstructionModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[localFundMangerCompositeKey].DealerName;
                }
                int localcreatedByCompositeKey = model.CreatedMemberBy * 10000 + model.CreatedTraderBy;
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(localcreatedByCompositeKey))
                {
                    localDummyParentInstructionModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[localcreatedByCompositeKey].ShortName;//displaytrader name 
                    localDummyParentInstructionModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[localcreatedByCompositeKey].DealerName;//displaytrader name 
                    localDummyParentInstructionModel.OnBehalfDealer = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].OnBehalfDealer;
                }
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(dealerMemory))
                {
                    localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[dealerMemory].ShortName;//displaytrader name - replace the traderid wiht trader name
                    localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[dealerMemory].DealerName;//displaytrader name - replace the traderid wiht trader name
                }
                localDummyParentInstructionModel.UserInstId = model.UserInstId;
            }

            // Dealers and chief dealers fill the same fields only for updates, copying display
            // names from the stored parent; the lookup of the logged-in dealer is unguarded and
            // throws if that key is absent from DealerMemory.
            if (UtilityLoginDetails.GETInstance.NewRole == "Dealer"|| UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)
            {
                if (localDummyParentInstructionModel.AUDFlag == "U")
                {
                    ParentInstructionModel model = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID];
                    int dealerMemory = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.InstMember = model.InstMember;
                    localDummyParentInstructionModel.InstTrader = model.InstTrader;
                    localDummyParentInstructionModel.FundManagerId = model.FundManagerId;
                    localDummyParentInstructionModel.BoltMember = model.BoltMember;
                    localDummyParentInstructionModel.BoltTrader = model.BoltTrader;
                    localDummyParentInstructionModel.CreatedMemberBy = model.CreatedMemberBy;
                    localDummyParentInstructionModel.CreatedTraderBy = model.CreatedTraderBy;
                    localDummyParentInstructionModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.FundManagerName = model.FundManagerName;
                    localDummyParentInstructionModel.DisplayCreatedMemberBy = model.DisplayCreatedMemberBy;
                    localDummyParentInstructionModel.DisplayCreatedTraderBy = model.DisplayCreatedTraderBy;
                    localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[dealerMemory].ShortName;
                    localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[dealerMemory].DealerName;
                    localDummyParentInstructionModel.OnBehalfDealer = model.DisplayCreatedTraderBy;//It represents the dealer who created instruction on behalf of the logged user
                    localDummyParentInstructionModel.UserInstId = model.UserInstId;
                }
            }
            // The model is published on MemoryManager before sending; the processor is created on
            // first use and reused afterwards.
            MemoryManager.DummyParentInstructionModel = localDummyParentInstructionModel;
            if (EInstituteParentInstructionProcessor == null)
            {
                EInstituteParentInstructionProcessor = new INSTAuthenticationProcessor();
            }
            EInstituteParentInstructionProcessor.ProcessInstitueParentInstructionRequest(localDummyParentInstructionModel, localDummyParentInstructionModel.ParentInstructionID == 0 ? "A" : "U", false);

        }
        #endregion
    }
}
