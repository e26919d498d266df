/*
 * Reply to dealer registration: an int reply code, reply text, two filler strings and a DealerID.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstDealerRegistrationResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        private string _filler1;
        private string _filler2;
        private string _replyText;
        private long _dealerID;

        public int ReplyCode { get { return _replyCode; } set { _replyCode = value; } }

        public string Filler1 { get { return _filler1; } set { _filler1 = value; } }

        public string Filler2 { get { return _filler2; } set { _filler2 = value; } }

        public string ReplyText { get { return _replyText; } set { _replyText = value; } }

        /// <summary>
        /// DealerID is a long, while the request's DealerID is an int, so assigning it back needs
        /// an explicit cast that loses data above int.MaxValue.
        /// </summary>
        public long DealerID { get { return _dealerID; } set { _dealerID = value; } }
    }
}
