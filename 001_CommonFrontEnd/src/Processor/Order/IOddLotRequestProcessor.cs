/*
 * Contract that converts a BaseMemberQuery to an EBaseRequest, shaped like the Order
 * IRequestProcessor but named ConvertOddLot.
 */
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IOddLotRequestProcessor
    {
        EBaseRequest ConvertOddLot(BaseMemberQuery oBaseTradeRequest);
    }
}
