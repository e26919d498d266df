/*
 * Passes each trade reply unchanged to the IResponseProcessor given at construction, so the
 * handling depends only on which processor the caller chose.
 */
#region Using Directives
using CommonFrontEnd.Model.ETIMessageStructure;

using System.Collections.Concurrent;

#endregion

namespace CommonFrontEnd.Processor.Trade
{
    internal class TradeResponseProcessor
    {
        IResponseProcessor _Processor;

        public TradeResponseProcessor(IResponseProcessor Processor)
        {
            _Processor = Processor;
        }

        public void ProcessResponse(EBaseTradeReply oEBaseTradeReply)
        {
            _Processor.ProcessResponse(oEBaseTradeReply);
        }
    }
}
