/*
 * Contract that converts a BaseMemberQuery into an EBaseRequest message structure.
 */
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IRequestProcessor
    {
        EBaseRequest Convert(BaseMemberQuery oBaseTradeRequest);
    }
}
