/*
 * Defines per-connection state and a static store of message queues, lock objects, member and
 * dealer ID ranges, and string-keyed connection dictionaries. SocketInfo and MessagePassingInfo
 * carry the same member, trader, status, encryption-format and TcpClient fields, and
 * MessagePassingInfo adds a byte buffer.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;

namespace TcpSocket
{
    public class SocketInfo
    {
        public int MemberId;
        public int TraderId;
        public int LoginStatus = 0;
        public int UserType = 0;
        public int EncryptFormat = 0;
        // Stores TcpClient Obj w.r.t. ConnectionID

        public TcpClient ConnectObj;
    }

    public class MessagePassingInfo
    {
        public int MemberId;
        public int TraderId;
        public int LoginStatus = 0;
        public int UserType = 0;
        public int EncryptFormat = 0;
        // Stores TcpClient Obj w.r.t. ConnectionID
        public TcpClient ConnectObj;
        /// <summary>
        /// Each instance allocates its own 2048-byte buffer, zero-filled at creation.
        /// </summary>
        public byte[] Buffer = new byte[2048];
    }

    public static class SubscribeMemory
    {
        /// <summary>
        /// These queues have no initializer, so each stays null until assigned; each queue's lock
        /// is the object with the same name plus Lock.
        /// </summary>
        public static Queue<string> TcpMsgSockQueue;
        public static Queue<object> AuthMsgSockQueue;
        public static Queue<object> AuthMsgSockOutQueue;
        public static Queue<byte[]> ApplMsgSockQueue;
        public static Queue<byte[]> ApplMsgSockOutQueue;
        public static Queue<byte[]> TcpMsgLogQueue;
        public static Queue<string> TcpSockLogQueue;

        public static string EnvironmentConn = string.Empty;

        /// <summary>
        /// Start and end pairs for production and simulation member and dealer IDs; each simulation
        /// range starts at the value where the production range ends.
        /// </summary>
        public static int ProductionStartMember = 1;
        public static int ProductionEndMember = 6500;
        public static int SimulationStartMember = 6500;
        public static int SimulationEndMember = 10000;
        public static int ProductionStartDealer = 50000;
        public static int ProductionEndDealer = 70000;
        public static int SimulationStartDealer = 70000;
        public static int SimulationEndDealer = 100000;


        // Stores Connection Info w.r.t. Member and trader combination
        public static ConcurrentDictionary<string, SocketInfo> SocketInfoDict = new ConcurrentDictionary<string, SocketInfo>();

        // Stores the session id and the hashtable of number of connections for that session id        
        public static ConcurrentDictionary<string, List<long>> MemberMapDict =
            new ConcurrentDictionary<string, List<long>>();
        // the main login information that will be sent to the tcp socket class

        public static int MemberId = 0;
        public static int TraderId = 0;

        /// <summary>
        /// Queue&lt;T&gt; is not thread-safe on its own, so these objects serve to serialize access
        /// to the matching queue.
        /// </summary>
        public static object TcpMsgSockQueueLock = new object();
        public static object AuthMsgSockQueueLock = new object();
        public static object AuthMsgSockOutQueueLock = new object();
        public static object ApplMsgSockQueueLock = new object();
        public static object ApplMsgSockOutQueueLock = new object();
        public static object TcpMsgLogQueueLock = new object();

        /// <summary>
        /// Lock for TcpSockLogQueue, the seventh queue lock.
        /// </summary>
        public static object TcpSockLogQueueLock = new object();
    }
}
