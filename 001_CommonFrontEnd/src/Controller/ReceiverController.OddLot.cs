using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Route of the odd-lot book the odd-lot query returns, one message per side
    /// (Profile/MessageTypes.ini 20020), and of the replies to odd-lot orders entered, buy (20001)
    /// and sell (20002), and to grabs of odd-lot orders (20015 sell, 20016 buy).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool OddLotBookRoutes =
            Route(20020, (reply, requestType) => MainWindowVM.AddOddLotBook((EBESTODDLOTUMS)reply)) &&
            Route(20001, (reply, requestType) => OnOddLotOrderReply((EorderBaseReply)reply, "B")) &&
            Route(20002, (reply, requestType) => OnOddLotOrderReply((EorderBaseReply)reply, "S")) &&
            Route(20015, (reply, requestType) => OnOddLotGrabReply(((EOddLotSellGrabReply)reply).MsgTag_l, ((EOddLotSellGrabReply)reply).ReplyCode_s, ((EOddLotSellGrabReply)reply).ReplyText_ca)) &&
            Route(20016, (reply, requestType) => OnOddLotGrabReply(((EOddLotGrabReply)reply).MsgTag_l, ((EOddLotGrabReply)reply).ReplyCode_s, ((EOddLotGrabReply)reply).ReplyText_ca));

        /// <summary>
        /// The reply to a grab (it carries no order of its own): the grab sent under the tag, with
        /// the reply, goes to the odd-lot entry window as an odd-lot order's reply does.
        /// </summary>
        private static void OnOddLotGrabReply(int msgTag, short replyCode, string replyText)
        {
            OrderModel order;
            if (!MemoryManager.DummyOrderDictionary.TryGetValue(msgTag, out order))
                return;
            order.ReplyCode = replyCode;
            order.ReplyText = replyText;
            order.OrdStatus = replyText;
            MemoryManager.DummyOrderDictionary.TryRemove(msgTag, out order);
            OrderProcessor.OnOrderResponse?.Invoke(order, Enumerations.WindowName.OddLot.ToString());
        }

        /// <summary>
        /// The order processors read a reply as the odd-lot order awaited (MemoryManager.Orders.cs:
        /// isOddLotOrder, OddLotBuySell, OddLotAUDCode): the one this reply's type answers.
        /// </summary>
        private static void OnOddLotOrderReply(EorderBaseReply reply, string buySell)
        {
            MemoryManager.isOddLotOrder = true;
            MemoryManager.OddLotBuySell = buySell;
            MemoryManager.OddLotAUDCode = "A";
            try
            {
                new OrderResponseProcessor(new AddOrder()).ProcessResponse(reply);
            }
            finally
            {
                MemoryManager.isOddLotOrder = false;
            }
        }
    }
}
