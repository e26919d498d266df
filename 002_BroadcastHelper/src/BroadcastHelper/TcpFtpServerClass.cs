/*
 * Runs a TCP listener that gives each accepted client its own thread. That thread reads a fixed
 * binary header, then either stores a client package and forwards it to an extranet server over
 * SFTP, or fetches a package from that server and streams it back. StartConnection opens the
 * listener on all interfaces at the port given to SetConnectionParameter and starts the accept
 * loop; StopConnection clears the listening flag, closes the socket and joins that thread.
 * FtpServerConnectMethod pings the first extranet address from the header and falls back to the
 * second, then moves files with SftpDataUploadDownload. FtpDataUploadDownload offers the same
 * actions over plain FTP, and all of these methods share the credential fields and append failures
 * to FtpError.Txt. Temporary files are named from the member and trader ids and live in the
 * current directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Renci.SshNet;

namespace BroadcastHelper
{
    public class TcpFtpServerClass
    {      
        // Extranet server logins and SFTP port, set by the server program from its settings.
        public string FtpUserId;
        /// <summary>
        /// Login used only by the FTP download action (Action 4 of FtpDataUploadDownload); every
        /// other FTP and SFTP call logs in with FtpUserId, and all of them use FtpPassword.
        /// </summary>
        public string FtpDownloadUserId;
        public string FtpPassword;
        /// <summary>
        /// Port handed to each SftpClientClass created in SftpDataUploadDownload; it can be
        /// overwritten before requests arrive.
        /// </summary>
        public int SftpPort = 2222;

        /// <summary>
        /// Bind port and address for the listener; ServerPort stays 0 and ServerIp null until
        /// SetConnectionParameter runs.
        /// </summary>
        int ServerPort;
        IPAddress ServerIp
        {
            get;
            set;
        }

        public void SetConnectionParameter(string serverPort)
        {           
            ServerIp = IPAddress.Parse("0.0.0.0");
            ServerPort = Convert.ToInt32(serverPort);        
        }

        /// <summary>
        /// Accept-loop thread started by StartConnection and joined by StopConnection; the
        /// listening flag is the loop's only stop signal.
        /// </summary>
        public Thread m_ListeningThread;
        public bool listening;
        /// <summary>
        /// Created by StartConnection and read by the accept thread; StopConnection needs it to be
        /// set.
        /// </summary>
        public TcpListener Listener;

        /// <summary>
        /// Returns true and sets Message to a started text once the listener is open and the accept
        /// thread is running. On any exception it returns false, puts the exception text in
        /// Message, clears listening and appends message, source and stack trace to FtpError.Txt.
        /// If SetConnectionParameter was never called, ServerIp is null, and the TcpListener
        /// constructor rejects it into this path.
        /// </summary>
        public bool StartConnection(ref string Message)
        {
            bool ret = true;
            try
            {
                Listener = new TcpListener(ServerIp, ServerPort);
                Listener.Start();

                // Set before the thread starts, because the loop in TcpServerConnectMethod tests
                // this flag first and would return at once if it were still false.
                listening = true;

                m_ListeningThread = new Thread(TcpServerConnectMethod);
                m_ListeningThread.Priority = ThreadPriority.Normal;
                m_ListeningThread.Name = "TcpServerConnectThread";
                m_ListeningThread.Start();

                Message = "Ftp Server Started";
            }
            catch (Exception ex)
            {
                ret = false;
                Message = ex.Message;
                listening = false;
                // The log is opened relative to the current directory in append mode, so entries
                // from every failure accumulate in one file.
                FileStream fs = new FileStream("FtpError.Txt", FileMode.Append, FileAccess.Write);
                StreamWriter m_streamWriter = new StreamWriter(fs);
                m_streamWriter.WriteLine("Message : " + ex.Message);
                m_streamWriter.WriteLine("Source : " + ex.Source);
                m_streamWriter.WriteLine("StackTrace : " + ex.StackTrace);
                m_streamWriter.WriteLine("");
                m_streamWriter.Close();
                fs.Close();
            }
            return ret;
        }

        /// <summary>
        /// Finalizer stops a listener that was created, which also joins the accept thread if it is
        /// still referenced.
        /// </summary>
        ~TcpFtpServerClass()
        {
            if (Listener != null) StopConnection();
        }

        /// <summary>
        /// Clears listening first, so the accept loop exits once woken instead of accepting again.
        /// Closing the socket and stopping the listener make the blocked AcceptTcpClient throw; the
        /// loop logs that exception to FtpError.Txt, rechecks the flag and returns, which lets Join
        /// complete. Needs Listener to have been created by StartConnection.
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


        /// <summary>
        /// Accept loop run on m_ListeningThread: each accepted client is either handed to a new
        /// FtpServerConnectThread or closed at once. Exceptions are logged and the loop goes on
        /// while listening is true, so one failing connection does not stop the server.
        /// </summary>
        public void TcpServerConnectMethod()
        {
            while (listening)
            {
                try
                {
                    // Blocks until a client connects; closing the listener in StopConnection makes
                    // this throw, which is how the loop gets to see listening false.
                    TcpClient serveObj = Listener.AcceptTcpClient();

                    IPAddress clientip = IPAddress.Parse(((IPEndPoint)serveObj.Client.RemoteEndPoint).Address.ToString());
                    IPAddress serverip = IPAddress.Parse(((IPEndPoint)serveObj.Client.LocalEndPoint).Address.ToString());

                    string temp = clientip.ToString();
                    string octect1 = temp.Substring(0, temp.IndexOf("."));
                    temp = temp.Remove(0, octect1.Length + 1);
                    string octect2 = temp.Substring(0, temp.IndexOf("."));
                    string IpClass = octect1 + "." + octect2;

                    // A zero-microsecond write poll checks, without blocking, that the socket can
                    // be sent on. Only then does the client get its own thread, which receives the
                    // TcpClient as its start argument and owns closing it; handler threads run
                    // concurrently and share only this object's fields.
                    if (serveObj.Client.Poll(0, SelectMode.SelectWrite))
                    {
                        Thread clientThread = new Thread(FtpServerConnectMethod);
                        clientThread.Priority = ThreadPriority.Normal;
                        clientThread.Name = "FtpServerConnectThread";
                        clientThread.Start(serveObj);
                    }
                    else
                    {
                        // A socket that is not writable is shut down in both directions and closed
                        // here, since no handler thread will own it.
                        serveObj.Client.Shutdown(SocketShutdown.Both);
                        serveObj.Client.Close();
                    }
                }
                catch (Exception ex)
                {
                    FileStream fs = new FileStream("FtpError.Txt", FileMode.Append, FileAccess.Write);
                    StreamWriter m_streamWriter = new StreamWriter(fs);
                    m_streamWriter.WriteLine("Message : " + ex.Message);
                    m_streamWriter.WriteLine("Source : " + ex.Source);
                    m_streamWriter.WriteLine("StackTrace : " + ex.StackTrace);
                    m_streamWriter.WriteLine("");
                    m_streamWriter.Close();
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Sends one ICMP echo with a 1500 ms timeout and a four-byte payload. Returns true only
        /// for an IPStatus.Success reply, and false on timeout, any other status or any exception
        /// from Ping. The parameter hides the ServerIp property, so the listener address plays no
        /// part.
        /// </summary>
        public bool PingExtranetServer(IPAddress ServerIp)
        {
            bool result = false;

            using (Ping ping = new Ping())
            {
                try
                {
                    result = (ping.Send(ServerIp, 1500, new byte[] { 0, 1, 2, 3 })).Status == IPStatus.Success;
                }
                catch (Exception)
                {
                    result = false;
                }

                return result;
            }
        }

        /// <summary>
        /// Per-connection handler; ints are decoded by BitConverter in host byte order. The client
        /// sends a 4-byte total length, a 62-byte header, then totalLen minus 62 extra bytes that
        /// are read and discarded, and for tokenType 1 the file body. tokenType 1 stores the body
        /// and uploads it to the extranet server; tokenType 2 downloads a package and streams it
        /// back. Each reply starts with a 4-byte int followed by raw bytes with no length prefix,
        /// so the client reads until the server closes.
        /// </summary>
        public void FtpServerConnectMethod(object obj)
        {
            byte[] buffer;
            int memberid = 0, traderid = 0, TcpPort = 0, FtpPort = 0, tokenType = 0, nwType = 0;
            long ExeFileSize = 0;
            IPAddress ExNetNwIp1 = IPAddress.Parse("0.0.0.0"), ExNetNwIp2 = IPAddress.Parse("0.0.0.0");
            string ip = string.Empty;
            TcpClient serveObj = obj as TcpClient;
            if (serveObj.Client.Poll(0, SelectMode.SelectWrite))
            {
                
                int pos = 0, length = 0;
                length = 0;
                ExeFileSize = 0;
                int totalLen = 0;
                var SendLenVal = 4;
                buffer = new byte[SendLenVal];

                // The 4-byte prefix is read through TcpClientServerClass.ReceiveAll and decoded as
                // the count of bytes that follow it; pos stays 0 because the prefix is the whole
                // buffer.
                TcpClientServerClass.ReceiveAll(serveObj.Client, buffer);
                totalLen = BitConverter.ToInt32(buffer, pos);

                // Header offsets: memberid 0, traderid 4, TcpPort 8, first extranet IP 12 (15
                // ASCII bytes), FtpPort 27, second extranet IP 31 (15 bytes), tokenType 46, nwType
                // 50, file size 54 (8-byte slot); they add up to 62. Fifteen bytes fit the longest
                // dotted IPv4 text, 255.255.255.255.
                int headerLen = 4 + 4 + 4 + 15 + 4 + 15 + 4 + 4 + 8;
                // A prefix smaller than the header, including 0 or a negative value, ends the
                // connection with no reply.
                if (totalLen < headerLen)
                {
                    serveObj.Client.Shutdown(SocketShutdown.Both);
                    serveObj.Client.Close();
                    return;
                }

                buffer = new byte[headerLen];
                TcpClientServerClass.ReceiveAll(serveObj.Client, buffer);
                // Bytes counted in the prefix beyond the header are drained in chunks of up to
                // 1024 and dropped, so for tokenType 1 the file body starts at the next read. For
                // example, totalLen 70 leaves 8 bytes to skip and totalLen 62 skips nothing. A
                // peer that closes early, so that Receive returns 0, ends the drain.
                long remaining = totalLen - headerLen;
                byte[] extra = new byte[1024];
                while (remaining > 0)
                {
                    int n = serveObj.Client.Receive(extra, 0, (int)Math.Min(extra.Length, remaining), SocketFlags.None);
                    if (n == 0) break;
                    remaining -= n;
                }
                // Fields are decoded in header order, with length as the running offset.
                memberid = BitConverter.ToInt32(buffer, length);
                length += 4;
                traderid = BitConverter.ToInt32(buffer, length);
                length += 4;
                TcpPort = BitConverter.ToInt32(buffer, length);
                length += 4;
                ip = Encoding.ASCII.GetString(buffer, length, 15);
                length += 15;
                ip = ip.Replace("\0", string.Empty);
                if (ip == string.Empty || !IPAddress.TryParse(ip, out ExNetNwIp1)) ExNetNwIp1 = IPAddress.Parse("0.0.0.0");
                FtpPort = BitConverter.ToInt32(buffer, length);
                length += 4;
                ip = Encoding.ASCII.GetString(buffer, length, 15);
                length += 15;
                ip = ip.Replace("\0", string.Empty);
                if (ip == string.Empty || !IPAddress.TryParse(ip, out ExNetNwIp2)) ExNetNwIp2 = IPAddress.Parse("0.0.0.0");
                tokenType = BitConverter.ToInt32(buffer, length);
                length += 4;
                nwType = BitConverter.ToInt32(buffer, length);
                length += 4;
                // The size is decoded as an int from the first four bytes of its eight-byte slot.
                ExeFileSize = BitConverter.ToInt32(buffer, length);
                length += 8;

                // tokenType 1: the client sends the package right after the header. nwType picks
                // the saved extension (1 .zalvitro, 2 .zip), and any other nwType closes the
                // connection without a reply. With memberid 12, traderid 5 and nwType 2 the file
                // is 12_5_TraderClient.zip in the current directory.
                if (tokenType == 1)
                {
                    NetworkStream socNWStreamt = null;
                    socNWStreamt = serveObj.GetStream();
                    byte[] buff = new byte[1024];
                    string exename = string.Empty;
                    if (nwType == 1) exename = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zalvitro";
                    else if (nwType == 2) exename = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zip";
                    if (exename == string.Empty)
                    {
                        serveObj.Client.Shutdown(SocketShutdown.Both);
                        serveObj.Client.Close();
                        return;
                    }
                    int readlen = 0;
                    long totread = 0;
                    // File.Create truncates an existing file of the same name. Reads are capped at
                    // the bytes still expected, so nothing past ExeFileSize is consumed; if the
                    // peer closes early (0 bytes read), the loop stops and leaves a shorter file.
                    using (FileStream fileStream = File.Create(exename))
                    {
                        while (totread < ExeFileSize)
                        {
                            readlen = serveObj.Client.Receive(buff, 0, (int)Math.Min(buff.Length, ExeFileSize - totread), SocketFlags.None);
                            if (readlen == 0) break;
                            totread = totread + readlen;
                            fileStream.Write(buff, 0, readlen);
                        }
                        fileStream.Close();
                    }
                }

                // LocalPath for the transfers below is the current directory, captured here; the
                // relative file names used elsewhere resolve against that same directory.
                var FileExist = new DirectoryInfo(Directory.GetCurrentDirectory());
                string ExtranetnwIp = string.Empty, ExtranetPortStr = string.Empty, MemberIdStr = string.Empty;
                bool ExNetIsUp = true;
                ExtranetPortStr = TcpPort.ToString();
                MemberIdStr = memberid.ToString();
                // The first extranet address is tried, and the second only if the first does not
                // answer; ExtranetnwIp holds whichever one replied.
                ExNetIsUp = PingExtranetServer(ExNetNwIp1);
                if (ExNetIsUp) ExtranetnwIp = ExNetNwIp1.ToString();
                else
                {
                    ExNetIsUp = PingExtranetServer(ExNetNwIp2);
                    if (ExNetIsUp) ExtranetnwIp = ExNetNwIp2.ToString();
                }

                // Neither address answered: reply with a 0 status int and a fixed ASCII text, then
                // shut down and close.
                if (!ExNetIsUp)
                {
                    string Message = "Extranet Server Not Started";
                    int result = 0;

                    var lstbyte = new List<byte>();
                    lstbyte.AddRange(BitConverter.GetBytes(result));
                    lstbyte.AddRange(Encoding.ASCII.GetBytes(Message));
                    var bytes1 = lstbyte.ToArray();

                    serveObj.Client.Send(bytes1);
                    serveObj.Client.Shutdown(SocketShutdown.Both);
                    serveObj.Client.Close();
                }
                else
                {
                    short Action = 0;
                    string LocalPath = string.Empty, LocalName = string.Empty, RemotePath = string.Empty, RemoteName = string.Empty, Message = string.Empty;
                    // RemoteType is set true, so the transfers below go over SFTP.
                    bool RemoteType = true;
                    if (tokenType == 1)
                    {
                        int filetype = 0;
                        string msg = string.Empty, filename = string.Empty;
                        if (RemoteType)
                        {
                            // Action 3 uploads the stored .zalvitro file and a zip built from it
                            // to the member's directory on the extranet server; see
                            // SftpDataUploadDownload.
                            Action = 3;
                            LocalPath = FileExist.ToString();
                            Message = string.Empty;
                            SftpDataUploadDownload(ExtranetnwIp, memberid, traderid, Action, LocalPath, ref Message, ref filetype);
                            // Names the zip that the upload step builds locally, so it can be
                            // deleted once the reply is sent.
                            filename = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zip";
                            if (Message != string.Empty) msg = Message;
                        }
                        else
                        {
                            Action = 2;
                            RemotePath = RemotePath = "ftp://" + ExtranetnwIp + ":" + ExtranetPortStr + "/";
                            RemoteName = memberid.ToString();
                            Message = string.Empty;
                            FtpDataUploadDownload(Action, LocalPath, LocalName, RemotePath, RemoteName, ref Message);
                            if (Message != string.Empty) msg = Message + "\n";

                            Action = 3;
                            LocalPath = FileExist.ToString();
                            LocalName = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zalvitro";
                            RemotePath = "ftp://" + ExtranetnwIp + ":" + ExtranetPortStr + "/" + MemberIdStr;
                            RemoteName = "TraderClient.zalvitro";
                            Message = string.Empty;
                            FtpDataUploadDownload(Action, LocalPath, LocalName, RemotePath, RemoteName, ref Message);
                            if (Message != string.Empty) msg = msg + Message + "\n";

                            LocalName = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zalvitro";
                            filename = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zip";
                            if (File.Exists(filename)) File.Delete(filename);
                            using (var archive = System.IO.Compression.ZipFile.Open(filename, System.IO.Compression.ZipArchiveMode.Create))
                            {
                                archive.CreateEntryFromFile(LocalPath + "//" + LocalName, "TraderClient.zalvitro");
                            }
                            if (File.Exists(LocalName)) File.Delete(LocalName);

                            Action = 3;
                            LocalPath = FileExist.ToString();
                            LocalName = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zip";
                            RemotePath = "ftp://" + ExtranetnwIp + ":" + ExtranetPortStr + "/" + MemberIdStr;
                            RemoteName = "TraderClient.zip";
                            Message = string.Empty;
                            FtpDataUploadDownload(Action, LocalPath, LocalName, RemotePath, RemoteName, ref Message);
                            if (Message != string.Empty) msg = msg + Message;
                        }

                        // The status int is 0 on success and failure alike. The client learns the
                        // outcome only from msg, which is empty when the SFTP connect did not
                        // succeed.
                        int result = 0;

                        var lstbyte = new List<byte>();
                        lstbyte.AddRange(BitConverter.GetBytes(result));
                        lstbyte.AddRange(Encoding.ASCII.GetBytes(msg));
                        var bytes1 = lstbyte.ToArray();

                        serveObj.Client.Send(bytes1);

                        // Removes the zip built by SftpDataUploadDownload; the received .zalvitro
                        // was already deleted there after zipping.
                        if (File.Exists(filename)) File.Delete(filename);
                        serveObj.Client.Shutdown(SocketShutdown.Both);
                        serveObj.Client.Close();
                    }
                    else if (tokenType == 2)
                    {
                        // tokenType 2: download the member's package from the extranet server into
                        // the current directory and stream it to the client; filetype reports
                        // which file was found (1 zip, 2 .zalvitro, 0 none).
                        int filetype = 0;
                        if (RemoteType)
                        {
                            Action = 4;
                            LocalPath = FileExist.ToString();
                            Message = string.Empty;
                            SftpDataUploadDownload(ExtranetnwIp, memberid, traderid, Action, LocalPath, ref Message, ref filetype);
                            // LocalName follows filetype, so the downloaded file is the one that
                            // gets sent and then deleted; for 0 the .zalvitro name is set, but no
                            // file is sent.
                            if (filetype == 1)
                            {
                                LocalName = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zip";
                            }
                            else if (filetype == 2)
                            {
                                LocalName = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zalvitro";
                            }
                            else
                            {
                                LocalName = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zalvitro";
                            }
                        }
                        else
                        {
                            Action = 1;
                            RemotePath = RemotePath = "ftp://" + ExtranetnwIp + ":" + ExtranetPortStr + "/";
                            RemoteName = MemberIdStr;
                            Message = string.Empty;
                            bool ret = FtpDataUploadDownload(Action, LocalPath, LocalName, RemotePath, RemoteName, ref Message);

                            if (ret)
                            {
                                Action = 4;
                                LocalPath = FileExist.ToString();
                                LocalName = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zip";
                                RemotePath = "ftp://" + ExtranetnwIp + ":" + ExtranetPortStr + "/" + MemberIdStr;
                                RemoteName = "TraderClient.zip";
                                Message = string.Empty;
                                ret = FtpDataUploadDownload(Action, LocalPath, LocalName, RemotePath, RemoteName, ref Message);

                                if (!ret)
                                {
                                    Action = 4;
                                    LocalPath = FileExist.ToString();
                                    LocalName = memberid.ToString() + "_" + traderid.ToString() + "_TraderClient.zalvitro";
                                    RemotePath = "ftp://" + ExtranetnwIp + ":" + ExtranetPortStr + "/" + MemberIdStr;
                                    RemoteName = "TraderClient.zalvitro";
                                    Message = string.Empty;
                                    ret = FtpDataUploadDownload(Action, LocalPath, LocalName, RemotePath, RemoteName, ref Message);

                                    if (!ret) filetype = 0;
                                    else filetype = 2;
                                }
                                else filetype = 1;
                            }
                        }

                        // Success reply: the 4-byte filetype, then the whole file through
                        // Socket.SendFile, then close; the client knows the file has ended when
                        // the connection closes. The local copy is deleted only after the socket
                        // is closed.
                        if (filetype == 1 || filetype == 2)
                        {                           
                            var fb = new FileInfo(LocalPath + "/" + LocalName);

                            byte[] startFiledata = Encoding.ASCII.GetBytes("Start File");
                            byte[] endFiledata = Encoding.ASCII.GetBytes("End File");
                            
                            var lstbyte = new List<byte>();
                            lstbyte.AddRange(BitConverter.GetBytes(filetype));
                            var bytes2 = lstbyte.ToArray();
                                                        
                            var bytes1 = lstbyte.ToArray();
                           
                            serveObj.Client.Send(bytes1);
                            serveObj.Client.SendFile(fb.FullName);

                            serveObj.Client.Shutdown(SocketShutdown.Both);
                            serveObj.Client.Close();
                            fb.Delete();
                        }
                        else if (filetype == 0)
                        {
                            var fb = new FileInfo(LocalPath + "/" + LocalName);

                            var lstbyte = new List<byte>();
                            lstbyte.AddRange(BitConverter.GetBytes(filetype));
                            var bytes1 = lstbyte.ToArray();
                           
                            // Failure reply: a 0 int followed by the ASCII of Message, which holds
                            // the last SFTP error text. When the connect failed, Message is empty,
                            // so only the four status bytes go out.
                            serveObj.Client.Send(bytes1);

                            bytes1 = Encoding.ASCII.GetBytes(Message);
                            serveObj.Client.Send(bytes1);

                            serveObj.Client.Shutdown(SocketShutdown.Both);
                            serveObj.Client.Close();
                        }
                    }
                }
            }
            else
            {
                // A handler whose socket is no longer writable when it starts closes it without
                // reading.
                serveObj.Client.Shutdown(SocketShutdown.Both);
                serveObj.Client.Close();
            }
        }

        /// <summary>
        /// Plain-FTP counterpart of the SFTP transfers, using active mode and binary transfers
        /// against RemotePath/RemoteName. Action 1 lists it, Action 2 creates it as a directory
        /// when listing fails with 550, Action 3 uploads LocalPath/LocalName to it, and Action 4
        /// downloads it to LocalPath/LocalName. Returns false on failure and true otherwise,
        /// including for any other Action, which does nothing and leaves Message untouched.
        /// </summary>
        public bool FtpDataUploadDownload(short Action, string LocalPath, string LocalName, string RemotePath, string RemoteName, ref string Message)
        {
            bool ret = true;
            switch (Action)
            {
                case 1:
                    {                     
                        FtpWebRequest reqFTP = null;
                        FtpWebResponse response = null;
                        try
                        {
                            reqFTP = FtpWebRequest.Create(RemotePath + "/" + RemoteName) as FtpWebRequest;
                            reqFTP.Credentials = new NetworkCredential(FtpUserId, FtpPassword);
                            reqFTP.UseBinary = true;
                            reqFTP.UsePassive = false;
                            reqFTP.KeepAlive = true;
                            reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                            response = (FtpWebResponse)reqFTP.GetResponse();
                        }
                        catch (WebException ex)
                        {
                            FtpWebResponse resp = (FtpWebResponse)ex.Response;
                            // Only a 550 reply (file unavailable) turns the result false; other
                            // protocol errors still return true, with Message and the log
                            // recording them.
                            if (resp.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable) ret = false;
                            Message = ex.Message;
                            FileStream fs = new FileStream("FtpError.Txt", FileMode.Append, FileAccess.Write);
                            StreamWriter m_streamWriter = new StreamWriter(fs);
                            m_streamWriter.WriteLine("Message : " + ex.Message);
                            m_streamWriter.WriteLine("Source : " + ex.Source);
                            m_streamWriter.WriteLine("StackTrace : " + ex.StackTrace);
                            m_streamWriter.WriteLine("");
                            m_streamWriter.Close();
                            fs.Close();
                        }
                        finally
                        {
                            if (response != null)
                                response.Close();
                            reqFTP = null;
                        }
                    }
                    break;
                case 2:
                    {                                               
                        FtpWebRequest reqFTP = null;
                        FtpWebResponse response = null;
                        try
                        {
                            reqFTP = FtpWebRequest.Create(RemotePath + "/" + RemoteName) as FtpWebRequest;
                            reqFTP.Credentials = new NetworkCredential(FtpUserId, FtpPassword);
                            reqFTP.UseBinary = true;
                            reqFTP.UsePassive = false;
                            reqFTP.KeepAlive = true;
                            reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                            response = (FtpWebResponse)reqFTP.GetResponse();
                        }
                        catch (WebException ex)
                        {
                            FtpWebResponse resp = (FtpWebResponse)ex.Response;
                            // A 550 on listing is taken to mean the directory is missing, which
                            // triggers the MakeDirectory request below; other listing errors leave
                            // ret true and skip creation.
                            if (resp.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable) ret = false;
                        }
                        finally
                        {
                            if (response != null)
                                response.Close();
                            reqFTP = null;
                        }

                        if (!ret)
                        {
                            try
                            {
                                reqFTP = FtpWebRequest.Create(RemotePath + "/" + RemoteName) as FtpWebRequest;
                                reqFTP.Credentials = new NetworkCredential(FtpUserId, FtpPassword);
                                reqFTP.UseBinary = true;
                                reqFTP.UsePassive = false;
                                reqFTP.KeepAlive = true;
                                reqFTP.Method = WebRequestMethods.Ftp.MakeDirectory;
                                response = (FtpWebResponse)reqFTP.GetResponse();
                            }
                            catch (WebException ex)
                            {
                                // After MakeDirectory, a 550 reply counts as failure and any other
                                // protocol error as success, so the result is false only for 550
                                // or for a non-web exception, which is also logged.
                                FtpWebResponse resp = (FtpWebResponse)ex.Response;
                                if (resp.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable) ret = false;
                                else ret = true;
                            }
                            catch (Exception ex)
                            {
                                ret = false;
                                Message = ex.Message;
                                FileStream fs = new FileStream("FtpError.Txt", FileMode.Append, FileAccess.Write);
                                StreamWriter m_streamWriter = new StreamWriter(fs);
                                m_streamWriter.WriteLine("Message : " + ex.Message);
                                m_streamWriter.WriteLine("Source : " + ex.Source);
                                m_streamWriter.WriteLine("StackTrace : " + ex.StackTrace);
                                m_streamWriter.WriteLine("");
                                m_streamWriter.Close();
                                fs.Close();
                            }
                            finally
                            {
                                if (response != null)
                                    response.Close();
                                reqFTP = null;
                            }
                        }
                    }
                    break;
                case 3:
                    {
                        // Message is preset to the success text and replaced by the exception text
                        // if any step below fails.
                        Message = RemoteName + " File Uploaded Successfully";
                        FtpWebRequest reqFTP = null;
                        FtpWebResponse response = null;
                        reqFTP = FtpWebRequest.Create(RemotePath + "/" + RemoteName) as FtpWebRequest;
                        reqFTP.Credentials = new NetworkCredential(FtpUserId, FtpPassword);
                        reqFTP.UseBinary = true;
                        reqFTP.UsePassive = false;
                        reqFTP.KeepAlive = true;
                        try
                        {
                            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
                            FileInfo fileInf = new FileInfo(LocalPath + "/" + LocalName);
                            FileStream fs = fileInf.OpenRead();
                            int buffLength = 2048;
                            byte[] buff = new byte[buffLength];
                            // The file is copied in 2048-byte blocks until Read returns 0 at end
                            // of file; GetResponse, called after the request stream is closed,
                            // collects the server's final reply to the upload.
                            Stream strm = reqFTP.GetRequestStream();
                            int contentLen;
                            contentLen = fs.Read(buff, 0, buffLength);
                            while (contentLen != 0)
                            {
                                strm.Write(buff, 0, contentLen);
                                contentLen = fs.Read(buff, 0, buffLength);
                            }

                            strm.Close();
                            fs.Close();
                            response = (FtpWebResponse)reqFTP.GetResponse();
                        }
                        catch (Exception ex)
                        {
                            ret = false;
                            Message = ex.Message;
                            FileStream fs = new FileStream("FtpError.Txt", FileMode.Append, FileAccess.Write);
                            StreamWriter m_streamWriter = new StreamWriter(fs);
                            m_streamWriter.WriteLine("Message : " + ex.Message);
                            m_streamWriter.WriteLine("Source : " + ex.Source);
                            m_streamWriter.WriteLine("StackTrace : " + ex.StackTrace);
                            m_streamWriter.WriteLine("");
                            m_streamWriter.Close();
                            fs.Close();
                        }
                        finally
                        {
                            if (response != null)
                                response.Close();
                            reqFTP = null;
                        }
                    }
                    break;
                case 4:
                    {
                        // Message is preset to the success text and replaced by the exception text
                        // if the download fails.
                        Message = RemoteName + " File Downloaded Successfully";
                        FtpWebRequest reqFTP = null;
                        FtpWebResponse response = null;
                        reqFTP = FtpWebRequest.Create(RemotePath + "/" + RemoteName) as FtpWebRequest;
                        // Downloads log in with FtpDownloadUserId; the other FTP actions use
                        // FtpUserId.
                        reqFTP.Credentials = new NetworkCredential(FtpDownloadUserId, FtpPassword);
                        reqFTP.UseBinary = true;
                        reqFTP.UsePassive = false;
                        reqFTP.KeepAlive = true;
                        try
                        {
                            reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                            response = (FtpWebResponse)reqFTP.GetResponse();
                            Stream reader = response.GetResponseStream();
                            FileInfo trbin = new FileInfo(LocalPath + "/" + LocalName);
                            // FileInfo.Create truncates any existing local file of that name
                            // before the 2048-byte copy loop fills it.
                            FileStream writer = trbin.Create();
                            int buflen = 2048;
                            byte[] buff = new byte[buflen];
                            int contentLen;
                            contentLen = reader.Read(buff, 0, buflen);
                            while (contentLen > 0)
                            {
                                writer.Write(buff, 0, contentLen);
                                contentLen = reader.Read(buff, 0, buflen);
                            }

                            reader.Close();
                            writer.Close();
                        }
                        catch (Exception ex)
                        {
                            ret = false;
                            Message = ex.Message;
                            FileStream fs = new FileStream("FtpError.Txt", FileMode.Append, FileAccess.Write);
                            StreamWriter m_streamWriter = new StreamWriter(fs);
                            m_streamWriter.WriteLine("Message : " + ex.Message);
                            m_streamWriter.WriteLine("Source : " + ex.Source);
                            m_streamWriter.WriteLine("StackTrace : " + ex.StackTrace);
                            m_streamWriter.WriteLine("");
                            m_streamWriter.Close();
                            fs.Close();
                        }
                        finally
                        {
                            if (response != null)
                                response.Close();
                            reqFTP = null;
                        }
                    }
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Does the transfers FtpServerConnectMethod needs through SftpClientClass, connecting to
        /// sftpServerIp on SftpPort with FtpUserId and FtpPassword, and setting sftpHost,
        /// sftpPrHost and sftpDrHost all to that one address. Action 3 uploads, Action 4 downloads,
        /// and other values do nothing and return true. Returns false only when an exception is
        /// caught; a failed Connect leaves Message unchanged and ret true, and PutFile or GetFile
        /// failures are reported through Message and FileType instead.
        /// </summary>
        public bool SftpDataUploadDownload(string sftpServerIp, int memberId, int traderId, short Action, string LocalPath, ref string Message, ref int FileType)
        {
            bool ret = true;
            switch (Action)
            {                 
                case 3:
                    {
                        SftpClientClass objSFTP = null;
                        try
                        {
                            objSFTP = new SftpClientClass();

                            objSFTP.memberId = memberId;
                            objSFTP.traderId = 0;
                            objSFTP.sftpHost = sftpServerIp;
                            objSFTP.sftpPrHost = sftpServerIp;
                            objSFTP.sftpDrHost = sftpServerIp;
                            objSFTP.sftpPort = SftpPort;
                            objSFTP.sftpUserId = FtpUserId;
                            objSFTP.sftpUserAuth = FtpPassword;

                            if (objSFTP.Connect())
                            {
                                // The package written by FtpServerConnectMethod,
                                // member_trader_TraderClient.zalvitro in LocalPath, is handed to
                                // PutFile with the fixed name TraderClient.zalvitro and a
                                // per-member remote directory, e.g. \12\ for memberId 12.
                                string PutremoteDirectory = "\\" + memberId.ToString() + "\\";
                                string PutfileName = "TraderClient.zalvitro";
                                string PutlocalDirectory = LocalPath + "\\";
                                string PutrenamefileName = memberId.ToString() + "_" + traderId.ToString() + "_TraderClient.zalvitro";
                                string PuterrMess = string.Empty;

                                // Each PutFile result adds one line to Message: either a success
                                // text or the error text PutFile returned through PuterrMess.
                                if (objSFTP.PutFile(PutremoteDirectory, PutfileName, PutlocalDirectory, PutrenamefileName, ref PuterrMess)) Message = PutfileName + " File Uploaded Successfully\n";
                                else Message = PutfileName + " : " + PuterrMess + "\n";

                                string ZipName = string.Empty;

                                PutrenamefileName = memberId.ToString() + "_" + traderId.ToString() + "_TraderClient.zalvitro";
                                ZipName = memberId.ToString() + "_" + traderId.ToString() + "_TraderClient.zip";
                                // An old zip is deleted first because ZipArchiveMode.Create opens
                                // the file as new and fails if it exists. The zip holds one entry,
                                // TraderClient.zalvitro, copied from the received file, which is
                                // then deleted. Both names are relative, so they resolve in the
                                // current directory, which is what LocalPath holds when
                                // FtpServerConnectMethod calls this.
                                if (File.Exists(ZipName)) File.Delete(ZipName);
                                using (var archive = System.IO.Compression.ZipFile.Open(ZipName, System.IO.Compression.ZipArchiveMode.Create))
                                {
                                    archive.CreateEntryFromFile(LocalPath + "//" + PutrenamefileName, "TraderClient.zalvitro");
                                }
                                if (File.Exists(PutrenamefileName)) File.Delete(PutrenamefileName);

                                PutremoteDirectory = "\\" + memberId.ToString() + "\\";
                                PutfileName = "TraderClient.zip";
                                PutlocalDirectory = LocalPath + "\\";
                                PutrenamefileName = memberId.ToString() + "_" + traderId.ToString() + "_TraderClient.zip";
                                PuterrMess = string.Empty;

                                // The zip goes to the same member directory as TraderClient.zip;
                                // FtpServerConnectMethod deletes the local zip after replying.
                                if (objSFTP.PutFile(PutremoteDirectory, PutfileName, PutlocalDirectory, PutrenamefileName, ref PuterrMess)) Message = Message + PutfileName + " File Uploaded Successfully";
                                else Message = Message + PutfileName + " : " + PuterrMess;
                            }
                        }
                        catch (Exception ex)
                        {
                            ret = false;
                            Message = ex.Message;
                            // FileShare.ReadWrite lets another handler thread have the log open
                            // while this one appends.
                            FileStream fs = new FileStream("FtpError.Txt", FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                            StreamWriter m_streamWriter = new StreamWriter(fs);
                            m_streamWriter.WriteLine("Message : " + ex.Message);
                            m_streamWriter.WriteLine("Source : " + ex.Source);
                            m_streamWriter.WriteLine("StackTrace : " + ex.StackTrace);
                            m_streamWriter.WriteLine("");
                            m_streamWriter.Close();
                            fs.Close();
                        }
                        finally
                        {
                            // Disconnect runs whenever the client object was created, whether or
                            // not Connect succeeded or an exception occurred.
                            if (objSFTP != null)
                                objSFTP.Disconnect();
                        }
                    }
                    break;
                case 4:
                    {
                        SftpClientClass objSFTP = null;
                        try
                        {
                            objSFTP = new SftpClientClass();

                            objSFTP.memberId = memberId;
                            objSFTP.traderId = traderId;
                            objSFTP.sftpHost = sftpServerIp;
                            objSFTP.sftpPrHost = sftpServerIp;
                            objSFTP.sftpDrHost = sftpServerIp;
                            objSFTP.sftpPort = SftpPort;
                            objSFTP.sftpUserId = FtpUserId;
                            objSFTP.sftpUserAuth = FtpPassword;

                            if (objSFTP.Connect())
                            {
                                // The zip is tried first, e.g. into
                                // LocalPath\12_5_TraderClient.zip, and success sets FileType to 1.
                                // Otherwise the partial local file is deleted, Message is cleared
                                // of the first error and the .zalvitro is tried, giving FileType
                                // 2. If that also fails, FileType is 0, both local files are
                                // removed and Message holds the second GetFile error.
                                string GetremoteDirectory = "\\" + memberId.ToString() + "\\";
                                string GetfileName = "TraderClient.zip";
                                string GetlocalDirectory = LocalPath + "\\";
                                string GetrenamefileName = memberId.ToString() + "_" + traderId.ToString() + "_TraderClient.zip";

                                if (objSFTP.GetFile(GetremoteDirectory, GetfileName, GetlocalDirectory, GetrenamefileName, ref Message))
                                {
                                    Message = GetfileName + " File Downloaded Successfully";
                                    FileType = 1;
                                }
                                else
                                {
                                    if (File.Exists(GetlocalDirectory + GetrenamefileName)) File.Delete(GetlocalDirectory + GetrenamefileName);
                                    Message = string.Empty;

                                    GetfileName = "TraderClient.zalvitro";
                                    GetrenamefileName = memberId.ToString() + "_" + traderId.ToString() + "_TraderClient.zalvitro";

                                    if (objSFTP.GetFile(GetremoteDirectory, GetfileName, GetlocalDirectory, GetrenamefileName, ref Message))
                                    {
                                        Message = GetfileName + " File Downloaded Successfully";
                                        FileType = 2;
                                    }
                                    else
                                    {
                                        if (File.Exists(GetlocalDirectory + GetrenamefileName)) File.Delete(GetlocalDirectory + GetrenamefileName);
                                        FileType = 0;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ret = false;
                            Message = ex.Message;
                            FileStream fs = new FileStream("FtpError.Txt", FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                            StreamWriter m_streamWriter = new StreamWriter(fs);
                            m_streamWriter.WriteLine("Message : " + ex.Message);
                            m_streamWriter.WriteLine("Source : " + ex.Source);
                            m_streamWriter.WriteLine("StackTrace : " + ex.StackTrace);
                            m_streamWriter.WriteLine("");
                            m_streamWriter.Close();
                            fs.Close();
                        }
                        finally
                        {
                            if (objSFTP != null)
                                objSFTP.Disconnect();
                        }
                    }
                    break;
            }
            return ret;
        }
    }
}
