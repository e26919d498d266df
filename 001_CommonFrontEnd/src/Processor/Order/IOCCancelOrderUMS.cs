/*
 * Handles the exchange notice that an immediate-or-cancel order has finished, sorting it into
 * fully executed, fully killed, or partly killed by comparing KilledQty with the order's original,
 * traded and pending quantities. Each case updates the shared order record in
 * MemoryManager.OrderDictionary, raises OrderProcessor.OnOrderResponseReceived, shows a popup or
 * fills basket fields instead, posts a line to the messaging window and updates slice detail.
 * DisplayOrNotIOCMessage sets isBasketOEResponse, which RefereshUI reads later in the same call,
 * so their order matters; for batch orders it is not called and the flag keeps its earlier value.
 * Institution orders then get their instruction totals recomputed and may refill the normal order
 * entry screen.
 */
using BroadcastMaster;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.Order;
using System;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Implements IOrderUMSProcessor so OrderUMSProcessor can forward replies to it; the two public
    /// fields hold per-response state that persists on the instance between calls.
    /// </summary>
    public class IOCCancelOrderUMS : CommonFrontEnd.Processor.Order.IOrderUMSProcessor
    {
        /// <summary>
        /// True means the order came from a basket or quick entry screen, where the popup is not
        /// shown and BasketFullexec and KillQty are set instead; reset to false at the start of
        /// every response.
        /// </summary>
        public bool displayIOCMessage = false;
        /// <summary>
        /// Set only by DisplayOrNotIOCMessage when the screen is BOE_ADD, and read by RefereshUI to
        /// decide whether the basket screen needs refreshing.
        /// </summary>
        public bool isBasketOEResponse = false;
        /// <summary>
        /// The reply is cast to EIOCCancelOrderUMS and matched to a stored order; replies whose
        /// order is not in the dictionary are ignored silently.
        /// </summary>
        public void ProcessOrderResponseUMS(EorderBaseReply oOrderReply)
        {
            try
            {
                if (oOrderReply != null)
                {
                    EIOCCancelOrderUMS iocCancelOrderUMS = new EIOCCancelOrderUMS();
                    iocCancelOrderUMS = oOrderReply as EIOCCancelOrderUMS;

                    String inCSV = string.Empty;
                    displayIOCMessage = false;
                    // Orders are keyed as ScripCode_OrderId, e.g. scrip 500325 and order 12 give
                    // "500325_12"; the other order processors build the key the same way.
                    String key = String.Format("{0}_{1}", iocCancelOrderUMS.ScripCode, iocCancelOrderUMS.OrderId);

                    if (MemoryManager.OrderDictionary.ContainsKey(key))
                    {
                        OrderModel order = MemoryManager.OrderDictionary[key];

                        // The IOC limit check runs for every order except BOW orders, with the
                        // segment derived from the scrip code.
                        if (!order.IsBOWOrder) CommonFunctions.ValidateLimit(Exchange.ZALVITRO.ToString(), 0, Limit.IOCACTION, CommonFunctions.GetSegmentID(iocCancelOrderUMS.ScripCode), iocCancelOrderUMS);
                       
                        // Nothing killed means the whole quantity traded; InternalOrderStatus is
                        // left unchanged here and only the Exits event is raised.
                        if (iocCancelOrderUMS.KilledQty == 0)
                        {                            
                            OrderProcessor.OnOrderResponseReceived?.Invoke(order, Enumerations.OrderExecutionStatus.Exits.ToString());
                            inCSV = String.Format("{0}     /{1}/{2} \n{3}", order.Symbol, order.OriginalQty, order.BuySellIndicator, "Fully executed");

                            if (!order.IsBatchOrder)
                            {
                                // Must run before RefereshUI below, because it sets
                                // isBasketOEResponse and, for basket entries,
                                // lastSubmittedOrderId.
                                displayIOCMessage = DisplayOrNotIOCMessage(order.ScreenId);
                                if (!displayIOCMessage)
                                {
                                    MessageBox.Show(inCSV, "IOC Message", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else
                                {
                                    // Basket screens read these two fields to show the outcome
                                    // instead of a popup; a full execution means nothing killed.
                                    order.BasketFullexec = true;
                                    order.KillQty = 0;
                                }
                            }
                            // BOW orders post to a message channel prefixed with gBowstrAppend;
                            // all others use plain "Ord". The same split is repeated in each
                            // branch.
                            if (order.IsBOWOrder) CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(String.Format("{0}     /{1}/{2} {3}", order.Symbol, order.OriginalQty, CommonFrontEnd.Common.CommonFunctions.BuySellFullName(order.BuySellIndicator), "Fully executed"),
                               CommonMessagingWindowVM.gBowstrAppend + "Ord");
                            else CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(String.Format("{0}     /{1}/{2} {3}", order.Symbol, order.OriginalQty, CommonFrontEnd.Common.CommonFunctions.BuySellFullName(order.BuySellIndicator), "Fully executed"), "Ord");
                            // Slice detail is updated before the basket refresh so the refreshed
                            // view reflects this order.
                            MasterSharedMemory.AddOrUpdateInSliceDetail(order);
                            RefereshUI(order.SliceRefID);
                        }
                        else if (order.OriginalQty == iocCancelOrderUMS.KilledQty && order.TradedQty == 0)
						{
                            // Reached when the whole original quantity was killed and nothing had
                            // traded, e.g. original 100, killed 100, traded 0; the status is set
                            // to Deleted before the event so listeners see it.
                            order.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                            OrderProcessor.OnOrderResponseReceived?.Invoke(order, Enumerations.OrderExecutionStatus.Exits.ToString());
                            inCSV = String.Format("{0}            /{1}/{2} \n{3}", order.Symbol, order.OriginalQty, order.BuySellIndicator, "Fully killed");

                            if (!order.IsBatchOrder)
                            {
                                displayIOCMessage = DisplayOrNotIOCMessage(order.ScreenId);
                                if (!displayIOCMessage)
                                {
                                    MessageBox.Show(inCSV, "IOC Message", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else
                                {
                                    order.BasketFullexec = false;
                                    // The whole order was killed, so the basket sees the full
                                    // original quantity as killed.
                                    order.KillQty = order.OriginalQty;
                                }
                            }

                            if (order.IsBOWOrder) CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(String.Format("{0}            /{1}/{2} {3}", order.Symbol, order.OriginalQty, CommonFrontEnd.Common.CommonFunctions.BuySellFullName(order.BuySellIndicator), "Fully killed"),
                                    CommonMessagingWindowVM.gBowstrAppend + "Ord");
                            else CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(String.Format("{0}            /{1}/{2} {3}", order.Symbol, order.OriginalQty, CommonFrontEnd.Common.CommonFunctions.BuySellFullName(order.BuySellIndicator), "Fully killed"),  "Ord");
                            
                            MasterSharedMemory.AddOrUpdateInSliceDetail(order);
                            RefereshUI(order.SliceRefID);
                        }
                        else
                        {
                            // Remaining cases: a partial kill, or a full kill on an order that
                            // already shows traded quantity.
                            int totalQty = order.OriginalQty;
                            // Executed quantity is what was not killed, e.g. original 100 and
                            // killed 40 give 60.
                            int executedQty = totalQty - iocCancelOrderUMS.KilledQty;
                            // Pending shrinks by the killed amount, e.g. pending 40 minus killed
                            // 40 leaves 0, which the check further down treats as a closed order.
                            order.PendingQuantity = order.PendingQuantity - iocCancelOrderUMS.KilledQty;

                            // Zero here means everything was killed even though TradedQty was
                            // nonzero, since the zero-traded case was taken above.
                            if (executedQty == 0)
                            {
                                order.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                                OrderProcessor.OnOrderResponseReceived?.Invoke(order, Enumerations.OrderExecutionStatus.Exits.ToString());
                                // The entry under order.OrderKey is moved to Executed after the
                                // Exits event, so listeners first see Deleted and then get a
                                // separate Executed event.
                                MemoryManager.OrderDictionary[order.OrderKey].InternalOrderStatus = Enumerations.OrderExecutionStatus.Executed.ToString();
                                OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[order.OrderKey], Enumerations.OrderExecutionStatus.Executed.ToString());
                                inCSV = String.Format("{0}     /{1}/{2} \n {3}", order.Symbol, order.OriginalQty, order.BuySellIndicator, "Fully killed");

                                if (!order.IsBatchOrder)
                                {
                                    displayIOCMessage = DisplayOrNotIOCMessage(order.ScreenId);
                                    if (!displayIOCMessage)
                                    {
                                        MessageBox.Show(inCSV, "IOC Message", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                                    }
                                    else
                                    {
                                        order.BasketFullexec = false;
                                        order.KillQty = order.OriginalQty;
                                    }
                                }
                                if (order.IsBOWOrder) CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(String.Format("{0}     /{1}/{2} {3}", order.Symbol, order.OriginalQty, CommonFrontEnd.Common.CommonFunctions.BuySellFullName(order.BuySellIndicator), "Fully killed"),
                                CommonMessagingWindowVM.gBowstrAppend + "Ord");
                                else CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(String.Format("{0}     /{1}/{2} {3}", order.Symbol, order.OriginalQty, CommonFrontEnd.Common.CommonFunctions.BuySellFullName(order.BuySellIndicator), "Fully killed"), "Ord");
                                MasterSharedMemory.AddOrUpdateInSliceDetail(order);
                                RefereshUI(order.SliceRefID);
                            }
                            else
                            {
                                // With nothing left pending the order is closed through the same
                                // Deleted, then Executed sequence; otherwise only Exits is raised
                                // and the status stays as it was.
                                if (order.PendingQuantity == 0)
                                {
                                    order.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(order, Enumerations.OrderExecutionStatus.Exits.ToString());
                                    MemoryManager.OrderDictionary[order.OrderKey].InternalOrderStatus = Enumerations.OrderExecutionStatus.Executed.ToString();
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[order.OrderKey], Enumerations.OrderExecutionStatus.Executed.ToString());
                                }
                                else
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(order, Enumerations.OrderExecutionStatus.Exits.ToString());

                                // Both parts appear in the popup, e.g. "Killed:40" and
                                // "Executed:60" for a 100 order.
                                inCSV = String.Format("{0}     /{1}/{2} \n {3}:{4} \n {5}:{6}", order.Symbol, order.OriginalQty, order.BuySellIndicator, "Killed", iocCancelOrderUMS.KilledQty, "Executed", executedQty);

                                if (!order.IsBatchOrder)
                                {
                                    displayIOCMessage = DisplayOrNotIOCMessage(order.ScreenId);
                                    if (!displayIOCMessage)
                                    {
                                        MessageBox.Show(inCSV, "IOC Message", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                                    }
                                    else
                                    {
                                        order.BasketFullexec = false;
                                        // Only the killed part is reported to the basket, not the
                                        // original quantity.
                                        order.KillQty = iocCancelOrderUMS.KilledQty;
                                    }
                                }
                                if (order.IsBOWOrder) CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(String.Format("{0}     /{1}/{2} {3}:{4}  {5}:{6}", order.Symbol, order.OriginalQty, CommonFrontEnd.Common.CommonFunctions.BuySellFullName(order.BuySellIndicator), "Killed", iocCancelOrderUMS.KilledQty, "Executed", executedQty),
                                CommonMessagingWindowVM.gBowstrAppend + "Ord");
                                else CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(String.Format("{0}     /{1}/{2} {3}:{4}  {5}:{6}", order.Symbol, order.OriginalQty, CommonFrontEnd.Common.CommonFunctions.BuySellFullName(order.BuySellIndicator), "Killed", iocCancelOrderUMS.KilledQty, "Executed", executedQty),  "Ord");
                                MasterSharedMemory.AddOrUpdateInSliceDetail(order);
                                RefereshUI(order.SliceRefID);
                            }
                        }
                        // Orders belonging to an institution instruction also update that
                        // instruction, whose split id is parsed from the order's MessageTag.
                        if (order.isInstOrder)
                        {
                            int SplitID = CommonFunctions.GetSplitID(order.MessageTag);
                            int TotalPendingQty = 0;
                            int TotalTradedQty = 0;
                            int TotalTradedQty2 = 0;
                            // Both helpers receive a zero seed; their results are added so that
                            // the traded quantity counts as already placed.
                            TotalPendingQty = CommonFunctions.GetTotalPendingQtyOfInstruction(SplitID, TotalPendingQty);
                            TotalTradedQty2 = CommonFunctions.GetTotalTradedQtyofInstruction(SplitID, TotalTradedQty);
                            TotalPendingQty = TotalPendingQty + TotalTradedQty2;

                            // Instruction pending is its total quantity minus pending plus traded
                            // of its orders, e.g. quantity 1000 with 200 pending and 300 traded
                            // leaves 500.
                            MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingQuantity = Convert.ToInt32(MainWindowVM.GetInstance.InstructionMemory[SplitID].Quantity) - (TotalPendingQty);
                            MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingToSubmitQuantity = CommonFunctions.GetTimeSlicePendigToSubmit(SplitID);
                            // Transmitted quantity drops by the killed amount, e.g. 600
                            // transmitted and 40 killed give 560, and the instruction is then
                            // saved to its binary file.
                            MainWindowVM.GetInstance.InstructionMemory[SplitID].TransmittedQty = MainWindowVM.GetInstance.InstructionMemory[SplitID].TransmittedQty - iocCancelOrderUMS.KilledQty;
                            InstitutionInstructionListViewModel.WriteBinaryTransmittedFile(MainWindowVM.GetInstance.InstructionMemory[SplitID]);

                            String str = "Split Id : " + order.SplitID + " Scrip Id : " + order.ScripName + " Transmitted Qty : " + MainWindowVM.GetInstance.InstructionMemory[order.SplitID].TransmittedQty + " ";
                            CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(str, "INST-Ord");

                            // Finds an open normal order entry window, if any, so the remaining
                            // instruction quantity can be offered there.
                            var normalOrderEntryWindow = System.Windows.Application.Current.Windows.OfType<View.Order.NormalOrderEntry>().FirstOrDefault();
                            // The screen is touched only when the order came from Normal_OE, that
                            // window is open and the instruction is still in memory.
                            if (order.ScreenId == (int)Enumerations.WindowName.Normal_OE && normalOrderEntryWindow != null && MainWindowVM.GetInstance != null && MainWindowVM.GetInstance.InstructionMemory != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SplitID))
                            {
                                // With quantity still due, split mode stays on and quantity and
                                // rate are prefilled from the instruction; otherwise split mode
                                // and the entry type are cleared.
                                if (MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingQuantity > 0)
                                {
                                    NormalOrderEntryVM.GetInstance.chkSplitOrder = true;
                                    NormalOrderEntryVM.GetInstance.qty = MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingQuantity.ToString();
                                    NormalOrderEntryVM.GetInstance.rate = MainWindowVM.GetInstance.InstructionMemory[SplitID].ConditionPrice.ToString();
                                    NormalOrderEntryVM.GetInstance.ErrorMsg = order.ReplyText;
                                }
                                else
                                {
                                    NormalOrderEntryVM.GetInstance.chkSplitOrder = false;
                                    NormalOrderEntryVM.GetInstance.NormalOrderEntryType = string.Empty;
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so the caller never learns the response
                // failed part way through.
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Refreshes the basket screen only for basket responses, and only once
        /// lastSubmittedOrderId reaches the scrip count minus rejected orders, e.g. 10 scrips with
        /// 2 rejected refresh once it is 8 or more; it is then reset to 0 for the next basket.
        /// </summary>
        private void RefereshUI(string refID)
        {
            try
            {
                if (isBasketOEResponse)
                {
                    if (BasketOrderEntryVM.GetInstance.lastSubmittedOrderId >= BasketOrderEntryVM.GetInstance.ScripsList.Count - BasketOrderEntryVM.rejectedOrdersCount)
                    {
                        BasketOrderEntryVM.GetInstance.RefreshUI(refID);
                        BasketOrderEntryVM.GetInstance.lastSubmittedOrderId = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Returns true for BOE_ADD, QUICK_BOE and QUICK_OE, meaning the popup is suppressed; for
        /// BOE_ADD it also records the submitted count that RefereshUI compares against.
        /// </summary>
        private bool DisplayOrNotIOCMessage(int screenId)
        {
            // Cleared each call so a non-basket order does not inherit the flag from an earlier
            // basket response.
            isBasketOEResponse = false;
            if (screenId == (int)Enumerations.WindowName.BOE_ADD)
            {
                isBasketOEResponse = true;
                BasketOrderEntryVM.GetInstance.lastSubmittedOrderId = BasketOrderEntryVM.submittedOrdersCount;
                return true;
            }
            if (screenId == (int)Enumerations.WindowName.QUICK_BOE || screenId == (int)Enumerations.WindowName.QUICK_OE)
                return true;
            return false;
        }
    }
}
