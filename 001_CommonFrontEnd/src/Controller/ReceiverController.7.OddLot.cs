using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Route of the odd-lot book the odd-lot query returns, one message per side
    /// (Profile/MessageTypes.ini 20020), and of the replies to odd-lot orders entered, buy (20001)
    /// and sell (20002).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool OddLotBookRoutes =
            Route(20020, (reply, requestType) => MainWindowVM.AddOddLotBook((EBESTODDLOTUMS)reply)) &&
            Route(20001, (reply, requestType) => OnOddLotOrderReply((EorderBaseReply)reply, "B")) &&
            Route(20002, (reply, requestType) => OnOddLotOrderReply((EorderBaseReply)reply, "S"));

        /// <summary>
        /// The order processors read a reply as the odd-lot order awaited (MemoryManager.4's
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
