/*
 * Holds one process-wide queue of received byte messages and the lock that guards it.
 */
using System.Collections.Generic;

namespace TcpSocket
{
    public static class SubscribeClientAppMemory
    {
        public static Queue<byte[]> SocketMsgQueue = null;

        public static object SocketMsgQueueLock = new object();
    }
}
