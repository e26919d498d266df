/*
 * Builds admin trade download requests and handles the admin replies. Offline and online trade
 * replies are parsed by the inherited ProcessTrades and ProcessRawResponse. The parsed trade is
 * then added to the shared MemoryManager trade store at most once per UniqueTradeKey, which raises
 * TradeCount and passes the trade to TradeStored and InvokeAD2TR. The end-of-download reply
 * records the exchange's record count and hides the progress bar. MemoryManager is also written by
 * the trader processors, so the once-per-key rule holds across both paths.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Global;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.View.Trade;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.View.Admin;
using CommonFrontEnd.ViewModel.Trade;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.ViewModel.Order;
using BroadcastHelper;
using CommonFrontEnd.View.Institution;
using Microsoft.Win32;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Automation;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.Processor.Trade
{
    public class AdminTradePersonalDownload : IRequestProcessor, IResponseProcessor
    {
        /// <summary>
        /// Copies only the time fields and the message tag into an admin trade request. The cast
        /// uses as, so a request that is not a TradeRequest gives null and the first field read
        /// throws a NullReferenceException.
        /// </summary>
        public EBaseTradeRequest Convert(BaseTradeRequest oBaseTradeRequest)
        {
            EAdminTradeRequest message = new EAdminTradeRequest();
            TradeRequest oPersonalDownloadReq = (oBaseTradeRequest as TradeRequest);

            message.Hour = oPersonalDownloadReq.Hour;
            message.Minute = oPersonalDownloadReq.Minute;
            message.Second = oPersonalDownloadReq.Second;
            message.MessageTag = oPersonalDownloadReq.MessageTag;
            return message;
        }

        public void ProcessResponse(EBaseTradeReply oEBaseAdminTradeReply)
        {
            TradeResponse personalDownloadResponse = new TradeResponse();
            // Get Values From BaseHeader
            EAdminTradeReply adminTradeReply = (oEBaseAdminTradeReply as EAdminTradeReply);

            personalDownloadResponse.ReplyCode = adminTradeReply.ReplyCode;
            personalDownloadResponse.ReplyMsg = adminTradeReply.ReplyMsg;
            personalDownloadResponse.Filler1 = adminTradeReply.Filler;
            personalDownloadResponse.MessageTag = adminTradeReply.MessageTag;
        }
    }

    /// <summary>
    /// Handles the admin end-of-download marker: publishes the exchange's record count and hides
    /// the progress window.
    /// </summary>
    public class AdminTradeEndOfDownload : IResponseProcessor
    {
        public void ProcessResponse(EBaseTradeReply oEBaseAdminTradeReply)
        {
            EndOfDownload EODResponse = new EndOfDownload();

            EAdminEndOfDownload adminTradeReply = (oEBaseAdminTradeReply as EAdminEndOfDownload);

            EODResponse.NoofRecords = adminTradeReply.NoOfRecords;
            // The count is kept in MemoryManager.EndOfDownloadCount, where other code can read it
            // after this call returns.
            MemoryManager.EndOfDownloadCount = adminTradeReply.NoOfRecords;
            EODResponse.MessageTag = adminTradeReply.MessageTag;
            // The admin handler hides its progress bar through MainWindowVM, while the trader
            // handler looks up the progress window itself.
            MainWindowVM.LoadNPProgressBar(false);
        }
    }

    /// <summary>
    /// Stores offline admin trades. When the odd-lot list in MainWindowVM holds entries, those
    /// entries are stored in place of the single trade parsed from this reply.
    /// </summary>
    public class AdminProcessOfflineTrade : BaseProcessor, IResponseProcessor
    {
        public void ProcessResponse(EBaseTradeReply oEBaseAdminTradeReply)
        {
            TradeUMS avsUMS = new TradeUMS();

            ProcessTrades(oEBaseAdminTradeReply);
            // The "offline" argument is the only difference from the call made by the online
            // processor.
            avsUMS = ProcessRawResponse(oEBaseAdminTradeReply, "offline");

            // The trade parsed above is stored only when the odd-lot list is null or empty.
            // Otherwise every list entry is passed through the once-per-key store below.
            if (MainWindowVM.AddOddLotUMSInMemory != null && MainWindowVM.AddOddLotUMSInMemory.Count > 0)
            {
                int count = MainWindowVM.AddOddLotUMSInMemory.Count;
                
                foreach (TradeUMS item in MainWindowVM.AddOddLotUMSInMemory)
                {
                    TradeUMS ums = new TradeUMS();
                    ums = item;
                    updateOrderOfflineTradeMemory(ums);
                }
            }
            else
                updateOrderOfflineTradeMemory(avsUMS);
        }

        /// <summary>
        /// Appends a trade unless its UniqueTradeKey is already present, so a repeated reply
        /// changes nothing, not even TradeCount.
        /// </summary>
        public static void updateOrderOfflineTradeMemory(TradeUMS oTradeUMS)
        {
            if (!MemoryManager.OnlineTradesKeySet.ContainsKey(oTradeUMS.UniqueTradeKey))
            {
                MemoryManager.TradeCount++;
                MemoryManager.SetTradeCount(MemoryManager.TradeCount);
                // The key is mapped to the index the trade is about to get. Count is read before
                // TryAdd, so with 5 stored trades the new trade is recorded under index 5 in both
                // maps.
                MemoryManager.OnlineTradesKeySet.Add(oTradeUMS.UniqueTradeKey, MemoryManager.TradeMemoryConDict.Count);
                MemoryManager.TradeMemoryConDict.TryAdd(MemoryManager.TradeMemoryConDict.Count, oTradeUMS);
                MemoryManager.TradeStored(oTradeUMS);
                MemoryManager.InvokeAD2TR(oTradeUMS);
            }
        }
    }

    /// <summary>
    /// Stores one live admin trade under the same once-per-key rule as
    /// updateOrderOfflineTradeMemory, with no odd-lot handling.
    /// </summary>
    public class AdminProcessOnlineTrade : BaseProcessor, IResponseProcessor
    {
        public void ProcessResponse(EBaseTradeReply oEBaseAdminTradeReply)
        {
            TradeUMS adminTrade = new TradeUMS();

            ProcessTrades(oEBaseAdminTradeReply);
            adminTrade = ProcessRawResponse(oEBaseAdminTradeReply, "online");

            if (!MemoryManager.OnlineTradesKeySet.ContainsKey(adminTrade.UniqueTradeKey))
            {
                MemoryManager.TradeCount++;
                MemoryManager.SetTradeCount(MemoryManager.TradeCount);
                // As on the offline path, the index comes from Count before the trade is inserted,
                // so both maps agree on it.
                MemoryManager.OnlineTradesKeySet.Add(adminTrade.UniqueTradeKey, MemoryManager.TradeMemoryConDict.Count);
                MemoryManager.TradeMemoryConDict.TryAdd(MemoryManager.TradeMemoryConDict.Count, adminTrade);
                MemoryManager.TradeStored(adminTrade);
                MemoryManager.InvokeAD2TR(adminTrade);
            }           
        }
    }
}
