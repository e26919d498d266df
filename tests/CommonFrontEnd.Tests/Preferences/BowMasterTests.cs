/*
 * Runs a test BOW server in-process and logs on through BowProcessor. It then checks that the
 * client and participant masters the server sends are stored in MasterSharedMemory and shown by
 * the two BOW view models. The steps depend on order: start the server, connect to its port, log
 * on, wait for both participants to arrive, and only then build the view models. The masters and
 * the static client collection are cleared before and after the test. The login ID and password
 * are restored in finally, and KeepState restores the rest of the session.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Profiling;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// The BOW masters: sent by the BOW server after the BOW logon, kept in the masters and shown
    /// by the BOW Client Master and BOW Participant User windows' view models (made without their
    /// constructors, which look up their windows, which can't be made here).
    /// </summary>
    [Collection("Servers")]
    public class BowMasterTests
    {
        [Fact]
        public void TheMembersClientsAndParticipantsArriveAtBowLogonAndAreShownByName()
        {
            // Cleared first so the counts below refer only to the data this test sends.
            MasterSharedMemory.objBOWClientMasterDictBase.Clear();
            MasterSharedMemory.objBowParticipantUserMaster.Clear();
            BowClientMasterVM.BowClientMasterOrderCollection.Clear();
            // Saved because the logon below overwrites them.
            string bowUser = LoginScreenVM.GETInstanceLogin.BOWUserID, password = UtilityLoginDetails.GETInstance.DecryptedPassword;
            // The BOW logon completes the session (login details, screen, settings): put back after.
            using (INSTLogonScreenTests.KeepState())
            using (ServerSession servers = new ServerSession())
            {
                // Status "3" and type "4" are shown as "Suspended" and "NRI" by the client master
                // view model.
                TradingServer.BowClient asha = new TradingServer.BowClient { MemberId = 20000, Client = new EBowClientDetailsUMS { USID = 7001, LoginId = "ASHA01", FirstName = "ASHA", LastName = "IYER", BackOfficeId = "BO7001", Status = "3", Type = "4", CreatedAt = "01/12/2026", Flag = "N", AdminUsId = "201" } };
                asha.Participants.Add(new EBowParticipantUserMasterDetailsUMS { ParticipantCode = "P100", ExchangeID = 1, MarketID = 1, ClientID = "ASHA01", Flag = "Y" });
                asha.Participants.Add(new EBowParticipantUserMasterDetailsUMS { ParticipantCode = "P200", ExchangeID = 2, MarketID = 4, ClientID = "ASHA01", Flag = "Y" });
                servers.Server.BowClients.Add(asha);
                // The test expects only one client to be stored, so this second client must be
                // left out of the masters.
                servers.Server.BowClients.Add(new TradingServer.BowClient { MemberId = 20001, Client = new EBowClientDetailsUMS { USID = 7002, LoginId = "OTHER", Status = "1", Type = "1" } });
                // Port 0 lets the server pick a free port, and the returned number is what the
                // client connects to.
                int port = servers.Server.Start(TradingServer.ServerKind.BOW, 0);
                Assert.True(BaseController.Connect(ServerKind.BOW, "127.0.0.1", port.ToString()));
                try
                {
                    LoginScreenVM.GETInstanceLogin.BOWUserID = "201";
                    LoginScreenVM.GETInstanceLogin.BOWPassword = "Deal@123";
                    Assert.True(new BowProcessor().BowLogOnRequest());
                    // The masters arrive after the logon reply, so the test polls until both
                    // participants have been stored.
                    Assert.True(ServerSession.Eventually(() => MasterSharedMemory.objBowParticipantUserMaster.Count == 2));
                    Assert.True(BowProcessor.BowReqStatus);
                    BowClientProfilingModel stored = Assert.Single(MasterSharedMemory.objBOWClientMasterDictBase.Values);
                    Assert.Equal(("ASHA01", "ASHA01", "3", 'N'), (stored.LoginId, stored.FullLoginId, stored.Status, stored.Flag));

                    // GetUninitializedObject runs neither the constructor nor the field
                    // initializers. This keeps window lookups out of the test, but any collection
                    // the view model needs, such as ParticipantUserOC below, has to be set by
                    // hand.
                    BowClientMasterVM clients = (BowClientMasterVM)RuntimeHelpers.GetUninitializedObject(typeof(BowClientMasterVM));
                    clients.funcBowClientMasterOrderCollection();
                    Assert.Equal("BOW Client Master - Count : 1", clients.titleBowClientMaster);
                    BowClientProfilingModel row = Assert.Single(BowClientMasterVM.BowClientMasterOrderCollection);
                    Assert.Equal(("ASHA01", "IYER", "Suspended", "NRI", "201"), (row.LoginId, row.LastName, row.Status, row.Type, row.AdminUsId));

                    BowParticipantUserVM participants = (BowParticipantUserVM)RuntimeHelpers.GetUninitializedObject(typeof(BowParticipantUserVM));
                    participants.ParticipantUserOC = new System.Collections.ObjectModel.ObservableCollection<BowParticipantUserModel>();
                    participants.funcDisplayParticipantUser();
                    Assert.Equal("Bow Participant User - Count : 2", participants.titleBowParticipantUser);
                    // The exchange and market IDs are shown by name, and the rows are sorted
                    // because their order is not fixed.
                    Assert.Equal(new[] { "P100 ASHA01 ZALVITRO Equity", "P200 ASHA01 NSE Currency" },
                        participants.ParticipantUserOC.Select(x => x.ParticipantCode + " " + x.ClientID + " " + x.ExchangeID_str + " " + x.MarketID_str).OrderBy(x => x));
                }
                finally
                {
                    // These steps run even when an assertion fails, so later tests get the
                    // connection and shared state back as they were.
                    BaseController.Disconnect(ServerKind.BOW);
                    LoginScreenVM.GETInstanceLogin.BOWUserID = bowUser;
                    UtilityLoginDetails.GETInstance.DecryptedPassword = password;
                    MasterSharedMemory.objBOWClientMasterDictBase.Clear();
                    MasterSharedMemory.objBowParticipantUserMaster.Clear();
                    BowClientMasterVM.BowClientMasterOrderCollection.Clear();
                }
            }
        }
    }
}
