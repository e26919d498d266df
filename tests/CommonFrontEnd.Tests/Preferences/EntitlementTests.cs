/*
 * Drives three entitlement admin view models with no window against the static dictionaries of
 * MasterSharedMemory: trader rights, scrip and group blocks for a trader, and the client master.
 * Each test seeds only the entries it needs and clears or removes them in finally, because these
 * dictionaries are process-wide and shared with the other Preferences tests. The trader test
 * round-trips its rows through a temporary CSV file. The client master test builds its view model
 * without a constructor and writes two private fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel.Admin;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// The trader entitlement wizard: trader rights added, modified, uploaded and exported, and
    /// scrips blocked and unblocked, in the entitlement masters.
    /// </summary>
    [Collection("Preferences")]
    public class EntitlementTests
    {
        [Fact]
        public void TradersAreAddedModifiedAndExportedAndACsvRowThatIsWrongIsRefused()
        {
            // Starts from an empty trader master, so the single-row lookup and the upload counts
            // below see only this test's traders.
            MasterSharedMemory.objTraderEntitlementDictBase.Clear();
            // A GUID in the name keeps runs from sharing a file; the file is deleted in finally.
            string file = Path.Combine(Path.GetTempPath(), "Traders" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                TraderEntitlementVM traders = new TraderEntitlementVM();
                traders.EditTrader.TraderId = "12";
                traders.EditTrader.Branch = "mumbai";
                traders.EditTrader.TraderGroup = "Desk A";
                // The branch is typed in lower case; the stored model holds it in upper case, as
                // checked after the modify.
                Assert.True(traders.AddTrader_Click());
                traders.EditTrader.TraderId = "12";
                traders.EditTrader.Branch = "PUNE";
                traders.EditTrader.TraderGroup = "DESK";
                // The same id 12 is refused even with different branch and group.
                Assert.False(traders.AddTrader_Click());
                traders.EditTrader.TraderId = "1000";
                Assert.False(traders.AddTrader_Click());

                // Single() proves both refused adds left exactly one trader, and Modify acts on
                // the selected row.
                traders.SelectedTrader = traders.TraderCollection.Single();
                traders.EditTrader.SixLAllow = false;
                traders.EditTrader.OrderRights = "Not Allowed";
                Assert.True(traders.ModifyTrader_Click());
                // The dictionary is keyed by the integer id, while EditTrader.TraderId is a
                // string.
                TraderEntitlementModel stored = MasterSharedMemory.objTraderEntitlementDictBase[12];
                Assert.Equal("MUMBAI", stored.Branch);
                Assert.False(stored.SixLAllow);
                Assert.Equal("Not Allowed", stored.OrderRights);

                traders.ExportFile(file);
                // Two rows appended to the export: a valid trader 7, and the same row with a
                // non-numeric id.
                File.AppendAllLines(file, new[] { "PUNE,DESK B,7,Only Trader Profiled,Warning,T,1,0,True,1,1,1,0,1", "PUNE,DESK B,abc,Only Trader Profiled,Warning,T,1,0,True,1,1,1,0,1" });
                MasterSharedMemory.objTraderEntitlementDictBase.Clear();
                // Replace mode on a cleared master, so the result holds only what the file
                // carries.
                traders.IsReplaceUpload = true;
                // 2 is trader 12 from the export plus trader 7; the "abc" row is not counted and
                // becomes an error instead.
                Assert.Equal(2, traders.UploadFile(file));
                // Upload errors land in ScripBlockUnblockVM's static counters, shared by the
                // wizard's screens, and the message names the refused row by its line in the file.
                Assert.Equal(1, ScripBlockUnblockVM.TotalErrorCount);
                Assert.Contains("Line 4", ScripBlockUnblockVM.ErrorCollection.Single());
                // The collection comes back ordered by numeric id, 7 before 12.
                Assert.Equal(new[] { 7, 12 }, traders.TraderCollection.Select(x => x.TraderIdSort));
                // The modified flag of trader 12 survives the export and upload.
                Assert.False(MasterSharedMemory.objTraderEntitlementDictBase[12].SixLAllow);
                // Trader 7's values come from the fields of the appended row.
                Assert.Equal("Only Mapped Clients", MasterSharedMemory.objTraderEntitlementDictBase[7].ClientViewAT);
                Assert.False(MasterSharedMemory.objTraderEntitlementDictBase[7].InstTradingAllow);
            }
            finally
            {
                File.Delete(file);
                MasterSharedMemory.objTraderEntitlementDictBase.Clear();
            }
        }

        [Fact]
        public void ScripsAreBlockedAndUnblockedAndAllowedOnlyWithinABlockedGroup()
        {
            MasterSharedMemory.objScripEntitlementDictBase.Clear();
            // Trader 5 is the only trader, so switching to trader level selects it.
            MasterSharedMemory.objTraderEntitlementDictBase[5] = new TraderEntitlementModel { TraderId = "5", TraderIdSort = 5, Branch = "B", TraderGroup = "G" };
            // Two test scrips in different groups, T and Z; both are removed in finally.
            MasterSharedMemory.objMastertxtDictBaseZALVITRO[990011] = new ScripMaster { ScripCode = 990011, ScripId = "TBLOCK", GroupName = "T" };
            MasterSharedMemory.objMastertxtDictBaseZALVITRO[990012] = new ScripMaster { ScripCode = 990012, ScripId = "ZALLOW", GroupName = "Z" };
            try
            {
                ScripBlockUnblockVM blocks = new ScripBlockUnblockVM();
                blocks.IsTraderLevel = true;
                Assert.Equal("5", blocks.SelectedId);

                // The scrip id lookup ignores case, and blocking the same scrip by its code adds
                // no second entry: the list keeps one "990011".
                blocks.ScripText = "tblock";
                Assert.True(blocks.BlockScrip_Click(true));
                blocks.ScripText = "990011";
                Assert.True(blocks.BlockScrip_Click(true));
                blocks.ScripText = "123";
                // 123 is not in the scrip master, so nothing is blocked.
                Assert.False(blocks.BlockScrip_Click(true));
                // Block lists are keyed by the level name and the trader id.
                ScripEntitlementModel trader = MasterSharedMemory.objScripEntitlementDictBase[new KeyValuePair<string, int>("TRADER", 5)];
                Assert.Equal(new[] { "990011" }, trader.BlockedScripList);

                blocks.AllowedScripText = "ZALLOW";
                // Allowing a scrip fails while its group is not blocked; once group Z is blocked
                // the same call succeeds.
                Assert.False(blocks.AllowScrip_Click(true));
                blocks.SelectedGroup = "Z";
                Assert.True(blocks.BlockGroup_Click(true));
                Assert.True(blocks.AllowScrip_Click(true));
                Assert.Equal("990012", blocks.AllowedScrips);

                blocks.ScripText = "990011";
                // false unblocks; a second unblock of the same scrip returns false because it is
                // no longer listed.
                Assert.True(blocks.BlockScrip_Click(false));
                Assert.False(blocks.BlockScrip_Click(false));
                Assert.Empty(trader.BlockedScripList);
                // Unblocking a scrip leaves the group block in place.
                Assert.Equal("Z", blocks.BlockedGroups);
            }
            finally
            {
                MasterSharedMemory.objScripEntitlementDictBase.Clear();
                MasterSharedMemory.objTraderEntitlementDictBase.Clear();
                MasterSharedMemory.objMastertxtDictBaseZALVITRO.Remove(990011);
                MasterSharedMemory.objMastertxtDictBaseZALVITRO.Remove(990012);
            }
        }

        [Fact]
        public void ClientsAreMappedOnlyToKnownTradersAndModifiedAndDeletedInTheClientMaster()
        {
            MasterSharedMemory.objClientEntitlementDictBase.Clear();
            // Traders 12 and 5 exist; 7, used below, does not.
            MasterSharedMemory.objTraderEntitlementDictBase[12] = new TraderEntitlementModel { TraderId = "12", TraderIdSort = 12, Branch = "B", TraderGroup = "G" };
            MasterSharedMemory.objTraderEntitlementDictBase[5] = new TraderEntitlementModel { TraderId = "5", TraderIdSort = 5, Branch = "B", TraderGroup = "G" };
            try
            {
                // The wizard's client master without its constructor, and its form's mode and
                // selected row set without their setters: they look up its window, which can't be
                // compiled here (so the form's reset after each action stops there).
                ClientMasterVM master = (ClientMasterVM)RuntimeHelpers.GetUninitializedObject(typeof(ClientMasterVM));
                // The members the constructor would have set, filled with only what Submit and the
                // filters read.
                master.ClientMastertCollection = new ObservableCollection<ClientEntitlementModel>();
                master.NewClientMastertCollection = new ObservableCollection<ClientEntitlementModel>();
                master.ClientAddModify = new BindingList<string> { "Add", "Modify", "Delete" };
                master.ClientType = new BindingList<string> { "CLIENT" };
                master.TraderStatusList = new BindingList<string> { "Active", "Debarred", "Inactive", "Only HO Allowed", "Only Sell Allowed" };
                master.cTraderIDList = new BindingList<string> { "All" };
                master.cGroupList = new BindingList<string> { "All" };
                master.cBranchList = new BindingList<string> { "All" };
                // The private backing fields are written directly so the setters' window lookup
                // never runs.
                FieldInfo mode = typeof(ClientMasterVM).GetField("_SelectedAddModify", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo selected = typeof(ClientMasterVM).GetField("_TESelectedItem", BindingFlags.NonPublic | BindingFlags.Instance);

                mode.SetValue(master, "Add");
                // An unknown trader in the mapping refuses the whole client, and the reply names
                // that trader.
                Fill(master, "C001", "RAVI", "12,7", "Active");
                master.Submit.Execute(null);
                Assert.Equal("Trader 7 not Present in Trader Records", master.Replytxt);
                Fill(master, "C001", "RAVI", "12,5,12", "Active");
                // The mapping repeats 12, and an address with nothing after the @ fails validation
                // first.
                master.EmailAdress = "ravi@";
                master.Submit.Execute(null);
                Assert.Equal("Enter a valid email", master.Replytxt);
                master.EmailAdress = "ravi@example.com";
                master.Submit.Execute(null);
                Assert.Equal("Client details added successfully", master.Replytxt);
                // The stored mapping drops the repeated 12 and keeps first-seen order.
                Assert.Equal("12,5", MasterSharedMemory.objClientEntitlementDictBase["C001"].Mappedtraders);
                Fill(master, "C001", "RAVI", "12", "Active");
                master.Submit.Execute(null);
                // The same client id in Add mode is refused.
                Assert.Equal("Client ID already present", master.Replytxt);

                mode.SetValue(master, "Modify");
                // Modify and Delete act on the selected row, which is set again before each
                // because the form's reset after an action does not run here.
                selected.SetValue(master, master.ClientMastertCollection.Single());
                Fill(master, "C001", "RAVINDRA", "5", "Only Sell Allowed");
                master.Submit.Execute(null);
                Assert.Equal("Client details updated Successfully", master.Replytxt);
                ClientEntitlementModel stored = MasterSharedMemory.objClientEntitlementDictBase["C001"];
                Assert.Equal(("RAVINDRA", "5", "Only Sell Allowed"), (stored.FNAme, stored.Mappedtraders, stored.Status));
                // The dictionary and the list hold the same object, so an update to one shows in
                // the other.
                Assert.Same(stored, master.NewClientMastertCollection.Single());

                mode.SetValue(master, "Delete");
                selected.SetValue(master, master.ClientMastertCollection.Single());
                master.ClientID = "C001";
                master.Submit.Execute(null);
                Assert.Equal("Client details deleted successfully.", master.Replytxt);
                Assert.Empty(MasterSharedMemory.objClientEntitlementDictBase);
                Assert.Empty(master.NewClientMastertCollection);

                // A branch change refills the group list that the group combo was given when the
                // filters were populated, so the combo shows the branch's groups.
                BindingList<string> groups = master.cGroupList;
                master.cBranchFilter = "B";
                master.BranchSelectionChanged.Execute(null);
                // Both traders on branch B are in group G, which is listed once after All and Not
                // Assigned, in the same list instance the combo already holds.
                Assert.Equal(new[] { "All", "Not Assigned", "G" }, groups);
            }
            finally
            {
                MasterSharedMemory.objClientEntitlementDictBase.Clear();
                MasterSharedMemory.objTraderEntitlementDictBase.Clear();
            }
        }

        /// <summary>
        /// Sets every field Submit checks, with a fixed last name and the one client type the
        /// ClientType list offers.
        /// </summary>
        private static void Fill(ClientMasterVM master, string clientId, string firstName, string traders, string status)
        {
            master.ClientID = clientId;
            master.selectedClientType = "CLIENT";
            master.FNAme = firstName;
            master.LName = "RAO";
            master.Mappedtraders = traders;
            master.SelectedTrdStatus = status;
        }
    }
}
