/*
 * Turns downloaded stop-loss and return-stop-loss order records into OrderModel entries in
 * MemoryManager.OrderDictionary. The same routine serves both message types: 1173 here and 1097
 * from OrderStopLossPersonalDownload. It updates download counters, fills each model from the
 * record and scrip master lookups, and adds or replaces the entry keyed by scrip code and order
 * id. It then keeps the pending-order view model and online messages in step and raises
 * OrderProcessor.OnOrderResponseReceived. Convert only builds the EOrderRetStopLossRequest header
 * for sending.
 */
using BroadcastMaster;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.PersonalDownload;
using System;
using System.Linq;
using System.Windows;


namespace CommonFrontEnd.Processor.Order
{

    public class OrderRetStopPersonalDownload : IOrderRequestProcessor, IPersonalProcessor
    {
        public EorderBaseRequest Convert(OrderNomralRequest oOrderRequest)
        {
            OrderNomralRequest oData = oOrderRequest;
            // Created before the try, so a null request still returns this object with default
            // time and tag fields after the error is logged.
            EOrderRetStopLossRequest oBufModel = new EOrderRetStopLossRequest();

            try
            {
                oBufModel.Hour = oData.Hour;
                oBufModel.Minute = oData.Minute;
                oBufModel.Second = oData.Second;
                oBufModel.Filler = oData.Filler;
                oBufModel.MessageTag = oData.MessageTag;
            }
            catch (Exception e)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
            }
            return oBufModel;
        }

        public void ProcessResponse(EorderBaseReply oEorderBaseReply)
        {
            try
            {

                // 1173 selects the return-stop-loss cast, counters and RstopExist status in the
                // shared routine.
                ProcessRetStopandStopLossOrders(oEorderBaseReply, 1173);

            }
            catch (Exception e)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
            }
        }

        /// <summary>
        /// Any message type other than 1173 or 1097 leaves the reply null, and nothing is
        /// processed. If the reply is not the expected class, the as-cast yields null and reading
        /// NoOfRecords throws to the outer catch.
        /// </summary>
        internal static void ProcessRetStopandStopLossOrders(EorderBaseReply oEorderBaseReply, int MessageType)
        {
            try
            {
                EOrderNomralUMS oEOrderRetUMS = null;
                if (MessageType == 1173)
                {
                    oEOrderRetUMS = oEorderBaseReply as CommonFrontEnd.Model.ETIMessageStructure.EOrderRetStopLossUMS;
                    // Counters grow by the header's NoOfRecords before any record is handled. For
                    // example, two replies of 30 and 20 records leave 50, even if some records
                    // fail later.
                    MainWindowVM.objLogOnStatus[UtilityLoginDetails.GETInstance.SegmentIndex].RetSLOrdersDwnldCount += (int)oEOrderRetUMS.NoOfRecords;
                    PersonalDownloadVM.GetInstance.ReturnStopLossOrdersCount += (int)oEOrderRetUMS.NoOfRecords;
                }
                else if (MessageType == 1097)
                {
                    oEOrderRetUMS = oEorderBaseReply as CommonFrontEnd.Model.ETIMessageStructure.EOrderStopLossUMS;
                    MainWindowVM.objLogOnStatus[UtilityLoginDetails.GETInstance.SegmentIndex].StopLossDwnldCount += (int)oEOrderRetUMS.NoOfRecords;
                    PersonalDownloadVM.GetInstance.StopLossOrdersCount += (int)oEOrderRetUMS.NoOfRecords;
                }


                    if (oEOrderRetUMS != null)
                    {
                        if (oEOrderRetUMS.lstEOrderNomralUMSGrp != null && oEOrderRetUMS.lstEOrderNomralUMSGrp.Count > 0)
                        {
                            OrderModel oOrderModel;
                            int length = oEOrderRetUMS.lstEOrderNomralUMSGrp.Count;
                            // Each record has its own try, so a bad record is logged and the loop
                            // continues with the next one.
                            for (int i = 0; i < length; i++)
                            {
                                try
                                {
                                oOrderModel = new OrderModel();
                                oOrderModel.MessageTag = oEOrderRetUMS.MessageTag;
                            CommonFrontEnd.Model.ETIMessageStructure.EOrderStopLossUMSGrp eorderNormalUMSGrp = new EOrderStopLossUMSGrp();
                            // The explicit cast throws if a group item is not an
                            // EOrderStopLossUMSGrp. The catch then skips that record.
                            eorderNormalUMSGrp = (EOrderStopLossUMSGrp)oEOrderRetUMS.lstEOrderNomralUMSGrp[i];
                            if (eorderNormalUMSGrp != null)
                            {
                                // A scrip code with no internal token gives -1, so the key
                                // becomes, for example, "1001_-1".
                                long lToken = -1;
                                if (BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary.ContainsKey(eorderNormalUMSGrp.ScripCode))
                                    lToken = BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary[eorderNormalUMSGrp.ScripCode];
                                string strKey = eorderNormalUMSGrp.SLOrderId + "_" + lToken;
                                if (BroadcastMasterMemory.DummyBOWOrderDetailsDictionary.ContainsKey(strKey))
                                {
                                    BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[strKey].BITSInternalOrderId = BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[strKey].InternalOrderId;
                                    // A tag of -99999 is replaced by a fresh tag, which is stored
                                    // both on the record and on the matching BOW order details
                                    // entry.
                                    if (eorderNormalUMSGrp.OrderTag == -99999)
                                    {
                                        eorderNormalUMSGrp.OrderTag = (int)MemoryManager.GetMesageTag();
                                        BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[strKey].MessageTag = (uint)eorderNormalUMSGrp.OrderTag;
                                    }
                                }

                                // Keeps MaxMessageTag at the highest tag seen. For example, tags
                                // 5, 12 and 9 leave 12.
                                if (eorderNormalUMSGrp.OrderTag > UtilityLoginDetails.GETInstance.MaxMessageTag)
                                    UtilityLoginDetails.GETInstance.MaxMessageTag = eorderNormalUMSGrp.OrderTag;


                                if (MessageType == 1173)
                                {
                                    oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.RstopExist.ToString();
                                }
                                else if (MessageType == 1097)
                                {
                                    oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.StopExist.ToString();
                                    oOrderModel.IsStopLossOrder = true;
                                }

                                if (UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                                {
                                    oOrderModel.IsBOWOrder = true;
                                }


                                oOrderModel.ScripCode = eorderNormalUMSGrp.ScripCode;
                                oOrderModel.OrderId = eorderNormalUMSGrp.SLOrderId.ToString();
                                oOrderModel.OrderNumber = eorderNormalUMSGrp.SLOrderId.ToString();
                                oOrderModel.Price = eorderNormalUMSGrp.LmtRate;
                                oOrderModel.TriggerPrice = eorderNormalUMSGrp.TrgRate;
                                // A newly downloaded order has nothing executed yet, so pending
                                // and original quantity both start at the record quantity.
                                oOrderModel.PendingQuantity = oOrderModel.OriginalQty = eorderNormalUMSGrp.Qty;
                                oOrderModel.RevealQty = eorderNormalUMSGrp.RevealQty;
                                // Enum.Parse throws on a retention or client-class value not in
                                // the enum; the catch then skips only this record.
                                oOrderModel.OrderRetentionStatus = Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.Order.RetType), eorderNormalUMSGrp.Retention.ToString()).ToString();
                                oOrderModel.ClientType = Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.Order.ClientTypes), eorderNormalUMSGrp.CAClass.ToString()).ToString();
                                oOrderModel.BuySellIndicator = eorderNormalUMSGrp.BuyOrSell;
                                oOrderModel.OrderType = eorderNormalUMSGrp.Type;
                                oOrderModel.Hour = eorderNormalUMSGrp.Hour;
                                oOrderModel.Minute = eorderNormalUMSGrp.Minute;
                                oOrderModel.Second = eorderNormalUMSGrp.Second;
                                oOrderModel.ClientId = eorderNormalUMSGrp.ClientId;
                                oOrderModel.SenderLocationID = eorderNormalUMSGrp.LocationId.ToString();
                                oOrderModel.ParticipantCode = eorderNormalUMSGrp.Cpcode;
                                oOrderModel.Filler_c = eorderNormalUMSGrp.Filler;
                                oOrderModel.Segment = CommonFunctions.GetSegmentID(oOrderModel.ScripCode);
                                oOrderModel.SegmentFlag = CommonFunctions.SegmentFlag(oOrderModel.Segment);
                                // Each part is padded to two digits. For example, 9, 5 and 3
                                // become "09:05:03".
                                oOrderModel.Time = string.Format("{0:00}:{1:00}:{2:00}", oOrderModel.Hour, oOrderModel.Minute, oOrderModel.Second);
                                  // A type-P order whose limit price equals int.MinValue is shown
                                  // with NewOrderType "C".
                                  if (oOrderModel != null && !string.IsNullOrWhiteSpace(oOrderModel.OrderType) && oOrderModel.OrderType == "P" && oOrderModel.Price == -2147483648)
                                  {
                                    oOrderModel.NewOrderType = "C";
                                  }
                                oOrderModel.ActionBy = eorderNormalUMSGrp.ActionBy;
                                oOrderModel.IsOnline = eorderNormalUMSGrp.IsOnline;
                            }
                            if (oOrderModel != null)
                            {
                                oOrderModel.Exchange = CommonFrontEnd.Common.Enumerations.Order.Exchanges.ZALVITRO.ToString();
                                oOrderModel.TickSize = CommonFunctions.GetTickSize(oOrderModel.ScripCode);
                                oOrderModel.MarketLot = System.Convert.ToInt32(CommonFunctions.GetMarketLot(oOrderModel.ScripCode));
                                // The scrip name is right-padded to 11 characters. For example,
                                // "ABC" gets eight trailing spaces.
                                oOrderModel.ScripName = CommonFunctions.GetScripName(oOrderModel.ScripCode, "ZALVITRO", oOrderModel.Segment).PadRight(11, ' ');
                                oOrderModel.Symbol = CommonFunctions.GetScripId(oOrderModel.ScripCode, "ZALVITRO", oOrderModel.Segment).Trim();
                                oOrderModel.Group = CommonFunctions.GetGroupName(oOrderModel.ScripCode, "ZALVITRO", oOrderModel.Segment);

                                oOrderModel.OrderAction = Common.Enumerations.Order.Modes.A.ToString();
                                // Extreme long values are shown as 0. The specific price constant
                                // below is also reset to 0.
                                if (oOrderModel.Yield == long.MinValue || oOrderModel.Yield == long.MaxValue)
                                {
                                    oOrderModel.Yield = 0;
                                }
                                if (oOrderModel.Price == -2077252342)
                                {
                                    oOrderModel.Price = 0;
                                }
                                // Orders are keyed by scrip code and order id. For example, scrip
                                // 500325 with order 1001 gives "500325_1001".
                                string sKey = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);
                                oOrderModel.OrderKey = sKey;
                                if (MemoryManager.OrderDictionary.ContainsKey(sKey))
                                {
                                    OrderModel oTempOrderModel = new OrderModel();
                                    MemoryManager.OrderDictionary.TryGetValue(sKey, out oTempOrderModel);
                                    // An existing entry whose type is not "P" is fully replaced.
                                    // Its row is removed from the pending-order collection and key
                                    // map before the new model is added.
                                    if (oTempOrderModel.OrderType.ToUpper() != "P")
                                    {
                                        MemoryManager.OrderDictionary.TryRemove(sKey, out oTempOrderModel);
                                        PendingOrderClassic oPendingOrderClassic = Application.Current.Windows.OfType<PendingOrderClassic>().FirstOrDefault();
                                        // If no PendingOrderClassic window is open, one is created
                                        // and hidden before the view model is changed.
                                        if (oPendingOrderClassic == null)
                                        {
                                            oPendingOrderClassic = new PendingOrderClassic();
                                            oPendingOrderClassic.Hide();
                                        }
                                        PendingOrderClassicVM.GETInstance.RemoveOrderFromCollection(oTempOrderModel);

                                        if (PendingOrderClassicVM.GETInstance.PendingOrderKeyInfo.ContainsKey(oOrderModel.OrderKey)) PendingOrderClassicVM.GETInstance.PendingOrderKeyInfo.Remove(oOrderModel.OrderKey);

                                        MemoryManager.OrderDictionary.TryAdd(sKey, oOrderModel);
                                        if (oOrderModel.IsOnline.ToUpper() == "Y")
                                        {
                                            CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Updated To StopLoss");
                                        }
                                    }
                                    else
                                    {
                                        if (oOrderModel.IsOnline.ToUpper() == "Y")
                                        {
                                            CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Updated");
                                        }
                                        // The comparison value is read just before the call, so
                                        // the update fails only if another thread changes the
                                        // entry in between.
                                        MemoryManager.OrderDictionary.TryUpdate(sKey, oOrderModel, MemoryManager.OrderDictionary[sKey]);
                                    }
                                }
                                else
                                {
                                    if (oOrderModel.IsOnline.ToUpper() == "Y")
                                    {
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Added");
                                    }
                                    MemoryManager.OrderDictionary.TryAdd(sKey, oOrderModel);
                                }

                                // Listeners get the status that matches the message type. Only
                                // non-BOW stop-loss orders from 1097 are also checked against the
                                // order-download limit.
                                if (MessageType == 1173)
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.RstopExist.ToString());
                                else if (MessageType == 1097)
                                {
                                    OrderProcessor.OnOrderResponseReceived?.Invoke(oOrderModel, CommonFrontEnd.Common.Enumerations.OrderExecutionStatus.StopExist.ToString());
                                    if (!oOrderModel.IsBOWOrder) CommonFunctions.ValidateLimit("ZALVITRO", oOrderModel.Mode, Limit.ORDDNLD, oOrderModel.Segment, oOrderModel);
                                }
                            }


                                }
                                catch (Exception e)
                                {
                                    CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
                                }
                        }
                    }
                    }

                }
                catch (Exception e)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
            }

        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor on the runtime type. A
        /// missing constructor or a null argument is logged instead of thrown.
        /// </summary>
        private static void AssignValues(ref OrderModel omodel, object oEOrderStopLossUMSGrp)
        {
            try
            {
                Type typeOfoOrder = oEOrderStopLossUMSGrp.GetType();
                object oEorder = Activator.CreateInstance(typeOfoOrder);
            }
            catch (Exception e)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
            }
        }
    }
}
