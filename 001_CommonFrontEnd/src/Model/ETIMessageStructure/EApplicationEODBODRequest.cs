/*
 * Adds no members and relies entirely on EInstitutionInstructionBaseRequest.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EApplicationEODBODRequest : EInstitutionInstructionBaseRequest
    {

    }
}
