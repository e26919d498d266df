/*
 * Forwards scrip detail replies to the IPersonalProcessorAuction supplied at construction, so the
 * handling can change without changing callers.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Order;


namespace CommonFrontEnd.Processor.Auction
{
    public class AuctionOrderPerResponseProcessor
    {
        #region Private Member
        private IPersonalProcessorAuction _Processor;
        #endregion

        #region Constructor and Methods
        public AuctionOrderPerResponseProcessor(IPersonalProcessorAuction Processor)
        {
            // The processor is kept for the object's lifetime and is used for every forwarded
            // response.
            _Processor = Processor;
        }
        public void ProcessAuctionResponse(EScripDetailUMS oEorderBaseReply)
        {
            _Processor.ProcessResponse(oEorderBaseReply);
        }
        #endregion
    }

}
