/*
 * Static order helpers that write order replies into the shared MemoryManager dictionaries and
 * notify listeners. processOrderQueue polls MemoryManager.OrderQueue forever. MapMessageTag gives
 * an outgoing request its message tag and records which request type that tag belongs to.
 * UpdateOrderResponseInMemory and RemoveOrderFromMemoryOnresponse merge a reply into the stored
 * OrderModel under its key and set InternalOrderStatus. The static actions are hooks for
 * listeners; the stop-loss download code in this document raises OnOrderResponseReceived. All
 * state lives in MemoryManager, so any other code using those memories sees these changes.
 */
using BroadcastMaster;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Controller.Order;
using CommonFrontEnd.Global;
using CommonFrontEnd.Infrastructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace CommonFrontEnd.Processor.Order
{
    public class OrderProcessor
    {
        public static Action<string> OrderResponseReceived;
        /// <summary>
        /// Raised by ProcessRetStopandStopLossOrders with each downloaded order model and its
        /// status name (RstopExist or StopExist). It is invoked with ?., so having no subscriber is
        /// allowed.
        /// </summary>
        public static Action<object, string> OnOrderResponseReceived;
        public static Action<object, string> OnOrderResponse;
        public static Action<int> StopLossOrderReplyCode;
        /// <summary>
        /// This method never returns normally, so it has to run on its own thread. Each pass drains
        /// every queued record and then sleeps 10 ms before polling again.
        /// </summary>
        public static void processOrderQueue()
        {
            try
            {
                CommonFrontEnd.Common.RecordSplitter OSData = null;
                OrderModel oOrderModel = null;
                while (true)
                {
                    // The inner try keeps the loop alive after a failed pass. Thread.Sleep sits
                    // outside it, so an interrupt during the sleep reaches the outer catch and
                    // ends the loop.
                    try
                    {
                        if (MemoryManager.OrderQueue != null)
                        {
                            while (MemoryManager.OrderQueue.Count > 0)
                            {
                                MemoryManager.OrderQueue.TryDequeue(out OSData);
                                if (OSData != null)
                                {
                                   
                                }
                                // Clears the per-record model so the next dequeue starts fresh.
                                oOrderModel = null;
                            }
                        }
                    }
                    catch (Exception ex) {
                        Logger.WriteLog("Error in processOrderQueue 1. Exception = " + ex.Message.ToString() + " StackTrace = " + ex.StackTrace.ToString());
                    }
                    Thread.Sleep(10);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLog("Error in processOrderQueue 2. Exception = " + ex.Message.ToString() + " StackTrace = " + ex.StackTrace.ToString());
            }


        }

        /// <summary>
        /// Takes the model by ref, finds its request type by matching the runtime class name
        /// case-insensitively against the Name of each RequestDict value, and maps the chosen tag
        /// to that type.
        /// </summary>
        public static void MapMessageTag<T>(ref T oModel)
        {
            try
            {
                UInt32 msgTag= 0;
                string modelName=oModel.GetType().Name;
                // If no entry matches, FirstOrDefault returns a default pair, so MessageType
                // becomes 0.
                long MessageType = ConfigurationMasterMemory.RequestDict.Where(x => x.Value.Name.ToLower() == modelName.ToLower()).FirstOrDefault().Key;
                // Only request type 1025 gets a tag. Mode A draws a new tag from
                // MemoryManager.GetMesageTag, U and D reuse the request's existing MessageTag, and
                // any other AUDCode leaves 0.
                if (MessageType == 1025) {
                    CommonFrontEnd.Model.ETIMessageStructure.EOrderRequest prop = (object)oModel as CommonFrontEnd.Model.ETIMessageStructure.EOrderRequest;
                    if (prop != null) {

                        if (prop.AUDCode == Enumerations.Order.Modes.A.ToString())
                        {
                            msgTag = MemoryManager.GetMesageTag();
                        }
                        else if (prop.AUDCode == Enumerations.Order.Modes.U.ToString() || prop.AUDCode == Enumerations.Order.Modes.D.ToString())
                        {
                            msgTag = prop.MessageTag;
                        }                    
                    
                    }
                    // Reflection writes the chosen tag into the model's MsgTag property.
                    oModel.GetType().GetProperty("MsgTag").SetValue(prop, msgTag);
                }
                //add to messagetag response dictionary 
                MemoryManager.MessageTagResponseMappingDict.AddOrUpdate(msgTag, MessageType, (key, Oldval) => MessageType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }



        /// <summary>
        /// Creates a new OrderBoltController on every call and passes it the model. Any exception
        /// is logged with code -1 and not rethrown.
        /// </summary>
        public static void ProcessData<T>(T oModel) where T : class
        {
            try
            {
            OrderBoltController oOrderBoltController = new OrderBoltController();
            oOrderBoltController.CheckAvailableMemory(oModel);
          
            }
            catch (Exception ex)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// The stored order is read from OrderDictionaryBackupMemory, but the merged result is
        /// written to OrderDictionary under the same key. retVal is never set to true, so the
        /// method returns false on every path.
        /// </summary>
        public static bool UpdateOrderResponseInMemory(string Key, OrderModel omodel)
        {
            bool retVal = false;
            if (omodel != null)
            {
                    OrderModel oTempOrderModel = new OrderModel();
                    // TryGetValue sets the out value to null when the key is missing, which
                    // discards the preallocated model. That is why the null checks below work.
                    MemoryManager.OrderDictionaryBackupMemory.TryGetValue(Key, out oTempOrderModel);
                    // A ReplyCode of 0 takes the accept path: time, status and the exchange order
                    // number are copied over. Any other code marks the stored order Deleted.
                    if (omodel.ReplyCode == 0)
                    {
                        if (oTempOrderModel != null)
                        {
                            oTempOrderModel.Year = omodel.Year;
                            oTempOrderModel.Day = omodel.Day;
                            oTempOrderModel.Month = omodel.Month;
                            oTempOrderModel.Hour = omodel.Hour;
                            oTempOrderModel.Minute = omodel.Minute;
                            oTempOrderModel.Second = omodel.Second;
                            oTempOrderModel.OrdStatus = omodel.OrdStatus;
                        oTempOrderModel.OrderNumber = omodel.OrderNumber;
                        // OrderId is set to the reply's OrderNumber, so both fields hold the
                        // exchange number from here on.
                        oTempOrderModel.OrderId = omodel.OrderNumber;
                        oTempOrderModel.ExecRestatementReason = omodel.ExecRestatementReason;
                        if (MemoryManager.ExecRestatementReasonMemory != null && MemoryManager.ExecRestatementReasonMemory.Count > 0)
                        {
                            // The restatement reason is cast to int to look up the text to speak.
                            // Reasons with no entry are passed over without a word.
                            if (MemoryManager.ExecRestatementReasonMemory.ContainsKey((int)oTempOrderModel.ExecRestatementReason))
                            {
                                string sRestatementReason = MemoryManager.ExecRestatementReasonMemory[(int)oTempOrderModel.ExecRestatementReason];
                                UtilityVoiceFeedback.GetInstance.Speak(sRestatementReason);
                            }
                        }
                        
                        oTempOrderModel.ExecType = omodel.ExecType;
                        
                            oTempOrderModel.ProductComplex = omodel.ProductComplex;
                            oTempOrderModel.Yield = omodel.Yield;
                            oTempOrderModel.InternalOrderStatus = OrderExecutionStatus.Exits.ToString();
                            MemoryManager.OrderDictionary.AddOrUpdate(Key, oTempOrderModel, (key, oldValue) => oTempOrderModel);

                        }
                        else
                        {
                            // Shown only on the accept path. A rejected reply whose key is missing
                            // is passed over without a message.
                            MessageBox.Show("Order Not found in Order Memory");
                        }
                    }
                    else if (oTempOrderModel != null)
                    {
                    oTempOrderModel.InternalOrderStatus = OrderExecutionStatus.Deleted.ToString();
                    MemoryManager.OrderDictionary.AddOrUpdate(Key, oTempOrderModel, (key, oldValue) => oTempOrderModel);
                }                
                return retVal;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the order from OrderDictionary, copies the cancellation fields from the reply,
        /// marks it Deleted and writes it back. It returns true only when the key was found, and
        /// that stays true even if a later step throws.
        /// </summary>
        public static bool RemoveOrderFromMemoryOnresponse(string Key, OrderModel omodel)
        {
            bool retVal = false;
            try
            {
                if (omodel != null)
                {
                    OrderModel oOrderModel = new OrderModel();
                    MemoryManager.OrderDictionary.TryGetValue(Key, out oOrderModel);
                    if (oOrderModel != null)
                    {
                        oOrderModel.CxlQty = omodel.CxlQty;
                        oOrderModel.Day = omodel.Day;
                        oOrderModel.Exchange = omodel.Exchange;
                        oOrderModel.ExecRestatementReason = omodel.ExecRestatementReason;
                        oOrderModel.ExecType = omodel.ExecType;
                        oOrderModel.Hour = omodel.Hour;
                        oOrderModel.MessageTag = omodel.MessageTag;
                        oOrderModel.Minute = omodel.Minute;
                        oOrderModel.Month = omodel.Month;
                        oOrderModel.Msecond = omodel.Msecond;
                        oOrderModel.OrdStatus = omodel.OrdStatus;
                        oOrderModel.OrderAction = omodel.OrderAction;
                        oOrderModel.OrderNumber = omodel.OrderNumber;
                        oOrderModel.ProductComplex = omodel.ProductComplex;
                        oOrderModel.OriginalQty = omodel.OriginalQty;
                        // OrderId is not copied, so the success message below shows the id already
                        // stored.
                        oOrderModel.InternalOrderStatus = OrderExecutionStatus.Deleted.ToString();
                        MemoryManager.OrderDictionary.AddOrUpdate(Key, oOrderModel, (key, oldValue) => oOrderModel);
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                        MessageBox.Show("Order not found in memory");
                    }
                    if (retVal)
                    {
                        MessageBox.Show(string.Format("Order #{0} deleted successfully", oOrderModel.OrderId), "Order Returned/Cancelled", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        MessageBox.Show("Failed to delete order from order memory");
                    }
                    // This uses the incoming reply's restatement reason, so it is spoken even when
                    // the order was not found.
                    if (CommonFrontEnd.SharedMemories.MemoryManager.ExecRestatementReasonMemory != null && CommonFrontEnd.SharedMemories.MemoryManager.ExecRestatementReasonMemory.Count > 0)
                    {
                        if (CommonFrontEnd.SharedMemories.MemoryManager.ExecRestatementReasonMemory.ContainsKey((int)omodel.ExecRestatementReason))
                        {
                            string sRestatementReason = CommonFrontEnd.SharedMemories.MemoryManager.ExecRestatementReasonMemory[(int)omodel.ExecRestatementReason];
                            UtilityVoiceFeedback.GetInstance.Speak(sRestatementReason);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
            }
            return retVal;
        }

        internal static void GetOrderDataByMessageTag(Model.Order.PendingOrder objPendingOrder)
        {
            try
            {

                OrderModel omodel = new OrderModel();
                // The lookup uses the pending order's OrderKey. A null objPendingOrder throws here
                // and is logged.
                MemoryManager.OrderDictionary.TryGetValue(objPendingOrder.OrderKey, out omodel);
            
               
            }
            catch (Exception e)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
            }
        }

        /// <summary>
        /// Captures the context that is current on the thread running the type's static
        /// initialization. On a thread without one, this is null.
        /// </summary>
        private static SynchronizationContext uiContext = SynchronizationContext.Current;


    }
}
