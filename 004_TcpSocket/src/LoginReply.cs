namespace TcpSocket
{
    /// <summary>
    /// Holds the fields of a login reply; the fixed byte array sizes set how much of each text
    /// field is kept.
    /// </summary>
    public class LoginReply
    {
        // Header Details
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
        /// Pads the single ResetPassword byte out to a four-byte boundary before ReplyText.
        /// </summary>
        public byte[] Filler2 = new byte[3];

        /// <summary>
        /// Reply text is held in a fixed 80-byte block.
        /// </summary>
        public byte[] ReplyText = new byte[80];

        public byte[] ExchangeTimestamp = new byte[24];

        public int ThrottleTimeInterval = 0;

        public int ThrottleCount = 0;

        public int HeartBit = 0;

        public byte[] LastLoginTime = new byte[24];

        public byte[] LastLoginIP = new byte[16];

        /// <summary>
        /// DaysLeftPE and GraceLoginLeft are two-byte values, not ints like the other counters.
        /// </summary>
        public short DaysLeftPE = 0;

        public short GraceLoginLeft = 0;

        public byte LoginMode = 0;

        public byte ByPassLogin = 0;
    }
}
