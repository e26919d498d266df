/*
 * Carries the reply code and error message returned for a password-change request.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowCHGPasswordReply
    {

        public int ReplyCode { get; set; }

        public string ErrorMsg { get; set; }

    }
}
