/*
 * Drives the institution requests end to end. Each request goes through SenderController, and Send
 * waits for the reply of the given message type from the session's server, whose Parents, Splits,
 * Registrations and Mappings the tests then read back. A session connects as the institution's
 * dealer to create parents and splits, then disconnects and connects again as the broker's trader
 * to accept or hand over those splits. Further tests cover the chat echo, news, dealer
 * registration, and broker mapping with cloning.
 */
using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Tests.Servers;
using Xunit;

namespace CommonFrontEnd.Tests.Institution
{
    /// <summary>
    /// The institution's requests through the program's send path (SenderController, the
    /// message types of Profile/MessageTypes.ini), the stand-in as the institution server and
    /// the receive loop.
    /// </summary>
    [Collection("Servers")]
    public class InstitutionServerTests
    {
        /// <summary>
        /// Institution 20000 with dealer 201 creates the instructions; broker 1001 with trader 1 is
        /// named by each split and accepts it.
        /// </summary>
        private const int Institution = 20000, Dealer = 201, Broker = 1001, BrokerTrader = 1;

        private static T Send<T>(ServerSession session, object request, long messageType) where T : class
        {
            // A request that the send path does not send fails here, before Next starts waiting
            // for a reply.
            Assert.Equal(BaseController.RequestSent, SenderController.GetInstance.CheckAvailableMemory(request));
            return session.Next<T>(messageType);
        }

        /// <summary>
        /// A parent is a buy of scrip 500325 at 250000 with a CAP condition and broker fields of
        /// -1. The AUD flag A, U or D picks add, update or delete, as used below.
        /// </summary>
        private static EInstituteParentInstructionRequest Parent(string audFlag, int parentID, long quantity)
        {
            return new EInstituteParentInstructionRequest
            {
                AUDFlag = audFlag, ParentInstructionID = parentID, NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B",
                Quantity = quantity, PendingQuantity = quantity, Price = 250000, ConditionPrice = 250000, PriceCondition = "CAP",
                Account = "SCHEME1", Remarks = "", InstMember = Institution, InstTrader = Dealer, BoltMember = -1, BoltTrader = -1,
            };
        }

        /// <summary>
        /// Each split names broker 1001, trader 1, and is sent with status AR, which the server
        /// keeps until the broker accepts.
        /// </summary>
        private static EInstituteSplitInstructionRequest Split(int parentID, long quantity)
        {
            return new EInstituteSplitInstructionRequest
            {
                AUDFlag = "A", ParentInstructionID = parentID, NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = quantity,
                ConditionPrice = 250000, PriceCondition = "CAP", InstructionType = "Limit", IsStartTime = "Y", StartTime = "Now",
                IsEndTimeEOD = "Y", Account = "SCHEME1", InstMember = Institution, InstTrader = Dealer, BoltMember = Broker, BoltTrader = BrokerTrader,
                InstructionStatus = "AR",
            };
        }

        private static int NewParent(ServerSession session, long quantity)
        {
            // An add sends parent id 0 and takes the id the server assigns from the reply.
            var reply = Send<EInstituteParentInstructionResponse>(session, Parent("A", 0, quantity), 4031);
            Assert.Equal(0, reply.ReplyCode);
            return reply.ParentInstructionID;
        }

        [Fact]
        public void AParentInstructionIsCreatedChangedAndAnUnknownOneRejected()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.INST, Institution, Dealer);
                int parentID = NewParent(session, 1000);
                Assert.True(parentID > 0);

                // The update replaces the quantity, 1000 becoming 1500 in the server's parent
                // record.
                var changed = Send<EInstituteParentInstructionResponse>(session, Parent("U", parentID, 1500), 4031);
                Assert.Equal(0, changed.ReplyCode);
                Assert.Equal(1500, session.Server.Parents[parentID].Quantity);

                // Deleting an id 50 past the one just created fails with a nonzero reply code.
                var unknown = Send<EInstituteParentInstructionResponse>(session, Parent("D", parentID + 50, 0), 4031);
                Assert.NotEqual(0, unknown.ReplyCode);
            }
        }

        [Fact]
        public void ASplitGoesToTheBrokerItNamesWhoAcceptsItOnce()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.INST, Institution, Dealer);
                int parentID = NewParent(session, 1000);

                var split = Send<EInstituteSplitInstructionResponse>(session, Split(parentID, 400), 4032);
                Assert.Equal(0, split.ReplyCode);
                Assert.Equal("AR", session.Server.Splits[split.SplitInstructionID].InstructionStatus);
                Assert.Equal(Broker, session.Server.Splits[split.SplitInstructionID].BoltMember);

                // 400 of the parent's 1000 are split already: 700 more is too much.
                var tooMuch = Send<EInstituteSplitInstructionResponse>(session, Split(parentID, 700), 4032);
                Assert.NotEqual(0, tooMuch.ReplyCode);

                // The accept is sent as the broker the split names, so the dealer's connection is
                // dropped and the session logs on again as broker 1001, trader 1.
                BaseController.Disconnect(ServerKind.INST);
                session.Connect(ServerKind.INST, Broker, BrokerTrader);
                var accept = new ETraderSplitInstructionRequest { NoOfRecords = 1, SplitInstructionID = split.SplitInstructionID, ParentInstructionID = parentID, InstructionStatus = "Accepted", AUDFlag = "A" };
                // Accepting sets the status to Accepted and the accepted quantity to the split's
                // 400; a second identical accept is refused.
                Assert.Equal(0, Send<ETraderSplitInstructionResponse>(session, accept, 4034).ReplyCode);
                Assert.Equal("Accepted", session.Server.Splits[split.SplitInstructionID].InstructionStatus);
                Assert.Equal(400, session.Server.Splits[split.SplitInstructionID].AcceptedQuantity);

                Assert.NotEqual(0, Send<ETraderSplitInstructionResponse>(session, accept, 4034).ReplyCode);
            }
        }

        [Fact]
        public void AnAcceptedSplitIsHandedToAnotherTerminalAndItsPositionKept()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.INST, Institution, Dealer);
                int parentID = NewParent(session, 1000);
                int splitID = Send<EInstituteSplitInstructionResponse>(session, Split(parentID, 300), 4032).SplitInstructionID;
                BaseController.Disconnect(ServerKind.INST);
                session.Connect(ServerKind.INST, Broker, BrokerTrader);

                var handOver = new EOtherTerminalOrderRequest { NoOfRecords = 1, SplitInstructionID = splitID, ParentInstructionID = parentID, Quantity = 300, AUDFlag = "A", TerminalName = "T2" };
                // Before the split is accepted, the hand-over to terminal T2 is refused; after the
                // accept, the same request succeeds.
                Assert.NotEqual(0, Send<EOtherTerminalOrderResponse>(session, handOver, 4037).ReplyCode);

                var accept = new ETraderSplitInstructionRequest { NoOfRecords = 1, SplitInstructionID = splitID, ParentInstructionID = parentID, InstructionStatus = "Accepted", AUDFlag = "A" };
                Send<ETraderSplitInstructionResponse>(session, accept, 4034);
                Assert.Equal(0, Send<EOtherTerminalOrderResponse>(session, handOver, 4037).ReplyCode);

                // A position of 200, within the split's 300, is recorded as traded quantity; 301
                // exceeds the split and is refused.
                var position = new EOtherTerminalPositionRequest { NoOfRecords = 1, SplitInstructionID = splitID, ParentInstructionID = parentID, UniqueIdentifierID = 1, Qty = 200, AvgRate = 250000 };
                Assert.Equal(0, Send<EOtherTerminalPositionResponse>(session, position, 4038).ReplyCode);
                Assert.Equal(200, session.Server.Splits[splitID].TradedQuantity);

                position.Qty = 301;
                Assert.NotEqual(0, Send<EOtherTerminalPositionResponse>(session, position, 4038).ReplyCode);
            }
        }

        [Fact]
        public void AChatMessageIsRelayedAndEchoedToItsSender()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.INST, Institution, Dealer);
                var chat = new InstChatRequest { TargetMember = Broker, TargetTrader = BrokerTrader, ChatMessageType = 1, ChatMessage = "Please work split 7 by noon" };
                // A chat is answered by an echo typed as InstChatRequestUMS, carrying the text,
                // the institution as source and the broker as target.
                InstChatRequestUMS echo = Send<InstChatRequestUMS>(session, chat, 4075);

                Assert.Equal("Please work split 7 by noon", echo.ChatMessage);
                Assert.Equal(Institution, echo.SourceMember);
                Assert.Equal(Broker, echo.TargetMember);
            }
        }

        [Fact]
        public void NewsSentIsAnsweredWithItsText()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.INST, Institution, Dealer);
                var news = new EBCastINSTNewsRequest { BCastNews = "Block window opens at 14:00", BCastNewsDate = "" };
                // The server returns the news text and fills in a date, even though the request's
                // date is empty.
                EBCastINSTNewsResponse reply = Send<EBCastINSTNewsResponse>(session, news, 4046);

                Assert.Equal(0, reply.ReplyCode);
                Assert.Equal("Block window opens at 14:00", reply.BCastNews);
                Assert.False(string.IsNullOrEmpty(reply.BCastNewsDate));
            }
        }

        [Fact]
        public void ADealerIsRegisteredOnceAndThenDeleted()
        {
            using (var session = new ServerSession())
            {
                // This session connects with trader 0, unlike the dealer sessions above.
                session.Connect(ServerKind.INST, Institution, 0);
                var dealer = new EInstDealerRegistrationRequest { MemberID = Institution, DealerID = 5, DealerName = "Asha Rao", ShortName = "AR", UserStatus = 1, UserType = 4, AUDFlag = "A" };
                EInstDealerRegistrationResponse added = Send<EInstDealerRegistrationResponse>(session, dealer, 4014);
                Assert.Equal(0, added.ReplyCode);
                Assert.Equal(5, added.DealerID);

                // Registering dealer 5 again is refused; deleting with AUD flag D succeeds and
                // leaves no registrations.
                Assert.NotEqual(0, Send<EInstDealerRegistrationResponse>(session, dealer, 4014).ReplyCode);

                dealer.AUDFlag = "D";
                Assert.Equal(0, Send<EInstDealerRegistrationResponse>(session, dealer, 4014).ReplyCode);
                Assert.Empty(session.Server.Registrations);
            }
        }

        [Fact]
        public void ABrokerMappedToADealerIsClonedToOtherDealers()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.INST, Institution, 0);
                // Dealer ids here combine member and dealer: 20000 × 10000 + 5 = 200000005.
                int source = Institution * 10000 + 5;
                var map = new EInstituteDealerTraderMappingRequest { MapDealerID = source, MapSessionID = Broker, Flag = "A", Filler = "" };
                Assert.Equal(0, Send<EInstituteDealerTraderMappingResponse>(session, map, 4020).ReplyCode);
                // Mapping the same dealer to the same broker twice is refused.
                Assert.NotEqual(0, Send<EInstituteDealerTraderMappingResponse>(session, map, 4020).ReplyCode);

                // Cloning takes a comma list of zero-padded dealer numbers; "0006,0007" reaches
                // dealers 200000006 and 200000007, each then mapped to broker 1001.
                var clone = new EInstituteDealerCloneMappingRequest { SourceDealerID = source, TargetDealerID = "0006,0007" };
                Assert.Equal(0, Send<EInstituteDealerCloneMappingResponse>(session, clone, 4024).ReplyCode);

                Assert.Equal(new[] { Broker }, session.Server.Mappings[Institution * 10000 + 6].ToArray());
                Assert.Equal(new[] { Broker }, session.Server.Mappings[Institution * 10000 + 7].ToArray());
            }
        }
    }
}
