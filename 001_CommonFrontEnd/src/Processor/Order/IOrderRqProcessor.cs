/*
 * Contract with two conversions of the same OrderModel, one to an EorderBaseRequest and one to a
 * BOWOrderRequest. OrderActionType lists add, modify and delete actions.
 */
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.Processor.Order
{
    public interface IOrderRqProcessor
    {
        EorderBaseRequest ConvertRequest(OrderModel oOrderModel);
        BOWOrderRequest ConvertBOWRequest(OrderModel oOrderModel);
    }

    public enum OrderActionType
    {
        AddOrder,
        ModifyOrder,
        DeleteOrder

    }
}
