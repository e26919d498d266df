using System;
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using Xunit;

namespace CommonFrontEnd.Tests.Orders
{
    /// <summary>
    /// O1, O10-O13: orders placed from the order entry view model, through the program's send path
    /// to the stand-in and back through the receive routes into the order memory and the books.
    /// </summary>
    [Collection("Servers")]
    public class OrderFlowTests
    {
        internal const int Hdfc = 500010;

        internal static ServerSession LoggedOn(Action<ServerSession> beforeLogon = null)
        {
            var session = new ServerSession();
            // Each test's stand-in numbers its orders from 1 again: start with the memories of a fresh session.
            MemoryManager.OrderDictionary.Clear();
            // ... and its trades from 5001 again: a trade id seen before is taken for a repeat, and a
            // trade parked for an order not known (a quote's) would go to the new order of its number.
            MemoryManager.OnlineTradesKeySet.Clear();
            MemoryManager.TradeMemoryConDict.Clear();
            // (the trades window shows the memory's trades from the slot after its last row)
            CommonFrontEnd.ViewModel.Trade.AdminTradeViewVM.TradeViewDataCollection.Clear();
            MemoryManager.OnlineTradesParkMemory.Clear();
            // The equity order profile these orders assume has no minimum quantity (another test's profile may be loaded).
            CommonFrontEnd.ViewModel.Profiling.OrderProfilingVM.GetInstance.EqMinOrderQty = string.Empty;
            MasterSharedMemory.ReadMarketMasters();
            LoginScreenVM screen = LoginScreenTests.Screen(session, "1001", "1");
            // After the screen: it takes the settings afresh from Tws.ini (put back at the end).
            beforeLogon?.Invoke(session);
            LoginScreenTests.LogOn(session, screen);
            return session;
        }

        internal static bool Place(string buySell, string qty, string rate, string orderType = "L")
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
            entry.RetentionSelected = "EOD";
            return entry.SubmitOrder(orderType);
        }

        internal static OrderModel InBook(Func<OrderModel, bool> match)
        {
            OrderModel order = null;
            ServerSession.Eventually(() => (order = MemoryManager.OrderDictionary.Values.FirstOrDefault(match)) != null);
            return order;
        }

        [Fact]
        public void ABuyAndASellThatDoNotCrossArePendingInTheBook()
        {
            using (LoggedOn())
            {
                Assert.True(Place("Buy", "10", "1500.05"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                Assert.True(Place("Sell", "7", "1510.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);

                OrderModel buy = InBook(o => o.ScripCode == Hdfc && o.BuySellIndicator == "B" && o.Price == 150005);
                OrderModel sell = InBook(o => o.ScripCode == Hdfc && o.BuySellIndicator == "S" && o.Price == 151000);
                Assert.NotNull(buy);
                Assert.NotNull(sell);
                Assert.Equal(Enumerations.OrderExecutionStatus.Exits.ToString(), buy.InternalOrderStatus);
                Assert.Contains(PendingOrderClassicVM.GETInstance.PendingOrders, r => r.OrderKey == buy.OrderKey && r.TotalQty == 10);
                Assert.Contains(PendingOrderClassicVM.GETInstance.PendingOrders, r => r.OrderKey == sell.OrderKey && r.TotalQty == 7);
            }
        }

        [Fact]
        public void AnOrderWithQuantityZeroIsRefusedBeforeItIsSent()
        {
            using (var session = LoggedOn())
            {
                int sent = session.Server.Sessions(TradingServer.ServerKind.Exchange).Single().Received.Count;

                Assert.False(Place("Buy", "0", "1500.00"));

                Assert.False(string.IsNullOrEmpty(NormalOrderEntryVM.GetInstance.ErrorMsg));
                Assert.Equal(sent, session.Server.Sessions(TradingServer.ServerKind.Exchange).Single().Received.Count);
            }
        }

        [Fact]
        public void ModifyingAPendingOrderChangesItsRateAndCancellingTakesItOutOfTheBook()
        {
            using (LoggedOn())
            {
                Assert.True(Place("Buy", "5", "1400.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel order = InBook(o => o.ScripCode == Hdfc && o.Price == 140000 && o.InternalOrderStatus == "Exits");
                PendingOrderClassicVM book = PendingOrderClassicVM.GETInstance;

                book.SelectedOrder = book.PendingOrders.Single(r => r.OrderKey == order.OrderKey);
                book.TotalQtytxt = 5;
                book.RateTxt = "1401.50";
                Assert.True(book.ModifySelectedOrder(), book.Reply);
                Assert.True(ServerSession.Eventually(() => MemoryManager.OrderDictionary[order.OrderKey].Price == 140150));

                book.DeleteOrders(new[] { book.PendingOrders.Single(r => r.OrderKey == order.OrderKey) });
                Assert.True(ServerSession.Eventually(() => MemoryManager.OrderDictionary[order.OrderKey].InternalOrderStatus == Enumerations.OrderExecutionStatus.Deleted.ToString()));
                Assert.True(ServerSession.Eventually(() => !book.PendingOrders.Any(r => r.OrderKey == order.OrderKey)));
            }
        }

        [Fact]
        public void AnOrderTheExchangeReturnsIsListedAsReturned()
        {
            using (var session = LoggedOn())
            {
                ReturnedOrderVM returned = new ReturnedOrderVM();
                Assert.True(Place("Buy", "3", "1200.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel order = InBook(o => o.ScripCode == Hdfc && o.Price == 120000 && o.InternalOrderStatus == "Exits");

                Assert.True(session.Server.ReturnOrders(Hdfc) >= 1);

                Assert.True(ServerSession.Eventually(() => returned.Orders.Any(r => r.OrderKey == order.OrderKey)));
                Assert.DoesNotContain(PendingOrderClassicVM.GETInstance.PendingOrders, r => r.OrderKey == order.OrderKey);
            }
        }
    }
}
