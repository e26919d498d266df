/*
 * Drives the view model for the parent/split instruction screen. The constructor sets button and
 * panel visibility from MemoryManager permission flags and attaches the auto-recall handler. A
 * background thread watches MainWindowVM's shared recall queue and recalls split instructions
 * whose timer has run out. LoadSplitInstruction rebuilds the split grid from the shared
 * SplitInstructionMemory for the selected parents, filtered by status. Column profiles come from
 * SQLite: GetProfileForWindow picks a profile name, ExecuteUserDefaultProfile runs the query and
 * keeps the reader in a field, and the grid columns are hidden and then shown, ordered and sized
 * row by row. The recall thread and the UI share the queue under RecallMemoryQueueLock, and the
 * thread pauses on the AutoRecallThread wait handle after each recall.
 */
namespace CommonFrontEnd.ViewModel.Institution
{
    #region All NameSpaces Used
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Global;
    using CommonFrontEnd.Model.Institution;
    using CommonFrontEnd.Model.Profiling;
    using CommonFrontEnd.Processor.INST;
    using CommonFrontEnd.SharedMemories;
    using CommonFrontEnd.View.Institution;
    using CommonFrontEnd.ViewModel.DigitalClock;
    using CommonFrontEnd.ViewModel.Profiling;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Threading;
    #endregion

    /// <summary>
    /// This class has all the functionality related for View Model
    /// </summary>
    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
        #region Pulbic Members

        #region Error log fields

        /// <summary>
        /// These four strings are passed to the institute error log on each validation failure in
        /// CloneParentInstruction. That method empties them first, so those log entries carry empty
        /// property text.
        /// </summary>
        private string propertyNameAndValueText1 = string.Empty;
        private string propertyNameAndValueText2 = string.Empty;
        private string propertyNameAndValueText3 = string.Empty;
        private string propertyNameAndValueText4 = string.Empty;

        #endregion

        /// <summary>
        /// for user defined profile
        /// </summary>
        public string ProfileNm = string.Empty;
        /// <summary>
        /// for hidden
        /// </summary>
        public SQLiteDataReader oSQLiteDataReaderHL = null;
        /// <summary>
        /// for hidden
        /// </summary>
        public SQLiteDataReader obSQLiteDataReaderHL = null;
        /// <summary>
        /// for hidden
        /// </summary>
        public string ProfileNmHL = string.Empty;

        #endregion Pulbic Members

        #region Private Members

        //STP-6303

        StreamWriter AllocationReportWriter = null;

        FileStream AllocationReportFS = null;

        StreamWriter writer = null;
        FileStream fs1 = null;

        //T2RTWO-89 File Scheme start

        /// <summary>
        /// Path of the file for parent window
        /// </summary>
        public string Path2 = string.Empty;
        /// <summary>
        /// Path of the folder for parent window
        /// </summary>
        public string folderpath2 = string.Empty;
        /// <summary>
        /// Sequence number of the parent window
        /// </summary>
        public string SeqNo = string.Empty;
        /// <summary>
        /// Parent Batch name
        /// </summary>
        public string ParentBatchFileName = string.Empty;
        /// <summary>
        /// List To Hold Order For Queue
        /// </summary>
        public List<object> BatchOrderQueue = new List<object>();

        public string ParentBatchFileNameUploaded = string.Empty;
        /// <summary>
        /// Message Prompt for Allocation File
        /// </summary>

        public bool ShowAllocationFileMessage = false;

        #region Sort & Filter

        public int dgIndex = 0;

        #endregion

        private bool _IsFromBatch = false;
        private List<ParentInstructionModel> _SelectedParentInstructionList = new List<ParentInstructionModel>();
        private List<MainInstructionModel> _SelectedSplitInstructionList = new List<MainInstructionModel>();
        private string _isVisibleExecuteExchange = ConstantMessages.Collapsed;

        /// <summary>
        /// For dealer tab of search
        /// </summary>
        private string _FilterTxtDealer = string.Empty;
        /// <summary>
        /// For scrip tab of search
        /// </summary>
        private string _ScripTextbox = string.Empty;
        /// <summary>
        /// For buy/sell
        /// </summary>
        private string _BuySell = string.Empty;
        /// <summary>
        /// For account name
        /// </summary>
        private string _AccountNameTextBox = string.Empty;
        /// <summary>
        /// For db datareader
        /// </summary>
        public SQLiteDataReader oSQLiteDataReader = null;
        /// <summary>
        /// for hidden
        /// </summary>
        public SQLiteDataReader obSQLiteDataReader = null;

        /// <summary>
        /// For CollectionView
        /// </summary>
        public CollectionViewSource viewSource = null;

        public bool RecallFlag = false;

        private bool _isParentInfoEnabled = true;
        private bool _isSplitInfoEnabled = true;

        #endregion Private Members

        /// <summary>
        /// Instance of Authentication Processor.
        /// </summary>
        private INSTAuthenticationProcessor EInstituteSplitInstructionProcessor = null;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InstitutionParentSplitInstructionViewModel" /> class.
        /// </summary>
        public InstitutionParentSplitInstructionViewModel()
        {
            // Initialize runs first. The visibility properties below are assigned afterwards, so
            // they end up with the MemoryManager-driven values whatever Initialize set.
            Initialize();
            // The parent add/update/delete permission drives both the delete-request flag and the
            // parent panel visibility: false hides, true shows.
            if (!MemoryManager.ParentInstructionManualAddUpdateDeleteFlag)
            {
                IsParentDeleteRequestSubmited = false;
                ParentInstructionVisibility = false;
            }
            else
            {
                IsParentDeleteRequestSubmited = true;
                ParentInstructionVisibility = true;
            }

            // The split permission also sets MainWindowVM.IsSplitInstructionEnabled. The main
            // window's split option therefore switches together with this screen's split,
            // bulk-change and split panel visibility.
            if (!MemoryManager.SplitInstructionManualAddUpdateDeleteFlag)
            {
                ButtonSplitVisibility = false;
                SplitVisibility = false;
                MainWindowVM.IsSplitInstructionEnabled = false;
                ButtonBulkChangeVisibility = false;
            }
            else
            {
                ButtonSplitVisibility = true;
                SplitVisibility = true;
                MainWindowVM.IsSplitInstructionEnabled = true;
                ButtonBulkChangeVisibility = true;
            }


            // The upload button is shown only when parent instruction file upload is permitted.
            if (!MemoryManager.ParentInstructionFileUploadFlag)
            {
                ParentUploadVisibility = false;
            }
            else
            {
                ParentUploadVisibility = true;
            }


            // The recall button is shown only when MemoryManager.InstructionRecallFlag is set.
            if (!MemoryManager.InstructionRecallFlag)
            {
                ButtonRecallVisibility = false;
            }
            else
            {
                ButtonRecallVisibility = true;
            }


            // This subscription connects the recall thread to AutoRecallSplitInstruction. The
            // thread calls OnRecallSplit.Invoke directly, so a handler must be attached before it
            // reaches an expired entry.
            OnRecallSplit += AutoRecallSplitInstruction;
        }
        #endregion Constructor


        /// <summary>
        /// Setting up columns from profile
        /// </summary>
        private void SetColumnProfiling()
        {
            // The returned name is used as the profile to apply. An empty result falls back to the
            // master "DEFAULT" column list.
            string Default = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
            if (Default.Equals(string.Empty) || string.IsNullOrEmpty(Default))
                GetProfileForWindow("DEFAULT");
            else
                GetProfileForWindow(Default);
        }

        /// <summary>
        /// Recall Thread
        /// </summary>
        public void StartSplitInstTimer()
        {
            // There is one recall thread per view model: once SplitInstThread is set, repeated
            // calls do nothing. IsBackground lets the process exit without waiting for the
            // thread's endless loop.
            if (SplitInstThread == null)
            {
                SplitInstThread = new Thread(this.SplitInstRecallThreadMethod);
                SplitInstThread.Priority = ThreadPriority.Normal;
                SplitInstThread.Name = "SplitInstRecallThread";
                SplitInstThread.IsBackground = true;
                SplitInstThread.Start();
            }
        }

        /// <summary>
        /// Recall Thread Method
        /// </summary>
        private void SplitInstRecallThreadMethod()
        {
            try
            {
                // The key packs institute and dealer into one integer; for example, InstId 12 and
                // DealerId 34 give 120034. The queue entry's key is built the same way from
                // CreatedTraderBy, so the comparison tests whether this dealer created the
                // instruction.
                int login_id = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                // The loop polls endlessly. The inner catch logs any failure, and the loop carries
                // on with whatever is at the head of the queue.
                while (true)
                {
                    try
                    {
                        // Count is read without the lock; the head itself is read under
                        // RecallMemoryQueueLock.
                        if (MainWindowVM.GetInstance.TempSplitInstructionMemory.Count > 0)
                        {
                            // le is the queue head, a key into SplitInstructionMemory. The queue
                            // holds only keys, and every detail below is read from the dictionary
                            // by that key.
                            int le = 0;
                            lock (MainWindowVM.RecallMemoryQueueLock)
                            {
                                // The head of the queue is only read here, not removed. It is
                                // dequeued further down once its timeout has passed, or at once
                                // if another dealer created it, so entries
                                // are handled strictly in queue order.
                                le = MainWindowVM.GetInstance.TempSplitInstructionMemory.ElementAt(0);
                            }
                            // Entries created by other dealers are dequeued at once in the else
                            // branch. Only this dealer's entries wait at the head for their timer.
                            int loginid = UtilityLoginDetails.GETInstance.InstId * 10000 + MainWindowVM.GetInstance.SplitInstructionMemory[le].CreatedTraderBy;
                            if (login_id == loginid)
                            {
                                TimeSpan ts = new TimeSpan(CustomDigitalWindowVM.GetInstance.CustomTodaysTime.Hour, CustomDigitalWindowVM.GetInstance.CustomTodaysTime.Minute, CustomDigitalWindowVM.GetInstance.CustomTodaysTime.Second);

                                // AutoRecallTimer is in seconds, as the TimeSpan(0, 0, time) below
                                // shows. Zero is replaced by 99999 seconds (27 h 46 m 39 s), so a
                                // zero setting does not expire within a day.
                                int time = INSTAuthenticationProcessor.iNSTFilesettingsModel.AutoRecallTimer;
                                if (time == 0)
                                {
                                    time = 99999;
                                }
                                TimeSpan ts1 = new TimeSpan(0, 0, time);

                                DateTime dateTime1 = DigitalClock.CustomDigitalWindowVM.GetInstance.CustomTodaysTime;
                                // The age is measured on the custom digital clock, not the system
                                // clock, against the entry's LastUpdated converted with
                                // Convert.ToDateTime.
                                DateTime dateTime2 = Convert.ToDateTime(MainWindowVM.GetInstance.SplitInstructionMemory[le].LastUpdated);

                                // Example: with a timer of 60 and LastUpdated 10:00:00, at
                                // 10:00:59 the difference is 59 s and the entry stays at the head
                                // to be checked again. From 10:01:00 it is dequeued.
                                if (dateTime1 - dateTime2 >= ts1)
                                {
                                    lock (MainWindowVM.RecallMemoryQueueLock)
                                    {
                                        // The dequeue happens before the status check. An expired
                                        // entry that no longer qualifies is therefore dropped
                                        // without a recall.
                                        MainWindowVM.GetInstance.TempSplitInstructionMemory.Dequeue();
                                    }
                                    // Contains("AR") also matches other status names holding AR,
                                    // such as ARR and ARS. AutoRecallSplitInstruction then acts
                                    // only on exactly AR with RequestType "Add". The last test
                                    // requires the instruction's current dealer to equal its
                                    // creator.
                                    if (MainWindowVM.GetInstance.SplitInstructionMemory[le].InstructionStatus.ToString().Contains("AR") && MainWindowVM.GetInstance.SplitInstructionMemory[le].AUDFlag.Contains("A") && MainWindowVM.GetInstance.SplitInstructionMemory[le].DealerId == MainWindowVM.GetInstance.SplitInstructionMemory[le].CreatedTraderBy)
                                    {
                                        MainInstructionModel m = MainWindowVM.GetInstance.SplitInstructionMemory[le];
                                        // Invoke runs the handler synchronously on this worker
                                        // thread. The recall request is therefore sent before the
                                        // popup is queued and before the wait below.
                                        OnRecallSplit.Invoke(m);
                                        // The acknowledgement popup appears only when
                                        // SplitAutoRecallDialog is false. The text is built on the
                                        // UI thread through the dispatcher, reading
                                        // SplitInstructionMemory[le] at the moment the dispatcher
                                        // runs it.
                                        if (!CommonFunctions.SplitAutoRecallDialog)
                                        {
                                            Task.Factory.StartNew(() =>
                                            {
                                                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                {
                                                    string Buy_Sell = string.Empty, AutoRecallAck = string.Empty;
                                                    if (MainWindowVM.GetInstance.SplitInstructionMemory[le].BuyOrSell.Contains("B"))
                                                    {
                                                        Buy_Sell = "Buy";
                                                    }
                                                    else if (MainWindowVM.GetInstance.SplitInstructionMemory[le].BuyOrSell.Contains("S"))
                                                    {
                                                        Buy_Sell = "Sell";
                                                    }
                                                    AutoRecallAck = Buy_Sell + " Split Instruction on " + MainWindowVM.GetInstance.SplitInstructionMemory[le].ScripID + " " + MainWindowVM.GetInstance.SplitInstructionMemory[le].SplitQuantity + "@" + MainWindowVM.GetInstance.SplitInstructionMemory[le].ConditionPrice + " with scheme " + MainWindowVM.GetInstance.SplitInstructionMemory[le].Scheme + " is Auto-Recalled.";
                                                    CustomMessageBoxVM.GetInstance.SplitAutoRecallShowDialog(AutoRecallAck, "Information", "ParentSplitView");
                                                }));
                                            });
                                        }

                                        // After each recall the thread blocks here until
                                        // MainWindowVM.AutoRecallThread is signalled. The next
                                        // queue entry is not examined until then.
                                        MainWindowVM.AutoRecallThread.WaitOne();
                                    }
                                }
                            }
                            else
                            {
                                // An entry from another dealer is removed without any timing
                                // check.
                                lock (MainWindowVM.RecallMemoryQueueLock)
                                {
                                    MainWindowVM.GetInstance.TempSplitInstructionMemory.Dequeue();
                                }
                            }


                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(ex, -1);
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch only sees failures outside the loop, such as reading the login
                // details. After that the thread ends.
                ExceptionUtility.LogError(ex, -1);
            }
        }

        #region Private Methods


        /// <summary>
        /// Loads the status filter.
        /// </summary>
        private void LoadStatusFilter()
        {
            // ListStatus is rebuilt on every call. SelectedStatus passes through Inactive and
            // Active and ends on All, and each assignment goes through the property setter.
            ListStatus = new List<string>();
            ListStatus.Add("All");
            ListStatus.Add("Active");
            ListStatus.Add("Inactive");
            SelectedStatus = ListStatus[2];
            SelectedStatus = ListStatus[1];
            SelectedStatus = ListStatus[0];
        }


        /// <summary>
        /// Loads the order.
        /// </summary>
        public void LoadSplitInstruction()
        {
            // Nothing happens if SplitInstructionList is null on entry. Otherwise a new collection
            // replaces the old one rather than clearing it.
            if (SplitInstructionList != null && MainWindowVM.GetInstance.SplitInstructionMemory != null)
            {
                SplitInstructionList = new ObservableCollection<MainInstructionModel>();
                // "All" adds every split whose ParentInstructionID matches any selected parent.
                // Example: with parents A and B selected, splits 1 and 2 under A and 3 under B,
                // the list becomes 1, 2, 3. The Any check skips duplicates by SplitInstructionID,
                // scanning the list for each candidate.
                if (SelectedStatus == "All")
                {
                    #region code to show children orders
                    for (int j = 0; j < SelectedParentInstructionList.Count; j++)
                    {
                        foreach (var instruction in MainWindowVM.GetInstance.SplitInstructionMemory.Values.Where(
                            c => c.ParentInstructionID == SelectedParentInstructionList[j].ParentInstructionID))
                        {
                            if (!SplitInstructionList.Any(x => x.SplitInstructionID == instruction.SplitInstructionID))
                            {
                                SplitInstructionList.Add(instruction);
                            }

                        }
                    }
                    #endregion

                }
                // With "All" this block adds nothing, because neither status branch matches. It
                // lets Active or Inactive run when either a single parent is selected or the
                // multi-selection is non-empty.
                if ((SplitInstructionList != null && MainWindowVM.GetInstance.SplitInstructionMemory != null && SelectedParentInstruction != null) || SelectedParentInstructionList.Count > 0)
                {
                    if (SelectedStatus == "Active")
                    {
                        #region code to show children orders
                        for (int j = 0; j < SelectedParentInstructionList.Count; j++)
                        {
                            using (var enumerator = MainWindowVM.GetInstance.SplitInstructionMemory.Values.Where(c => c.ParentInstructionID == SelectedParentInstructionList[j].ParentInstructionID).GetEnumerator())
                            {
                                while (enumerator.MoveNext())
                                {
                                    var instruction = enumerator.Current;
                                    if (!SplitInstructionList.Any(x => x.SplitInstructionID == instruction.SplitInstructionID))
                                    {
                                        // Active means status 0, AUR awaiting, Accepted with an
                                        // "Accepted" description, or FE. It also includes any
                                        // entry whose RequestType contains "Update" or the literal
                                        // "Add && Delete", whatever its status.
                                        if (instruction.InstructionStatus == 0
                                                   || (instruction.InstructionStatus == InstructionStatus.AUR && instruction.NewInstructionStatusDescription.ToString().Contains("Awaiting"))
                                                   || (instruction.InstructionStatus == InstructionStatus.Accepted && instruction.NewInstructionStatusDescription.Contains("Accepted"))
                                                   || instruction.InstructionStatus == InstructionStatus.FE || instruction.RequestType.Contains("Update")
                                                   || instruction.RequestType.Contains("Add && Delete"))
                                        {
                                            SplitInstructionList.Add(instruction);
                                        }
                                    }
                                }
                            }
                        }

                        #endregion

                    }
                    else if (SelectedStatus == "Inactive")
                    {
                        #region code to show children orders
                        for (int j = 0; j < SelectedParentInstructionList.Count; j++)
                        {
                            using (var enumerator = MainWindowVM.GetInstance.SplitInstructionMemory.Values.Where(c => c.ParentInstructionID == SelectedParentInstructionList[j].ParentInstructionID).GetEnumerator())
                            {
                                while (enumerator.MoveNext())
                                {
                                    var instruction = enumerator.Current;
                                    if (!SplitInstructionList.Any(x => x.SplitInstructionID == instruction.SplitInstructionID))
                                    {
                                        // Inactive means status R, Rejected, UR or ARS, or a new
                                        // description containing "Deleted". An entry can pass both
                                        // tests, for example RequestType Update with status R, and
                                        // then shows under either filter.
                                        if (instruction.InstructionStatus == InstructionStatus.R || instruction.NewInstructionStatusDescription.Contains("Deleted")
                                                          || instruction.InstructionStatus == InstructionStatus.Rejected || instruction.InstructionStatus == InstructionStatus.UR ||
                                                          instruction.InstructionStatus == InstructionStatus.ARS)
                                        {
                                            SplitInstructionList.Add(instruction);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                    }
                }
            }
        }

        /// <summary>
        /// Loads the order.
        /// </summary>
        private void LoadSplitInstruction(string NewInstructionStatusDescription, MainInstructionModel objSplitInstitutionInstructionModel)
        {
            // Appends only when the description is exactly "Accepted". Unlike the full rebuild, it
            // does no duplicate or parent check.
            if (objSplitInstitutionInstructionModel != null && !string.IsNullOrEmpty(NewInstructionStatusDescription) && SplitInstructionList != null)
            {
                if (NewInstructionStatusDescription == "Accepted")
                {
                    SplitInstructionList.Add(objSplitInstitutionInstructionModel);
                }
            }
        }

        /// <summary>
        /// Auto Recall of the Split Instruction.
        /// </summary>
        public void AutoRecallSplitInstruction(MainInstructionModel AutoRecallSelectedSplitInstruction)
        {
            // Runs on the recall thread through OnRecallSplit. It acts only when
            // IsDealerActiveOrSuspend accepts the dealer and the instruction is an Add in exactly
            // AR status; anything else is ignored without a message.
            if (AutoRecallSelectedSplitInstruction != null)
            {
                if (CommonFunctions.IsDealerActiveOrSuspend(Title))
                {
                    if (AutoRecallSelectedSplitInstruction.RequestType == "Add" && AutoRecallSelectedSplitInstruction.InstructionStatus == InstructionStatus.AR)
                    {
                        // The shared SplitAUD value is set to "R" before the request is built and
                        // sent.
                        UtilityINST.SplitAUD = "R";

                        #region Common methods for Untradable & Signonoff

                        // The model is changed in place before sending. RequestType is derived
                        // from the AUD flag, the status becomes ARR with its enum description, and
                        // the updater fields take this login's institute and dealer IDs.
                        AutoRecallSelectedSplitInstruction.RequestType = CommonFunctions.GetAUDDetails(AutoRecallSelectedSplitInstruction.AUDFlag);
                        AutoRecallSelectedSplitInstruction.NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(AutoRecallSelectedSplitInstruction.SplitInstructionID);
                        AutoRecallSelectedSplitInstruction.InstructionStatus = InstructionStatus.ARR;
                        AutoRecallSelectedSplitInstruction.InstructionStatusDescription = InstructionStatus.ARR.GetEnumDescription();
                        AutoRecallSelectedSplitInstruction.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                        AutoRecallSelectedSplitInstruction.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;

                        // The processor is created on first use and reused for later recalls.
                        if (EInstituteSplitInstructionProcessor == null)
                        {
                            EInstituteSplitInstructionProcessor = new INSTAuthenticationProcessor();
                        }

                        EInstituteSplitInstructionProcessor.ProcessInstitueSplitInstructionRequest(AutoRecallSelectedSplitInstruction);
                        #endregion

                    }
                }
            }
        }


        /// <summary>
        /// Opens the parent instruction window to change the dealer of the selected parent instruction.
        /// </summary>
        public void CloneParentInstruction()
        {
            // ReplyMessage is cleared first, so a message from an earlier attempt does not linger
            // when this one passes or returns early.
            this.ReplyMessage = string.Empty;
            if (CommonFunctions.IsDealerActiveOrSuspend(this.Title))
            {
                #region Error log fields
                propertyNameAndValueText1 = string.Empty;
                propertyNameAndValueText2 = string.Empty;
                propertyNameAndValueText3 = string.Empty;
                propertyNameAndValueText4 = string.Empty;
                #endregion
                // Exactly one parent must be selected; a multi-selection gets the same error as no
                // selection.
                if (SelectedParentInstruction != null && SelectedParentInstructionList.Count == 1)
                {
                    //a trader cannot change a Parent Instruction updated by admin
                    if (CommonFunctions.CheckInstructionFromTraderside(SelectedParentInstruction.CreatedMemberBy))
                    {
                        return;
                    }

                    #region Stop editing Cloning after instruction has been deleted.

                    // The message distinguishes an instruction marked for deletion
                    // (InstructionStatusNew equals MD) from one already deleted.
                    if (SelectedParentInstruction.IsDeleted)
                    {
                        string message_1 = SelectedParentInstruction.InstructionStatusNew == (InstructionStatus.MD.ToString()) ? "Instruction is marked for deletion." : "Instruction deleted. Cannot modify.";
                        MessageBox.Show(message_1, "Error",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }

                    #endregion

                    // The status text is matched case-insensitively. The block applies only when
                    // ButtonModifyValue is false, and it reports through ReplyMessage and the
                    // error log, without a message box.
                    if (SelectedParentInstruction.InstructionStatus.ToLower().Contains("fully executed") && !ButtonModifyValue)
                    {
                        ReplyMessage = "Modification of a fully executed instruction is not allowed by your Admin.";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, SelectedParentInstruction.ParentInstructionID, 0);
                        return;
                    }

                    // Quantity is converted to Int64 and compared with TradedQuantity. For
                    // example, Quantity "500" with 500 traded is fully executed and cannot be
                    // cloned.
                    if (Convert.ToInt64(SelectedParentInstruction.Quantity) == SelectedParentInstruction.TradedQuantity)
                    {
                        string message = "Instruction is Fully Executed. Can not clone";
                        MessageBox.Show(message, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, message, SelectedParentInstruction.ParentInstructionID, 0);
                        return;
                    }
                    // An already open parent instruction window is reused rather than opening a
                    // second one. Only a new window gets its saved location from
                    // GetWindowsLocation.
                    InstitutionParentInstructionView objInstitutionParentInstructionView = Application.Current.Windows.OfType<InstitutionParentInstructionView>().FirstOrDefault();
                    if (objInstitutionParentInstructionView != null)
                    {
                        objInstitutionParentInstructionView.Owner = Application.Current.MainWindow;
                        objInstitutionParentInstructionView.Show();
                        objInstitutionParentInstructionView.Focus();
                    }
                    else
                    {
                        objInstitutionParentInstructionView = new InstitutionParentInstructionView();
                        objInstitutionParentInstructionView.Owner = Application.Current.MainWindow;

                        //To get custom window location
                        CommonFunctions.GetWindowsLocation(objInstitutionParentInstructionView);

                        objInstitutionParentInstructionView.Activate();
                        objInstitutionParentInstructionView.Show();
                    }
                    // After the window is shown, it is registered and the shared parent view model
                    // is switched to update mode for this parent. Its dealer field is disabled and
                    // its title set to "Change Dealer".
                    CommonFunctions.AddInWindowsDict(objInstitutionParentInstructionView);
                    InstitutionParentInstructionViewModel.GetInstance.SelectedParentInstructionId = SelectedParentInstruction.ParentInstructionID;
                    InstitutionParentInstructionViewModel.GetInstance.IsUpdateParentInstruction = true;
                    InstitutionParentInstructionViewModel.GetInstance.IsCloneParent = false;
                    InstitutionParentInstructionViewModel.GetInstance.IsEnableDealer = false; //QUANTTEAM-38268 
                    InstitutionParentInstructionViewModel.GetInstance.Title = "Change Dealer";
                }
                else
                {
                    MessageBox.Show("Please select one parent instruction.", "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }


        /// <summary>
        /// To load the added profile on menu
        /// </summary>
        private void Load_Column_Profile()
        {
            // The same AddSubMenuProfile instance is kept and refilled, so anything bound to it
            // keeps the same reference.
            if (AddSubMenuProfile == null)
                AddSubMenuProfile = new ObservableCollection<string>();
            AddSubMenuProfile.Clear();
            ObservableCollection<string> lst = CommonFunctions.LoadColumnProfileForWindows(_columnProfiling);
            foreach (var item in lst)
            {
                AddSubMenuProfile.Add(item);
            }
        }

        /// <summary>
        /// To do some opertion on submenu selection
        /// </summary>
        /// <param name="sender">Object sending by submenus</param>
        public void OnSubmenuSelection(object sender)
        {
            // sender must be the RoutedEventArgs of a menu click; the header text of its
            // OriginalSource is taken as the profile name. Any other sender leaves se null and the
            // next line throws.
            RoutedEventArgs se = sender as RoutedEventArgs;
            string profileName = ((HeaderedItemsControl)se.OriginalSource).Header.ToString();
            SelectedProfilename = profileName;
            ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfiling);
            ObservableCollection<ColumnProfilingModel> collection = new ObservableCollection<ColumnProfilingModel>();
            collection = ColumnProfilingVM.FetchedColumnsFromMemory;
            List<string> lst = new List<string>();
            for (int i = 0; i < collection.Count; i++)
            {
                string name = collection.Select(x => x.ColProfile).FirstOrDefault();
                if (profileName == name)
                {
                    lst.Add(collection[i].ColumnName);
                }
            }
            // Applies the chosen profile to the grid's columns.
            GetProfileForWindow(profileName);
        }

        /// <summary>
        /// Getting profile to manipulate columns
        /// </summary>
        /// <param name="DefProfileName">Default Profile Name</param>        
        private void GetProfileForWindow(string DefProfileName)
        {
            try
            {
                // Index 0 is the connection used for the master column list and index 1 the one
                // used for user profile queries in ExecuteUserDefaultProfile.
                MasterSharedMemory.oDataAccessLayer.Connect(0);
                MasterSharedMemory.oDataAccessLayer.OpenConnection(0);
                MasterSharedMemory.oDataAccessLayer1.Connect(1);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection(1);
                DataGrid _dg = null;
                // The grid comes from the open InstitutionParentSplitInstructionView. If none is
                // open, FirstOrDefault returns null, and the resulting exception is caught and
                // logged below with the columns left as they were.
                _dg = Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault().DataGridParentInstruction;
                bool IsDefaultExist = CommonFunctions.CheckForDefaultProfile(_columnProfiling);
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                // A named profile other than DEFAULT is used as given in both branches. DEFAULT or
                // empty becomes USERDEFAULT when CheckForDefaultProfile reports a saved default,
                // otherwise DEFAULT. Example: "DEFAULT" with a saved default gives USERDEFAULT;
                // "MyView" stays MyView.
                if (IsDefaultExist)
                {
                    //************if profile is saved, fetch columns from user_defined_profile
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
                // Every column is hidden first, so only columns named by profile rows end up
                // visible.
                ObservableCollection<DataGridColumn> colllist = _dg.Columns;
                foreach (DataGridColumn item in colllist)
                {
                    item.Visibility = Visibility.Hidden;
                }
                var count = 0;
                // Row order sets column order: DisplayIndex takes count, which advances for every
                // row read, including rows that match no column.
                while (obSQLiteDataReader.Read())
                {
                    var colName = string.Empty;
                    int widthvalue = 30;
                    // DEFAULT rows come from MASTER_COLUMN_LIST with a FieldName column; every
                    // other profile reads USER_DEFINED_PROFILE with ColumnName. Width defaults to
                    // 30 when empty.
                    if (ProfileNm == "DEFAULT")
                    {
                        colName = obSQLiteDataReader["FieldName"]?.ToString().Trim();
                        // This reads Width through oSQLiteDataReader. ExecuteUserDefaultProfile
                        // returns that same field, so it is the reader also held in
                        // obSQLiteDataReader.
                        string widthstring = oSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(widthstring))
                            widthvalue = Convert.ToInt32(widthstring);
                    }
                    else
                    {
                        colName = obSQLiteDataReader["ColumnName"]?.ToString().Trim();
                        string widthstring = obSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(widthstring))
                            widthvalue = Convert.ToInt32(widthstring);
                    }
                    string ColumnName = string.Empty;
                    try
                    {
                        // Names look like "Header(Property)": "Scrip Name(ScripID)" gives ScripID,
                        // which is matched against SortMemberPath. Without "(" there is no index
                        // 1; the exception is caught and the whole name is used.
                        ColumnName = colName.Split('(')[1].Split(')')[0];
                    }
                    catch (Exception)
                    {
                        ColumnName = colName;
                    }

                    DataGridColumn ColDetail = null;
                    try
                    {
                        ColDetail = _dg.Columns.Where(x => x.SortMemberPath == ColumnName).FirstOrDefault();
                        // Columns in this list are still shown in the grid but left out of the PDF
                        // header lists. Other columns add the text before "(" as the header and
                        // the property name as the key.
                        if (!new[] { "DisplayCreatedMemberBy", "ParentInstructionID", "DisplayUpdatedMemberBy", "DisplayUpdatedTraderBy", "ScripCode", "ISIN", "UserInstID", "ParentPercentExecution", "LTPBSE", "LTPNSE" }.Any(x => x.Equals(ColumnName)))
                        {
                            Column_list_pdf_Header.Add(colName.Split('(')[0]);
                            Column_list_pdf_Header_split.Add(ColumnName);
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (ColDetail != null)
                    {
                        ColDetail.Visibility = Visibility.Visible;
                        ColDetail.DisplayIndex = count;
                        ColDetail.Width = widthvalue;
                    }
                    count++;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // Connections are closed only when both instance layers exist. ClearAllPools then
                // removes pooled SQLite connections.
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
        /// To insert the user defined column data
        /// </summary>
        /// <param name="ProfileNm">Profile Name</param> 
        /// <returns>returns the sql data resder</returns>
        private SQLiteDataReader ExecuteUserDefaultProfile(string ProfileNm)
        {
            try
            {
                String Query = string.Empty;
                if (oDataAccessLayer == null)
                    oDataAccessLayer = new DataAccessLayer();

                #region If Profile name is Default 
                // An empty name or DEFAULT reads the master list for 'Parent Instruction View',
                // limited to rows with FEColumns 1 or 3 and DefaultColumns 1 or 2.
                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayer.OpenConnection(0);
                    Query = "SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3')  AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='Parent Instruction View'";
                    oSQLiteDataReader = oDataAccessLayer.ExecuteDataReader(0, Query, CommandType.Text, null);
                }
                #endregion

                #region If Profile name is USERDEFAULT
                else if (ProfileNm == "USERDEFAULT")
                {
                    // USERDEFAULT reads this screen's rows with MemberID and TraderID '-1' and
                    // DefProfile True or TRUE, whatever their profile name.
                    oDataAccessLayer1.OpenConnection(1);
                    Query = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfiling + "' AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, Query, CommandType.Text, null);
                }
                #endregion
                #region If Profile name is other
                else
                {
                    oDataAccessLayer1.OpenConnection(1);
                    // Single quotes in the profile name are doubled, so Desk's becomes 'Desk''s'
                    // inside the SQL literal.
                    Query = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + _columnProfiling + "' AND ProfileName ='" + (ProfileNm == null ? null : ProfileNm.Replace("'", "''")) + "'";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, Query, CommandType.Text, null);
                }
                #endregion
                // The reader is stored in oSQLiteDataReader before it is returned. On an exception
                // the error is logged and the field's earlier value, a previous reader or null, is
                // returned; a null reader makes Read throw in GetProfileForWindow, which logs it.
                return oSQLiteDataReader;
            }

            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            { }
            return oSQLiteDataReader;
        }
        #endregion Private Methods
    }

}
