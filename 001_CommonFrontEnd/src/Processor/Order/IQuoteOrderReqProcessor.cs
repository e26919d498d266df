/*
 * Contract that converts a QuoteEntryModel into an EQuoteOrderRequest message structure.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.Processor.Order
{
    public interface IQuoteOrderReqProcessor
    {
        EQuoteOrderRequest ConvertRequest(QuoteEntryModel objmodel);

    }
}
