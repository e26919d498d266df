using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Auction;
using CommonFrontEnd.Processor.Order;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the auction: replies to offers entered, modified and deleted, and the auction
    /// trades online and queried (Profile/MessageTypes.ini 10001-10005; the delete request carries 10003 in its body),
    /// the auction scrip download (10011), the trader's pending offers (10008) and the market info of an auction scrip (2222), which the
    /// auction touchline shows once it has come, and the auction details and the offer entry's
    /// best offer when it is of their scrip.
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool AuctionRoutes =
            Route(10001, (reply, requestType) => new AuctionOrderResponseProcessor(new AddAuctionOrder()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(10002, (reply, requestType) => new AuctionOrderResponseProcessor(new ModifyAuctionOrder()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(10003, (reply, requestType) => new AuctionOrderResponseProcessor(new DeleteAuctionOrder()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(10004, (reply, requestType) => new AuctionOrderResponseProcessor(new AuctionTradeProcessor()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(10005, (reply, requestType) => new AuctionOrderResponseProcessor(new AuctionTradeProcessor()).ProcessResponse((EAuctionOrderBaseReply)reply)) &&
            Route(10008, (reply, requestType) => new AuctionPersonalDownload().ProcessResponse((EPendingOrderUMS)reply)) &&
            Route(10011, (reply, requestType) => new AuctionOrderPerResponseProcessor(new AuctionPersonalDownload()).ProcessAuctionResponse((EScripDetailUMS)reply)) &&
            Route(2222, (reply, requestType) => OnAuctionMarketInfo((EAuctionMarketInfoReply)reply)) &&
            Route(20010, (reply, requestType) => new MemberOddLotQueryResponseProcessor(new MemberQuery()).ProcessResponseOddLot((EBaseRequest)reply));

        private static void OnAuctionMarketInfo(EAuctionMarketInfoReply reply)
        {
            new MemberAuctionQueryResponseProcessor(new MemberQuery()).ProcessResponseAuc(reply);
            if (reply.ReplyCode_s != 0)
                return;
            ViewModel.Auction.AuctionTouchLineVM.UpdateRow(reply.ScripCode_l);
            if (Global.UtilityAuctionDetails.AuctionScripCode == reply.ScripCode_l.ToString())
                ViewModel.Auction.AuctionDetVM.GetInstance.UpdateAuctionDetWindow(reply.ScripCode_l);
        }
    }
}
