/*
 * Checks the FTP gateway end to end against a local server. It pings loopback, uploads a zip with
 * mode 3 into member 502's remote folder, then downloads that file again with mode 4 under a new
 * local name, and compares the bytes after each transfer. Random GUID bytes give each run its own
 * content, so a file left over from an earlier run cannot pass.
 */
using System;
using System.IO;
using System.Net;
using Xunit;

namespace BroadcastHelper.Tests
{
    public class TcpFtpServerClassTests
    {
        [Fact]
        public void PingsLoopbackAndUploadsAndDownloadsOverFtp()
        {
            string remoteDir = ExtranetServers.MemberDir(502);
            string local = Directory.CreateTempSubdirectory("ftp").FullName;
            byte[] data = Guid.NewGuid().ToByteArray();
            File.WriteAllBytes(Path.Combine(local, "502_1_TraderClient.zip"), data);

            TcpFtpServerClass gateway = new TcpFtpServerClass();
            // Its finalizer stops a listener, which this test never starts.
            GC.SuppressFinalize(gateway);
            gateway.FtpUserId = ExtranetServers.User;
            gateway.FtpDownloadUserId = ExtranetServers.User;
            gateway.FtpPassword = ExtranetServers.Password;
            Assert.True(gateway.PingExtranetServer(IPAddress.Loopback));

            string remotePath = "ftp://127.0.0.1:" + ExtranetServers.FtpPort + "/502";
            string msg = string.Empty;
            // The message passed by ref carries the gateway's error text, which becomes the
            // assertion message if the call fails.
            Assert.True(gateway.FtpDataUploadDownload(3, local, "502_1_TraderClient.zip", remotePath, "TraderClient.zip", ref msg), msg);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(remoteDir, "TraderClient.zip")));

            Assert.True(gateway.FtpDataUploadDownload(4, local, "back.zip", remotePath, "TraderClient.zip", ref msg), msg);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(local, "back.zip")));
        }
    }
}
