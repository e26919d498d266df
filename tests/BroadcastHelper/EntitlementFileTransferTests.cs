/*
 * Moves a trader's entitlement file from a terminal folder up through a relay and a gateway to the
 * extranet server's member folder and back down again, and checks that an upload to a relay nobody
 * listens on fails. The relay runs inside this process. The gateway runs as a child process that
 * StartGateway waits on until it reports ready. Both are up before TcpClientClass is called. The
 * process's current folder is switched to the terminal folder only around the client's calls and
 * restored in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace BroadcastHelper.Tests
{
    /// <summary>
    /// TcpClientClass and the relay work in the process's current folder: this test changes it, so
    /// it runs alone.
    /// </summary>
    [CollectionDefinition("Current folder", DisableParallelization = true)]
    public class CurrentFolderCollection { }

    /// <summary>
    /// TcpClientClass -> relay (TcpClientServerClass) -> gateway (TcpFtpServerClass, in its own
    /// process) -> SFTP server, all on 127.0.0.1.
    /// </summary>
    [Collection("Current folder")]
    public class EntitlementFileTransferTests
    {
        private static byte[] Ip(string ip)
        {
            byte[] bytes = new byte[15];
            Encoding.ASCII.GetBytes(ip, 0, ip.Length, bytes, 0);
            return bytes;
        }

        [Fact]
        public async Task UploadedFileReachesExtranetServerAndDownloadsBack()
        {
            // MemberDir deletes and recreates member 503's extranet folder, so the file checks
            // below can only see what this run uploads.
            string remoteDir = ExtranetServers.MemberDir(503);
            string terminal = Directory.CreateTempSubdirectory("terminal").FullName;
            string gatewayDir = Directory.CreateTempSubdirectory("gateway").FullName;
            Directory.CreateDirectory(Path.Combine(terminal, "Export"));
            Directory.CreateDirectory(Path.Combine(terminal, "Master files"));
            // A new GUID in the content means a file left from an earlier run cannot match the
            // byte comparisons.
            byte[] data = Encoding.ASCII.GetBytes("entitlements " + Guid.NewGuid());
            // The upload is read from Export under the current folder, which is set to terminal
            // below; the download lands in Master files.
            File.WriteAllBytes(Path.Combine(terminal, "Export", "TraderClient.zalvitro"), data);

            // Each port comes from a loopback bind to port 0 that FreePort releases at once.
            int gatewayPort = ExtranetServers.FreePort();
            int relayPort = ExtranetServers.FreePort();
            string oldDir = Environment.CurrentDirectory;
            TcpClientServerClass relay = new TcpClientServerClass();
            using (Process gateway = ExtranetServers.StartGateway(gatewayPort, gatewayDir))
            {
                try
                {
                    string msg = string.Empty;
                    // The relay listens on relayPort and forwards to the gateway's port on
                    // loopback. StartConnection returns its failure text through msg, which
                    // becomes the assertion message.
                    relay.SetConnectionParameter(relayPort.ToString(), gatewayPort.ToString(), "127.0.0.1");
                    Assert.True(relay.StartConnection(ref msg), msg);

                    // Set only after the relay has started, because the client resolves its Export
                    // and Master files folders against the current folder.
                    Environment.CurrentDirectory = terminal;
                    TERequestStructData request = new TERequestStructData();
                    request.MemberId = 503;
                    request.TraderId = 9;
                    // The TcpServer fields point the client at the relay, the FtpServer fields
                    // name the gateway, and both Extranet entries use ExtranetServers.FtpPort.
                    request.TcpServerIpAddr = Ip("127.0.0.1");
                    request.TcpServerPort = relayPort;
                    request.FtpServerIpAddr = Ip("127.0.0.1");
                    request.FtpServerPort = gatewayPort;
                    request.ExtranetIpAddr1 = Ip("127.0.0.1");
                    request.ExtranetPort1 = ExtranetServers.FtpPort;
                    request.ExtranetIpAddr2 = Ip("127.0.0.1");
                    request.ExtranetPort2 = ExtranetServers.FtpPort;
                    // DnldUpldType 1 is the upload; the same request is reused below with 2 for
                    // the download.
                    request.DnldUpldType = 1;
                    request.FileNameType = 1;
                    request.FileSize = data.Length;

                    TcpClientClass client = new TcpClientClass();
                    // StartTrdFileOperation blocks, so it runs on the thread pool. WaitAsync
                    // throws TimeoutException after 60 seconds instead of hanging the run.
                    Assert.True(await Task.Run(() => client.StartTrdFileOperation(request, string.Empty, 0)).WaitAsync(TimeSpan.FromSeconds(60)));
                    Assert.Equal(data, File.ReadAllBytes(Path.Combine(remoteDir, "TraderClient.zalvitro")));
                    // The remote side also holds TraderClient.zip, whose TraderClient.zalvitro
                    // entry must equal the uploaded bytes.
                    using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(remoteDir, "TraderClient.zip")))
                    using (MemoryStream entry = new MemoryStream())
                    {
                        zip.GetEntry("TraderClient.zalvitro").Open().CopyTo(entry);
                        Assert.Equal(data, entry.ToArray());
                    }

                    request.DnldUpldType = 2;
                    request.FileSize = 0;
                    // A new TcpClientClass does the download with FileSize zeroed. The copy it
                    // writes to Master files must equal the remote zip byte for byte.
                    Assert.True(await Task.Run(() => new TcpClientClass().StartTrdFileOperation(request, string.Empty, 0)).WaitAsync(TimeSpan.FromSeconds(60)));
                    Assert.Equal(File.ReadAllBytes(Path.Combine(remoteDir, "TraderClient.zip")),
                        File.ReadAllBytes(Path.Combine(terminal, "Master files", "TraderClient.zip")));
                }
                finally
                {
                    Environment.CurrentDirectory = oldDir;
                    // The relay is stopped only when it has a Listener, so a relay that never
                    // started is not stopped.
                    if (relay.Listener != null)
                        relay.StopConnection();
                    // Kill(true) ends the whole process tree, which covers the program that dotnet
                    // run starts beneath the gateway process.
                    gateway.Kill(true);
                }
            }
        }

        [Fact]
        public async Task AnUploadOnItsOwnThreadToARelayThatIsDownFails()
        {
            string terminal = Directory.CreateTempSubdirectory("terminal").FullName;
            string oldDir = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = terminal;
                // StartUploadThread takes TERequestData, not the struct type used by the first
                // test.
                TERequestData request = new TERequestData();
                request.MemberId = 503;
                request.TraderId = 9;
                request.TcpServerIpAddr = Ip("127.0.0.1");
                // Nothing listens on a port just released by FreePort, so the connection to the
                // relay is refused.
                request.TcpServerPort = ExtranetServers.FreePort();
                request.DnldUpldType = 1;
                request.FileNameType = 1;

                string msg = string.Empty;
                int fileType = 0;
                // msg and fileType are passed by ref from the lambda, so whatever the call writes
                // to msg is what the next line checks.
                Assert.False(await Task.Run(() => new TcpClientClass().StartUploadThread(request, ref msg, ref fileType)).WaitAsync(TimeSpan.FromSeconds(60)));
                Assert.NotEqual("Tcp Client Started", msg);
            }
            finally
            {
                Environment.CurrentDirectory = oldDir;
            }
        }
    }
}
