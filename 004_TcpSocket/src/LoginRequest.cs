/*
 * Holds a login request as plain public fields: eight header and ID integers, then fixed-length
 * 16-byte arrays and four trailing integers, all starting at zero.
 */
namespace TcpSocket
{
    public class LoginRequest
    {
        // Header Details
        public int SlotNum =0;

        public int MessageLen =0;

        public int MessageType = 0;

        public int MessageTag = 0;

        public int MemberId = 0;

        public int TraderId = 0;

        public int InstTraderId = 0;

        public int InstId = 0; 


        // Rest of the data goes here

        public byte[] LocalTimeStamp = new byte[16];

        /// <summary>
        /// Like the other byte-array fields, Password is a fixed 16-byte zero-filled array
        /// allocated separately for each instance.
        /// </summary>
        public byte[] Password = new byte[16];

        public byte[] AppName = new byte[16];

        public byte[] IP1 = new byte[16];

        public byte[] IP2 = new byte[16];

        public int RandomKey =0;

        public int SequenceNo =0;

        public int VersionNumber= 0;

        public int Heartbeat =0;
    }
}
