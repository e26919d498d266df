/*
 * Routes auction replies to the handler given to the constructor: scrip master models go to an
 * IProcessor, and ETI order replies go to an IOrderRsProcessor. Each constructor sets only one of
 * the two fields, so a caller must use the ProcessResponse overload that matches the constructor
 * it used.
 */
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{
    /// <summary>
    /// This class has to provide a skeleton for processing all types of message response 
    /// received from ETI
    /// </summary>
    public  class AuctionOrderResponseProcessor
    {
        private IProcessor _Processor;
        private IOrderRsProcessor _OrderRsProcessor;

        public AuctionOrderResponseProcessor(IProcessor Processor)
        {
            _Processor = Processor;
        }

        public AuctionOrderResponseProcessor(IOrderRsProcessor Processor)
        {
            _OrderRsProcessor = Processor;
        }

        public void ProcessResponse(AuctionScripMasterModel oOrderModel)
        {
            _Processor.ProcessResponse(oOrderModel);
        }

        public void ProcessResponse(EAuctionOrderBaseReply oEorderBaseReply)
        {
            // A null reply is dropped here and never reaches the handler.
            if (oEorderBaseReply != null)
                _OrderRsProcessor.ProcessOrderResponse(oEorderBaseReply);
        }
    }
}
