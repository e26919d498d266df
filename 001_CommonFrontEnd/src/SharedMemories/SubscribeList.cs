using System.Collections.Concurrent;

namespace SubscribeList
{
    /// <summary>
    /// The scrips whose broadcast the program subscribes to, and the queues of market pictures
    /// received for them that the windows take their updates from.
    /// </summary>
    public static partial class SubscribeScripMemory
    {
        public static ConcurrentDictionary<int, SubscribeScrip> objMasterSubscribeScrip = new ConcurrentDictionary<int, SubscribeScrip>();
        public static ConcurrentDictionary<int, SubscribeScrip_Auction> objMasterSubscribeScrip_Auction = new ConcurrentDictionary<int, SubscribeScrip_Auction>();
        public static ConcurrentQueue<BroadcastReceiver.ScripDetails> SubscribeScripQueue = new ConcurrentQueue<BroadcastReceiver.ScripDetails>();
        public static ConcurrentQueue<BroadcastReceiver.AUCTIONMPBDETNFCAST> SubscribeScripQueue_Auction = new ConcurrentQueue<BroadcastReceiver.AUCTIONMPBDETNFCAST>();
    }

    /// <summary>
    /// One subscribed scrip; UpdateFlag_s is 1 while its updates are wanted.
    /// </summary>
    public class SubscribeScrip
    {
        public int ScripCode_l;
        public short UpdateFlag_s;
    }

    /// <summary>
    /// One subscribed auction scrip.
    /// </summary>
    public class SubscribeScrip_Auction
    {
        public int ScripCode_l;
        public short UpdateFlag_s;
    }
}
