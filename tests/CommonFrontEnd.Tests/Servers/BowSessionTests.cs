using System;
using System.IO;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Login;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// A BOW terminal logs on from the login screen to the institution server, whose
    /// first reply sets the clock to the server's time and leads to the BOW logon with the screen's
    /// BOW user and password (INSTAuthenticationProcessor, BowProcessor); the accepted BOW logon completes the session with the institution's parked
    /// reply, which here stops where it looks up the main window. Then the BOW password changes:
    /// the window's view model can't be made here (its password boxes), so the test sends what
    /// its Change sends.
    /// </summary>
    [Collection("Servers")]
    public class BowSessionTests
    {
        [Fact]
        public void ABowTerminalLogsOnToTheInstitutionThenToBowAndChangesItsBowPassword()
        {
            using (INSTLogonScreenTests.Restore restore = INSTLogonScreenTests.KeepState())
            using (var session = new ServerSession("20000,200,Inst@123,InstAdmin", "20001,202,Bow@1234,InstAdmin"))
            {
                restore.Static(typeof(INSTAuthenticationProcessor), "ParkedOnlyBowAuthReponse");
                restore.Static(typeof(MainWindowVM), "oBowProcessorRequest");
                restore.Do(() => INSTAuthenticationProcessor.IsOnlyBowFirstResponse = true);
                restore.Do(() => BaseController.Disconnect(ServerKind.BOW));
                int bowPort = session.Server.Start(TradingServer.ServerKind.BOW, 0);
                Assert.True(BaseController.Connect(ServerKind.BOW, "127.0.0.1", bowPort.ToString()));
                session.Connect(ServerKind.INST, 20000, 200);
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                login.IsLoggedIN = false;
                login.IsBOWLoggedIN = false;
                login.IsINSTLoggedIN = false;
                // As at the program's start (institution logons of member 20000 in other tests clear it).
                INSTAuthenticationProcessor.IsOnlyBowFirstResponse = true;
                LoginScreenVM screen = LoginScreenVM.GETInstanceLogin;
                screen.UserType = (int)BowLoginModel.UserType.ZALVITRO_BOW;
                screen.IsLocked = false;
                screen.MemberID = "20000";
                screen.TraderID = "200";
                screen.BOWUserID = "202";

                // The clock's ticks keep the server's time from the offset it takes from here.
                DateTime synced = DateTime.MinValue;
                Action<DateTime> clock = time => synced = time;
                MemoryManager.UpdateDigitalClock += clock;
                restore.Do(() => MemoryManager.UpdateDigitalClock -= clock);

                screen.LoginCommand.Execute(Tuple.Create<object, object, object>("Inst@123", "Bow@1234", null));

                EAuthenticationINSTResponse first = session.Next<EAuthenticationINSTResponse>(4010);
                Assert.Equal(0, first.ReplyCode);
                // The first reply's time, but in the hour after midnight, which leaves the clock as it is.
                DateTime serverTime = DateTime.ParseExact(first.ExchangeTimestamp.Substring(0, 19), "yyyy-MM-dd HH:mm:ss", null);
                Assert.True(ServerSession.Eventually(() => synced == (serverTime.Hour != 0 ? serverTime : DateTime.MinValue)));
                Assert.Equal(0, session.Next<BowLogonReply>(6001).ReplyCode);
                Assert.True(ServerSession.Eventually(() => login.IsBOWLoggedIN && BowProcessor.BowReqStatus && screen.ReplyMessage == "Logon successful"));
                Assert.True(ServerSession.Eventually(() => login.IsINSTLoggedIN && login.IsLoggedIN));
                Assert.Equal(20000, login.InstId);

                // What the BOW password window sends once the new password is confirmed.
                ChangeBOWPasswordVM.bownewpassword = "Bow@2222";
                Assert.True(BowProcessor.BowChgPwdRequest("Bow@1234", "Bow@2222", "Bow@2222"));
                Assert.True(ServerSession.Eventually(() => ChangeBOWPasswordVM.ReplyTextBox == "Password changed successfully"));
                Assert.Equal("Bow@2222", screen.BOWPassword);
                Assert.Equal("Inst@123", login.DecryptedPassword);
                Assert.Contains("20001,202,Bow@2222,InstAdmin", File.ReadAllLines(session.UsersFile));
            }
        }
    }
}
