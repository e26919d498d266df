namespace SubscribeList
{
    /// <summary>
    /// The scrips whose broadcast the program subscribes to.
    /// </summary>
    public static class SubscribeScripMemory
    {
    }

    /// <summary>
    /// One subscribed scrip.
    /// </summary>
    public class SubscribeScrip
    {
    }
}
