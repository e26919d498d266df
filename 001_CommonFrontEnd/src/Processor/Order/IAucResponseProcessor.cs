/*
 * Contract whose handler takes an EBaseRequest rather than a reply type and returns nothing.
 */
using CommonFrontEnd.Model.ETIMessageStructure;


namespace CommonFrontEnd.Processor.Order
{
    public interface IAucResponseProcessor
    {
        void ProcessResponseAuc(EBaseRequest oBaseMemberQuery);
    }
}
