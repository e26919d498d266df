/*
 * Orders market-watch rows by a named column through the non-generic IComparer interface. Compare
 * applies the sort direction and passes each pair to the object overload of Data_Sorting. That
 * overload casts both rows to MarketWatchModel and, for the given column name, reads one value per
 * row, either from the row itself or from shared static dictionaries keyed by the row's scrip
 * code. It then compares the two values. The direction is kept in a static field shared by every
 * instance, while the column name belongs to each instance. A separate string overload compares
 * raw cell text using a numeric data-type code.
 */
using BroadcastMaster;
using CommonFrontEnd.Model;
using CommonFrontEnd.Common;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections;

namespace CommonFrontEnd.ViewModel.Touchline 
{
    /// <summary>
    /// Implements the non-generic IComparer, so Compare receives untyped objects. Every row passed
    /// to the object overload of Data_Sorting must be a MarketWatchModel, because the casts there
    /// run before any column logic.
    /// </summary>
    public class ResultSort : IComparer
    {
        /// <summary>
        /// Static, so one value is shared by all ResultSort instances, and constructing a new
        /// comparer changes the direction used by any comparer already in use. A value of 0 turns
        /// ordering off, 1 sorts ascending and any other value sorts descending.
        /// </summary>
        static public int _SortMode;
        /// <summary>
        /// Column key matched against the case labels in Data_Sorting. A name with no matching case
        /// leaves the result at 0, so every pair compares as equal and the sort imposes no order.
        /// </summary>
        string _Column;

        /// <summary>
        /// Writes the shared static mode and then the instance column, so the comparer constructed
        /// last sets the direction for all comparers.
        /// </summary>
        public ResultSort(int SortMode, string  Column)
        {
            _SortMode = SortMode;
            _Column = Column;
        }

        #region DATATYPE1
        /// <summary>
        /// Compares two cell strings according to DataType: 1 means text, 2 a plain number, and 3 a
        /// number that may end in " %". Any other code returns 0. Null and empty inputs become
        /// empty text or zero instead of throwing. Non-numeric text under codes 2 and 3 makes
        /// Convert.ToDecimal throw FormatException.
        /// </summary>
        public int Data_Sorting(string x, string y, int DataType)
        {
            int result=0;
            if (DataType==1) //String Type
            {
                // Nulls are replaced by empty strings so CompareTo always has an instance to call
                // on; a null cell therefore sorts like an empty one.
                string a = "";
                string b = "";
                if (x != null)
                    a = x;
                if (y != null)
                    b = y;
                // string.CompareTo uses the current culture's comparison rules, so letter case and
                // accents are ordered by culture settings rather than by raw character codes.
                result = a.CompareTo(b);
            }
            else if (DataType == 2) //Integer Type
            {
                // The integer code is also parsed as decimal, so "9.5" and "10" compare
                // numerically (9.5 < 10) instead of as text, where "10" would come first.
                decimal dxIval = 0;
                decimal dyIval = 0;
                // A null or empty cell counts as 0, so in ascending mode a blank sorts level with
                // a real zero and before any positive number.
                if (x==null || x=="")
                    dxIval=0;
                else
                    dxIval = Convert.ToDecimal(x);
                
                if (y == null || y=="")
                    dyIval=0;
                else
                    dyIval = Convert.ToDecimal(y);

                result = dxIval.CompareTo(dyIval);
            }
            else if (DataType == 3) //Decimal Type
            {
                decimal dxIval = 0;
                decimal dyIval = 0;
                if (x == null || x == "")
                    dxIval = 0;
                else
                {
                    // Only the exact sequence of a space followed by a percent sign is removed, so
                    // "12.5 %" becomes 12.5. Values must use this spaced form to parse.
                    x = x.Replace(" %", "");
                    dxIval = Convert.ToDecimal(x);
                }

                if (y == null || y == "")
                    dyIval = 0;
                else
                {
                    y = y.Replace(" %", "");
                    dyIval = Convert.ToDecimal(y);
                }

                result = dxIval.CompareTo(dyIval);
            }
            return result;
        }
        #endregion

        #region Strongly Typed Object
        /// <summary>
        /// Compares two MarketWatchModel rows by column name. Most numeric columns look up the
        /// scrip code in BroadcastMasterMemory.objScripDetailsConDict. A scrip missing from the
        /// relevant dictionary keeps the default 0 or empty string, so it sorts as if its value
        /// were zero or blank. Column names not listed leave the result at 0.
        /// </summary>
        public int Data_Sorting(object x, object y, string Col)
        {
            int result = 0;
            // dxIval and dyIval hold the rate-like values, while ldxIval and ldyIval hold
            // quantities, counts and OI figures. All four are long and start at 0, which is the
            // value any missing lookup leaves behind.
            long dxIval = 0;
            long dyIval = 0;

            string dxStrVal = "";
            string dyStrVal = "";

            // Both casts run before the switch, so every column, including those that only read
            // row properties, needs x and y to be MarketWatchModel instances. These two scrip
            // codes are the keys for all the dictionary lookups below.
            int ScripCode1 = ((MarketWatchModel)x).Scriptcode1;
            int ScripCode2 = ((MarketWatchModel)y).Scriptcode1;

            long ldxIval = 0;
            long ldyIval = 0;

            switch (Col)
            {
                // Compares each scrip's stored integer open rate. A scrip absent from the
                // dictionary counts as 0, so in ascending mode it sorts before any scrip with a
                // positive rate.
                case "OpenRateL":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].OpenRate_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].OpenRate_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                // The 52-week high and low come from MasterSharedMemory.objDicDP rather than from
                // the broadcast dictionary; a scrip missing there also compares as 0.
                case "FiftyTwoHigh":
                    if (MasterSharedMemory.objDicDP.ContainsKey(ScripCode1))
                        dxIval = MasterSharedMemory.objDicDP[ScripCode1].WeeksHighprice;
                    if (MasterSharedMemory.objDicDP.ContainsKey(ScripCode2))
                        dyIval = MasterSharedMemory.objDicDP[ScripCode2].WeeksHighprice;
                    result = dxIval.CompareTo(dyIval);
                    break;
                case "FiftyTwoLow":
                    if (MasterSharedMemory.objDicDP.ContainsKey(ScripCode1))
                        dxIval = MasterSharedMemory.objDicDP[ScripCode1].WeeksLowprice;
                    if (MasterSharedMemory.objDicDP.ContainsKey(ScripCode2))
                        dyIval = MasterSharedMemory.objDicDP[ScripCode2].WeeksLowprice;
                    result = dxIval.CompareTo(dyIval);
                    break;
                // PremDisc is text on the row. It is parsed as a decimal and scaled by 100 into an
                // int, so "1.25" becomes 125 and "-0.4" becomes -40, while empty or null text
                // counts as 0. Convert.ToInt32 rounds halves to the even integer, so "0.125" gives
                // 12.5, which becomes 12.
                case "PremDisc1":
                    int iVal1 = 0;
                    int iVal2 = 0;

                    if (x != null)
                        dxStrVal = ((MarketWatchModel)x).PremDisc;
                    if (string.IsNullOrEmpty(dxStrVal))
                    {
                        iVal1 = 0;
                    }
                    else
                    {
                        decimal a = Convert.ToDecimal(dxStrVal);
                        iVal1 = Convert.ToInt32(a * 100);
                    }

                    if (y != null)
                        dyStrVal = ((MarketWatchModel)y).PremDisc;
                    if (string.IsNullOrEmpty(dyStrVal))
                    {
                        iVal2 = 0;
                    }
                    else
                    {
                        decimal ab = Convert.ToDecimal(dyStrVal);
                        iVal2 = Convert.ToInt32(ab * 100);
                    }
                    result = iVal1.CompareTo(iVal2);
                    break;
                // BRP is read from the broadcast dictionary like the rate columns and is compared
                // as a whole number.
                case "BRP":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].BRP;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].BRP;
                    result = dxIval.CompareTo(dyIval);
                    break;
                // Expiry dates are compared as plain strings, so the result is chronological only
                // when the stored text sorts that way. A scrip absent from objScripMasterDictAll
                // keeps the empty string and sorts first in ascending mode.
                case "ExpiryDateL":
                    if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(ScripCode1))
                        dxStrVal = MasterSharedMemory.objScripMasterDictAll[ScripCode1].ExpiryDate;
                    if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(ScripCode2))
                        dyStrVal = MasterSharedMemory.objScripMasterDictAll[ScripCode2].ExpiryDate;
                    result = dxStrVal.CompareTo(dyStrVal);        
                    break;
                // Strike price text comes from CommonFunctions for the ZALVITRO exchange and the
                // scrip's segment. Empty text leaves the value at 0.
                case "StrikePriceL":
                    if (!string.IsNullOrEmpty(CommonFunctions.GetStrikePrice(ScripCode1, Common.Enumerations.Order.Exchanges.ZALVITRO.ToString(), CommonFunctions.GetSegmentID(ScripCode1))))
                    {
                        // For the derivative segment, "00" is appended to the text before parsing,
                        // which multiplies the value by 100. Strike text "150" becomes 15000
                        // there, while other segments parse "150" as 150. The text must be an
                        // integer string, because Convert.ToInt32 on a string accepts no decimal
                        // point.
                        if (CommonFunctions.GetSegmentID(ScripCode1) == Common.Enumerations.Segment.Derivative.ToString())
                            dxIval = Convert.ToInt32(CommonFunctions.GetStrikePrice(ScripCode1, Common.Enumerations.Order.Exchanges.ZALVITRO.ToString(), CommonFunctions.GetSegmentID(ScripCode1)) + "00");
                        else
                        {
                            dxIval = Convert.ToInt32(CommonFunctions.GetStrikePrice(ScripCode1, Common.Enumerations.Order.Exchanges.ZALVITRO.ToString(), CommonFunctions.GetSegmentID(ScripCode1)));
                        }
                    }

                    // The second row goes through the same three-step lookup. A scrip with empty
                    // strike text keeps 0 and sorts below any priced strike in ascending mode.
                    if (!string.IsNullOrEmpty(CommonFunctions.GetStrikePrice(ScripCode2, Common.Enumerations.Order.Exchanges.ZALVITRO.ToString(), CommonFunctions.GetSegmentID(ScripCode2))))
                    {
                        if (CommonFunctions.GetSegmentID(ScripCode2) == Common.Enumerations.Segment.Derivative.ToString())
                            dyIval = Convert.ToInt32(CommonFunctions.GetStrikePrice(ScripCode2, Common.Enumerations.Order.Exchanges.ZALVITRO.ToString(), CommonFunctions.GetSegmentID(ScripCode2)) + "00");
                        else
                        {
                            dyIval = Convert.ToInt32(CommonFunctions.GetStrikePrice(ScripCode2, Common.Enumerations.Order.Exchanges.ZALVITRO.ToString(), CommonFunctions.GetSegmentID(ScripCode2)));
                        }
                    }

                    result = dxIval.CompareTo(dyIval);
                    break;
                // Day high and low rates come from the broadcast dictionary and compare as stored
                // integers, with 0 for an unknown scrip.
                case "HighRateL":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].HighRate_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].HighRate_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                case "LowRateL":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].LowRate_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].LowRate_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                // The last traded quantity passes through Convert.ToInt32 before widening to long,
                // so its value must fit in an int or the conversion throws OverflowException.
                case "LTQ1":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = Convert.ToInt32(BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].LastTradeQty_l);
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = Convert.ToInt32(BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].LastTradeQty_l);
                    result = dxIval.CompareTo(dyIval);
                    break;
                // Circuit limits compare as stored integers. A scrip with no broadcast entry reads
                // as a limit of 0.
                case "LowerCtLmt":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].LowerCktLmt_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].LowerCktLmt_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                // The indicative price is compared here on its own. ChangeL and ChangePercentage
                // also use it as a fallback when there is no last trade.
                case "IndPrice":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].IndicativeEqPrice_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].IndicativeEqPrice_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                // Indicative quantity uses the long pair, as do trade count, OI, OI change, OI
                // value, total buy and sell quantity, depth quantities and volume below.
                case "IndQty":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].IndicativeEqQuantity_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].IndicativeEqQuantity_l;
                    result = ldxIval.CompareTo(ldyIval);
                    break;
                case "UpperCtLmt":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].UpperCktLmt_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].UpperCktLmt_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                // The lower and upper execution-price limits are compared just like the other rate
                // fields.
                case "LowerRange":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].LowerLimitExecutionPrice;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].LowerLimitExecutionPrice;
                    result = dxIval.CompareTo(dyIval);
                    break;
                case "UpperRange":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].UpperLimitExecutionPrice;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].UpperLimitExecutionPrice;
                    result = dxIval.CompareTo(dyIval);
                    break;
                case "NoOfTrds":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].NoOfTrades_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].NoOfTrades_l;
                    result = ldxIval.CompareTo(ldyIval);       
                    break;
                // The weighted average rate compares as a stored integer, with 0 for an unknown
                // scrip.
                case "WtAvgRateL":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].WtAvgRate_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].WtAvgRate_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                // OI change can be negative, so in ascending mode falling OI sorts before scrips
                // with no entry, which read as 0.
                case "ChangeInOI":
                   if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].ChangeInOI;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].ChangeInOI;
                    result = ldxIval.CompareTo(ldyIval); 
                    break;
                case "OIValue":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].OIValue;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].OIValue;
                    result = ldxIval.CompareTo(ldyIval);
                    break;
                case "OI":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].OI;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].OI;
                    result = ldxIval.CompareTo(ldyIval);
                    break;
                case "TotBuyQtyL":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].TotBuyQty_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].TotBuyQty_l;
                    result = ldxIval.CompareTo(ldyIval); 
                    break;
                // Det[0] is the first entry of the scrip's depth array. These four cases read it
                // for any scrip present in the dictionary, so that entry must exist for such
                // scrips.
                case "SellQuantity1":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].Det[0].SellQty_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].Det[0].SellQty_l;
                    result = ldxIval.CompareTo(ldyIval);
                    break;
                case "BuyQualtity1":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].Det[0].BuyQty_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].Det[0].BuyQty_l;
                    result = ldxIval.CompareTo(ldyIval);
                    break;
                // The last trade and previous close rates compare directly as stored integers.
                case "LTP1":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].LastTradeRate_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].LastTradeRate_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                case "CloseRateL":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].PrevClosePrice_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].PrevClosePrice_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                case "Volume":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].TradedVolume_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].TradedVolume_l;
                    result = ldxIval.CompareTo(ldyIval);
                    break;
                case "BuyRate1":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].Det[0].BuyRate_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].Det[0].BuyRate_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                case "SellRate1":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        dxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].Det[0].SellRate_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        dyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].Det[0].SellRate_l;
                    result = dxIval.CompareTo(dyIval);
                    break;
                case "TotSellQtyL":
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                        ldxIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].TotSellQty_l;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                        ldyIval = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].TotSellQty_l;
                    result = ldxIval.CompareTo(ldyIval);
                    break;
                // The change is worked out per row from the previous close P, last trade T and
                // indicative price I. P of 0 gives 0. With P > 0 and T > 0 the change is T - P. If
                // P > 0, T is not positive and I > 0, it is I - P. Every other case results in T -
                // P. Examples: P 1000, T 0, I 1020 gives 20, and P 1000, T 1050 gives 50.
                case "ChangeL":
                    decimal x1 = 0;
                    decimal x2 = 0;

                    int LastClosedRate = 0;
                    int LastTradeRate = 0;
                    int IndexValue = 0;
                    int LastClosedRateExlPrd = 0;
                    int LastTradeRateExlPrd = 0;
                    int IndexValueExlPrd = 0;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                    {
                        LastClosedRate = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].PrevClosePrice_l;
                        LastTradeRate = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].LastTradeRate_l;
                        IndexValue = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].IndicativeEqPrice_l;
                    }

                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                    {
                        LastClosedRateExlPrd = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].PrevClosePrice_l;
                        LastTradeRateExlPrd = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].LastTradeRate_l;
                        IndexValueExlPrd = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].IndicativeEqPrice_l;
                    }

                    if (LastClosedRate == 0)
                        dxIval = 0;
                    else if (LastClosedRate > 0 && LastTradeRate > 0)
                        dxIval = LastTradeRate - LastClosedRate;
                    else if (LastClosedRate > 0 && IndexValue > 0)
                        dxIval = IndexValue - LastClosedRate;
                    else if (LastClosedRate < 0 && LastTradeRate < 0)
                        dxIval = LastTradeRate - LastClosedRate;
                    else if (LastClosedRate < 0 && LastTradeRate > 0)
                        dxIval = LastTradeRate - LastClosedRate;
                    else if (LastClosedRate > 0 && LastTradeRate < 0)
                        dxIval = LastTradeRate - LastClosedRate;
                    else dxIval = LastTradeRate - LastClosedRate;
                    
                    // The second row uses the same rule, so both sides of the comparison are
                    // derived the same way.
                    if (LastClosedRateExlPrd == 0)
                        dyIval = 0;
                    else if (LastClosedRateExlPrd > 0 && LastTradeRateExlPrd > 0)
                        dyIval = LastTradeRateExlPrd - LastClosedRateExlPrd;
                    else if (LastClosedRateExlPrd > 0 && IndexValueExlPrd > 0)
                        dyIval = IndexValueExlPrd - LastClosedRateExlPrd;
                    else if (LastClosedRateExlPrd < 0 && LastTradeRateExlPrd < 0)
                        dyIval = LastTradeRateExlPrd - LastClosedRateExlPrd;
                    else if (LastClosedRateExlPrd < 0 && LastTradeRateExlPrd > 0)
                        dyIval = LastTradeRateExlPrd - LastClosedRateExlPrd;
                    else if (LastClosedRateExlPrd > 0 && LastTradeRateExlPrd < 0)
                        dyIval = LastTradeRateExlPrd - LastClosedRateExlPrd;
                    else dyIval = LastTradeRateExlPrd - LastClosedRateExlPrd;
                   
                    result = dxIval.CompareTo(dyIval);
                    break;
                // Traded value text may carry a unit letter: "C" scales by 10,000,000 and "L" by
                // 100,000. So "2.5C" becomes 25,000,000 and "3L" becomes 300,000, which lets
                // values in different units sort together. The letter is searched for anywhere in
                // the string, with C tested first. Text without either letter is parsed as it is,
                // and empty text counts as 0.
                case "TotTradedValL":
                    decimal val1 = 0;
                    decimal val2 = 0;
                    string strVal1 = ((MarketWatchModel)x).TotTradedValL;
                    string strVal2 = ((MarketWatchModel)y).TotTradedValL;
                    if (!string.IsNullOrEmpty(strVal1))
                    {
                        if (strVal1.Contains("C"))
                        {
                            // Trim runs before TrimEnd, so a trailing space after the letter does
                            // not stop the letter from being removed. A space left between the
                            // number and the letter is accepted, because decimal parsing allows
                            // trailing whitespace.
                            strVal1 = strVal1.Trim();
                            strVal1 = strVal1.TrimEnd('C');
                            val1 = Convert.ToDecimal(strVal1) * 10000000;
                        }
                        else if (strVal1.Contains("L"))
                        {
                            strVal1 = strVal1.Trim();
                            strVal1 = strVal1.TrimEnd('L');
                            val1 = Convert.ToDecimal(strVal1) * 100000;
                        }
                        else
                        {
                            val1 = Convert.ToDecimal(strVal1);
                        }
                    }

                    if (!string.IsNullOrEmpty(strVal2))
                    {
                        if (strVal2.Contains("C"))
                        {
                            strVal2 = strVal2.Trim();
                            strVal2 = strVal2.TrimEnd('C');
                            val2 = Convert.ToDecimal(strVal2) * 10000000;
                        }
                        else if (strVal2.Contains("L"))
                        {
                            strVal2 = strVal2.Trim();
                            strVal2 = strVal2.TrimEnd('L');
                            val2 = Convert.ToDecimal(strVal2) * 100000;
                        }
                        else
                        {
                            val2 = Convert.ToDecimal(strVal2);
                        }
                    }
                    result = val1.CompareTo(val2);
                    break;
                // Uses the same change rule as ChangeL, then multiplies by 100 and divides by the
                // absolute previous close to give a percentage. Example: P 200, T 210 gives a
                // change of 10 and y1 = 1000 / 200 = 5. With P -200 and T -190 the change is 10
                // and the divisor is 200, so y1 is also 5.
                case "ChangePercentage":
                    decimal y1 = 0;
                    decimal y2 = 0;

                    int Rate1 = 0;
                    int Rate2 = 0;
                    int Rate3 = 0;
                    
                    int Rate1ExlPrd = 0;
                    int Rate2ExlPrd = 0;
                    int Rate3ExlPrd = 0;
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode1))
                    {
                        Rate1 = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].PrevClosePrice_l;
                        Rate2 = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].LastTradeRate_l;
                        Rate3 = BroadcastMasterMemory.objScripDetailsConDict[ScripCode1].IndicativeEqPrice_l;
                    }

                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode2))
                    {
                        Rate1ExlPrd = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].PrevClosePrice_l;
                        Rate2ExlPrd = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].LastTradeRate_l;
                        Rate3ExlPrd = BroadcastMasterMemory.objScripDetailsConDict[ScripCode2].IndicativeEqPrice_l;
                    }

                    if (Rate1 == 0)
                        dxIval = 0;
                    else if (Rate1 > 0 && Rate2 > 0)
                        dxIval = Rate2 - Rate1;
                    else if (Rate1 > 0 && Rate3 > 0)
                        dxIval = Rate3 - Rate1;
                    else if (Rate1 < 0 && Rate2 < 0)
                        dxIval = Rate2 - Rate1;
                    else if (Rate1 < 0 && Rate2 > 0)
                        dxIval = Rate2 - Rate1;
                    else if (Rate1 > 0 && Rate2 < 0)
                        dxIval = Rate2 - Rate1;
                    else dxIval = Rate2 - Rate1;

                    if (Rate1ExlPrd == 0)
                        dyIval = 0;
                    else if (Rate1ExlPrd > 0 && Rate2ExlPrd > 0)
                        dyIval = Rate2ExlPrd - Rate1ExlPrd;
                    else if (Rate1ExlPrd > 0 && Rate3ExlPrd > 0)
                        dyIval = Rate3ExlPrd - Rate1ExlPrd;
                    else if (Rate1ExlPrd < 0 && Rate2ExlPrd < 0)
                        dyIval = Rate2ExlPrd - Rate1ExlPrd;
                    else if (Rate1ExlPrd < 0 && Rate2ExlPrd > 0)
                        dyIval = Rate2ExlPrd - Rate1ExlPrd;
                    else if (Rate1ExlPrd > 0 && Rate2ExlPrd < 0)
                        dyIval = Rate2ExlPrd - Rate1ExlPrd;
                    else dyIval = Rate2ExlPrd - Rate1ExlPrd;
                
                    // Dividing by the absolute previous close makes the sign of the percentage
                    // follow the change. The zero test avoids a division by zero; the change is
                    // already 0 in that case.
                    if (Rate1 == 0)
                        y1 = 0;
                    else
                        y1 = Convert.ToDecimal(dxIval * 100) / Math.Abs(Rate1);

                    if (Rate1ExlPrd == 0)
                        y2 = 0;
                    else
                        y2 = Convert.ToDecimal(dyIval * 100) / Math.Abs(Rate1ExlPrd);

                    result = y1.CompareTo(y2);
                    break;
                // Scrip id and asset text are read straight from the rows and compared with
                // culture-sensitive string ordering.
                case "ScriptId1":
                    if (x != null)
                        dxStrVal = ((MarketWatchModel)x).ScriptId1;
                    if (y != null)
                        dyStrVal = ((MarketWatchModel)y).ScriptId1;
                    result = dxStrVal.CompareTo(dyStrVal);
                    break;
                case "AssetL":
                    if (x != null)
                        dxStrVal = ((MarketWatchModel)x).AssetL;
                    if (y != null)
                        dyStrVal = ((MarketWatchModel)y).AssetL;
                    result = dxStrVal.CompareTo(dyStrVal);
                    break;
                // The result is set only when both values are non-null after reading. If either
                // row's CorpActionValue is null, the pair compares as equal.
                case "CorpActionValue":
                    if ((x != null) && (dxStrVal != null))
                        dxStrVal = ((MarketWatchModel)x).CorpActionValue;
                    if ((y != null) && (dyStrVal != null))
                        dyStrVal = ((MarketWatchModel)y).CorpActionValue;

                    if ((dxStrVal != null) && (dyStrVal != null))
                    {
                        result = dxStrVal.CompareTo(dyStrVal);
                    }
                    break;
                // Compares the numeric scrip codes directly, so 99 sorts before 100, unlike in a
                // text comparison.
                case "Scriptcode1":
                    result = ScripCode1.CompareTo(ScripCode2);
                    break;
                // Sorts by the ScripId held in objScripMasterDictAll for each scrip code. A code
                // absent from that dictionary keeps the empty string and sorts first in ascending
                // mode.
                case "ScripName":
                    if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(ScripCode1))
                        dxStrVal = MasterSharedMemory.objScripMasterDictAll[ScripCode1].ScripId;
                    if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(ScripCode2))
                        dyStrVal = MasterSharedMemory.objScripMasterDictAll[ScripCode2].ScripId;
                    result = dxStrVal.CompareTo(dyStrVal);
                    break;
            }

            // Column names that match no case reach here with the result still at 0.
            return result;
        }
        #endregion

        /// <summary>
        /// Entry point for the sort. A _SortMode of 0 always returns 0, whatever the rows, so no
        /// column order is applied. A mode of 1 keeps the result of Data_Sorting (ascending). Any
        /// other non-zero mode negates it (descending).
        /// </summary>
        public int Compare(object x, object y)
        {
            // Reads the static field, so this test reflects whichever ResultSort was constructed
            // last, not necessarily this instance.
            if (_SortMode == 0)
                return 0;
            
            string s = _Column;
            // Only the default branch exists, so every column name goes through Data_Sorting. The
            // multiplier flips the sign for descending order, so a raw -1 under mode 2 becomes 1.
            switch (s)
            { 
                default:return (_SortMode == 1 ? 1 : -1) * Data_Sorting(x,y,_Column);
            }
        }
    }
}
