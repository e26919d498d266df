namespace CommonFrontEnd.Processor.Auction
{
    /// <summary>
    /// Base of the auction order processors.
    /// </summary>
    public class AuctionOrderBaseProcessor
    {
    }
}
