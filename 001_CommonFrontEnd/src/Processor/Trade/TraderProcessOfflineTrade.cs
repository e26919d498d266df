/*
 * Handles offline trades downloaded for a trader. Each reply is parsed by the inherited
 * ProcessTrades and ProcessRawResponse, checked against the trade-download limit when not logged
 * in to BOW, and stored once per UniqueTradeKey in MemoryManager. TradeMemoryProcessing also
 * creates an executed order for a trade whose order is unknown. Under BOW trade sync it instead
 * updates the quantities and status of an existing order and of its institution instruction.
 * ProcessResponse then adds traded quantity and value to the order, passes quote trades to
 * QuoteEntryVM and logs trades that are not of type "O".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.Global;
using CommonFrontEnd.Common;
using CommonFrontEnd.SharedMemories;
using System.Windows;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Trade;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.Processor.Trade
{
    public class TraderProcessOfflineTrade : BaseProcessor, IResponseProcessor
    {
        /// <summary>
        /// Processing the offline Trades
        /// </summary>
        /// <param name="oEBaseTraderTradeReply"></param>
        public void ProcessResponse(EBaseTradeReply oEBaseTraderTradeReply)
        {
            TradeUMS ums = new TradeUMS();

            ProcessTrades(oEBaseTraderTradeReply);

            ums = ProcessRawResponse(oEBaseTraderTradeReply, "offline");

            // The limit check runs only for the single parsed trade, before anything is stored,
            // and is skipped entirely when logged in to BOW.
            if (UtilityLoginDetails.GETInstance.IsBOWLoggedIN == false)
            {
                CommonFunctions.ValidateLimit("ZALVITRO", 0, SharedMemories.Limit.TRDDNLD, CommonFunctions.GetSegmentID(ums.ScripCode),ums);
            }

            // Both values are taken before anything is stored, because TradeMemoryProcessing adds
            // keys to OnlineTradesKeySet, after which every trade would look already known. When
            // the odd-lot list is null, the ?. leaves newOddLotTrades null, and it is then never
            // used.
            bool isNewTrade = !MemoryManager.OnlineTradesKeySet.ContainsKey(ums.UniqueTradeKey);
            List<TradeUMS> newOddLotTrades = MainWindowVM.AddOddLotUMSInMemory?.Where(x => !MemoryManager.OnlineTradesKeySet.ContainsKey(x.UniqueTradeKey)).ToList();
            // With odd-lot entries present, each entry is stored and the single parsed trade is
            // not stored on its own.
            if (MainWindowVM.AddOddLotUMSInMemory != null && MainWindowVM.AddOddLotUMSInMemory.Count > 0)
            {
                int count = MainWindowVM.AddOddLotUMSInMemory.Count;
                foreach (TradeUMS item in MainWindowVM.AddOddLotUMSInMemory)
                {
                    TradeUMS ums2 = new TradeUMS();
                    ums2 = item;
                    TradeMemoryProcessing(ums2);
                }
            }
            else
                TradeMemoryProcessing(ums);
            // Quantity and value are added only for trades that were new before this reply, so a
            // trade that was already stored is not counted twice.
            if (MainWindowVM.AddOddLotUMSInMemory != null && MainWindowVM.AddOddLotUMSInMemory.Count > 0)
                UpdateTradeQtyandValue(newOddLotTrades);
            else
            {
                // Orders are keyed by scrip code and transaction id, so scrip 500325 with
                // transaction 1234 gives "500325_1234". An order that TradeMemoryProcessing has
                // just created under this key is found here.
                string TradeId = string.Format("{0}_{1}", ums.ScripCode, ums.TransactionId);
                if (MemoryManager.OrderDictionary.ContainsKey(TradeId))
                {
                    //update tradeqty and trade value in memory...
                    if (UtilityLoginDetails.GETInstance.IsBOWLoggedIN && AdminTradeViewVM.BowTradeSyncFlag)
                    {
                        // TradeMemoryProcessing has already added a new trade of a pending order,
                        // and a trade stored before is not added again.
                    }
                    else if (isNewTrade)
                    {
                        // A new trade of 100 at rate 2500 raises TradedQty by 100 and
                        // NetOrderValue by 250000.
                        MemoryManager.OrderDictionary[TradeId].TradedQty += ums.LastQty;
                        MemoryManager.OrderDictionary[TradeId].NetOrderValue += ums.LastQty * ums.Rate;
                    }
                }
                else
                {
                    //Order Not found
                }
            }
            // Quote trades ("Q") are also passed to QuoteEntryVM for its own offline handling.
            if (ums.OrderType == "Q")
            {
                QuoteEntryVM.QuoteOfflineProcessing(ums);
            }
            // Every trade other than "O" clears the online-trade flag, and outside BOW it is also
            // written to the trade log.
            if (ums.OrderType != "O")
            {
                UtilityTradeDetails.Onlinetrade = false;
                if (UtilityLoginDetails.GETInstance.IsBOWLoggedIN == false) MainWindowVM.WriteLogFiles("Trade", ums);
            }
        }

        /// <summary>
        /// Applies each new odd-lot entry's quantity and value to its own order, and shows a
        /// message box for any entry whose order is missing.
        /// </summary>
        private void UpdateTradeQtyandValue(List<TradeUMS> newOddLotTrades)
        {
            // The caller passes this list only when the odd-lot list is non-empty, which is
            // exactly when the filter built it. It therefore holds only entries that were new
            // before this reply.
            foreach (var item in newOddLotTrades)
            {
                TradeUMS tradeUMS = new TradeUMS();
                tradeUMS = item;
                // Uses the same ScripCode_TransactionId key as ProcessResponse.
                string TradeId = string.Format("{0}_{1}", tradeUMS.ScripCode, tradeUMS.TransactionId);
                if(MemoryManager.OrderDictionary.ContainsKey(TradeId))
                {
                    MemoryManager.OrderDictionary[TradeId].TradedQty += tradeUMS.LastQty;
                    MemoryManager.OrderDictionary[TradeId].NetOrderValue += tradeUMS.LastQty * tradeUMS.Rate;
                }
                else
                {
                    MessageBox.Show("Method UpdateOrderMemoryOfflineTrade:order Not found");
                }
            }
        }

        /// <summary>
        /// Updating Trade Memory
        /// </summary>
        /// <param name="oTradeUMS"></param>
        public static void TradeMemoryProcessing(TradeUMS oTradeUMS)
        {
            // This value is kept for the order update below. After the insert the key is present,
            // so a fresh lookup would always report the trade as known.
            bool isNewTrade = !MemoryManager.OnlineTradesKeySet.ContainsKey(oTradeUMS.UniqueTradeKey);
            if (isNewTrade)
            {
                // TradeCount is raised and published only for a trade not seen before.
                MemoryManager.TradeCount++;
                MemoryManager.SetTradeCount(MemoryManager.TradeCount);
              
                // Both maps use the same index, read from Count before the insert.
                MemoryManager.OnlineTradesKeySet.Add(oTradeUMS.UniqueTradeKey, MemoryManager.TradeMemoryConDict.Count);
                MemoryManager.TradeMemoryConDict.TryAdd(MemoryManager.TradeMemoryConDict.Count, oTradeUMS);
                MemoryManager.TradeStored(oTradeUMS);
                if (oTradeUMS.IsInstTrade && UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                {
                    // Count - 1 is the index just given to this trade, so the institution memory
                    // is linked to this trade's slot through its TransactionTag.
                    CommonFunctions.SyncInstTradeMemory((int)oTradeUMS.TransactionTag, (MemoryManager.TradeMemoryConDict.Count - 1));
                }
            }


            #region Trader -OfflineTrades
            //create orders to avoid not found -issue while updating TradedQty

            string tradeId = string.Format("{0}_{1}", oTradeUMS.ScripCode, oTradeUMS.TransactionId);
            // The order is created whether or not the trade is new. It is marked Executed at once
            // and announced through OnOrderResponseReceived. TradedQty and PendingQuantity are not
            // set here.
            if (!MemoryManager.OrderDictionary.ContainsKey(tradeId))
            {
                OrderModel orderModel = new OrderModel();
                orderModel.ScripCode = oTradeUMS.ScripCode;
                orderModel.OrderId = oTradeUMS.TransactionId.ToString();
                orderModel.isInstOrder = oTradeUMS.IsInstTrade;
                orderModel.OrderNumber = oTradeUMS.TransactionId.ToString();
                orderModel.OrderType = oTradeUMS.OrderType.ToString();
                orderModel.Price = oTradeUMS.Rate;
                orderModel.BuySellIndicator = oTradeUMS.BSFlag;
                orderModel.ClientId = oTradeUMS.Client;
                // Enum.Parse throws ArgumentException when the text of CAClass is neither a
                // ClientTypes name nor a number. The trade has already been stored by then, but no
                // order is created.
                orderModel.ClientType = ((Common.Enumerations.Order.ClientTypes)Enum.Parse(typeof(Common.Enumerations.Order.ClientTypes), oTradeUMS.CAClass.ToString())).ToString();
                orderModel.Segment = CommonFunctions.GetSegmentID(orderModel.ScripCode); ;
                orderModel.Yield = oTradeUMS.Yield;
                orderModel.Hour = oTradeUMS.Hour.ToString(); ;
                orderModel.Minute = oTradeUMS.Minute.ToString();
                orderModel.Second = oTradeUMS.Second.ToString();
                orderModel.Time = String.Format("{0:00}:{1:00}:{2:00}", orderModel.Hour, orderModel.Minute, orderModel.Second);
                orderModel.ParticipantCode = oTradeUMS.CPCode.ToString();
                orderModel.SegmentFlag = CommonFunctions.SegmentFlag(orderModel.Segment); ;
                orderModel.MessageTag = oTradeUMS.TransactionTag;

                if (orderModel != null)
                {
                    orderModel.ScripName = oTradeUMS.ScripName;
                    orderModel.Symbol = oTradeUMS.ScripID;
                    orderModel.Group = oTradeUMS.ScripGroup;
                    // The extreme Int64 values are shown as a yield of 0.
                    if (orderModel.Yield == Int64.MinValue || orderModel.Yield == Int64.MaxValue)
                        orderModel.Yield = 0;
                    orderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Executed.ToString();
                    MemoryManager.OrderDictionary.TryAdd(tradeId, orderModel);
                    CommonFrontEnd.Processor.Order.OrderProcessor.OnOrderResponseReceived?.Invoke(orderModel, CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.Executed.ToString());
                }
            }
            else if (isNewTrade && MemoryManager.OrderDictionary.ContainsKey(tradeId) && (MemoryManager.OrderDictionary[tradeId].InternalOrderStatus == Common.Enumerations.OrderExecutionStatus.Exits.ToString() && UtilityLoginDetails.GETInstance.IsBOWLoggedIN && AdminTradeViewVM.BowTradeSyncFlag))
            {


                // Reached only for a new trade on an existing order in Exits state, while logged
                // in to BOW with BowTradeSyncFlag set. This is the update that ProcessResponse
                // skips in that mode.
                MemoryManager.OrderDictionary[tradeId].TradedQty += oTradeUMS.LastQty;
                MemoryManager.OrderDictionary[tradeId].NetOrderValue += oTradeUMS.LastQty * oTradeUMS.Rate;
                if (MemoryManager.OrderDictionary[tradeId].TradedQty > 0)
                {
                    // PendingQuantity drops by the trade quantity. Pending 300 with LastQty 100
                    // leaves 200, so the order stays in Exits; pending 100 leaves 0, so the order
                    // becomes Executed. A negative result matches neither branch and raises no
                    // event.
                    MemoryManager.OrderDictionary[tradeId].PendingQuantity = MemoryManager.OrderDictionary[tradeId].PendingQuantity - oTradeUMS.LastQty;
                    if (oTradeUMS.IsInstTrade)
                    {
                        int SplitId = CommonFunctions.GetSplitID(oTradeUMS.TransactionTag);
                    }
                    if (MemoryManager.OrderDictionary[tradeId].InternalOrderStatus == Common.Enumerations.OrderExecutionStatus.Return.ToString())
                    {
                        MemoryManager.OrderDictionary[tradeId].InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.OrderCancelled_Return.ToString();
                        CommonFrontEnd.Processor.Order.OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[tradeId], CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.OrderCancelled_Return.ToString());
                    }
                    else if (MemoryManager.OrderDictionary[tradeId].PendingQuantity == 0)
                    {
                        // On full execution both Exits and Executed are raised, in that order, and
                        // the order is already marked Executed when they fire.
                        MemoryManager.OrderDictionary[tradeId].InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Executed.ToString();
                        CommonFrontEnd.Processor.Order.OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[tradeId], CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.Exits.ToString());
                        CommonFrontEnd.Processor.Order.OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[tradeId], CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.Executed.ToString());
                    }
                    else if (MemoryManager.OrderDictionary[tradeId].PendingQuantity > 0)
                    {
                        MemoryManager.OrderDictionary[tradeId].InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Exits.ToString();
                        CommonFrontEnd.Processor.Order.OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[tradeId], CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.Exits.ToString());
                    }



                }
                #region institution for trader

                // Institution trades also update the instruction found through the split id taken
                // from TransactionTag. A split id not in InstructionMemory leaves the instruction
                // untouched.
                if (oTradeUMS.IsInstTrade && UtilityLoginDetails.GETInstance.IsBOWLoggedIN == true)
                {

                    int tradedQuantity = 0;
                    long tradedPrice = 0;
                    int SplitId = CommonFunctions.GetSplitID(oTradeUMS.TransactionTag);
                    if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SplitId))
                    {
                        string BankRmId_Key = MainWindowVM.GetInstance.InstructionMemory[SplitId].InstMember.ToString() + "_" + MainWindowVM.GetInstance.InstructionMemory[SplitId].InstDealer.ToString();
                        // The traded quantity is saved before it is recomputed so the difference
                        // can be taken. For example, 400 before and 500 after gives NewQty 100,
                        // and ExchangeQuantity falls by 100.
                        long TempTradedQty = MainWindowVM.GetInstance.InstructionMemory[SplitId].TradedQuantity;


                        // The new totals come from the CommonFunctions helpers, which are called
                        // with zero as the extra quantity and price.
                        MainWindowVM.GetInstance.InstructionMemory[SplitId].TradedQuantity = CommonFunctions.GetTotalTradedQtyofInstruction(SplitId, tradedQuantity);
                        MainWindowVM.GetInstance.InstructionMemory[SplitId].AvgPrice = CommonFunctions.GetTotalAvgPriceofInstruction(MainWindowVM.GetInstance.InstructionMemory[SplitId], tradedPrice);
                        MainWindowVM.GetInstance.InstructionMemory[SplitId].AvgPriceInString = CommonFunctions.GetValueInDecimal(MainWindowVM.GetInstance.InstructionMemory[SplitId].AvgPrice, 4);

                        long NewQty = MainWindowVM.GetInstance.InstructionMemory[SplitId].TradedQuantity - TempTradedQty;
                        MainWindowVM.GetInstance.InstructionMemory[SplitId].ExchangeQuantity -= NewQty;

                        // When the traded total equals the instruction's Quantity, the instruction
                        // status is updated, but only if the instruction list window is open.
                        if (MainWindowVM.GetInstance.InstructionMemory[SplitId].TradedQuantity == Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[SplitId].Quantity))
                        {
                            // The window lookup runs through UiThread (at once where no application runs, its failure kept here).
                            UiThread.Run(() =>
                            {
                                InstitutionInstructionListView wndw = Application.Current.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault();
                                if (wndw != null)
                                {
                                    CommonFunctions.UpdateInstructionStatus(SplitId);
                                }
                            });
                        }
                        // Count - 1 is this trade's index, because this branch runs only for a new
                        // trade, and that trade was stored at the top of the method.
                        MemoryManager.SendInstituteTraderTradeRequest(MemoryManager.TradeMemoryConDict.Count - 1, -1, 1); // For Instituion Only
                    }
                }

                #endregion // End Institution


            }
            else
            {
            }

        }
        #endregion
    }
}
