namespace SubscribeList
{
    /// <summary>
    /// The scrips whose broadcast the program subscribes to.
    /// </summary>
    public static partial class SubscribeScripMemory
    {
    }

    /// <summary>
    /// One subscribed scrip.
    /// </summary>
    public class SubscribeScrip
    {
    }
}
