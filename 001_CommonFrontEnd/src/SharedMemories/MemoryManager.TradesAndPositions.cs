using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Model.Trade;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// Trades and positions: the trade memories, the net positions computed from them and their
    /// totals.
    /// </summary>
    public static partial class MemoryManager
    {
        #region Trades
        public delegate void UpdateDataGridEventHandler(long count);

        /// <summary>
        /// Raised with the number of trades held each time a new trade is stored (TradeStored).
        /// </summary>
        public static event UpdateDataGridEventHandler OnTradeUMSRecieved;

        /// <summary>
        /// Raised for each new admin trade, for the AD2TR trade file.
        /// </summary>
        public static event Action<TradeUMS> OnAD2TRTradeReceived;

        public static int TradeCount = 0;

        /// <summary>
        /// Number of records the last end-of-download message announced.
        /// </summary>
        public static long EndOfDownloadCount = 0;

        /// <summary>
        /// Unique trade key (scrip, trade id, side) to the trade's slot in TradeMemoryConDict.
        /// </summary>
        public static Dictionary<string, int> OnlineTradesKeySet = new Dictionary<string, int>();

        /// <summary>
        /// Trades that arrived before their order, by "ScripCode_TransactionId".
        /// </summary>
        public static ConcurrentDictionary<string, List<object>> OnlineTradesParkMemory = new ConcurrentDictionary<string, List<object>>();

        public static void SetTradeCount(int count)
        {
            TradeCount = count;
        }

        /// <summary>
        /// Called once a new trade is in TradeMemoryConDict: brings the net positions and the
        /// position file's rows up to date and tells the trade windows.
        /// </summary>
        public static void TradeStored(TradeUMS oTradeUMS)
        {
            Processor.UMSProcessor.ProcessNetPositionCWDemo(oTradeUMS);
            ViewModel.Trade.NetPositionCWSWDetailsVM.StoreDetailRows();
            Processor.UMSProcessor.ProcessNetPositionSWDemo(oTradeUMS);
            UpdateScripNetPosition(oTradeUMS.ScripCode);
            OnTradeUMSRecieved?.Invoke(TradeMemoryConDict.Count);
        }

        public static void InvokeAD2TR(TradeUMS oTradeUMS)
        {
            OnAD2TRTradeReceived?.Invoke(oTradeUMS);
        }
        #endregion

        #region Net positions
        /// <summary>
        /// Net positions (NetPosition) client-wise, scrip-wise and their details, keyed as UMSProcessor builds them.
        /// </summary>
        public static ConcurrentDictionary<string, object> NetPositionCWDemoDict = new ConcurrentDictionary<string, object>();
        public static ConcurrentDictionary<string, object> NetPositionSWDemoDict = new ConcurrentDictionary<string, object>();
        public static ConcurrentDictionary<string, object> NetPositionCWDetailsDemoDict = new ConcurrentDictionary<string, object>();
        public static ConcurrentDictionary<string, object> NetPositionSWDetailsDemoDict = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Client-wise scrip-wise detail rows, as the details window shows them (for the position file).
        /// </summary>
        public static ConcurrentDictionary<string, CWSWDetailPositionModel> ClientScripDetNetPosConDict = new ConcurrentDictionary<string, CWSWDetailPositionModel>();

        /// <summary>
        /// Each scrip's net position over all its clients, as fast order entry shows it.
        /// </summary>
        public static ConcurrentDictionary<long, ScripNetPosition> ScripNetPosConDict = new ConcurrentDictionary<long, ScripNetPosition>();

        /// <summary>
        /// Sums the scrip-wise positions of a scrip; their values are at four decimals and are kept
        /// at the scrip's precision.
        /// </summary>
        public static void UpdateScripNetPosition(long scripCode)
        {
            var positions = NetPositionSWDemoDict.Values.OfType<NetPosition>().Where(x => x.ScripCode == scripCode).ToList();
            if (positions.Count == 0)
                return;
            int precision = MasterSharedMemory.objScripMasterDictAll.ContainsKey(scripCode) ? MasterSharedMemory.objScripMasterDictAll[scripCode].Precision : 2;
            var scrip = new ScripNetPosition
            {
                ScripCode = scripCode,
                NetQty = positions.Sum(x => x.NetQty),
                NetValue_d = positions.Sum(x => x.BuyValue - x.SellValue) / Math.Pow(10, 4 - precision)
            };
            ScripNetPosConDict.AddOrUpdate(scripCode, scrip, (key, old) => scrip);
            Processor.UMSProcessor.IntimateOrderEntryNetPosition?.Invoke(scripCode);
        }

        public static double TotalGrossBuyVal = 0;
        public static double TotalGrossSellVal = 0;
        public static double TotalGrossVal = 0;
        public static double TotalNetVal = 0;
        public static long NetRealPL = 0;
        public static long NetUnRealPL = 0;
        public static long NetPL = 0;
        #endregion

        #region Limits
        /// <summary>
        /// Raised when a group-wise limit reply updates a group.
        /// </summary>
        public static Action<GroupWiseLimitsModel> OnGroupwiseLimitReceive;
        #endregion
    }
}
