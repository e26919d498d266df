using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// The login screen's view model against the stand-in: logon (the exchange's reply through
    /// LogOn to the screen, then the personal download), a rejected password, lock and logoff.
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
            screen.IsLocked = false;
            screen.MemberID = member;
            screen.TraderID = trader;
            return screen;
        }

        [Fact]
        public void TheRightPasswordLogsInAndStartsThePersonalDownload()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                screen.LogOn("Pass@123");

                Assert.True(ServerSession.Eventually(() => UtilityLoginDetails.GETInstance.IsLoggedIN));
                Assert.True(screen.LoginEnabilityOpp);
                Assert.False(screen.txtLoginEnability);
                Assert.Equal("Pass@123", UtilityLoginDetails.GETInstance.DecryptedPassword);
                TradingServer.Session server = session.Server.Sessions(TradingServer.ServerKind.Exchange).Single();
                Assert.True(ServerSession.Eventually(() => { lock (server.Received) return server.Received.Contains(1092) && server.Received.Contains(1095); }));
            }
        }

        [Fact]
        public void AWrongPasswordIsShownAsIncorrectAndLeavesTheSessionLoggedOff()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                screen.LogOn("wrong");

                Assert.True(ServerSession.Eventually(() => screen.ReplyMessage == "Incorrect Password"));
                Assert.False(UtilityLoginDetails.GETInstance.IsLoggedIN);
                Assert.True(screen.txtLoginEnability);
            }
        }

        [Fact]
        public void TheLockedScreenOpensOnlyWithTheUsersPassword()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                screen.LogOn("Pass@123");
                Assert.True(ServerSession.Eventually(() => UtilityLoginDetails.GETInstance.IsLoggedIN));

                screen.IsLocked = true;
                screen.LogOn("wrong");
                Assert.True(screen.IsLocked);
                Assert.Equal("Incorrect Password", screen.ReplyMessage);
                screen.LogOn("Pass@123");
                Assert.False(screen.IsLocked);
            }
        }

        [Fact]
        public void LogOffEndsTheSessionOnTheServer()
        {
            using (var session = new ServerSession())
            {
                LoginScreenVM screen = Screen(session, "1001", "1");
                screen.LogOn("Pass@123");
                Assert.True(ServerSession.Eventually(() => UtilityLoginDetails.GETInstance.IsLoggedIN));

                screen.LogOff();

                Assert.False(UtilityLoginDetails.GETInstance.IsLoggedIN);
                Assert.True(screen.txtLoginEnability);
                Assert.True(ServerSession.Eventually(() => !session.Server.Sessions(TradingServer.ServerKind.Exchange).Any()));
            }
        }
    }
}
