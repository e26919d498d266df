/*
 * Handles the notice that a market order was converted to a price: the stored order found by
 * ScripCode_OrderId takes the converted rate as its price and becomes limit type "L". Non-BOW
 * orders first pass the CNVTLIMIT limit check. Orders with quantity still pending are set to Exits
 * and raise two events, Exits and then RemoveStopLoss; unknown or null entries are skipped and
 * exceptions are logged.
 */
using BroadcastMaster;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using System;

namespace CommonFrontEnd.Processor.Order
{
    public class MarketOrderUMS : CommonFrontEnd.Processor.Order.IOrderUMSProcessor
    {
        public void ProcessOrderResponseUMS(EorderBaseReply oOrderReply)
        {
            try
            {
                if (oOrderReply != null)
                {
                    EMarketOrderUMS marketorderUMS = new EMarketOrderUMS();
                    marketorderUMS = oOrderReply as EMarketOrderUMS;

                    String key = String.Format("{0}_{1}", marketorderUMS.ScripCode, marketorderUMS.OrderId);
                    if (MemoryManager.OrderDictionary.ContainsKey(key))
                    {
                        if (MemoryManager.OrderDictionary[key] != null)
                        {
                            if(!MemoryManager.OrderDictionary[key].IsBOWOrder) CommonFunctions.ValidateLimit(Exchange.ZALVITRO.ToString(), 0, Limit.CNVTLIMIT, CommonFunctions.GetSegmentID(marketorderUMS.ScripCode), marketorderUMS);

                            // The converted rate replaces the original price, so later displays
                            // show the limit price actually in use.
                            MemoryManager.OrderDictionary[key].Price = marketorderUMS.CnvtdRate;
                            MemoryManager.OrderDictionary[key].OrderType = "L";

                            // Orders with nothing pending get their price and type updated but
                            // raise no events.
                            if (MemoryManager.OrderDictionary[key].PendingQuantity > 0)
                            {
                                MemoryManager.OrderDictionary[key].InternalOrderStatus = Enumerations.OrderExecutionStatus.Exits.ToString();
                                //Fires Stoploss/Pending/ successive events
                                OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Exits.ToString());
                                // Fired after Exits so listeners drop the order from stop-loss
                                // views once the main update is done.
                                OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.RemoveStopLoss.ToString());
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
