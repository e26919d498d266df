namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Screen and message ids outside the order entry screens: the BOW order request line of the
    /// message window and the auction pending screen.
    /// </summary>
    public enum ScreenId { BowOrderRequest, AUCTION_PENDING = 14 }
}
