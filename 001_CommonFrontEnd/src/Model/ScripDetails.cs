/*
 * Plain data holders made of public fields, with no behaviour. ScripDetails keeps one scrip's
 * state as integer rates and long quantities, BestFive holds a single buy/sell entry, and
 * AUCTIONMPBDETNFCAST with AMPBESTCUT_OFF_RATES describes an auction record and its cut-off rate
 * entries.
 */
using System.Collections.Generic;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Every member is a public field with no change notification, so, unlike MarketWatchModel,
    /// nothing refreshes a view when these values change.
    /// </summary>
    public class ScripDetails
    {
        public string               ScripID;
        public string               ChangePercentage;
        public int                  OI;
        public string               FiftyTwoHighDate;
        public string               FiftyTwoLowDate;
        public int                  ScriptCode_ZalvitroToken_NseToken = 0;
        public string               Segment_Market = "";
        /// <summary>
        /// Rates and limits are ints, not the display strings of MarketWatchModel, and start at 0.
        /// </summary>
        public int                  lastTradeRateL = 0;
        public int                  openRateL = 0;
        public int                  closeRateL = 0;
        public int                  PrevcloseRateL = 0;
        public string               ScripName              = "";
        public int                  highRateL = 0;
        public int                  lowRateL = 0;
        public long                 totBuyQtyL = 0;
        public long                 totSellQtyL = 0;
        public int                  wtAvgRateL = 0;
        public long                 lastTradeQtyL = 0;
        public long                 TrdVolume = 0;
        public long                 TrdValue = 0;
        public int                  LowerCtLmt = 0;
        public int                  LowerRange = 0;
        public int                  UpperRange = 0;
        public int                  UprCtLmt = 0;
        public long                 NoOfTrades = 0;
        public int                  IndicateEqPrice = 0;
        public long                 IndicateEqQty = 0;
        public int                  MarketType = 0;
        public int                  SessionNo = 0;
        public int                  BRP = 0;
        /// <summary>
        /// Has no initializer, so it holds '\0' until assigned.
        /// </summary>
        public char                 Unit_c;
        public string               BlockDeal_c = string.Empty;

        /// <summary>
        /// These flags start false and are plain fields; nothing in this class sets them.
        /// </summary>
        public bool                 HasBDealCome = false;
        public bool                 HasLppCome = false;
        public bool                 NoValueFlag_LRUR = false;

        public int                  UpperLimitExecutionPrice = 0;
        public int                  LowerLimitExecutionPrice = 0;
        
        //For CancelOrder
        public bool                 HasCancelledOrdDetailsCome = false;
           
        /// <summary>
        /// The cancelled buy and sell totals start at 0, alongside HasCancelledOrdDetailsCome.
        /// </summary>
        public long                 CancelledBuyQty = 0;
        public long                 CancelledBuyOrders = 0;
        public long                 CancelledSellQty = 0;
        public long                 CancelledSellOrders = 0;
        
        public int  index                       =     0  ;
        /// <summary>
        /// These single-entry buy and sell fields repeat the BestFive layout directly on the scrip.
        /// </summary>
        public int  BuyRateL                       =     0   ;
        public long BuyQtyL                        =     0   ;
        public long NoOfBidBuyL                    =     0   ;
        public long FillerBuyL                     =     0   ;
        public int  SellRateL                      =     0   ;
        public long SellQtyL                       =     0   ;
        public long NoOfBidSellL                   =     0   ;
        public long FillerSellL                    =     0   ;
        public int  Yield                          =     0   ;
        /// <summary>
        /// The 52-week values start as the text "0" rather than empty, and LastTradeTime starts as
        /// a run of spaces, so a check for an empty string will not treat them as unset.
        /// </summary>
        public string FiftyTwoHigh                 =    "0"  ;
        public string FiftyTwoLow                  =   "0"  ;
        public string LastTradeTime                =     "         "   ;
        public string Exchange_Source              =     ""  ; 
        public bool HasBroadcastCome               =     false  ; 

        /// <summary>
        /// Has no initializer, so it is null until a list is assigned.
        /// </summary>
        public List<BestFive> listBestFive;
    }
    
    /// <summary>
    /// Holds buy and sell rate, quantity, bid count and filler, plus ScriptCode; every field
    /// defaults to 0.
    /// </summary>
    public class BestFive
    {
        public int BuyRateL;
        public long BuyQtyL;
        public int ScriptCode;
        public long NoOfBidBuyL;
        public long FillerBuyL;
        public int  SellRateL;
        public long SellQtyL;
        public long NoOfBidSellL;
        public long FillerSellL;
    }
    /// <summary>
    /// Public fields with no initializers, so the numbers start at 0 and NoticeNumber_ca and
    /// DetBestCutOffRates_sa start as null.
    /// </summary>
    public class AUCTIONMPBDETNFCAST
    {
        public int InstrumentCode_l;
        public int Filler_l1;
        public int AuctionQty_l;
        public int CeilPrice_l;
        public int FloorPrice_l;
        public int CutoffRate_l;
        public int LowestOfferedRate_l;
        public long CumulativeQty_l;
        public int Filler_l2;
        public short Filler_s1;
        public int Filler_s2;
        public char Filler_c1;
        public char Filler_c2;
        public char Filler_c3;
        public char Filler_c4;
        public short AuctionNumber_s;
        public short AuctionTradingSession_s;
        public short NoOfRecs_s;
        public string NoticeNumber_ca;
        /// <summary>
        /// The element type is BroadcastReceiver.AMPBESTCUT_OFF_RATES, not the AMPBESTCUT_OFF_RATES
        /// declared in this namespace, so instances of the latter cannot be added here without
        /// converting them.
        /// </summary>
        public List<BroadcastReceiver.AMPBESTCUT_OFF_RATES> DetBestCutOffRates_sa;
    }

    /// <summary>
    /// Holds one cut-off rate with its offered quantity, both ints.
    /// </summary>
    public class AMPBESTCUT_OFF_RATES
    {
        public int CutOffRate_l;
        public int OfferQty_l;
    }
 

}
