using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Auction;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the auction: replies to offers entered, modified and deleted, and the auction
    /// trades online and queried (Profile/MessageTypes.ini 10011, 2222, 20010, 20011, 20012).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool AuctionRoutes =
            Route(10011, (reply, requestType) => new AuctionOrderResponseProcessor(new AddAuctionOrder()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(2222, (reply, requestType) => new AuctionOrderResponseProcessor(new ModifyAuctionOrder()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(20010, (reply, requestType) => new AuctionOrderResponseProcessor(new DeleteAuctionOrder()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(20011, (reply, requestType) => new AuctionOrderResponseProcessor(new AuctionValbeNixcessor()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(20012, (reply, requestType) => new AuctionOrderResponseProcessor(new AuctionValbeNixcessor()).ProcessResponse((EAuctionOrderBaseReply)reply));
    }
}
