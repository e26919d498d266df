/*
 * Abstract envelopes shared by institution-instruction messages. The request base and the reply
 * base each carry the same routing header: message tag and type, source and target member and
 * trader, a random key, a sequence number and a local timestamp kept as text. Concrete messages
 * derive from one of the two and add only their payload, so header fields are set once through the
 * base properties. The two bases are independent types with no common ancestor, so a reply header
 * cannot be assigned from a request and must be copied field by field.
 */
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public abstract class EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// The tag is unsigned here but signed in the reply base, so copying it between a request
        /// and a reply needs an explicit cast. Values above int.MaxValue change sign in an
        /// unchecked cast.
        /// </summary>
        private uint _messageTag;
        public uint MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
        private int _MessageType;
        public int MessageType
        {
            get { return _MessageType; }
            set { _MessageType = value; }
        }
        private int _sourceMember;

        public int SourceMember
        {
            get { return _sourceMember; }
            set { _sourceMember = value; }
        }

        private int _sourceTrader;
        public int SourceTrader
        {
            get { return _sourceTrader; }
            set { _sourceTrader = value; }
        }
        private int _targetMember;
        public int TargetMember
        {
            get { return _targetMember; }
            set { _targetMember = value; }
        }

        private int _targetTrader;
        public int TargetTrader
        {
            get { return _targetTrader; }
            set { _targetTrader = value; }
        }
        private int _randomKey;
        public int RandomKey
        {
            get { return _randomKey; }
            set { _randomKey = value; }
        }

        private int _sequenceNo;
        public int SequenceNo
        {
            get { return _sequenceNo; }
            set { _sequenceNo = value; }
        }
        /// <summary>
        /// The timestamp is held as a string, so no format or clock is enforced; whatever text the
        /// caller sets is kept as is.
        /// </summary>
        private string _localTimeStamp;
        public string LocalTimeStamp
        {
            get { return _localTimeStamp; }
            set { _localTimeStamp = value; }
        }
    }

    public abstract class EInstitutionInstructionBaseReply
    {
        private int _messageTag;
        public int MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
        private int _MessageType;
        public int MessageType
        {
            get { return _MessageType; }
            set { _MessageType = value; }
        }

        private int _sourceMember;

        public int SourceMember
        {
            get { return _sourceMember; }
            set { _sourceMember = value; }
        }

        private int _sourceTrader;
        public int SourceTrader
        {
            get { return _sourceTrader; }
            set { _sourceTrader = value; }
        }
        private int _targetMember;
        public int TargetMember
        {
            get { return _targetMember; }
            set { _targetMember = value; }
        }

        private int _targetTrader;
        public int TargetTrader
        {
            get { return _targetTrader; }
            set { _targetTrader = value; }
        }
        private int _randomKey;
        public int RandomKey
        {
            get { return _randomKey; }
            set { _randomKey = value; }
        }

        private int _sequenceNo;
        public int SequenceNo
        {
            get { return _sequenceNo; }
            set { _sequenceNo = value; }
        }
        private string _localTimeStamp;
        public string LocalTimeStamp
        {
            get { return _localTimeStamp; }
            set { _localTimeStamp = value; }
        }
    }
}
