/*
 * Carries the single CNID value for an indices request.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowIndicesRequest
    {
        public string CNID { get; set; }
    }
}
