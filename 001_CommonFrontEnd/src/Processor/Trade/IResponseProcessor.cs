/*
 * Contract for handling an EBaseTradeReply through ProcessResponse.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Trade
{
    public interface IResponseProcessor
    {
        void ProcessResponse(EBaseTradeReply oEBaseAdminTradeReply);
    }
}
