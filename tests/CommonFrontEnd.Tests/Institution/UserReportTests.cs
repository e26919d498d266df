/*
 * Integration tests for the institution side: each builds an InstitutionTerminal, logs on through
 * it, drives view models, processors or raw connections, and checks the round trip through the
 * session's server. Replies are read in order with Session.Next<T>(id), or polled with
 * ServerSession.Eventually when the receive loop applies them to client memory. Checks look at two
 * places: the server's dictionaries (Registrations, Empanelled, Limits, Splits, Mappings,
 * CustomReports) and the client's shared state (MainWindowVM.GetInstance memories,
 * MasterSharedMemory, static view-model lists). Much of that client state is static or singleton,
 * so tests clear it before a second logon to prove the download alone fills it. The xUnit
 * "Servers" collection keeps these tests from running in parallel with others in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using Xunit;

namespace CommonFrontEnd.Tests.Institution
{
    /// <summary>
    /// The institution's users and reports from their view models (or, where the view model
    /// needs its window, from what the window's command sends), after a logon from the login
    /// screen and its download (InstitutionTerminal), through the stand-in institution server
    /// and back.
    /// </summary>
    [Collection("Servers")]
    public class UserReportTests
    {
        /// <summary>
        /// Copied from InstitutionTerminal so the ids used in request fields and memory keys match
        /// the members its logon and server use.
        /// </summary>
        private const int Institution = InstitutionTerminal.Institution, Broker = InstitutionTerminal.Broker;

        /// <summary>A view model whose constructor looks for its window (Application.Current).</summary>
        private static T WithoutWindow<T>()
        {
            // Lets every test build such view models through the terminal in one way, instead of
            // calling their constructors directly.
            return InstitutionTerminal.WithoutWindow<T>();
        }

        /// <summary>The broker the admin empanelled before, with its limit (crore).</summary>
        private static void Empanelled(InstitutionTerminal terminal, long valueLimit)
        {
            // Replaces the institution's whole empanelment table with this one broker; it must run
            // before LogOn so that the logon's download carries the broker and its limit.
            terminal.Session.Server.Empanelled[Institution] = new Dictionary<int, EInstituteBrokerEmpanelmentRequest>
            {
                { Broker, new EInstituteBrokerEmpanelmentRequest { BrokerID = Broker, BrokerEmpanelShortName = "ALPHA", Exchange = "ZALVITRO", AUDFlag = "A", EmpaneledBrokerStatus = 1, EmpaneledBrokerType = 1, ValueLimit = valueLimit } },
            };
        }

        [Fact]
        public void ADealerRegisteredThroughTheFormIsListed()
        {
            // The using block disposes the terminal at the end of each test, whether its asserts
            // pass or fail.
            using (var terminal = new InstitutionTerminal())
            {
                terminal.LogOn(InstitutionTerminal.Admin);
                var form = AddEditDealerTraderRegistrationViewModel.GetInstance;
                // The flag is set before each Submit, the second one at the end of this test
                // included.
                form.IsDealerInfoSubmited = true;
                form.UserDealerID = "41";
                form.DealerName = "Meera Iyer";
                form.ShortName = "MI";
                form.SelectedStatus = "Active";
                Assert.True(form.Submit());
                // Submit returning true only shows the form sent the request; the reply code and
                // the server's record, keyed by (institution, dealer 41), confirm the round trip.
                Assert.Equal(0, terminal.Session.Next<EInstDealerRegistrationResponse>(4014).ReplyCode);
                Assert.Equal("Meera Iyer", terminal.Session.Server.Registrations[Tuple.Create(Institution, 41)].DealerName);

                // The next logon's users' download lists it (the reply's own handler names the
                // window's types, which don't load here).
                MainWindowVM.GetInstance.DealerMemory.Clear();
                // DealerMemory was cleared just before this call, so an entry found afterwards can
                // only have come from this logon's download.
                terminal.LogOn(InstitutionTerminal.Admin);
                // Dealer keys are the institution id times 10000 plus the dealer id, so dealer 41
                // occupies the last four digits of the key.
                Assert.True(MainWindowVM.GetInstance.DealerMemory.ContainsKey(Institution * 10000 + 41));
                DealerTraderViewModel.GetInstance.GetDealerListForSelectedDealer(0);
                Assert.Contains(DealerTraderViewModel.GetInstance.DealerList, d => d.DealerName == "Meera Iyer");
                // The dealer list and a freshly built all-dealers view must both show the
                // downloaded name.
                Assert.Contains(new AllDealersViewModel().AvailableDealerList, d => d.DealerName == "Meera Iyer");

                // A form without a name is not sent.
                form.IsDealerInfoSubmited = true;
                form.UserDealerID = "42";
                // A name of only a space counts as empty: Submit returns false and the server
                // holds nothing under dealer 42.
                form.DealerName = " ";
                Assert.False(form.Submit());
                Assert.False(terminal.Session.Server.Registrations.ContainsKey(Tuple.Create(Institution, 42)));
            }
        }

        /// <summary>
        /// The rows of a broker file (ReadCSVFile: the upload's confirmation and its
        /// window follow) are empanelled one by one; the next logon's download gives them to the
        /// broker limits report with what the institution's splits to the broker use.
        /// </summary>
        [Fact]
        public void BrokersOfAFileAreEmpanelledAndTheirLimitsReportedAfterTheNextLogon()
        {
            using (var terminal = new InstitutionTerminal())
            {
                terminal.LogOn(InstitutionTerminal.Admin);
                // A Guid in the file name keeps repeated runs from reusing a file; the finally
                // block deletes it even if parsing throws.
                string file = Path.Combine(Path.GetTempPath(), "Brokers-" + Guid.NewGuid().ToString("N") + ".csv");
                File.WriteAllLines(file, new[] { "SAP Broker,SEBI RegNo,Broker Name,Ord,Exch", "ALPHA,INZ000001001,Alpha Broking,1,ZALVITRO" });
                try
                {
                    // ToList forces ReadCSVFile to be read completely before the finally block
                    // deletes the file.
                    BrokerEmpanelmentVM.BrokerEmpList = BrokerEmpanelmentVM.ReadCSVFile(file).ToList();
                }
                finally
                {
                    File.Delete(file);
                }
                // The counter is reset so that processing starts at the first row of
                // BrokerEmpList, which is sent one row at a time.
                BrokerEmpanelmentVM.GetInstance.counter = 0;
                BrokerEmpanelmentVM.GetInstance.ProcessBrokerEmpanelmentRequest();
                Assert.Equal(0, terminal.Session.Next<EInstituteBrokerEmpanelmentResponse>(4025).ReplyCode);
                Assert.Equal("ALPHA", terminal.Session.Server.Empanelled[Institution][Broker].BrokerEmpanelShortName);
                // Lowered on the server after empanelment, so that the next download gives the
                // broker a limit of 40 crore.
                terminal.Session.Server.Empanelled[Institution][Broker].ValueLimit = 40;
                // The dealer's split of 400 at 2500.00 to the broker, awaiting its answer.
                terminal.Session.Server.Splits[7] = new SplitInstructionDetailsUMSGrp { SplitInstructionID = 7, ParentInstructionID = 1, InstMember = Institution, BoltMember = Broker, Quantity = 400, ConditionPrice = 250000, InstructionStatus = "AR" };

                terminal.LogOn(InstitutionTerminal.Admin);
                // Broker keys join the decimal digits of the two ids as text before parsing (an
                // institution 12 and broker 1001 would give 121001), unlike dealer keys, which
                // multiply.
                BrokerEmpanelmentModel broker = MainWindowVM.GetInstance.BrokerEmpanelmentMemory[Convert.ToInt64(Institution.ToString() + Broker)];
                // The name comes from the server's member record, not from the file's Broker Name
                // column; the SEBI number is the one the file supplied.
                Assert.Equal("Member 1001", broker.BrokerName);
                Assert.Equal("INZ000001001", broker.SebiRegNo);
                WithoutWindow<BrokerLimitsVM>().BrokerLimitsDataCollection();
                BrokerEmpanelmentModel row = BrokerLimitsVM.BrokerLimitsDataCollectionWindow.Single();
                // Used is 1,000,000 / 10,000,000 = 0.1 crore; the balance is the limit of 40 minus
                // 0.1, which is 39.9.
                Assert.Equal(0.1, row.UtilizedLimitDetails);
                Assert.Equal(39.9, row.BalancedLimitDetails);
            }
        }

        [Fact]
        public void BrokerLimitsAreSavedFetchedAndGiveTheEmpanelledBrokersTheirDailyLimit()
        {
            using (var terminal = new InstitutionTerminal())
            {
                // Empanelled with a limit of 50 before the logon, so the last check can show the
                // saved daily limit replacing it.
                Empanelled(terminal, 50);
                terminal.LogOn(InstitutionTerminal.Admin);
                var limits = LimitManagementVM.GetInstance;

                limits.DefaultInstBroker = "1001";
                // The chained assignment sets the other three fields to "10", leaving only the
                // default institutional value out of range.
                limits.DailyInstBroker = limits.DefaultNonInstBroker = limits.DailyNonInstBroker = "10";
                limits.SaveLimitsBtn.Execute(null);
                // 1001 is above the 1000-crore cap, so the screen refuses the save and shows its
                // message.
                Assert.Equal("Limits should be less than equal to 1000 Cr.", limits.ReplyBox);

                limits.DefaultInstBroker = "100";
                limits.DailyInstBroker = "40";
                limits.DefaultNonInstBroker = "20";
                limits.DailyNonInstBroker = "8";
                limits.SaveLimitsBtn.Execute(null);
                // The processor's handler names the dealer window's grid, which doesn't load here:
                // the reply goes to the screen's handler as the processor hands it on.
                limits.ProcessLimitManagementResponse(terminal.Session.Next<EInstituteBrokerLimitsResponse>(4026));
                Assert.Equal("Limits saved successfully.", limits.ReplyBox);
                // The server stores the limit as a number: the text "40" arrives as 40.
                Assert.Equal(40, terminal.Session.Server.Limits[Institution].DailyInstBroker);

                // Clearing all four fields means the values checked next can only have come from
                // the server's reply to the fetch.
                limits.DefaultInstBroker = limits.DailyInstBroker = limits.DefaultNonInstBroker = limits.DailyNonInstBroker = null;
                limits.InstituteRequestBrokerLimits();
                limits.ProcessLimitManagementResponse(terminal.Session.Next<EInstituteBrokerLimitsResponse>(4026));
                // Fetched values come back into the fields as text, matching what was saved
                // earlier.
                Assert.Equal("8", limits.DailyNonInstBroker);
                Assert.Equal("100", limits.DefaultInstBroker);

                // The next logon's download gives the broker the daily limit of its type.
                terminal.LogOn(InstitutionTerminal.Admin);
                // After the next logon, the empanelled broker carries the saved daily limit of 40
                // instead of the 50 it was empanelled with.
                Assert.Equal(40, MainWindowVM.GetInstance.BrokerEmpanelmentMemory[Convert.ToInt64(Institution.ToString() + Broker)].ValueLimit);
            }
        }

        [Fact]
        public void BrokerLimitsTypedWithTextAreRefusedWithTheMessageAndNotSent()
        {
            using (var terminal = new InstitutionTerminal())
            {
                terminal.LogOn(InstitutionTerminal.Admin);
                var limits = LimitManagementVM.GetInstance;

                limits.DefaultInstBroker = "100";
                limits.DailyInstBroker = "40";
                limits.DefaultNonInstBroker = "20";
                // One non-numeric field is enough to refuse the whole save, even though the other
                // three fields are valid.
                limits.DailyNonInstBroker = "8 Cr";
                limits.SaveLimitsBtn.Execute(null);
                Assert.Equal("Please Enter Valid Values", limits.ReplyBox);
            }
        }

        [Fact]
        public void AnEODBODReplyGivesTheMISWindowItsSessionTimes()
        {
            using (var terminal = new InstitutionTerminal())
            {
                ServerSession session = terminal.Session;
                terminal.LogOn(InstitutionTerminal.Admin);
                // Keeps any existing instance, or else makes one without a window; the reply
                // handled on the receive loop writes into MISReportsVM.GetInstance, so the
                // instance must exist first.
                MISReportsVM._getinstance = MISReportsVM._getinstance ?? WithoutWindow<MISReportsVM>();
                // Source and target are both the institution, and the time stamp is empty.
                new INSTAuthenticationProcessor().ApplicationEODBODRequest(new EApplicationEODBODRequest { SourceMember = Institution, TargetMember = Institution, LocalTimeStamp = string.Empty });
                // The reply arrives asynchronously, so the test polls; the next trading day is
                // expected as tomorrow in yyyy-MM-dd form.
                Assert.True(ServerSession.Eventually(() => MISReportsVM.GetInstance.NextTrading == DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")));
                // Only the date of the session start is checked, since the time depends on when
                // the reply is handled.
                Assert.Equal(DateTime.Today, Convert.ToDateTime(MISReportsVM.GetInstance.SessionStartTime).Date);
            }
        }

        [Fact]
        public void AParentMISReportIsWrittenFromTheInstructionsHeld()
        {
            using (var terminal = new InstitutionTerminal())
            {
                ServerSession session = terminal.Session;
                terminal.LogOn(InstitutionTerminal.Admin);
                var parent = new EInstituteParentInstructionRequest
                {
                    AUDFlag = "A", NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = 1000, PendingQuantity = 1000, Price = 250000, ConditionPrice = 250000,
                    PriceCondition = "CAP", Account = "SCHEME1", Remarks = "", InstMember = Institution, InstTrader = 0, BoltMember = -1, BoltTrader = -1,
                };
                // RequestSent means the parent instruction passed the memory check and went out;
                // its id is taken from the server's reply, not from the request.
                Assert.Equal(BaseController.RequestSent, SenderController.GetInstance.CheckAvailableMemory(parent));
                int parentID = session.Next<EInstituteParentInstructionResponse>(4031).ParentInstructionID;

                string file = Path.Combine(Path.GetTempPath(), "MIS-" + Guid.NewGuid().ToString("N") + ".csv");
                var mis = WithoutWindow<MISReportsVM>();
                mis.ParentChecked = true;
                // The range from yesterday to today includes the parent instruction entered above.
                mis.FromDate = DateTime.Today.AddDays(-1);
                mis.ToDate = DateTime.Today;
                // The separator is static and shared, so it is set before writing to make the file
                // split cleanly on commas.
                MISReportsVM.Sp = ",";
                mis.SaveDownloadedReport(file, false);

                // ReplyTextMsg can be null until writing finishes; the ?? "" keeps the polled
                // check from throwing.
                Assert.True(ServerSession.Eventually(() => (mis.ReplyTextMsg ?? "").Contains("Records written : 1")));
                string[] lines = File.ReadAllLines(file);
                Assert.StartsWith("SplitInstructionID,ParentInstructionID,ScripCode", lines[0]);
                // A parent row has split id 0; the price of 250000 is written divided by 100,
                // giving 2500.00.
                Assert.StartsWith("0," + parentID + ",500325,0,1000,2500.00", lines[1]);

                // No split is held: the report announces none, and is written with its header only.
                string empty = Path.Combine(Path.GetTempPath(), "MIS-" + Guid.NewGuid().ToString("N") + ".csv");
                // No split instruction was entered in this test, so this report has no rows.
                mis.SplitChecked = true;
                mis.SaveDownloadedReport(empty, false);
                // The check also waits for IsEnabledSubmit, so the file is complete before it is
                // read.
                Assert.True(ServerSession.Eventually(() => (mis.ReplyTextMsg ?? "").Contains("Records written : 0") && mis.IsEnabledSubmit));
                // Single also proves the file holds exactly one line: the header.
                Assert.StartsWith("SplitInstructionID,ParentInstructionID,ScripCode", File.ReadAllLines(empty).Single());
            }
        }

        [Fact]
        public void ACustomReportIsSavedOnceFromTheReportsMasterAndComesWithTheNextLogon()
        {
            // Called before the terminal is built and before the logon that fills the report
            // master lists.
            DatabaseFileDetails.CreateDatabases();
            using (var terminal = new InstitutionTerminal())
            {
                ServerSession session = terminal.Session;
                terminal.LogOn(InstitutionTerminal.Admin);
                var editor = ReportColumnEditorVM.GetInstance;
                Assert.Contains("Split Instructions", editor.WindowNameISource);
                ReportColumnEditorVM.SelectedWindow = "Split Instructions";
                // Only the S01 and S07 columns are picked; the count check proves each exists
                // exactly once.
                var columns = ReportColumnEditorVM.lstDisplayColumns.Where(c => c.Identifier == "S01" || c.Identifier == "S07").ToList();
                Assert.Equal(2, columns.Count);
                // A new collection replaces the static one, so the report maps only these two
                // columns, in this order.
                ReportColumnEditorVM.MappedColumnList = new System.Collections.ObjectModel.ObservableCollection<CustomReportWindow.MappedReportWindow>();
                foreach (var column in columns)
                    ReportColumnEditorVM.MappedColumnList.Add(new CustomReportWindow.MappedReportWindow { MappedColumn = column.ColumnName, Binding = column.Binding, ScreenFlag = column.ScreenFlag, Identifier = column.Identifier });
                ReportColumnEditorVM.ReportName = "Splits traded";
                editor.SaveReportCommand.Execute(null);

                // The saved report reaches the client's list asynchronously, so the test polls for
                // it.
                Assert.True(ServerSession.Eventually(() => MasterSharedMemory.CustomReportList.Any(r => r.ReportName == "Splits traded")));
                // The server keeps the column identifiers joined by '|' in the order they were
                // mapped.
                Assert.Equal("S01|S07", session.Server.CustomReports[Tuple.Create(Institution, "Splits traded")].Fields);

                ReportColumnEditorVM.ReportName = "Splits traded";
                // Saving under the same name again is refused on the client, with the message
                // shown.
                editor.SaveReportCommand.Execute(null);
                Assert.Equal("Report Name already Exists", ReportColumnEditorVM.ReplyMessageReport);

                // Generating it maps the saved fields back to the master's columns (the grid's).
                UserCustomReportsVM.MappedReportsLists.Clear();
                // Generating the report turns S01 and S07 back into their grid bindings, each with
                // screen flag "2".
                UserCustomReportsVM.GetInstanceUserReport.GenarateReports("Splits traded");
                Assert.Equal(new[] { "SplitInstructionID", "TradedQuantity" }, UserCustomReportsVM.MappedReportsLists.Select(c => c.Binding).ToArray());
                Assert.All(UserCustomReportsVM.MappedReportsLists, c => Assert.Equal("2", c.ScreenFlag));

                // The next logon's download gives it back.
                MasterSharedMemory.CustomReportList.Clear();
                terminal.LogOn(InstitutionTerminal.Admin);
                Assert.Equal("S01|S07", MasterSharedMemory.CustomReportList.Single(r => r.ReportName == "Splits traded").Fields);
            }
        }

        /// <summary>
        /// The settings the file settings window's Save sends (it reads its window's time boxes,
        /// so they are sent as it sends them) come back with the next logon, and drive what
        /// reads them (the quick split's randomisation, the batch output's path and SFTP, the menus to
        /// add and manage dealers).
        /// </summary>
        [Fact]
        public void InstitutionFileSettingsAreKeptByTheServerAndComeWithTheNextLogon()
        {
            using (var terminal = new InstitutionTerminal())
            {
                // Each menu static is handed to the terminal's Restore before the logon changes
                // it.
                foreach (string menu in new[] { "MenuItemAdminRegistrationvisiblity", "MenuItemAddDealerTraderVisibility", "MenuItemDealerTraderVisibility" })
                    terminal.Restore.Static(typeof(MainWindowVM), menu);
                // None saved yet: the admin may add and map dealers.
                terminal.LogOn(InstitutionTerminal.Admin);
                // With no settings saved yet, both dealer menus are visible to the admin.
                Assert.Equal("Visible", MainWindowVM.GetInstance.MenuItemAddDealerTraderVisibilityBinding);
                Assert.Equal("Visible", MainWindowVM.GetInstance.MenuItemDealerTraderVisibilityBinding);
                var settings = new EInstitutionSettingsRequest
                {
                    InputFilePath = "C:\\In", OutputFilePath = "C:\\Out", AutoRecallTimer = 15, IsRandomization = 1, IsSFTP = 1, SFTPAddress = "127.0.0.1", SFTPPort = "2222",
                    SFTPUserName = "inst", SFTPPassword = "Sftp@123", SFTPInputFilePath = "/in", SFTPOutputFilePath = "/out", ParentFileUploadMethod = 2, DealerReferenceID = 2,
                };
                new INSTAuthenticationProcessor().ProcessInstitutionSettingsRequest(settings);
                // A full set of settings is accepted with reply code 0.
                Assert.Equal(0, terminal.Session.Next<EInstitutionSettingsResponse>(4029).ReplyCode);
                settings.SFTPAddress = "";
                new INSTAuthenticationProcessor().ProcessInstitutionSettingsRequest(settings);
                // With SFTP on but an empty address, the server answers with a non-zero code; the
                // checks below show the rejected request did not replace the kept address.
                Assert.NotEqual(0, terminal.Session.Next<EInstitutionSettingsResponse>(4029).ReplyCode);

                // A fresh model means every value read after the logon comes from the download.
                INSTAuthenticationProcessor.iNSTFilesettingsModel = new INSTFilesettingsModel();
                terminal.LogOn(InstitutionTerminal.Admin);
                INSTFilesettingsModel kept = INSTAuthenticationProcessor.iNSTFilesettingsModel;
                Assert.Equal("C:\\Out", kept.OutputFilePath);
                Assert.Equal(1, kept.IsRandomization);
                Assert.Equal(15, kept.AutoRecallTimer);
                Assert.Equal(2, kept.DealerReferenceID);
                Assert.Equal(Tuple.Create("127.0.0.1", "2222", "inst", "Sftp@123", "/out"), Tuple.Create(kept.SFTPAddress, kept.SFTPPort, kept.SFTPUserName, kept.SFTPPassword, kept.SFTPOutputFilePath));
                // Randomization on: dealers may not be added or changed.
                Assert.False(MainWindowVM.DealerAddUpdateRight);
                Assert.Equal("Collapsed", MainWindowVM.GetInstance.MenuItemAddDealerTraderVisibilityBinding);
                Assert.Equal("Collapsed", MainWindowVM.GetInstance.MenuItemDealerTraderVisibilityBinding);
            }
        }

        /// <summary>
        /// News sent from the news window names its sender as the user download lists it
        /// (its admin, a user of the stand-in's users file); news from a user the download did not
        /// list shows the sender's ids; the day's news comes with the next logon.
        /// </summary>
        [Fact]
        public void NewsSentByOneUserReachesTheOthersAndComesWithTheNextLogon()
        {
            using (var terminal = new InstitutionTerminal())
            {
                ServerSession session = terminal.Session;
                terminal.LogOn(InstitutionTerminal.Admin);
                // Nulling the instance makes GetInstance build a fresh news window model for this
                // test.
                NewsWindowVM._getinstance = null;
                // The other users: a dealer and a broker on connections of their own.
                using (var dealer = new OtherUser(session.INSTPort, Institution, InstitutionTerminal.Dealer))
                using (var broker = new OtherUser(session.INSTPort, Broker, InstitutionTerminal.BrokerTrader))
                {
                    // Three INST sessions: this terminal plus the dealer's and the broker's
                    // connections.
                    Assert.True(ServerSession.Eventually(() => session.Server.Sessions(TradingServer.ServerKind.INST).Count() == 3));
                    NewsWindowVM.GetInstance.SendMsgText = "Block window opens at 14:00";
                    NewsWindowVM.GetInstance.BCastNewsRequest();

                    Assert.True(ServerSession.Eventually(() => NewsWindowVM.GetInstance.ReplyMsg == "News sent."));
                    // The sender's local copy shows the sender prefix, then " - ", then the text.
                    Assert.Contains(NewsWindowVM.InstNewsCollection, n => n.NewsTxt == "U50000-0 - Block window opens at 14:00");
                    // The dealer's own connection receives the broadcast, with the institution as
                    // its source member.
                    EBCastINSTNewsRequestUMS received = dealer.Next<EBCastINSTNewsRequestUMS>(4048);
                    Assert.Equal("Block window opens at 14:00", received.BCastNews);
                    Assert.Equal(Institution, received.SourceMember);

                    broker.Send(new EBCastINSTNewsRequest { BCastNews = "Broker desk closes early", BCastNewsDate = "" });
                    // News from a user the download did not list is prefixed with member and
                    // trader ids.
                    Assert.True(ServerSession.Eventually(() => NewsWindowVM.InstNewsCollection.Any(n => n.NewsTxt == "1001-1 - Broker desk closes early")));
                }

                // Cleared so that the news found after the logon is what that logon delivered.
                NewsWindowVM.InstNewsCollection.Clear();
                terminal.LogOn(InstitutionTerminal.Admin);
                Assert.True(ServerSession.Eventually(() => NewsWindowVM.InstNewsCollection.Any(n => n.NewsTxt == "U50000-0 - Block window opens at 14:00")));
                // After the logon the broker's news shows only the member id, without the trader
                // part it had live.
                Assert.True(ServerSession.Eventually(() => NewsWindowVM.InstNewsCollection.Any(n => n.NewsTxt == "1001 - Broker desk closes early")));
            }
        }

        [Fact]
        public void TheSummaryAndParentSplitReportsShowASplitTheBrokerAccepted()
        {
            const int Dealer = InstitutionTerminal.Dealer;
            using (var terminal = new InstitutionTerminal())
            {
                // Registered before the logon, so the download carries the dealer name the summary
                // report shows.
                terminal.Registered(Dealer, "Asha Rao");
                ServerSession session = terminal.Session;
                terminal.LogOn();
                var parent = new EInstituteParentInstructionRequest
                {
                    AUDFlag = "A", NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = 1000, PendingQuantity = 1000, Price = 250000, ConditionPrice = 250000,
                    PriceCondition = "CAP", Account = "SCHEME9", Remarks = "", InstMember = Institution, InstTrader = Dealer, BoltMember = -1, BoltTrader = -1,
                };
                SenderController.GetInstance.CheckAvailableMemory(parent);
                int parentID = session.Next<EInstituteParentInstructionResponse>(4031).ParentInstructionID;
                var split = new EInstituteSplitInstructionRequest
                {
                    AUDFlag = "A", ParentInstructionID = parentID, NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = 400, ConditionPrice = 250000, PriceCondition = "CAP",
                    InstructionType = "Limit", IsStartTime = "Y", StartTime = "Now", IsEndTimeEOD = "Y", Account = "SCHEME9", InstMember = Institution, InstTrader = Dealer,
                    BoltMember = Broker, BoltTrader = 1, InstructionStatus = "AR",
                };
                SenderController.GetInstance.CheckAvailableMemory(split);
                // The split id comes from the server's reply and links the broker's answer and the
                // reports below.
                int splitID = session.Next<EInstituteSplitInstructionResponse>(4032).SplitInstructionID;

                // The broker accepts on a connection of its own; its answer comes to the institution.
                var broker = new TcpSocket.TcpSocketConnClientClass();
                broker.SetConnectionParameter("127.0.0.1", session.INSTPort.ToString());
                Assert.True(broker.StartConnection());
                try
                {
                    broker.SendConnection(Broker, 1, 0);
                    // The test waits until the server lists a session for the broker before
                    // sending the answer.
                    Assert.True(ServerSession.Eventually(() => session.Server.Sessions(TradingServer.ServerKind.INST).Any(s => s.MemberId == Broker)));
                    var accept = new ETraderSplitInstructionRequest { NoOfRecords = 1, SplitInstructionID = splitID, ParentInstructionID = parentID, InstructionStatus = "Accepted", AUDFlag = "A" };
                    broker.SendMessage(CommonFrontEnd.ETILib.ETIMessage.Encode(4034, 9001, accept, false));
                    // The institution's memory takes the answer (ProcessSplitInstructionDetailsUMS,
                    // on the receive loop).
                    SplitInstructionDetailsUMSGrp answer;
                    // The loop skips split-detail messages until one carries the Accepted status.
                    do
                        answer = (SplitInstructionDetailsUMSGrp)session.Next<SplitInstructionDetailsUMS>(4033).lstSplitInstructionDetailsUMSGrp.Single();
                    while (answer.InstructionStatus != "Accepted");
                    MainInstructionModel accepted = null;
                    // Both memories are updated on the receive loop, so the test polls for the
                    // split's Accepted status and its link under the parent.
                    Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(splitID, out accepted) && accepted.InstructionStatus == InstructionStatus.Accepted
                        && MainWindowVM.GetInstance.ParentIDSplitIDpairMemory.TryGetValue(parentID, out var held) && held.Contains(splitID)));
                }
                finally
                {
                    broker.TcpSockDisconnect();
                }

                var splits = WithoutWindow<ParentSplitReportVM>().SplitInfo(parentID);
                // The broker's accepted split appears under the parent with its full 400
                // allocated.
                Assert.Equal("400", splits.Single().AllocatedQty.ToString());

                var summary = new InstSummaryReportVM();
                MainInstructionModel row = summary.SummaryReportDict.Values.Single(x => x.Scheme == "SCHEME9");
                // The value is 400 × 2500.0 = 1,000,000.
                Assert.Equal(400 * 2500.0, row.Value_d);
                // The dealer name is the one registered before the logon.
                Assert.Equal("Asha Rao", row.DealerName);
            }
        }

        [Fact]
        public void ABrokerMappedToADealerIsListedClonedToAnotherAndUnmapped()
        {
            using (var terminal = new InstitutionTerminal())
            {
                ServerSession session = terminal.Session;
                terminal.Registered(5, "Kiran Shah");
                terminal.Registered(6, "Ravi Nair");
                terminal.LogOn(InstitutionTerminal.Admin);
                // Dealer keys are institution × 10000 plus the dealer id: 5 and 6 here.
                DealerTraderModel source = MainWindowVM.GetInstance.DealerMemory[Institution * 10000 + 5], target = MainWindowVM.GetInstance.DealerMemory[Institution * 10000 + 6];
                // Flag "A" maps the broker onto the source dealer; the server's mapping appears
                // asynchronously.
                new INSTAuthenticationProcessor().ProcessInstituteDealerTraderMappingRequest(new EInstituteDealerTraderMappingRequest { MapDealerID = source.Identifier, MapSessionID = Broker, Flag = "A", Filler = "" }, false);
                Assert.True(ServerSession.Eventually(() => session.Server.Mappings.ContainsKey(source.Identifier)));

                var dealers = DealerTraderViewModel.GetInstance;
                dealers.SelectedDealer = source;
                // Selecting a dealer loads its mapped traders asynchronously; the institute name
                // is the broker's member name.
                Assert.True(ServerSession.Eventually(() => dealers.MappedTraderList.Any(t => t.UserMemberId == Broker && t.InstituteName == "Member 1001")));

                var clone = DealerCloneMappingVM.GetInstance;
                clone.LoadDealerList(source.Identifier);
                // The clone list offers every dealer except the one whose mapping is being copied.
                Assert.DoesNotContain(DealerCloneMappingVM.CloneDealerList, d => d.Identifier == source.Identifier);
                DealerCloneMappingVM.CloneDealerList.Single(d => d.Identifier == target.Identifier).DealerIsChecked = true;
                // As SubmitButtonClick (after its confirmation box) names the dealers ticked.
                clone.selectedTarget = string.Join(",", DealerCloneMappingVM.CloneDealerList.Where(d => d.DealerIsChecked).Select(d => d.Identifier.ToString().Substring(d.Identifier.ToString().Length - 4)));
                clone.ProcessDealerCloneMappingRequest();
                Assert.True(ServerSession.Eventually(() => DealerCloneMappingVM.ErrorMessage == "Mapping cloned successfully."));
                // The target dealer now holds exactly the one broker the source had.
                Assert.Equal(new[] { Broker }, session.Server.Mappings[target.Identifier].ToArray());

                dealers.SelectedDealer = target;
                Assert.True(ServerSession.Eventually(() => dealers.MappedTraderList.Any(t => t.UserMemberId == Broker)));
                dealers.SelectedMappedTrader = dealers.MappedTraderList.Single();
                // Cleared so the poll below can only match the message from this unmap.
                dealers.ReplyMessage = string.Empty;
                dealers.UnmapSelected();
                // The reply counts the one submitted unmap as successful.
                Assert.True(ServerSession.Eventually(() => dealers.ReplyMessage == "Total Submitted:1 Successful:1 Unsuccessful:0"));
                Assert.Empty(session.Server.Mappings[target.Identifier]);
            }
        }

        /// <summary>
        /// A dealer's Do-Not-Show window (the menu item every institution user has) is the T
        /// group, Z group and surveillance one, an admin's the auto recall one, by the menus the
        /// logon sets; the settings a dealer saved permanently are read back by its next logon.
        /// </summary>
        [Fact]
        public void ADealersDoNotShowSettingsSavedPermanentlyAreReadBackAtLogon()
        {
            // The INI file's text is kept so the finally block can put it back after the settings
            // saved below.
            string file = MainWindowVM.OrderSettingsINIPath.ToString();
            string before = File.ReadAllText(file);
            using (var terminal = new InstitutionTerminal())
            {
                terminal.Restore.Static(typeof(DoNotShowSettingVM), "_getinstance");
                terminal.Restore.Static(typeof(MainWindowVM), "DoNotShowSettingVisibility");
                terminal.Restore.Static(typeof(MainWindowVM), "OpenChatWindowvisiblity");
                // As at the program's start: the window and its view model not made yet.
                DoNotShowSettingVM._getinstance = null;
                try
                {
                    terminal.LogOn(InstitutionTerminal.Admin);
                    // An admin's window offers auto recall, and the chat menu is hidden for the
                    // admin.
                    Assert.Equal("Visible", new DoNotShowSettingVM().AutoRecallVisiblity);
                    Assert.Equal("Collapsed", MainWindowVM.GetInstance.OpenChatWindowVisibilityBinding);

                    terminal.LogOn();
                    // The dealer's logon shows the chat menu.
                    Assert.Equal("Visible", MainWindowVM.GetInstance.OpenChatWindowVisibilityBinding);
                    var settings = new DoNotShowSettingVM();
                    Assert.Equal("Visible", settings.MessagePopUpVisiblity);
                    // Permanent scope with T group and surveillance ticked and Z group cleared.
                    settings.IsPermanentChecked = true;
                    settings.ChkTgroup = true;
                    settings.ChkZgroup = false;
                    settings.ChkSurvgroup = true;
                    settings.SaveBtn.Execute(null);
                    Assert.Equal("Permanent Settings Saved Successfully", settings.ReplyMessage);
                    // Saving writes the settings but leaves the running instance's flags alone;
                    // the flags change only at the next logon.
                    Assert.False(DoNotShowSettingVM.GetInstance.DNS_TgroupFlag);

                    terminal.LogOn();
                    Assert.True(DoNotShowSettingVM.GetInstance.DNS_TgroupFlag);
                    Assert.False(DoNotShowSettingVM.GetInstance.DNS_ZgroupFlag);
                    Assert.True(DoNotShowSettingVM.GetInstance.DNS_SurvMsrFlag);

                    // Neither scope chosen: nothing is kept.
                    var none = new DoNotShowSettingVM();
                    // Neither scope is chosen, so the save is refused with a message.
                    none.SaveBtn.Execute(null);
                    Assert.Equal("Please select any settings", none.ReplyMessage);
                }
                finally
                {
                    File.WriteAllText(file, before);
                    // The parser is rebuilt so later reads see the restored file, not a parser
                    // made before the restore.
                    MainWindowVM.parserOS = new IniParser(file);
                }
            }
        }

        [Fact]
        public void TheAdminConvertsItsOwnTransactionLogFromTheWindow()
        {
            using (var terminal = new InstitutionTerminal())
            {
                terminal.LogOn(InstitutionTerminal.Admin);
                string folder = Path.Combine(Path.GetTempPath(), "INSTLog-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                // The log is named with the admin's own institution id, which the window's
                // conversion expects.
                string log = Path.Combine(folder, "INST_" + Institution + "_000_20261213.log");
                File.WriteAllLines(log, new[] { "{\"SplitInstructionID\":7,\"ScripID\":\"RELIANCE\"}" });
                var window = new ViewTransactionVM { InstBtnFlag = true, fileName = log, IsCSVFileFormat = true };
                // The text box holds the log's name in lower case, without its extension.
                window.BrowseTextbox = Path.GetFileNameWithoutExtension(log).ToLower();

                window.BtnConvertFile.Execute(null);

                // The JSON line becomes a header of its property names and a row of its values,
                // written beside the log under the .csv extension.
                Assert.Equal(new[] { "SplitInstructionID,ScripID", "7,RELIANCE" }, File.ReadAllLines(Path.ChangeExtension(log, ".csv")));
            }
        }
    }
}
