/*
 * Base for auction trade replies; carries only a uint MessageTag, with no change notification.
 */
namespace CommonFrontEnd.Model.Auction
{
   public class AuctionBaseTradeReply
   {
      uint _messageTag;

      public uint MessageTag
      {
          get { return _messageTag; }
          set { _messageTag = value; }
      }
   }
}
