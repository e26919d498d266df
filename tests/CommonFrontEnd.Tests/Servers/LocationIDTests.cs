/*
 * Saves a numeric location id through the LocationIDVM prompt, checks that a non-numeric one is
 * refused with a message, then builds an order request with AddOrder.ConvertRequest and checks
 * that the saved id is on it.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// The location id the prompt keeps goes on the orders the program builds.
    /// </summary>
    [Collection("Servers")]
    public class LocationIDTests
    {
        [Fact]
        public void TheKeptLocationIdGoesOnOrdersAndANonNumericOneIsRefused()
        {
            var prompt = new LocationIDVM { LocationId = "4711" };
            Assert.True(prompt.Save());

            prompt.LocationId = "12a";
            Assert.False(prompt.Save());
            Assert.Equal("Enter a numeric Location ID", prompt.Message);

            // A new prompt reads back "4711": the refused "12a" replaced nothing.
            Assert.Equal("4711", new LocationIDVM().LocationId);
            MasterSharedMemory.ReadMarketMasters();
            var order = new OrderModel { ScripCode = 500010, OriginalQty = 1, RevealQty = 1, Price = 150000, OrderAction = "A", BuySellIndicator = "B", OrderType = "L", ClientType = "OWN", ClientId = "OWN", OrderRetentionStatus = "EOD" };
            var request = (EOrderRequest)new AddOrder().ConvertRequest(order);
            Assert.Equal(4711, request.LocationId);
            // The order is taken out of the dummy order dictionary by its message tag, so it
            // doesn't stay there for later tests.
            MemoryManager.DummyOrderDictionary.TryRemove(order.MessageTag, out order);
        }
    }
}
