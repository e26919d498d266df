/*
 * Contract that converts a BaseTradeRequest model into an EBaseTradeRequest message structure.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Trade;

namespace CommonFrontEnd.Processor.Trade
{
    public interface IRequestProcessor
    {
        EBaseTradeRequest Convert(BaseTradeRequest oBaseTradeRequest);
    }
}
