/*
 * Contract whose ProcessResponseOddLot handler receives an EBaseRequest.
 */
using CommonFrontEnd.Model.ETIMessageStructure;


namespace CommonFrontEnd.Processor.Order
{
    public interface IOddLotResponseProcessor
    {
        void ProcessResponseOddLot(EBaseRequest oBaseMemberQuery);
    }
}
