/*
 * Plain data holder for a transfer request: member and trader ids, transfer and file-name type
 * codes, a file size, ports, and four 15-byte address buffers allocated per instance.
 */
namespace BroadcastHelper
{
    public class TERequestData
    {
        public int DnldUpldType;
        public long FileSize;
        public byte[] ExtranetIpAddr1 = new byte[0xf];
        public byte[] ExtranetIpAddr2 = new byte[0xf];
        public byte[] FtpServerIpAddr = new byte[0xf];
        public int FtpServerPort;
        public byte[] TcpServerIpAddr = new byte[0xf];
        public int TcpServerPort;
        public int FileNameType;
        public int MemberId;
        public int TraderId;
        public int ExtranetPort1;
        public int ExtranetPort2;
    }
}
