/*
 * Carries an auction trade reply's header fields and reply text on top of the inherited
 * MessageTag; none of these properties raises change notifications.
 */
namespace CommonFrontEnd.Model.Auction
{
  public class TradeResponse:AuctionBaseTradeReply
  {
    private short _filler1;
    public ushort Exchange { get; set; }
    public ushort Market { get; set; }
    public short ReplyCode { get; set; }
    public ushort ApplTotalMsgCount { get; set; }
    public short Filler1
    {
      get { return _filler1; }
      set { _filler1 = value; }
    } 
    string _replyMsg;
    public string ReplyMsg
    {
        get { return _replyMsg; }
        set { _replyMsg = value; }
    }
  }
}
