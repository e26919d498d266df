/*
 * Runs the front end's auction path against the trading server that ServerSession starts: the
 * logon download, offer entry, pending-list filtering, change and delete, batches, market info in
 * the details and touchline views, and trades with their download. Each test logs on afresh
 * through LoggedOn, which first empties the static auction memories and hooks, because the server
 * numbers offers from 1 in each session and order keys are the scrip code plus that number.
 * Requests go through AuctionOrderRequestProcessor or the view models' commands. The results land
 * after those calls return, so the tests poll with ServerSession.Eventually or read replies by tag
 * with ReplyTo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Auction;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Auction;
using CommonFrontEnd.ViewModel.Profiling;
using Xunit;

namespace CommonFrontEnd.Tests.Auction
{
    /// <summary>
    /// The auction of the stand-in (stubs/TradingServer/Auction.ini: INFY wants 500 at
    /// 1350.00-1650.00, TCS 200 at 3150.00-3850.00) reached from the auction view models and
    /// processors, and its replies, market info and trades back in the auction memories.
    /// The batch and trade windows' view models look for their window in their constructors
    /// (Application.Current, which can't start here): their requests and replies are taken here
    /// as they send and read them.
    /// </summary>
    [Collection("Servers")]
    public class AuctionFlowTests : IDisposable
    {
        /// <summary>
        /// Scrip codes of the two auction scrips, used as keys into AuctionMaster; LoggedOn waits
        /// until exactly two such entries exist.
        /// </summary>
        private const int Infy = 500209;
        private const int Tcs = 532540;

        /// <summary>
        /// The offer entry's handlers of replies and broadcasts name its window, which can't load
        /// here: no later reply or broadcast may reach them.
        /// </summary>
        public void Dispose()
        {
            // Nulling the static hooks keeps a later reply or broadcast from reaching the previous
            // test's offer entry, and clearing GetInstance means the next test reads a new one.
            AuctionOrderBaseProcessor.AuctionOrderResponseReceived = null;
            AuctionOfferEntryVM.AuctionOfferEntryTouchLine = null;
            AuctionOfferEntryVM.GetInstance = null;
        }

        /// <summary>
        /// Logs on to a fresh stand-in and takes the auction's part of the personal download.
        /// </summary>
        private ServerSession LoggedOn()
        {
            // Runs Dispose first so the hooks left by any earlier test are gone before this
            // session logs on.
            Dispose();
            var session = new ServerSession();
            MasterSharedMemory.ReadMarketMasters();
            // Each test's stand-in numbers its offers from 1 again: start with the memories of a fresh session.
            MainWindowVM.AuctionMaster.Clear();
            MainWindowVM.AuctionOrderMemory.Clear();
            MainWindowVM.AuctionTradeMemory.Clear();
            BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction.Clear();
            // The offer entry shows an equity broadcast through the dispatcher, which can't run here.
            BroadcastReceiver.ScripDetails ignored;
            // TryRemove does not fail when the scrip was never broadcast.
            BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.TryRemove(Infy, out ignored);
            BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.TryRemove(Tcs, out ignored);

            // The logon's personal download asks for the auction's scrips, pending offers and trades.
            LoginScreenTests.LogOn(session, LoginScreenTests.Screen(session, "1001", "1"));
            // Offer reads AuctionMaster[scripCode], so both auction scrips must be present before
            // any test builds an offer.
            Assert.True(ServerSession.Eventually(() => MainWindowVM.AuctionMaster.Count == 2));
            return session;
        }

        /// <summary>
        /// Builds an add request with OfferId "0" and a single-space delivery type. Rates are in
        /// hundredths, so 150000 is shown as 1500.00.
        /// </summary>
        private static AuctionOrderModel Offer(int scripCode, int qty, int rate, string client = "C1")
        {
            return new AuctionOrderModel { ScripCode_l = scripCode, ScripId_ca = MainWindowVM.AuctionMaster[scripCode].ScripId_ca, OfferQty_l = qty, OfferRate_l = rate, ClientId_ca = client, DelvType_ca = " ", OfferId_l = "0" };
        }

        /// <summary>
        /// Enters an offer as the offer entry's submit sends it and waits for it in the order memory.
        /// </summary>
        private static AuctionOrderModel Add(AuctionOrderModel offer)
        {
            // The added offer is found afterwards by matching MessageTag, over a list copy of the
            // memory's values, rather than from the processor's return.
            new AuctionOrderRequestProcessor(new AddAuctionOrder()).ProcessRequest(offer);
            AuctionOrderModel added = null;
            Assert.True(ServerSession.Eventually(() => (added = MainWindowVM.AuctionOrderMemory.Values.ToList().FirstOrDefault(o => o.MessageTag == offer.MessageTag)) != null));
            return added;
        }

        /// <summary>
        /// The stand-in's reply to the request sent with the tag.
        /// </summary>
        private static T ReplyTo<T>(ServerSession session, long messageType, uint tag, Func<T, int> tagOf) where T : class
        {
            // Skips replies of the requested type whose tag differs, such as replies to earlier
            // requests. It returns only on a match and keeps calling Next until then.
            while (true)
            {
                T reply = session.Next<T>(messageType);
                if (tagOf(reply) == (int)tag)
                    return reply;
            }
        }

        [Fact]
        public void TheAuctionDownloadFillsTheAuctionMasterAndBringsBackThePendingOffers()
        {
            using (LoggedOn())
            {
                // Floor 135000 and cut-off 165000 are 1350.00 and 1650.00 in hundredths.
                AuctionScripMasterModel infy = MainWindowVM.AuctionMaster[Infy];
                Assert.Equal("INFY", infy.ScripId_ca);
                Assert.Equal(500, infy.AuctionQty_l);
                Assert.Equal(135000, infy.FloorPrice_l);
                Assert.Equal(165000, infy.CutOffRate_l);
                Assert.Equal("20261213", UtilityAuctionDetails.GetInstance.AuctionNoticeNo);
                Assert.Equal(12, UtilityAuctionDetails.GetInstance.AuctionNumber);

                AuctionOrderModel entered = Add(Offer(Infy, 100, 150000));
                // With the memory empty, the offer can only come back through the download that
                // follows.
                MainWindowVM.AuctionOrderMemory.Clear();
                MainWindowVM.SendAuctionDownloadRequest();
                AuctionOrderModel pending = null;
                // The downloaded offer returns under the same OrderKey_l and with the same
                // exchange OfferId_l that the add produced.
                Assert.True(ServerSession.Eventually(() => MainWindowVM.AuctionOrderMemory.TryGetValue(entered.OrderKey_l, out pending)));
                Assert.Equal(Enumerations.OrderExecutionStatus.AuctionExists.ToString(), pending.InternalOrderStatus);
                Assert.Equal(new[] { 100, 150000 }, new[] { pending.OfferQty_l, pending.OfferRate_l });
                Assert.Equal(entered.OfferId_l, pending.OfferId_l);
                Assert.Equal("INFY", pending.ScripId_ca);
            }
        }

        [Fact]
        public void AnOfferEnteredFromTheOfferEntryIsPendingUnderTheExchangesOfferId()
        {
            using (LoggedOn())
            {
                AuctionOfferEntryVM entry = AuctionOfferEntryVM.GetInstance;
                // Setting the scrip code fills the scrip name and the ceiling rate from the
                // auction master.
                entry.SelectedScripCode = Infy.ToString();
                Assert.Equal("INFY", entry.SelectedScripName);
                Assert.Equal("1650.00", entry.CeilingRateAuction);
                entry.OfferQty = "100";
                // The rate text 1525.50 is stored as 152550, and client c1 is stored upper-cased
                // as C1.
                entry.OfferRate = "1525.50";
                entry.ShortClientId = "c1";

                entry.LimitSubmitButton.Execute(null);

                AuctionOrderModel offer = null;
                // This is the session's first offer, so INFY's key ends in _1; the entry's
                // ErrorMsg becomes the failure message if the offer never arrives.
                Assert.True(ServerSession.Eventually(() => MainWindowVM.AuctionOrderMemory.TryGetValue(Infy + "_1", out offer)), entry.ErrorMsg);
                Assert.Equal(Enumerations.OrderExecutionStatus.AuctionExists.ToString(), offer.InternalOrderStatus);
                Assert.Equal(100, offer.OfferQty_l);
                Assert.Equal(152550, offer.OfferRate_l);
                Assert.Equal("C1", offer.ClientId_ca);
                // The reply text reaches the window through UpdateOrderResponse, which names the window and can't run here.
            }
        }

        [Fact]
        public void AnOfferOutsideTheAuctionRangeOrWithoutLogonIsRefusedBeforeItIsSentAndOneTheExchangeRefusesIsNotPending()
        {
            using (var session = LoggedOn())
            {
                AuctionOfferEntryVM entry = AuctionOfferEntryVM.GetInstance;
                entry.SelectedScripCode = Infy.ToString();
                // The count of requests the exchange session has received so far, which the next
                // two submits must leave unchanged.
                int sent = session.Server.Sessions(TradingServer.ServerKind.Exchange).Single().Received.Count;
                entry.OfferQty = "100";
                // 1700.00 is above INFY's 1650.00 ceiling.
                entry.OfferRate = "1700.00";
                entry.ShortClientId = "C1";

                entry.LimitSubmitButton.Execute(null);

                Assert.StartsWith("Invalid Rate - Outside the auction range", entry.ErrorMsg);
                // A locally refused submit leaves the submit button enabled.
                Assert.True(entry.addbuttonenable);

                // The logged-in flag is shared state, so it is turned off for a single submit and
                // restored before anything can fail.
                UtilityLoginDetails.GETInstance.IsLoggedIN = false;
                entry.OfferRate = "1500.00";
                entry.LimitSubmitButton.Execute(null);
                UtilityLoginDetails.GETInstance.IsLoggedIN = true;
                Assert.Equal("Not logged in to the exchange", entry.ErrorMsg);
                Assert.Equal(sent, session.Server.Sessions(TradingServer.ServerKind.Exchange).Single().Received.Count);

                // More than the auction wants passes no check of the program but the exchange's.
                AuctionOrderModel refused = Offer(Tcs, 300, 360000);
                // Sent straight through the processor, 300 exceeds TCS's 200. The exchange refuses
                // it, the dummy entry kept under the message tag goes, and nothing joins the order
                // memory.
                new AuctionOrderRequestProcessor(new AddAuctionOrder()).ProcessRequest(refused);
                EADDOrderReply reply = ReplyTo<EADDOrderReply>(session, 10001, refused.MessageTag, r => r.MsgTag_l);
                Assert.NotEqual(0, reply.ReplyCode_s);
                Assert.Equal("Offer quantity exceeds auction quantity", reply.ReplyText_ca);
                Assert.True(ServerSession.Eventually(() => !MemoryManager.AuctionDummyOrderMemory.ContainsKey(refused.MessageTag)));
                Assert.Empty(MainWindowVM.AuctionOrderMemory);
            }
        }

        /// <summary>
        /// Selects the offers' rows as the pending window's grid hands its selection on: the first
        /// as SelectedItem, all as SelectedItemsList.
        /// </summary>
        private static void Select(AuctionPendingVM pending, params string[] keys)
        {
            // Rows are taken in collection order, not in the order of keys.
            List<Auction_Pending_Model> rows = pending.AuctionPendingCollection.Where(r => keys.Contains(r.OrderKey)).ToList();
            pending.SelectedRow = rows[0];
            // Cleared first so an earlier selection does not carry over.
            pending.SelectedValue.Clear();
            rows.ForEach(pending.SelectedValue.Add);
        }

        [Fact]
        public void PendingOffersAreFilteredFromTheBoxesAndTheSelectedOnesChangedRemovedFromTheBulkChangeAndDeleted()
        {
            using (var session = LoggedOn())
            {
                AuctionOrderModel offer = Add(Offer(Infy, 100, 150000));
                AuctionOrderModel other = Add(Offer(Tcs, 20, 350000, "C2"));
                string key = offer.OrderKey_l;
                AuctionPendingVM pending = AuctionPendingVM.GetInstance;
                // The Scrip Code and Client boxes filter the offers when they lose focus (FocusLost).
                pending.ScripCodeFilterTxt = "inf";
                // "inf" finds INFY, so the scrip filter ignores case and matches part of the text.
                // With "5325" and "c2" together, only the TCS offer of client C2 remains.
                pending.FocusLost.Execute(null);
                Assert.Equal(new[] { key }, pending.AuctionPendingCollection.Select(r => r.OrderKey));
                pending.ScripCodeFilterTxt = "5325";
                pending.ClientIDFilterTxt = "c2";
                pending.FocusLost.Execute(null);
                Assert.Equal(new[] { other.OrderKey_l }, pending.AuctionPendingCollection.Select(r => r.OrderKey));
                // Emptying both boxes brings back both offers.
                pending.ScripCodeFilterTxt = pending.ClientIDFilterTxt = string.Empty;
                pending.FocusLost.Execute(null);
                Assert.Equal(2, pending.AuctionPendingCollection.Count);

                pending.SelectedValue.Clear();
                // With nothing selected, Change only sets the reply text.
                pending.btnChangeClick.Execute(null);
                Assert.Equal("No Offer selected.", pending.txtReply);

                // Selecting a row fills the edit boxes from it; a rate of 150000 shows as
                // "1500.00".
                Select(pending, key);
                Assert.Equal(new[] { "INFY", "100", "1500.00" }, new[] { pending.txtScripId, pending.txtQty, pending.txtRate });
                pending.txtQty = "150";
                pending.txtRate = "1490.00";
                pending.txtShortClientId = "C2";
                pending.btnChangeClick.Execute(null);
                // After the rate changes in memory, the server's offer, looked up by its numeric
                // id, must hold 150 and the pending row must show it.
                Assert.True(ServerSession.Eventually(() => MainWindowVM.AuctionOrderMemory[key].OfferRate_l == 149000), pending.txtReply);
                Assert.Equal(150, session.Server.Offers[int.Parse(offer.OfferId_l)].Qty);
                Assert.True(ServerSession.Eventually(() => pending.AuctionPendingCollection.Any(r => r.OrderKey == key && r.OfferQuantity == 150)));

                // A client typed in lower case with spaces is sent as the client profile's complete id.
                string clientFile = ClientProfilingVM.ClientFile;
                // A unique temp file keeps client C7 out of the usual profile file; the old path
                // is put back in finally.
                ClientProfilingVM.ClientFile = Path.Combine(Path.GetTempPath(), "ClientProfiling" + Guid.NewGuid().ToString("N") + ".csv");
                ClientProfilingVM profiling = ClientProfilingVM.GetInstance;
                try
                {
                    profiling.EditClient = new ClientProfilingModel { ShortClientId = "C7", CompleteClientId = "C7FULL", ClientType = "CLIENT" };
                    profiling.AddClient.Execute(null);
                    Select(pending, key);
                    pending.txtShortClientId = " c7 ";
                    pending.btnChangeClick.Execute(null);
                    Assert.True(ServerSession.Eventually(() => MainWindowVM.AuctionOrderMemory[key].ClientId_ca == "C7FULL"), pending.txtReply);
                    Assert.Equal("C7FULL", session.Server.Offers[int.Parse(offer.OfferId_l)].ClientId);
                }
                finally
                {
                    // Cleanup finds C7 by its short id before deleting it and then the temp file.
                    profiling.SelectedClient = profiling.ObjClientCollection.FirstOrDefault(c => c.ShortClientId == "C7");
                    profiling.DeleteClient.Execute(null);
                    File.Delete(ClientProfilingVM.ClientFile);
                    ClientProfilingVM.ClientFile = clientFile;
                }

                // Both selected: Intermediate fills the bulk change with them (its window can't be
                // made here), whose Remove takes off the rows its grid hands on as selected.
                Select(pending, key, other.OrderKey_l);
                AuctionIntermediateVM bulk = AuctionIntermediateVM.GetInstance;
                // populateGrid takes the rows selected in the pending list just above.
                bulk.populateGrid();
                bulk.SelectedIntermediateList.Clear();
                bulk.SelectedIntermediateList.Add(bulk.IntermediateCollection.Single(r => r.OrderKey == key));
                // Remove drops only the row handed on as selected, leaving the TCS offer in the
                // bulk change.
                bulk.btnRemove.Execute(null);
                Assert.Equal(new[] { other.OrderKey_l }, bulk.IntermediateCollection.Select(r => r.OrderKey));

                // Each delete goes once the one before is answered.
                pending.btnRemoveClick.Execute(null);
                // Both selected offers are deleted, and the reply counts 2 selected and 2 deleted.
                Assert.True(ServerSession.Eventually(() => pending.AuctionPendingCollection.Count == 0), pending.txtReply);
                Assert.Empty(session.Server.Offers);
                // The offer leaves the pending list, but the order memory keeps it marked as
                // deleted.
                Assert.Equal(Enumerations.OrderExecutionStatus.AuctionDeleted.ToString(), MainWindowVM.AuctionOrderMemory[key].InternalOrderStatus);
                Assert.Equal("Selected: 2  Deleted: 2 //OFFERS HAS CANCELLED.", pending.txtReply);

                // An offer cancelled from another screen leaves the list too.
                AuctionOrderModel third = Add(Offer(Infy, 40, 145000));
                Assert.True(ServerSession.Eventually(() => pending.AuctionPendingCollection.Any(r => r.OrderKey == third.OrderKey_l)));
                // A delete sent through the processor, not the pending view, still removes the row
                // from the list.
                new AuctionOrderRequestProcessor(new DeleteAuctionOrder()).ProcessRequest(third);
                Assert.True(ServerSession.Eventually(() => pending.AuctionPendingCollection.Count == 0));
                Assert.Equal(Enumerations.OrderExecutionStatus.AuctionDeleted.ToString(), MainWindowVM.AuctionOrderMemory[third.OrderKey_l].InternalOrderStatus);
            }
        }

        [Fact]
        public void ABatchOfOffersGoesOneAtATimeAndItsBadRowComesBackWithTheExchangesReason()
        {
            using (LoggedOn())
            {
                // The middle offer, at 1300.00, is below INFY's 1350.00 floor, so it is the row
                // the exchange refuses.
                var batch = new List<AuctionOrderModel> { Offer(Infy, 50, 140000), Offer(Infy, 50, 130000), Offer(Tcs, 20, 350000) };
                for (int i = 0; i < batch.Count; i++)
                {
                    // BatchKey ties each reply to its row of the batch.
                    batch[i].IsAuctionBatchOrder = true;
                    batch[i].BatchKey = "B" + i;
                }
                var replies = new List<AuctionOrderModel>();
                // AuctionBatchVM.TakeActionOnBatchResponse: each reply sends the next offer of the batch.
                Action<object, string> next = (order, status) =>
                {
                    replies.Add((AuctionOrderModel)order);
                    if (replies.Count < batch.Count)
                        new AuctionOrderRequestProcessor(new AddAuctionOrder()).ProcessRequest(batch[replies.Count]);
                };
                AuctionOrderBaseProcessor.AuctionBatchOrderResponseReceived += next;
                try
                {
                    new AuctionOrderRequestProcessor(new AddAuctionOrder()).ProcessRequest(batch[0]);
                    Assert.True(ServerSession.Eventually(() => replies.Count == 3));
                }
                finally
                {
                    // Unsubscribed in finally so the handler cannot fire during later tests.
                    AuctionOrderBaseProcessor.AuctionBatchOrderResponseReceived -= next;
                }

                Assert.Equal(new[] { "B0", "B1", "B2" }, replies.Select(r => r.BatchKey));
                // Only the refused row has a non-zero code and it gets no offer number, so the
                // accepted TCS offer becomes _2.
                Assert.Equal(new short[] { 0, 1, 0 }, replies.Select(r => r.ReplyCode_s));
                Assert.Equal("Offer rate outside floor and ceiling", replies[1].ReplyText_ca);
                Assert.Equal(new[] { Infy + "_1", Tcs + "_2" }, MainWindowVM.AuctionOrderMemory.Keys.OrderBy(k => k));
            }
        }

        [Fact]
        public void TheAuctionDetailsShowTheBestOffersAndCumulativeQuantityTheExchangeHolds()
        {
            using (LoggedOn())
            {
                // The three TCS offers are 50 at 3600.00, then 30 and 20 at 3550.00, for 100 in
                // all.
                Add(Offer(Tcs, 50, 360000));
                Add(Offer(Tcs, 30, 355000));
                Add(Offer(Tcs, 20, 355000));
                AuctionDetVM details = AuctionDetVM.GetInstance;
                details.SelectedScripCode_Det = Tcs.ToString();

                // Asks for TCS's market info. The details hold five rows, cheapest first, with
                // equal rates summed: 30 + 20 at 3550.00 makes the first row 50.
                AuctionDetVM.AuctionMemberQueryBF(Tcs);

                Assert.True(ServerSession.Eventually(() => details.AucDetdetails.Count == 5 && details.CumulativeQty == "100"), details.CumulativeQty);
                var info = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction[Tcs];
                Assert.Equal(360000, info.CutoffRate_l);
                Assert.Equal(200, info.AuctionQty_l);
                Assert.Equal(new[] { "3550.00", "3600.00" }, details.AucDetdetails.Take(2).Select(r => r.OfferRate));
                Assert.Equal(new long[] { 50, 50 }, details.AucDetdetails.Take(2).Select(r => r.OfferQty));
                // The touchline shows the first row, "50 @ 3550.00", and the total offered, 100.
                Assert.Equal("50 @ 3550.00", AuctionOfferEntryVM.GetInstance.AuctionTouchLine);
                Assert.Equal("100", AuctionOfferEntryVM.GetInstance.TotalOfferQty);

                // The next market info refills the same five rows.
                Add(Offer(Tcs, 10, 350000));
                AuctionDetVM.AuctionMemberQueryBF(Tcs);
                Assert.True(ServerSession.Eventually(() => details.CumulativeQty == "110"), details.CumulativeQty);
                Assert.Equal(5, details.AucDetdetails.Count);
                Assert.Equal("3500.00", details.AucDetdetails[0].OfferRate);
            }
        }

        [Fact]
        public void TheAuctionTouchlineShowsEachAuctionScripWithItsMarketInfo()
        {
            using (LoggedOn())
            {
                Add(Offer(Infy, 100, 152000));
                Add(Offer(Infy, 150, 151000));

                AuctionTouchLineVM touchline = AuctionTouchLineVM.GetInstance;
                // Refresh lists the scrips in master order, and their market info fills in as
                // replies arrive.
                touchline.RefreshCommand.Execute(null);

                Assert.Equal(new[] { "INFY", "TCS" }, touchline.TouchLineData.Select(r => r.ScripID));
                AuctionTouchLineModel infy = touchline.TouchLineData[0];
                Assert.True(ServerSession.Eventually(() => infy.TotOfferQTY == "150"), infy.CumQTY);
                // INFY's cumulative quantity is 100 + 150 = 250, and its lowest rate is the
                // 1510.00 offer.
                Assert.Equal("250", infy.CumQTY);
                Assert.Equal("1520.00", infy.ORate);
                Assert.Equal("1510.00", infy.LowestRate);
                Assert.Equal("500", infy.AucQTY);
                Assert.Equal("1650.00", infy.CelingRate);
                // The touchline asks for the scrips one after another.
                AuctionTouchLineModel tcs = touchline.TouchLineData[1];
                // TCS has no offers, so its total offer quantity comes back empty, its cumulative
                // quantity is "0" and its rate is empty.
                Assert.True(ServerSession.Eventually(() => tcs.TotOfferQTY == string.Empty), tcs.CumQTY);
                Assert.Equal("0", tcs.CumQTY);
                Assert.Equal(string.Empty, tcs.ORate);
                Assert.Equal("3850.00", tcs.CelingRate);
            }
        }

        [Fact]
        public void OffersThatCoverTheAuctionQuantityTradeLowestFirstAndTheTradesAreListedAndDownloaded()
        {
            using (var session = LoggedOn())
            {
                // 300 at 1500.00 alone does not cover INFY's 500, so no trade happens yet.
                AuctionOrderModel dear = Add(Offer(Infy, 300, 150000));
                Assert.Empty(MainWindowVM.AuctionTradeMemory);
                AuctionOrderModel cheap = Add(Offer(Infy, 300, 145000, "C2"));

                // The cheaper 300 at 1450.00 brings the total to 600, above 500. It trades all 300
                // first, the dearer offer trades the remaining 200, and 100 of it stays at the
                // server.
                Assert.True(ServerSession.Eventually(() => MainWindowVM.AuctionTradeMemory.Count == 2));
                Auction_Trade_Model first = MainWindowVM.AuctionTradeMemory.Values.Single(t => t.OfferId == cheap.OfferId_l);
                Auction_Trade_Model second = MainWindowVM.AuctionTradeMemory.Values.Single(t => t.OfferId == dear.OfferId_l);
                Assert.Equal(new[] { "300", "145000", "C2", "INFY" }, new[] { first.ExeQty, first.Rate, first.Client, first.ScripId });
                Assert.Equal(new[] { "200", "150000" }, new[] { second.ExeQty, second.Rate });
                Assert.Equal(100, session.Server.Offers[int.Parse(dear.OfferId_l)].Qty);

                // The auction is complete: no more offers.
                AuctionOrderModel late = Offer(Infy, 10, 140000);
                // Once the quantity is covered, the exchange refuses further offers with "Auction
                // completed".
                new AuctionOrderRequestProcessor(new AddAuctionOrder()).ProcessRequest(late);
                Assert.Equal("Auction completed", ReplyTo<EADDOrderReply>(session, 10001, late.MessageTag, r => r.MsgTag_l).ReplyText_ca);

                // The auction trade download of the next logon lists them again.
                MainWindowVM.AuctionTradeMemory.Clear();
                // The trade download refills the cleared memory with the same two trades, compared
                // by their quantities in sorted order.
                new AuctionTradeRequestProcessor(new AuctionTradePersonalDownload()).ProcessRequest(new AucTradeQueryRequest());
                Assert.True(ServerSession.Eventually(() => MainWindowVM.AuctionTradeMemory.Count == 2));
                Assert.Equal(new[] { "200", "300" }, MainWindowVM.AuctionTradeMemory.Values.Select(t => t.ExeQty).OrderBy(q => q));
            }
        }
    }
}
