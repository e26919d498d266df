/*
 * Registers the handlers for trade messages. Offline, downloaded and online trades of the trader
 * and the admin go through a TradeResponseProcessor built around the matching strategy object. The
 * two limit replies go straight to static TradeLimitProcessor methods.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Trade;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the trades: the trades of the trader's and the admin's trade download, the admin's
    /// download reply and end, the online trades and the trader's limits (Profile/MessageTypes.ini
    /// 1095, 1192, 50004-50007, 1160, 1161).
    /// </summary>
    public static partial class ReceiverController
    {
        /// <summary>
        /// The initializer runs these registrations when the class is statically initialized.
        /// Because &amp;&amp; stops at the first Route that returns false, every type after it in
        /// the list is then left unregistered. Each cast throws if a reply of another class comes
        /// under its number.
        /// </summary>
        private static readonly bool TradeRoutes =
            Route(1095, (reply, requestType) => new TradeResponseProcessor(new TraderProcessOfflineTrade()).ProcessResponse((EBaseTradeReply)reply)) &&
            Route(1192, (reply, requestType) => new TradeResponseProcessor(new TraderProcessOnlineTrade()).ProcessResponse((EBaseTradeReply)reply)) &&
            Route(50004, (reply, requestType) => new TradeResponseProcessor(new AdminProcessOfflineTrade()).ProcessResponse((EBaseTradeReply)reply)) &&
            Route(50005, (reply, requestType) => new TradeResponseProcessor(new AdminTradePersonalDownload()).ProcessResponse((EBaseTradeReply)reply)) &&
            Route(50006, (reply, requestType) => new TradeResponseProcessor(new AdminTradeEndOfDownload()).ProcessResponse((EBaseTradeReply)reply)) &&
            Route(50007, (reply, requestType) => new TradeResponseProcessor(new AdminProcessOnlineTrade()).ProcessResponse((EBaseTradeReply)reply)) &&
            Route(1160, (reply, requestType) => TradeLimitProcessor.ProcessTradeLimitReply((ETradeLimitReply)reply)) &&
            Route(1161, (reply, requestType) => TradeLimitProcessor.ProcessGroupWiseLimitReply((ETradeGWLimitReply)reply));
    }
}
