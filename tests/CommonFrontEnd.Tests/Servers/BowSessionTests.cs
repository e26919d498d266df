using System.IO;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Login;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// S5, S9: a BOW terminal logs on from the login screen to the institution server, whose first
    /// reply leads to the BOW logon (INSTAuthenticationProcessor, BowProcessor), and changes its
    /// BOW password, against the stand-in's institution and BOW servers.
    /// </summary>
    [Collection("Servers")]
    public class BowSessionTests
    {
        [Fact]
        public void ABowTerminalLogsOnToTheInstitutionThenToBowAndChangesItsBowPassword()
        {
            using (var session = new ServerSession("20000,200,Inst@123,InstAdmin"))
            {
                try
                {
                    int bowPort = session.Server.Start(TradingServer.ServerKind.BOW, 0);
                    Assert.True(BaseController.Connect(ServerKind.BOW, "127.0.0.1", bowPort.ToString()));
                    session.Connect(ServerKind.INST, 20000, 200);
                    UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                    login.IsBowTerminal = true;
                    login.IsInstTerminal = false;
                    login.IsLoggedIN = false;
                    login.IsBOWLoggedIN = false;
                    // The stand-in's first institution reply of this session.
                    INSTAuthenticationProcessor.IsOnlyBowFirstResponse = true;
                    LoginScreenVM screen = LoginScreenVM.GETInstanceLogin;
                    screen.IsLocked = false;
                    screen.MemberID = "20000";
                    screen.TraderID = "200";
                    screen.BOWUserID = "200";

                    screen.LogOn("Inst@123");

                    Assert.Equal(0, session.Next<EAuthenticationINSTResponse>(4010).ReplyCode);
                    Assert.Equal(0, session.Next<BowLogonReply>(6001).ReplyCode);
                    Assert.True(ServerSession.Eventually(() => login.IsBOWLoggedIN && BowProcessor.BowReqStatus && screen.ReplyMessage == "Logon successful"));

                    // What the BOW password window sends once the new password is confirmed.
                    ChangeBOWPasswordVM.bownewpassword = "Bow@2222";
                    Assert.True(BowProcessor.BowChgPwdRequest("Inst@123", "Bow@2222", "Bow@2222"));
                    Assert.True(ServerSession.Eventually(() => ChangeBOWPasswordVM.ReplyTextBox == "Password changed successfully"));
                    Assert.Equal("Bow@2222", login.DecryptedPassword);
                    Assert.Contains("20000,200,Bow@2222,InstAdmin", File.ReadAllLines(session.UsersFile));
                }
                finally
                {
                    UtilityLoginDetails.GETInstance.IsBowTerminal = false;
                    BaseController.Disconnect(ServerKind.BOW);
                }
            }
        }
    }
}
