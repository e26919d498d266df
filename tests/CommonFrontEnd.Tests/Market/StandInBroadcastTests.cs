using System;
using System.Linq;
using BroadcastMaster;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Session;
using Xunit;

namespace CommonFrontEnd.Tests.Market
{
    /// <summary>
    /// The broadcast the program starts after logon (MainWindowVM.StartBroadCast), fed by the
    /// stand-in's book: orders put on it move the touchline, the best five, the index and the
    /// session window.
    /// </summary>
    [Collection("Market")]
    public class StandInBroadcastTests : IDisposable
    {
        private readonly ServerSession _session = new ServerSession();

        public StandInBroadcastTests()
        {
            MasterSharedMemory.ReadMarketMasters();
            int port = _session.Server.StartBroadcast(0);
            MainWindowVM.parser.AddSetting("Broadcast", "Host", "127.0.0.1");
            MainWindowVM.parser.AddSetting("Broadcast", "Port", port.ToString());
            MainWindowVM.GetInstance.StartBroadCast();
        }

        public void Dispose()
        {
            MainWindowVM.objBroadcastClient.Stop();
            _session.Server.StopBroadcast();
            _session.Dispose();
        }

        [Fact]
        public void TouchlineBestFiveAndIndexFollowTheOrdersOnTheBook()
        {
            Assert.True(ServerSession.Eventually(() => SessionVM.SessionCollection.Count > 0));
            MarketWatchVM.AddScrip(532540);
            BestFiveVM.SelectedScripCode = 532540;
            BestFiveVM bestFive = BestFiveVM.GetInstance;

            _session.Server.Market.AddOrder(532540, false, 352000, 100);
            _session.Server.Market.AddOrder(532540, false, 351000, 30);
            _session.Server.Market.AddOrder(532540, true, 349000, 50);
            var trades = _session.Server.Market.AddOrder(532540, true, 352000, 60);

            Assert.Equal(new[] { 351000, 352000 }, trades.Select(x => x.Rate));
            MarketWatchModel row = MarketWatchVM.TouchlineCollection.First(x => x.Scriptcode1 == 532540);
            Assert.True(ServerSession.Eventually(() => row.LTP1 == "3520.00"));
            Assert.Equal("3490.00", row.BuyRate1);
            Assert.Equal(50, row.BuyQualtity1);
            Assert.Equal("3520.00", row.SellRate1);
            Assert.Equal(70, row.SellQuantity1);
            Assert.Equal(2, row.NoOfTrds);
            Assert.Equal(30, row.LTQ1);
            Assert.True(ServerSession.Eventually(() => bestFive.ScripSummary.LastTradePrice == "3520.00"));
            Assert.Equal("3490.00", bestFive.BestFiveCollection[0].BuyRate);
            Assert.Equal("", bestFive.BestFiveCollection[1].BuyRate);
            Assert.Equal(70, bestFive.BestFiveCollection[0].OfferQty);

            // SENSEX: 3 RELIANCE, 2 SBIN, 2 TCS, 2 INFY, 1 HDFC at their previous closes but TCS.
            double before = 3 * 248000.0 + 2 * 80000 + 2 * 350000 + 2 * 150000 + 275000;
            double now = before - 2 * 350000 + 2 * 352000;
            int expected = (int)Math.Round(8000000 * now / before);
            Assert.True(ServerSession.Eventually(() => BroadcastMasterMemory.objIndexDetailsConDict.ContainsKey(1) && BroadcastMasterMemory.objIndexDetailsConDict[1].IndexValue == expected));
            Assert.StartsWith("SENSEX " + (expected / 100.0).ToString("0.00"), MainWindowVM.GetInstance.IndexTicker);
        }

        [Fact]
        public void TradesOfADerivativeContractRaiseItsOpenInterest()
        {
            OpenInterestVM openInterest = OpenInterestVM.GetInstance;
            _session.Server.Market.AddOrder(830004, true, 250000, 500);
            _session.Server.Market.AddOrder(830004, false, 249500, 250);
            _session.Server.Market.AddOrder(830004, false, 250000, 250);

            Assert.True(ServerSession.Eventually(() => openInterest.OpenInterestCollection.Any(x => x.SeriesCode == 830004 && x.OI == 500)));
            OpenInterestModel row = openInterest.OpenInterestCollection.First(x => x.SeriesCode == 830004);
            Assert.Equal(250, row.ChangeInOI);
            Assert.Equal(500 * 2500.00m, row.OIValue);
            Assert.Equal("RELIANCE26DECFUT", row.SeriesID);
            // Nothing rests on the book any more: no best rates.
            Assert.Empty(_session.Server.Market.Picture(830004).Det);
        }
    }
}
