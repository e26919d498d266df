namespace TcpSocket
{
    /// <summary>
    /// Holds the fields of reply message 4035, laid out field for field like LogoffReply.
    /// </summary>
    public class ReplyUms4035
    {
        public int SlotNum = 0;

        public int MessageLen = 0;

        public int MessageType = 0;

        public int MessageTag = 0;

        // Exchange sends this as source ID
        public int SrcMemberId = 0;

        public int SrcTraderId = 0;
       

        // Destination and MemberID and traderID would correspond to the members
        public int DestMemberId = 0;

        public int DestTraderId = 0;
        

        // Rest of the data goes here

        public byte[] LocalTimeStamp = new byte[16];

        public int RandomKey = 0;

        public int SequenceNo = 0;

        public int ReplyCode = 0;

        public byte ResetPassword = 0;

        /// <summary>
        /// Filler bytes that keep ReplyText aligned after ResetPassword.
        /// </summary>
        public byte[] Filler2 = new byte[3];

        public byte[] ReplyText = new byte[80];

        public byte[] ExchangeTimestamp = new byte[24];
    }
}
