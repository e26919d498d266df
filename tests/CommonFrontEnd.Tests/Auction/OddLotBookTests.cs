using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Institution;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.Tests.Trades;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using Xunit;

namespace CommonFrontEnd.Tests.Auction
{
    /// <summary>
    /// Odd-lot orders placed with the stand-in and its odd-lot book read back through the program's
    /// send path, the receive loop and MainWindowVM's odd-lot memories.
    /// </summary>
    [Collection("Servers")]
    public class OddLotBookTests
    {
        private const int Scrip = 500325;

        private static void LogOn(ServerSession session)
        {
            var request = new ELogonRequest { Password = "Pass@123", EmailId = "", PriMobileNo = "", SecMobileNo = "", RequestType = "" };
            Assert.Equal(BaseController.RequestSent, SenderController.GetInstance.CheckAvailableMemory(request));
            Assert.Equal(0, session.Next<ELogonReply>(1131).ReplyCode);
        }

        [Fact]
        public void OddLotOrdersPlacedAreInTheBookTheQueryReturns()
        {
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.Exchange, 1001, 1);
                LogOn(session);
                MainWindowVM.OddLotBuyOrderMemory.Clear();
                MainWindowVM.OddLotSellOrderMemory.Clear();

                SenderController.GetInstance.CheckAvailableMemory(new EAddOddBuyOrderRequest { ScripCode_l = Scrip, Qty_l = 7, Rate_l = 250050, ClientId_ca = "C1" });
                EAddOddBuyOrderReply bought = session.Next<EAddOddBuyOrderReply>(20001);
                Assert.Equal(0, bought.ReplyCode);
                SenderController.GetInstance.CheckAvailableMemory(new EAddOddSellOrderRequest { ScripCode_l = Scrip, Qty_l = 3, Rate_l = 251000, ClientId_ca = "C2" });
                Assert.Equal(0, session.Next<EAddOddSellOrderReply>(20002).ReplyCode);
                SenderController.GetInstance.CheckAvailableMemory(new EAddOddBuyOrderRequest { ScripCode_l = Scrip, Qty_l = 0, Rate_l = 250000, ClientId_ca = "C1" });
                Assert.NotEqual(0, session.Next<EAddOddBuyOrderReply>(20001).ReplyCode);

                // As GrabOddLotOrderEntryVM.CreateMemberQueryRequest asks for the book.
                SenderController.GetInstance.CheckAvailableMemory(new EOddLotQueryRequest { ScripCode_l = Scrip, MsgTag_l = 20010, UpperLmtQty_l = 1, MessageTag = 20010 });
                Assert.Equal(0, session.Next<EOddLotQueryReply>(20010).ReplyCode_s);

                Assert.True(ServerSession.Eventually(() => MainWindowVM.OddLotBuyOrderMemory.Count == 1 && MainWindowVM.OddLotSellOrderMemory.Count == 1));
                var bid = MainWindowVM.OddLotBuyOrderMemory.Values.Single();
                Assert.Equal(bought.TransactionId_l.ToString(), bid.OrderId);
                Assert.Equal(7, bid.OriginalQty);
                Assert.Equal(250050, bid.Price);
                var offer = MainWindowVM.OddLotSellOrderMemory.Values.Single();
                Assert.Equal(3, offer.OriginalQty);
                Assert.Equal("S", offer.BuySellIndicator);
            }
        }

        [Fact]
        public void AnOddLotOrderPlacedAsTheOddLotEntrySendsItIsKeptUnderTheExchangesOrderId()
        {
            using (var session = new ServerSession())
            {
                // Each test's stand-in numbers its odd-lot orders from the start again.
                MemoryManager.OrderDictionary.Clear();
                MasterSharedMemory.ReadMarketMasters();
                session.Connect(ServerKind.Exchange, 1001, 1);
                LogOn(session);

                // OddLotOrderEntryVM's submit: the order of the window's fields, odd-lot type and add.
                OrderModel order = new OrderModel();
                CommonFunctions.ModelCreation(Scrip.ToString(), "RELIANCE", "Equity", "S", "4", "4", "2510.00", "", "OWN", "OWN", "O", "EOD", "", false, false, "1", "A", ref order);
                order.ScreenId = (int)Enumerations.InteractiveScreens.OddLotEntry;
                order.OrderType = "O";
                order.OddLotAUDCode = "A";
                new OrderRequestProcessor(new AddOrder()).ProcessRequest(order);

                EAddOddSellOrderReply reply = session.Next<EAddOddSellOrderReply>(20002);
                Assert.Equal(0, reply.ReplyCode);
                string key = Scrip + "_" + reply.TransactionId_l;
                OrderModel kept = null;
                Assert.True(ServerSession.Eventually(() => MemoryManager.OrderDictionary.TryGetValue(key, out kept)));
                Assert.Equal(Enumerations.OrderExecutionStatus.Exits.ToString(), kept.InternalOrderStatus);
                Assert.Equal(4, kept.OriginalQty);
                Assert.Equal(251000, kept.Price);
                Assert.Equal("S", kept.BuySellIndicator);
                Assert.Equal(251000, session.Server.OddLotBook.Single().Rate);
            }
        }

        [Fact]
        public void AnOddLotOfferIsGrabbedAsTheOddLotEntrySendsItLeavesTheBookAndTradesWithItsOwner()
        {
            using (var session = new ServerSession("1001,2,Pass@123,Trader"))
            using (var owner = new OtherUser(session.ExchangePort, 1001, 2))
            {
                // Each test's stand-in numbers its odd-lot orders and trades from the start again.
                MemoryManager.OrderDictionary.Clear();
                MemoryManager.OnlineTradesKeySet.Clear();
                MemoryManager.TradeMemoryConDict.Clear();
                using (TradeBookTests.LoggedOnTo(session, 1, "Pass@123", "Trader"))
                {
                    // Another trader's odd-lot offer.
                    owner.Send(new ELogonRequest { Password = "Pass@123", EmailId = "", PriMobileNo = "", SecMobileNo = "", RequestType = "" });
                    Assert.Equal(0, owner.Next<ELogonReply>(1131).ReplyCode);
                    owner.Send(new EAddOddSellOrderRequest { ScripCode_l = Scrip, Qty_l = 6, Rate_l = 249500, ClientId_ca = "C2" });
                    long offerId = owner.Next<EAddOddSellOrderReply>(20002).TransactionId_l;
                    // The grab window's book of the scrip; the offer chosen in its grid goes to the
                    // odd-lot entry ("Open Order Entry For Grab"), whose Grab buys it.
                    // Opening the grab window makes the odd-lot entry's window (ShowOddLot; its view
                    // model here, as the window can't be made), whose title shows the limits the
                    // logon reply makes (LogOn.ProcessResponse stops before that here).
                    CommonFunctions.InitializeLimitMemory();
                    GrabOddLotOrderEntryVM grab = GrabOddLotOrderEntryVM.GetInsatance;
                    OddLotOrderEntryVM entry = OddLotOrderEntryVM.GetInstance;
                    grab.SelectedScripCode = Scrip.ToString();
                    grab.RefreshBtn.Execute(null);
                    OrderModel row = null;
                    Assert.True(ServerSession.Eventually(() => (row = grab.OddLotSellOrderCollection.FirstOrDefault()) != null));
                    grab.SelectedOddLotSellOrderCollection = row;
                    Assert.Equal(new[] { offerId.ToString(), "6", "2495.00" }, new[] { grab.OrderIdSell, grab.OfferQty, grab.OfferRate });
                    grab.GrabOrders.Execute(null);
                    Assert.Equal(new[] { offerId.ToString(), "6", "2495.00", Scrip.ToString() }, new[] { entry.OrderId, entry.TotalQtyOddLot, entry.RateOddLot, entry.SelectedScripCode });
                    Assert.True(entry.BuyChecked);
                    entry.ShortClientSelectedText = "OWN";
                    // The equity order profile this grab assumes has no minimum quantity (another test's profile may be loaded).
                    ViewModel.Profiling.OrderProfilingVM.GetInstance.EqMinOrderQty = string.Empty;
                    entry.GrabBtn.Execute(null);

                    // The reply reaches the odd-lot entry; the grab window's book, asked again, has no offer left.
                    Assert.True(ServerSession.Eventually(() => entry.ErrorMsg == "Odd lot order " + offerId + " grabbed: 6 @ 2495.00"), entry.ErrorMsg);
                    grab.RefreshBtn.Execute(null);
                    Assert.True(ServerSession.Eventually(() => grab.OddLotSellOrderCollection.Count == 0));

                    // Each side gets its trade of the grabbed order: the grabber (the program) in its trade memory.
                    TradeUMS bought = null;
                    Assert.True(ServerSession.Eventually(() => (bought = MemoryManager.TradeMemoryConDict.Values.OfType<TradeUMS>().FirstOrDefault(t => t.UniqueTradeKey == Scrip + "_5001_B")) != null));
                    Assert.Equal(("O", 6L, 249500L, offerId, 2L), (bought.OrderType, (long)bought.LastQty, bought.Rate, (long)bought.TransactionId, (long)bought.OppTraderId));
                    var sold = (ETraderTradeOnlineUMSGrp)owner.Next<ETraderTradeOnlineUMS>(1192).lstETraderTradeOnlineUMSGrp.Single();
                    Assert.Equal(("O", "S", 6L, offerId, 1L), (sold.TransactionType, sold.BuyOrSell, (long)sold.Qty, (long)sold.TransactionId, (long)sold.OppTraderId));
                }
            }
        }
    }
}
