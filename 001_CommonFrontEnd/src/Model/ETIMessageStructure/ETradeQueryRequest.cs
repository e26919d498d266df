/*
 * Carries only a message tag on top of EAuctionBaseTradeRequest, and the value is stored without
 * checks.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ETradeQueryRequest : EAuctionBaseTradeRequest
    {
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        
        

    }
}
