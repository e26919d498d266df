/*
 * Builds the outgoing request for a delete action and handles the reply that comes back for it.
 * Both request paths first give the order a message tag and park it in the dummy order memory
 * under that tag. Institutional split orders get their tag from the split-order tag memory; all
 * other orders get one from GetOrderMessageTag. ConvertBOWRequest fills a BOW request from the
 * scrip and client master tables and logs a summary line. ConvertRequest passes the model to the
 * inherited Convert. ProcessOrderResponse turns the exchange reply back into an order model,
 * stores it in the shared order dictionary keyed by scrip code and order id, and in its finally
 * block clears the reply's tag from the dummy memory.
 */
using System;
using System.Linq;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Common;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;

using CommonFrontEnd;
using CommonFrontEnd.Global;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Model;
using System.Windows;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.Processor.BOW;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Serves as both the request processor and the response processor for deletes. Tag creation,
    /// the dummy order memory, reply mapping and reply-code handling come from OrderBaseProcessor.
    /// </summary>
    public class DeleteOrder : OrderBaseProcessor, IOrderRqProcessor, IOrderRsProcessor
    {

        /// <summary>
        /// To Convert Order Model to BOW Request
        /// </summary>
        /// <param name="oOrderModel"></param>
        /// <returns></returns>
        public Model.BOWMessageStructure.BOWOrderRequest ConvertBOWRequest(OrderModel oOrderModel)
        {
            // Stays null when the model is null, when the order cannot be parked in dummy memory,
            // or when any step throws. Callers get null in every one of those cases.
            Model.BOWMessageStructure.BOWOrderRequest objOrderBolt = null;
            try
            {
                if (oOrderModel != null)
                {
                    // Institutional orders that belong to a split get a tag derived from their
                    // SplitID, so each child ties back to its split; every other order gets a
                    // fresh tag.
                    if (oOrderModel.SplitID != 0 && oOrderModel.isInstOrder )
                    {
                        oOrderModel.MessageTag = (uint)CommonFunctions.CreateSplitOrderMessageTagMemory(oOrderModel.SplitID);
                        if( oOrderModel.MessageTag == 0)
                        {
                            
                        }
                    }
                    else
                        oOrderModel.MessageTag = GetOrderMessageTag();
                    // The order is registered under its tag before the request exists, so the
                    // reply, which carries the same MessageTag, can be matched to it. If
                    // registration fails, the user is shown a message box and no request is built.
                    if (AddInDummyOrderMemory(oOrderModel.MessageTag, oOrderModel))
                    {
                        objOrderBolt = PopulateBOWOrderRequest(oOrderModel);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Failed to add order in order memory");
                    }
                    
                        
                }
            }
            catch (Exception Ex)
            {
                // Exceptions from tag creation, master lookups or enum parsing are logged and
                // swallowed, and the method returns null.
                ExceptionUtility.LogError(Ex );
            }
            finally
            {

            }
            return objOrderBolt;
        }

        /// <summary>
        /// To Populate BOW Order Request
        /// </summary>
        /// <param name="oOrderModel"></param>
        /// <returns></returns>
        private Model.BOWMessageStructure.BOWOrderRequest PopulateBOWOrderRequest(OrderModel oOrderModel)
        {
            // Fills the BOW request from the order model and the shared master tables. It also
            // rewrites the model's OrderId when the order is new, and logs a one-line request
            // summary for the messaging window.
            if (oOrderModel == null)
                return null;
            Model.BOWMessageStructure.BOWOrderRequest objBowOrderRequest = null;
            objBowOrderRequest = new Model.BOWMessageStructure.BOWOrderRequest();

            objBowOrderRequest.ScripCode = oOrderModel.ScripCode;
            // The ZALVITRO BOW scrip table is checked first and the NSE equity table only as a
            // fallback. If the scrip code is in neither, InternalToken, Instrname and ScripId keep
            // their defaults.
            if (MasterSharedMemory.objZalvitroBowScripDetails != null && MasterSharedMemory.objZalvitroBowScripDetails.Count() > 0 &&
                    MasterSharedMemory.objZalvitroBowScripDetails.ContainsKey(oOrderModel.ScripCode))
            {
                objBowOrderRequest.InternalToken = MasterSharedMemory.objZalvitroBowScripDetails[oOrderModel.ScripCode].InternalToken;
                objBowOrderRequest.Instrname = MasterSharedMemory.objZalvitroBowScripDetails[oOrderModel.ScripCode].ScripName;
                objBowOrderRequest.ScripId = MasterSharedMemory.objZalvitroBowScripDetails[oOrderModel.ScripCode].ScripId;
            }
            else if (MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO != null && MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.Count() > 0 &&
            MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.ContainsKey(oOrderModel.ScripCode))
            {
                objBowOrderRequest.InternalToken = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[oOrderModel.ScripCode].InternalToken;
                objBowOrderRequest.Instrname = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[oOrderModel.ScripCode].ScripName;
                objBowOrderRequest.ScripId = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[oOrderModel.ScripCode].ScripIdNse;
            }

            // Qty carries the order's original size and TotQty the quantity still pending. For
            // example, OriginalQty 100 and PendingQuantity 60 send Qty 100 and TotQty 60.
            objBowOrderRequest.Qty = oOrderModel.OriginalQty;
            objBowOrderRequest.RevealQty = oOrderModel.RevealQty;
            objBowOrderRequest.TotQty = oOrderModel.PendingQuantity;
            objBowOrderRequest.Price = oOrderModel.Price;
            objBowOrderRequest.TriggerPrice = oOrderModel.TriggerPrice;
            // New orders (action A) and orders without an id are sent with id 0. The model itself
            // is changed too, so its OrderId reads "0" afterwards. Any other non-numeric id makes
            // Convert.ToInt64 throw, which the public caller logs.
            if (string.IsNullOrEmpty(oOrderModel.OrderId) || oOrderModel.OrderAction == "A")
                oOrderModel.OrderId = "0";
            objBowOrderRequest.OrderId = System.Convert.ToInt64(oOrderModel.OrderId);
            // LocationId comes from the logged-in session, not from the order, so it must be
            // numeric text or the conversion throws.
            objBowOrderRequest.LocationId = System.Convert.ToInt64(UtilityLoginDetails.GETInstance.SenderLocationId);
            objBowOrderRequest.Segment = System.Convert.ToInt16(oOrderModel.SegmentFlag);
            objBowOrderRequest.ClientId = oOrderModel.ClientId;
            // BOW_USId starts at 0 and ClientId keeps the model's value. Both are replaced only
            // when a client other than OWN matches a LoginId in the BOW client master.
            objBowOrderRequest.BOW_USId = 0;
            if (oOrderModel.ClientId != "OWN")
            {
                if (MasterSharedMemory.objBOWClientMasterDictBase != null && MasterSharedMemory.objBOWClientMasterDictBase.Count > 0)
                {
                    // Scans the client master in order and stops at the first LoginId match, which
                    // supplies the USID and the full login id. With no match, the defaults set
                    // above stay.
                    foreach (var kvp in MasterSharedMemory.objBOWClientMasterDictBase)
                    {

                        if (oOrderModel.ClientId == kvp.Value.LoginId)
                        {
                            objBowOrderRequest.BOW_USId = kvp.Value.USID;
                            objBowOrderRequest.ClientId = kvp.Value.FullLoginId;
                            break;
                        }
                    }
                }
            }

            objBowOrderRequest.CPcode = oOrderModel.ParticipantCode;
            objBowOrderRequest.AUDCode = oOrderModel.OrderAction;
            objBowOrderRequest.BuyOrSell = oOrderModel.BuySellIndicator;
            objBowOrderRequest.OrdType = oOrderModel.OrderType;
            // Enum.Parse turns the text names in ClientType and OrderRetentionStatus into enum
            // values. A null or unknown name throws, which stops the build and is logged by the
            // caller.
            objBowOrderRequest.CAClass =System.Convert.ToInt16(Enum.Parse(typeof(Enumerations.AccountType), oOrderModel.ClientType));
            objBowOrderRequest.MktProtection = System.Convert.ToInt16(oOrderModel.ProtectionPercentage);
            objBowOrderRequest.Retention = System.Convert.ToInt16(Enum.Parse(typeof(Enumerations.Order.RetType), (oOrderModel.OrderRetentionStatus)));
            objBowOrderRequest.MessageTag = oOrderModel.MessageTag;
            objBowOrderRequest.SeriesGrpName = oOrderModel.Group;
            objBowOrderRequest.FillerB1 = (short)0;
            if (objBowOrderRequest.FillerB1 == (short)2)//if PcentMktOrderFlagAtZalvitroNse == 2 don't allow
            {
                if (string.IsNullOrWhiteSpace(oOrderModel.NewOrderType))
                {
                    if (oOrderModel.OrderType == "L" || oOrderModel.OrderType == "K")//conditional market order
                    {
                        objBowOrderRequest.TriggerPrice = int.MinValue;
                    }
                    if (oOrderModel.OrderType == "G")
                    {
                        objBowOrderRequest.Price = int.MinValue;
                        objBowOrderRequest.TriggerPrice = int.MinValue;
                    }
                }
                else if (oOrderModel.NewOrderType == "C")
                {
                    objBowOrderRequest.OrdType = "L";
                }
                else if (oOrderModel.NewOrderType == "M")
                {
                    objBowOrderRequest.Price = int.MinValue;
                    objBowOrderRequest.OrdType = "P";
                }
            }

            // Builds a summary record for the common messaging window log, stamped with the local
            // time as HH:mm:ss.
            Model.CommonMessagingWindowModel oMsgwin = new CommonMessagingWindowModel();
            oMsgwin.Time = DateTime.Now.ToString("HH:mm:ss");
            oMsgwin.MessageType = (int)ScreenId.BowOrderRequest;
            oMsgwin.CollatedCat = "Request";
            oMsgwin.Category = "Ord";
            string ReqScripName = CommonFunctions.GetScripId(objBowOrderRequest.ScripCode,
            "ZALVITRO");
            string strPrice = string.Empty;
            string strOrderState = string.Empty;
            // While BowProcessor.BowReqStatus is false, the order is also posted to the
            // online-orders view as "Request Sent".
            if(!BowProcessor.BowReqStatus)
            {               
                ViewModel.CommonMessagingWindowVM.ProcessOnlineOrdersRequest(oOrderModel, "Request Sent");
            }
            // Market orders (type G) show "Mkt" instead of a price, so the precision lookup below
            // is skipped for them.
            if (oOrderModel.OrderType == "G")
                strPrice = "Mkt";
            else
            {
                // A scrip code missing from objScripMasterDictAll throws KeyNotFoundException,
                // which aborts the request even though the earlier scrip lookups tolerate a miss.
                int Precision = MasterSharedMemory.objScripMasterDictAll[objBowOrderRequest.ScripCode].Precision;
                // The stored price is an integer scaled by the scrip's precision. For example, a
                // price of 12345 with precision 2 gives 12345 / 100 = 123.45.
                strPrice = string.Format("{0:0.00}", System.Convert.ToInt32(oOrderModel.Price) / Math.Pow(10, Precision)).ToString();
            }
            if (oOrderModel.OrderAction == "A")
            {
                strOrderState = "Add";
                oMsgwin.Message = ReqScripName + " - " + oOrderModel.PendingQuantity.ToString() + "@" + strPrice + " " + oOrderModel.ClientId + " : \"Req: " + strOrderState + "\"";
            }
            else
            {
                // An action other than A, U or D leaves the state text empty, so the summary ends
                // with "Req: " and nothing after it.
                if (oOrderModel.OrderAction == "U")
                    strOrderState = "Update";
                else
                if (oOrderModel.OrderAction == "D")
                    strOrderState = "Delete";
                oMsgwin.Message = ReqScripName + " - " + oOrderModel.PendingQuantity.ToString() + "@" + strPrice + " " + oOrderModel.ClientId + " " + (objBowOrderRequest.OrderId).ToString() + " : \"Req: " + strOrderState + "\"";
            }
            // The summary goes to the "CMW" log file; nothing else is written for the request
            // here.
            ViewModel.MainWindowVM.WriteLogFiles("CMW", null, oMsgwin);
            

            return objBowOrderRequest;
        }

        /// <summary>
        /// Converts Order Model into Order Request
        /// </summary>
        /// <param name="oOrderModel"></param>
        /// <returns></returns>
        public Model.ETIMessageStructure.EorderBaseRequest ConvertRequest(OrderModel oOrderModel)
        {
            // Follows the same tag and dummy-memory sequence as ConvertBOWRequest but builds the
            // exchange message with the inherited Convert. It returns null on a null model, on a
            // failed registration or on any exception.
            Model.ETIMessageStructure.EorderBaseRequest objOrder = null;
            try
            {
                if (oOrderModel != null)
                {
                    if (oOrderModel.SplitID != 0 && oOrderModel.isInstOrder)
                    {
                        oOrderModel.MessageTag = (uint)CommonFunctions.CreateSplitOrderMessageTagMemory(oOrderModel.SplitID);
                        if (oOrderModel.MessageTag == 0)
                        {

                        }
                    }
                    else
                    {
                        oOrderModel.MessageTag = GetOrderMessageTag();
                    }
                    if (AddInDummyOrderMemory(oOrderModel.MessageTag, oOrderModel))
                    {
                        objOrder = Convert(oOrderModel);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Failed to add order in order memory");
                    }


                }
            }
            catch (Exception Ex)
            {
                ExceptionUtility.LogError(Ex);
            }
            finally
            {
            }
            return objOrder;

        }

        /// <summary>
        /// Processes Order Response Model 
        /// </summary>
        /// <param name="oOrderReply"></param>
        public void ProcessOrderResponse(Model.ETIMessageStructure.EorderBaseReply oOrderReply)
        {
            // Reads the odd-lot flags from MemoryManager rather than from the reply. Those flags
            // decide which concrete reply type the base reply is cast to.
            try
            {
                if (oOrderReply != null)
                {
                    OrderModel oOrderModel = new OrderModel();


                    // In odd-lot mode, only a pending delete (AUD code D) with side B or S is
                    // processed. Any other combination does nothing beyond the finally block.
                    if (MemoryManager.isOddLotOrder)
                    {
                        if (MemoryManager.OddLotAUDCode == "D")
                        {
                            if (MemoryManager.OddLotBuySell == "B")
                            {
                                // Success, already-exists and order-confirm codes all count as
                                // accepted; any other code goes to the rejection branch. A reply
                                // of another concrete type makes the cast throw, and the exception
                                // is logged.
                                if (new int[] { (int)Enumerations.TransactionErrorCode.SUCCESS, (int)Enumerations.TransactionErrorCode.REQUEST_ALREADY_EXISTS, (int)Enumerations.TransactionErrorCode.ORDER_CONFIRM }.Any(x => x == ((Model.ETIMessageStructure.EDeleteOddBuyOrderReply)oOrderReply).ReplyCode_s))
                                {
                                    oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                    // Orders are keyed as scripcode_orderid; for example, scrip
                                    // 500325 with order 42 gives "500325_42". The same key form is
                                    // used in every accepted branch.
                                    string key = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);
                                    // Only a mapped reply code of zero or less marks the order
                                    // deleted and notifies the messaging window. A positive code
                                    // still stores the model in the dictionary below.
                                    if (oOrderModel.ReplyCode > 0)
                                    {

                                    }
                                    else
                                    {
                                        if (oOrderModel.OrderType == "P")
                                        {
                                            oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                                        }
                                        else
                                        {
                                            oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                                        }

                                        if (oOrderModel.IsBatchOrder)
                                            PopulateBatchOrderOnResponse(oOrderModel);
                                        if (oOrderModel.IsOCOOrder)
                                            ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "OCO Deleted");
                                        else
                                            ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Odd Lot Deleted");
                                    }
                                    // AddOrUpdate replaces any existing entry for the key, so the
                                    // dictionary holds the order as seen in the latest reply.
                                    MemoryManager.OrderDictionary.AddOrUpdate(key, oOrderModel, (mykey, oldValue) => oOrderModel);
                                }
                                else
                                {
                                    // A rejected delete never touches the order dictionary. Its
                                    // dummy-memory entry is removed and the exchange's reply text
                                    // is shown to the user.
                                    oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                    if (oOrderModel.IsBatchOrder)
                                        PopulateBatchOrderOnResponse(oOrderModel);
                                    RemoveFromDummyOrderMemory(oOrderModel.MessageTag);//after message received removing order from dummy memory

                                    ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                                }
                                // Reply-code handling and the order log run for both accepted and
                                // rejected replies.
                                TakeActionOnReplyCode(oOrderModel);
                                ViewModel.MainWindowVM.WriteLogFiles("Order", null, null, oOrderModel);
                            }
                            else if (MemoryManager.OddLotBuySell == "S")
                            {
                                // The sell side mirrors the buy side, using the odd-lot sell reply
                                // type for the cast.
                                if (new int[] { (int)Enumerations.TransactionErrorCode.SUCCESS, (int)Enumerations.TransactionErrorCode.REQUEST_ALREADY_EXISTS, (int)Enumerations.TransactionErrorCode.ORDER_CONFIRM }.Any(x => x == ((Model.ETIMessageStructure.EDeleteOddSellOrderReply)oOrderReply).ReplyCode_s))
                                {
                                    oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                    string key = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);
                                    if (oOrderModel.ReplyCode > 0)
                                    {

                                    }
                                    else
                                    {
                                        if (oOrderModel.OrderType == "P")
                                        {
                                            oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                                        }
                                        else
                                        {
                                            oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                                        }
                                        if (oOrderModel.IsBatchOrder)
                                            PopulateBatchOrderOnResponse(oOrderModel);
                                        if (oOrderModel.IsOCOOrder)
                                            ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "OCO Deleted");
                                        else
                                            ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Odd Lot Deleted");

                                    }
                                    MemoryManager.OrderDictionary.AddOrUpdate(key, oOrderModel, (mykey, oldValue) => oOrderModel);
                                }
                                else
                                {
                                    oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                    if (oOrderModel.IsBatchOrder)
                                        PopulateBatchOrderOnResponse(oOrderModel);
                                    RemoveFromDummyOrderMemory(oOrderModel.MessageTag);//after message received removing order from dummy memory

                                    ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);

                                }
                                TakeActionOnReplyCode(oOrderModel);
                                ViewModel.MainWindowVM.WriteLogFiles("Order", null, null, oOrderModel);
                            }
                        }
                    }
                    else
                    {
                        // Regular-lot replies are cast to EOrderReply, and the accepted codes are
                        // then split three ways by the mapped model's ReplyCode.
                        if (new int[] { (int)Enumerations.TransactionErrorCode.SUCCESS, (int)Enumerations.TransactionErrorCode.REQUEST_ALREADY_EXISTS, (int)Enumerations.TransactionErrorCode.ORDER_CONFIRM }.Any(x => x == ((Model.ETIMessageStructure.EOrderReply)oOrderReply).ReplyCode))
                        {
                            oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                            string key = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);
                            // On success, the message names the order kind: OCO first, then block
                            // deal (type K), then a plain delete.
                            if (oOrderModel.ReplyCode == (int)Enumerations.TransactionErrorCode.SUCCESS)
                            {
                                if (oOrderModel.OrderType == "P")
                                {
                                    oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                                }
                                else
                                {
                                    oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                                }
                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
                                if (oOrderModel.IsOCOOrder)
                                    ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "OCO Deleted");
                                else if (oOrderModel.OrderType == "K")
                                    ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Block Deal Deleted");
                                else
                                    ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Deleted");

                            }
                            else if (oOrderModel.ReplyCode == (int)Enumerations.TransactionErrorCode.REQUEST_ALREADY_EXISTS)
                            {
                                // When the exchange reports the request already exists, the order
                                // is not marked deleted. Stop-loss orders (type P) become
                                // StopExist, others become Exits, and IsRRMOrder is set before the
                                // reply text is shown.
                                if (oOrderModel.OrderType == "P")
                                {
                                    oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.StopExist.ToString();
                                }
                                else
                                {
                                    oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Exits.ToString();
                                }

                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
                                oOrderModel.IsRRMOrder = true;
                                ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);

                            }
                            else if (oOrderModel.ReplyCode == (int)Enumerations.TransactionErrorCode.ORDER_CONFIRM)
                            {
                                // An order confirmation is treated as a completed delete, but
                                // unlike the success branch it skips batch handling and the OCO
                                // and block-deal messages.
                                oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Deleted.ToString();
                                ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Deleted");
                            }

                            // Only accepted replies reach the dictionary. Rejections leave any
                            // existing entry for the order unchanged.
                            MemoryManager.OrderDictionary.AddOrUpdate(key, oOrderModel, (mykey, oldValue) => oOrderModel);

                        }
                        else
                        {
                            // Rejected replies still map the reply to a model so batch orders and
                            // the messaging window get the exchange's reply text.
                            oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                            if (oOrderModel.IsBatchOrder)
                                PopulateBatchOrderOnResponse(oOrderModel);
                            RemoveFromDummyOrderMemory(oOrderModel.MessageTag);//after message received removing order from dummy memory

                            ViewModel.CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                        }
                        TakeActionOnReplyCode(oOrderModel);
                        //To reset event after status get changes after time frame.
                        if (oOrderModel.OrderType == "P" || oOrderModel.ScreenId == (int)ViewModel.Order.OrderEntryVM.ScreenTypes.StopLoss)
                        {
                            // Signals stop-loss orders, whether found by type P or by the
                            // stop-loss entry screen, so anything waiting on StopLossEvent can
                            // continue. The null-conditional call skips it when no event exists.
                            ViewModel.Order.StopLossOrderVM.StopLossEvent?.Set();
                        }
                        ViewModel.MainWindowVM.WriteLogFiles("Order", null, null, oOrderModel);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Exceptions from casts or downstream view-model calls are logged, not rethrown,
                // so one bad reply does not stop the caller.
                ExceptionUtility.LogError(Ex);
            }
            finally
            {
                // Runs after every handled reply, accepted, rejected or failed, so the tag does
                // not stay in dummy memory.
                RemoveFromDummyOrderMemory(oOrderReply.MessageTag);
            }
        }

    }
}
