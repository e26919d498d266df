using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{
    /// <summary>
    /// This class is responsible for defining different levels of order request
    /// placement. Before placing order this class interacts with processors responsible for
    /// converting the clinet order to ETI order requests
    /// </summary>
     public  class AuctionOrderRequestProcessor
    {
        /// <summary>
        /// Only one of these two fields is set, depending on which constructor was used.
        /// </summary>
        private IAuctionOrderRqProcessor _AuctionReq;
        private IAuctionReq _AuctionReqst;
        /// <summary>
        /// Place process 
        /// </summary>
        /// <param name="Processor"></param>
        public AuctionOrderRequestProcessor(IAuctionOrderRqProcessor Processor)
        {
            _AuctionReq = Processor;
        }

        public AuctionOrderRequestProcessor(IAuctionReq Processor)
        {
            _AuctionReqst = Processor;
        }

        /// <summary>
        /// Needs the instance built with IAuctionOrderRqProcessor; otherwise _AuctionReq is null
        /// and this throws.
        /// </summary>
        public void ProcessRequest(AuctionOrderModel oOrderRequest)
        {
            EAuctionOrderBaseRequest oConvertedRequest = _AuctionReq.ConvertRequest(oOrderRequest);
            // The converted request goes to SenderController without a null check.
            SenderController.GetInstance.CheckAvailableMemory(oConvertedRequest);
        }

        /// <summary>
        /// Needs the instance built with IAuctionReq; otherwise _AuctionReqst is null.
        /// </summary>
        public void ProcessRequest(string MsgType)
        {
            EAuctionOrderBaseRequest oConvertedRequest = _AuctionReqst.ConvertAuctionRequest(MsgType);
            SenderController.GetInstance.CheckAvailableMemory(oConvertedRequest);
        }
    }
}
