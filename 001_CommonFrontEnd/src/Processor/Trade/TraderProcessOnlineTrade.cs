/*
 * Handles one online trade reply from the exchange. The reply is converted into a TradeUMS,
 * checked against limits and logged. A trade whose unique key is new is stored in shared trade
 * memory, applied to its order in MemoryManager.OrderDictionary, and, for institution trades,
 * rolled into the matching instruction's traded quantity and average price. ProcessOnlineTradeNew
 * then updates the order's traded and pending quantities, raises order-status events, and rotates
 * the trade ticker text and colours held in MainWindowVM and TradeTickerVM. Quote trades and the
 * messaging window are notified for every reply, including a repeat of one already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Common;
using System.Collections.Concurrent;
using CommonFrontEnd.SharedMemories;
using System.Windows;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.TradeTicker;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.TradeTicker;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.Global;

namespace CommonFrontEnd.Processor.Trade
{
    public class TraderProcessOnlineTrade : BaseProcessor, IResponseProcessor
    {
        public void ProcessResponse(EBaseTradeReply oEBaseTraderTradeReply)
        {
            TradeUMS oTradeUMS = new TradeUMS();
            ProcessTrades(oEBaseTraderTradeReply);
            // The reply first goes through ProcessTrades, then ProcessRawResponse builds the
            // TradeUMS used by every later step, tagged "online".
            oTradeUMS = ProcessRawResponse(oEBaseTraderTradeReply, "online");
            bool isBOW = false;
            // Orders are keyed as ScripCode_TransactionId, for example scrip 500112 with
            // transaction 77 gives "500112_77"; ProcessOnlineTradeNew builds the same key.
            string key = string.Format("{0}_{1}", oTradeUMS.ScripCode, oTradeUMS.TransactionId);

            if (MemoryManager.OrderDictionary != null && MemoryManager.OrderDictionary.ContainsKey(key))
                isBOW = MemoryManager.OrderDictionary[key].IsBOWOrder;

            // BOW orders skip the online-trade limit validation; a trade whose order is not yet in
            // memory counts as non-BOW and is validated.
            if (!isBOW)
                CommonFunctions.ValidateLimit("ZALVITRO", 0, Limit.TRDONLINE, CommonFunctions.GetSegmentID(oTradeUMS.ScripCode), oTradeUMS);

            UtilityTradeDetails.Onlinetrade = true;
            MainWindowVM.WriteLogFiles("Trade", oTradeUMS, null, null);

            // True when the unique trade key is not yet recorded, which means a new trade, despite
            // the variable's name; a repeated reply skips storage and order updates.
            bool onlineTradeExistsInMem = !MemoryManager.OnlineTradesKeySet.ContainsKey(oTradeUMS.UniqueTradeKey);

            if (onlineTradeExistsInMem)
            {
                MemoryManager.TradeCount++;
                MemoryManager.SetTradeCount(MemoryManager.TradeCount);
                // The key maps to the slot the trade is about to take, which is the dictionary's
                // Count before the add. With 5 trades stored, the key maps to 5, the trade goes in
                // at 5, and Count - 1 afterwards is 5 again.
                MemoryManager.OnlineTradesKeySet.Add(oTradeUMS.UniqueTradeKey, MemoryManager.TradeMemoryConDict.Count);
                MemoryManager.TradeMemoryConDict.TryAdd(MemoryManager.TradeMemoryConDict.Count, oTradeUMS);
                MemoryManager.TradeStored(oTradeUMS);
                ProcessOnlineTradeNew(oTradeUMS);

                if (oTradeUMS.IsInstTrade)
                {
                    CommonFunctions.SyncInstTradeMemory((int)oTradeUMS.TransactionTag, MemoryManager.TradeMemoryConDict.Count - 1);

                    int TradeRecNo = 0;
                    Int64 tradeValue = 0;
                    // The instruction id is taken from the trade's TransactionTag, and the
                    // instruction is updated only when InstructionMemory holds it.
                    int id = CommonFunctions.GetSplitID(oTradeUMS.TransactionTag);

                    if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(id))
                    {
                        string key1 = MainWindowVM.GetInstance.InstructionMemory[id].InstMember.ToString() + "_" + MainWindowVM.GetInstance.InstructionMemory[id].InstDealer.ToString();

                        Int64 preTradedQty = MainWindowVM.GetInstance.InstructionMemory[id].TradedQuantity;
                        MainWindowVM.GetInstance.InstructionMemory[id].TradedQuantity = CommonFunctions.GetTotalTradedQtyofInstruction(id, TradeRecNo);

                        MainWindowVM.GetInstance.InstructionMemory[id].AvgPrice = CommonFunctions.GetTotalAvgPriceofInstruction(MainWindowVM.GetInstance.InstructionMemory[id], tradeValue);
                        MainWindowVM.GetInstance.InstructionMemory[id].AvgPriceInString = CommonFunctions.GetValueInDecimal(MainWindowVM.GetInstance.InstructionMemory[id].AvgPrice, 4);

                        // Only the quantity added by this refresh leaves ExchangeQuantity. With
                        // 100 traded before and 150 after, 50 is subtracted.
                        Int64 extTradedQty = MainWindowVM.GetInstance.InstructionMemory[id].TradedQuantity - preTradedQty;
                        MainWindowVM.GetInstance.InstructionMemory[id].ExchangeQuantity -= extTradedQty;

                        // A fully traded instruction has its status updated only when the
                        // instruction list window is open.
                        if (MainWindowVM.GetInstance.InstructionMemory[id].TradedQuantity == Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[id].Quantity))
                        {
                            // The window lookup runs through UiThread (at once where no application runs, its failure kept here).
                            UiThread.Run(() =>
                            {
                                InstitutionInstructionListView window = System.Windows.Application.Current.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault();
                                if (window != null)
                                {
                                    CommonFunctions.UpdateInstructionStatus(id);
                                }
                            });
                        }

                        // Index Count - 1 is the slot just filled for this trade.
                        CommonFrontEnd.SharedMemories.MemoryManager.SendInstituteTraderTradeRequest(MemoryManager.TradeMemoryConDict.Count - 1, -1, 1);
                    }
                }
            }

            // Quote trades and the messaging window are handled outside the new-trade check, so
            // they also see repeated replies.
            if (oTradeUMS.OrderType == "Q")
                ViewModel.Order.QuoteEntryVM.QuoteOnlineProcessing(oTradeUMS);

            CommonMessagingWindowVM.ProcessOnlineTrades(oTradeUMS);
        }

        public void ProcessOnlineTradeNew(TradeUMS oTradeUMS)
        {
            if (oTradeUMS != null)
            {
                string key = string.Format("{0}_{1}", oTradeUMS.ScripCode, oTradeUMS.TransactionId);

                // For scrips whose statergyID is -1, the current ticker entry and colour move into
                // the Prev slots before the new trade overwrites Next, near the end of this
                // method.
                if (MasterSharedMemory.objScripMasterDictAll[oTradeUMS.ScripCode].statergyID == -1)
                {
                    MainWindowVM.Prev = MainWindowVM.Next;
                    TradeTickerVM.GetInstance.Prev = TradeTickerVM.GetInstance.Next;

                    MainWindowVM.TradeTickerTextPrv = MainWindowVM.TradeTickerTextNext;
                    TradeTickerVM.GetInstance.TradeTickerTextPrv = TradeTickerVM.GetInstance.TradeTickerTextNext;
                }

                if (MemoryManager.OrderDictionary.ContainsKey(key))
                {
                    // The traded quantity and the order value both accumulate. A fill of 10 at
                    // rate 2500 adds 10 to TradedQty and 25000 to NetOrderValue.
                    MemoryManager.OrderDictionary[key].TradedQty += oTradeUMS.LastQty;
                    MemoryManager.OrderDictionary[key].NetOrderValue += (oTradeUMS.LastQty * oTradeUMS.Rate);

                    if (MemoryManager.OrderDictionary[key].TradedQty > 0)
                    {
                        if (MemoryManager.OrderDictionary[key].IsBOWOrder)
                        {
                            // For BOW orders the trade's Yield field carries the remaining
                            // quantity. Either branch leaves PendingQuantity equal to Yield:
                            // pending 100 with a fill of 30 and Yield 60 gives 60, and Yield 70
                            // gives 70.
                            if (MemoryManager.OrderDictionary[key].PendingQuantity - oTradeUMS.LastQty != oTradeUMS.Yield)
                                MemoryManager.OrderDictionary[key].PendingQuantity = (int)oTradeUMS.Yield;
                            else
                                MemoryManager.OrderDictionary[key].PendingQuantity = MemoryManager.OrderDictionary[key].PendingQuantity - oTradeUMS.LastQty;
                        }
                        else
                            MemoryManager.OrderDictionary[key].PendingQuantity = MemoryManager.OrderDictionary[key].PendingQuantity - oTradeUMS.LastQty;

                        if (oTradeUMS.IsInstTrade)
                        {
                            int instructionID = CommonFunctions.GetSplitID(oTradeUMS.TransactionTag);
                        }

                        // A Return order becomes OrderCancelled_Return whatever its pending
                        // quantity. Otherwise a pending quantity of zero raises Exits and then
                        // Executed, in that order. A positive pending quantity raises Exits only,
                        // and a negative one changes nothing.
                        if (MemoryManager.OrderDictionary[key].InternalOrderStatus == Enumerations.OrderExecutionStatus.Return.ToString())
                        {
                            MemoryManager.OrderDictionary[key].InternalOrderStatus = Enumerations.OrderExecutionStatus.OrderCancelled_Return.ToString();
                            OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.OrderCancelled_Return.ToString());
                        }

                        else if (MemoryManager.OrderDictionary[key].PendingQuantity == 0)
                        {
                            MemoryManager.OrderDictionary[key].InternalOrderStatus = Enumerations.OrderExecutionStatus.Executed.ToString();
                            OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Exits.ToString());
                            OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Executed.ToString());
                        }

                        else if (MemoryManager.OrderDictionary[key].PendingQuantity > 0)
                        {
                            MemoryManager.OrderDictionary[key].InternalOrderStatus = Enumerations.OrderExecutionStatus.Exits.ToString();
                            OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Exits.ToString());
                        }
                    }
                }
                else if (oTradeUMS.OrderType != "O") 
                {
                    //If trade response comes before order ack from exchange
                    AddOrUpdateValueInTradeParkMemory(oTradeUMS, key);
                }

                if (MasterSharedMemory.objScripMasterDictAll[oTradeUMS.ScripCode].statergyID == -1)
                {
                    // The ticker window is opened at a manual start location only when none is
                    // open yet.
                    WindowStartupLocation locationWindow = new WindowStartupLocation();
                    locationWindow = WindowStartupLocation.Manual;

                    // The window lookup runs through UiThread (at once where no application runs, its failure kept here).
                    UiThread.Run(() =>
                    {
                        View.TradeTicker.TradeTicker window = System.Windows.Application.Current.Windows.OfType<View.TradeTicker.TradeTicker>().FirstOrDefault();
                        if (window == null)
                        {
                            MainWindowVM.LoadTradeTicker(locationWindow);
                        }
                    });
                    // The separator shows once a previous entry exists.
                    if (!string.IsNullOrEmpty(MainWindowVM.TradeTickerTextPrv))
                    {
                        MainWindowVM.separatorVisibility = "Visible";
                    }
                    if (!string.IsNullOrEmpty(TradeTickerVM.GetInstance.TradeTickerTextPrv))
                    {
                        TradeTickerVM.GetInstance.separatorVisibility = "Visible";
                    }

                    // The background is set from the Next text before that text is replaced below,
                    // so white appears from the second ticker entry onward.
                    if (!string.IsNullOrEmpty(MainWindowVM.TradeTickerTextNext))
                    {
                        MainWindowVM.BackGroundColor = "White";
                    }
                    if (!string.IsNullOrEmpty(TradeTickerVM.GetInstance.TradeTickerTextNext))
                    {
                        TradeTickerVM.GetInstance.BackGroundColor = "White";
                    }

                    // Buys (BSFlag "B") show blue; every other flag shows red.
                    MainWindowVM.Next = oTradeUMS.BSFlag == "B" ? "Blue" : "Red";
                    TradeTickerVM.GetInstance.Next = oTradeUMS.BSFlag == "B" ? "Blue" : "Red";

                    // The ticker line reads "code   qty @ rate", using the numeric scrip code when
                    // the profiling option is checked and the ScripID otherwise.
                    if (ViewModel.Profiling.OrderProfilingVM.GetInstance.ScripCodeChecked)
                    {
                        MainWindowVM.TradeTickerTextNext = oTradeUMS.ScripCode.ToString() + "   " + oTradeUMS.LastQty.ToString() + " @ " + oTradeUMS.RateInRupeesString;
                        TradeTickerVM.GetInstance.TradeTickerTextNext = oTradeUMS.ScripCode.ToString() + "   " + oTradeUMS.LastQty.ToString() + " @ " + oTradeUMS.RateInRupeesString;
                    }
                    else
                    {
                        MainWindowVM.TradeTickerTextNext = oTradeUMS.ScripID + "   " + oTradeUMS.LastQty.ToString() + " @ " + oTradeUMS.RateInRupeesString;
                        TradeTickerVM.GetInstance.TradeTickerTextNext = oTradeUMS.ScripID + "   " + oTradeUMS.LastQty.ToString() + " @ " + oTradeUMS.RateInRupeesString;
                    }
                }
            }
        }
    }
}
