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
    /// Orders placed from the order entry view model, through the program's send path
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

        /// <summary>An order typed in the order entry: HDFC's code, or the scrip code or else the scrip id given.</summary>
        internal static bool Place(string buySell, string qty, string rate, string orderType = "L", string scripCode = null, string scripId = null)
        {
            NormalOrderEntryVM entry = NormalOrderEntryVM.GetInstance;
            entry.BuySellWindow(buySell);
            if (scripId == null)
                entry.ScripCode = scripCode ?? Hdfc.ToString();
            else
                entry.ScripId = scripId;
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
                // The book hears the replies, which are still being handled once the order memory has the orders.
                ServerSession.Drain();
                Assert.Contains(PendingOrderClassicVM.GETInstance.PendingOrders, r => r.OrderKey == buy.OrderKey && r.TotalQty == 10);
                Assert.Contains(PendingOrderClassicVM.GETInstance.PendingOrders, r => r.OrderKey == sell.OrderKey && r.TotalQty == 7);
            }
        }

        /// <summary>
        /// A scrip typed in the Scrip Code box alone or in the Scrip Id box alone goes out with its code
        /// and id, in the order entry and in the stop-loss entry, and the next scrip typed in the same
        /// window does not carry the one before.
        /// </summary>
        [Fact]
        public void AScripTypedByCodeOrByIdAloneGoesOutWithItsCodeAndId()
        {
            using (LoggedOn())
            {
                NormalOrderEntryVM entry = NormalOrderEntryVM.GetInstance;
                Assert.True(Place("Buy", "4", "2500.00", scripCode: "500112"), entry.ErrorMsg);
                Assert.Equal("SBIN", entry.ScripId);
                Assert.True(Place("Buy", "4", "4500.00", scripCode: "532540"), entry.ErrorMsg);
                Assert.Equal("TCS", entry.ScripId);
                Assert.True(Place("Buy", "4", "2500.05", scripId: "SBIN"), entry.ErrorMsg);
                Assert.Equal("500112", entry.ScripCode);

                StopLossOrderVM stopLoss = new StopLossOrderVM
                {
                    ScripId = "TCS", BuySell = "B", Qty = "2", LimitRate = "4600.00", TriggerRate = "4590.00",
                    ClientType = "OWN", ClientId = "OWN", Retention = "EOD",
                };
                Assert.True(stopLoss.SubmitStopLossOrder(), stopLoss.txtReply);
                stopLoss.ScripCode = "500112";
                stopLoss.LimitRate = "2600.00";
                stopLoss.TriggerRate = "2590.00";
                Assert.True(stopLoss.SubmitStopLossOrder(), stopLoss.txtReply);

                Assert.Equal("SBIN", InBook(o => !o.IsStopLossOrder && o.Price == 250000).Symbol);
                Assert.Equal("TCS", InBook(o => !o.IsStopLossOrder && o.ScripCode == 532540).Symbol);
                Assert.Equal("SBIN", InBook(o => !o.IsStopLossOrder && o.Price == 250005 && o.ScripCode == 500112).Symbol);
                Assert.Equal("TCS", InBook(o => o.IsStopLossOrder && o.ScripCode == 532540).Symbol);
                Assert.Equal("SBIN", InBook(o => o.IsStopLossOrder && o.ScripCode == 500112).Symbol);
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
                ServerSession.Drain();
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
