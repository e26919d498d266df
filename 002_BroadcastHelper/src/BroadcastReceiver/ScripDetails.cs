namespace BroadcastReceiver
{
    /// <summary>
    /// The broadcast market picture of one scrip.
    /// </summary>
    public class ScripDetails
    {
    }

    /// <summary>
    /// The broadcast market picture of one auction.
    /// </summary>
    public class AUCTIONMPBDETNFCAST
    {
    }
}
