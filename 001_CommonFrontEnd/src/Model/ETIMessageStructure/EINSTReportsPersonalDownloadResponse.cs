/*
 * Reply to a reports download request, carrying only an int reply code, reply text and an exchange
 * timestamp string, all plain properties without checks.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTReportsPersonalDownloadResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        private string _replyText;
        private string _exchangeTimestamp;

        public int ReplyCode { get { return _replyCode; } set { _replyCode = value; } }

        public string ReplyText { get { return _replyText; } set { _replyText = value; } }

        public string ExchangeTimestamp { get { return _exchangeTimestamp; } set { _exchangeTimestamp = value; } }
    }
}
