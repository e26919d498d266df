/*
 * Carries a log-off reply's code, error message and status message.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowLogOffReply
    {
        public int ReplyCode { get; set; }

        public string ErrorMsg { get; set; }

        public string StatusMsg { get; set; }
    }
}
