/*
 * Same name as the Order namespace interface, but it handles EAuctionOrderBaseReply instead.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{
    public interface IOrderRsProcessor
    {
        void ProcessOrderResponse(EAuctionOrderBaseReply oOrderReply);
    }
}
