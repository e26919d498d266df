/*
 * Handles the notice that a stop-loss order has triggered: the stored order found by
 * ScripCode_OrderId becomes limit type "L", loses its OCO flag, takes the trigger timestamp and
 * gets a new price. It then raises RemoveStopLoss, followed by Exits alone or by Exits and
 * Executed when nothing is pending. Finally the matching BOW order detail, found through a
 * scrip-to-token map, gets its BITSInternalOrderId set from its InternalOrderId. Unknown orders
 * are ignored and exceptions are logged.
 */
using BroadcastMaster;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using System;
using System.Windows;

namespace CommonFrontEnd.Processor.Order
{
    public class SLTrigger : CommonFrontEnd.Processor.Order.IOrderUMSProcessor
    {
        public void ProcessOrderResponseUMS(EorderBaseReply oEorderBaseReply)
        {
            ESLTriggerUMS eTriggerOrderUMS = new ESLTriggerUMS();
            try
            {
                if (oEorderBaseReply != null)
                {
                    eTriggerOrderUMS = oEorderBaseReply as ESLTriggerUMS;

                    String key = String.Format("{0}_{1}", eTriggerOrderUMS.ScripCode, eTriggerOrderUMS.OrderId);

                    if (MemoryManager.OrderDictionary.ContainsKey(key))
                    {
                        MemoryManager.OrderDictionary[key].InternalOrderStatus = Enumerations.OrderExecutionStatus.Exits.ToString();
                        MemoryManager.OrderDictionary[key].OrderType = "L";
                        MemoryManager.OrderDictionary[key].IsOCOOrder = false;

                        // The trigger time from the message overwrites the order's stored date and
                        // time fields.
                        MemoryManager.OrderDictionary[key].Day = eTriggerOrderUMS.Day;
                        MemoryManager.OrderDictionary[key].Month = eTriggerOrderUMS.Month;
                        MemoryManager.OrderDictionary[key].Year = eTriggerOrderUMS.Year;
                        MemoryManager.OrderDictionary[key].Hour = eTriggerOrderUMS.Hour;
                        MemoryManager.OrderDictionary[key].Minute = eTriggerOrderUMS.Minute;
                        MemoryManager.OrderDictionary[key].Second = eTriggerOrderUMS.Second;
                        MemoryManager.OrderDictionary[key].IsStopLossTrigger = true;
                        // For NewOrderType "M" a full-quantity IOC trigger keeps TriggerPrice as
                        // the price, e.g. original 100, trigger quantity 100 and IOC; a partial
                        // trigger such as 60 of 100, or any other type, takes the rate from the
                        // message.
                        if (MemoryManager.OrderDictionary[key].NewOrderType == "M")
                        {
                            if (MemoryManager.OrderDictionary[key].OriginalQty == eTriggerOrderUMS.Qty && MemoryManager.OrderDictionary[key].OrderRetentionStatus == RetentionType.IOC.ToString()) MemoryManager.OrderDictionary[key].Price = MemoryManager.OrderDictionary[key].TriggerPrice;
                            else MemoryManager.OrderDictionary[key].Price = eTriggerOrderUMS.Rate;
                        }
                        else MemoryManager.OrderDictionary[key].Price = eTriggerOrderUMS.Rate;


                        // "C" and "M" are cleared only after the price rule above has read them,
                        // so this step must stay after it.
                        if (MemoryManager.OrderDictionary[key].NewOrderType == "C" || MemoryManager.OrderDictionary[key].NewOrderType == "M")
                        {
                            MemoryManager.OrderDictionary[key].NewOrderType = null;
                        }


                        //Fires successive events
                        OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.RemoveStopLoss.ToString());

                        // With nothing pending the order is marked Executed and raises Exits and
                        // then Executed; otherwise only Exits follows the RemoveStopLoss event.
                        if (MemoryManager.OrderDictionary[key].PendingQuantity == 0)
                        {
                            MemoryManager.OrderDictionary[key].InternalOrderStatus = Enumerations.OrderExecutionStatus.Executed.ToString();
                            OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Exits.ToString());
                            OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Executed.ToString());
                        }
                        else
                            OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Exits.ToString());

                        // Without a token mapping for the scrip the token stays -1, giving a key
                        // such as "12_-1" that normally matches no BOW entry.
                        long scripToken = -1;
                        if (BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary.ContainsKey(eTriggerOrderUMS.ScripCode)) scripToken = BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary[eTriggerOrderUMS.ScripCode];
                        string keyBOW = eTriggerOrderUMS.OrderId.ToString() + "_" + scripToken.ToString();
                        if (BroadcastMasterMemory.DummyBOWOrderDetailsDictionary.ContainsKey(keyBOW))
                        {
                            // Makes the BOW detail carry its own internal order id as its
                            // BITSInternalOrderId once the trigger has been handled.
                            BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[keyBOW].BITSInternalOrderId = BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[keyBOW].InternalOrderId;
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
