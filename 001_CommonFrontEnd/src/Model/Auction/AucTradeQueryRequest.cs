/*
 * Adds an int MsgTag_l alongside the uint MessageTag inherited from AuctionBaseTradeRequest.
 */
namespace CommonFrontEnd.Model.Auction
{
   public class AucTradeQueryRequest:AuctionBaseTradeRequest
    {
       int _msgTag_l;

       public int MsgTag_l
       {
           get { return _msgTag_l; }
           set { _msgTag_l = value; }
       }
    }
}
