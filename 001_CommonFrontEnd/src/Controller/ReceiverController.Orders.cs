using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Order;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the orders: the reply to an order entry, modify or cancel (1025, by its action;
    /// 6010 for an order sent to BOW),
    /// the stop-loss trigger and the returned orders, and the order downloads (1092 pending, 1097
    /// stop-loss, 1170 returned, 1173 returned stop-loss), the exchange's mass cancel of orders (1856),
    /// the kill of what an immediate-or-cancel order left (1857), a market order turned limit (1858),
    /// the risk-reduction check of an order (1920), an order the exchange returned (3233)
    /// and the quotes' reply, rejection and mass cancel (1040-1042) (Profile/MessageTypes.ini).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool OrderRoutes =
            Route(1025, (reply, requestType) => new OrderResponseProcessor(OrderReplyProcessor((EOrderReply)reply)).ProcessResponse((EorderBaseReply)reply)) &&
            Route(6010, (reply, requestType) => new OrderResponseProcessor(OrderReplyProcessor((EOrderReply)reply)).ProcessResponse((EorderBaseReply)reply)) &&
            Route(1026, (reply, requestType) => new OrderUMSProcessor(new SLTrigger()).ProcessOrderUMS((EorderBaseReply)reply)) &&
            Route(1855, (reply, requestType) => new OrderUMSProcessor(new ReturnOrderUMS()).ProcessOrderUMS((EorderBaseReply)reply)) &&
            Route(1092, (reply, requestType) => new OrderPerResponseProcessor(new OrderNormalPersonalDownload()).ProcessResponse((EorderBaseReply)reply)) &&
            Route(1097, (reply, requestType) => new OrderPerResponseProcessor(new OrderStopLossPersonalDownload()).ProcessResponse((EorderBaseReply)reply)) &&
            Route(1170, (reply, requestType) => new OrderPerResponseProcessor(new OrderRetPersonalDownload()).ProcessResponse((EorderBaseReply)reply)) &&
            Route(1173, (reply, requestType) => new OrderPerResponseProcessor(new OrderRetStopPersonalDownload()).ProcessResponse((EorderBaseReply)reply)) &&
            Route(1856, (reply, requestType) => new OrderUMSProcessor(new MassCancelUMS()).ProcessOrderUMS((EorderBaseReply)reply)) &&
            Route(1857, (reply, requestType) => new OrderUMSProcessor(new IOCCancelOrderUMS()).ProcessOrderUMS((EorderBaseReply)reply)) &&
            Route(1858, (reply, requestType) => new OrderUMSProcessor(new MarketOrderUMS()).ProcessOrderUMS((EorderBaseReply)reply)) &&
            Route(1920, (reply, requestType) => new OrderUMSProcessor(new RRMOrder()).ProcessOrderUMS((EorderBaseReply)reply)) &&
            Route(3233, (reply, requestType) => new OrderUMSProcessor(new CancelledOrder()).ProcessOrderUMS((EorderBaseReply)reply)) &&
            Route(1040, (reply, requestType) => new OrderResponseProcessor((IOrderRsProcessor)new AddOrder()).ProcessResponse((EQuoteOrderReply)reply)) &&
            Route(1041, (reply, requestType) => new OrderResponseProcessor((IOrderRsProcessor)new AddOrder()).ProcessResponse((EQuoteRejectionResponse)reply)) &&
            Route(1042, (reply, requestType) => new OrderResponseProcessor((IOrderRsProcessor)new AddOrder()).ProcessResponse((EQuoteMassCancellationUMS)reply));

        private static IOrderRsProcessor OrderReplyProcessor(EOrderReply reply)
        {
            if (reply.AUDCode == "U")
                return new ModifyOrder();
            if (reply.AUDCode == "D")
                return new DeleteOrder();
            return new AddOrder();
        }
    }
}
