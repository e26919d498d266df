/*
 * Sends a request header to a TCP server and then either uploads a local file or downloads one,
 * reporting the outcome as a bool plus a message and file type. Both paths read four fixed 15-byte
 * address fields from a TERequestData, connect to the first address, and write a 4-byte length
 * followed by the request fields in a set order. The upload path streams a file from the Export
 * folder and reads a fixed-layout reply. The connect path keeps its client and stream in fields
 * and writes the incoming file into the Master files folder. StartUploadThread runs the upload on
 * a worker thread, joins it, and reads the outcome from shared fields. Caught exceptions are
 * appended to ClientError.Txt in the current directory.
 */
namespace BroadcastHelper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Tcp Client Class
    /// </summary>

    public class TcpClientClass : IClientClassInterface
    {
        /// <summary>
        /// Only the connect path uses this field. The upload path declares a local of the same
        /// name, so an upload never touches the field.
        /// </summary>
        private TcpClient tcpClient = null;

        /// <summary>
        /// Gets or sets Tcp Time Out value
        /// </summary>
        private int TimeOut { get; set; }
        /// <summary>
        /// The worker thread created by StartUploadThread. The caller joins it before reading the
        /// outcome fields.
        /// </summary>
        public Thread m_ListeningThread;

        /// <summary>
        /// Set to true just before the worker starts. TcpClientDataUploadMethod does nothing unless
        /// it is true when the thread runs.
        /// </summary>
        private bool listening;

        private NetworkStream tcpStream;

        /// <summary>
        /// Written by the worker and read by StartUploadThread only after Join returns. A value
        /// from an earlier call stays until the worker overwrites it.
        /// </summary>
        private bool uploaded;

        /// <summary>
        /// The upload method's message, kept so StartUploadThread can report it when the upload
        /// failed.
        /// </summary>
        private string uploadMessage;

        /// <summary>
        /// Runs the upload on the caller's thread and copies the message and file type out of
        /// locals into the ref parameters.
        /// </summary>
        public bool StartUpload(object obj, ref string Message, ref int FileType)
        {
            TERequestData request = obj as TERequestData;

            bool retval = true;
            string msg = string.Empty;
            int tEFileType = 0;

            retval = this.TcpClientUploadMethod(obj, ref msg, ref tEFileType);

            Message = msg;
            FileType = tEFileType;

            return retval;
        }

        /// <summary>
        /// Blocks until the upload finishes, because it starts the worker and then joins it at
        /// once. The thread only moves the work off the caller's thread; it does not make the call
        /// asynchronous.
        /// </summary>
        public bool StartUploadThread(object obj, ref string Message, ref int FileType)
        {
            bool retval = true;

            try
            {
                this.listening = true;
                // The parameterized start form passes obj through to TcpClientDataUploadMethod as
                // its argument.
                this.m_ListeningThread = new Thread(TcpClientDataUploadMethod);
                this.m_ListeningThread.Priority = ThreadPriority.Normal;
                this.m_ListeningThread.Name = "TcpClientDataUploadThread";
                this.m_ListeningThread.Start(obj);

                Message = "Tcp Client Started";
            }
            catch (Exception e)
            {
                retval = false;
                Message = e.Message;
                this.listening = false;

                FileStream logFile = new FileStream("ClientError.Txt", FileMode.Append, FileAccess.Write);
                StreamWriter logWriter = new StreamWriter(logFile);

                logWriter.WriteLine("Message : " + e.Message);
                logWriter.WriteLine("Source : " + e.Source);
                logWriter.WriteLine("StackTrace : " + e.StackTrace);
                logWriter.WriteLine("");

                logWriter.Close();
                logFile.Close();
            }

            // Join blocks until the worker returns. It also makes the worker's writes to uploaded
            // and uploadMessage visible to this thread before they are read below.
            this.m_ListeningThread.Join();

            // A thread that started but whose upload failed still counts as a failure. The generic
            // start message is then replaced by the upload's own message.
            if (retval && !this.uploaded)
            {
                retval = false;
                Message = this.uploadMessage;
            }

            return retval;
        }

        /// <summary>
        /// This is the thread entry point. It keeps the result and message for StartUploadThread,
        /// which reads them once the thread ends.
        /// </summary>
        public void TcpClientDataUploadMethod(object obj)
        {
            TERequestData request = obj as TERequestData;

            if(this.listening)
            {
                try
                {
                    string msg = string.Empty;
                    int tEFileType = 0;

                    // TcpClientUploadMethod catches its own exceptions, so a failed upload
                    // normally ends here with uploaded false rather than in the catch below.
                    this.uploaded = this.TcpClientUploadMethod(obj, ref msg, ref tEFileType);
                    this.uploadMessage = msg;

                }
                catch(Exception e)
                {

                    FileStream logFile = new FileStream("ClientError.Txt", FileMode.Append, FileAccess.Write);
                    StreamWriter logWriter = new StreamWriter(logFile);

                    logWriter.WriteLine("Message : " + e.Message);
                    logWriter.WriteLine("Source : " + e.Source);
                    logWriter.WriteLine("StackTrace : " + e.StackTrace);
                    logWriter.WriteLine("");

                    logWriter.Close();
                    logFile.Close();

                }
                
            }

            

        }

        /// <summary>
        /// Connects, sends the request header, streams the chosen file with SendFile, then reads a
        /// single reply and returns its text in Message. The return value is false only when an
        /// exception is caught. FileType is never assigned, so the caller's value stays as it was.
        /// </summary>
        public bool TcpClientUploadMethod(object obj, ref string Message, ref int FileType)
        {
            bool retval = true;

            int MemberId = 0;
            int TraderId = 0;
            string ipaddr;
            IPAddress TcpServerInpAddr, FtpServerInpAddr, ExtranetInpAddr1, ExtranetInpAddr2;
            int TcpServerIpPort = 0;
            int FtpServerIpPort = 0;
            int ExtranetIpPort1 = 0;
            int ExtranetIpPort2 = 0;
            int DnldUpldType = 0;
            int TEFileType = 0;
            string dataDirPath = string.Empty;

            TcpClient tcpClient = null;

            try
            {
                TERequestData request = obj as TERequestData;

                MemberId = request.MemberId;
                TraderId = request.TraderId;

                ipaddr = Encoding.UTF8.GetString(request.TcpServerIpAddr, 0, 15);
                ipaddr = ipaddr.Replace("\0", string.Empty);
                if (ipaddr != string.Empty)
                    TcpServerInpAddr = IPAddress.Parse(ipaddr);
                else
                    TcpServerInpAddr = IPAddress.Parse("0.0.0.0");
                TcpServerIpPort = Convert.ToInt32(request.TcpServerPort);

                // The FTP and extranet addresses are only parsed here, never connected to. A
                // malformed value still makes IPAddress.Parse throw and fails the whole request.
                ipaddr = Encoding.ASCII.GetString(request.FtpServerIpAddr, 0, 15);
                ipaddr = ipaddr.Replace("\0", string.Empty);
                if (ipaddr != string.Empty)
                    FtpServerInpAddr = IPAddress.Parse(ipaddr);
                else
                    FtpServerInpAddr = IPAddress.Parse("0.0.0.0");
                FtpServerIpPort = Convert.ToInt32(request.FtpServerPort);

                ipaddr = Encoding.ASCII.GetString(request.ExtranetIpAddr1, 0, 15);
                ipaddr = ipaddr.Replace("\0", string.Empty);
                if (ipaddr != string.Empty)
                    ExtranetInpAddr1 = IPAddress.Parse(ipaddr);
                else
                    ExtranetInpAddr1 = IPAddress.Parse("0.0.0.0");
                ExtranetIpPort1 = Convert.ToInt32(request.ExtranetPort1);

                ipaddr = Encoding.ASCII.GetString(request.ExtranetIpAddr2, 0, 15);
                ipaddr = ipaddr.Replace("\0", string.Empty);
                if (ipaddr != string.Empty)
                    ExtranetInpAddr2 = IPAddress.Parse(ipaddr);
                else
                    ExtranetInpAddr2 = IPAddress.Parse("0.0.0.0");
                ExtranetIpPort2 = Convert.ToInt32(request.ExtranetPort2);

                DnldUpldType = request.DnldUpldType;

                TEFileType = request.FileNameType;
               
                // TimeOut is never assigned in this class, so it stays 0, which TcpClient treats
                // as no timeout. Reads and writes can therefore block indefinitely.
                tcpClient = new TcpClient();
                tcpClient.ReceiveTimeout = this.TimeOut;
                tcpClient.SendTimeout = this.TimeOut;
                tcpClient.NoDelay = true;
                // A linger time of zero makes Close reset the connection at once, discarding any
                // data not yet sent.
                tcpClient.LingerState = new LingerOption(true, 0);
                tcpClient.Connect(TcpServerInpAddr, TcpServerIpPort);
                NetworkStream stream = tcpClient.GetStream();


                // The header lays the fields out back to back in this fixed order. Each number
                // uses BitConverter's host byte order, and each address array is copied in full at
                // its own length.
                List<byte> byteList = new List<byte>();
                byteList.AddRange(BitConverter.GetBytes(request.MemberId));
                byteList.AddRange(BitConverter.GetBytes(request.TraderId));
                byteList.AddRange(BitConverter.GetBytes(request.TcpServerPort));
                byteList.AddRange(request.TcpServerIpAddr);
                byteList.AddRange(BitConverter.GetBytes(request.FtpServerPort));
                byteList.AddRange(request.FtpServerIpAddr);
                byteList.AddRange(BitConverter.GetBytes(request.ExtranetPort1));
                byteList.AddRange(request.ExtranetIpAddr1);
                byteList.AddRange(BitConverter.GetBytes(request.ExtranetPort2));
                byteList.AddRange(request.ExtranetIpAddr2);
                byteList.AddRange(BitConverter.GetBytes(request.DnldUpldType));
                byteList.AddRange(BitConverter.GetBytes(request.FileNameType));
                byteList.AddRange(BitConverter.GetBytes(request.FileSize));
                byte[] buff = byteList.ToArray();

                // The 4-byte length prefix goes first, so the server knows how many header bytes
                // follow before the file data starts.
                stream.Write(BitConverter.GetBytes(buff.Length), 0, 4);
                stream.Write(buff, 0, buff.Length);

                string filePath = string.Empty;

                buff = new byte[1024];

                // Path.GetFullPath keeps the trailing separator, so the file name below can be
                // appended by plain concatenation.
                DirectoryInfo di = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Export/")));
               

                dataDirPath = di.ToString();

                // The upload file name depends on TEFileType: 1 means .zalvitro and 2 means .zip. For
                // any other value filePath stays empty, and FileInfo throws on an empty path, so
                // the catch block logs it.
                if (TEFileType == 1)
                    filePath = dataDirPath + "TraderClient.zalvitro";
                else if (TEFileType == 2)//zip
                    filePath = dataDirPath + "TraderClient.zip";

                FileInfo fi = new FileInfo(filePath);

                // The file's raw bytes follow the header with no separate length prefix. The
                // header's FileSize field is the only size sent.
                tcpClient.Client.SendFile(fi.FullName);

                // A single Read of up to 1024 bytes. If fewer bytes arrive, the rest of the buffer
                // stays zero and is removed below as NUL padding.
                stream.Read(buff, 0, buff.Length);

                int retBytes = 0;
                string strMsg = string.Empty;
                int offset = 0;

                // The reply layout is a 4-byte int at offset 0 followed by 200 bytes of ASCII text
                // at offset 4. For example, "Upload OK" padded with NULs becomes Message "Upload
                // OK".
                retBytes = BitConverter.ToInt32(buff, offset);
                offset += 4;
                strMsg = Encoding.ASCII.GetString(buff, offset, 200);
                offset += 200;
                strMsg = strMsg.Replace("\0", string.Empty);

                Message = strMsg;

            }
            catch (Exception e)
            {
                // Any failure, including a null request, a parse error, a refused connection or a
                // missing file, ends here with the exception text as Message.
                Message = e.Message;
                retval = false;

                FileStream logFile = new FileStream("ClientError.Txt", FileMode.Append, FileAccess.Write);
                StreamWriter logWriter = new StreamWriter(logFile);

                logWriter.WriteLine("Message : " + e.Message);
                logWriter.WriteLine("Source : " + e.Source);
                logWriter.WriteLine("StackTrace : " + e.StackTrace);
                logWriter.WriteLine("");

                logWriter.Close();
                logFile.Close();

            }
            finally
            {
                // Shutdown runs only on a connected socket. Close runs whenever a client was
                // created, even if Connect failed.
                if (tcpClient != null && tcpClient.Client.Connected)
                    tcpClient.Client.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                if (tcpClient != null)
                    tcpClient.Client.Close();
            }

            return retval;
        }

        /// <summary>
        /// Like StartUpload, this wraps TcpClientConnectMethod and copies its message and the
        /// received type code into the ref parameters.
        /// </summary>
        public bool StartConnection(object obj, ref string Message, ref int FileType)
        {
            TERequestData request = obj as TERequestData;

            bool retval = true;
            string msg = string.Empty;
            int tEFileType = 0;

            retval = this.TcpClientConnectMethod(obj, ref msg, ref tEFileType);

            Message = msg;
            FileType = tEFileType;

            return retval;
        }

        /// <summary>
        /// Sends the same header as the upload path, then reads a 4-byte type code. It either saves
        /// the following bytes as a file or reads an error text. The client and stream live in
        /// fields so the receive loop and its finally block share them.
        /// </summary>
        public bool TcpClientConnectMethod(object obj, ref string Message, ref int FileType)
        {
            bool retval = true;

            int MemberId = 0;
            int TraderId = 0;
            string ipaddr;
            IPAddress TcpServerInpAddr, FtpServerInpAddr, ExtranetInpAddr1, ExtranetInpAddr2;
            int TcpServerIpPort = 0;
            int FtpServerIpPort = 0;
            int ExtranetIpPort1 = 0;
            int ExtranetIpPort2 = 0;
            string dataDirPath = string.Empty;


            try
            {
                TERequestData request = obj as TERequestData;

                MemberId = request.MemberId;
                TraderId = request.TraderId;

                ipaddr = Encoding.UTF8.GetString(request.TcpServerIpAddr, 0, 15);
                ipaddr = ipaddr.Replace("\0", string.Empty);
                if (ipaddr != string.Empty)
                    TcpServerInpAddr = IPAddress.Parse(ipaddr);
                else
                    TcpServerInpAddr = IPAddress.Parse("0.0.0.0");
                TcpServerIpPort = Convert.ToInt32(request.TcpServerPort);

                ipaddr = Encoding.ASCII.GetString(request.FtpServerIpAddr, 0, 15);
                ipaddr = ipaddr.Replace("\0", string.Empty);
                if (ipaddr != string.Empty)
                    FtpServerInpAddr = IPAddress.Parse(ipaddr);
                else
                    FtpServerInpAddr = IPAddress.Parse("0.0.0.0");
                FtpServerIpPort = Convert.ToInt32(request.FtpServerPort);

                ipaddr = Encoding.ASCII.GetString(request.ExtranetIpAddr1, 0, 15);
                ipaddr = ipaddr.Replace("\0", string.Empty);
                if (ipaddr != string.Empty)
                    ExtranetInpAddr1 = IPAddress.Parse(ipaddr);
                else
                    ExtranetInpAddr1 = IPAddress.Parse("0.0.0.0");
                ExtranetIpPort1 = Convert.ToInt32(request.ExtranetPort1);

                ipaddr = Encoding.ASCII.GetString(request.ExtranetIpAddr2, 0, 15);
                ipaddr = ipaddr.Replace("\0", string.Empty);
                if (ipaddr != string.Empty)
                    ExtranetInpAddr2 = IPAddress.Parse(ipaddr);
                else
                    ExtranetInpAddr2 = IPAddress.Parse("0.0.0.0");
                ExtranetIpPort2 = Convert.ToInt32(request.ExtranetPort2);

               // Stored in the field rather than a local. If Connect below throws, the catch logs
               // the error and the loop condition sees an unconnected client, so no receive is
               // attempted.
               this.tcpClient = new TcpClient();
               this.tcpClient.ReceiveTimeout = this.TimeOut;
               this.tcpClient.SendTimeout = this.TimeOut;
               this.tcpClient.NoDelay = true;
               this.tcpClient.LingerState = new LingerOption(true, 0);
               this.tcpClient.Connect(TcpServerInpAddr, TcpServerIpPort);
               this.tcpStream = this.tcpClient.GetStream();

                List<byte> byteList = new List<byte>();
                byteList.AddRange(BitConverter.GetBytes(request.MemberId));
                byteList.AddRange(BitConverter.GetBytes(request.TraderId));
                byteList.AddRange(BitConverter.GetBytes(request.TcpServerPort));
                byteList.AddRange(request.TcpServerIpAddr);
                byteList.AddRange(BitConverter.GetBytes(request.FtpServerPort));
                byteList.AddRange(request.FtpServerIpAddr);
                byteList.AddRange(BitConverter.GetBytes(request.ExtranetPort1));
                byteList.AddRange(request.ExtranetIpAddr1);
                byteList.AddRange(BitConverter.GetBytes(request.ExtranetPort2));
                byteList.AddRange(request.ExtranetIpAddr2);
                byteList.AddRange(BitConverter.GetBytes(request.DnldUpldType));
                byteList.AddRange(BitConverter.GetBytes(request.FileNameType));
                byteList.AddRange(BitConverter.GetBytes(request.FileSize));
                byte[] buff = byteList.ToArray();

                this.tcpStream.Write(BitConverter.GetBytes(buff.Length), 0, 4);
                this.tcpStream.Write(buff, 0, buff.Length);
            }
            catch (Exception e)
            {
                Message = e.Message;
                retval = false;

                FileStream logFile = new FileStream("ClientError.Txt", FileMode.Append, FileAccess.Write);
                StreamWriter logWriter = new StreamWriter(logFile);

                logWriter.WriteLine("Message : " + e.Message);
                logWriter.WriteLine("Source : " + e.Source);
                logWriter.WriteLine("StackTrace : " + e.StackTrace);
                logWriter.WriteLine("");

                logWriter.Close();
                logFile.Close();
            }

            // The finally block closes the socket on every pass, so Connected is false afterwards
            // and the body runs at most once per call.
            while (this.tcpClient != null && this.tcpClient.Connected)
            {
                try
                {
                    int recv;
                    byte[] rbuffer = new byte[1024];

                    int size1 = 0;
                    string filePath = string.Empty;

                    // The first read takes only the 4-byte code, so the file bytes that follow it
                    // are left for the loop below.
                    this.tcpStream.Read(rbuffer, 0, 4);
                    // The first int sets the type of what follows: 1 means zip, 2 means zalvitro, and 0
                    // means an error message. This mapping is the reverse of the upload mapping.
                    // Any other nonzero value leaves filePath empty, so File.Create throws.
                    size1 = BitConverter.ToInt32(rbuffer, 0);
                    
                    // The type code reaches the caller even when it is 0, the error case.
                    FileType = size1;

                   // Downloads go to the Master files folder under the current directory, while
                   // uploads come from Export.
                   DirectoryInfo di = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Master files/")));
                   
                    dataDirPath = di.ToString();

                    if (size1 == 1)//zip
                        filePath = dataDirPath + "TraderClient.zip";
                    else if (size1 == 2)
                        filePath = dataDirPath + "TraderClient.zalvitro";
                    if (size1 != 0)
                    {
                        using (FileStream fs = File.Create(filePath))
                        {
                            // Reads until Read returns 0, which happens once the server closes its
                            // sending side. With no timeout set, a server that keeps the
                            // connection open blocks this loop.
                            while ((recv = this.tcpStream.Read(rbuffer, 0, rbuffer.Length)) > 0)
                            {
                                fs.Write(rbuffer, 0, recv);
                            }

                            fs.Close();
                        }

                        // The success message uses the full local path of the saved file.
                        Message = filePath + " File Downloaded Successfully";
                    }
                    else if (size1 == 0)
                    {
                        // The error text is taken from one Read of up to 1024 bytes, decoded in
                        // full and stripped of NUL padding.
                        this.tcpStream.Read(rbuffer, 0, rbuffer.Length);
                        string fileMsg = Encoding.ASCII.GetString(rbuffer, 0, rbuffer.Length);
                        fileMsg = fileMsg.Replace("\0", string.Empty);
                        retval = false;
                        Message = fileMsg;
                    }
                }
                catch (Exception e)
                {
                    // A failure partway through a download can leave a partly written file at
                    // filePath.
                    Message = e.Message;
                    retval = false;

                    FileStream logFile = new FileStream("ClientError.Txt", FileMode.Append, FileAccess.Write);
                    StreamWriter logWriter = new StreamWriter(logFile);

                    logWriter.WriteLine("Message : " + e.Message);
                    logWriter.WriteLine("Source : " + e.Source);
                    logWriter.WriteLine("StackTrace : " + e.StackTrace);
                    logWriter.WriteLine("");

                    logWriter.Close();
                    logFile.Close();

                }
                
                finally
                {

                    // This runs even after an exception. Shutdown is called only while the socket
                    // is still connected, because a connection the peer has reset makes it throw
                    // out of finally.
                    if (this.tcpClient.Client.Connected)
                        this.tcpClient.Client.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                    this.tcpClient.Client.Close();
                }
            }

            return retval;
        }

        /// <summary>
        /// Copies the struct's fields into a TERequestData. A DnldUpldType of 1 runs the upload, 2
        /// runs the download, and any other value runs neither and returns true.
        /// </summary>
        public bool StartTrdFileOperation(TERequestStructData obj, string Message, int FileType)
        {
            TERequestData request = new TERequestData();

            request.MemberId = obj.MemberId;
            request.TraderId = obj.TraderId;
            request.TcpServerPort = obj.TcpServerPort;
            request.TcpServerIpAddr = obj.TcpServerIpAddr;
            request.FtpServerPort = obj.FtpServerPort;
            request.FtpServerIpAddr = obj.FtpServerIpAddr;
            request.ExtranetPort1 = obj.ExtranetPort1;
            request.ExtranetIpAddr1 = obj.ExtranetIpAddr1;
            request.ExtranetPort2 = obj.ExtranetPort2;
            request.ExtranetIpAddr2 = obj.ExtranetIpAddr2;
            request.DnldUpldType = obj.DnldUpldType;
            request.FileNameType = obj.FileNameType;
            request.FileSize = obj.FileSize;

            bool retval = true;
            string msg = string.Empty;
            int tEFileType = 0;

            if (obj.DnldUpldType == 1)
            {
                retval = this.TcpClientUploadMethod(request, ref msg, ref tEFileType);
            }
            else if (obj.DnldUpldType == 2)
            {
                retval = this.TcpClientConnectMethod(request, ref msg, ref tEFileType);
            }

            // Every call appends its outcome to ClientError.Txt, whether it succeeded or failed.
            FileStream logFile = new FileStream("ClientError.Txt", FileMode.Append, FileAccess.Write);
            StreamWriter logWriter = new StreamWriter(logFile);

            logWriter.WriteLine("retval = " + retval.ToString());
            logWriter.WriteLine("Msg = " + msg.ToString() );
            logWriter.WriteLine("TEFileType = " + tEFileType.ToString() );

            logWriter.Close();
            logFile.Close();

            // FileType is a by-value parameter here, so this assignment is not visible to the
            // caller.
            FileType = tEFileType;

            return retval;
        }
    }
}
