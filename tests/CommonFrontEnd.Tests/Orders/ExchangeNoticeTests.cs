using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.Tests.Trades;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using Xunit;

namespace CommonFrontEnd.Tests.Orders
{
    /// <summary>
    /// The exchange's notices on orders as the stand-in's state calls for them, through their
    /// routes into the order processors: a market order turned limit (MarketOrderUMS), and
    /// risk-reduction mode: its pending orders returned (CancelledOrder), new orders checked
    /// (RRMOrder), its end (the reactivation), and the proprietary position notice
    /// (PositionLimitNotification). Their message boxes can't be made here.
    /// </summary>
    [Collection("Servers")]
    public class ExchangeNoticeTests
    {
        [Fact]
        public void WhatAMarketOrderLeavesIsALimitOrderAtTheRateItTraded()
        {
            using (OrderFlowTests.LoggedOn())
            {
                Assert.True(OrderFlowTests.Place("Sell", "5", "1500.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderFlowTests.InBook(o => o.BuySellIndicator == "S" && o.Price == 150000 && o.InternalOrderStatus == "Exits");
                Assert.True(OrderFlowTests.Place("Buy", "8", "", "G"), NormalOrderEntryVM.GetInstance.ErrorMsg);

                OrderModel buy = OrderFlowTests.InBook(o => o.BuySellIndicator == "B" && o.OrderType == "L");
                Assert.NotNull(buy);
                Assert.Equal(150000, buy.Price);
                Assert.Equal(Enumerations.OrderExecutionStatus.Exits.ToString(), buy.InternalOrderStatus);
            }
        }

        [Fact]
        public void InRiskReductionModePendingOrdersAreReturnedOnlySquareOffsAreTakenAndItsEndIsNoticed()
        {
            using (var session = OrderFlowTests.LoggedOn())
            {
                session.Server.SetCollateral(1001, 2000000);
                session.Server.SetPositionLimit(1001, 100000);
                Assert.True(OrderFlowTests.Place("Buy", "10", "1400.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel pending = OrderFlowTests.InBook(o => o.Price == 140000 && o.InternalOrderStatus == "Exits");

                // 1300 bought at 1500.00: 19.5 lakh of 20, the top band.
                session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7801, "B", 1300, 150000));
                Assert.True(ServerSession.Eventually(() => pending.InternalOrderStatus == Enumerations.OrderExecutionStatus.Return.ToString()), pending.InternalOrderStatus);
                // The notice marks the order returned, then gives it its reason.
                ServerSession.Drain();
                Assert.Equal("Returned in risk reduction mode RMS", pending.Reason);
                Assert.Equal("RMS", pending.ActionBy);

                Assert.True(OrderFlowTests.Place("Buy", "5", "1401.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel purchase = OrderFlowTests.InBook(o => o.Price == 140100);
                Assert.True(ServerSession.Eventually(() => purchase.InternalOrderStatus == Enumerations.OrderExecutionStatus.Return.ToString()), purchase.InternalOrderStatus);
                ServerSession.Drain();
                Assert.StartsWith("YOU ARE IN RRM", purchase.ReplyText);
                Assert.True(OrderFlowTests.Place("Sell", "5", "1600.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                OrderModel sale = OrderFlowTests.InBook(o => o.Price == 160000);
                Assert.True(ServerSession.Eventually(() => sale.ReplyText == "RRM ORDER ACCEPTED SUCCESSFULLY"), sale.ReplyText);
                Assert.Equal(Enumerations.OrderExecutionStatus.Exits.ToString(), sale.InternalOrderStatus);

                // More collateral: the next trade leaves the top band.
                session.Server.SetCollateral(1001, 10000000);
                // A proprietary purchase of 75000 rupees: 75% of the position limit.
                session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7802, "B", 50, 150000, "OWN"));
                Assert.NotNull(session.Next<EBrokerReactivation>(1872));
                Assert.True(ServerSession.Eventually(() => CommonMessagingWindowVM.Messages.ToList().Any(m => m.Message != null
                    && m.Message.StartsWith("Mem:1001 Overall INR Position Limit for Proprietary reached to 75.00%"))));
                Assert.True(OrderFlowTests.Place("Buy", "5", "1402.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                Assert.Equal("Exits", OrderFlowTests.InBook(o => o.Price == 140200 && o.ReplyText == "Order Added").InternalOrderStatus);
            }
        }
    }
}
