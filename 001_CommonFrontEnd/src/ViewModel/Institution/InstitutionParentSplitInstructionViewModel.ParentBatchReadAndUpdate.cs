/*
 * Loads a batch of parent instructions from a comma-separated file and turns each row into an add
 * or update request for the instruction processor. ReadBatchInstructionFile checks the login
 * state, then takes the file either from the configured input folder (upload method 2, optionally
 * after Fetch_Files has pulled today's mandate files over SFTP) or from a file dialog. It opens
 * the ParentBatch window and hands the queued rows to ParentBatchVM. It also records the
 * processed-folder paths and the uploaded file name in the INST settings file. OnQuickSplitClick2
 * feeds a fixed profile file row by row through SendParentInstReqFromBatch, which chooses between
 * UpdateParentThroughBatch and AddParentThroughBatch by matching the row's user instruction id
 * against ParentInstructionList.
 */
#region Using
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using BroadcastHelper;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.ViewModel.Settings;
using Microsoft.Win32;
#endregion Using
//Description:   InstituitionParentInstructionViewModel -
//               Responsible for validation of data , sending of validated data to processor and responding to the view.

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
        public void ReadBatchInstructionFile()
        {
            StringBuilder currDir = new StringBuilder(255);
            StringBuilder exeDir = new StringBuilder(255);
            string[] InputText = null;
            string selectedFilePath = string.Empty;
            // BatchOrderQueue is shared with the other methods of this class, so clearing it here
            // makes sure rows from an earlier load are not passed to ParentBatchVM again.
            BatchOrderQueue.Clear();

            string selectedFileName = string.Empty;
            string fileExtension = string.Empty;

            DateTime d = DateTime.Now;
            string Year = "Month" + d.Date.ToString("MM");
            string Client = UtilityLoginDetails.GETInstance.DealerId.ToString();

            string InputPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.InputFilePath;
            string OutputPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath;
            // The three checks run in order, and the first one that fails ends the method: Broker
            // Master must be uploaded, and any role other than "Fund Manager" needs a mapped
            // trader list. The input-folder check is skipped when ParentFileUploadMethod is 1,
            // because that method picks the file with a dialog. When the folder check fails, only
            // a message is shown, and the method then ends because the remaining work sits in the
            // else branch.
            if (!UtilityLoginDetails.GETInstance.BrokerMasterUpload)
            {
                MessageBox.Show("Broker Master has not yet been uploaded. Please upload Broker Master to create new Parent Instruction.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            else if (UtilityLoginDetails.GETInstance.NewRole != "Fund Manager" && MainWindowVM.GetInstance.MappedDealersTraders == null)
            {
                MessageBox.Show(string.Concat("Cannot enter parent instruction(s) as no trader is mapped."),
                                                                   "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            else if ((string.IsNullOrEmpty(InputPath) || !Directory.Exists(InputPath)) && !(INSTAuthenticationProcessor.iNSTFilesettingsModel.ParentFileUploadMethod == 1))
            {
                MessageBox.Show("Instruction file path is not available.", "", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                try
                {
                    // The folder name carries today's date as ddMMyyyy, so each day has its own
                    // BatchInstProcessedFile_ folder.
                    string foldername = string.Format("BatchInstProcessedFile_{0}{1}{2}", d.Date.ToString("dd"), d.Date.ToString("MM"), d.Date.ToString("yyyy"));
                    DirectoryInfo ParentBatchFileUploadFolder = new DirectoryInfo(Path.GetFullPath(Path.Combine(InputPath.ToString(), foldername)));
                    // This looks for the folder under the input path. If today's folder is not
                    // there, "Parent Batch Count" is reset to 0 in the INST settings file and
                    // saved at once, so the count starts over for the day.
                    if (!Directory.Exists(ParentBatchFileUploadFolder.ToString()))
                    {
                        MainWindowVM.parserINST.AddSetting("Parent Batch Count", "Count", "0");
                        MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                    }

                    // Method 2 chooses the file automatically from the input folder. Every other
                    // method value uses the file dialog in the else branch.
                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.ParentFileUploadMethod == 2)
                    {
                        // SFTP download only happens when both upload-from-path and incremental
                        // SFTP are switched on. The downloaded files land in the same input folder
                        // that is searched next.
                        if (INSTFileSettingsVM.GetInstance.UploadFromPath && INSTFileSettingsVM.GetInstance.IncrementalSftp)
                        {
                            Fetch_Files();
                        }
                        var regexItem2 = new Regex("^Mandates_[0-9]{14}.[Cc][Ss][Vv]$");
                        // The search prefix is "Mandates_" followed by today's yyyyMMdd. Only
                        // files whose names start with today's date can be picked.
                        string filepaydate2 = "Mandates_" + d.Date.ToString("yyyy") + d.Date.ToString("MM") + d.Date.ToString("dd");
                        var info12 = Directory.GetFiles(InputPath.ToString(), filepaydate2 + "*.csv", SearchOption.TopDirectoryOnly).Length;
                        if (info12 > 0)
                        {
                            // The newest file is taken by sorting full paths in descending order.
                            // All candidates share the same prefix, so the digits after the date
                            // decide the order. For example, a file ending 101500.csv is picked
                            // over one ending 093000.csv. Only this chosen file is checked against
                            // the regex; older matches are ignored.
                            selectedFileName = Path.GetFileName(Directory.GetFiles(InputPath.ToString(), filepaydate2 + "*.csv", SearchOption.TopDirectoryOnly).OrderByDescending(x => x).ToList()[0]);
                            if (!regexItem2.IsMatch(selectedFileName))
                            {
                                System.Windows.MessageBox.Show("Input file is not present in the folder " + InputPath.ToString() + "", " Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }
                        }

                        // In this branch selectedFileName keeps its ".csv" extension and
                        // fileExtension stays empty. If no file matched, selectedFileName is empty
                        // and the path is just the folder, so File.Exists below fails and the
                        // "File is not present" message is shown.
                        string pah = Path.Combine(InputPath.ToString(), selectedFileName);
                        selectedFilePath = pah;
                    }
                    else
                    {
                        Nullable<bool> result = false;
                        var BrowseFilesOpenFileDialog = new OpenFileDialog
                        {
                            InitialDirectory = Environment.CurrentDirectory,
                            Title = "Browse Files",
                            DefaultExt = "csv",
                            FilterIndex = 1,
                            CheckFileExists = true,
                            Filter = "txt (*.txt) | *.txt| CSV (*.csv) | *.csv"
                        };

                        result = BrowseFilesOpenFileDialog.ShowDialog();
                        if (result == true)
                        {
                            // In the dialog branch, the name is stored without its extension and
                            // the extension is kept separately. Joining the two later rebuilds the
                            // full file name, just as the method 2 name already is.
                            selectedFileName = Path.GetFileNameWithoutExtension(BrowseFilesOpenFileDialog.FileName);
                            selectedFilePath = BrowseFilesOpenFileDialog.FileName;
                            fileExtension = Path.GetExtension(BrowseFilesOpenFileDialog.FileName);
                        }
                        else
                            return;
                    }

                    // ParentBatchFileName is also read back through GetInstance for the result
                    // message below. Its value includes ".csv" for method 2 but has no extension
                    // for the dialog branch.
                    ParentBatchFileName = selectedFileName;
                    if (File.Exists(selectedFilePath))
                    {
                        // Only one ParentBatch window is kept. An open one is reused; otherwise a
                        // new one is created. In both cases the window is owned by the main
                        // window, shown, positioned and registered in the window dictionary before
                        // any rows are loaded.
                        ParentBatch itemToFind = Application.Current.Windows.OfType<ParentBatch>().FirstOrDefault();
                        if (itemToFind != null)
                        {
                            itemToFind.Activate();
                            itemToFind.Owner = Application.Current.MainWindow;
                            itemToFind.Activate();
                            itemToFind.Show();
                            CommonFunctions.GetWindowsLocation(itemToFind);
                        }
                        else
                        {
                            itemToFind = new ParentBatch();
                            itemToFind.Activate();
                            itemToFind.Owner = Application.Current.MainWindow;
                            itemToFind.Activate();
                            itemToFind.Show();
                            CommonFunctions.GetWindowsLocation(itemToFind);
                        }
                        CommonFunctions.AddInWindowsDict(itemToFind);
                        try
                        {
                            // Every line, including the first, is split on each comma with no
                            // quote handling, and each resulting array becomes one queue entry.
                            // The whole queue is then handed to
                            // ParentBatchVM.AddInstructionToBatchMemory in one call.
                            InputText = File.ReadAllLines(selectedFilePath);

                            for (int k = 0; k < InputText.Length; k++)
                            {
                                strArray2 = InputText[k].Split(',');
                                BatchOrderQueue.Add(strArray2);
                            }
                            int NoofElementInBatch = BatchOrderQueue.Count;
                            ParentBatchVM.AddInstructionToBatchMemory(BatchOrderQueue);

                            string processedFolderName = string.Format("BatchInstProcessedFile_{0}{1}{2}", d.Date.ToString("dd"), d.Date.ToString("MM"), d.Date.ToString("yyyy"));
                            DirectoryInfo info = new DirectoryInfo(Path.GetFullPath(Path.Combine(OutputPath.ToString(), processedFolderName)));
                            // The summary message is written only when every record counted as an
                            // error. For example, with RecordCount 5 and Errorcount 5, it reports
                            // a success count of 0 and a failed count of 5. Any other outcome
                            // writes nothing here.
                            if (ParentBatchVM.RecordCount == ParentBatchLoadFileErrorsVM.Errorcount)
                            {
                                int success = ParentBatchVM.RecordCount - ParentBatchLoadFileErrorsVM.Errorcount;
                                CommonMessagingWindowVM.ProcessMiscellaneousMessages("Processed File : " + GetInstance.ParentBatchFileName + " Success Count : " + success + " Failed Count : " + ParentBatchLoadFileErrorsVM.Errorcount, "INST", "Black");
                            }

                            // Unlike the check near the top, today's processed folder is created
                            // under the output path.
                            if (!Directory.Exists(info.ToString()))
                            {
                                Directory.CreateDirectory(info.ToString());
                            }
                            // folderpath2 holds the source file and Path2 the target inside the
                            // processed folder. Both are fields, and this method only sets them;
                            // it does not move the file.
                            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.ParentFileUploadMethod == 1)
                                folderpath2 = Path.Combine(InputPath.ToString(), selectedFileName + fileExtension);
                            else
                                folderpath2 = selectedFilePath;

                            Path2 = Path.Combine(info.ToString(), selectedFileName + fileExtension);
                            ParentBatchFileNameUploaded = selectedFileName;
                            // The uploaded file name is saved under the "IP" section of the INST
                            // settings file straight away, so the value survives a restart.
                            MainWindowVM.parserINST.AddSetting("IP", "ParentBatchFileNameUploaded", selectedFileName);
                            MainWindowVM.parserINST.SaveSettings(Convert.ToString(MainWindowVM.INSTINIPath));
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.LogError(ex, -1);
                            // Only IO-type failures, such as the file being open in another
                            // program, hide the batch window and tell the user. Any other
                            // exception is only logged, and the window stays as it is.
                            if (ex is System.IO.IOException || ex is System.IO.FileLoadException)
                            {
                                itemToFind?.Hide();
                                MessageBox.Show("File already in use \nClose and Reload the File", "Invalid File", MessageBoxButton.OK, MessageBoxImage.Information);
                                return;
                            }
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("File is not present in the folder " + InputPath.ToString() + "", " Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                catch (Exception ex)
                {
                    // This outer catch logs any failure in folder lookup, file selection or window
                    // setup. The user is not told.
                    ExceptionUtility.LogError(ex, -1);
                }
            }
        }


        /// <summary>
        /// Connects to the configured SFTP server and downloads into the local input folder every
        /// file in the remote input folder whose name starts with "Mandates_" plus today's
        /// yyyyMMdd. Each file keeps its own name. Progress is reported through
        /// CommonMessagingWindowVM. Any exception is logged and its message shown in a message box.
        /// </summary>
        private void Fetch_Files()
        {
            try
            {
                CommonMessagingWindowVM.ProcessMiscellaneousMessages("Fetching Mandates From SFTP", "Other", "Blue");
                string sftpAddress = string.Empty;
                string sftpPort = string.Empty;
                sftpAddress = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPAddress;
                bool Success = true;
                SftpClientClass sftpc = new SftpClientClass();
                sftpc.sftpHost = sftpAddress;
                sftpc.sftpPrHost = sftpAddress;
                sftpc.sftpDrHost = sftpPort;
                sftpc.sftpPort = Convert.ToInt32(INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPPort);
                sftpc.sftpUserId = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPUserName;
                sftpc.sftpUserAuth = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPPassword;
                string result = "";
                // The passwordless setting is passed to Connect as a string.
                string passwordless = INSTAuthenticationProcessor.iNSTFilesettingsModel.IsSFTPPasswordless.ToString();
                sftpc.Connect(sftpc.sftpHost, "", sftpc.sftpPort, sftpc.sftpUserId, sftpc.sftpUserAuth, passwordless, ref result);

                // The connection result is read from clientSftpConn.IsConnected, not from the
                // result string filled by Connect.
                if (sftpc.clientSftpConn.IsConnected)
                {
                    CommonMessagingWindowVM.ProcessMiscellaneousMessages("SFTP Connected", "Other", "Green");
                    Int32 count = 0;
                    var regexItem = new Regex("^Mandates_[0-9]{14}.[Cc][Ss][Vv]$");
                    string startsWith = "Mandates_";
                    string fileSearchValue = startsWith + DateTime.Now.Date.ToString("yyyy") + DateTime.Now.Date.ToString("MM") + DateTime.Now.Date.ToString("dd");
                    string filenameNew = string.Format("BrokerMaster_{0}{1}{2}", DateTime.Now.ToString("yyyy"), DateTime.Now.ToString("MM"), DateTime.Now.ToString("dd"));

                    // A "/" is added to the configured remote path because the path is used both
                    // to change directory and as the folder argument to GetFile.
                    string clientPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPInputFilePath + "/";
                    string localPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.InputFilePath.ToString();
                    string filenameCSVNew = filenameNew + ".csv";
                    string filenameCSV = fileSearchValue + ".csv";
                    sftpc.clientSftpConn.ChangeDirectory(clientPath);
                    var list = sftpc.clientSftpConn.ListDirectory(sftpc.clientSftpConn.WorkingDirectory).ToList();

                    foreach (var item in list)
                    {
                        string fileName = item.Name;
                        // This is a plain prefix test; the regex above is not applied. count goes
                        // up for each matching name whether or not GetFile reports success, so "No
                        // Mandates" is shown only when no remote name matched at all.
                        if (fileName.StartsWith(fileSearchValue))
                        {
                            bool GetFile = sftpc.GetFile(clientPath, fileName, localPath, fileName);
                            count++;
                        }
                    }
                    if (count == 0)
                    {
                        CommonMessagingWindowVM.ProcessMiscellaneousMessages("No Mandates at given SFTP Path", "Other", "Blue");
                    }

                    sftpc.clientSftpConn.Disconnect();
                    CommonMessagingWindowVM.ProcessMiscellaneousMessages("SFTP Disconnected", "Other", "Red");
                }
                else
                {
                    CommonMessagingWindowVM.ProcessMiscellaneousMessages("Connection Failed", "Other", "Red");
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Reads "1_ParentInst_09092022_1.csv" from the Profile folder under the current directory.
        /// Reading starts at index 1, so the first line is skipped as a header. The rows are
        /// queued, and then the file is moved into Profile/BatchParentFile.
        /// </summary>
        public void OnQuickSplitClick2(object p)
        {
            string[] InputText = null;
            string folderpath2 = string.Empty;
            string filenameHardCode = null;
            BatchOrderQueue.Clear();
            string OutputText = null;
            string filepath = null;

            string filename1 = "1_ParentInst_09092022_1";
            DirectoryInfo BatchfilePath = new DirectoryInfo(Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "Profile/")));
            filenameHardCode = Path.Combine(BatchfilePath.ToString(), filename1);
            if (File.Exists(filenameHardCode + ".csv"))
            {
                InputText = File.ReadAllLines(filenameHardCode + ".csv");
                for (int k = 1; k < InputText.Length; k++)
                {
                    strArray2 = InputText[k].Split(',');
                    BatchOrderQueue.Add(strArray2);
                }
                int NoofElementInBatch = BatchOrderQueue.Count;
                // The break after the first call means only the first queued row is sent through
                // SendParentInstReqFromBatch, however many rows the file has.
                for (int k = 0; k < NoofElementInBatch; k++)
                {
                    string[] strArray2 = (string[])BatchOrderQueue[k];
                    SendParentInstReqFromBatch(strArray2);
                    break;
                }
                DirectoryInfo info2 = new DirectoryInfo(Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "Profile/BatchParentFile")));
                // Both branches do the same move; the first one creates the folder beforehand. The
                // move only happens when the source exists and no file with the same name is
                // already in the target folder, so an existing copy is never overwritten.
                if (!Directory.Exists(info2.ToString()))
                {
                    Directory.CreateDirectory(info2.ToString());
                    OutputText = Path.Combine(BatchfilePath.ToString(), filename1 + ".csv");
                    filepath = Path.Combine(info2.ToString(), filename1 + ".csv");
                    if (File.Exists(OutputText))
                    {
                        if (!File.Exists(filepath))
                        {
                            File.Move(OutputText, filepath);
                        }
                    }
                }
                else
                {
                    OutputText = Path.Combine(BatchfilePath.ToString(), filename1 + ".csv");
                    filepath = Path.Combine(info2.ToString(), filename1 + ".csv");
                    if (File.Exists(OutputText))
                    {
                        if (!File.Exists(filepath))
                        {
                            File.Move(OutputText, filepath);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rows with 9 or fewer fields are ignored. Column 2 is compared with UserInstId in
        /// ParentInstructionList, and every matching entry is updated, so duplicate ids produce one
        /// update each. A new instruction is added only when nothing matched.
        /// </summary>
        public void SendParentInstReqFromBatch(String[] strArray2)
        {
            int c = 0;
            if (strArray2.Length > 9)
            {
                for (int i = 0; i < ParentInstructionList.Count; i++)
                {
                    if (ParentInstructionList[i].UserInstId == strArray2[2])
                    {
                        c++;
                        UpdateParentThroughBatch(i, strArray2);
                    }
                }

                if (c == 0)
                {
                    AddParentThroughBatch(strArray2);
                }
            }
        }

        /// <summary>
        /// Builds a new ParentInstructionModel from row i of ParentInstructionList and the batch
        /// row. The row columns are: 2 user instruction id, 3 ISIN, 4 buy or sell, 5 quantity, 6
        /// price, 7 condition price, 8 remarks, 9 internal remarks and 10 account. The model is
        /// sent as an add ("A") when the list entry's ParentInstructionID is 0, and as an update
        /// ("U") otherwise.
        /// </summary>
        public void UpdateParentThroughBatch(int i, string[] strArray2)
        {
            localDummyParentInstructionModel = new ParentInstructionModel();
            IsFromBatch = true;
            localDummyParentInstructionModel.ParentInstructionID = ParentInstructionList[i].ParentInstructionID;
            long PendingQuantity;
            // For an existing instruction, the pending quantity is the file quantity minus the
            // quantity stored in ParentInstructionMemory. For example, 500 in the file against 300
            // in memory gives 200. With ID 0, the full file quantity is used.
            if (localDummyParentInstructionModel.ParentInstructionID != 0)
                PendingQuantity = Convert.ToInt64(strArray2[5]) - Convert.ToInt64(MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].Quantity);
            else
                PendingQuantity = Convert.ToInt64(strArray2[5]);
            // The settlement type comes from the existing list entry's scrip code and is then used
            // to resolve the scrip code for the ISIN in column 3.
            long SettlementType = CommonFunctions.GetSettlementType(Convert.ToInt64(ParentInstructionList[i].ScripCode));
            localDummyParentInstructionModel.ScripCode =
            CommonFunctions.GetNSEScripCodeFromISIN(strArray2[3], Exchange.ZALVITRO.ToString(), SettlementType).ToString();
            localDummyParentInstructionModel.ScripID = CommonFunctions.GetScripId(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Exchange.ZALVITRO, Segment.Equity);
            localDummyParentInstructionModel.UserInstId = strArray2[2];
            localDummyParentInstructionModel.Quantity = strArray2[5];
            if (localDummyParentInstructionModel.ParentInstructionID == 0)
                localDummyParentInstructionModel.PendingQuantity = PendingQuantity.ToString();
            else
                localDummyParentInstructionModel.PendingQuantity = PendingQuantity.ToString();
            localDummyParentInstructionModel.Price =
            String.Format("{0:0.00}", Convert.ToDouble(strArray2[6]));
            localDummyParentInstructionModel.PriceCondition = PriceConditionType.CAP;
            localDummyParentInstructionModel.ConditionPrice =
            String.Format("{0:0.00}", Convert.ToDouble(strArray2[7]));
            localDummyParentInstructionModel.Account = string.IsNullOrWhiteSpace(strArray2[10]) ? string.Empty : strArray2[10];
            localDummyParentInstructionModel.BuyOrSell = strArray2[4];
            localDummyParentInstructionModel.IsDeleted = false;
            localDummyParentInstructionModel.Remarks = string.IsNullOrWhiteSpace(strArray2[8]) ? string.Empty : strArray2[8];
            localDummyParentInstructionModel.InternalRemarks = string.IsNullOrWhiteSpace(strArray2[9]) ? string.Empty : strArray2[9];
            localDummyParentInstructionModel.UserId = UtilityLoginDetails.GETInstance.InstId;
            localDummyParentInstructionModel.DealerId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
            localDummyParentInstructionModel.InitiateFrom = 0;
            // The A/U decision is made once here. LastUpdated is left empty for an add and copied
            // from memory for an update.
            localDummyParentInstructionModel.AUDFlag = localDummyParentInstructionModel.ParentInstructionID == 0 ? "A" : "U";
            if (localDummyParentInstructionModel.AUDFlag == "A") localDummyParentInstructionModel.LastUpdated = string.Empty;
            else localDummyParentInstructionModel.LastUpdated = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].LastUpdated;
            // For a Fund Manager update, the member and trader ownership fields are copied from
            // the stored instruction, and the updater is set to the current login. Display names
            // are filled in only when their keys are found in DealerMemory.
            if (UtilityLoginDetails.GETInstance.NewRole == "Fund Manager" && localDummyParentInstructionModel.AUDFlag == "U")
            {
                ParentInstructionModel parentInstruction = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID];
                // Dealer keys are built as member id × 10000 + trader id. For example, InstId 12
                // with DealerId 34 gives 120034.
                int localdummyKeyValue = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                localDummyParentInstructionModel.InstMember = parentInstruction.InstMember;
                localDummyParentInstructionModel.InstTrader = parentInstruction.InstTrader;
                localDummyParentInstructionModel.FundManagerId = parentInstruction.FundManagerId;
                localDummyParentInstructionModel.BoltMember = parentInstruction.BoltMember;

                localDummyParentInstructionModel.BoltTrader = parentInstruction.BoltTrader;
                localDummyParentInstructionModel.CreatedMemberBy = parentInstruction.CreatedMemberBy;
                localDummyParentInstructionModel.CreatedTraderBy = parentInstruction.CreatedTraderBy;
                localDummyParentInstructionModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                localDummyParentInstructionModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                int fmkeyvalue = UtilityLoginDetails.GETInstance.InstId * 10000 + parentInstruction.FundManagerId;
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(fmkeyvalue))
                {
                    localDummyParentInstructionModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[fmkeyvalue].DealerName;
                }
                int memberTraderKeyValue = parentInstruction.CreatedMemberBy * 10000 + parentInstruction.CreatedTraderBy;
                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(memberTraderKeyValue))
                {
                    localDummyParentInstructionModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[memberTraderKeyValue].ShortName;
                    localDummyParentInstructionModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[memberTraderKeyValue].DealerName;
                    localDummyParentInstructionModel.OnBehalfDealer = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID].OnBehalfDealer;
                }

                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(localdummyKeyValue))
                {
                    localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[localdummyKeyValue].ShortName;
                    localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[localdummyKeyValue].DealerName;
                }
            }
            // For Dealer or Chief Dealer updates, the display names are copied from the stored
            // instruction instead of being looked up. The current user's key is read from
            // DealerMemory without a ContainsKey check. OnBehalfDealer takes the stored
            // created-trader display name.
            if (UtilityLoginDetails.GETInstance.NewRole == "Dealer" || UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)
            {
                if (localDummyParentInstructionModel.AUDFlag == "U")
                {
                    ParentInstructionModel parentInstruction = MainWindowVM.GetInstance.ParentInstructionMemory[localDummyParentInstructionModel.ParentInstructionID];
                    int localdummyKeyValue = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.InstMember = parentInstruction.InstMember;
                    localDummyParentInstructionModel.InstTrader = parentInstruction.InstTrader;
                    localDummyParentInstructionModel.FundManagerId = parentInstruction.FundManagerId;
                    localDummyParentInstructionModel.BoltMember = parentInstruction.BoltMember;
                    localDummyParentInstructionModel.BoltTrader = parentInstruction.BoltTrader;
                    localDummyParentInstructionModel.CreatedMemberBy = parentInstruction.CreatedMemberBy;
                    localDummyParentInstructionModel.CreatedTraderBy = parentInstruction.CreatedTraderBy;
                    localDummyParentInstructionModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    localDummyParentInstructionModel.FundManagerName = parentInstruction.FundManagerName;
                    localDummyParentInstructionModel.DisplayCreatedMemberBy = parentInstruction.DisplayCreatedMemberBy;
                    localDummyParentInstructionModel.DisplayCreatedTraderBy = parentInstruction.DisplayCreatedTraderBy;
                    localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[localdummyKeyValue].ShortName;
                    localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[localdummyKeyValue].DealerName;
                    localDummyParentInstructionModel.OnBehalfDealer = parentInstruction.DisplayCreatedTraderBy;
                }
            }
            // The model is stored in MemoryManager.DummyParentInstructionModel before the request
            // is sent. The processor is created on first use and then reused for later rows.
            MemoryManager.DummyParentInstructionModel = localDummyParentInstructionModel;
            if (EInstituteParentInstructionProcessor == null)
            {
                EInstituteParentInstructionProcessor = new INSTAuthenticationProcessor();
            }
            EInstituteParentInstructionProcessor.ProcessInstitueParentInstructionRequest(localDummyParentInstructionModel, localDummyParentInstructionModel.ParentInstructionID == 0 ? "A" : "U", false);

        }
    }
}
