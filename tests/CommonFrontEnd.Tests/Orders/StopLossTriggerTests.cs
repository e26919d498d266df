/*
 * Checks how a waiting stop-loss order changes when the exchange's trigger notice arrives. A
 * helper puts a stop-loss buy order in the StopExist state into MemoryManager's shared order
 * dictionary. Each test then either hands SLTrigger a trigger message or changes the order's
 * state, and checks the order itself along with the pending and returned stop-loss books. Each
 * test uses its own scrip code and order id, so its order keeps a key of its own in the shared
 * dictionary.
 */
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel.Order;
using Xunit;

namespace CommonFrontEnd.Tests.Orders
{
    /// <summary>
    /// A stop-loss order waits in the book until the exchange's trigger notice makes it
    /// an active limit order; the books show it where its state puts it.
    /// </summary>
    [Collection("Orders")]
    public class StopLossTriggerTests
    {
        /// <summary>
        /// The order key joins scrip code and order id with an underscore, so 532001 and 7001 give
        /// "532001_7001". The limit price is 10050 and the trigger is 10000; the books show these
        /// as "100.50" and "100.00".
        /// </summary>
        private static OrderModel WaitingStopLoss(int scripCode, long orderId, int qty)
        {
            OrderModel order = new OrderModel
            {
                OrderKey = scripCode + "_" + orderId,
                ScripCode = scripCode,
                OrderId = orderId.ToString(),
                BuySellIndicator = "B",
                OrderType = "P",
                IsStopLossOrder = true,
                OriginalQty = qty,
                PendingQuantity = qty,
                Price = 10050,
                TriggerPrice = 10000,
                OrderRetentionStatus = "EOD",
                InternalOrderStatus = Enumerations.OrderExecutionStatus.StopExist.ToString(),
            };
            // Stored by key so the trigger processor and the books can find the order; a repeated
            // key replaces the earlier entry.
            MemoryManager.OrderDictionary[order.OrderKey] = order;
            return order;
        }

        [Fact]
        public void ATriggeredStopLossOrderBecomesAPendingLimitOrderAtTheExchangeRate()
        {
            OrderModel order = WaitingStopLoss(532001, 7001, 25);
            PendingOrderVM pending = new PendingOrderVM();
            ReturnedStopLossOrderVM returnedStopLoss = new ReturnedStopLossOrderVM();
            // An order still in StopExist must not be listed as pending before its trigger
            // arrives.
            Assert.DoesNotContain(pending.Orders, x => x.OrderKey == order.OrderKey);

            // The trigger's rate of 10010 becomes the order's limit price, and the pending row
            // shows it as "100.10".
            new SLTrigger().ProcessOrderResponseUMS(new ESLTriggerUMS { ScripCode = 532001, OrderId = 7001, Rate = 10010, Qty = 25, Hour = "10", Minute = "15", Second = "30" });

            Assert.Equal(Enumerations.OrderExecutionStatus.Exits.ToString(), order.InternalOrderStatus);
            Assert.Equal("L", order.OrderType);
            Assert.Equal(10010, order.Price);
            Assert.True(order.IsStopLossTrigger);
            PendingOrder row = pending.Orders.Single(x => x.OrderKey == order.OrderKey);
            Assert.Equal(25, row.TotalQty);
            Assert.Equal("100.10", row.Rate);
            Assert.DoesNotContain(returnedStopLoss.Orders, x => x.OrderKey == order.OrderKey);
        }

        [Fact]
        public void ATriggerForAnOrderNotInTheBookChangesNothing()
        {
            OrderModel order = WaitingStopLoss(532002, 7002, 10);

            // Scrip 532002 with order id 9999 points to key "532002_9999", which is not in the
            // dictionary, so the order set up above keeps its state, type and price.
            new SLTrigger().ProcessOrderResponseUMS(new ESLTriggerUMS { ScripCode = 532002, OrderId = 9999, Rate = 500, Qty = 10 });

            Assert.Equal(Enumerations.OrderExecutionStatus.StopExist.ToString(), order.InternalOrderStatus);
            Assert.Equal("P", order.OrderType);
            Assert.Equal(10050, order.Price);
        }

        [Fact]
        public void AStopLossMarketIocOrderTriggeredInFullIsPricedAtItsTrigger()
        {
            OrderModel order = WaitingStopLoss(532003, 7003, 40);
            order.NewOrderType = "M";
            order.OrderRetentionStatus = "IOC";

            // A market IOC stop-loss triggered for its full 40 takes its trigger price of 10000
            // rather than the rate of 10200, and NewOrderType is cleared.
            new SLTrigger().ProcessOrderResponseUMS(new ESLTriggerUMS { ScripCode = 532003, OrderId = 7003, Rate = 10200, Qty = 40 });

            Assert.Equal(10000, order.Price);
            Assert.Null(order.NewOrderType);
        }

        [Fact]
        public void AReturnedStopLossOrderIsListedInItsBookAndNotAsPending()
        {
            OrderModel order = WaitingStopLoss(532004, 7004, 5);
            // In the RstopExist state the order is listed in the returned stop-loss book, not the
            // pending one.
            order.InternalOrderStatus = Enumerations.OrderExecutionStatus.RstopExist.ToString();
            ReturnedStopLossOrderVM returnedStopLoss = new ReturnedStopLossOrderVM();
            PendingOrderVM pending = new PendingOrderVM();

            ReturnedStopLossOrderModel row = returnedStopLoss.Orders.Single(x => x.OrderKey == order.OrderKey);
            Assert.Equal("100.50", row.LimitRateString);
            Assert.Equal("100.00", row.TriggertRateString);
            Assert.DoesNotContain(pending.Orders, x => x.OrderKey == order.OrderKey);
        }
    }
}
