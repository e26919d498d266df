using System;
using System.Collections.Concurrent;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The memories of the session: orders, trades and the tags of the requests sent.
    /// </summary>
    public static partial class MemoryManager
    {
        /// <summary>
        /// The day's trades, keyed by their place in arrival order.
        /// </summary>
        public static ConcurrentDictionary<int, object> TradeMemoryConDict = new ConcurrentDictionary<int, object>();

        /// <summary>
        /// The part of the trader's own file names that names him: member id, then trader id on five
        /// digits (member 123, trader 42: "12300042").
        /// </summary>
        public static string MemTrdFileName
        {
            get { return UtilityLoginDetails.GETInstance.MemberId + UtilityLoginDetails.GETInstance.TraderId.ToString().PadLeft(5, '0'); }
        }

        /// <summary>
        /// Reports a trade made against an institution's instruction to the institution server: the
        /// trade at tradeIndex of TradeMemoryConDict, as one record (noOfRecords) of an online
        /// (isOnlineUMS 1) or downloaded trade.
        /// </summary>
        public static void SendInstituteTraderTradeRequest(int tradeIndex, int noOfRecords, int isOnlineUMS)
        {
            try
            {
                object stored;
                if (!TradeMemoryConDict.TryGetValue(tradeIndex, out stored) || !(stored is TradeUMS))
                    return;
                TradeUMS trade = (TradeUMS)stored;
                EInstituteTraderTradeRequest request = new EInstituteTraderTradeRequest
                {
                    NoOfRecords = (short)noOfRecords,
                    IsOnlineUMS = (short)isOnlineUMS,
                    SplitInstructionID = CommonFunctions.GetSplitID(trade.TransactionTag),
                    ScripCode = (int)trade.ScripCode,
                    TradeID = (int)trade.TradeID,
                    Rate = (int)trade.Rate,
                    Qty = trade.LastQty,
                    OppMemberID = trade.OppMemberId,
                    OppTraderID = trade.OppTraderId,
                    TransactionTag = (int)trade.TransactionTag,
                    TransactionID = (long)trade.TransactionId,
                    CAClass = (short)trade.CAClass,
                    Year = trade.Year.ToString(),
                    Month = trade.Month.ToString(),
                    Day = trade.Day.ToString(),
                    Hour = trade.Hour.ToString(),
                    Minute = trade.Minute.ToString(),
                    Second = trade.Second.ToString(),
                    BuyOrSell = trade.BSFlag,
                    ClientID = trade.Client,
                    CPCode = trade.CPCode
                };
                new INSTAuthenticationProcessor().ProcessInstituteTraderTradeRequest(request);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
    }
}
