/*
 * Holds logoff messages and two notifications. ElogOffRequest declares the same properties as
 * ELogonRequest, and ELogOffReply and ELogOffUMS extend EBaseReply with a code and a message.
 * PasswordExpiryMsg and ThrottleUpdtNotify extend nothing and so carry no MessageTag. All of them
 * are plain property bags.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ElogOffRequest : EBaseRequest
    {
        /// <summary>
        /// The strings here start as null, and Filler_c, a char, starts as '\0'.
        /// </summary>
        private String _password;
        private char _filler_c;
        private String _PriMobileNo;

        private String _SecMobileNo;

        private string _RequestType;

        private string _RejectionReason;

        private string _EmailId;
        /// <summary>
        /// RequestType, RejectionReason and EmailId follow no check or required order of setting,
        /// and any of them may be left null.
        /// </summary>
        public string RequestType
        {
            get { return _RequestType; }
            set { _RequestType = value; }
        }

        public string RejectionReason
        {
            get { return _RejectionReason; }
            set { _RejectionReason = value; }
        }

        public string EmailId
        {
            get { return _EmailId; }
            set { _EmailId = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// Spare
        /// </summary>
        public char Filler_c
        {
            get { return _filler_c; }
            set { _filler_c = value; }
        }

        public string PriMobileNo
        {
            get { return _PriMobileNo; }
            set { _PriMobileNo = value; }
        }

        public string SecMobileNo
        {
            get { return _SecMobileNo; }
            set { _SecMobileNo = value; }

        }

    }

    public class ELogOffReply : EBaseReply
    {
        private short _replyCode;
        /// <summary>
        /// Filler and Filler1 sit between ReplyCode and ReplyMsg in declaration order and default
        /// to zero.
        /// </summary>
        private short _filler;
        private int _filler1;
        private String _replyMsg;

        public short ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }

        public short Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }

        public int Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }

        public string ReplyMsg
        {
            get { return _replyMsg; }
            set { _replyMsg = value; }
        }
    }

    public class PasswordExpiryMsg
    {
        /// <summary>
        /// SessionExpiry is a string, so no date parsing or validation happens here.
        /// </summary>
        private string _SessionExpiry;

        private string _Filler;
        public string SessionExpiry
        {
            get { return _SessionExpiry; }
            set { _SessionExpiry = value; }
        }
        public string Filler
        {
            get { return _Filler; }
            set { _Filler = value; }
        }

    }
    public class ThrottleUpdtNotify
    {
        /// <summary>
        /// This is long, while the message count and disconnect limit are uint, so arithmetic that
        /// mixes them needs casts.
        /// </summary>
        private long _throttleTimeInterval;
        private uint _throttleNoMsgs;
        private uint _throttleDisconnectLimit;
        /// <summary>
        /// This is short, whereas OrderRateMsg.MktSegment is uint; copying a segment between them
        /// needs an explicit cast, and a short of -1 cast unchecked to uint becomes 4294967295.
        /// </summary>
        private short _segment;

        public long ThrottleTimeInterval
        {
            get { return _throttleTimeInterval; }
            set { _throttleTimeInterval = value; }
        }

        public uint ThrottleNoMsgs
        {
            get { return _throttleNoMsgs; }
            set { _throttleNoMsgs = value; }
        }

        public uint ThrottleDisconnectLimit
        {
            get { return _throttleDisconnectLimit; }
            set { _throttleDisconnectLimit = value; }
        }

        public short Segment
        {
            get { return _segment; }
            set { _segment = value; }
        }

    }
    public class ELogOffUMS : EBaseReply
    {
        private short _replyCode;
        /// <summary>
        /// This is int, whereas ELogonReply.Session is uint, so moving a session between them needs
        /// a cast, and a uint above 2147483647 turns negative when cast unchecked.
        /// </summary>
        private int _currentSession;

        private string _replyMsg;

        public short ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }

        public int CurrentSession
        {
            get { return _currentSession; }
            set { _currentSession = value; }
        }

        public string ReplyMsg
        {
            get { return _replyMsg; }
            set { _replyMsg = value; }
        }
    }
}
