/*
 * Contract that converts an AuctionOrderModel into an EAuctionOrderBaseRequest message structure.
 */
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{
    public interface IAuctionOrderRqProcessor
    {
        EAuctionOrderBaseRequest ConvertRequest(AuctionOrderModel oOrderModel);
    }
}
