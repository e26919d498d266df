/*
 * Contract for handling an EQuoteOrderReply through ProcessResponse.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IQuoteOrderResProcessor
    {
        void ProcessResponse(EQuoteOrderReply oEBaseAdminTradeReply);
    }
}
