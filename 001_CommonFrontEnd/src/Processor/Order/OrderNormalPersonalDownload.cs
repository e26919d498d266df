/*
 * Turns downloaded order replies into OrderModel entries in MemoryManager.OrderDictionary and
 * raises order events for each record. Convert copies a request's time, filler and tag into an
 * EOrderNomralRequest for sending. ProcessResponse passes each reply to ProcessNormalandRetOrders
 * with message type 1092. That method first adds the reply's NoOfRecords to the segment and
 * personal-download counters. It then maps every record of lstEOrderNomralUMSGrp: it updates demo,
 * slice or institution tag memory from OrderTag, fills the model with scrip master data, and adds
 * or replaces the dictionary entry keyed by scrip code and order id. Type 1092 marks records as
 * existing orders and checks limits; type 1170 marks them as returned and takes their reply text
 * from a reason code.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows;
using BroadcastMaster;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.PersonalDownload;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Summary description for OrderNormalPersonalDownload.
    /// </summary>
    public class OrderNormalPersonalDownload : IOrderRequestProcessor, IPersonalProcessor
    {
        /// <summary>
        /// This Fuction Converts data to send it to For Sender.
        /// </summary>
        /// <param name="oOrderRequest"></param>
        /// <returns></returns>
        public Model.ETIMessageStructure.EorderBaseRequest Convert(Model.Order.OrderNomralRequest oOrderRequest)
        {
            // Only the time parts, filler and message tag are copied; every other field of the new
            // request keeps its default value.
            var objNorOrdReq = oOrderRequest;
            var objEorderNomralReq = new EOrderNomralRequest();
            try
            {
                objEorderNomralReq.Hour = objNorOrdReq.Hour;
                objEorderNomralReq.Minute = objNorOrdReq.Minute;
                objEorderNomralReq.Second = objNorOrdReq.Second;
                objEorderNomralReq.Filler = objNorOrdReq.Filler;
                objEorderNomralReq.MessageTag = objNorOrdReq.MessageTag;
            }
            catch (Exception ex)
            {
                // On failure the exception is logged and the partly filled request is still
                // returned, so this method never returns null.
                Common.ExceptionUtility.LogError(ex);
            }
            return objEorderNomralReq;
        }

        /// <summary>
        /// This is Fuction is Response for Normal Personal Requests.
        /// </summary>
        /// <param name="oEorderBaseReply"></param>
        public void ProcessResponse(Model.ETIMessageStructure.EorderBaseReply oEorderBaseReply)
        {
            try
            {
                // The message type is fixed at 1092 here, so replies on this path always take the
                // normal-order branch and never the returned-order branch.
                ProcessNormalandRetOrders(oEorderBaseReply, 1092);
               
            }
            catch(Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
           
        }

        /// <summary>
        /// Shared by normal (1092) and returned (1170) order replies. Any other MessageType leaves
        /// the reply object null, so no counter changes and no record is processed. An error
        /// outside the per-record loop is logged and ends work on the whole reply.
        /// </summary>
        internal static void ProcessNormalandRetOrders(Model.ETIMessageStructure.EorderBaseReply oEorderBaseReply
            , int MessageType)
        {
            try
            {
                EOrderNomralUMS objUMSNormalReply = null;

                if (MessageType == 1092)
                {
                    objUMSNormalReply = oEorderBaseReply as EOrderNomralUMS;
                    // The counters grow by the reply's NoOfRecords before any record is mapped, so
                    // they match the count the reply reports even when some records later fail.
                    // SegmentIndex selects the login-status entry of the current segment.
                    ViewModel.MainWindowVM.objLogOnStatus[UtilityLoginDetails.GETInstance.SegmentIndex]
                            .OrdersDwnldCount += (int)objUMSNormalReply.NoOfRecords;
                    ViewModel.PersonalDownload.PersonalDownloadVM.GetInstance.NormalOrdersCount+=(int)objUMSNormalReply.NoOfRecords;
                }
                else if (MessageType == 1170)
                {
                    // Returned orders feed their own counters, RetOrdersDwnldCount and
                    // ReturnOrdersCount, so normal and returned totals stay apart.
                    objUMSNormalReply = oEorderBaseReply as EOrderRetUMS;
                    ViewModel.MainWindowVM.objLogOnStatus[UtilityLoginDetails.GETInstance.SegmentIndex]
                            .RetOrdersDwnldCount += (int)objUMSNormalReply.NoOfRecords;
                    ViewModel.PersonalDownload.PersonalDownloadVM.GetInstance.ReturnOrdersCount+= (int)objUMSNormalReply.NoOfRecords;
                }

                // A null or empty record list ends processing here, after the counters have
                // already been updated.
                if (objUMSNormalReply != null && objUMSNormalReply.lstEOrderNomralUMSGrp!=null
                   && objUMSNormalReply.lstEOrderNomralUMSGrp.Count > 0)
                {
                    var count = objUMSNormalReply.lstEOrderNomralUMSGrp.Count;

                    // A failure on one record is logged and only that record is skipped; the
                    // remaining records of the reply are still processed.
                    for (int j = 0; j < count; j++)
                    {
                        try
                        {
                        OrderModel oModel = new OrderModel();
                        EOrderNomralUMSGrp oOrder = new EOrderNomralUMSGrp();

                        // A list element of another type throws on this cast, and only that record
                        // is skipped.
                        oOrder = (EOrderNomralUMSGrp)objUMSNormalReply.lstEOrderNomralUMSGrp[j];

                        if (oOrder != null)
                        {
                            #region Demo
                            // Token -1 marks a scrip code that is absent from the dummy token map,
                            // so order id 123 with no token gives the key "123_-1".
                            long internalToken = -1;
                            if (BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary
                                .ContainsKey(oOrder.ScripCode))
                                internalToken = 
                                    BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary[oOrder.ScripCode];
                        
                            string orderId = oOrder.OrderId.ToString() + "_" + internalToken.ToString();
                            if (BroadcastMasterMemory.DummyBOWOrderDetailsDictionary.ContainsKey(orderId))
                            {
                                // For a known demo order, the internal order id is copied into
                                // BITSInternalOrderId.
                                BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[orderId].BITSInternalOrderId =
                                    BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[orderId].InternalOrderId;
                                // A tag of -99999 is replaced by a new tag from MemoryManager
                                // before the tag checks below, and the demo entry stores the same
                                // tag, so the slice and MaxMessageTag logic sees the new value.
                                if (oOrder.OrderTag == -99999)
                                {
                                    oOrder.OrderTag = (int)MemoryManager.GetMesageTag();
                                    BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[orderId].MessageTag = (uint)oOrder.OrderTag;
                                }
                            }
                            #endregion Demo
                            // Whether the order counts as a BOW order depends on the current login
                            // state, not on anything in the record.
                            if (UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                            {
                                oModel.IsBOWOrder = true;
                            }
                            oModel.ScripCode = oOrder.ScripCode;
                            oModel.OrderId = oOrder.OrderId.ToString();

                            string sKey = string.Format("{0}_{1}", oModel.ScripCode, oModel.OrderId);
                            #region SLICE ORDER
                            // Tags above 100000000 go to slice or institution handling and skip
                            // the MaxMessageTag update. For example, 1300000005 is handled as an
                            // institution order, 1300000000 and 500000000 as slice orders, and 42
                            // can only raise MaxMessageTag.
                            if (oOrder.OrderTag > 100000000)
                            {
                                if (oOrder.OrderTag > 1300000000)
                                {
                                    // Institution tags sync the tag memory and the institution
                                    // order memory, and the split id is derived from the tag.
                                    Common.CommonFunctions.SyncInstitutionMessageTagMemory(oOrder.OrderTag);
                                    oModel.isInstOrder = true;
                                    oModel.MessageTag = (uint)oOrder.OrderTag;
                                    oModel.SplitID = Common.CommonFunctions.GetSplitID(oModel.MessageTag);
                                    Common.CommonFunctions.SyncInstOrderMemory(oOrder.OrderTag,
                                        System.Convert.ToUInt32(oModel.ScripCode), oModel.OrderId.ToString());
                                }
                                else
                                {
                                    // Other tags above the slice bound register the order in the
                                    // slice memories and derive its slice sequence and slice id
                                    // from the tag.
                                    Common.CommonFunctions.UpdateOrderSliceMemories(oOrder.OrderId.ToString(),
                                   oOrder.OrderTag, 1092, oOrder.ScripCode.ToString());
                                    oModel.PartialMsgTag = Common.CommonFunctions.GenerateSliceSequence(oOrder.OrderTag);
                                    oModel.SliceID = Common.CommonFunctions.GenerateSliceID(oOrder.OrderTag);
                                }
                            }
                            #endregion SLICE ORDER
                            else if (oOrder.OrderTag > UtilityLoginDetails.GETInstance.MaxMessageTag)
                            {
                                // Plain tags can only raise MaxMessageTag, so it stays at the
                                // largest such tag seen.
                                UtilityLoginDetails.GETInstance.MaxMessageTag = oOrder.OrderTag;
                            }
                            
                            // Normal downloads are marked Exits. Returned orders are marked Return
                            // and also get a reason text and a cancel time.
                            if (MessageType == 1092)
                                oModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Exits.ToString();
                            else if (MessageType == 1170)
                            {
                                oModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.Return.ToString();
                                string filterType = string.Empty;
                                string reply = string.Empty;
                                // For returned orders the reason code is carried in MinQty. A
                                // value outside the Int16 range throws, and that record is
                                // skipped.
                                oModel.ReplyCode = System.Convert.ToInt16(oOrder.MinQty);
                                CommonFunctions
                                          .GetReasonCodeForReturnedOrders(MessageType, oModel.ReplyCode, out filterType, out reply);
                                oModel.FilterType = filterType;
                                oModel.ReplyText = reply;
                                oModel.Reason = reply;
                                oModel.OrdStatus = reply;
                                // Each part is padded to two digits, so hour 9, minute 5 and
                                // second 3 give "09:05:03", which Convert.ToDateTime reads as that
                                // time on the current date.
                                string L_HH = string.Format("{0:00}", System.Convert.ToDecimal(oOrder.Hour));
                                string L_MM = string.Format("{0:00}", System.Convert.ToDecimal(oOrder.Minute));
                                string L_SS = string.Format("{0:00}", System.Convert.ToDecimal(oOrder.Second));
                                oModel.RRMCancelTime = System.Convert.ToDateTime(L_HH + ":" + L_MM + ":" + L_SS);
                            }
                            oModel.OrderNumber = oOrder.OrderId.ToString();
                            oModel.Price = oOrder.Rate;
                            oModel.TriggerPrice = oOrder.TriggerRate;
                            // Both the original and the pending quantity start from the record's
                            // pending quantity.
                            oModel.OriginalQty = oModel.PendingQuantity = oOrder.PendQty;
                            oModel.RevealQty = oOrder.RevealQty;
                            oModel.OrderRetentionStatus = (Enum.Parse(typeof(Enumerations.Order.RetType), oOrder.Retention.ToString())).ToString();
                            // Enum.GetName returns null when CAClass matches no ClientTypes value.
                            oModel.ClientType = Enum.GetName(typeof(Enumerations.Order.ClientTypes), oOrder.CAClass);
                            oModel.BuySellIndicator = oOrder.BuyOrSell;
                            oModel.Day = oOrder.Day;
                            oModel.Month = oOrder.Month;
                            oModel.Year = oOrder.Year;
                            oModel.Hour = oOrder.Hour;
                            oModel.Minute = oOrder.Minute;
                            oModel.Second = oOrder.Second;
                            oModel.ClientId = oOrder.ClientId?.Trim();
                            oModel.OrderType = oOrder.Type_c;
                            // A limit order with any trigger price other than int.MinValue is
                            // treated as an OCO order with new type "C".
                            if (oModel.OrderType == "L" && oModel.TriggerPrice != -2147483648)
                            {
                                oModel.IsOCOOrder = true;
                                oModel.NewOrderType = "C";
                            }
                            oModel.SenderLocationID = oOrder.LocationId.ToString();
                            oModel.ParticipantCode = oOrder.Cpcode;
                            oModel.Filler_c = oOrder.Filler;
                            oModel.Yield = oOrder.Yield;
                            // The segment must be set here, because the flag, scrip name, symbol
                            // and group lookups below depend on it.
                            if (oModel.IsBOWOrder)
                                oModel.Segment = Common.CommonFunctions.GetSegmentID(oOrder.ScripCode);
                            else
                                oModel.Segment = Common.CommonFunctions.GetSegmentID(oModel.ScripCode);
                            oModel.SegmentFlag = Common.CommonFunctions.SegmentFlag(oModel.Segment);
                            // Time is rebuilt from the model's parts in the same two-digit format,
                            // for example "09:05:03".
                            oModel.Time = string.Format("{0:00}:{1:00}:{2:00}", oModel.Hour, oModel.Minute, oModel.Second);
                            oModel.MessageTag = System.Convert.ToUInt32(oOrder.OrderTag);
                            oModel.ActionBy = oOrder.ActionBy;
                            oModel.IsOnline = oOrder.IsOnline;
                        }

                        if (oModel != null)
                        {
                            #region Additional fields
                            oModel.Exchange = Enumerations.Order.Exchanges.ZALVITRO.ToString();
                            oModel.TickSize = Common.CommonFunctions.GetTickSize(oModel.ScripCode);
                            oModel.MarketLot = System.Convert.ToInt32(Common.CommonFunctions.GetMarketLot(oModel.ScripCode));
                            // PadRight makes the scrip name at least 11 characters wide; longer
                            // names are kept whole.
                            oModel.ScripName = Common.CommonFunctions.GetScripName(oModel.ScripCode, oModel.Exchange, oModel.Segment).PadRight(11, ' ');
                            oModel.Symbol = Common.CommonFunctions.GetScripId(oModel.ScripCode, oModel.Exchange, oModel.Segment).Trim();
                            oModel.Group = Common.CommonFunctions.GetGroupName(oModel.ScripCode, oModel.Exchange, oModel.Segment);
                            oModel.OrderAction = Enumerations.Order.Modes.A.ToString();
                            // The indexer throws when the scrip code is missing from the scrip
                            // master. This skips only the current record.
                            oModel.MarketSegmentID =
                                MasterSharedMemory.objScripMasterDictAll[oModel.ScripCode].MarketSegmentID;
                            oModel.decimalPoint = MasterSharedMemory.objScripMasterDictAll[oModel.ScripCode].Precision;
                            // Yield becomes 0 when it equals Int64.MinValue, Int64.MaxValue or
                            // -1566804069; every other value is kept.
                            if (!(oModel.Yield != Int64.MinValue && oModel.Yield != Int64.MaxValue) || oModel.Yield == -1566804069L)
                            {
                                oModel.Yield = 0L;
                            }
                            #endregion Additional fields
                            // The key is the scrip code, an underscore, then the order id. For
                            // example, scrip 500112 with order 7 gives "500112_7", and that key
                            // identifies the order in OrderDictionary.
                            var key = string.Format("{0}_{1}", oModel.ScripCode, oModel.OrderId);
                            oModel.OrderKey = key;
                            if (MemoryManager.OrderDictionary.ContainsKey(key))
                            {
                                OrderModel oNormalModel = new OrderModel();
                                MemoryManager.OrderDictionary.TryGetValue(key, out oNormalModel);
                                // If the stored order has type P, listeners get RemoveStopLoss and
                                // then Exits for the stored entry. The stored entry stays in place
                                // and is not replaced by the new model.
                                if (oNormalModel.OrderType.ToUpper() == "P")
                                {
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key],Enumerations.OrderExecutionStatus.RemoveStopLoss.ToString ());
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(MemoryManager.OrderDictionary[key], Enumerations.OrderExecutionStatus.Exits.ToString());
                                    if (oModel.IsOnline.ToUpper() == "Y")
                                    {
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oModel,
                                            "Updated To Normal");
                                    }

                                }
                                else
                                {
                                    // Online orders are announced to the messaging window before
                                    // the dictionary changes.
                                    if (oModel.IsOnline.ToUpper() == "Y")
                                    {
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oModel,
                                        "Updated");
                                    }
                                    // The traded quantity and value come from the trades, which
                                    // a later trade download does not add again.
                                    oModel.TradedQty = oNormalModel.TradedQty;
                                    oModel.NetOrderValue = oNormalModel.NetOrderValue;
                                    // The three-argument TryUpdate replaces the entry only while
                                    // it still equals the comparison value read just before. If
                                    // another change lands in between, this update does nothing.
                                    MemoryManager.OrderDictionary.TryUpdate(key, oModel,
                                        MemoryManager.OrderDictionary[key]);
                                }
                               
                            }
                            else
                            {
                                if (oModel.IsOnline.ToUpper() == "Y")
                                {
                                    CommonMessagingWindowVM.ProcessOnlineOrders(oModel,
                                    "Added");
                                }
                                // New keys are added. If another thread adds the same key first,
                                // TryAdd leaves that entry unchanged.
                                MemoryManager.OrderDictionary.TryAdd(key, oModel);
                            }
                            if (MessageType == 1092)
                            {
                                // Listeners get Exits for every normal record, including the P
                                // case above, which has already raised Exits for the stored entry.
                                // Only non-BOW orders go through the ORDDNLD limit check.
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oModel, Enumerations.OrderExecutionStatus.Exits.ToString());
                                if (!oModel.IsBOWOrder)
                                    Common.CommonFunctions.ValidateLimit("ZALVITRO", oModel.Mode, SharedMemories.Limit.ORDDNLD, oModel.Segment,
                                        oModel);
                            }
                            else if (MessageType == 1170)
                                OrderProcessor.OnOrderResponseReceived?.Invoke(oModel, Enumerations.OrderExecutionStatus.Return.ToString());
                        }
                        }
                        catch (Exception ex)
                        {
                            // Logging here lets the loop go on with the next record.
                            Common.ExceptionUtility.LogError(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
        }
    }
}
