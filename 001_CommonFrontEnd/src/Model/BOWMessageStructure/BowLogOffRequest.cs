/*
 * Carries the session key and thick-client value for log-off.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowLogOffRequest
    {
        public string SessionKey { get; set; }
        public string ThickClient { get; set; }
    }
}
