/*
 * Carries a participant code, client id and flag, plus exchange and market identifiers that are
 * each held both as an int and as a separate string, all as plain properties with no notification.
 */
namespace CommonFrontEnd.Model.Profiling
{
    public class BowParticipantUserModel
    {
        private string _ParticipantCode;
        public string ParticipantCode
        {
            get { return _ParticipantCode; }
            set { _ParticipantCode = value; }
        }
        /// <summary>
        /// ExchangeID and ExchangeID_str use independent fields, so setting one never updates the
        /// other; code that fills both has to keep them consistent itself.
        /// </summary>
        private int _ExchangeID;

        public int ExchangeID
        {
            get { return _ExchangeID; }
            set { _ExchangeID = value; }
        }
        private string _ExchangeID_str;
        public string ExchangeID_str
        {
            get { return _ExchangeID_str; }
            set { _ExchangeID_str = value; }
        }

        /// <summary>
        /// MarketID and MarketID_str are likewise independent, and the ints default to 0.
        /// </summary>
        private int _MarketID;

        public int MarketID
        {
            get { return _MarketID; }
            set { _MarketID = value; }
        }

        private string _MarketID_str;
        public string MarketID_str
        {
            get { return _MarketID_str; }
            set { _MarketID_str = value; }
        }

        /// <summary>
        /// Every string field in this class starts as null, not empty.
        /// </summary>
        private string _ClientID;

        public string ClientID
        {
            get { return _ClientID; }
            set { _ClientID = value; }
        }

        private string _Flag;

        public string Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }
    }
}
