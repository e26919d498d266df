using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Institution;
using CommonFrontEnd.TWSBroadcast;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Alerts;
using CommonFrontEnd.ViewModel.DigitalClock;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.PersonalDownload;
using CommonFrontEnd.ViewModel.Settings;
using BroadcastMaster;
using Xunit;
using AlertCatcherData = BroadcastReceiver.AlertCatcherData;
using BestFive = BroadcastReceiver.BestFive;
using BroadcastMessage = BroadcastReceiver.BroadcastMessage;
using ScripDetails = BroadcastReceiver.ScripDetails;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// An institution terminal's logon from the login screen (LoginScreenVM ->
    /// INSTAuthenticationProcessor.ProcessLogonRequest -> stand-in -> ProcessResponse). Here
    /// ProcessResponse stops where it makes a window (a Window needs user32): the
    /// self-registration form of a dealer not registered, or else the personal download's, after
    /// the clock, the rights, the menus, the Do-Not-Show settings, the title, the INST timers and
    /// the dealer's state; the download's thread and the broadcast that follow on Windows are not
    /// reached. Each test puts back what the logon changes: the login details, the screen, the
    /// clock, the rights, the INST timers, the message window, the INI files and their parsers.
    /// </summary>
    [Collection("Servers")]
    public class INSTLogonScreenTests
    {
        /// <summary>
        /// A dealer of an institution (members 20000 and 20001 are BOW terminals' first logon).
        /// </summary>
        private const string Dealer = "30000,301,Deal@123,InstDealer";

        internal sealed class Restore : IDisposable
        {
            private readonly List<Action> _undo = new List<Action>();

            /// <summary>
            /// Every field of the object (but those named), put back on Dispose.
            /// </summary>
            public void Fields(object target, params string[] but)
            {
                for (Type type = target.GetType(); type != null; type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !but.Contains(f.Name)))
                    {
                        object value = field.GetValue(target);
                        _undo.Add(() => field.SetValue(target, value));
                    }
            }

            /// <summary>
            /// A static field of the type, put back on Dispose.
            /// </summary>
            public void Static(Type type, string name)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                object value = field.GetValue(null);
                _undo.Add(() => field.SetValue(null, value));
            }

            /// <summary>
            /// The file as it is now (or its absence), put back on Dispose.
            /// </summary>
            public void File(string path)
            {
                byte[] content = System.IO.File.Exists(path) ? System.IO.File.ReadAllBytes(path) : null;
                _undo.Add(() =>
                {
                    if (content != null)
                        System.IO.File.WriteAllBytes(path, content);
                    else
                        System.IO.File.Delete(path);
                });
            }

            public void Do(Action undo)
            {
                _undo.Add(undo);
            }

            public void Dispose()
            {
                for (int i = _undo.Count - 1; i >= 0; i--)
                    _undo[i]();
            }
        }

        /// <summary>
        /// Keeps what an institution logon changes, and gives the logon its own copies of the
        /// settings parsers of Tws.ini and INST.ini (the program's stay as they were).
        /// </summary>
        internal static Restore KeepState()
        {
            var restore = new Restore();
            // The message tags go on rising, as in the program's run: an order sent under a tag
            // stays parked there until its reply, which may still be on its way.
            restore.Fields(UtilityLoginDetails.GETInstance, "<MaxMessageTag>k__BackingField");
            restore.Fields(LoginScreenVM.GETInstanceLogin);
            restore.Fields(CustomDigitalWindowVM.GetInstance);
            restore.Static(typeof(LoginScreenVM), "<UserAssignedRights>k__BackingField");
            restore.Static(typeof(InstitutionAccessRightsViewModel), "_userRights");
            List<InstitutionAccessRightsModel> rights = InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory.ToList();
            List<bool> ticked = rights.Select(r => r.LstInstRightIsChecked).ToList();
            restore.Do(() =>
            {
                InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory.Clear();
                for (int i = 0; i < rights.Count; i++)
                {
                    rights[i].LstInstRightIsChecked = ticked[i];
                    InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory.Add(rights[i]);
                }
            });
            List<CommonMessagingWindowModel> messages = CommonMessagingWindowVM.Messages.ToList();
            restore.Do(() =>
            {
                CommonMessagingWindowVM.Messages.Clear();
                messages.ForEach(CommonMessagingWindowVM.Messages.Add);
            });
            restore.Static(typeof(MainWindowVM), "instsequencenumber");
            restore.Static(typeof(MainWindowVM), "RetailOrderEntryFlag");
            foreach (string name in new[] { "g_AutoExecStart", "g_IsPartial", "g_AutoTriggerTime", "g_AutoInterval", "g_AutoTriggermin", "g_Endmin", "g_AutoFileLastCreateTime" })
                restore.Static(typeof(MemoryManager), name);
            restore.Static(typeof(INSTAuthenticationProcessor), "iNSTFilesettingsModel");
            restore.Static(typeof(INSTAuthenticationProcessor), "InstPersonalDLoad");
            restore.Static(typeof(INSTAuthenticationProcessor), "IsInstAuthResponse");
            restore.File(MainWindowVM.TwsINIPath.ToString());
            restore.File(MainWindowVM.INSTINIPath.ToString());
            restore.Static(typeof(MainWindowVM), "parser");
            restore.Static(typeof(MainWindowVM), "parserINST");
            MainWindowVM.parser = new IniParser(MainWindowVM.TwsINIPath.ToString());
            MainWindowVM.parserINST = new IniParser(MainWindowVM.INSTINIPath.ToString());
            return restore;
        }

        /// <summary>
        /// Logs the dealer on from the screen of an institution terminal and waits until the reply
        /// is handled.
        /// </summary>
        internal static EAuthenticationINSTResponse LogOnFromTheScreen(ServerSession session, int memberId = 30000, int traderId = 301, string password = "Deal@123")
        {
            session.Connect(ServerKind.INST, memberId, traderId);
            UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
            login.IsLoggedIN = false;
            login.IsINSTLoggedIN = false;
            login.IsInstServerConnected = false;
            // No role: the program takes it from the ids (another test's may be left).
            login.Role = null;
            LoginScreenVM screen = LoginScreenVM.GETInstanceLogin;
            screen.UserType = (int)BowLoginModel.UserType.INST;
            screen.IsLocked = false;
            screen.MemberID = memberId.ToString();
            screen.TraderID = traderId.ToString();
            INSTAuthenticationProcessor.InstPersonalDLoad = false;
            INSTAuthenticationProcessor.IsInstAuthResponse = false;

            screen.LogOn(password);

            EAuthenticationINSTResponse reply = session.Next<EAuthenticationINSTResponse>(4010);
            Assert.True(ServerSession.Eventually(() => login.IsInstServerConnected));
            // The last steps before its window: the self-registration's or the download's.
            Assert.True(ServerSession.Eventually(() => INSTAuthenticationProcessor.IsInstAuthResponse || INSTAuthenticationProcessor.InstPersonalDLoad));
            return reply;
        }

        [Fact]
        public void AnInstitutionTerminalLogsOnFromTheScreenWithItsRightsAndTheLogonSaved()
        {
            using (KeepState())
            using (var session = new ServerSession(Dealer))
            {
                LoginScreenVM.UserAssignedRights = -1;
                InstitutionAccessRightsViewModel.UserRights = -1;

                EAuthenticationINSTResponse reply = LogOnFromTheScreen(session);

                Assert.Equal(0, reply.ReplyCode);
                Assert.True(session.Server.Sessions(TradingServer.ServerKind.INST).Single().LoggedOn);
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                Assert.True(login.IsINSTLoggedIN);
                Assert.True(login.IsLoggedIN);
                Assert.False(login.IsInstLoginRequestSent);
                Assert.Equal(30000, login.InstId);
                Assert.Equal(301, login.DealerId);
                Assert.Equal(reply.Rights, LoginScreenVM.UserAssignedRights);
                Assert.Equal(reply.Rights, InstitutionAccessRightsViewModel.UserRights);
                Assert.Equal("1", new IniParser(MainWindowVM.TwsINIPath.ToString()).GetSetting("Login Settings", "BYPASSLOGIN"));
            }
        }

        /// <summary>
        /// The logoff's reply runs the close's steps, which write the alert history still queued,
        /// before it ends the process. An alert of the feed's trade is queued in the catcher's
        /// history; the reply stops where it looks up the login screen (Application.Current is null
        /// here), before it ends the process.
        /// </summary>
        [Fact]
        public void ClosingAnInstitutionTerminalLogsOffTheInstitutionAndWritesTheQueuedAlerts()
        {
            using (Restore restore = KeepState())
            using (var session = new ServerSession(Dealer))
            {
                foreach (string name in new[] { "AlertHistoryWriter", "AlertHistoryQueue", "AlertHistoryTimer", "AlertHistoryTimerStart", "ValidAlertFlag" })
                    restore.Static(typeof(AlertCatcherVM), name);
                string history = Path.GetFullPath("LogFiles/Tws/ALERTSLOG.CSV");
                Directory.CreateDirectory(Path.GetDirectoryName(history));
                restore.File(history);
                File.Delete(history);
                ScripDetails kept;
                BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(500325, out kept);
                restore.Do(() => { if (kept != null) BroadcastMasterMemory.objScripDetailsConDict[500325] = kept; else BroadcastMasterMemory.objScripDetailsConDict.TryRemove(500325, out _); });
                // The scrip masters, as the program's start reads them.
                MasterSharedMemory.ReadMarketMasters();
                LogOnFromTheScreen(session);
                TradingServer.Session server = session.Server.Sessions(TradingServer.ServerKind.INST).Single();
                // The catcher's rows and history, made by its view model as at the feed's start;
                // it stops where it sets the fonts of its window's grids.
                Assert.Throws<NullReferenceException>(() => new AlertCatcherVM());
                BroadcastProcessor.Process(BroadcastMessage.WriteMarketPicture(new ScripDetails { ScripCode_l = 500325, PrevClosePrice_l = 248000, LastTradeRate_l = 251050, LastTradeQty_l = 1000, NoOfTrades_l = 1, Det = new BestFive[0] }).Skip(4).ToArray());
                // Queued, the alert goes on to show the catcher's window, which fails here.
                Record.Exception(() => AlertCatcherVM.DisplayAlerts(new AlertCatcherData { AlertType = "Quantity", ScripCode = 500325, Group = "A", Quantity = 1000, LTP = 251050, BuySellInd = "S" }));

                // What the main window's closing runs (MainWindow.OnClosing).
                MainWindowVM.GenerateCloseRequest();

                Assert.True(ServerSession.Eventually(() => { lock (server.Received) return server.Received.Contains(4013); }));
                Assert.True(ServerSession.Eventually(() => !AlertCatcherVM.AlertHistoryTimerStart));
                Assert.Contains(File.ReadAllLines(history), l => l.Contains(",RELIANCE,Quantity,2510.50,"));
            }
        }

        [Fact]
        public void RightsSubmittedOnTheRightsScreenComeWithTheNextLogon()
        {
            using (Restore restore = KeepState())
            using (var session = new ServerSession(Dealer))
            {
                restore.Static(typeof(InstitutionAccessRightsViewModel), "_getinstance");
                foreach (var list in new[] { InstitutionAccessRightsViewModel.lstDisplayInstRights, InstitutionAccessRightsViewModel.lstCopyTempDisplayInstRights })
                {
                    List<InstitutionAccessRightsModel> shown = list.ToList();
                    restore.Do(() => { list.Clear(); shown.ForEach(list.Add); });
                }
                MainWindowVM.GetInstance.InstitutionMenuVisibility = "Collapsed";
                Assert.Equal(0, LogOnFromTheScreen(session).Rights);
                // The dealer has User Management, where the rights window is.
                Assert.Equal("Visible", MainWindowVM.GetInstance.InstitutionMenuVisibility);
                // The rights window, opened the first time, lists the logon's rights; the user ticks the first.
                InstitutionAccessRightsViewModel._getinstance = null;
                InstitutionAccessRightsViewModel rightsScreen = InstitutionAccessRightsViewModel.GetInstance;
                InstitutionAccessRightsViewModel.lstCopyTempDisplayInstRights[0].LstInstRightIsChecked = true;

                rightsScreen.SubmitButton.Execute(null);
                Assert.Equal(0, session.Next<InstAdminUserRightsResponse>(4028).ReplyCode);
                EAuthenticationINSTResponse reply = LogOnFromTheScreen(session);

                Assert.Equal(1, reply.Rights);
                Assert.Equal(1, LoginScreenVM.UserAssignedRights);
                Assert.True(InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory[0].LstInstRightIsChecked);
            }
        }

        /// <summary>
        /// The user download of an institution with many users is longer than one frame of 004: it
        /// comes in parts on the same link, all users kept.
        /// </summary>
        [Fact]
        public void ALongUserDownloadComesWholeAndKeepsTheLink()
        {
            using (Restore restore = KeepState())
            using (var session = new ServerSession(Dealer))
            {
                Dictionary<int, DealerTraderModel> dealers = MainWindowVM.GetInstance.DealerMemory;
                List<KeyValuePair<int, DealerTraderModel>> kept = dealers.ToList();
                restore.Do(() => { dealers.Clear(); kept.ForEach(d => dealers[d.Key] = d.Value); });
                for (int dealer = 310; dealer < 325; dealer++)
                    session.Server.Registrations[Tuple.Create(30000, dealer)] = new EInstDealerRegistrationRequest { MemberID = 30000, DealerID = dealer, UserStatus = 1, InstName = "Institution of the long download", DealerName = "Dealer " + dealer + " of the institution", ShortName = "D" + dealer, Branch = "Head office branch", EmailID = "dealer" + dealer + "@institution.example", PriMobileNo = "9800000" + dealer, SecondaryMobNo = "9700000" + dealer, ConnIP1 = "127.0.0.1", ConnIP2 = "127.0.0.1", InternalID = "INT" + dealer, UserRights = "0" };
                LogOnFromTheScreen(session);

                // What the logon's download thread runs (ProcessResponse stops before it here).
                PersonalDownloadVM.QueryINSTPersonalDownload();

                Assert.True(ServerSession.Eventually(() => Enumerable.Range(310, 15).All(d => dealers.ContainsKey(30000 * 10000 + d))));
                Assert.NotNull(BaseController.GetConnection(ServerKind.INST));
            }
        }

        /// <summary>
        /// The execution report's hours, saved in File Settings, start its timer at the logon from
        /// the server's time, and the clock drives it. Save's reply writes the hours to INST.ini
        /// [INST File Time] from the window's time pickers, which can't be made here: they are
        /// written there as it writes them; its output folder comes with the logon's download
        /// from the server, which keeps what Save sent. The clock's timer (a DispatcherTimer)
        /// can't run here either: the test sets the time its tick shows in the report's minute.
        /// </summary>
        [Fact]
        public void TheInstitutionServersTimeSetsTheClockAndDrivesTheAutoExecutionReportTimer()
        {
            using (var terminal = new InstitutionTerminal())
            {
                // The workspace and the file settings that write the report are made bare, as
                // their constructors would set the instruction windows' state and look up windows.
                terminal.Restore.Static(typeof(INSTFileSettingsVM), "_getinstance");
                InstitutionParentSplitInstructionViewModel._getinstance = InstitutionTerminal.WithoutWindow<InstitutionParentSplitInstructionViewModel>();
                INSTFileSettingsVM._getinstance = InstitutionTerminal.WithoutWindow<INSTFileSettingsVM>();
                string reports = Path.Combine(Path.GetTempPath(), "ExecReports-" + Guid.NewGuid().ToString("N"));
                terminal.Session.Server.InstitutionFileSettings[InstitutionTerminal.Institution] = new EInstitutionSettingsRequest { InputFilePath = "", OutputFilePath = reports, SFTPAddress = "", SFTPPort = "", SFTPUserName = "", SFTPPassword = "", SFTPInputFilePath = "", SFTPOutputFilePath = "" };
                MainWindowVM.parserINST.AddSetting("INST File Time", "AutoExecStartTime", "00:00:00");
                MainWindowVM.parserINST.AddSetting("INST File Time", "AutoExecEndTime", "23:45:00");
                MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                // The clock's ticks keep the server's time from the offset it takes from here.
                DateTime synced = DateTime.MinValue;
                Action<DateTime> clock = time => synced = time;
                MemoryManager.UpdateDigitalClock += clock;
                try
                {
                    EAuthenticationINSTResponse reply = terminal.LogOn();

                    DateTime serverTime = DateTime.ParseExact(reply.ExchangeTimestamp.Substring(0, 19), "yyyy-MM-dd HH:mm:ss", null);
                    Assert.Equal(serverTime, UtilityLoginDetails.GETInstance.TodaysDateTime);
                    Assert.Equal(serverTime, CustomDigitalWindowVM.GetInstance.CustomTodaysTime);
                    Assert.Equal(serverTime, synced);
                    // The report is due every quarter of an hour from the next one on, until 23:45,
                    // past which the day has none left.
                    if (serverTime.TimeOfDay >= new TimeSpan(23, 45, 0))
                    {
                        Assert.False(MemoryManager.g_AutoExecStart);
                        return;
                    }
                    TimeSpan due = TimeSpan.FromMinutes((serverTime.Hour * 60 + serverTime.Minute) / 15 * 15 + 15);
                    Assert.True(MemoryManager.g_AutoExecStart);
                    Assert.Equal(due, MemoryManager.g_AutoTriggerTime);

                    // The clock's tick in that minute writes the report of the day so far. On the
                    // hour and the half hour it also writes the allocation report, which reads
                    // INST.ini through kernel32, not had here: the logon's allocation timer is
                    // turned off.
                    UtilityLoginDetails.GETInstance.CustomInstTimer = false;
                    DateTime tick = serverTime.Date + due + TimeSpan.FromSeconds(1);
                    CustomDigitalWindowVM.GetInstance.CustomTodaysTime = tick;

                    Assert.Single(Directory.GetFiles(reports, "50000_301_AutoExecReport_Incr_*.csv", SearchOption.AllDirectories));
                    Assert.Equal(due + TimeSpan.FromMinutes(15), MemoryManager.g_AutoTriggerTime);
                    Assert.Equal(tick.ToString(), new IniParser(MainWindowVM.INSTINIPath.ToString()).GetSetting("INST File Time", "AutoExecRprtLastGenTime"));
                }
                finally
                {
                    MemoryManager.UpdateDigitalClock -= clock;
                    if (Directory.Exists(reports))
                        Directory.Delete(reports, true);
                }
            }
        }
    }
}
