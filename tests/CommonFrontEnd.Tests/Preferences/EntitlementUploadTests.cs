using System;
using System.Collections.Generic;
using System.IO;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Admin;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// The wizard's last step (UploadGenerateVM): the entitlement file generated from the masters
    /// and the new version kept. The button's handler (FileUploadButton_Click) starts by disabling
    /// its window's button and checks its window's boxes: none of it runs here (Application.Current
    /// is null), so its upload is not reached; the test runs the wizard's GenerateBinaryFile and
    /// MasterSharedMemory.UpdateVersion, which the handler calls. The upload's own path (002's
    /// TcpClientClass, relay, gateway, SFTP) is tested in tests/BroadcastHelper.
    /// </summary>
    [Collection("Current folder")]
    public class EntitlementUploadTests
    {
        [Fact]
        public void TheFileGeneratedFromTheMastersHoldsThemAndItsVersionIsKept()
        {
            string terminal = Directory.CreateTempSubdirectory("terminal").FullName;
            string oldVersion = MainWindowVM.parser.GetSetting("Client Master", "Version") ?? string.Empty;
            string oldDir = Environment.CurrentDirectory;
            string generated = null;

            MasterSharedMemory.objTraderEntitlementDictBase.Clear();
            MasterSharedMemory.objClientEntitlementDictBase.Clear();
            MasterSharedMemory.objScripEntitlementDictBase.Clear();
            MasterSharedMemory.objTraderEntitlementDictBase[12] = new TraderEntitlementModel { TraderId = "12", TraderIdSort = 12, Branch = "MUMBAI", TraderGroup = "DESK A", ClientView = "Only Trader Profiled", OrderRights = "Not Allowed", ClientViewAT = "All Clients", FourLAllow = true, SixLAllow = false, filler = "True", AuctionAllow = true, BlockDealAllow = true, ODDlotAllow = true, InstTradingAllow = false, NotApplicable = true };
            MasterSharedMemory.objClientEntitlementDictBase["C001"] = new ClientEntitlementModel { ClientID = "C001", FNAme = "RAVI", LName = "RAO", Clienttype = "CLIENT", Status = "Only Sell Allowed", Mobile = "9800000000", Mappedtraders = "12" };
            MasterSharedMemory.objScripEntitlementDictBase[new KeyValuePair<string, int>("TRADER", 12)] = new ScripEntitlementModel { level = "TRADER", name = "12", BlockedScripList = new List<string> { "500112", "500325" }, groupBlock = new List<string> { "Z" }, IRP1Block = true };
            try
            {
                Environment.CurrentDirectory = terminal;
                MainWindowVM.parser.AddSetting("Client Master", "Version", "1.00");
                UploadGenerateVM wizard = new UploadGenerateVM();
                wizard.expiryDays = 10;
                wizard.gracePeriod = 3;
                // It ends in a message box, which can't be shown here: the file is written and
                // closed before it.
                Assert.Throws<DllNotFoundException>(() => wizard.GenerateBinaryFile());
                generated = MasterSharedMemory.TraderClientFile;
                Assert.Equal("1.01", wizard.version);
                MasterSharedMemory.UpdateVersion(1);

                // The file holds the masters it was generated from.
                MasterSharedMemory.objTraderEntitlementDictBase.Clear();
                MasterSharedMemory.objClientEntitlementDictBase.Clear();
                MasterSharedMemory.objScripEntitlementDictBase.Clear();
                MasterSharedMemory.ReadTraderClientFile(generated);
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
                MainWindowVM.parser.AddSetting("Client Master", "Version", oldVersion);
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                if (generated != null)
                    File.Delete(generated);
                Directory.Delete(terminal, true);
                MasterSharedMemory.objTraderEntitlementDictBase.Clear();
                MasterSharedMemory.objClientEntitlementDictBase.Clear();
                MasterSharedMemory.objScripEntitlementDictBase.Clear();
            }
        }
    }
}
