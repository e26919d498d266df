/*
 * Contract that converts an AuctionBaseTradeRequest model into an EAuctionBaseTradeRequest,
 * sharing its name with interfaces in other namespaces.
 */
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;


namespace CommonFrontEnd.Processor.Auction
{
    public interface IRequestProcessor
    {
        EAuctionBaseTradeRequest Convert(AuctionBaseTradeRequest oBaseTradeRequest);
    }
}
