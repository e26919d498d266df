using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Profiling;
using CommonFrontEnd.ViewModel.Settings;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// Tws.ini and BOLT.ini as they are, put back on Dispose; meanwhile the program reads and
    /// writes them through parsers of their own.
    /// </summary>
    internal sealed class KeptSettings : IDisposable
    {
        private readonly IniParser _tws = MainWindowVM.parser, _bolt = MainWindowVM.ParserBoltIni;
        private readonly byte[] _twsFile = File.ReadAllBytes(MainWindowVM.TwsINIPath.ToString());
        private readonly byte[] _boltFile = File.ReadAllBytes(MainWindowVM.BoltINIPath.ToString());

        public KeptSettings()
        {
            MainWindowVM.parser = new IniParser(MainWindowVM.TwsINIPath.ToString());
            MainWindowVM.ParserBoltIni = new IniParser(MainWindowVM.BoltINIPath.ToString());
        }

        public void Dispose()
        {
            ServerSession.Drain();
            File.WriteAllBytes(MainWindowVM.TwsINIPath.ToString(), _twsFile);
            File.WriteAllBytes(MainWindowVM.BoltINIPath.ToString(), _boltFile);
            MainWindowVM.parser = _tws;
            MainWindowVM.ParserBoltIni = _bolt;
        }
    }

    /// <summary>
    /// Settings saved in their windows' view models and what the program then does with them:
    /// the servers it connects to and the keys it answers.
    /// </summary>
    [Collection("Servers")]
    public class SettingsInUseTests
    {
        [Fact]
        public void TheBowConnectionGoesToTheInteractiveAddressOfTheConnectionTypeSavedInTheBowSettings()
        {
            using (var session = new ServerSession())
            using (new KeptSettings())
            {
                try
                {
                    int bowPort = session.Server.Start(TradingServer.ServerKind.BOW, 0);
                    BowSettingsVM settings = new BowSettingsVM();
                    settings.SelectedConnectionType = "Internet DR";
                    settings.Values["txtInteractiveIpIntDR"] = "127.0.0.1";
                    settings.Values["txtInteractivePortIntDR"] = bowPort.ToString();
                    settings.Values["txtInteractivePortInternet"] = "1";
                    Assert.True(settings.SaveChanges());

                    // As an institution logon's first reply starts it (INSTAuthenticationProcessor).
                    Assert.True(new BowProcessor().StartNseEqtConnection());
                    BaseController.SendConnection(ServerKind.BOW, 20000, 200, 0);
                    Assert.True(ServerSession.Eventually(() => session.Server.Sessions(TradingServer.ServerKind.BOW).Any(s => s.MemberId == 20000)));
                }
                finally
                {
                    BaseController.Disconnect(ServerKind.BOW);
                }
            }
        }

        [Fact]
        public void AFunctionKeySavedInThePreferencesRunsItsMainWindowCommandInAnyWindow()
        {
            NormalOrderEntryVM order = NormalOrderEntryVM.GetInstance;
            bool sell = order.SellChecked;
            using (new KeptSettings())
            {
                try
                {
                    FunctionKeysVM keys = new FunctionKeysVM();
                    keys.FunctionKeyCollection[1].Modifier = "None";
                    keys.FunctionKeyCollection[1].Action = "OrderEntrySell";
                    Assert.True(keys.SaveFunctionKeys_Click());
                    order.BuySellWindow("Buy");

                    // What F2 pressed in any of the program's windows runs (a key press can't be
                    // raised here): the sell order entry, whose window can't be made here.
                    HotKey f2 = HotKey.Find(Key.F2, ModifierKeys.None);
                    Assert.ThrowsAny<Exception>(() => f2.Action(f2));
                    Assert.True(order.SellChecked);
                    Assert.Null(HotKey.Find(Key.F2, ModifierKeys.Control));
                }
                finally
                {
                    order.BuySellWindow(sell ? "Sell" : "Buy");
                }
            }
            FunctionKeysVM.RegisterFunctionKeys();
        }

        [Fact]
        public void ClientsImportedAreAddedAndTheLinesRefusedAreWhatTheClientErrorWindowShows()
        {
            string clientFile = ClientProfilingVM.ClientFile;
            List<string> errors = CommonFunctions.ErrorCollection.ToList();
            int warnings = CommonFunctions.WarningCount, total = ClientErrorWindowVM.TotalCount, added = ClientErrorWindowVM.AddedCount;
            ClientProfilingVM.ClientFile = Path.Combine(Path.GetTempPath(), "ClientProfiling" + Guid.NewGuid().ToString("N") + ".csv");
            string import = Path.Combine(Path.GetTempPath(), "Clients" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(import, new[]
            {
                "ShortClientId,CompleteClientId,FirstName,LastName,ClientType,ClientStatus,MobileNumber,EmailID,CPCodeEquity,CPCodeDerivative,CPCodeCurrency,CPCodeCommodity",
                "C101,C101-FULL,Ravi,Rao,CLIENT,,9800000000,,CP1,,,",
                "C 2,,,,CLIENT,,,,,,,",
                "c101,,,,OWN,,,,,,,",
                "C103,,,,CLIENT"
            });
            try
            {
                // The file the Import button's dialog gives (the dialog, and the error window
                // opened after, can't be made here).
                ClientProfilingVM clients = new ClientProfilingVM();
                Assert.Equal(1, clients.ImportFile(import));
                Assert.Equal(new[] { "3 : Client ID must be alphanumeric", "4 : Client already exists", "5 : 12 fields expected" }, CommonFunctions.ErrorCollection);
                Assert.Equal(new[] { 4, 1 }, new[] { ClientErrorWindowVM.TotalCount, ClientErrorWindowVM.AddedCount });
                ClientProfilingModel stored = ClientProfilingVM.ReadClients().Single();
                Assert.Equal(new[] { "C101", "C101-FULL", "CLIENT", "CP1" }, new[] { stored.ShortClientId, stored.CompleteClientId, stored.ClientType, stored.CPCodeEquity });
            }
            finally
            {
                File.Delete(ClientProfilingVM.ClientFile);
                File.Delete(import);
                ClientProfilingVM.ClientFile = clientFile;
                CommonFunctions.ErrorCollection.Clear();
                CommonFunctions.ErrorCollection.AddRange(errors);
                CommonFunctions.WarningCount = warnings;
                ClientErrorWindowVM.TotalCount = total;
                ClientErrorWindowVM.AddedCount = added;
            }
        }

        [Fact]
        public void TheInstitutionConnectionTakesTheSectionOfTheInstModeAndLineNotOfTheExchanges()
        {
            using (var session = new ServerSession())
            using (new KeptSettings())
            {
                try
                {
                    // As the INST settings' Save writes them (INSTSettingsVM.SaveChanges, which
                    // reads the addresses from its window, and the view model's constructor looks
                    // its window up: neither can be made here): the mode and line in Tws.ini, the
                    // address in BOLT.ini's section of them. The exchange stays in production on
                    // the internet.
                    MainWindowVM.parser.AddSetting("SETTINGS-LEASED/INTERNET", "INSTMODE", "Simulation");
                    MainWindowVM.parser.AddSetting("LAUNCHER-LEASED/INTERNET", "INSTITUTION", "0");
                    MainWindowVM.parser.AddSetting("SETTINGS-LEASED/INTERNET", "CONNECTMODE", "Production");
                    MainWindowVM.parser.AddSetting("LAUNCHER-LEASED/INTERNET", "MASTER", "1");
                    MainWindowVM.ParserBoltIni.AddSetting("RSC_S", "INSTHOST1", "127.0.0.1");
                    MainWindowVM.ParserBoltIni.AddSetting("RSC_S", "INSTPORT1", session.INSTPort.ToString());
                    MainWindowVM.ParserBoltIni.AddSetting("INTERNET", "INSTPORT1", "1");

                    // As the login screen opens it (LoginScreenVM.Connected).
                    Assert.True(BaseController.Connect(ServerKind.INST));
                    BaseController.SendConnection(ServerKind.INST, 20000, 201, 0);
                    Assert.True(ServerSession.Eventually(() => session.Server.Sessions(TradingServer.ServerKind.INST).Any(s => s.MemberId == 20000)));
                }
                finally
                {
                    BaseController.Disconnect(ServerKind.INST);
                }
            }
        }
    }
}
