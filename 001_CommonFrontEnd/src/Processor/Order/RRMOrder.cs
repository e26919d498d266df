/*
 * Processes an RRM reply carrying a list of detail entries, each matched to a stored order by
 * ScripCode_OrderId. Event 0 accepts the order and clears IsRRMOrder, Event 1 returns it, reopens
 * the entry screen chosen by filler4 and Type and shows a popup, and Event 2 reports the order as
 * not updated. Every matched order gets the same RRMCancelTime, taken once before the loop, and is
 * written to the order log; unmatched entries raise an alert box and the loop continues.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System;
using System.Windows;

namespace CommonFrontEnd.Processor.Order
{
    public class RRMOrder : IOrderUMSProcessor
    {
        public void ProcessOrderResponseUMS(EorderBaseReply oOrderReply)
        {
            try
            {
                if (oOrderReply != null)
                {
                    ERRMUMS rRMOrderUMS = new ERRMUMS();
                    rRMOrderUMS = oOrderReply as ERRMUMS;
                    // An empty or missing detail list, or a reply of another type, makes the whole
                    // call do nothing.
                    if (rRMOrderUMS != null && rRMOrderUMS.lstRRMDetailUMSGrp != null && rRMOrderUMS.lstRRMDetailUMSGrp.Count > 0)
                    {
                        int lstLength = rRMOrderUMS.lstRRMDetailUMSGrp.Count;
                        // One timestamp is shared by every entry in the batch rather than taken
                        // per order.
                        DateTime dtTemp = CommonFunctions.GetCurrentTime();
                        for (int i = 0; i < lstLength; i++)
                        {
                            ERRMDetailUMSGrp eRRMDetailUMSGrp = new ERRMDetailUMSGrp();
                            eRRMDetailUMSGrp = (ERRMDetailUMSGrp)rRMOrderUMS.lstRRMDetailUMSGrp[i];
                            String Key = string.Format("{0}_{1}", eRRMDetailUMSGrp.ScripCode, eRRMDetailUMSGrp.OrderId);
                            // The scrip id is looked up before the order match because Events 1
                            // and 2 write it into Symbol and the reply text.
                            string scripId = CommonFunctions.GetScripId(eRRMDetailUMSGrp.ScripCode, Exchange.ZALVITRO.ToString(), CommonFunctions.GetSegmentID(eRRMDetailUMSGrp.ScripCode));
                            if (MemoryManager.OrderDictionary.ContainsKey(Key))
                            {
                                OrderModel order = MemoryManager.OrderDictionary[Key];
                                order.RRMCancelTime = dtTemp;
                                // Event 0 only clears the RRM flag and posts the acceptance text;
                                // the order status is not changed.
                                if (eRRMDetailUMSGrp.Event == 0)
                                {
                                    order.IsRRMOrder = false;
                                    order.Reason = string.Format("RRM ORDER ACCEPTED SUCCESSFULLY");
                                    order.ReplyText = order.Reason;
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(order, Enumerations.OrderExecutionStatus.Exits.ToString());
                                    CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(order.ReplyText, "RRM");                                    
                                }
                                else if (eRRMDetailUMSGrp.Event == 1)
                                {
                                    // The returned status is set first so the reason lookup and
                                    // the events below see it; the reason comes from reply code
                                    // 1920 and the order's own reply code.
                                    order.InternalOrderStatus = Enumerations.OrderExecutionStatus.Return.ToString();
                                    string FilterType = string.Empty;
                                    string Reason = string.Empty;
                                    CommonFunctions.GetReasonCodeForReturnedOrders(1920, order.ReplyCode, out FilterType, out Reason, "");
                                    order.FilterType = FilterType;
                                    order.Reason = Reason;
                                    order.Symbol = scripId;
                                    order.ReplyText = String.Format("YOU ARE IN RRM. YOUR ORDER ADDED IN {0} {1} IS RETURNED", eRRMDetailUMSGrp.ScripCode, scripId);
                                    CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(order.ReplyText, "RRM");

                                    // filler4 "A" reopens the normal or fast entry screen
                                    // according to ScreenId; "U" opens stop-loss entry for Type
                                    // "P" and pending entry otherwise; any other value opens no
                                    // screen.
                                    if (eRRMDetailUMSGrp.filler4 == "A")
                                    {
                                        if (order.ScreenId == (int)Enumerations.WindowName.Normal_OE)
                                        {
                                            OrderProcessor.OnOrderResponse.Invoke(order, Enumerations.WindowName.Normal_OE.ToString());
                                        }
                                        else if (order.ScreenId == (int)Enumerations.WindowName.Fast_OE)
                                        {
                                            OrderProcessor.OnOrderResponse.Invoke(order, Enumerations.WindowName.Fast_OE.ToString());
                                        }
                                    }
                                    else if (eRRMDetailUMSGrp.filler4 == "U")
                                    {
                                        if (eRRMDetailUMSGrp.Type == "P")
                                        {
                                            OrderProcessor.OnOrderResponse.Invoke(order, Enumerations.WindowName.Stoploss_OE.ToString());
                                        }
                                        else
                                        {
                                            OrderProcessor.OnOrderResponse.Invoke(order, Enumerations.WindowName.Pending_OE.ToString());
                                        }
                                    }
                                    
                                    // Non-BOW orders go through the ORDRETURN limit check before
                                    // the Return and then Exits events are raised.
                                    if (!order.IsBOWOrder) CommonFunctions.ValidateLimit(Exchange.ZALVITRO.ToString(), 0, Limit.ORDRETURN, CommonFunctions.GetSegmentID(order.ScripCode), order);
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(order, Enumerations.OrderExecutionStatus.Return.ToString());
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(order, Enumerations.OrderExecutionStatus.Exits.ToString());
                                    // Quick basket orders skip the popup; every other screen shows
                                    // the reply text.
                                    if (!(order.ScreenId == (int)Enumerations.WindowName.QUICK_BOE))
                                    {
                                        MessageBox.Show(order.ReplyText, "RRM Message");
                                    }
                                }
                                else if (eRRMDetailUMSGrp.Event == 2)
                                {
                                    // Event 2 leaves the order open as Exits and reopens stop-loss
                                    // or pending entry by Type, like the "U" case above.
                                    order.Symbol = scripId;
                                    order.Reason = string.Format("RRM ORDER NOT UPDATED.");
                                    order.ReplyText = order.Reason;
                                    order.InternalOrderStatus = Enumerations.OrderExecutionStatus.Exits.ToString();
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(order, Enumerations.OrderExecutionStatus.Exits.ToString());
                                    CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(order.ReplyText, "RRM");
                                    if (eRRMDetailUMSGrp.Type == "P")
                                    {
                                        OrderProcessor.OnOrderResponse.Invoke(order, Enumerations.WindowName.Stoploss_OE.ToString());
                                    }
                                    else
                                    {
                                        OrderProcessor.OnOrderResponse.Invoke(order, Enumerations.WindowName.Pending_OE.ToString());
                                    }
                                }
                                // Runs for every matched entry, including Event values other than
                                // 0, 1 and 2, which only set the cancel time.
                                MainWindowVM.WriteLogFiles("Order", null, null, order);
                            }
                            else
                            {
                                // Shown once for each unmatched entry, so a batch with several
                                // unknown orders opens several alert boxes.
                                MessageBox.Show("Test:RRMOrderUMS 1920 Order not found.", "Alert", MessageBoxButton.OK, MessageBoxImage.Information);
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
    }
}
