/*
 * Drives the institution's instruction jobs end to end: a view model or processor sends a request
 * over the program's INST connection, the session's server answers, and an OtherUser on the same
 * INST port plays the party on the other side. Each test opens an InstitutionTerminal, whose
 * Dispose puts the shared memories and statics back, and then logs on either the institution's
 * dealer (LogOn) or the broker's exchange terminal (BrokerLogOn). The helpers build on each other:
 * NewParent yields the server's parent ID, SendSplit and PushSplitToBroker need that ID, and
 * Acknowledgement and Accept act on a split already pushed. Replies are read in order with Next by
 * message code, and memories filled on receive threads are polled with ServerSession.Eventually.
 * View models whose constructors look for their windows are made uninitialized, and their static
 * instances are set by hand and cleared again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.OtherTerminal;
using Xunit;
using static CommonFrontEnd.Common.Enumerations.Order;

namespace CommonFrontEnd.Tests.Institution
{
    /// <summary>
    /// The instruction jobs from their view models and processors through the program's send path
    /// to the stand-in institution server, the user on the other side (OtherUser) and back
    /// through the receive routes. The windows' own view models look their windows up in
    /// Application.Current, which is null here: where a job's reply lands in one of them, the
    /// test stops at the reply received.
    /// </summary>
    [Collection("Servers")]
    public class InstructionJobTests
    {
        /// <summary>
        /// Taken from InstitutionTerminal so that the IDs written into requests, the keys of the
        /// client memories and the keys of the server's tables all match the users the terminal's
        /// session loads.
        /// </summary>
        internal const int Institution = InstitutionTerminal.Institution, Dealer = InstitutionTerminal.Dealer, Broker = InstitutionTerminal.Broker, BrokerTrader = InstitutionTerminal.BrokerTrader;

        /// <summary>
        /// A broker's exchange terminal logs on from the login screen: once the exchange accepts
        /// it, it logs on to the institution server too (at the address BOLT.ini names, here the
        /// stand-in's), which pushes the institution's splits to it from then on.
        /// </summary>
        internal static void BrokerLogOn(ServerSession session)
        {
            // Opens the program's INST connection to the session's INST port on loopback before
            // the exchange logon. The assertion makes a refused connection fail here rather than
            // at one of the waits below.
            Assert.True(BaseController.Connect(ServerKind.INST, "127.0.0.1", session.INSTPort.ToString()));
            // Builds the login screen with the broker's member and trader IDs as the user would
            // type them, then submits it.
            LoginScreenTests.LogOn(session, LoginScreenTests.Screen(session, Broker.ToString(), BrokerTrader.ToString()));
            // The institution logon follows the exchange's acceptance and does not happen on this
            // thread, so the server's session list is polled until a logged-on INST session for
            // this member and trader appears.
            Assert.True(ServerSession.Eventually(() => session.Server.Sessions(TradingServer.ServerKind.INST).Any(s => s.MemberId == Broker && s.TraderId == BrokerTrader && s.LoggedOn)));
            // The client's own flag is checked as well, so that splits pushed later find both ends
            // ready.
            Assert.True(ServerSession.Eventually(() => UtilityLoginDetails.GETInstance.IsINSTLoggedIN));
        }

        /// <summary>The institution's dealer, with every right its admin can give, logs on from the screen.</summary>
        private static ServerSession LogOn(InstitutionTerminal terminal)
        {
            // One bit for each member of AccessRights: with n members, (1 << n) - 1 sets bits 0 to
            // n-1. For example, 5 rights give 31, binary 11111. The other file sets a single right
            // as 1 << (int)AccessRights.Allocation.
            terminal.Session.Server.Rights[Tuple.Create(Institution, Dealer)] = (1 << Enum.GetValues(typeof(Enumerations.AccessRights)).Length) - 1;
            // InstitutionTerminal.LogOn asserts reply code 0 and waits until the download has
            // rebuilt the allocation memory, so the rights have reached the flags by the time it
            // returns.
            terminal.LogOn();
            // Returned so that callers keep working with the session that owns the server and the
            // replies.
            return terminal.Session;
        }

        /// <summary>A parent entered on the parent instruction form; its ID is the server's.</summary>
        internal static int NewParent(ServerSession session, string quantity)
        {
            // The form is a shared singleton. Clear runs first so that fields left by an earlier
            // test, such as the update mode and selected ID set in the parent update tests, do not
            // go into this add.
            InstitutionParentInstructionViewModel form = InstitutionParentInstructionViewModel.GetInstance;
            form.Clear();
            form.IsParentInstructionSubmited = true;
            // Every field is a string, as the form's text boxes hold it. The numbers are parsed by
            // Submit, and the last test shows that text like "ten" is refused.
            form.ScripCode = "500325";
            form.ScripId = "RELIANCE";
            form.BuySell = "B";
            form.Quantity = quantity;
            // Entered as 2500. The server keeps it as 250000 (asserted in the parent test) and the
            // download shows ConditionPrice as "2500.00", so both sides scale by 100.
            form.Price = "2500";
            form.ConditionPrice = "2500";
            // The same scheme name is used later in the allocation tests and in the allocation
            // report's row.
            form.Account = "SCHEME1";
            // Submit returns false and fills ReplyMessage when a check fails, so the message is
            // passed as the assertion's text to show which check refused it.
            Assert.True(form.Submit(), form.ReplyMessage);
            // Taken before the reply is read, so the wait below can prove that the very object the
            // form sent is the one stored.
            ParentInstructionModel sent = MemoryManager.DummyParentInstructionModel;
            // Next takes the session's next received message with code 4031. Replies of other
            // codes do not satisfy it.
            EInstituteParentInstructionResponse reply = session.Next<EInstituteParentInstructionResponse>(4031);
            Assert.Equal(0, reply.ReplyCode);
            // The reply is stored on the receive path, so the memory is polled. ReferenceEquals
            // checks that the handler keyed the sent model under the server's ID rather than
            // storing a new object.
            Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(reply.ParentInstructionID, out ParentInstructionModel kept) && ReferenceEquals(kept, sent)));
            // Clears the form again, so the next user of the singleton, for example a test that
            // switches it to update mode, starts empty.
            form.Clear();
            return reply.ParentInstructionID;
        }

        /// <summary>
        /// Builds a split of the given quantity of the parent, addressed to the broker's trader and
        /// created by the dealer, with every field the split form would fill.
        /// </summary>
        private static MainInstructionModel Split(int parentID, string quantity)
        {
            // Quantity and SplitQuantity are equal because this is a new split. Prices are
            // two-decimal strings that the server scales to 250000. AUDFlag "A" and status AR mark
            // it as a new, unanswered split. LastUpdated stays empty until SendSplit copies the
            // reply's timestamp into it.
            return new MainInstructionModel
            {
                ParentInstructionID = parentID, MemberID = Broker, TraderID = BrokerTrader, InstMember = Institution, InstTrader = Dealer,
                ScripCode = "500325", ScripID = "RELIANCE", BuyOrSell = "B", SplitQuantity = quantity, Quantity = quantity, DisclosedQuantity = "0",
                ConditionPrice = "2500.00", Price = "2500.00", PriceCondition = PriceConditionType.CAP, InstructionType = OrderPriceType.Limit,
                Retention = RetType.EOD, IsStartTime = true, StartTime = "Now", IsEndTimeEOD = true, EndTime = string.Empty, IsMaxVolume = true,
                MaxVolume = "None", Duration = string.Empty, Interval = string.Empty, Scheme = "SCHEME1", Instruction = string.Empty,
                InternalRemarksForSplit = string.Empty, AUDFlag = "A", InstructionStatus = InstructionStatus.AR, CreatedMemberBy = Institution,
                CreatedTraderBy = Dealer, UpdatedMemberBy = Institution, UpdatedTraderBy = Dealer, LastUpdated = string.Empty,
            };
        }

        /// <summary>
        /// A new split sent as the split form sends it (the form's SendETI4032 first takes the
        /// quantity off the parent in a method that also looks for the parent form's window, so
        /// the processor is called here); the server's reply gives its ID. The reply's own
        /// handler looks for the open workspace windows, so the split is kept here as that
        /// handler keeps it.
        /// </summary>
        internal static MainInstructionModel SendSplit(ServerSession session, int parentID, string quantity)
        {
            // Used both by SendSplit and, with a quantity too large for the parent, directly by
            // the split test.
            MainInstructionModel split = Split(parentID, quantity);
            // This static flag is set as the split form sets it before an add. The delete test
            // sets "D" in the same way, and since the field is static, whatever value the last
            // test left would otherwise stay in place.
            UtilityINST.SplitAUD = "A";
            // The split in flight is kept in MemoryManager just as the split form keeps it before
            // sending.
            MemoryManager.DummySplitInstructionModel = split;
            // Sends the 4032 request through the program's processor, not through OtherUser, so
            // the client's own serialisation is what gets exercised.
            new INSTAuthenticationProcessor().ProcessInstitueSplitInstructionRequest(split);
            EInstituteSplitInstructionResponse reply = session.Next<EInstituteSplitInstructionResponse>(4032);
            // A reply code other than 0 means the server refused the split, for example one larger
            // than the parent's remaining quantity.
            Assert.Equal(0, reply.ReplyCode);
            // The server's reply names the broker the split went to. Here that is the MemberID set
            // above. In the randomised quick split it is the broker the server picks.
            Assert.Equal(split.MemberID, reply.TargetMember);
            // The ID comes only from the server. The model had none when it was sent.
            split.SplitInstructionID = reply.SplitInstructionID;
            split.LastUpdated = reply.InstructionTimeStamp;
            // Stored under the server's ID, so callers can look it up later by SplitInstructionID,
            // as the Split Info and bulk change tests do.
            MainWindowVM.GetInstance.SplitInstructionMemory[split.SplitInstructionID] = split;
            return split;
        }

        /// <summary>The institution (OtherUser) enters a parent of 1000 and splits 400 of it to the broker.</summary>
        internal static int PushSplitToBroker(OtherUser institution, out int parentID)
        {
            // The institution side sends the raw request directly: prices are already scaled
            // (250000 for 2500.00), quantities are longs, and PendingQuantity equals Quantity
            // because nothing is split yet.
            institution.Send(new EInstituteParentInstructionRequest
            {
                AUDFlag = "A", NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = 1000, PendingQuantity = 1000, Price = 250000,
                ConditionPrice = 250000, PriceCondition = "CAP", Account = "SCHEME1", Remarks = "", InstMember = Institution, InstTrader = Dealer, BoltMember = -1, BoltTrader = -1,
            });
            // The parent ID given by the server is what links the split sent next.
            parentID = institution.Next<EInstituteParentInstructionResponse>(4031).ParentInstructionID;
            // An add carries split ID 0 and no increment. The server assigns the ID and returns it
            // in the 4032 reply read next.
            institution.Send(SplitToBroker("A", parentID, 0, 0));
            return institution.Next<EInstituteSplitInstructionResponse>(4032).SplitInstructionID;
        }

        /// <summary>
        /// The institution's split of 400 to the broker; a change (U) as its split form sends one:
        /// the quantity held and the increment.
        /// </summary>
        private static EInstituteSplitInstructionRequest SplitToBroker(string flag, int parentID, int splitID, long increment)
        {
            // Quantity stays at 400 in every request. For a change ("U"),
            // SplitIncreamentalQuantity carries the amount added, so an increment of 100 on this
            // split is shown to the broker as an Update of 100.
            return new EInstituteSplitInstructionRequest
            {
                AUDFlag = flag, ParentInstructionID = parentID, SplitInstructionID = splitID, NoOfRecords = 1, ScripCode = 500325, BuyOrSell = "B", Quantity = 400,
                SplitIncreamentalQuantity = increment, ConditionPrice = 250000, PriceCondition = "CAP", InstructionType = "Limit", IsStartTime = "Y", StartTime = "Now",
                IsEndTimeEOD = "Y", Account = "SCHEME1", InstMember = Institution, InstTrader = Dealer, BoltMember = Broker, BoltTrader = BrokerTrader, InstructionStatus = "AR",
            };
        }

        /// <summary>
        /// The Instruction Acknowledgement window's view model as the window makes it when opened:
        /// its own constructor, which loads the rows received and subscribes to the splits pushed
        /// and to the server's answers, then stops where it looks for its window's resources (no
        /// window here). Its subscriptions are dropped with the terminal.
        /// </summary>
        internal static InstitutionInstructionListAcknowledgeViewModel Acknowledgement(ServerSession session)
        {
            // Collects the statics that the view model's constructor subscribes to, so they can be
            // put back when the session ends.
            var subscriptions = new INSTLogonScreenTests.Restore();
            // The constructor adds handlers to these MainWindowVM events. Putting the events back
            // removes those handlers, so pushes in later tests do not reach this half-made view
            // model.
            foreach (string subscription in new[] { "OnSplitInstructionModelReceive", "OnSplitInstructionModelResponse" })
                subscriptions.Static(typeof(MainWindowVM), subscription);
            subscriptions.Static(typeof(InstitutionInstructionListViewModel), "OnTradeReceive");
            // Also static, and also restored, so whatever the constructor leaves in it does not
            // carry into other tests.
            subscriptions.Static(typeof(InstitutionInstructionListAcknowledgeViewModel), "LoadColumnProfiling");
            // Ties the restore to the session's Dispose, so it runs when the terminal is disposed
            // at the end of the test.
            session.Keep(subscriptions);
            // An uninitialized instance, so the real constructor can then be run on this very
            // object.
            var acknowledge = InstitutionTerminal.WithoutWindow<InstitutionInstructionListAcknowledgeViewModel>();
            // ConstructorInfo.Invoke(object, args) runs the constructor on the existing instance.
            // A throw inside it comes back wrapped in TargetInvocationException, which
            // Record.Exception captures instead of failing the test.
            Exception stopped = Record.Exception(() => typeof(InstitutionInstructionListAcknowledgeViewModel).GetConstructor(Type.EmptyTypes).Invoke(acknowledge, null));
            // Requiring the inner NullReferenceException means the constructor stopped at the
            // lookup of its window's resources. Any other failure makes the test fail here.
            Assert.IsType<NullReferenceException>(stopped.InnerException);
            // The returned view model has its rows loaded and its subscriptions live, even though
            // its constructor did not finish.
            return acknowledge;
        }

        /// <summary>The acknowledge window's Accept on the row, chosen in its grid.</summary>
        internal static void Accept(InstitutionInstructionListAcknowledgeViewModel acknowledge, MainInstructionModel received)
        {
            // The single selection and the selection list are both set, as the grid sets them when
            // one row is clicked.
            acknowledge.SelectedAcknowledgeInstruction = received;
            acknowledge.SelectedAcknowledgeInstructionList = new ObservableCollection<MainInstructionModel> { received };
            // Runs on the session's window thread, where a click on Accept would run.
            ServerSession.OnWindowThread(() => acknowledge.AcceptCommand.Execute(null));
        }

        /// <summary>
        /// The broker accepts a pushed split of 400 and hands 300 of it to terminal T2. A position
        /// of 200 at 2495.50 is posted against it, then a fresh download rebuilds the instruction,
        /// the hand-over and the position.
        /// </summary>
        [Fact]
        public void AnAcceptedSplitIsHandedToAnotherTerminalWhosePositionIsKeptAndBothComeWithTheNextLogon()
        {
            using (var terminal = new InstitutionTerminal())
            using (var institution = new OtherUser(terminal.Session.INSTPort, Institution, Dealer))
            {
                // This session is the broker's: its logon below makes the institution server push
                // splits to it.
                ServerSession session = terminal.Session;
                BrokerLogOn(session);
                int parentID;
                // The institution side makes a parent of 1000 and a split of 400 to the broker.
                // The parent's ID is returned through the out parameter.
                int splitID = PushSplitToBroker(institution, out parentID);
                MainInstructionModel received = null;
                // The pushed split lands in the acknowledge memory on the receive path. The parent
                // ID is compared to make sure it is this test's split.
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.AcknowledgeInstructionMemory.TryGetValue(splitID, out received) && received.ParentInstructionID == parentID));
                Accept(Acknowledgement(session), received);
                // Once accepted, the split moves to InstructionMemory as the same object that was
                // received.
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.InstructionMemory.TryGetValue(splitID, out MainInstructionModel kept) && ReferenceEquals(kept, received)));

                // The other terminal and position windows' view models (their constructors look
                // for their windows), as those windows make them.
                var handOver = (OtherTerminalVM)RuntimeHelpers.GetUninitializedObject(typeof(OtherTerminalVM));
                // Both view models are made without their constructors, which look for their
                // windows.
                var position = (OtherTerminalPositionVM)RuntimeHelpers.GetUninitializedObject(typeof(OtherTerminalPositionVM));
                OtherTerminalVM._getinstance = handOver;
                // Unlike OtherTerminalVM's public field, this singleton field is private, so it is
                // set by reflection. Both are cleared in the finally block.
                FieldInfo positionInstance = typeof(OtherTerminalPositionVM).GetField("_getinstance", BindingFlags.Static | BindingFlags.NonPublic);
                positionInstance.SetValue(null, position);
                try
                {
                    // The form's text boxes, as strings: hand 300 of the split to terminal T2,
                    // with an empty market volume and remark.
                    handOver.txtInstructionId = splitID.ToString();
                    handOver.txtQuantity = "300";
                    handOver.txtTerminalName = "T2";
                    handOver.TxtBoxMktVolume = string.Empty;
                    handOver.txtRemark = string.Empty;
                    handOver.btnSubmit.Execute("Add");
                    // The hand-over answers with 4037. Code 0 means the server accepted it.
                    Assert.Equal(0, session.Next<EOtherTerminalOrderResponse>(4037).ReplyCode);
                    Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(splitID)));
                    // The hand-over is reflected in the received instance itself: 300 went to T2,
                    // and 400 - 300 leaves 100 pending.
                    Assert.Equal(300, received.OtherTerminalQuantity);
                    Assert.Equal(100, received.PendingQuantity);

                    // Position for the split at an average price of 2495.50.
                    position.txtInstructionId = splitID.ToString();
                    position.txtPosition = "400";
                    position.txtAvgPrice = "2495.50";
                    // The first attempt of 400, the whole split, is refused while 300 went to T2.
                    // The next attempt, 200, is accepted. txtReply is shown if it fails.
                    Assert.False(position.SubmitPosition("A"));
                    position.txtPosition = "200";
                    Assert.True(position.SubmitPosition("A"), position.txtReply);
                    // The reply's handler drops the selection of the open position window, so it
                    // is not followed here.
                    Assert.Equal(0, session.Next<EOtherTerminalPositionResponse>(4038).ReplyCode);
                    // The reply is heard before its handler keeps the position: it is done before the next logon.
                    ServerSession.Drain();
                    // Read from the position kept by the reply's handler, which has run once Drain
                    // returns.
                    Assert.Equal(200, MemoryManager.DummyOtherTerminalPositionDictionary.IncreamentalQuantity);
                    // The server's split counts the 200 as traded.
                    Assert.Equal(200, session.Server.Splits[splitID].TradedQuantity);
                    // The average price is kept scaled by 100: 2495.50 becomes 249550. The key is
                    // the split ID with "_1", the same key the client's position dictionary uses
                    // below.
                    Assert.Equal(249550, session.Server.Positions[splitID + "_1"].AvgRate);

                    // The broker's next logon: its download (as the logon's download thread runs
                    // it, started after a window that can't be made here) gives back the
                    // instruction, its hand-over and the position.
                    MainWindowVM.GetInstance.InstructionMemory.Clear();
                    MainWindowVM.GetInstance.OtherTerminalInstructionMemory.Clear();
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary.Clear();
                    // Called directly, as the logon's download thread calls it.
                    CommonFrontEnd.ViewModel.PersonalDownload.PersonalDownloadVM.QueryINSTPersonalDownload();
                    // Only the position is polled. The instruction and hand-over memories are read
                    // straight after it.
                    Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(splitID + "_1")));
                    MainInstructionModel instruction = MainWindowVM.GetInstance.InstructionMemory[splitID];
                    // The instruction comes back with its status and quantities: Accepted, 300
                    // handed over, and 400 - 300 = 100 pending.
                    Assert.Equal(InstructionStatus.Accepted, instruction.InstructionStatus);
                    Assert.Equal(300, instruction.OtherTerminalQuantity);
                    Assert.Equal(100, instruction.PendingQuantity);
                    Assert.Equal("T2", MainWindowVM.GetInstance.OtherTerminalInstructionMemory[splitID].TerminalName);
                    Assert.Equal(200, MainWindowVM.GetInstance.OtherTerminalPositionDictionary[splitID + "_1"].OtherTerminalTradedQuantity);
                    // The download formats the average price with four decimals: 249550 becomes
                    // "2495.5000".
                    Assert.Equal("2495.5000", MainWindowVM.GetInstance.OtherTerminalPositionDictionary[splitID + "_1"].OtherTerminalAvgPrice);
                }
                finally
                {
                    // Both singletons are cleared even when an assertion fails, so later tests do
                    // not reuse these half-made view models.
                    OtherTerminalVM._getinstance = null;
                    positionInstance.SetValue(null, null);
                }
            }
        }

        /// <summary>
        /// A chat line from the broker reaches the dealer's conversation, and a fresh logon's
        /// download brings the line back.
        /// </summary>
        [Fact]
        public void AChatMessageFromTheBrokerIsDeliveredToTheDealersConversationAndComesWithTheNextLogon()
        {
            using (var terminal = new InstitutionTerminal())
            using (var broker = new OtherUser(terminal.Session.INSTPort, Broker, BrokerTrader))
            {
                // The server's empanelment table for the institution holds the broker. The
                // download turns it into the BrokerEmpanelmentMemory entry checked below.
                terminal.Session.Server.Empanelled[Institution] = new Dictionary<int, EInstituteBrokerEmpanelmentRequest> { { Broker, new EInstituteBrokerEmpanelmentRequest { BrokerID = Broker, BrokerEmpanelShortName = "ALPHA", Exchange = "ZALVITRO", EmpaneledBrokerStatus = 1, EmpaneledBrokerType = 1 } } };
                ServerSession session = LogOn(terminal);
                // String concatenation from the left: "50000" + 301 + 1001 + 1 gives
                // "5000030110011", the key the chat memory uses for this dealer and broker trader
                // pair.
                string conversation = Institution.ToString() + Dealer + Broker + BrokerTrader;
                // Sent raw by the broker's OtherUser to the dealer, with message type 1 and an
                // empty timestamp.
                broker.Send(new InstChatRequest { TargetMember = Institution, TargetTrader = Dealer, ChatMessageType = 1, ChatMessage = "Split 7 worked at 2495.50", ChatMessageTimeStamp = string.Empty });

                // The sender gets its own message back as a 4075 as well, and that is read first.
                Assert.Equal("Split 7 worked at 2495.50", broker.Next<InstChatRequestUMS>(4075).ChatMessage);
                // The dealer's session receives the relayed 4075, whose source is the broker.
                InstChatRequestUMS relayed = session.Next<InstChatRequestUMS>(4075);
                Assert.Equal(Broker, relayed.SourceMember);
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.ChatDictionary.ContainsKey(conversation)));
                // Polled above because the line is stored on the receive path. There is exactly
                // one line in the conversation.
                ChatWindowModel line = MainWindowVM.GetInstance.ChatDictionary[conversation].Single();
                Assert.Equal("Split 7 worked at 2495.50", line.Text);
                // "0" marks a line received on this terminal. The next test finds "1" on a line
                // the dealer sent.
                Assert.Equal("0", line.ChatFlag);
                // The time is kept as hours and minutes, for example "09:05".
                Assert.Matches("^[0-2][0-9]:[0-5][0-9]$", line.Time);
                // What the chat window's contacts are made of (its constructor looks for the
                // window): the broker's trader and its empanelment, as the download gives them.
                Assert.True(MainWindowVM.GetInstance.TraderMemory.ContainsKey(Broker * 100000 + BrokerTrader));
                // Convert.ToInt64("50000" + "1001") gives the key 500001001. The trader key above
                // is 1001 * 100000 + 1 = 100100001.
                Assert.True(MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(Convert.ToInt64(Institution.ToString() + Broker)));

                // Cleared so that only the next logon's download can bring the conversation back.
                MainWindowVM.GetInstance.ChatDictionary.Clear();
                terminal.LogOn();
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.ChatDictionary.ContainsKey(conversation)));
                Assert.Equal("Split 7 worked at 2495.50", MainWindowVM.GetInstance.ChatDictionary[conversation].Single().Text);
            }
        }

        /// <summary>
        /// The dealer chats with the trader of a broker logged on at the institution server.
        /// The terminal learns the broker's logon from its empanelment's reply (the Broker
        /// Empanelment window's Submit of the ticked broker), which the chat window's contacts and
        /// its Send read. The two windows' constructors can't run here: their view models are made
        /// as the windows make them (GetInstance), and Send finds no conversation pane to scroll.
        /// </summary>
        [Fact]
        public void TheDealersChatReachesABrokerTraderLoggedOnAsTheBrokersEmpanelmentTells()
        {
            // The dealer chats to the broker's trader, whose logon state the terminal learns from
            // the empanelment reply.
            using (var terminal = new InstitutionTerminal())
            using (var broker = new OtherUser(terminal.Session.INSTPort, Broker, BrokerTrader))
            {
                // The empanelment the download and the empanelment window work from, with a value
                // limit of 10.
                terminal.Session.Server.Empanelled[Institution] = new Dictionary<int, EInstituteBrokerEmpanelmentRequest> { { Broker, new EInstituteBrokerEmpanelmentRequest { BrokerID = Broker, BrokerEmpanelShortName = "ALPHA", Exchange = "ZALVITRO", ValueLimit = 10, EmpaneledBrokerStatus = 1, EmpaneledBrokerType = 1 } } };
                // The broker's OtherUser logs on at the institution server directly, so the server
                // counts it as logged on.
                broker.Send(new EAuthenticationINSTRequest { SourceMember = Broker, SourceTrader = BrokerTrader, Password = "Pass@123" });
                Assert.Equal(0, broker.Next<EAuthenticationINSTResponse>(4010).ReplyCode);
                // The dealer logs on with every right. Then a parent and a split to the broker are
                // made before the contacts are read.
                ServerSession session = LogOn(terminal);
                SendSplit(session, NewParent(session, "1000"), "400");
                // Cleared so that GetInstance builds a fresh view model, which fills the static
                // contact lists from the memories as they are now.
                ChatWindowVM._getinstance = null;
                ChatWindowVM chat = ChatWindowVM.GetInstance;
                // The contact's ID is built from the left: 1001 + " - " + 1 gives "1001 - 1".
                UserChatModel contact = ChatWindowVM.UsersList.Single(u => u.UserMemberId == Broker + " - " + BrokerTrader);
                Assert.Equal("1", contact.BrokerLoggedIN);

                // A fresh empanelment view model, whose mapped list holds only the broker. The
                // broker is ticked as a user would tick it.
                BrokerEmpanelmentVM._getinstance = null;
                BrokerEmpanelmentVM.GetInstance.MappedBrokerList.Single().Isselected = true;
                ServerSession.OnWindowThread(() => BrokerEmpanelmentVM.GetInstance.SubmitCommand.Execute(null));
                // The 4025 reply counts one logged-on broker.
                Assert.Equal(1, session.Next<EInstituteBrokerEmpanelmentResponse>(4025).LoginStatusCount);
                // The reply's handler updates the contact itself, changing its BrokerLoggedIN from
                // "1" to "0".
                Assert.True(ServerSession.Eventually(() => contact.BrokerLoggedIN == "0"));

                // Picks the normal list and the contact, then sets the static message text the
                // Send command reads.
                chat.NormalListChecked = true;
                chat.SelectedUser = contact;
                ChatWindowVM.message = "Please work the split by noon";
                ServerSession.OnWindowThread(() => chat.SendCommand.Execute(null));
                // The broker's side receives the line as a 4075 from the institution's dealer.
                InstChatRequestUMS received = broker.Next<InstChatRequestUMS>(4075);
                Assert.Equal("Please work the split by noon", received.ChatMessage);
                Assert.Equal(Institution, received.SourceMember);
                Assert.Equal(Dealer, received.SourceTrader);
                // The sent line is stored in the dealer's conversation with flag "1", under the
                // same key form as the received line in the previous test.
                Assert.Equal("1", MainWindowVM.GetInstance.ChatDictionary[Institution.ToString() + Dealer + Broker + BrokerTrader].Single().ChatFlag);
            }
        }

        /// <summary>
        /// A parent from the form is kept under the server's ID, can be changed only to a quantity
        /// at least as large as what is split, and is checked for a numeric quantity.
        /// </summary>
        [Fact]
        public void AParentFromTheFormIsKeptUnderTheServersIDAndChangedWithinWhatIsSplit()
        {
            using (var terminal = new InstitutionTerminal())
            {
                ServerSession session = LogOn(terminal);
                int parentID = NewParent(session, "1000");
                // The server keeps the quantity as entered and the price scaled: 2500 becomes
                // 250000.
                Assert.Equal(1000, session.Server.Parents[parentID].Quantity);
                Assert.Equal(250000, session.Server.Parents[parentID].Price);
                // Before any split, the whole 1000 is pending.
                Assert.Equal("1000", MainWindowVM.GetInstance.ParentInstructionMemory[parentID].PendingQuantity);

                // 400 of it split: a change to 1200 leaves 800 pending, one to 300 is refused.
                MainWindowVM.GetInstance.ParentInstructionMemory[parentID].PendingQuantity = "600";
                // Switched to update mode for the parent just made. In this mode Submit checks the
                // new quantity against what is already split.
                InstitutionParentInstructionViewModel form = InstitutionParentInstructionViewModel.GetInstance;
                form.IsUpdateParentInstruction = true;
                form.SelectedParentInstructionId = parentID;
                // 1000 - 600 pending means 400 is split, so a new quantity of 300 is below it and
                // refused before anything is sent.
                form.Quantity = "300";
                Assert.False(form.Submit());
                Assert.Equal("Quantity is less than the quantity already split.", form.ReplyMessage);

                // 1200 is accepted. The stored pending quantity becomes 1200 - 400 split = 800,
                // and the server keeps 1200.
                form.Quantity = "1200";
                Assert.True(form.Submit(), form.ReplyMessage);
                Assert.Equal(0, session.Next<EInstituteParentInstructionResponse>(4031).ReplyCode);
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.ParentInstructionMemory[parentID].PendingQuantity == "800"));
                Assert.Equal(1200, session.Server.Parents[parentID].Quantity);
                // Cleared before the next check, so the update mode and selected ID do not stay in
                // place.
                form.Clear();

                form.ScripCode = "500325";
                // A quantity that is not a number is refused by Submit, with its own message.
                form.Quantity = "ten";
                Assert.False(form.Submit());
                Assert.Equal("Enter a valid quantity.", form.ReplyMessage);
            }
        }

        /// <summary>
        /// A split the dealer sends reaches the broker it names, and a split larger than what is
        /// left of the parent is refused.
        /// </summary>
        [Fact]
        public void ASplitReachesTheBrokerItNamesWithinTheParentsQuantity()
        {
            using (var terminal = new InstitutionTerminal())
            using (var broker = new OtherUser(terminal.Session.INSTPort, Broker, BrokerTrader))
            {
                ServerSession session = LogOn(terminal);
                int parentID = NewParent(session, "1000");

                MainInstructionModel split = SendSplit(session, parentID, "400");
                // The server records which institution sent the split.
                Assert.Equal(Institution, session.Server.Splits[split.SplitInstructionID].InstMember);

                // The broker's OtherUser receives the push as a 4033 holding one record, with the
                // quantity and the scaled price.
                SplitInstructionDetailsUMS pushed = broker.Next<SplitInstructionDetailsUMS>(4033);
                var record = (SplitInstructionDetailsUMSGrp)pushed.lstSplitInstructionDetailsUMSGrp.Single();
                Assert.Equal(split.SplitInstructionID, record.SplitInstructionID);
                Assert.Equal(400, record.Quantity);
                Assert.Equal(250000, record.ConditionPrice);
                Assert.Equal("AR", record.InstructionStatus);

                // 700 more than the 600 left: the server refuses it.
                new INSTAuthenticationProcessor().ProcessInstitueSplitInstructionRequest(Split(parentID, "700"));
                // 1000 - 400 already split leaves 600, so a split of 700 gets a non-zero reply
                // code.
                Assert.NotEqual(0, session.Next<EInstituteSplitInstructionResponse>(4032).ReplyCode);
            }
        }

        /// <summary>
        /// The broker accepts a pushed split from its acknowledge window. The split joins its
        /// instruction list with a two-entry history, and a later increment is shown for
        /// acknowledgement again.
        /// </summary>
        [Fact]
        public void ABrokerAcceptsASplitPushedToItWhichJoinsItsInstructionsWithItsHistory()
        {
            using (var terminal = new InstitutionTerminal())
            using (var institution = new OtherUser(terminal.Session.INSTPort, Institution, Dealer))
            {
                ServerSession session = terminal.Session;
                BrokerLogOn(session);
                // The broker's Instruction Acknowledgement window is open.
                InstitutionInstructionListAcknowledgeViewModel acknowledge = Acknowledgement(session);
                int parentID;
                // Pushed only after the acknowledge view model has subscribed, so the push reaches
                // its list.
                int splitID = PushSplitToBroker(institution, out parentID);

                MainInstructionModel received = null;
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.AcknowledgeInstructionMemory.TryGetValue(splitID, out received) && received.ParentInstructionID == parentID));
                // The acknowledge list holds the very object in the memory, and its count matches.
                Assert.True(ServerSession.Eventually(() => acknowledge.AcknowledgeInstructionList.Contains(received) && acknowledge.AcknowledgeInstructionCount == 1));
                // A pushed split arrives as status N with request type Add, and the 250000 price
                // is shown as "2500.00".
                Assert.Equal(InstructionStatus.N, received.InstructionStatus);
                Assert.Equal("Add", received.RequestType);
                Assert.Equal("400", received.SplitQuantity);
                Assert.Equal("2500.00", received.ConditionPrice);

                // No Instructions window was opened in this session: Accept makes its view model.
                InstitutionInstructionListViewModel._getinstance = null;
                // _getinstance was set to null just before, so Accept builds the Instructions view
                // model itself. The assertion at the Same check below reads that instance.
                Accept(acknowledge, received);

                // The broker's answer goes out as a 4034. Code 0 means the server accepted it.
                Assert.Equal(0, session.Next<ETraderSplitInstructionResponse>(4034).ReplyCode);
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.InstructionMemory.TryGetValue(splitID, out MainInstructionModel kept) && ReferenceEquals(kept, received)));
                // The whole 400 is pending, since nothing has been ordered yet.
                Assert.Equal(400, received.PendingQuantity);
                // The institution's side receives a 4033 with the accepted status and quantity.
                var answer = (SplitInstructionDetailsUMSGrp)institution.Next<SplitInstructionDetailsUMS>(4033).lstSplitInstructionDetailsUMSGrp.Single();
                Assert.Equal("Accepted", answer.InstructionStatus);
                Assert.Equal(400, answer.AcceptedQuantity);

                // The answered split leaves the window's list and its count, so Accept again
                // finds nothing to send.
                Assert.True(ServerSession.Eventually(() => acknowledge.AcknowledgeInstructionList.Count == 0 && acknowledge.AcknowledgeInstructionCount == 0));
                // Once answered, the split also leaves the acknowledge memory, which is why a
                // second Accept finds nothing.
                Assert.False(MainWindowVM.GetInstance.AcknowledgeInstructionMemory.ContainsKey(splitID));
                Accept(acknowledge, received);
                Assert.Equal("No instruction is present to Accept.", acknowledge.ReplyMessage);

                // That view model holds it in the list which the Instructions window's opener
                // binds to the window's grid (refresh; the window can't be made here).
                InstitutionInstructionListViewModel list = InstitutionInstructionListViewModel.GetInstance;
                // The same object, not a copy, is in the Instructions list.
                Assert.Same(received, list.InstitutionInstructionList.Single());

                // View History on the instruction list (the history window is made as it
                // makes its view model; the command stops at the lookup of the history window,
                // after its request) is off until the history lands.
                var history = (ViewHistoryVM)RuntimeHelpers.GetUninitializedObject(typeof(ViewHistoryVM));
                // The list is set by hand because the constructor, which looks for its window, did
                // not run.
                history.ViewHistoryList = new ObservableCollection<MainInstructionModel>();
                ViewHistoryVM._getinstance = history;
                // View History acts on the selected instruction.
                list.SelectedInstitutionInstruction = received;
                try
                {
                    ServerSession.OnWindowThread(() =>
                    {
                        // The command sends its request and then throws at the lookup of the
                        // history window. The button is off from that point.
                        Assert.Throws<NullReferenceException>(() => list.ViewHistoryCommand.Execute(null));
                        Assert.False(list.IsViewHistoryEnabled);
                    });
                    // Two entries, one for the push and one for the accept. The button comes back
                    // on once they land.
                    Assert.True(ServerSession.Eventually(() => history.ViewHistoryList.Count == 2 && list.IsViewHistoryEnabled));
                    Assert.Equal(new[] { InstructionStatus.AR, InstructionStatus.Accepted }, history.ViewHistoryList.Select(v => v.InstructionStatus).ToArray());
                    Assert.All(history.ViewHistoryList, v => Assert.Equal("Add", v.RequestType));
                }
                finally
                {
                    // Both singletons are cleared even on failure, so later tests build their own.
                    ViewHistoryVM._getinstance = null;
                    InstitutionInstructionListViewModel._getinstance = null;
                }

                // The institution then adds 100 to the split: the change is shown to acknowledge.
                institution.Send(SplitToBroker("U", parentID, splitID, 100));
                // The change goes through as a 4032 on the institution side.
                Assert.Equal(0, institution.Next<EInstituteSplitInstructionResponse>(4032).ReplyCode);
                Assert.True(ServerSession.Eventually(() => acknowledge.AcknowledgeInstructionList.Any(r => r.SplitInstructionID == splitID && r.RequestType == "Update" && r.SplitIncreamentalQuantity == 100)));
                // Only the changed split is waiting, so the count is back to 1.
                Assert.Equal(1, acknowledge.AcknowledgeInstructionCount);
            }
        }

        /// <summary>
        /// The menu's Instructions makes the list's view model before its window (the opener takes
        /// GetInstance, then shows the window); here the opener stops at the window's constructor,
        /// before refresh keeps the window for the rows that come. A split the broker accepts
        /// after joins the list that refresh and the rows' rebinding give the window's grid.
        /// </summary>
        [Fact]
        public void TheInstructionsWindowOpenedOnAnEmptyListShowsTheSplitsAcceptedAfterIt()
        {
            // The Instructions window opened before any split arrives still receives splits
            // accepted afterwards, in the view model it was opened with.
            using (var terminal = new InstitutionTerminal())
            using (var institution = new OtherUser(terminal.Session.INSTPort, Institution, Dealer))
            {
                // No Instructions window was opened in this session.
                terminal.Restore.Static(typeof(InstitutionInstructionListViewModel), "_getinstance");
                // Put back by the terminal's Restore at the end. It is cleared here so the menu
                // command has to build the view model.
                InstitutionInstructionListViewModel._getinstance = null;
                ServerSession session = terminal.Session;
                BrokerLogOn(session);
                // The command makes the view model through GetInstance and then throws
                // TargetInvocationException while making the window.
                Assert.Throws<TargetInvocationException>(() => MainWindowVM.GetInstance.InstructionCommand.Execute(null));
                // The view model the opener made stays in the singleton field, with an empty list.
                InstitutionInstructionListViewModel list = InstitutionInstructionListViewModel._getinstance;
                Assert.Empty(list.InstitutionInstructionList);

                int parentID;
                int splitID = PushSplitToBroker(institution, out parentID);
                MainInstructionModel received = null;
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.AcknowledgeInstructionMemory.TryGetValue(splitID, out received)));
                Accept(Acknowledgement(session), received);
                Assert.Equal(0, session.Next<ETraderSplitInstructionResponse>(4034).ReplyCode);
                // The accepted split appears in the list made before it arrived, and the count
                // follows.
                Assert.True(ServerSession.Eventually(() => list.InstitutionInstructionList.Contains(received) && list.InstitutionInstructionCount == 1));
                // GetInstance returns the existing view model rather than building a new one.
                Assert.Same(list, InstitutionInstructionListViewModel.GetInstance);
            }
        }

        /// <summary>
        /// A split deleted with a reason reaches the broker with the delete flag and the reason.
        /// </summary>
        [Fact]
        public void ASplitDeletedWithAReasonReachesTheBrokerWithIt()
        {
            using (var terminal = new InstitutionTerminal())
            using (var broker = new OtherUser(terminal.Session.INSTPort, Broker, BrokerTrader))
            {
                ServerSession session = LogOn(terminal);
                int parentID = NewParent(session, "1000");
                MainInstructionModel split = SendSplit(session, parentID, "400");
                // The add's push is read and thrown away, so the next 4033 read is the delete's.
                broker.Next<SplitInstructionDetailsUMS>(4033);

                // The delete reason is a singleton's field, set as its dialog sets it.
                SplitDeleteReasonVM.GetInstance.SplitDeleteReason = "Client withdrew the order";
                // "D" is set, as the workspace sets it before a delete.
                UtilityINST.SplitAUD = "D";
                // Made without a constructor, because the constructor looks for the workspace
                // window.
                var workspace = (InstitutionParentSplitInstructionViewModel)RuntimeHelpers.GetUninitializedObject(typeof(InstitutionParentSplitInstructionViewModel));
                workspace.GenerateDeleteRequest(split);
                // Cleared straight after, so the reason is not carried into a later delete.
                SplitDeleteReasonVM.GetInstance.SplitDeleteReason = string.Empty;

                Assert.Equal(0, session.Next<EInstituteSplitInstructionResponse>(4032).ReplyCode);
                var deleted = (SplitInstructionDetailsUMSGrp)broker.Next<SplitInstructionDetailsUMS>(4033).lstSplitInstructionDetailsUMSGrp.Single();
                Assert.Equal(split.SplitInstructionID, deleted.SplitInstructionID);
                Assert.Equal("D", deleted.AUDFlag);
                Assert.Equal("Y", deleted.IsDeleted);
                // The reason goes out in the record's Instruction field, with IsDeleted "Y".
                Assert.Equal("Client withdrew the order", deleted.Instruction);
            }
        }

        /// <summary>
        /// With randomization on in the file settings, a quick split naming no broker is sent by
        /// the server to the broker mapped to the dealer.
        /// </summary>
        [Fact]
        public void AQuickSplitUnderRandomizationGoesToABrokerMappedToTheDealer()
        {
            using (var terminal = new InstitutionTerminal())
            using (var broker = new OtherUser(terminal.Session.INSTPort, Broker, BrokerTrader))
            {
                // The admin switched randomization on in the file settings and mapped the broker
                // to the dealer.
                terminal.Session.Server.InstitutionFileSettings[Institution] = new EInstitutionSettingsRequest { IsRandomization = Convert.ToInt16(Enumerations.IsRandomization.True), InputFilePath = "", OutputFilePath = "", SFTPAddress = "", SFTPPort = "", SFTPUserName = "", SFTPPassword = "", SFTPInputFilePath = "", SFTPOutputFilePath = "" };
                // The mapping key is 50000 * 10000 + 301 = 500000301, which fits in an int.
                terminal.Session.Server.Mappings[Institution * 10000 + Dealer] = new List<int> { Broker };
                ServerSession session = LogOn(terminal);
                int parentID = NewParent(session, "1000");

                InstitutionSplitInstructionViewModel form = InstitutionSplitInstructionViewModel.GetInstance;
                form.SplitInstructionIdentifier = null;
                // A quick split of 250 at 2490 from the parent, built by the form.
                MainInstructionModel split = form.CreateQuickSplitInstructionModel(new ParentQuickSplitModel
                {
                    ParentInstructionID = parentID, BuyOrSell = "B", Quantity = "250", ConditionPrice = "2490", ListedExch = "ZALVITRO",
                });
                // The quick split names no broker (-1). The reply's TargetMember below shows that
                // the server chose the mapped broker.
                Assert.Equal(-1, split.BoltMember);
                // Sent as the quick split's SubmitParentQuickSplit sends it (see SendSplit).
                new INSTAuthenticationProcessor().ProcessInstitueSplitInstructionRequest(split);

                EInstituteSplitInstructionResponse reply = session.Next<EInstituteSplitInstructionResponse>(4032);
                Assert.Equal(0, reply.ReplyCode);
                Assert.Equal(Broker, reply.TargetMember);
                var pushed = (SplitInstructionDetailsUMSGrp)broker.Next<SplitInstructionDetailsUMS>(4033).lstSplitInstructionDetailsUMSGrp.Single();
                Assert.Equal(reply.SplitInstructionID, pushed.SplitInstructionID);
                Assert.Equal(250, pushed.Quantity);
                // 2490 reaches the broker scaled by 100, as 249000.
                Assert.Equal(249000, pushed.ConditionPrice);
            }
        }

        /// <summary>
        /// A bulk price change sends each selected split again as an update with the new price and
        /// its own quantity.
        /// </summary>
        [Fact]
        public void ABulkPriceChangeSendsEachSplitWithItsNewPrice()
        {
            using (var terminal = new InstitutionTerminal())
            using (var broker = new OtherUser(terminal.Session.INSTPort, Broker, BrokerTrader))
            {
                ServerSession session = LogOn(terminal);
                int parentID = NewParent(session, "1000");
                MainInstructionModel first = SendSplit(session, parentID, "300");
                MainInstructionModel second = SendSplit(session, parentID, "200");
                // Both adds' pushes are read and thrown away, so the next reads are the updates.
                broker.Next<SplitInstructionDetailsUMS>(4033);
                broker.Next<SplitInstructionDetailsUMS>(4033);

                InstitutionSplitInstructionViewModel form = InstitutionSplitInstructionViewModel.GetInstance;
                foreach (MainInstructionModel split in new[] { first, second })
                {
                    // One change per split, all at 2450.50. Each carries the split's own quantity.
                    form.Bulk_ConditionPrice_List(new SplitBulkChangeModel
                    {
                        ParentInstructionID = parentID, SplitInstructionId = split.SplitInstructionID, BuyOrSell = "B", ScripID = "RELIANCE", ScripCode = "500325",
                        PriceCondition = PriceConditionType.CAP, ConditionPrice = "2450.50", Account = "SCHEME1", Retention = RetType.EOD,
                        InstructionType = OrderPriceType.Limit, Quantity = split.SplitQuantity, DisclosedQuantity = "0", MemberID = Broker,
                        TraderID = BrokerTrader, Remarks = string.Empty, InternalRemarksForSplit = string.Empty,
                    });
                }
                // Two submits for two changes, and each one is followed by one 4032 reply.
                form.SubmitBulkSplit();
                Assert.Equal(0, session.Next<EInstituteSplitInstructionResponse>(4032).ReplyCode);
                form.SubmitBulkSplit();
                Assert.Equal(0, session.Next<EInstituteSplitInstructionResponse>(4032).ReplyCode);

                foreach (MainInstructionModel split in new[] { first, second })
                {
                    // The updates reach the broker in the order sent, each scaled by 100 (2450.50
                    // becomes 245050) and with its quantity unchanged.
                    var changed = (SplitInstructionDetailsUMSGrp)broker.Next<SplitInstructionDetailsUMS>(4033).lstSplitInstructionDetailsUMSGrp.Single();
                    Assert.Equal(split.SplitInstructionID, changed.SplitInstructionID);
                    Assert.Equal("U", changed.AUDFlag);
                    Assert.Equal(245050, changed.ConditionPrice);
                    Assert.Equal(Convert.ToInt64(split.SplitQuantity), changed.Quantity);
                }
            }
        }

        /// <summary>
        /// The workspace's bulk price change of the splits selected there (its window can't open
        /// here: the grid is filled before the lookup of it) sends each change with the ISIN of the
        /// split's own scrip, not of the scrip the split form last showed (none yet here).
        /// </summary>
        [Fact]
        public void ABulkPriceChangeFromTheWorkspaceSendsTheSplitsOwnISIN()
        {
            // The scrip masters, read at start.
            MasterSharedMemory.ReadMarketMasters();
            // The market masters are read before the terminal, so the split's scrip can be looked
            // up for its ISIN.
            using (var terminal = new InstitutionTerminal())
            using (var broker = new OtherUser(terminal.Session.INSTPort, Broker, BrokerTrader))
            {
                ServerSession session = LogOn(terminal);
                int parentID = NewParent(session, "1000");
                int splitID = SendSplit(session, parentID, "300").SplitInstructionID;
                // The add's push is read and thrown away, so the next read is the change.
                broker.Next<SplitInstructionDetailsUMS>(4033);
                // The broker accepts it; the answer reaches the workspace's memory.
                broker.Send(new ETraderSplitInstructionRequest { NoOfRecords = 1, SplitInstructionID = splitID, ParentInstructionID = parentID, InstructionStatus = "Accepted", AUDFlag = "A" });
                Assert.Equal(0, broker.Next<ETraderSplitInstructionResponse>(4034).ReplyCode);
                MainInstructionModel split = null;
                // The workspace's memory is polled until the split shows Accepted.
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(splitID, out split) && split.InstructionStatus == InstructionStatus.Accepted));

                // The open workspace, the split selected in its grid, and the bulk change's view
                // model as its window would hold it.
                var workspace = InstitutionTerminal.WithoutWindow<InstitutionParentSplitInstructionViewModel>();
                // Put back by the terminal's Restore, like the bulk view model's singleton below.
                InstitutionParentSplitInstructionViewModel._getinstance = workspace;
                terminal.Restore.Static(typeof(SplitPriceBulkChangeVM), "_getInstance");
                SplitPriceBulkChangeVM._getInstance = InstitutionTerminal.WithoutWindow<SplitPriceBulkChangeVM>();
                workspace.SelectedSplitInstruction = split;
                // With one split selected, the button fills the static collection with a single
                // row, before it looks for the window.
                workspace.ButtonSplitBulk.Execute(null);
                Assert.Single(SplitPriceBulkChangeVM.SplitBulkChangeCollection);
                SplitPriceBulkChangeVM bulk = SplitPriceBulkChangeVM.GetInstance;
                bulk.NewPrice = "2450.50";
                // The new price is submitted from the bulk view model, as its window's button
                // would submit it.
                bulk.BulkSplitChangeSubmit.Execute(null);
                Assert.Equal(0, session.Next<EInstituteSplitInstructionResponse>(4032).ReplyCode);

                var changed = (SplitInstructionDetailsUMSGrp)broker.Next<SplitInstructionDetailsUMS>(4033).lstSplitInstructionDetailsUMSGrp.Single();
                Assert.Equal(splitID, changed.SplitInstructionID);
                Assert.Equal("U", changed.AUDFlag);
                // 2450.50 scaled by 100 gives 245050.
                Assert.Equal(245050, changed.ConditionPrice);
                Assert.Equal("INE002A01018", changed.ISIN);
            }
        }

        /// <summary>
        /// Parent and split quantities are allocated to schemes: an allocation beyond the parent's
        /// quantity is refused, and split allocations are keyed by their split.
        /// </summary>
        [Fact]
        public void AParentAndASplitAreAllocatedToSchemesWithinTheirQuantities()
        {
            // The events fire on receive threads, so the list is locked both on add and on read.
            var replies = new List<EOTParentAllocationResponse>();
            Action<object, string> parentReply = (reply, kind) => { lock (replies) replies.Add((EOTParentAllocationResponse)reply); };
            // One handler serves both events. Both are taken off again in the finally block.
            Action<object, string> splitReply = parentReply;
            INSTAuthenticationProcessor.AllocationReceived += parentReply;
            INSTAuthenticationProcessor.SplitReceived += splitReply;
            try
            {
                using (var terminal = new InstitutionTerminal())
                {
                    ServerSession session = LogOn(terminal);
                    int parentID = NewParent(session, "1000");
                    MainInstructionModel split = SendSplit(session, parentID, "400");

                    Func<string, string, ParentInstructionModel> scheme = (name, quantity) => new ParentInstructionModel
                    {
                        ParentInstructionID = parentID, SchemeName = name, AbsoluteQuantity = quantity, AUDFlag = "A",
                    };
                    // 600 of the parent's 1000 goes to SCHEME1. A further 500 to SCHEME2 would
                    // make 1100, so it is refused.
                    INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(scheme("SCHEME1", "600"), null, null, "P");
                    Assert.Equal(0, session.Next<EOTParentAllocationResponse>(4051).ReplyCode);
                    INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(scheme("SCHEME2", "500"), null, null, "P");
                    Assert.NotEqual(0, session.Next<EOTParentAllocationResponse>(4051).ReplyCode);
                    Assert.True(ServerSession.Eventually(() => { lock (replies) return replies.Count == 2; }));
                    // The parent replies are collected in order, with codes 0 and 1.
                    Assert.Equal(new[] { 0, 1 }, replies.Select(r => r.ReplyCode).ToArray());
                    // A parent allocation is keyed with -1 where a split allocation's key holds
                    // the split ID.
                    Assert.Equal(600, session.Server.Allocations[parentID + "_-1_SCHEME1"].AllocatedQuantity);

                    // The split allocation window's view model keeps the rows sent.
                    if (SplitAllocationVM.objFullListDict == null)
                        SplitAllocationVM.objFullListDict = new Dictionary<string, MainInstructionModel>();
                    // A split allocation row carries the split's ID as a string and assigns 250 to
                    // SCHEME2.
                    var row = new MainInstructionModel
                    {
                        ParentInstructionID = parentID, SplitIDcol = split.SplitInstructionID.ToString(), SchemeName = "SCHEME2", Assignedqty = "250", AUDFlag = "A",
                    };
                    // "S" selects the split path, which reads the third argument. The parent calls
                    // above passed "P" with the first.
                    INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(null, null, row, "S");
                    Assert.Equal(0, session.Next<EOTParentAllocationResponse>(4051).ReplyCode);
                    // The server keys the allocation as parent_split_scheme and records the
                    // split's broker.
                    Assert.Equal(Broker, session.Server.Allocations[parentID + "_" + split.SplitInstructionID + "_SCHEME2"].BoltMember);
                    Assert.Equal(250, session.Server.Allocations[parentID + "_" + split.SplitInstructionID + "_SCHEME2"].AllocatedQuantity);
                    // The view model's dictionary keys the same allocation in a different order:
                    // parent_scheme_split.
                    Assert.True(SplitAllocationVM.objFullListDict.ContainsKey(parentID + "_SCHEME2_" + split.SplitInstructionID));
                    // The third reply counted is the split allocation's.
                    Assert.True(ServerSession.Eventually(() => { lock (replies) return replies.Count == 3; }));
                }
            }
            finally
            {
                INSTAuthenticationProcessor.AllocationReceived -= parentReply;
                INSTAuthenticationProcessor.SplitReceived -= splitReply;
            }
        }

        /// <summary>
        /// Dummy orders and trades on an accepted instruction move its status to PE and then FE,
        /// and a fully traded instruction takes no more trades.
        /// </summary>
        [Fact]
        public void DummyOrdersAndTradesWorkAnInstructionUntilItIsFullyExecuted()
        {
            // Random().Next(100) gives 0 to 99, so the ID is between 8800 and 8899.
            int splitID = 8800 + new Random().Next(100);
            var instruction = new MainInstructionModel
            {
                SplitInstructionID = splitID, ParentInstructionID = 1, ScripCode = "500325", Quantity = "400", SplitQuantity = "400",
                PendingQuantity = 400, InstructionStatus = InstructionStatus.Accepted, IsInstructionActive = true,
            };
            MainWindowVM.GetInstance.InstructionMemory[splitID] = instruction;
            // Made without a constructor, and given the list and selection its grid would give it.
            var list = (InstitutionInstructionListViewModel)RuntimeHelpers.GetUninitializedObject(typeof(InstitutionInstructionListViewModel));
            list.InstitutionInstructionList = new ObservableCollection<MainInstructionModel> { instruction };
            list.SelectedInstitutionInstruction = instruction;

            list.OrderedQuantity = 250;
            // After the dummy order of 250, PendingQuantity reads 250 and the entry box is reset
            // to 0.
            list.DummyOrderCommand.Execute(null);
            Assert.Equal(250, instruction.PendingQuantity);
            Assert.Equal(0, list.OrderedQuantity);

            long traded = 0;
            // Counts only the trades of this test's split.
            Action<long, int> onTrade = (quantity, split) => { if (split == splitID) traded += quantity; };
            InstitutionInstructionListViewModel.OnTradeReceive += onTrade;
            try
            {
                list.TradeQuantity = 150;
                list.DummyTradeCommand.Execute(null);
                Assert.Equal(150, instruction.TradedQuantity);
                // 150 traded of 400 gives status PE.
                Assert.Equal(InstructionStatus.PE, instruction.InstructionStatus);

                list.TradeQuantity = 250;
                list.DummyTradeCommand.Execute(null);
                // A further 250 makes 400, the whole quantity, so the status becomes FE, and the
                // handler has counted 150 + 250 = 400.
                Assert.Equal(InstructionStatus.FE, instruction.InstructionStatus);
                Assert.Equal(400, traded);

                // A fully traded instruction takes no more trades.
                list.TradeQuantity = 10;
                list.DummyTradeCommand.Execute(null);
                // The 10 is not added: traded stays at 400 and the entry box is reset to 0.
                Assert.Equal(400, instruction.TradedQuantity);
                Assert.Equal(0, list.TradeQuantity);
            }
            finally
            {
                // Removed even on failure, so later tests' trades are not counted here.
                InstitutionInstructionListViewModel.OnTradeReceive -= onTrade;
            }
        }

        /// <summary>
        /// A release of transmitted quantity is refused when it is zero, empty, or beyond what is
        /// transmitted and not yet traded, and also while orders are pending.
        /// </summary>
        [Fact]
        public void TransmittedQuantityIsReleasedOnlyWithinWhatIsTransmittedAndNotTraded()
        {
            // Next(100) gives an ID between 8900 and 8999.
            int splitID = 8900 + new Random().Next(100);
            // 500 transmitted, of which 200 are traded, leaves 500 - 200 = 300 that can be
            // released.
            var instruction = new MainInstructionModel { SplitInstructionID = splitID, ScripID = "RELIANCE", Quantity = "1000", TransmittedQty = 500, TradedQuantity = 200 };
            MainWindowVM.GetInstance.InstructionMemory[splitID] = instruction;
            var release = (ReleaseTransmittedViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ReleaseTransmittedViewModel));
            release.SplitInstId = splitID;

            foreach (var attempt in new[]
            {
                Tuple.Create("000", "Cannot release the quantity"),
                Tuple.Create("", "Enter release quantity"),
                Tuple.Create("600", "Cannot release more than transmitted quantity 500"),
                Tuple.Create("400", "Can release upto 300 quantity  "),
            })
            {
                // Each attempt is compared to the exact static message, including its trailing
                // spaces: "000" counts as zero, 600 is above 500, and 400 is above 300.
                release.ReleaseQty = attempt.Item1;
                release.SubmitButton.Execute(null);
                Assert.Equal(attempt.Item2, ReleaseTransmittedViewModel.ErrorMessage);
            }

            // With 100 on the exchange, even a release within 300 is refused and TransmittedQty
            // stays at 500.
            instruction.ExchangeQuantity = 100;
            release.ReleaseQty = "100";
            release.SubmitButton.Execute(null);
            Assert.Equal("Please remove orders from pending window", ReleaseTransmittedViewModel.ErrorMessage);
            Assert.Equal(500, instruction.TransmittedQty);
        }

        /// <summary>
        /// The trades of a split are found through the slots linked to its tag, and a split with no
        /// linked slots shows none.
        /// </summary>
        [Fact]
        public void TheTradesOfASplitAreFoundWhereTheTradeMemoryKeepsThem()
        {
            // Next(500) gives an ID between 7400 and 7899.
            int splitID = 7400 + new Random().Next(500);
            int tag = CommonFunctions.CreateSplitOrderMessageTagMemory(splitID);
            var slots = new List<int>();
            foreach (int quantity in new[] { 30, 45 })
            {
                // Trade IDs 90030 and 90045 identify the two trades of 30 and 45.
                var trade = new TradeUMS { TradeID = (uint)(90000 + quantity), BSFlag = "B", ScripID = "RELIANCE", LastQty = quantity, Segment = "Equity", RateInRupeesString = "2500.00" };
                int slot;
                // The lock covers only code that locks the same dictionary. Starting at the count
                // and stepping past taken slots means no existing trade is overwritten.
                lock (MemoryManager.TradeMemoryConDict)
                {
                    slot = MemoryManager.TradeMemoryConDict.Count;
                    while (!MemoryManager.TradeMemoryConDict.TryAdd(slot, trade))
                        slot++;
                }
                // Links the slot to the split's tag. This is how AddSplitTradesinGrid finds the
                // trade.
                CommonFunctions.SyncInstTradeMemory(tag, slot);
                slots.Add(slot);
            }

            // The window's view model (its constructor looks for the window).
            var trades = (InstructionTradesVM)RuntimeHelpers.GetUninitializedObject(typeof(InstructionTradesVM));
            // Made without a constructor, because the constructor looks for its window.
            trades.AddSplitTradesinGrid(splitID);

            Assert.Equal(new uint[] { 90030, 90045 }, InstructionTradesVM.SplitTradeCollection.Select(t => t.TradeID).ToArray());
            // 30 + 45 = 75 traded.
            Assert.Equal(75, trades.TradedZalvitroQty);
            trades.AddSplitTradesinGrid(splitID + 1);
            // The collection is static. A split with no trades leaves it empty, so the previous
            // rows are not kept.
            Assert.Empty(InstructionTradesVM.SplitTradeCollection);
        }

        /// <summary>
        /// The parent batch's upload (shown with the file upload right) moves a batch file taken
        /// from the incoming to the outgoing folder of the SFTP server, with the password of the
        /// file settings the logon downloads. The server's address, user and folders are INST.ini's
        /// [IP], which no window of the program writes (the installation's).
        /// </summary>
        [Fact]
        public void ABatchFileTakenIsMovedFromTheIncomingToTheOutgoingFolderOverSftp()
        {
            // The SFTP server's two member folders map to the remote paths "/8101" and "/8102"
            // given below.
            string incoming = BroadcastHelper.Tests.ExtranetServers.MemberDir(8101);
            string outgoing = BroadcastHelper.Tests.ExtranetServers.MemberDir(8102);
            string local = Directory.CreateTempSubdirectory("ParentBatch").FullName;
            // Two batch rows, one buy and one sell, written both to the local input folder and to
            // the remote incoming folder.
            string[] rows = { "201,201,B,INE002A01018,1000,CAP,2500.00,SCHEME1,,,A", "201,201,S,INE467B01029,500,CAP,3400.00,SCHEME2,,,A" };
            File.WriteAllLines(Path.Combine(incoming, "Batch_1.csv"), rows);
            File.WriteAllLines(Path.Combine(local, "Batch_1.csv"), rows);
            using (var terminal = new InstitutionTerminal())
            {
                // The download carries these file settings. The password used for the SFTP server
                // comes from them.
                terminal.Session.Server.InstitutionFileSettings[Institution] = new EInstitutionSettingsRequest
                {
                    InputFilePath = local, OutputFilePath = "", IsSFTP = 1, SFTPAddress = "127.0.0.1", SFTPPort = BroadcastHelper.Tests.ExtranetServers.SftpPort.ToString(), SFTPUserName = BroadcastHelper.Tests.ExtranetServers.User,
                    SFTPPassword = BroadcastHelper.Tests.ExtranetServers.Password, SFTPInputFilePath = "/8101", SFTPOutputFilePath = "/8102",
                };
                LogOn(terminal);
                // With every right, the logon sets the file upload flag.
                Assert.True(MemoryManager.ParentInstructionFileUploadFlag);
                // INST.ini's [IP] settings: host, port, user, no passwordless login, and the
                // incoming and outgoing folders.
                MainWindowVM.parserINST.AddSetting("IP", "PrimaryEXTRANET", "127.0.0.1");
                MainWindowVM.parserINST.AddSetting("IP", "INSTPORT", BroadcastHelper.Tests.ExtranetServers.SftpPort.ToString());
                MainWindowVM.parserINST.AddSetting("IP", "Username", BroadcastHelper.Tests.ExtranetServers.User);
                MainWindowVM.parserINST.AddSetting("IP", "PassWordless", "False");
                MainWindowVM.parserINST.AddSetting("IP", "RemotePath", "/8101");
                MainWindowVM.parserINST.AddSetting("IP", "OutPath", "/8102");

                // Moves the file named from the local folder's listing on the remote server.
                ParentBatchVM.GetInstance.Move_Files(new DirectoryInfo(local), "Batch_1.csv");

                // The outgoing folder holds the same lines, and the incoming copy is gone.
                Assert.Equal(rows, File.ReadAllLines(Path.Combine(outgoing, "Batch_1.csv")));
                Assert.False(File.Exists(Path.Combine(incoming, "Batch_1.csv")));
            }
        }
    }
}
