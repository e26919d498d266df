/*
 * Request that names a source dealer as an int and a target dealer as a string, so comparing them
 * needs a conversion.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteDealerCloneMappingRequest : EInstitutionInstructionBaseRequest
    {
        private int _SourceDealerID;
        private string _TargetDealerID;

        public int SourceDealerID { get => _SourceDealerID; set => _SourceDealerID = value; }
        public string TargetDealerID { get => _TargetDealerID; set => _TargetDealerID = value; }
    }
}
