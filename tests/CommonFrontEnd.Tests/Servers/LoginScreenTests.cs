using System;
using System.IO;
using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel.PersonalDownload;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// The login screen's view model against the stand-in: its logon (through LogOn's conversion
    /// and the send path) with the right and with a wrong password, the logged-on state and the
    /// personal download the logon reply starts, lock and unlock, logoff and the logoff on
    /// closing. LogOn.ProcessResponse stops at Application.Current (null here) before its version
    /// check and clock, and hands the reply's code and text on to the screen.
    /// </summary>
    [Collection("Servers")]
    public class LoginScreenTests
    {
        /// <summary>
        /// The login screen as at the program's start, the ids typed and the user type picked; an
        /// exchange terminal logs on to the exchange, the others to the institution server. What
        /// the logon changes is put back when the session ends.
        /// </summary>
        internal static LoginScreenVM Screen(ServerSession session, string member, string trader, BowLoginModel.UserType type = BowLoginModel.UserType.ZALVITRO)
        {
            session.Keep(INSTLogonScreenTests.KeepState());
            session.Connect(type == BowLoginModel.UserType.ZALVITRO ? ServerKind.Exchange : ServerKind.INST, int.Parse(member), int.Parse(trader));
            UtilityLoginDetails.GETInstance.IsLoggedIN = false;
            UtilityLoginDetails.GETInstance.IsINSTLoggedIN = false;
            // No role: the program takes it from the ids (another test's may be left).
            UtilityLoginDetails.GETInstance.Role = null;
            LoginScreenVM screen = ServerSession.LoginScreen();
            screen.UserType = (int)type;
            screen.IsLocked = false;
            screen.ControleEnability();
            screen.ReplyMessage = "";
            screen.MemberID = member;
            screen.TraderID = trader;
            return screen;
        }

        /// <summary>
        /// Logs on from the screen and waits until the reply is handled: the screen shows the
        /// logged-on state and the personal download has asked for the day's orders, and for the
        /// group-wise limits last.
        /// </summary>
        internal static TradingServer.Session LogOn(ServerSession session, LoginScreenVM screen, string password = "Pass@123")
        {
            screen.LogOn(password);
            Assert.Equal(0, session.Next<ELogonReply>(1131).ReplyCode);
            // The newest: a connection of the same user that the screen's replaced may not be closed at the stand-in yet.
            TradingServer.Session server = session.Server.Sessions(TradingServer.ServerKind.Exchange).Last(s => s.TraderId.ToString() == screen.TraderID);
            Assert.True(ServerSession.Eventually(() => { lock (server.Received) return new long[] { 1092, 1170, 1097, 1173, 1161 }.All(server.Received.Contains); }));
            Assert.True(ServerSession.Eventually(() => !screen.txtLoginEnability));
            return server;
        }

        /// <summary>
        /// Logs on from the screen of an institution or BOW terminal and waits until the
        /// institution's reply has logged the session on.
        /// </summary>
        internal static EAuthenticationINSTResponse LogOnToTheInstitution(ServerSession session, LoginScreenVM screen, string password)
        {
            screen.LogOn(password);
            EAuthenticationINSTResponse reply = session.Next<EAuthenticationINSTResponse>(4010);
            Assert.True(ServerSession.Eventually(() => UtilityLoginDetails.GETInstance.IsINSTLoggedIN));
            return reply;
        }

        [Fact]
        public void TheRightPasswordLogsOnAndStartsThePersonalDownload()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                MainWindowVM.Title = "CommonFrontEnd";
                // The download asks for the day's pending, returned, stop-loss and returned stop-loss orders.
                TradingServer.Session server = LogOn(session, screen);

                Assert.True(UtilityLoginDetails.GETInstance.IsLoggedIN);
                Assert.Equal("Pass@123", UtilityLoginDetails.GETInstance.DecryptedPassword);
                // The workspace is saved under the user's name (WorkspaceVM.SaveWorkspace_Click).
                Assert.Equal("100100001", UtilityLoginDetails.GETInstance.FileName);
                Assert.True(screen.LoginEnabilityOpp);
                Assert.Equal("CommonFrontEnd - Member 1001 Trader 1", MainWindowVM.Title);
                Assert.Equal("1001", new IniParser(MainWindowVM.TwsINIPath.ToString()).GetSetting("Login Settings", "MEMBERID"));
                Assert.True(server.LoggedOn);
            }
        }

        [Fact]
        public void AWrongPasswordIsRejectedAndLeavesTheSessionLoggedOff()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                screen.LogOn("wrong");

                ELogonReply reply = session.Next<ELogonReply>(1131);
                Assert.NotEqual(0, reply.ReplyCode);
                // LogOn.ProcessResponse compares the version first (it stops before, here, at the
                // main window) and ends the program on a mismatch: a refusal carries it too.
                Assert.Equal(UtilityLoginDetails.TwsCurrentVersion, reply.TWSCurVersion);
                Assert.True(ServerSession.Eventually(() => screen.ReplyMessage == "Incorrect Password"));
                Assert.False(session.Server.Sessions(TradingServer.ServerKind.Exchange).Single().LoggedOn);
                Assert.False(UtilityLoginDetails.GETInstance.IsLoggedIN);
                Assert.True(screen.txtLoginEnability);
                TradingServer.Session server = session.Server.Sessions(TradingServer.ServerKind.Exchange).Single();
                lock (server.Received)
                    Assert.DoesNotContain(1092L, server.Received);
            }
        }
        [Fact]
        public void TheDownloadAfterLogonBringsBackTheDaysPendingOrders()
        {
            using (var session = new ServerSession())
            {
                // An order of the day at the exchange, placed in an earlier session.
                session.Connect(ServerKind.Exchange, 1001, 1);
                SenderController.GetInstance.CheckAvailableMemory(new ELogonRequest { Password = "Pass@123", EmailId = "", PriMobileNo = "", SecMobileNo = "", RequestType = "" });
                session.Next<ELogonReply>(1131);
                MasterSharedMemory.ReadMarketMasters();
                MemoryManager.OrderDictionary.Clear();
                var order = new OrderModel { ScripCode = 500010, OriginalQty = 4, RevealQty = 4, PendingQuantity = 4, Price = 98000, OrderAction = "A", BuySellIndicator = "B", OrderType = "L", ClientType = "OWN", ClientId = "OWN", OrderRetentionStatus = "EOD" };
                SenderController.GetInstance.CheckAvailableMemory(new AddOrder().ConvertRequest(order));
                Assert.True(ServerSession.Eventually(() => MemoryManager.OrderDictionary.Count == 1));
                long orderId = session.Server.OrdersOf(1001, 1).Single().OrderId;
                MemoryManager.OrderDictionary.Clear();

                LoginScreenVM screen = Screen(session, "1001", "1");
                LogOn(session, screen);

                Assert.True(ServerSession.Eventually(() => MemoryManager.OrderDictionary.Values.Any(o => o.OrderId == orderId.ToString() && o.Price == 98000 && o.InternalOrderStatus == "Exits")));
                Assert.Equal(1, PersonalDownloadVM.GetInstance.NormalOrdersCount);
            }
        }

        [Fact]
        public void ALockedScreenOpensOnlyToTheLoggedOnUsersPasswordAndSendsNothing()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                TradingServer.Session server = LogOn(session, screen);
                // The menu's Lock locks, then shows the screen as a dialog: a window, which can't be made here.
                Assert.Throws<System.NullReferenceException>(() => MainWindowVM.GetInstance.LockMeCommand.Execute(null));
                Assert.True(screen.IsLocked);

                screen.LogOn("wrong");
                Assert.True(screen.IsLocked);
                Assert.Equal("Incorrect Password", screen.ReplyMessage);
                screen.LogOn("Pass@123");
                Assert.False(screen.IsLocked);

                lock (server.Received)
                    Assert.Single(server.Received, 1131L);
            }
        }

        [Fact]
        public void LogOffEndsTheSessionAndEnablesTheLogonAgain()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                LogOn(session, screen);

                screen.LogOff();

                Assert.Equal(0, session.Next<ELogOffReply>(1133).ReplyCode);
                Assert.True(ServerSession.Eventually(() => !session.Server.Sessions(TradingServer.ServerKind.Exchange).Any()));
                Assert.False(UtilityLoginDetails.GETInstance.IsLoggedIN);
                Assert.True(screen.txtLoginEnability);
            }
        }

        [Fact]
        public void ClosingTheProgramLogsOffTheExchangeFirst()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                LogOn(session, screen);

                // What the main window's closing runs (MainWindow.OnClosing: a window, which can't be made here).
                MainWindowVM.GenerateCloseRequest();

                Assert.Equal(0, session.Next<ELogOffReply>(1133).ReplyCode);
                Assert.True(ServerSession.Eventually(() => !session.Server.Sessions(TradingServer.ServerKind.Exchange).Any()));
            }
        }

        [Fact]
        public void ALogonAfterTheServerDroppedTheLinkGoesOnANewConnection()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                TradingServer.Session dropped = LogOn(session, screen);
                dropped.End();
                Assert.True(ServerSession.Eventually(() => BaseController.GetConnection(ServerKind.Exchange) == null));
                // BOLT.ini names the stand-in's port in each section the settings may pick.
                IniParser bolt = MainWindowVM.ParserBoltIni;
                string file = Path.Combine(Path.GetTempPath(), "BOLT-" + Guid.NewGuid().ToString("N") + ".ini");
                File.WriteAllLines(file, new[] { "INTERNET", "RSC", "INTERNET_S", "RSC_S" }.SelectMany(section => new[] { "[" + section + "]", "EQTHOST1=127.0.0.1", "EQTPORT1=" + session.ExchangePort }));
                MainWindowVM.ParserBoltIni = new IniParser(file);
                try
                {
                    screen.LogOn("Pass@123");

                    Assert.Equal(0, session.Next<ELogonReply>(1131).ReplyCode);
                    Assert.True(session.Server.Sessions(TradingServer.ServerKind.Exchange).Single(s => s != dropped).LoggedOn);
                }
                finally
                {
                    MainWindowVM.ParserBoltIni = bolt;
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void WithoutIdsOrPasswordNothingIsSent()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                screen.LogOn("");
                Assert.Equal("Enter Password", screen.ReplyMessage);
                screen.TraderID = "";
                screen.LogOn("Pass@123");
                Assert.Equal("Enter Member Id and Trader Id", screen.ReplyMessage);

                // Only the logon with both ids and the password reaches the server.
                screen.TraderID = "1";
                screen.LogOn("Pass@123");
                Assert.Equal(0, session.Next<ELogonReply>(1131).ReplyCode);
                TradingServer.Session server = session.Server.Sessions(TradingServer.ServerKind.Exchange).Single();
                lock (server.Received)
                    Assert.Single(server.Received, 1131L);
            }
        }
    }
}
