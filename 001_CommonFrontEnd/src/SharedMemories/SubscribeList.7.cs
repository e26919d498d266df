using System.Collections.Concurrent;
using CommonFrontEnd.ViewModel.PersonalDownload;

namespace SubscribeList
{
    /// <summary>
    /// Auction scrips whose broadcast is subscribed, by scrip code.
    /// </summary>
    public static partial class SubscribeScripMemory
    {
        public static ConcurrentDictionary<int, SubscribeScrip_Auction> objMasterSubscribeScrip_Auction = new ConcurrentDictionary<int, SubscribeScrip_Auction>();
    }
}
