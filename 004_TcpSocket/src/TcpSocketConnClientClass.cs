/*
 * Keeps a TCP client connection to one server, sends fixed-layout binary packets, and reads framed
 * replies on a background thread into the shared message queue. SetConnectionParameter must run
 * first, because it supplies the address and creates SubscribeClientAppMemory.SocketMsgQueue,
 * which ReceivedInBytesMethod enqueues into. StartConnection opens the socket through
 * TcpSockConnect and then starts ListenForTCPPackages. That method reads an 8-byte header and then
 * the body it announces, rebuilds or decrypts each message, and queues it. A read failure, a
 * zero-byte read or an out-of-range length clears listening, which ends the read loops and makes
 * the thread disconnect and return. The send methods write on the same stream from the caller's
 * thread and report failure as false rather than throwing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Linq;

namespace TcpSocket
{
    public class TcpSocketConnClientClass
    {
 
        #region MemberClass
        /// <summary>
        /// Holds the values of the five Int32 fields of the connect packet; SendConnection fills
        /// one while serialising, but only the byte list is written.
        /// </summary>
        public class ConnectRequest
        {
            //call it header and normal detail message const
            public Int32 MessageLen, MessageType, MemberId ,TraderId, UserType;
        };
        #endregion

        #region MemberVariable
        /// <summary>
        /// Used as both the send and the receive timeout; it is 0 unless assigned, and TcpClient
        /// treats 0 as no timeout.
        /// </summary>
        private Int32 TimeOut { get; set; }
        private IPAddress ServerIp { get; set; }
        private Int32 ServerPort;
        private Int32 MemberId;
        private Int32 TraderId;
        private Int32 TraderMode;
        public Thread m_ListeningThread;
        /// <summary>
        /// Set true once the listener thread has a client. It is cleared by any read failure, bad
        /// frame length or TcpSockDisconnect, which stops the read loops.
        /// </summary>
        public bool listening;

        private TcpClient tcpClient;
        private NetworkStream tcpStream;
        /// <summary>
        /// Created signaled, so the listener's wait passes at once unless the event is reset.
        /// </summary>
        private ManualResetEvent _pauseEvent = new ManualResetEvent(true);
        #endregion

        public delegate void TcpClientSocketEventHandler(Byte[] rBytes);
        public event TcpClientSocketEventHandler ReceivedServerDataEvent;

        #region SetOtherVariable
        /// <summary>
        /// Parses the address and port, throwing on malformed text. It creates the shared queue
        /// only once, so later calls keep any queued messages. Must precede StartConnection and any
        /// receipt, since ReceivedInBytesMethod enqueues into this queue.
        /// </summary>
        public void SetConnectionParameter(String serverIp, String serverPort)
        {
            ServerIp = IPAddress.Parse(serverIp);
            ServerPort = Convert.ToInt32(serverPort);

            if (SubscribeClientAppMemory.SocketMsgQueue == null)
                SubscribeClientAppMemory.SocketMsgQueue = new Queue<Byte[]>();
        }
        #endregion
        #region TcpConnections and Method
        /// <summary>
        /// Returns true only when the socket connected, and the listener thread is started only in
        /// that case.
        /// </summary>
        public Boolean StartConnection()
        {
            bool result = false;

            if (TcpSockConnect())
            {
                m_ListeningThread = new Thread(ListenForTCPPackages);
                m_ListeningThread.Priority = ThreadPriority.Normal;
                m_ListeningThread.Name = "TcpClientConnection";
                m_ListeningThread.Start();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Expects each frame to be an 8-byte header followed by a body. The first two header bytes
        /// hold an Int16 message identifier and bytes 4 to 7 hold an Int32 body length. Reads
        /// alternate between a header phase and a body phase, switched by PackageReceived, and
        /// ReceivedByteCount tracks progress within the current phase.
        /// </summary>
        public void ListenForTCPPackages()
        {
            Boolean PackageReceived = false;
            Boolean Received = true;            
            Int32 ReceivedByteCount = 0;
            Int32 HeaderMsgLen = 8;
            Int32 DetailMsgLen = 0;
            Int32 HeaderReceivedByteCount = 0;
            Int32 DetailReceivedByteCount = 0;
            Int32 intReceived = 0;
            Int32 MessageIdentifier = 0;

            try
            {
                // Retries every 5 seconds while no client object exists; TcpSockConnect assigns
                // tcpClient before it calls Connect.
                while (tcpClient == null)
                {
                    TcpSockConnect();
                    Thread.Sleep(5000);
                }
                listening = true;
            }
            catch (SocketException)
            {
            }

            // Runs once per connection: the finally block's TcpSockDisconnect sets tcpClient to
            // null, so this loop ends once listening stops.
            while (tcpClient != null)
            {
                this.ReceivedServerDataEvent += new TcpClientSocketEventHandler(ReceivedInBytesMethod);

                try
                {
                    try
                    {
                        while (listening)
                        {

                            PackageReceived = false;
                            ReceivedByteCount = 0;
                            HeaderMsgLen = 8;
                            DetailMsgLen = 0;
                            HeaderReceivedByteCount = 0;
                            DetailReceivedByteCount = 0;
                            MessageIdentifier = 0;

                            _pauseEvent.WaitOne(Timeout.Infinite);

                            // Fresh buffers are made on each pass; detailBuffer and receivedData
                            // hold 2048 bytes, which bounds the accepted body length below.
                            Byte[] headerBuffer = new Byte[16];
                            Byte[] detailIntBuffer = new Byte[16];
                            Byte[] detailBuffer = new Byte[2048];
                            Byte[] detailCBuffer = new Byte[2048];
                            Byte[] receivedData = new Byte[2048];

                            do
                            {
                                try
                                {
                                    if (!PackageReceived)
                                    {
                                        detailIntBuffer = new Byte[16];
                                        // Asks only for the header bytes still missing, so a short
                                        // read resumes on the next pass and no bytes of the
                                        // following frame are consumed. For example, after 3 of 8
                                        // bytes it requests 5 and copies them to headerBuffer at
                                        // offset 3.
                                        intReceived = tcpStream.Read(detailIntBuffer, 0, HeaderMsgLen - ReceivedByteCount);
                                        Int32 coffset16 = HeaderReceivedByteCount;
                                        Array.Copy(detailIntBuffer, 0, headerBuffer, coffset16, intReceived);
                                        ReceivedByteCount = ReceivedByteCount + intReceived;
                                        HeaderReceivedByteCount = HeaderReceivedByteCount + intReceived;
                                        DetailReceivedByteCount = 0;
                                    }
                                    else
                                    {
                                        detailCBuffer = new Byte[2048];
                                        // Uses the same resumable scheme for the body: it requests
                                        // DetailMsgLen minus ReceivedByteCount bytes and appends
                                        // them at DetailReceivedByteCount.
                                        intReceived = tcpStream.Read(detailCBuffer, 0, DetailMsgLen - ReceivedByteCount);
                                        Int32 coffset = DetailReceivedByteCount;
                                        Array.Copy(detailCBuffer, 0, detailBuffer, coffset, intReceived);
                                        ReceivedByteCount = ReceivedByteCount + intReceived;
                                        DetailReceivedByteCount = DetailReceivedByteCount + intReceived;
                                        HeaderReceivedByteCount = 0;
                                    }

                                }
                                catch (SocketException)
                                {
                                    listening = false;
                                }
                                catch (Exception)
                                {
                                    listening = false;
                                }

                                // NetworkStream.Read returns 0 when the peer has closed the
                                // connection, so zero ends the loop.
                                if (intReceived <= 0)
                                    listening = false;

                                if (ReceivedByteCount == HeaderMsgLen && !PackageReceived)
                                {
                                    PackageReceived = true;
                                    // Only the low two bytes are read as the identifier; header
                                    // bytes 2 and 3 are not examined.
                                    MessageIdentifier = BitConverter.ToInt16(headerBuffer, 0);
                                    DetailMsgLen = BitConverter.ToInt32(headerBuffer, 4);
                                    ReceivedByteCount = 0;
                                    HeaderReceivedByteCount = 0;
                                    DetailReceivedByteCount = 0;
                                    detailBuffer = new Byte[2048];

                                    // These bounds keep the later copies in range. An encrypted
                                    // frame (identifier -1) needs at least the 12 skipped bytes
                                    // and must fit detailBuffer's 2048 bytes. A plain frame must
                                    // fit after the 8 header bytes in receivedData, so its length
                                    // is 1 to 2040. A length outside these bounds stops the
                                    // listener.
                                    Int32 minDetailLen = MessageIdentifier == -1 ? 12 : 1;
                                    Int32 maxDetailLen = MessageIdentifier == -1 ? detailBuffer.Length : detailBuffer.Length - HeaderMsgLen;
                                    if (DetailMsgLen < minDetailLen || DetailMsgLen > maxDetailLen)
                                        listening = false;
                                }
                                else if (ReceivedByteCount == DetailMsgLen & PackageReceived)
                                {
                                    receivedData = new Byte[2048];
                                    if (MessageIdentifier == -1)
                                    {
                                        // For an encrypted frame the first 12 body bytes are
                                        // dropped and the rest goes to the decryptor. A length of
                                        // 60 decrypts 48 bytes, and a length of 12 passes an empty
                                        // array.
                                        Int32 Coffset = 12;
                                        Int32 clen = DetailMsgLen - Coffset;
                                        var buff = new Byte[clen];
                                        Array.Copy(detailBuffer, Coffset, buff, 0, clen);
                                        receivedData = CryptoMessage.CryptoMessageClass.Decrypt(buff);
                                        

                                    }
                                    else
                                    {
                                        // A plain frame is rebuilt as header plus body in a
                                        // 2048-byte array; a length of 100 fills bytes 0 to 107
                                        // and leaves the rest zero.
                                        Array.Copy(headerBuffer, 0, receivedData, 0, HeaderMsgLen);
                                        Array.Copy(detailBuffer, 0, receivedData, HeaderMsgLen, DetailMsgLen);

                                    }
                                    ReceivedInBytesMethod(receivedData);

                                    // Returns to the header phase for the next frame on the same
                                    // connection.
                                    PackageReceived = false;
                                    ReceivedByteCount = 0;
                                    DetailMsgLen = 0;
                                    HeaderReceivedByteCount = 0;
                                    DetailReceivedByteCount = 0;
                                    headerBuffer = new Byte[16];
                                }
                            }
                            while (listening);
                        }
                    }
                    catch (SocketException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    // Runs however the read loop ends, closing the stream and client and setting
                    // tcpClient to null.
                    TcpSockDisconnect();
                }

            }
        }

        /// <summary>
        /// Discards any previous stream and client before building a new one, so it can be called
        /// repeatedly. Returns false on any exception, including a refused connection or an unset
        /// ServerIp, and tcpClient then still holds the new unconnected client.
        /// </summary>
        public Boolean TcpSockConnect()
        {
            Boolean result = true;
            try
            {
                if (tcpStream != null)
                {
                    tcpStream.Close();
                    tcpStream = null;
                }

                if (tcpClient != null)
                {
                    tcpClient.Close();
                    tcpClient = null;
                }

                tcpClient = new TcpClient();
                tcpClient.ReceiveTimeout = TimeOut;
                tcpClient.SendTimeout = TimeOut;
                // Disables Nagle buffering so small request packets are sent immediately.
                tcpClient.NoDelay = true;
                // Linger is on with zero seconds, so Close resets the connection at once and
                // discards unsent data.
                tcpClient.LingerState = new LingerOption(true, 0);
                tcpClient.Connect(ServerIp, ServerPort);

                tcpStream = tcpClient.GetStream();
            }
            catch (SocketException)
            {
                result = false;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Closes the stream and then the client, sets both to null and clears listening; it can be
        /// called when nothing is open.
        /// </summary>
        public Boolean TcpSockDisconnect()
        {
            Boolean result = true;
            try
            {
                if (tcpStream != null)
                {
                    tcpStream.Close();
                    tcpStream = null;
                }

                if (tcpClient != null)
                {
                    tcpClient.Close();
                    tcpClient = null;
                }

                listening = false;
            }
            catch (SocketException)
            {
                result = false;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
        #endregion

        #region sendMessage
        /// <summary>
        /// Builds a 20-byte packet of five Int32 values in host byte order: 16, type 1001, member
        /// id, trader id and mode+1. The ids and mode are also stored in fields. Returns false if
        /// there is no stream or the write fails.
        /// </summary>
        public Boolean SendConnection(Int32 memberId, Int32 traderId, Int32 mode)
        {
            Boolean result = true;
            try
            {
                List<Byte> tBuff = new List<Byte>();

                ConnectRequest connectRequest = new ConnectRequest();

                MemberId = memberId;
                TraderId = traderId;
                TraderMode = mode;
                Int32 test = 1001;
                //Not encrypt any as it is a connect message
                tBuff.AddRange(BitConverter.GetBytes(connectRequest.MessageLen = 16));             
                tBuff.AddRange(BitConverter.GetBytes(connectRequest.MessageType = test));
                tBuff.AddRange(BitConverter.GetBytes(connectRequest.MemberId = MemberId));
                tBuff.AddRange(BitConverter.GetBytes(connectRequest.TraderId = TraderId));
                tBuff.AddRange(BitConverter.GetBytes(connectRequest.UserType = mode + 1));

                Byte[] tPackage = tBuff.ToArray();
                tcpStream.Write(tPackage, 0, tPackage.Length);

            }
            catch (SocketException)
            {
                result = false;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Sends a 132-byte packet: eight Int32 values (128, type 2001, the sender's ids and
        /// mode+1, the destination's ids and mode+1), then a fixed 100-byte text field. As in
        /// SendConnection, the leading value is the packet size minus its own 4 bytes (132-4=128,
        /// 20-4=16).
        /// </summary>
        public Boolean SendMessage(Int32 memberId, Int32 traderId, Int32 mode, Int32 DestmemberId, Int32 DesttraderId, Int32 Destmode, String message)
        {
            Boolean result = true;

            try
            {
                List<Byte> tBuff = new List<Byte>();

                // The text is cut to 100 characters and ASCII-encoded into a zero-padded 100-byte
                // field; characters outside ASCII become '?'.
                Byte[] tBytes = new Byte[100];
                int lengthMessage = message.Length > 100 ? 100 : message.Length;
                int len1 = System.Text.Encoding.ASCII.GetBytes(message, 0, lengthMessage, tBytes, 0);

                tBuff.AddRange(BitConverter.GetBytes(128));
                tBuff.AddRange(BitConverter.GetBytes(2001)); //Header Message type

                tBuff.AddRange(BitConverter.GetBytes(memberId));
                tBuff.AddRange(BitConverter.GetBytes(traderId));
                tBuff.AddRange(BitConverter.GetBytes(mode + 1));

                tBuff.AddRange(BitConverter.GetBytes(DestmemberId));
                tBuff.AddRange(BitConverter.GetBytes(DesttraderId));
                tBuff.AddRange(BitConverter.GetBytes(Destmode + 1));
                tBuff.AddRange(tBytes);

                Byte[] tPackage = tBuff.ToArray();
                tcpStream.Write(tPackage, 0, tPackage.Length);

            }
            catch (SocketException)
            {
                result = false;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Writes the caller's bytes unchanged with no framing; a null buffer or a missing stream
        /// gives false.
        /// </summary>
        public Boolean SendMessage(Byte[] buffer)
        {
            Boolean result = true;

            try
            {
                tcpStream.Write(buffer, 0, buffer.Length);

            }
            catch (SocketException)
            {
                result = false;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        #endregion


        #region Receive method

        /// <summary>
        /// Reads an Int32 type at offset 8, which for plain frames is the first four body bytes.
        /// The array must therefore hold at least 12 bytes, or BitConverter throws. Both branches
        /// enqueue the array under the shared lock, and the queue must already exist.
        /// </summary>
        private void ReceivedInBytesMethod(Byte[] receiveBytes)
        {
            Int32 offset = 0, bType;

            if (receiveBytes == null)
                return;

            offset += 8;
            bType = BitConverter.ToInt32(receiveBytes, offset);

            switch (bType)
            {
                
                case 4010:
                case 4013:
                    {
                        // The lock is shared with the queue's readers, because Queue<T> is not
                        // safe for use from several threads at once.
                        lock (SubscribeClientAppMemory.SocketMsgQueueLock)
                        {
                            SubscribeClientAppMemory.SocketMsgQueue.Enqueue(receiveBytes);
                        }
                        return;
                    }
                default:
                    {
                        lock (SubscribeClientAppMemory.SocketMsgQueueLock)
                        {
                            SubscribeClientAppMemory.SocketMsgQueue.Enqueue(receiveBytes);
                        }
                        break;
                    }
            }
        }

        #endregion

    }
}
