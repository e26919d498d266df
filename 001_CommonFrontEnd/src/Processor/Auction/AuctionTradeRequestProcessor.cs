/*
 * Converts an auction trade request with the IRequestProcessor given to the constructor, then
 * passes the resulting ETI request to SenderController.CheckAvailableMemory.
 */
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.Auction;
using System;
using System.Text;

namespace CommonFrontEnd.Processor.Auction
{
    class AuctionTradeRequestProcessor
    {
        /// <summary>
        /// Static hook that AuctionTradeProcessor raises for each stored trade, with the trade
        /// model and the AuctionTrade status text. It stays null until something subscribes.
        /// </summary>
        public static Action<object, string> AuctionTradeResponseReceived;
        private IRequestProcessor _Processor;

        /// <summary>
        /// Place process 
        /// </summary>
        /// <param name="Processor"></param>
        public AuctionTradeRequestProcessor(IRequestProcessor Processor)
        {
            _Processor = Processor;
        }

        public void ProcessRequest(AuctionBaseTradeRequest oBaseTradeRequest)
        {
            CommonFrontEnd.Model.ETIMessageStructure.EAuctionBaseTradeRequest otradeReq = _Processor.Convert(oBaseTradeRequest);
            SenderController.GetInstance.CheckAvailableMemory(otradeReq);
        }
    }
}
