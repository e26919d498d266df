using System.Linq;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using Xunit;

namespace CommonFrontEnd.Tests.Trades
{
    /// <summary>
    /// Net positions as UMSProcessor computes them from each trade stored (MemoryManager.TradeStored),
    /// the memories the scrip-wise and client-wise windows show.
    /// </summary>
    [Collection("Trade memories")]
    public class NetPositionTests
    {
        private const long Scrip = 500325;

        private static TradeUMS Trade(string side, string client, int qty, long price, uint tradeId)
        {
            // As BaseProcessor.ProcessRawResponse fills a trade: price in paise, two decimals.
            return new TradeUMS
            {
                ScripCode = Scrip, ScripID = "RELIANCE", ScripName = "RELIANCE INDUSTRIES", BSFlag = side,
                Client = client, ClientType = "CLIENT", TraderId = 7, LastQty = qty, LastPx = price, Rate = price,
                DecimalLocator = 2, QuantityMultiplier = 1, TradeID = tradeId,
                UniqueTradeKey = string.Format("{0}_{1}_{2}", Scrip, tradeId, side)
            };
        }

        [Fact]
        public void TwoBuysAndASellGiveTheScripWiseAndClientWisePositions()
        {
            UtilityLoginDetails.GETInstance.Role = "Trader";
            UtilityLoginDetails.GETInstance.TraderId = 7;
            MasterSharedMemory.objScripMasterDictAll[Scrip] = new ScripMasterAll { ScripCode = Scrip, ScripId = "RELIANCE", statergyID = -1, QuantityMultiplier = 1, Precision = 2 };
            MemoryManager.NetPositionSWDemoDict.Clear();
            MemoryManager.NetPositionCWDemoDict.Clear();

            MemoryManager.TradeStored(Trade("B", "C1", 100, 250000, 1));
            MemoryManager.TradeStored(Trade("B", "C2", 50, 260000, 2));
            MemoryManager.TradeStored(Trade("S", "C1", 40, 270000, 3));

            // Client-wise: one position per client and scrip.
            var clientWise = MemoryManager.NetPositionCWDemoDict.Values.Cast<NetPosition>().OrderBy(x => x.ClientId).ToList();
            Assert.Equal(new[] { "C1", "C2" }, clientWise.Select(x => x.ClientId).ToArray());
            NetPosition c1 = clientWise[0];
            Assert.Equal(100, c1.BuyQty);
            Assert.Equal(40, c1.SellQty);
            Assert.Equal(60, c1.NetQty);
            // Rates are kept at four decimals: 2500.0000 bought, 2700.0000 sold.
            Assert.Equal(25000000, c1.AvgBuyRate);
            Assert.Equal(27000000, c1.AvgSellRate);
            // 40 matched at 200 a share, also at four decimals.
            Assert.Equal(8000L * 10000, c1.RealPL);
            Assert.Equal(50, clientWise[1].NetQty);
            Assert.Equal(0, clientWise[1].RealPL);

            // Scrip-wise: the same trades by scrip (and client, as the trader's key has it).
            var scripWise = MemoryManager.NetPositionSWDemoDict.Values.Cast<NetPosition>().Where(x => x.ScripCode == Scrip).ToList();
            Assert.Equal(150, scripWise.Sum(x => x.BuyQty));
            Assert.Equal(40, scripWise.Sum(x => x.SellQty));
            Assert.Equal(110, scripWise.Sum(x => x.NetQty));

            // Fast order entry's figure for the scrip: net value at the scrip's two decimals.
            ScripNetPosition forOrderEntry = MemoryManager.ScripNetPosConDict[Scrip];
            Assert.Equal(110, forOrderEntry.NetQty);
            Assert.Equal((250000.0 * 100 + 260000.0 * 50 - 270000.0 * 40), forOrderEntry.NetValue_d, 6);
        }

        [Fact]
        public void TradesOfAScripOutsideTheMasterOrOfAStrategyAreNotCounted()
        {
            UtilityLoginDetails.GETInstance.Role = "Trader";
            UtilityLoginDetails.GETInstance.TraderId = 7;
            MasterSharedMemory.objScripMasterDictAll[532540] = new ScripMasterAll { ScripCode = 532540, statergyID = 3, QuantityMultiplier = 1, Precision = 2 };

            TradeUMS strategy = Trade("B", "C9", 10, 100000, 9);
            strategy.ScripCode = 532540;
            TradeUMS unknown = Trade("B", "C9", 10, 100000, 10);
            unknown.ScripCode = 999999;
            MemoryManager.TradeStored(strategy);
            MemoryManager.TradeStored(unknown);

            Assert.DoesNotContain(MemoryManager.NetPositionCWDemoDict.Values.Cast<NetPosition>(), x => x.ClientId == "C9");
            Assert.DoesNotContain(MemoryManager.NetPositionSWDemoDict.Values.Cast<NetPosition>(), x => x.ClientId == "C9");
        }
    }
}
