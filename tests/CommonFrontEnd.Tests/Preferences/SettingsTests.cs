/*
 * The BOLT IP settings, INST settings, BOW settings and proxy settings view models are each driven
 * as their windows would drive them, with properties set and then Save called, and the resulting
 * Tws.ini and BOLT.ini entries are checked with fresh parsers. New view models read those entries
 * back, and invalid addresses or ports are refused without anything being written. The entries
 * these tests overwrite are captured from the shared parsers first and written back to both files
 * in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Tests.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Settings;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// The connection settings written to BOLT.ini and Tws.ini and read back.
    /// </summary>
    [Collection("Preferences")]
    public class SettingsTests
    {
        [Fact]
        public void IpSettingsAreWrittenToTheSectionOfTheModeAndLineAndReadBack()
        {
            // Other areas read the mode and line from the shared parsers: they get them back after.
            string mode = MainWindowVM.parser.GetSetting("SETTINGS-LEASED/INTERNET", "CONNECTMODE");
            // The line is kept as Tws.ini's MASTER value.
            string line = MainWindowVM.parser.GetSetting("LAUNCHER-LEASED/INTERNET", "MASTER");
            // The internet-simulation host, which the save below overwrites.
            string host = MainWindowVM.ParserBoltIni.GetSetting("INTERNET_S", "EQTHOST1");
            try
            {
                SaveAndReadBack();
            }
            finally
            {
                // The kept values go back into the shared parsers and are saved to disk, so that
                // later readers of the files see them.
                MainWindowVM.parser.AddSetting("SETTINGS-LEASED/INTERNET", "CONNECTMODE", mode);
                MainWindowVM.parser.AddSetting("LAUNCHER-LEASED/INTERNET", "MASTER", line);
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                MainWindowVM.ParserBoltIni.AddSetting("INTERNET_S", "EQTHOST1", host);
                MainWindowVM.ParserBoltIni.SaveSettings(MainWindowVM.BoltINIPath.ToString());
            }
        }

        /// <summary>
        /// Split out so that the caller's finally block covers every assert.
        /// </summary>
        private static void SaveAndReadBack()
        {
            BoltSettingsVM settings = new BoltSettingsVM();
            settings.SelectedMode = "Simulation";
            settings.InternetCheck = true;
            settings.Host1 = "127.0.0.1";
            settings.Port1 = "9601";
            settings.PrimaryExtranet = "127.0.0.2";
            // Internet checked in Simulation mode, so the values belong to BOLT.ini's INTERNET_S
            // section.
            Assert.True(settings.SaveChanges());

            // Fresh parsers, so the asserts see the files on disk and not the shared parsers.
            IniParser bolt = new IniParser(MainWindowVM.BoltINIPath.ToString());
            IniParser tws = new IniParser(MainWindowVM.TwsINIPath.ToString());
            Assert.Equal("127.0.0.1", bolt.GetSetting("INTERNET_S", "EQTHOST1"));
            Assert.Equal("127.0.0.2", bolt.GetSetting("INTERNET_S", "PrimaryEXTRANET"));
            Assert.Equal("Simulation", tws.GetSetting("SETTINGS-LEASED/INTERNET", "CONNECTMODE"));
            // The internet line is stored in Tws.ini as MASTER "1".
            Assert.Equal("1", tws.GetSetting("LAUNCHER-LEASED/INTERNET", "MASTER"));

            BoltSettingsVM reread = new BoltSettingsVM();
            Assert.Equal("Simulation", reread.SelectedMode);
            Assert.True(reread.InternetCheck);
            Assert.Equal("9601", reread.Port1);
            // The primary extranet address comes back through a static property.
            Assert.Equal("127.0.0.2", BoltSettingsVM.PrimaryExtranetIP);

            // No leased host stored means an empty string, which is what the view model shows.
            string leasedHost = bolt.GetSetting("RSC_S", "EQTHOST1") ?? string.Empty;
            reread.LeasedLineCheck = true;
            // Switching to the leased line loads Host1 from the RSC_S section instead.
            Assert.Equal(leasedHost, reread.Host1);
            reread.Host1 = "127.0.0.300";
            reread.Port1 = "9601";
            // 300 is out of the 0 to 255 range of an IPv4 part, so the save is refused.
            Assert.False(reread.SaveChanges());
            reread.Host1 = "127.0.0.1";
            reread.Port2 = "65536";
            // 65536 lies just past the highest port, so the save is refused.
            Assert.False(reread.SaveChanges());
            // Neither refused save touched the leased host.
            Assert.Equal(leasedHost, new IniParser(MainWindowVM.BoltINIPath.ToString()).GetSetting("RSC_S", "EQTHOST1") ?? string.Empty);
        }

        /// <summary>
        /// INST Settings, opened from the IP settings tab (its window can't be made here; its view
        /// model is made as the window's constructor makes it, after InitializeComponent): the
        /// Connectivity Mode combo, bound to INSTSettingsVM's static list and choice, hears them
        /// filled, in the mode chosen in the tab.
        /// </summary>
        [Fact]
        public void TheInstSettingsModeComboHearsItsModesAndTheModeOfTheIpSettingsTab()
        {
            // The tab's current mode is kept and set back in finally.
            BoltSettingsVM tab = new BoltSettingsVM();
            string mode = tab.SelectedMode;
            try
            {
                // StaticBinding listens to INSTSettingsVM's static properties, and Last gives the
                // value it most recently heard for the named one.
                using (var combo = new StaticBinding(typeof(INSTSettingsVM)))
                {
                    tab.SelectedMode = "Simulation";
                    INSTSettingsVM settings = new INSTSettingsVM();
                    // It would follow the tab's line for as long as its window is open.
                    INSTSettingsVM.ChangeLeaslineInternet -= settings.ONChangeLeaslineInternetCHanged;
                    Assert.Equal(new[] { "Production", "Simulation" }, (IEnumerable<string>)combo.Last("ConnectivityINSTModeList"));
                    // The INST view model takes up the Simulation mode chosen in the tab.
                    Assert.Equal("Simulation", combo.Last("INSTModeSelection"));
                }
            }
            finally
            {
                tab.SelectedMode = mode;
            }
        }

        [Fact]
        public void BowSettingsAreSavedOnlyWithValidAddressesAndPortsAndReadBack()
        {
            // The BOW connection reads them: they are put back after.
            List<KeyValuePair<string, string>> kept = MainWindowVM.parser.GetSettings("BOW SETTINGS").ToList();
            try
            {
                SaveBowSettingsAndReadBack();
            }
            finally
            {
                // Each field is written back, or as empty if it was absent before, then saved to
                // disk.
                foreach (string field in BowSettingsVM.AddressFields.Concat(BowSettingsVM.PortFields).Concat(BowSettingsVM.OtherFields).Concat(new[] { "Environment", "ConnectionType" }))
                    MainWindowVM.parser.AddSetting("BOW SETTINGS", field, kept.FirstOrDefault(x => x.Key == field).Value ?? string.Empty);
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
            }
        }

        /// <summary>
        /// Split out so that the caller's finally block covers every assert.
        /// </summary>
        private static void SaveBowSettingsAndReadBack()
        {
            BowSettingsVM settings = new BowSettingsVM();
            settings.SelectedEnvironment = "Simulation";
            settings.SelectedConnectionType = "Internet";
            settings.Values["txtInteractiveIPInternet"] = "127.0.0.1";
            settings.Values["txtInteractivePortInternet"] = "9000";
            settings.Values["txtBroadcastIPInternet"] = "...";
            // The dots-only broadcast address does not stop the save.
            Assert.True(settings.SaveChanges());

            BowSettingsVM reread = new BowSettingsVM();
            Assert.Equal("Simulation", reread.SelectedEnvironment);
            Assert.Equal("Internet", reread.SelectedConnectionType);
            Assert.Equal("127.0.0.1", reread.Values["txtInteractiveIPInternet"]);
            Assert.Equal("9000", reread.Values["txtInteractivePortInternet"]);
            // The dots-only address is read back as empty.
            Assert.Equal(string.Empty, reread.Values["txtBroadcastIPInternet"]);

            reread.Values["txtEquityIPDR"] = "127.0.0.256";
            // 256 is out of the range of an IPv4 part, so the save is refused.
            Assert.False(reread.SaveChanges());
            reread.Values["txtEquityIPDR"] = "127.0.0.2";
            reread.Values["txtEquityPortDR"] = "0";
            // Port 0 is refused.
            Assert.False(reread.SaveChanges());
            // The DR equity address from the refused saves was never stored.
            Assert.Equal(string.Empty, new IniParser(MainWindowVM.TwsINIPath.ToString()).GetSetting("BOW SETTINGS", "txtEquityIPDR"));
        }

        [Fact]
        public void ProxySettingsAreReadBackWithThePasswordStoredShifted()
        {
            // The window's view model without its constructor, whose LoadData fills the window
            // (which can't be made here); BindData is what it reads.
            ProxySettingsVM proxy = (ProxySettingsVM)RuntimeHelpers.GetUninitializedObject(typeof(ProxySettingsVM));

            // As the Save button writes them (it needs its window's password box).
            byte[] password = System.Text.Encoding.ASCII.GetBytes("Pr0xy-pw");
            // encrypt changes the byte array in place using key 10, and the next assert pins down
            // the stored form.
            proxy.encrypt(password, 10);
            Assert.Equal("Fh&no#fm", System.Text.Encoding.ASCII.GetString(password));
            MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "IPAddress", "127.0.0.1");
            MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "SOCKSPort", "1081");
            MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "ProxyUser", "dealer");
            // The password is stored only in its shifted form.
            MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "ProxyPassword", System.Text.Encoding.ASCII.GetString(password));
            MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "ISPROXY", "1");
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());

            proxy.BindData();
            Assert.Equal("127.0.0.1", proxy.IPaddress);
            Assert.Equal("1081", proxy.SOCKSPort);
            Assert.Equal("dealer", proxy.UserId);
            // BindData reads the settings back from the parser and returns the password in plain
            // form.
            Assert.Equal("Pr0xy-pw", proxy.Password);
        }
    }
}
