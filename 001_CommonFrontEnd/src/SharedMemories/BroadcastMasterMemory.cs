using System.Collections.Concurrent;
using BroadcastReceiver;
using IdicesDetailsMain = CommonFrontEnd.Model.IdicesDetailsMain;

namespace BroadcastMaster
{
    /// <summary>
    /// The market data received from the broadcast feed: the market picture of each scrip and of
    /// each auction, the index values, and the BOW dummy order details.
    /// </summary>
    public static class BroadcastMasterMemory
    {
        public static ConcurrentDictionary<int, ScripDetails> objScripDetailsConDict = new ConcurrentDictionary<int, ScripDetails>();
        public static ConcurrentDictionary<int, AUCTIONMPBDETNFCAST> objScripDetailsConDictAuction = new ConcurrentDictionary<int, AUCTIONMPBDETNFCAST>();
        public static ConcurrentDictionary<int, IdicesDetailsMain> objIndexDetailsConDict = new ConcurrentDictionary<int, IdicesDetailsMain>();
        public static ConcurrentDictionary<string, BowOrderDetails> DummyBOWOrderDetailsDictionary = new ConcurrentDictionary<string, BowOrderDetails>();
        public static ConcurrentDictionary<long, long> DummyScripCodeToBOWInternalTokenDictionary = new ConcurrentDictionary<long, long>();
    }
}
