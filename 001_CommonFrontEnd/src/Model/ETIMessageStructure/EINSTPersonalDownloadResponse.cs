/*
 * Reply holding a reply code, reply text, two fillers and an exchange timestamp string. Its
 * members match EINSTPersonalDownloadMemberResponse one for one, but the two are distinct types,
 * so neither can be passed where the other is expected.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTPersonalDownloadResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        private string _filler1;
        private string _filler2;
        private string _replyText;
        private string _exchangeTimestamp;

        public int ReplyCode { get { return _replyCode; } set { _replyCode = value; } }

        public string Filler1 { get { return _filler1; } set { _filler1 = value; } }

        public string Filler2 { get { return _filler2; } set { _filler2 = value; } }

        public string ReplyText { get { return _replyText; } set { _replyText = value; } }

        public string ExchangeTimestamp { get { return _exchangeTimestamp; } set { _exchangeTimestamp = value; } }

    }
}
