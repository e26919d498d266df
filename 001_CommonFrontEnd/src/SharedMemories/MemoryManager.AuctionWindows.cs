using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Auction;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// Auction: opening the auction windows by their screen name.
    /// </summary>
    public static partial class MemoryManager
    {
        /// <summary>
        /// Shows the auction window named (ConstantMessages), creating it on first use.
        /// </summary>
        public static void OpenAuctionScreen(string screenName)
        {
            Window window = null;
            if (screenName == ConstantMessages.AuctionTouchline)
                window = Application.Current.Windows.OfType<AuctionTouchLine>().FirstOrDefault() ?? new AuctionTouchLine();
            else if (screenName == ConstantMessages.AuctionOfferEntry)
                window = Application.Current.Windows.OfType<AuctionOfferEntry>().FirstOrDefault() ?? new AuctionOfferEntry();
            else if (screenName == ConstantMessages.AuctionPending)
                window = Application.Current.Windows.OfType<AuctionPending>().FirstOrDefault() ?? new AuctionPending();
            if (window == null)
                return;
            window.Show();
            window.Activate();
        }
    }
}
