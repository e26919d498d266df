using System;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Trade;
using Xunit;

namespace CommonFrontEnd.Tests.Trades
{
    /// <summary>
    /// The scrip-wise and client-wise net position windows over the stand-in's trades, and
    /// their details' square-off, which opens fast order entry and fills it from the row.
    /// </summary>
    [Collection("Servers")]
    public class NetPositionWindowTests
    {
        /// <summary>
        /// Square-off opens fast order entry first, as the option chain does, then fills it from
        /// the row: its window can't be made here (Application.Current is null), so the square-off
        /// stops where it looks for it.
        /// </summary>
        private static void SquareOffOpensFastOrderEntry(ViewModel.RelayCommand command)
        {
            Exception stopped = Record.Exception(() => command.Execute(null));
            Assert.NotNull(stopped);
            Assert.StartsWith("at CommonFrontEnd.ViewModel.MainWindowVM.OpenFastOrderEntry()", stopped.StackTrace.Trim());
        }

        /// <summary>
        /// Fast order entry's view model as its window makes it: its own constructor, which stops
        /// where it wires the window's keys (no window here).
        /// </summary>
        internal static FastOrderEntryVM FastOrderEntry()
        {
            var entry = (FastOrderEntryVM)RuntimeHelpers.GetUninitializedObject(typeof(FastOrderEntryVM));
            Exception stopped = Record.Exception(() => typeof(FastOrderEntryVM).GetConstructor(Type.EmptyTypes).Invoke(entry, null));
            Assert.Contains("FastOrderEntryVM..ctor", stopped.InnerException.StackTrace.Trim().Split('\n')[0]);
            return entry;
        }

        [Fact]
        public void ScripWiseAndClientWiseWindowsShowTheTradesAndSquareOffFillsFastOrderEntry()
        {
            using (var session = TradeBookTests.LoggedOn(1, "Pass@123", "Trader"))
            {
                session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7501, "B", 30, 150000, "SQ1"));
                session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7502, "B", 20, 151000, "SQ1"));
                session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7503, "S", 45, 152000, "SQ1"));
                TradeBookTests.Stored("500010_7503_S");

                // Client-wise: the client's one position, 50 bought and 45 sold.
                NetPosition client = new NetPositionClientWiseVM().NetPositionCWCollection.Single(x => x.ClientId == "SQ1");
                Assert.Equal(50, client.BuyQty);
                Assert.Equal(45, client.SellQty);
                Assert.Equal(5, client.NetQty);

                NetPositionCWSWDetailsVM.SelectedClientId = "SQ1";
                var clientDetails = new NetPositionCWSWDetailsVM();
                clientDetails.SelectedRow = clientDetails.CWSWDetailsCollection.Single(x => x.ScripCode == 500010);
                Assert.Equal("1504.00", clientDetails.SelectedRow.AvgBuyRateString);
                SquareOffOpensFastOrderEntry(clientDetails.SquareOffCommand);
                // Then, as the square-off goes on once the window is open: fast order entry held a
                // lot-10 contract (its scrip code box), and takes the 5 of the lot-1 scrip.
                FastOrderEntryVM entry = FastOrderEntry();
                entry.FOESelectedScripCode = 830001;
                entry.FastBuySellWindow("Sell");
                Assert.Equal("10", entry.TotalQty);
                entry.PassByNetPositionClientWiseDetails(clientDetails.SelectedRow.ScripCode, clientDetails.SelectedRow);
                Assert.Equal(500010, entry.FOESelectedScripCode);
                Assert.Equal("5", entry.TotalQty);
                Assert.Equal(5, UtilityOrderDetails.GETInstance.SquareOffqty);
                Assert.Equal("SQ1", entry.ClientName);

                // Scrip-wise: the scrip's row holds this client's trades among others'; its
                // details list the client, whose square-off is the same 5.
                NetPosition scrip = new NetPositionScripWiseVM().NetPositionSWCollection.Single(x => x.ScripCode == 500010);
                Assert.True(scrip.BuyQty >= 50 && scrip.SellQty >= 45);
                NetPositionScripWiseDetailsVM.SelectedScripCode = 500010;
                var scripDetails = new NetPositionScripWiseDetailsVM();
                scripDetails.SelectedRow = scripDetails.ScripWiseDetailsCollection.Single(x => x.ClientID == "SQ1");
                Assert.Equal(5, scripDetails.SelectedRow.NetQty);
                SquareOffOpensFastOrderEntry(scripDetails.SquareOffCommand);
                entry.FOESelectedScripCode = 830001;
                entry.FastBuySellWindow("Sell");
                entry.PassByNetPositionScripWiseDetails(scripDetails.SelectedRow.ScripCode, scripDetails.SelectedRow);
                Assert.Equal("5", entry.TotalQty);
            }
        }
    }
}
