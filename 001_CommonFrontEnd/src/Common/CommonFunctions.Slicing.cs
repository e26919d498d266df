using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Message tags of sliced orders (order slicing, baskets) and the slice records. A slicing
    /// run takes a sequence (PartialMsgTag = slice id × 1000 + run number) shared by its orders;
    /// each order's tag is 100000000 + PartialMsgTag × 1000 + its number in the run, so the run
    /// and slice id of any order or trade can be read back from its tag.
    /// </summary>
    public static partial class CommonFunctions
    {
        public const int SliceTagBase = 100000000;
        private const int SliceOrdersPerRun = 1000;
        private const int SliceRunsPerId = 1000;

        /// <summary>Last run number of each slice id.</summary>
        public static ConcurrentDictionary<int, int> SliceSequenceMemory = new ConcurrentDictionary<int, int>();
        /// <summary>Last order number of each run (PartialMsgTag).</summary>
        public static ConcurrentDictionary<int, int> SliceOrderMemory = new ConcurrentDictionary<int, int>();
        /// <summary>Order keys (scripcode_orderid) of each run (PartialMsgTag).</summary>
        public static ConcurrentDictionary<int, List<string>> SlicedOrderIDMemory = new ConcurrentDictionary<int, List<string>>();
        /// <summary>Last unique id of the time-based slices of each instruction (by split id) and of each normal batch.</summary>
        public static ConcurrentDictionary<int, int> InstituteTimeBasedUniqueIDMemory = new ConcurrentDictionary<int, int>();
        public static ConcurrentDictionary<int, int> NormalTimeBasedUniqueIDMemory = new ConcurrentDictionary<int, int>();

        #region Tags
        /// <summary>Next run of a slice id: its PartialMsgTag (slice id × 1000 + run 1..999).</summary>
        public static int GetSliceSquence(int sliceId)
        {
            int run = SliceSequenceMemory.AddOrUpdate(sliceId, 1, (key, last) => last >= SliceRunsPerId - 1 ? 1 : last + 1);
            return sliceId * SliceRunsPerId + run;
        }

        /// <summary>Slice id of the orders a screen sends (baskets 11, odd lot 12, order slicing 10).</summary>
        private static int SliceIdOfScreen(int screenId)
        {
            if (screenId == (int)Enumerations.InteractiveScreens.BasketOrder) return 11;
            if (screenId == (int)Enumerations.InteractiveScreens.OddLotEntry) return 12;
            return 10;
        }

        /// <summary>Starts the run numbers of a screen's slices again.</summary>
        public static void ResetSliceSquence(int screenId)
        {
            SliceSequenceMemory.TryRemove(SliceIdOfScreen(screenId), out _);
        }

        /// <summary>Message tag of the next order of a run.</summary>
        public static int CreateOrUpdateSliceOrderMemory(int partialMsgTag)
        {
            int number = SliceOrderMemory.AddOrUpdate(partialMsgTag, 1, (key, last) => last >= SliceOrdersPerRun - 1 ? 1 : last + 1);
            return SliceTagBase + partialMsgTag * SliceOrdersPerRun + number;
        }

        /// <summary>Run (PartialMsgTag) of a slice order's message tag.</summary>
        public static int GenerateSliceSequence(long messageTag)
        {
            if (messageTag <= SliceTagBase || messageTag > InstitutionTagBase)
                return 0;
            return (int)((messageTag - SliceTagBase) / SliceOrdersPerRun);
        }

        /// <summary>Slice id of a slice order's message tag.</summary>
        public static int GenerateSliceID(long messageTag)
        {
            return GenerateSliceSequence(messageTag) / SliceRunsPerId;
        }

        /// <summary>
        /// Takes note of a slice order or trade seen in a download (message 1092) or a trade
        /// (1095), so that new runs and tags follow the ones already used today.
        /// </summary>
        public static void UpdateOrderSliceMemories(string orderId, int messageTag, int messageType, string scripCode)
        {
            int run = GenerateSliceSequence(messageTag);
            if (run == 0)
                return;
            int sliceId = run / SliceRunsPerId;
            int runNumber = run % SliceRunsPerId;
            int orderNumber = (messageTag - SliceTagBase) % SliceOrdersPerRun;
            SliceSequenceMemory.AddOrUpdate(sliceId, runNumber, (key, last) => Math.Max(last, runNumber));
            SliceOrderMemory.AddOrUpdate(run, orderNumber, (key, last) => Math.Max(last, orderNumber));
            if (messageType == 1092 && !string.IsNullOrEmpty(orderId))
                UpdateSlicedOrderIDMemory(orderId, run, scripCode);
        }

        /// <summary>Records an order of a run by its order key (scripcode_orderid).</summary>
        public static void UpdateSlicedOrderIDMemory(string orderId, int partialMsgTag, string scripCode)
        {
            string key = string.Format("{0}_{1}", scripCode, orderId);
            List<string> keys = SlicedOrderIDMemory.GetOrAdd(partialMsgTag, id => new List<string>());
            lock (keys)
            {
                if (!keys.Contains(key))
                    keys.Add(key);
            }
        }
        #endregion

        #region Time-based slices
        /// <summary>Next unique id (1..) of the time-based slices of an instruction.</summary>
        public static int GetOrderSlicingInstituteTimeBasedUniqueID(int splitId, int step)
        {
            return (InstituteTimeBasedUniqueIDMemory.TryGetValue(splitId, out int last) ? last : 0) + Math.Max(step, 1);
        }

        public static void SetOrderSlicingInstituteTimeBasedUniqueID(int splitId, int uniqueId, int step)
        {
            InstituteTimeBasedUniqueIDMemory[splitId] = uniqueId;
        }

        /// <summary>Next unique id (1..) of the time-based slices of a normal batch.</summary>
        public static int GetOrderSlicingNormalTimeBasedUniqueID(int batch)
        {
            return (NormalTimeBasedUniqueIDMemory.TryGetValue(batch, out int last) ? last : 0) + 1;
        }

        public static void SetOrderSlicingNormalTimeBasedUniqueID(int batch, int uniqueId)
        {
            NormalTimeBasedUniqueIDMemory[batch] = uniqueId;
        }

        /// <summary>Appends the time-based slices waiting to be sent to the day's slice file (Log/TimeBasedSlices_yyyyMMdd.txt).</summary>
        public static void WriteTimeBasedOrderSliceDetailsIntoFile(IEnumerable<OrderModel> slices)
        {
            if (slices == null)
                return;
            try
            {
                var lines = slices.Where(x => x != null && !string.IsNullOrEmpty(x.TimeBasedIdentifier)).Select(x => string.Join(",",
                    x.TimeBasedIdentifier, x.ScripCode, x.Symbol, x.BuySellIndicator, x.OriginalQty, x.Price, x.ClientType, x.ClientId,
                    x.SliceTimer.ToString("HH:mm:ss"), x.TimeBasedStatus, x.isInstOrder ? x.SplitID : 0));
                AppendToLogFile("TimeBasedSlices", lines);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #endregion

        #region Slice records
        /// <summary>
        /// Records a basket submission (its slice reference, quantity and value) in the slice
        /// memory and the day's slice file (Log/SliceDetails_yyyyMMdd.txt).
        /// </summary>
        public static void WriteSliceDetailsinFile(OrderModel order, object basketValue, object basketQuantity)
        {
            if (order == null)
                return;
            try
            {
                string key = string.IsNullOrEmpty(order.SliceRefID) ? order.PartialMsgTag.ToString() : order.SliceRefID;
                SliceDetials details = MasterSharedMemory.objSliceDetailsDict.GetOrAdd(key, k => new SliceDetials());
                details.SliceRefID = key;
                details.PartialMsgTag = order.PartialMsgTag;
                details.FullMessageTag = order.MessageTag.ToString();
                details.SliceType = Enumerations.InteractiveScreens.BasketOrder.ToString();
                details.Value = Convert.ToString(basketValue);
                details.Qty = Convert.ToString(basketQuantity);
                details.BuySell = order.BuySellIndicator;
                details.scripID = order.Symbol;
                details.clientID = order.ClientId;
                details.clientType = order.ClientType;
                details.CPCode = order.ParticipantCode;
                AppendToLogFile("SliceDetails", new[] { string.Join(",", details.SliceRefID, details.PartialMsgTag, details.SliceType, details.Value, details.Qty,
                    details.BuySell, details.clientID, details.clientType, details.CPCode) });
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        private static void AppendToLogFile(string name, IEnumerable<string> lines)
        {
            string folder = Path.Combine(Environment.CurrentDirectory, "Log");
            Directory.CreateDirectory(folder);
            lock (SliceFileLock)
                File.AppendAllLines(Path.Combine(folder, name + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"), lines);
        }

        private static readonly object SliceFileLock = new object();
        #endregion
    }
}
