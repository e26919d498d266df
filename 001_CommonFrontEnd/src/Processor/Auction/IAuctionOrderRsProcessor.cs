/*
 * Contract for a handler that takes an EADDOrderReply and returns nothing.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{
    public interface IAuctionOrderRsProcessor
    {
        void ProcessOrderResponse(EADDOrderReply oOrderReply);
    }
}
