/*
 * Contract for handling an EorderBaseReply through ProcessOrderResponse.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IOrderRsProcessor
    {
        void ProcessOrderResponse(EorderBaseReply oOrderReply);
    }
}
