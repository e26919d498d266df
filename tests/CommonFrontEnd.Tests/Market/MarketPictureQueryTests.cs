/*
 * Checks that the best five window, asked about a scrip with no broadcast entry, is filled from
 * the server's query reply. That reply is built from orders placed through the normal order entry.
 * The orders go in first, then the scrip is selected and the query sent. The window's first row is
 * polled until the reply lands, and only then are the other rows read.
 */
using BroadcastMaster;
using CommonFrontEnd.Tests.Orders;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using Xunit;

namespace CommonFrontEnd.Tests.Market
{
    /// <summary>
    /// The best five of a scrip whose broadcast has not come: the market-picture query goes to the
    /// stand-in, which answers from its book (the orders placed from the order entry), and the
    /// reply fills the window.
    /// </summary>
    [Collection("Market")]
    public class MarketPictureQueryTests
    {
        [Fact]
        public void TheBestFiveOfAScripWithNoBroadcastIsAskedOfTheServer()
        {
            using (OrderFlowTests.LoggedOn())
            {
                // Removing the scrip's broadcast entry leaves the query reply as the only way the
                // window can be filled.
                BroadcastMasterMemory.objScripDetailsConDict.TryRemove(500010, out _);
                Assert.True(OrderFlowTests.Place("Buy", "40", "2740.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                Assert.True(OrderFlowTests.Place("Sell", "25", "2760.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                // The two sells at 2760.00 (25 and 5) form one level, so the window is expected to
                // show 30 offered by 2 orders.
                Assert.True(OrderFlowTests.Place("Sell", "5", "2760.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                Assert.True(OrderFlowTests.Place("Sell", "10", "2775.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);

                BestFiveVM bestFive = BestFiveVM.GetInstance;
                BestFiveVM.SelectedScripCode = 500010;
                BestFiveVM.MemberQueryBF();

                // The reply is handled on another thread, so the first row is polled before any
                // other field is read.
                Assert.True(ServerSession.Eventually(() => bestFive.BestFiveCollection[0].BuyRate == "2740.00"));
                Assert.Equal((40L, "2760.00", 30L, 2L), (bestFive.BestFiveCollection[0].BuyQualtity, bestFive.BestFiveCollection[0].OfferRate, bestFive.BestFiveCollection[0].OfferQty, bestFive.BestFiveCollection[0].NoOfSellOrder));
                // An empty buy rate on the second row shows that the single bid fills only the
                // first level.
                Assert.Equal(("", "2775.00"), (bestFive.BestFiveCollection[1].BuyRate, bestFive.BestFiveCollection[1].OfferRate));
                Assert.Equal("2750.00", bestFive.ScripSummary.PreviousCloseRate);
                // The query reply fills the window without marking the scrip's broadcast as come.
                Assert.False(BroadcastMasterMemory.objScripDetailsConDict[500010].HasBroadcastCome);
            }
        }
    }
}
