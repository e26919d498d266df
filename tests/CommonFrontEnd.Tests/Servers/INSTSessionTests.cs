using System.IO;
using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// The institution session through the send path, the institution connection and the stand-in.
    /// </summary>
    [Collection("Servers")]
    public class INSTSessionTests
    {
        private static EAuthenticationINSTResponse LogOn(ServerSession session, int memberId, int traderId, string password)
        {
            session.Connect(ServerKind.INST, memberId, traderId);
            var request = new EAuthenticationINSTRequest { SourceMember = memberId, SourceTrader = traderId, Password = password };
            Assert.Equal(BaseController.RequestSent, SenderController.GetInstance.CheckAvailableMemory(request));
            return session.Next<EAuthenticationINSTResponse>(4010);
        }

        [Fact]
        public void ADealerLogsOnWithItsRoleAndTheServerTimeOrIsRejected()
        {
            using (var session = new ServerSession())
            {
                EAuthenticationINSTResponse rejected = LogOn(session, 20000, 201, "wrong");
                Assert.NotEqual(0, rejected.ReplyCode);

                EAuthenticationINSTResponse reply = LogOn(session, 20000, 201, "Deal@123");
                Assert.Equal(0, reply.ReplyCode);
                Assert.Equal(0, reply.Role);
                Assert.Equal(20000, reply.SourceMember);
                Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd"), reply.ExchangeTimestamp.Substring(0, 10));
                // The second logon has a connection of its own: the stand-in's reader of the first
                // one ends it once it reads the close.
                Assert.True(ServerSession.Eventually(() => session.Server.Sessions(TradingServer.ServerKind.INST).Count() == 1));
                Assert.True(session.Server.Sessions(TradingServer.ServerKind.INST).Single().LoggedOn);
            }
        }

        /// <summary>
        /// A BOW terminal's dealer (not a BOW admin, so no BOW logon follows) is logged on at the
        /// institution from the login screen; the server logs it off there, and the terminal stays.
        /// </summary>
        [Fact]
        public void TheServersOwnLogoffIsShownInTheMessageWindowAndEndsTheInstitutionSession()
        {
            using (INSTLogonScreenTests.Restore restore = INSTLogonScreenTests.KeepState())
            using (var session = new ServerSession())
            {
                // As at the program's start (institution logons of member 20000 in other tests clear it).
                INSTAuthenticationProcessor.IsOnlyBowFirstResponse = true;
                restore.Do(() => INSTAuthenticationProcessor.IsOnlyBowFirstResponse = true);
                LoginScreenVM screen = LoginScreenTests.Screen(session, "20000", "201", BowLoginModel.UserType.ZALVITRO_BOW);
                Assert.Equal(0, LoginScreenTests.LogOnToTheInstitution(session, screen, "Deal@123").ReplyCode);
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                Assert.True(ServerSession.Eventually(() => login.IsInstServerConnected));

                Assert.Equal(1, session.Server.ForceLogOff(TradingServer.ServerKind.INST, 20000, 201));

                Assert.Equal(-7, session.Next<ELogOffUMS>(1132).ReplyCode);
                Assert.True(ServerSession.Eventually(() => !login.IsINSTLoggedIN));
                Assert.False(login.IsInstServerConnected);
                Assert.Contains(CommonMessagingWindowVM.Messages.ToList(), m => m.Message == "You are disconnected from BITS Server." && m.ActivityName == "1132");
                Assert.Empty(session.Server.Sessions(TradingServer.ServerKind.INST));
            }
        }
    }
}
