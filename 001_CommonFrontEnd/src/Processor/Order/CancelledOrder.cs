/*
 * Processes a cancelled-order reply and turns it into a returned order. It casts the generic reply
 * to ECancelledOrderUMS and finds the matching order in MemoryManager.OrderDictionary by
 * instrument code and order id, then updates that order in place. An order in the Exits or
 * StopExist state gets a new status, a reason and a filter type, and is announced through
 * OrderProcessor.OnOrderResponseReceived, shown in the messaging window and written to the order
 * log. For institutional orders, the parent instruction in MainWindowVM's InstructionMemory has
 * its quantities recomputed. An order already in Return state only gets its cancelled quantity and
 * instruction figures refreshed.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System;
using System.Linq;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Holds no fields; all state it reads or changes sits in MemoryManager, MasterSharedMemory and
    /// the MainWindowVM singleton.
    /// </summary>
    public class CancelledOrder : IOrderUMSProcessor
    {
        /// <summary>
        /// Logs any exception from the steps below and does not rethrow, so a failure partway
        /// through can leave the order partly updated.
        /// </summary>
        public void ProcessOrderResponseUMS(EorderBaseReply oOrderReply)
        {
            try
            {
                if (oOrderReply != null)
                {
                    ECancelledOrderUMS oOrderResponse = new ECancelledOrderUMS();
                    // The as cast gives null when the reply is another subtype, so the check below
                    // makes the method do nothing for replies that are not cancellations.
                    oOrderResponse = (oOrderReply as ECancelledOrderUMS);
                    if (oOrderResponse != null)
                    {
                        int loopCnt = 1;
                        // The time is read once before the lookup and stored as RRMCancelTime on
                        // the matched order.
                        DateTime pollTime = CommonFunctions.GetCurrentTime();
                        for (int i = 0; i < loopCnt; i++)
                        {
                            // The key joins instrument code and order id with an underscore; for
                            // example, code 500325 and id 123 give "500325_123". A reply whose key
                            // is not in the dictionary is ignored.
                            string strKey = string.Format("{0}_{1}", oOrderResponse.InstrmntCode, oOrderResponse.OrderId);
                            if (MemoryManager.OrderDictionary.ContainsKey(strKey))
                            {
                                Model.Order.OrderModel orderObj = MemoryManager.OrderDictionary[strKey];
                                orderObj.RRMCancelTime = pollTime;
                                // Only Exits or StopExist orders are handled as a fresh return
                                // here, and an order already in Return takes the else-if branch
                                // below. Any other status leaves the order unchanged apart from
                                // RRMCancelTime.
                                if (orderObj.InternalOrderStatus == Common.Enumerations.OrderExecutionStatus.Exits.ToString() ||
                                    orderObj.InternalOrderStatus == Common.Enumerations.OrderExecutionStatus.StopExist.ToString())
                                {
                                    // For order type "P", PendingQuantity takes the reply quantity
                                    // and the status becomes RstopExist. All other types take the
                                    // Return path.
                                    if (orderObj.OrderType == "P")
                                    {
                                        string filterType = string.Empty;
                                        string reason = string.Empty;
                                        orderObj.PendingQuantity = oOrderResponse.Quantity;
                                        orderObj.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.RstopExist.ToString();
                                        // When Filler8 contains a tilde, the text between the
                                        // first and second tilde goes to ActionBy, and every tilde
                                        // then becomes a space. For example, "X~U01" sets ActionBy
                                        // to "U01" and passes "X U01" on to the reason lookup.
                                        if (oOrderResponse.Filler8.Contains("~"))
                                        {
                                            orderObj.ActionBy = oOrderResponse.Filler8.Split('~')[1];
                                            oOrderResponse.Filler8 = oOrderResponse.Filler8.Replace('~', ' ');
                                        }
                                        // Fills filterType and reason from the reply's reason code
                                        // and the cleaned Filler8, and both are copied onto the
                                        // order right after.
                                        CommonFunctions.GetReasonCodeForReturnedOrders(3233, oOrderResponse.Reason, out filterType, out reason, oOrderResponse.Filler8);
                                        orderObj.Reason = reason;
                                        orderObj.FilterType = filterType;
                                        if (OrderProcessor.OnOrderResponseReceived != null)
                                        {
                                            // Listeners first get RemoveStopLoss and then
                                            // RstopExist for the same order object, so they can
                                            // clear the stop-loss entry before the new state is
                                            // shown.
                                            OrderProcessor.OnOrderResponseReceived(orderObj, Common.Enumerations.OrderExecutionStatus.RemoveStopLoss.ToString());
                                            OrderProcessor.OnOrderResponseReceived(orderObj, Common.Enumerations.OrderExecutionStatus.RstopExist.ToString());
                                        }
                                    }
                                    else
                                    {
                                        string filterType = string.Empty;
                                        string reason = string.Empty;
                                        // OriginalQty and InstCxlQty are both overwritten with the
                                        // returned quantity before the status is set to Return.
                                        orderObj.OriginalQty = oOrderResponse.Quantity;
                                        orderObj.InstCxlQty = oOrderResponse.Quantity;
                                        orderObj.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Return.ToString();
                                        if (oOrderResponse.Filler8.Contains("~"))
                                        {
                                            orderObj.ActionBy = oOrderResponse.Filler8.Split('~')[1];
                                            oOrderResponse.Filler8 = oOrderResponse.Filler8.Replace('~', ' ');
                                        }
                                        CommonFunctions.GetReasonCodeForReturnedOrders(3233, oOrderResponse.Reason, out filterType, out reason, oOrderResponse.Filler8);
                                        orderObj.Reason = reason;
                                        orderObj.FilterType = filterType;
                                        if (OrderProcessor.OnOrderResponseReceived != null)
                                        {
                                            // Exits is raised before Return, letting listeners
                                            // remove the live entry before adding the returned
                                            // one.
                                            OrderProcessor.OnOrderResponseReceived(orderObj, Common.Enumerations.OrderExecutionStatus.Exits.ToString());
                                            OrderProcessor.OnOrderResponseReceived(orderObj, Common.Enumerations.OrderExecutionStatus.Return.ToString());
                                        }

                                        // An institutional order belongs to an instruction found
                                        // through the split id in MessageTag, so that
                                        // instruction's totals must follow the return.
                                        if (orderObj.isInstOrder)
                                        {
                                            int SplitID = CommonFunctions.GetSplitID(orderObj.MessageTag);
                                            int TotalPendingQty = 0;
                                            int _totalTradedQty = 0;
                                            int TotalTradedQty = 0;
                                            TotalPendingQty = CommonFunctions.GetTotalPendingQtyOfInstruction(SplitID, TotalPendingQty);
                                            TotalTradedQty = CommonFunctions.GetTotalTradedQtyofInstruction(SplitID, _totalTradedQty);
                                            TotalPendingQty = TotalPendingQty + TotalTradedQty;
                                            // Instruction pending equals its quantity minus the
                                            // pending and traded quantities of its orders. For
                                            // example, quantity 1000, pending 300 and traded 200
                                            // leave 500.
                                            MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingQuantity = Convert.ToInt32(MainWindowVM.GetInstance.InstructionMemory[SplitID].Quantity) - TotalPendingQty;
                                            MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingToSubmitQuantity = CommonFunctions.GetTimeSlicePendigToSubmit(SplitID);
                                            // The returned quantity is subtracted from the
                                            // instruction's transmitted quantity, for example 800
                                            // minus 200 leaves 600. The result is then written to
                                            // the transmitted binary file.
                                            MainWindowVM.GetInstance.InstructionMemory[SplitID].TransmittedQty = MainWindowVM.GetInstance.InstructionMemory[SplitID].TransmittedQty - oOrderResponse.Quantity;
                                            ViewModel.Institution.InstitutionInstructionListViewModel.WriteBinaryTransmittedFile(MainWindowVM.GetInstance.InstructionMemory[SplitID]);
                                            string msg = "Split Id : " + orderObj.SplitID.ToString() + " Scrip Id : " + orderObj.ScripName + " Transmitted Qty : " + MainWindowVM.GetInstance.InstructionMemory[orderObj.SplitID].TransmittedQty.ToString() + " ";
                                            CommonMessagingWindowVM.ProcessMiscellaneousMessages(msg, "INST-Ord", "Black");
                                            if (OrderProcessor.OnOrderResponseReceived != null)
                                                OrderProcessor.OnOrderResponseReceived(orderObj, Common.Enumerations.OrderExecutionStatus.InstOrder.ToString());
                                        }
                                    }

                                    // The limit update for the returned order runs only for
                                    // non-BOW orders.
                                    if (!orderObj.IsBOWOrder)
                                        CommonFunctions.ValidateLimit("ZALVITRO", 0, Limit.ORDRETURN, CommonFunctions.GetSegmentID(orderObj.ScripCode), orderObj);
                                    // This text is shown only for BOW orders; the non-BOW branches
                                    // below replace it with a version that adds price, client id
                                    // and order id.
                                    string strCommmunication = orderObj.Symbol + " " + oOrderResponse.Quantity.ToString() + " " + oOrderResponse.OrderId.ToString() + ": \"Order Returned - " + orderObj.Reason + "\"";
                                    if (orderObj.IsBOWOrder)
                                        CommonMessagingWindowVM.ProcessMiscellaneousMessages(strCommmunication, CommonMessagingWindowVM.gBowstrAppend + "Ord", "Black");
                                    else
                                    {
                                        // A buy is shown with "+" in blue and anything else with
                                        // "-" in red. The price is formatted with the precision of
                                        // the scrip's master record.
                                        if (orderObj.BuySellIndicator.Trim().ToUpper() == "B")
                                        {
                                            strCommmunication = orderObj.Symbol + " + " + oOrderResponse.Quantity.ToString() + " @" + CommonFunctions.GetValueInDecimal(orderObj.Price, MasterSharedMemory.objScripMasterDictAll[orderObj.ScripCode].Precision) + " " + orderObj.ClientId + " " + orderObj.OrderId + ": \"Order Returned - " + orderObj.Reason + "\"";
                                            CommonMessagingWindowVM.ProcessMiscellaneousMessages(strCommmunication, "Ord", "Blue");
                                        }
                                        else
                                        {
                                            strCommmunication = orderObj.Symbol + " - " + oOrderResponse.Quantity.ToString() + " @" + CommonFunctions.GetValueInDecimal(orderObj.Price, MasterSharedMemory.objScripMasterDictAll[orderObj.ScripCode].Precision) + " " + orderObj.ClientId + " " + orderObj.OrderId + ": \"Order Returned - " + orderObj.Reason + "\"";
                                            CommonMessagingWindowVM.ProcessMiscellaneousMessages(strCommmunication, "Ord", "Red");
                                        }
                                    }
                                    // The order log is written for every order handled in the
                                    // Exits or StopExist branch, after the events and messages
                                    // above.
                                    MainWindowVM.WriteLogFiles("Order", null, null, orderObj);
                                }
                                else if (orderObj.InternalOrderStatus == Common.Enumerations.OrderExecutionStatus.Return.ToString())
                                {
                                    // An order already returned only records the cancelled
                                    // quantity and refreshes its instruction's pending figures. No
                                    // status change, message, TransmittedQty update or log write
                                    // happens here.
                                    orderObj.InstCxlQty = oOrderResponse.Quantity;
                                    if (orderObj.isInstOrder)
                                    {
                                        int SplitID = CommonFunctions.GetSplitID(orderObj.MessageTag);
                                        int TotalPendingQty = 0;
                                        int _totalTradedQty = 0;
                                        int TotalTradedQty = 0;
                                        TotalPendingQty = CommonFunctions.GetTotalPendingQtyOfInstruction(SplitID, TotalPendingQty);
                                        TotalTradedQty = CommonFunctions.GetTotalTradedQtyofInstruction(SplitID, _totalTradedQty);
                                        TotalPendingQty = TotalPendingQty + TotalTradedQty;
                                        MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingQuantity = Convert.ToInt32(MainWindowVM.GetInstance.InstructionMemory[SplitID].Quantity) - TotalPendingQty;
                                        MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingToSubmitQuantity = CommonFunctions.GetTimeSlicePendigToSubmit(SplitID);
                                        if (OrderProcessor.OnOrderResponseReceived != null)
                                            OrderProcessor.OnOrderResponseReceived(orderObj, Common.Enumerations.OrderExecutionStatus.InstOrder.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller never sees a failed cancellation reply.
                ExceptionUtility.LogError(ex);
            }
            finally
            {
            }
        }
    }
}
