/*
 * Request that adds one int dealer id, 0 unless set, to the base institution request.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteSelectedDealerMappedTraderRequest : EInstitutionInstructionBaseRequest
    {
        private int _mapDealerID;

        public int MapDealerID { get => _mapDealerID; set => _mapDealerID = value; }
    }
}
