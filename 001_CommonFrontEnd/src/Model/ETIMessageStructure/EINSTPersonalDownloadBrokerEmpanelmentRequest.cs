/*
 * Request that adds one int Filler1, 0 unless set, to the base institution request.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTPersonalDownloadBrokerEmpanelmentRequest : EInstitutionInstructionBaseRequest
    {
        private int _Filler1;

        public int Filler1 { get { return _Filler1; } set { _Filler1 = value; } }

    }
}
