/*
 * Contract for handling an AuctionScripMasterModel, separate from the Order namespace's
 * IProcessor.
 */
using CommonFrontEnd.Model.Auction;


namespace CommonFrontEnd.Processor.Auction
{
    public interface IProcessor
    {
        void ProcessResponse(AuctionScripMasterModel oOrderModel);
    }
}
