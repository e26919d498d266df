using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BroadcastMaster;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Alerts;
using CommonFrontEnd.Model.OptionChainWindow;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Orders;
using CommonFrontEnd.Tests.Preferences;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.UDPCin.Request.Signon;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Alerts;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.OptionChainWindow;
using CommonFrontEnd.ViewModel.Session;
using CommonFrontEnd.ViewModel.Settings;
using CommonFrontEnd.ViewModel.ZALVITROBulletin;
using Xunit;

namespace CommonFrontEnd.Tests.Market
{
    /// <summary>
    /// The broadcast the program starts after logon (MainWindowVM.StartBroadCast), fed by the
    /// stand-in's book: orders placed from the order entry move the touchline, the best five, the
    /// index, the open interest and the derivative chain.
    /// </summary>
    [Collection("Market")]
    public class StandInBroadcastTests : IDisposable
    {
        private readonly ServerSession _session;

        public StandInBroadcastTests()
        {
            // The IP settings' Broadcast Settings name the stand-in's feed (here on a free port):
            // the logon starts the program's connection to it. The stand-in takes the connection
            // on a thread of its own and sends it the indices first: once they are in, what its
            // books broadcast reaches the program.
            BroadcastMasterMemory.objIndexDetailsConDict.TryRemove(1, out _);
            _session = OrderFlowTests.LoggedOn(session =>
            {
                session.Keep(new KeptSettings());
                SaveFeedAddress(session.Server.StartBroadcast(0));
            });
            Assert.True(ServerSession.Eventually(() => BroadcastMasterMemory.objIndexDetailsConDict.ContainsKey(1)));
        }

        /// <summary>
        /// The feed's address and port as the Broadcast Settings window's OK takes them from its
        /// boxes (the window can't be made here), written to BOLT.ini by the IP settings' Save.
        /// </summary>
        internal static void SaveFeedAddress(int port)
        {
            BoltSettingsVM settings = new BoltSettingsVM();
            InternetBoltSettingsVM.MulticastAddress = "127.0.0.1";
            InternetBoltSettingsVM.MulticastPort = port.ToString();
            Assert.True(settings.SaveChanges());
        }

        /// <summary>
        /// An order of the scrip as the order entry window submits it.
        /// </summary>
        private static void Place(int scripCode, string buySell, string qty, string rate)
        {
            NormalOrderEntryVM entry = NormalOrderEntryVM.GetInstance;
            entry.BuySellWindow(buySell);
            entry.ScripCode = scripCode.ToString();
            entry.ScripId = string.Empty;
            entry.qty = entry.RevealQty = qty;
            entry.rate = rate;
            entry.ClientType = entry.ClientId = "OWN";
            entry.RetentionSelected = "EOD";
            Assert.True(entry.SubmitOrder("L"), entry.ErrorMsg);
        }

        public void Dispose()
        {
            MainWindowVM.objBroadcastClient.Stop();
            _session.Server.StopBroadcast();
            _session.Dispose();
        }

        [Fact]
        public void OrdersPlacedFromTheOrderEntryMoveTheTouchlineBestFiveAndIndex()
        {
            Assert.True(ServerSession.Eventually(() => SessionVM.SessionCollection.Count > 0));
            MarketWatchVM.AddScrip(532540);
            BestFiveVM.SelectedScripCode = 532540;
            BestFiveVM bestFive = BestFiveVM.GetInstance;

            Place(532540, "Sell", "100", "3520.00");
            Place(532540, "Sell", "30", "3510.00");
            Place(532540, "Buy", "50", "3490.00");
            Place(532540, "Buy", "60", "3520.00");

            // The last buy traded 30 at 3510 and 30 at 3520.
            MarketWatchModel row = MarketWatchVM.TouchlineCollection.First(x => x.Scriptcode1 == 532540);
            Assert.True(ServerSession.Eventually(() => row.LTP1 == "3520.00" && row.NoOfTrds == 2), row.LTP1);
            Assert.Equal("3490.00", row.BuyRate1);
            Assert.Equal(50, row.BuyQualtity1);
            Assert.Equal("3520.00", row.SellRate1);
            Assert.Equal(70, row.SellQuantity1);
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
            // The ticker takes the index after the memory and the index's listeners.
            Assert.True(ServerSession.Eventually(() => MainWindowVM.GetInstance.IndexTicker?.StartsWith("SENSEX " + (expected / 100.0).ToString("0.00")) == true), MainWindowVM.GetInstance.IndexTicker);
        }

        [Fact]
        public void AScripWhoseBookEmptiesShowsNoBidOrOfferOnTheTouchline()
        {
            MarketWatchVM.AddScrip(500112);
            Place(500112, "Buy", "10", "790.00");
            MarketWatchModel row = MarketWatchVM.TouchlineCollection.First(x => x.Scriptcode1 == 500112);
            // The row takes the picture field by field: the offer follows the bid.
            Assert.True(ServerSession.Eventually(() => row.BuyRate1 == "790.00" && row.BuyQualtity1 == 10 && row.SellRate1 == ""), row.BuyRate1 + " / " + row.SellRate1);

            OrderModel order = OrderFlowTests.InBook(o => o.ScripCode == 500112 && o.InternalOrderStatus == "Exits");
            // The book (made here on its first use) hears the order's reply, which is still being
            // handled once the order memory has the order.
            ServerSession.Drain();
            PendingOrderClassicVM book = PendingOrderClassicVM.GETInstance;
            // The book's row comes with the order's event, after the order memory.
            Assert.True(ServerSession.Eventually(() => book.PendingOrders.Any(r => r.OrderKey == order.OrderKey)));
            book.DeleteOrders(new[] { book.PendingOrders.Single(r => r.OrderKey == order.OrderKey) });
            Assert.True(ServerSession.Eventually(() => row.BuyRate1 == "" && row.BuyQualtity1 == 0), row.BuyRate1);
        }

        [Fact]
        public void TradesOfADerivativeContractRaiseItsOpenInterestWhichAWindowOrAConnectionOpenedLaterGets()
        {
            BroadcastMasterMemory.objScripDetailsConDict.TryRemove(830004, out _);
            Place(830004, "Buy", "500", "2500.00");
            Place(830004, "Sell", "250", "2495.00");
            Place(830004, "Sell", "250", "2500.00");
            Assert.True(ServerSession.Eventually(() => BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(830004, out var s) && s.OI == 500 && s.Det?.Length == 0));

            // The window opened now (its view model as the window's first opening makes it).
            OpenInterestModel row = new OpenInterestVM().OpenInterestCollection.Single(x => x.SeriesCode == 830004);
            Assert.Equal((500L, 250L, 500 * 2500.00m, "RELIANCE26DECFUT"), (row.OI, row.ChangeInOI, row.OIValue, row.SeriesID));

            // A feed connection made after the trades.
            MainWindowVM.objBroadcastClient.Stop();
            BroadcastMasterMemory.objScripDetailsConDict.TryRemove(830004, out _);
            MainWindowVM.GetInstance.StartBroadCast();
            Assert.True(ServerSession.Eventually(() => BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(830004, out var s) && s.OI == 500));
        }
    
        [Fact]
        public void TheOptionChainShowsTheContractsOfTheMastersWithTheirBookAndFollowsTheIndex()
        {
            BroadcastMasterMemory.objScripDetailsConDict.TryRemove(830002, out _);
            BroadcastMasterMemory.objScripDetailsConDict.TryRemove(830003, out _);
            Assert.True(ServerSession.Eventually(() => BroadcastMasterMemory.objIndexDetailsConDict.ContainsKey(1) && BroadcastMasterMemory.objIndexDetailsConDict[1].IndexValue == 8000000));
            // SENSEX 80000 call: 10 traded at 1250, 10 offered at 1250 and 30 bid at 1200; the put is only bid.
            Place(830002, "Sell", "20", "1250.00");
            Place(830002, "Buy", "10", "1250.00");
            Place(830002, "Buy", "30", "1200.00");
            Place(830003, "Buy", "10", "400.00");
            Assert.True(ServerSession.Eventually(() => BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(830003)
                && BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(830002, out var call) && call.Det.Length > 0 && call.Det[0].BuyRate_l == 120000));

            // The view model as its window's constructor makes it, but the window: the selectors
            // fill from the masters; the chain is built by the two loads the expiry selection runs
            // after the window's column toggle (HideExpiry), which needs the window.
            OptionChainVM chain = (OptionChainVM)RuntimeHelpers.GetUninitializedObject(typeof(OptionChainVM));
            chain.UnderLyingAssetLst = new ObservableCollection<string>();
            chain.ExpDateLst = new ObservableCollection<string>();
            chain.StkPrcLst = new ObservableCollection<string>();
            chain.FutureChainItemSource = new ObservableCollection<FutureChainModel>();
            chain.OptionChainItemSource = new ObservableCollection<OptionChainModel>();
            chain.TempOptionChainItemSource = new ObservableCollection<OptionChainModel>();
            chain.ExpDateLstForStrickPrice_OptionChainGrid = new ObservableCollection<string>();
            chain.StrickPrice_OptionChainGrid = new ObservableCollection<long>();
            chain.ScripSelectedSegment = "Derivative";
            Assert.Equal(new[] { "RELIANCE", "SENSEX" }, chain.UnderLyingAssetLst);
            chain.UnderAssetSelected = "SENSEX";
            Assert.Equal(new[] { "ALL", "31-12-2026" }, chain.ExpDateLst);
            Assert.Equal("31-12-2026", chain.ExpDateSelected);
            Assert.Equal(new[] { "ALL", "80000.00" }, chain.StkPrcLst);
            foreach (string load in new[] { "PopulateDataForFutureChain", "PopulateDataForOptionChain" })
                typeof(OptionChainVM).GetMethod(load, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chain, new object[] { "Derivative" });

            Assert.Equal("SENSEX26DECFUT", Assert.Single(chain.FutureChainItemSource).ScripId);
            Assert.Equal("80000.00", chain.AssetValue);
            OptionChainModel row = Assert.Single(chain.OptionChainItemSource);
            Assert.Equal("80000.00", row.OcStrkPrc);
            Assert.Equal((830002L, 830003L), (row.CallScripCode, row.PutScripCode));
            Assert.Equal(("1200.00", "30", "1250.00", "10"), (row.CBRate, row.CBQty, row.CORate, row.COQty));
            Assert.Equal(("1250.00", "+50.00", "10"), (row.CLTP, row.CChg, row.CCallOI));
            Assert.Equal(("400.00", "10", "", ""), (row.PBRate, row.PBQty, row.PLTP, row.PPutOI));
            // The row of the strike nearest the index and those above it: the call side's colour.
            Assert.Equal(("#fcf8cf", "#7af5bd"), (row.Color_CCallOI, row.Color_PPutOI));

            // The index moves the underlying's value; the grid's timer brings the book's changes.
            MainWindowVM.indicesBroadCast += chain.objIndicesBroadCastProcessor_OnBroadCastRecievedNewBow;
            try
            {
                Place(532540, "Sell", "10", "3520.00");
                Place(532540, "Buy", "10", "3520.00");
                Assert.True(ServerSession.Eventually(() => chain.AssetValue != "80000.00"));
                Assert.Equal((BroadcastMasterMemory.objIndexDetailsConDict[1].IndexValue / 100.0).ToString("0.00"), chain.AssetValue);
            }
            finally
            {
                MainWindowVM.indicesBroadCast -= chain.objIndicesBroadCastProcessor_OnBroadCastRecievedNewBow;
            }
            Place(830002, "Buy", "10", "1250.00");
            // The open interest is broadcast with the trade, the book's picture after it.
            Assert.True(ServerSession.Eventually(() => BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(830002, out var call) && call.OI == 20 && call.Det.Length > 0 && call.Det[0].SellRate_l == 0));
            chain.DataGridTimer_ElapsedOptionGrid(null, null);
            Assert.Equal(("20", "", ""), (row.CCallOI, row.CORate, row.COQty));
            Assert.Equal("20", chain.TextBlockTotalCallOI);
        }

        [Fact]
        public void ATradeOfTheQuantityItsGroupsAlertSetsReachesTheAlertCatcher()
        {
            // At logon the settings and the catcher are made through their windows, unshown
            // (MainWindowVM.RegisterBroadcastWindows), which can't be made here: the test gives
            // group A's quantity as the settings' SetAlertMemory gives a 1 (100 shares). The
            // catcher's view model makes its rows and the alert history, then stops where it sets
            // the fonts of its window's grids.
            string history = Path.Combine(Environment.CurrentDirectory, "LogFiles", "Tws", "ALERTSLOG.CSV");
            if (File.Exists(history))
                File.Delete(history);   // an earlier run's, which the catcher would show again
            Assert.Throws<NullReferenceException>(() => new AlertCatcherVM());
            SubscribeAlertMemory.objValueQtyGroup["A"] = new ValueQtyDataClass { Quantity = 1 * 100 };
            try
            {
                Place(532540, "Sell", "100", "3500.00");
                Place(532540, "Buy", "100", "3500.00");
                Assert.True(ServerSession.Eventually(() => AlertCatcherVM.AlertCatcherCollectionValQty.Count > 0));
                AlertCatcherModel row = Assert.Single(AlertCatcherVM.AlertCatcherCollectionValQty);
                // The figures the catcher's grid shows: the trade's value over the setting (in
                // crores), its quantity over the setting, and its quantity.
                Assert.Equal(("TCS", "Quantity", "A", "3500.00"), (row.ScripId, row.Type, row.Group, row.Ltp));
                Assert.Equal(("0.04", "0", "100"), (row.DiffValueStr, row.DiffQuantityStr, row.DayVolume));
                // The row went to the alert history too, which the program's close writes.
                AlertCatcherVM.AlertHistorySave_MainwindowClose();
                string[] lines = File.ReadAllLines(history);
                Assert.Equal(3, lines.Length);
                Assert.EndsWith(",TCS,Quantity,3500.00,0.04,0,100,0.00,A,S", lines[2]);
            }
            finally
            {
                SubscribeAlertMemory.objValueQtyGroup.Clear();
            }
        }

        [Fact]
        public void TheBulletinBoardShowsTheNoticesTheExchangePosts()
        {
            ZALVITROBulletinsBoardVM board = new ZALVITROBulletinsBoardVM();
            int changes = 0;
            board.PropertyChanged += (x, e) => { if (e.PropertyName == "BulletinText") changes++; };

            _session.Server.PostBulletin("Trading in scrip 500112 is suspended from 14:00");
            _session.Server.PostBulletin("Settlement holiday on 25-12-2026");

            // The board tells of a notice once it holds it.
            Assert.True(ServerSession.Eventually(() => changes == 2 && board.BulletinText.Contains("Settlement holiday on 25-12-2026")));
            string[] lines = board.BulletinText.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.EndsWith("  Trading in scrip 500112 is suspended from 14:00", lines[lines.Length - 2]);
            Assert.Matches(@"^\d\d:\d\d:\d\d  Settlement holiday", lines[lines.Length - 1]);
            Assert.Equal(2, changes);
        }
    }

    /// <summary>
    /// The session window follows the stand-in's trading hours (its Market.ini [Session]).
    /// </summary>
    [Collection("Market")]
    public class StandInSessionTests
    {
        [Fact]
        public void TheSessionWindowGetsTheSessionTheTradingHoursMoveTo()
        {
            using (var session = new ServerSession())
            using (new KeptSettings())
            {
                // The market opens two seconds from now.
                string open = DateTime.Now.AddSeconds(2).ToString("HH:mm:ss");
                File.WriteAllLines(Path.Combine(Path.GetDirectoryName(session.UsersFile), "Market.ini"), new[] { "[Session]", "Open=" + open, "Close=23:59:59", "PostClose=23:59:59" });
                StandInBroadcastTests.SaveFeedAddress(session.Server.StartBroadcast(0));
                try
                {
                    MainWindowVM.GetInstance.StartBroadCast();
                    Assert.True(ServerSession.Eventually(() => SessionVM.SessionCollection.ToArray().FirstOrDefault()?.SessionType == "Pre-open"));

                    Assert.True(ServerSession.Eventually(() => SessionVM.SessionCollection.ToArray().FirstOrDefault()?.SessionType == "Continuous"));
                    Assert.True(string.CompareOrdinal(SessionVM.SessionCollection.ToArray().First().Time, open) >= 0);
                }
                finally
                {
                    MainWindowVM.objBroadcastClient.Stop();
                    session.Server.StopBroadcast();
                }
            }
        }
    }
}
