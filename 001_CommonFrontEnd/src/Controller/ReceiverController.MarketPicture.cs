using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Order;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the market: the market-picture reply (Profile/MessageTypes.ini 1301).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool MarketRoutes =
            Route(1301, (reply, requestType) => new MemberQueryResponseProcessor(new MemberQuery()).ProcessResponse((EBaseRequest)reply));
    }
}
