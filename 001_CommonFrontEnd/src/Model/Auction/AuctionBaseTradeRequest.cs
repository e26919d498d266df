/*
 * Base for auction trade requests; holds only a uint MessageTag.
 */
namespace CommonFrontEnd.Model.Auction
{
   public class AuctionBaseTradeRequest
   {
     uint _messageTag;

     public uint MessageTag
     {
       get { return _messageTag; }
       set { _messageTag = value; }
     }
   }
}
