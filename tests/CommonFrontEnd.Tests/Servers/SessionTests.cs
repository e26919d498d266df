/*
 * Exercises the exchange session at message level. Requests are sent through
 * SenderController.CheckAvailableMemory, which returns BaseController.RequestSent when it sends.
 * Replies are pulled by message type from the session's received queue with ServerSession.Next,
 * which skips other messages and gives up after five seconds. The tests cover logon, logoff,
 * password change, message tags and order sending. They check the server's side through
 * TradingServer's session list and the users file. ServersCollection keeps the "Servers"
 * collection from running in parallel, since its tests share static program state such as
 * connections and MemoryManager.
 */
using System.IO;
using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// The exchange session through the program's send path (SenderController), 004's socket, the
    /// stand-in and the receive loop.
    /// </summary>
    [Collection("Servers")]
    public class SessionTests
    {
        /// <summary>
        /// Sends a logon and returns its reply after checking that the reply echoes the request's
        /// MessageTag.
        /// </summary>
        private static ELogonReply LogOn(ServerSession session, string password)
        {
            var request = new ELogonRequest { Password = password, EmailId = "", PriMobileNo = "", SecMobileNo = "", RequestType = "" };
            // Sending is what gives the request its MessageTag, read below.
            Assert.Equal(BaseController.RequestSent, SenderController.GetInstance.CheckAvailableMemory(request));
            // Waits up to five seconds for type 1131, dropping any other message taken meanwhile;
            // a TimeoutException ends the test if none comes.
            ELogonReply reply = session.Next<ELogonReply>(1131);
            Assert.Equal(request.MessageTag, reply.MessageTag);
            return reply;
        }

        [Fact]
        public void LogOnWithTheRightPasswordIsAcceptedWithTheServerTime()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.Exchange, 1001, 1);
                ELogonReply reply = LogOn(session, "Pass@123");

                Assert.Equal(0, reply.ReplyCode);
                // The year travels as text and is compared with the local clock's year.
                Assert.Equal(System.DateTime.Now.Year.ToString(), reply.Year);
                // Single also asserts there is exactly one exchange session on the server.
                TradingServer.Session server = session.Server.Sessions(TradingServer.ServerKind.Exchange).Single();
                Assert.True(server.LoggedOn);
                // The password travelled in an encrypted frame both ways.
                Assert.True(server.LastRequestEncrypted);
            }
        }

        [Fact]
        public void LogOnWithAWrongPasswordIsRejectedAsAuthenticationFailed()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.Exchange, 1001, 1);
                ELogonReply reply = LogOn(session, "wrong");

                Assert.NotEqual(0, reply.ReplyCode);
                Assert.Equal("connection authentication failed", reply.ReplyMsg.ToLower());
                // This is the first failed attempt on this session, so the count is 1.
                Assert.Equal(1, reply.FailureCount);
            }
        }

        [Fact]
        public void LogOffIsAnsweredAndEndsTheSession()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.Exchange, 1001, 1);
                LogOn(session, "Pass@123");

                var request = new ElogOffRequest { Password = "Pass@123", EmailId = "", PriMobileNo = "", SecMobileNo = "", RequestType = "" };
                Assert.Equal(BaseController.RequestSent, SenderController.GetInstance.CheckAvailableMemory(request));

                Assert.Equal(0, session.Next<ELogOffReply>(1133).ReplyCode);
                // The server drops the session after answering, not at once, so the list is polled
                // until it is empty.
                Assert.True(ServerSession.Eventually(() => !session.Server.Sessions(TradingServer.ServerKind.Exchange).Any()));
            }
        }

        [Fact]
        public void AChangedPasswordIsTheOneTheNextLogOnNeeds()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.Exchange, 1001, 1);
                LogOn(session, "Pass@123");

                var change = new EChangePwdRequest { OldPassword = "Pass@123", NewPassword = "New@4567" };
                Assert.Equal(BaseController.RequestSent, SenderController.GetInstance.CheckAvailableMemory(change));
                Assert.Equal(0, session.Next<EChangePwdReply>(1134).ReplyCode);
                Assert.Contains("1001,1,New@4567,Trader", File.ReadAllLines(session.UsersFile));

                // A second connection for the same member and trader; the logons below run on it.
                session.Connect(ServerKind.Exchange, 1001, 1);
                // The old password is now refused and the new one accepted, tried in that order.
                Assert.NotEqual(0, LogOn(session, "Pass@123").ReplyCode);
                Assert.Equal(0, LogOn(session, "New@4567").ReplyCode);
            }
        }

        [Fact]
        public void AChangeWithAWrongOldPasswordKeepsThePassword()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.Exchange, 1001, 1);
                var change = new EChangePwdRequest { OldPassword = "nope", NewPassword = "New@4567" };
                // Sent with no logon first; the wrong old password still draws a nonzero reply
                // code.
                SenderController.GetInstance.CheckAvailableMemory(change);

                Assert.NotEqual(0, session.Next<EChangePwdReply>(1134).ReplyCode);
                Assert.Contains("1001,1,Pass@123,Trader", File.ReadAllLines(session.UsersFile));
            }
        }

        [Fact]
        public void ARequestIsTaggedAndItsTagMappedToItsMessageType()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.Exchange, 1001, 1);
                var first = new EChangePwdRequest { OldPassword = "a", NewPassword = "b" };
                var second = new EChangePwdRequest { OldPassword = "a", NewPassword = "b" };
                SenderController.GetInstance.CheckAvailableMemory(first);
                SenderController.GetInstance.CheckAvailableMemory(second);

                // Two identical requests still get distinct tags.
                Assert.NotEqual(first.MessageTag, second.MessageTag);
                // The tag of the last request maps to 1134, the reply type Next uses for
                // EChangePwdReply.
                Assert.Equal(1134, MemoryManager.MessageTagResponseMappingDict[second.MessageTag]);
            }
        }

        [Fact]
        public void AnOrderGoesWithTheTagItIsParkedUnderWhateverWasSentBefore()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.Exchange, 1001, 1);
                LogOn(session, "Pass@123");
                MasterSharedMemory.ReadMarketMasters();
                // The stand-in numbers its orders afresh: start with the order memory of a fresh session.
                MemoryManager.OrderDictionary.Clear();
                // Other requests draw their tags from MemoryManager.GetMesageTag, orders from their own counter.
                SenderController.GetInstance.CheckAvailableMemory(new EChangePwdRequest { OldPassword = "a", NewPassword = "b" });
                // The change reply is taken first so it is out of the queue before the order's
                // reply is awaited.
                session.Next<EChangePwdReply>(1134);

                var order = new OrderModel { ScripCode = 500010, OriginalQty = 2, RevealQty = 2, PendingQuantity = 2, Price = 99000, OrderAction = "A", BuySellIndicator = "B", OrderType = "L", ClientType = "OWN", ClientId = "OWN", OrderRetentionStatus = "EOD" };
                // Converting the order gives the model its own tag; the reply must carry that tag
                // even though a change request drew a tag just before.
                EorderBaseRequest request = new AddOrder().ConvertRequest(order);
                Assert.Equal(BaseController.RequestSent, SenderController.GetInstance.CheckAvailableMemory(request));

                EOrderReply reply = session.Next<EOrderReply>(1025);
                Assert.Equal(0, reply.ReplyCode);
                Assert.Equal(order.MessageTag, reply.MessageTag);
                // The reply reaches MemoryManager.OrderDictionary on the receive loop, so this
                // polls for an entry with the order's tag and price.
                Assert.True(ServerSession.Eventually(() => MemoryManager.OrderDictionary.Values.Any(o => o.MessageTag == order.MessageTag && o.Price == 99000)));
            }
        }

        [Fact]
        public void AModelWithNoMessageTypeIsNotSent()
        {
            // A model with no message type is not sent, so the call returns 0 rather than
            // RequestSent; no session or connection is needed.
            Assert.Equal(0, SenderController.GetInstance.CheckAvailableMemory(new TimeSyncUMS()));
        }
    }

    /// <summary>
    /// DisableParallelization stops this collection from running alongside other tests, since they
    /// all use the same static connections and memories.
    /// </summary>
    [CollectionDefinition("Servers", DisableParallelization = true)]
    public class ServersCollection
    {
    }
}
