/*
 * Logs a BOW session on to the test server's BOW port, sends a buy from the normal order entry,
 * and checks where its reply puts the order. It must reach the order memory as a BOW order and the
 * server's book for member 20000 and trader 200. A second test checks only that a pipe-separated
 * BOW order record is read without throwing. The first test saves the shared login flags, the
 * parked institution reply and the BOW processor before changing them. It restores them in its
 * finally, so later tests find them as they were.
 */
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Constants;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using Xunit;

namespace CommonFrontEnd.Tests.Orders
{
    /// <summary>
    /// Orders through BOW: an NSE scrip's order from the normal order entry goes to the stand-in's BOW
    /// server (6010) and its reply comes back through the order processors into the order memory.
    /// </summary>
    [Collection("Servers")]
    public class BowOrderTests
    {
        [Fact]
        public void AnNseOrderGoesToBowAndItsReplyPutsItInTheOrderBook()
        {
            // The same 20000 and 200 are used for the login screen and for reading back the
            // server's BOW orders.
            using (var session = new ServerSession("20000,200,Inst@123,InstAdmin"))
            {
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                bool bowFirst = INSTAuthenticationProcessor.IsOnlyBowFirstResponse;
                // The institution's reply parked for the BOW logon, which a later BOW logon would take up.
                EAuthenticationINSTResponse parked = INSTAuthenticationProcessor.ParkedOnlyBowAuthReponse;
                BowProcessor bow = MainWindowVM.oBowProcessorRequest;
                try
                {
                    // Clearing the order memory means the order found afterwards can only come
                    // from this test.
                    MemoryManager.OrderDictionary.Clear();
                    MasterSharedMemory.ReadMarketMasters();
                    // The BOW session as the login screen opens it (BowSessionTests).
                    int bowPort = session.Server.Start(TradingServer.ServerKind.BOW, 0);
                    // Start is given port 0 and returns the port it listens on, and the controller
                    // connects to that port.
                    Assert.True(BaseController.Connect(ServerKind.BOW, "127.0.0.1", bowPort.ToString()));
                    // Resetting the flag first means the wait below can only pass through this
                    // logon's own reply.
                    login.IsBOWLoggedIN = false;
                    INSTAuthenticationProcessor.IsOnlyBowFirstResponse = true;
                    LoginScreenVM screen = LoginScreenTests.Screen(session, "20000", "200", BowLoginModel.UserType.ZALVITRO_BOW);
                    screen.BOWUserID = "200";
                    // The tuple carries the password twice and a null third item, the shape the
                    // login command takes.
                    screen.LoginCommand.Execute(System.Tuple.Create<object, object, object>("Inst@123", "Inst@123", null));
                    Assert.Equal(0, session.Next<BowLogonReply>(6001).ReplyCode);
                    // The logon completes asynchronously, so both flags are polled rather than
                    // read once.
                    Assert.True(ServerSession.Eventually(() => login.IsBOWLoggedIN && BowProcessor.BowReqStatus));

                    NormalOrderEntryVM entry = NormalOrderEntryVM.GetInstance;
                    entry.BuySellWindow("Buy");
                    entry.ScripCode = "2885";
                    entry.qty = entry.RevealQty = "15";
                    entry.rate = "2450.05";
                    entry.ClientType = "OWN";
                    entry.ClientId = "OWN";
                    entry.RetentionSelected = "EOD";
                    // The error message is passed so that a refused submit shows why it was
                    // refused.
                    Assert.True(entry.SubmitOrder("L"), entry.ErrorMsg);

                    EOrderReply reply = session.Next<EOrderReply>(6010);
                    Assert.Equal(0, reply.ReplyCode);
                    // The order is matched on the reply's transaction id, which the order memory
                    // holds as the order id.
                    OrderModel order = OrderFlowTests.InBook(o => o.ScripCode == 2885 && o.OrderId == reply.TransactionId.ToString());
                    Assert.NotNull(order);
                    Assert.True(order.IsBOWOrder);
                    Assert.Equal(Enumerations.OrderExecutionStatus.Exits.ToString(), order.InternalOrderStatus);
                    TradingServer.ExchangeOrder held = Assert.Single(session.Server.BowOrdersOf(20000, 200));
                    Assert.Equal(2885, held.ScripCode);
                    // The rate 2450.05 reaches the server as 245005, which is hundredths of a
                    // rupee.
                    Assert.Equal(245005, held.Rate);
                    // All 15 remain pending on the server's side.
                    Assert.Equal(15, held.PendingQty);
                }
                finally
                {
                    // Every flag and static changed above is put back, and the BOW connection
                    // dropped, even when an assertion fails.
                    login.IsBowTerminal = false;
                    login.IsBOWLoggedIN = false;
                    INSTAuthenticationProcessor.IsOnlyBowFirstResponse = bowFirst;
                    INSTAuthenticationProcessor.ParkedOnlyBowAuthReponse = parked;
                    MainWindowVM.oBowProcessorRequest = bow;
                    BowProcessor.BowReqStatus = false;
                    BaseController.Disconnect(ServerKind.BOW);
                }
            }
        }

        [Fact]
        public void ABowOrderRecordIsReadFromItsPipeSeparatedMessage()
        {
            // 70 parts in BowOrderBean's order: numbers, text (ISIN, symbol, series at 7, 9, 10) and dates at 62, 64, 66.
            string[] parts = Enumerable.Repeat("0", 70).ToArray();
            parts[7] = "INE002A01018";
            parts[9] = "RELIANCE";
            parts[10] = "EQ";
            parts[20] = "1000000000012345";
            parts[23] = "15";
            parts[29] = "245005";
            parts[62] = parts[64] = parts[66] = "2024-05-02 10:15:00";
            // Record.Exception returns null when nothing throws, so this test checks only that the
            // 70 fields parse, not what values they yield.
            Assert.Null(Record.Exception(() => new BowOrderBean().setMessageForClient(string.Join("|", parts))));
        }
    }
}
