/*
 * Each test sets a profiling view model's properties, saves it through its Save method (which
 * returns false and stores nothing when a check fails), and then checks two things: the stored
 * copy, read with a fresh IniParser or the view model's own reader, and a second view model built
 * from that copy. The tests that change static state keep its old values first and put them back
 * in finally blocks. That state includes the client file path, the scrip profile folder, the
 * master scrip dictionary, the function keys and the login flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Profiling;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// The profiling pages of the Preferences window: each one saved and read back by a new view
    /// model from where the program keeps it (Tws.ini sections, Profile files).
    /// </summary>
    [Collection("Preferences")]
    public class ProfilingTests
    {
        /// <summary>
        /// Parses Tws.ini again from disk rather than using the shared MainWindowVM.parser, so the
        /// asserts see only what a save actually wrote to the file.
        /// </summary>
        private static IniParser StoredTwsIni()
        {
            return new IniParser(MainWindowVM.TwsINIPath.ToString());
        }

        [Fact]
        public void OrderProfileIsSavedAndReadBackAndAMinimumAboveItsMaximumIsRefused()
        {
            OrderProfilingVM profile = new OrderProfilingVM();
            profile.EqMaxOrderQty = "5000";
            profile.EqMinOrderQty = "10";
            profile.DerMaxOrderValue = "2500000";
            profile.GrpT2TChecked = true;
            profile.AboveLimitNotAllowed = true;
            // All the values set above pass the checks, so the save returns true.
            Assert.True(profile.SaveOrderProfile_Click());

            Assert.Equal("5000", StoredTwsIni().GetSetting("Order Profiling", "EqMaxOrderQty"));
            // A new view model loads its fields from Tws.ini in its constructor, so these values
            // can only come from the save above.
            OrderProfilingVM reread = new OrderProfilingVM();
            Assert.Equal("10", reread.EqMinOrderQty);
            Assert.Equal("2500000", reread.DerMaxOrderValue);
            Assert.True(reread.GrpT2TChecked);
            Assert.True(reread.AboveLimitNotAllowed);
            // AboveLimitWarning was never set, and it reads back false alongside
            // AboveLimitNotAllowed.
            Assert.False(reread.AboveLimitWarning);

            reread.CurrencyMinOrderQty = "100";
            reread.CurrencyMaxOrderQty = "50";
            // A minimum of 100 above a maximum of 50 is refused.
            Assert.False(reread.SaveOrderProfile_Click());
            // "1O0" holds the letter O rather than a zero, so it is not a number and is refused as
            // well.
            reread.CurrencyMaxOrderQty = "1O0";
            Assert.False(reread.SaveOrderProfile_Click());
            // Neither refused save wrote anything, so the currency minimum is still absent from
            // the file.
            Assert.Null(StoredTwsIni().GetSetting("Order Profiling", "CurrencyMinOrderQty"));
        }

        [Fact]
        public void ClientsAreAddedModifiedAndDeletedInTheClientFileAndOrderEntryIsTold()
        {
            // ClientFile is static, so it is pointed at a unique temporary file; adds, modifies
            // and deletes then never touch the program's own client file, and finally removes the
            // temporary one.
            ClientProfilingVM.ClientFile = Path.Combine(Path.GetTempPath(), "ClientProfiling" + Guid.NewGuid().ToString("N") + ".csv");
            int changes = 0;
            Action changed = () => changes++;
            // The static event is counted to check that order entry is told of each accepted
            // change.
            ClientProfilingVM.OnClientProfilingChange += changed;
            try
            {
                ClientProfilingVM clients = new ClientProfilingVM();
                clients.EditClient = new ClientProfilingModel { ShortClientId = "C001", FirstName = "Ravi", ClientType = "CLIENT", CPCodeEquity = "CP1" };
                Assert.True(clients.AddClient_Click());
                clients.EditClient = new ClientProfilingModel { ShortClientId = "c001", ClientType = "OWN" };
                // "c001" differs from the stored "C001" only in case, and it is refused.
                Assert.False(clients.AddClient_Click());
                clients.EditClient = new ClientProfilingModel { ShortClientId = "C 2", ClientType = "CLIENT" };
                // An id with a space is refused.
                Assert.False(clients.AddClient_Click());

                // Selecting the one stored client is what lets EditClient be changed and then
                // saved over it.
                clients.SelectedClient = clients.ObjClientCollection.Single();
                clients.EditClient.ClientType = "INST";
                clients.EditClient.MobileNumber = "9800000000";
                Assert.True(clients.ModifyClient_Click());

                ClientProfilingModel stored = ClientProfilingVM.ReadClients().Single();
                Assert.Equal("C001", stored.ShortClientId);
                // CompleteClientId was never given, yet it is stored equal to the short id.
                Assert.Equal("C001", stored.CompleteClientId);
                Assert.Equal("INST", stored.ClientType);
                Assert.Equal("9800000000", stored.MobileNumber);
                // The equity CP code set on the add survives the modify.
                Assert.Equal("CP1", stored.CPCodeEquity);

                clients.SelectedClient = clients.ObjClientCollection.Single();
                Assert.True(clients.DeleteClient_Click());
                Assert.Empty(ClientProfilingVM.ReadClients());
                // One add, one modify and one delete; the two refused adds do not raise the event.
                Assert.Equal(3, changes);
            }
            finally
            {
                // The handler is removed because the event is static and would outlive this test.
                ClientProfilingVM.OnClientProfilingChange -= changed;
                File.Delete(ClientProfilingVM.ClientFile);
            }
        }

        [Fact]
        public void ScripsPickedInTheMasterAreSavedAsAProfileAndReadBack()
        {
            // The profile folder is static, so it is moved to a unique temporary folder that
            // finally deletes.
            ScripProfilingVM.ProfileFolder = Path.Combine(Path.GetTempPath(), "ScripProfiles" + Guid.NewGuid().ToString("N"));
            // Two scrips with codes chosen to be out of the way go into the shared master, and
            // finally removes them.
            MasterSharedMemory.objMastertxtDictBaseZALVITRO[990001] = new ScripMaster { ScripCode = 990001, ScripId = "TESTA", ScripName = "Test A Ltd", GroupName = "A" };
            MasterSharedMemory.objMastertxtDictBaseZALVITRO[990002] = new ScripMaster { ScripCode = 990002, ScripId = "TESTB", ScripName = "Test B Ltd", GroupName = "T" };
            try
            {
                ScripProfilingVM scrips = new ScripProfilingVM();
                scrips.SearchText = "TEST";
                // The search fills ScripMasterCollection from the master, and both added scrips
                // match it.
                Assert.Equal(2, scrips.ScripMasterCollection.Count);
                ScripProfilingVM.SelectedItem = scrips.ScripMasterCollection.ToList();
                scrips.AddSelectedScrips();
                // Adding the same selection a second time adds no duplicates, so the count stays
                // at 2.
                scrips.AddSelectedScrips();
                Assert.Equal(2, scrips.ProfileScrips.Count);

                scrips.ProfileScrips.First(x => x.ScripCode == 990001).IsSelected = true;
                // Only the checked scrip 990001 is removed, leaving 990002.
                scrips.RemoveCheckedScrips();
                scrips.NewProfileName = "Watch1";
                Assert.True(scrips.SaveProfile_Click());

                ScripProfilingVM reread = new ScripProfilingVM();
                // A new view model lists the saved profile names; selecting one loads its scrips.
                Assert.Equal(new[] { "Watch1" }, reread.ProfileNames);
                reread.SelectedProfile = "Watch1";
                ScripProfModel stored = Assert.Single(reread.ProfileScrips);
                Assert.Equal(990002, stored.ScripCode);
                Assert.Equal("TESTB", stored.ScripId);
                // The scrip id and group come back as they were taken from the master.
                Assert.Equal("T", stored.GroupName);

                reread.NewProfileName = "bad name";
                // A profile name with a space is refused.
                Assert.False(reread.SaveProfile_Click());
            }
            finally
            {
                MasterSharedMemory.objMastertxtDictBaseZALVITRO.Remove(990001);
                MasterSharedMemory.objMastertxtDictBaseZALVITRO.Remove(990002);
                if (Directory.Exists(ScripProfilingVM.ProfileFolder))
                    Directory.Delete(ScripProfilingVM.ProfileFolder, true);
            }
        }

        [Fact]
        public void EmailProfileIsSavedOnlyWithAServerAndValidAddresses()
        {
            EmailProfilingVM email = new EmailProfilingVM(null);
            email.SmtpServer = "127.0.0.1";
            email.SmtpPort = "2525";
            email.FromAddress = "dealer@example.com";
            // Two addresses separated by "; " count as valid and are stored as one string.
            email.ToAddress = "a@example.com; b@example.com";
            Assert.True(email.SaveEmailProfile_Click());

            EmailProfilingVM reread = new EmailProfilingVM(null);
            Assert.Equal("2525", reread.SmtpPort);
            Assert.Equal("a@example.com; b@example.com", reread.ToAddress);

            reread.ToAddress = "not an address";
            // Text that is not an address is refused.
            Assert.False(reread.SaveEmailProfile_Click());
            reread.ToAddress = "a@example.com";
            // 70000 lies above the highest TCP port, 65535, and is refused.
            reread.SmtpPort = "70000";
            Assert.False(reread.SaveEmailProfile_Click());
            // Neither refused save changed the stored addresses.
            Assert.Equal("a@example.com; b@example.com", StoredTwsIni().GetSetting("Email Profiling", "ToAddress"));
        }

        [Fact]
        public void ColourOfAnElementIsStoredAndTheDefaultClearsIt()
        {
            ColourProfilingVM colours = new ColourProfilingVM();
            colours.SelectedWindow = "Trades";
            // Choosing a window fills the list of its screen elements.
            Assert.Contains("BuyTrade", colours.ScreenElements);
            colours.SelectedElement = "BuyTrade";
            colours.CustomColour = true;
            colours.ColourText = "Red";
            Assert.True(colours.SaveColour());
            // The colour name is stored as its ARGB hex form, where Red is opaque FF with red FF
            // and green and blue 00.
            Assert.Equal("#FFFF0000", ColourProfilingVM.StoredColour("Trades", "BuyTrade"));

            ColourProfilingVM reread = new ColourProfilingVM();
            reread.SelectedWindow = "Trades";
            reread.SelectedElement = "BuyTrade";
            // Selecting the same window and element loads the stored colour and marks it as
            // custom.
            Assert.True(reread.CustomColour);
            Assert.Equal("#FFFF0000", reread.ColourText);

            reread.ColourText = "notacolour";
            // A name that is not a known colour is refused.
            Assert.False(reread.SaveColour());
            reread.DefaultColour = true;
            Assert.True(reread.SaveColour());
            // Saving with the default chosen leaves the key's value empty.
            Assert.Equal(string.Empty, StoredTwsIni().GetSetting("Colour Profiling", "Trades.BuyTrade"));
        }

        [Fact]
        public void FunctionKeysAreSavedAndACommandOnTwoKeysIsRefused()
        {
            // F3's binding is kept, and the finally block puts it back.
            string f3 = MainWindowVM.parser.GetSetting("Function Keys", "F3");
            try
            {
                FunctionKeysVM keys = new FunctionKeysVM();
                // F1 to F12 in order, so index 2 is F3, as the next stored key shows.
                Assert.Equal(12, keys.FunctionKeyCollection.Count);
                Assert.Contains("PendingOrder", keys.Actions);
                keys.FunctionKeyCollection[2].Modifier = "Ctrl";
                keys.FunctionKeyCollection[2].Action = "PendingOrder";
                Assert.True(keys.SaveFunctionKeys_Click());
                // The modifier and the action are stored together as one comma-joined value.
                Assert.Equal("Ctrl,PendingOrder", StoredTwsIni().GetSetting("Function Keys", "F3"));

                FunctionKeysVM reread = new FunctionKeysVM();
                Assert.Equal("Ctrl", reread.FunctionKeyCollection[2].Modifier);
                Assert.Equal("PendingOrder", reread.FunctionKeyCollection[2].Action);

                reread.FunctionKeyCollection[5].Action = "PendingOrder";
                // Index 5 (F6) takes the action F3 already has, so the save is refused.
                Assert.False(reread.SaveFunctionKeys_Click());
            }
            finally
            {
                // Without a previous value F3 is set to "None,". Re-registering then makes the
                // running program's keys follow the restored file.
                MainWindowVM.parser.AddSetting("Function Keys", "F3", f3 ?? "None,");
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                FunctionKeysVM.RegisterFunctionKeys();
            }
        }

        [Fact]
        public void BitsRetailOrderEntryIsStoredOnlyUnderAnInstitutionLogon()
        {
            // Both flags and the stored setting are kept here and restored in finally.
            bool retail = MainWindowVM.RetailOrderEntryFlag, inst = UtilityLoginDetails.GETInstance.IsINSTLoggedIN;
            string stored = MainWindowVM.parser.GetSetting("Login Settings", "RETAILORDERENTRYCHECK") ?? "0";
            try
            {
                MainWindowVM.RetailOrderEntryFlag = true;
                UtilityLoginDetails.GETInstance.IsINSTLoggedIN = false;
                MainWindowVM.parser.AddSetting("Login Settings", "RETAILORDERENTRYCHECK", "0");
                BITSOrderSettingsVM bits = new BITSOrderSettingsVM();
                // With RetailOrderEntryFlag true, the view model opens with "Retail + Inst Order
                // Entry" checked, even though the stored setting is "0".
                Assert.True(bits.AllowedZalvitroOrderEntry);
                Assert.False(bits.AllowedInstOrderEntry);

                // "Inst Order Entry" was checked (its setter hides the order entry windows, which
                // can't be made here); then "Retail + Inst Order Entry" is checked, and its
                // radio group unchecks the other. Without an institution logon nothing is stored.
                typeof(BITSOrderSettingsVM).GetField("_AllowedInstOrderEntry", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bits, true);
                MainWindowVM.RetailOrderEntryFlag = false;
                bits.AllowedZalvitroOrderEntry = true;
                // With no institution logon, checking "Retail + Inst" leaves the flag false.
                Assert.False(MainWindowVM.RetailOrderEntryFlag);

                // A trader of an exchange terminal with BOW logs on at the institution from the login screen.
                using (var session = new ServerSession())
                {
                    // The institution logon that the later checks need.
                    LoginScreenTests.LogOnToTheInstitution(session, LoginScreenTests.Screen(session, "1001", "1", BowLoginModel.UserType.ZALVITRO_BOW), "Pass@123");
                    // Under "Inst Order Entry" (as stored) the order entry of the menu, toolbar and
                    // function keys is refused with the settings message (a message box, which
                    // can't be shown here); under "Retail + Inst" it opens (nor can its window).
                    Assert.False(MainWindowVM.RetailOrderEntryFlag);
                    // The message box throws here, and the stack trace shows that the settings
                    // message was reached.
                    Assert.Contains("CommonFunctions.InstOrderEntrySettingMessage", Record.Exception(() => MainWindowVM.GetInstance.OrderEntryBuyCommand.Execute(null)).StackTrace);
                    bits.AllowedZalvitroOrderEntry = true;
                    // Under the logon, the same check now sets the flag, stores "1" and lets order
                    // entry past the settings message.
                    Assert.True(MainWindowVM.RetailOrderEntryFlag);
                    Assert.DoesNotContain("InstOrderEntrySettingMessage", Record.Exception(() => MainWindowVM.GetInstance.OrderEntryBuyCommand.Execute(null)).StackTrace);
                    Assert.Equal("1", StoredTwsIni().GetSetting("Login Settings", "RETAILORDERENTRYCHECK"));

                    BITSOrderSettingsVM reread = new BITSOrderSettingsVM();
                    // A new view model reads "1" back as "Retail + Inst" checked.
                    Assert.True(reread.AllowedZalvitroOrderEntry);
                    Assert.False(reread.AllowedInstOrderEntry);
                }
            }
            finally
            {
                MainWindowVM.RetailOrderEntryFlag = retail;
                UtilityLoginDetails.GETInstance.IsINSTLoggedIN = inst;
                MainWindowVM.parser.AddSetting("Login Settings", "RETAILORDERENTRYCHECK", stored);
                MainWindowVM.parser.SaveSettings();
            }
        }
    }
}
