/*
 * Carries a user registration request with slot, member and trader ids, and a reply holding a slot
 * number, an error code and error text.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EUserRegistrationRequest : EBaseRequest
    {
        /// <summary>
        /// This is int, the same type as EHeader.SlotNo, so a slot copies between the two without a
        /// cast.
        /// </summary>
        private int _slotNo;

        private uint _memberID;

        private uint _traderID;

        public int SlotNo
        {
            get { return _slotNo; }
            set { _slotNo = value; }
        }

        public uint MemberID
        {
            get { return _memberID; }
            set { _memberID = value; }
        }

        public uint TraderID
        {
            get { return _traderID; }
            set { _traderID = value; }
        }
    }

    public class EUserRegistrationReply : EBaseReply
    {
        private int _slotNo;

        /// <summary>
        /// This is uint, so it cannot be negative, unlike the short ReplyCode used by other
        /// replies.
        /// </summary>
        private uint _errorCode;

        private string _errorText;

        public int SlotNo
        {
            get { return _slotNo; }
            set { _slotNo = value; }
        }

        public uint ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set { _errorText = value; }
        }
    }
}
