using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using BroadcastHelper.Tests;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Admin;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// The wizard's last step (UploadGenerateVM) on the shipped internet line (Tws.ini MASTER=1,
    /// BOLT.ini [INTERNET]) after a trader's logon, from its window's two commands: Generate
    /// (FileUploadButton) writes the entitlement file from the masters and keeps its version;
    /// Upload (ManualFileUpload) sends the file to the extranet through the relay at EQTHOST1:22333
    /// and the gateway that the README starts (stubs/Extranet). With no window here the handler's
    /// window lookups find none and its checks fall to the bound values.
    /// </summary>
    [Collection("Current folder")]
    public class EntitlementUploadTests
    {
        [Fact]
        public void TheFileGeneratedFromTheMastersReachesTheExtranetOverTheInternetLineAndItsVersionIsKept()
        {
            string remoteDir = ExtranetServers.MemberDir(1001);
            // GenerateBinaryFile writes its paths with backslashes: here, files beside the
            // terminal's folder, in root.
            string root = Directory.CreateTempSubdirectory("upload").FullName;
            string terminal = Directory.CreateDirectory(Path.Combine(root, "terminal")).FullName;
            string oldDir = Environment.CurrentDirectory;
            Process gateway = null, relay = null;

            MasterSharedMemory.objTraderEntitlementDictBase.Clear();
            MasterSharedMemory.objClientEntitlementDictBase.Clear();
            MasterSharedMemory.objScripEntitlementDictBase.Clear();
            MasterSharedMemory.objTraderEntitlementDictBase[12] = new TraderEntitlementModel { TraderId = "12", TraderIdSort = 12, Branch = "MUMBAI", TraderGroup = "DESK A", ClientView = "Only Trader Profiled", OrderRights = "Not Allowed", ClientViewAT = "All Clients", FourLAllow = true, SixLAllow = false, filler = "True", AuctionAllow = true, BlockDealAllow = true, ODDlotAllow = true, InstTradingAllow = false, NotApplicable = true };
            MasterSharedMemory.objClientEntitlementDictBase["C001"] = new ClientEntitlementModel { ClientID = "C001", FNAme = "RAVI", LName = "RAO", Clienttype = "CLIENT", Status = "Only Sell Allowed", Mobile = "9800000000", Mappedtraders = "12" };
            MasterSharedMemory.objScripEntitlementDictBase[new KeyValuePair<string, int>("TRADER", 12)] = new ScripEntitlementModel { level = "TRADER", name = "12", BlockedScripList = new List<string> { "500112", "500325" }, groupBlock = new List<string> { "Z" }, IRP1Block = true };
            using (var session = new ServerSession())
            using (new KeptSettings())
            {
                try
                {
                    // The gateway and the relay at EQTHOST1's port 22333, as the README starts them.
                    int gatewayPort = ExtranetServers.FreePort();
                    gateway = ExtranetServers.StartGateway(gatewayPort, Directory.CreateDirectory(Path.Combine(root, "gateway")).FullName);
                    relay = ExtranetServers.StartHost(Directory.CreateDirectory(Path.Combine(root, "relay")).FullName, "relay", "22333", gatewayPort.ToString(), "127.0.0.1");
                    // The program's start reads the connection settings of the line in use.
                    DatabaseFileDetails.CreateDatabases();
                    MainWindowVM.LoadPreferences();
                    LoginScreenTests.LogOn(session, LoginScreenTests.Screen(session, "1001", "1"));
                    Environment.CurrentDirectory = terminal;
                    MainWindowVM.parser.AddSetting("Client Master", "Version", "1.00");
                    UploadGenerateVM wizard = new UploadGenerateVM();
                    wizard.expiryDays = 10;
                    wizard.gracePeriod = 3;
                    // Generation ends in a message box, which can't be shown here: the handler
                    // logs it, so no upload follows, and keeps the new version.
                    wizard.FileUploadButton.Execute(null);
                    string generated = MasterSharedMemory.TraderClientFile;
                    Assert.Equal("1.01", wizard.version);
                    Assert.Empty(Directory.GetFiles(remoteDir));
                    // A Linux path-name effect: GenerateBinaryFile writes "terminal\Export\..." (a
                    // name with backslashes, beside the folder), the upload reads Export/ in it; on
                    // Windows both are the same file.
                    File.Copy(generated, Path.Combine(Directory.CreateDirectory(Path.Combine(terminal, "Export")).FullName, "TraderClient.zalvitro"));
                    wizard.ManualFileUpload.Execute(null);
                    Assert.Equal("File uploaded successfully on ExtranetDload.", wizard.ReplyTextMsg);

                    // The extranet's copy, in the member's folder, holds the masters it was generated from.
                    string uploaded = Path.Combine(remoteDir, "TraderClient.zalvitro");
                    Assert.Equal(File.ReadAllBytes(generated), File.ReadAllBytes(uploaded));
                    Assert.True(File.Exists(Path.Combine(remoteDir, "TraderClient.zip")));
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
                    relay?.Kill(true);
                    gateway?.Kill(true);
                    Directory.Delete(root, true);
                    MasterSharedMemory.objTraderEntitlementDictBase.Clear();
                    MasterSharedMemory.objClientEntitlementDictBase.Clear();
                    MasterSharedMemory.objScripEntitlementDictBase.Clear();
                }
            }
        }
    }
}
