/*
 * Contract that converts an EAUCTIONCONNREQ message into an EAuctionOrderBaseRequest.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IAuctionRequestProcessor
    {
        EAuctionOrderBaseRequest Convert(EAUCTIONCONNREQ oOrderRequest);
    }
}
