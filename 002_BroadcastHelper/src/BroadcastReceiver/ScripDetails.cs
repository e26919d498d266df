/*
 * Plain data holders for the broadcast market picture. ScripDetails holds one scrip with its
 * best-five levels in Det, and AUCTIONMPBDETNFCAST holds one auction with its best cut-off rates.
 * Neither has logic of its own. Their array fields start empty rather than null, so a loop over
 * them before any broadcast arrives simply does nothing.
 */
namespace BroadcastReceiver
{
    /// <summary>
    /// The broadcast market picture of one scrip. Rates are in paise (in units of 10^-4 for
    /// currency), as the exchange sends them.
    /// </summary>
    public class ScripDetails
    {
        public int ScripCode_l;
        /// <summary>
        /// Null on a new instance, and ReadMarketPicture leaves it that way because the market
        /// picture frame does not carry it.
        /// </summary>
        public string Segment;
        public int OpenRate_l;
        public int PrevClosePrice_l;
        public int HighRate_l;
        public int LowRate_l;
        public int CloseRate_l;
        public int LastTradeRate_l;
        public long LastTradeQty_l;
        public int WtAvgRate_l;
        public long NoOfTrades_l;
        public long TradedVolume_l;
        public long TradedValue_l;
        public long TotBuyQty_l;
        public long TotSellQty_l;
        public int IndicativeEqPrice_l;
        public long IndicativeEqQuantity_l;
        public int LowerCktLmt_l;
        public int UpperCktLmt_l;
        public int LowerLimitExecutionPrice;
        public int UpperLimitExecutionPrice;
        public int BRP;
        public long CancelledBuyQty;
        public long CancelledBuyOrders;
        public long CancelledSellQty;
        public long CancelledSellOrders;
        /// <summary>
        /// Same meaning as in OpenInterestBroadcast. ReadMarketPicture does not fill these three
        /// fields.
        /// </summary>
        public long OI;
        public long OIValue;
        public long ChangeInOI;
        public short MarketType_s;
        public short SessionNo_s;
        public short LTP_HH_s;
        public short LTP_MM_s;
        public short LTP_SS_s;
        public char Unit_c;
        public char BlockDeal_c;
        public bool HasLppCome;
        /// <summary>
        /// Set true by ReadMarketPicture; false on a new instance.
        /// </summary>
        public bool HasBroadcastCome;
        /// <summary>
        /// Empty rather than null; ReadMarketPicture replaces it with an array sized from the
        /// stream's level count.
        /// </summary>
        public BestFive[] Det = new BestFive[0];
    }

    /// <summary>
    /// One level of a scrip's best five.
    /// </summary>
    public class BestFive
    {
        public int BuyRate_l;
        public long BuyQty_l;
        public long NoOfBidBuy_l;
        public int SellRate_l;
        public long SellQty_l;
        public long NoOfBidSell_l;
    }

    /// <summary>
    /// The broadcast market picture of one auction.
    /// </summary>
    public class AUCTIONMPBDETNFCAST
    {
        public int InstrumentCode_l;
        public int AuctionQty_l;
        public int CeilPrice_l;
        public int FloorPrice_l;
        public int CutoffRate_l;
        public long CumulativeQty_l;
        public short AuctionNumber_s;
        public short AuctionTradingSession_s;
        public short NoOfRecs_s;
        /// <summary>
        /// False on a new instance.
        /// </summary>
        public bool HasBroadcastCome;
        /// <summary>
        /// Starts empty. Nothing in this class ties its length to NoOfRecs_s.
        /// </summary>
        public AMPBESTCUT_OFF_RATES[] DetBestCutOffRates_sa = new AMPBESTCUT_OFF_RATES[0];
    }
}
