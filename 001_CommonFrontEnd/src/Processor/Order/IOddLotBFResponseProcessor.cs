/*
 * Contract whose handler receives an EBaseRequest and returns nothing.
 */
using CommonFrontEnd.Model.ETIMessageStructure;


namespace CommonFrontEnd.Processor.Order
{
    public interface IOddLotBFResponseProcessor
    {
        void ProcessResponseBFResponse(EBaseRequest oBaseMemberQuery);
    }
}
