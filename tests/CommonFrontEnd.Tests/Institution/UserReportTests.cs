using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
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
    /// The institution's users and reports from their view models (or processors, where the view
    /// model needs its window) through the stand-in institution server and back.
    /// </summary>
    [Collection("Servers")]
    public class UserReportTests : IDisposable
    {
        private const int Institution = 20000, Broker = 1001;
        private readonly bool _instTerminal = UtilityLoginDetails.GETInstance.IsInstTerminal;
        private readonly int _instId = UtilityLoginDetails.GETInstance.InstId, _dealerId = UtilityLoginDetails.GETInstance.DealerId;
        private readonly string _role = UtilityLoginDetails.GETInstance.Role;

        public UserReportTests()
        {
            UtilityLoginDetails.GETInstance.IsInstTerminal = true;
            UtilityLoginDetails.GETInstance.InstId = Institution;
            UtilityLoginDetails.GETInstance.DealerId = 0;
            UtilityLoginDetails.GETInstance.Role = "InstAdmin";
        }

        public void Dispose()
        {
            UtilityLoginDetails.GETInstance.IsInstTerminal = _instTerminal;
            UtilityLoginDetails.GETInstance.InstId = _instId;
            UtilityLoginDetails.GETInstance.DealerId = _dealerId;
            UtilityLoginDetails.GETInstance.Role = _role;
        }

        private static ServerSession AdminSession()
        {
            var session = new ServerSession("20000,0,Admin@123,InstAdmin");
            session.Connect(ServerKind.INST, Institution, 0);
            return session;
        }

        /// <summary>A view model whose constructor looks for its window (Application.Current).</summary>
        private static T WithoutWindow<T>()
        {
            return (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        }

        [Fact]
        public void ADealerRegisteredThroughTheFormIsListed()
        {
            using (var session = AdminSession())
            {
                UtilityLoginDetails.GETInstance.IsSelfRegistered = true;
                MainWindowVM.GetInstance.DealerMemory.Remove(Institution * 10000 + 41);
                var form = AddEditDealerTraderRegistrationViewModel.GetInstance;
                form.IsDealerInfoSubmited = true;
                form.UserDealerID = "41";
                form.DealerName = "Meera Iyer";
                form.ShortName = "MI";
                form.SelectedStatus = "Active";
                Assert.True(form.Submit());
                Assert.Equal(0, session.Next<EInstDealerRegistrationResponse>(4014).ReplyCode);
                Assert.Equal("Meera Iyer", session.Server.Registrations[Tuple.Create(Institution, 41)].DealerName);

                // The users' download lists it (the reply's own handler names the window's types,
                // which don't load here).
                INSTAuthenticationProcessor.ProcessPersonalDownloadRequest(new EINSTPersonalDownloadRequest());
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.DealerMemory.ContainsKey(Institution * 10000 + 41)));
                DealerTraderViewModel.GetInstance.GetDealerListForSelectedDealer(0);
                Assert.Contains(DealerTraderViewModel.GetInstance.DealerList, d => d.DealerName == "Meera Iyer");
                Assert.Contains(new AllDealersViewModel().AvailableDealerList, d => d.DealerName == "Meera Iyer");

                // A form without a name is not sent.
                form.IsDealerInfoSubmited = true;
                form.UserDealerID = "42";
                form.DealerName = " ";
                Assert.False(form.Submit());
                Assert.False(session.Server.Registrations.ContainsKey(Tuple.Create(Institution, 42)));
            }
        }

        [Fact]
        public void ABrokerIsEmpanelledAndARowWithoutBrokerRefused()
        {
            using (var session = AdminSession())
            {
                long key = Convert.ToInt64(Institution.ToString() + Broker);
                var broker = new BrokerEmpanelmentModel { BrokerId = Broker, BrokerName = "Alpha Broking", BrokerEmpanelShortName = "ALPHA", Exchange = "ZALVITRO", AUDFlag = "A", EmpaneledBrokerStatus = 1, EmpaneledBrokerType = 1, ValueLimit = 50 };
                MainWindowVM.GetInstance.BrokerEmpanelmentMemory[key] = broker;
                BrokerEmpanelmentVM._getinstance = WithoutWindow<BrokerEmpanelmentVM>();
                BrokerEmpanelmentVM.BrokerEmpList = new System.Collections.Generic.List<BrokerEmpanelmentModel> { broker };
                BrokerEmpanelmentVM.GetInstance.ProcessBrokerEmpanelmentRequest();

                Assert.Equal(0, session.Next<EInstituteBrokerEmpanelmentResponse>(4025).ReplyCode);
                Assert.Equal("ALPHA", session.Server.Empanelled[Institution][Broker].BrokerEmpanelShortName);
                Assert.Equal(1, BrokerEmpanelmentVM.GetInstance.totalSubmittedRequest);

                // A file row whose SEBI number names no broker goes with broker ID 0 and is refused.
                BrokerEmpanelmentVM.BrokerEmpList = new System.Collections.Generic.List<BrokerEmpanelmentModel> { new BrokerEmpanelmentModel { BrokerId = 0, BrokerEmpanelShortName = "OMEGA", Exchange = "ZALVITRO", AUDFlag = "A" } };
                BrokerEmpanelmentVM.GetInstance.counter = 0;
                BrokerEmpanelmentVM.GetInstance.ProcessBrokerEmpanelmentRequest();
                Assert.NotEqual(0, session.Next<EInstituteBrokerEmpanelmentResponse>(4025).ReplyCode);
                Assert.Single(session.Server.Empanelled[Institution]);
            }
        }

        [Fact]
        public void BrokerLimitsAreSavedFetchedAndShownInTheLimitsReport()
        {
            using (var session = AdminSession())
            {
                long key = Convert.ToInt64(Institution.ToString() + Broker);
                MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Clear();
                MainWindowVM.GetInstance.BrokerEmpanelmentMemory[key] = new BrokerEmpanelmentModel { BrokerId = Broker, BrokerName = "Alpha Broking", AUDFlag = "", EmpaneledBrokerType = 1, UtilizedLimit = 250000000 };
                var limits = LimitManagementVM.GetInstance;

                limits.DefaultInstBroker = "1001";
                limits.DailyInstBroker = limits.DefaultNonInstBroker = limits.DailyNonInstBroker = "10";
                limits.SaveLimitsBtn.Execute(null);
                Assert.Equal("Limits should be less than equal to 1000 Cr.", limits.ReplyBox);

                limits.DefaultInstBroker = "100";
                limits.DailyInstBroker = "40";
                limits.DefaultNonInstBroker = "20";
                limits.DailyNonInstBroker = "8";
                limits.SaveLimitsBtn.Execute(null);
                // The processor's handler names the dealer window's grid, which doesn't load here:
                // the reply goes to the screen's handler as the processor hands it on.
                limits.ProcessLimitManagementResponse(session.Next<EInstituteBrokerLimitsResponse>(4026));
                Assert.Equal("Limits saved successfully.", limits.ReplyBox);
                Assert.Equal(40, session.Server.Limits[Institution].DailyInstBroker);

                limits.DefaultInstBroker = limits.DailyInstBroker = limits.DefaultNonInstBroker = limits.DailyNonInstBroker = null;
                limits.InstituteRequestBrokerLimits();
                limits.ProcessLimitManagementResponse(session.Next<EInstituteBrokerLimitsResponse>(4026));
                Assert.Equal("8", limits.DailyNonInstBroker);
                Assert.Equal("100", limits.DefaultInstBroker);
                MainWindowVM.GetInstance.BrokerEmpanelmentMemory[key].ValueLimit = session.Server.Limits[Institution].DailyInstBroker;

                // The report: the daily limit of 40 less what the broker used.
                WithoutWindow<BrokerLimitsVM>().BrokerLimitsDataCollection();
                BrokerEmpanelmentModel row = BrokerLimitsVM.BrokerLimitsDataCollectionWindow.Single();
                Assert.Equal(0.25, row.UtilizedLimitDetails);
                Assert.Equal(39.75, row.BalancedLimitDetails);
            }
        }

        [Fact]
        public void AccessRightsChangedAreKeptAndReadBack()
        {
            using (var session = AdminSession())
            {
                MemoryManager.RightsInitializeToscreens(0);
                var rights = new InstitutionAccessRightsViewModel();
                InstitutionAccessRightsViewModel.lstDisplayInstRights[0].LstInstRightIsChecked = true;
                rights.SubmitButton.Execute(null);

                Assert.True(ServerSession.Eventually(() => InstitutionAccessRightsViewModel.ErrorMessage == "Rights updated successfully."));
                Assert.Equal(1, session.Server.Rights[Tuple.Create(Institution, 0)]);
                new InstitutionAccessRightsViewModel();
                Assert.True(InstitutionAccessRightsViewModel.lstDisplayInstRights[0].LstInstRightIsChecked);
            }
        }

        [Fact]
        public void AnEODBODReplyGivesTheMISWindowItsSessionTimes()
        {
            using (var session = AdminSession())
            {
                MISReportsVM._getinstance = MISReportsVM._getinstance ?? WithoutWindow<MISReportsVM>();
                new INSTAuthenticationProcessor().ApplicationEODBODRequest(new EApplicationEODBODRequest { SourceMember = Institution, TargetMember = Institution, LocalTimeStamp = string.Empty });
                Assert.True(ServerSession.Eventually(() => MISReportsVM.GetInstance.NextTrading == DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")));
                Assert.Equal(DateTime.Today, Convert.ToDateTime(MISReportsVM.GetInstance.SessionStartTime).Date);
            }
        }

        [Fact]
        public void AParentMISReportIsWrittenFromTheInstructionsHeld()
        {
            using (var session = AdminSession())
            {
                var parent = new EInstituteParentInstructionRequest
                {
                    AUDFlag = "A", NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = 1000, PendingQuantity = 1000, Price = 250000, ConditionPrice = 250000,
                    PriceCondition = "CAP", Account = "SCHEME1", Remarks = "", InstMember = Institution, InstTrader = 0, BoltMember = -1, BoltTrader = -1,
                };
                Assert.Equal(BaseController.RequestSent, SenderController.GetInstance.CheckAvailableMemory(parent));
                int parentID = session.Next<EInstituteParentInstructionResponse>(4031).ParentInstructionID;

                string file = Path.Combine(Path.GetTempPath(), "MIS-" + Guid.NewGuid().ToString("N") + ".csv");
                var mis = WithoutWindow<MISReportsVM>();
                mis.ParentChecked = true;
                mis.FromDate = DateTime.Today.AddDays(-1);
                mis.ToDate = DateTime.Today;
                MISReportsVM.Sp = ",";
                mis.SaveDownloadedReport(file, false);

                Assert.True(ServerSession.Eventually(() => (mis.ReplyTextMsg ?? "").Contains("Records written : 1")));
                string[] lines = File.ReadAllLines(file);
                Assert.StartsWith("SplitInstructionID,ParentInstructionID,ScripCode", lines[0]);
                Assert.StartsWith("0," + parentID + ",500325,0,1000,2500.00", lines[1]);
            }
        }

        [Fact]
        public void ACustomReportIsSavedOnceFromTheReportsMaster()
        {
            DatabaseFileDetails.CreateDatabases();
            using (var session = AdminSession())
            {
                MasterSharedMemory.CustomReportList.Clear();
                var editor = ReportColumnEditorVM.GetInstance;
                Assert.Contains("Split Instructions", editor.WindowNameISource);
                ReportColumnEditorVM.SelectedWindow = "Split Instructions";
                var columns = ReportColumnEditorVM.lstDisplayColumns.Where(c => c.Identifier == "S01" || c.Identifier == "S07").ToList();
                Assert.Equal(2, columns.Count);
                ReportColumnEditorVM.MappedColumnList = new System.Collections.ObjectModel.ObservableCollection<CustomReportWindow.MappedReportWindow>();
                foreach (var column in columns)
                    ReportColumnEditorVM.MappedColumnList.Add(new CustomReportWindow.MappedReportWindow { MappedColumn = column.ColumnName, Binding = column.Binding, ScreenFlag = column.ScreenFlag, Identifier = column.Identifier });
                ReportColumnEditorVM.ReportName = "Splits traded";
                editor.SaveReportCommand.Execute(null);

                Assert.True(ServerSession.Eventually(() => MasterSharedMemory.CustomReportList.Any(r => r.ReportName == "Splits traded")));
                Assert.Equal("S01|S07", session.Server.CustomReports[Tuple.Create(Institution, "Splits traded")].Fields);

                ReportColumnEditorVM.ReportName = "Splits traded";
                editor.SaveReportCommand.Execute(null);
                Assert.Equal("Report Name already Exists", ReportColumnEditorVM.ReplyMessageReport);

                // Generating it maps the saved fields back to the master's columns (the grid's).
                UserCustomReportsVM.MappedReportsLists.Clear();
                UserCustomReportsVM.GetInstanceUserReport.GenarateReports("Splits traded");
                Assert.Equal(new[] { "SplitInstructionID", "TradedQuantity" }, UserCustomReportsVM.MappedReportsLists.Select(c => c.Binding).ToArray());
                Assert.All(UserCustomReportsVM.MappedReportsLists, c => Assert.Equal("2", c.ScreenFlag));
            }
        }

        [Fact]
        public void InstitutionFileSettingsAreKeptByTheServer()
        {
            using (var session = AdminSession())
            {
                var settings = new EInstitutionSettingsRequest { InputFilePath = "C:\\In", OutputFilePath = "C:\\Out", AutoRecallTimer = 15, SFTPAddress = "", SFTPPort = "", SFTPUserName = "", SFTPPassword = "", SFTPInputFilePath = "", SFTPOutputFilePath = "" };
                new INSTAuthenticationProcessor().ProcessInstitutionSettingsRequest(settings);
                Assert.Equal(0, session.Next<EInstitutionSettingsResponse>(4029).ReplyCode);
                Assert.Equal("C:\\Out", session.Server.InstitutionFileSettings[Institution].OutputFilePath);

                settings.IsSFTP = 1;
                new INSTAuthenticationProcessor().ProcessInstitutionSettingsRequest(settings);
                Assert.NotEqual(0, session.Next<EInstitutionSettingsResponse>(4029).ReplyCode);
            }
        }

        [Fact]
        public void NewsSentByOneUserReachesTheOthers()
        {
            using (var session = AdminSession())
            {
                MainWindowVM.GetInstance.DealerMemory[Institution * 10000] = new DealerTraderModel { Identifier = Institution * 10000, UserMemberId = Institution, ShortName = "ADM" };
                // The other user: a dealer on a connection of its own.
                var dealer = new TcpSocket.TcpSocketConnClientClass();
                dealer.SetConnectionParameter("127.0.0.1", session.INSTPort.ToString());
                Assert.True(dealer.StartConnection());
                try
                {
                    dealer.SendConnection(Institution, 201, 0);
                    Assert.True(ServerSession.Eventually(() => session.Server.Sessions(TradingServer.ServerKind.INST).Count(s => s.TraderId == 201) == 1));

                    NewsWindowVM.GetInstance.SendMsgText = "Block window opens at 14:00";
                    NewsWindowVM.GetInstance.BCastNewsRequest();

                    Assert.True(ServerSession.Eventually(() => NewsWindowVM.GetInstance.ReplyMsg == "News sent."));
                    Assert.Contains(NewsWindowVM.InstNewsCollection, n => n.NewsTxt == "ADM - Block window opens at 14:00");
                    EBCastINSTNewsRequestUMS received = session.Next<EBCastINSTNewsRequestUMS>(4048);
                    Assert.Equal("Block window opens at 14:00", received.BCastNews);
                    Assert.Equal(Institution, received.SourceMember);
                }
                finally
                {
                    dealer.TcpSockDisconnect();
                }
            }
        }

        [Fact]
        public void TheSummaryAndParentSplitReportsShowASplitTheBrokerAccepted()
        {
            const int Dealer = 201;
            UtilityLoginDetails.GETInstance.DealerId = Dealer;
            MainWindowVM.GetInstance.DealerMemory[Institution * 10000 + Dealer] = new DealerTraderModel { Identifier = Institution * 10000 + Dealer, UserMemberId = Institution, DealerTraderId = Dealer, DealerName = "Asha Rao", ShortName = "AR" };
            // The stand-in numbers its instructions from 1: what the memories hold under those
            // numbers came from earlier stand-ins.
            MainWindowVM.GetInstance.ParentInstructionMemory.Clear();
            MainWindowVM.GetInstance.SplitInstructionMemory.Clear();
            MainWindowVM.GetInstance.ParentIDSplitIDpairMemory.Clear();
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.INST, Institution, Dealer);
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
                int splitID = session.Next<EInstituteSplitInstructionResponse>(4032).SplitInstructionID;

                // The broker accepts on a connection of its own; its answer comes to the institution.
                var broker = new TcpSocket.TcpSocketConnClientClass();
                broker.SetConnectionParameter("127.0.0.1", session.INSTPort.ToString());
                Assert.True(broker.StartConnection());
                try
                {
                    broker.SendConnection(Broker, 1, 0);
                    Assert.True(ServerSession.Eventually(() => session.Server.Sessions(TradingServer.ServerKind.INST).Any(s => s.MemberId == Broker)));
                    var accept = new ETraderSplitInstructionRequest { NoOfRecords = 1, SplitInstructionID = splitID, ParentInstructionID = parentID, InstructionStatus = "Accepted", AUDFlag = "A" };
                    broker.SendMessage(CommonFrontEnd.ETILib.ETIMessage.Encode(4034, 9001, accept, false));
                    // The institution's memory takes the answer (ProcessSplitInstructionDetailsUMS,
                    // on the receive loop).
                    SplitInstructionDetailsUMSGrp answer;
                    do
                        answer = (SplitInstructionDetailsUMSGrp)session.Next<SplitInstructionDetailsUMS>(4033).lstSplitInstructionDetailsUMSGrp.Single();
                    while (answer.InstructionStatus != "Accepted");
                    MainInstructionModel accepted = null;
                    Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(splitID, out accepted) && accepted.InstructionStatus == InstructionStatus.Accepted
                        && MainWindowVM.GetInstance.ParentIDSplitIDpairMemory.TryGetValue(parentID, out var held) && held.Contains(splitID)));
                }
                finally
                {
                    broker.TcpSockDisconnect();
                }

                var splits = WithoutWindow<ParentSplitReportVM>().SplitInfo(parentID);
                Assert.Equal("400", splits.Single().AllocatedQty.ToString());

                var summary = new InstSummaryReportVM();
                MainInstructionModel row = summary.SummaryReportDict.Values.Single(x => x.Scheme == "SCHEME9");
                Assert.Equal(400 * 2500.0, row.Value_d);
                Assert.Equal("Asha Rao", row.DealerName);
            }
        }

        private static DealerTraderModel Dealer(int dealerID, string name)
        {
            var dealer = new DealerTraderModel { Identifier = Institution * 10000 + dealerID, UserMemberId = Institution, DealerTraderId = dealerID, DealerName = name, ShortName = name.Substring(0, 2), Role = "Dealer", UserType = 4, UserStatusDescription = "Active" };
            MainWindowVM.GetInstance.DealerMemory[dealer.Identifier] = dealer;
            return dealer;
        }

        [Fact]
        public void ABrokerMappedToADealerIsListedClonedToAnotherAndUnmapped()
        {
            using (var session = AdminSession())
            {
                DealerTraderModel source = Dealer(5, "Kiran Shah"), target = Dealer(6, "Ravi Nair");
                MainWindowVM.GetInstance.TraderMemory[Broker * 100000] = new DealerTraderModel { Identifier = Broker * 100000, UserMemberId = Broker, InstituteName = "Alpha Broking" };
                new INSTAuthenticationProcessor().ProcessInstituteDealerTraderMappingRequest(new EInstituteDealerTraderMappingRequest { MapDealerID = source.Identifier, MapSessionID = Broker, Flag = "A", Filler = "" }, false);
                Assert.True(ServerSession.Eventually(() => session.Server.Mappings.ContainsKey(source.Identifier)));

                var dealers = DealerTraderViewModel.GetInstance;
                dealers.SelectedDealer = source;
                Assert.True(ServerSession.Eventually(() => dealers.MappedTraderList.Any(t => t.UserMemberId == Broker && t.InstituteName == "Alpha Broking")));

                var clone = DealerCloneMappingVM.GetInstance;
                clone.LoadDealerList(source.Identifier);
                Assert.DoesNotContain(DealerCloneMappingVM.CloneDealerList, d => d.Identifier == source.Identifier);
                DealerCloneMappingVM.CloneDealerList.Single(d => d.Identifier == target.Identifier).DealerIsChecked = true;
                // As SubmitButtonClick (after its confirmation box) names the dealers ticked.
                clone.selectedTarget = string.Join(",", DealerCloneMappingVM.CloneDealerList.Where(d => d.DealerIsChecked).Select(d => d.Identifier.ToString().Substring(d.Identifier.ToString().Length - 4)));
                clone.ProcessDealerCloneMappingRequest();
                Assert.True(ServerSession.Eventually(() => DealerCloneMappingVM.ErrorMessage == "Mapping cloned successfully."));
                Assert.Equal(new[] { Broker }, session.Server.Mappings[target.Identifier].ToArray());

                dealers.SelectedDealer = target;
                Assert.True(ServerSession.Eventually(() => dealers.MappedTraderList.Any(t => t.UserMemberId == Broker)));
                dealers.SelectedMappedTrader = dealers.MappedTraderList.Single();
                dealers.ReplyMessage = string.Empty;
                dealers.UnmapSelected();
                Assert.True(ServerSession.Eventually(() => dealers.ReplyMessage == "Total Submitted:1 Successful:1 Unsuccessful:0"));
                Assert.Empty(session.Server.Mappings[target.Identifier]);
            }
        }

        [Fact]
        public void DoNotShowSettingsSavedPermanentlyAreReadBackAtLogon()
        {
            string file = MainWindowVM.OrderSettingsINIPath.ToString();
            string before = File.ReadAllText(file);
            try
            {
                var settings = new DoNotShowSettingVM { MessagePopUpVisiblity = "Visible", AutoRecallVisiblity = null };
                settings.IsPermanentChecked = true;
                settings.ChkTgroup = true;
                settings.ChkZgroup = false;
                settings.ChkSurvgroup = true;
                settings.SaveBtn.Execute(null);
                Assert.Equal("Permanent Settings Saved Successfully", settings.ReplyMessage);
                Assert.Equal("True", new IniParser(file).GetSetting("DoNotShowSetting", "T_Group"));

                var atLogon = new DoNotShowSettingVM();
                atLogon.Loadwhilelogin();
                Assert.True(atLogon.DNS_TgroupFlag);
                Assert.False(atLogon.DNS_ZgroupFlag);
                Assert.True(atLogon.DNS_SurvMsrFlag);

                // Neither scope chosen: nothing is kept.
                var none = new DoNotShowSettingVM { MessagePopUpVisiblity = "Visible", AutoRecallVisiblity = null };
                none.SaveBtn.Execute(null);
                Assert.Equal("Please select any settings", none.ReplyMessage);
            }
            finally
            {
                File.WriteAllText(file, before);
                MainWindowVM.parserOS = new IniParser(file);
            }
        }

        [Fact]
        public void TheAdminConvertsItsOwnTransactionLogFromTheWindow()
        {
            string folder = Path.Combine(Path.GetTempPath(), "INSTLog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string log = Path.Combine(folder, "INST_20000_000_20261213.log");
            File.WriteAllLines(log, new[] { "{\"SplitInstructionID\":7,\"ScripID\":\"RELIANCE\"}" });
            var window = new ViewTransactionVM { InstBtnFlag = true, fileName = log, IsCSVFileFormat = true };
            window.BrowseTextbox = Path.GetFileNameWithoutExtension(log).ToLower();

            window.BtnConvertFile.Execute(null);

            Assert.Equal(new[] { "SplitInstructionID,ScripID", "7,RELIANCE" }, File.ReadAllLines(Path.ChangeExtension(log, ".csv")));
        }

        [Fact]
        public void TheAllocationReportListsTheSubmittedSchemeAllocationsOfAParent()
        {
            MainWindowVM.GetInstance.ParentInstructionMemory[9301] = new ParentInstructionModel { ParentInstructionID = 9301, Quantity = "1000", TradedQuantity = 600, BuyOrSell = "B", ScripID = "RELIANCE" };
            var allocations = AllocationVM.objAllocationDict;
            AllocationVM.objAllocationDict = new System.Collections.Generic.Dictionary<string, ParentInstructionModel>
            {
                { "9301_SCHEME1", new ParentInstructionModel { ParentInstructionID = 9301, SchemeName = "SCHEME1", AbsoluteQuantity = "400", Submitted = "Y", SchemewiseSplitAssignedQuantity = 250 } },
                { "9301_SCHEME2", new ParentInstructionModel { ParentInstructionID = 9301, SchemeName = "SCHEME2", AbsoluteQuantity = "200", Submitted = "N" } },
            };
            try
            {
                var report = WithoutWindow<AllocationReportVM>();
                report.AllocationReportList = new System.Collections.ObjectModel.ObservableCollection<AllocationReportModel>();

                report.ParentID = true;

                AllocationReportModel row = report.AllocationReportList.Single();
                Assert.Equal("SCHEME1", row.SchemeName);
                Assert.Equal("400", row.AllocationQuantity);
                Assert.Equal("1000", row.ParentQuantity);
                Assert.Equal("250", row.SplitTotalAssignedQuantity);
            }
            finally
            {
                AllocationVM.objAllocationDict = allocations;
            }
        }
    }
}
