namespace CommonFrontEnd.Model.Trade
{
    /// <summary>
    /// State of the trade being processed: true while an online trade, false for a downloaded one.
    /// </summary>
    public static class UtilityTradeDetails
    {
        public static bool Onlinetrade { get; set; }
    }
}
