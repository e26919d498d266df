using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// The login screen's view model against the stand-in: its logon (through LogOn's conversion
    /// and the send path) with the right and with a wrong password. The exchange's reply is checked
    /// as it arrives and on the stand-in's session: LogOn.ProcessResponse names
    /// System.Windows.Application, whose type initializer fails here (DirectWriteForwarder), so the
    /// reply's handling on the screen, logoff (which needs it) and unlock (which names Application
    /// too) can't run in these tests.
    /// </summary>
    [Collection("Servers")]
    public class LoginScreenTests
    {
        private static LoginScreenVM Screen(ServerSession session, string member, string trader)
        {
            session.Connect(ServerKind.Exchange, int.Parse(member), int.Parse(trader));
            UtilityLoginDetails.GETInstance.IsLoggedIN = false;
            UtilityLoginDetails.GETInstance.IsInstTerminal = false;
            UtilityLoginDetails.GETInstance.IsBowTerminal = false;
            LoginScreenVM screen = LoginScreenVM.GETInstanceLogin;
            // The screen's controls as logged off (a logon of an earlier test disabled them).
            screen.ControleEnability();
            screen.IsLocked = false;
            screen.MemberID = member;
            screen.TraderID = trader;
            return screen;
        }

        [Fact]
        public void TheRightPasswordLogsOnAtTheServer()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                screen.LogOn("Pass@123");

                Assert.Equal(0, session.Next<ELogonReply>(1131).ReplyCode);
                Assert.Equal("Pass@123", UtilityLoginDetails.GETInstance.DecryptedPassword);
                TradingServer.Session server = session.Server.Sessions(TradingServer.ServerKind.Exchange).Single();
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
                Assert.Equal("connection authentication failed", reply.ReplyMsg.ToLower());
                Assert.False(session.Server.Sessions(TradingServer.ServerKind.Exchange).Single().LoggedOn);
                Assert.False(UtilityLoginDetails.GETInstance.IsLoggedIN);
                Assert.True(screen.txtLoginEnability);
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
