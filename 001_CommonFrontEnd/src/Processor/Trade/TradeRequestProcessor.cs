/*
 * Turns a trade request model into an exchange message and hands it to SenderController. Before
 * that it records in UtilityLoginDetails which request type is outstanding.
 */
#region Using Directives

using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Trade;
using System;
using System.Collections.Concurrent;
using CommonFrontEnd.Controller;
using CommonFrontEnd.SharedMemories;
#endregion

namespace CommonFrontEnd.Processor.Trade
{
    /// <summary>
    /// Wraps the one IRequestProcessor chosen by the caller; that processor decides which message
    /// type Convert builds.
    /// </summary>
    internal class TradeRequestProcessor
    {
        IRequestProcessor _Processor;

        public TradeRequestProcessor(IRequestProcessor Processor)
        {
            _Processor = Processor;
        }

        public void ProcessRequest(BaseTradeRequest oBaseTradeRequest,int MessageType=0)
        {
            // Only 1095 and 1080 are recorded as given. Any other MessageType, including the
            // default 0, resets RequestedMessage to 0, so a plain request clears a value left by
            // an earlier request.
            switch (MessageType)
            {
                case 1095:
                    UtilityLoginDetails.GETInstance.RequestedMessage = 1095;
                    break;
                case 1080:
                    UtilityLoginDetails.GETInstance.RequestedMessage = 1080;
                    break;
                default:
                    UtilityLoginDetails.GETInstance.RequestedMessage = 0;
                    break;
            }
           
            EBaseTradeRequest message = _Processor.Convert(oBaseTradeRequest);
            SenderController.GetInstance.CheckAvailableMemory(message);
        }
        /// <summary>
        /// Builds the enhancement query directly rather than through the wrapped processor. It
        /// always records 1080, whatever MessageType is passed, and also copies Filler.
        /// </summary>
        public void ProcessEnhancementRequest(TradeRequest oBaseTradeRequest, int MessageType = 0)
        {
               UtilityLoginDetails.GETInstance.RequestedMessage = 1080;
            ETradeEnhancementQueryRequest EnhancementQueryReq = new ETradeEnhancementQueryRequest();
            EnhancementQueryReq.Hour = oBaseTradeRequest.Hour;
            EnhancementQueryReq.Minute = oBaseTradeRequest.Minute;
            EnhancementQueryReq.Second = oBaseTradeRequest.Second;
            EnhancementQueryReq.MessageTag = oBaseTradeRequest.MessageTag;
            EnhancementQueryReq.Filler = oBaseTradeRequest.Filler;
            SenderController.GetInstance.CheckAvailableMemory(EnhancementQueryReq);
        }
    }
}
