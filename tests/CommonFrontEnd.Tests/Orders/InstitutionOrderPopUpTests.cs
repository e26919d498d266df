using System.Linq;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Institution;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.Tests.Trades;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using Xunit;

namespace CommonFrontEnd.Tests.Orders
{
    /// <summary>
    /// News of an institution order from the exchange fills the institution order pop-up
    /// (its window can't be made here). The broker places an order on a split the institution
    /// sent it, from normal order entry as the instruction list fills it, and the exchange returns
    /// the order. (The reply to the order itself reaches the pop-up only after refilling the open
    /// normal order entry window, which is looked up in Application.Current, null here.)
    /// </summary>
    [Collection("Servers")]
    public class InstitutionOrderPopUpTests
    {
        [Fact]
        public void AnInstitutionOrderTheExchangeReturnsFillsThePopUp()
        {
            using (var session = new ServerSession())
            using (var institution = new OtherUser(session.INSTPort, InstructionJobTests.Institution, InstructionJobTests.Dealer))
            {
                InstructionJobTests.BrokerLogOn(session);
                int parentID;
                int splitID = InstructionJobTests.PushSplitToBroker(institution, out parentID);
                MainInstructionModel split = null;
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.AcknowledgeInstructionMemory.TryGetValue(splitID, out split)));
                InstructionJobTests.Accept(InstructionJobTests.Acknowledgement(session), split);
                Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.InstructionMemory.ContainsKey(splitID)));
                using (TradeBookTests.LoggedOnTo(session, InstructionJobTests.BrokerTrader, "Pass@123", "Trader"))
                {
                    MemoryManager.OrderDictionary.Clear();
                    NormalOrderEntryVM entry = NormalOrderEntryVM.GetInstance;
                    try
                    {
                        entry.PassByInstitutionInstructionViewOrder(split.ScripCode, split, "ZALVITRO");
                        entry.qty = entry.RevealQty = "150";
                        entry.ClientId = "SCHEME1";
                        entry.RetentionSelected = "EOD";
                        Assert.True(entry.SubmitOrder("L"), entry.ErrorMsg);
                        OrderModel order = OrderFlowTests.InBook(o => o.isInstOrder && o.ScripCode == 500325 && o.InternalOrderStatus == "Exits");
                        Assert.NotNull(order);

                        Assert.True(session.Server.ReturnOrders(500325) >= 1);

                        PopUpWindowVM popUp = PopUpWindowVM.GetInstance;
                        Assert.True(ServerSession.Eventually(() => popUp.qty == "150" && popUp.ClientID == "SCHEME1"), popUp.qty + " " + popUp.ClientID);
                        // The news fills the pop-up field by field, the rate after the quantity.
                        ServerSession.Drain();
                        Assert.Equal("RELIANCE", popUp.ScripID);
                        Assert.Equal("B", popUp.BuySell);
                        Assert.Equal(order.PriceS, popUp.Rate);
                    }
                    finally
                    {
                        // Back to a plain order: the split's order mode off.
                        entry.ClearEntry();
                    }
                }
            }
        }
    }
}
