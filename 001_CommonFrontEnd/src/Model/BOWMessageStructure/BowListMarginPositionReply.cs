/*
 * Carries margin and deposit figures as unparsed strings, plus a reply code and reply message.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowListMarginPositionReply
    {
        public string CashDeposit { get; set; }
        public string AdditionalDeposit { get; set; }
        public string PLMargin { get; set; }
        public string MTMMargin { get; set; }
        public string EquitySales { get; set; }
        public string DepositUsed { get; set; }
        public string DepositRemaining { get; set; }
        public int ReplyCode { get; set; }
        public string ReplyMsg { get; set; }
    }
}
