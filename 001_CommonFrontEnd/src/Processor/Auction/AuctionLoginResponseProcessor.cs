using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{
    /// <summary>
    /// This class should implement all the variants of differnt login responses
    /// </summary>
     public class AuctionLoginResponseProcessor
    {
        /// <summary>
        /// Receives every login reply passed to this wrapper.
        /// </summary>
        private AuctionProcessor _Processor;

        public AuctionLoginResponseProcessor(AuctionProcessor Processor)
        {
            _Processor = Processor;
        }

        /// <summary>
        /// Passes the reply unchanged; a null processor throws here.
        /// </summary>
        public void AuctionProcessResponse(EAUCTIONCONNREPLY oEBaseReply)
        {
            _Processor.AuctionLoginResponse(oEBaseReply);
        }
    }
}
