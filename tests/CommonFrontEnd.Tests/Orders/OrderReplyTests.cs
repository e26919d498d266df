using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel.Order;
using Xunit;

namespace CommonFrontEnd.Tests.Orders
{
    /// <summary>
    /// The exchange's answer to an order shows in the entry window it came from; a rejection
    /// also goes to the order error pop-up (its window can't be made here, its text can be read).
    /// </summary>
    [Collection("Servers")]
    public class OrderReplyTests
    {
        [Fact]
        public void TheAnswerShowsInTheEntryWindowAndARejectionInTheErrorPopUp()
        {
            using (OrderFlowTests.LoggedOn())
            {
                ErrorPopUpVm.LastError = null;
                Assert.True(OrderFlowTests.Place("Buy", "3", "1401.00"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                Assert.True(ServerSession.Eventually(() => NormalOrderEntryVM.GetInstance.ErrorMsg == "Order Added"), NormalOrderEntryVM.GetInstance.ErrorMsg);
                Assert.Null(ErrorPopUpVm.LastError);

                // A buy stop-loss triggered above its limit rate is refused by the exchange.
                StopLossOrderVM entry = new StopLossOrderVM
                {
                    ScripCode = OrderFlowTests.Hdfc.ToString(), BuySell = "B", Qty = "5", LimitRate = "1400.00", TriggerRate = "1410.00",
                    ClientType = "OWN", ClientId = "OWN", Retention = "EOD",
                };
                Assert.True(entry.SubmitStopLossOrder(), entry.txtReply);

                Assert.True(ServerSession.Eventually(() => entry.txtReply == "Trigger Rate beyond the Limit Rate"), entry.txtReply);
                Assert.Equal("Trigger Rate beyond the Limit Rate", ErrorPopUpVm.LastError);
            }
        }
    }
}
