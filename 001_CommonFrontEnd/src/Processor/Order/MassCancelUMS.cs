/*
 * Handles an exchange mass-cancel notice by marking the matching pending orders in the shared
 * order store as returned, and raising order events for each one. ProcessOrderResponseUMS casts
 * the reply, maps its segment filler and reason code, and picks pending limit and stop orders of
 * that segment. Each picked order is matched on security or market segment and passed to
 * DeleteFromMassCancelation. That method updates the stored order in
 * MemoryManager.OrderDictionary, fires OrderProcessor.OnOrderResponseReceived, adjusts instruction
 * quantities for institutional orders, checks limits, posts a message line and writes the order
 * log. When the notice lists orders it did not affect, those orders are flagged first and skipped
 * by the sweep.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Processor for mass-cancel replies behind IOrderUMSProcessor; it keeps no fields, so all
    /// state lives in MemoryManager.OrderDictionary and MainWindowVM.
    /// </summary>
    public class MassCancelUMS : IOrderUMSProcessor
    {
        /// <summary>
        /// Builds two snapshots of pending orders, limit ("Exits") and stop ("StopExist"), for the
        /// mapped segment. It then hands each match to DeleteFromMassCancelation, skipping orders
        /// the notice names as not affected when there are any.
        /// </summary>
        public void ProcessOrderResponseUMS(EorderBaseReply oOrderReply)
        {

            // These locals keep their zero defaults when the reply is null or of another type,
            // since the method then does nothing with them.
            Int16 LastFragment = 0;
            long SecurityID = 0;
            Int16 PartitionID = 0;
            int MarketSegmentID = 0;
            int _segment = 0;
            try
            {
                if (oOrderReply != null)
                {
                    CommonFrontEnd.Model.ETIMessageStructure.EMassCancelUMS sModel = new CommonFrontEnd.Model.ETIMessageStructure.EMassCancelUMS();


                    // The as cast yields null for any reply that is not an EMassCancelUMS, and the
                    // method then returns without touching any order.
                    sModel =  oOrderReply as CommonFrontEnd.Model.ETIMessageStructure.EMassCancelUMS;
                    if (sModel == null)
                    {
                        return;
                    }

                    LastFragment = Convert.ToInt16(sModel.LastFragment);
                    SecurityID = sModel.SecurityID;
                    PartitionID = sModel.PartitionID;
                    MarketSegmentID = sModel.MarketSegmentID;
                    // The filler value is remapped to the SegmentFlag numbering stored on orders:
                    // 4 becomes 3, and 6 or 7 become 4. Every other value passes through
                    // unchanged, so for example 7 ends up as 4 and 1 stays 1.
                    _segment = sModel.Fillerl1;
                    if (_segment == 4) _segment = 3;
                    else if (_segment == 6 || _segment == 7) _segment = 4; //IO|CD-segment

                    // If the reason value does not fit in Int16, Convert throws, and the outer
                    // catch only logs it, so no order is returned.
                    Int16 MassActionReason = Convert.ToInt16(sModel.MassActionReason);
                    string MassActionReasonText = string.Empty;
                    string Filter = string.Empty;
                    // The code sets both the text written to each returned order and its
                    // FilterType. Only code 7 gives the RRM filter, every other code including
                    // unknown ones gives MASSCANCEL, and unknown codes get the text "OTHER". Case
                    // 116 sits out of numeric order, which has no effect in a switch.
                    switch (MassActionReason)
                    {
                        case 0:
                            MassActionReasonText = "Admin / Exchange Delete";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 1:
                            MassActionReasonText = "Stop Trading";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 2:
                            MassActionReasonText = "Emergency";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 3:
                            MassActionReasonText = "Market Maker Protection";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 4:
                            MassActionReasonText = "Stop Button Activated";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 5:
                            MassActionReasonText = "Business Unit Suspended";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 6:
                            MassActionReasonText = "Session Loss";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 7:
                            MassActionReasonText = "RRM Collateral Exhaustion";
                            Filter = ReturnedOrderReason.RRM.ToString();
                            break;
                        case 8:
                            MassActionReasonText = "Price Band Shrink";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 116:
                            MassActionReasonText = "RRM Regulatory";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 9:
                            MassActionReasonText = "RRM MWPL";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 10:
                            MassActionReasonText = "End of Session";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 11:
                            MassActionReasonText = "End of Day";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 105:
                            MassActionReasonText = "Product Halt"; //IO
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        case 107:
                            MassActionReasonText = "Instrument Halt"; //CD
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;
                        default:
                            MassActionReasonText = "OTHER";
                            Filter = ReturnedOrderReason.MASSCANCEL.ToString();
                            break;


                    }

                    // A zero count means every matching pending order is returned. A non-zero
                    // count means the listed orders are flagged and left alone.
                    Int16 NoOFNotAffectedOrders = sModel.NoOFNotAffectedOrders;

                    // One timestamp is taken per notice, so every order returned by it gets the
                    // same RRMCancelTime.
                    var RRMTime = CommonFunctions.GetCurrentTime();

                    // Zero not-affected orders: every pending order of the segment that matches on
                    // security or market segment is returned.
                    if (NoOFNotAffectedOrders == 0)
                    {
                        int pending_oe_exist_count = 0;
                        int stop_exist_count = 0;
                        List<OrderModel> pending_exits;
                        List<OrderModel> pending_stopexits;



                        // The four branches build the same two lists. The only difference is that
                        // segment 4 also takes orders whose SegmentFlag is 5. Segment 3, and any
                        // unmapped value, goes to the final branch.
                        if (_segment == 1)  // EQ
                        {
                            // ToList takes a snapshot before any status change, so the index loops
                            // below walk a fixed list even though each call rewrites
                            // InternalOrderStatus on the stored orders.
                            pending_exits = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.Exits.ToString() && x.SegmentFlag == _segment).ToList();
                            pending_stopexits = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.StopExist.ToString() && x.SegmentFlag == _segment).ToList();
                        }
                        else if (_segment == 2) // DT
                        {
                            pending_exits = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.Exits.ToString() && x.SegmentFlag == _segment).ToList();
                            pending_stopexits = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.StopExist.ToString() && x.SegmentFlag == _segment).ToList();
                        }
                        else if (_segment == 4)  // IO|CD
                        {
                            pending_exits = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.Exits.ToString() && (x.SegmentFlag == _segment || x.SegmentFlag == 5)).ToList();
                            pending_stopexits = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.StopExist.ToString() && (x.SegmentFlag == _segment || x.SegmentFlag == 5)).ToList();

                        }
                        else
						{
                            pending_exits = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.Exits.ToString() && x.SegmentFlag == _segment).ToList();
                            pending_stopexits = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.StopExist.ToString() && x.SegmentFlag == _segment).ToList();
                        }

                        // The counts are read once, so the loop bounds stay fixed for the length
                        // of the sweep.
                        pending_oe_exist_count = pending_exits.Count;
                        stop_exist_count = pending_stopexits.Count;

                        if ((pending_exits != null) && (pending_oe_exist_count > 0))
                        {
                            for (int oPendingOEExistIndex = 0; oPendingOEExistIndex < pending_oe_exist_count; oPendingOEExistIndex++)
                            {
                                // An order matches first by ScripCode equal to SecurityID, else by
                                // MarketSegmentID, and it is handled once even if both hold. With
                                // SecurityID 500 and MarketSegmentID 12, ScripCode 500 is
                                // returned, ScripCode 600 with segment "12" is returned, and
                                // ScripCode 600 with segment 13 stays.
                                if (pending_exits[oPendingOEExistIndex].ScripCode == SecurityID)
                                {
                                    // The key is "ScripCode_OrderId", which
                                    // DeleteFromMassCancelation uses to index OrderDictionary. A
                                    // key that is not there throws, the outer catch ends the
                                    // sweep, and orders already handled keep their new state.
                                    string pkey = string.Format("{0}_{1}", pending_exits[oPendingOEExistIndex].ScripCode, pending_exits[oPendingOEExistIndex].OrderId);
                                    // "L" marks a limit order and routes it to the Return status
                                    // path in DeleteFromMassCancelation.
                                    DeleteFromMassCancelation(MassActionReason, MassActionReasonText, Filter, pending_exits, oPendingOEExistIndex, pkey, "L", RRMTime);
                                }
                                else if (Convert.ToInt32(pending_exits[oPendingOEExistIndex].MarketSegmentID) == MarketSegmentID)
                                {
                                    string pkey = string.Format("{0}_{1}", pending_exits[oPendingOEExistIndex].ScripCode, pending_exits[oPendingOEExistIndex].OrderId);
                                    DeleteFromMassCancelation(MassActionReason, MassActionReasonText, Filter, pending_exits, oPendingOEExistIndex, pkey, "L", RRMTime);
                                }

                            }
                        }
                        if ((pending_stopexits != null) && (stop_exist_count > 0))
                        {
                            // Stop orders get the same matching as limit orders but pass "P",
                            // which gives them the RstopExist status path instead.
                            for (int oPendingOEExistIndex = 0; oPendingOEExistIndex < stop_exist_count; oPendingOEExistIndex++)
                            {
                                if (pending_stopexits[oPendingOEExistIndex].ScripCode == SecurityID)
                                {
                                    string pkey = string.Format("{0}_{1}", pending_stopexits[oPendingOEExistIndex].ScripCode, pending_stopexits[oPendingOEExistIndex].OrderId);
                                    DeleteFromMassCancelation(MassActionReason, MassActionReasonText, Filter, pending_stopexits, oPendingOEExistIndex, pkey, "P", RRMTime);
                                }
                                else if (Convert.ToInt32(pending_stopexits[oPendingOEExistIndex].MarketSegmentID) == MarketSegmentID)
                                {
                                    string pkey = string.Format("{0}_{1}", pending_stopexits[oPendingOEExistIndex].ScripCode, pending_stopexits[oPendingOEExistIndex].OrderId);
                                    DeleteFromMassCancelation(MassActionReason, MassActionReasonText, Filter, pending_stopexits, oPendingOEExistIndex, pkey, "P", RRMTime);
                                }

                            }
                        }
                    }
                    else
                    {
                        // Flags left over from an earlier notice are cleared across all stored
                        // orders first, so only the orders listed now are protected.
                        foreach (OrderModel oPrevNotAffected in MemoryManager.OrderDictionary.Values.Where(x => x.NotAffectedOrder).ToList())
                        {
                            oPrevNotAffected.NotAffectedOrder = false;
                        }
                        // The loop indexes the notice's group list up to the header count, so the
                        // list must hold at least that many entries. Null entries are skipped.
                        for (int oNoOFNotAffectedOrdersUMSGrpIndex = 0; oNoOFNotAffectedOrdersUMSGrpIndex < NoOFNotAffectedOrders; oNoOFNotAffectedOrdersUMSGrpIndex++)
                        {
                            ENoOFNotAffectedOrdersUMSGrp eObj = new ENoOFNotAffectedOrdersUMSGrp();
                            eObj = (ENoOFNotAffectedOrdersUMSGrp)sModel.lstNoOFNotAffectedOrdersUMSGrp[oNoOFNotAffectedOrdersUMSGrpIndex];
                            if (eObj != null)
                            {
                                OrderModel oOMdlNoOFNotAffectedOrdersUMSGrp;
                                // The whole order store is scanned, comparing OrderId as Int64
                                // with the listed ID, and the first match is taken. An ID with no
                                // stored order is ignored.
                                oOMdlNoOFNotAffectedOrdersUMSGrp = MemoryManager.OrderDictionary.Values.Where(x => Convert.ToInt64(x.OrderId) == eObj.NotAffectedOrderID).ToList().FirstOrDefault();
                                if (oOMdlNoOFNotAffectedOrdersUMSGrp != null)
                                {
                                    // Only orders still pending as a limit or stop order are
                                    // flagged, because only those two statuses are picked for the
                                    // sweep below.
                                    if (oOMdlNoOFNotAffectedOrdersUMSGrp.InternalOrderStatus == OrderExecutionStatus.Exits.ToString() || oOMdlNoOFNotAffectedOrdersUMSGrp.InternalOrderStatus == OrderExecutionStatus.StopExist.ToString())
                                    {
                                        // The flag is set on the stored order. It stays set until
                                        // the next notice that lists not-affected orders clears it.
                                        oOMdlNoOFNotAffectedOrdersUMSGrp.NotAffectedOrder = true;
                                    }
                                }
                            }
                        }


                        // The snapshots are taken after flagging, so the NotAffectedOrder checks
                        // below see this notice's flags.
                        int pending_oe_exist_count = 0;
                        int pending_stop_exist_count = 0;

                        List<OrderModel> pending_oe_exist_order;
                        List<OrderModel> pending_st_exist_order;

                        // As in the zero branch, for segment 4 orders flagged 5 are also swept.
                        pending_oe_exist_order = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.Exits.ToString() && (x.SegmentFlag == _segment || (_segment == 4 && x.SegmentFlag == 5))).ToList();
                        // Stop orders use the same segment rule as limit orders in this branch.
                        pending_st_exist_order = MemoryManager.OrderDictionary.Values.Where(x => x.InternalOrderStatus == OrderExecutionStatus.StopExist.ToString() && (x.SegmentFlag == _segment || (_segment == 4 && x.SegmentFlag == 5))).ToList();

                        pending_oe_exist_count = pending_oe_exist_order.Count;
                        pending_stop_exist_count = pending_st_exist_order.Count;

                        if ((pending_oe_exist_order != null) && (pending_oe_exist_count > 0))
                        {
                            for (int oPendingOEExistIndex = 0; oPendingOEExistIndex < pending_oe_exist_count; oPendingOEExistIndex++)
                            {
                                // Flagged orders are skipped. The rest follow the same
                                // security-then-market-segment match as the zero branch.
                                if (!pending_oe_exist_order[oPendingOEExistIndex].NotAffectedOrder)
                                {
                                    if (pending_oe_exist_order[oPendingOEExistIndex].ScripCode == SecurityID)
                                    {
                                        string pkey = string.Format("{0}_{1}", pending_oe_exist_order[oPendingOEExistIndex].ScripCode, pending_oe_exist_order[oPendingOEExistIndex].OrderId);
                                        DeleteFromMassCancelation(MassActionReason, MassActionReasonText, Filter, pending_oe_exist_order, oPendingOEExistIndex, pkey, "L", RRMTime);
                                    }
                                    else if (Convert.ToInt32(pending_oe_exist_order[oPendingOEExistIndex].MarketSegmentID) == MarketSegmentID)
                                    {
                                        string pkey = string.Format("{0}_{1}", pending_oe_exist_order[oPendingOEExistIndex].ScripCode, pending_oe_exist_order[oPendingOEExistIndex].OrderId);
                                        DeleteFromMassCancelation(MassActionReason, MassActionReasonText, Filter, pending_oe_exist_order, oPendingOEExistIndex, pkey, "L", RRMTime);
                                    }

                                }
                            }
                        }
                        if ((pending_st_exist_order != null) && (pending_stop_exist_count > 0))
                        {
                            for (int oPendingOEExistIndex = 0; oPendingOEExistIndex < pending_stop_exist_count; oPendingOEExistIndex++)
                            {
                                // Stop orders named in the notice are skipped the same way as
                                // flagged limit orders.
                                if (!pending_st_exist_order[oPendingOEExistIndex].NotAffectedOrder)
                                {
                                    if (pending_st_exist_order[oPendingOEExistIndex].ScripCode == SecurityID)
                                    {
                                        string pkey = string.Format("{0}_{1}", pending_st_exist_order[oPendingOEExistIndex].ScripCode, pending_st_exist_order[oPendingOEExistIndex].OrderId);
                                        DeleteFromMassCancelation(MassActionReason, MassActionReasonText, Filter, pending_st_exist_order, oPendingOEExistIndex, pkey, "P", RRMTime);
                                    }
                                    else if (Convert.ToInt32(pending_st_exist_order[oPendingOEExistIndex].MarketSegmentID) == MarketSegmentID)
                                    {
                                        string pkey = string.Format("{0}_{1}", pending_st_exist_order[oPendingOEExistIndex].ScripCode, pending_st_exist_order[oPendingOEExistIndex].OrderId);
                                        DeleteFromMassCancelation(MassActionReason, MassActionReasonText, Filter, pending_st_exist_order, oPendingOEExistIndex, pkey, "P", RRMTime);
                                    }

                                }
                            }
                        }

                    }



                }

            }
            catch (Exception ex)
            {

                // Any exception in the sweep is logged and swallowed, and the remaining orders in
                // the notice are left as they were.
                ExceptionUtility.LogError(ex);
            }

        }

        /// <summary>
        /// Applies one mass-cancel return to the stored order at pkey. The list and index are used
        /// only for the message text. fromScreen "P" treats the order as a stop order, and any
        /// other value treats it as a limit order.
        /// </summary>
        private static void DeleteFromMassCancelation(Int16 MassActionReasonCode, string MassActionReasonText, string Filter, List<OrderModel> PendingOEexistOrder, int oPendingOEExistIndex, String pkey, string fromScreen, DateTime time)
        {
            OrderModel oOrderReplyModel = MemoryManager.OrderDictionary[pkey];
            // For reason 10 only orders whose OrderRetentionStatus is "EOS" are returned. Others
            // stay pending untouched, for example a "EOS" order is returned while an order with
            // any other retention value keeps its status.
            if (MassActionReasonCode == 10 && MemoryManager.OrderDictionary[pkey].OrderRetentionStatus != "EOS")
                return;
            // The reason code and text are written into the reply, reason and status fields, and
            // the filter type and cancel time are set, before any event fires, so handlers see the
            // final values.
            MemoryManager.OrderDictionary[pkey].ReplyCode = MassActionReasonCode;
            MemoryManager.OrderDictionary[pkey].ReplyText = MassActionReasonText;
            MemoryManager.OrderDictionary[pkey].Reason = MassActionReasonText;
            MemoryManager.OrderDictionary[pkey].OrdStatus = MassActionReasonText;
            MemoryManager.OrderDictionary[pkey].FilterType = Filter;
            MemoryManager.OrderDictionary[pkey].RRMCancelTime = time;
            // Extra stopwatch logging runs only when the LoggingOrder setting is "1".
            if (MainWindowVM.GetInstance.LoggingOrder == "1")
            {
                StopwatchUtility.LogMessage(pkey + " 1927 " + oOrderReplyModel.OrderType);
            }

            // Stop orders get status RstopExist and then raise RemoveStopLoss followed by
            // RstopExist. The null-conditional skips the calls when nothing is subscribed.
            if (fromScreen == "P")
            {
                MemoryManager.OrderDictionary[pkey].InternalOrderStatus = OrderExecutionStatus.RstopExist.ToString();
                OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[pkey], CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.RemoveStopLoss.ToString());
                OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[pkey], CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.RstopExist.ToString());
            }
            else
            {
                // Limit orders get status Return and then raise Exits followed by Return for the
                // same stored order.
                MemoryManager.OrderDictionary[pkey].InternalOrderStatus = OrderExecutionStatus.Return.ToString();
                OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[pkey], CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.Exits.ToString());
                OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[pkey], CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.Return.ToString());
                // Orders that belong to an institutional instruction also recompute that
                // instruction's quantities in InstructionMemory.
                if (oOrderReplyModel.isInstOrder)
                {

                    // The split ID is read from the order's MessageTag and indexes
                    // InstructionMemory. An ID that is not present there throws to the caller's
                    // catch.
                    int SplitID = CommonFunctions.GetSplitID(oOrderReplyModel.MessageTag);
                    int pendingQty = 0;
                    int tradedQty = 0;
                    int allottedQty = 0;
                    // Both helpers start from zero. PendingQuantity becomes Quantity minus the sum
                    // of the pending and traded totals, for example 1000 minus (300 + 200) gives
                    // 500.
                    pendingQty = CommonFunctions.GetTotalPendingQtyOfInstruction(SplitID, pendingQty);
                    allottedQty = CommonFunctions.GetTotalTradedQtyofInstruction(SplitID, tradedQty);
                    pendingQty = pendingQty + allottedQty;
                    MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingQuantity = Convert.ToInt32(MainWindowVM.GetInstance.InstructionMemory[SplitID].Quantity) - pendingQty;
                    MainWindowVM.GetInstance.InstructionMemory[SplitID].PendingToSubmitQuantity = CommonFunctions.GetTimeSlicePendigToSubmit(SplitID);
                    // The returned order's pending quantity is taken off TransmittedQty, for
                    // example 800 transmitted minus 100 pending gives 700. The updated instruction
                    // is then written to the binary transmitted file.
                    MainWindowVM.GetInstance.InstructionMemory[SplitID].TransmittedQty = MainWindowVM.GetInstance.InstructionMemory[SplitID].TransmittedQty - oOrderReplyModel.PendingQuantity;
                    InstitutionInstructionListViewModel.WriteBinaryTransmittedFile(MainWindowVM.GetInstance.InstructionMemory[SplitID]);

                    // The message reads TransmittedQty through the order's own SplitID property,
                    // and posts it to the message window under "INST-Ord".
                    var message = "Split Id : " + oOrderReplyModel.SplitID.ToString() + " Scrip Id : " + oOrderReplyModel.ScripName + " Transmitted Qty : " + MainWindowVM.GetInstance.InstructionMemory[oOrderReplyModel.SplitID].TransmittedQty.ToString() + " ";
                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(message, "INST-Ord", "Black");
                }
            }
            // The limit check with ORDRETURN is skipped for orders where IsBOWOrder is true.
            if (!oOrderReplyModel.IsBOWOrder)
                CommonFunctions.ValidateLimit("ZALVITRO", 0, SharedMemories.Limit.ORDRETURN, CommonFunctions.GetSegmentID(oOrderReplyModel.ScripCode), oOrderReplyModel);
            string s_MessaageText = "";
            // ScripCode is converted to an int token to look up price precision in the scrip
            // master. A token that is not in the master throws.
            int l_Token = Convert.ToInt32(PendingOEexistOrder[oPendingOEExistIndex].ScripCode);
            // Buy orders give a "+" line in blue and all others a "-" line in red. Each line has
            // the form "Symbol + Qty @Price Client OrderId: \"Order Returned - reason\"", with the
            // price formatted to the scrip's precision.
            if (PendingOEexistOrder[oPendingOEExistIndex].BuySellIndicator.Trim().ToUpper() == "B")
            {
                s_MessaageText = PendingOEexistOrder[oPendingOEExistIndex].Symbol + " + " + PendingOEexistOrder[oPendingOEExistIndex].PendingQuantity
                    + " @" + CommonFunctions.GetValueInDecimal(PendingOEexistOrder[oPendingOEExistIndex].Price, MasterSharedMemory.objScripMasterDictAll[l_Token].Precision, l_Token) + " "
                    + PendingOEexistOrder[oPendingOEExistIndex].ClientId + " "
                + PendingOEexistOrder[oPendingOEExistIndex].OrderId + ": " + "\"" + "Order Returned - " + MassActionReasonText + "\"";

                CommonMessagingWindowVM.ProcessMiscellaneousMessages(s_MessaageText, "Ord", "Blue");
            }
            else
            {
                s_MessaageText = PendingOEexistOrder[oPendingOEExistIndex].Symbol + " - " + PendingOEexistOrder[oPendingOEExistIndex].PendingQuantity
                    + " @" + CommonFunctions.GetValueInDecimal(PendingOEexistOrder[oPendingOEExistIndex].Price, MasterSharedMemory.objScripMasterDictAll[l_Token].Precision, l_Token) + " "
                    + PendingOEexistOrder[oPendingOEExistIndex].ClientId + " "
                + PendingOEexistOrder[oPendingOEExistIndex].OrderId + ": " + "\"" + "Order Returned - " + MassActionReasonText + "\"";

                CommonMessagingWindowVM.ProcessMiscellaneousMessages(s_MessaageText, "Ord", "Red");
            }
            // Every return that gets past the reason-10 check ends with the stored order written
            // to the "Order" log files.
            MainWindowVM.WriteLogFiles("Order", null, null, oOrderReplyModel);

        }
    }
}
