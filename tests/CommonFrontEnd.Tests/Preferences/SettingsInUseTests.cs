using System;
using System.IO;
using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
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
    }
}
