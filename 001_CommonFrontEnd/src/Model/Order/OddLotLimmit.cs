/*
 * Declares plain data carriers for member queries and their replies: a reply carrying rates,
 * volumes, limits and a list of buy/sell rate rows for one scrip, two requests naming scrips, and
 * a request and reply about one scrip's quantity limit. BaseMemberQuery supplies the MessageTag
 * that every query type inherits. None of these classes raises change notifications or validates
 * values; each property only reads or writes its backing field. Counts such as NoOfRecs_s and
 * NoOfPricePoint_s are stored independently of any list they may describe, so the code filling an
 * object sets each one itself.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.Order
{
    /// <summary>
    /// Base for every query and reply class here; MessageTag is an Int32 that defaults to 0 and is
    /// inherited unchanged.
    /// </summary>
    public class BaseMemberQuery
    {
        private Int32 _MessageTag;

        public Int32 MessageTag
        {
            get
            {
                return _MessageTag;
            }
            set
            {
                _MessageTag = value;
            }
        }
    }

    /// <summary>
    /// Each instance carries one scrip's figures, keyed by ScripCode_l, together with an optional
    /// list of rate rows.
    /// </summary>
    public class PCASQUERYMKTINFOREPLY : BaseMemberQuery
    {
        /// <summary>
        /// ReplyCode_s and NoOfRecs_s are Int32 even though they share a suffix with the Int16
        /// fields further down; the suffix alone does not tell a field's width.
        /// </summary>
        private Int32 _replyCode_s;
        private Int32 _noOfRecs_s;
        private Int32 _scripCode_l;
        /// <summary>
        /// Open, close, high and low rates are stored as given; nothing checks that LowRate_l is at
        /// most OpenRate_l or that OpenRate_l is at most HighRate_l.
        /// </summary>
        private Int32 _openRate_l;
        private Int32 _closeRate_l;
        private Int32 _highRate_l;
        private Int32 _lowRate_l;
        private Int32 _noOfTrades_l;
        private Int32 _tradedVolume_l;
        /// <summary>
        /// TradedValue_l is Int32 like TradedVolume_l, so it is bounded by 2147483647; a product of
        /// volume and rate such as 100000 × 50000 = 5000000000 does not fit.
        /// </summary>
        private Int32 _tradedValue_l;
        private Int32 _ltradeQty_l;
        private Int32 _ltradeRate_l;
        private Int32 _yTM_l;
        private Int32 _yTC_l;
        private Int32 _yTP_l;
        private Int32 _todayClose_l;
        private Int32 _blockDealRefRate_l;
        private Int32 _indicativeEPrice_l;
        private Int32 _indicativeEQty_l;
        /// <summary>
        /// The only Int64 in this class; no unit or starting point is fixed here, so its meaning
        /// comes from the code that sets it.
        /// </summary>
        private Int64 _dataGenerationTime_ll;
        /// <summary>
        /// TotBuyQty_l and TotSellQty_l are stored totals; nothing sums the list rows into them.
        /// </summary>
        private Int32 _totBuyQty_l;
        private Int32 _totSellQty_l;
        /// <summary>
        /// Unit_c through AlNnFlag_c are strings rather than char, so they can hold more than one
        /// character, or null when unset.
        /// </summary>
        private string _unit_c;
        private string _trend_c;
        private string _sunFlag_c;
        private string _alNnFlag_c;
        /// <summary>
        /// Nothing here checks that LowerCktLimit_l does not exceed UpperCktLimit_l or that any
        /// rate falls between them.
        /// </summary>
        private Int32 _lowerCktLimit_l;
        private Int32 _upperCktLimit_l;
        private Int32 _weightedAvg_l;
        /// <summary>
        /// MarketType_s and SessionNo_s are Int16 and default to 0, which cannot be told apart from
        /// a reported 0.
        /// </summary>
        private Int16 _marketType_s;
        private Int16 _sessionNo_s;
        /// <summary>
        /// The time parts are split across four strings, LTPHour_c through LTPMilliSecond_ca,
        /// rather than one time value; combining them, with any padding, is left to the reader.
        /// </summary>
        private string _lTPHour_c;
        private string _lTPMinute_c;
        private string _lTPSecond_c;
        private string _lTPMilliSecond_ca;
        private string _reservedField4_ca;
        private Int16 _reservedField5_s;
        /// <summary>
        /// Int16, so it holds at most 32767; a larger count converted into it with an unchecked
        /// cast wraps to a negative number.
        /// </summary>
        private Int16 _noOfPricePoint_s;
        /// <summary>
        /// No initializer: the list stays null until assigned, so reading code must test for null
        /// before iterating or counting.
        /// </summary>
        private List<cPCASBESTRATESOLD> _lstPCASBESTRATESOLDGrp;

        public Int32 ReplyCode_s
        {
            get
            {
                return _replyCode_s;
            }
            set
            {
                _replyCode_s = value;
            }
        }
        public Int32 NoOfRecs_s
        {
            get
            {
                return _noOfRecs_s;
            }
            set
            {
                _noOfRecs_s = value;
            }
        }

        public Int32 ScripCode_l
        {
            get
            {
                return _scripCode_l;
            }
            set
            {
                _scripCode_l = value;
            }
        }

        public Int32 OpenRate_l
        {
            get
            {
                return _openRate_l;
            }
            set
            {
                _openRate_l = value;
            }
        }

        public Int32 CloseRate_l
        {
            get
            {
                return _closeRate_l;
            }
            set
            {
                _closeRate_l = value;
            }
        }

        public Int32 HighRate_l
        {
            get
            {
                return _highRate_l;
            }
            set
            {
                _highRate_l = value;
            }
        }

        public Int32 LowRate_l
        {
            get
            {
                return _lowRate_l;
            }
            set
            {
                _lowRate_l = value;
            }
        }

        public Int32 NoOfTrades_l
        {
            get
            {
                return _noOfTrades_l;
            }
            set
            {
                _noOfTrades_l = value;
            }
        }

        public Int32 TradedVolume_l
        {
            get
            {
                return _tradedVolume_l;
            }
            set
            {
                _tradedVolume_l = value;
            }
        }

        public Int32 TradedValue_l
        {
            get
            {
                return _tradedValue_l;
            }
            set
            {
                _tradedValue_l = value;
            }
        }

        public Int32 LtradeQty_l
        {
            get
            {
                return _ltradeQty_l;
            }            
            set
            {
                _ltradeQty_l = value;
            }
        }

        public Int32 LtradeRate_l
        {
            get
            {
                return _ltradeRate_l;
            }
            set
            {
                _ltradeRate_l = value;
            }
        }

        public Int32 YTM_l
        {
            get
            {
                return _yTM_l;
            }
            set
            {
                _yTM_l = value;
            }
        }

        public Int32 YTC_l
        {
            get
            {
                return _yTC_l;
            }
            set
            {
                _yTC_l = value;
            }
        }

        public Int32 YTP_l
        {
            get
            {
                return _yTP_l;
            }
            set
            {
                _yTP_l = value;
            }
        }

        public Int32 TodayClose_l
        {
            get
            {
                return _todayClose_l;
            }
            set
            {
                _todayClose_l = value;
            }
        }

        public Int32 BlockDealRefRate_l
        {
            get
            {
                return _blockDealRefRate_l;
            }
            set
            {
                _blockDealRefRate_l = value;
            }
        }

        public Int32 IndicativeEPrice_l
        {
            get
            {
                return _indicativeEPrice_l;
            }
            set
            {
                _indicativeEPrice_l = value;
            }
        }

        public Int32 IndicativeEQty_l
        {
            get
            {
                return _indicativeEQty_l;
            }
            set
            {
                _indicativeEQty_l = value;
            }
        }

        public Int64 DataGenerationTime_ll
        {
            get
            {
                return _dataGenerationTime_ll;
            }
            set
            {
                _dataGenerationTime_ll = value;
            }
        }

        public Int32 TotBuyQty_l
        {
            get
            {
                return _totBuyQty_l;
            }
            set
            {
                _totBuyQty_l = value;
            }
        }

        public Int32 TotSellQty_l
        {
            get
            {
                return _totSellQty_l;
            }
            set
            {
                _totSellQty_l = value;
            }
        }

        public string Unit_c
        {
            get
            {
                return _unit_c;
            }
            set
            {
                _unit_c = value;
            }
        }

        public string Trend_c
        {
            get
            {
                return _trend_c;
            }
            set
            {
                _trend_c = value;
            }
        }

        public string SunFlag_c
        {
            get
            {
                return _sunFlag_c;
            }
            set
            {
                _sunFlag_c = value;
            }
        }

        public string AlNnFlag_c
        {
            get
            {
                return _alNnFlag_c;
            }
            set
            {
                _alNnFlag_c = value;
            }
        }

        public Int32 LowerCktLimit_l
        {
            get
            {
                return _lowerCktLimit_l;
            }
            set
            {
                _lowerCktLimit_l = value;
            }
        }

        public Int32 UpperCktLimit_l
        {
            get
            {
                return _upperCktLimit_l;
            }
            set
            {
                _upperCktLimit_l = value;
            }
        }

        public Int32 WeightedAvg_l
        {
            get
            {
                return _weightedAvg_l;
            }
            set
            {
                _weightedAvg_l = value;
            }
        }

        public Int16 MarketType_s
        {
            get
            {
                return _marketType_s;
            }
            set
            {
                _marketType_s = value;
            }
        }

        public Int16 SessionNo_s
        {
            get
            {
                return _sessionNo_s;
            }
            set
            {
                _sessionNo_s = value;
            }
        }

        public string LTPHour_c
        {
            get
            {
                return _lTPHour_c;
            }
            set
            {
                _lTPHour_c = value;
            }
        }

        public string LTPMinute_c
        {
            get
            {
                return _lTPMinute_c;
            }
            set
            {
                _lTPMinute_c = value;
            }
        }

        public string LTPSecond_c
        {
            get
            {
                return _lTPSecond_c;
            }
            set
            {
                _lTPSecond_c = value;
            }
        }

        public string LTPMilliSecond_ca
        {
            get
            {
                return _lTPMilliSecond_ca;
            }
            set
            {
                _lTPMilliSecond_ca = value;
            }
        }

        public string ReservedField4_ca
        {
            get
            {
                return _reservedField4_ca;
            }
            set
            {
                _reservedField4_ca = value;
            }
        }

        public Int16 ReservedField5_s
        {
            get
            {
                return _reservedField5_s;
            }
            set
            {
                _reservedField5_s = value;
            }
        }

        public Int16 NoOfPricePoint_s
        {
            get
            {
                return _noOfPricePoint_s;
            }
            set
            {
                _noOfPricePoint_s = value;
            }
        }

        public List<cPCASBESTRATESOLD> lstPCASBESTRATESOLDGrp
        {
            get
            {
                return _lstPCASBESTRATESOLDGrp;
            }
            set
            {
                _lstPCASBESTRATESOLDGrp = value;
            }
        }
    }

    /// <summary>
    /// One row of the list in PCASQUERYMKTINFOREPLY pairing a buy side and a sell side: for each
    /// side a rate, three Int32 figures named YTM, YTC and YTP, a quantity and a count. All are
    /// Int32 defaulting to 0, so an unset side cannot be told apart from one reported as zero.
    /// </summary>
    public class cPCASBESTRATESOLD
    {
        private Int32 _buyRate_l;
        private Int32 _buyYTM_l;
        private Int32 _buyYTC_l;
        private Int32 _buyYTP_l;
        private Int32 _buyQty_l;
        /// <summary>
        /// NoOfBidBuy_l is a count separate from BuyQty_l; nothing here checks that a zero count
        /// comes with a zero quantity, and the same holds for the sell side.
        /// </summary>
        private Int32 _noOfBidBuy_l;
        private Int32 _sellRate_l;
        private Int32 _sellYTM_l;
        private Int32 _sellYTC_l;
        private Int32 _sellYTP_l;
        private Int32 _sellQty_l;
        private Int32 _noOfBidSell_l;

        /// <summary>
        /// BuyRate_l and SellRate_l use the same Int32 form as the rates in PCASQUERYMKTINFOREPLY,
        /// so a row's rate compares with LtradeRate_l directly.
        /// </summary>
        public Int32 BuyRate_l
        {
            get
            {
                return _buyRate_l;
            }
            set
            {
                _buyRate_l = value;
            }
        }

        public Int32 BuyYTM_l
        {
            get
            {
                return _buyYTM_l;
            }
            set
            {
                _buyYTM_l = value;
            }
        }

        public Int32 BuyYTC_l
        {
            get
            {
                return _buyYTC_l;
            }
            set
            {
                _buyYTC_l = value;
            }
        }

        public Int32 BuyYTP_l
        {
            get
            {
                return _buyYTP_l;
            }
            set
            {
                _buyYTP_l = value;
            }
        }

        public Int32 BuyQty_l
        {
            get
            {
                return _buyQty_l;
            }
            set
            {
                _buyQty_l = value;
            }
        }

        public Int32 NoOfBidBuy_l
        {
            get
            {
                return _noOfBidBuy_l;
            }
            set
            {
                _noOfBidBuy_l = value;
            }
        }

        public Int32 SellRate_l
        {
            get
            {
                return _sellRate_l;
            }
            set
            {
                _sellRate_l = value;
            }
        }

        public Int32 SellYTM_l
        {
            get
            {
                return _sellYTM_l;
            }
            set
            {
                _sellYTM_l = value;
            }
        }

        public Int32 SellYTC_l
        {
            get
            {
                return _sellYTC_l;
            }
            set
            {
                _sellYTC_l = value;
            }
        }

        public Int32 SellYTP_l
        {
            get
            {
                return _sellYTP_l;
            }
            set
            {
                _sellYTP_l = value;
            }
        }

        public Int32 SellQty_l
        {
            get
            {
                return _sellQty_l;
            }
            set
            {
                _sellQty_l = value;
            }
        }

        public Int32 NoOfBidSell_l
        {
            get
            {
                return _noOfBidSell_l;
            }
            set
            {
                _noOfBidSell_l = value;
            }
        }
    }

    /// <summary>
    /// Request with a scrip count and a scrip code, both Int32 in this class.
    /// </summary>
    public class QUERYPCASMKTINFOREQ : BaseMemberQuery
    {
        private Int32 _NoOfScrips_s;
        /// <summary>
        /// ScripCodes_la holds a single Int32 value, so a request built from this class carries
        /// exactly one code.
        /// </summary>
        private Int32 _ScripCodes_la;

        public Int32 NoOfScrips_s
        {
            get
            {
                return _NoOfScrips_s;
            }
            set
            {
                _NoOfScrips_s = value;
            }
        }

        public Int32 ScripCodes_la
        {
            get
            {
                return _ScripCodes_la;
            }
            set
            {
                _ScripCodes_la = value;
            }
        }
    }

    /// <summary>
    /// Same shape as QUERYPCASMKTINFOREQ, but NoOfScrips_s is Int16 here and the class adds
    /// Filler_s and its own MsgTag_l; copying NoOfScrips_s from that class into this one needs an
    /// explicit cast to Int16.
    /// </summary>
    public class QEAuctionMarketInfoRequest : BaseMemberQuery
    {
        private Int16 _noOfScrips_s;
        /// <summary>
        /// Filler_s is stored and returned like the other fields; nothing here sets it, so it stays
        /// 0 unless assigned.
        /// </summary>
        private Int16 _filler_s;
        private Int32 _scripCodes_la;
        private Int32 _msgTag_l;

        public Int16 NoOfScrips_s
        {
            get
            {
                return _noOfScrips_s;
            }
            set
            {
                _noOfScrips_s = value;
            }
        }

        public Int16 Filler_s
        {
            get
            {
                return _filler_s;
            }
            set
            {
                _filler_s = value;
            }
        }
        public Int32 ScripCodes_la
        {
            get
            {
                return _scripCodes_la;
            }
            set
            {
                _scripCodes_la = value;
            }
        }
        public Int32 MsgTag_l
        {
            get
            {
                return _msgTag_l;
            }
            set
            {
                _msgTag_l = value;
            }
        }
    }

    /// <summary>
    /// Request naming one scrip code and an upper quantity limit, both int; there is no check that
    /// UpperLmtQty_l is positive.
    /// </summary>
    public class EOddLotQueryRequestMemQuery : BaseMemberQuery
    {
        /// <summary>
        /// Declares its own MsgTag_l beside the inherited MessageTag, as QEAuctionMarketInfoRequest
        /// and EOddLotQueryReplyMemQuery do, and setting one leaves the other unchanged.
        /// </summary>
        private int _msgTag_l;
        private int _ScripCode_l;
        private int _UpperLmtQty_l;

        public int MsgTag_l
        {
            get
            {
                return _msgTag_l;
            }
            set
            {
                _msgTag_l = value;
            }
        }
         
        /// <summary>
        /// ScripCode_l here is int, the same width as ScripCode_l in PCASQUERYMKTINFOREPLY and
        /// narrower than the long scrip codes in FullyExecutedModel and InstitutionalPOEModel.
        /// </summary>
        public int ScripCode_l
        {
            get
            {
                return _ScripCode_l;
            }
            set
            {
                _ScripCode_l = value;
            }
        }

        public int UpperLmtQty_l
        {
            get
            {
                return _UpperLmtQty_l;
            }
            set
            {
                _UpperLmtQty_l = value;
            }
        }   
    }

    /// <summary>
    /// Reply holding a code and a text; ReplyText_ca is null until set, and nothing here ties a
    /// particular code to a particular text.
    /// </summary>
    public class EOddLotQueryReplyMemQuery : BaseMemberQuery  
    {
        private int _msgTag_l;
        /// <summary>
        /// ReplyCode_s is an int here, matching ReplyCode_s in PCASQUERYMKTINFOREPLY.
        /// </summary>
        private int _ReplyCode_s;
        private string _ReplyText_ca;
        
        public int MsgTag_l
        {
            get
            {
                return _msgTag_l;
            }
            set
            {
                _msgTag_l = value;
            }
        }

        public int ReplyCode_s
        {
            get
            {
                return _ReplyCode_s;
            }
            set
            {
                _ReplyCode_s = value;
            }
        }

        public string ReplyText_ca
        {
            get
            {
                return _ReplyText_ca;
            }
            set
            {
                _ReplyText_ca = value;
            }
        }
    }
}
