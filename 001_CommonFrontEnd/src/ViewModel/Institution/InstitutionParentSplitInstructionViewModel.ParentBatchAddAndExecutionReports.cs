/*
 * Builds a parent instruction from one batch row and submits it, writes execution-report CSV files
 * from the in-memory parent and split instructions, and starts the allocation report for a
 * selected split. AddParentThroughBatch fills the shared localDummyParentInstructionModel from the
 * row, publishes it to MemoryManager and passes it to the authentication processor. The two report
 * writers walk MainWindowVM's ParentInstructionMemory and gather each parent's qualifying splits
 * from SplitInstructionMemory into the paired SplitListForFileWriteSFTP and
 * MemberListForFileWriteSFTP lists. Those lists are cleared for each parent before being refilled,
 * so they only ever hold one parent's splits. The manual writer keeps its run state in INI keys
 * through parserINST, and the automatic writer can upload its file over SFTP afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ListView = System.Windows.Controls.ListView;
using TextBox = System.Windows.Controls.TextBox;
using CheckBox = System.Windows.Controls.CheckBox;
using MessageBox = System.Windows.MessageBox;
using Button = System.Windows.Controls.Button;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using System.Windows.Input;
using CommonFrontEnd.SharedMemories;
using System.Windows;
using System.Data.SQLite;
using System.IO;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
        #region FourPMFileWriteForSFTP

        /// <summary>
        /// Turns one delimited batch row into a new parent instruction and sends it as an add
        /// request. The row must have at least 11 fields, because index 10 is read unconditionally;
        /// a shorter row throws IndexOutOfRangeException. Index 0 or 1 holds a dealer number, 2 the
        /// user instruction ID, 3 the ISIN, 4 buy or sell, 5 the quantity, 6 and 7 the prices, 8
        /// and 9 the remarks, and 10 the account. Nothing here catches exceptions, so a bad number
        /// or an unknown dealer key stops the call before anything is submitted.
        /// </summary>
        public void AddParentThroughBatch(string[] strArray2)
        {
            // A fresh model replaces the shared field on each call, so a row never inherits values
            // from the previous one. IsFromBatch stays true after the call returns.
            localDummyParentInstructionModel = new ParentInstructionModel();
            IsFromBatch = true;
            localDummyParentInstructionModel.ParentInstructionID = 0;
            localDummyParentInstructionModel.UserInstId = strArray2[2];
            long mktrType = 1;
            // The ISIN is turned into a scrip code, and that code into a ScripID. A code that is
            // not numeric makes Convert.ToInt64 throw on the next line.
            localDummyParentInstructionModel.ScripCode = CommonFunctions.GetNSEScripCodeFromISIN(strArray2[3], Enumerations.Exchange.ZALVITRO.ToString(), mktrType).ToString();
            localDummyParentInstructionModel.ScripID = CommonFunctions.GetScripId(Convert.ToInt64(localDummyParentInstructionModel.ScripCode), Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);
            // Quantity and PendingQuantity both start as the same raw text, since nothing is
            // pending-filled on a new instruction.
            localDummyParentInstructionModel.Quantity = strArray2[5];
            localDummyParentInstructionModel.PendingQuantity = strArray2[5];
            // Prices are stored as text with two decimals, for example "12.5" becomes "12.50".
            // Non-numeric text throws FormatException.
            localDummyParentInstructionModel.Price = string.Format("{0:0.00}", Convert.ToDouble(strArray2[6]));
            localDummyParentInstructionModel.PriceCondition = PriceConditionType.CAP;
            localDummyParentInstructionModel.ConditionPrice = string.Format("{0:0.00}", Convert.ToDouble(strArray2[7]));
            // Blank or whitespace-only account and remark fields are stored as empty strings.
            localDummyParentInstructionModel.Account = string.IsNullOrWhiteSpace(strArray2[10]) ? string.Empty : strArray2[10];
            localDummyParentInstructionModel.BuyOrSell = strArray2[4];
            localDummyParentInstructionModel.IsDeleted = false;
            localDummyParentInstructionModel.Remarks = string.IsNullOrWhiteSpace(strArray2[8]) ? string.Empty : strArray2[8];
            localDummyParentInstructionModel.InternalRemarks = string.IsNullOrWhiteSpace(strArray2[9]) ? string.Empty : strArray2[9];
            localDummyParentInstructionModel.UserId = UtilityLoginDetails.GETInstance.InstId;
            localDummyParentInstructionModel.DealerId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
            localDummyParentInstructionModel.InitiateFrom = 0;
            // ParentInstructionID was set to 0 just above, so AUDFlag is always "A" here and
            // LastUpdated is always cleared. Each role branch below therefore always runs its add
            // path.
            localDummyParentInstructionModel.AUDFlag = (localDummyParentInstructionModel.ParentInstructionID == 0) ? "A" : "U";
            if (localDummyParentInstructionModel.AUDFlag == "A") localDummyParentInstructionModel.LastUpdated = string.Empty;

            // Member, trader and creator fields are filled only for the Fund Manager, Dealer and
            // Chief Dealer roles. Under any other role they keep the model's defaults.
            if (UtilityLoginDetails.GETInstance.NewRole == "Fund Manager")
            {
                if (localDummyParentInstructionModel.AUDFlag == "A")
                {
                    // DealerMemory keys combine institution and dealer as InstId * 10000 + dealer
                    // number. For example, InstId 12 and dealer 345 give 120345. Here the
                    // on-behalf dealer comes from row index 1.
                    int iOnBehalfDealerKey = UtilityLoginDetails.GETInstance.InstId * 10000 + Convert.ToInt32(strArray2[1]);
                    int iOnCreator = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    // These lookups index DealerMemory directly, with no ContainsKey check, so a
                    // row naming an unknown dealer throws KeyNotFoundException.
                    localDummyParentInstructionModel.InstMember = MainWindowVM.GetInstance.DealerMemory[iOnBehalfDealerKey].UserMemberId;
                    localDummyParentInstructionModel.InstTrader = MainWindowVM.GetInstance.DealerMemory[iOnBehalfDealerKey].DealerTraderId;
                    localDummyParentInstructionModel.FundManagerId = UtilityLoginDetails.GETInstance.DealerId;
                    #region Bolt user
                    // DealerID = Fund Man
                    // CreatedBy Details
                    localDummyParentInstructionModel.BoltMember = -1; localDummyParentInstructionModel.BoltTrader = -1;
                    // The logged-in user is recorded as both creator and last updater of the new
                    // instruction.
                    localDummyParentInstructionModel.CreatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.CreatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    // UpdatedBy Details
                    localDummyParentInstructionModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    //Fund Manager
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(iOnCreator))
                    {
                        // Display names for the fund manager and for the creator/updater are
                        // filled only when the logged-in user has a DealerMemory entry. Otherwise
                        // they are left unset.
                        localDummyParentInstructionModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[iOnCreator].DealerName;
                        // Display created by
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(iOnCreator))
                        {
                            localDummyParentInstructionModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[iOnCreator].ShortName;
                            localDummyParentInstructionModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[iOnCreator].DealerName;
                            // Display updated by
                            localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[iOnCreator].ShortName;
                            localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[iOnCreator].DealerName;
                        }

                    }
                    #endregion
                    // The on-behalf dealer name is set only when its key exists, although the
                    // member and trader lookups above have already required it.
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(iOnBehalfDealerKey))
                    {
                        localDummyParentInstructionModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[iOnBehalfDealerKey].DealerName;
                    }
                }

            }
            else if (UtilityLoginDetails.GETInstance.NewRole == "Dealer" || UtilityLoginDetails.GETInstance.NewRole == CommonFrontEnd.Common.ConstantMessages.ChiefDealer)
            {
                if (localDummyParentInstructionModel.AUDFlag == "A")

                {
                    // For dealers, row index 0 optionally names a fund manager. An empty field
                    // stores FundManagerId -1 and an empty name. A number with no DealerMemory
                    // entry leaves both fields unset.
                    if (strArray2[0] != "")
                    {
                        int iOnBehalfDealerKey = UtilityLoginDetails.GETInstance.InstId * 10000 + Convert.ToInt32(strArray2[0]);
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(iOnBehalfDealerKey))
                        {
                            localDummyParentInstructionModel.FundManagerId = MainWindowVM.GetInstance.DealerMemory[iOnBehalfDealerKey].DealerTraderId;
                            localDummyParentInstructionModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[iOnBehalfDealerKey].DealerName;
                        }
                    }

                    else
                    {
                        localDummyParentInstructionModel.FundManagerId = -1;
                        localDummyParentInstructionModel.FundManagerName = string.Empty;
                    }
                    // A dealer places the instruction as themself, so the logged-in institution
                    // and dealer become the instruction member and trader.
                    localDummyParentInstructionModel.InstMember = UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.InstTrader = UtilityLoginDetails.GETInstance.DealerId;

                    #region Bolt User
                    // CreatedBy Details
                    localDummyParentInstructionModel.BoltMember = -1; localDummyParentInstructionModel.BoltTrader = -1;
                    localDummyParentInstructionModel.CreatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.CreatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    // UpdatedBy Details
                    localDummyParentInstructionModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    localDummyParentInstructionModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    // The same InstId * 10000 + DealerId key locates the logged-in dealer. That
                    // dealer's name also becomes OnBehalfDealer for the dealer roles.
                    int iCreatedBy = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(iCreatedBy))
                    {
                        // Display created by
                        localDummyParentInstructionModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[iCreatedBy].ShortName;
                        localDummyParentInstructionModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[iCreatedBy].DealerName;
                        // Display updated by
                        localDummyParentInstructionModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[iCreatedBy].ShortName;
                        localDummyParentInstructionModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[iCreatedBy].DealerName;
                        localDummyParentInstructionModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[iCreatedBy].DealerName;
                    }
                    #endregion
                }
            }

            // The model is published to MemoryManager before the request is sent, so anything
            // reading DummyParentInstructionModel during processing sees this row.
            MemoryManager.DummyParentInstructionModel = localDummyParentInstructionModel;

            // The processor is created on first use and reused by later batch rows.
            if (EInstituteParentInstructionProcessor == null)
            {
                EInstituteParentInstructionProcessor = new INSTAuthenticationProcessor();
            }
            // The action flag is worked out again from ParentInstructionID, which gives "A" for a
            // new row.
            EInstituteParentInstructionProcessor.ProcessInstitueParentInstructionRequest(localDummyParentInstructionModel, (localDummyParentInstructionModel.ParentInstructionID == 0) ? "A" : "U", false);
        }
        #endregion

        #region

        /// <summary>
        /// Writes the manual execution-report CSV. Flag 1 gives a full report with fully executed
        /// splits. Any other value gives an incremental report of splits traded since the last
        /// incremental run, plus partially executed splits once the session has ended. Only a
        /// successful incremental run records its time in the INI file for the next run to use. The
        /// header flag, writer and file stream are class fields shared across this method's steps.
        /// </summary>
        public void FourPMCreateFileForParentInstBatch(int Flag)
        {
            StringBuilder returnValue = new StringBuilder(255);
            // Receives the last generation time from the INI file. 255 is the buffer size passed
            // to GetPrivateProfileString.
            StringBuilder returnValue1 = new StringBuilder(255);
            string fullPath = string.Empty;
            string FileName = string.Empty;
            string DealerId = UtilityLoginDetails.GETInstance.DealerId.ToString();
            bool isReportWriteFailed = false;
            // One clock reading is used for the folder name, the file name, the session-end test
            // and the saved last generation time, so all of them agree.
            DateTime dtToday = DateTime.Now;
            TimeSpan timeSpanCurrent = new TimeSpan(dtToday.Hour, dtToday.Minute, dtToday.Second);
            string FinalFileorFolderPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath;
            string CreatedTraderBy = string.Empty;
            string traderID = string.Empty;
            // A folder per day, named "ExecReports_" followed by the ddMMyyyy date, is created
            // under the configured output path.
            string folder = string.Format("{0}{1}{2}{3}", "ExecReports_", dtToday.Date.ToString("dd"), dtToday.Date.ToString("MM"), dtToday.Date.ToString("yyyy"));
            DirectoryInfo dir = new DirectoryInfo(Path.GetFullPath(Path.Combine(FinalFileorFolderPath, folder)));
            if (!string.IsNullOrEmpty(dir.ToString()))
            {
                // The first report of a day creates the folder and resets the SFTP batch count to
                // 0 and the last generation time to "00:00:00". An incremental run then starts
                // from midnight.
                if (!Directory.Exists(dir.ToString()))
                {
                    MainWindowVM.parserINST.AddSetting("SFTP Batch Count", "SFTPCount", (0).ToString());
                    MainWindowVM.parserINST.AddSetting("INST File Time", "ExecRprtLastGenTime", "00:00:00");
                    MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                    Directory.CreateDirectory(dir.ToString());
                    IsParentBatchHeaderWritten = false;
                }
                // The file name is the dealer ID, "_ExecReport_", "Full_" or "Incr_", the ddMMyyyy
                // date, "_", the HHmmss time and ".csv". Including seconds keeps separate runs
                // from sharing a file.
                if (Flag == 1)/*fULL*/
                {
                    FileName = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}", DealerId, "", "_", "ExecReport", "_", "Full_", dtToday.Date.ToString("dd"), dtToday.Date.ToString("MM"), dtToday.Date.ToString("yyyy"), "_", dtToday.ToString("HHmmss"), ".csv");
                }
                else/*INCREMENT*/
                {
                    FileName = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}", DealerId, "", "_", "ExecReport", "_", "Incr_", dtToday.Date.ToString("dd"), dtToday.Date.ToString("MM"), dtToday.Date.ToString("yyyy"), "_", dtToday.ToString("HHmmss"), ".csv");
                }
                fullPath = Path.Combine(dir.ToString(), FileName);
                try
                {

                    // Parents whose status text is "not split", compared case-insensitively, are
                    // skipped. Every other parent is checked for qualifying splits.
                    foreach (KeyValuePair<int, ParentInstructionModel> item in MainWindowVM.GetInstance.ParentInstructionMemory)
                    {
                        if (item.Value.InstructionStatus.ToString().ToLower() != "not split")
                        {
                            // ConditionPrice text is scaled by 100 for the report, for example
                            // "12.50" becomes 1250. A non-numeric value throws and ends the whole
                            // report through the catch below.
                            double conditionPrice = Convert.ToDouble(item.Value.ConditionPrice) * 100;
                            // When DealerReferenceID is 1, the report shows the dealers'
                            // InternalID values from DealerMemory. Otherwise it shows the raw
                            // numeric trader IDs.
                            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.DealerReferenceID == 1)
                            {
                                int reqkey1 = item.Value.InstMember * 10000 + item.Value.CreatedTraderBy;
                                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(reqkey1)) CreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[reqkey1].InternalID;
                                reqkey1 = item.Value.InstMember * 10000 + item.Value.InstTrader;
                                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(reqkey1)) traderID = MainWindowVM.GetInstance.DealerMemory[reqkey1].InternalID;
                            }
                            else
                            {
                                CreatedTraderBy = Convert.ToString(item.Value.CreatedTraderBy);
                                traderID = Convert.ToString(item.Value.InstTrader);
                            }
                            if (Flag == 1)
                            {
                                // Parents already intimated for execution are left out of the full
                                // report. Their split lists stay empty because they are cleared
                                // before this check.
                                SplitListForFileWriteSFTP.Clear();
                                MemberListForFileWriteSFTP.Clear();
                                if (item.Value.ExecutionIntimation == false)
                                {
                                    SplitListForFileWriteSFTP.Clear();
                                    MemberListForFileWriteSFTP.Clear();
                                    foreach (KeyValuePair<int, MainInstructionModel> dr in MainWindowVM.GetInstance.SplitInstructionMemory)
                                    {
                                        if (item.Value.ParentInstructionID == dr.Value.ParentInstructionID)
                                        {
                                            if (dr.Value.NewInstructionStatusDescription.ToString().ToLower().Contains("fully executed"))
                                            {
                                                SplitListForFileWriteSFTP.Add(dr.Value.SplitInstructionID);
                                                MemberListForFileWriteSFTP.Add(dr.Value.MemberID);
                                            }
                                        }
                                    }


                                }
                            }
                            else
                            {
                                // Incremental mode reads the last generation time again for every
                                // parent, with "00:00:00" as the default when the key is missing.
                                TitleBarHelperClass.GetPrivateProfileString("INST File Time", "ExecRprtLastGenTime", "00:00:00", returnValue1, 255, Convert.ToString(MainWindowVM.INSTINIPath));
                                string Lastfilegentime = returnValue1.ToString(); DateTime Lfgt;
                                // A time-only string such as "00:00:00" parses as that time on the
                                // current date. If parsing fails, Lfgt stays DateTime.MinValue, so
                                // every fully executed split passes the time test.
                                DateTime.TryParse(Lastfilegentime, out Lfgt);
                                SplitListForFileWriteSFTP.Clear();
                                MemberListForFileWriteSFTP.Clear();

                                foreach (KeyValuePair<int, MainInstructionModel> dr in MainWindowVM.GetInstance.SplitInstructionMemory)
                                {
                                    DateTime TradeTime;
                                    // The split's trade time is LastTradeTime, falling back to
                                    // LastUpdated when LastTradeTime is empty. An unparseable
                                    // value leaves TradeTime at DateTime.MinValue, which never
                                    // passes the later-than test.
                                    DateTime.TryParse(dr.Value.LastTradeTime == string.Empty ? dr.Value.LastUpdated : dr.Value.LastTradeTime, out TradeTime);
                                    if (item.Value.ParentInstructionID == dr.Value.ParentInstructionID)
                                    {
                                        // After the configured SessionEndTime, partially executed
                                        // splits are reported whatever their trade time. In that
                                        // case the fully executed test in the else branch is not
                                        // applied to those splits.
                                        if (timeSpanCurrent > INSTAuthenticationProcessor.iNSTFilesettingsModel.SessionEndTime && dr.Value.NewInstructionStatusDescription.ToString().ToLower().Contains("partially executed"))
                                        {
                                            SplitListForFileWriteSFTP.Add(dr.Value.SplitInstructionID);
                                            MemberListForFileWriteSFTP.Add(dr.Value.MemberID);
                                        }
                                        else
                                        {
                                            // Otherwise only fully executed splits traded after
                                            // the last generation time count. For example, with
                                            // the last run at 14:00:00, a split traded at 14:05:00
                                            // is included and one traded at 13:59:59 is not.
                                            if (TradeTime > Lfgt && dr.Value.NewInstructionStatusDescription.ToString().ToLower().Contains("fully executed"))
                                            {
                                                SplitListForFileWriteSFTP.Add(dr.Value.SplitInstructionID);
                                                MemberListForFileWriteSFTP.Add(dr.Value.MemberID);
                                            }
                                        }

                                    }
                                }
                            }
                            // The parent's status code is worked out once per parent and repeated
                            // on each of its split rows.
                            int Status = StatusValue(item.Value.InstructionStatus);
                            if (SplitListForFileWriteSFTP.Count > 0)
                            {
                                // Accounts shorter than four characters are left-padded with
                                // zeros, for example "7" becomes "0007". Longer accounts are
                                // written unchanged.
                                string account = item.Value.Account.Length < 4 ? new string('0', 4 - item.Value.Account.Length) + item.Value.Account : item.Value.Account;
                                // The file is opened and the header written only when the first
                                // parent with qualifying splits is found. A run with none creates
                                // no file.
                                if (!IsParentBatchHeaderWritten)
                                {
                                    // Append mode with FileShare.ReadWrite lets the file be opened
                                    // while other readers hold it. The file name carries seconds,
                                    // so each run normally starts a new file.
                                    fs1 = new FileStream(fullPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                                    writer = new StreamWriter(fs1);
                                    writer.Write("Created By" + ", " + "DealerID" + ", " + "User InstID" + ", " + "ISIN Code" + ", " + "B/S" + ", " + "Quantity" + ", "
                                          + "Price Condition" + ", " + "Condition Price" + ", " + "Scheme" + ", " + "Broker Remarks" + ", " + "Internal Remarks" + ", " + "Split Total Quantity" + ", "
                                          + "Split Traded Quantity" + ", " + "Status" + ", " + "SEBI Registration Number");
                                    writer.Write(writer.NewLine);
                                    IsParentBatchHeaderWritten = true;
                                }
                                // SplitListForFileWriteSFTP and MemberListForFileWriteSFTP are
                                // filled together, so index i pairs a split with the member whose
                                // number is looked up.
                                for (int i = 0; i < SplitListForFileWriteSFTP.Count; i++)
                                {
                                    var SebiNumber = GetSebiNumber(MemberListForFileWriteSFTP[i]);
                                    // One row per split: the parent's fields first, then the
                                    // split's total and traded quantity read back from
                                    // SplitInstructionMemory, the parent status code and the
                                    // member's number.
                                    writer.WriteLine(CreatedTraderBy + "," + traderID + "," + item.Value.UserInstId + "," + item.Value.ISIN + "," + item.Value.BuyOrSell + "," + item.Value.Quantity + "," + item.Value.PriceCondition.ToString() + "," + conditionPrice.ToString() + "," + account + "," + item.Value.Remarks + "," + item.Value.InternalRemarks + "," + MainWindowVM.GetInstance.SplitInstructionMemory[SplitListForFileWriteSFTP[i]].SplitQuantity + "," + MainWindowVM.GetInstance.SplitInstructionMemory[SplitListForFileWriteSFTP[i]].SplitTradedQuantity.ToString() + "," + Status.ToString() + "," + SebiNumber);
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while building rows is logged. The flag stops the incremental
                    // run from recording its time, so the next incremental report covers the same
                    // period again.
                    isReportWriteFailed = true;
                    ExceptionUtility.LogError(ex, -1);
                }
                finally
                {
                    // The shared writer is flushed and the stream closed only when still writable.
                    // A writer already closed by an earlier run is skipped.
                    if (writer != null && writer.BaseStream.CanWrite)
                    {
                        writer.Flush();
                        fs1.Flush();
                        fs1.Close();
                    }
                    // This message also appears after a failure that happened before any header
                    // was written.
                    if (!IsParentBatchHeaderWritten)
                    {
                        MessageBox.Show("No valid splits available for execution report", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    // Only a successful incremental run with at least one row saves dtToday as the
                    // new last generation time. Full reports never move it.
                    if (Flag == 2)
                    {
                        if (IsParentBatchHeaderWritten && !isReportWriteFailed)
                        {
                            MessageBox.Show("Execution report saved at " + dir.ToString() + "\\" + FileName, "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            //Save File Gen Time in Key
                            MainWindowVM.parserINST.AddSetting("INST File Time", "ExecRprtLastGenTime", dtToday.ToString());
                            MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                        }
                    }

                    // The header flag is reset in memory and in the INI file, so the next run
                    // opens a new file.
                    IsParentBatchHeaderWritten = false;
                    MainWindowVM.parserINST.AddSetting("Parent Batch Header", "IsParentBatchHeaderWritten", "false");
                    MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                }
            }
            else
            {
                MessageBox.Show("Output file path is not available. Please add the output file path to save Execution report.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

        }
        #endregion

        #region ExecutionreportFlagbase
        /// <summary>
        /// Writes the timed incremental execution report for the window from StartTime to EndTime,
        /// compared in seconds since midnight. Unlike the manual writer, it always leaves a file
        /// with at least a header, because the header is written for the first parent that is not
        /// "not split" or, failing that, in finally. After a successful write it can upload the
        /// file over SFTP. Errors are logged and reported in the message window instead of being
        /// thrown.
        /// </summary>
        public void AutoExecReportFileWrite(TimeSpan StartTime, TimeSpan EndTime)
        {
            try
            {
                // These locals hide the class fields with the same names, so this method never
                // touches the manual writer's stream or header flag. The split and member lists
                // are still the shared fields.
                bool IsParentBatchHeaderWritten = false;
                bool isAutoReportFailed = false;
                StreamWriter writer = null;
                FileStream fs1 = null;
                string fullPath = string.Empty;
                string FileName = string.Empty;
                // DealerId holds the institution ID here. The dealer ID goes into DealerTraderId,
                // and the file name uses both.
                string DealerId = UtilityLoginDetails.GETInstance.InstId.ToString();
                string DealerTraderId = UtilityLoginDetails.GETInstance.DealerId.ToString();
                string CreatedTraderBy = string.Empty;
                string traderID = string.Empty;
                // The report date comes from the custom digital clock, and the file timestamp is
                // EndTime on that date rather than the current time.
                DateTime dateAndTime = CommonFrontEnd.ViewModel.DigitalClock.CustomDigitalWindowVM.GetInstance.CustomTodaysTime.Date;
                var reqTime = EndTime;
                DateTime combined = dateAndTime.Date.Add(reqTime);
                // EndTime becomes seconds since midnight, for example 14:05:10 gives 845 minutes
                // and then 50710 seconds. StartTime is converted the same way.
                int iExecRepoEndTimeInMinutes = (EndTime.Hours * 60 + EndTime.Minutes);
                int iExecRepoEndTimeInSeconds = (iExecRepoEndTimeInMinutes * 60) + EndTime.Seconds;
                int iExecRepoStartTimeInMinutes = (StartTime.Hours * 60 + StartTime.Minutes);
                int iExecRepoStartTimeInSeconds = (iExecRepoStartTimeInMinutes * 60) + StartTime.Seconds;
                // g_Endmin is multiplied by 60 and compared against EndTime in seconds to decide
                // when partially executed splits are added.
                int iIncrExecRepoEndTimeInSeconds = SharedMemories.MemoryManager.g_Endmin * 60;
                string FinalFileorFolderPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath;
                string folder = string.Format("{0}{1}{2}{3}", "ExecReports_", combined.Date.ToString("dd"), combined.Date.ToString("MM"), combined.Date.ToString("yyyy"));
                DirectoryInfo dir = new DirectoryInfo(Path.GetFullPath(Path.Combine(FinalFileorFolderPath, folder)));
                if (!string.IsNullOrEmpty(dir.ToString()))
                {
                    if (!Directory.Exists(dir.ToString()))
                    {
                        Directory.CreateDirectory(dir.ToString());
                        IsParentBatchHeaderWritten = false;
                    }
                    // The file name is InstId, "_", DealerId, "_AutoExecReport_Incr_", the
                    // ddMMyyyy date, "_", EndTime as HHmmss and ".csv". Two runs with the same
                    // EndTime append to the same file.
                    FileName = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}", DealerId, "_", DealerTraderId, "_", "AutoExecReport", "_", "Incr_", combined.Date.ToString("dd"), combined.Date.ToString("MM"), combined.Date.ToString("yyyy"), "_", combined.ToString("HHmmss"), ".csv");
                    fullPath = Path.Combine(dir.ToString(), FileName);
                    try
                    {

                        foreach (KeyValuePair<int, ParentInstructionModel> item in MainWindowVM.GetInstance.ParentInstructionMemory)
                        {
                            if (item.Value.InstructionStatus.ToString().ToLower() != "not split")
                            {
                                double conditionPrice = Convert.ToDouble(item.Value.ConditionPrice) * 100;
                                if (INSTAuthenticationProcessor.iNSTFilesettingsModel.DealerReferenceID == 1)
                                {
                                    int reqkey1 = item.Value.InstMember * 10000 + item.Value.CreatedTraderBy;
                                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(reqkey1)) CreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[reqkey1].InternalID;
                                    reqkey1 = item.Value.InstMember * 10000 + item.Value.InstTrader;
                                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(reqkey1)) traderID = MainWindowVM.GetInstance.DealerMemory[reqkey1].InternalID;
                                }
                                else
                                {
                                    CreatedTraderBy = Convert.ToString(item.Value.CreatedTraderBy);
                                    traderID = Convert.ToString(item.Value.InstTrader);
                                }

                                // The shared lists are cleared for each parent so rows from the
                                // previous parent are not repeated.
                                SplitListForFileWriteSFTP.Clear();
                                MemberListForFileWriteSFTP.Clear();

                                foreach (KeyValuePair<int, MainInstructionModel> dr in MainWindowVM.GetInstance.SplitInstructionMemory)
                                {
                                    DateTime TradeTime;
                                    DateTime.TryParse(dr.Value.LastTradeTime == string.Empty ? dr.Value.LastUpdated : dr.Value.LastTradeTime, out TradeTime);
                                    // Despite its name, reqMinutes holds the trade time in seconds
                                    // since midnight, the same unit as the window bounds. The date
                                    // part of the trade time is ignored.
                                    int regHours = (TradeTime.Hour * 60 + TradeTime.Minute);
                                    int reqMinutes = (regHours * 60) + TradeTime.Second;
                                    if (item.Value.ParentInstructionID == dr.Value.ParentInstructionID)
                                    {
                                        // A StartTime of midnight means no lower bound: every
                                        // fully executed split traded up to EndTime, inclusive, is
                                        // included.
                                        if (StartTime.ToString() == "00:00:00")
                                        {
                                            if (reqMinutes <= iExecRepoEndTimeInSeconds && dr.Value.NewInstructionStatusDescription.ToString().ToLower().Contains("fully executed"))
                                            {
                                                SplitListForFileWriteSFTP.Add(dr.Value.SplitInstructionID);
                                                MemberListForFileWriteSFTP.Add(dr.Value.MemberID);
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the window excludes its start and includes
                                            // its end. With StartTime 10:00:00 (36000) and EndTime
                                            // 11:00:00 (39600), a trade at exactly 10:00:00 is
                                            // left out and one at 11:00:00 is kept, so
                                            // back-to-back windows never report the same split
                                            // twice.
                                            if (reqMinutes > iExecRepoStartTimeInSeconds && reqMinutes <= iExecRepoEndTimeInSeconds && dr.Value.NewInstructionStatusDescription.ToString().ToLower().Contains("fully executed"))
                                            {
                                                SplitListForFileWriteSFTP.Add(dr.Value.SplitInstructionID);
                                                MemberListForFileWriteSFTP.Add(dr.Value.MemberID);
                                            }
                                        }
                                        // Once EndTime reaches g_Endmin, partially executed splits
                                        // are added whatever their trade time.
                                        if (iExecRepoEndTimeInSeconds >= iIncrExecRepoEndTimeInSeconds && dr.Value.NewInstructionStatusDescription.ToString().ToLower().Contains("partially executed"))
                                        {
                                            SplitListForFileWriteSFTP.Add(dr.Value.SplitInstructionID);
                                            MemberListForFileWriteSFTP.Add(dr.Value.MemberID);
                                        }
                                    }
                                }
                                int Status = StatusValue(item.Value.InstructionStatus);
                                // The header is written for the first parent that is not "not
                                // split", even if it has no qualifying splits.
                                if (!IsParentBatchHeaderWritten)
                                {
                                    fs1 = new FileStream(fullPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                                    writer = new StreamWriter(fs1);
                                    writer.Write("Created By" + ", " + "DealerID" + ", " + "User InstID" + ", " + "ISIN Code" + ", " + "B/S" + ", " + "Quantity" + ", "
                                          + "Price Condition" + ", " + "Condition Price" + ", " + "Scheme" + ", " + "Broker Remarks" + ", " + "Internal Remarks" + ", " + "Split Total Quantity" + ", "
                                          + "Split Traded Quantity" + ", " + "Status" + ", " + "SEBI Registration Number");
                                    writer.Write(writer.NewLine);
                                    IsParentBatchHeaderWritten = true;
                                }
                                if (SplitListForFileWriteSFTP.Count > 0)
                                {
                                    string account = item.Value.Account.Length < 4 ? new string('0', 4 - item.Value.Account.Length) + item.Value.Account : item.Value.Account;
                                    for (int i = 0; i < SplitListForFileWriteSFTP.Count; i++)
                                    {
                                        var SebiNumber = GetSebiNumber(MemberListForFileWriteSFTP[i]);
                                        writer.WriteLine(CreatedTraderBy + "," + traderID + "," + item.Value.UserInstId + "," + item.Value.ISIN + "," + item.Value.BuyOrSell + "," + item.Value.Quantity + "," + item.Value.PriceCondition.ToString() + "," + conditionPrice.ToString() + "," + account + "," + item.Value.Remarks + "," + item.Value.InternalRemarks + "," + MainWindowVM.GetInstance.SplitInstructionMemory[SplitListForFileWriteSFTP[i]].SplitQuantity + "," + MainWindowVM.GetInstance.SplitInstructionMemory[SplitListForFileWriteSFTP[i]].SplitTradedQuantity.ToString() + "," + Status.ToString() + "," + SebiNumber);
                                    }

                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while writing rows is logged and marked, which blocks the SFTP
                        // upload in finally.
                        isAutoReportFailed = true;
                        ExceptionUtility.LogError(ex, -1);
                    }
                    finally
                    {
                        // A failed run reports failure. A run that wrote a header reports the
                        // path. A run with no eligible parents reaches the last branch.
                        if (isAutoReportFailed)
                        {
                            CommonMessagingWindowVM.ProcessMiscellaneousMessages("Auto Execution report failure", "AUTO", "Black");
                        }
                        else if (IsParentBatchHeaderWritten)
                        {
                            string paths = "Auto Execution report saved at " + dir.ToString() + "\\" + FileName;
                            CommonMessagingWindowVM.ProcessMiscellaneousMessages(paths, "AUTO", "Black");
                        }
                        else
                        {
                            // With no eligible parents, a header-only file is still created and
                            // reported as saved, so every run leaves a file for the window.
                            fs1 = new FileStream(fullPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                            writer = new StreamWriter(fs1);
                            writer.Write("Created By" + ", " + "DealerID" + ", " + "User InstID" + ", " + "ISIN Code" + ", " + "B/S" + ", " + "Quantity" + ", "
                                  + "Price Condition" + ", " + "Condition Price" + ", " + "Scheme" + ", " + "Broker Remarks" + ", " + "Internal Remarks" + ", " + "Split Total Quantity" + ", "
                                  + "Split Traded Quantity" + ", " + "Status" + ", " + "SEBI Registration Number");
                            writer.Write(writer.NewLine);
                            IsParentBatchHeaderWritten = true;
                            string path = "Auto Execution report saved at " + dir.ToString() + "\\" + FileName;
                            CommonMessagingWindowVM.ProcessMiscellaneousMessages(path, "AUTO", "Black");
                        }
                        IsParentBatchHeaderWritten = false;
                        // The file is flushed and closed here, before the upload below, so the
                        // uploaded copy holds every written row.
                        if (writer != null && writer.BaseStream.CanWrite)
                        {
                            writer.Flush();
                            fs1.Flush();
                            fs1.Close();
                        }
                        // Upload is attempted only when incremental SFTP is enabled in the file
                        // settings and the report did not fail.
                        if (ViewModel.Settings.INSTFileSettingsVM.GetInstance.IncrementalSftp && !isAutoReportFailed)
                        {
                            string path = "Fetching AutoExecutionReport - " + FileName;
                            CommonMessagingWindowVM.ProcessMiscellaneousMessages(path, "AUTO", "Blue");
                            string remotePr = string.Empty;
                            string remoteDr = string.Empty;
                            remotePr = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPAddress;
                            BroadcastHelper.SftpClientClass clSFTP = new BroadcastHelper.SftpClientClass();
                            clSFTP.sftpHost = remotePr;
                            clSFTP.sftpPrHost = remotePr;
                            // The DR host is set to an empty string. The PR host and the main host
                            // both use the configured SFTP address.
                            clSFTP.sftpDrHost = remoteDr;
                            clSFTP.sftpPort = Convert.ToInt32(INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPPort);
                            clSFTP.sftpUserId = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPUserName;
                            clSFTP.sftpUserAuth = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPPassword;
                            string sftp_response = "";

                            string LocalpasswordLess = INSTAuthenticationProcessor.iNSTFilesettingsModel.IsSFTPPasswordless.ToString();
                            // Connection details, including the passwordless setting as text, come
                            // from the INST file settings. Any response text is returned through
                            // sftp_response.
                            clSFTP.Connect(clSFTP.sftpHost, "", clSFTP.sftpPort, clSFTP.sftpUserId, clSFTP.sftpUserAuth, LocalpasswordLess, ref sftp_response);
                            if (clSFTP.clientSftpConn.IsConnected)
                            {
                                string dstPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPOutputFilePath + "/";
                                string dstFile = FileName;
                                string srcPath = dir.ToString() + "/";
                                string srcFile = FileName;
                                // The local file in the dated folder is sent under the same name
                                // to the configured remote output path. Success is reported in
                                // blue, and the connection is closed whether the put succeeded or
                                // not.
                                if (clSFTP.PutFile(dstPath, dstFile, srcPath, srcFile))
                                {
                                    path = "Upload Successful - " + FileName;
                                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(path, "AUTO", "Blue");
                                }
                                clSFTP.clientSftpConn.Disconnect();
                            }
                            else
                            {
                                // A failed connection shows a modal message box; the local report
                                // file is kept.
                                MessageBox.Show("SFTP - Connection Failed");
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Output file path is not available. Please add the output file path to save Execution report.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from outside the inner try, such as creating the folder or connecting
                // over SFTP, land here and are logged and reported in the message window.
                CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1);
                string errormsg = "Auto Execution report failure";
                CommonMessagingWindowVM.ProcessMiscellaneousMessages(errormsg, "AUTO", "Black");
            }
        }
        #endregion

        /// <summary>
        /// Starts the allocation report for the first entry of DeepCopyLocalSplitInstructionModel,
        /// using the entry's key and the first split instruction ID stored under it.
        /// </summary>
        public void AllocationReportProcess()
        {
            // First() throws InvalidOperationException if the dictionary or the entry's collection
            // is empty, so at least one split must have been copied before this is called.
            var pair = DeepCopyLocalSplitInstructionModel.First();
            int SplitInstructionID = pair.Value.First();

            // The split-info and close-request flags are cleared and the allocation-report flag is
            // set before the call, so they are already in place when
            // SplitDetailsForAllocationReport runs.
            IsSplitInfoEnabled = false;
            MainWindowVM.IscallfromParentSplitinfo = false;
            MainWindowVM.GenerateInstCloseReqflag = false;
            MainWindowVM.IsCallFromAllocationReport = true;
            SplitDetailsForAllocationReport(pair.Key, SplitInstructionID);
        }
    }
}
