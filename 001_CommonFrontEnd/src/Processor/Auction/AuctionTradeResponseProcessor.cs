using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{

    /// <summary>
    /// Centralize the Process method for all processors reponsible for trade download and real time trade explorer
    /// </summary>
    class AuctionTradeResponseProcessor
    {
        private IResponseProcessor _Processor;

        public AuctionTradeResponseProcessor(IResponseProcessor Processor)
        {
            _Processor = Processor;
        }

        /// <summary>
        /// Passes the reply straight through; null handling is left to the injected processor.
        /// </summary>
        public void ProcessResponse(AuctionBaseTradeReply AuctionBaseTradeReply)
        {
            _Processor.ProcessResponse(AuctionBaseTradeReply);
        }
    }
}
