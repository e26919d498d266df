using BroadcastMaster;
using BroadcastReceiver;
using CommonFrontEnd.Global;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Prices and open interest read from the broadcast memory, and the market picture queries
    /// sent for scrips whose broadcast has not come yet.
    /// </summary>
    public static partial class CommonFunctions
    {
        #region Broadcast prices
        private static ScripDetails BroadcastOf(long scripCode)
        {
            if (BroadcastMasterMemory.objScripDetailsConDict.TryGetValue((int)scripCode, out ScripDetails details))
                return details;
            return null;
        }

        /// <summary>Last traded price of a scrip in paise, else its previous close; 0 without a broadcast.</summary>
        public static long GetPrice(long scripCode)
        {
            ScripDetails details = BroadcastOf(scripCode);
            if (details == null)
                return 0;
            if (details.LastTradeRate_l > 0)
                return details.LastTradeRate_l;
            return details.PrevClosePrice_l > 0 ? details.PrevClosePrice_l : details.CloseRate_l;
        }

        /// <summary>
        /// Last traded price of a scrip in rupees ("0" when no trade has been broadcast). For an
        /// index future ("FutIndex") the token is an index and its current value is given.
        /// </summary>
        public static string GetLTPBCast(int scripCode, string instrumentType = null)
        {
            if (instrumentType == Enumerations.Order.DervInstrumentType.FutIndex.ToString())
            {
                if (BroadcastMasterMemory.objIndexDetailsConDict.TryGetValue(scripCode, out var index) && index != null && index.IndexValue != 0)
                    return GetValueInDecimal((long)index.IndexValue, 2);
                return "0";
            }
            ScripDetails details = BroadcastOf(scripCode);
            if (details == null || details.LastTradeRate_l == 0)
                return "0";
            return GetValueInDecimal((long)details.LastTradeRate_l, GetDecimal(scripCode));
        }

        /// <summary>Spot (underlying) price of an option's asset token; empty when not broadcast.</summary>
        public static string GetSpotprice(int assetToken, string instrumentType)
        {
            string price = GetLTPBCast(assetToken, instrumentType);
            return price == "0" ? string.Empty : price;
        }

        /// <summary>
        /// Underlying value of a currency contract: the last price of its asset (the spot
        /// contract) with four decimals, else of the contract itself; "0" when not broadcast.
        /// </summary>
        public static string GetCurrencyUnderlyingValue(int contractToken, long assetToken)
        {
            ScripDetails details = BroadcastOf(assetToken) ?? BroadcastOf(contractToken);
            if (details == null || details.LastTradeRate_l == 0)
                return "0";
            return GetValueInDecimal((long)details.LastTradeRate_l, 4);
        }

        /// <summary>Underlying value of a commodity contract: the last price of its underlying future; "0" when not broadcast.</summary>
        public static string GetCommodityUnderlyingValue(int contractToken, long assetToken)
        {
            long underlying = assetToken;
            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.TryGetValue(contractToken, out ZALVITROCommodityMasterBaseCO contract)
                && long.TryParse(contract.UnderlyingFutureTokenNo?.Trim(), out long future) && future > 0)
                underlying = future;
            ScripDetails details = BroadcastOf(underlying) ?? BroadcastOf(contractToken);
            if (details == null || details.LastTradeRate_l == 0)
                return "0";
            return GetValueInDecimal((long)details.LastTradeRate_l, GetDecimal((int)underlying, Enumerations.Exchange.ZALVITRO.ToString(), Enumerations.Segment.Commodity.ToString()));
        }

        /// <summary>Open interest of a contract from the broadcast; 0 when none.</summary>
        public static long GetOpenInterest(int scripCode, Enumerations.Exchange exchange, Enumerations.Segment segment)
        {
            ScripDetails details = BroadcastOf(scripCode);
            return details == null ? 0 : details.OI;
        }

        /// <summary>Change in open interest of a contract from the broadcast; 0 when none.</summary>
        public static long GetOpenInterestChange(int scripCode, string exchange, string segment)
        {
            ScripDetails details = BroadcastOf(scripCode);
            return details == null ? 0 : details.ChangeInOI;
        }

        /// <summary>Segment name of a scrip, as the broadcast memory keeps it.</summary>
        public static string GetBroadcastSegmentFromScripCode(long scripCode)
        {
            return GetSegmentID(scripCode);
        }

        /// <summary>Last traded price of a batch row, else the close price; empty without a broadcast.</summary>
        public static string DisplayBatchLTPClosePrice(long scripCode, int decimals)
        {
            ScripDetails details = BroadcastOf(scripCode);
            if (details == null)
                return string.Empty;
            long price = details.LastTradeRate_l > 0 ? details.LastTradeRate_l : (details.CloseRate_l > 0 ? details.CloseRate_l : details.PrevClosePrice_l);
            return GetValueInDecimal(price, decimals > 0 ? decimals : 2);
        }
        #endregion

    }
}
