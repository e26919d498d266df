/*
 * Contract for handling an EorderBaseReply through ProcessOrderResponseUMS.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IOrderUMSProcessor
    {
        void ProcessOrderResponseUMS(EorderBaseReply oOrderReply);
    }
}
