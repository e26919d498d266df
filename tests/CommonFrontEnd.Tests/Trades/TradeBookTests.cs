using System;
using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Orders;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Trade;
using CommonFrontEnd.ViewModel.TradeTicker;
using Xunit;

namespace CommonFrontEnd.Tests.Trades
{
    /// <summary>
    /// The day's trades downloaded from the stand-in after logon and its online trades,
    /// through the receive routes and the trade processors into the trade memory, the trades
    /// window, the trade ticker and the admin's trade feed.
    /// </summary>
    [Collection("Servers")]
    public class TradeBookTests
    {
        private const int Hdfc = 500010;

        internal static ServerSession LoggedOn(int traderId, string password, string role)
        {
            var session = new ServerSession();
            LoggedOnTo(session, traderId, password, role);
            return session;
        }

        internal static ETraderTradeUMSGrp Trade(uint tradeId, string side, int qty, int rate, string client = "C1")
        {
            DateTime now = DateTime.Now;
            return new ETraderTradeUMSGrp
            {
                ScripCode = Hdfc, TradeId = tradeId, Rate = rate, Qty = qty, ClientId = client, BuyOrSell = side, TransactionType = "N",
                TransactionId = tradeId + 100000, Day = now.Day.ToString(), Month = now.Month.ToString(), Year = now.Year.ToString(),
                Hour = now.Hour.ToString(), Minute = now.Minute.ToString(), Second = now.Second.ToString(), OrderTimeStamp = now.ToString("HH:mm:ss")
            };
        }

        private static string Key(uint tradeId, string side)
        {
            return string.Format("{0}_{1}_{2}", Hdfc, tradeId, side);
        }

        /// <summary>
        /// The trade once it is stored and all that follows a stored trade is done (net positions,
        /// then the trades window, which is told last).
        /// </summary>
        internal static TradeUMS Stored(string uniqueTradeKey)
        {
            // Made as on the window thread: the window's first reading of the trades and the
            // receive loop's would both add the trades stored so far.
            AdminTradeViewVM book = null;
            ServerSession.OnWindowThread(() => book = AdminTradeViewVM.GetInstance);
            // The receive loop adds to the window's list as it goes: the list is read once the
            // trade is stored and the loop is done with it.
            Assert.True(ServerSession.Eventually(() => MemoryManager.TradeMemoryConDict.Values.OfType<TradeUMS>().Any(t => t.UniqueTradeKey == uniqueTradeKey)), "no trade " + uniqueTradeKey);
            ServerSession.Drain();
            TradeUMS trade = book.Trades.FirstOrDefault(t => t.UniqueTradeKey == uniqueTradeKey);
            Assert.NotNull(trade);
            return trade;
        }

        [Fact]
        public void TradesOfTheDayAreDownloadedAfterLogonAndAnOnlineTradeJoinsThemInTheTradesWindow()
        {
            AdminTradeViewVM book = AdminTradeViewVM.GetInstance;
            using (var session = new ServerSession())
            {
                // A trade of the day made before this logon.
                session.Server.RecordTrade(1001, 1, Trade(7001, "B", 10, 150000));
                using (var logged = LoggedOnTo(session, 1, "Pass@123", "Trader"))
                {
                    TradeUMS downloaded = Stored(Key(7001, "B"));
                    Assert.True(ServerSession.Eventually(() => MemoryManager.EndOfDownloadCount == 1));

                    session.Server.RecordTrade(1001, 1, Trade(7002, "S", 4, 151000));
                    TradeUMS online = Stored(Key(7002, "S"));

                    Assert.Equal("HDFC", downloaded.ScripID);
                    Assert.Equal(10, downloaded.LastQty);
                    Assert.Equal("1500.00", downloaded.RateInRupeesString);
                    Assert.Equal("C1", downloaded.Client);
                    Assert.Equal("S", online.BSFlag);
                    Assert.Equal("1510.00", online.RateInRupeesString);
                    Assert.Equal(string.Format("Trades: {0}", book.Trades.Count), book.TradeCountText);

                    // The same trades downloaded again are not counted twice.
                    int held = MemoryManager.TradeMemoryConDict.Count;
                    MainWindowVM.SendTradeRequest();
                    Assert.True(ServerSession.Eventually(() => MemoryManager.EndOfDownloadCount == 2));
                    Assert.Equal(held, MemoryManager.TradeMemoryConDict.Count);
                }
            }
        }

        [Fact]
        public void AnOrdersTradesDownloadedAgainAtTheNextLogonCountOnceInItsTradedQuantity()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                Assert.True(ServerSession.Eventually(() => MemoryManager.EndOfDownloadCount == 0));
                Assert.True(OrderFlowTests.Place("Sell", "3", "1400.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel sell = OrderFlowTests.InBook(o => o.BuySellIndicator == "S" && o.Price == 140000);
                Assert.True(OrderFlowTests.Place("Buy", "5", "1401.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel buy = OrderFlowTests.InBook(o => o.BuySellIndicator == "B" && o.Price == 140100);
                Assert.True(ServerSession.Eventually(() => sell.TradedQty == 3 && buy.TradedQty == 3), sell.TradedQty + " " + buy.TradedQty);
                ServerSession.Drain();

                LoginScreenVM screen = ServerSession.LoginScreen();
                screen.LogOff();
                Assert.Equal(0, session.Next<ELogOffReply>(1133).ReplyCode);
                Assert.True(ServerSession.Eventually(() => !session.Server.Sessions(TradingServer.ServerKind.Exchange).Any()));
                // The next logon downloads the pending buy order and both trades again.
                LoginScreenTests.LogOn(session, LoginScreenTests.Screen(session, "1001", "1"));
                Assert.True(ServerSession.Eventually(() => MemoryManager.EndOfDownloadCount == 2));
                ServerSession.Drain();

                Assert.Equal(3, MemoryManager.OrderDictionary[sell.OrderKey].TradedQty);
                Assert.Equal(3, MemoryManager.OrderDictionary[buy.OrderKey].TradedQty);
            }
        }

        [Fact]
        public void AnOnlineTradeSetsTheTickerTextAndMovesTheLastOneBack()
        {
            ViewModel.Profiling.OrderProfilingVM.GetInstance.ScripCodeChecked = false;
            TradeTickerVM ticker = TradeTickerVM.GetInstance;
            using (var session = LoggedOn(1, "Pass@123", "Trader"))
            {
                session.Server.RecordTrade(1001, 1, Trade(7101, "B", 5, 150050));
                Assert.True(ServerSession.Eventually(() => ticker.TradeTickerTextNext == "HDFC   5 @ 1500.50"));
                Assert.Equal("Blue", ticker.Next);

                session.Server.RecordTrade(1001, 1, Trade(7102, "S", 3, 149900));
                Assert.True(ServerSession.Eventually(() => ticker.TradeTickerTextNext == "HDFC   3 @ 1499.00"));
                Assert.Equal("Red", ticker.Next);
                Assert.Equal("HDFC   5 @ 1500.50", ticker.TradeTickerTextPrv);
                Assert.Equal("Blue", ticker.Prev);
                Assert.Equal("HDFC   3 @ 1499.00", MainWindowVM.TradeTickerTextNext);
            }
        }

        [Fact]
        public void TheAdminTradeFeedHoldsEveryTradersTradesDownloadedAndOnline()
        {
            TradeFeedVM feed = TradeFeedVM.GetInstance;
            using (var session = new ServerSession("1001,2,Pass@456,Trader"))
            {
                session.Server.RecordTrade(1001, 1, Trade(7201, "B", 20, 150000, "C7"));
                session.Server.RecordTrade(1001, 2, Trade(7202, "S", 20, 150000, "C8"));
                using (LoggedOnTo(session, 0, "Admin@123", "Admin"))
                {
                    feed.RequestCommand.Execute(null);
                    // The receive loop adds to the feed as it goes: the feed is read once the trades
                    // are stored and the loop is done with them.
                    Assert.True(ServerSession.Eventually(() => MemoryManager.TradeMemoryConDict.Values.OfType<TradeUMS>().Count(t => t.UniqueTradeKey == Key(7201, "B") || t.UniqueTradeKey == Key(7202, "S")) == 2));
                    ServerSession.Drain();
                    Assert.Equal(2, feed.TradeFeedCollection.Count(t => t.UniqueTradeKey == Key(7201, "B") || t.UniqueTradeKey == Key(7202, "S")));
                    Assert.Contains(feed.TradeFeedCollection, t => t.UniqueTradeKey == Key(7201, "B") && t.TraderId == 1 && t.Client == "C7");
                    Assert.Contains(feed.TradeFeedCollection, t => t.UniqueTradeKey == Key(7202, "S") && t.TraderId == 2);

                    // A trade a trader makes now reaches the admin's feed online.
                    session.Server.RecordTrade(1001, 2, Trade(7203, "B", 1, 150100, "C8"));
                    Assert.True(ServerSession.Eventually(() => MemoryManager.TradeMemoryConDict.Values.OfType<TradeUMS>().Any(t => t.UniqueTradeKey == Key(7203, "B"))));
                    ServerSession.Drain();
                    Assert.Contains(feed.TradeFeedCollection, t => t.UniqueTradeKey == Key(7203, "B") && t.TraderId == 2);
                }
            }
        }

        /// <summary>
        /// Logs on to a stand-in already started; disposing it only closes the connection.
        /// </summary>
        internal static IDisposable LoggedOnTo(ServerSession session, int traderId, string password, string role)
        {
            MasterSharedMemory.ReadMarketMasters();
            LoginScreenTests.LogOn(session, LoginScreenTests.Screen(session, "1001", traderId.ToString()), password);
            Assert.Equal(role, UtilityLoginDetails.GETInstance.Role);
            return new Disconnect();
        }

        private sealed class Disconnect : IDisposable
        {
            public void Dispose()
            {
                BaseController.Disconnect(ServerKind.Exchange);
            }
        }
    }
}
