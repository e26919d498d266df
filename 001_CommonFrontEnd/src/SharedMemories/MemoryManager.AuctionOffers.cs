using System.Collections.Concurrent;
using CommonFrontEnd.Model.Auction;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// Auction: offers waiting for their reply and offers kept before a modify.
    /// </summary>
    public static partial class MemoryManager
    {
        public static ConcurrentDictionary<uint, AuctionOrderModel> AuctionDummyOrderMemory = new ConcurrentDictionary<uint, AuctionOrderModel>();
        public static ConcurrentDictionary<string, AuctionOrderModel> AuctionOrderBackupMemory = new ConcurrentDictionary<string, AuctionOrderModel>();
    }
}
