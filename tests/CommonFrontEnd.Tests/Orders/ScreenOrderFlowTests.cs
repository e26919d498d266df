/*
 * Drives the order screens other than plain order entry through their view models against a
 * logged-on ServerSession: stop-loss, batch, basket, bulk price change, immediate-or-cancel,
 * count-based and time-based slicing, and quote entry. Each test starts from
 * OrderFlowTests.LoggedOn, which clears the order and trade memories, so the server's order list
 * holds only that test's orders. Replies arrive on other threads, so results are awaited with
 * ServerSession.Eventually, and Drain lets the rest of a reply's handling finish before a book is
 * read. Each test checks both the program's books and the server's own record through
 * session.Server.OrdersOf or QuotesOf. Shared statics a test changes are put back in finally
 * blocks, and the "Servers" collection keeps these tests from running in parallel with the other
 * server tests.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Common;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Profiling;
using Xunit;

namespace CommonFrontEnd.Tests.Orders
{
    /// <summary>
    /// Orders from the other order screens, and the exchange's mass cancel,
    /// through the program's send path to the stand-in and back into their books.
    /// </summary>
    [Collection("Servers")]
    public class ScreenOrderFlowTests
    {
        /// <summary>
        /// The same code OrderFlowTests.Place uses by default, so InBook predicates written here
        /// match orders placed there.
        /// </summary>
        private const int Hdfc = OrderFlowTests.Hdfc;
        /// <summary>
        /// Typed as a code, this resolves to the scrip id SBIN, as OrderFlowTests shows.
        /// </summary>
        private const int Sbin = 500112;

        /// <summary>
        /// A buy stop-loss with trigger 605.00 below limit 610.00, with no trade in the scrip, must
        /// wait at the server and be listed in the stop-loss book.
        /// </summary>
        [Fact]
        public void AStopLossOrderWaitsForItsTriggerInTheStopLossBook()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                StopLossOrderVM entry = new StopLossOrderVM
                {
                    ScripCode = Sbin.ToString(), BuySell = "B", Qty = "20", LimitRate = "610.00", TriggerRate = "605.00",
                    ClientType = "OWN", ClientId = "OWN", Retention = "EOD",
                };

                // True means the order left the entry; on false txtReply holds the reason, shown
                // as the failure message.
                Assert.True(entry.SubmitStopLossOrder(), entry.txtReply);

                // The row appears only once the exchange's reply has been handled, so the book is
                // polled rather than read at once.
                Assert.True(ServerSession.Eventually(() => entry.StopLossOrders.Any(r => r.SCode == Sbin && r.TotalQty == 20)));
                StopLossModel row = entry.StopLossOrders.Single(r => r.SCode == Sbin);
                // The book keeps rates as two-decimal strings, as they were typed.
                Assert.Equal("610.00", row.LimitRate);
                Assert.Equal("605.00", row.TriggertRate);
                // Single holds because the session is fresh and this is the user's only order; the
                // StopLoss state is the server's mark for an order waiting on its trigger.
                Assert.Equal(TradingServer.TradingServer.StopLoss, session.Server.OrdersOf(1001, 1).Single().State);
            }
        }

        /// <summary>
        /// Trigger 1510.00: a trade at 1512.00 is at or above it, so the buy stop-loss becomes a
        /// live limit buy at 1520.00; with no seller left, it stays pending.
        /// </summary>
        [Fact]
        public void ATradeAtTheTriggerRateMakesAWaitingStopLossOrderPending()
        {
            using (OrderFlowTests.LoggedOn())
            {
                StopLossOrderVM entry = new StopLossOrderVM
                {
                    ScripCode = Hdfc.ToString(), BuySell = "B", Qty = "5", LimitRate = "1520.00", TriggerRate = "1510.00",
                    ClientType = "OWN", ClientId = "OWN", Retention = "EOD",
                };
                Assert.True(entry.SubmitStopLossOrder(), entry.txtReply);
                // StopExist is the internal status of a stop-loss waiting for its trigger; it is
                // the only order so far, so the predicate finds it.
                OrderModel stopLoss = OrderFlowTests.InBook(o => o.InternalOrderStatus == Enumerations.OrderExecutionStatus.StopExist.ToString());

                // The sell rests first and the buy crosses it, so exactly 2 trade at 1512.00 and
                // no seller is left for the triggered order.
                Assert.True(OrderFlowTests.Place("Sell", "2", "1512.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                Assert.True(OrderFlowTests.Place("Buy", "2", "1512.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);

                // Both must hold: IsStopLossTrigger set and the status back to Exits, the status
                // of a live pending order.
                Assert.True(ServerSession.Eventually(() => stopLoss.IsStopLossTrigger && stopLoss.InternalOrderStatus == Enumerations.OrderExecutionStatus.Exits.ToString()), stopLoss.InternalOrderStatus);
                Assert.True(ServerSession.Eventually(() => !entry.StopLossOrders.Any(r => r.OrderKey == stopLoss.OrderKey)));
                // The pending book is filled later in the handling of the same reply, so Drain
                // comes before it is read.
                ServerSession.Drain();
                Assert.Contains(PendingOrderClassicVM.GETInstance.PendingOrders, r => r.OrderKey == stopLoss.OrderKey);
            }
        }

        /// <summary>
        /// A batch whose lines are checked as they load: a bad line is reported and skipped while
        /// good lines are kept; later the grid's selection decides which rows Remove and Submit
        /// touch.
        /// </summary>
        [Fact]
        public void ABatchSendsItsGoodRowsAndListsTheBadOne()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                // The window's view model as its first opening makes it: a row goes in by hand.
                // The grid's SelectedItemsList is bound to its SelectedValue then, and the grid
                // empties and fills that list on each change of its selection.
                BatchOrderVM batch = new BatchOrderVM();
                // The same list object the grid would bind; clearing it and adding a row later
                // stands for the user picking that row.
                System.Collections.IList grid = batch.SelectedValue;
                // Fast entry is on as at the window's first opening, so the FE fields can add a
                // row by hand.
                Assert.True(batch.isFastEntryEnabled);
                batch.FEScripCode = "500010";
                batch.FEQty = batch.FERevealQty = "10";
                batch.FERate = "1500.00";
                batch.FEClientType = batch.FEClientId = "OWN";
                // The row is built from the FE fields; ReplyText explains a refusal.
                batch.AddCommand.Execute(null);
                Assert.True(batch.BatchOrderCollection.Count == 1, batch.ReplyText);
                // LoadBatchLines returns the count of lines read, 2 here, although the first
                // line's quantity is 0. That line goes to CommonFunctions.ErrorCollection,
                // prefixed "1 : ", and is not added, so the grid holds the hand row plus the SBIN
                // line.
                int read = batch.LoadBatchLines(new[]
                {
                    "B,500010,0,0,1500.00,,OWN,OWN,,EOD,LIMIT-L",
                    "S,500112,5,5,620.00,,OWN,OWN,,EOD,LIMIT-L",
                });
                Assert.Equal(2, read);
                Assert.Single(CommonFunctions.ErrorCollection);
                Assert.StartsWith("1 : ", CommonFunctions.ErrorCollection[0]);
                Assert.Equal(2, batch.BatchOrderCollection.Count);

                // Nothing is selected in the grid yet, and both rows go out, as the two pending
                // server orders show.
                batch.SubmitCommand.Execute(null);

                // isbatchInProcess drops once the batch is done; the grid is emptied only after
                // that, hence the Drain.
                Assert.True(ServerSession.Eventually(() => !batch.isbatchInProcess), "the batch did not complete");
                // The last reply ends the batch, then takes the placed rows out of the grid.
                ServerSession.Drain();
                Assert.Empty(batch.BatchOrderCollection);
                // HDFC buy 10 at 1500.00 and SBIN sell 5 at 620.00 do not cross, so both stay
                // pending at the server.
                Assert.Equal(2, session.Server.OrdersOf(1001, 1).Count(o => o.State == TradingServer.TradingServer.Pending));
                OrderFlowTests.InBook(o => o.ScripCode == Hdfc && o.InternalOrderStatus == "Exits");
                OrderFlowTests.InBook(o => o.ScripCode == Sbin && o.InternalOrderStatus == "Exits");

                // After that batch the grid's selection still picks the rows: Remove takes the
                // selected row only, and Submit sends the selected row only.
                batch.LoadBatchLines(new[] { "B,500010,3,3,1490.00,,OWN,OWN,,EOD,LIMIT-L", "B,500112,4,4,600.00,,OWN,OWN,,EOD,LIMIT-L", "S,500112,6,6,630.00,,OWN,OWN,,EOD,LIMIT-L" });
                // The grid empties and refills the list on each selection change; this picks the
                // first row, HDFC 3 at 1490.00.
                grid.Clear();
                grid.Add(batch.ViewCollection[0]);
                // Only the selected row goes, leaving the SBIN rows of 4 and 6.
                batch.RemoveCommand.Execute(null);
                Assert.Equal(new long[] { 4, 6 }, batch.BatchOrderCollection.Select(o => (long)o.OriginalQty));
                grid.Clear();
                grid.Add(batch.ViewCollection[0]);
                // Only the selected SBIN buy of 4 is sent; the sell of 6 stays in the grid.
                batch.SubmitCommand.Execute(null);
                Assert.True(ServerSession.Eventually(() => !batch.isbatchInProcess), "the batch did not complete");
                ServerSession.Drain();
                Assert.Equal(6, batch.BatchOrderCollection.Single().OriginalQty);
                // Server orders in arrival order: 10 and 5 from the first batch, 4 from this one.
                // The SBIN buy 4 at 600.00 does not reach the sell at 620.00, so every quantity is
                // still pending.
                Assert.Equal(new[] { 10, 5, 4 }, session.Server.OrdersOf(1001, 1).Select(o => o.PendingQty));
            }
        }

        /// <summary>
        /// Basket quantities are shares per unit times units: HDFC 10 × 2 = 20 and SBIN 20 × 2 =
        /// 40, sent at market and filled against resting sells.
        /// </summary>
        [Fact]
        public void ABasketBuysEachScripForItsSharesTimesTheUnitsAtMarket()
        {
            // The basket Basket Profile saved for this user in an earlier session, read at logon.
            string saved = MasterSharedMemory.CsvFilesPath + "UserBasket100100001.csv";
            // Written before logon so that logon reads it into the user's baskets; the header row
            // names the columns the reader expects.
            File.WriteAllLines(saved, new[] { "Basket Name,Scrip ID,Approx Qty,Percent Weightage,LTP,Shares,Basket ID",
                "NIFTYTWO,HDFC, 10, 60%, 1500.00,10,NIFTYTWO", "NIFTYTWO,SBIN, 20, 40%, 600.00,20,NIFTYTWO" });
            // The finally removes the file and both dictionary entries, so later tests see no
            // NIFTYTWO basket.
            try
            {
                using (var session = OrderFlowTests.LoggedOn())
                {
                    // Sellers the basket's market orders trade with.
                    Assert.True(OrderFlowTests.Place("Sell", "20", "1500.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                    // The second seller is typed in by hand, with both ScripCode and ScripId set,
                    // rather than through Place.
                    NormalOrderEntryVM seller = NormalOrderEntryVM.GetInstance;
                    seller.BuySellWindow("Sell");
                    seller.ScripCode = Sbin.ToString();
                    seller.ScripId = "SBIN";
                    seller.qty = seller.RevealQty = "40";
                    seller.rate = "600.00";
                    Assert.True(seller.SubmitOrder("L"), seller.ErrorMsg);
                    // Both sells must be at the server before the basket goes out, or its market
                    // buys would find nothing to trade with.
                    Assert.True(ServerSession.Eventually(() => session.Server.OrdersOf(1001, 1).Count == 2));

                    // The user's baskets are read during logon handling, so this is awaited.
                    Assert.True(ServerSession.Eventually(() => MasterSharedMemory.objUserBasketDict.ContainsKey("NIFTYTWO")));
                    // BsktQty 2 is the number of units multiplied into each scrip's share count.
                    BasketOrderEntryVM basket = new BasketOrderEntryVM { SelectedBasketId = "NIFTYTWO", BsktQty = 2, BuySell = "B", ClientType = "OWN", ClientId = "OWN" };
                    Assert.Contains("NIFTYTWO", basket.BasketIdCombo);
                    // Installed as the singleton so code that reaches for BasketOrderEntryVM's
                    // instance finds this one.
                    BasketOrderEntryVM._getInstance = basket;
                    // Fills ScripsList from the selected basket, each row's quantity already
                    // multiplied by BsktQty.
                    basket.addbtnClick();
                    Assert.Equal(new long[] { 20, 40 }, basket.ScripsList.Select(r => (long)r.OriginalQty));

                    basket.SubmitBasket(false);

                    // The add button comes back just before the count is shown.
                    Assert.True(ServerSession.Eventually(() => basket.IsAddEnabled && !string.IsNullOrEmpty(basket.ViewReply)), basket.ViewReply);
                    // The count is written last, just after the add button comes back, so both are
                    // awaited together before the text is compared.
                    Assert.Equal("Submitted: 2   Rejected: 0", basket.ViewReply);
                    // Both basket orders fully trade: 20 HDFC against the 20 resting at 1500.00,
                    // and 40 SBIN against the 40 at 600.00.
                    Assert.True(ServerSession.Eventually(() => MemoryManager.OrderDictionary.Values.Count(o => o.ScreenId == (int)Enumerations.InteractiveScreens.BasketOrder
                        && o.InternalOrderStatus == Enumerations.OrderExecutionStatus.Executed.ToString()) == 2));
                    // Buys ordered by scrip code, 500010 before 500112, so the traded quantities
                    // read 20 then 40.
                    Assert.Equal(new[] { 20, 40 }, session.Server.OrdersOf(1001, 1).Where(o => o.BuyOrSell == "B").OrderBy(o => o.ScripCode).Select(o => o.TradedQty));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so no later logon reads this basket.
                File.Delete(saved);
                MasterSharedMemory.objBasketDict.TryRemove("NIFTYTWO", out _);
                MasterSharedMemory.objUserBasketDict.TryRemove("NIFTYTWO", out _);
            }
        }

        /// <summary>
        /// Basket Profile picks a new basket's scrips from the standard baskets, the index
        /// baskets the program ships, read at logon with the user's. Its window can't be made here
        /// (its view model looks for it), so the test stops at the baskets it reads.
        /// </summary>
        [Fact]
        public void TheIndexBasketsAreReadAtLogonAsTheStandardBaskets()
        {
            // The databases are made as at the program's start, and BANKEX is taken out of the
            // shared dictionary, so only a fresh read at logon can put it back.
            DatabaseFileDetails.CreateDatabases();
            MasterSharedMemory.objBasketDict.TryRemove("BANKEX", out _);
            using (OrderFlowTests.LoggedOn())
            {
                // The standard baskets arrive during logon handling, so their presence is awaited.
                Assert.True(ServerSession.Eventually(() => MasterSharedMemory.objBasketDict.ContainsKey("BANKEX")));
                // Sorted, because the stored order of a basket's entries is not the point here.
                Assert.Equal(new[] { "HDFC_1", "SBIN_1" }, MasterSharedMemory.objBasketDict["BANKEX"].OrderBy(x => x));
                // SENSEX holds five entries after logon.
                Assert.Equal(5, MasterSharedMemory.objBasketDict["SENSEX"].Count);
            }
        }

        /// <summary>
        /// A bulk price change adds ChangeBy to each chosen order's rate and sends a modify for
        /// each.
        /// </summary>
        [Fact]
        public void ABulkPriceChangeMovesTheRateOfEachChosenOrder()
        {
            using (OrderFlowTests.LoggedOn())
            {
                Assert.True(OrderFlowTests.Place("Buy", "4", "1300.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                Assert.True(OrderFlowTests.Place("Buy", "6", "1310.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel first = OrderFlowTests.InBook(o => o.Price == 130000 && o.InternalOrderStatus == "Exits");
                OrderModel second = OrderFlowTests.InBook(o => o.Price == 131000 && o.InternalOrderStatus == "Exits");
                ServerSession.Drain();
                PendingOrderClassicVM book = PendingOrderClassicVM.GETInstance;
                // SetOrders takes just the two rows, so no other pending order can be moved.
                BulkPriceChnageVM bulk = new BulkPriceChnageVM();
                bulk.SetOrders(book.PendingOrders.Where(r => r.OrderKey == first.OrderKey || r.OrderKey == second.OrderKey).ToList());
                // Prices are held in paise: 1300.00 + 2.50 = 1302.50, checked below as 130250, and
                // 1310.00 becomes 131250.
                bulk.ChangeBy = "2.50";

                // False means nothing was sent; Reply gives the reason.
                Assert.True(bulk.SubmitBulkPriceChange(), bulk.Reply);

                // Both modifications come back asynchronously, so both new prices are awaited
                // together.
                Assert.True(ServerSession.Eventually(() => MemoryManager.OrderDictionary[first.OrderKey].Price == 130250 && MemoryManager.OrderDictionary[second.OrderKey].Price == 131250));
            }
        }

        /// <summary>
        /// A sell of 8 at 1450.00 then a buy of 8 at 1455.00 cross for all 8, so the sell leaves
        /// the pending book and is listed as fully executed.
        /// </summary>
        [Fact]
        public void ABuyAndASellThatCrossTradeAndAreFullyExecuted()
        {
            using (OrderFlowTests.LoggedOn())
            {
                FullyExecutedOrderVM executed = new FullyExecutedOrderVM();
                Assert.True(OrderFlowTests.Place("Sell", "8", "1450.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                // Found before the buy is placed, so the predicate cannot match the buy instead.
                OrderModel sell = OrderFlowTests.InBook(o => o.BuySellIndicator == "S" && o.Price == 145000);
                Assert.True(OrderFlowTests.Place("Buy", "8", "1455.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);

                // Executed is the internal status once the whole quantity has traded.
                Assert.True(ServerSession.Eventually(() => sell.InternalOrderStatus == Enumerations.OrderExecutionStatus.Executed.ToString()), sell.InternalOrderStatus);
                Assert.True(ServerSession.Eventually(() => executed.Orders.Any(r => r.OrderKey == sell.OrderKey)));
                Assert.DoesNotContain(PendingOrderClassicVM.GETInstance.PendingOrders, r => r.OrderKey == sell.OrderKey);
            }
        }

        /// <summary>
        /// Like OrderFlowTests.Place with IOC retention, always for HDFC and with both the code and
        /// the id set.
        /// </summary>
        private static bool PlaceImmediateOrCancel(string buySell, string qty, string rate)
        {
            NormalOrderEntryVM entry = NormalOrderEntryVM.GetInstance;
            entry.BuySellWindow(buySell);
            entry.ScripCode = Hdfc.ToString();
            entry.ScripId = "HDFC";
            entry.qty = qty;
            entry.RevealQty = qty;
            entry.rate = rate;
            entry.ClientType = "OWN";
            entry.ClientId = "OWN";
            entry.RetentionSelected = "IOC";
            return entry.SubmitOrder("L");
        }

        /// <summary>
        /// An IOC order keeps only what trades at once: with no seller it is all killed; against a
        /// sell of 3 it trades 3, and the other 2 are killed.
        /// </summary>
        [Fact]
        public void WhatAnImmediateOrCancelOrderLeavesUnmatchedIsKilled()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                // No seller rests in HDFC, so the whole 5 is unmatched and the order ends Deleted,
                // never pending.
                Assert.True(PlaceImmediateOrCancel("Buy", "5", "1405.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel killed = OrderFlowTests.InBook(o => o.Price == 140500);
                Assert.True(ServerSession.Eventually(() => killed.InternalOrderStatus == Enumerations.OrderExecutionStatus.Deleted.ToString()), killed.InternalOrderStatus);
                Assert.DoesNotContain(PendingOrderClassicVM.GETInstance.PendingOrders, r => r.OrderKey == killed.OrderKey);

                // This sell of 3 at 1400.00 rests and is the only liquidity the next IOC buy can
                // take.
                Assert.True(OrderFlowTests.Place("Sell", "3", "1400.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderFlowTests.InBook(o => o.BuySellIndicator == "S" && o.Price == 140000);
                // Buy 5 at 1406.00 crosses the 1400.00 sell for 3; the remaining 2 are killed.
                Assert.True(PlaceImmediateOrCancel("Buy", "5", "1406.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel partly = OrderFlowTests.InBook(o => o.Price == 140600);

                // The partly traded order counts as Executed with PendingQuantity 0, because the
                // killed remainder is not left pending.
                Assert.True(ServerSession.Eventually(() => partly.InternalOrderStatus == Enumerations.OrderExecutionStatus.Executed.ToString() && partly.PendingQuantity == 0), partly.InternalOrderStatus + " " + partly.PendingQuantity);
                // The server confirms that 3 of the 5 traded.
                Assert.Equal(3, session.Server.OrdersOf(1001, 1).Single(o => o.Rate == 140600).TradedQty);
            }
        }

        /// <summary>
        /// A mass cancel from the exchange side turns the scrip's pending order into a returned
        /// one.
        /// </summary>
        [Fact]
        public void TheExchangesMassCancelReturnsThePendingOrdersOfTheScrip()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                ReturnedOrderVM returned = new ReturnedOrderVM();
                Assert.True(OrderFlowTests.Place("Buy", "3", "1250.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel order = OrderFlowTests.InBook(o => o.Price == 125000 && o.InternalOrderStatus == "Exits");

                // MassCancel returns the number of orders cancelled, here the single pending HDFC
                // buy.
                Assert.Equal(1, session.Server.MassCancel(Hdfc, 1));

                // Return is the internal status given to the cancelled order.
                Assert.True(ServerSession.Eventually(() => order.InternalOrderStatus == Enumerations.OrderExecutionStatus.Return.ToString()), order.InternalOrderStatus);
                Assert.True(ServerSession.Eventually(() => returned.Orders.Any(r => r.OrderKey == order.OrderKey)));
            }
        }

        /// <summary>
        /// Three slices of 25 (10, 10 and 5) go out one after another, then the form clears and
        /// reports the count.
        /// </summary>
        [Fact]
        public void TheSlicesOfAnOrderGoOutOneAfterTheOtherUntilAllArePlaced()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                OrderSlicingViewModel slicing = OrderSlicingViewModel.GetInstance;
                // 25 sliced as PrepareSliceOrder slices it (it reads the open window first, which
                // can't be had here): two full slices of 10 and a partial one of 5.
                foreach (string qty in new[] { "10", "10", "5" })
                {
                    // Each slice carries the slicing screen's id, a message tag taken from the
                    // slicing view model and the ReadySlice status that submission looks for.
                    OrderModel slice = new OrderModel { ScreenId = (int)Enumerations.InteractiveScreens.OrderSlicingEntry, MessageTag = slicing.GetOrderMessageTag(), Status = Enumerations.OrderExecutionStatus.ReadySlice.ToString() };
                    CommonFunctions.ModelCreation(Sbin.ToString(), "SBIN", "Equity", "B", qty, qty, "600.00", string.Empty, "OWN", "OWN", "L", "EOD", string.Empty,
                        false, false, string.Empty, "A", ref slice);
                    // All three carry the same SliceID.
                    slice.SliceID = 10;
                    slicing.OrderSlicedList.Add(slice);
                }

                // Only the first slice goes now; each reply lets the next one go, until all are
                // placed.
                slicing.SubmitCommand.Execute(null);

                // IsSuccessMessage turns true with the last reply; the clearing and count follow,
                // hence the Drain below.
                Assert.True(ServerSession.Eventually(() => slicing.IsSuccessMessage == true), slicing.ErrorMessage);
                // The last reply shows success, then clears the form and writes the count.
                ServerSession.Drain();
                // The count covers every slice: 3 sent, 3 accepted.
                Assert.Equal("3 of 3 orders submitted successfully", slicing.ErrorMessage);
                Assert.Empty(slicing.OrderSlicedList);
                // Ordered by the server's order id, which is the order the slices arrived: 10, 10,
                // then 5.
                Assert.Equal(new[] { 10, 10, 5 }, session.Server.OrdersOf(1001, 1).OrderBy(o => o.OrderId).Select(o => o.PendingQty));
            }
        }

        /// <summary>
        /// Time-based slices are sent once their time has passed, skipping any deleted in the
        /// execution window, and the window's counts follow the replies.
        /// </summary>
        [Fact]
        public void TimeBasedSlicesAreSentWhenTheirTimeComesButTheDeletedOne()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                MainWindowVM main = MainWindowVM.GetInstance;
                // One timestamp both sets the slice timers and is passed to SendDueSlices, so
                // which slices are due does not depend on timing.
                DateTime now = DateTime.Now;
                // The keys are the identifier 901, an underscore and the slice's index, the form
                // the ID memory lists below.
                string[] keys = { "901_0", "901_1", "901_2", "901_3" };
                for (int i = 0; i < keys.Length; i++)
                {
                    OrderModel slice = new OrderModel();
                    CommonFunctions.ModelCreation(Hdfc.ToString(), "HDFC", "Equity", "B", "5", "5", "1200.00", string.Empty, "OWN", "OWN", "L", "EOD", string.Empty,
                        false, false, string.Empty, Enumerations.Order.Modes.A.ToString(), ref slice);
                    slice.ScreenId = (int)OrderEntryVM.ScreenTypes.TimeBasedSlicing;
                    slice.TimeBasedIdentifier = keys[i];
                    slice.TimeBasedStatus = Model.Institution.TimeBasedStatus.PS;
                    // Worked out: i = 0, 1 and 2 give now minus 3, 2 and 1 seconds, so they are
                    // due; i = 3 is an hour away, so it is not.
                    slice.SliceTimer = i < 3 ? now.AddSeconds(i - 3) : now.AddHours(1);
                    main.TimeBasedOrderSlicingDetailMemory[keys[i]] = slice;
                }
                // The ID memory maps 901 to the comma-joined list of its slice keys, through which
                // the window finds the slices.
                main.TimeBasedOrderSlicingIDMemory[901] = string.Join(",", keys);
                try
                {
                    OrderSliceTimeBasedExecutionVM window = new OrderSliceTimeBasedExecutionVM { SelectedSliceIdentifier = "901" };
                    // RefreshSummary recounts the slices by status: all four are PS at this point.
                    window.RefreshSummary();
                    Assert.Equal(4, window.CountPS);
                    window.SelectedSlices = new List<OrderModel> { main.TimeBasedOrderSlicingDetailMemory["901_1"] };
                    // Deleting 901_1 moves it to the DE count, so it is no longer due although its
                    // time has passed.
                    window.DeleteSelectedSlices();
                    Assert.Equal(1, window.CountDE);

                    // Of the three past slices only 901_0 and 901_2 remain, so SendDueSlices
                    // reports 2 sent.
                    Assert.Equal(2, MainWindowVM.SendDueSlices(now));

                    // CountSS rises as the replies come in, so it is awaited; the server then
                    // holds exactly those 2 orders.
                    Assert.True(ServerSession.Eventually(() => window.CountSS == 2), "submitted " + window.CountSS);
                    Assert.Equal(2, session.Server.OrdersOf(1001, 1).Count);
                    // Only 901_3, not yet due, is still PS, and its quantity of 5 is the pending
                    // quantity.
                    Assert.Equal(1, window.CountPS);
                    Assert.Equal(5, window.PendingQuantity);
                }
                finally
                {
                    // The shared memories keep entries across tests, so 901 and its slices are
                    // taken out whatever the outcome.
                    main.TimeBasedOrderSlicingIDMemory.Remove(901);
                    foreach (string key in keys)
                        main.TimeBasedOrderSlicingDetailMemory.Remove(key);
                }
            }
        }

        /// <summary>
        /// With the LoggingOrder setting on, placing an order writes timings to the stopwatch log,
        /// each line with three comma-separated fields.
        /// </summary>
        [Fact]
        public void WithTheOrderLogOnEachOrderIsTimedInTheStopwatchFile()
        {
            using (OrderFlowTests.LoggedOn())
            {
                MainWindowVM main = MainWindowVM.GetInstance;
                // The setting is written first, then LoggingOrder is cleared so its next read
                // picks the "1" up from the settings.
                MainWindowVM.parserOS.AddSetting("Order Log", "LoggingOrder", "1");
                main.LoggingOrder = null;
                try
                {
                    Assert.Equal("1", main.LoggingOrder);
                    // Read now, while logging is on, so the path is that of this run's log.
                    string file = Global.StopwatchUtility.stopwatchLogPath.FullName;

                    Assert.True(OrderFlowTests.Place("Buy", "1", "1100.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                    OrderFlowTests.InBook(o => o.Price == 110000);

                    // Logging stops before the file is read, and the read then covers all that the
                    // order wrote.
                    Global.StopwatchUtility.StopStopWatchUtility();
                    string[] lines = System.IO.File.ReadAllLines(file);
                    Assert.Contains(lines, l => l.StartsWith("Order Request Processing before validation."));
                    // Every line, not only the one sought, must split into exactly three fields.
                    Assert.All(lines, l => Assert.Equal(3, l.Split(',').Length));
                }
                finally
                {
                    // Stopping again is harmless on the success path and needed if an assertion
                    // stopped the test before the first stop.
                    Global.StopwatchUtility.StopStopWatchUtility();
                    MainWindowVM.parserOS.AddSetting("Order Log", "LoggingOrder", "0");
                    main.LoggingOrder = "0";
                }
            }
        }

        /// <summary>
        /// A client saved in Client Profiling, after the program's start read the client profile
        /// and the order windows' view models were made, is in the client lists of quote entry,
        /// odd lot and order slicing, and slicing takes its CP code.
        /// </summary>
        [Fact]
        public void AClientSavedInClientProfilingIsInTheOrderWindowsClientLists()
        {
            // Kept so the finally can put the program's client file back; the test works on a
            // unique temp file instead.
            string clientFile = ClientProfilingVM.ClientFile;
            ClientProfilingVM.ClientFile = Path.Combine(Path.GetTempPath(), "ClientProfiling" + Guid.NewGuid().ToString("N") + ".csv");
            // The program's start reads the preferences, the client profile among them.
            DatabaseFileDetails.CreateDatabases();
            // Also makes ClientProfilingVM's instance read the temp file before the order windows'
            // view models exist.
            MainWindowVM.LoadPreferences();
            ClientProfilingVM profiling = ClientProfilingVM.GetInstance;
            try
            {
                using (OrderFlowTests.LoggedOn())
                {
                    // These view models are made before the client is added, so the test checks
                    // that a later save reaches lists that already exist.
                    QuoteEntryVM quote = new QuoteEntryVM();
                    OddLotOrderEntryVM oddLot = OddLotOrderEntryVM.GetInstance;
                    OrderSlicingViewModel slicing = OrderSlicingViewModel.GetInstance;

                    profiling.EditClient = new ClientProfilingModel { ShortClientId = "C32", CompleteClientId = "C32FULL", ClientType = "CLIENT", CPCodeEquity = "CP32" };
                    // Message confirms the save; any other text means the client was not added.
                    profiling.AddClient.Execute(null);
                    Assert.Equal("Client Added Successfully", profiling.Message);

                    Assert.Contains("C32", quote.ClientIDinputlst);
                    Assert.Contains("C32", oddLot.ClientIDinputlst);
                    Assert.Contains("C32", slicing.ClientIDinputlst);
                    // Choosing the client fills CPCode from the client's CPCodeEquity.
                    slicing.ClientCodeId = "C32";
                    Assert.Equal("CP32", slicing.CPCode);
                }
            }
            finally
            {
                // FirstOrDefault gives null if the add failed, and the delete is still run with
                // nothing selected.
                profiling.SelectedClient = profiling.ObjClientCollection.FirstOrDefault(c => c.ShortClientId == "C32");
                profiling.DeleteClient.Execute(null);
                // The temp file is removed before the static path goes back to the program's own
                // file.
                File.Delete(ClientProfilingVM.ClientFile);
                ClientProfilingVM.ClientFile = clientFile;
            }
        }

        /// <summary>
        /// The quote screen as its window's first opening makes it (the window itself can't be
        /// made here): its view model's constructor, then the form filled. Its submit clears the
        /// form after sending: it runs as on the window thread, so that the reply is handled after it.
        /// </summary>
        private static QuoteEntryVM QuoteScreen()
        {
            // The private static singleton is cleared by reflection so that GetInstance runs the
            // constructor again, as at a first opening.
            typeof(QuoteEntryVM).GetField("_getinstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The static collection survives the reset, so it is emptied here, or quotes executed
            // in an earlier test would remain.
            QuoteEntryVM.FullyExecutedOrderCollection.Clear();
            QuoteEntryVM quote = QuoteEntryVM.GetInstance;
            quote.SelectedClientList = "OWN";
            quote.ClientID = "OWN";
            // HDFC is given by its code; the form resolves it.
            quote.ScripIDCodeTxt = Hdfc.ToString();
            return quote;
        }

        /// <summary>
        /// The quote grid binds QuoteOrderCollection before the constructor makes it: it holds
        /// the quote once the exchange accepts it.
        /// </summary>
        [Fact]
        public void AQuoteIsPendingOnceTheExchangeAcceptsItAndReturnedOnItsMassCancel()
        {
            // A quote with both sides stays pending after acceptance, and the exchange's quote
            // mass cancel moves it to the returned list.
            using (var session = OrderFlowTests.LoggedOn())
            using (var grid = new StaticBinding(typeof(QuoteEntryVM)))
            {
                QuoteEntryVM quote = QuoteScreen();
                quote.BuyQuantity = "10";
                quote.BuyRate = "1500.00";
                quote.SellQuantity = "10";
                quote.SellRate = "1510.00";

                ServerSession.OnWindowThread(quote.SubmitButtonClick);

                // The grid's list is read through the binding, as the view would read it; the
                // quote is in it once accepted.
                Assert.True(ServerSession.Eventually(() => ((ObservableCollection<QuoteEntryModel>)grid.Last(nameof(QuoteEntryVM.QuoteOrderCollection))).Any(q => q.ScripCode == Hdfc.ToString())), quote.Replybox);
                Assert.Equal("Order Added Successfully", quote.Replybox);
                TradingServer.TradingServer.Quote held = session.Server.QuotesOf(1001, 1).Single();
                // Rates reach the server in paise: 1500.00 as 150000 and 1510.00 as 151000, with
                // the quantities unchanged.
                Assert.Equal(new[] { 150000, 10, 151000, 10 }, new[] { held.BuyRate, held.BuyQty, held.SellRate, held.SellQty });

                // The server reports one quote cancelled for the quote's product.
                Assert.Equal(1, session.Server.QuoteMassCancel(held.ProductId, 0));

                Assert.True(ServerSession.Eventually(() => QuoteEntryVM.ReturnOrderCollection.Any(q => q.ScripCode == Hdfc.ToString())));
                // The cancelled quote has left the pending list.
                Assert.Empty(QuoteEntryVM.PendingOrderCollection);

                // Picked in the Return list, the returned quote is offered for deletion.
                quote.ReturnCommand.Execute(null);
                // ReturnCommand fills QuoteOrderCollection with the returned list, which holds
                // this one quote.
                QuoteEntryModel returned = QuoteEntryVM.QuoteOrderCollection.Single();
                quote.SelectedQuoteEntry = returned;
                Assert.Same(returned, quote.SelectedQuoteEntry);
                // Choosing a returned quote sets the order type to DELETE, offering its deletion.
                Assert.Equal(Enumerations.QuoteOrder.DELETE.ToString(), quote.SelectedOrderType);
            }
        }

        /// <summary>
        /// A sell side of 6 at 1520.00 and an order to buy 6 at 1525.00 cross, so both the quote
        /// side and the order are fully executed.
        /// </summary>
        [Fact]
        public void AnOrderThatCrossesAQuoteSideTradesItAndTheQuoteIsExecuted()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                QuoteEntryVM quote = QuoteScreen();
                quote.SellQuantity = "6";
                quote.SellRate = "1520.00";
                ServerSession.OnWindowThread(quote.SubmitButtonClick);
                Assert.True(ServerSession.Eventually(() => QuoteEntryVM.PendingOrderCollection.Count == 1), quote.Replybox);

                Assert.True(OrderFlowTests.Place("Buy", "6", "1525.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);

                // The fully executed list is filled by the trade's handling, so it is awaited.
                Assert.True(ServerSession.Eventually(() => QuoteEntryVM.FullyExecutedOrderCollection.Any(q => q.ScripCode == Hdfc.ToString())));
                QuoteEntryModel executed = QuoteEntryVM.FullyExecutedOrderCollection.Single();
                // The executed sell quantity is held as a string.
                Assert.Equal("6", executed.ExectueSellQty);
                Assert.Empty(QuoteEntryVM.PendingOrderCollection);
                // No quote at the server still has a sell quantity, since the whole side traded.
                Assert.Empty(session.Server.QuotesOf(1001, 1).Where(q => q.SellQty > 0));
                OrderModel buy = OrderFlowTests.InBook(o => o.Price == 152500);
                Assert.True(ServerSession.Eventually(() => buy.InternalOrderStatus == Enumerations.OrderExecutionStatus.Executed.ToString()), buy.InternalOrderStatus);
            }
        }

        /// <summary>
        /// Deleting a pending quote removes it from the pending list only once the exchange
        /// confirms, and the server then holds no quote.
        /// </summary>
        [Fact]
        public void ADeletedQuoteLeavesThePendingListOnceTheExchangeConfirms()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                QuoteEntryVM quote = QuoteScreen();
                quote.BuyQuantity = "4";
                quote.BuyRate = "1490.00";
                ServerSession.OnWindowThread(quote.SubmitButtonClick);
                Assert.True(ServerSession.Eventually(() => QuoteEntryVM.PendingOrderCollection.Count == 1), quote.Replybox);
                // Only the buy side was filled in, so the server's quote has no sell quantity.
                Assert.Equal(0, session.Server.QuotesOf(1001, 1).Single().SellQty);

                quote.SelectedQuoteEntry = QuoteEntryVM.PendingOrderCollection.Single();
                // DELETE turns the next submit into a delete of the selected quote instead of a
                // new one.
                quote.SelectedOrderType = Enumerations.QuoteOrder.DELETE.ToString();
                ServerSession.OnWindowThread(quote.SubmitButtonClick);

                Assert.True(ServerSession.Eventually(() => QuoteEntryVM.PendingOrderCollection.Count == 0), quote.Replybox);
                // The reply text comes with the exchange's confirmation.
                Assert.Equal("Order Deleted Successfully", quote.Replybox);
                Assert.Empty(session.Server.QuotesOf(1001, 1));
            }
        }

        /// <summary>
        /// Two quotes, HDFC and SBIN; the mass cancel names SBIN as not affected, so only HDFC is
        /// returned.
        /// </summary>
        [Fact]
        public void AQuoteTheMassCancelNamesAsNotAffectedStaysPending()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                QuoteEntryVM quote = QuoteScreen();
                foreach (int scrip in new[] { Hdfc, Sbin })
                {
                    // Submit clears the form, so the order type and client are set again for each
                    // scrip.
                    quote.SelectedOrderType = Enumerations.QuoteOrder.ADD.ToString();
                    quote.SelectedClientList = "OWN";
                    quote.ScripIDCodeTxt = scrip.ToString();
                    quote.SellQuantity = "6";
                    quote.SellRate = scrip == Hdfc ? "1520.00" : "610.00";
                    ServerSession.OnWindowThread(quote.SubmitButtonClick);
                    Assert.True(ServerSession.Eventually(() => QuoteEntryVM.PendingOrderCollection.Any(q => q.ScripCode == scrip.ToString())), quote.Replybox);
                }

                // One quote cancelled: HDFC's, since SBIN is named as not affected.
                Assert.Equal(1, session.Server.QuoteMassCancel(0, 8, Sbin));

                Assert.True(ServerSession.Eventually(() => QuoteEntryVM.ReturnOrderCollection.Any(q => q.ScripCode == Hdfc.ToString())));
                // SBIN's quote is the one left pending.
                Assert.Equal(Sbin.ToString(), QuoteEntryVM.PendingOrderCollection.Single().ScripCode);
            }
        }

        /// <summary>
        /// A buy quantity without a rate is refused before anything is sent, and the form keeps
        /// what was typed.
        /// </summary>
        [Fact]
        public void AQuoteSideWithAQuantityAndNoRateIsRefusedBeforeItIsSentAndStaysInTheForm()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                QuoteEntryVM quote = QuoteScreen();
                quote.BuyQuantity = "10";

                ServerSession.OnWindowThread(quote.SubmitButtonClick);

                // The refusal shows at once because it is decided before sending, so nothing is
                // awaited.
                Assert.Equal("Invalid Quantity or Price", quote.Replybox);
                // The form is not cleared on a refusal, so the quantity typed stays.
                Assert.Equal("10", quote.BuyQuantity);
                TradingServer.Session exchange = session.Server.Sessions(TradingServer.ServerKind.Exchange).Single();
                // Received is locked while it is read, as it is shared with the server's session
                // handling; no 1040 entry may be in it.
                lock (exchange.Received)
                    Assert.DoesNotContain(1040L, exchange.Received);
                Assert.Empty(QuoteEntryVM.PendingOrderCollection);
                Assert.Empty(session.Server.QuotesOf(1001, 1));
            }
        }
    }
}
