namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Texts and values shared by the windows.
    /// </summary>
    public static class ConstantMessages
    {
        public const string Visible = "Visible";
        public const string Collapsed = "Collapsed";

        #region Message box captions
        public const string Error = "Error";
        public const string Warning = "Warning";
        #endregion

        /// <summary>Role text of a chief dealer (institution role 1).</summary>
        public const string ChiefDealer = "Group Manager(CD)";

        /// <summary>Rate text of a market order ("MKT"); "/" is typed as its short form.</summary>
        public const string ORDER_TYPE_PF_CONV = "MKT";

        #region Auction screens (trader entitlement checks and screen openers)
        public const string AuctionOfferEntry = "AuctionOfferEntry";
        public const string AuctionPending = "AuctionPending";
        public const string AuctionPendingIntermediate = "AuctionPendingIntermediate";
        public const string AuctionTouchline = "AuctionTouchline";
        public const string AuctionTouchlineIntermediate = "AuctionTouchlineIntermediate";
        public const string AuctionBatchOrderFastorder = "AuctionBatchOrderFastorder";
        #endregion
    }
}
