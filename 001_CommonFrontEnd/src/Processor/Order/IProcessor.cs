/*
 * Contract for handling an OrderModel, as opposed to the auction scrip master model.
 */
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.Processor.Order
{
    public interface IProcessor
    {
        void ProcessResponse(OrderModel oOrderModel);
    }
}
