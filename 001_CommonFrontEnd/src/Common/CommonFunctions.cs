using CommonFrontEnd.Global;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Functions that the windows, view models and processors share.
    /// </summary>
    public static partial class CommonFunctions
    {
        #region Shared state
        /// <summary>Quantity and price of a side that is not sent (a one-sided quote).</summary>
        public const int NOVALUE_INT = int.MinValue;

        /// <summary>Scrips of a basket run whose market picture is queried one after another.</summary>
        public static List<int> ScripCodeLists = new List<int>();
        public static bool BasketOERequest;
        public static int BasketOERequestCount;
        public static bool BasketProfRequest;
        public static int BasketProfRequestCount;
        /// <summary>Scrips whose touchline was asked for while a market picture was loading.</summary>
        public static List<int> TouchLineScripQueryList = new List<int>();

        /// <summary>Groups blocked by the order profile (e.g. "F", "G", "P", "T").</summary>
        public static List<string> ScripBlockLst = new List<string>();
        /// <summary>Whether scrips of the temporary block list (MasterSharedMemory.TempBlockList) are blocked.</summary>
        public static bool Scrip4L6LBlock;

        /// <summary>Rows rejected by the last file read (batch, client master, broker master).</summary>
        public static List<string> ErrorCollection = new List<string>();
        public static int WarningCount;
        public static int TotalWarningCount;
        public static int TotalErrorCount;

        public static bool SplitAutoRecallDialog;
        public static string SFTPUser = string.Empty;
        public static string SFTPPassword = string.Empty;
        public static string SFTPPort = "2222";
        /// <summary>Database connection used for the basket and scrip lookups.</summary>
        public static int connectionNumber = 0;
        #endregion

        #region Scrip master lookups
        /// <summary>
        /// Segment number of a scrip: 1 equity, 2 derivatives, 3 currency, 4 commodity, 5 eGR,
        /// 6 NSE derivatives, 7 NSE equity; 0 when the scrip is unknown.
        /// </summary>
        public static int GetSegmentFromScripCode(long scripCode)
        {
            if (MasterSharedMemory.objScripMasterDictAll.TryGetValue(scripCode, out ScripMasterAll all) && all.segmentNo != 0)
                return all.segmentNo;
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(scripCode)) return 1;
            if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(scripCode)) return 2;
            if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.ContainsKey(scripCode)) return 3;
            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.ContainsKey(scripCode)
                || MasterSharedMemory.objMasterCommoditySpreadDictBaseZALVITRO.ContainsKey(scripCode)) return 4;
            if (MasterSharedMemory.objEGRMasterDictBaseZALVITRO.ContainsKey(scripCode)) return 5;
            if (MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.ContainsKey(scripCode)) return 6;
            if (MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.ContainsKey(scripCode)) return 7;
            return 0;
        }

        /// <summary>
        /// Segment name of a scrip (Enumerations.Segment): Equity, Derivative, Currency,
        /// Commodity, EGR, NDerivative or NEquity; empty when the scrip is unknown.
        /// </summary>
        public static string GetSegmentID(long scripCode)
        {
            switch (GetSegmentFromScripCode(scripCode))
            {
                case 1: return Enumerations.Segment.Equity.ToString();
                case 2: return Enumerations.Segment.Derivative.ToString();
                case 3: return Enumerations.Segment.Currency.ToString();
                case 4: return Enumerations.Segment.Commodity.ToString();
                case 5: return Enumerations.Segment.EGR.ToString();
                case 6: return Enumerations.Segment.NDerivative.ToString();
                case 7: return Enumerations.Segment.NEquity.ToString();
                default: return string.Empty;
            }
        }

        /// <summary>Segment number (as GetSegmentFromScripCode) of a segment name.</summary>
        public static int SegmentFlag(string segment)
        {
            switch (segment)
            {
                case "Equity": return 1;
                case "Derivative": return 2;
                case "Currency": return 3;
                case "Commodity": return 4;
                case "EGR": return 5;
                case "NDerivative": return 6;
                case "NEquity": return 7;
                default: return 0;
            }
        }

        /// <summary>Segment name of a 0-based index of Enumerations.Segment (0 equity ... 3 commodity).</summary>
        public static string GetSegmentName(int index)
        {
            if (Enum.IsDefined(typeof(Enumerations.Segment), index))
                return ((Enumerations.Segment)index).ToString();
            return string.Empty;
        }

        /// <summary>
        /// Index of a segment in the limit memory (Limit.g_Limit): 0 equity, 1 derivatives,
        /// 2 currency, 3 commodity (eGR shares the commodity limits); -1 for other segments.
        /// </summary>
        public static int GetSegment(string segment)
        {
            switch (segment)
            {
                case "Equity": return 0;
                case "Derivative": return 1;
                case "Currency": return 2;
                case "Commodity":
                case "EGR": return 3;
                default: return -1;
            }
        }

        /// <summary>
        /// Exchange a scrip is listed on: "BOTH" for an equity scrip whose ISIN is listed on the
        /// other exchange too, else "ZALVITRO" or "NSE" by its master.
        /// </summary>
        public static string GetExchangeFromScripcode(long scripCode)
        {
            int segment = GetSegmentFromScripCode(scripCode);
            if (segment == 1 && GetNSEScripCodeForZALVITROScripCode(scripCode).Item1 != 0)
                return Enumerations.Exchange.BOTH.ToString();
            if (segment == 7)
            {
                string isin = GetISIN(scripCode, Enumerations.Exchange.NSE.ToString(), Enumerations.Segment.NEquity.ToString());
                if (!string.IsNullOrEmpty(isin) && GetNSEScripCodeFromISIN(isin, Enumerations.Exchange.ZALVITRO.ToString(), null) != 0)
                    return Enumerations.Exchange.BOTH.ToString();
            }
            if (segment == 6 || segment == 7)
                return Enumerations.Exchange.NSE.ToString();
            return Enumerations.Exchange.ZALVITRO.ToString();
        }

        public static string GetScripId(long scripCode, Enumerations.Exchange exchange, Enumerations.Segment segment)
        {
            return GetScripId(scripCode, exchange.ToString(), segment.ToString());
        }

        /// <summary>
        /// Scrip id of a scrip code in the master of the exchange and segment; with no segment,
        /// the segment is found from the code. Empty when the scrip is unknown.
        /// </summary>
        public static string GetScripId(long scripCode, string exchange, string segment = null)
        {
            if (string.IsNullOrEmpty(segment))
                segment = exchange == Enumerations.Exchange.NSE.ToString() ? NseSegmentOf(scripCode) : GetSegmentID(scripCode);

            switch (segment)
            {
                case "Equity":
                    if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster eq)) return eq.ScripId;
                    break;
                case "Derivative":
                    if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out DerivativeMaster der)) return der.ScripId;
                    break;
                case "Currency":
                    if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.TryGetValue(scripCode, out CurrencyMasterBase cur)) return cur.ScripId;
                    break;
                case "Commodity":
                    if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com)) return com.ScripDesc;
                    break;
                case "EGR":
                    if (MasterSharedMemory.objEGRMasterDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster egr)) return egr.ScripId;
                    break;
                case "NEquity":
                    if (MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.TryGetValue(scripCode, out NseEquityBase nse)) return nse.ScripId;
                    break;
                case "NDerivative":
                    if (MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.TryGetValue(scripCode, out NseDerivativeBase nsd)) return nsd.InstrumentName;
                    break;
            }
            if (MasterSharedMemory.objScripMasterDictAll.TryGetValue(scripCode, out ScripMasterAll all))
                return all.ScripId;
            return string.Empty;
        }

        private static string NseSegmentOf(long scripCode)
        {
            return MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.ContainsKey(scripCode)
                ? Enumerations.Segment.NDerivative.ToString() : Enumerations.Segment.NEquity.ToString();
        }

        public static string GetScripName(long scripCode, Enumerations.Exchange exchange, Enumerations.Segment segment)
        {
            return GetScripName(scripCode, exchange.ToString(), segment.ToString());
        }

        /// <summary>Scrip name of a scrip code; empty when the scrip is unknown.</summary>
        public static string GetScripName(long scripCode, string exchange, string segment)
        {
            switch (segment)
            {
                case "Equity":
                    if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster eq)) return eq.ScripName;
                    break;
                case "Derivative":
                    if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out DerivativeMaster der)) return der.InstrumentName;
                    break;
                case "Currency":
                    if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.TryGetValue(scripCode, out CurrencyMasterBase cur)) return cur.InstrumentName;
                    break;
                case "Commodity":
                    if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com)) return com.InstrumentLongName;
                    break;
                case "EGR":
                    if (MasterSharedMemory.objEGRMasterDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster egr)) return egr.ScripName;
                    break;
                case "NEquity":
                    if (MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.TryGetValue(scripCode, out NseEquityBase nse)) return nse.ScripName;
                    break;
                case "NDerivative":
                    if (MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.TryGetValue(scripCode, out NseDerivativeBase nsd)) return nsd.InstrumentName;
                    break;
            }
            if (MasterSharedMemory.objScripMasterDictAll.TryGetValue(scripCode, out ScripMasterAll all))
                return all.ScripName ?? string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// Scrip code of a scrip id (or of a typed scrip code) in the master of the exchange and
        /// segment; 0 when the scrip is unknown.
        /// </summary>
        public static long GetScripCode(string scripId, Enumerations.Exchange exchange, Enumerations.Segment segment)
        {
            if (string.IsNullOrWhiteSpace(scripId))
                return 0;
            string id = scripId.Trim();
            if (long.TryParse(id, out long typedCode))
                return string.IsNullOrEmpty(GetScripId(typedCode, exchange.ToString(), segment.ToString())) ? 0 : typedCode;

            switch (segment)
            {
                case Enumerations.Segment.Equity:
                    return MasterSharedMemory.objMastertxtDictBaseZALVITRO.Where(x => string.Equals(x.Value.ScripId, id, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key).FirstOrDefault();
                case Enumerations.Segment.Derivative:
                    return MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Where(x => string.Equals(x.Value.ScripId, id, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key).FirstOrDefault();
                case Enumerations.Segment.Currency:
                    return MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Where(x => string.Equals(x.Value.ScripId, id, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key).FirstOrDefault();
                case Enumerations.Segment.Commodity:
                    return MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Where(x => string.Equals(x.Value.ScripDesc, id, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key).FirstOrDefault();
                case Enumerations.Segment.EGR:
                    return MasterSharedMemory.objEGRMasterDictBaseZALVITRO.Where(x => string.Equals(x.Value.ScripId, id, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key).FirstOrDefault();
                case Enumerations.Segment.NEquity:
                    return MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.Where(x => string.Equals(x.Value.ScripId, id, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key).FirstOrDefault();
                case Enumerations.Segment.NDerivative:
                    return MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.Where(x => string.Equals(x.Value.InstrumentName, id, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key).FirstOrDefault();
            }
            return 0;
        }

        /// <summary>
        /// Scrip code that a scrip id typed in an order window brings: 0 when the id is unknown or
        /// the code shown already has that id (RELIANCE, whose id gives the exchange's code, is
        /// NSE's 2885 too).
        /// </summary>
        public static long GetScripCodeOfTypedScripID(string scripId, string scripCodeShown)
        {
            long scripCode, idCode = GetScripCodeFromScripID(scripId);
            long.TryParse(scripCodeShown, out scripCode);
            return idCode != 0 && GetScripId(scripCode, Enumerations.Exchange.ZALVITRO.ToString()) != scripId ? idCode : 0;
        }

        /// <summary>Scrip code of a scrip id of any segment (objScripMasterDictMap); 0 when unknown.</summary>
        public static long GetScripCodeFromScripID(string scripId)
        {
            if (string.IsNullOrWhiteSpace(scripId))
                return 0;
            string id = scripId.Trim();
            if (MasterSharedMemory.objScripMasterDictMap.TryGetValue(id, out long code))
                return code;
            string key = MasterSharedMemory.objScripMasterDictMap.Keys.FirstOrDefault(x => string.Equals(x, id, StringComparison.OrdinalIgnoreCase));
            if (key != null)
                return MasterSharedMemory.objScripMasterDictMap[key];
            code = MasterSharedMemory.objScripMasterDictAll.Where(x => string.Equals(x.Value.ScripId, id, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key).FirstOrDefault();
            if (code != 0)
                return code;
            foreach (Enumerations.Segment segment in new[] { Enumerations.Segment.Equity, Enumerations.Segment.Derivative, Enumerations.Segment.Currency, Enumerations.Segment.Commodity, Enumerations.Segment.EGR })
            {
                code = GetScripCode(id, Enumerations.Exchange.ZALVITRO, segment);
                if (code != 0)
                    return code;
            }
            return 0;
        }

        /// <summary>
        /// Scrip code of an equity scrip id for the auction windows, which take the scrip code
        /// too; 0 when unknown.
        /// </summary>
        public static int GetAuctionScripCodeFromScripID(string scripIdOrCode)
        {
            if (string.IsNullOrWhiteSpace(scripIdOrCode))
                return 0;
            if (long.TryParse(scripIdOrCode.Trim(), out long code))
                return MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(code) ? (int)code : 0;
            return (int)GetScripCode(scripIdOrCode, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);
        }

        /// <summary>Whether the scrip code is in the scrip masters.</summary>
        public static bool ValidScripOrNot(long scripCode)
        {
            return GetSegmentFromScripCode(scripCode) != 0;
        }

        /// <summary>ISIN of a scrip; empty when the scrip or its ISIN is unknown.</summary>
        public static string GetISIN(long scripCode, string exchange, string segment)
        {
            if (exchange == Enumerations.Exchange.NSE.ToString() || segment == Enumerations.Segment.NEquity.ToString())
            {
                if (MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.TryGetValue(scripCode, out NseEquityBase nse))
                    return nse.ISIN ?? string.Empty;
                return string.Empty;
            }
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster eq))
                return eq.IsinCode ?? string.Empty;
            if (MasterSharedMemory.objEGRMasterDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster egr))
                return egr.IsinCode ?? string.Empty;
            return string.Empty;
        }

        public static string GetGroupName(long scripCode, Enumerations.Exchange exchange, Enumerations.Segment segment)
        {
            return GetGroupName(scripCode, exchange.ToString(), segment.ToString());
        }

        /// <summary>Scrip group of a scrip; empty when unknown.</summary>
        public static string GetGroupName(long scripCode, string exchange, string segment)
        {
            switch (segment)
            {
                case "Equity":
                    if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster eq)) return eq.GroupName;
                    break;
                case "Derivative":
                    if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out DerivativeMaster der)) return der.GroupName;
                    break;
                case "Currency":
                    if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.TryGetValue(scripCode, out CurrencyMasterBase cur)) return cur.GroupName;
                    break;
                case "Commodity":
                    if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com)) return com.AssetGroup;
                    break;
                case "EGR":
                    if (MasterSharedMemory.objEGRMasterDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster egr)) return egr.GroupName;
                    break;
            }
            if (MasterSharedMemory.objScripMasterDictAll.TryGetValue(scripCode, out ScripMasterAll all))
                return all.GroupName ?? string.Empty;
            return string.Empty;
        }

        /// <summary>Market lot of a scrip as text; "1" when unknown.</summary>
        public static string GetMarketLot(long scripCode)
        {
            if (MasterSharedMemory.objScripMasterDictAll.TryGetValue(scripCode, out ScripMasterAll all) && all.MarketLot > 0)
                return all.MarketLot.ToString();
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster eq) && eq.MarketLot > 0)
                return eq.MarketLot.ToString();
            if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out DerivativeMaster der) && der.MinimumLotSize > 0)
                return der.MinimumLotSize.ToString();
            if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.TryGetValue(scripCode, out CurrencyMasterBase cur) && cur.MinimumLotSize > 0)
                return cur.MinimumLotSize.ToString();
            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com) && com.MarketLot > 0)
                return com.MarketLot.ToString();
            return "1";
        }

        public static int GetDecimal(int scripCode, Enumerations.Exchange exchange, Enumerations.Segment segment)
        {
            return GetDecimal(scripCode, exchange.ToString(), segment.ToString());
        }

        /// <summary>Precision (decimal places) of a scrip's prices; 2 when unknown, 4 for currency.</summary>
        public static int GetDecimal(int scripCode, string exchange = null, string segment = null)
        {
            if (MasterSharedMemory.objScripMasterDictAll.TryGetValue(scripCode, out ScripMasterAll all) && all.Precision > 0)
                return all.Precision;
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster eq) && eq.Precision > 0)
                return eq.Precision;
            if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out DerivativeMaster der) && der.Precision > 0)
                return der.Precision;
            if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.TryGetValue(scripCode, out CurrencyMasterBase cur))
                return cur.Precision > 0 ? cur.Precision : 4;
            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com) && com.Precision > 0)
                return com.Precision;
            if (segment == Enumerations.Segment.Currency.ToString())
                return 4;
            return 2;
        }

        /// <summary>
        /// Tick size of a scrip as text, in paise (units of 1/10^precision of its price): "5"
        /// for a tick of 0.05 rupee.
        /// </summary>
        public static string GetTickSize(long scripCode)
        {
            return GetTickSizeRate(scripCode, 0).ToString();
        }

        /// <summary>
        /// Tick size of a scrip in paise (1/10^precision of the price unit); defaultTick when
        /// the scrip is unknown, or 1 when that is 0.
        /// </summary>
        public static long GetTickSizeRate(long scripCode, long defaultTick)
        {
            if (MasterSharedMemory.objScripMasterDictAll.TryGetValue(scripCode, out ScripMasterAll all) && all.TickSize > 0)
                return (long)all.TickSize;
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster eq) && eq.TickSize > 0)
                return (long)eq.TickSize;
            if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out DerivativeMaster der) && der.TickSize > 0)
                return der.TickSize;
            if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.TryGetValue(scripCode, out CurrencyMasterBase cur) && cur.TickSize > 0)
                return cur.TickSize;
            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com) && com.TickSize > 0)
                return com.TickSize;
            return defaultTick > 0 ? defaultTick : 1;
        }

        /// <summary>Value of one traded unit (lot value) of a scrip; 1 when unknown.</summary>
        public static long GetTradableLotValue(long scripCode)
        {
            if (MasterSharedMemory.objScripMasterDictAll.TryGetValue(scripCode, out ScripMasterAll all) && all.TradableLotValue >= 1)
                return (long)all.TradableLotValue;
            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com) && com.TradableLot > 0)
                return com.TradableLot;
            return 1;
        }

        /// <summary>
        /// Strike price of an option contract as whole-number text: in rupees for a derivative
        /// contract, as the master holds it (in paise) for currency and commodity contracts;
        /// empty for contracts without a strike.
        /// </summary>
        public static string GetStrikePrice(long scripCode, string exchange, string segment)
        {
            if (segment == Enumerations.Segment.Derivative.ToString() && MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out DerivativeMaster der) && der.StrikePrice > 0)
                return (der.StrikePrice / (long)Math.Pow(10, der.Precision > 0 ? der.Precision : 2)).ToString();
            if (segment == Enumerations.Segment.Currency.ToString() && MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.TryGetValue(scripCode, out CurrencyMasterBase cur) && cur.StrikePrice > 0)
                return cur.StrikePrice.ToString();
            if (segment == Enumerations.Segment.Commodity.ToString() && MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com) && com.StrikePrice > 0)
                return com.StrikePrice.ToString();
            return string.Empty;
        }

        /// <summary>Settlement type of an equity scrip from the scrip master; 0 when unknown.</summary>
        public static long GetSettlementType(long scripCode)
        {
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster eq))
                return eq.SettlementType;
            if (MasterSharedMemory.objScripMasterDictAll.TryGetValue(scripCode, out ScripMasterAll all))
                return all.SettlementType;
            return 0;
        }

        /// <summary>
        /// Settlement number "year/number" of the scrip's settlement type from the settlement
        /// master; empty when not loaded.
        /// </summary>
        public static string GetSettlementNo(long scripCode)
        {
            int type = (int)GetSettlementType(scripCode);
            if (MasterSharedMemory.objSetlMasDict.TryGetValue(type, out SetlMas setl) && !string.IsNullOrEmpty(setl.Fy))
                return string.Format("{0}/{1}", setl.Fy, setl.Field2);
            return string.Empty;
        }

        /// <summary>Product id of a derivative, currency or commodity contract as text; "0" for others.</summary>
        public static string GetProductId(long scripCode, string exchange, string segment)
        {
            if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out DerivativeMaster der)) return der.ProductID.ToString();
            if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.TryGetValue(scripCode, out CurrencyMasterBase cur)) return cur.ProductID.ToString();
            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com)) return com.ProductID.ToString();
            return "0";
        }

        /// <summary>
        /// Token of the underlying asset of a contract (the index or stock for derivatives, the
        /// spot for currency and commodity); the scrip code itself for an equity scrip.
        /// </summary>
        public static long GetAssetTokenNumber(long scripCode, string segment, string instrumentType)
        {
            if (segment == Enumerations.Segment.Derivative.ToString() && MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.TryGetValue(scripCode, out DerivativeMaster der))
                return der.AssestTokenNum;
            if (segment == Enumerations.Segment.Currency.ToString() && MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.TryGetValue(scripCode, out CurrencyMasterBase cur))
                return cur.AssestTokenNum;
            if (segment == Enumerations.Segment.Commodity.ToString() && MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(scripCode, out ZALVITROCommodityMasterBaseCO com))
                return com.AssetCode;
            return scripCode;
        }

        /// <summary>
        /// The NSE scrip of the same ISIN as a ZALVITRO equity scrip: (NSE scrip code, NSE scrip
        /// id, ISIN); (0, "", "") when there is none.
        /// </summary>
        public static Tuple<long, string, string> GetNSEScripCodeForZALVITROScripCode(long scripCode)
        {
            string isin = GetISIN(scripCode, Enumerations.Exchange.ZALVITRO.ToString(), Enumerations.Segment.Equity.ToString());
            if (!string.IsNullOrEmpty(isin))
            {
                var nse = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.Values.FirstOrDefault(x => x.ISIN == isin);
                if (nse != null)
                    return Tuple.Create(nse.ScripCode, nse.ScripId, isin);
            }
            return Tuple.Create(0L, string.Empty, isin ?? string.Empty);
        }

        /// <summary>
        /// Scrip code of an ISIN on the given exchange. For ZALVITRO the settlement type (or
        /// series) picks among scrips of the same ISIN; 0 when not found.
        /// </summary>
        public static long GetNSEScripCodeFromISIN(string isin, string exchange, object settlementTypeOrSeries)
        {
            if (string.IsNullOrWhiteSpace(isin))
                return 0;
            isin = isin.Trim();
            string filter = Convert.ToString(settlementTypeOrSeries)?.Trim();
            if (exchange == Enumerations.Exchange.NSE.ToString())
            {
                var nse = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.Values.Where(x => x.ISIN == isin).ToList();
                var match = nse.FirstOrDefault(x => !string.IsNullOrEmpty(filter) && x.SCSeries == filter) ?? nse.FirstOrDefault();
                return match != null ? match.ScripCode : 0;
            }
            var zal = MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.IsinCode == isin).ToList();
            var found = zal.FirstOrDefault(x => !string.IsNullOrEmpty(filter) && x.SettlementType.ToString() == filter) ?? zal.FirstOrDefault();
            return found != null ? found.ScripCode : 0;
        }

        /// <summary>ZALVITRO equity scrip code of an NSE ISIN; 0 when none.</summary>
        public static long GetZALVITROScripCodeFromNSEISIN(string isin, string exchange, string series)
        {
            return GetNSEScripCodeFromISIN(isin, Enumerations.Exchange.ZALVITRO.ToString(), null);
        }

        /// <summary>"Buy" for "B" (or 1), "Sell" for "S" (or 2).</summary>
        public static string BuySellFullName(string buySell)
        {
            switch (buySell?.Trim().ToUpper())
            {
                case "B":
                case "1":
                    return Enumerations.Order.BuySellTxt.Buy.ToString();
                case "S":
                case "2":
                    return Enumerations.Order.BuySellTxt.Sell.ToString();
                default:
                    return buySell;
            }
        }

        /// <summary>The surveillance stages (ASM, GSM, ...) of a scrip as a message; empty when none.</summary>
        public static string ASMGSMText(long scripCode)
        {
            if (!MasterSharedMemory.objMastertxtDictBaseZALVITRO.TryGetValue(scripCode, out ScripMaster scrip))
                return string.Empty;
            List<string> stages = new List<string>();
            if (scrip.ASM > 0) stages.Add("long term ASM stage " + scrip.ASM);
            if (scrip.ASMST > 0) stages.Add("short term ASM stage " + scrip.ASMST);
            if (scrip.Filler2_GSM > 0) stages.Add("GSM stage " + scrip.Filler2_GSM);
            if (scrip.IRP > 0) stages.Add("IRP stage " + scrip.IRP);
            if (scrip.SMS > 0) stages.Add("SMS stage " + scrip.SMS);
            if (stages.Count == 0)
                return string.Empty;
            return string.Format("Scrip {0} is under surveillance: {1}.", scrip.ScripId, string.Join(", ", stages));
        }
        #endregion

        #region Rates
        /// <summary>
        /// The rate one tick up ("Up") or down ("Down") in the scrip's tick size; a rate that is
        /// not a number is returned as it is, and the rate does not go below one tick.
        /// </summary>
        public static string RateKeyFunction(string rate, long scripCode, string direction)
        {
            if (!decimal.TryParse(rate?.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal value))
                return rate;
            int decimals = GetDecimal((int)scripCode);
            decimal tick = GetTickSizeRate(scripCode, 1) / (decimal)Math.Pow(10, decimals);
            if (string.Equals(direction, "Up", StringComparison.OrdinalIgnoreCase))
                value += tick;
            else if (string.Equals(direction, "Down", StringComparison.OrdinalIgnoreCase))
                value = Math.Max(tick, value - tick);
            return FormatDecimal(value, decimals);
        }
        #endregion

        #region Formatting
        /// <summary>
        /// A value held in units of 1/10^decimals shown with that many decimals, e.g.
        /// (123450, 2) gives "1234.50"; zero gives "0".
        /// </summary>
        public static string GetValueInDecimal(long value, int decimals)
        {
            return GetValueInDecimal((decimal)value, decimals);
        }

        public static string GetValueInDecimal(double value, int decimals)
        {
            return GetValueInDecimal((decimal)value, decimals);
        }

        public static string GetValueInDecimal(decimal value, int decimals)
        {
            if (value == 0)
                return "0";
            return FormatDecimal(value / (decimal)Math.Pow(10, decimals), decimals);
        }

        /// <summary>As GetValueInDecimal(value, decimals); the scrip code is the scrip of the price.</summary>
        public static string GetValueInDecimal(long value, int decimals, long scripCode)
        {
            return GetValueInDecimal(value, decimals);
        }

        private static string FormatDecimal(decimal value, int decimals)
        {
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A price held as an integer scaled by divisor shown with decimals places, e.g.
        /// (123450, 100, 2) gives "1234.50".
        /// </summary>
        public static string DisplayInDecimalFormat(long value, long divisor, int decimals)
        {
            if (divisor == 0)
                divisor = 1;
            return FormatDecimal((decimal)value / divisor, decimals);
        }

        /// <summary>
        /// A price held in paise of the given precision shown in rupees, e.g. (123450, 2) gives
        /// "1234.50" and (123450, 4) gives "12.3450".
        /// </summary>
        public static string DisplayInDecimalFormatTouch(decimal value, int decimals)
        {
            return FormatDecimal(value / (decimal)Math.Pow(10, decimals), decimals);
        }

        /// <summary>As DisplayInDecimalFormatTouch for a price kept as a long.</summary>
        public static string DisplayPriceInStringFormat(long value, int decimals)
        {
            return DisplayInDecimalFormatTouch(value, decimals);
        }

        public static string GetValueInWords(decimal value)
        {
            return GetValueInWords(1, value);
        }

        /// <summary>
        /// The value quantity × price in Indian units: crores ("Cr") from one crore, lakhs
        /// ("L") from one lakh, else the amount; two decimals. E.g. 25,000,000 gives "2.50 Cr".
        /// </summary>
        public static string GetValueInWords(long quantity, decimal price)
        {
            decimal value = quantity * price;
            decimal abs = Math.Abs(value);
            if (abs >= 10000000m)
                return FormatDecimal(value / 10000000m, 2) + " Cr";
            if (abs >= 100000m)
                return FormatDecimal(value / 100000m, 2) + " L";
            return FormatDecimal(value, 2);
        }

        public static string GetValueInWords(decimal value, int multiplier)
        {
            return GetValueInWords(multiplier, value);
        }

        /// <summary>
        /// A header or data line with the blanks and special characters removed from each
        /// comma-separated field, e.g. " Scrip Id ,Qty(%)" gives "ScripId,Qty".
        /// </summary>
        public static string ConvertDatatoFormat(string line)
        {
            if (line == null)
                return null;
            return string.Join(",", line.Split(',').Select(x => Regex.Replace(x, "[^A-Za-z0-9_.\\-/:]", string.Empty)));
        }

        /// <summary>
        /// The fields of a file's header or row trimmed and without special characters; the
        /// blanks within a field stay, as the headers compared ("SAP Broker", "Scrip ID") have them.
        /// </summary>
        public static string[] ConvertDatatoFormat(string[] fields)
        {
            if (fields == null)
                return null;
            return fields.Select(x => Regex.Replace(x ?? string.Empty, "[^A-Za-z0-9_.\\-/: ]", string.Empty).Trim()).ToArray();
        }

        /// <summary>Whether the text is made of digits only (and is not empty).</summary>
        public static bool OnlyNumeric(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }

        /// <summary>
        /// Compares two dates given as dd-MM-yyyy: -1 when the first is earlier, 0 when equal,
        /// 1 when later (also when the first cannot be read).
        /// </summary>
        public static int CompareDate(string firstDate, string secondDate)
        {
            string[] formats = { "dd-MM-yyyy", "dd/MM/yyyy", "yyyyMMdd", "dd-MM-yy" };
            if (!DateTime.TryParseExact(firstDate?.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime first))
                return 1;
            if (!DateTime.TryParseExact(secondDate?.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime second))
                return 1;
            return DateTime.Compare(first.Date, second.Date);
        }

        /// <summary>The trading date (the server's date of the logon).</summary>
        public static DateTime GetDate()
        {
            return UtilityLoginDetails.GETInstance.TodaysDateTime;
        }

        /// <summary>The current time of the trading day (server clock when known).</summary>
        public static DateTime GetCurrentTime()
        {
            return UtilityLoginDetails.GETInstance.TodaysDateTime.Date + DateTime.Now.TimeOfDay;
        }

        /// <summary>Whether the text is a usable folder path (no invalid characters, rooted).</summary>
        public static bool ValidateDirectoryPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            try
            {
                return Path.IsPathRooted(path) && !string.IsNullOrEmpty(Path.GetFullPath(path));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Revealed quantity for a total quantity: the total when it is at most one lot, else
        /// the total rounded down to whole lots of at least one lot.
        /// </summary>
        public static long CalculateRevQty(long marketLot, long totalQty)
        {
            if (marketLot <= 0 || totalQty <= marketLot)
                return totalQty;
            return Math.Max(marketLot, totalQty / marketLot * marketLot);
        }

        /// <summary>
        /// The multiple of the market lot nearest to the quantity, at least one lot; e.g. 120
        /// with lot 50 gives 100 and 130 gives 150.
        /// </summary>
        public static long closestMktLotQty(long quantity, int marketLot)
        {
            if (marketLot <= 0)
                return quantity;
            long lower = quantity / marketLot * marketLot;
            long upper = lower + marketLot;
            long closest = (quantity - lower) < (upper - quantity) ? lower : upper;
            return closest < marketLot ? marketLot : closest;
        }

        /// <summary>Role text of an institution role (Model.Institution.UserRole): 0 dealer, 1 chief dealer, 2 fund manager.</summary>
        public static string GetRole(int role)
        {
            switch (role)
            {
                case 0: return "Dealer";
                case 1: return ConstantMessages.ChiefDealer;
                case 2: return "Fund Manager";
                default: return string.Empty;
            }
        }

        /// <summary>Request type text of an add/update/delete flag.</summary>
        public static string GetAUDDetails(string audFlag)
        {
            switch (audFlag?.Trim().ToUpper())
            {
                case "A": return "Add";
                case "U": return "Update";
                case "D": return "Delete";
                default: return audFlag;
            }
        }
        #endregion
    }
}
