/*
 * Carries the single login id for a margin-position request.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowListMarginPositionRequest
    {
        public string USLoginId { get; set; }
    }
}
