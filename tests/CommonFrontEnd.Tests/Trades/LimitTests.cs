/*
 * Checks trade limits end to end. Limits are set on the server through LimitsOf, the windows' view
 * models request them, and the replies fill Limit.g_Limit, MasterSharedMemory.GroupWiseLimitDict
 * and the BOW margin figures. The tests save and restore the shared statics they change (limit
 * memory, trader id, BOW logon flags) in finally blocks, since other tests in the collection read
 * them. TradeBookTests.LoggedOn and Trade supply the logged-on session and recorded trades.
 * ServerSession.Eventually and Drain wait for replies handled on the receive loop.
 */
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Login;
using CommonFrontEnd.ViewModel.Trade;
using Xunit;

namespace CommonFrontEnd.Tests.Trades
{
    /// <summary>
    /// The trader's limits, group-wise limits and BOW margin position asked of the
    /// stand-in from their windows' view models and shown from its replies.
    /// </summary>
    [Collection("Servers")]
    public class LimitTests
    {
        [Fact]
        public void TradeLimitsAreReadIntoTheLimitMemoryAndAnOrderAboveWhatIsLeftIsRefused()
        {
            // The limit memory is static; the reference is put back in finally so later tests see
            // what they had.
            LimitDetails[] before = Limit.g_Limit;
            try
            {
                using (var session = TradeBookTests.LoggedOn(1, "Pass@123", "Trader"))
                {
                    // Segment 0 matches the [0] entries of the limit memory and logon status read
                    // below.
                    UtilityLoginDetails.GETInstance.SegmentIndex = 0;
                    // Server-side limits for member 1001 trader 1, set before the request so its
                    // reply carries them.
                    TradingServer.TraderLimits limits = session.Server.LimitsOf(1001, 1);
                    limits.GrossBuy = 3000000;
                    limits.GrossSell = 2000000;
                    limits.NetValue = 1500000;
                    CommonFunctions.InitializeLimitMemory();
                    // Marks 10 lakh as already used: 30 lakh less 10 lakh leaves the 20 lakh
                    // checked as AvailGrossBuyLimit below.
                    Limit.g_Limit[0].UtilisedGrossBuy = 1000000;

                    TradeLimitsVM window = TradeLimitsVM.GetInstance;
                    window.RefreshCommand.Execute(null);

                    // Figures arrive as text with two decimals.
                    Assert.True(ServerSession.Eventually(() => window.TradeLimit.txtEqGrossBuy == "3000000.00"));
                    // The reply fills the window's figures one after another.
                    ServerSession.Drain();
                    Assert.Equal("2000000.00", window.TradeLimit.txtEqGrossSell);
                    Assert.Equal("1500000.00", window.TradeLimit.txtEqTotalNetValue);
                    // The current figure is the 1000000 marked as used above.
                    Assert.Equal("1000000.00", window.TradeLimit.txtEqCurrentNetValue);
                    Assert.Equal(2000000, Limit.g_Limit[0].AvailGrossBuyLimit);

                    // 2000 shares at 1000.05 is above the 20 lakh left to buy; 1999 at 1000.00 is not.
                    var order = new OrderModel { ScripCode = 500010, BuySellIndicator = "B", Price = 100005, OriginalQty = 2000, decimalPoint = 2 };
                    // Worked: 2000 × 1000.05 = 2000100, above the 2000000 left, so the check fails
                    // and sets ReplyText; 1999 × 1000.00 = 1999000 fits.
                    Assert.False(CommonFunctions.ValidateLimit("ZALVITRO", 0, Limit.ORDAUD, "Equity", order));
                    Assert.StartsWith("Gross buy limit exceeded", order.ReplyText);
                    order = new OrderModel { ScripCode = 500010, BuySellIndicator = "B", Price = 100000, OriginalQty = 1999, decimalPoint = 2 };
                    Assert.True(CommonFunctions.ValidateLimit("ZALVITRO", 0, Limit.ORDAUD, "Equity", order));
                }
            }
            finally
            {
                Limit.g_Limit = before;
            }
        }

        [Fact]
        public void LimitRequestsRefusedBeforeLogonOrForAnotherTraderChangeNothing()
        {
            LimitDetails[] before = Limit.g_Limit;
            try
            {
                // Adds trader 2 of member 1001, whose limits trader 1 will ask for.
                using (var session = new ServerSession("1001,2,Pass@456,Trader"))
                {
                    // Connected only; the logon comes later, so the first request meets a session
                    // that is not logged on.
                    session.Connect(ServerKind.Exchange, 1001, 1);
                    // No logon screen is used here, so the login details are set by hand to match
                    // the connection.
                    UtilityLoginDetails.GETInstance.MemberId = 1001;
                    UtilityLoginDetails.GETInstance.TraderId = 1;
                    UtilityLoginDetails.GETInstance.SegmentIndex = 0;
                    // The limit memory starts from the logon status, which earlier logons filled:
                    // without gross limits, only this test's accepted reply sets them.
                    MainWindowVM.objLogOnStatus[0].GrossBuyLimit = 0;
                    MainWindowVM.objLogOnStatus[0].GrossSellLimit = 0;
                    CommonFunctions.InitializeLimitMemory();

                    // The download count before; the accepted reply must raise it by exactly one.
                    int counted = MainWindowVM.objLogOnStatus[0].TradeLimitsDwnldCount;

                    // Not logged on yet: refused.
                    Assert.True(CommonFrontEnd.Processor.Trade.TradeLimitProcessor.SendTradeLimitRequest());
                    // The send still returns true; the refusal comes back as reply code 1.
                    Assert.Equal(1, session.Next<Model.ETIMessageStructure.ETradeLimitReply>(1160).ReplyCode);

                    var logon = new Model.ETIMessageStructure.ELogonRequest { Password = "Pass@123", EmailId = "", PriMobileNo = "", SecMobileNo = "", RequestType = "" };
                    SenderController.GetInstance.CheckAvailableMemory(logon);
                    Assert.Equal(0, session.Next<Model.ETIMessageStructure.ELogonReply>(1131).ReplyCode);
                    // Trader 1 asking trader 2's group limits: refused.
                    MasterSharedMemory.GroupWiseLimitDict.Remove("A");
                    // The connection stays trader 1's while the request names trader 2.
                    UtilityLoginDetails.GETInstance.TraderId = 2;
                    Assert.True(CommonFrontEnd.Processor.Trade.TradeLimitProcessor.SendGroupWiseLimitRequest());
                    Assert.Equal(1, session.Next<Model.ETIMessageStructure.ETradeGWLimitReply>(1161).ReplyCode);

                    // Replies are handled in order: once the accepted one is in, the refused ones
                    // have changed nothing.
                    Assert.True(CommonFrontEnd.Processor.Trade.TradeLimitProcessor.SendTradeLimitRequest());
                    // Polls for the new gross buy limit and the raised count together, since the
                    // reply fills them one after another.
                    Assert.True(ServerSession.Eventually(() => Limit.g_Limit[0].GrossBuyLimit == 10000000 && MainWindowVM.objLogOnStatus[0].TradeLimitsDwnldCount == counted + 1));
                    // Read again after the wait: exactly one increment, so the refused trade-limit
                    // reply did not count.
                    Assert.Equal(counted + 1, MainWindowVM.objLogOnStatus[0].TradeLimitsDwnldCount);
                    Assert.False(MasterSharedMemory.GroupWiseLimitDict.ContainsKey("A"));
                }
            }
            finally
            {
                Limit.g_Limit = before;
                // The trader id is static, so it goes back to 1 for later tests.
                UtilityLoginDetails.GETInstance.TraderId = 1;
            }
        }

        [Fact]
        public void GroupWiseLimitsAreReadWithWhatTheDaysTradesLeaveOfThem()
        {
            using (var session = TradeBookTests.LoggedOn(1, "Pass@123", "Trader"))
            {
                // HDFC is of group A: 100 bought at 1500.00 uses 1.5 lakh of the group's buy limit.
                session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7301, "B", 100, 150000));
                TradeBookTests.Stored("500010_7301_B");
                // Group A's buy and sell limits, 9 lakh and 8 lakh, in that order.
                session.Server.LimitsOf(1001, 1).Groups["A"] = System.Tuple.Create(900000L, 800000L);
                // Sums rate times quantity over the day's group A buys, which can include earlier
                // tests' trades, hence the lower bound below.
                double boughtInA = MemoryManager.TradeMemoryConDict.Values.OfType<TradeUMS>().Where(t => t.ScripGroup == "A" && t.BSFlag == "B").Sum(t => (double)t.RateInRupees * t.LastQty);
                double soldInA = MemoryManager.TradeMemoryConDict.Values.OfType<TradeUMS>().Where(t => t.ScripGroup == "A" && t.BSFlag == "S").Sum(t => (double)t.RateInRupees * t.LastQty);
                Assert.True(boughtInA >= 150000);

                TradeLimitsVM.GetInstance.RefreshCommand.Execute(null);

                Assert.True(ServerSession.Eventually(() => MasterSharedMemory.GroupWiseLimitDict.ContainsKey("A") && MasterSharedMemory.GroupWiseLimitDict["A"].BuyValue == 900000));
                GroupWiseLimitsModel a = new GroupWiseLimitsVM().GroupWiseLimitsCollection.Single(x => x.Group == "A");
                Assert.Equal(800000, a.SellValue);
                // Available is limit minus used, e.g. 900000 − 150000 = 750000 if only this trade
                // counts, compared to two decimal places.
                Assert.Equal(900000 - boughtInA, a.AvlBuy, 2);
                Assert.Equal(800000 - soldInA, a.AvlSell, 2);
                // Group B was not set here and keeps the server's 1000000 buy value.
                Assert.Equal(1000000, MasterSharedMemory.GroupWiseLimitDict["B"].BuyValue);
            }
        }

        [Fact]
        public void TheBowMarginPositionShowsTheDepositsAndWhatTheDaysBuysUse()
        {
            // The BOW logon completes the session (login details, screen, settings): put back after.
            using (INSTLogonScreenTests.KeepState())
            using (var session = new ServerSession("20001,301,Bow@123,Trader"))
            {
                // A BOW server on a free loopback port, started for this test only.
                int bowPort = session.Server.Start(TradingServer.ServerKind.BOW, 0);
                try
                {
                    Assert.True(BaseController.Connect(ServerKind.BOW, "127.0.0.1", bowPort.ToString()));
                    TradingServer.TraderLimits limits = session.Server.LimitsOf(20001, 301);
                    // Worked: 400000 + 50000 deposits less the 150000 margin of 100 bought at
                    // 1500.00 leaves 300000; 40 sold at 1510.00 gives 60400 of equity sales.
                    limits.CashDeposit = 400000;
                    limits.AdditionalDeposit = 50000;
                    session.Server.RecordTrade(20001, 301, TradeBookTests.Trade(7401, "B", 100, 150000));
                    session.Server.RecordTrade(20001, 301, TradeBookTests.Trade(7402, "S", 40, 151000));

                    LoginScreenVM.GETInstanceLogin.BOWUserID = "301";
                    LoginScreenVM.GETInstanceLogin.BOWPassword = "Bow@123";
                    // The send returns at once, so the logon is polled until BowReqStatus turns
                    // true.
                    Assert.True(new BowProcessor().BowLogOnRequest());
                    Assert.True(ServerSession.Eventually(() => BowProcessor.BowReqStatus));

                    // Making the view model is the only step before its static figures are
                    // awaited, which the reply fills.
                    new BowTradeLimitVM();

                    Assert.True(ServerSession.Eventually(() => BowTradeLimitVM.DespositRemaining == "300000.00"));
                    Assert.Equal("400000.00", BowTradeLimitVM.CashDeposit);
                    Assert.Equal("50000.00", BowTradeLimitVM.AdditionalDeposit);
                    Assert.Equal("150000.00", BowTradeLimitVM.UsedMargin);
                    Assert.Equal("60400.00", BowTradeLimitVM.EquitySales);
                }
                finally
                {
                    // Cleared even when an assertion fails, so later tests start without a BOW
                    // logon or connection.
                    BowProcessor.BowReqStatus = false;
                    UtilityLoginDetails.GETInstance.IsBOWLoggedIN = false;
                    BaseController.Disconnect(ServerKind.BOW);
                }
            }
        }
    }
}
