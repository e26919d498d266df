/*
 * Builds outgoing order requests from OrderModel objects, and turns the exchange's replies and any
 * parked trades into updates of shared order memory and UI notifications. Convert produces the
 * request, and AddInDummyOrderMemory holds the model under its message tag, which
 * GetOrderMessageTag can issue. CreateOrderObjectOnSuccess later parses the reply, finds that
 * model by tag, and stamps the reply fields and a ScripCode_OrderId key on it.
 * TakeActionOnReplyCode then routes the model, by action A, U or D and by reply code, to
 * OrderProcessor events and view-models. State lives in MemoryManager's dictionaries and odd-lot
 * flags, and most methods log exceptions instead of throwing.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.Order;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Has no instance fields. Its methods read and write static shared state (MemoryManager,
    /// MainWindowVM, UtilityLoginDetails and view-model singletons), so separate instances of this
    /// class act on the same data.
    /// </summary>
    public class OrderBaseProcessor
    {
        /// <summary>
        /// Applies the trades held in MemoryManager.OnlineTradesParkMemory under an order key to
        /// the OrderDictionary order with that key, then drops the parked entry. Each trade adds
        /// LastQty to TradedQty and LastQty * Rate to NetOrderValue, takes LastQty off
        /// PendingQuantity, and raises status events as it goes. Example: PendingQuantity 100 with
        /// parked trades of 30 and 70 raises Exits after the first trade (pending 70), then Exits
        /// and Executed after the second (pending 0). A null or empty key, or a key with nothing
        /// parked, does nothing.
        /// </summary>
        public void CheckOnlineParkedTradesMemoryWithOrders(string key)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    // The order itself is read with the indexer. If the key is parked but absent
                    // from OrderDictionary, a KeyNotFoundException is logged by the catch, and the
                    // parked trades stay in place for a later call.
                    if (MemoryManager.OnlineTradesParkMemory.ContainsKey(key))
                    {
                        var list = new List<TradeUMS>();
                        // Parked entries are stored as plain objects and each is cast to TradeUMS.
                        // Any other type throws InvalidCastException, which is logged, and the
                        // entry stays parked because removal only comes after the loop.
                        foreach (object trade in MemoryManager.OnlineTradesParkMemory[key])
                        {
                            list.Add((TradeUMS)trade);
                        }
                        if (list != null)
                        {
                            foreach (TradeUMS otradeUMS in list)
                            {
                                // Totals are updated before any status test, so the checks below
                                // see quantities that already include this trade.
                                MemoryManager.OrderDictionary[key].TradedQty += otradeUMS.LastQty;
                                MemoryManager.OrderDictionary[key].NetOrderValue += otradeUMS.LastQty * otradeUMS.Rate;
                                // A zero LastQty on an untraded order leaves TradedQty at 0, so
                                // pending quantity, status and events are untouched for that
                                // trade.
                                if (MemoryManager.OrderDictionary[key].TradedQty > 0)
                                {
                                    MemoryManager.OrderDictionary[key].PendingQuantity = MemoryManager.OrderDictionary[key].PendingQuantity - otradeUMS.LastQty;
                                    // An order whose status is Return is switched to
                                    // OrderCancelled_Return and reported, and continue skips the
                                    // pending-quantity checks for this trade only. Later trades in
                                    // the same list see the new status and go through the
                                    // Executed/Exits checks.
                                    if (MemoryManager.OrderDictionary[key].InternalOrderStatus == Enumerations.OrderExecutionStatus.Return.ToString())
                                    {
                                        MemoryManager.OrderDictionary[key].InternalOrderStatus = Enumerations.OrderExecutionStatus.OrderCancelled_Return.ToString();
                                        OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.OrderCancelled_Return.ToString());
                                        continue;
                                    }
                                    // When the order is fully filled the status becomes Executed,
                                    // but listeners get Exits first and then Executed, both with
                                    // the same model instance.
                                    if (MemoryManager.OrderDictionary[key].PendingQuantity == 0)
                                    {
                                        MemoryManager.OrderDictionary[key].InternalOrderStatus = Enumerations.OrderExecutionStatus.Executed.ToString();
                                        OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Exits.ToString());
                                        OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Executed.ToString());
                                    }
                                    else
                                    {
                                        // A negative pending quantity, which happens when trades
                                        // exceed what was pending, changes no status and fires no
                                        // event.
                                        if (MemoryManager.OrderDictionary[key].PendingQuantity > 0)
                                        {
                                            MemoryManager.OrderDictionary[key].InternalOrderStatus = Enumerations.OrderExecutionStatus.Exits.ToString();
                                            OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Exits.ToString());
                                        }
                                    }
                                }
                            }
                            // Dropping the entry after applying it stops a later call with the
                            // same key from adding these quantities a second time.
                            bool success = true;
                            List<object> removedParkedTrades;
                            success = MemoryManager.OnlineTradesParkMemory.TryRemove(key, out removedParkedTrades);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }
        /// <summary>
        /// Puts the order found in OrderDictionary under key into OrderDictionaryBackupMemory and
        /// returns true. It returns false when the key is empty or unknown, or when an exception
        /// occurred. The stored value is the same OrderModel instance as the one in
        /// OrderDictionary, because the assignment copies the reference, so the backup shows later
        /// changes made to the live order. CreateOrderObjectOnSuccess reads this entry's
        /// PendingQuantity for update replies, and a rejected update removes it.
        /// </summary>
        public bool AddOrderInBackUpMemory(string key)
        {
            bool isAdded = false;
            OrderModel oOrderModel = new OrderModel();
            try
            {
                // An empty key shows a message box and returns false without touching either
                // dictionary.
                if (string.IsNullOrEmpty(key))
                {
                    System.Windows.MessageBox.Show("OrderKey cannot be null or empty");
                    return false;
                }
                oOrderModel = new OrderModel();
                // TryGetValue replaces the placeholder model. On a miss isAdded stays false and
                // the backup is not touched.
                if (MemoryManager.OrderDictionary.TryGetValue(key, out oOrderModel))
                {
                    OrderModel tempOrderModel = new OrderModel();
                    tempOrderModel = oOrderModel;
                    // AddOrUpdate overwrites any existing backup under the same key, so the latest
                    // call wins.
                    MemoryManager.OrderDictionaryBackupMemory
                        .AddOrUpdate(key, tempOrderModel,
                        (oldKey, oldVal) => tempOrderModel);
                    isAdded = true;
                }
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e, -1);
            }
            return isAdded;
        }
        /// <summary>
        /// Registers a model under its message tag in DummyOrderDictionary, so
        /// FetchDataFromDummyOrderMemory can match its reply later. Returns false for a null model.
        /// It also returns false when TryAdd finds the key already present; the first model then
        /// stays and the new one is not stored.
        /// </summary>
        public bool AddInDummyOrderMemory(long Key, OrderModel omodel)
        {
            try
            {
                if (omodel == null)
                {
                    return false;
                }
                return MemoryManager.DummyOrderDictionary.TryAdd(Key, omodel);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return false;
        }
        /// <summary>
        /// Removes the model stored under a message tag, returning false when the tag is absent or
        /// removal fails. TakeActionOnReplyCode calls it for rejected updates.
        /// </summary>
        public bool RemoveFromDummyOrderMemory(long Key)
        {
            try
            {
                OrderModel oOrderModel = new OrderModel();
                if (MemoryManager.DummyOrderDictionary.ContainsKey(Key))
                {
                    return MemoryManager.DummyOrderDictionary.TryRemove(Key, out oOrderModel);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return false;
        }
        /// <summary>
        /// Looks up the model registered under a reply's message tag; the uint tag widens to long,
        /// so the same numeric tag matches. The entry stays in the dictionary after the lookup.
        /// When the tag is missing, a message box naming the tag is shown and a new blank
        /// OrderModel is returned, not null.
        /// </summary>
        public OrderModel FetchDataFromDummyOrderMemory(uint MessageTag)
        {
            OrderModel omodel = new OrderModel();
            try
            {
                // The ContainsKey test decides between returning the stored instance and returning
                // the blank model created above.
                if (MemoryManager.DummyOrderDictionary.ContainsKey(MessageTag))
                    MemoryManager.DummyOrderDictionary.TryGetValue(MessageTag, out omodel);
                else
                    System.Windows.MessageBox.Show("Message tag not found in dummy order memory" + MessageTag.ToString());
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally { }
            return omodel;
        }
        /// <summary>
        /// Matches on the runtime type's simple name, not its namespace. A null argument throws
        /// NullReferenceException to the caller, since this method has no try block.
        /// </summary>
        public void ProcessMyOrder(object ObjectUMSOrTrade)
        {
            string ObjectName = ObjectUMSOrTrade.GetType().Name;
            if (ObjectName == "IOCCancelOrderUMS")
            {
            }
        }
        /// <summary>
        /// Routes a reply-stamped order to the UI by OrderAction (A, U or D, shown as Add, Update
        /// and Delete in Convert's log text) and by ReplyCode. For A and U, a ReplyCode of zero or
        /// below takes the success path and anything positive takes the rejection path, which calls
        /// ValidateLimit with Limit.REJECTED. For D, only 0, -265 and -784 avoid that call.
        /// OnOrderResponseReceived gets the model plus a status name, OnOrderResponse gets it plus
        /// a window name, and ScreenId picks the window. A null model or an unknown action does
        /// nothing.
        /// </summary>
        public void TakeActionOnReplyCode(OrderModel oOrderModel)
        {
            try
            {
                if (oOrderModel != null)
                {

                    if (oOrderModel.OrderAction == Enumerations.OrderTypes.A.ToString())
                    {

                        if (oOrderModel.ReplyCode <= 0)
                        {
                            // Order type P takes the stop-loss route: StopExist status and the
                            // Stoploss_OE window. With ScreenId 6 the Normal_OE window is notified
                            // too, and the stop-loss view's reply text is cleared, but only when
                            // StopLossOrderVM._getinstance is already set.
                            if (oOrderModel.OrderType == "P")  // Order Book Response
                            {

                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.StopExist.ToString());
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Stoploss_OE.ToString());
                                if (oOrderModel.ScreenId == 6)
                                {
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Normal_OE.ToString());
                                    if (StopLossOrderVM._getinstance != null)
                                        StopLossOrderVM.GetInstance.txtReply = string.Empty;
                                }
                            }
                            else
                            {
                                // Types other than P and O raise Exits, then a second notice
                                // chosen by ScreenId: BasketOrder status for 18, slicing notices
                                // for 17 and 19, Normal_OE for 6 and Fast_OE for 7. Any other
                                // ScreenId gets only the Exits status.
                                if (oOrderModel.OrderType != "O")
                                {
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                    if (oOrderModel.ScreenId == 18)
                                    {
                                        OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.BasketOrder.ToString());
                                    }
                                    else if (oOrderModel.ScreenId == 17)
                                    {
                                        // ScreenIds 17 and 19 send their window name through both
                                        // events, so OnOrderResponseReceived also receives a
                                        // WindowName string here instead of a status name.
                                        OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.WindowName.OrderSlicing.ToString());
                                        OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.OrderSlicing.ToString());
                                    }
                                    else if (oOrderModel.ScreenId == 19)
                                    {
                                        OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.WindowName.TimeBasedOrderSlicing.ToString());
                                        OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.TimeBasedOrderSlicing.ToString());
                                    }
                                    else if (oOrderModel.ScreenId == 6)
                                    {
                                        OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Normal_OE.ToString());
                                    }
                                    else if (oOrderModel.ScreenId == 7)
                                    {
                                        OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Fast_OE.ToString());
                                    }
                                }
                                else
                                {
                                    // Type O raises Exits. Only ScreenId 12 also notifies the
                                    // OddLot window and refreshes the grab odd-lot view through
                                    // GrabOddLotOrderEntryVM.GetInsatance.
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                    if (oOrderModel.ScreenId == 12)
                                    {
                                        OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.OddLot.ToString());
                                        GrabOddLotOrderEntryVM.GetInsatance.RefreshBtnClick();
                                    }
                                }
                            }
                            // The batch and instruction notices below follow the window routing
                            // for every order type, including P and O.
                            if (oOrderModel.IsBatchOrder)
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Batch.ToString());
                            }
                            if (oOrderModel.isInstOrder)
                            {

                                // The split id is derived from the message tag.
                                // SyncInstOrderMemory then receives the tag cast to int, ScripCode
                                // as uint and OrderId as text, and it runs before the pending
                                // totals for the split are read.
                                int SplitId = CommonFunctions.GetSplitID(oOrderModel.MessageTag);

                                // Sync order with insturutionMemory

                                CommonFunctions.SyncInstOrderMemory((int)oOrderModel.MessageTag, System.Convert.ToUInt32(oOrderModel.ScripCode), oOrderModel.OrderId.ToString());
                                int TotalPendingQty = 0;
                                int TradedQty = 0;

                                TotalPendingQty = CommonFunctions.GetTotalPendingQtyOfInstruction(SplitId, TotalPendingQty);

                                // If the pending total is 0, the instruction's PendingQuantity is
                                // reset to its full Quantity. Otherwise the traded total is added
                                // and the sum is subtracted from Quantity. Example: Quantity 1000,
                                // pending 300 and traded 200 give 1000 - 500 = 500.
                                if (TotalPendingQty == 0)
                                {

                                    // InstructionMemory is indexed directly, so a split id missing
                                    // from it throws. The window prefill and the InstOrder notice
                                    // are then skipped after the outer catch logs the error.
                                    MainWindowVM.GetInstance.InstructionMemory[SplitId].PendingQuantity = System.Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[SplitId].Quantity);
                                }
                                else
                                {
                                    TradedQty = CommonFunctions.GetTotalTradedQtyofInstruction(SplitId, TradedQty);
                                    TotalPendingQty += TradedQty;
                                    MainWindowVM.GetInstance.InstructionMemory[SplitId].PendingQuantity = System.Convert.ToInt32(MainWindowVM.GetInstance.InstructionMemory[SplitId].Quantity) - TotalPendingQty;
                                }

                                // Application.Current.Windows may only be read on the WPF
                                // application's thread. From any other thread it throws, and the
                                // outer catch logs it.
                                NormalOrderEntry normalOrderEntry = System.Windows.Application.Current.Windows.OfType<NormalOrderEntry>().FirstOrDefault();
                                // The normal entry view is changed only for ScreenId 6, only when
                                // such a window is open, and only when the split exists in
                                // InstructionMemory.
                                if (oOrderModel.ScreenId == 6 && normalOrderEntry != null && MainWindowVM.GetInstance != null && MainWindowVM.GetInstance.InstructionMemory != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SplitId))
                                {
                                    // A remaining quantity above 0 keeps split-order mode on and
                                    // prefills the view: quantity with the remainder, rate with
                                    // the instruction's ConditionPrice, and the reply text as the
                                    // error message. At 0, split mode is turned off and
                                    // NormalOrderEntryType is cleared.
                                    if (MainWindowVM.GetInstance.InstructionMemory[SplitId].PendingQuantity > 0)
                                    {
                                        NormalOrderEntryVM.GetInstance.chkSplitOrder = true;
                                        NormalOrderEntryVM.GetInstance.qty = MainWindowVM.GetInstance.InstructionMemory[SplitId].PendingQuantity.ToString();
                                        NormalOrderEntryVM.GetInstance.rate = MainWindowVM.GetInstance.InstructionMemory[SplitId].ConditionPrice.ToString();
                                        NormalOrderEntryVM.GetInstance.ErrorMsg = oOrderModel.ReplyText;
                                    }
                                    else
                                    {
                                        NormalOrderEntryVM.GetInstance.chkSplitOrder = false;
                                        NormalOrderEntryVM.GetInstance.NormalOrderEntryType = string.Empty;
                                    }
                                }
                                // InstOrder is raised whether or not the entry view was changed.
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.InstOrder.ToString());
                            }
                        }
                        else
                        {
                            // On a positive reply code for an add, CommonFunctions.ValidateLimit
                            // is called before any UI notice, unless the order is a BOW order. It
                            // receives the literal ZALVITRO, the order's Mode and Segment, and
                            // Limit.REJECTED.
                            if (!oOrderModel.IsBOWOrder)
                            {
                                CommonFunctions.ValidateLimit("ZALVITRO", oOrderModel.Mode, SharedMemories.Limit.REJECTED, oOrderModel.Segment, oOrderModel);
                            }

                            // Stop-loss routing here matches the success path, including the
                            // ScreenId 6 extras.
                            if (oOrderModel.OrderType == "P")
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.StopExist.ToString());
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Stoploss_OE.ToString());
                                if (oOrderModel.ScreenId == 6)
                                {
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Normal_OE.ToString());
                                    if (StopLossOrderVM._getinstance != null)
                                        StopLossOrderVM.GetInstance.txtReply = string.Empty;
                                }
                            }
                            else
                            {
                                // Exits is raised for every non-P rejection. ScreenId then adds
                                // the slicing notices (17, 19), basket handling (18), the odd-lot
                                // view update (12), or the Normal_OE or Fast_OE window (6, 7).
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                if (oOrderModel.ScreenId == 17)
                                {
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.WindowName.OrderSlicing.ToString());
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.OrderSlicing.ToString());
                                }
                                else if (oOrderModel.ScreenId == 19)
                                {
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.WindowName.TimeBasedOrderSlicing.ToString());
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.TimeBasedOrderSlicing.ToString());
                                }
                                else if (oOrderModel.ScreenId == 18)
                                {
                                    // Each rejected basket leg advances orderId and the static
                                    // rejectedOrdersCount, and the rejected model is handed to
                                    // SendBasketOrder.
                                    BasketOrderEntryVM.GetInstance.orderId++;
                                    BasketOrderEntryVM.rejectedOrdersCount++;
                                    BasketOrderEntryVM.GetInstance.SendBasketOrder(oOrderModel);
                                    // When orderId reaches the number of scrips in the basket, the
                                    // add button is re-enabled and the UI is refreshed for
                                    // SliceRefID. Slice details are written to file only when
                                    // BasketResubmit is false. Example: with 3 scrips, orderId
                                    // moving from 2 to 3 meets the test. The Count > 0 test keeps
                                    // an empty list from matching.
                                    if (BasketOrderEntryVM.GetInstance.ScripsList.Count > 0 &&
                                        BasketOrderEntryVM.GetInstance.orderId >= BasketOrderEntryVM.GetInstance.ScripsList.Count)
                                    {
                                        if (!oOrderModel.BasketResubmit)
                                        {
                                            BasketOrderEntryVM.GetInstance.EnableaddBtn(true);
                                            CommonFunctions.WriteSliceDetailsinFile(oOrderModel, BasketOrderEntryVM.GetInstance.BsktValue, BasketOrderEntryVM.GetInstance.BsktQty);
                                        }
                                        else
                                            BasketOrderEntryVM.GetInstance.EnableaddBtn(true);
                                        BasketOrderEntryVM.GetInstance.RefreshUI(oOrderModel.SliceRefID);
                                    }
                                }
                                else if (oOrderModel.ScreenId == 12)
                                {
                                    // The odd-lot view is touched only when its instance already
                                    // exists. It then shows the reply text and re-enables its
                                    // button.
                                    if (OddLotOrderEntryVM._getinstance != null)
                                    {
                                        OddLotOrderEntryVM.GetInstance.ErrorMsg = oOrderModel.ReplyText;
                                        OddLotOrderEntryVM.GetInstance.EnableDisableOddLotBtn(true);
                                    }
                                }
                                else if (oOrderModel.ScreenId == 6)
                                {
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Normal_OE.ToString());
                                }
                                else if (oOrderModel.ScreenId == 7)
                                {
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Fast_OE.ToString());
                                }
                            }
                            // Batch orders get only the Batch status here, because Exits was
                            // already sent above for non-P types.
                            if (oOrderModel.IsBatchOrder)
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Batch.ToString());

                            }
                        }
                    }
                    else if (oOrderModel.OrderAction == Enumerations.OrderTypes.U.ToString())
                    {
                        // On a successful update, P orders get StopExist and Stoploss_OE. Other
                        // orders get Exits and then one of two routes: for ScreenId 9,
                        // RemoveStopLoss plus Stoploss_OE; otherwise the Pending_OE window
                        // followed by BulkPriceChnageVM.GETInstance.SendNextRequestFromBulk.
                        if (oOrderModel.ReplyCode <= 0)
                        {
                            if (oOrderModel.OrderType == "P")
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.StopExist.ToString());
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Stoploss_OE.ToString());
                            }
                            else
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                if (oOrderModel.ScreenId == 9)
                                {
                                    // Timing log lines are written only when LoggingOrder is the
                                    // string 1.
                                    if (MainWindowVM.GetInstance.LoggingOrder == "1")
                                    {
                                        StopwatchUtility.LogMessage(oOrderModel.OrderKey + " " + "Screen ID Stoploss " + oOrderModel.OrderType);
                                    }
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.RemoveStopLoss.ToString());
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Stoploss_OE.ToString());
                                }
                                else
                                {
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Pending_OE.ToString());
                                    // This call runs for every successful non-P update outside
                                    // ScreenId 9, with no check of where the update came from.
                                    BulkPriceChnageVM.GETInstance.SendNextRequestFromBulk();
                                }
                            }
                            // Unlike the add path there is no zero shortcut: PendingQuantity is
                            // always Quantity minus the sum of pending and traded.
                            // PendingToSubmitQuantity is also refreshed from the time-slice
                            // helper.
                            if (oOrderModel.isInstOrder)
                            {
                                int SplitId = CommonFunctions.GetSplitID(oOrderModel.MessageTag);
                                int TotalPendingQty = 0;
                                int TradedQty = 0;
                                TotalPendingQty = CommonFunctions.GetTotalPendingQtyOfInstruction(SplitId, TotalPendingQty);

                                TradedQty = CommonFunctions.GetTotalTradedQtyofInstruction(SplitId, TradedQty);
                                TotalPendingQty += TradedQty;
                                MainWindowVM.GetInstance.InstructionMemory[SplitId].PendingQuantity = System.Convert.ToInt32(MainWindowVM.GetInstance.InstructionMemory[SplitId].Quantity) - TotalPendingQty;
                                MainWindowVM.GetInstance.InstructionMemory[SplitId].PendingToSubmitQuantity = CommonFunctions.GetTimeSlicePendigToSubmit(SplitId);

                                // SubmittedQty is OriginalQty minus PendingDisplayQuantity. When
                                // it is negative, TransmittedQty drops by its size, the
                                // instruction is written to the binary transmitted file and a log
                                // line is posted. Example: OriginalQty 100 and
                                // PendingDisplayQuantity 150 give -50, which lowers TransmittedQty
                                // by 50.
                                var SubmittedQty = oOrderModel.OriginalQty - oOrderModel.PendingDisplayQuantity;
                                if (SubmittedQty < 0)
                                {
                                    MainWindowVM.GetInstance.InstructionMemory[SplitId].TransmittedQty -= Math.Abs(SubmittedQty);
                                    InstitutionInstructionListViewModel.WriteBinaryTransmittedFile(MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID]);
                                    string orderLogMsg = "Split Id : " + oOrderModel.SplitID.ToString() + " Scrip Id : " + oOrderModel.ScripName + " Transmitted Qty : " + MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty.ToString() + " ";
                                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(orderLogMsg, "INST-Ord", "Black");
                                }

                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.InstOrder.ToString());
                            }

                            // Odd-lot (O) updates refresh the grab odd-lot view after any
                            // instruction handling.
                            if (oOrderModel.OrderType == "O")
                                GrabOddLotOrderEntryVM.GetInsatance.RefreshBtnClick();
                        }
                        else
                        {
                            // On a rejected update, limits are revalidated with Limit.REJECTED
                            // unless IsBOWOrder is set. The window is Stoploss_OE for ScreenId 9
                            // and Pending_OE otherwise, and batch orders get Exits and Batch. The
                            // tag's dummy entry and the key's backup entry are then removed.
                            if (!oOrderModel.IsBOWOrder)
                                CommonFunctions.ValidateLimit("ZALVITRO", oOrderModel.Mode, SharedMemories.Limit.REJECTED, oOrderModel.Segment, oOrderModel);

                            if (oOrderModel.ScreenId == 9)
                            {
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Stoploss_OE.ToString());
                            }
                            else
                            {
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Pending_OE.ToString());
                            }
                            if (oOrderModel.IsBatchOrder)
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Batch.ToString());

                            }

                            // The key has the same ScripCode_OrderId format that
                            // CreateOrderObjectOnSuccess writes into OrderKey, so it finds the
                            // backup for this order.
                            string key = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);
                            // The uint message tag widens to the long parameter. Removal simply
                            // returns false when the tag is already gone.
                            RemoveFromDummyOrderMemory(oOrderModel.MessageTag);

                            if (oOrderModel.isInstOrder)
                            {
                                // On this path only a positive SubmittedQty lowers TransmittedQty,
                                // by OriginalQty - PendingDisplayQuantity. Example: OriginalQty
                                // 100 and PendingDisplayQuantity 40 lower it by 60.
                                var SubmittedQty = oOrderModel.OriginalQty - oOrderModel.PendingDisplayQuantity;
                                if (SubmittedQty > 0)
                                {
                                    MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty -= Math.Abs(SubmittedQty);
                                    InstitutionInstructionListViewModel.WriteBinaryTransmittedFile(MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID]);
                                    string orderLogMsg = "Split Id : " + oOrderModel.SplitID.ToString() + " Scrip Id : " + oOrderModel.ScripName + " Transmitted Qty : " + MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty.ToString() + " ";
                                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(orderLogMsg, "INST-Ord", "Black");
                                }

                            }


                            // After the backup is dropped, a later update reply for this key finds
                            // no backup in CreateOrderObjectOnSuccess unless
                            // AddOrderInBackUpMemory is called again.
                            var success = MemoryManager.OrderDictionaryBackupMemory.TryRemove(key, out OrderModel oOrderMdl);
                        }

                    }
                    else if (oOrderModel.OrderAction == Enumerations.OrderTypes.D.ToString())
                    {
                        // A delete with reply 0 writes an optional log line and then branches on
                        // order type. Every P order gets StopExist first and Stoploss_OE last.
                        if (oOrderModel.ReplyCode == 0)
                        {
                            if (MainWindowVM.GetInstance.LoggingOrder == "1")
                            {
                                StopwatchUtility.LogMessage("0 Send Next Order from Order Processor");
                            }
                            if (oOrderModel.OrderType == "P")
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.StopExist.ToString());
                                // Only a P order with NewOrderType M from ScreenId 2 also gets
                                // Exits, the pending window, the Executed override and the next
                                // queued delete.
                                if (oOrderModel.NewOrderType == "M" && oOrderModel.ScreenId == 2)
                                {
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Pending_OE.ToString());
                                    if (oOrderModel.TradedQty >= 1)//if already traded, don't display old status after deletion
                                    {
                                        // The status is set on the OrderDictionary entry under
                                        // OrderKey, not on oOrderModel. A key missing from
                                        // OrderDictionary throws, and the outer catch ends the
                                        // handling before SendNextOrderToDeleteProcess runs.
                                        MemoryManager.OrderDictionary[oOrderModel.OrderKey].InternalOrderStatus = Enumerations.OrderExecutionStatus.Executed.ToString();
                                        OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[oOrderModel.OrderKey], Enumerations.OrderExecutionStatus.Executed.ToString());
                                    }
                                    // SendNextOrderToDeleteProcess is called here and on every
                                    // non-P delete outcome below, for reply 0, -265, -784 and any
                                    // other code.
                                    PendingOrderClassicVM.GETInstance.SendNextOrderToDeleteProcess();
                                }
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Stoploss_OE.ToString());
                            }
                            else
                            {
                                // A non-P delete with reply 0 gets Exits and Pending_OE, then the
                                // Executed override when anything has traded.
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Pending_OE.ToString());
                                if (oOrderModel.TradedQty >= 1)//if already traded, don't display old status after deletion
                                {
                                    MemoryManager.OrderDictionary[oOrderModel.OrderKey].InternalOrderStatus = Enumerations.OrderExecutionStatus.Executed.ToString();
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[oOrderModel.OrderKey], Enumerations.OrderExecutionStatus.Executed.ToString());
                                }
                                PendingOrderClassicVM.GETInstance.SendNextOrderToDeleteProcess();
                                // Batch orders get Exits a second time here, followed by Batch.
                                if (oOrderModel.IsBatchOrder)
                                {
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Batch.ToString());
                                }
                                if (oOrderModel.isInstOrder)
                                {
                                    int SplitId = CommonFunctions.GetSplitID(oOrderModel.MessageTag);
                                    int TotalPendingQty = 0;
                                    int TradedQty = 0;
                                    TotalPendingQty = CommonFunctions.GetTotalPendingQtyOfInstruction(SplitId, TotalPendingQty);
                                    TradedQty = CommonFunctions.GetTotalTradedQtyofInstruction(SplitId, TradedQty);
                                    TotalPendingQty += TradedQty;
                                    MainWindowVM.GetInstance.InstructionMemory[SplitId].PendingQuantity = System.Convert.ToInt32(MainWindowVM.GetInstance.InstructionMemory[SplitId].Quantity) - TotalPendingQty;
                                    // TransmittedQty is lowered by the order's PendingQuantity at
                                    // the time of deletion. Example: TransmittedQty 600 and
                                    // PendingQuantity 200 leave 400, which is then written to the
                                    // transmitted file and logged.
                                    MainWindowVM.GetInstance.InstructionMemory[SplitId].TransmittedQty -= oOrderModel.PendingQuantity;
                                    InstitutionInstructionListViewModel.WriteBinaryTransmittedFile(MainWindowVM.GetInstance.InstructionMemory[SplitId]);
                                    string orderLogMsg = "Split Id : " + oOrderModel.SplitID.ToString() + " Scrip Id : " + oOrderModel.ScripName + " Transmitted Qty : " + MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty.ToString() + " ";
                                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(orderLogMsg, "INST-Ord", "Black");
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.InstOrder.ToString());
                                }
                            }

                            // The odd-lot refresh runs for reply 0 whichever type branch ran
                            // above.
                            if (oOrderModel.OrderType == "O")
                                GrabOddLotOrderEntryVM.GetInsatance.RefreshBtnClick();
                        }
                        else if (oOrderModel.ReplyCode == -265)
                        {
                            if (MainWindowVM.GetInstance.LoggingOrder == "1")
                            {
                                StopwatchUtility.LogMessage("-265 Send Next Order from Order Processor");
                            }
                            if (oOrderModel.OrderType == "P")
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.StopExist.ToString());
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Stoploss_OE.ToString());
                            }
                            else
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Pending_OE.ToString());
                                PendingOrderClassicVM.GETInstance.SendNextOrderToDeleteProcess();
                            }
                            if (oOrderModel.IsBatchOrder)
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Batch.ToString());

                            }
                        }
                        else if (oOrderModel.ReplyCode == -784)
                        {
                            if (MainWindowVM.GetInstance.LoggingOrder == "1")
                            {
                                StopwatchUtility.LogMessage("-784 Send Next Order from Order Processor");
                            }
                            if (oOrderModel.OrderType == "P")
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.StopExist.ToString());
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Stoploss_OE.ToString());
                            }
                            else
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Pending_OE.ToString());
                                PendingOrderClassicVM.GETInstance.SendNextOrderToDeleteProcess();
                            }
                            if (oOrderModel.IsBatchOrder)
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Batch.ToString());

                            }
                        }
                        else
                        {
                            // Any other delete reply code revalidates limits with Limit.REJECTED
                            // unless IsBOWOrder is set. P orders get only window notices here,
                            // with no StopExist status.
                            if (!oOrderModel.IsBOWOrder)
                                CommonFunctions.ValidateLimit("ZALVITRO", oOrderModel.Mode, SharedMemories.Limit.REJECTED, oOrderModel.Segment, oOrderModel);


                            if (oOrderModel.OrderType == "P")
                            {
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Stoploss_OE.ToString());
                                if (oOrderModel.ScreenId == 6)
                                {
                                    OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Normal_OE.ToString());
                                    if (StopLossOrderVM._getinstance != null)
                                        StopLossOrderVM.GetInstance.txtReply = string.Empty;
                                }
                            }
                            else
                            {
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, Enumerations.WindowName.Pending_OE.ToString());
                                PendingOrderClassicVM.GETInstance.SendNextOrderToDeleteProcess();
                                // On this path the log line comes after
                                // SendNextOrderToDeleteProcess, whereas the 0, -265 and -784 paths
                                // log before any notice.
                                if (MainWindowVM.GetInstance.LoggingOrder == "1")
                                {
                                    StopwatchUtility.LogMessage("Send Next Order from Order Processor");
                                }
                            }

                            if (oOrderModel.IsBatchOrder)
                            {
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.Batch.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Returns the backup that AddOrderInBackUpMemory stored under key. It returns null when
        /// the key is null or empty, when the key is absent, or when the lookup throws.
        /// </summary>
        public OrderModel FetchOrderBackUpMemoryByKey(string key)
        {
            OrderModel order = null;
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    MemoryManager.OrderDictionaryBackupMemory.TryGetValue(key, out order);
                }
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e, -1);
            }
            return order;
        }

        /// <summary>
        /// Sets batch status fields on a batch order according to its reply. Reply codes 0, -784
        /// and -265 turn a non-P order's InternalOrderStatus into Exits, while P orders keep
        /// theirs. Because of that overwrite, the Deleted block can run only for P orders or for
        /// other reply codes. Null and non-batch orders are left alone.
        /// </summary>
        public void PopulateBatchOrderOnResponse(OrderModel oOrderModel)
        {
            try
            {
                if (oOrderModel != null)
                {
                    if (oOrderModel?.IsBatchOrder == true)
                    {
                        if ((new[] { 0, -784, -265 }.Any(x => x == oOrderModel.ReplyCode))) //To Update proper batch status 
                        {
                            if (!(new[] { "P" }.Any(x => x == oOrderModel.OrderType))) //For Stoploss Orders we can't update the staus saying exits from here , so we decided to update whenever the status is changed to exits in order book response of stoploss
                            {
                                oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Exits.ToString(); // Default to Exits
                            }
                        }
                        if (oOrderModel.InternalOrderStatus == Enumerations.OrderExecutionStatus.Deleted.ToString())
                        {
                            // index starts at 0 and stays 0 when BatchKey is not in
                            // BatchDisplayDict, so only a stored value of -1 skips the update. The
                            // queue entry that gets updated is the one at
                            // BatchOrderVM.GetInstance.orderId, not the one at index.
                            int index = 0;
                            if (BatchOrderVM.GetInstance.BatchDisplayDict.ContainsKey(oOrderModel.BatchKey))
                                BatchOrderVM.GetInstance.BatchDisplayDict.TryGetValue(oOrderModel.BatchKey, out index);
                            if (index != -1)
                            {
                                ((OrderModel)BatchOrderVM.BatchOrderQueue[BatchOrderVM.GetInstance.orderId]).InternalOrderStatus = Enumerations.OrderExecutionStatus.Batch.ToString();
                                ((OrderModel)BatchOrderVM.BatchOrderQueue[BatchOrderVM.GetInstance.orderId]).ReplyCode = oOrderModel.ReplyCode;
                                ((OrderModel)BatchOrderVM.BatchOrderQueue[BatchOrderVM.GetInstance.orderId]).ReplyText = oOrderModel.ReplyText;
                                // Reply codes 1000 and 1001 also set IsBatchOrderRetry on the
                                // queued entry. Other codes leave that flag as it was.
                                if ((new[] { 1000, 1001 }.Any(x => x == oOrderModel.ReplyCode)))
                                {
                                    ((OrderModel)BatchOrderVM.BatchOrderQueue[BatchOrderVM.GetInstance.orderId]).IsBatchOrderRetry = true;
                                }
                                else
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionUtility.LogError(e, -1);
            }
        }

        /// <summary>
        /// Builds the order model for a reply. It parses the reply, finds the model registered
        /// under the reply's message tag, copies the time, identifiers, reply code and text, order
        /// type, ProductComplex and Yield onto it, and gives it the ScripCode_OrderId key. The
        /// returned object is the stored model itself, changed in place. null comes back for a null
        /// reply or when odd-lot parsing yields null. If an exception hits after the lookup, the
        /// partly updated model is still returned.
        /// </summary>
        public OrderModel CreateOrderObjectOnSuccess(EorderBaseReply oEorderBaseReply)
        {
            OrderModel orderResponseModel = null;
            OrderModel oOrderModel = null;
            try
            {
                if (oEorderBaseReply != null)
                {
                    orderResponseModel = new OrderModel();
                    // MemoryManager.isOddLotOrder, not the reply's type, chooses the parser. The
                    // odd-lot path looks up by the tag parsed from MsgTag_l, the normal path by
                    // the reply's MessageTag. If the odd-lot parser returns null, reading its
                    // MessageTag throws and null is returned after logging.
                    if (MemoryManager.isOddLotOrder)
                    {
                        orderResponseModel = ProcessOddlotResponse(oEorderBaseReply);
                        oOrderModel = FetchDataFromDummyOrderMemory(orderResponseModel.MessageTag);
                    }
                    else
                    {
                        orderResponseModel = ProcessResponse(oEorderBaseReply);
                        oOrderModel = FetchDataFromDummyOrderMemory(oEorderBaseReply.MessageTag);
                    }
                    if (oOrderModel != null)
                    {
                        oOrderModel.Year = orderResponseModel.Year;
                        oOrderModel.Day = orderResponseModel.Day;
                        oOrderModel.Month = orderResponseModel.Month;
                        oOrderModel.Hour = orderResponseModel.Hour;
                        oOrderModel.Minute = orderResponseModel.Minute;
                        oOrderModel.Second = orderResponseModel.Second;
                        oOrderModel.Msecond = orderResponseModel.Msecond;
                        oOrderModel.Time = string.Format("{0:00}:{1:00}:{2:00}", orderResponseModel.Hour, orderResponseModel.Minute, orderResponseModel.Second);

                        // OrdStatus is taken from the reply here but overwritten below, so in the
                        // end OrdStatus always equals ReplyText.
                        oOrderModel.OrdStatus = orderResponseModel.OrdStatus;
                        oOrderModel.OrderNumber = orderResponseModel.OrderNumber;
                        // Non-O orders take OrderNumber and odd-lot orders take OrderId. Both
                        // parsers fill these two from the same transaction id, and both are empty
                        // when it is 0 or below.
                        if (orderResponseModel.OrderType != "O")
                            oOrderModel.OrderId = orderResponseModel.OrderNumber;
                        else
                            oOrderModel.OrderId = orderResponseModel.OrderId;
                        oOrderModel.ExecType = orderResponseModel.ExecType;
                        oOrderModel.ReplyCode = orderResponseModel.ReplyCode;
                        // That exact reply text is replaced by a fixed message, written to
                        // ReplyText, Reason and OrdStatus alike. Any other text is copied
                        // unchanged to all three.
                        if (orderResponseModel.ReplyText == "Invalid value 5 in field OrdType")// Error checking Order Message 
                        {
                            oOrderModel.ReplyText = "Market orders not allowed for complex orders";
                            oOrderModel.Reason = "Market orders not allowed for complex orders";
                            oOrderModel.OrdStatus = "Market orders not allowed for complex orders";
                        }
                        else
                        {
                            oOrderModel.ReplyText = orderResponseModel.ReplyText;
                            oOrderModel.Reason = orderResponseModel.ReplyText;
                            oOrderModel.OrdStatus = orderResponseModel.ReplyText;

                        }
                        if (oOrderModel.Segment == CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Debt.ToString())
                        {
                        }

                        oOrderModel.OrderType = orderResponseModel.OrderType;
                        oOrderModel.ProductComplex = orderResponseModel.ProductComplex;
                        oOrderModel.Yield = orderResponseModel.Yield;
                        // For tags above 1300000000, the split id derived from the tag selects an
                        // InstructionMemory entry, and its InstShortName is copied when the split
                        // exists.
                        if (oOrderModel.MessageTag > 1300000000)
                        {
                            int SplitId = CommonFunctions.GetSplitID(orderResponseModel.MessageTag);
                            if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SplitId))
                            {
                                oOrderModel.InstShortName = MainWindowVM.GetInstance.InstructionMemory[SplitId].InstShortName;
                            }
                        }

                        // The key is ScripCode and OrderId joined by an underscore; for example,
                        // 100 and 7 give 100_7. TakeActionOnReplyCode uses this same key for
                        // OrderDictionary and the backup.
                        string key = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);
                        oOrderModel.OrderKey = key;
                        // A non-odd-lot update adds the backup's PendingQuantity to OriginalQty
                        // and sets PendingQuantity to the sum. Example: OriginalQty 50 and backup
                        // pending 30 give 80 for both. A missing backup throws
                        // KeyNotFoundException, and after logging the model is returned with its
                        // key set but its quantities unchanged.
                        if (orderResponseModel.OrderAction == "U" && !MemoryManager.isOddLotOrder)
                        {
                            oOrderModel.OriginalQty = oOrderModel.OriginalQty + MemoryManager.OrderDictionaryBackupMemory[key].PendingQuantity;
                            oOrderModel.PendingQuantity = oOrderModel.OriginalQty;
                        }
                        else if (orderResponseModel.OrderAction == "U" && MemoryManager.isOddLotOrder)
                        {
                            // Odd-lot updates do not read the backup; they only set
                            // PendingQuantity to OriginalQty.
                            oOrderModel.PendingQuantity = oOrderModel.OriginalQty;
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Order not found in order memory");
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return oOrderModel;
        }


        /// <summary>
        /// Turns an order model into the request to send. Types other than O get an EOrderRequest.
        /// Type O gets an odd-lot add, update, delete or grab request, chosen by OddLotAUDCode,
        /// BuySellIndicator and GrabAction. null comes back for a null model, an O model that
        /// matches no branch, or any exception, such as an unknown enum name or a scrip missing
        /// from the master dictionary, even when the request was already filled.
        /// </summary>
        public EorderBaseRequest Convert(OrderModel oOrderModel)
        {
            try
            {
                if (oOrderModel != null)
                {
                    if (oOrderModel.OrderType != Enumerations.OrderTypes.O.ToString())
                    {
                        EOrderRequest eOrder = null;

                        eOrder = new EOrderRequest();
                        // For Price converstion When ever we pass quantity we have to
                        // pass (price value  * 10^Limit Price) eg.(43.20 * 10^2)
                        eOrder.ScripCode = System.Convert.ToInt32(oOrderModel.ScripCode);
                        eOrder.Qty = oOrderModel.OriginalQty;
                        eOrder.RevealQty = oOrderModel.RevealQty;
                        // Price and TriggerPrice go through Convert.ToInt32 with no scaling here,
                        // so they must already be in scaled integer form.
                        eOrder.Rate = System.Convert.ToInt32(oOrderModel.Price);
                        eOrder.TriggeredRate = System.Convert.ToInt32(oOrderModel.TriggerPrice);
                        eOrder.MinQty = 0;
                        eOrder.CustCode = 0;
                        eOrder.Filler = 0;
                        eOrder.FillerA1 = 0;
                        eOrder.MsgTag3 = 0;
                        // For an add, or when OrderId is empty, the model's own OrderId is set to
                        // 0, so the caller's model changes as well as the request.
                        if (string.IsNullOrEmpty(oOrderModel.OrderId) || oOrderModel.OrderAction == Enumerations.OrderTypes.A.ToString())
                            oOrderModel.OrderId = "0";
                        eOrder.OrderId = System.Convert.ToInt64(oOrderModel.OrderId);
                        eOrder.LocationId = System.Convert.ToInt64(Global.UtilityLoginDetails.GETInstance.SenderLocationId);
                        eOrder.FillerA3 = 0;

                        eOrder.FillerB1 = 0;
                        // FillerB2 carries SegmentFlag, with 5 sent as 4. The value 4 also enables
                        // the complex-order adjustments below.
                        eOrder.FillerB2 = System.Convert.ToInt16(oOrderModel.SegmentFlag);
                        if (eOrder.FillerB2 == 5)
                            eOrder.FillerB2 = 4;
                        eOrder.ClientId = oOrderModel.ClientId;

                        eOrder.CPcode = oOrderModel.ParticipantCode;
                        eOrder.MsgTag2 = "0";
                        eOrder.FillerCA = "0";

                        eOrder.AUDCode = oOrderModel.OrderAction;
                        eOrder.BuyOrSell = oOrderModel.BuySellIndicator;
                        eOrder.FillerA5 = oOrderModel.BuySellIndicator;
                        eOrder.OrdType = oOrderModel.OrderType;
                        // CAClass and Retention are the numeric values of the enum members named
                        // by ClientType and OrderRetentionStatus. An unknown name makes Enum.Parse
                        // throw, and Convert then returns null.
                        eOrder.CAClass = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.AccountType), oOrderModel.ClientType));
                        eOrder.MktProtection = System.Convert.ToInt16(oOrderModel.ProtectionPercentage);
                        eOrder.Retention = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.Order.RetType), oOrderModel.OrderRetentionStatus));
                        eOrder.FillerA = 0;
                        eOrder.MessageTag = oOrderModel.MessageTag;
                        if (eOrder.FillerB2 == 4)   //value not needed only for debt and complex order
                        {
                            if (string.IsNullOrWhiteSpace(oOrderModel.NewOrderType)) // for normal orders complex modifier code must be = 0, that's where null is passed
                            {
                                // With no NewOrderType, types L and K send int.MinValue as
                                // TriggeredRate, and type G sends it as both Rate and
                                // TriggeredRate.
                                if (oOrderModel.OrderType == Enumerations.Order.Complex.L.ToString() ||
                                    oOrderModel.OrderType == Enumerations.Order.Complex.K.ToString())
                                {
                                    eOrder.TriggeredRate = int.MinValue;
                                }
                                if (oOrderModel.OrderType == "G")
                                {
                                    eOrder.Rate = int.MinValue;
                                    eOrder.TriggeredRate = int.MinValue;
                                }
                            }
                            else if (oOrderModel.NewOrderType == Enumerations.Order.StopLossType.C.ToString())
                            {
                                // NewOrderType C sends OrdType L, and M sends OrdType P with
                                // int.MinValue as Rate. Other NewOrderType values leave the fields
                                // as copied.
                                eOrder.OrdType = Enumerations.Order.StopLossType.L.ToString();
                            }
                            else if (oOrderModel.NewOrderType == Enumerations.Order.StopLossType.M.ToString())
                            {
                                eOrder.Rate = int.MinValue;
                                eOrder.OrdType = Enumerations.Order.StopLossType.P.ToString();
                            }
                        }

                        // A record for the common message window log is built separately from the
                        // request, with MessageType 1025 and the Request and Ord categories.
                        var oCommonMessageWindow = new CommonMessagingWindowModel();
                        oCommonMessageWindow.Time = DateTime.Now.ToString("HH:mm:ss");
                        oCommonMessageWindow.MessageType = 1025;
                        oCommonMessageWindow.CollatedCat = "Request";
                        oCommonMessageWindow.Category = "Ord";
                        // GetScripId is called with the literal ZALVITRO to get the scrip text
                        // shown in the message.
                        string Scrip = CommonFunctions.GetScripId(oOrderModel.ScripCode, "ZALVITRO");
                        string price = string.Empty;
                        string AUDCode = string.Empty;

                        CommonMessagingWindowVM.ProcessOnlineOrdersRequest(oOrderModel, "Request Sent");
                        if (oOrderModel.OrderType == Enumerations.Order.StopLossType.G.ToString())
                            price = "Mkt";
                        else
                        {
                            // The display price is Price / 10^precision of the scrip, shown with
                            // two decimals: 4320 with precision 2 gives 43.20, and 123456 with
                            // precision 4 gives 12.35. Type G shows Mkt instead. A ScripCode
                            // absent from objScripMasterDictAll throws, and Convert returns null
                            // even though eOrder was built.
                            int scripprecision = SharedMemories.MasterSharedMemory.objScripMasterDictAll[oOrderModel.ScripCode].Precision;
                            price = string.Format("{0:0.00}", System.Convert.ToInt32(oOrderModel.Price) / (Math.Pow(10, scripprecision))).ToString();
                        }

                        // Add messages omit the order id, while update and delete messages include
                        // eOrder.OrderId. An action other than A, U or D leaves AUDCode empty in
                        // the text.
                        if (oOrderModel.OrderAction == Enumerations.OrderTypes.A.ToString())
                        {
                            AUDCode = "Add";
                            oCommonMessageWindow.Message = Scrip + " - " + oOrderModel.PendingQuantity.ToString() + "@" + price + " " + oOrderModel.ClientId + " : \"Req: " + AUDCode + "\"";
                        }
                        else
                        {
                            if (oOrderModel.OrderAction == Enumerations.OrderTypes.U.ToString())
                                AUDCode = "Update";
                            else if (oOrderModel.OrderAction == Enumerations.OrderTypes.D.ToString())
                                AUDCode = "Delete";
                            oCommonMessageWindow.Message = Scrip + " - " + oOrderModel.PendingQuantity.ToString() + "@" + price + " " + oOrderModel.ClientId + " " + eOrder.OrderId.ToString() + " : \"Req: " + AUDCode + "\"";
                        }
                        // The log record goes through MainWindowVM.WriteLogFiles under CMW before
                        // the request is returned.
                        MainWindowVM.WriteLogFiles("CMW", null, oCommonMessageWindow, null);


                        return eOrder;
                    }
                    else  //for odd lot
                    {
                        // For odd-lot orders, OddLotAUDCode (A, U or D) combined with
                        // BuySellIndicator (B or S) picks one of six request types. Add and update
                        // requests copy the scrip, quantity, RevealQty as available quantity,
                        // rate, order id, client, retention, account class, location and
                        // participant code. Each type gets its own fixed MessageTag, and MsgTag_l
                        // carries the order's own tag cast to int.
                        if (oOrderModel.OddLotAUDCode == Enumerations.OrderTypes.A.ToString())
                        {
                            if (oOrderModel.BuySellIndicator == Enumerations.OrderTypes.B.ToString())
                            {
                                EAddOddBuyOrderRequest oAddOddBuyOrderRequest = new EAddOddBuyOrderRequest();
                                oAddOddBuyOrderRequest.ScripCode_l = System.Convert.ToInt32(oOrderModel.ScripCode);
                                oAddOddBuyOrderRequest.MsgTag_l = (int)oOrderModel.MessageTag;
                                oAddOddBuyOrderRequest.MessageTag = 20001;
                                oAddOddBuyOrderRequest.Qty_l = oOrderModel.OriginalQty;
                                oAddOddBuyOrderRequest.AvailableQty_l = oOrderModel.RevealQty;
                                oAddOddBuyOrderRequest.Rate_l = System.Convert.ToInt32(oOrderModel.Price);
                                oAddOddBuyOrderRequest.OrderId_l = System.Convert.ToInt64(oOrderModel.OrderId);
                                oAddOddBuyOrderRequest.ClientId_ca = oOrderModel.ClientId;
                                oAddOddBuyOrderRequest.Retention_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.Order.RetType), oOrderModel.OrderRetentionStatus));
                                oAddOddBuyOrderRequest.MinQty_l = 0;
                                oAddOddBuyOrderRequest.CustCode_l = 0;
                                oAddOddBuyOrderRequest.CAClass_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.AccountType), oOrderModel.ClientType));
                                oAddOddBuyOrderRequest.LocationId_ll = System.Convert.ToInt64(Global.UtilityLoginDetails.GETInstance.SenderLocationId);
                                oAddOddBuyOrderRequest.CPCode_ca = oOrderModel.ParticipantCode;
                                return oAddOddBuyOrderRequest;

                            }
                            else if (oOrderModel.BuySellIndicator == Enumerations.OrderTypes.S.ToString())
                            {
                                EAddOddSellOrderRequest oAddOddSellOrderRequest = new EAddOddSellOrderRequest();
                                oAddOddSellOrderRequest.ScripCode_l = System.Convert.ToInt32(oOrderModel.ScripCode);
                                oAddOddSellOrderRequest.MsgTag_l = (int)oOrderModel.MessageTag;
                                oAddOddSellOrderRequest.MessageTag = 20002;
                                oAddOddSellOrderRequest.Qty_l = oOrderModel.OriginalQty;
                                oAddOddSellOrderRequest.AvailableQty_l = oOrderModel.RevealQty;
                                oAddOddSellOrderRequest.Rate_l = System.Convert.ToInt32(oOrderModel.Price);
                                oAddOddSellOrderRequest.OrderId_l = System.Convert.ToInt64(oOrderModel.OrderId);
                                oAddOddSellOrderRequest.ClientId_ca = oOrderModel.ClientId;
                                oAddOddSellOrderRequest.Retention_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.Order.RetType), oOrderModel.OrderRetentionStatus));
                                oAddOddSellOrderRequest.MinQty_l = 0;
                                oAddOddSellOrderRequest.CustCode_l = 0;
                                oAddOddSellOrderRequest.CAClass_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.AccountType), oOrderModel.ClientType));
                                oAddOddSellOrderRequest.LocationId_ll = System.Convert.ToInt64(Global.UtilityLoginDetails.GETInstance.SenderLocationId);
                                oAddOddSellOrderRequest.CPCode_ca = oOrderModel.ParticipantCode;
                                return oAddOddSellOrderRequest;
                            }
                        }
                        else if (oOrderModel.OddLotAUDCode == Enumerations.OrderTypes.U.ToString())
                        {
                            if (oOrderModel.BuySellIndicator == Enumerations.OrderTypes.B.ToString())
                            {
                                EUpdateOddBuyOrderRequest oUpdateOddBuyOrderRequest = new EUpdateOddBuyOrderRequest();
                                oUpdateOddBuyOrderRequest.ScripCode_l = System.Convert.ToInt32(oOrderModel.ScripCode);
                                oUpdateOddBuyOrderRequest.MsgTag_l = (int)oOrderModel.MessageTag;
                                oUpdateOddBuyOrderRequest.MessageTag = 20003;
                                oUpdateOddBuyOrderRequest.Qty_l = oOrderModel.OriginalQty;
                                oUpdateOddBuyOrderRequest.AvailableQty_l = oOrderModel.RevealQty;
                                oUpdateOddBuyOrderRequest.Rate_l = System.Convert.ToInt32(oOrderModel.Price);
                                oUpdateOddBuyOrderRequest.OrderId_l = System.Convert.ToInt64(oOrderModel.OrderId);
                                oUpdateOddBuyOrderRequest.ClientId_ca = oOrderModel.ClientId;
                                oUpdateOddBuyOrderRequest.Retention_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.Order.RetType), oOrderModel.OrderRetentionStatus));
                                oUpdateOddBuyOrderRequest.MinQty_l = 0;
                                oUpdateOddBuyOrderRequest.CustCode_l = 0;
                                oUpdateOddBuyOrderRequest.CAClass_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.AccountType), oOrderModel.ClientType));
                                oUpdateOddBuyOrderRequest.LocationId_ll = System.Convert.ToInt64(Global.UtilityLoginDetails.GETInstance.SenderLocationId);
                                oUpdateOddBuyOrderRequest.CPCode_ca = oOrderModel.ParticipantCode;
                                return oUpdateOddBuyOrderRequest;

                            }
                            else if (oOrderModel.BuySellIndicator == Enumerations.OrderTypes.S.ToString())
                            {
                                EUpdateOddSellOrderRequest oUpdateOddSellOrderRequest = new EUpdateOddSellOrderRequest();
                                oUpdateOddSellOrderRequest.ScripCode_l = System.Convert.ToInt32(oOrderModel.ScripCode);
                                oUpdateOddSellOrderRequest.MsgTag_l = (int)oOrderModel.MessageTag;
                                oUpdateOddSellOrderRequest.MessageTag = 20004;
                                oUpdateOddSellOrderRequest.Qty_l = oOrderModel.OriginalQty;
                                oUpdateOddSellOrderRequest.AvailableQty_l = oOrderModel.RevealQty;
                                oUpdateOddSellOrderRequest.Rate_l = System.Convert.ToInt32(oOrderModel.Price);
                                oUpdateOddSellOrderRequest.OrderId_l = System.Convert.ToInt64(oOrderModel.OrderId);
                                oUpdateOddSellOrderRequest.ClientId_ca = oOrderModel.ClientId;
                                oUpdateOddSellOrderRequest.Retention_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.Order.RetType), oOrderModel.OrderRetentionStatus));
                                oUpdateOddSellOrderRequest.MinQty_l = 0;
                                oUpdateOddSellOrderRequest.CustCode_l = 0;
                                oUpdateOddSellOrderRequest.CAClass_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.AccountType), oOrderModel.ClientType));
                                oUpdateOddSellOrderRequest.LocationId_ll = System.Convert.ToInt64(Global.UtilityLoginDetails.GETInstance.SenderLocationId);
                                oUpdateOddSellOrderRequest.CPCode_ca = oOrderModel.ParticipantCode;
                                return oUpdateOddSellOrderRequest;
                            }
                        }
                        else if (oOrderModel.OddLotAUDCode == Enumerations.OrderTypes.D.ToString())
                        {
                            // Delete requests carry only the scrip, the two tags and the order id
                            // as TransactionId_l.
                            if (oOrderModel.BuySellIndicator == Enumerations.OrderTypes.B.ToString())
                            {
                                EDeleteOddBuyOrderRequest oDeleteOddBuyOrderRequest = new EDeleteOddBuyOrderRequest();
                                oDeleteOddBuyOrderRequest.ScripCode_l = System.Convert.ToInt32(oOrderModel.ScripCode);
                                oDeleteOddBuyOrderRequest.MsgTag_l = (int)oOrderModel.MessageTag;
                                oDeleteOddBuyOrderRequest.MessageTag = 20005;
                                oDeleteOddBuyOrderRequest.TransactionId_l = System.Convert.ToInt64(oOrderModel.OrderId);
                                return oDeleteOddBuyOrderRequest;

                            }
                            else if (oOrderModel.BuySellIndicator == Enumerations.OrderTypes.S.ToString())
                            {
                                EDeleteOddSellOrderRequest oDeleteOddSellOrderRequest = new EDeleteOddSellOrderRequest();
                                oDeleteOddSellOrderRequest.ScripCode_l = System.Convert.ToInt32(oOrderModel.ScripCode);
                                oDeleteOddSellOrderRequest.MsgTag_l = (int)oOrderModel.MessageTag;
                                oDeleteOddSellOrderRequest.MessageTag = 20006;
                                oDeleteOddSellOrderRequest.TransactionId_l = System.Convert.ToInt64(oOrderModel.OrderId);
                                return oDeleteOddSellOrderRequest;
                            }
                        }
                        // Grab requests are built only when no add, update or delete request was
                        // returned, that is, when OddLotAUDCode is none of A, U and D, or
                        // BuySellIndicator is neither B nor S. GrabAction B uses
                        // EOddLotGrabRequest and S uses EOddLotSellGrabRequest. Each covers one
                        // record and has its own fixed MessageTag.
                        if (oOrderModel.GrabOrder)
                        {

                            if (oOrderModel.GrabAction == Enumerations.OrderTypes.B.ToString())
                            {
                                string Scrip = string.Empty;
                                EOddLotGrabRequest oOddLotGrabBuyOrderRequest = new EOddLotGrabRequest();
                                oOddLotGrabBuyOrderRequest.ScripCode_l = System.Convert.ToInt32(oOrderModel.ScripCode);
                                oOddLotGrabBuyOrderRequest.MsgTag_l = (int)oOrderModel.MessageTag;
                                oOddLotGrabBuyOrderRequest.MessageTag = 20016;
                                oOddLotGrabBuyOrderRequest.NoOfRecs_s = (short)1;
                                oOddLotGrabBuyOrderRequest.ClientId_ca = oOrderModel.ClientId;
                                oOddLotGrabBuyOrderRequest.CustCode_l = 0;
                                oOddLotGrabBuyOrderRequest.CAClass_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.AccountType), oOrderModel.ClientType));
                                oOddLotGrabBuyOrderRequest.LocationId_ll = System.Convert.ToInt64(Global.UtilityLoginDetails.GETInstance.SenderLocationId);
                                oOddLotGrabBuyOrderRequest.OrderId_l = System.Convert.ToInt64(oOrderModel.OrderId);
                                oOddLotGrabBuyOrderRequest.Qty_l = oOrderModel.OriginalQty;
                                oOddLotGrabBuyOrderRequest.Rate_l = System.Convert.ToInt32(oOrderModel.Price);
                                oOddLotGrabBuyOrderRequest.CPCode_ca = oOrderModel.ParticipantCode;
                                return oOddLotGrabBuyOrderRequest;
                            }
                            else if (oOrderModel.GrabAction == Enumerations.OrderTypes.S.ToString())
                            {
                                string Scrip = string.Empty;
                                EOddLotSellGrabRequest oOddLotGrabBuyOrderRequest = new EOddLotSellGrabRequest();
                                oOddLotGrabBuyOrderRequest.ScripCode_l = System.Convert.ToInt32(oOrderModel.ScripCode);
                                oOddLotGrabBuyOrderRequest.MsgTag_l = (int)oOrderModel.MessageTag;
                                oOddLotGrabBuyOrderRequest.MessageTag = 20015;
                                oOddLotGrabBuyOrderRequest.NoOfRecs_s = (short)1;
                                oOddLotGrabBuyOrderRequest.ClientId_ca = oOrderModel.ClientId;
                                oOddLotGrabBuyOrderRequest.CustCode_l = 0;
                                oOddLotGrabBuyOrderRequest.CAClass_s = System.Convert.ToInt16((int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.AccountType), oOrderModel.ClientType));
                                oOddLotGrabBuyOrderRequest.LocationId_ll = System.Convert.ToInt64(Global.UtilityLoginDetails.GETInstance.SenderLocationId);
                                oOddLotGrabBuyOrderRequest.OrderId_l = System.Convert.ToInt64(oOrderModel.OrderId);
                                oOddLotGrabBuyOrderRequest.Qty_l = oOrderModel.OriginalQty;
                                oOddLotGrabBuyOrderRequest.Rate_l = System.Convert.ToInt32(oOrderModel.Price);
                                oOddLotGrabBuyOrderRequest.CPCode_ca = oOrderModel.ParticipantCode;
                                return oOddLotGrabBuyOrderRequest;
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }

            finally
            {
            }
            // Reached for a null model, an unmatched odd-lot combination, or after a logged
            // exception.
            return null;
        }

        /// <summary>
        /// Maps a normal order reply onto a new OrderModel. It copies the tag, reply code and text,
        /// the transaction id as both OrderId and OrderNumber (empty when 0 or below), the
        /// timestamp down to the millisecond, the side, the order type, and AUDCode as OrderAction.
        /// The reply is cast with as, so a reply that is not an EOrderReply throws on first use and
        /// the still-blank model is returned after logging. A null reply gives null.
        /// </summary>
        public OrderModel ProcessResponse(EorderBaseReply oOrderReply)
        {
            OrderModel oOrderModel = null;
            try
            {


                if (oOrderReply != null)
                {
                    var orderReply = oOrderReply as EOrderReply;
                    oOrderModel = new OrderModel();
                    // For Price reconversion When le value is less then 0 we have to
                    // pass (le value * 10^-Limit Price) eg.(34343 * 10^-2)
                    // For Quantity reconversion we have to pass (Lg value * 10^-2)

                    oOrderModel.MessageTag = System.Convert.ToUInt32(orderReply.MessageTag);
                    oOrderModel.ReplyCode = orderReply.ReplyCode;
                    oOrderModel.ReplyText = orderReply.ReplyTxt;
                    oOrderModel.OrderId = orderReply.TransactionId > 0 ? orderReply.TransactionId.ToString() : "";
                    oOrderModel.OrderNumber = orderReply.TransactionId > 0 ? orderReply.TransactionId.ToString() : "";
                    oOrderModel.Day = orderReply.Day;
                    oOrderModel.Month = orderReply.Month;
                    oOrderModel.Year = orderReply.Year;
                    oOrderModel.Hour = orderReply.Hour;
                    oOrderModel.Minute = orderReply.Minute;
                    oOrderModel.Second = orderReply.Second;
                    oOrderModel.Msecond = orderReply.MilliSecond;
                    oOrderModel.OrdStatus = orderReply.ReplyTxt;
                    oOrderModel.BuySellIndicator = orderReply.BuyOrSell;
                    oOrderModel.OrderType = orderReply.OrderType;
                    oOrderModel.OrderAction = orderReply.AUDCode;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally { }
            return oOrderModel;
        }

        /// <summary>
        /// Maps an odd-lot reply onto a new OrderModel. It picks the reply type from
        /// MemoryManager.OddLotAUDCode and OddLotBuySell, not from the reply object, so those flags
        /// must still describe the request this reply answers. It fills the same fields as
        /// ProcessResponse except milliseconds, sets OrderType O, and sets OrderAction and
        /// OddLotAUDCode to the action letter and the side to its own letter. Add replies read
        /// ReplyCode; update and delete replies read ReplyCode_s. A null reply or unmatched flags
        /// return null, and a wrong reply type returns the blank model.
        /// </summary>
        public OrderModel ProcessOddlotResponse(EorderBaseReply oOrderReply)
        {
            OrderModel oOrderModel = null;
            try
            {


                if (oOrderReply != null)
                {
                    //order reply begin
                    if (MemoryManager.OddLotAUDCode == Enumerations.OrderTypes.A.ToString())
                    {
                        if (MemoryManager.OddLotBuySell == Enumerations.OrderTypes.B.ToString())
                        {
                            var orderReply = oOrderReply as EAddOddBuyOrderReply;
                            oOrderModel = new OrderModel();
                            // For Price reconversion When le value is less then 0 we have to
                            // pass (le value * 10^-Limit Price) eg.(34343 * 10^-2)
                            // For Quantity reconversion we have to pass (Lg value * 10^-2)

                            oOrderModel.MessageTag = System.Convert.ToUInt32(orderReply.MsgTag_l);
                            oOrderModel.ReplyCode = orderReply.ReplyCode;
                            oOrderModel.ReplyText = orderReply.ReplyText_ca;
                            oOrderModel.OrderId = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.OrderNumber = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.Day = orderReply.Day_c;
                            oOrderModel.Month = orderReply.Month_c;
                            oOrderModel.Year = orderReply.Year_c;
                            oOrderModel.Hour = orderReply.Hour_c;
                            oOrderModel.Minute = orderReply.Minute_c;
                            oOrderModel.Second = orderReply.Second_c;
                            oOrderModel.OrdStatus = orderReply.ReplyText_ca;
                            oOrderModel.BuySellIndicator = "B";
                            oOrderModel.OrderType = "O";
                            oOrderModel.OrderAction = "A";
                            oOrderModel.OddLotAUDCode = "A";
                        }
                        else if (MemoryManager.OddLotBuySell == Enumerations.OrderTypes.S.ToString())
                        {
                            var orderReply = oOrderReply as EAddOddSellOrderReply;
                            oOrderModel = new OrderModel();
                            // For Price reconversion When le value is less then 0 we have to
                            // pass (le value * 10^-Limit Price) eg.(34343 * 10^-2)
                            // For Quantity reconversion we have to pass (Lg value * 10^-2)

                            oOrderModel.MessageTag = System.Convert.ToUInt32(orderReply.MsgTag_l);
                            oOrderModel.ReplyCode = orderReply.ReplyCode;
                            oOrderModel.ReplyText = orderReply.ReplyText_ca;
                            oOrderModel.OrderId = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.OrderNumber = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.Day = orderReply.Day_c;
                            oOrderModel.Month = orderReply.Month_c;
                            oOrderModel.Year = orderReply.Year_c;
                            oOrderModel.Hour = orderReply.Hour_c;
                            oOrderModel.Minute = orderReply.Minute_c;
                            oOrderModel.Second = orderReply.Second_c;
                            oOrderModel.OrdStatus = orderReply.ReplyText_ca;
                            oOrderModel.BuySellIndicator = "S";
                            oOrderModel.OrderType = "O";
                            oOrderModel.OrderAction = "A";
                            oOrderModel.OddLotAUDCode = "A";
                        }
                    }
                    else if (MemoryManager.OddLotAUDCode == Enumerations.OrderTypes.U.ToString())
                    {
                        if (MemoryManager.OddLotBuySell == Enumerations.OrderTypes.B.ToString())
                        {
                            var orderReply = oOrderReply as EUpdateOddBuyOrderReply;
                            oOrderModel = new OrderModel();
                            // For Price reconversion When le value is less then 0 we have to
                            // pass (le value * 10^-Limit Price) eg.(34343 * 10^-2)
                            // For Quantity reconversion we have to pass (Lg value * 10^-2)

                            oOrderModel.MessageTag = System.Convert.ToUInt32(orderReply.MsgTag_l);
                            oOrderModel.ReplyCode = orderReply.ReplyCode_s;
                            oOrderModel.ReplyText = orderReply.ReplyText_ca;
                            oOrderModel.OrderId = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.OrderNumber = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.Day = orderReply.Day_c;
                            oOrderModel.Month = orderReply.Month_c;
                            oOrderModel.Year = orderReply.Year_c;
                            oOrderModel.Hour = orderReply.Hour_c;
                            oOrderModel.Minute = orderReply.Minute_c;
                            oOrderModel.Second = orderReply.Second_c;
                            oOrderModel.OrdStatus = orderReply.ReplyText_ca;
                            oOrderModel.BuySellIndicator = "B";
                            oOrderModel.OrderType = "O";
                            oOrderModel.OrderAction = "U";
                            oOrderModel.OddLotAUDCode = "U";

                        }

                        else if (MemoryManager.OddLotBuySell == Enumerations.OrderTypes.S.ToString())
                        {
                            var orderReply = oOrderReply as EUpdateOddSellOrderReply;
                            oOrderModel = new OrderModel();
                            // For Price reconversion When le value is less then 0 we have to
                            // pass (le value * 10^-Limit Price) eg.(34343 * 10^-2)
                            // For Quantity reconversion we have to pass (Lg value * 10^-2)

                            oOrderModel.MessageTag = System.Convert.ToUInt32(orderReply.MsgTag_l);
                            oOrderModel.ReplyCode = orderReply.ReplyCode_s;
                            oOrderModel.ReplyText = orderReply.ReplyText_ca;
                            oOrderModel.OrderId = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.OrderNumber = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.Day = orderReply.Day_c;
                            oOrderModel.Month = orderReply.Month_c;
                            oOrderModel.Year = orderReply.Year_c;
                            oOrderModel.Hour = orderReply.Hour_c;
                            oOrderModel.Minute = orderReply.Minute_c;
                            oOrderModel.Second = orderReply.Second_c;
                            oOrderModel.OrdStatus = orderReply.ReplyText_ca;
                            oOrderModel.BuySellIndicator = "S";
                            oOrderModel.OrderType = "O";
                            oOrderModel.OrderAction = "U";
                            oOrderModel.OddLotAUDCode = "U";
                        }
                    }
                    else if (MemoryManager.OddLotAUDCode == Enumerations.OrderTypes.D.ToString())
                    {
                        if (MemoryManager.OddLotBuySell == Enumerations.OrderTypes.B.ToString())
                        {
                            var orderReply = oOrderReply as EDeleteOddBuyOrderReply;
                            oOrderModel = new OrderModel();
                            // For Price reconversion When le value is less then 0 we have to
                            // pass (le value * 10^-Limit Price) eg.(34343 * 10^-2)
                            // For Quantity reconversion we have to pass (Lg value * 10^-2)

                            oOrderModel.MessageTag = System.Convert.ToUInt32(orderReply.MsgTag_l);
                            oOrderModel.ReplyCode = orderReply.ReplyCode_s;
                            oOrderModel.ReplyText = orderReply.ReplyText_ca;
                            oOrderModel.OrderId = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.OrderNumber = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.Day = orderReply.Day_c;
                            oOrderModel.Month = orderReply.Month_c;
                            oOrderModel.Year = orderReply.Year_c;
                            oOrderModel.Hour = orderReply.Hour_c;
                            oOrderModel.Minute = orderReply.Minute_c;
                            oOrderModel.Second = orderReply.Second_c;
                            oOrderModel.OrdStatus = orderReply.ReplyText_ca;
                            oOrderModel.BuySellIndicator = "B";
                            oOrderModel.OrderType = "O";
                            oOrderModel.OrderAction = "D";
                            oOrderModel.OddLotAUDCode = "D";
                        }
                        else if (MemoryManager.OddLotBuySell == Enumerations.OrderTypes.S.ToString())
                        {
                            var orderReply = oOrderReply as EDeleteOddSellOrderReply;
                            oOrderModel = new OrderModel();
                            // For Price reconversion When le value is less then 0 we have to
                            // pass (le value * 10^-Limit Price) eg.(34343 * 10^-2)
                            // For Quantity reconversion we have to pass (Lg value * 10^-2)

                            oOrderModel.MessageTag = System.Convert.ToUInt32(orderReply.MsgTag_l);
                            oOrderModel.ReplyCode = orderReply.ReplyCode_s;
                            oOrderModel.ReplyText = orderReply.ReplyText_ca;
                            oOrderModel.OrderId = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.OrderNumber = orderReply.TransactionId_l > 0 ? orderReply.TransactionId_l.ToString() : "";
                            oOrderModel.Day = orderReply.Day_c;
                            oOrderModel.Month = orderReply.Month_c;
                            oOrderModel.Year = orderReply.Year_c;
                            oOrderModel.Hour = orderReply.Hour_c;
                            oOrderModel.Minute = orderReply.Minute_c;
                            oOrderModel.Second = orderReply.Second_c;
                            oOrderModel.OrdStatus = orderReply.ReplyText_ca;
                            oOrderModel.BuySellIndicator = "S";
                            oOrderModel.OrderType = "O";
                            oOrderModel.OrderAction = "D";
                            oOrderModel.OddLotAUDCode = "D";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally { }
            return oOrderModel;
        }


        /// <summary>
        /// Adds 1 to the shared MaxMessageTag in UtilityLoginDetails, stores the result back and
        /// returns it converted to uint, so the stored value and the returned tag match. There is
        /// no try block: if Convert.ToUInt32 cannot represent the value, it throws to the caller
        /// after the increment has already been stored.
        /// </summary>
        public uint GetOrderMessageTag()
        {
            Global.UtilityLoginDetails.GETInstance.MaxMessageTag = Global.UtilityLoginDetails.GETInstance.MaxMessageTag + 1;
            return System.Convert.ToUInt32(Global.UtilityLoginDetails.GETInstance.MaxMessageTag);
        }
    }
}
