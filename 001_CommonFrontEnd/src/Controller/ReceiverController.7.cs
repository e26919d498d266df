using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Auction;
using CommonFrontEnd.Processor.Order;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the auction: replies to offers entered, modified and deleted, and the auction
    /// trades online and queried (Profile/MessageTypes.ini 10001-10005; the delete request carries 10003 in its body).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool AuctionRoutes =
            Route(10001, (reply, requestType) => new AuctionOrderResponseProcessor(new AddAuctionOrder()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(10002, (reply, requestType) => new AuctionOrderResponseProcessor(new ModifyAuctionOrder()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(10003, (reply, requestType) => new AuctionOrderResponseProcessor(new DeleteAuctionOrder()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(10004, (reply, requestType) => new AuctionOrderResponseProcessor(new AuctionValbeNixcessor()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(10005, (reply, requestType) => new AuctionOrderResponseProcessor(new AuctionValbeNixcessor()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(20010, (reply, requestType) => new MemberOddLotQueryResponseProcessor(new MemberQuery()).ProcessResponseOddLot((EBaseRequest)reply));
    }
}
