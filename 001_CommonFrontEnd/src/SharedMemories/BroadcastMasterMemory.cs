namespace BroadcastMaster
{
    /// <summary>
    /// The market data received from the broadcast feed.
    /// </summary>
    public static class BroadcastMasterMemory
    {
    }
}
