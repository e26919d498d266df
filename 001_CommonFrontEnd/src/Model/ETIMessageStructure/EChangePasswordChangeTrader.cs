/*
 * Holds a password change request and its reply, plus a time sync value and order rate limits. The
 * request and reply extend EBaseRequest and EBaseReply and so gain a MessageTag, while TimeSyncUMS
 * and OrderRateMsg extend nothing.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EChangePwdRequest : EBaseRequest
    {
        /// <summary>
        /// Both passwords are null until set, and nothing here compares or checks them.
        /// </summary>
        private string _oldPassword;

        private string _newPassword;

        public string OldPassword
        {
            get { return _oldPassword; }
            set { _oldPassword = value; }
        }

        public string NewPassword
        {
            get { return _newPassword; }
            set { _newPassword = value; }
        }
    }

    public class EChangePwdReply : EBaseReply
    {
        /// <summary>
        /// ReplyCode is short, the same type as in ETraderPwdResetReply and ELogOffReply.
        /// </summary>
        private short _replyCode;
        private string _replyMsg;

        public short ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }

        public string ReplyMsg
        {
            get { return _replyMsg; }
            set { _replyMsg = value; }
        }
    }

    public class TimeSyncUMS
    {
        /// <summary>
        /// As a uint count of milliseconds it holds at most 4294967295, which is about 49.7 days.
        /// </summary>
        private uint _milliSecs;

        public uint MilliSecs
        {
            get { return _milliSecs; }
            set { _milliSecs = value; }
        }

    }
    //Order Rate

    public class OrderRateMsg
    {
        private uint _orderRate;
        private uint _maxslots;
        private uint _disconnectLimit;
        /// <summary>
        /// This is a ushort, so it ranges from 0 to 65535; the other limits in this class are uint.
        /// </summary>
        private ushort _leanStd;
        private uint _mktSegment;

        public uint OrderRate
        {
            get { return _orderRate; }
            set { _orderRate = value; }
        }
        public uint Maxslots
        {
            get { return _maxslots; }
            set { _maxslots = value; }
        }

        public uint DisconnectLimit
        {
            get { return _disconnectLimit; }
            set { _disconnectLimit = value; }
        }


        public ushort LeanStd
        {
            get { return _leanStd; }
            set { _leanStd = value; }
        }

        public uint MktSegment
        {
            get { return _mktSegment; }
            set { _mktSegment = value; }
        }
    }
}
