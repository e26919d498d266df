/*
 * Contract that converts an OrderNomralRequest into an EorderBaseRequest message structure.
 */
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IOrderRequestProcessor
    {
        EorderBaseRequest Convert(OrderNomralRequest oOrderRequest);
    }
}
