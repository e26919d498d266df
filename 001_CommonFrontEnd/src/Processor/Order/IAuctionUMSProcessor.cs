/*
 * Contract for handling an EorderBaseReply through ProcessAuctionResponseUMS.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IAuctionUMSProcessor
    {
        void ProcessAuctionResponseUMS(EorderBaseReply oOrderReply);
    }
}
