/*
 * Handles a returned-order reply from the exchange. For each returned entry in the reply, it finds
 * the matching order in the shared order dictionary and stamps the return reason, filter type,
 * cancel time and internal status on it. It then raises OrderProcessor.OnOrderResponseReceived so
 * listeners can refresh. Orders of type "P" are announced as stop-loss removals, while other
 * orders are announced as returned and exited. Instruction orders also get their instruction's
 * pending, pending-to-submit and transmitted quantities recomputed and saved. Each matched order
 * is then limit-adjusted unless it is a BOW order, written to the log and reported in the
 * messaging window.
 */
using System;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Has no fields, so every call works only on the reply it is given and on the shared order and
    /// instruction memories.
    /// </summary>
    public class ReturnOrderUMS : IOrderUMSProcessor
    {

      

        


        /// <summary>
        /// Does nothing if the reply is null, is not an EOnlineReturnOrder, or carries an empty or
        /// null list of returned orders.
        /// </summary>
        public void ProcessOrderResponseUMS(CommonFrontEnd.Model.ETIMessageStructure.EorderBaseReply oOrderReply)
        {
            try
            {
              

                if (oOrderReply != null)
                {
                    CommonFrontEnd.Model.ETIMessageStructure.EOnlineReturnOrder objOnlineReturnOrder = new CommonFrontEnd.Model.ETIMessageStructure.EOnlineReturnOrder();
                    // The as cast yields null for any other reply type, and the check below then
                    // skips the whole reply.
                    objOnlineReturnOrder = oOrderReply as CommonFrontEnd.Model.ETIMessageStructure.EOnlineReturnOrder;
                 

                    if (objOnlineReturnOrder != null && objOnlineReturnOrder.lstOnlineReturnOrders != null && objOnlineReturnOrder.lstOnlineReturnOrders.Count > 0)
                    {



                        int iCount = objOnlineReturnOrder.lstOnlineReturnOrders.Count;
                        // Reads the time once, so every order returned in this batch gets the same
                        // RRMCancelTime.
                        DateTime curTime = CommonFrontEnd.Common.CommonFunctions.GetCurrentTime();

                        for (int i = 0; i < iCount; i++)
                        {

                            CommonFrontEnd.Model.ETIMessageStructure.EOnlineReturnOrderUMS objOrderReturnUMS = new CommonFrontEnd.Model.ETIMessageStructure.EOnlineReturnOrderUMS();
                            // This is a direct cast, so an element of another type throws. The
                            // outer catch then logs it, and no later entries in the batch are
                            // processed.
                            objOrderReturnUMS = (CommonFrontEnd.Model.ETIMessageStructure.EOnlineReturnOrderUMS)objOnlineReturnOrder.lstOnlineReturnOrders[i];

                            //OrderProcessor update SharedMemory object 
                            string sOrderKey = string.Format("{0}_{1}", objOrderReturnUMS.ScripCode, objOrderReturnUMS.OrderId);


                            // The key has the form "ScripCode_OrderId", for example scrip 500325
                            // with order 12 gives "500325_12". Returned orders with no entry in
                            // the dictionary are skipped without any message.
                            if (CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary.ContainsKey(sOrderKey.Trim()))
                            {
                                CommonFrontEnd.Model.Order.OrderModel objOrder = CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey];
                                // Message type 1856 selects the block-deal reason text, and any
                                // other type gets the admin text. The same type test later chooses
                                // the message format.
                                if (objOnlineReturnOrder.MsgType == 1856)
                                {
                                    CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].Reason = "Block Deal Returned - Block Deal";
                                }
                                else
                                {
                                    CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].Reason = "Admin Delete/Capital";
                                }

                                CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].FilterType = CommonFrontEnd.Common.Enumerations.ReturnedOrderReason.OTHER.ToString();
                                CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].RRMCancelTime = curTime;

                                // Type "P" orders get status RstopExist, and listeners receive
                                // RemoveStopLoss first and then RstopExist. The quantity
                                // bookkeeping for instruction orders is not done on this path.
                                if (CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].OrderType == "P")
                                {
                                    CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.RstopExist.ToString();
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(
                                    CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey],
                                    Common.Enumerations.OrderExecutionStatus.RemoveStopLoss.ToString());
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(
                                     CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey],
                                     Common.Enumerations.OrderExecutionStatus.RstopExist.ToString());
                                }
                                else
                                {
                                    // Other orders are marked Return, and listeners receive Return
                                    // followed by Exits.
                                    CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].InternalOrderStatus = CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.Return.ToString();
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(
                                     CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey],
                                     CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.Return.ToString());
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(
                                     CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey],
                                     CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.Exits.ToString());
                                    if (objOrder.isInstOrder)
                                    {
                                        // The instruction this order belongs to is found from the
                                        // split id carried in the order's message tag. That id
                                        // then indexes InstructionMemory.
                                        int iSplitID = CommonFunctions.GetSplitID(objOrder.MessageTag);
                                        int iTotalPendingQTY = 0;
                                        int iTotalTradeQTY = 0;
                                        int iTotalExecQty = 0;
                                        string strSlicedMsg = string.Empty;
                                        // The helpers get zero as their second argument, and their
                                        // results are summed to give the quantity already
                                        // accounted for. For example, an instruction of 1000 with
                                        // 300 pending and 200 traded leaves a PendingQuantity of
                                        // 1000 - 500 = 500.
                                        iTotalPendingQTY = CommonFunctions.GetTotalPendingQtyOfInstruction(iSplitID, iTotalPendingQTY);
                                        iTotalExecQty = CommonFunctions.GetTotalTradedQtyofInstruction(iSplitID, iTotalTradeQTY);
                                        iTotalPendingQTY = iTotalPendingQTY + iTotalExecQty;
                                        CommonFrontEnd.ViewModel.MainWindowVM.GetInstance.InstructionMemory[iSplitID].PendingQuantity = Convert.ToInt32(CommonFrontEnd.ViewModel.MainWindowVM.GetInstance.InstructionMemory[iSplitID].Quantity) - iTotalPendingQTY;

                                        CommonFrontEnd.ViewModel.MainWindowVM.GetInstance.InstructionMemory[iSplitID].PendingToSubmitQuantity = CommonFunctions.GetTimeSlicePendigToSubmit(iSplitID);
                                        // The returned order's unfilled quantity goes back to the
                                        // instruction. For example, 600 transmitted with 100
                                        // pending on this order leaves 500. The new value is then
                                        // written to the binary transmitted file.
                                        CommonFrontEnd.ViewModel.MainWindowVM.GetInstance.InstructionMemory[iSplitID].TransmittedQty -= objOrder.PendingQuantity;
                                        CommonFrontEnd.ViewModel.Institution.InstitutionInstructionListViewModel.WriteBinaryTransmittedFile(CommonFrontEnd.ViewModel.MainWindowVM.GetInstance.InstructionMemory[iSplitID]);
                                        strSlicedMsg = "Split Id : " + objOrder.SplitID.ToString() + " Scrip Id : " + objOrder.ScripName + " Transmitted Qty : " + CommonFrontEnd.ViewModel.MainWindowVM.GetInstance.InstructionMemory[objOrder.SplitID].TransmittedQty.ToString() + " ";
                                        CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(strSlicedMsg, "INST-Ord", "Black");
                                        // Raised only after the instruction quantities are
                                        // updated, so listeners see the new figures.
                                        OrderProcessor.OnOrderResponseReceived?.Invoke(objOrder, CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.InstOrder.ToString());
                                    }
                                }
                                // BOW orders skip the limit adjustment. All other orders have
                                // their limit adjusted for the return in the ZALVITRO segment of the
                                // scrip.
                                if (!objOrder.IsBOWOrder)
                                    CommonFunctions.ValidateLimit("ZALVITRO", 0, SharedMemories.Limit.ORDRETURN, CommonFunctions.GetSegmentID(objOrder.ScripCode), objOrder);

                                // Runs for every matched order, whichever status branch was taken.
                                CommonFrontEnd.ViewModel.MainWindowVM.WriteLogFiles("Order", null, null, objOrder);

                                string strRetMsg = string.Empty;
                                // For a block-deal return the message is the scrip id, pending
                                // quantity and order id followed by the quoted reason. Other
                                // returns wrap the reason as "Order Returned - ...", for example
                                // ABC 100 12: "Order Returned - Admin Delete/Capital".
                                if (objOnlineReturnOrder.MsgType == 1856)
                                    strRetMsg = Common.CommonFunctions.GetScripId(CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].ScripCode, "ZALVITRO", Common.CommonFunctions.GetSegmentID(CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].ScripCode)) + " " + CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].PendingQuantity.ToString() + " " + CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].OrderId + ": \"" +
                                                                                      CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].Reason +

                                                                                      "\"";
                                else
                                    strRetMsg = Common.CommonFunctions.GetScripId(CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].ScripCode, "ZALVITRO", Common.CommonFunctions.GetSegmentID(CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].ScripCode)) + " " + CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].PendingQuantity.ToString() + " " + CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].OrderId + ": \"Order Returned - " +
                                                                                        CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].Reason +

                                                                                        "\"";
                                // BOW orders are posted under a category prefixed with
                                // gBowstrAppend, so they can be told apart from ordinary "Ord"
                                // messages.
                                if (CommonFrontEnd.SharedMemories.MemoryManager.OrderDictionary[sOrderKey].IsBOWOrder)
                                    CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(strRetMsg, CommonFrontEnd.ViewModel.CommonMessagingWindowVM.gBowstrAppend + "Ord", "Black");
                                else
                                    CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(strRetMsg, "Ord", "Black");
                            }

                           

                        }


                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure is logged with code -1 and not rethrown. Orders earlier in the batch
                // keep their updates, while the rest are left unprocessed.
                CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1);
            }
            finally { }
        }


    }
}
