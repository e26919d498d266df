/*
 * Keeps the best five market picture of the single selected scrip: five fixed rows of bid and
 * offer levels plus a summary row, filled from a broadcast ScripDetails. The constructor
 * subscribes to BroadcastProcessor.OnMarketPicture and updates on the UI thread only for
 * SelectedScripCode. MemberQueryBF fills a newly selected scrip from BroadcastMasterMemory, or
 * sends a market-picture query when memory holds none; the reply arrives through
 * objBroadCastProcessor_OnBroadCastRecieved. SelectedScripCode must be set before MemberQueryBF is
 * called. Update divides the integer rates by 10000 for the Currency segment and by 100 otherwise.
 */
using System.Collections.ObjectModel;
using BroadcastMaster;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.TWSBroadcast;
using BcastScripDetails = BroadcastReceiver.ScripDetails;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The best five market picture of one scrip: five levels of bids and offers and the scrip's
    /// day figures, from the broadcast and from market-picture replies.
    /// </summary>
    public class BestFiveVM : BaseViewModel
    {
        private static BestFiveVM _getInstance;
        public static BestFiveVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new BestFiveVM();
                return _getInstance;
            }
        }

        /// <summary>
        /// Captions of the indicative price and quantity (order entry sets them by segment).
        /// </summary>
        public static string lblIP = "IP";
        public static string lblIQ = "IQ";

        /// <summary>
        /// Shared filter for broadcasts, replies and 52-week alerts; it stays 0 until a scrip is
        /// chosen.
        /// </summary>
        public static int SelectedScripCode;

        public ObservableCollection<BestFiveModel> BestFiveCollection { get; private set; }
        public BestFiveModel ScripSummary { get; private set; }

        public BestFiveVM()
        {
            BestFiveCollection = new ObservableCollection<BestFiveModel>();
            // The five rows are created once and afterwards only overwritten, so bindings stay on
            // the same objects. Update relies on there being exactly five.
            for (int i = 0; i < 5; i++)
                BestFiveCollection.Add(new BestFiveModel());
            ScripSummary = new BestFiveModel();
            // Each constructed instance adds its own handler, and nothing here removes it.
            BroadcastProcessor.OnMarketPicture += s => { if (s.ScripCode_l == SelectedScripCode) UiThread.Run(() => Update(s)); };
        }

        /// <summary>
        /// Shows a scrip's market picture from what memory holds; when memory holds none, asks the
        /// server for it (the reply comes back here through MemberQuery).
        /// </summary>
        public static void MemberQueryBF()
        {
            BcastScripDetails s;
            if (BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(SelectedScripCode, out s))
                GetInstance.Update(s);
            else
                CommonFunctions.MarketPicQuery(SelectedScripCode);
        }

        public static void objBroadCastProcessor_OnBroadCastRecieved(ScripDetails objScripDetails)
        {
            // The reply is expected to be in memory by now, so MemberQueryBF shows it. If memory
            // still lacks it, MemberQueryBF sends another query.
            if (objScripDetails.ScriptCode_ZalvitroToken_NseToken == SelectedScripCode)
                UiThread.Run(MemberQueryBF);
        }

        /// <summary>
        /// A new 52-week high ("H") or low ("L") of a scrip, from the alerts.
        /// </summary>
        public static void FiftyTwoHighLowInfo(long scripCode, int rate, string highOrLow)
        {
            if (scripCode != SelectedScripCode)
                return;
            // Any value other than "H" is taken as a low. The rate is always divided by 100, e.g.
            // 123456 becomes "1234.56".
            if (highOrLow == "H")
                GetInstance.ScripSummary.FiftyTwoHigh = string.Format("{0:0.00}", rate / 100.0);
            else
                GetInstance.ScripSummary.FiftyTwoLow = string.Format("{0:0.00}", rate / 100.0);
        }

        public void Update(BcastScripDetails s)
        {
            // Example: a Currency rate of 823450 shows as "82.3450", while an equity rate of
            // 123450 shows as "1234.50".
            double divisor = s.Segment == "Currency" ? 10000.0 : 100.0;
            string format = s.Segment == "Currency" ? "{0:0.0000}" : "{0:0.00}";
            for (int i = 0; i < 5; i++)
            {
                BestFiveModel row = BestFiveCollection[i];
                // Levels beyond what the picture carries are zeroed and blanked, so no stale level
                // from an earlier picture or scrip remains. A zero rate also shows as an empty
                // cell.
                if (i < s.Det.Length)
                {
                    row.NoofBidBuy = s.Det[i].NoOfBidBuy_l;
                    row.BuyQualtity = s.Det[i].BuyQty_l;
                    row.BuyRate = s.Det[i].BuyRate_l == 0 ? "" : string.Format(format, s.Det[i].BuyRate_l / divisor);
                    row.OfferRate = s.Det[i].SellRate_l == 0 ? "" : string.Format(format, s.Det[i].SellRate_l / divisor);
                    row.OfferQty = s.Det[i].SellQty_l;
                    row.NoOfSellOrder = s.Det[i].NoOfBidSell_l;
                }
                else
                {
                    row.NoofBidBuy = 0; row.BuyQualtity = 0; row.BuyRate = ""; row.OfferRate = ""; row.OfferQty = 0; row.NoOfSellOrder = 0;
                }
            }
            ScripSummary.LastTradePrice = string.Format(format, s.LastTradeRate_l / divisor);
            ScripSummary.LastTradeQuantity = s.LastTradeQty_l;
            // The time is zero-padded, e.g. 9, 5, 7 becomes "09:05:07".
            ScripSummary.LastTradeTime = string.Format("{0:00}:{1:00}:{2:00}", s.LTP_HH_s, s.LTP_MM_s, s.LTP_SS_s);
            ScripSummary.WtAvgPrice = string.Format(format, s.WtAvgRate_l / divisor);
            ScripSummary.TradeVolume = s.TradedVolume_l.ToString();
            // Traded value is always divided by 100 with two decimals, even in the Currency
            // segment.
            ScripSummary.TradeValue = string.Format("{0:0.00}", s.TradedValue_l / 100.0);
            ScripSummary.OpenRate = string.Format(format, s.OpenRate_l / divisor);
            ScripSummary.HighRate = string.Format(format, s.HighRate_l / divisor);
            ScripSummary.LowRate = string.Format(format, s.LowRate_l / divisor);
            ScripSummary.PreviousCloseRate = string.Format(format, s.PrevClosePrice_l / divisor);
            ScripSummary.LowerCtLmt = string.Format(format, s.LowerCktLmt_l / divisor);
            ScripSummary.UpperCtLmt = string.Format(format, s.UpperCktLmt_l / divisor);
            ScripSummary.NoOfTrds = s.NoOfTrades_l;
            ScripSummary.TotalBuyQty = (int)s.TotBuyQty_l;
            ScripSummary.TotalSellQty = (int)s.TotSellQty_l;
            ScripSummary.OI = s.OI;
        }
    }
}
