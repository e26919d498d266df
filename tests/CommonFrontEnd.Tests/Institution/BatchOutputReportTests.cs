/*
 * Runs the institution workspace's report and recall code against the in-process server session
 * without its WPF windows: each view model is made with RuntimeHelpers.GetUninitializedObject,
 * which skips its constructor, and then given the members that constructor would set. The helpers
 * put the admin's dealer registration and file settings into the server before logon, build a bare
 * workspace, set private fields by reflection and make parent instruction models. The tests cover
 * four things: the auto execution report file and its SFTP upload, the allocation report chain fed
 * by downloaded split versions, auto-recall of an unanswered split, and the instruction report's
 * filter and CSV export. MainWindowVM's parent and split memories and the static _getinstance
 * singletons are process-wide, so each test clears, restores or resets what it changes, and
 * xUnit's "Servers" collection keeps these tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.Settings;
using Xunit;

namespace CommonFrontEnd.Tests.Institution
{
    /// <summary>
    /// The parent batch's output files and the instruction report, beneath the
    /// windows and message boxes that end them. The parent/split workspace's, the file settings'
    /// and the instruction report's view models look their windows up in Application.Current
    /// (null here), so each is made as its window makes it, with the members its constructor sets.
    /// </summary>
    [Collection("Servers")]
    public class BatchOutputReportTests
    {
        // The dealer logged on (OwnDealer) and another dealer of the institution (Dealer).
        private const int Institution = InstitutionTerminal.Institution, Dealer = 302, OwnDealer = InstitutionTerminal.Dealer, Broker = InstitutionTerminal.Broker, BrokerTrader = InstitutionTerminal.BrokerTrader;

        /// <summary>The institution's other dealer and its file settings (output path, SFTP, dealer reference), as its admin made them.</summary>
        private static void AsTheAdminMadeThem(InstitutionTerminal terminal, string output, string sftpOutput)
        {
            // Each caller runs this before terminal.LogOn, so the server holds this dealer and
            // these settings when the logon is made. Every string member is given a value instead
            // of being left null.
            terminal.Session.Server.Registrations[Tuple.Create(Institution, Dealer)] = new EInstDealerRegistrationRequest
            {
                MemberID = Institution, DealerID = Dealer, DealerName = "Asha Rao", ShortName = "AR", InstName = "", UserStatus = 1, UserType = 4, Branch = "", EmailID = "",
                PriMobileNo = "", SecondaryMobNo = "", ConnIP1 = "", ConnIP2 = "", InternalID = "", UserRights = "", SebiRegNo = "",
            };
            // IsSFTP = 1 turns the upload on. The SFTP host, port, user and password are those of
            // ExtranetServers, and SFTPOutputFilePath is the remote folder each test passes in.
            terminal.Session.Server.InstitutionFileSettings[Institution] = new EInstitutionSettingsRequest
            {
                InputFilePath = "", OutputFilePath = output, DealerReferenceID = 2, IsSFTP = 1, SFTPAddress = "127.0.0.1", SFTPPort = BroadcastHelper.Tests.ExtranetServers.SftpPort.ToString(),
                SFTPUserName = BroadcastHelper.Tests.ExtranetServers.User, SFTPPassword = BroadcastHelper.Tests.ExtranetServers.Password, SFTPInputFilePath = "", SFTPOutputFilePath = sftpOutput,
            };
        }

        private static InstitutionParentSplitInstructionViewModel Workspace()
        {
            // The constructor is skipped because it looks its window up in Application.Current,
            // which is null here. Every other field stays null or zero, so any path that touches
            // one of them throws.
            var workspace = (InstitutionParentSplitInstructionViewModel)RuntimeHelpers.GetUninitializedObject(typeof(InstitutionParentSplitInstructionViewModel));
            workspace.SplitListForFileWriteSFTP = new ObservableCollection<int>();
            workspace.MemberListForFileWriteSFTP = new ObservableCollection<int>();
            return workspace;
        }

        /// <summary>
        /// A Type target sets a static field, with null as the instance; any other object sets an
        /// instance field on its own type. A misspelled name makes GetField return null, and the
        /// SetValue call then throws.
        /// </summary>
        private static void SetField(object target, string name, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .SetValue(target is Type ? null : target, value);
        }

        /// <summary>
        /// The report lines below show how these values come out: ConditionPrice "2500.00" is
        /// written as 250000 and Account "7" as "0007".
        /// </summary>
        private static ParentInstructionModel Parent(int parentID, string status)
        {
            return new ParentInstructionModel
            {
                ParentInstructionID = parentID, InstMember = Institution, InstTrader = Dealer, CreatedTraderBy = Dealer, UserInstId = "U" + parentID,
                ISIN = "INE002A01018", BuyOrSell = "B", Quantity = "1000", PriceCondition = PriceConditionType.CAP, ConditionPrice = "2500.00",
                Account = "7", Remarks = "", InternalRemarks = "", InstructionStatus = status,
            };
        }

        /// <summary>
        /// The 4 PM auto execution report (the clock's timer calls AutoExecReportFileWrite with the
        /// window since its last file): the fully executed split traded in the window is written,
        /// the one traded before it is not, and with SFTP on in the file settings the file is
        /// uploaded to the SFTP server's output folder.
        /// </summary>
        [Fact]
        public void TheAutoExecutionReportOfTheWindowIsWrittenAndUploadedOverSftp()
        {
            // This is the member folder on the SFTP server that "/8161", the remote output path
            // given to AsTheAdminMadeThem, maps to; the uploaded file is read back from here.
            string remote = BroadcastHelper.Tests.ExtranetServers.MemberDir(8161);
            // A fresh temporary folder means the report written below is the only file in it.
            string output = Directory.CreateTempSubdirectory("InstOutput").FullName;
            using (var terminal = new InstitutionTerminal())
            {
                AsTheAdminMadeThem(terminal, output, "/8161");
                terminal.LogOn();
                // This is built uninitialized for the same reason as the workspace. Its
                // IncrementalSftp is copied from the file settings that logon has loaded, so with
                // IsSFTP = 1 it is true.
                var fileSettings = (INSTFileSettingsVM)RuntimeHelpers.GetUninitializedObject(typeof(INSTFileSettingsVM));
                fileSettings.IncrementalSftp = INSTAuthenticationProcessor.iNSTFilesettingsModel.IsSFTP == 1;
                // The current _getinstance is registered with the terminal's Restore before the
                // singleton is replaced.
                terminal.Restore.Static(typeof(INSTFileSettingsVM), "_getinstance");
                INSTFileSettingsVM._getinstance = fileSettings;
                // The parents and the splits as the workspace keeps them once the broker's trades
                // have executed them (the broker's side of the trades is not followed here).
                MainWindowVM.GetInstance.ParentInstructionMemory[9601] = Parent(9601, "Fully Split");
                // Parent 9602 has no splits, so only U9601 reaches the report.
                MainWindowVM.GetInstance.ParentInstructionMemory[9602] = Parent(9602, "Not Split");
                // LastTradeTime is today's date plus a clock time. With the window 10:00–11:00
                // passed below, split 9701, traded at 10:30, falls inside and is written, while
                // 9702, traded at 09:10, falls before it and is left out.
                DateTime today = DateTime.Today;
                foreach (var split in new[] { Tuple.Create(9701, "10:30:00", "400"), Tuple.Create(9702, "09:10:00", "600") })
                    MainWindowVM.GetInstance.SplitInstructionMemory[split.Item1] = new MainInstructionModel
                    {
                        ParentInstructionID = 9601, SplitInstructionID = split.Item1, MemberID = Broker, SplitQuantity = split.Item3, SplitTradedQuantity = Convert.ToInt64(split.Item3),
                        LastTradeTime = today.ToString("yyyy-MM-dd") + " " + split.Item2, NewInstructionStatusDescription = "Accepted-Fully Executed",
                    };

                // The two arguments are the window's start and end. The end, 11:00, is the
                // "110000" at the end of the expected file name.
                Workspace().AutoExecReportFileWrite(new TimeSpan(10, 0, 0), new TimeSpan(11, 0, 0));

                // The file name joins the institution, the logged-on dealer, the clock view
                // model's CustomTodaysTime as ddMMyyyy and the window's end time.
                string name = string.Format("{0}_{1}_AutoExecReport_Incr_{2:ddMMyyyy}_110000.csv", Institution, OwnDealer, CommonFrontEnd.ViewModel.DigitalClock.CustomDigitalWindowVM.GetInstance.CustomTodaysTime);
                string written = Path.Combine(output, "ExecReports_" + today.ToString("ddMMyyyy"), name);
                string[] lines = File.ReadAllLines(written);
                // There is one header and one data row; split 9702 is absent.
                Assert.Equal(2, lines.Length);
                Assert.StartsWith("Created By, DealerID", lines[0]);
                // The fields are: created by 302, dealer 302, U9601, the ISIN, B, 1000, CAP,
                // 250000 from "2500.00", account "0007", two empty fields, split quantity 400,
                // traded quantity 400, and 0.
                Assert.Equal("302,302,U9601,INE002A01018,B,1000,CAP,250000,0007,,,400,400,0,INZ000001001", lines[1]);
                // The copy uploaded over SFTP must match the local file line for line.
                Assert.Equal(lines, File.ReadAllLines(Path.Combine(remote, name)));
            }
        }

        /// <summary>
        /// The allocation report of the parent batch downloads each split's versions one split at a
        /// time (its request marks IsCallFromAllocationReport); the reply is handed to the report,
        /// which takes the split's accepted quantity and the time of its accepted add, and writes
        /// the file once the last split has come. The method then looks for the split info window
        /// (Application.Current), which fails here after the request has gone.
        /// </summary>
        [Fact]
        public void TheAllocationReportWritesEachSplitFromItsDownloadedVersions()
        {
            string output = Directory.CreateTempSubdirectory("InstAllocation").FullName;
            // The file name is chosen here, not by the report: the test opens the stream and hands
            // it to the workspace.
            string file = Path.Combine(output, Institution + "_AllocationReport_test.csv");
            InstitutionParentSplitInstructionViewModel workspace = Workspace();
            using (var terminal = new InstitutionTerminal())
            using (var institution = new OtherUser(terminal.Session.INSTPort, Institution, Dealer))
            using (var broker = new OtherUser(terminal.Session.INSTPort, Broker, BrokerTrader))
            {
                ServerSession session = terminal.Session;
                AsTheAdminMadeThem(terminal, output, "/8162");
                terminal.LogOn();

                institution.Send(new EInstituteParentInstructionRequest
                {
                    AUDFlag = "A", NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = 1000, PendingQuantity = 1000, Price = 250000,
                    ConditionPrice = 250000, PriceCondition = "CAP", Account = "SCHEME1", Remarks = "", InstMember = Institution, InstTrader = Dealer, BoltMember = -1, BoltTrader = -1,
                });
                // The parent ID is the one the server assigns in its reply; every later request
                // and memory key uses it.
                int parentID = institution.Next<EInstituteParentInstructionResponse>(4031).ParentInstructionID;
                institution.Send(new EInstituteSplitInstructionRequest
                {
                    AUDFlag = "A", ParentInstructionID = parentID, NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = 400, ConditionPrice = 250000,
                    PriceCondition = "CAP", InstructionType = "Limit", IsStartTime = "Y", StartTime = "Now", IsEndTimeEOD = "Y", Account = "SCHEME1",
                    InstMember = Institution, InstTrader = Dealer, BoltMember = Broker, BoltTrader = BrokerTrader, InstructionStatus = "AR",
                });
                int splitID = institution.Next<EInstituteSplitInstructionResponse>(4032).SplitInstructionID;
                // The broker's notice of the new split is read off before the broker answers it.
                broker.Next<SplitInstructionDetailsUMS>(4033);
                var accept = new ETraderSplitInstructionRequest { ParentInstructionID = parentID, SplitInstructionID = splitID, InstructionStatus = "Accepted" };
                // Every writable string property still null is set to empty, so no string member
                // of the accept is sent as null.
                foreach (PropertyInfo p in accept.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite && p.GetValue(accept) == null))
                    p.SetValue(accept, string.Empty);
                broker.Send(accept);
                Assert.Equal(0, broker.Next<ETraderSplitInstructionResponse>(4034).ReplyCode);
                // The last version the server keeps for the split is the accepted one. Its
                // timestamp, as HH:mm:ss, is the time the report must write.
                string acceptedAt = session.Server.SplitHistory[splitID].Last().InstructionTimeStamp;

                // The parent and split as the workspace keeps them (the workspace's own status
                // and the institution's id of the parent, UserInstId, are its own).
                MainWindowVM.GetInstance.ParentInstructionMemory[parentID] = Parent(parentID, "Partially Split");
                // The split sits in the workspace's memory as Accepted, with the 400 quantity and
                // 2500.00 price that the report line carries.
                MainWindowVM.GetInstance.SplitInstructionMemory[splitID] = new MainInstructionModel
                {
                    ParentInstructionID = parentID, SplitInstructionID = splitID, MemberID = Broker, SplitQuantity = "400", ConditionPrice = "2500.00",
                    Scheme = "SCHEME1", Instruction = "", AUDFlag = "A", InstructionStatus = InstructionStatus.Accepted,
                };
                // What FourPMCreateAllocationReportForParentBatch keeps before it starts the chain.
                SetField(typeof(InstitutionParentSplitInstructionViewModel), "LocalSplitInstructionModel", new Dictionary<int, List<int>> { { parentID, new List<int> { splitID } } });
                // Both static dictionaries map the parent to its single split. The chain works
                // through this list, one split at a time, and writes the file once the last one
                // has come.
                SetField(typeof(InstitutionParentSplitInstructionViewModel), "DeepCopyLocalSplitInstructionModel", new Dictionary<int, List<int>> { { parentID, new List<int> { splitID } } });
                // FileShare.ReadWrite lets File.ReadAllLines open the file while the workspace's
                // writer still holds this stream.
                var stream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                SetField(workspace, "AllocationReportFS", stream);
                SetField(workspace, "AllocationReportWriter", new StreamWriter(stream));
                workspace.ShowAllocationFileMessage = false;
                SplitInfoDetailsVM.SplitInfoList = new ObservableCollection<MainInstructionModel>();
                // This starts false, so the Eventually below passes only once the report chain has
                // set it again.
                MainWindowVM.AllocationReportEnabled = false;
                // With the singleton pointing at this workspace, the reply to the version download
                // is handed to it.
                InstitutionParentSplitInstructionViewModel._getinstance = workspace;
                try
                {
                    // The download request has already gone when the method throws looking for the
                    // split info window, so the rest of the chain runs on the receive loop.
                    Assert.Throws<NullReferenceException>(() => workspace.AllocationReportProcess());

                    Assert.True(ServerSession.Eventually(() => MainWindowVM.AllocationReportEnabled));
                    // The flag marking requests as coming from the allocation report is clear
                    // again once the last split has been written.
                    Assert.False(MainWindowVM.IsCallFromAllocationReport);
                    string[] lines = File.ReadAllLines(file);
                    // The expected row holds dealer, dealer, U plus parent ID, A, the ISIN, B,
                    // 1000, CAP, 250000, SCHEME1, two empty fields, 400, 250000, the accepted time
                    // and a closing code.
                    Assert.Equal(new[] { Dealer + "," + Dealer + ",U" + parentID + ",A,INE002A01018,B,1000,CAP,250000,SCHEME1,,,400,250000," + Convert.ToDateTime(acceptedAt).ToString("HH:mm:ss") + ",INZ000001001" }, lines);
                }
                finally
                {
                    // The stream is disposed whatever the outcome, so the temporary file is
                    // released.
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Auto-recall (the recall thread calls AutoRecallSplitInstruction once a split has waited
        /// the file settings' AutoRecallTimer for the broker): the split goes back as awaiting its
        /// recall, the server takes it from the broker as auto-recalled, and the broker can no
        /// longer accept it.
        /// </summary>
        [Fact]
        public void ASplitTheBrokerHasNotAnsweredIsAutoRecalled()
        {
            InstitutionParentSplitInstructionViewModel workspace = Workspace();
            using (var terminal = new InstitutionTerminal())
            using (var institution = new OtherUser(terminal.Session.INSTPort, Institution, Dealer))
            using (var broker = new OtherUser(terminal.Session.INSTPort, Broker, BrokerTrader))
            {
                ServerSession session = terminal.Session;
                terminal.LogOn();
                institution.Send(new EInstituteParentInstructionRequest
                {
                    AUDFlag = "A", NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = 1000, PendingQuantity = 1000, Price = 250000,
                    ConditionPrice = 250000, PriceCondition = "CAP", Account = "SCHEME1", Remarks = "", InstMember = Institution, InstTrader = Dealer, BoltMember = -1, BoltTrader = -1,
                });
                int parentID = institution.Next<EInstituteParentInstructionResponse>(4031).ParentInstructionID;
                var split = new MainInstructionModel
                {
                    ParentInstructionID = parentID, MemberID = Broker, TraderID = BrokerTrader, InstMember = Institution, InstTrader = Dealer,
                    ScripCode = "500325", ScripID = "RELIANCE", BuyOrSell = "B", SplitQuantity = "400", Quantity = "400", DisclosedQuantity = "0",
                    ConditionPrice = "2500.00", Price = "2500.00", PriceCondition = PriceConditionType.CAP, InstructionType = CommonFrontEnd.Common.Enumerations.Order.OrderPriceType.Limit,
                    Retention = CommonFrontEnd.Common.Enumerations.Order.RetType.EOD, IsStartTime = true, StartTime = "Now", IsEndTimeEOD = true, EndTime = string.Empty, IsMaxVolume = true,
                    MaxVolume = "None", Duration = string.Empty, Interval = string.Empty, Scheme = "SCHEME1", Instruction = string.Empty,
                    InternalRemarksForSplit = string.Empty, AUDFlag = "A", InstructionStatus = InstructionStatus.AR, CreatedMemberBy = Institution,
                    CreatedTraderBy = Dealer, UpdatedMemberBy = Institution, UpdatedTraderBy = Dealer, LastUpdated = string.Empty,
                };
                // The singleton is set before the split is added and is set back to null in the
                // finally, so later tests don't reach this workspace.
                InstitutionParentSplitInstructionViewModel._getinstance = workspace;
                try
                {
                    // UtilityINST.SplitAUD is static; it is set to "A" before the processor sends
                    // the split.
                    UtilityINST.SplitAUD = "A";
                    new INSTAuthenticationProcessor().ProcessInstitueSplitInstructionRequest(split);
                    EInstituteSplitInstructionResponse added = session.Next<EInstituteSplitInstructionResponse>(4032);
                    Assert.Equal(0, added.ReplyCode);
                    // The split takes the server's ID and timestamp and RequestType "Add", as the
                    // workspace would hold it after the reply. The recall that follows is made for
                    // this split.
                    split.SplitInstructionID = added.SplitInstructionID;
                    split.LastUpdated = added.InstructionTimeStamp;
                    split.RequestType = "Add";
                    broker.Next<SplitInstructionDetailsUMS>(4033);

                    // This is called directly instead of waiting for the recall thread and
                    // AutoRecallTimer.
                    workspace.AutoRecallSplitInstruction(split);

                    // The split's local status changes at once, and the server's reply to the
                    // recall request follows with code 0.
                    Assert.Equal(InstructionStatus.ARR, split.InstructionStatus);
                    Assert.Equal(0, session.Next<EInstituteSplitInstructionResponse>(4032).ReplyCode);
                    // The broker is told of the same split, now with status "ARS" and
                    // AutoRecallStatus 1.
                    var recalled = (SplitInstructionDetailsUMSGrp)broker.Next<SplitInstructionDetailsUMS>(4033).lstSplitInstructionDetailsUMSGrp.Single();
                    Assert.Equal(split.SplitInstructionID, recalled.SplitInstructionID);
                    Assert.Equal("ARS", recalled.InstructionStatus);
                    Assert.Equal(1, recalled.AutoRecallStatus);
                    var accept = new ETraderSplitInstructionRequest { ParentInstructionID = parentID, SplitInstructionID = split.SplitInstructionID, InstructionStatus = "Accepted" };
                    foreach (PropertyInfo p in accept.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite && p.GetValue(accept) == null))
                        p.SetValue(accept, string.Empty);
                    broker.Send(accept);
                    // Once recalled, the split can no longer be accepted: the broker's accept gets
                    // a non-zero reply code.
                    Assert.NotEqual(0, broker.Next<ETraderSplitInstructionResponse>(4034).ReplyCode);
                }
                finally
                {
                    InstitutionParentSplitInstructionViewModel._getinstance = null;
                }
            }
        }

        /// <summary>
        /// The instruction report lists the splits but the rejected, recalled and deleted ones
        /// and exports them as CSV (its constructor still needs the window and a Dispatcher for its
        /// grouped view: the list and the export run here as the constructor and Export run them).
        /// </summary>
        [Fact]
        public void TheInstructionReportListsTheLiveSplitsAndExportsThem()
        {
            // The shared split memory is copied first so the finally can put it back exactly.
            var splits = MainWindowVM.GetInstance.SplitInstructionMemory.ToList();
            string file = Path.Combine(Directory.CreateTempSubdirectory("InstReport").FullName, "InstructionReport.csv");
            try
            {
                // After the clear, the memory holds only the three splits below: one accepted, one
                // deleted and one rejected.
                MainWindowVM.GetInstance.SplitInstructionMemory.Clear();
                foreach (var split in new[] { Tuple.Create(9801, "Accepted-Not Executed"), Tuple.Create(9802, "Deleted"), Tuple.Create(9803, "Rejected-Not Executed") })
                    MainWindowVM.GetInstance.SplitInstructionMemory[split.Item1] = new MainInstructionModel
                    {
                        ParentInstructionID = 9800, SplitInstructionID = split.Item1, MemberID = Broker, TraderID = BrokerTrader, InstMember = Institution, FundManagerId = -1,
                        MemberName = "Broker One", BuyOrSell = "S", Scheme = "SCHEME2", ScripID = "RELIANCE", SplitQuantity = "200", ConditionPrice = "2500.00",
                        NewInstructionStatusDescription = split.Item2, Instruction = "", LastUpdated = "", DisclosedQuantity = "0",
                    };
                // The report view model is made uninitialized, given an empty list, and has its
                // two private steps invoked by reflection in the order its constructor and Export
                // call them.
                var report = (InstructionReportViewModel)RuntimeHelpers.GetUninitializedObject(typeof(InstructionReportViewModel));
                report.SplitInstructionList = new ObservableCollection<MainInstructionModel>();
                typeof(InstructionReportViewModel).GetMethod("LoadSplitInstructionList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(report, null);
                typeof(InstructionReportViewModel).GetMethod("SaveInstructionReport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(report, new object[] { file, true });

                // Of the three splits only 9801, "Accepted-Not Executed", is listed; the deleted
                // and rejected ones are dropped.
                MainInstructionModel listed = Assert.Single(report.SplitInstructionList);
                Assert.Equal(9801, listed.SplitInstructionID);
                // MemberTrader is made from the split's MemberID and TraderID, which are Broker
                // and BrokerTrader here.
                Assert.Equal("1001-1", listed.MemberTrader);
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(2, lines.Length);
                // The header and the row have the same number of comma-separated columns, so no
                // field is missing or split.
                Assert.Equal(lines[0].Split(',').Length, lines[1].Split(',').Length);
                Assert.StartsWith("Broker One,S,SCHEME2,RELIANCE,9800,9801,200,", lines[1]);
            }
            finally
            {
                // The test's splits are cleared and the saved entries are put back under their own
                // keys.
                MainWindowVM.GetInstance.SplitInstructionMemory.Clear();
                foreach (var s in splits) MainWindowVM.GetInstance.SplitInstructionMemory[s.Key] = s.Value;
            }
        }
    }
}
