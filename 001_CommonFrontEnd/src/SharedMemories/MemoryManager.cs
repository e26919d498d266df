using System.Collections.Concurrent;
using CommonFrontEnd.Global;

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

        /// <summary>
        /// The part of the trader's own file names that names him: member id, then trader id on five
        /// digits (member 123, trader 42: "12300042").
        /// </summary>
        public static string MemTrdFileName
        {
            get { return UtilityLoginDetails.GETInstance.MemberId + UtilityLoginDetails.GETInstance.TraderId.ToString().PadLeft(5, '0'); }
        }
    }
}
