/*
 * Holds a reply code with error and status text, on top of whatever EBaseTradeReply supplies.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class BowAlertUMS : EBaseTradeReply
    {
        public int ReplyCode { get; set; }
        public string ErrorMsg { get; set; }
        public string StatusMsg { get; set; }
    }
}
