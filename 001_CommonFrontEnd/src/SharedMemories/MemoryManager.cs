using System.Collections.Concurrent;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The memories of the session: orders, trades and the tags of the requests sent.
    /// </summary>
    public static partial class MemoryManager
    {
        /// <summary>
        /// The day's trades, keyed by their place in arrival order.
        /// </summary>
        public static ConcurrentDictionary<int, object> TradeMemoryConDict = new ConcurrentDictionary<int, object>();
    }
}
