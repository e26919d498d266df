/*
 * Runs the market features against the masters read at start and against broadcast frames pushed
 * over a loopback TCP connection. The constructor opens a listener on a free port, points a
 * BroadcastClient at it and accepts its one socket, so Send writes raw frames that the client's
 * receive thread reads and passes on; Dispose stops all three. Effects that arrive on the
 * broadcast thread are checked through WaitFor, which polls for up to five seconds. Picture builds
 * market pictures whose rates are in hundredths, so an expected string is the rate divided by 100.
 * Many view models and memories are static, so tests undo what they subscribe or set in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Threading;
using BroadcastMaster;
using BroadcastReceiver;
using ScripDetails = BroadcastReceiver.ScripDetails;
using BestFive = BroadcastReceiver.BestFive;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.TWSBroadcast;
using CommonFrontEnd.UDPCin.Request.Signon;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Alerts;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Session;
using Xunit;

namespace CommonFrontEnd.Tests.Market
{
    /// <summary>
    /// The market jobs on the masters read at start and on the broadcast frames received over a
    /// loopback connection (the stand-in server's broadcast is not there yet: the test sends the
    /// frames the receiver reads).
    /// </summary>
    [Collection("Market")]
    public class MarketTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which the constructor reads back from
        /// LocalEndpoint.
        /// </summary>
        private readonly TcpListener _feed;
        private readonly BroadcastClient _client;
        /// <summary>
        /// The server end of the one connection; every frame a test sends is written here, in
        /// order, so the client reads the frames in the order they were sent.
        /// </summary>
        private readonly Socket _server;

        public MarketTests()
        {
            // The scrip names, indices and contracts the tests expect (RELIANCE, SENSEX, SBIN)
            // come from these masters, so they are read before any view model is made.
            MasterSharedMemory.ReadMarketMasters();
            _feed = new TcpListener(IPAddress.Loopback, 0);
            _feed.Start();
            _client = new BroadcastClient();
            // Start must connect before AcceptSocket: the accept blocks until the client has
            // dialled in.
            _client.Start("127.0.0.1", ((IPEndPoint)_feed.LocalEndpoint).Port);
            _server = _feed.AcceptSocket();
        }

        public void Dispose()
        {
            // The client is stopped before its peer socket closes and the listener stops.
            _client.Stop();
            _server.Close();
            _feed.Stop();
        }

        private void Send(byte[] frame)
        {
            _server.Send(frame);
        }

        /// <summary>
        /// Polls every 10 ms until the condition holds or five seconds pass, then asserts once
        /// more, so a condition that never holds fails the test instead of hanging it.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            DateTime until = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < until)
                Thread.Sleep(10);
            Assert.True(condition());
        }

        /// <summary>
        /// Open is 2500.00 and previous close 2480.00; high is at least 2510.00 and low at most
        /// 2490.00; volume is ltq × trades, value is ltq × trades × ltp, and the trade time is
        /// 10:15:30.
        /// </summary>
        private static ScripDetails Picture(int scripCode, int ltp, long ltq, long trades, int bestBuy, int bestSell)
        {
            ScripDetails s = new ScripDetails
            {
                ScripCode_l = scripCode, OpenRate_l = 250000, PrevClosePrice_l = 248000, HighRate_l = Math.Max(ltp, 251000),
                LowRate_l = Math.Min(ltp, 249000), LastTradeRate_l = ltp, LastTradeQty_l = ltq, NoOfTrades_l = trades,
                TradedVolume_l = ltq * trades, TradedValue_l = ltq * trades * ltp, LTP_HH_s = 10, LTP_MM_s = 15, LTP_SS_s = 30
            };
            // Five levels: buy rates step down by 5 (0.05) from bestBuy with quantities 100 to
            // 500, sell rates step up by 5 from bestSell with quantities 50 to 250.
            s.Det = Enumerable.Range(0, 5).Select(i => new BestFive
            {
                BuyRate_l = bestBuy - i * 5, BuyQty_l = 100 * (i + 1), NoOfBidBuy_l = i + 1,
                SellRate_l = bestSell + i * 5, SellQty_l = 50 * (i + 1), NoOfBidSell_l = i + 1
            }).ToArray();
            return s;
        }

        [Fact]
        public void TouchlineAndBestFiveFollowTheMarketPictureBroadcast()
        {
            ScripInsertUC_VM insert = new ScripInsertUC_VM { ScripText = "RELIANCE" };
            MarketWatchVM.Listen();
            // Add may find the scrip already on the watch from an earlier test, so a row already
            // there is accepted too.
            Assert.True(insert.Add() || MarketWatchVM.TouchlineCollection.Any(x => x.Scriptcode1 == 500325));
            // A code with no master entry is not added.
            Assert.False(MarketWatchVM.AddScrip(999999));
            BestFiveVM.SelectedScripCode = 500325;
            BestFiveVM bestFive = BestFiveVM.GetInstance;

            // Last trade 2510.50, best bid 2510.00, best offer 2511.00, three trades.
            Send(BroadcastMessage.WriteMarketPicture(Picture(500325, 251050, 10, 3, 251000, 251100)));

            // The row is taken before the picture is handled; WaitFor then polls the same row's
            // properties as they change.
            MarketWatchModel row = MarketWatchVM.TouchlineCollection.First(x => x.Scriptcode1 == 500325);
            // The row takes the picture field by field, the change last.
            WaitFor(() => row.LTP1 == "2510.50" && row.ChangePercentage == "1.23");
            Assert.Equal("RELIANCE", row.ScriptId1);
            Assert.Equal("2510.00", row.BuyRate1);
            Assert.Equal("2511.00", row.SellRate1);
            Assert.Equal(3, row.NoOfTrds);
            WaitFor(() => bestFive.ScripSummary.LastTradePrice == "2510.50");
            // 251000, 250995, 250990, 250985 and 250980 divided by 100.
            Assert.Equal(new[] { "2510.00", "2509.95", "2509.90", "2509.85", "2509.80" }, bestFive.BestFiveCollection.Select(x => x.BuyRate));
            // The fifth level's sell quantity is 50 × 5 = 250.
            Assert.Equal(250, bestFive.BestFiveCollection[4].OfferQty);
            Assert.True(BroadcastMasterMemory.objScripDetailsConDict[500325].HasBroadcastCome);
        }

        [Fact]
        public void AnIndexValueReachesItsListenersTheTickerAndTheIndexDetails()
        {
            List<IdicesDetailsMain> heard = new List<IdicesDetailsMain>();
            Action<IdicesDetailsMain> listener = x => { lock (heard) heard.Add(x); };
            // Removing first and then adding leaves the handler subscribed exactly once, whether
            // or not an earlier test subscribed it.
            BroadcastProcessor.OnIndex -= MainWindowVM.OnIndicesBroadcast;
            BroadcastProcessor.OnIndex += MainWindowVM.OnIndicesBroadcast;
            indexDetailsVM details = new indexDetailsVM();
            // After the index details: the test hears the index once they have taken it.
            MainWindowVM.indicesBroadCast += listener;
            try
            {
                // 8080000 against a previous close of 8000000 gives 80800.00, a change of 800.00
                // and +1.00%.
                Send(new IndexBroadcast { IndexCode = 1, IndexValue = 8080000, PreviousIndexClose = 8000000, IndexHigh = 8100000, IndexLow = 7990000, IndexOpen = 8000000, Session = 1, Hour = 11 }.Write());

                WaitFor(() => { lock (heard) return heard.Any(x => x.IndexCode == 1 && x.IndexValue == 8080000); });
                // The listeners run one after another on the broadcast's thread.
                WaitFor(() => MainWindowVM.GetInstance.IndexTicker == "SENSEX 80800.00 (+1.00%)");
                WaitFor(() => details.IndicesCollection.Any(x => x.IndexCode == 1 && x.IndexValue == 80800.00));
                Assert.Equal(1.0, BroadcastMasterMemory.objIndexDetailsConDict[1].IndexChangeValue);
                Assert.Equal("SENSEX", BroadcastMasterMemory.objIndexDetailsConDict[1].IndexId);
                AllIndicesModel row = details.IndicesCollection.First(x => x.IndexCode == 1);
                Assert.Equal(80800.00, row.IndexValue);
                Assert.Equal("800.00", row.chngInValue);
                Assert.Equal("S&P BSE SENSEX", row.IndexName);
            }
            finally
            {
                // Unsubscribed so later tests' index frames don't reach this test's list.
                MainWindowVM.indicesBroadCast -= listener;
            }
        }

        [Fact]
        public void AnAlertIsRaisedWhenATradeCrossesItsSettingAndNotWhenItDoesNot()
        {
            List<AlertCatcherData> alerts = new List<AlertCatcherData>();
            Action<AlertCatcherData> listener = x => { lock (alerts) alerts.Add(x); };
            int pictures = 0;
            // Counts only this scrip's pictures, so frames from other tests don't advance the
            // count.
            Action<ScripDetails> passedOn = x => { if (x.ScripCode_l == 500112) Interlocked.Increment(ref pictures); };
            BroadcastProcessor.OnAlert += listener;
            BroadcastProcessor.OnMarketPicture += passedOn;
            SubscribeAlertMemory.objAlertCatcherSet["VOL-QTY"] = false;
            // The scrip's trades start here, whatever an earlier test broadcast.
            BroadcastMasterMemory.objScripDetailsConDict.TryRemove(500112, out _);
            // Group A: trades of 5 lakh rupees and more.
            SubscribeAlertMemory.objValueQtyGroup["A"] = new ValueQtyDataClass { Value = 500000, Quantity = 0 };
            try
            {
                // Last trade 100 × 800.00 = 80,000 rupees, below the group's 500,000.
                Send(BroadcastMessage.WriteMarketPicture(Picture(500112, 80000, 100, 1, 79900, 80100)));   // 80,000 rupees
                // Last trade 1000 × 800.00 = 800,000 rupees, 300,000 above the setting, and the
                // trade count moves from 1 to 2.
                Send(BroadcastMessage.WriteMarketPicture(Picture(500112, 80000, 1000, 2, 79900, 80100)));  // 8 lakh rupees
                // The same trade count as before, so this picture carries no new trade to check.
                Send(BroadcastMessage.WriteMarketPicture(Picture(500112, 80000, 1000, 2, 79900, 80100)));  // no new trade

                // A picture's alerts are raised before the picture is passed on to the windows.
                WaitFor(() => Volatile.Read(ref pictures) == 3);
                AlertCatcherData[] raised;
                lock (alerts) raised = alerts.Where(x => x.ScripCode == 500112).ToArray();
                // Only the second picture raises an alert.
                Assert.Single(raised);
                Assert.Equal("Value", raised[0].AlertType);
                Assert.Equal(800000UL, raised[0].Value);
                Assert.Equal(300000UL, raised[0].DiffValue);
                Assert.Equal("A", raised[0].Group);
            }
            finally
            {
                BroadcastProcessor.OnAlert -= listener;
                BroadcastProcessor.OnMarketPicture -= passedOn;
                // Clear removes every group, not only the one this test set.
                SubscribeAlertMemory.objValueQtyGroup.Clear();
            }
        }

        [Fact]
        public void AWatchTheTouchlineSavesIsAWatchListOfTheAlertSettings()
        {
            // The settings' view model as the logon makes it, once, through its window: its
            // constructor fills the watch lists, then stops where it selects in the window's grids.
            AlertCatcherSettingVM settings = (AlertCatcherSettingVM)RuntimeHelpers.GetUninitializedObject(typeof(AlertCatcherSettingVM));
            Assert.Throws<TargetInvocationException>(() => typeof(AlertCatcherSettingVM).GetConstructor(Type.EmptyTypes).Invoke(settings, null));
            // The watch saved below does not exist yet when the constructor reads the lists.
            Assert.DoesNotContain("Alert watch", settings.AlertScripProfilingCombo);
            MarketWatchVM.SelectWatch("Alert watch");
            MarketWatchVM.AddScrip(532540);
            MarketWatchVM.AddScrip(830002);
            // The save writes the watch to a file named after it in MarketWatchPath, which the
            // finally deletes.
            MarketWatchVM.OnClickOfSaveProfileSelection(null);
            try
            {
                // What showing the window (AlertCatcherSetting's IsVisibleChanged) runs.
                settings.PopulatingScripProfilingDropDown();
                Assert.Contains("Alert watch", settings.AlertScripProfilingCombo);
                // The settings read the watch's scrip codes as longs, the market watch as ints.
                Assert.Equal(new long[] { 532540, 830002 }, settings.GetScripIdfromMarketWatch("Alert watch"));
                MarketWatchVM.ReadWatches();
                Assert.Equal(new[] { 532540, 830002 }, MarketWatchVM.Watches["Alert watch"]);
            }
            finally
            {
                System.IO.File.Delete(System.IO.Path.Combine(MarketWatchVM.MarketWatchPath, "Alert watch.csv"));
                // Later tests add scrips to the default watch again.
                MarketWatchVM.SelectWatch("Default");
            }
        }

        [Fact]
        public void OwnPriceAlertsNeedTheRateToReachTheirLimit()
        {
            // Price alerts on, with an upper limit of 4000.00 and a lower one of 3000.00.
            SubscribeAlertMemory.objCustomScrip[532540] = new CustomScripDataClass { PriceSelected = true, UpperPrice = 400000, LowerPrice = 300000 };
            try
            {
                // 3999.95 stays below the upper limit; there is no previous picture.
                ScripDetails below = Picture(532540, 399995, 10, 1, 0, 0);
                Assert.DoesNotContain(AlertChecker.Check(null, below), x => x.AlertType == "MyHigh");
                // Exactly 4000.00 reaches the limit; the trade count goes from 1 to 2 against the
                // previous picture.
                ScripDetails above = Picture(532540, 400000, 10, 2, 0, 0);
                Assert.Contains(AlertChecker.Check(below, above), x => x.AlertType == "MyHigh");
            }
            finally
            {
                SubscribeAlertMemory.objCustomScrip.Clear();
            }
        }

        [Fact]
        public void ScripHelpAndScripSearchFindAScripByCodeAndByName()
        {
            // A numeric search text finds the scrip by code.
            ScripHelpVM help = new ScripHelpVM { SearchText = "500112" };
            help.Search();
            Assert.Equal("SBIN", Assert.Single(help.EquityCollection).ScripId);
            // Lower-case text finds the scrip by its name.
            help.SearchText = "tata consultancy";
            help.Search();
            Assert.Equal(532540, Assert.Single(help.EquityCollection).SCID);
            help.SearchText = "SENSEX";
            // Changing the segment re-runs the search on SENSEX's contracts, three of them in the
            // masters.
            help.SelectedSegment = "Derivative";
            Assert.Equal(3, help.DerivativeCollection.Count);
            Assert.Equal("80000.00", help.DerivativeCollection.First(x => x.ContractTokenNum == 830002).StrikePrice);

            ScripNameSearchVM search = new ScripNameSearchVM { ScripName = "bank" };
            search.Submit();
            Assert.Equal(500112, Assert.Single(search.ScripCollection).SCID);
            // By ISIN the text is matched against the ISIN code instead of the name.
            search.SearchBy = "ISIN";
            search.ScripName = "INE002A01018";
            search.Submit();
            Assert.Equal("RELIANCE", Assert.Single(search.ScripCollection).ScripId);
            search.ScripName = "NOSUCHSCRIP";
            search.Submit();
            Assert.Empty(search.ScripCollection);
            Assert.Equal("No scrip found.", search.ErrorMessage);
        }

        [Fact]
        public void CorporateActionsAreListedFromTheMasters()
        {
            CorporateActionVM actions = new CorporateActionVM();
            // With no filter every corporate action in the masters is listed.
            Assert.Equal(3, actions.CorporateActionCollection.Count);
            actions.Scrip = "RELIANCE";
            actions.Show();
            var action = Assert.Single(actions.CorporateActionCollection);
            Assert.Equal("DIVIDEND - RS 10 PER SHARE", action.purposeOrEvent);
            Assert.Equal("A", action.Group);
            actions.Scrip = "";
            // A lower-case purpose still matches the action listed for that scrip.
            actions.Purpose = "bonus";
            actions.Show();
            Assert.Equal(532540, Assert.Single(actions.CorporateActionCollection).scripCode);
        }

        [Fact]
        public void NewsOpenInterestSessionVaRAndRBIRateWindowsAreFilledFromTheBroadcast()
        {
            // The windows subscribe before the frames are sent, or the frames would pass unseen.
            NewsVM.Listen();
            SessionVM.Listen();
            VarPercentageBroadcastVM.Listen();
            RBIReferanceRateVM.Listen();
            OpenInterestVM openInterest = OpenInterestVM.GetInstance;

            Send(new NewsBroadcast { Category = 1, NewsId = 77, Headline = "Trading holiday", Url = "https://news.example/77" }.Write());
            Send(new OpenInterestBroadcast { ScripCode = 830001, OI = 1200, OIValue = 9600000000, ChangeInOI = 150 }.Write());
            Send(new SessionMessage { SessionNo = 1, StartEnd = 'S', Hour = 9, Minute = 15 }.Write());
            Send(new VarPercentageMessage { ScripCode = 500209, VarIMPercentage = 1250, ELMPercentage = 350, Identifier = 'V' }.Write());
            Send(new RBIReferenceRateBroadcast { AssetCode = 1, AssetId = "USDINR", Price = 845123, Date = "13-Dec-2026" }.Write());

            // The broadcast's thread handles the frames in turn, each to its end, and adds to the
            // windows' lists as it goes: once the last frame is in, the lists are read as it left them.
            WaitFor(() => RBIReferanceRateVM.RBIRateMemory.ContainsKey(1));
            WaitFor(() => NewsVM.NewsCollection.ToArray().Any(x => x.NewsId == 77));
            Assert.Equal("Trading holiday", NewsVM.NewsCollection.ToArray().First(x => x.NewsId == 77).NewsHeadline);
            WaitFor(() => openInterest.OpenInterestCollection.ToArray().Any(x => x.SeriesCode == 830001));
            OpenInterestModel oi = openInterest.OpenInterestCollection.ToArray().First(x => x.SeriesCode == 830001);
            Assert.Equal(1200, oi.OI);
            // 9600000000 divided by 100.
            Assert.Equal(96000000m, oi.OIValue);
            Assert.Equal("SENSEX26DECFUT", oi.SeriesID);
            Assert.Equal(150, BroadcastMasterMemory.objScripDetailsConDict[830001].ChangeInOI);
            WaitFor(() => SessionVM.SessionCollection.ToArray().Any(x => x.Time == "09:15:00"));
            Assert.Equal("Continuous", SessionVM.SessionCollection.ToArray().First(x => x.Time == "09:15:00").SessionType);
            WaitFor(() => VarPercentageBroadcastVM.VarPercentageCollection.ToArray().Any(x => x.InstrumentCode == 500209));
            // 1250 divided by 100; the scrip ID comes from the masters.
            Assert.Equal("12.50", VarPercentageBroadcastVM.VarPercentageCollection.ToArray().First(x => x.InstrumentCode == 500209).VARIMPercetage);
            Assert.Equal("INFY", VarPercentageBroadcastVM.VarPercentageCollection.ToArray().First(x => x.InstrumentCode == 500209).ScripID);
            RBIReferanceRateVM rbi = new RBIReferanceRateVM();
            // The constructor starts a refresh timer; it is stopped so it does not run past the
            // test.
            RBIReferanceRateVM.RBIRefUpdateTimer.Stop();
            // 845123 divided by 10000.
            Assert.Equal("84.5123", rbi.RBIReferanceRateCollection.Single(x => x.AssetCode == 1).Price);
        }

        [Fact]
        public void HourlyStatisticsAddUpTheTradesOfEachHour()
        {
            // Added straight to the view model, without a broadcast; both pictures trade at
            // 10:15:30, so they share one hour.
            HourlyStatisticsVM hourly = new HourlyStatisticsVM { ScripCode = 500209 };
            ScripDetails first = Picture(500209, 150000, 10, 1, 0, 0);
            ScripDetails second = Picture(500209, 152000, 10, 3, 0, 0);
            hourly.Add(first);
            hourly.Add(second);
            HourlyStatisticsModel row = Assert.Single(hourly.HourlyStatisticsCollection);
            Assert.Equal("10:00-11:00", row.timeperiod);
            // Open is the first picture's last trade, high and close the second's.
            Assert.Equal("1500.00", row.open);
            Assert.Equal("1520.00", row.high);
            Assert.Equal("1520.00", row.close);
            // Trades and quantity are the second picture's totals: 3 trades and 10 × 3 = 30.
            Assert.Equal("3", row.trades);
            Assert.Equal("30", row.Qty);
        }
    
        [Fact]
        public void TheOptionCalculatorPricesOnTheUnderlyingsBroadcastAndFindsTheVolatilityOfAPremium()
        {
            Send(BroadcastMessage.WriteMarketPicture(Picture(500325, 251050, 10, 3, 251000, 251100)));
            Send(new IndexBroadcast { IndexCode = 1, IndexValue = 8000000, PreviousIndexClose = 8000000, Session = 1 }.Write());
            // Both values must be in the shared memory before the calculator reads its spot prices
            // from it.
            WaitFor(() => BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(500325, out var s) && s.LastTradeRate_l == 251050
                && BroadcastMasterMemory.objIndexDetailsConDict.TryGetValue(1, out var i) && i.IndexValue == 8000000);

            // The view model but its window (the constructor reads the window's expiry picker, so
            // the test gives the days to expiry itself).
            OptionCalculatorVM calculator = (OptionCalculatorVM)RuntimeHelpers.GetUninitializedObject(typeof(OptionCalculatorVM));
            OptionCalculatorVM.OptionCalculatorOutput = new ObservableCollection<OptionCalculatorModel>();
            calculator.ScripSelectedSegment = "Derivative";
            // Choosing the Derivative segment sets the European style and the first underlying,
            // RELIANCE, whose spot is its last trade.
            Assert.Equal("EU", calculator.StyleSelected);
            Assert.Equal("RELIANCE", calculator.UnderAssetSelected);
            Assert.Equal("2510.50", calculator.SpotPriceText);
            calculator.UnderAssetSelected = "SENSEX";
            Assert.Equal("80000.00", calculator.SpotPriceText);

            // The premium (Black-Scholes) and the volatility a premium implies, as the Calculate
            // button computes them: the button's handler itself reads the window's expiry picker,
            // a Windows Forms control that can't be loaded here. At the money, one year, 10%
            // interest, no dividend, 20% volatility.
            MethodInfo premium = typeof(OptionCalculatorVM).GetMethod("CalculatePremium", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo volatility = typeof(OptionCalculatorVM).GetMethod("CalculateVolatility", BindingFlags.NonPublic | BindingFlags.Instance);
            // Arguments: style, strike, spot, interest %, dividend %, volatility %, days to
            // expiry, option type.
            double call = (double)premium.Invoke(calculator, new object[] { "EU", 80000.0, 80000.0, 10.0, 0.0, 20.0, 365.0, "CALL" });
            double put = (double)premium.Invoke(calculator, new object[] { "EU", 80000.0, 80000.0, 10.0, 0.0, 20.0, 365.0, "PUT" });
            // The expected premiums for these inputs: about 10615.7 for the call and 3002.7 for
            // the put.
            Assert.InRange(call, 10614.7, 10616.7);
            Assert.InRange(put, 3001.7, 3003.7);
            // Put-call parity: C - P = S - K e^(-rT).
            Assert.Equal(80000 - 80000 * Math.Exp(-0.1), call - put, 1);
            // Past expiry an option is worth what it gives at once.
            Assert.Equal(5000.0, (double)premium.Invoke(calculator, new object[] { "EU", 75000.0, 80000.0, 10.0, 0.0, 20.0, 0.0, "CALL" }));
            Assert.Equal(0.0, (double)premium.Invoke(calculator, new object[] { "EU", 75000.0, 80000.0, 10.0, 0.0, 20.0, 0.0, "PUT" }));

            // The search's bounds are the view model's own (its field initializers, which the
            // test's view model skipped).
            calculator.MINSEED = 0.00001;
            calculator.MAXSEED = 100000.0;
            calculator.MAXCOUNT = 500;
            calculator.TOLERENCE = 0.00000001;
            // Feeding the 20% premiums back must give back about 20% volatility.
            Assert.InRange((double)volatility.Invoke(calculator, new object[] { "EU", 80000.0, 80000.0, 10.0, 0.0, call, 365.0, "CALL" }), 19.99, 20.01);
            Assert.InRange((double)volatility.Invoke(calculator, new object[] { "EU", 80000.0, 80000.0, 10.0, 0.0, put, 365.0, "PUT" }), 19.99, 20.01);
        }
    
        [Fact]
        public void ScripInfoShowsAScripOrAContractFromTheMasters()
        {
            // A cash scrip is shown from the scrip master.
            Assert.True(ScripInfoVM.GetInstance.Show(500112));
            Assert.Equal(("SBIN", "STATE BANK OF INDIA", "A", "INE062A01020"), (ScripInfoVM.GetInstance.Scrip.ScripId, ScripInfoVM.GetInstance.Scrip.ScripName, ScripInfoVM.GetInstance.Scrip.GroupName, ScripInfoVM.GetInstance.Scrip.IsinCode));
            // A derivative contract is not a cash scrip; the contract window shows it instead.
            Assert.False(ScripInfoVM.GetInstance.Show(830002));
            Assert.True(ScripInfo2VM.GetInstance.Show(830002));
            Assert.Equal(("SENSEX", "CE", "80000.00"), (ScripInfo2VM.GetInstance.Contract.UnderlyingAsset, ScripInfo2VM.GetInstance.Contract.OptionType, ScripInfo2VM.GetInstance.Contract.StrikePrice));
            // A code in no master shows nothing.
            Assert.False(ScripInfo2VM.GetInstance.Show(999999));
        }
    }
}
