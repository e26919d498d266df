/*
 * Runs a TCP relay between clients and an upstream server. A listener thread accepts connections
 * and filters them by source address. Each accepted connection gets its own thread, which reads a
 * length-prefixed 100-byte header, repacks chosen fields into a shorter header and forwards it to
 * the upstream address set in configuration. Command 1 receives a file from the client and pushes
 * it upstream; command 2 fetches a file or an error text from upstream through
 * TcpClientConnectMethod and streams it back. SetConnectionParameter must run before
 * StartConnection, and StartConnection before StopConnection. Temporary files live in the working
 * directory, and every caught exception is appended to ServerError.Txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BroadcastHelper
{
    public class TcpClientServerClass
    {
        /// <summary>
        /// Size of the fixed request header: 4+4+4+15+4+15+4+15+4+15+4+4+8 bytes sum to 100, with
        /// the 8-byte size field at offset 92.
        /// </summary>
        private const int RequestHeaderLength = 100;

        /// <summary>
        /// ServerPort is the listening port; FtpServerConPort and FtpServerConIp are the upstream
        /// target that replaces the address and port carried in each header.
        /// </summary>
        private int ServerPort;
        private int FtpServerConPort;
        private IPAddress ServerIp
        {
            get;
            set;
        }
        private IPAddress FtpServerConIp
        {
            get;
            set;
        }

        /// <summary>
        /// Shared by StartConnection, the accept loop and StopConnection; the loop checks listening
        /// before each accept, and StopConnection clears it to end the loop.
        /// </summary>
        public Thread m_ListeningThread;
        public bool listening;
        public TcpListener Listener;

        /// <summary>
        /// Converts the string inputs, and a non-numeric port or malformed address throws here
        /// uncaught. The listener is bound to every IPv4 interface.
        /// </summary>
        public void SetConnectionParameter(string serverPort, string ftpServerPort, string ftpServerIp)
        {
            ServerIp = IPAddress.Parse("0.0.0.0"); // IP,Port
            ServerPort = Convert.ToInt32(serverPort);

            FtpServerConIp = IPAddress.Parse(ftpServerIp); // IP,Port
            FtpServerConPort = Convert.ToInt32(ftpServerPort);
        }

        /// <summary>
        /// Binds and starts the listener, then starts the accept thread. If binding fails, it
        /// returns false with the exception text in Message; this covers a port already in use, or
        /// a null ServerIp when SetConnectionParameter was not called.
        /// </summary>
        public bool StartConnection(ref string Message)
        { 
            bool result = true;
            try
            {
                Listener = new TcpListener(ServerIp, ServerPort);
                Listener.Start();
                listening = true;

                m_ListeningThread = new Thread(new ThreadStart(TcpClientServerConnectMethod));
                m_ListeningThread.Priority = ThreadPriority.Normal;
                m_ListeningThread.Name = "TcpClientServerConnectThread";
                m_ListeningThread.Start();
                Message = "Tcp Server Started";
            }
            catch (Exception Ex)
            {
                result = false;
                Message = Ex.Message;
                listening = false;
                // Errors are appended to ServerError.Txt relative to the current working
                // directory; the same logging block repeats in every catch of this class.
                FileStream fs = new FileStream("ServerError.Txt", FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                sw.WriteLine("Message : " + Ex.Message);
                sw.WriteLine("Source : " + Ex.Source);
                sw.WriteLine("StackTrace : " + Ex.StackTrace);
                sw.WriteLine("");
                sw.Close();
                fs.Close();
            }

            return result;
        }


        /// <summary>
        /// Accept loop run on m_ListeningThread. Each accepted socket either gets its own data
        /// thread or is shut down at once. StopConnection ends the loop by closing the listener,
        /// which makes the blocked AcceptTcpClient throw into the catch.
        /// </summary>
        public void TcpClientServerConnectMethod()
        {
            while (listening)
            {

                try
                {
                    TcpClient tcpClient = Listener.AcceptTcpClient();
                    
                    // Both endpoints are reduced to address strings so they can be compared and
                    // split below.
                    IPAddress getclientIP = IPAddress.Parse(((System.Net.IPEndPoint)tcpClient.Client.RemoteEndPoint).Address.ToString());
                    IPAddress getSERVERIP = IPAddress.Parse(((System.Net.IPEndPoint)tcpClient.Client.LocalEndPoint).Address.ToString());

                    
                    String clientIP = getclientIP.ToString();
                    
                    String firstZero = clientIP.Substring(0, clientIP.IndexOf("."));
                    clientIP = clientIP.Remove(0, firstZero.Length + 1);
                    String SecondZero = clientIP.Substring(0, clientIP.IndexOf("."));

                    String clientIPString = firstZero + "." + SecondZero;

                    // A client whose address equals the server's local address is accepted before
                    // the prefix test, so a 172.16 host connecting to itself still gets through.
                    if (getclientIP.ToString() == getSERVERIP.ToString() )
                    {
                        // Poll with a zero timeout checks writability without waiting; an
                        // unwritable socket is closed instead of getting a thread.
                        if (tcpClient.Client.Poll(0, SelectMode.SelectWrite) )
                        {
                            Thread TcpServerClientDataConnectionThread = new Thread(TcpServerClientDataTransferMethod);
                            TcpServerClientDataConnectionThread.Priority = ThreadPriority.Normal;
                            TcpServerClientDataConnectionThread.Name = "TcpServerClientDataThread";
                            // The data thread takes over tcpClient and closes it in its own
                            // finally.
                            TcpServerClientDataConnectionThread.Start(tcpClient);
                        } else {

                            tcpClient.Client.Shutdown(SocketShutdown.Both);
                            tcpClient.Client.Close();
                        }
                    }
                    else if (clientIPString == "172.16")
                    {
                        // Clients whose first two octets are 172.16 and whose address differs from
                        // the local one are dropped before anything is read.
                        tcpClient.Client.Shutdown(SocketShutdown.Both);
                        tcpClient.Client.Close();
                    }
                    else {

                        // Every other source is handled exactly like the same-host case.
                        if (tcpClient.Client.Poll(0, SelectMode.SelectWrite))
                        {
                            Thread TcpServerClientDataConnectionThread = new Thread(TcpServerClientDataTransferMethod);
                            TcpServerClientDataConnectionThread.Priority = ThreadPriority.Normal;
                            TcpServerClientDataConnectionThread.Name = "TcpServerClientDataThread";
                            TcpServerClientDataConnectionThread.Start(tcpClient);
                        }
                        else
                        {
                            tcpClient.Client.Shutdown(SocketShutdown.Both);
                            tcpClient.Client.Close();
                        }

                    }
                }
                catch (Exception Ex)
                {
                    // Accept failures, including the one StopConnection causes, are logged, and
                    // then the loop checks listening again.
                    FileStream fs = new FileStream("ServerError.Txt", FileMode.Append, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(fs);

                    sw.WriteLine("Message : " + Ex.Message);
                    sw.WriteLine("Source : " + Ex.Source);
                    sw.WriteLine("StackTrace : " + Ex.StackTrace);
                    sw.WriteLine("");
                    sw.Close();
                    fs.Close();

                }

            }
        }


        /// <summary>
        /// Per-connection worker. It reads the 4-byte length and the header, builds the forward
        /// header in StandartDataStream, then branches on ProtocolCommand. Any value other than 1
        /// or 2 falls through to the finally, which closes the socket without a reply.
        /// </summary>
        public void TcpServerClientDataTransferMethod(object obj)
        {

            TcpClient tcpClient = obj as TcpClient;
            TcpClient clientsocket = null;
            NetworkStream serverStream = null;
            // A timeout of zero means sends and receives on the upstream socket wait indefinitely.
            int serverCSocketTimeOut = 0;

            // Collects the forwarded header: ProtocolID, ClientUnique, protocolPort, the raw
            // 15-byte host field, protocolAddr, the raw 15-byte route field, ProtocolCommand,
            // requestFileType and an 8-byte fileSize, 62 bytes in all.
            List<byte> StandartDataStream = new List<byte>();

            try
            {
                int ProtocolID, ClientUnique, ProtocolCommandID;
                int ftpServerPort, protocolPort, protocolAddr;
                int ProtocolCommand, requestFileType;
                int fileType;
                int protocolLen;
                int offset;
                long fileSize;
                String readString;
                String Message;
                bool withErrorCode;
                IPAddress terminalIP, ftpServerIp, FtpServerHostIp, routeIP;
                byte[] buffer;
                byte[] CopyBuffer;

                if (tcpClient.Client.Poll(0, SelectMode.SelectWrite))
                {
                    fileType = 0;
                    Message = string.Empty;
                    offset = 0;
                    ProtocolCommand = 0;
                    requestFileType = 0;
                    fileSize = 0;
                    protocolLen = 0;

                    buffer = new byte[4];
                    // BitConverter uses the machine's byte order, so on a little-endian host the
                    // prefix is read little-endian. If the peer closes early, ReceiveAll leaves
                    // the rest of the buffer zero, and protocolLen can come out as 0.
                    ReceiveAll(tcpClient.Client, buffer); // first 4 character indicates ProtocolLen
                    protocolLen = BitConverter.ToInt32(buffer, offset);


                    // Reads at most 100 bytes and drops the surplus: protocolLen 150 reads 100 and
                    // discards 50. A negative length makes the allocation throw. A length below
                    // 100 gives a short buffer, and the first read past its end throws into the
                    // catch.
                    buffer = new byte[Math.Min(protocolLen, RequestHeaderLength)];
                    ReceiveAll(tcpClient.Client, buffer);
                    // DiscardReceived drains only bytes that have already arrived; surplus still
                    // in flight stays in the socket, and the command 1 file loop would read it as
                    // file data.
                    DiscardReceived(tcpClient.Client, protocolLen - buffer.Length);


                    // Header offsets: ProtocolID 0, ClientUnique 4, ProtocolCommandID 8, terminal
                    // address 12, port 27, upstream address 31, protocolPort 46, host address 50,
                    // protocolAddr 65, route address 69, ProtocolCommand 84, requestFileType 88,
                    // fileSize 92.
                    ProtocolID = BitConverter.ToInt32(buffer, offset);
                    offset += 4;

                    StandartDataStream.AddRange(BitConverter.GetBytes(ProtocolID));


                    ClientUnique = BitConverter.ToInt32(buffer, offset); // second 4 character indicates UniqueID
                    offset += 4;

                    StandartDataStream.AddRange(BitConverter.GetBytes(ClientUnique));


                    ProtocolCommandID = BitConverter.ToInt32(buffer, offset);
                    offset += 4;


                    readString = System.Text.Encoding.UTF8.GetString(buffer, offset, 15);
                    offset += 15;
                    readString = readString.Replace("\0", string.Empty);

                    if (readString != string.Empty)
                        terminalIP = IPAddress.Parse(readString);
                    else
                        terminalIP = IPAddress.Parse("0.0.0.0");


                    ftpServerPort = BitConverter.ToInt32(buffer, offset);
                    offset += 4;


                    readString = System.Text.Encoding.ASCII.GetString(buffer, offset, 15);
                    offset += 15;
                    readString = readString.Replace("\0", string.Empty);

                    if (readString != string.Empty)
                        ftpServerIp = IPAddress.Parse(readString);
                    else
                        ftpServerIp = IPAddress.Parse("0.0.0.0");


                    // The header's upstream address and port are parsed, then overwritten with the
                    // configured values, so only configuration decides where requests go; a
                    // malformed field still throws in the parse above.
                    ftpServerIp = FtpServerConIp;
                    ftpServerPort = FtpServerConPort;


                    protocolPort = BitConverter.ToInt32(buffer, offset);
                    offset += 4;

                    StandartDataStream.AddRange(BitConverter.GetBytes(protocolPort));


                    // The host field goes into the forwarded header raw, padding included, before
                    // it is parsed.
                    CopyBuffer = new byte[15];
                    Array.Copy(buffer, offset, CopyBuffer, 0, 15);
                    StandartDataStream.AddRange(CopyBuffer);

                    readString = System.Text.Encoding.ASCII.GetString(buffer, offset, 15);
                    offset += 15;
                    readString = readString.Replace("\0", string.Empty);

                    if (readString != string.Empty)
                        FtpServerHostIp = IPAddress.Parse(readString);
                    else
                        FtpServerHostIp = IPAddress.Parse("0.0.0.0");



                    protocolAddr = BitConverter.ToInt32(buffer, offset);
                    offset += 4;
                    StandartDataStream.AddRange(BitConverter.GetBytes(protocolAddr));



                    CopyBuffer = new byte[15];
                    Array.Copy(buffer, offset, CopyBuffer, 0, 15);
                    StandartDataStream.AddRange(CopyBuffer);


                    readString = System.Text.Encoding.ASCII.GetString(buffer, offset, 15);
                    offset += 15;
                    readString = readString.Replace("\0", string.Empty);

                    if (readString != string.Empty)
                        routeIP = IPAddress.Parse(readString);
                    else
                        routeIP = IPAddress.Parse("0.0.0.0");


                    // ProtocolCommand at offset 84 selects the branch below and is also forwarded
                    // upstream.
                    ProtocolCommand = BitConverter.ToInt32(buffer, offset);
                    offset += 4;

                    StandartDataStream.AddRange(BitConverter.GetBytes(ProtocolCommand));

                    requestFileType = BitConverter.ToInt32(buffer, offset);
                    offset += 4;

                    StandartDataStream.AddRange(BitConverter.GetBytes(requestFileType));

                    // fileSize is taken from the first four of its eight bytes and then written
                    // out as an 8-byte long.
                    fileSize = BitConverter.ToInt32(buffer, offset);
                    offset += 8;

                    StandartDataStream.AddRange(BitConverter.GetBytes(fileSize));



                    // Command 1 relays an upload. It forwards the header upstream, receives
                    // fileSize bytes from the client into a temporary file, pushes that file
                    // upstream, then returns one upstream reply to the client.
                    if (ProtocolCommand == 1) {

                        NetworkStream ClientStream = null;

                        ClientStream = tcpClient.GetStream();

                        byte[] rbuff = new byte[1024];

                        clientsocket = new TcpClient();

                        // Linger with a zero timeout makes Close reset the connection and discard
                        // unsent data instead of closing gracefully.
                        clientsocket.ReceiveTimeout = serverCSocketTimeOut;
                        clientsocket.SendTimeout = serverCSocketTimeOut;
                        clientsocket.NoDelay = true;
                        clientsocket.LingerState = new LingerOption(true, 0);

                        clientsocket.Connect(ftpServerIp, ftpServerPort);

                        serverStream = clientsocket.GetStream();


                        byte[] sendBuffer = StandartDataStream.ToArray();

                        // Upstream framing mirrors the inbound one: a 4-byte length, here 62,
                        // followed by the header bytes.
                        serverStream.Write(BitConverter.GetBytes(sendBuffer.Length), 0, 4);
                        serverStream.Write(sendBuffer, 0, sendBuffer.Length);


                        string fileName = "";

                        // Type 1 names the file .zalvitro and type 2 names it .zip; for example
                        // ProtocolID 7, ClientUnique 42 and type 2 give 7_42_TraderClient.zip. Any
                        // other type leaves the name empty, and File.Create throws.
                        if (requestFileType == 1)
                        {
                            fileName = ProtocolID.ToString() + "_" + ClientUnique.ToString() + "_TraderClient.zalvitro";
                        }
                        else if (requestFileType == 2)
                        {
                            fileName = ProtocolID.ToString() + "_" + ClientUnique.ToString() + "_TraderClient.zip";
                        }


                        // Each receive is capped at 1024 bytes and at the bytes still owed:
                        // fileSize 2500 arrives as 1024, 1024, then 452. With fileSize 0 the
                        // buffer is empty, the first Receive returns 0 and an empty file is sent.
                        // A client that closes early ends the loop with a shorter file.
                        byte[] ReceiveCdata = new byte[Math.Min(fileSize, 1024)];
                        int read = 0;
                        int totalRead = 0;

                        using (FileStream receiveFile = File.Create(fileName))
                        {
                            do
                            {
                                read = tcpClient.Client.Receive(ReceiveCdata, 0, (int)Math.Min(ReceiveCdata.Length, fileSize - totalRead), SocketFlags.None);
                                totalRead += read;
                                receiveFile.Write(ReceiveCdata, 0, read);
                            } while (read > 0 && totalRead < fileSize);

                            receiveFile.Close();
                        }


                        FileInfo sendFileTraderC = new FileInfo(fileName);

                        // The whole file is streamed upstream from disk and then deleted, so the
                        // working directory does not keep it.
                        clientsocket.Client.SendFile(sendFileTraderC.FullName);

                        sendFileTraderC.Delete();


                        // Only one Read is made, and the whole 1024-byte buffer is written back,
                        // so the client always receives 1024 bytes with zeros after the reply.
                        serverStream.Read(rbuff, 0, rbuff.Length);

                        ClientStream.Write(rbuff, 0, rbuff.Length);

                    }
                    else if (ProtocolCommand == 2)
                    {
                        
                        // Command 2 relays a download. TcpClientConnectMethod parses the same
                        // header, forwards it and saves the upstream file, sets fileType, and
                        // returns true only if a file was received.
                        withErrorCode = TcpClientConnectMethod(buffer, ref Message, ref fileType);


                        if (withErrorCode)
                        {

							DirectoryInfo tradeCDir = new DirectoryInfo(Directory.GetCurrentDirectory());

							string tradeCProjectPath = string.Empty;

							string tradeCfileName = string.Empty;

							// These names must match what TcpClientConnectMethod writes for the
							// same type: 1 is .zip and 2 is .zalvitro, the reverse of command 1's
							// mapping.
							if (fileType == 1)
								tradeCfileName = ProtocolID.ToString() + "_" + ClientUnique.ToString() + "_TraderClient.zip";
							else if (fileType == 2)
								tradeCfileName = ProtocolID.ToString() + "_" + ClientUnique.ToString() + "_TraderClient.zalvitro";

							tradeCProjectPath = tradeCDir.ToString();

							// The path is built from the current directory, the same place
							// File.Create wrote the file with a relative name.
							FileInfo sendFileTraderC = new FileInfo(
								tradeCProjectPath + "/" + tradeCfileName);

							// The reply is a 4-byte fileType followed by the raw file bytes, with
							// no length field, so the client reads until the connection closes.
							StandartDataStream = new List<byte>();

							StandartDataStream.AddRange(BitConverter.GetBytes(fileType));



							byte[] readyBuff = System.Linq.Enumerable.ToArray(StandartDataStream);

							if (tcpClient.Connected)
								tcpClient.Client.Send(readyBuff);


							if (tcpClient.Connected)
							{
									tcpClient.Client.SendFile(sendFileTraderC.FullName);
							}


							tcpClient.Client.Shutdown(SocketShutdown.Both);
							tcpClient.Client.Close();

							// The file is deleted only after SendFile returns, so it stays on disk
							// for the whole transfer.
							sendFileTraderC.Delete();

						}
						else
						{

							// On failure the client gets fileType followed by Message as ASCII.
							// fileType is 0 when upstream sent an error or the connection failed,
							// and nonzero only if the failure came after a type was read.
							StandartDataStream = new List<byte>();

							StandartDataStream.AddRange(BitConverter.GetBytes(fileType));


							byte[] readyBuff = StandartDataStream.ToArray();


							if (tcpClient.Connected)
								tcpClient.Client.Send(readyBuff);

							// An upstream error text is decoded from the full 1024-byte buffer, so
							// its NUL padding is stripped before sending.
							Message = Message.Replace("\0", string.Empty);
							readyBuff = Encoding.ASCII.GetBytes(Message);


							if (tcpClient.Connected)
								tcpClient.Client.Send(readyBuff);


							tcpClient.Client.Shutdown(SocketShutdown.Both);
							tcpClient.Client.Close();
						}
                    }
                }
                else
                {
                    // A socket that is not writable is closed without reading the header.
                    tcpClient.Client.Shutdown(SocketShutdown.Both);
                    tcpClient.Client.Close();
                }
            }
            catch (Exception Ex)
            {
                FileStream fs = new FileStream("ServerError.Txt", FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                StreamWriter sw = new StreamWriter(fs);

                sw.WriteLine("Message : " + Ex.Message);
                sw.WriteLine("Source : " + Ex.Source);
                sw.WriteLine("StackTrace : " + Ex.StackTrace);
                sw.WriteLine("");
                sw.Close();
                fs.Close();
            }
            finally
            {
                {
                    // Cleanup runs on every path: Send is shut down on the upstream socket and
                    // Receive on the client socket, and then both are closed.
                    if (clientsocket != null && clientsocket.Client.Connected)
                        clientsocket.Client.Shutdown(SocketShutdown.Send);
                }


                if (clientsocket != null)
                    clientsocket.Client.Close();



                if (tcpClient != null && tcpClient.Client.Connected)
                    tcpClient.Client.Shutdown(SocketShutdown.Receive);

                if (tcpClient != null)
                    tcpClient.Client.Close();
            }
        }



        /// <summary>
        /// Used by command 2. It parses the header in buff as the worker does, forwards the 62-byte
        /// header upstream, then reads a 4-byte type followed by either a file (nonzero type) or an
        /// error text (type 0). It returns true only when a file was written; Message and FileType
        /// report the outcome.
        /// </summary>
        public bool TcpClientConnectMethod(byte[] buff, ref String Message, ref int FileType)
        {
            TcpClient tcpClient = null;
            NetworkStream ClientStream = null;
            int serverCSocketTimeOut = 0;
            int offset = 0;
            int protocolTerminalID = 0;
            int ConAckUniqueID = 0;
            bool result = true;


            // Only SocketException is caught here; any other exception, such as a FormatException
            // from a bad address field, goes up to the caller's catch.
            try
            {
                int ProtocolCommandID, ftpServerPort, protocolPort, protocolAddr;
                IPAddress terminalIP, ftpServerIp, FtpServerHostIp, routeIP;
                string readString;
                int protocolCommand, fileType;
                long fileSize = 0;

                List<byte> StandartDataStream = new List<byte>();

                protocolTerminalID = BitConverter.ToInt32(buff, offset);
                offset += 4;

                StandartDataStream.AddRange(BitConverter.GetBytes(protocolTerminalID));

                ConAckUniqueID = BitConverter.ToInt32(buff, offset); // second 4 character indicates UniqueID
                offset += 4;

                StandartDataStream.AddRange(BitConverter.GetBytes(ConAckUniqueID));

                ProtocolCommandID = BitConverter.ToInt32(buff, offset);
                offset += 4;


                readString = System.Text.Encoding.UTF8.GetString(buff, offset, 15);
                offset += 15;
                readString = readString.Replace("\0", string.Empty);

                if (readString != string.Empty)
                    terminalIP = IPAddress.Parse(readString);
                else
                    terminalIP = IPAddress.Parse("0.0.0.0");


                ftpServerPort = BitConverter.ToInt32(buff, offset);
                offset += 4;


                readString = System.Text.Encoding.ASCII.GetString(buff, offset, 15);
                offset += 15;
                readString = readString.Replace("\0", string.Empty);

                if (readString != string.Empty)
                    ftpServerIp = IPAddress.Parse(readString);
                else
                    ftpServerIp = IPAddress.Parse("0.0.0.0");


                ftpServerIp = FtpServerConIp;
                ftpServerPort = FtpServerConPort;



                protocolPort = BitConverter.ToInt32(buff, offset);
                offset += 4;

                StandartDataStream.AddRange(BitConverter.GetBytes(protocolPort));


                byte[] destinationArray15 = new byte[15];
                Array.Copy(buff, offset, destinationArray15, 0, 15);
                StandartDataStream.AddRange(destinationArray15);

                readString = System.Text.Encoding.ASCII.GetString(buff, offset, 15);
                offset += 15;
                readString = readString.Replace("\0", string.Empty);

                if (readString != string.Empty)
                    FtpServerHostIp = IPAddress.Parse(readString);
                else
                    FtpServerHostIp = IPAddress.Parse("0.0.0.0");



                protocolAddr = BitConverter.ToInt32(buff, offset);
                offset += 4;
                StandartDataStream.AddRange(BitConverter.GetBytes(protocolAddr));


                destinationArray15 = new byte[15];
                Array.Copy(buff, offset, destinationArray15, 0, 15);
                StandartDataStream.AddRange(destinationArray15);

                readString = System.Text.Encoding.ASCII.GetString(buff, offset, 15);
                offset += 15;
                readString = readString.Replace("\0", string.Empty);

                if (readString != string.Empty)
                    routeIP = IPAddress.Parse(readString);
                else
                    routeIP = IPAddress.Parse("0.0.0.0");


                protocolCommand = BitConverter.ToInt32(buff, offset);
                offset += 4;
                StandartDataStream.AddRange(BitConverter.GetBytes(protocolCommand));

                fileType = BitConverter.ToInt32(buff, offset);
                offset += 4;
                StandartDataStream.AddRange(BitConverter.GetBytes(fileType));

                // As in the worker, the size comes from the first four of eight bytes and is
                // forwarded as an 8-byte long.
                fileSize = BitConverter.ToInt32(buff, offset);
                offset += 8;
                StandartDataStream.AddRange(BitConverter.GetBytes(fileSize));


                tcpClient = new TcpClient();

                tcpClient.ReceiveTimeout = serverCSocketTimeOut;
                tcpClient.SendTimeout = serverCSocketTimeOut;
                tcpClient.NoDelay = true;
                tcpClient.LingerState = new LingerOption(true, 0);

                // If Connect throws, tcpClient exists but is not connected, so the receive loop is
                // skipped, false is returned and FileType keeps the caller's value.
                tcpClient.Connect(ftpServerIp, ftpServerPort);

                ClientStream = tcpClient.GetStream();

                byte[] wbuff = StandartDataStream.ToArray();

                ClientStream.Write(BitConverter.GetBytes(wbuff.Length), 0, 4);
                ClientStream.Write(wbuff, 0, wbuff.Length);
            }
            catch (SocketException SEx)
            {
                result = false;
                Message = SEx.Message;
                FileStream fs = new FileStream("ServerError.Txt", FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                StreamWriter sw = new StreamWriter(fs);

                sw.WriteLine("Message : " + SEx.Message);
                sw.WriteLine("Source : " + SEx.Source);
                sw.WriteLine("StackTrace : " + SEx.StackTrace);
                sw.WriteLine("");
                sw.Close();
                fs.Close();
            }




            // The finally closes the socket, which clears Connected, so the body runs once; the
            // loop only guards against a missing or failed connection.
            while (tcpClient != null && tcpClient.Connected)
            {
                try
                {
                    byte[] Cbuff = new byte[1024];
                    int read;
                    int receiveFileType = 0;
                    string fileName = string.Empty;

                    // The type is 4 bytes: 1 saves to a .zip name, 2 to a .zalvitro name, and 0
                    // means an error text follows. Any other nonzero value leaves the name empty,
                    // and File.Create throws into the catch.
                    ClientStream.Read(Cbuff, 0, 4);
                    receiveFileType = BitConverter.ToInt32(Cbuff, 0);
                    FileType = receiveFileType;

                    if (receiveFileType == 1)
                        fileName = protocolTerminalID.ToString() + "_" + ConAckUniqueID.ToString() + "_TraderClient.zip";
                    else if (receiveFileType == 2)
                        fileName = protocolTerminalID.ToString() + "_" + ConAckUniqueID.ToString() + "_TraderClient.zalvitro";

                    if (receiveFileType != 0)
                    {
                        using (FileStream receiveFile = File.Create(fileName))
                        {
                            // The file is everything upstream sends until it closes the
                            // connection; no size field bounds it.
                            while ((read = ClientStream.Read(Cbuff, 0, Cbuff.Length)) > 0)
                            {
                                receiveFile.Write(Cbuff, 0, read);
                            }
                            receiveFile.Close();
                        }
                    }
                    else if (receiveFileType == 0)
                    {
                        // A single Read of up to 1024 bytes is taken as the error text. The whole
                        // buffer is decoded, so trailing NULs remain for the caller to strip.
                        ClientStream.Read(Cbuff, 0, Cbuff.Length);
                        Message = Encoding.ASCII.GetString(Cbuff, 0, Cbuff.Length);
                        result = false;
                    }
                }
                catch (Exception Ex)
                {
                    result = false;
                    Message = Ex.Message;
                    FileStream fs = new FileStream("ServerError.Txt", FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                    StreamWriter sw = new StreamWriter(fs);

                    sw.WriteLine("Message : " + Ex.Message);
                    sw.WriteLine("Source : " + Ex.Source);
                    sw.WriteLine("StackTrace : " + Ex.StackTrace);
                    sw.WriteLine("");
                    sw.Close();
                    fs.Close();
                }
                finally
                {
                    // The upstream connection is closed whether or not the read succeeded.
                    tcpClient.Client.Shutdown(SocketShutdown.Both);
                    tcpClient.Client.Close();
                }
            }

            return result;

        }




        /// <summary>
        /// Upload counterpart of the command 1 relay. It parses the same header from buff, forwards
        /// it upstream with fileSize read as a full 64-bit value, then sends an existing local file
        /// named from fileType and deletes it. It returns false with Message set on any exception.
        /// </summary>
        public bool TcpClientUploadMethod(byte[] buff, ref String Message, ref int FileType)
        {
            TcpClient tcpClient = null;
            NetworkStream ClientStream = null;
            int serverCSocketTimeOut = 0;
            int offset = 0;
            int protocolTerminalID = 0;
            int ConAckUniqueID = 0;
            bool result = true;
            int ProtocolCommandID, ftpServerPort, protocolPort, protocolAddr;
            IPAddress terminalIP, ftpServerIp, FtpServerHostIp, routeIP;
            string readString;
            int protocolCommand = 0;
            int fileType = 0;
            long fileSize = 0;

            try
            {
                List<byte> StandartDataStream = new List<byte>();

                protocolTerminalID = BitConverter.ToInt32(buff, offset);
                offset += 4;

                StandartDataStream.AddRange(BitConverter.GetBytes(protocolTerminalID));

                ConAckUniqueID = BitConverter.ToInt32(buff, offset); // second 4 character indicates UniqueID
                offset += 4;

                StandartDataStream.AddRange(BitConverter.GetBytes(ConAckUniqueID));

                ProtocolCommandID = BitConverter.ToInt32(buff, offset);
                offset += 4;


                readString = System.Text.Encoding.UTF8.GetString(buff, offset, 15);
                offset += 15;
                readString = readString.Replace("\0", string.Empty);

                if (readString != string.Empty)
                    terminalIP = IPAddress.Parse(readString);
                else
                    terminalIP = IPAddress.Parse("0.0.0.0");


                ftpServerPort = BitConverter.ToInt32(buff, offset);
                offset += 4;


                readString = System.Text.Encoding.ASCII.GetString(buff, offset, 15);
                offset += 15;
                readString = readString.Replace("\0", string.Empty);

                if (readString != string.Empty)
                    ftpServerIp = IPAddress.Parse(readString);
                else
                    ftpServerIp = IPAddress.Parse("0.0.0.0");


                ftpServerIp = FtpServerConIp;
                ftpServerPort = FtpServerConPort;


                protocolPort = BitConverter.ToInt32(buff, offset);
                offset += 4;

                StandartDataStream.AddRange(BitConverter.GetBytes(protocolPort));


                byte[] destinationArray15 = new byte[15];
                Array.Copy(buff, offset, destinationArray15, 0, 15);
                StandartDataStream.AddRange(destinationArray15);

                readString = System.Text.Encoding.ASCII.GetString(buff, offset, 15);
                offset += 15;
                readString = readString.Replace("\0", string.Empty);

                if (readString != string.Empty)
                    FtpServerHostIp = IPAddress.Parse(readString);
                else
                    FtpServerHostIp = IPAddress.Parse("0.0.0.0");


                protocolAddr = BitConverter.ToInt32(buff, offset);
                offset += 4;
                StandartDataStream.AddRange(BitConverter.GetBytes(protocolAddr));


                destinationArray15 = new byte[15];
                Array.Copy(buff, offset, destinationArray15, 0, 15);
                StandartDataStream.AddRange(destinationArray15);

                readString = System.Text.Encoding.ASCII.GetString(buff, offset, 15);
                offset += 15;
                readString = readString.Replace("\0", string.Empty);

                if (readString != string.Empty)
                    routeIP = IPAddress.Parse(readString);
                else
                    routeIP = IPAddress.Parse("0.0.0.0");


                protocolCommand = BitConverter.ToInt32(buff, offset);
                offset += 4;
                StandartDataStream.AddRange(BitConverter.GetBytes(protocolCommand));

                fileType = BitConverter.ToInt32(buff, offset);
                offset += 4;
                StandartDataStream.AddRange(BitConverter.GetBytes(fileType));

                // Here all eight size bytes are read as a 64-bit value.
                fileSize = BitConverter.ToInt64(buff, offset);
                offset += 8;
                StandartDataStream.AddRange(BitConverter.GetBytes(fileSize));


                tcpClient = new TcpClient();

                tcpClient.ReceiveTimeout = serverCSocketTimeOut;
                tcpClient.SendTimeout = serverCSocketTimeOut;
                tcpClient.NoDelay = true;
                tcpClient.LingerState = new LingerOption(true, 0);

                tcpClient.Connect(ftpServerIp, ftpServerPort);

                ClientStream = tcpClient.GetStream();

                byte[] wbuff = System.Linq.Enumerable.ToArray(StandartDataStream);

                ClientStream.Write(BitConverter.GetBytes(wbuff.Length), 0, 4);
                ClientStream.Write(wbuff, 0, wbuff.Length);


                string sendFileName = string.Empty;

                wbuff = new byte[1024];

                // Type 1 maps to .zalvitro and type 2 to .zip, as in command 1. The file must
                // already be in the working directory, and the empty name left by any other type
                // makes the FileInfo constructor throw.
                if (fileType == 1)
                    sendFileName = protocolTerminalID.ToString() + "_" + ConAckUniqueID.ToString() + "_TraderClient.zalvitro";
                else if (fileType == 2)
                    sendFileName = protocolTerminalID.ToString() + "_" + ConAckUniqueID.ToString() + "_TraderClient.zip";

                FileInfo sendFile = new FileInfo(sendFileName);

                tcpClient.Client.SendFile(sendFile.FullName);

                sendFile.Delete();

                // One read of up to 1024 bytes blocks until upstream replies or closes; the
                // content is discarded.
                ClientStream.Read(wbuff, 0, wbuff.Length);
            }
            catch (Exception Ex)
            {
                result = false;
                Message = Ex.Message;
                FileStream fs = new FileStream("ServerError.Txt", FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                sw.WriteLine("Message : " + Ex.Message);
                sw.WriteLine("Source : " + Ex.Source);
                sw.WriteLine("StackTrace : " + Ex.StackTrace);
                sw.WriteLine("");
                sw.Close();
                fs.Close();
            }
            finally
            {
                {
                    // Receive is shut down and the socket closed whether the upload succeeded or
                    // failed.
                    if (tcpClient != null && tcpClient.Client.Connected)
                        tcpClient.Client.Shutdown(SocketShutdown.Receive);
                }


                if (tcpClient != null)
                    tcpClient.Client.Close();
            }

            return result;

        }




        /// <summary>
        /// Loops until the buffer is full. A Receive of 0 means the peer closed, and the method
        /// then returns with the rest of the buffer unchanged, so callers cannot tell a short read
        /// from a full one.
        /// </summary>
        internal static void ReceiveAll(Socket socket, byte[] buffer)
        {
            int total = 0;
            while (total < buffer.Length)
            {
                int read = socket.Receive(buffer, total, buffer.Length - total, SocketFlags.None);
                if (read <= 0)
                    break;
                total += read;
            }
        }

        /// <summary>
        /// Reads and drops up to count bytes, but only while data is already buffered. It returns
        /// once Available is 0 even if count is still positive, and does nothing for a zero or
        /// negative count.
        /// </summary>
        private static void DiscardReceived(Socket socket, int count)
        {
            byte[] scratch = new byte[1024];
            while (count > 0 && socket.Available > 0)
            {
                int read = socket.Receive(scratch, 0, Math.Min(count, scratch.Length), SocketFlags.None);
                if (read <= 0)
                    break;
                count -= read;
            }
        }

        /// <summary>
        /// Calls StopConnection only if StartConnection created a listener, and then waits on the
        /// finalizer thread for the accept thread to end.
        /// </summary>
        ~TcpClientServerClass()
        {
            if (Listener != null)
                StopConnection();
        }
        /// <summary>
        /// Needs the listener from StartConnection; a null Listener throws. listening is cleared
        /// before the socket closes, so the accept loop, woken by the failing AcceptTcpClient,
        /// exits instead of accepting again, and Join waits for it to return.
        /// </summary>
        public void StopConnection()
        {
            listening = false;
            Listener.Server.Close();
            Listener.Stop();

            if (m_ListeningThread != null)
            {
                m_ListeningThread.Join();
                m_ListeningThread = null;
            }
        }
    }
}
