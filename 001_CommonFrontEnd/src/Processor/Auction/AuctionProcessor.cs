/*
 * Contract for handling the EAUCTIONCONNREPLY that answers an auction login.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{
    public interface AuctionProcessor
    {
        void AuctionLoginResponse(EAUCTIONCONNREPLY oEBaseReply);
    }
}
