/*
 * Request type that adds nothing to the base institution request.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTSettingsPersonalDownloadRequest : EInstitutionInstructionBaseRequest { 
    
    }
}
