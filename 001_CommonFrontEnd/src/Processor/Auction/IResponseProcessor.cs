/*
 * Contract for handling an AuctionBaseTradeReply taken from Model.Auction, not
 * ETIMessageStructure.
 */
using CommonFrontEnd.Model.Auction;

namespace CommonFrontEnd.Processor.Auction
{
    public interface IResponseProcessor
    {
        void ProcessResponse(AuctionBaseTradeReply oEBaseAdminTradeReply);
    }
}
