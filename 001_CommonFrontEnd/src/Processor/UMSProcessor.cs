/*
 * Turns TradeUMS trade messages into net position records (quantities, values, average rates,
 * break-even and realised, unrealised and net P&L) kept in shared MemoryManager dictionaries, and
 * turns capital and broker status messages into dialogs. The incremental methods fold one trade
 * into the record already stored under its key, while the Copy and Async methods rebuild a record
 * by scanning every matching trade in MemoryManager.TradeMemoryConDict. Each position builder
 * creates a fresh NetPosition and stores it in place of the old one, and some then refresh totals
 * on MemoryManager and notify listeners through the static callbacks and events. Every method logs
 * and swallows its own exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BroadcastMaster;
using CommonFrontEnd;
using CommonFrontEnd.Global;
using BroadcastHelper;
using System.Windows;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Common;
using BroadcastMasterMemory = BroadcastMaster.BroadcastMasterMemory;

namespace CommonFrontEnd.Processor
{
    /// <summary>
    /// The class holds no instance state: counters, alert flags and listener slots are all static,
    /// so every caller in the process shares them. The callbacks and events raised here are checked
    /// for null before they are invoked, so having no listener is allowed.
    /// </summary>
    public class UMSProcessor
    {
        #region Event Declarations
        /// <summary>
        /// This callback and the next one are invoked by ProcessNetPositionSWDemo with the trade's
        /// scrip code after every trade that passes the scrip filters. They do not wait for the
        /// download count, unlike the completion callbacks below.
        /// </summary>
        public static Action<long> IntimateOrderEntryNetPosition = null;
        public static Action<long> IntimateNormalOrderEntryNetPosition = null;
        public static Action<long> OnTradeScripNetPosUpdate = null;
        /// <summary>
        /// Raised without arguments by ProcessNetPositionSWDemo once ProcessNetPositionSWDemoCount
        /// has reached MemoryManager.EndOfDownloadCount. It is raised again after every later trade
        /// that gets past the scrip filters.
        /// </summary>
        public static Action OnTradeSWReceived = null;
        public static Action<long, string> OnTradeScripClientNetPosUpdate = null;
        public static Action<string, string> OnTradeClientNetPosUpdate = null;
        /// <summary>
        /// Raised together with OnTradeCWSWReceived by ProcessNetPositionCWDemo under the same
        /// count rule. The call comes after the P&amp;L totals on MemoryManager have been
        /// refreshed, so listeners read totals that already include the trade.
        /// </summary>
        public static Action OnTradeCWReceived = null;
        public static Action<string> OnTradeClientScripNetPosUpdate = null;
        public static Action OnTradeCWSWReceived = null;
        public static Action<long> OnTradeCWSWOnlineReceived = null;
        public static Action<string, string> OnTradeSWCWOnlineReceived = null;
        public delegate void CWTradeReceivedEventHandler(string clientID, List<KeyValuePair<string, object>> Obj);
        /// <summary>
        /// Raised by ProcessNetPositionCWDemoCopy with the client ID and a list snapshot of every
        /// NetPositionCWDemoDict entry whose ClientId matches that client.
        /// </summary>
        public static event CWTradeReceivedEventHandler OnTradeReceivedCW;

        public delegate void SWTradeReceivedEventHandler(string scripId, List<KeyValuePair<string, object>> Obj);
        public static event SWTradeReceivedEventHandler OnTradeReceivedSW;

        public delegate void CWSWTradeReceivedEventHandler(string clientID, List<KeyValuePair<string, object>> Obj);
        /// <summary>
        /// Raised by ProcessNetPositionCWSWDetailsDemoCopy with the client ID and a snapshot of
        /// that client's entries in NetPositionCWDetailsDemoDict.
        /// </summary>
        public static event CWSWTradeReceivedEventHandler OnTradeReceivedCWSWD;

        public delegate void SWDTradeReceivedEventHandler(string clientID, List<KeyValuePair<string, object>> Obj);
        /// <summary>
        /// Raised by ProcessNetPositionSWCWDetailsDemoCopy. Although the first parameter is named
        /// clientID, the value passed is the scrip code as text, and the list holds that scrip's
        /// entries in NetPositionSWDetailsDemoDict.
        /// </summary>
        public static event SWDTradeReceivedEventHandler OnTradeReceivedSWD;

        public delegate void TraderTradeReceivedEventHandler(string traderID, object oTrade);
        /// <summary>
        /// Raised by ProcessTraderTradeData with the derived trader ID and the original trade
        /// object, passed on unchanged.
        /// </summary>
        public static event TraderTradeReceivedEventHandler OnTradeReceivedTrader;

        #endregion

        /// <summary>
        /// Rescales LastPx by 10^(4 − DecimalLocator), then rounds the product to a long through
        /// Convert.ToInt64, which rounds to the nearest integer with ties to even. Any failure,
        /// such as a product too large for a long, is logged and yields 0. In that case the callers
        /// add no value for the trade but still add its quantity.
        /// </summary>
        public static long GetPriceValue(Model.Trade.TradeUMS oTradeUMS)
        {
            long PriceValues = 0;
            try
            {
                // Example: LastPx 123.45 with DecimalLocator 2 gives 123.45 × 10² = 12345.
                // DecimalLocator 4 makes the factor 1. DecimalLocator 6 makes it 0.01, so 123.45
                // becomes 1.2345 and rounds to 1.
                PriceValues = Convert.ToInt64((Convert.ToDouble(oTradeUMS.LastPx) * Math.Pow(10, 4 - oTradeUMS.DecimalLocator)));
            }
            catch (Exception eX)
            {
                ExceptionUtility.LogError(eX);
            }
            return PriceValues;
        }

        // Used for CW Trade Received
        public static int TradeCount = 0;
        /// <summary>
        /// These two counters are incremented on entry to ProcessNetPositionCWDemo and
        /// ProcessNetPositionSWDemo respectively, before any filter runs. Each is compared with
        /// MemoryManager.EndOfDownloadCount to hold back the completion callbacks. Nothing in this
        /// class resets them.
        /// </summary>
        public static int ProcessNetPositionCWDemoCount = 0;
        public static int ProcessNetPositionSWDemoCount = 0;
        /// <summary>
        /// Folds one trade into the position kept in MemoryManager.NetPositionCWDemoDict under a
        /// key chosen by login role. Trade values are GetPriceValue-scaled prices multiplied by
        /// quantity, QuantityMultiplier and the tradable lot. Afterwards the method re-sums
        /// realised, unrealised and net P&amp;L across the whole dictionary onto MemoryManager.
        /// </summary>
        public static void ProcessNetPositionCWDemo(object oTrade)
        {
            try
            {
                // The count is taken before the null check and the scrip filters, so trades that
                // are skipped still move it toward EndOfDownloadCount.
                ProcessNetPositionCWDemoCount++;
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                // The cast replaces the throwaway instance created on the line above. An object of
                // another type throws InvalidCastException, which the catch logs. Null passes
                // through to the check below and ends the call quietly.
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;

                if (oTradeUMS != null)
                {
                    var traderID = Convert.ToString(oTradeUMS.TraderId);
                    var clientID = oTradeUMS.Client;
                    var clientType = oTradeUMS.ClientType;
                    var scripCode = oTradeUMS.ScripCode;
                    string strKey = string.Empty;
                    string strKeyNetPosition = string.Empty;
                    // Trades for scrips missing from objScripMasterDictAll, or whose statergyID is
                    // anything other than -1, return here before any dictionary write. For those
                    // trades neither the P&L totals nor the completion callbacks are refreshed.
                    if (!MasterSharedMemory.objScripMasterDictAll.ContainsKey(scripCode))
                    {
                        return;
                    }
                    if (MasterSharedMemory.objScripMasterDictAll[scripCode].statergyID != -1)
                    {
                        return;
                    }
                    // The key depends on the role, compared case-insensitively through ToLower. An
                    // admin login keys by trader and scrip, so trader 12 and scrip 500100 give
                    // "12_500100". A trader or instdealer login keys by client, client type and
                    // scrip, so client C01 with type T gives "C01_T_500100".
                    if (UtilityLoginDetails.GETInstance.Role.ToLower() == "admin")
                    {
                        strKeyNetPosition = string.Format("{0}_{1}", traderID, scripCode);
                    }
                    else if (UtilityLoginDetails.GETInstance.Role.ToLower() == "trader" ||
                        UtilityLoginDetails.GETInstance.Role.ToLower() == "instdealer")
                    {
                        strKeyNetPosition = string.Format("{0}_{1}_{2}", clientID, clientType, scripCode);
                    }

                    if (new string[] { "0", "200" }.Any(x => x == UtilityLoginDetails.GETInstance.TraderId.ToString()))
                    {
                        strKey = string.Format("{0}", traderID);
                    }
                    else
                    {
                        strKey = string.Format("{0}", clientID);
                    }

                    // A fresh record is built for every trade and stored in place of the old one.
                    // Any figure not copied or recomputed below, such as BEP when the net quantity
                    // is zero or RealPL while one side is still empty, therefore starts from
                    // whatever a new NetPosition holds rather than keeping its previous value.
                    Model.Trade.NetPosition oNetPosition = new Model.Trade.NetPosition();
                    oNetPosition.ScripCode = scripCode;
                    oNetPosition.ClientId = clientID;
                    oNetPosition.ClientType = clientType;
                    oNetPosition.TraderId = traderID;
                    oNetPosition.ScripName = oTradeUMS.ScripName;
                    oNetPosition.ScripId = oTradeUMS.ScripID;
                    oNetPosition.ISINNum = oTradeUMS.ISIN;
                    // The settlement number comes from CommonFunctions.GetSettlementNo for the
                    // scrip. When it is null or empty, SettlementType is left unset.
                    oNetPosition.SettlementNo = CommonFunctions.GetSettlementNo(oNetPosition.ScripCode);
                    // The settlement type is looked up only when a settlement number exists. A
                    // scrip missing from objMastertxtDictBaseZALVITRO throws here and the trade is
                    // logged and skipped.
                    if (!string.IsNullOrEmpty(oNetPosition.SettlementNo))
                    {
                        string SettlementType = Convert.ToString(MasterSharedMemory.objMastertxtDictBaseZALVITRO[scripCode].SettlementType);
                        // A master SettlementType of 2 stores "T + 2".
                        oNetPosition.SettlementType = "T + " + SettlementType;
                    }
                    // For an existing key, each side's running totals are taken from the stored
                    // record, and only the side named by BSFlag has this trade added to it.
                    if (MemoryManager.NetPositionCWDemoDict.ContainsKey(strKeyNetPosition))
                    {
                        Model.Trade.NetPosition oNetPositionTemp = (Model.Trade.NetPosition)MemoryManager.NetPositionCWDemoDict[strKeyNetPosition];
                        // Buy side: the trade value is GetPriceValue × LastQty ×
                        // QuantityMultiplier × tradable lot. The sell quantity, value, average
                        // rate and GrossSell are copied over unchanged.
                        if (oTradeUMS.BSFlag == "B")
                        {
                            // Example: the stored BuyValue is 123450 for 10 units. A new buy of 10
                            // at price value 12355, with multiplier 1 and lot 1, adds 123550,
                            // giving 247000.
                            oNetPosition.BuyValue = oNetPositionTemp.BuyValue + (GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode)));
                            oNetPosition.BuyQty = Convert.ToInt32(oNetPositionTemp.BuyQty + oTradeUMS.LastQty);
                            // Dividing by the same quantity × multiplier × lot factor brings the
                            // average back to GetPriceValue's scale: 247000 / (20 × 1 × 1) =
                            // 12350.
                            oNetPosition.AvgBuyRate = oNetPosition.BuyValue / (oNetPosition.BuyQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.SellQty = oNetPositionTemp.SellQty;
                            oNetPosition.SellValue = oNetPositionTemp.SellValue;
                            oNetPosition.AvgSellRate = oNetPositionTemp.AvgSellRate;
                            // GrossPurchase grows by the same trade value as BuyValue, so in this
                            // method the two move together.
                            oNetPosition.GrossPurchase = oNetPositionTemp.GrossPurchase + (GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode)));
                            oNetPosition.GrossSell = oNetPositionTemp.GrossSell;
                        }
                        // The sell side mirrors the buy side. Only the sell totals and GrossSell
                        // grow, while the buy figures and GrossPurchase are carried over.
                        if (oTradeUMS.BSFlag == "S")
                        {
                            oNetPosition.SellValue = oNetPositionTemp.SellValue + (GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode)));
                            oNetPosition.SellQty = Convert.ToInt32(oNetPositionTemp.SellQty + oTradeUMS.LastQty);
                            oNetPosition.AvgSellRate = oNetPosition.SellValue / (oNetPosition.SellQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.BuyQty = oNetPositionTemp.BuyQty;
                            oNetPosition.BuyValue = oNetPositionTemp.BuyValue;
                            oNetPosition.AvgBuyRate = oNetPositionTemp.AvgBuyRate;
                            oNetPosition.GrossSell = oNetPositionTemp.GrossSell + (GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode)));
                            oNetPosition.GrossPurchase = oNetPositionTemp.GrossPurchase;
                        }

                        // NetQty is positive when more was bought than sold. BEP divides NetValue
                        // by NetQty and is skipped at zero so there is no division by zero; for
                        // example, NetValue 247000 with NetQty 20 gives a BEP of 12350.
                        oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                        oNetPosition.NetValue = Convert.ToInt64(oNetPosition.BuyValue - oNetPosition.SellValue);
                        if (oNetPosition.NetQty != 0)
                        {
                            oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                        }
                        // Realised P&L is taken on the matched quantity, which is the smaller of
                        // BuyQty and SellQty. When the two are equal, both ifs assign the same
                        // value.
                        if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                        {
                            int iQty = 0;
                            if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                                iQty = oNetPosition.BuyQty;
                            if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                                iQty = oNetPosition.SellQty;
                            // Both averages are divided by 10^4 before the difference is scaled,
                            // and the result is rounded to a long before the ×10000 on the next
                            // line. Example: AvgSellRate 150000 and AvgBuyRate 120000 give 15 − 12
                            // = 3; times 4 matched units with multiplier and lot 1 this is 12,
                            // stored as 120000. A product of 0.3 would round to 0 before the
                            // multiplication.
                            long RealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate / Math.Pow(10, 4)) - (oNetPosition.AvgBuyRate / Math.Pow(10, 4))) * iQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.RealPL = RealPLValue * 10000;
                        }
                        // Unrealised P&L needs a broadcast entry for the scrip. The broadcast
                        // dictionary is keyed by int, hence the Convert.ToInt32 on the scrip code.
                        // Without an entry, UnRealPL keeps the new record's initial value.
                        if (BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(oNetPosition.ScripCode)))
                        {
                            // Here the multiplier and precision come from the scrip master rather
                            // than from the trade, as they did in the realised part.
                            long QuantityMultiplier = MasterSharedMemory.objScripMasterDictAll[oNetPosition.ScripCode].QuantityMultiplier;
                            int precision = MasterSharedMemory.objScripMasterDictAll[oNetPosition.ScripCode].Precision;
                            string sLastTradedPrice = "0";
                            // The last traded rate is used only when the scrip has traded
                            // (NoOfTrades_l > 0). Otherwise the price text stays "0" and dLTP is
                            // 0.
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].NoOfTrades_l > 0)
                            {
                                // Precision 4 selects a four-decimal pattern and any other
                                // precision a two-decimal one. The text itself comes from
                                // CommonFunctions.GetValueInDecimal applied to LastTradeRate_l.
                                if (precision == 4)
                                    sLastTradedPrice = string.Format("{0:0.0000}", CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision) == "0" ? "" : CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision));
                                else
                                    sLastTradedPrice = string.Format("{0:0.00}", CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision) == "0" ? "" : CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision));
                            }
                            double dLTP = 0;
                            dLTP = Convert.ToDouble(sLastTradedPrice);
                            // Long position: (LTP − AvgBuyRate/10^4) × NetQty × multiplier × lot,
                            // rounded and then ×10000. Example: LTP 16, AvgBuyRate 150000, NetQty
                            // 2, multiplier and lot 1 give (16 − 15) × 2 = 2, stored as 20000.
                            if (oNetPosition.NetQty > 0)
                            {
                                long UnRealPLValue = Convert.ToInt64(((dLTP)
                                            - (oNetPosition.AvgBuyRate / Math.Pow(10, 4))) * oNetPosition.NetQty * QuantityMultiplier * CommonFunctions.GetTradableLotValue(oNetPosition.ScripCode));
                                oNetPosition.UnRealPL = UnRealPLValue * 10000;
                            }
                            else if (oNetPosition.NetQty < 0)
                            {
                                long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate / Math.Pow(10, 4))
                                            - (dLTP)) * Math.Abs((oNetPosition.NetQty * QuantityMultiplier * CommonFunctions.GetTradableLotValue(oNetPosition.ScripCode))));
                                oNetPosition.UnRealPL = UnRealPLValue * 10000;
                            }
                        }
                        oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                        // AddOrUpdate stores the new record whether or not the key is still
                        // present, replacing the stored object outright rather than merging into
                        // it.
                        MemoryManager.NetPositionCWDemoDict.AddOrUpdate(strKeyNetPosition, oNetPosition, (key, oldValue) => (oNetPosition));
                    }
                    else
                    {
                        // This is the first trade for the key, so the record is built from this
                        // trade alone. GrossPurchase and GrossSell use += on a new record, so they
                        // start from its initial value.
                        if (oTradeUMS.BSFlag == "B")
                        {
                            oNetPosition.BuyValue = GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.BuyQty = Convert.ToInt32(oTradeUMS.LastQty);
                            oNetPosition.AvgBuyRate = oNetPosition.BuyValue / (oNetPosition.BuyQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.GrossPurchase += GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                        }
                        if (oTradeUMS.BSFlag == "S")
                        {
                            oNetPosition.SellValue = GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.SellQty = Convert.ToInt32(oTradeUMS.LastQty);
                            oNetPosition.AvgSellRate = oNetPosition.SellValue / (oNetPosition.SellQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.GrossSell += GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                        }
                        oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                        oNetPosition.NetValue = Convert.ToInt64(oNetPosition.BuyValue - oNetPosition.SellValue);
                        if (oNetPosition.NetQty != 0)
                        {
                            oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                        }
                        if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                        {
                            int iQty = 0;
                            if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                                iQty = oNetPosition.BuyQty;
                            if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                                iQty = oNetPosition.SellQty;
                            long RealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate / Math.Pow(10, 4)) - (oNetPosition.AvgBuyRate / Math.Pow(10, 4))) * iQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.RealPL = RealPLValue * 10000;
                        }
                        if (BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(oNetPosition.ScripCode)))
                        {
                            long QuantityMultiplier = MasterSharedMemory.objScripMasterDictAll[oNetPosition.ScripCode].QuantityMultiplier;
                            int precision = MasterSharedMemory.objScripMasterDictAll[oNetPosition.ScripCode].Precision;
                            string sLastTradedPrice = "0";
                            // Unlike the existing-key branch, the last traded rate here also
                            // requires LastTradeQty_l > 0 before it is used.
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeQty_l > 0)
                            {
                                if (precision == 4)
                                    sLastTradedPrice = string.Format("{0:0.0000}", CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision) == "0" ? "" : CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision));
                                else
                                    sLastTradedPrice = string.Format("{0:0.00}", CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision) == "0" ? "" : CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision));
                            }
                            double dLTP = 0;
                            dLTP = Convert.ToDouble(sLastTradedPrice);
                            if (oNetPosition.NetQty > 0)
                            {
                                long UnRealPLValue = Convert.ToInt64(((dLTP)
                                            - (oNetPosition.AvgBuyRate / Math.Pow(10, 4))) * oNetPosition.NetQty * QuantityMultiplier * CommonFunctions.GetTradableLotValue(oNetPosition.ScripCode));
                                oNetPosition.UnRealPL = UnRealPLValue * 10000;
                            }
                            else if (oNetPosition.NetQty < 0)
                            {
                                long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate / Math.Pow(10, 4))
                                            - (dLTP)) * Math.Abs((oNetPosition.NetQty * QuantityMultiplier * CommonFunctions.GetTradableLotValue(oNetPosition.ScripCode))));
                                oNetPosition.UnRealPL = UnRealPLValue * 10000;
                            }
                        }
                        oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                        // TryAdd does not overwrite. If the key was added between the ContainsKey
                        // check and this line, this record is dropped and the stored one is kept.
                        MemoryManager.NetPositionCWDemoDict.TryAdd(strKeyNetPosition, oNetPosition);
                    }
                    // The totals are summed over the whole dictionary on every trade, so their
                    // cost grows with the number of keys. The sums also include records written by
                    // ProcessNetPositionCWDemoAsync and ProcessNetPositionCWDemoCopy, which store
                    // into the same dictionary.
                    MemoryManager.NetRealPL = MemoryManager.NetPositionCWDemoDict.Sum(x => ((Model.Trade.NetPosition)x.Value).RealPL);
                    MemoryManager.NetUnRealPL = MemoryManager.NetPositionCWDemoDict.Sum(x => ((Model.Trade.NetPosition)x.Value).UnRealPL);
                    MemoryManager.NetPL = MemoryManager.NetRealPL + MemoryManager.NetUnRealPL;

                    // Listeners are held back until as many trades have been counted as
                    // EndOfDownloadCount. With a count of 500, the first 499 calls update memory
                    // silently, and from then on every trade raises both callbacks.
                    if (ProcessNetPositionCWDemoCount >= MemoryManager.EndOfDownloadCount)
                    {
                        if (OnTradeCWReceived != null)
                            OnTradeCWReceived.Invoke();

                        if (OnTradeCWSWReceived != null)
                            OnTradeCWSWReceived.Invoke();
                    }
                }
            }
            catch (Exception eX)
            {
                ExceptionUtility.LogError(eX);
            }
        }

        // Used for SW Trade Received
        public static void ProcessNetPositionSWDemo(object oTrade)
        {
            // Performs the same incremental fold as ProcessNetPositionCWDemo, but into
            // MemoryManager.NetPositionSWDemoDict with scrip-first keys and without settlement
            // fields or BEP. It keeps running gross buy and sell totals on MemoryManager and
            // invokes the two Intimate callbacks on every trade that passes the filters.
            try
            {
                // As in the CW method, the count is taken before the checks, so filtered trades
                // also advance ProcessNetPositionSWDemoCount.
                ProcessNetPositionSWDemoCount++;
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;
                if (oTradeUMS != null)
                {
                    var traderID = Convert.ToString(oTradeUMS.TraderId);
                    var clientID = oTradeUMS.Client;
                    var clientType = oTradeUMS.ClientType;
                    var scripCode = oTradeUMS.ScripCode;
                    string strKey = string.Empty;
                    if (!MasterSharedMemory.objScripMasterDictAll.ContainsKey(scripCode))
                    {
                        return;
                    }
                    if (MasterSharedMemory.objScripMasterDictAll[scripCode].statergyID != -1)
                    {
                        return;
                    }
                    // Keys begin with the scrip code. A trader or instdealer login gives keys such
                    // as "500100_C01_T", and an admin login gives keys such as "500100_12". This
                    // is the reverse order of the CW dictionary's keys.
                    if (UtilityLoginDetails.GETInstance.Role.ToLower() == "trader" ||
                        UtilityLoginDetails.GETInstance.Role.ToLower() == "instdealer")
                    {
                        strKey = string.Format("{0}_{1}_{2}", scripCode, clientID, clientType);
                    }
                    else if (UtilityLoginDetails.GETInstance.Role.ToLower() == "admin")
                    {
                        strKey = string.Format("{0}_{1}", scripCode, traderID);
                    }
                    string CapScripID = string.Format("{0}", scripCode);
                    Model.Trade.NetPosition oNetPosition = new Model.Trade.NetPosition();
                    oNetPosition.ScripCode = scripCode;
                    oNetPosition.ClientId = clientID;
                    oNetPosition.ClientType = clientType;
                    oNetPosition.TraderId = traderID;
                    oNetPosition.ScripName = oTradeUMS.ScripName;
                    oNetPosition.ScripId = oTradeUMS.ScripID;
                    oNetPosition.ISINNum = oTradeUMS.ISIN;
                    // The stored record supplies the side that is unchanged, and the other side
                    // adds this trade's value and quantity.
                    if (MemoryManager.NetPositionSWDemoDict.ContainsKey(strKey))
                    {
                        Model.Trade.NetPosition oNetPositionTemp = (Model.Trade.NetPosition)MemoryManager.NetPositionSWDemoDict[strKey];
                        if (oTradeUMS.BSFlag == "B")
                        {
                            // Here BuyQty is updated before BuyValue, and AvgBuyRate uses the new
                            // total. For example, 20 units worth 247000 at multiplier and lot 1
                            // give an average of 12350.
                            oNetPosition.BuyQty = Convert.ToInt32(oNetPositionTemp.BuyQty + oTradeUMS.LastQty);
                            oNetPosition.BuyValue = oNetPositionTemp.BuyValue + ((GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode))));
                            oNetPosition.AvgBuyRate = oNetPosition.BuyValue / (oNetPosition.BuyQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.SellQty = oNetPositionTemp.SellQty;
                            oNetPosition.AvgSellRate = oNetPositionTemp.AvgSellRate;
                            oNetPosition.SellValue = oNetPositionTemp.SellValue;
                            // TotalGrossBuyVal is a running sum on MemoryManager. Each buy that
                            // reaches this line adds to it once; it is not recomputed from the
                            // dictionary.
                            MemoryManager.TotalGrossBuyVal += (GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode)));
                        }
                        if (oTradeUMS.BSFlag == "S")
                        {
                            oNetPosition.SellQty = Convert.ToInt32(oNetPositionTemp.SellQty + oTradeUMS.LastQty);
                            oNetPosition.SellValue = oNetPositionTemp.SellValue + ((GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode))));
                            oNetPosition.AvgSellRate = oNetPosition.SellValue / (oNetPosition.SellQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.BuyValue = oNetPositionTemp.BuyValue;
                            oNetPosition.AvgBuyRate = oNetPositionTemp.AvgBuyRate;
                            oNetPosition.BuyQty = oNetPositionTemp.BuyQty;
                            // The sell side feeds TotalGrossSellVal in the same way, with the same
                            // trade value that was added to SellValue.
                            MemoryManager.TotalGrossSellVal += (GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode)));
                        }
                        // NetQty follows the same buy-minus-sell rule. This method calculates no
                        // BEP.
                        oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;

                        if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                        {
                            int iQty = 0;
                            if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                                iQty = oNetPosition.BuyQty;
                            if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                                iQty = oNetPosition.SellQty;

                            // This uses the same realised formula as the CW method: the scaled
                            // difference of the averages on the matched quantity, rounded, then
                            // ×10000.
                            long RealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate / Math.Pow(10, 4)) - (oNetPosition.AvgBuyRate / Math.Pow(10, 4)))
                            * iQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.RealPL = RealPLValue * 10000;
                        }
                        // The LTP lookup and unrealised P&L follow ProcessNetPositionCWDemo.
                        // Without a broadcast entry for the scrip, UnRealPL keeps the new record's
                        // initial value.
                        if (BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(oNetPosition.ScripCode)))
                        {
                            long QuantityMultiplier = MasterSharedMemory.objScripMasterDictAll[oNetPosition.ScripCode].QuantityMultiplier;
                            int precision = MasterSharedMemory.objScripMasterDictAll[oNetPosition.ScripCode].Precision;
                            string sLastTradedPrice = "0";
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].NoOfTrades_l > 0)
                            {
                                if (precision == 4)
                                    sLastTradedPrice = string.Format("{0:0.0000}", CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision) == "0" ? "" : CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision));
                                else
                                    sLastTradedPrice = string.Format("{0:0.00}", CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision) == "0" ? "" : CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision));
                            }
                            double dLTP = 0;
                            dLTP = Convert.ToDouble(sLastTradedPrice);
                            if (oNetPosition.NetQty > 0)
                            {
                                long UnRealPLValue = Convert.ToInt64(((dLTP)
                                            - (oNetPosition.AvgBuyRate / Math.Pow(10, 4))) * oNetPosition.NetQty * QuantityMultiplier * CommonFunctions.GetTradableLotValue(oNetPosition.ScripCode));
                                oNetPosition.UnRealPL = UnRealPLValue * 10000;
                            }
                            else if (oNetPosition.NetQty < 0)
                            {
                                long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate / Math.Pow(10, 4))
                                            - (dLTP)) * Math.Abs((oNetPosition.NetQty * QuantityMultiplier * CommonFunctions.GetTradableLotValue(oNetPosition.ScripCode))));
                                oNetPosition.UnRealPL = UnRealPLValue * 10000;
                            }
                        }
                        oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                        // The gross figures are rebuilt from the averages and quantities without
                        // the multiplier and lot factor. They therefore match BuyValue and
                        // SellValue only when that factor is 1: with lot 10, a BuyValue of 2470000
                        // for 20 units gives an average of 12350 and a GrossPurchase of 247000.
                        oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                        oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                        // NetValue is the difference of the two gross figures just computed, and
                        // TotalGrossSell repeats GrossSell.
                        oNetPosition.NetValue = Convert.ToInt64(oNetPosition.GrossPurchase - oNetPosition.GrossSell);
                        oNetPosition.TotalGrossSell = (oNetPosition.GrossSell);
                        MemoryManager.NetPositionSWDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));
                    }
                    else
                    {
                        // For the first trade on the key, the average divides by LastQty ×
                        // multiplier × lot directly. For a single trade this equals the stored
                        // quantity factor.
                        if (oTradeUMS.BSFlag == "B")
                        {
                            oNetPosition.BuyValue = GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.AvgBuyRate = oNetPosition.BuyValue / (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.BuyQty = Convert.ToInt32(oTradeUMS.LastQty);
                            MemoryManager.TotalGrossBuyVal += (GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode)));
                        }
                        if (oTradeUMS.BSFlag == "S")
                        {
                            oNetPosition.SellValue = GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.AvgSellRate = oNetPosition.SellValue / (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.SellQty = Convert.ToInt32(oTradeUMS.LastQty);
                            MemoryManager.TotalGrossSellVal += (GetPriceValue(oTradeUMS) * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode)));
                        }
                        oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;

                        if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                        {
                            int iQty = 0;
                            if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                                iQty = oNetPosition.BuyQty;
                            if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                                iQty = oNetPosition.SellQty;

                            long RealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate / Math.Pow(10, 4)) - (oNetPosition.AvgBuyRate / Math.Pow(10, 4)))
                            * iQty * oTradeUMS.QuantityMultiplier * CommonFunctions.GetTradableLotValue(oTradeUMS.ScripCode));
                            oNetPosition.RealPL = RealPLValue * 10000;
                        }
                        if (BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(oNetPosition.ScripCode)))
                        {
                            long QuantityMultiplier = MasterSharedMemory.objScripMasterDictAll[oNetPosition.ScripCode].QuantityMultiplier;
                            int precision = MasterSharedMemory.objScripMasterDictAll[oNetPosition.ScripCode].Precision;
                            string sLastTradedPrice = "0";
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].NoOfTrades_l > 0)
                            {
                                if (precision == 4)
                                    sLastTradedPrice = string.Format("{0:0.0000}", CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision) == "0" ? "" : CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision));
                                else
                                    sLastTradedPrice = string.Format("{0:0.00}", CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision) == "0" ? "" : CommonFunctions.GetValueInDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(oNetPosition.ScripCode)].LastTradeRate_l, precision));
                            }
                            double dLTP = 0;
                            dLTP = Convert.ToDouble(sLastTradedPrice);
                            if (oNetPosition.NetQty > 0)
                            {
                                long UnRealPLValue = Convert.ToInt64(((dLTP)
                                            - (oNetPosition.AvgBuyRate / Math.Pow(10, 4))) * oNetPosition.NetQty * QuantityMultiplier * CommonFunctions.GetTradableLotValue(oNetPosition.ScripCode));
                                oNetPosition.UnRealPL = UnRealPLValue * 10000;
                            }
                            else if (oNetPosition.NetQty < 0)
                            {
                                long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate / Math.Pow(10, 4))
                                            - (dLTP)) * Math.Abs((oNetPosition.NetQty * QuantityMultiplier * CommonFunctions.GetTradableLotValue(oNetPosition.ScripCode))));
                                oNetPosition.UnRealPL = UnRealPLValue * 10000;
                            }
                        }
                        oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                        oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                        oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                        oNetPosition.NetValue = Convert.ToInt64(oNetPosition.GrossPurchase - oNetPosition.GrossSell);
                        oNetPosition.TotalGrossSell = (oNetPosition.GrossSell);
                        // TryAdd keeps an entry that was added in the meantime and discards this
                        // one. The gross totals above have already been increased by then.
                        MemoryManager.NetPositionSWDemoDict.TryAdd(strKey, oNetPosition);
                    }
                    // Example: TotalGrossBuyVal 500000 and TotalGrossSellVal 200000 give a
                    // TotalNetVal of 300000 and a TotalGrossVal of 700000.
                    MemoryManager.TotalNetVal = (MemoryManager.TotalGrossBuyVal - MemoryManager.TotalGrossSellVal);
                    MemoryManager.TotalGrossVal = (MemoryManager.TotalGrossBuyVal + MemoryManager.TotalGrossSellVal);

                    // Both Intimate callbacks fire on every trade that passes the filters, with no
                    // download-count gate. The null checks already guard the ?. calls.
                    if (IntimateOrderEntryNetPosition != null)
                        IntimateOrderEntryNetPosition?.Invoke(scripCode);

                    if (IntimateNormalOrderEntryNetPosition != null)
                        IntimateNormalOrderEntryNetPosition?.Invoke(scripCode);

                    // OnTradeSWReceived waits for the download count, as in the CW method.
                    if (ProcessNetPositionSWDemoCount >= MemoryManager.EndOfDownloadCount)
                    {
                        if (OnTradeSWReceived != null)
                            OnTradeSWReceived.Invoke();
                    }

                    // TradeCount counts only the trades that reach this line, unlike
                    // ProcessNetPositionSWDemoCount, which counts every call.
                    // ProcessNetPositionSWDemoCopy also increments it.
                    TradeCount++;
                }
            }
            catch (Exception eX)
            {
                ExceptionUtility.LogError(eX);
            }
        }
        /// <summary>
        /// Folds one trade into MemoryManager.NetPositionSWDetailsDemoDict under a "scrip_client"
        /// key using raw LastPx values. There is no scrip filter, no GetPriceValue rescaling and no
        /// lot factor. Realised and unrealised P&amp;L are plain rate differences times quantity.
        /// </summary>
        public static void ProcessNetPositionSWCWDetailsDemo(object oTrade)
        {
            try
            {
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                // There is no null check here. A null trade makes the next line throw, and the
                // catch logs it.
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;

                // The trader ID is the session ID text with its first six characters removed, so
                // "123456789" becomes "789". Text shorter than six characters throws
                // ArgumentOutOfRangeException, and the trade is skipped.
                var traderID = oTradeUMS.RootPartyIDSessionID.ToString().Remove(0, 6);
                // FreeText1, trimmed, serves as the client ID. A null FreeText1 throws, and the
                // trade is skipped.
                var clientID = oTradeUMS.FreeText1.Trim();
                // Enum.GetName returns the name of the AccountType member, or null when the value
                // matches no member.
                var clientType = Enum.GetName(typeof(CommonFrontEnd.Common.Enumerations.AccountType),
                    oTradeUMS.AccountType);
                var scripCode = oTradeUMS.ScripCode;
                string strKey = string.Format("{0}_{1}", scripCode, clientID);
                Model.Trade.NetPosition oNetPosition = new Model.Trade.NetPosition();
                oNetPosition.ScripCode = scripCode;
                oNetPosition.ClientId = clientID;
                oNetPosition.ClientType = clientType;
                oNetPosition.TraderId = traderID;
                if (MemoryManager.NetPositionSWDetailsDemoDict.ContainsKey(strKey))
                {
                    Model.Trade.NetPosition oNetPositionTemp = (Model.Trade.NetPosition)MemoryManager.NetPositionSWDetailsDemoDict[strKey];
                    if (oTradeUMS.BSFlag == "B")
                    {
                        // Values here are LastPx × LastQty × QuantityMultiplier, without
                        // GetPriceValue rescaling or the lot factor. For example, LastPx 12345 for
                        // 10 units at multiplier 1 adds 123450.
                        oNetPosition.BuyValue = oNetPositionTemp.BuyValue + (oTradeUMS.LastPx * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier));
                        oNetPosition.BuyQty = Convert.ToInt32(oNetPositionTemp.BuyQty + oTradeUMS.LastQty);
                        oNetPosition.AvgBuyRate = oNetPosition.BuyValue / (oNetPosition.BuyQty * oTradeUMS.QuantityMultiplier);
                        oNetPosition.SellValue = oNetPositionTemp.SellValue;
                        oNetPosition.SellQty = oNetPositionTemp.SellQty;
                        oNetPosition.AvgSellRate = oNetPositionTemp.AvgSellRate;
                    }
                    if (oTradeUMS.Side == 2)
                    {
                        oNetPosition.SellValue = oNetPositionTemp.SellValue + (oTradeUMS.LastPx * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier));
                        oNetPosition.SellQty = Convert.ToInt32(oNetPositionTemp.SellQty + oTradeUMS.LastQty);
                        oNetPosition.AvgSellRate = oNetPosition.SellValue / (oNetPosition.SellQty * oTradeUMS.QuantityMultiplier);
                        oNetPosition.BuyValue = oNetPositionTemp.BuyValue;
                        oNetPosition.BuyQty = oNetPositionTemp.BuyQty;
                        oNetPosition.AvgBuyRate = oNetPositionTemp.AvgBuyRate;
                    }

                    // In this branch, net quantity and net value include this trade.
                    oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                    // NetValue is rebuilt from the averages as AvgBuyRate × BuyQty − AvgSellRate ×
                    // SellQty, which leaves out the multiplier that the stored values include.
                    oNetPosition.NetValue = Convert.ToInt64((oNetPosition.AvgBuyRate * oNetPosition.BuyQty) - (oNetPosition.AvgSellRate * oNetPosition.SellQty));
                    if (oNetPosition.NetQty != 0)
                    {
                        oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                    }
                    if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                    {
                        int iQty = 0;
                        if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                            iQty = oNetPosition.BuyQty;
                        if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                            iQty = oNetPosition.SellQty;

                        // Realised P&L here is the plain rate difference times the matched
                        // quantity, with no 10^4 rescaling and no ×10000. Averages of 120 and 150
                        // with 4 matched units give 120.
                        oNetPosition.RealPL = Convert.ToInt64((oNetPosition.AvgSellRate - oNetPosition.AvgBuyRate) * iQty);
                    }

                    // The broadcast check scans all keys with Any rather than doing a keyed
                    // lookup; the outcome is the same either way.
                    if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Any(x => x.Key == Convert.ToInt32(scripCode)))
                    {
                        double dLTP = 0;
                        // The last traded rate is formatted through
                        // CommonFunctions.DisplayInDecimalFormat with 10 raised to the trade's
                        // DecimalLocator (100 when the locator is 2) and the locator itself, then
                        // parsed back to a double. Unlike ProcessNetPositionCWDemo, there is no
                        // NoOfTrades_l check here.
                        dLTP = Convert.ToDouble(CommonFrontEnd.Common.CommonFunctions.DisplayInDecimalFormat(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(scripCode)].LastTradeRate_l,
                            (long)Math.Pow(10, oTradeUMS.DecimalLocator), oTradeUMS.DecimalLocator));
                        if (oNetPosition.NetQty > 0)
                        {
                            // Long example: LTP 155, AvgBuyRate 150 and NetQty 10 give (155 − 150)
                            // × 10 = 50, with no further scaling.
                            long UnRealPLValue = Convert.ToInt64(((dLTP)
                                        - (oNetPosition.AvgBuyRate)) * oNetPosition.NetQty);
                            oNetPosition.UnRealPL = UnRealPLValue;
                        }
                        else if (oNetPosition.NetQty < 0)
                        {
                            long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate)
                                        - (dLTP)) * Math.Abs(oNetPosition.NetQty));
                            oNetPosition.UnRealPL = UnRealPLValue;
                        }
                    }
                    oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                    oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                    oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                    MemoryManager.NetPositionSWDetailsDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));
                }
                else
                {
                    // This is the first trade for the key. Unlike ProcessNetPositionCWDemo, this
                    // branch also uses AddOrUpdate, so a record added in the meantime is
                    // overwritten rather than kept.
                    if (oTradeUMS.BSFlag == "B")
                    {
                        oNetPosition.BuyValue = (oTradeUMS.LastPx * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier));
                        oNetPosition.BuyQty = Convert.ToInt32(oTradeUMS.LastQty);
                        oNetPosition.AvgBuyRate = oNetPosition.BuyValue / (oNetPosition.BuyQty * oTradeUMS.QuantityMultiplier);
                    }
                    if (oTradeUMS.BSFlag == "S")
                    {
                        oNetPosition.SellValue = (oTradeUMS.LastPx * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier));
                        oNetPosition.SellQty = Convert.ToInt32(oTradeUMS.LastQty);
                        oNetPosition.AvgSellRate = oNetPosition.SellValue / (oNetPosition.SellQty * oTradeUMS.QuantityMultiplier);
                    }

                    oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                    oNetPosition.NetValue = Convert.ToInt64((oNetPosition.AvgBuyRate * oNetPosition.BuyQty) - (oNetPosition.AvgSellRate * oNetPosition.SellQty));
                    if (oNetPosition.NetQty != 0)
                    {
                        oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                    }
                    if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                    {
                        int iQty = 0;
                        if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                            iQty = oNetPosition.BuyQty;
                        if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                            iQty = oNetPosition.SellQty;

                        oNetPosition.RealPL = Convert.ToInt64((oNetPosition.AvgSellRate - oNetPosition.AvgBuyRate) * iQty);
                    }

                    if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Any(x => x.Key == Convert.ToInt32(scripCode)))
                    {
                        double dLTP = 0;
                        dLTP = Convert.ToDouble(CommonFrontEnd.Common.CommonFunctions.DisplayInDecimalFormat(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(scripCode)].LastTradeRate_l,
                            (long)Math.Pow(10, oTradeUMS.DecimalLocator), oTradeUMS.DecimalLocator));
                        if (oNetPosition.NetQty > 0)
                        {
                            long UnRealPLValue = Convert.ToInt64(((dLTP)
                                        - (oNetPosition.AvgBuyRate)) * oNetPosition.NetQty);
                            oNetPosition.UnRealPL = UnRealPLValue;
                        }
                        else if (oNetPosition.NetQty < 0)
                        {
                            long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate)
                                        - (dLTP)) * Math.Abs(oNetPosition.NetQty));
                            oNetPosition.UnRealPL = UnRealPLValue;
                        }
                    }
                    oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                    oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                    oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;

                    oNetPosition.ISINNum = oNetPosition.ISINNum;
                    MemoryManager.NetPositionSWDetailsDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));
                }
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }
        /// <summary>
        /// Performs the same raw-LastPx fold as ProcessNetPositionSWCWDetailsDemo, but into
        /// MemoryManager.NetPositionCWDetailsDemoDict under a "scrip_client" key. The scrip name
        /// and ISIN are copied from the trade onto the record.
        /// </summary>
        public static void ProcessNetPositionCWSWDetailsDemo(object oTrade)
        {
            try
            {
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;

                // The trader, client and client type are derived as in
                // ProcessNetPositionSWCWDetailsDemo, with the same exceptions for short session
                // IDs or a null FreeText1.
                var traderID = oTradeUMS.RootPartyIDSessionID.ToString().Remove(0, 6);
                var clientID = oTradeUMS.FreeText1.Trim();
                var clientType = Enum.GetName(typeof(CommonFrontEnd.Common.Enumerations.AccountType),
                    oTradeUMS.AccountType);
                var scripCode = oTradeUMS.ScripCode;
                string strKey = string.Format("{0}_{1}", scripCode, clientID);
                Model.Trade.NetPosition oNetPosition = new Model.Trade.NetPosition();
                oNetPosition.ScripCode = scripCode;
                oNetPosition.ClientId = clientID;
                oNetPosition.ClientType = clientType;
                oNetPosition.TraderId = traderID;
                oNetPosition.ScripName = oTradeUMS.ScripName;
                oNetPosition.ISINNum = oTradeUMS.ISIN;
                // For an existing key, the stored record supplies the side that is untouched, and
                // the named side adds this trade's LastPx × LastQty × multiplier.
                if (MemoryManager.NetPositionCWDetailsDemoDict.ContainsKey(strKey))
                {
                    Model.Trade.NetPosition oNetPositionTemp = (Model.Trade.NetPosition)MemoryManager.NetPositionCWDetailsDemoDict[strKey];
                    if (oTradeUMS.BSFlag == "B")
                    {
                        oNetPosition.BuyValue = oNetPositionTemp.BuyValue + (oTradeUMS.LastPx * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier));
                        oNetPosition.BuyQty = Convert.ToInt32(oNetPositionTemp.BuyQty + oTradeUMS.LastQty);
                        oNetPosition.AvgBuyRate = oNetPosition.BuyValue / (oNetPosition.BuyQty * oTradeUMS.QuantityMultiplier);
                        oNetPosition.SellValue = oNetPositionTemp.SellValue;
                        oNetPosition.SellQty = oNetPositionTemp.SellQty;
                        oNetPosition.AvgSellRate = oNetPositionTemp.AvgSellRate;
                    }
                    if (oTradeUMS.BSFlag == "S")
                    {
                        oNetPosition.SellValue = oNetPositionTemp.SellValue + (oTradeUMS.LastPx * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier));
                        oNetPosition.SellQty = Convert.ToInt32(oNetPositionTemp.SellQty + oTradeUMS.LastQty);
                        oNetPosition.AvgSellRate = oNetPosition.SellValue / (oNetPosition.SellQty * oTradeUMS.QuantityMultiplier);
                        oNetPosition.BuyValue = oNetPositionTemp.BuyValue;
                        oNetPosition.BuyQty = oNetPositionTemp.BuyQty;
                        oNetPosition.AvgBuyRate = oNetPositionTemp.AvgBuyRate;
                    }

                    oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                    oNetPosition.NetValue = Convert.ToInt64((oNetPosition.AvgBuyRate * oNetPosition.BuyQty) - (oNetPosition.AvgSellRate * oNetPosition.SellQty));
                    if (oNetPosition.NetQty != 0)
                    {
                        oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                    }
                    if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                    {
                        int iQty = 0;
                        if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                            iQty = oNetPosition.BuyQty;
                        if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                            iQty = oNetPosition.SellQty;

                        // Example: averages of 100 and 104 with 6 matched units give a RealPL of
                        // 24.
                        oNetPosition.RealPL = Convert.ToInt64((oNetPosition.AvgSellRate - oNetPosition.AvgBuyRate) * iQty);
                    }

                    if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Any(x => x.Key == Convert.ToInt32(scripCode)))
                    {
                        double dLTP = 0;
                        dLTP = Convert.ToDouble(CommonFrontEnd.Common.CommonFunctions.DisplayInDecimalFormat(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(scripCode)].LastTradeRate_l,
                            (long)Math.Pow(10, oTradeUMS.DecimalLocator), oTradeUMS.DecimalLocator));
                        if (oNetPosition.NetQty > 0)
                        {
                            long UnRealPLValue = Convert.ToInt64(((dLTP)
                                        - (oNetPosition.AvgBuyRate)) * oNetPosition.NetQty);
                            oNetPosition.UnRealPL = UnRealPLValue;
                        }
                        else if (oNetPosition.NetQty < 0)
                        {
                            long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate)
                                        - (dLTP)) * Math.Abs(oNetPosition.NetQty));
                            oNetPosition.UnRealPL = UnRealPLValue;
                        }
                    }
                    oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                    oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                    oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                    // This store is followed by the block after the if/else, which runs for this
                    // branch as well.
                    MemoryManager.NetPositionCWDetailsDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));
                }
                else
                {
                    // For the first trade only the side fields are set here; the net, P&L and
                    // gross figures are computed by the block that follows the if/else.
                    if (oTradeUMS.BSFlag == "B")
                    {
                        oNetPosition.BuyValue = (oTradeUMS.LastPx * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier));
                        oNetPosition.BuyQty = Convert.ToInt32(oTradeUMS.LastQty);
                        oNetPosition.AvgBuyRate = oNetPosition.BuyValue / (oNetPosition.BuyQty * oTradeUMS.QuantityMultiplier);
                    }
                    if (oTradeUMS.BSFlag == "S")
                    {
                        oNetPosition.SellValue = (oTradeUMS.LastPx * (oTradeUMS.LastQty * oTradeUMS.QuantityMultiplier));
                        oNetPosition.SellQty = Convert.ToInt32(oTradeUMS.LastQty);
                        oNetPosition.AvgSellRate = oNetPosition.SellValue / (oNetPosition.SellQty * oTradeUMS.QuantityMultiplier);
                    }
                }
                // This block sits after the if/else, so it runs for new and existing keys alike.
                // For an existing key it recomputes the same figures from the same fields and
                // stores the record a second time.
                oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                oNetPosition.NetValue = Convert.ToInt64((oNetPosition.AvgBuyRate * oNetPosition.BuyQty) - (oNetPosition.AvgSellRate * oNetPosition.SellQty));
                if (oNetPosition.NetQty != 0)
                {
                    oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                }
                if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                {
                    int iQty = 0;
                    if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                        iQty = oNetPosition.BuyQty;
                    if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                        iQty = oNetPosition.SellQty;

                    oNetPosition.RealPL = Convert.ToInt64((oNetPosition.AvgSellRate - oNetPosition.AvgBuyRate) * iQty);
                }

                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Any(x => x.Key == Convert.ToInt32(scripCode)))
                {
                    double dLTP = 0;
                    dLTP = Convert.ToDouble(CommonFrontEnd.Common.CommonFunctions.DisplayInDecimalFormat(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(scripCode)].LastTradeRate_l,
                        (long)Math.Pow(10, oTradeUMS.DecimalLocator), oTradeUMS.DecimalLocator));
                    if (oNetPosition.NetQty > 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((dLTP)
                                    - (oNetPosition.AvgBuyRate)) * oNetPosition.NetQty);
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                    else if (oNetPosition.NetQty < 0)
                    {
                        // Short example: AvgSellRate 200, LTP 190 and NetQty −5 give (200 − 190) ×
                        // 5 = 50.
                        long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate)
                                    - (dLTP)) * Math.Abs(oNetPosition.NetQty));
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                }
                oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                // AddOrUpdate replaces whatever is stored under the key. For an existing key, this
                // is the second write of the same record object.
                MemoryManager.NetPositionCWDetailsDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }
        /// <summary>
        /// Derives the trader ID from the session ID and forwards the trade unchanged through
        /// OnTradeReceivedTrader. No position is computed.
        /// </summary>
        public static void ProcessTraderTradeData(object oTrade)
        {
            try
            {
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;

                var traderID = oTradeUMS.RootPartyIDSessionID.ToString().Remove(0, 6);
                // A null FreeText1 throws on this line, so the event is raised only for trades
                // whose session ID and free text can both be read.
                var clientID = oTradeUMS.FreeText1.Trim();
                var clientType = Enum.GetName(typeof(CommonFrontEnd.Common.Enumerations.AccountType),
                    oTradeUMS.AccountType);
                var scripCode = oTradeUMS.ScripCode;

                // The event receives the derived trader ID and the original object typed as
                // object, so listeners cast it back to TradeUMS themselves.
                if (OnTradeReceivedTrader != null)
                    OnTradeReceivedTrader.Invoke(traderID.ToString(), oTrade);
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }
        /// <summary>
        /// Rebuilds a client's position in one scrip from every matching trade in
        /// MemoryManager.TradeMemoryConDict and stores it in NetPositionCWDemoDict. The passed
        /// trade supplies only identity fields, so it counts only if it is already in
        /// TradeMemoryConDict.
        /// </summary>
        public static void ProcessNetPositionCWDemoAsync(object oTrade)
        {
            try
            {
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;

                var traderID = oTradeUMS.RootPartyIDSessionID.ToString().Remove(0, 6);
                var clientID = oTradeUMS.FreeText1.Trim();
                var clientType = Enum.GetName(typeof(CommonFrontEnd.Common.Enumerations.AccountType),
                    oTradeUMS.AccountType);
                var scripCode = oTradeUMS.ScripCode;
                // The "client_scrip" key differs in shape from the role-based keys that
                // ProcessNetPositionCWDemo writes into the same dictionary.
                string strKey = string.Format("{0}_{1}", clientID, scripCode);
                Model.Trade.NetPosition oNetPosition = new Model.Trade.NetPosition();
                oNetPosition.ScripCode = scripCode;
                oNetPosition.ClientId = clientID;
                oNetPosition.ClientType = clientType;
                oNetPosition.TraderId = traderID;

                // Side 1 marks buys and Side 2 sells. A stored trade matches when its ScripCode
                // equals this one and its trimmed FreeText1 equals the client ID. Each Where
                // rescans the whole trade dictionary, so one call scans it six times, and a stored
                // trade with a null FreeText1 makes the scan throw and the rebuild is skipped.
                int cntBuyTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Count();

                int cntSellTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Count();

                if (cntBuyTrades > 0)
                {
                    foreach (var item in MemoryManager.TradeMemoryConDict.Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                         && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1))
                    {
                        // Each matching buy adds LastPx / 100000000 × LastQty. For example, buys
                        // of 10 at 1000000000 and 10 at 1200000000 add 100 and 120, so BuyValue is
                        // 220.
                        oNetPosition.BuyValue = oNetPosition.BuyValue + ((((Model.Trade.TradeUMS)item.Value).LastPx / 100000000) * ((Model.Trade.TradeUMS)item.Value).LastQty);
                    }
                }

                if (cntSellTrades > 0)
                {
                    foreach (var item in MemoryManager.TradeMemoryConDict.Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                         && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2))
                    {
                        oNetPosition.SellValue = oNetPosition.SellValue + ((((Model.Trade.TradeUMS)item.Value).LastPx / 100000000) * ((Model.Trade.TradeUMS)item.Value).LastQty);
                    }
                }
                if (cntSellTrades > 0)
                {
                    // Quantities are sums of LastQty over the same matching trades, so the buys
                    // above give a BuyQty of 10 + 10 = 20.
                    oNetPosition.SellQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }
                if (cntBuyTrades > 0)
                {
                    oNetPosition.BuyQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }
                // The checks guard against division by zero. With the example above, AvgBuyRate is
                // 220 / 20 = 11, and a side with no trades keeps its initial average.
                if (oNetPosition.BuyQty > 0)
                    oNetPosition.AvgBuyRate = oNetPosition.BuyValue / oNetPosition.BuyQty;
                if (oNetPosition.SellQty > 0)
                    oNetPosition.AvgSellRate = oNetPosition.SellValue / oNetPosition.SellQty;
                oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                oNetPosition.NetValue = Convert.ToInt64((oNetPosition.AvgBuyRate * oNetPosition.BuyQty) - (oNetPosition.AvgSellRate * oNetPosition.SellQty));
                if (oNetPosition.NetQty != 0)
                {
                    oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                }
                if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                {
                    int iQty = 0;
                    if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                        iQty = oNetPosition.BuyQty;
                    if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                        iQty = oNetPosition.SellQty;

                    // Example: AvgSellRate 12 and AvgBuyRate 11 with 15 matched units give a
                    // RealPL of 15.
                    oNetPosition.RealPL = Convert.ToInt64((oNetPosition.AvgSellRate - oNetPosition.AvgBuyRate) * iQty);
                }

                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Any(x => x.Key == Convert.ToInt32(scripCode)))
                {
                    double dLTP = 0;
                    // The last rate is formatted with the fixed arguments 100 and 2 rather than
                    // the trade's DecimalLocator, and there is no NoOfTrades_l check.
                    dLTP = Convert.ToDouble(CommonFrontEnd.Common.CommonFunctions.DisplayInDecimalFormat(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(scripCode)].LastTradeRate_l, 100, 2));
                    if (oNetPosition.NetQty > 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((dLTP)
                                    - (oNetPosition.AvgBuyRate)) * oNetPosition.NetQty);
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                    else if (oNetPosition.NetQty < 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate)
                                    - (dLTP)) * Math.Abs(oNetPosition.NetQty));
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                }
                oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                oNetPosition.ISINNum = oTradeUMS.ISIN;
                // No event and no total refresh follow. AddOrUpdate replaces any record stored
                // under this key.
                MemoryManager.NetPositionCWDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }

        /// <summary>
        /// Rebuilds a client's position in one scrip from TradeMemoryConDict into
        /// NetPositionSWDemoDict under a "scrip_client" key, with the scrip name looked up through
        /// GetScripName for the equity segment. The average rates are plain means of LastPx rather
        /// than value divided by quantity.
        /// </summary>
        public static void ProcessNetPositionSWDemoCopy(object oTrade)
        {
            try
            {
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;

                var traderID = oTradeUMS.RootPartyIDSessionID.ToString().Remove(0, 6);
                var clientID = oTradeUMS.FreeText1.Trim();
                var clientType = Enum.GetName(typeof(CommonFrontEnd.Common.Enumerations.AccountType),
                    oTradeUMS.AccountType);
                var scripCode = oTradeUMS.ScripCode;
                string strKey = string.Format("{0}_{1}", scripCode, clientID);
                Model.Trade.NetPosition oNetPosition = new Model.Trade.NetPosition();
                oNetPosition.ScripCode = scripCode;
                oNetPosition.ClientId = clientID;
                oNetPosition.ClientType = clientType;
                oNetPosition.TraderId = traderID;
                oNetPosition.ScripName = CommonFrontEnd.Common.CommonFunctions.GetScripName(scripCode, CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Equity);
                oNetPosition.ISINNum = oTradeUMS.ISIN;
                int cntBuyTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Count();

                int cntSellTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Count();


                // Average throws on an empty sequence, which is why the count guards are needed.
                // The mean ignores quantities: buys of 10 at 1000000000 and 30 at 1200000000 give
                // an AvgBuyRate of 11 after dividing by 100000000, while BuyValue is 100 + 360 =
                // 460, which is 11.5 per unit.
                if (cntBuyTrades > 0)
                {
                    oNetPosition.AvgBuyRate = MemoryManager.TradeMemoryConDict
                                                  .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                      && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1)
                                                  .Average(u => ((Model.Trade.TradeUMS)u.Value).LastPx);
                    oNetPosition.AvgBuyRate = oNetPosition.AvgBuyRate / 100000000;
                    foreach (var item in MemoryManager.TradeMemoryConDict.Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                         && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1))
                    {
                        oNetPosition.BuyValue = oNetPosition.BuyValue + ((((Model.Trade.TradeUMS)item.Value).LastPx / 100000000) * ((Model.Trade.TradeUMS)item.Value).LastQty);
                    }
                }

                if (cntSellTrades > 0)
                {
                    oNetPosition.AvgSellRate = MemoryManager.TradeMemoryConDict
                                                  .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                      && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2)
                                                 .Average(u => ((Model.Trade.TradeUMS)u.Value).LastPx);
                    oNetPosition.AvgSellRate = oNetPosition.AvgSellRate / 100000000;
                    foreach (var item in MemoryManager.TradeMemoryConDict.Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                         && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2))
                    {
                        oNetPosition.SellValue = oNetPosition.SellValue + ((((Model.Trade.TradeUMS)item.Value).LastPx / 100000000) * ((Model.Trade.TradeUMS)item.Value).LastQty);
                    }
                }
                if (cntSellTrades > 0)
                {
                    oNetPosition.SellQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }
                if (cntBuyTrades > 0)
                {
                    oNetPosition.BuyQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }

                oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                // NetValue and the gross figures use the unweighted averages. With the example
                // above, the average-based buy figure is 11 × 40 = 440, not the 460 held in
                // BuyValue.
                oNetPosition.NetValue = Convert.ToInt64((oNetPosition.AvgBuyRate * oNetPosition.BuyQty) - (oNetPosition.AvgSellRate * oNetPosition.SellQty));
                if (oNetPosition.NetQty != 0)
                {
                    oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                }
                if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                {
                    int iQty = 0;
                    if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                        iQty = oNetPosition.BuyQty;
                    if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                        iQty = oNetPosition.SellQty;

                    oNetPosition.RealPL = Convert.ToInt64((oNetPosition.AvgSellRate - oNetPosition.AvgBuyRate) * iQty);
                }

                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Any(x => x.Key == Convert.ToInt32(scripCode)))
                {
                    double dLTP = 0;
                    dLTP = Convert.ToDouble(CommonFrontEnd.Common.CommonFunctions.DisplayInDecimalFormat(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(scripCode)].LastTradeRate_l, 100, 2));
                    if (oNetPosition.NetQty > 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((dLTP)
                                    - (oNetPosition.AvgBuyRate)) * oNetPosition.NetQty);
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                    else if (oNetPosition.NetQty < 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate)
                                    - (dLTP)) * Math.Abs(oNetPosition.NetQty));
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                }
                oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                // This writes into the same dictionary that ProcessNetPositionSWDemo fills, whose
                // keys have the shape "scrip_trader" or "scrip_client_type" rather than
                // "scrip_client".
                MemoryManager.NetPositionSWDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));

                // TradeCount is shared with ProcessNetPositionSWDemo, so it mixes calls from both
                // methods.
                TradeCount++;
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }


        /// <summary>
        /// Performs the same rebuild as ProcessNetPositionCWDemoAsync, with value-weighted
        /// averages, a "client_scrip" key and NetPositionCWDemoDict. It then raises
        /// OnTradeReceivedCW with every record for the client.
        /// </summary>
        public static void ProcessNetPositionCWDemoCopy(object oTrade)
        {
            try
            {
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;

                var traderID = oTradeUMS.RootPartyIDSessionID.ToString().Remove(0, 6);
                var clientID = oTradeUMS.FreeText1.Trim();
                var clientType = Enum.GetName(typeof(CommonFrontEnd.Common.Enumerations.AccountType),
                    oTradeUMS.AccountType);
                var scripCode = oTradeUMS.ScripCode;
                string strKey = string.Format("{0}_{1}", clientID, scripCode);
                Model.Trade.NetPosition oNetPosition = new Model.Trade.NetPosition();
                oNetPosition.ScripCode = scripCode;
                oNetPosition.ClientId = clientID;
                oNetPosition.ClientType = clientType;
                oNetPosition.TraderId = traderID;
                int cntBuyTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Count();

                int cntSellTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Count();


                if (cntBuyTrades > 0)
                {
                    foreach (var item in MemoryManager.TradeMemoryConDict.Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                         && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1))
                    {
                        oNetPosition.BuyValue = oNetPosition.BuyValue + ((((Model.Trade.TradeUMS)item.Value).LastPx / 100000000) * ((Model.Trade.TradeUMS)item.Value).LastQty);
                    }
                }

                if (cntSellTrades > 0)
                {
                    foreach (var item in MemoryManager.TradeMemoryConDict.Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                         && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2))
                    {
                        oNetPosition.SellValue = oNetPosition.SellValue + ((((Model.Trade.TradeUMS)item.Value).LastPx / 100000000) * ((Model.Trade.TradeUMS)item.Value).LastQty);
                    }
                }
                if (cntSellTrades > 0)
                {
                    oNetPosition.SellQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }
                if (cntBuyTrades > 0)
                {
                    oNetPosition.BuyQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }
                // Averages here are value over quantity, so the buys from the Copy example give
                // 460 / 40 = 11.5.
                if (oNetPosition.BuyQty > 0)
                    oNetPosition.AvgBuyRate = oNetPosition.BuyValue / oNetPosition.BuyQty;
                if (oNetPosition.SellQty > 0)
                    oNetPosition.AvgSellRate = oNetPosition.SellValue / oNetPosition.SellQty;
                oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                oNetPosition.NetValue = Convert.ToInt64((oNetPosition.AvgBuyRate * oNetPosition.BuyQty) - (oNetPosition.AvgSellRate * oNetPosition.SellQty));
                if (oNetPosition.NetQty != 0)
                {
                    oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                }
                if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                {
                    int iQty = 0;
                    if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                        iQty = oNetPosition.BuyQty;
                    if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                        iQty = oNetPosition.SellQty;

                    oNetPosition.RealPL = Convert.ToInt64((oNetPosition.AvgSellRate - oNetPosition.AvgBuyRate) * iQty);
                }

                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Any(x => x.Key == Convert.ToInt32(scripCode)))
                {
                    double dLTP = 0;
                    dLTP = Convert.ToDouble(CommonFrontEnd.Common.CommonFunctions.DisplayInDecimalFormat(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(scripCode)].LastTradeRate_l, 100, 2));
                    if (oNetPosition.NetQty > 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((dLTP)
                                    - (oNetPosition.AvgBuyRate)) * oNetPosition.NetQty);
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                    else if (oNetPosition.NetQty < 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate)
                                    - (dLTP)) * Math.Abs(oNetPosition.NetQty));
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                }
                oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                oNetPosition.ISINNum = oNetPosition.ISINNum;
                MemoryManager.NetPositionCWDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));

                // ToList takes a snapshot, so listeners get the client's records as they stood
                // after this store, across all scrips. That includes records written by
                // ProcessNetPositionCWDemo that carry the same ClientId.
                if (OnTradeReceivedCW != null)
                    OnTradeReceivedCW.Invoke(clientID, MemoryManager.NetPositionCWDemoDict.Where(x => ((Model.Trade.NetPosition)x.Value).ClientId == clientID).ToList());
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }
        /// <summary>
        /// Rebuilds one client's position in one scrip for NetPositionSWDetailsDemoDict from plain
        /// LastPx means, then raises OnTradeReceivedSWD with all of that scrip's records. No value
        /// sums are collected.
        /// </summary>
        public static void ProcessNetPositionSWCWDetailsDemoCopy(object oTrade)
        {
            try
            {
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;

                var traderID = oTradeUMS.RootPartyIDSessionID.ToString().Remove(0, 6);
                var clientID = oTradeUMS.FreeText1.Trim();
                var clientType = Enum.GetName(typeof(CommonFrontEnd.Common.Enumerations.AccountType),
                    oTradeUMS.AccountType);
                var scripCode = oTradeUMS.ScripCode;
                string strKey = string.Format("{0}_{1}", scripCode, clientID);
                Model.Trade.NetPosition oNetPosition = new Model.Trade.NetPosition();
                oNetPosition.ScripCode = scripCode;
                oNetPosition.ClientId = clientID;
                oNetPosition.ClientType = clientType;
                oNetPosition.TraderId = traderID;
                int cntBuyTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Count();

                int cntSellTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Count();


                if (cntBuyTrades > 0)
                {
                    oNetPosition.AvgBuyRate = MemoryManager.TradeMemoryConDict
                                                  .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                      && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1)
                                                  .Average(u => ((Model.Trade.TradeUMS)u.Value).LastPx);
                    oNetPosition.AvgBuyRate = oNetPosition.AvgBuyRate / 100000000;
                }

                if (cntSellTrades > 0)
                {
                    oNetPosition.AvgSellRate = MemoryManager.TradeMemoryConDict
                                                  .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                      && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2)
                                                 .Average(u => ((Model.Trade.TradeUMS)u.Value).LastPx);
                    oNetPosition.AvgSellRate = oNetPosition.AvgSellRate / 100000000;
                }
                if (cntSellTrades > 0)
                {
                    oNetPosition.SellQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }
                if (cntBuyTrades > 0)
                {
                    oNetPosition.BuyQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }

                oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                // NetValue uses mean price × quantity. A mean buy of 11 on 40 units and a mean
                // sell of 12 on 10 units give 440 − 120 = 320, and BEP then divides that by NetQty
                // 30.
                oNetPosition.NetValue = Convert.ToInt64((oNetPosition.AvgBuyRate * oNetPosition.BuyQty) - (oNetPosition.AvgSellRate * oNetPosition.SellQty));
                if (oNetPosition.NetQty != 0)
                {
                    oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                }
                if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                {
                    int iQty = 0;
                    if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                        iQty = oNetPosition.BuyQty;
                    if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                        iQty = oNetPosition.SellQty;

                    // Example: means of 11 and 12 with 10 matched units give a RealPL of 10.
                    oNetPosition.RealPL = Convert.ToInt64((oNetPosition.AvgSellRate - oNetPosition.AvgBuyRate) * iQty);
                }

                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Any(x => x.Key == Convert.ToInt32(scripCode)))
                {
                    double dLTP = 0;
                    dLTP = Convert.ToDouble(CommonFrontEnd.Common.CommonFunctions.DisplayInDecimalFormat(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(scripCode)].LastTradeRate_l, 100, 2));
                    if (oNetPosition.NetQty > 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((dLTP)
                                    - (oNetPosition.AvgBuyRate)) * oNetPosition.NetQty);
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                    else if (oNetPosition.NetQty < 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate)
                                    - (dLTP)) * Math.Abs(oNetPosition.NetQty));
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                }
                oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                // The value fields are cleared just before storing, so records in this dictionary
                // carry only averages, quantities and the figures derived from them.
                oNetPosition.BuyValue = 0;
                oNetPosition.SellValue = 0;
                oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                oNetPosition.ISINNum = oNetPosition.ISINNum;
                MemoryManager.NetPositionSWDetailsDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));
                // The string passed is the scrip code, and the list holds every client's record
                // for that scrip as a snapshot.
                if (OnTradeReceivedSWD != null)
                    OnTradeReceivedSWD.Invoke(scripCode.ToString(), MemoryManager.NetPositionSWDetailsDemoDict.Where(x => ((Model.Trade.NetPosition)x.Value).ScripCode == scripCode).ToList());
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }
        /// <summary>
        /// Performs the same mean-price rebuild as ProcessNetPositionSWCWDetailsDemoCopy, stored in
        /// NetPositionCWDetailsDemoDict. It is followed by OnTradeReceivedCWSWD with the client's
        /// records across all scrips.
        /// </summary>
        public static void ProcessNetPositionCWSWDetailsDemoCopy(object oTrade)
        {
            try
            {
                Model.Trade.TradeUMS oTradeUMS = new Model.Trade.TradeUMS();
                oTradeUMS = (Model.Trade.TradeUMS)oTrade;

                var traderID = oTradeUMS.RootPartyIDSessionID.ToString().Remove(0, 6);
                var clientID = oTradeUMS.FreeText1.Trim();
                var clientType = Enum.GetName(typeof(CommonFrontEnd.Common.Enumerations.AccountType),
                    oTradeUMS.AccountType);
                var scripCode = oTradeUMS.ScripCode;
                string strKey = string.Format("{0}_{1}", scripCode, clientID);
                Model.Trade.NetPosition oNetPosition = new Model.Trade.NetPosition();
                oNetPosition.ScripCode = scripCode;
                oNetPosition.ClientId = clientID;
                oNetPosition.ClientType = clientType;
                oNetPosition.TraderId = traderID;
                // ScripName takes the ScripId of the first master entry with this scrip code,
                // found by scanning objMastertxtDictBaseZALVITRO. FirstOrDefault yields null when
                // no entry matches.
                oNetPosition.ScripName = MasterSharedMemory.objMastertxtDictBaseZALVITRO.Where(x => x.Value.ScripCode == scripCode).Select(x => x.Value.ScripId).FirstOrDefault();
                oNetPosition.ISINNum = oTradeUMS.ISIN;
                int cntBuyTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Count();

                int cntSellTrades = MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Count();


                if (cntBuyTrades > 0)
                {
                    oNetPosition.AvgBuyRate = MemoryManager.TradeMemoryConDict
                                                  .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                      && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1)
                                                  .Average(u => ((Model.Trade.TradeUMS)u.Value).LastPx);
                    oNetPosition.AvgBuyRate = oNetPosition.AvgBuyRate / 100000000;
                }

                if (cntSellTrades > 0)
                {
                    oNetPosition.AvgSellRate = MemoryManager.TradeMemoryConDict
                                                  .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == scripCode
                                                      && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2)
                                                 .Average(u => ((Model.Trade.TradeUMS)u.Value).LastPx);
                    oNetPosition.AvgSellRate = oNetPosition.AvgSellRate / 100000000;
                }
                if (cntSellTrades > 0)
                {
                    oNetPosition.SellQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 2).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }
                if (cntBuyTrades > 0)
                {
                    oNetPosition.BuyQty = (MemoryManager.TradeMemoryConDict
                                                .Where(x => ((Model.Trade.TradeUMS)x.Value).ScripCode == Convert.ToInt32(scripCode)
                                                    && ((Model.Trade.TradeUMS)x.Value).FreeText1.Trim() == clientID && ((Model.Trade.TradeUMS)x.Value).Side == 1).Sum(y => ((Model.Trade.TradeUMS)y.Value).LastQty));
                }

                oNetPosition.NetQty = oNetPosition.BuyQty - oNetPosition.SellQty;
                oNetPosition.NetValue = Convert.ToInt64((oNetPosition.AvgBuyRate * oNetPosition.BuyQty) - (oNetPosition.AvgSellRate * oNetPosition.SellQty));
                if (oNetPosition.NetQty != 0)
                {
                    oNetPosition.BEP = Convert.ToInt64(oNetPosition.NetValue / oNetPosition.NetQty);
                }
                if ((oNetPosition.SellQty > 0) && (oNetPosition.BuyQty > 0))
                {
                    int iQty = 0;
                    if (oNetPosition.BuyQty <= oNetPosition.SellQty)
                        iQty = oNetPosition.BuyQty;
                    if (oNetPosition.BuyQty >= oNetPosition.SellQty)
                        iQty = oNetPosition.SellQty;

                    oNetPosition.RealPL = Convert.ToInt64((oNetPosition.AvgSellRate - oNetPosition.AvgBuyRate) * iQty);
                }

                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Count > 0 && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Any(x => x.Key == Convert.ToInt32(scripCode)))
                {
                    double dLTP = 0;
                    // As in the other rebuild methods, the last rate is formatted with the fixed
                    // arguments 100 and 2.
                    dLTP = Convert.ToDouble(CommonFrontEnd.Common.CommonFunctions.DisplayInDecimalFormat(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(scripCode)].LastTradeRate_l, 100, 2));
                    if (oNetPosition.NetQty > 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((dLTP)
                                    - (oNetPosition.AvgBuyRate)) * oNetPosition.NetQty);
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                    else if (oNetPosition.NetQty < 0)
                    {
                        long UnRealPLValue = Convert.ToInt64(((oNetPosition.AvgSellRate)
                                    - (dLTP)) * Math.Abs(oNetPosition.NetQty));
                        oNetPosition.UnRealPL = UnRealPLValue;
                    }
                }
                oNetPosition.NetPL = oNetPosition.RealPL + oNetPosition.UnRealPL;
                oNetPosition.BuyValue = 0;
                oNetPosition.SellValue = 0;
                oNetPosition.GrossPurchase = oNetPosition.AvgBuyRate * oNetPosition.BuyQty;
                oNetPosition.GrossSell = oNetPosition.AvgSellRate * oNetPosition.SellQty;
                MemoryManager.NetPositionCWDetailsDemoDict.AddOrUpdate(strKey, oNetPosition, (key, oldValue) => (oNetPosition));

                // Calling ToString on the client ID, which is already a string, changes nothing.
                // The list is a snapshot of that client's records in NetPositionCWDetailsDemoDict.
                if (OnTradeReceivedCWSWD != null)
                    OnTradeReceivedCWSWD.Invoke(clientID.ToString(), MemoryManager.NetPositionCWDetailsDemoDict.Where(x => ((Model.Trade.NetPosition)x.Value).ClientId == clientID).ToList());
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }

        /// <summary>
        /// Builds one alert per capital detail: a caption and message by segment, an RRM status
        /// suffix, collateral amounts for logged-in trader IDs 0 and 200, and a dialog chosen by
        /// percentage band. Null input or an empty list does nothing, and an exception on any item
        /// ends the loop for the items after it.
        /// </summary>
        public static void ProcessCapInfoUMS(ECapitalInfoUMS oECapitalInfoUMS)
        {
            try
            {
                if ((oECapitalInfoUMS != null) && (oECapitalInfoUMS.lstCapitalInfoUMSDet != null) && (oECapitalInfoUMS.lstCapitalInfoUMSDet.Count > 0))
                {
                    foreach (var item in oECapitalInfoUMS.lstCapitalInfoUMSDet)
                    {
                        StringBuilder oStringBuilderMsg = new StringBuilder();
                        string sCaption = string.Empty;
                        ECapitalInfoUMSDet objUMSDet = new ECapitalInfoUMSDet();
                        objUMSDet = (ECapitalInfoUMSDet)item;
                        // SegmentType holds a character code as text and is replaced by the
                        // character itself, so "49" becomes "1" and "52" becomes "4". Non-numeric
                        // text throws here.
                        objUMSDet.SegmentType = ((char)(Convert.ToInt32(objUMSDet.SegmentType))).ToString();
                        // Segment "1" is tested in its own if, while "4", "2", "6" and "7" form a
                        // separate else-if chain. Any other segment leaves the caption and the
                        // message prefix empty.
                        if (objUMSDet.SegmentType == "1")// Equity
                        {
                            sCaption = "Equity Collateral Alert";
                            oStringBuilderMsg.Append(objUMSDet.Message + " (in EQX)");
                        }
                        if (objUMSDet.SegmentType == "4")// Currency Derivative Segment
                        {
                            sCaption = "Currency Collateral Alert";
                            oStringBuilderMsg.Append(objUMSDet.Message + " (in Currency Derivative Segment)");
                        }
                        else if (objUMSDet.SegmentType == "2") // Derivative
                        {
                            sCaption = "Derivatives Collateral Alert";
                            oStringBuilderMsg.Append(objUMSDet.Message + " (in EDX)");
                        }
                        else if (objUMSDet.SegmentType == "6")
                        {
                            sCaption = "Commodity Collateral Alert";// Commodity Derivative
                            oStringBuilderMsg.Append(objUMSDet.Message + " (in Commodity Derivative Segment)");
                        }
                        else if (objUMSDet.SegmentType == "7")
                        {
                            sCaption = "EGR Collateral Alert";
                            oStringBuilderMsg.Append(objUMSDet.Message + " (in EGR Segment)");
                        }

                        if (objUMSDet.CapitalStatusNew == 1)
                        {
                            oStringBuilderMsg.Append(". Now in RRM");
                        }
                        else if (objUMSDet.CapitalStatusNew == 2)
                        {
                            oStringBuilderMsg.Append(". Now out of RRM");
                        }

                        // Amounts are appended as a whole part and a hundredths part. For an
                        // integral TotalCollateral of 123456 this renders " Total Collateral =
                        // 1234.56", and 5 renders "0.05" because of the 00 pattern.
                        if (UtilityLoginDetails.GETInstance.TraderId == 0 || UtilityLoginDetails.GETInstance.TraderId == 200)
                        {
                            oStringBuilderMsg.Append(string.Format(" Total Collateral = {0}.{1:00}",
                                (objUMSDet.TotalCollateral / 100), (objUMSDet.TotalCollateral % 100)));
                            oStringBuilderMsg.Append(string.Format(" Utilized Collateral = {0}.{1:00}",
                                (objUMSDet.UtilizedCollateral / 100), (objUMSDet.UtilizedCollateral % 100)));
                        }
                        // The bands are below 7000, from 7000 up to 8000, from 8000 up to 9000,
                        // and 9000 and above. A dialog is shown only while that band's static flag
                        // is 0, and the band's tag is passed to ShowDialog as the last argument. A
                        // value whose band flag is non-zero shows nothing, because it fails every
                        // other band's range.
                        if (objUMSDet.Percentage < 7000 && i070 == 0)
                            CustomMessageBoxVM.GetInstance.ShowDialog(objUMSDet.SegmentType, sCaption, oStringBuilderMsg.ToString(), "i070");
                        else if (objUMSDet.Percentage < 8000 && objUMSDet.Percentage >= 7000 && i7080 == 0)
                            CustomMessageBoxVM.GetInstance.ShowDialog(objUMSDet.SegmentType, sCaption, oStringBuilderMsg.ToString(), "i7080");
                        else if (objUMSDet.Percentage < 9000 && objUMSDet.Percentage >= 8000 && i8090 == 0)
                            CustomMessageBoxVM.GetInstance.ShowDialog(objUMSDet.SegmentType, sCaption, oStringBuilderMsg.ToString(), "i8090");
                        else if (objUMSDet.Percentage >= 9000 && i90100 == 0)
                            CustomMessageBoxVM.GetInstance.ShowDialog(objUMSDet.SegmentType, sCaption, oStringBuilderMsg.ToString(), "i90100");
                    }
                }

            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }
        /// <summary>
        /// These are per-band flags read by ProcessCapInfoUMS, where a non-zero value suppresses
        /// that band's dialog. Nothing in this class sets them.
        /// </summary>
        public static int i070 = 0;
        public static int i7080 = 0;
        public static int i8090 = 0;
        public static int i90100 = 0;
        /// <summary>
        /// Shows the reactivation message in a message box unless the message's own TraderId is 0
        /// or 200. A null message does nothing.
        /// </summary>
        internal static void ProcessBrokerReactivation(EBrokerReactivation oEBrokerReactivation)
        {
            try
            {
                if (oEBrokerReactivation != null)
                {
                    if (oEBrokerReactivation.TraderId != 0 && oEBrokerReactivation.TraderId != 200)
                    {
                        // MessageBox.Show blocks the calling thread until the user closes the box.
                        MessageBox.Show(oEBrokerReactivation.Message, "BOLTpro - Message", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }
        /// <summary>
        /// Maps the trimmed suspension reason code to a fixed multi-line notice: codes A, C, F, E
        /// and G each name a segment, and C and G add lines about IOC-only increases. Any other
        /// code shows nothing, and a null Reason throws on Trim and is logged.
        /// </summary>
        internal static void ProcessBrokerSuspension(EBrokerSuspension oEBrokerSuspension)
        {
            try
            {
                if (oEBrokerSuspension != null)
                {
                    StringBuilder oStringbuilder = new StringBuilder();
                    // Trim lets padded codes such as "A " match.
                    if (oEBrokerSuspension.Reason.Trim() == "A")
                    {
                        oStringbuilder.AppendLine("Collateral utilization level breached.");
                        oStringbuilder.AppendLine("You are in RRM Mode for Currency Derivative Segment.");
                        oStringbuilder.AppendLine("1. All Pending orders are returned by Exchange.");
                        oStringbuilder.AppendLine("2. Squared-off orders shall be accepted.");
                        MessageBox.Show(oStringbuilder.ToString(), "BOLTpro -Message", MessageBoxButton.OK);
                    }
                    else if (oEBrokerSuspension.Reason.Trim() == "C")
                    {
                        oStringbuilder.AppendLine("Collateral utilization level breached.");
                        oStringbuilder.AppendLine("You are in RRM Mode for Equity Segment.");
                        oStringbuilder.AppendLine("1. All Pending orders are returned by Exchange.");
                        oStringbuilder.AppendLine("2. Squared-off orders shall be accepted.");
                        oStringbuilder.AppendLine("3. Order leading to increase in positions shall be accepted");
                        oStringbuilder.AppendLine("with IOC retention only,subject to margin sufficiency.");
                        MessageBox.Show(oStringbuilder.ToString(), "BOLTpro -Message", MessageBoxButton.OK);
                    }
                    else if (oEBrokerSuspension.Reason.Trim() == "F")
                    {
                        oStringbuilder.AppendLine("Collateral utilization level breached.");
                        oStringbuilder.AppendLine("You are in RRM Mode for Equity Derivative Segment.");
                        oStringbuilder.AppendLine("1. All Pending orders are returned by Exchange.");
                        oStringbuilder.AppendLine("2. Squared-off orders shall be accepted.");
                        MessageBox.Show(oStringbuilder.ToString(), "BOLTpro -Message", MessageBoxButton.OK);
                    }
                    else if (oEBrokerSuspension.Reason.Trim() == "E")
                    {
                        oStringbuilder.AppendLine("Collateral utilization level breached.");
                        oStringbuilder.AppendLine("You are in RRM Mode for Commodity Derivative Segment.");
                        oStringbuilder.AppendLine("1. All Pending orders are returned by Exchange.");
                        oStringbuilder.AppendLine("2. Squared-off orders shall be accepted.");
                        MessageBox.Show(oStringbuilder.ToString(), "BOLTpro -Message", MessageBoxButton.OK);
                    }
                    else if (oEBrokerSuspension.Reason.Trim() == "G")
                    {
                        oStringbuilder.AppendLine("Collateral utilization level breached.");
                        oStringbuilder.AppendLine("You are in RRM Mode for EGR Segment.");
                        oStringbuilder.AppendLine("1. All Pending orders are returned by Exchange.");
                        oStringbuilder.AppendLine("2. Squared-off orders shall be accepted.");
                        oStringbuilder.AppendLine("3. Order leading to increase in positions shall be accepted");
                        oStringbuilder.AppendLine("with IOC retention only,subject to margin sufficiency.");
                        MessageBox.Show(oStringbuilder.ToString(), "BOLTpro -Message", MessageBoxButton.OK);
                    }
                }
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp);
            }
        }
    }

}
