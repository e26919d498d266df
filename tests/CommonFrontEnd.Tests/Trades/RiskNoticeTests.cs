using CommonFrontEnd.Processor;
using CommonFrontEnd.Tests.Servers;
using Xunit;

namespace CommonFrontEnd.Tests.Trades
{
    /// <summary>
    /// The capital adequacy notices the stand-in sends as the member's trades use its
    /// collateral, through UMSProcessor.ProcessCapInfoUMS; each band's notice is shown once.
    /// (The broker suspension and reactivation notices are message boxes only, which can't be made
    /// here.)
    /// </summary>
    [Collection("Servers")]
    public class RiskNoticeTests
    {
        [Fact]
        public void EachCollateralBandTheTradesReachIsNoticedOnce()
        {
            UMSProcessor.i070 = UMSProcessor.i7080 = UMSProcessor.i8090 = UMSProcessor.i90100 = 0;
            try
            {
                using (var session = TradeBookTests.LoggedOn(1, "Pass@123", "Trader"))
                {
                    session.Server.SetCollateral(1001, 2000000);

                    // 1000 at 1500.00: 15 lakh of 20, 75%.
                    session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7601, "B", 1000, 150000));
                    Assert.True(ServerSession.Eventually(() => UMSProcessor.i7080 == 1));
                    // 150 more: 17.25 lakh, 86.25%.
                    session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7602, "B", 150, 150000));
                    Assert.True(ServerSession.Eventually(() => UMSProcessor.i8090 == 1));
                    // A sale uses no collateral: no other band.
                    session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7603, "S", 100, 150000));
                    session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7604, "B", 1, 150000));
                    TradeBookTests.Stored("500010_7604_B");
                    Assert.Equal(0, UMSProcessor.i070);
                    Assert.Equal(0, UMSProcessor.i90100);
                }
            }
            finally
            {
                UMSProcessor.i070 = UMSProcessor.i7080 = UMSProcessor.i8090 = UMSProcessor.i90100 = 0;
            }
        }
    }
}
