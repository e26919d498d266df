using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Trade;
using Xunit;

namespace CommonFrontEnd.Tests.Trades
{
    /// <summary>
    /// T4, T5: the scrip-wise and client-wise net position windows over the stand-in's trades, and
    /// their details' square-off handed to fast order entry.
    /// </summary>
    [Collection("Servers")]
    public class NetPositionWindowTests
    {
        /// <summary>
        /// Fast order entry's instance: its constructor also wires the keys of its window, which
        /// can't be made here, so the instance is made without it and given the rest of what the
        /// constructor does (profiled values, scrip and retention lists, a scrip selected).
        /// </summary>
        private static FastOrderEntryVM FastOrderEntry()
        {
            FieldInfo instance = typeof(FastOrderEntryVM).GetField("_getinstance", BindingFlags.NonPublic | BindingFlags.Static);
            if (instance.GetValue(null) == null)
            {
                var entry = (FastOrderEntryVM)RuntimeHelpers.GetUninitializedObject(typeof(FastOrderEntryVM));
                entry.InitializeProfiledValues();
                foreach (string step in new[] { "PopulateScripCode", "PopulateScripId", "PopulateRetentionTypes" })
                    typeof(FastOrderEntryVM).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entry, null);
                entry.ChangeFastOrderEntry(500010);
                instance.SetValue(null, entry);
            }
            return FastOrderEntryVM.GetInstance;
        }

        /// <summary>
        /// The square-off's last step sets the tab order of fast order entry's window
        /// (FastOrderEntryVM.SetTabindex), which names the window's controls and can't run here.
        /// </summary>
        private static void SquareOff(ViewModel.RelayCommand command)
        {
            try
            {
                command.Execute(null);
            }
            catch (TypeInitializationException)
            {
            }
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

                FastOrderEntryVM entry = FastOrderEntry();
                NetPositionCWSWDetailsVM.SelectedClientId = "SQ1";
                var clientDetails = new NetPositionCWSWDetailsVM();
                clientDetails.SelectedRow = clientDetails.CWSWDetailsCollection.Single(x => x.ScripCode == 500010);
                Assert.Equal("1504.00", clientDetails.SelectedRow.AvgBuyRateString);
                SquareOff(clientDetails.SquareOffCommand);

                Assert.Equal("5", entry.TotalQty);
                Assert.Equal("SQ1", entry.ClientName);
                Assert.Equal(500010, entry.FOESelectedScripCode);

                // Scrip-wise: the scrip's row holds this client's trades among others'; its
                // details list the client, whose square-off is the same 5.
                NetPosition scrip = new NetPositionScripWiseVM().NetPositionSWCollection.Single(x => x.ScripCode == 500010);
                Assert.True(scrip.BuyQty >= 50 && scrip.SellQty >= 45);
                NetPositionScripWiseDetailsVM.SelectedScripCode = 500010;
                var scripDetails = new NetPositionScripWiseDetailsVM();
                scripDetails.SelectedRow = scripDetails.ScripWiseDetailsCollection.Single(x => x.ClientID == "SQ1");
                entry.TotalQty = "";
                SquareOff(scripDetails.SquareOffCommand);
                Assert.Equal("5", entry.TotalQty);
            }
        }
    }
}
