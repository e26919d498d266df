/*
 * Request pairing a dealer id with a session id, plus a Flag string and a filler; Flag is free
 * text with no allowed values enforced here.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteDealerTraderMappingRequest : EInstitutionInstructionBaseRequest
    {
        private int _mapDealerID;
        private int _mapSessionID;
        private string _flag;
        private string _filler;

        public int MapDealerID { get => _mapDealerID; set => _mapDealerID = value; }
        public int MapSessionID { get => _mapSessionID; set => _mapSessionID = value; }
        public string Flag { get => _flag; set => _flag = value; }
        public string Filler { get => _filler; set => _filler = value; }
    }

}
