/*
 * Wraps one SSH.NET SftpClient for uploads to and downloads from the extranet server. A caller
 * fills the public connection fields and calls Connect, which keeps the resulting client in
 * clientSftpConn. PutFile and GetFile then use that client. They report failure as false, with the
 * exception's message in errMsg, rather than throwing. Disconnect closes the client only while it
 * is connected. JoinPath builds both local and remote paths from a directory and a file name in
 * the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Renci.SshNet;

namespace BroadcastHelper
{
    /// <summary>
    /// SFTP client for the extranet server (SSH.NET). Connect tries the primary host, then the DR
    /// host. Directories may be written with backslashes; they are joined with "/".
    /// </summary>
    public class SftpClientClass
    {
        public int memberId;
        public int traderId;
        /// <summary>
        /// Set by Connect to whichever of sftpPrHost and sftpDrHost answered.
        /// </summary>
        public string sftpHost;
        public string sftpPrHost;
        public string sftpDrHost;
        public int sftpPort;
        public string sftpUserId;
        public string sftpUserAuth;

        /// <summary>
        /// Null until Connect runs; PutFile and GetFile use it without a check, so calling them
        /// first ends in their catch and returns false.
        /// </summary>
        public SftpClient clientSftpConn;

        public bool Connect()
        {
            string connectedHost = string.Empty;
            // The parameterless form never logs in with keys, since it passes "False". It also
            // drops the connected host or the last error.
            return Connect(sftpPrHost, sftpDrHost, sftpPort, sftpUserId, sftpUserAuth, "False", ref connectedHost);
        }

        /// <summary>
        /// Connects to prHost, or to drHost when that fails, and returns in connectedHost the host
        /// that answered. A passwordless value of "True" logs in with the user's own keys from
        /// ~/.ssh instead of the password.
        /// </summary>
        public bool Connect(string prHost, string drHost, int port, string userId, string userAuth, string passwordless, ref string connectedHost)
        {
            // The primary host goes first. A null or empty host is skipped, so with only drHost
            // set the first attempt goes to the DR host.
            foreach (string host in new[] { prHost, drHost })
            {
                if (string.IsNullOrEmpty(host))
                    continue;
                try
                {
                    // A new client is built for each attempt. After a failure, clientSftpConn
                    // still holds the client that failed to connect.
                    clientSftpConn = new SftpClient(new ConnectionInfo(host, port, userId, AuthMethod(userId, userAuth, passwordless)));
                    clientSftpConn.Connect();
                    sftpHost = host;
                    connectedHost = host;
                    return true;
                }
                catch (Exception ex)
                {
                    // connectedHost carries the failure text. When both hosts fail it holds the DR
                    // host's error, or the primary's when drHost is empty. It stays unchanged when
                    // both hosts are empty.
                    connectedHost = ex.Message;
                }
            }
            return false;
        }

        private static AuthenticationMethod AuthMethod(string userId, string userAuth, string passwordless)
        {
            bool keyLogin;
            // Only a value that bool.TryParse reads as true selects keys, in any letter case such
            // as "true" or "TRUE". Anything else, null included, falls back to the password.
            if (bool.TryParse(passwordless, out keyLogin) && keyLogin)
            {
                string sshDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ssh");
                List<IPrivateKeySource> keys = new List<IPrivateKeySource>();
                // Keys are offered in this order, and only the files that exist are loaded; with
                // none present the method is built with an empty key list.
                foreach (string name in new[] { "id_ed25519", "id_ecdsa", "id_rsa" })
                    if (File.Exists(Path.Combine(sshDir, name)))
                        keys.Add(new PrivateKeyFile(Path.Combine(sshDir, name)));
                return new PrivateKeyAuthenticationMethod(userId, keys.ToArray());
            }
            // A null password is sent as an empty string.
            return new PasswordAuthenticationMethod(userId, userAuth ?? string.Empty);
        }

        public void Disconnect()
        {
            if (clientSftpConn != null && clientSftpConn.IsConnected)
                clientSftpConn.Disconnect();
        }

        /// <summary>
        /// Uploads localDirectory + localFileName as remoteDirectory + remoteFileName.
        /// </summary>
        public bool PutFile(string remoteDirectory, string remoteFileName, string localDirectory, string localFileName)
        {
            string errMsg = string.Empty;
            return PutFile(remoteDirectory, remoteFileName, localDirectory, localFileName, ref errMsg);
        }

        public bool PutFile(string remoteDirectory, string remoteFileName, string localDirectory, string localFileName, ref string errMsg)
        {
            try
            {
                // The local file is opened before the upload, so a missing local file fails here
                // without touching the server.
                using (FileStream fs = File.OpenRead(JoinPath(localDirectory, localFileName)))
                {
                    // The true argument lets the upload overwrite a remote file of the same name.
                    clientSftpConn.UploadFile(fs, JoinPath(remoteDirectory, remoteFileName), true);
                }
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Downloads remoteDirectory + remoteFileName to localDirectory + localFileName.
        /// </summary>
        public bool GetFile(string remoteDirectory, string remoteFileName, string localDirectory, string localFileName)
        {
            string errMsg = string.Empty;
            return GetFile(remoteDirectory, remoteFileName, localDirectory, localFileName, ref errMsg);
        }

        public bool GetFile(string remoteDirectory, string remoteFileName, string localDirectory, string localFileName, ref string errMsg)
        {
            try
            {
                string remoteFile = JoinPath(remoteDirectory, remoteFileName);
                // The remote file is checked before File.Create. A missing remote file therefore
                // neither leaves an empty local file nor truncates an existing one.
                if (!clientSftpConn.Exists(remoteFile))
                {
                    errMsg = remoteFile + " not found";
                    return false;
                }
                using (FileStream fs = File.Create(JoinPath(localDirectory, localFileName)))
                {
                    clientSftpConn.DownloadFile(remoteFile, fs);
                }
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        private static string JoinPath(string directory, string fileName)
        {
            if (string.IsNullOrEmpty(directory))
                return fileName;
            // Backslashes become slashes and trailing slashes are dropped before one slash is
            // added, so directory in\files\ with a.txt gives in/files/a.txt. An empty directory
            // yields the bare file name.
            return directory.Replace('\\', '/').TrimEnd('/') + "/" + fileName;
        }
    }
}
