/*
 * Declares a contract with one method that takes a request struct, a message string and an integer
 * file type and returns bool, plus the request struct itself. The struct lays out its fields in
 * declaration order, with four 15-byte inline arrays for native marshaling.
 */
using System.Net.Sockets;
using System.Security;
using System.Timers;

namespace BroadcastHelper
{
    public interface IClientClassInterface
    {
        bool StartTrdFileOperation(TERequestStructData obj, string Message, int FileType);
    }

    public struct TERequestStructData
    {
        public int MemberId;
        public int TraderId;
        public int TcpServerPort;

        /// <summary>
        /// Marshaling inlines exactly 15 bytes here, and Marshal.StructureToPtr rejects an array of
        /// any other length. Copying the struct copies only the array reference, so both copies
        /// share the bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(
                System.Runtime.InteropServices.UnmanagedType.ByValArray,
                SizeConst = 15)]
        public byte[] TcpServerIpAddr;

        public int FtpServerPort;

        [System.Runtime.InteropServices.MarshalAs(
                System.Runtime.InteropServices.UnmanagedType.ByValArray,
                SizeConst = 15)]
        public byte[] FtpServerIpAddr;

        public int ExtranetPort1;

        [System.Runtime.InteropServices.MarshalAs(
                System.Runtime.InteropServices.UnmanagedType.ByValArray,
                SizeConst = 15)]
        public byte[] ExtranetIpAddr1;

        public int ExtranetPort2;

        [System.Runtime.InteropServices.MarshalAs(
                System.Runtime.InteropServices.UnmanagedType.ByValArray,
                SizeConst = 15)]
        public byte[] ExtranetIpAddr2;

        public int DnldUpldType;
        public int FileNameType;
        public long FileSize;
    }
}
