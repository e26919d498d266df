using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using BroadcastHelper;
using BroadcastHelper.Tests;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Admin;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// The wizard's last step (UploadGenerateVM): the entitlement file generated from the masters,
    /// uploaded through TcpClientClass to the relay, which hands it to the gateway and the
    /// extranet server, and the new version kept. The button's handler starts and ends with its
    /// window, so the test takes its steps: GenerateBinaryFile, the upload request it builds,
    /// and MasterSharedMemory.UpdateVersion.
    /// </summary>
    [Collection("Current folder")]
    public class EntitlementUploadTests
    {
        private static byte[] Ip(string ip)
        {
            byte[] bytes = new byte[15];
            Encoding.ASCII.GetBytes(ip, 0, ip.Length, bytes, 0);
            return bytes;
        }

        [Fact]
        public async Task TheFileGeneratedFromTheMastersReachesTheExtranetAndItsVersionIsKept()
        {
            const int member = 504;
            string remoteDir = ExtranetServers.MemberDir(member);
            string terminal = Directory.CreateTempSubdirectory("terminal").FullName;
            string gatewayDir = Directory.CreateTempSubdirectory("gateway").FullName;
            Directory.CreateDirectory(Path.Combine(terminal, "Export"));
            string oldVersion = MainWindowVM.parser.GetSetting("Client Master", "Version") ?? string.Empty;
            string oldDir = Environment.CurrentDirectory;
            string generated = null;

            MasterSharedMemory.objTraderEntitlementDictBase.Clear();
            MasterSharedMemory.objClientEntitlementDictBase.Clear();
            MasterSharedMemory.objScripEntitlementDictBase.Clear();
            MasterSharedMemory.objTraderEntitlementDictBase[12] = new TraderEntitlementModel { TraderId = "12", TraderIdSort = 12, Branch = "MUMBAI", TraderGroup = "DESK A", ClientView = "Only Trader Profiled", OrderRights = "Not Allowed", ClientViewAT = "All Clients", FourLAllow = true, SixLAllow = false, filler = "True", AuctionAllow = true, BlockDealAllow = true, ODDlotAllow = true, InstTradingAllow = false, NotApplicable = true };
            MasterSharedMemory.objClientEntitlementDictBase["C001"] = new ClientEntitlementModel { ClientID = "C001", FNAme = "RAVI", LName = "RAO", Clienttype = "CLIENT", Status = "Only Sell Allowed", Mobile = "9800000000", Mappedtraders = "12" };
            MasterSharedMemory.objScripEntitlementDictBase[new KeyValuePair<string, int>("TRADER", 12)] = new ScripEntitlementModel { level = "TRADER", name = "12", BlockedScripList = new List<string> { "500112", "500325" }, groupBlock = new List<string> { "Z" }, IRP1Block = true };

            TcpClientServerClass relay = new TcpClientServerClass();
            int gatewayPort = ExtranetServers.FreePort();
            int relayPort = ExtranetServers.FreePort();
            using (Process gateway = ExtranetServers.StartGateway(gatewayPort, gatewayDir))
            {
                try
                {
                    Environment.CurrentDirectory = terminal;
                    MainWindowVM.parser.AddSetting("Client Master", "Version", "1.00");
                    UploadGenerateVM wizard = new UploadGenerateVM();
                    wizard.expiryDays = 10;
                    wizard.gracePeriod = 3;
                    // It ends in a message box, which can't be shown here: the file is written
                    // and closed before it.
                    Assert.Throws<DllNotFoundException>(() => wizard.GenerateBinaryFile());
                    generated = MasterSharedMemory.TraderClientFile;
                    Assert.Equal("1.01", wizard.version);

                    // Where the upload reads it: on Windows the file GenerateBinaryFile wrote
                    // (its path is written with backslashes, a file of another name here).
                    string export = Path.Combine(terminal, "Export", "TraderClient.zalvitro");
                    File.Copy(generated, export, true);

                    string msg = string.Empty;
                    relay.SetConnectionParameter(relayPort.ToString(), gatewayPort.ToString(), "127.0.0.1");
                    Assert.True(relay.StartConnection(ref msg), msg);

                    // The request the wizard builds: the relay at EQTHOST1 of BOLT.ini (the
                    // wizard's fixed port is a free one here), the extranet servers on loopback.
                    TERequestData request = new TERequestData();
                    request.MemberId = member;
                    request.TraderId = 12;
                    request.TcpServerIpAddr = Ip(MainWindowVM.ParserBoltIni.GetSetting("INTERNET", "EQTHOST1"));
                    request.TcpServerPort = relayPort;
                    request.FtpServerPort = 8001;
                    request.ExtranetIpAddr1 = Ip("127.0.0.1");
                    request.ExtranetIpAddr2 = Ip("127.0.0.1");
                    request.ExtranetPort1 = 21;
                    request.ExtranetPort2 = 21;
                    request.DnldUpldType = 1;
                    request.FileNameType = 1;
                    request.FileSize = new FileInfo(export).Length;
                    int fileType = 0;
                    Assert.True(await Task.Run(() => new TcpClientClass().StartUpload(request, ref msg, ref fileType)).WaitAsync(TimeSpan.FromSeconds(60)), msg);
                    MasterSharedMemory.UpdateVersion(1);

                    // The extranet's copy holds the masters it was generated from.
                    string uploaded = Path.Combine(remoteDir, "TraderClient.zalvitro");
                    Assert.Equal(File.ReadAllBytes(export), File.ReadAllBytes(uploaded));
                    MasterSharedMemory.objTraderEntitlementDictBase.Clear();
                    MasterSharedMemory.objClientEntitlementDictBase.Clear();
                    MasterSharedMemory.objScripEntitlementDictBase.Clear();
                    MasterSharedMemory.ReadTraderClientFile(uploaded);
                    Assert.Equal(3, MasterSharedMemory.GracePeriod);
                    Assert.Equal("1.01", MasterSharedMemory.Version);
                    TraderEntitlementModel trader = MasterSharedMemory.objTraderEntitlementDictBase[12];
                    Assert.Equal(("DESK A", "Only Trader Profiled", "Not Allowed", "All Clients"), (trader.TraderGroup, trader.ClientView, trader.OrderRights, trader.ClientViewAT));
                    Assert.Equal(new[] { true, false, true, false }, new[] { trader.FourLAllow, trader.SixLAllow, trader.AuctionAllow, trader.InstTradingAllow });
                    ClientEntitlementModel client = MasterSharedMemory.objClientEntitlementDictBase["C001"];
                    Assert.Equal(("RAVI", "Only Sell Allowed", "9800000000", "12"), (client.FNAme, client.Status, client.Mobile, client.Mappedtraders));
                    ScripEntitlementModel scrips = MasterSharedMemory.objScripEntitlementDictBase[new KeyValuePair<string, int>("TRADER", 12)];
                    Assert.Equal(new[] { "500112", "500325" }, scrips.BlockedScripList);
                    Assert.Equal(new[] { "Z" }, scrips.groupBlock);
                    Assert.True(scrips.IRP1Block);
                    Assert.False(scrips.IRP0Block);

                    // The next generation counts on from the version kept in Tws.ini.
                    Assert.Equal("1.01", new IniParser(MainWindowVM.TwsINIPath.ToString()).GetSetting("Client Master", "Version"));
                    Assert.Equal("1.01", new UploadGenerateVM().version);
                }
                finally
                {
                    Environment.CurrentDirectory = oldDir;
                    if (relay.Listener != null)
                        relay.StopConnection();
                    gateway.Kill(true);
                    MainWindowVM.parser.AddSetting("Client Master", "Version", oldVersion);
                    MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                    if (generated != null)
                        File.Delete(generated);
                    Directory.Delete(terminal, true);
                    if (Directory.Exists(terminal + @"\Export"))
                        Directory.Delete(terminal + @"\Export", true);
                    MasterSharedMemory.objTraderEntitlementDictBase.Clear();
                    MasterSharedMemory.objClientEntitlementDictBase.Clear();
                    MasterSharedMemory.objScripEntitlementDictBase.Clear();
                }
            }
        }
    }
}
