using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Trade;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the trader's trade download: its reply and its end (Profile/MessageTypes.ini 1190, 1191).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool TradeDownloadRoutes =
            Route(1190, (reply, requestType) => new TradeResponseProcessor(new TraderTradePersonalDownload()).ProcessResponse((EBaseTradeReply)reply)) &&
            Route(1191, (reply, requestType) => new TradeResponseProcessor(new TraderTradeEndOfDownload()).ProcessResponse((EBaseTradeReply)reply));
    }
}
