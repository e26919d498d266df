/*
 * Uploads a file through SftpClientClass to the OpenSSH server that ExtranetServers starts, reads
 * it back under another local name, and checks both copies byte for byte and that fetching a file
 * absent from the server returns false.
 */
using System;
using System.IO;
using Xunit;

namespace BroadcastHelper.Tests
{
    public class SftpClientClassTests
    {
        [Fact]
        public void PutFileThenGetFileRoundTripsThroughOpenSsh()
        {
            // The member folder is deleted and recreated empty, so the remote copy can only come
            // from this upload.
            string remoteDir = ExtranetServers.MemberDir(501);
            string local = Directory.CreateTempSubdirectory("sftp").FullName;
            // Sixteen random bytes per run, so a file left by an earlier run cannot match.
            byte[] data = Guid.NewGuid().ToByteArray();
            File.WriteAllBytes(Path.Combine(local, "501_1_TraderClient.zalvitro"), data);

            SftpClientClass sftp = new SftpClientClass();
            sftp.sftpPrHost = "127.0.0.1";
            sftp.sftpDrHost = string.Empty;
            sftp.sftpPort = ExtranetServers.SftpPort;
            sftp.sftpUserId = ExtranetServers.User;
            sftp.sftpUserAuth = ExtranetServers.Password;
            Assert.True(sftp.Connect());

            // Windows-style folders, as TcpFtpServerClass passes them.
            string err = string.Empty;
            Assert.True(sftp.PutFile("\\501\\", "TraderClient.zalvitro", local + "\\", "501_1_TraderClient.zalvitro", ref err), err);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(remoteDir, "TraderClient.zalvitro")));

            Assert.True(sftp.GetFile("\\501\\", "TraderClient.zalvitro", local + "\\", "back.zalvitro", ref err), err);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(local, "back.zalvitro")));
            Assert.False(sftp.GetFile("\\501\\", "TraderClient.zip", local + "\\", "none.zip", ref err));
            sftp.Disconnect();
        }
    }
}
