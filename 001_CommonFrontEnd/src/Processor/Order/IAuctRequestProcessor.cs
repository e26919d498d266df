/*
 * Contract that converts a BaseMemberQuery into an EBaseRequest through ConvertAuc.
 */
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IAuctRequestProcessor
    {
        EBaseRequest ConvertAuc(BaseMemberQuery oBaseTradeRequest);
    }
}
