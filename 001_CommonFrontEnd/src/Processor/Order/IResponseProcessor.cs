/*
 * Contract whose ProcessResponse handler receives an EBaseRequest rather than a reply type.
 */
using CommonFrontEnd.Model.ETIMessageStructure;


namespace CommonFrontEnd.Processor.Order
{
    public interface IResponseProcessor
    {
        void ProcessResponse(EBaseRequest oBaseMemberQuery);
    }
}
