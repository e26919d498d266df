/*
 * Request type that adds no members to the base institution request.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTReportsPersonalDownloadRequest : EInstitutionInstructionBaseRequest
    {
       
    }


}
