/*
 * Declares an internal class GenerateReportModel that has no members or behavior.
 */
namespace CommonFrontEnd.Model.Institution
{
    class GenerateReportModel
    {
    }
}
