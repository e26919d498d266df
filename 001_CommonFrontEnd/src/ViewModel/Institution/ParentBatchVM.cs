/*
 * Validates the rows of a parent-instruction batch file and submits the first validated row as an
 * add, update or delete. AddInstructionToBatchMemory checks each 12-field string array column by
 * column and stops each row at its first failure. If any row fails, the static
 * ParentBatchCollection is emptied, an error window is queued and the batch window closes.
 * Submit_Click routes row 0 by its A, U or D flag to a builder that fills a ParentInstructionModel
 * from the in-memory dealer and instruction stores and sends it. It then moves the source file,
 * optionally uploading it over SFTP. Batch rows, errors and the window reference are static and
 * shared by both steps.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.ViewModel.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    class ParentBatchVM : BaseViewModel
    {
        /// <summary>
        /// Scratch model shared by every check and submit method below. Each one replaces it with a
        /// new instance before use, so its contents only describe the most recent call. The add and
        /// update builders also publish it through
        /// SharedMemories.MemoryManager.DummyParentInstructionModel before sending it.
        /// </summary>
        private static ParentInstructionModel localDummyParentInstructionModel;
        /// <summary>
        /// Backing field for GetInstance. It is public, so assigning it replaces the instance that
        /// GetInstance hands out afterwards.
        /// </summary>
        public static ParentBatchVM _getinstance;
        private RelayCommand _CloseWindowsOnEscape;
        private RelayCommand _SubmitCommand;
        private RelayCommand _CanceloCommand;
        /// <summary>
        /// Reference to the open ParentBatch window. It is refreshed from
        /// Application.Current.Windows when a load starts and when the window is dismissed. The
        /// load loop and AddUpdateParentInstructionThroughBatch write to its controls directly, so
        /// both need it to be non-null.
        /// </summary>
        public static ParentBatch mWindow = null;
        /// <summary>
        /// Created on first use by the add and update builders, then reused for every later
        /// request.
        /// </summary>
        public static INSTAuthenticationProcessor EInstituteParentInstructionProcessor = null;
        /// <summary>
        /// Rows that passed every check in the latest load. The submit path reads only index 0. The
        /// collection is emptied whenever a load reports any error and when the window is
        /// dismissed.
        /// </summary>
        private static ObservableCollection<ParentBatchModel> _oParentBatchCollection;
        // true if the order has been submitted from the batch ; else false.
        // to set the quantity in per order submission in Institute! 
        private static bool _IsFromBatch = false;
        /// <summary>
        /// Raises a static change notification so static bindings refresh. Each add, update and
        /// delete builder sets it to true before building its request.
        /// </summary>
        public static bool IsFromBatch
        {
            get { return _IsFromBatch; }
            set
            {
                _IsFromBatch = value;
                NotifyStaticPropertyChanged("IsFromBatch");
            }
        }

        private static bool _IsCloneFromBatch = false;
        /// <summary>
        /// Unlike IsFromBatch, the setter raises no change notification, so bindings are not told
        /// when the value changes.
        /// </summary>
        public static bool IsCloneFromBatch
        {
            get { return _IsCloneFromBatch; }
            set
            {
                _IsCloneFromBatch = value;
            }
        }

        /// <summary>
        /// Creates the shared instance on first access. The constructor reassigns the static
        /// ParentBatchCollection, so constructing any other ParentBatchVM also swaps out the
        /// collection that static code and bindings use.
        /// </summary>
        public static ParentBatchVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new ParentBatchVM();
                }
                return _getinstance;
            }
        }

        /// <summary>
        /// Created once on first access and reused. It runs CloseWindowsOnEscape_Click, which hides
        /// the window rather than closing it.
        /// </summary>
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand((e) => CloseWindowsOnEscape_Click()));
            }
        }

        public RelayCommand SubmitCommand
        {
            get
            {
                return _SubmitCommand ?? (_SubmitCommand = new RelayCommand((e) => Submit_Click()));
            }
        }

        /// <summary>
        /// Cancel uses the same handler as Escape. Cancelling therefore also clears the loaded rows
        /// and, in incremental SFTP mode, deletes the staged local file.
        /// </summary>
        public RelayCommand CanceloCommand
        {
            get
            {
                return _CanceloCommand ?? (_CanceloCommand = new RelayCommand((e) => CloseWindowsOnEscape_Click()));
            }
        }

        /// <summary>
        /// Setting a new collection raises a static change notification so bindings pick up the
        /// replacement. Adding to or clearing the existing collection notifies through
        /// ObservableCollection itself.
        /// </summary>
        public static ObservableCollection<ParentBatchModel> ParentBatchCollection
        {
            get { return _oParentBatchCollection; }
            set
            {
                _oParentBatchCollection = value;
                NotifyStaticPropertyChanged("ParentBatchCollection");
            }
        }

        /// <summary>
        /// Holds one entry per rejected row, each with that row's numbered error text. It is
        /// cleared at the start of each load, and its count decides whether the error window opens.
        /// The setter raises no change notification.
        /// </summary>
        private static ObservableCollection<string> _ErrorCollection = new ObservableCollection<string>();
        public static ObservableCollection<string> ErrorCollection
        {
            get { return _ErrorCollection; }
            set
            {
                _ErrorCollection = value;
            }
        }

        /// <summary>
        /// Passed by ref to every Validations call so those helpers can set a category. Nothing in
        /// this class reads it back.
        /// </summary>
        public static string Message_Category = string.Empty;
        /// <summary>
        /// Per-row error counter, reset to zero at the start of each row. A row joins the batch
        /// only if the counter is still zero when its checks finish. TotalErrorCount sums these
        /// counts over one load. RecordCount counts the rows read and feeds
        /// ParentBatchLoadFileErrorsVM.TotalCount.
        /// </summary>
        public static int ErrorCount = 0;
        public static int TotalErrorCount = 0;
        public static int RecordCount = 0;
        /// <summary>
        /// Collects the UserInstID column of every rejected row. Unlike ErrorCollection, the load
        /// does not clear it, so its entries accumulate over successive loads.
        /// </summary>
        private static ObservableCollection<string> _GlobaleUserInstID = new ObservableCollection<string>();
        public static ObservableCollection<string> GlobaleUserInstID
        {
            get { return _GlobaleUserInstID; }
            set
            {
                _GlobaleUserInstID = value;
                NotifyStaticPropertyChanged("GlobaleUserInstID");
            }
        }
        /// <summary>
        /// Status text for the window. It is cleared on each submit or dismissal and set to the
        /// submitted count when rows are present.
        /// </summary>
        private string _ReplyMessage;
        public string ReplyMessage
        {
            get
            {
                return _ReplyMessage;
            }
            set
            {
                _ReplyMessage = value;
                NotifyPropertyChanged("ReplyMessage");
            }
        }
        private string _parentBatchTitle;
        public string ParentBatchTitle
        {
            get
            {
                return _parentBatchTitle;
            }
            set
            {
                _parentBatchTitle = value;
                NotifyPropertyChanged("ParentBatchTitle");
            }
        }
        /// <summary>
        /// Dismisses the batch window. It re-enables and activates the owner, unregisters and hides
        /// the window, returns focus to the main window and clears the loaded rows. If the staged
        /// file at folderpath2 still exists and both UploadFromPath and IncrementalSftp are on, it
        /// logs and deletes that unsubmitted file. Any exception stops the remaining steps and is
        /// discarded without being logged.
        /// </summary>
        public void CloseWindowsOnEscape_Click()
        {
            try
            {
                string fileName = string.Empty;

                DateTime date1 = System.DateTime.Now;
                ReplyMessage = string.Empty;
                // The static field is refreshed from the open windows. With no ParentBatch window
                // open it becomes null, and at the latest the Owner access below throws. The catch
                // then ends the method with nothing hidden or cleared.
                mWindow = Application.Current.Windows.OfType<ParentBatch>().FirstOrDefault();
                CommonFunctions.SetWindowsLocation(mWindow);
                // The owner is re-enabled and activated before the hide, so input and focus return
                // to the window that owns the batch window.
                if (mWindow.Owner != null)
                {
                    mWindow.Owner.IsEnabled = true;
                    mWindow.Owner.Focus();
                    mWindow.Owner.Activate();
                }
                CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
                // Hide keeps the window object alive. Later FirstOrDefault lookups over
                // Application.Current.Windows can still find it and reuse it.
                mWindow?.Hide();
                MainWindowVM.FocusOnMainWindow();
                // With the rows cleared, a later Submit_Click finds an empty batch and neither
                // sends a request nor moves any file.
                ParentBatchCollection.Clear();
                string folderpath2 = InstitutionParentSplitInstructionViewModel.GetInstance.folderpath2;
                string Path2 = InstitutionParentSplitInstructionViewModel.GetInstance.Path2;
                if (File.Exists(folderpath2))
                {
                    // Deletion needs both settings. In any other mode the staged file stays at
                    // folderpath2.
                    if (INSTFileSettingsVM.GetInstance.UploadFromPath && INSTFileSettingsVM.GetInstance.IncrementalSftp)
                    {
                        string FileNamePrefix = "Mandates_" + date1.Date.ToString("yyyy") + date1.Date.ToString("MM") + date1.Date.ToString("dd");
                        fileName = Path.GetFileName(folderpath2);
                        string incFolderPath = Path.GetDirectoryName(folderpath2);
                        System.IO.DirectoryInfo PathForcheckDir = new System.IO.DirectoryInfo(incFolderPath);
                        string str1 = "Mandates is Deleting From Local Folder " + PathForcheckDir.ToString() + "\\" + fileName;
                        CommonMessagingWindowVM.ProcessMiscellaneousMessages(str1, "Mandates", "Black");
                        // The message is logged before the delete, so the log shows the path even
                        // if File.Delete throws.
                        File.Delete(folderpath2);
                    }

                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Submits the loaded batch. AddUpdateParentInstructionThroughBatch sends row 0. Then, if
        /// rows are present, the method reports the count, moves the staged file from folderpath2
        /// to Path2 and, when UploadFromPath is on, stores SeqNo in the INST settings file.
        /// Exceptions are logged and end the method, so a failure while sending skips the file move
        /// and the settings write.
        /// </summary>
        public void Submit_Click()
        {
            string fileName = string.Empty;
            ReplyMessage = string.Empty;
            DateTime date1 = System.DateTime.Now;
            try
            {
                AddUpdateParentInstructionThroughBatch();
                if (ParentBatchCollection != null && ParentBatchCollection.Count > 0)
                {
                    // Example: three loaded rows give "3 Instructions submitted successfully".
                    ReplyMessage = ParentBatchCollection.Count.ToString() + " Instructions submitted successfully";

                    string folderpath2 = InstitutionParentSplitInstructionViewModel.GetInstance.folderpath2;
                    string Path2 = InstitutionParentSplitInstructionViewModel.GetInstance.Path2;
                    string Count = InstitutionParentSplitInstructionViewModel.GetInstance.SeqNo;
                    // The move happens only when the staged file exists and nothing is yet at
                    // Path2. If Path2 already exists, the staged file stays at folderpath2. A
                    // later dismissal in incremental mode would then delete it.
                    if (File.Exists(folderpath2))
                    {
                        if (!File.Exists(Path2))
                        {
                            File.Move(folderpath2, Path2);
                            // In incremental SFTP upload mode, the moved local copy is uploaded
                            // and then deleted.
                            if (INSTFileSettingsVM.GetInstance.UploadFromPath && INSTFileSettingsVM.GetInstance.IncrementalSftp)
                            {
                                string FileNamePrefix = "Mandates_" + date1.Date.ToString("yyyy") + date1.Date.ToString("MM") + date1.Date.ToString("dd");
                                fileName = Path.GetFileName(Path2);
                                string incFolderPath = Path.GetDirectoryName(Path2);
                                System.IO.DirectoryInfo PathForcheckDir = new System.IO.DirectoryInfo(incFolderPath);
                                // Move_Files uploads from the directory and name of Path2. It
                                // catches its own exceptions, so the local copy is deleted right
                                // after whether the upload succeeded or not.
                                Move_Files(PathForcheckDir, fileName);
                                File.Delete(Path2);
                            }
                        }
                    }
                    // SeqNo is stored through AddSetting and saved to INSTINIPath whenever rows
                    // were present and UploadFromPath is on. This happens even when the file move
                    // above was skipped.
                    if (INSTFileSettingsVM.GetInstance.UploadFromPath)
                    {
                        MainWindowVM.parserINST.AddSetting("Parent Batch Count", "Count", Count);
                        MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Copies a local file to the SFTP server's OutPath folder, then deletes the same-named
        /// entry from its RemotePath folder, so the file moves from the incoming to the outgoing
        /// folder. Host, port, user and the password-less option come from parserINST settings
        /// under "IP". The password comes from the file settings model. Errors are logged and shown
        /// in a message box, not rethrown.
        /// </summary>
        public void Move_Files(System.IO.DirectoryInfo PathForCheckDir, string FileName)
        {
            try
            {
                CommonMessagingWindowVM.ProcessMiscellaneousMessages("Moving Mandates from Incoming to Outgoing Folder", "Other", "Blue");
                string PrHost = string.Empty;
                string DrHost = string.Empty;
                // Only the primary host is read. The DR host stays empty and is passed on as such.
                PrHost = MainWindowVM.parserINST.GetSetting("IP", "PrimaryEXTRANET");

                bool PrConn = true;
                bool DrConn = true;
                if (PrConn)
                {
                    BroadcastHelper.SftpClientClass c = new BroadcastHelper.SftpClientClass();
                    c.sftpHost = PrHost;
                    c.sftpPrHost = PrHost;
                    c.sftpDrHost = DrHost;
                    // Convert.ToInt32 throws FormatException on a non-numeric port. The catch
                    // below logs it and shows the message to the user.
                    c.sftpPort = Convert.ToInt32(MainWindowVM.parserINST.GetSetting("IP", "INSTPORT"));
                    c.sftpUserId = MainWindowVM.parserINST.GetSetting("IP", "Username");
                    c.sftpUserAuth = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPPassword;
                    string PassWordless = MainWindowVM.parserINST.GetSetting("IP", "PassWordless");
                    string CurrentIP = "";
                    // Connect receives an empty second host argument. Success is judged only by
                    // clientSftpConn.IsConnected afterwards, not by anything Connect returns.
                    c.Connect(c.sftpHost, "", c.sftpPort, c.sftpUserId, c.sftpUserAuth, PassWordless, ref CurrentIP);

                    if ((c.clientSftpConn.IsConnected == true))
                    {
                        CommonMessagingWindowVM.ProcessMiscellaneousMessages("SFTP Connected", "Other", "Green");
                        // The upload target is OutPath with "/" appended, e.g. "/out" becomes
                        // "/out/".
                        string _remotePath = MainWindowVM.parserINST.GetSetting("IP", "OutPath") + "/";
                        string remoteFileName = FileName;
                        c.clientSftpConn.ChangeDirectory(_remotePath);
                        // The local side uses the directory of Path2 with "/" appended and the
                        // same file name, so the local and remote names are identical.
                        string LocalPath = PathForCheckDir.ToString() + "/";
                        string LocalFilenName = FileName;
                        c.PutFile(_remotePath, remoteFileName, LocalPath, LocalFilenName);

                        CommonMessagingWindowVM.ProcessMiscellaneousMessages("Removing mandates from incoming path", "Other", "Blue");
                        // After the upload the session switches to RemotePath and lists it. Every
                        // entry whose name equals FileName exactly, with case counted, is deleted.
                        // Finding no such entry is not treated as an error.
                        _remotePath = MainWindowVM.parserINST.GetSetting("IP", "RemotePath") + "/";
                        c.clientSftpConn.ChangeDirectory(_remotePath);
                        // The listing is copied into a list before any entry is deleted.
                        var files = c.clientSftpConn.ListDirectory(c.clientSftpConn.WorkingDirectory).ToList();
                        foreach (var file in files)
                        {
                            if (file.Name == FileName)
                            {
                                CommonMessagingWindowVM.ProcessMiscellaneousMessages("Deleting Mandates from Incoming Folder", "DeleteSFTP", "Blue");
                                file.Delete();
                            }
                        }
                        // Disconnect is only reached on the connected path, after both the upload
                        // and the cleanup.
                        c.clientSftpConn.Disconnect();
                    }
                    else
                        MessageBox.Show("Connection Failed");
                }
                else
                {
                    MessageBox.Show("Connection Failed");
                    CommonMessagingWindowVM.ProcessMiscellaneousMessages("Connection Failed", "Other", "Blue");
                }
            }
            catch (Exception ex)
            {
                // Failures after connecting, such as a failed upload or remote delete, are logged
                // and shown in a message box. The method then returns normally, so Submit_Click
                // goes on to delete the local copy.
                ExceptionUtility.LogError(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Dispatches only ParentBatchCollection[0], by its AUD flag. "A" builds a new instruction,
        /// while "U" and "D" first locate a matching entry in ParentInstructionList and pass its
        /// index to the builder. When no entry qualifies, nothing is sent and no message is set.
        /// The submit button is disabled before dispatch and is not re-enabled here.
        /// </summary>
        public static void AddUpdateParentInstructionThroughBatch()
        {
            if (ParentBatchCollection != null && ParentBatchCollection.Count > 0)
            {
                // Needs mWindow from a prior AddInstructionToBatchMemory call. A null mWindow
                // throws here before anything is sent.
                mWindow.ButtonSubmit.IsEnabled = false;
                if (ParentBatchCollection[0].AUDFlag == "A")
                {
                    AddParentThroughBatch();
                }
                else if (ParentBatchCollection[0].AUDFlag == "U")
                {
                    // List order decides the target: the first entry with a matching UserInstId
                    // wins. It either has the same dealer or has a different dealer and no
                    // "Deleted" in its status. Example: an active entry of another dealer at index
                    // 0 and the same dealer's entry at index 1 leads to an update of index 0.
                    for (int i = 0; i < InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList.Count; i++)
                    {
                        var parentInstruction = InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i];
                        if (parentInstruction.InstTrader == ParentBatchCollection[0].DealerID && parentInstruction.UserInstId == ParentBatchCollection[0].UserInstID)
                        {
                            UpdateParentThroughBatch(i);
                            break;
                        }
                        if (parentInstruction.InstTrader != ParentBatchCollection[0].DealerID && parentInstruction.UserInstId == ParentBatchCollection[0].UserInstID)
                        {
                            // Deleted entries of other dealers are skipped so the scan can reach a
                            // later match.
                            if (parentInstruction.InstructionStatus.Contains("Deleted"))
                            {
                                continue;
                            }
                            UpdateParentThroughBatch(i);
                            break;
                        }
                    }
                }
                else if (ParentBatchCollection[0].AUDFlag == "D")
                {
                    // A delete needs an exact dealer and UserInstID match, so another dealer's
                    // entry is never deleted through the batch.
                    for (int i = 0; i < InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList.Count; i++)
                    {
                        if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstTrader == ParentBatchCollection[0].DealerID && InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].UserInstId == ParentBatchCollection[0].UserInstID)
                        {
                            DeleteParentThroughBatch(i);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each construction replaces the static ParentBatchCollection with an empty one, which
        /// drops any loaded rows. It also sets the title text.
        /// </summary>
        public ParentBatchVM()
        {
            ParentBatchCollection = new ObservableCollection<ParentBatchModel>();
            ParentBatchTitle = "Parent Instruction Batch";
        }

        /// <summary>
        /// Validates every queued row and keeps the batch only if none is rejected. Each queue item
        /// must be a string[]. With 12 fields the columns are fund manager ID, dealer ID,
        /// UserInstID, AUD flag, ISIN, buy/sell, quantity, price condition, condition price,
        /// scheme, broker remarks and internal remarks. Checks run in a fixed order, each guarded
        /// by flag, so a row reports only its first failure. An open ParentBatch window is
        /// required.
        /// </summary>
        public static void AddInstructionToBatchMemory(List<object> BatchOrderQueue)
        {
            mWindow = Application.Current.Windows.OfType<ParentBatch>().FirstOrDefault();
            if (ParentBatchCollection != null)
                ParentBatchCollection.Clear();
            // Per-load state is reset before the loop: rows, errors and counters. The window's
            // Reply.Text is written directly, so a missing window throws here before any row is
            // read.
            ErrorCollection.Clear();
            RecordCount = 0;
            TotalErrorCount = 0;
            mWindow.Reply.Text = string.Empty;
            string FilePrefixDealerID = string.Empty;
            FilePrefixDealerID = INSTAuthenticationProcessor.iNSTFilesettingsModel.DealerReferenceID.ToString();
            if (string.IsNullOrEmpty(FilePrefixDealerID))
            {
                FilePrefixDealerID = "2";
            }
            // An empty DealerReferenceID is treated as "2". Any value other than "2" means the
            // file carries internal IDs, so columns 0 and 1 are mapped to trader IDs through
            // GetZALVITRODealerID before any key is built.
            bool IsZALVITROFormattedFileUploaded = FilePrefixDealerID == "2" ? false : true;
            // The count is read once. Rows are numbered from 1 in messages, so the fourth item is
            // reported as "4 Error: ...".
            int FinalBatchQueueCount = BatchOrderQueue.Count;
            for (int j = 0; j < FinalBatchQueueCount; j++)
            {
                RecordCount++;
                bool flag = false;
                bool DealerFlag = false;
                bool PanflagforBuy = false;
                int Panvalidate = 0;
                // ErrorCount and Error restart for each row, and sb collects that row's messages.
                // flag becomes true at the first failure and gates every later check of the row.
                ErrorCount = 0;
                string Error = string.Empty;
                StringBuilder sb = new StringBuilder();
                try
                {
                    ParentBatchModel localParentBatchModel = new ParentBatchModel();
                    // A queue item that is not a string[] throws InvalidCastException here. The
                    // catch at the end of the row logs it.
                    string[] splitArray = (string[])BatchOrderQueue[j];
                    // Any other field count, e.g. 11 or 13, goes straight to "Invalid number of
                    // parameters".
                    if (splitArray.Length == 12)
                    {
                        #region Manager & Dealer

                        if (!flag)
                        {
                            Error = string.Empty;
                            // Column 0 must pass CommonFunctions.OnlyNumeric before any lookup or
                            // mapping.
                            if (!CommonFunctions.OnlyNumeric(splitArray[0]))
                            {
                                Error = "Only numeric value allowed in Fund ManagerID Field";
                            }
                            else
                            {
                                string CheckRole = string.Empty;
                                // CheckRole only shapes the message text: a Chief Dealer sees
                                // "Chief Dealer", and everyone else sees the name from
                                // CommonFunctions.GetRole(2). That same Rolename is the role a
                                // non-Chief-Dealer user must find on the column 0 entry.
                                string Rolename = CommonFunctions.GetRole(2);
                                if (Global.UtilityLoginDetails.GETInstance.NewRole != ConstantMessages.ChiefDealer)
                                    CheckRole = Rolename;
                                else
                                    CheckRole = "Chief Dealer";
                                // In mapped mode column 0 is rewritten in place to a trader ID, or
                                // to "-1" when no dealer has that internal ID. The later checks in
                                // this block still run and may replace the "Invalid" message with
                                // their own. Whatever Error holds last is reported.
                                if (IsZALVITROFormattedFileUploaded)
                                {
                                    GetZALVITRODealerID(ref splitArray[0]);
                                    if (splitArray[0] == "-1")
                                    {
                                        Error = "Invalid " + CheckRole + " ID";
                                    }
                                }

                                // Dealer keys are built as InstId * 10000 + ID. For example,
                                // InstId 12 and column value 34 give 120034, and a mapped "-1"
                                // gives 119999. A value too large for Int32 throws, and the catch
                                // drops the row.
                                int FundID = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Convert.ToInt32(splitArray[0]);
                                int DealerId = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Global.UtilityLoginDetails.GETInstance.DealerId;
                                // Users whose role is Rolename or Chief Dealer may only name
                                // themselves in column 0, so the combined key must equal their
                                // own.
                                if (Global.UtilityLoginDetails.GETInstance.NewRole == Rolename || Global.UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)
                                {
                                    if ((FundID != DealerId))
                                    {
                                        Error = "User can not enter others' " + CheckRole + " ID";
                                    }
                                }
                                // The column 0 entry must exist in DealerMemory and carry the
                                // right role: Rolename for most users, Chief Dealer for a Chief
                                // Dealer.
                                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(FundID))
                                {
                                    if (Global.UtilityLoginDetails.GETInstance.NewRole != ConstantMessages.ChiefDealer && MainWindowVM.GetInstance.DealerMemory[FundID].Role != Rolename)
                                    {
                                        Error = "Invalid Fund Manager ID";
                                    }
                                    else if (Global.UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer && MainWindowVM.GetInstance.DealerMemory[FundID].Role != ConstantMessages.ChiefDealer)
                                    {
                                        Error = "Invalid Chief Dealer ID";
                                    }
                                }
                                else
                                {
                                    Error = "Invalid " + CheckRole + " ID";
                                }
                            }
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                // On success the dealer name, internal ID and the possibly
                                // remapped ID are copied into the row model.
                                int FundID = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Convert.ToInt32(splitArray[0]);
                                localParentBatchModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[FundID].DealerName;
                                localParentBatchModel.FundManagerInternalID = MainWindowVM.GetInstance.DealerMemory[FundID].InternalID;
                                localParentBatchModel.FundManagerID = Convert.ToInt64(splitArray[0]);
                            }

                        }
                        if (!flag)
                        {
                            Error = string.Empty;
                            // Column 1 is checked the same way, including the in-place remapping.
                            // Roles are tested differently here, as below.
                            if (!CommonFunctions.OnlyNumeric(splitArray[1]))
                            {
                                Error = "Only numeric value allowed in DealerID Field.";
                            }
                            else
                            {
                                if (IsZALVITROFormattedFileUploaded)
                                {
                                    GetZALVITRODealerID(ref splitArray[1]);
                                    if (splitArray[1] == "-1")
                                    {
                                        Error = "Invalid DealerID";
                                    }
                                }
                                int DealerID = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Convert.ToInt32(splitArray[1]);
                                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(DealerID))
                                {
                                    // Column 1 must not name a fund manager. An entry whose Role
                                    // is "Fund Manager" is rejected whatever the user's role.
                                    if (MainWindowVM.GetInstance.DealerMemory[DealerID].Role == "Fund Manager")
                                    {
                                        Error = "Invalid DealerID";
                                    }
                                    else if (Global.UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)
                                    {
                                        // A Chief Dealer may only name dealers in their own
                                        // Branch. The user's own key is indexed without the
                                        // ContainsKey test applied to the column key.
                                        int id = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Global.UtilityLoginDetails.GETInstance.DealerId;
                                        if (MainWindowVM.GetInstance.DealerMemory[id].Branch != MainWindowVM.GetInstance.DealerMemory[DealerID].Branch)
                                        {
                                            Error = "Dealer does not belong to the group manager's group";
                                        }
                                    }
                                    else if (Global.UtilityLoginDetails.GETInstance.NewRole == "Dealer")
                                    {
                                        // A user with the "Dealer" role may only name themselves
                                        // in column 1.
                                        int myid = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Global.UtilityLoginDetails.GETInstance.DealerId;
                                        if (DealerID != myid)
                                        {
                                            Error = "User can not enter others' Dealer ID";
                                        }
                                    }
                                }
                                else
                                {
                                    Error = "Invalid DealerID";
                                }
                            }
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                int DealerID = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Convert.ToInt32(splitArray[1]);
                                localParentBatchModel.DealerID = Convert.ToInt64(splitArray[1]);
                                localParentBatchModel.DealerName = MainWindowVM.GetInstance.DealerMemory[DealerID].DealerName;
                                localParentBatchModel.DealerInternalID = MainWindowVM.GetInstance.DealerMemory[DealerID].InternalID;
                            }
                        }
                        #endregion

                        #region AUD Flag

                        if (!flag)
                        {
                            Error = string.Empty;
                            // The AUD flag is case-sensitive and must be exactly "A", "U" or "D".
                            // It is checked before column 2 because the UserInstID check depends
                            // on it.
                            if (string.IsNullOrEmpty(splitArray[3]))
                            {
                                Error = "AUD Flag cannot blank";
                            }
                            else if (!splitArray[3].Equals("A") && !splitArray[3].Equals("U") && !splitArray[3].Equals("D"))
                            {
                                Error = "Invalid AUD Flag";
                            }

                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                localParentBatchModel.AUDFlag = splitArray[3];
                            }
                        }
                        if (!flag)
                        {
                            Error = string.Empty;
                            // UserInstID must not be blank. For an add it must not exist in
                            // ParentInstructionList, whatever that entry's dealer or status, and
                            // must not repeat an earlier row of this file. Only rows already
                            // accepted into ParentBatchCollection are compared, so a repeat of a
                            // rejected row is not reported as a duplicate.
                            if (string.IsNullOrWhiteSpace(splitArray[2]))
                            {
                                Error = "User InstID cannot empty";
                            }
                            else if (Error == string.Empty)
                            {
                                // Only the Error text is used. The bool returned by
                                // AddUserInstIDCheck is not read, and the same holds for the other
                                // check helpers below.
                                AddUserInstIDCheck(ref Error, splitArray[2], localParentBatchModel.AUDFlag, localParentBatchModel.DealerID);
                            }

                            if (Error == string.Empty)
                            {
                                for (int j1 = 0; j1 < ParentBatchCollection.Count; j1++)
                                {
                                    if (splitArray[3] == "A" && ParentBatchCollection[j1].UserInstID == splitArray[2])

                                    {
                                        Error = "User InstID: " + splitArray[2] + " is already present in parent instruction file";
                                        break;
                                    }
                                }
                            }
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                localParentBatchModel.UserInstID = splitArray[2];
                            }
                        }
                        #endregion

                        #region ISIN Validattion
                        if (!flag)
                        {
                            Error = string.Empty;
                            // ISIN rules live in Validations.ValidateISIN. The raw column value is
                            // what gets stored.
                            Validations.ValidateISIN(splitArray[4], ref Error, ref Message_Category);
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                localParentBatchModel.INSINCode = splitArray[4];
                            }
                        }
                        #endregion

                        #region BorS Validation
                        if (!flag)
                        {
                            Error = string.Empty;
                            Validations.ValidateBuySellField1(splitArray[5].Trim(), ref Error, ref Message_Category);
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                localParentBatchModel.BuySell = splitArray[5];
                            }
                        }
                        #endregion

                        #region Validate Quantity
                        if (!flag)
                        {
                            Error = string.Empty;
                            long Check = 1;
                            // ZALVITRO is tried before NSE. ScripID stays unset when neither exchange
                            // knows the ISIN, and the quantity is then validated with that "-1" or
                            // empty code.
                            string NewScripCode = Convert.ToString(CommonFunctions.GetNSEScripCodeFromISIN(splitArray[4], Enumerations.Exchange.ZALVITRO.ToString(), Check));
                            // Example: an ISIN unknown to the ZALVITRO lookup but known to NSE
                            // takes its ScripID from NSE. NewScripCode then holds the NSE code
                            // that ValidateQuantity1 receives.
                            if (NewScripCode != string.Empty && NewScripCode != "-1")
                            {
                                localParentBatchModel.ScripID = CommonFunctions.GetScripId(Convert.ToInt32(NewScripCode), Enumerations.Exchange.ZALVITRO.ToString());
                            }
                            else
                            {
                                NewScripCode = Convert.ToString(CommonFunctions.GetNSEScripCodeFromISIN(splitArray[4], Enumerations.Exchange.NSE.ToString(), Check));
                                if (NewScripCode != string.Empty && NewScripCode != "-1")
                                {
                                    localParentBatchModel.ScripID = CommonFunctions.GetScripId(Convert.ToInt32(NewScripCode), Enumerations.Exchange.NSE.ToString());
                                }
                            }
                            // Leading zeros are stripped only for validation, e.g. "000150" is
                            // validated as "150". Convert.ToInt64 then stores 150 from the raw
                            // field.
                            Validations.ValidateQuantity1(NewScripCode, splitArray[6].Trim().TrimStart(new Char[] { '0' }), ref Error, ref Message_Category);
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                localParentBatchModel.Quantity = Convert.ToInt64(splitArray[6]);
                            }
                        }
                        #endregion

                        #region PriceCondition
                        if (!flag)
                        {
                            Error = string.Empty;
                            // The price condition must be exactly "CAP" or "AVG", with case
                            // counted. The builders later map anything other than "CAP" to AVG.
                            if (string.IsNullOrWhiteSpace(splitArray[7]))
                            {
                                Error = "Price Condition cannot empty";
                            }
                            else if (!splitArray[7].Equals("CAP") && !splitArray[7].Equals("AVG"))
                            {
                                Error = "Invalid Price Condition";
                            }
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                localParentBatchModel.PriceCondition = splitArray[7];
                            }
                        }
                        #endregion

                        #region Condition Price
                        if (!flag)
                        {
                            Error = string.Empty;
                            Validations.ValidateValue(splitArray[8], ref Error, ref Message_Category);
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                // The validated value is divided by 100 and formatted with two
                                // decimals, e.g. "12345" becomes "123.45" and "5" becomes "0.05".
                                // The column is overwritten with this text, which the builders
                                // later parse again.
                                double realvalue = Convert.ToDouble(splitArray[8]) / 100;
                                splitArray[8] = String.Format("{0:0.00}", Convert.ToDouble(Convert.ToDouble(splitArray[8]) / 100));
                                localParentBatchModel.ConditionPrice = splitArray[8];
                            }
                        }
                        #endregion

                        #region Broker Remarks
                        if (!flag)
                        {
                            Error = string.Empty;
                            // Broker remarks are optional. When present they may not contain a
                            // comma and may hold at most 200 characters, so 201 characters fail.
                            if (!string.IsNullOrWhiteSpace(splitArray[10]))
                            {
                                if (splitArray[10].Contains(","))
                                {
                                    Error = "Comma is not allowed in Broker Remarks";
                                }
                                else if (splitArray[10].Length > 200)
                                {
                                    Error = "Maximum 200 characters allowed for broker remark";
                                }
                            }
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                localParentBatchModel.BrokerRemarks = splitArray[10];
                            }
                        }
                        #endregion

                        #region Internal Remarks
                        if (!flag)
                        {
                            Error = string.Empty;
                            // Internal remarks follow the same rules as broker remarks: optional,
                            // no comma, at most 200 characters.
                            if (!string.IsNullOrWhiteSpace(splitArray[11]))
                            {
                                if (splitArray[11].Contains(","))
                                {
                                    Error = "Comma is not allowed in Internal Remarks";
                                }
                                else if (splitArray[11].Length > 200)
                                {
                                    Error = "Maximum 200 characters allowed for internal remark";
                                }
                            }
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                localParentBatchModel.InternalRemarks = splitArray[11];
                            }
                        }
                        #endregion

                        #region Scheme account number validation
                        if (!flag)
                        {
                            Error = string.Empty;
                            // The scheme is mandatory. Leading zeros are stripped first, so
                            // "00AB12" is stored as "AB12" and "000" fails as empty. What remains
                            // must be 1 to 21 letters or digits with no spaces.
                            if (!string.IsNullOrWhiteSpace(splitArray[9]))
                            {
                                splitArray[9] = splitArray[9].TrimStart(new Char[] { '0' });
                                if (splitArray[9].Length > 21)
                                {
                                    Error = "Maximum 21 characters allowed for Scheme";
                                }
                                else if (splitArray[9].Length <= 0)
                                {
                                    Error = "Scheme cannot be empty or Zero";
                                }
                                else if (!Regex.IsMatch(splitArray[9], "^[a-zA-Z0-9]+$"))
                                {
                                    Error = "Scheme entered should be Non-Zero Alphanumberic value with no spaces and special characters.";
                                }
                            }
                            else if (string.IsNullOrEmpty(splitArray[9]) || string.IsNullOrWhiteSpace(splitArray[9]))
                            {
                                Error = "Scheme cannot be empty or Zero";
                            }
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                            else
                            {
                                localParentBatchModel.Account = splitArray[9];
                            }
                        }
                        #endregion

                        #region validations for update
                        // Update checks run only for rows that passed everything above. Entries of
                        // ParentInstructionList with the same UserInstID are examined in list
                        // order until the same dealer's entry is found.
                        if (localParentBatchModel.AUDFlag == "U" && !flag)
                        {
                            for (int i = 0; i < InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList.Count; i++)
                            {
                                if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].UserInstId == localParentBatchModel.UserInstID)
                                {
                                    // For an entry of another dealer: a deleted one is skipped, a
                                    // fully split one rejects the row, and any other marks the row
                                    // as a clone and keeps scanning. IsClone stays true even if a
                                    // same-dealer entry turns up later.
                                    if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstTrader != localParentBatchModel.DealerID)
                                    {
                                        if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstructionStatus.Contains("Deleted"))
                                        {
                                            continue;
                                        }
                                        if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstructionStatus.Contains("Fully Split"))
                                        {
                                            //Dealer is different
                                            //Status is Fully Split, can't proceed
                                            //Instruction is already fully split
                                            if (!flag)
                                            {
                                                Error = string.Empty;
                                                Error = "There are multiple active instructions with same UserInstID";
                                                if (Error != string.Empty)
                                                {
                                                    sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                    ErrorCount++;
                                                    flag = true;
                                                }
                                            }
                                            break;
                                        }
                                        localParentBatchModel.IsClone = true;
                                        PanflagforBuy = true;
                                    }
                                    else//Dealer is Same
                                    {
                                        // The same dealer's entry ends the scan once its checks
                                        // are done. It is refused when InstructionStatusNew is
                                        // "Deleted" or "MD", or when InstructionStatus is exactly
                                        // "Fully Split - Fully Executed". Otherwise ISIN, buy/sell
                                        // and quantity must fit the stored instruction, and so
                                        // must the fund manager for users other than a Chief
                                        // Dealer.
                                        PanflagforBuy = true;
                                        if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstructionStatusNew == "Deleted" || InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstructionStatusNew == "MD")
                                        {
                                            //Dealer Same
                                            //Error Instruction is already deleted
                                            if (!flag)
                                            {
                                                Error = string.Empty;
                                                Error = "Instruction is deleted, cannot update";
                                                if (Error != string.Empty)
                                                {
                                                    sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                    ErrorCount++;
                                                    flag = true;
                                                }

                                            }
                                        }
                                        else
                                        {
                                            if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstructionStatus == "Fully Split - Fully Executed")
                                            {
                                                if (!flag)
                                                {
                                                    Error = string.Empty;
                                                    Error = "Instruction is Fully Executed, cannot update";
                                                    if (Error != string.Empty)
                                                    {
                                                        sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                        ErrorCount++;
                                                        flag = true;
                                                    }

                                                }
                                            }
                                            if (!flag)
                                            {
                                                Error = string.Empty;
                                                // Each helper reaches the stored instruction through
                                                // entry i's ParentInstructionID.
                                                UpdateISINCodeValidationCheck(i, ref Error, localParentBatchModel.INSINCode);
                                                if (Error != string.Empty)
                                                {
                                                    sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                    ErrorCount++;
                                                    flag = true;
                                                }
                                            }
                                            if (!flag)
                                            {
                                                Error = string.Empty;
                                                UpdateBorSValidationCheck(i, ref Error, localParentBatchModel.BuySell);
                                                if (Error != string.Empty)
                                                {
                                                    sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                    ErrorCount++;
                                                    flag = true;
                                                }
                                            }
                                            if (!flag)
                                            {
                                                Error = string.Empty;
                                                // UpdateQTYValidationCheck limits how far the
                                                // quantity may fall or rise in one update.
                                                UpdateQTYValidationCheck(i, ref Error, localParentBatchModel.Quantity);
                                                if (Error != string.Empty)
                                                {
                                                    sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                    ErrorCount++;
                                                    flag = true;
                                                }
                                            }
                                            if (!flag)
                                            {
                                                Error = string.Empty;
                                                // Only a Chief Dealer may change the fund manager.
                                                // For any other user, the column 0 ID must equal the
                                                // stored FundManagerId.
                                                if (Global.UtilityLoginDetails.GETInstance.NewRole != ConstantMessages.ChiefDealer)
                                                {
                                                    if (localParentBatchModel.FundManagerID != InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].FundManagerId)
                                                    {
                                                        Error = "User cannot change the assigned FundManager of a parent instruction";
                                                    }
                                                }
                                                if (Error != string.Empty)
                                                {
                                                    sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                    ErrorCount++;
                                                    flag = true;
                                                }
                                            }

                                        }
                                        break;
                                    }
                                }
                            }
                            // With an empty ParentInstructionList no entry can match. This message
                            // takes the place of the generic not-available message, which flag
                            // then suppresses.
                            if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList.Count == 0)
                            {
                                if ((localParentBatchModel.AUDFlag == "U" || localParentBatchModel.AUDFlag == "D"))
                                {
                                    if (!flag)
                                    {
                                        Error = string.Empty;
                                        Error = "No instruction present for update";
                                        if (Error != string.Empty)
                                        {
                                            sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                            ErrorCount++;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            //Dealer is different or no instruction with given userinstid
                            if (!PanflagforBuy)
                            {
                                // PanflagforBuy records that a same-dealer entry, or a usable
                                // entry of another dealer, was found. Without either, the update
                                // has no target.
                                if (!flag)
                                {
                                    Error = string.Empty;
                                    Error = "Parent instruction is not available for User InstID: " + localParentBatchModel.UserInstID + " to update";
                                    if (Error != string.Empty)
                                    {
                                        sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                        ErrorCount++;
                                        flag = true;
                                    }
                                }
                            }
                        }
                        #endregion

                        #region validations for delete
                        // A delete needs an entry with the same dealer and UserInstID, and only
                        // the first such entry is checked.
                        if (localParentBatchModel.AUDFlag == "D" && !flag)
                        {
                            for (int i = 0; i < InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList.Count; i++)
                            {
                                if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstTrader == localParentBatchModel.DealerID && InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].UserInstId == localParentBatchModel.UserInstID)
                                {
                                    PanflagforBuy = true;
                                    // Entries already deleted ("Deleted" or "MD") are refused. So
                                    // are fully traded ones, where Quantity parsed as Int64 equals
                                    // TradedQuantity, e.g. 500 of 500.
                                    if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstructionStatusNew == "Deleted" || InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].InstructionStatusNew == "MD")
                                    {
                                        //Dealer Same
                                        //Error Instruction is already deleted
                                        if (!flag)
                                        {
                                            Error = string.Empty;
                                            Error = "Instruction is already deleted";
                                            if (Error != string.Empty)
                                            {
                                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                ErrorCount++;
                                                flag = true;
                                            }

                                        }
                                    }
                                    else
                                    {
                                        if (Convert.ToInt64(InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].Quantity) == InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].TradedQuantity)
                                        {
                                            if (!flag)
                                            {
                                                Error = string.Empty;
                                                Error = "Fully executed. Cannot delete instruction.";
                                                if (Error != string.Empty)
                                                {
                                                    sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                    ErrorCount++;
                                                    flag = true;
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // Any split of this parent still in
                                            // InstructionStatus.AR blocks the delete. All splits
                                            // are scanned, so one such split among several is
                                            // enough.
                                            bool flag1 = true;
                                            if (MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.Any())
                                            {
                                                foreach (MainInstructionModel localSplitInstructionModel in MainWindowVM.GetInstance.SplitInstructionMemory.Values)
                                                {
                                                    if (localSplitInstructionModel.ParentInstructionID == InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].ParentInstructionID)
                                                    {
                                                        if (localSplitInstructionModel.InstructionStatus == InstructionStatus.AR)
                                                            flag1 = false;
                                                    }
                                                }
                                            }
                                            if (!flag1)
                                            {
                                                if (!flag)
                                                {
                                                    Error = string.Empty;
                                                    Error = "Either of the instruction is in Awaiting Response, Awaiting Update Response or Awaiting Delete Response status.";
                                                    if (Error != string.Empty)
                                                    {
                                                        sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                                        ErrorCount++;
                                                        flag = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                            // The empty-list case for deletes mirrors the one for updates.
                            if (InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList.Count == 0)
                            {
                                if (localParentBatchModel.AUDFlag == "D")
                                {
                                    if (!flag)
                                    {
                                        Error = string.Empty;
                                        Error = "No instruction present for delete";
                                        if (Error != string.Empty)
                                        {
                                            sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                            ErrorCount++;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            //Dealer is different or no instruction with given userinstid
                            if (!PanflagforBuy)
                            {
                                if (!flag)
                                {
                                    Error = string.Empty;
                                    Error = "Parent instruction is not available for User InstID: " + localParentBatchModel.UserInstID + " to delete";
                                    if (Error != string.Empty)
                                    {
                                        sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                        ErrorCount++;
                                        flag = true;
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        if (!flag)
                        {
                            Error = string.Empty;
                            Error = "Invalid number of parameters";
                            if (Error != string.Empty)
                            {
                                sb.AppendLine((j + 1).ToString() + " Error: " + Error);
                                ErrorCount++;
                                flag = true;
                            }
                        }
                    }
                    // A row joins the batch only with zero errors; otherwise its text goes to
                    // ErrorCollection. Removing string.Empty drops one empty entry if one was ever
                    // added.
                    if (ErrorCount == 0)
                    {
                        ParentBatchCollection.Add(localParentBatchModel);
                    }
                    else
                    {
                        ErrorCollection.Add(sb.ToString());
                        ErrorCollection.Remove(string.Empty);
                        GlobaleUserInstID.Add(splitArray[2]);
                    }
                    if (ErrorCount > 0)
                        TotalErrorCount += ErrorCount;
                    // The error window's totals are refreshed after each row. TotalCount is the
                    // number of rows read so far, and Errorcount the number of rows rejected so
                    // far.
                    ParentBatchLoadFileErrorsVM.TotalCount = RecordCount;
                    ParentBatchLoadFileErrorsVM.Errorcount = ErrorCollection.Count;
                }
                catch (Exception ex)
                {
                    // An exception during a row's checks is logged and the loop moves on. Such a
                    // row is neither added to the batch nor listed as an error, so it does not
                    // block the other rows.
                    ExceptionUtility.LogError(ex);
                }
            }
            // The batch is all-or-nothing: one rejected row empties it, so no valid row survives a
            // file with errors.
            if (ErrorCollection.Count > 0)
            {
                if (ParentBatchCollection != null)
                    ParentBatchCollection.Clear();
                mWindow = Application.Current.Windows.OfType<ParentBatch>().FirstOrDefault();
                // The error window is shown later on the dispatcher, and the condition is tested
                // again at that point. An error window that is already open is reused and re-owned
                // rather than duplicated.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ParentBatchLoadFileErrors BatchErrWindow = Application.Current.Windows.OfType<ParentBatchLoadFileErrors>().FirstOrDefault();
                    if (ErrorCollection.Count > 0)
                    {
                        if (BatchErrWindow != null)
                        {
                            // The existing error window is owned by the batch window found above
                            // and brought forward.
                            BatchErrWindow.Owner = mWindow;
                            BatchErrWindow.Activate();
                            BatchErrWindow.Show();
                        }
                        else
                        {
                            BatchErrWindow = new ParentBatchLoadFileErrors();
                            BatchErrWindow.Activate();
                            BatchErrWindow.Owner = mWindow;
                            BatchErrWindow.Activate();
                            BatchErrWindow.Show();
                        }
                    }
                    else
                    {
                        // Reached only if ErrorCollection was emptied between queuing and running.
                        // A new error window is created and kept hidden.
                        BatchErrWindow = new ParentBatchLoadFileErrors();
                        BatchErrWindow.Activate();
                        BatchErrWindow.Owner = mWindow;
                        BatchErrWindow.Hide();

                    }
                }));
            }
            else
            {
                // With no errors the title shows the accepted row count, e.g. "Parent Instruction
                // Batch | Count: 5".
                mWindow.Title = "Parent Instruction Batch | Count: " + ParentBatchCollection.Count.ToString();
            }
            // An empty batch closes the batch window right away, whether errors emptied it or the
            // queue held no rows. The queued error window runs after this and is given the window
            // found before the close as its Owner.
            if (ParentBatchCollection != null && ParentBatchCollection.Count == 0)
            {
                ParentBatch Window = Application.Current.Windows.OfType<ParentBatch>().FirstOrDefault();
                if (Window != null)
                {
                    Window.Close();
                }
            }
        }

        /// <summary>
        /// Checks a new quantity against the stored instruction reached through entry i. diff is
        /// the new quantity minus the stored one. A decrease may not exceed PendingQuantity, and an
        /// increase may not exceed the stored quantity. Example: stored 1000 with 300 pending; 800
        /// passes (diff -200), 600 fails (diff -400), 2000 passes and 2001 fails. An ID of 0 or an
        /// unchanged quantity passes.
        /// </summary>
        public static bool UpdateQTYValidationCheck(int i, ref string ErrorMessage, long QTY)
        {
            localDummyParentInstructionModel = new ParentInstructionModel();
            localDummyParentInstructionModel.ParentInstructionID = InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].ParentInstructionID;
            long diff;
            if (localDummyParentInstructionModel.ParentInstructionID != 0)
                diff = QTY - Convert.ToInt64(MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].Quantity);
            else
                diff = QTY;
            // The error text for a decrease refers to the already split part: a decrease may only
            // use up what is still pending.
            if (localDummyParentInstructionModel.ParentInstructionID != 0 && diff < 0)//diffrenece is negative
            {
                if (Math.Abs(diff) > Convert.ToInt64(MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].PendingQuantity))
                {
                    ErrorMessage = "Quantity should be greater than total split quantity.";
                    return false;
                }
            }
            else if (localDummyParentInstructionModel.ParentInstructionID != 0 && diff > 0)
            {
                if (Math.Abs(diff) > Convert.ToInt64(MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].Quantity))
                {
                    ErrorMessage = "Quantity cannot be increased to more than double in a single step.";
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Rejects a change of side. The stored BuyOrSell must equal the file value exactly, so a
        /// difference in case or spacing also fails.
        /// </summary>
        public static bool UpdateBorSValidationCheck(int i, ref string ErrorMessage, string BuySell)
        {
            localDummyParentInstructionModel = new ParentInstructionModel();
            localDummyParentInstructionModel.ParentInstructionID = InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].ParentInstructionID;
            // The stored record is read from ParentInstructionMemory through entry i's
            // ParentInstructionID.
            string orderbos = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].BuyOrSell;
            if (orderbos != BuySell)
            {
                ErrorMessage = "Buy Sell Flag can't be changed while update";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Rejects a change of ISIN by turning the stored scrip code back into an ISIN and
        /// comparing it with the file value.
        /// </summary>
        public static bool UpdateISINCodeValidationCheck(int i, ref string ErrorMessage, string ISINCode)
        {
            string NN = string.Empty;
            localDummyParentInstructionModel = new ParentInstructionModel();
            localDummyParentInstructionModel.ParentInstructionID = InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].ParentInstructionID;
            string scripcode = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].ScripCode;
            // The ISIN is read from the ZALVITRO master when the scrip code is in it, and otherwise
            // from the NSE master.
            if (SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(scripcode)))
            {
                NN = CommonFunctions.GetISIN(Convert.ToInt64(scripcode), Enumerations.Exchange.ZALVITRO.ToString(), Enumerations.Segment.Equity.ToString());
            }
            else
            {
                NN = CommonFunctions.GetISIN(Convert.ToInt64(scripcode), Enumerations.Exchange.NSE.ToString(), Enumerations.Segment.NEquity.ToString());
            }
            // The comparison is exact and case-sensitive.
            if (NN != ISINCode)
            {
                ErrorMessage = "ISIN Code can't be changed while update";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Only adds are checked. An "A" row fails when any entry of ParentInstructionList already
        /// has the UserInstID, whatever that entry's dealer or status. Every other flag passes.
        /// </summary>
        public static bool AddUserInstIDCheck(ref string ErrorMessage, string UserInstID, string AUD, long DealerID)
        {
            for (int i = 0; i < InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList.Count; i++)
            {
                if (AUD == "A" && InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].UserInstId == UserInstID)
                {
                    ErrorMessage = "User InstID: " + UserInstID + " already exists in parent instruction";
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Builds a new parent instruction from ParentBatchCollection[0] and sends it as an add.
        /// ParentInstructionID is 0, so the derived AUD flag is always "A". Scrip code, scrip ID
        /// and ISIN are resolved from the row's ISIN, with ZALVITRO preferred. Ownership fields
        /// depend on the user's role, and roles other than the three handled get none. Rows past
        /// index 0 are not read.
        /// </summary>
        public static void AddParentThroughBatch()
        {
            localDummyParentInstructionModel = new ParentInstructionModel();
            IsFromBatch = true;
            localDummyParentInstructionModel.ParentInstructionID = 0;
            localDummyParentInstructionModel.UserInstId = ParentBatchCollection[0].UserInstID;
            long Check = 1;
            // GetNSEScripCodeFromISIN returns "-1" when the ISIN is not found. ZALVITRO is tried first,
            // then NSE.
            localDummyParentInstructionModel.ScripCode = CommonFunctions.GetNSEScripCodeFromISIN(ParentBatchCollection[0].INSINCode, Enumerations.Exchange.ZALVITRO.ToString(), Check).ToString();
            // When the ZALVITRO lookup gives "-1" the NSE lookup is used instead, and its result
            // is taken as returned.
            if (localDummyParentInstructionModel.ScripCode == "-1")
            {
                long check1 = 1;
                localDummyParentInstructionModel.ScripCode = CommonFunctions.GetNSEScripCodeFromISIN(ParentBatchCollection[0].INSINCode, Enumerations.Exchange.NSE.ToString(), check1).ToString();
            }
            // The ZALVITRO master is tested by scrip code. A hit uses ZALVITRO with the Equity
            // segment, and a miss uses NSE with NEquity, for both ScripID and ISIN.
            localDummyParentInstructionModel.ScripID = SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(localDummyParentInstructionModel.ScripCode)) ? CommonFunctions.GetScripId(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity) : CommonFunctions.GetScripId(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Enumerations.Exchange.NSE, Enumerations.Segment.NEquity);
            if (SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(localDummyParentInstructionModel.ScripCode)))
            {
                localDummyParentInstructionModel.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Enumerations.Exchange.ZALVITRO.ToString(), Enumerations.Segment.Equity.ToString());
            }
            else
            {
                localDummyParentInstructionModel.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Enumerations.Exchange.NSE.ToString(), Enumerations.Segment.NEquity.ToString());
            }
            localDummyParentInstructionModel.ExecutionIntimation = false;
            // A new instruction starts with its whole quantity pending, e.g. 500 and 500.
            localDummyParentInstructionModel.Quantity = ParentBatchCollection[0].Quantity.ToString();
            localDummyParentInstructionModel.PendingQuantity = ParentBatchCollection[0].Quantity.ToString();
            // Price and ConditionPrice both come from the row's condition price, reformatted to
            // two decimals, so "123.4" gives "123.40".
            localDummyParentInstructionModel.Price = String.Format("{0:0.00}", Convert.ToDouble(ParentBatchCollection[0].ConditionPrice));
            if (ParentBatchCollection[0].PriceCondition == "CAP")
            {
                localDummyParentInstructionModel.PriceCondition = PriceConditionType.CAP;
            }
            else
            {
                localDummyParentInstructionModel.PriceCondition = PriceConditionType.AVG;
            }
            localDummyParentInstructionModel.ConditionPrice = String.Format("{0:0.00}", Convert.ToDouble(ParentBatchCollection[0].ConditionPrice));
            localDummyParentInstructionModel.Account = string.IsNullOrWhiteSpace(ParentBatchCollection[0].Account) ? string.Empty : ParentBatchCollection[0].Account;
            // The account is upper-cased, so "ab12" is sent as "AB12".
            localDummyParentInstructionModel.Account = localDummyParentInstructionModel.Account.ToUpper();
            localDummyParentInstructionModel.BuyOrSell = ParentBatchCollection[0].BuySell;
            localDummyParentInstructionModel.IsDeleted = false;
            localDummyParentInstructionModel.Remarks = string.IsNullOrWhiteSpace(ParentBatchCollection[0].BrokerRemarks) ? string.Empty : ParentBatchCollection[0].BrokerRemarks;
            localDummyParentInstructionModel.InternalRemarks = string.IsNullOrWhiteSpace(ParentBatchCollection[0].InternalRemarks) ? string.Empty : ParentBatchCollection[0].InternalRemarks;
            localDummyParentInstructionModel.UserId = Global.UtilityLoginDetails.GETInstance.InstId;
            localDummyParentInstructionModel.DealerId = System.Convert.ToInt32(Global.UtilityLoginDetails.GETInstance.DealerId);
            localDummyParentInstructionModel.InitiateFrom = 0;
            localDummyParentInstructionModel.AUDFlag = localDummyParentInstructionModel.ParentInstructionID == 0 ? "A" : "U";
            if (localDummyParentInstructionModel.AUDFlag == "A")
                localDummyParentInstructionModel.LastUpdated = string.Empty;

            // Fund Manager: the trader fields come from the column 1 dealer, with the user as fund
            // manager. Dealer: the user is the trader, and column 0 names the fund manager, with 0
            // meaning none (-1). Chief Dealer: the trader is the column 1 dealer and no fund
            // manager is set. In all three, the created and updated fields name the logged-in
            // user.
            if (Global.UtilityLoginDetails.GETInstance.NewRole == "Fund Manager")
            {
                if (localDummyParentInstructionModel.AUDFlag == "A")
                {
                    // id1 is the column 1 dealer's key and id the user's own, both InstId * 10000
                    // + trader ID. id1 is indexed directly because validation already found it.
                    int id1 = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Convert.ToInt32(ParentBatchCollection[0].DealerID);
                    int id = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.InstMember = MainWindowVM.GetInstance.DealerMemory[id1].UserMemberId;
                    localDummyParentInstructionModel.InstTrader = MainWindowVM.GetInstance.DealerMemory[id1].DealerTraderId;
                    localDummyParentInstructionModel.FundManagerId = Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.BoltMember = -1;
                    localDummyParentInstructionModel.BoltTrader = -1;
                    localDummyParentInstructionModel.CreatedMemberBy = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.CreatedTraderBy = Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.UpdatedMemberBy = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.UpdatedTraderBy = Global.UtilityLoginDetails.GETInstance.DealerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(id))
                    {
                        localDummyParentInstructionModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[id].DealerName;
                        localDummyParentInstructionModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id].ShortName;
                        localDummyParentInstructionModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id].DealerName;
                        localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id].ShortName;
                        localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id].DealerName;
                    }
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(id1))
                    {
                        localDummyParentInstructionModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[id1].DealerName;
                    }
                }
            }
            else if (Global.UtilityLoginDetails.GETInstance.NewRole == "Dealer")//Dealer
            {
                if (localDummyParentInstructionModel.AUDFlag == "A")
                {
                    int id1;

                    // A fund manager ID of 0 maps to FundManagerId -1 with an empty name. A
                    // nonzero ID absent from DealerMemory leaves both unset.
                    if (ParentBatchCollection[0].FundManagerID == 0)
                    {
                        localDummyParentInstructionModel.FundManagerId = -1;
                        localDummyParentInstructionModel.FundManagerName = string.Empty;
                    }
                    else
                    {
                        int FundManagerID = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Convert.ToInt32(ParentBatchCollection[0].FundManagerID);
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(FundManagerID))
                        {
                            localDummyParentInstructionModel.FundManagerId = MainWindowVM.GetInstance.DealerMemory[FundManagerID].DealerTraderId;
                            localDummyParentInstructionModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[FundManagerID].DealerName;
                        }
                    }

                    localDummyParentInstructionModel.InstMember = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.InstTrader = Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.BoltMember = -1;
                    localDummyParentInstructionModel.BoltTrader = -1;
                    localDummyParentInstructionModel.CreatedMemberBy = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.CreatedTraderBy = Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.UpdatedMemberBy = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.UpdatedTraderBy = Global.UtilityLoginDetails.GETInstance.DealerId;

                    id1 = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Global.UtilityLoginDetails.GETInstance.DealerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(id1))
                    {
                        localDummyParentInstructionModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id1].ShortName;
                        localDummyParentInstructionModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id1].DealerName;
                        localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id1].ShortName;
                        localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id1].DealerName;
                        localDummyParentInstructionModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[id1].DealerName;
                    }
                }

            }
            else if (Global.UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)//Chiefdealer
            {
                if (localDummyParentInstructionModel.AUDFlag == "A")
                {
                    int DealerID = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Convert.ToInt32(ParentBatchCollection[0].DealerID);
                    localDummyParentInstructionModel.FundManagerId = -1;
                    localDummyParentInstructionModel.FundManagerName = string.Empty;
                    localDummyParentInstructionModel.InstMember = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.InstTrader = MainWindowVM.GetInstance.DealerMemory[DealerID].DealerTraderId;
                    localDummyParentInstructionModel.BoltMember = -1;
                    localDummyParentInstructionModel.BoltTrader = -1;
                    localDummyParentInstructionModel.CreatedMemberBy = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.CreatedTraderBy = Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.UpdatedMemberBy = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.UpdatedTraderBy = Global.UtilityLoginDetails.GETInstance.DealerId;
                    int id3 = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Global.UtilityLoginDetails.GETInstance.DealerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(id3))
                    {
                        localDummyParentInstructionModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id3].ShortName;
                        localDummyParentInstructionModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id3].DealerName;
                        localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id3].ShortName;
                        localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id3].DealerName;
                        localDummyParentInstructionModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[DealerID].DealerName;
                    }
                }
            }

            // The model is published in shared memory before the request goes out. The processor
            // is created once and reused.
            SharedMemories.MemoryManager.DummyParentInstructionModel = localDummyParentInstructionModel;
            if (EInstituteParentInstructionProcessor == null)
            {
                EInstituteParentInstructionProcessor = new INSTAuthenticationProcessor();
            }
            EInstituteParentInstructionProcessor.ProcessInstitueParentInstructionRequest(localDummyParentInstructionModel, localDummyParentInstructionModel.ParentInstructionID == 0 ? "A" : "U", false);
        }
        /// <summary>
        /// Builds the update for the stored instruction at index i of ParentInstructionList from
        /// row 0's values. Identity and ownership fields are copied from the stored instruction in
        /// ParentInstructionMemory. Quantity, price, account and remarks come from the file, and
        /// the updater is the logged-in user. A row flagged IsClone is not sent as an update; it
        /// goes to CloneParentInstruction with a dealer lookup.
        /// </summary>
        public static void UpdateParentThroughBatch(int i)
        {
            localDummyParentInstructionModel = new ParentInstructionModel();
            IsFromBatch = true;
            long Check = 1;
            // Scrip resolution repeats the add path: ZALVITRO first, then NSE on "-1", with the
            // master lookup choosing exchange and segment for ScripID and ISIN.
            localDummyParentInstructionModel.ScripCode = CommonFunctions.GetNSEScripCodeFromISIN(ParentBatchCollection[0].INSINCode, Enumerations.Exchange.ZALVITRO.ToString(), Check).ToString();
            if (localDummyParentInstructionModel.ScripCode == "-1")
            {
                long check1 = 1;
                localDummyParentInstructionModel.ScripCode = CommonFunctions.GetNSEScripCodeFromISIN(ParentBatchCollection[0].INSINCode, Enumerations.Exchange.NSE.ToString(), check1).ToString();
            }
            localDummyParentInstructionModel.ScripID = SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(localDummyParentInstructionModel.ScripCode)) ? CommonFunctions.GetScripId(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity) : CommonFunctions.GetScripId(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Enumerations.Exchange.NSE, Enumerations.Segment.NEquity);
            if (SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(localDummyParentInstructionModel.ScripCode)))
            {
                localDummyParentInstructionModel.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Enumerations.Exchange.ZALVITRO.ToString(), Enumerations.Segment.Equity.ToString());
            }
            else
            {
                localDummyParentInstructionModel.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Enumerations.Exchange.NSE.ToString(), Enumerations.Segment.NEquity.ToString());
            }
            localDummyParentInstructionModel.ExecutionIntimation = false;
            // ParentInstructionID comes from the list entry. A nonzero ID yields the "U" flag and
            // the LastUpdated copy below.
            localDummyParentInstructionModel.ParentInstructionID = InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].ParentInstructionID;
            long diff;
            // PendingQuantity is set to the change in quantity: stored 1000 and new 1500 give
            // "500", and new 800 gives "-200".
            if (localDummyParentInstructionModel.ParentInstructionID != 0)
                diff = ParentBatchCollection[0].Quantity - Convert.ToInt64(MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].Quantity);
            else
                diff = ParentBatchCollection[0].Quantity;
            localDummyParentInstructionModel.Quantity = ParentBatchCollection[0].Quantity.ToString();
            if (localDummyParentInstructionModel.ParentInstructionID == 0)
                localDummyParentInstructionModel.PendingQuantity = diff.ToString();
            else
                localDummyParentInstructionModel.PendingQuantity = diff.ToString();
            localDummyParentInstructionModel.Price = String.Format("{0:0.00}", Convert.ToDouble(ParentBatchCollection[0].ConditionPrice));
            if (ParentBatchCollection[0].PriceCondition == "CAP")
            {
                localDummyParentInstructionModel.PriceCondition = PriceConditionType.CAP;
            }
            else
            {
                localDummyParentInstructionModel.PriceCondition = PriceConditionType.AVG;
            }
            localDummyParentInstructionModel.ConditionPrice = String.Format("{0:0.00}", Convert.ToDouble(ParentBatchCollection[0].ConditionPrice));
            // Value is derived through CommonFunctions.GetValueInWords from the quantity and the
            // two-decimal condition price.
            localDummyParentInstructionModel.Value = CommonFunctions.GetValueInWords(Convert.ToInt64(localDummyParentInstructionModel.Quantity), Convert.ToDecimal(localDummyParentInstructionModel.ConditionPrice));
            localDummyParentInstructionModel.Account = string.IsNullOrWhiteSpace(ParentBatchCollection[0].Account) ? string.Empty : ParentBatchCollection[0].Account;
            localDummyParentInstructionModel.Account = localDummyParentInstructionModel.Account.ToUpper();
            localDummyParentInstructionModel.BuyOrSell = ParentBatchCollection[0].BuySell;
            localDummyParentInstructionModel.IsDeleted = false;
            localDummyParentInstructionModel.Remarks = string.IsNullOrWhiteSpace(ParentBatchCollection[0].BrokerRemarks) ? string.Empty : ParentBatchCollection[0].BrokerRemarks;
            localDummyParentInstructionModel.InternalRemarks = string.IsNullOrWhiteSpace(ParentBatchCollection[0].InternalRemarks) ? string.Empty : ParentBatchCollection[0].InternalRemarks;
            localDummyParentInstructionModel.UserId = Global.UtilityLoginDetails.GETInstance.InstId;
            localDummyParentInstructionModel.DealerId = System.Convert.ToInt32(Global.UtilityLoginDetails.GETInstance.DealerId);
            localDummyParentInstructionModel.InitiateFrom = 0;
            // For an update, LastUpdated is copied from the stored instruction in
            // ParentInstructionMemory.
            localDummyParentInstructionModel.AUDFlag = localDummyParentInstructionModel.ParentInstructionID == 0 ? "A" : "U";
            if (localDummyParentInstructionModel.AUDFlag == "A")
                localDummyParentInstructionModel.LastUpdated = string.Empty;
            else
                localDummyParentInstructionModel.LastUpdated = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].LastUpdated;

            // Unlike the Dealer and Chief Dealer branches, the Fund Manager branch does not test
            // the AUD flag and always reads the stored instruction.
            if (Global.UtilityLoginDetails.GETInstance.NewRole == "Fund Manager")
            {
                ParentInstructionModel localDummyParentInstructionModel1 = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID];
                int id2 = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Global.UtilityLoginDetails.GETInstance.DealerId;
                localDummyParentInstructionModel.InstMember = localDummyParentInstructionModel1.InstMember;
                localDummyParentInstructionModel.InstTrader = localDummyParentInstructionModel1.InstTrader;
                localDummyParentInstructionModel.FundManagerId = localDummyParentInstructionModel1.FundManagerId;
                localDummyParentInstructionModel.BoltMember = localDummyParentInstructionModel1.BoltMember;
                localDummyParentInstructionModel.BoltTrader = localDummyParentInstructionModel1.BoltTrader;
                localDummyParentInstructionModel.CreatedMemberBy = localDummyParentInstructionModel1.CreatedMemberBy;
                localDummyParentInstructionModel.CreatedTraderBy = localDummyParentInstructionModel1.CreatedTraderBy;
                localDummyParentInstructionModel.UpdatedMemberBy = Global.UtilityLoginDetails.GETInstance.InstId;
                localDummyParentInstructionModel.UpdatedTraderBy = Global.UtilityLoginDetails.GETInstance.DealerId;
                // The fund manager name is looked up by InstId * 10000 + stored FundManagerId.
                // Creator display names use CreatedMemberBy * 10000 + CreatedTraderBy, e.g. 12 and
                // 34 give 120034, and OnBehalfDealer is copied only when that creator is found.
                int id = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + localDummyParentInstructionModel1.FundManagerId;
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(id))
                {
                    localDummyParentInstructionModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[id].DealerName;
                }
                int id3 = localDummyParentInstructionModel1.CreatedMemberBy * 10000 + localDummyParentInstructionModel1.CreatedTraderBy;
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(id3))
                {
                    localDummyParentInstructionModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id3].ShortName;
                    localDummyParentInstructionModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id3].DealerName;
                    localDummyParentInstructionModel.OnBehalfDealer = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].OnBehalfDealer;
                }
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(id2))
                {
                    localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id2].ShortName;
                    localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id2].DealerName;
                }
                // UserInstId is taken from the stored instruction, not from the file row.
                localDummyParentInstructionModel.UserInstId = localDummyParentInstructionModel1.UserInstId;
            }
            // The Dealer and Chief Dealer branches copy display names from the stored instruction
            // and recompute only the updater's, whose DealerMemory entry is indexed directly. For
            // a Dealer, OnBehalfDealer takes the stored creator's display name, while a Chief
            // Dealer keeps the stored OnBehalfDealer.
            if (Global.UtilityLoginDetails.GETInstance.NewRole == "Dealer")
            {
                if (localDummyParentInstructionModel.AUDFlag == "U")
                {
                    ParentInstructionModel localDummyParentInstructionModel1 = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID];
                    int id2 = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.InstMember = localDummyParentInstructionModel1.InstMember;
                    localDummyParentInstructionModel.InstTrader = localDummyParentInstructionModel1.InstTrader;
                    localDummyParentInstructionModel.FundManagerId = localDummyParentInstructionModel1.FundManagerId;
                    localDummyParentInstructionModel.BoltMember = localDummyParentInstructionModel1.BoltMember;
                    localDummyParentInstructionModel.BoltTrader = localDummyParentInstructionModel1.BoltTrader;
                    localDummyParentInstructionModel.CreatedMemberBy = localDummyParentInstructionModel1.CreatedMemberBy;
                    localDummyParentInstructionModel.CreatedTraderBy = localDummyParentInstructionModel1.CreatedTraderBy;
                    localDummyParentInstructionModel.UpdatedMemberBy = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.UpdatedTraderBy = Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.FundManagerName = localDummyParentInstructionModel1.FundManagerName;
                    localDummyParentInstructionModel.DisplayCreatedMemberBy = localDummyParentInstructionModel1.DisplayCreatedMemberBy;
                    localDummyParentInstructionModel.DisplayCreatedTraderBy = localDummyParentInstructionModel1.DisplayCreatedTraderBy;
                    localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id2].ShortName;
                    localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id2].DealerName;
                    localDummyParentInstructionModel.OnBehalfDealer = localDummyParentInstructionModel1.DisplayCreatedTraderBy;
                    localDummyParentInstructionModel.UserInstId = localDummyParentInstructionModel1.UserInstId;
                }
            }
            if (Global.UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)
            {
                if (localDummyParentInstructionModel.AUDFlag == "U")
                {
                    ParentInstructionModel localDummyParentInstructionModel1 = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID];
                    int id2 = Global.UtilityLoginDetails.GETInstance.InstId * 10000 + Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.InstMember = localDummyParentInstructionModel1.InstMember;
                    localDummyParentInstructionModel.InstTrader = localDummyParentInstructionModel1.InstTrader;
                    localDummyParentInstructionModel.FundManagerId = localDummyParentInstructionModel1.FundManagerId;
                    localDummyParentInstructionModel.BoltMember = localDummyParentInstructionModel1.BoltMember;
                    localDummyParentInstructionModel.BoltTrader = localDummyParentInstructionModel1.BoltTrader;
                    localDummyParentInstructionModel.CreatedMemberBy = localDummyParentInstructionModel1.CreatedMemberBy;
                    localDummyParentInstructionModel.CreatedTraderBy = localDummyParentInstructionModel1.CreatedTraderBy;
                    localDummyParentInstructionModel.UpdatedMemberBy = Global.UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.UpdatedTraderBy = Global.UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.FundManagerName = localDummyParentInstructionModel1.FundManagerName;
                    localDummyParentInstructionModel.DisplayCreatedMemberBy = localDummyParentInstructionModel1.DisplayCreatedMemberBy;
                    localDummyParentInstructionModel.DisplayCreatedTraderBy = localDummyParentInstructionModel1.DisplayCreatedTraderBy;
                    localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[id2].ShortName;
                    localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[id2].DealerName;
                    localDummyParentInstructionModel.OnBehalfDealer = localDummyParentInstructionModel1.OnBehalfDealer;
                    localDummyParentInstructionModel.UserInstId = localDummyParentInstructionModel1.UserInstId;
                }
            }
            // The model is published to shared memory on both the update path and the clone path.
            SharedMemories.MemoryManager.DummyParentInstructionModel = localDummyParentInstructionModel;
            if (EInstituteParentInstructionProcessor == null)
            {
                EInstituteParentInstructionProcessor = new INSTAuthenticationProcessor();
            }
            // IsClone was set during validation when another dealer's active entry had the same
            // UserInstID.
            if (!ParentBatchCollection[0].IsClone)
            {
                EInstituteParentInstructionProcessor.ProcessInstitueParentInstructionRequest(localDummyParentInstructionModel, localDummyParentInstructionModel.ParentInstructionID == 0 ? "A" : "U", false);
            }
            else
            {
                FundManagerLookup localFundManagerLookup = new FundManagerLookup();
                // The clone's dealer is found by display name. The first DealerMemory entry whose
                // DealerName equals row 0's dealer name supplies the identifier. With no match,
                // the lookup keeps its default values.
                foreach (DealerTraderModel eachFundManager in MainWindowVM.GetInstance.DealerMemory.Values)
                {
                    if (eachFundManager.DealerName == ParentBatchCollection[0].DealerName)
                    {
                        localFundManagerLookup.DealerIdentifier = eachFundManager.Identifier;
                        localFundManagerLookup.DealerName = eachFundManager.DealerName;
                        break;
                    }
                }
                InstitutionParentInstructionViewModel.GetInstance.CloneParentInstruction(localDummyParentInstructionModel, localFundManagerLookup);
            }

        }
        /// <summary>
        /// Deletes the parent at index i together with its open splits, provided none of its splits
        /// is in InstructionStatus.AR. Otherwise it returns without sending anything or setting a
        /// message. It calls UpdateParentInstructionDeleteQuantity first, then sends a delete for
        /// each open split, and finally sends the parent delete with the summed quantity of splits
        /// whose delete was already accepted.
        /// </summary>
        public static void DeleteParentThroughBatch(int i)
        {
            long sum = 0;

            localDummyParentInstructionModel = new ParentInstructionModel();
            IsFromBatch = true;
            localDummyParentInstructionModel.ParentInstructionID = InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i].ParentInstructionID;
            // The AR check is repeated at submit time against the current SplitInstructionMemory,
            // not the state seen during loading.
            bool Status = true;
            if (MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.Any())
            {
                foreach (MainInstructionModel localSplitInstructionModel in MainWindowVM.GetInstance.SplitInstructionMemory.Values)
                {
                    if (localSplitInstructionModel.ParentInstructionID == localDummyParentInstructionModel.ParentInstructionID)
                    {
                        if (localSplitInstructionModel.InstructionStatus == InstructionStatus.AR)
                            Status = false;
                    }
                }
            }

            if (Status)
            {
                // The parent's delete quantity is updated before any split delete request is
                // generated.
                InstitutionParentSplitInstructionViewModel.GetInstance.UpdateParentInstructionDeleteQuantity(localDummyParentInstructionModel.ParentInstructionID);

                if (MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.Any())
                {
                    foreach (MainInstructionModel localSplitInstructionModel in MainWindowVM.GetInstance.SplitInstructionMemory.Values)
                    {
                        if (localSplitInstructionModel.ParentInstructionID == localDummyParentInstructionModel.ParentInstructionID)
                        {
                            // Splits accepted as an add or update, or rejected on an update or
                            // delete, get their own delete request unless nothing is left, meaning
                            // SplitQuantity equals traded plus deleted quantity. Example: a split
                            // of 100 with 60 traded and 40 deleted is skipped, and one with 60
                            // traded and 0 deleted gets a delete request.
                            if ((localSplitInstructionModel.InstructionStatus == InstructionStatus.Accepted && localSplitInstructionModel.AUDFlag == "A") ||
                                (localSplitInstructionModel.InstructionStatus == InstructionStatus.Accepted && localSplitInstructionModel.AUDFlag == "U") ||
                                (localSplitInstructionModel.InstructionStatus == InstructionStatus.Rejected && localSplitInstructionModel.AUDFlag == "U") ||
                                (localSplitInstructionModel.InstructionStatus == InstructionStatus.Rejected && localSplitInstructionModel.AUDFlag == "D"))
                            {
                                if (Convert.ToInt64(localSplitInstructionModel.SplitQuantity) == localSplitInstructionModel.SplitTradedQuantity + localSplitInstructionModel.SplitDeletedQuantity)
                                    continue;
                                InstitutionParentSplitInstructionViewModel.GetInstance.GenerateDeleteRequest(localSplitInstructionModel);
                                continue;
                            }
                            else if (localSplitInstructionModel.InstructionStatus == InstructionStatus.Accepted && localSplitInstructionModel.AUDFlag == "D")
                            {
                                // Splits whose delete was already accepted add their
                                // SplitDeletedQuantity to sum, e.g. 40 and 25 give 65, which is
                                // sent with the parent delete.
                                sum = sum + localSplitInstructionModel.SplitDeletedQuantity;
                            }
                        }
                    }
                }
                // The parent delete is built from the list entry itself, not from the scratch
                // model, together with sum.
                InstitutionParentSplitInstructionViewModel.GetInstance.GenerateParentInstructionDeleteRequest(InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList[i], sum);
            }
        }
        /// <summary>
        /// Maps an internal dealer ID to a trader ID in place. The value becomes the DealerTraderId
        /// of the first DealerMemory entry whose InternalID equals it exactly, or "-1" when none
        /// does. Example: an entry with InternalID "7" and DealerTraderId 34 turns "7" into "34".
        /// </summary>
        private static void GetZALVITRODealerID(ref string INSTDealerID)
        {
            int DealerId = -1;
            foreach (DealerTraderModel traderObj in MainWindowVM.GetInstance.DealerMemory.Values)
            {
                if (traderObj.InternalID == INSTDealerID)
                {
                    DealerId = traderObj.DealerTraderId;
                }
                if (DealerId != -1)
                {
                    break;
                }
            }
            INSTDealerID = Convert.ToString(DealerId);
        }
    }
}
