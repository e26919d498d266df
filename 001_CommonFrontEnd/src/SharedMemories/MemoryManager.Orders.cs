using CommonFrontEnd.Model.Order;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The order memories: the book of the day's orders, the copies kept while a modify or cancel
    /// is on its way, the orders parked under their message tag until the reply, and the trades
    /// parked until their order arrives.
    /// </summary>
    public static partial class MemoryManager
    {
        /// <summary>
        /// The day's orders by OrderKey.
        /// </summary>
        public static ConcurrentDictionary<string, OrderModel> OrderDictionary = new ConcurrentDictionary<string, OrderModel>();

        /// <summary>
        /// The order as it stood before a modify or cancel was sent, by OrderKey.
        /// </summary>
        public static ConcurrentDictionary<string, OrderModel> OrderDictionaryBackupMemory = new ConcurrentDictionary<string, OrderModel>();

        /// <summary>
        /// Orders sent and not yet answered, by message tag.
        /// </summary>
        public static ConcurrentDictionary<long, OrderModel> DummyOrderDictionary = new ConcurrentDictionary<long, OrderModel>();

        /// <summary>
        /// Texts of the exchange's restatement reasons, by reason code (Profile/ExecRestatementReason.csv),
        /// spoken when an order is restated.
        /// </summary>
        public static Dictionary<int, string> ExecRestatementReasonMemory = ReadExecRestatementReasons(
            System.IO.Path.Combine(System.Environment.CurrentDirectory, "Profile", "ExecRestatementReason.csv"));

        /// <summary>
        /// Reads "code,text" lines; a missing file gives an empty memory.
        /// </summary>
        public static Dictionary<int, string> ReadExecRestatementReasons(string file)
        {
            var reasons = new Dictionary<int, string>();
            if (!System.IO.File.Exists(file))
                return reasons;
            foreach (string line in System.IO.File.ReadAllLines(file))
            {
                int comma = line.IndexOf(',');
                int code;
                if (comma > 0 && int.TryParse(line.Substring(0, comma).Trim(), out code))
                    reasons[code] = line.Substring(comma + 1).Trim();
            }
            return reasons;
        }

        /// <summary>
        /// Raw order records waiting for the order queue thread.
        /// </summary>
        public static ConcurrentQueue<CommonFrontEnd.Common.RecordSplitter> OrderQueue = new ConcurrentQueue<CommonFrontEnd.Common.RecordSplitter>();

        /// <summary>
        /// The odd-lot order whose reply is awaited: its side (B/S) and action (A/U/D); the
        /// order processors read its reply as an odd-lot reply while isOddLotOrder is set.
        /// </summary>
        public static bool isOddLotOrder;
        public static string OddLotBuySell;
        public static string OddLotAUDCode;

        /// <summary>
        /// Raised when a scrip is chosen for order entry: the scrip code and the order entry
        /// style (Normal or Fast) it is for.
        /// </summary>
        public static System.Action<string, string> InvokeWindowOnScripCodeSelection;

        /// <summary>
        /// The slot of the request and reply counts that batch orders use.
        /// </summary>
        public static int StaticSlot = 0;

        /// <summary>
        /// Requests sent and replies received, by slot.
        /// </summary>
        public static ConcurrentDictionary<int, int[]> RequestReplyMappingMemory = new ConcurrentDictionary<int, int[]>();

        /// <summary>
        /// Counts a reply and/or a request in the slot.
        /// </summary>
        public static void UpdateRequestReplyMappingMemory(int slot, bool isReply, bool isRequest)
        {
            int[] counts = RequestReplyMappingMemory.GetOrAdd(slot, s => new int[2]);
            lock (counts)
            {
                if (isRequest)
                    counts[0]++;
                if (isReply)
                    counts[1]++;
            }
        }
    }
}
