/*
 * Extends EInstitutionInstructionBaseReply with a reply code, a next-trading value and four times:
 * BOD start, EOD start, session start and session end. All times are kept as strings, with no
 * parsing or ordering checks between them. Properties store and return their fields unchanged.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EApplicationEODBODReply : EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// ReplyCode defaults to 0 and the string fields to null until a reply fills them.
        /// </summary>
        private int _ReplyCode;
        private string _NextTrading;
        private string _BODStartTime;
        private string _EODStartTime;
        private string _SessionStartTime;
        private string _SessionEndTime;
        public int ReplyCode
        {
            get
            {
                return _ReplyCode;
            }
            set
            {
                _ReplyCode = value;
            }
        }
        public string NextTrading
        {
            get
            {
                return _NextTrading;
            }
            set
            {
                _NextTrading = value;
            }
        }
        /// <summary>
        /// No check ensures the BOD start precedes the EOD start, or that the session start
        /// precedes its end. Callers comparing them must parse the strings first.
        /// </summary>
        public string BODStartTime
        {
            get
            {
                return _BODStartTime;
            }
            set
            {
                _BODStartTime = value;
            }
        }
        public string EODStartTime
        {
            get
            {
                return _EODStartTime;
            }
            set
            {
                _EODStartTime = value;
            }
        }
        public string SessionStartTime
        {
            get
            {
                return _SessionStartTime;
            }
            set
            {
                _SessionStartTime = value;
            }
        }
        public string SessionEndTime
        {
            get
            {
                return _SessionEndTime;
            }
            set
            {
                _SessionEndTime = value;
            }
        }
    }
}
