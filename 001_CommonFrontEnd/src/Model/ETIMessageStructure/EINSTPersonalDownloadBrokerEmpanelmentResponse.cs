/*
 * Reply to a broker empanelment download request, carrying an int reply code, reply text, a
 * BrokerMasterUploadStatus string, one filler and an exchange timestamp, all as plain properties.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTPersonalDownloadBrokerEmpanelmentResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        private string _brokerMasterUploadStatus;
        private string _filler2;
        private string _replyText;
        /// <summary>
        /// ExchangeTimestamp is kept as a string, so no date parsing or format check happens here.
        /// </summary>
        private string _exchangeTimestamp;

        public int ReplyCode { get { return _replyCode; } set { _replyCode = value; } }

        public string BrokerMasterUploadStatus { get { return _brokerMasterUploadStatus; } set { _brokerMasterUploadStatus = value; } }

        public string Filler2 { get { return _filler2; } set { _filler2 = value; } }

        public string ReplyText { get { return _replyText; } set { _replyText = value; } }

        public string ExchangeTimestamp { get { return _exchangeTimestamp; } set { _exchangeTimestamp = value; } }
    }

}
