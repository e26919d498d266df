using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{
    /// <summary>
    /// Holds no state or behaviour beyond its constructor.
    /// </summary>
    class AuctionValbeNixcessor
    {
        public AuctionValbeNixcessor() { }
    }
}
