/*
 * Builds order-modification requests for two channels and applies the replies to the in-memory
 * order book. The BOW request is filled field by field from the order model and the scrip and
 * client master dictionaries; the exchange request comes from the base class's Convert. Both
 * request paths assign a message tag, back the order up through AddOrderInBackUpMemory, and store
 * the model in the dummy order memory under that tag before converting. ProcessOrderResponse picks
 * the reply type from the global odd-lot flags, rebuilds an OrderModel, sets its internal status
 * and posts it to the messaging window. For accepted codes it also copies the reply's values onto
 * the stored order, and in a finally block it removes the dummy entry for the reply's tag, so each
 * request and its reply are matched through that tag.
 */
using BroadcastHelper;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Implements both the request-side and the response-side processor interfaces, so one instance
    /// both builds the outgoing modify message and handles the reply to it.
    /// </summary>
    public class ModifyOrder : OrderBaseProcessor, IOrderRqProcessor, IOrderRsProcessor
    {
        #region BOW

        /// <summary>
        /// Prepares an order for the BOW channel and returns null when the model is null, when
        /// backup or dummy-memory storage fails, or when any step throws (the exception is only
        /// logged). Side effects happen before conversion: the model's MessageTag and OriginalQty
        /// are changed in place, and the model is stored in dummy memory, even if
        /// PopulateBOWOrderRequest later throws.
        /// </summary>
        public BOWOrderRequest ConvertBOWRequest(OrderModel oOrderModel)
        {
            BOWOrderRequest oBOWOrderRequest = null;
            try
            {
                if (oOrderModel != null)
                {
                    // Split instruction orders take a tag derived from their split ID, so the
                    // reply can be tied back to the split. Every other order draws a fresh tag
                    // from GetOrderMessageTag.
                    if (oOrderModel.SplitID != 0 && oOrderModel.isInstOrder)
                    {
                        oOrderModel.MessageTag = (uint)CommonFunctions.CreateSplitOrderMessageTagMemory(oOrderModel.SplitID);
                        if (oOrderModel.MessageTag == 0)
                        {

                            // MessageTag 0 for Instruction Order doesn't exist.
                        }
                    }
                    else
                        oOrderModel.MessageTag = GetOrderMessageTag();

                    // Storage must succeed before conversion. If the backup add fails, the user is
                    // told through a message box and no request is produced.
                    if (AddOrderInBackUpMemory(oOrderModel.OrderKey))
                    {
                        OrderModel copyOrderModel = new OrderModel();
                        copyOrderModel = MemoryManager.OrderDictionaryBackupMemory[oOrderModel.OrderKey];
                        // OriginalQty is reduced by the quantity already displayed as pending
                        // before it is sent as Qty. For example, OriginalQty 100 with
                        // PendingDisplayQuantity 40 sends 60. This path subtracts for every order
                        // type, unlike ConvertRequest, which skips type "O".
                        oOrderModel.OriginalQty = oOrderModel.OriginalQty - oOrderModel.PendingDisplayQuantity;
                        // The model is stored under its message tag so the reply, which carries
                        // the same tag, can be matched to it. The finally block of
                        // ProcessOrderResponse removes it again.
                        if (AddInDummyOrderMemory(oOrderModel.MessageTag, oOrderModel))
                        {
                            oBOWOrderRequest = PopulateBOWOrderRequest(oOrderModel);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Failed to add order in order memory");
                    }

                }

            }
            catch (Exception ex)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(ex);
            }
            finally
            {

            }
            return oBOWOrderRequest;

        }

        /// <summary>
        /// Maps an OrderModel to a BOWOrderRequest and, as a side effect, writes a request line to
        /// the common messaging window log. It has no exception handling of its own. An Enum.Parse
        /// or Convert failure propagates to ConvertBOWRequest, which logs it and returns null.
        /// </summary>
        private BOWOrderRequest PopulateBOWOrderRequest(OrderModel oOrderModel)
        {

            if (oOrderModel == null)
            {
                return null;
            }
            BOWOrderRequest oBOWOrderRequest = null;
            oBOWOrderRequest = new CommonFrontEnd.Model.BOWMessageStructure.BOWOrderRequest();
            oBOWOrderRequest.ScripCode = oOrderModel.ScripCode;
            // ZALVITRO scrip details are checked first and NSE equity details second. If the scrip is
            // in neither, the token, name and ID stay unset.
            if (MasterSharedMemory.objZalvitroBowScripDetails != null && MasterSharedMemory.objZalvitroBowScripDetails.Count() > 0 && MasterSharedMemory.objZalvitroBowScripDetails.ContainsKey(oOrderModel.ScripCode))
            {
                oBOWOrderRequest.InternalToken = MasterSharedMemory.objZalvitroBowScripDetails[oOrderModel.ScripCode].InternalToken;
                oBOWOrderRequest.Instrname = MasterSharedMemory.objZalvitroBowScripDetails[oOrderModel.ScripCode].ScripName;
                oBOWOrderRequest.ScripId = MasterSharedMemory.objZalvitroBowScripDetails[oOrderModel.ScripCode].ScripId;
            }
            else if (MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO != null && MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.Count() > 0 && MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.ContainsKey(oOrderModel.ScripCode))
            {
                oBOWOrderRequest.InternalToken = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[oOrderModel.ScripCode].InternalToken;
                oBOWOrderRequest.Instrname = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[oOrderModel.ScripCode].ScripName;
                oBOWOrderRequest.ScripId = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[oOrderModel.ScripCode].ScripIdNse;
            }
            // Qty carries the adjusted OriginalQty from ConvertBOWRequest, while TotQty carries
            // the pending quantity.
            oBOWOrderRequest.Qty = oOrderModel.OriginalQty;
            oBOWOrderRequest.RevealQty = oOrderModel.RevealQty;
            oBOWOrderRequest.TotQty = oOrderModel.PendingQuantity;
            oBOWOrderRequest.Price = oOrderModel.Price;
            oBOWOrderRequest.TriggerPrice = oOrderModel.TriggerPrice;
            // Add requests, and orders that have no ID yet, are sent with OrderId "0". The model
            // itself is overwritten, so later uses of oOrderModel.OrderId also see "0".
            if (string.IsNullOrEmpty(oOrderModel.OrderId) || oOrderModel.OrderAction == "A")
                oOrderModel.OrderId = "0";
            oBOWOrderRequest.OrderId = System.Convert.ToInt64(oOrderModel.OrderId);

            // SenderLocationId must be numeric text; otherwise Convert.ToInt64 throws and no
            // request is returned.
            oBOWOrderRequest.LocationId = System.Convert.ToInt64(UtilityLoginDetails.GETInstance.SenderLocationId);
            oBOWOrderRequest.Segment = System.Convert.ToInt16(oOrderModel.SegmentFlag);
            oBOWOrderRequest.ClientId = oOrderModel.ClientId;

            // Zero is the default user ID. It stays zero for "OWN" orders and for clients not
            // found in the BOW client master.
            oBOWOrderRequest.BOW_USId = 0;

            // For any client other than "OWN", the client master is scanned linearly. The first
            // entry whose LoginId equals the order's ClientId supplies the USID and replaces
            // ClientId with FullLoginId. With no match, the raw ClientId is sent.
            if (oOrderModel.ClientId != "OWN")
            {
                if (MasterSharedMemory.objBOWClientMasterDictBase != null && MasterSharedMemory.objBOWClientMasterDictBase.Count > 0)
                {
                    foreach (KeyValuePair<long, BowClientProfilingModel> entry in MasterSharedMemory.objBOWClientMasterDictBase)
                    {
                        if (oOrderModel.ClientId == entry.Value.LoginId)
                        {
                            oBOWOrderRequest.BOW_USId = entry.Value.USID;
                            oBOWOrderRequest.ClientId = entry.Value.FullLoginId;
                            break;
                        }
                    }
                }
            }

            oBOWOrderRequest.CPcode = oOrderModel.ParticipantCode;
            oBOWOrderRequest.AUDCode = oOrderModel.OrderAction;
            oBOWOrderRequest.BuyOrSell = oOrderModel.BuySellIndicator;
            oBOWOrderRequest.OrdType = oOrderModel.OrderType;
            // ClientType and OrderRetentionStatus must be member names of AccountType and RetType.
            // Enum.Parse throws on any other text, including null or empty.
            oBOWOrderRequest.CAClass = System.Convert.ToInt16(Enum.Parse(typeof(AccountType), oOrderModel.ClientType));
            oBOWOrderRequest.MktProtection = System.Convert.ToInt16(oOrderModel.ProtectionPercentage);
            oBOWOrderRequest.Retention = System.Convert.ToInt16(Enum.Parse(typeof(RetType), oOrderModel.OrderRetentionStatus));
            oBOWOrderRequest.MessageTag = oOrderModel.MessageTag;
            oBOWOrderRequest.SeriesGrpName = oOrderModel.Group;
            oBOWOrderRequest.FillerB1 = 0;
            // Only orders whose Segment string equals the NDerivative enum name get expiry,
            // strike, option type, underlying and instrument type. Other segments leave these
            // fields at their defaults.
            if (oOrderModel.Segment == ScripSegment.NDerivative.ToString())
            {
                //Expiry date comes from order form always in yyyyMMdd Format , need not using convertor to convert
                oBOWOrderRequest.ExpiryDate = oOrderModel.ExpiryDate;

                oBOWOrderRequest.StrikePrice = oOrderModel.StrikePrice;
                oBOWOrderRequest.OptionType = oOrderModel.OptionType;
                oBOWOrderRequest.UnderLyingAsset = oOrderModel.UnderLyingAsset;
                oBOWOrderRequest.InstrumentType = oOrderModel.InstrumentType;
            }

            //added for mkt lot orders
            if (oBOWOrderRequest.FillerB1 == 2)
            {
                if (string.IsNullOrWhiteSpace(oOrderModel.NewOrderType))
                {
                    if (oOrderModel.OrderType == "L" || oOrderModel.OrderType == "K")
                    {
                        oBOWOrderRequest.TriggerPrice = int.MinValue;
                    }
                    if (oOrderModel.OrderType == "G")
                    {
                        oBOWOrderRequest.Price = int.MinValue;
                        oBOWOrderRequest.TriggerPrice = int.MinValue;
                    }
                }
                else if (oOrderModel.NewOrderType == "C")
                {
                    oBOWOrderRequest.OrdType = "L";
                }
                else if (oOrderModel.NewOrderType == "M")
                {
                    oBOWOrderRequest.Price = int.MinValue;
                    oBOWOrderRequest.OrdType = "P";
                }
            }


            // A messaging-window entry is assembled alongside the request. It is stamped with the
            // local HH:mm:ss time and categorised as an order request.
            CommonMessagingWindowModel oCMW = new CommonMessagingWindowModel();
            oCMW.Time = DateTime.Now.ToString("HH:mm:ss");
            oCMW.MessageType = 1025;
            oCMW.CollatedCat = "Request";
            oCMW.Category = "Ord";

            string scripId = CommonFunctions.GetScripId(oOrderModel.ScripCode, "ZALVITRO");

            string sAction = string.Empty;
            // The order is pushed to the online-orders view as "Request Sent" only while
            // BowProcessor.BowReqStatus is false.
            if (!BowProcessor.BowReqStatus)
            {
                CommonMessagingWindowVM.ProcessOnlineOrdersRequest(oOrderModel, "Request Sent");
            }

            string sPrice = string.Empty;
            // Market orders ("G") display "Mkt". Other orders scale the integer price down by the
            // scrip's precision. For example, Price 12345 with precision 2 gives 12345 / 100 =
            // 123.45, formatted as "123.45".
            if (oOrderModel.OrderType == "G")
                sPrice = "Mkt";
            else
            {
                int precision = MasterSharedMemory.objScripMasterDictAll[oOrderModel.ScripCode].Precision;
                sPrice = string.Format("{0:0.00}", ((System.Convert.ToInt32(oOrderModel.Price) / Math.Pow(10, precision)))).ToString(); ;
            }


            if (oOrderModel.OrderAction == "A")
            {
                sAction = "Add";
                oCMW.Message = scripId + " - " + oOrderModel.PendingQuantity.ToString() + "@" + sPrice + " " + oOrderModel.ClientId + " : \"Req: " + sAction + "\"";
            }
            else
            {
                if (oOrderModel.OrderAction == "U")
                    sAction = "Update";
                else if (oOrderModel.OrderAction == "D")
                    sAction = "Delete";
                oCMW.Message = scripId + " - " + oOrderModel.PendingQuantity.ToString() + "@" + sPrice + " " + oOrderModel.ClientId + " " + oBOWOrderRequest.OrderId.ToString() + " : \"Req: " + sAction + "\"";
            }


            // Only the CMW model is passed. The message-inbox and order arguments are defaults, so
            // this call logs just the request line.
            MainWindowVM.WriteLogFiles("CMW", default(MsginboxModel), oCMW, default(OrderModel));

            return oBOWOrderRequest;
        }

        #endregion

        #region Converters
        /// <summary>
        /// Exchange-channel counterpart of ConvertBOWRequest, with the same tag, backup and
        /// dummy-memory steps. It differs in that the base class Convert builds the message and the
        /// quantity adjustment depends on the backed-up order's type. It returns null on null
        /// input, on storage failure, or after logging an exception.
        /// </summary>
        public EorderBaseRequest ConvertRequest(OrderModel oOrderModel)
        {
            EorderBaseRequest oEOrderRequest = null;

            try
            {
                if (oOrderModel != null)
                {
                    if (oOrderModel.SplitID != 0 && oOrderModel.isInstOrder)
                    {
                        oOrderModel.MessageTag = (uint)CommonFunctions.CreateSplitOrderMessageTagMemory(oOrderModel.SplitID);
                        if (oOrderModel.MessageTag == 0)
                        {

                            // MessageTag 0 for Instruction Order doesn't exist.
                        }
                    }
                    else
                    {
                        oOrderModel.MessageTag = GetOrderMessageTag();
                    }
                    if (AddOrderInBackUpMemory(oOrderModel.OrderKey))
                    {
                        // The order is read back from the backup memory just populated. Its
                        // OrderType, not the incoming model's, decides whether the quantity is
                        // adjusted.
                        OrderModel copyOrderModel = new OrderModel();
                        copyOrderModel = MemoryManager.OrderDictionaryBackupMemory[oOrderModel.OrderKey];
                        // For backed-up orders of type "O", OriginalQty is sent unchanged. For all
                        // other types it is reduced by PendingDisplayQuantity. For example, 500 -
                        // 200 gives 300.
                        if (copyOrderModel.OrderType != "O")
                            oOrderModel.OriginalQty = oOrderModel.OriginalQty - oOrderModel.PendingDisplayQuantity;
                        if (AddInDummyOrderMemory(oOrderModel.MessageTag, oOrderModel))
                        {
                            oEOrderRequest = Convert(oOrderModel);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Failed to add order in order memory");
                    }
                }

            }
            catch (Exception ex)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(ex);
            }
            finally
            {

            }
            return oEOrderRequest;
        }
        #endregion

        /// <summary>
        /// Handles the reply to a modification. MemoryManager.isOddLotOrder and
        /// MemoryManager.OddLotBuySell choose which concrete reply type the reply is cast to, so
        /// they must describe the request that produced this reply. An invalid cast or any other
        /// exception is logged and swallowed, and the finally block still clears the dummy entry.
        /// </summary>
        public void ProcessOrderResponse(EorderBaseReply oOrderReply)
        {
            try
            {
                // key stays empty on rejected replies. That later skips the parked-trade check,
                // which needs a ScripCode_OrderId key.
                string key = string.Empty;
                if (oOrderReply != null)
                {
                    OrderModel oOrderModel = new OrderModel();
                    if (!MemoryManager.isOddLotOrder)
                    {
                        // Codes 0, -784 and -265 count as accepted. Any other code takes the
                        // rejection branch.
                        if (new int[] { 0, -784, -265 }.Any(x => x == ((EOrderReply)oOrderReply).ReplyCode)) // Success (0) || RRM Squreoff (-784) || Deleted (-265)
                        {
                            oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                            // key matches the OrderDictionary key format. For example, ScripCode
                            // 500325 and OrderId "987" give "500325_987".
                            key = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);
                            if (oOrderModel.IsBOWOrder)
                            {
                                // ActionBy is filled only when the reply leaves it empty. It takes
                                // the BOW user ID in upper case, cut at the first dash: "abc-01"
                                // becomes "ABC".
                                if (string.IsNullOrEmpty(oOrderModel.ActionBy))
                                {
                                    if (LoginScreenVM.GETInstanceLogin.BOWUserID.Contains('-'))
                                    {
                                        oOrderModel.ActionBy = LoginScreenVM.GETInstanceLogin.BOWUserID.Split('-')[0].ToUpper();
                                    }
                                    else
                                    {
                                        oOrderModel.ActionBy = LoginScreenVM.GETInstanceLogin.BOWUserID.ToUpper();
                                    }

                                    // Scrips with no dummy-to-BOW token mapping use -1. The lookup
                                    // key then becomes, for example, "987_-1".
                                    long BITSInternalToken = -1;
                                    if (BroadcastMaster.BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary.ContainsKey(oOrderModel.ScripCode))
                                        BITSInternalToken = BroadcastMaster.BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary[oOrderModel.ScripCode];

                                    string BowReponseKey = oOrderModel.OrderId.ToString() + "_" + BITSInternalToken.ToString();

                                    // When a dummy BOW order entry exists for OrderId_token, its
                                    // BITSInternalOrderId is set to its own InternalOrderId.
                                    if (BroadcastMaster.BroadcastMasterMemory.DummyBOWOrderDetailsDictionary.ContainsKey(BowReponseKey))
                                    {
                                        BroadcastMaster.BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[BowReponseKey].BITSInternalOrderId = BroadcastMaster.BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[BowReponseKey].InternalOrderId;
                                    }
                                }
                            }

                            // Type "P" orders are marked StopExist and all others Exits. The
                            // messaging label then depends on the order: OCO first, then block
                            // deal ("K"), then a plain update.
                            if (oOrderModel.ReplyCode == 0)
                            {
                                if (oOrderModel.OrderType == "P")
                                    oOrderModel.InternalOrderStatus = OrderExecutionStatus.StopExist.ToString();
                                else
                                {
                                    oOrderModel.InternalOrderStatus = OrderExecutionStatus.Exits.ToString();
                                }


                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
                                if (oOrderModel.IsOCOOrder)
                                    CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "OCO " + OrderEvents.Updated.ToString());
                                else if (oOrderModel.OrderType == "K")
                                    CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Block Deal " + OrderEvents.Updated.ToString());
                                else
                                    CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, OrderEvents.Updated.ToString());
                            }
                            else if (oOrderModel.ReplyCode == -784) // RRM Squreoff
                            {
                                if (oOrderModel.OrderType == "P")
                                    oOrderModel.InternalOrderStatus = OrderExecutionStatus.StopExist.ToString();
                                else
                                {
                                    oOrderModel.InternalOrderStatus = OrderExecutionStatus.Exits.ToString();
                                }
                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
                                oOrderModel.IsRRMOrder = true;
                                CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                            }
                            else if (oOrderModel.ReplyCode == -265)
                            {
                                oOrderModel.InternalOrderStatus = OrderExecutionStatus.Deleted.ToString();
                                CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, OrderEvents.Deleted.ToString());
                            }

                            // Runs for all three accepted codes, so the stored order takes on the
                            // reply's values, including the Deleted status for -265.
                            ModifyOldValueSameAsRequest(key, oOrderModel);

                        }
                        else
                        {
                            // Rejected modification. The order is kept live rather than failed: a
                            // stop-loss order keeps RstopExist, Exits or Executed if it already
                            // has one and otherwise becomes StopExist, while any other order
                            // becomes Exits. OrderDictionary is not updated on this path, so the
                            // stored order keeps its earlier values.
                            oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                            if (oOrderModel.IsStopLossOrder)
                            {
                                if (!(oOrderModel.InternalOrderStatus == OrderExecutionStatus.RstopExist.ToString()
                                    || oOrderModel.InternalOrderStatus == OrderExecutionStatus.Exits.ToString()
                                    || oOrderModel.InternalOrderStatus == OrderExecutionStatus.Executed.ToString()))
                                {
                                    oOrderModel.InternalOrderStatus = OrderExecutionStatus.StopExist.ToString();
                                }
                            }
                            else
                            {
                                oOrderModel.InternalOrderStatus = OrderExecutionStatus.Exits.ToString();
                            }
                            if (oOrderModel.IsBatchOrder)
                                PopulateBatchOrderOnResponse(oOrderModel);
							RemoveFromDummyOrderMemory(oOrderModel.MessageTag);
                            CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                        }

                    }
                    else
                    {
                        // Odd-lot buy replies are read as EUpdateOddBuyOrderReply, using
                        // ReplyCode_s for the accept check.
                        if (MemoryManager.OddLotBuySell == "B")
                        {
                            if (new int[] { 0, -784, -265 }.Any(x => x == ((EUpdateOddBuyOrderReply)oOrderReply).ReplyCode_s))
                            {
                                oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                key = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);

                                // Within the accepted codes, the model's ReplyCode decides the
                                // branch. Zero or negative updates the stored order as an odd-lot
                                // modification. A positive code is treated like a rejection and
                                // only clears the dummy entry.
                                if (oOrderModel.ReplyCode <= 0)
                                {
                                    if (oOrderModel.OrderType == "P")
                                        oOrderModel.InternalOrderStatus = OrderExecutionStatus.StopExist.ToString();
                                    else
                                    {
                                        oOrderModel.InternalOrderStatus = OrderExecutionStatus.Exits.ToString();
                                    }

                                    if (oOrderModel.IsBatchOrder)
                                        PopulateBatchOrderOnResponse(oOrderModel);
                                    if (oOrderModel.IsOCOOrder)
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "OCO " + OrderEvents.Updated.ToString());
                                    else
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Odd Lot " + OrderEvents.Updated.ToString());

                                    ModifyOldValueSameAsRequest(key, oOrderModel);
                                }
                                else
                                {
                                    oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                    oOrderModel.InternalOrderStatus = OrderExecutionStatus.Exits.ToString();

                                    if (oOrderModel.IsBatchOrder)
                                        PopulateBatchOrderOnResponse(oOrderModel);
									RemoveFromDummyOrderMemory(oOrderModel.MessageTag);
                                    CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                                }
                            }
                            else
                            {
                                // A rejected odd-lot buy reply raises
                                // OrderProcessor.OnOrderResponse for the pending order-entry
                                // window. It does not set an internal status.
                                oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                OrderProcessor.OnOrderResponse?.Invoke(oOrderModel, WindowName.Pending_OE.ToString());
                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
								RemoveFromDummyOrderMemory(oOrderModel.MessageTag);
                                CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                            }
                        }
                        else if (MemoryManager.OddLotBuySell == "S")
                        {
                            if (new int[] { 0, -784, -265 }.Any(x => x == ((EUpdateOddSellOrderReply)oOrderReply).ReplyCode_s))
                            {
                                oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                key = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);

                                if (oOrderModel.ReplyCode <= 0)
                                {
                                    if (oOrderModel.OrderType == "P")
                                        oOrderModel.InternalOrderStatus = OrderExecutionStatus.StopExist.ToString();
                                    else
                                    {
                                        oOrderModel.InternalOrderStatus = OrderExecutionStatus.Exits.ToString();
                                    }

                                    if (oOrderModel.IsBatchOrder)
                                        PopulateBatchOrderOnResponse(oOrderModel);
                                    if (oOrderModel.IsOCOOrder)
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "OCO " + OrderEvents.Updated.ToString());
                                    else
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Odd Lot " + OrderEvents.Updated.ToString());
                                    ModifyOldValueSameAsRequest(key, oOrderModel);
                                }
                            }
                            else
                            {
                                oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                oOrderModel.InternalOrderStatus = OrderExecutionStatus.Exits.ToString();

                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
								RemoveFromDummyOrderMemory(oOrderModel.MessageTag);
                                CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                            }
                        }
                    }
                    // These common steps run after every branch, including on an empty model. The
                    // stop-loss event is signalled for type "P" orders and for ScreenId 9.
                    TakeActionOnReplyCode(oOrderModel);
                    if (oOrderModel.OrderType == "P" || oOrderModel.ScreenId == 9)
                    {
                        CommonFrontEnd.ViewModel.Order.StopLossOrderVM.StopLossEvent?.Set();
                    }
                    // Parked online trades are checked only when an accepted reply produced a key
                    // and some trades are parked.
                    if (MemoryManager.OnlineTradesParkMemory.Count > 0 && !string.IsNullOrEmpty(key))
                    {
                        CheckOnlineParkedTradesMemoryWithOrders(key);
                    }

                    MainWindowVM.WriteLogFiles("Order", null, null, oOrderModel);
                }
            }
            catch (Exception ex)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
                // The dummy entry for the reply's tag is removed even after an exception. On
                // rejection paths it was already removed above, so the removal runs a second time
                // for the same tag.
                if (oOrderReply != null)
                    RemoveFromDummyOrderMemory(oOrderReply.MessageTag);
            }
        }

        /// <summary>
        /// Builds an update-type MainInstructionModel for a split instruction. Quantities come from
        /// MainWindowVM.InstructionMemory at splitID, and member and trader IDs come from the login
        /// details. The indexer and Convert calls need splitID to be present and the IDs to be
        /// numeric. OrderDate is the order's Day, Month and Year joined by dashes, followed by its
        /// Time.
        /// </summary>
        private MainInstructionModel GetSplitInstructionDetails(int splitID, OrderModel oOrderModel)
        {
            long OrderQty = System.Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[splitID].Quantity);
            long PendingQty = System.Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[splitID].PendingQuantity);
            long TransQty = System.Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[splitID].TransmittedQty);
            int boltMember = System.Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
            int boltTrader = System.Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
            string orderTime = string.Format("{0}-{1}-{2} {3}", oOrderModel.Day, oOrderModel.Month, oOrderModel.Year, oOrderModel.Time);
            MainInstructionModel oMainInstructionModel = new MainInstructionModel
            {
                SplitInstructionID = splitID,
                Quantity = System.Convert.ToString(OrderQty),
                PendingQuantity = PendingQty,
                TransmittedQty = TransQty,
                BoltMember = boltMember,
                BoltTrader = boltTrader,
                RequestType = "Update",
                OrderDate = orderTime
            };
            return oMainInstructionModel;
        }

        /// <summary>
        /// Copies the reply's values field by field onto the stored OrderDictionary entry, so
        /// existing references to that object see the change. A key that is not present leaves the
        /// dictionary untouched.
        /// </summary>
        private void ModifyOldValueSameAsRequest(string key, OrderModel oOrderModel)
        {
            if (MemoryManager.OrderDictionary.ContainsKey(key))
            {
                MemoryManager.OrderDictionary[key].Year = oOrderModel.Year;
                MemoryManager.OrderDictionary[key].Day = oOrderModel.Day;
                MemoryManager.OrderDictionary[key].Month = oOrderModel.Month;
                MemoryManager.OrderDictionary[key].Hour = oOrderModel.Hour;
                MemoryManager.OrderDictionary[key].Minute = oOrderModel.Minute;
                MemoryManager.OrderDictionary[key].Second = oOrderModel.Second;
                MemoryManager.OrderDictionary[key].Msecond = oOrderModel.Msecond;
                MemoryManager.OrderDictionary[key].Time = oOrderModel.Time;
                MemoryManager.OrderDictionary[key].OrdStatus = oOrderModel.OrdStatus;
                MemoryManager.OrderDictionary[key].OrderNumber = oOrderModel.OrderNumber;
                MemoryManager.OrderDictionary[key].OrderId = oOrderModel.OrderId;
                MemoryManager.OrderDictionary[key].ExecType = oOrderModel.ExecType;
                MemoryManager.OrderDictionary[key].ReplyCode = oOrderModel.ReplyCode;
                MemoryManager.OrderDictionary[key].ReplyText = oOrderModel.ReplyText;
                // Reason takes the reply text, the same value as ReplyText.
                MemoryManager.OrderDictionary[key].Reason = oOrderModel.ReplyText;
                MemoryManager.OrderDictionary[key].OrderType = oOrderModel.OrderType;
                MemoryManager.OrderDictionary[key].ProductComplex = oOrderModel.ProductComplex;
                MemoryManager.OrderDictionary[key].Yield = oOrderModel.Yield;
                MemoryManager.OrderDictionary[key].OrderKey = oOrderModel.OrderKey;
                MemoryManager.OrderDictionary[key].OriginalQty = oOrderModel.OriginalQty;
                MemoryManager.OrderDictionary[key].PendingQuantity = oOrderModel.PendingQuantity;
                MemoryManager.OrderDictionary[key].ClientId = oOrderModel.ClientId;
                MemoryManager.OrderDictionary[key].OrderRetentionStatus = oOrderModel.OrderRetentionStatus;
                MemoryManager.OrderDictionary[key].Segment = oOrderModel.Segment;
                MemoryManager.OrderDictionary[key].BuySellIndicator = oOrderModel.BuySellIndicator;
                MemoryManager.OrderDictionary[key].RevealQty = oOrderModel.RevealQty;
                MemoryManager.OrderDictionary[key].ScripCode = oOrderModel.ScripCode;
                // ScripCodeID is filled from the reply's Symbol, not from a scrip code.
                MemoryManager.OrderDictionary[key].ScripCodeID = oOrderModel.Symbol;
                MemoryManager.OrderDictionary[key].Group = oOrderModel.Group;
                MemoryManager.OrderDictionary[key].Price = oOrderModel.Price;
                MemoryManager.OrderDictionary[key].TriggerPrice = oOrderModel.TriggerPrice;
                MemoryManager.OrderDictionary[key].InternalOrderStatus = oOrderModel.InternalOrderStatus;
                MemoryManager.OrderDictionary[key].ActionBy = oOrderModel.ActionBy;
                // For Debt orders, a Yield of long.MinValue or long.MaxValue is stored as 0. This
                // check reads the stored Segment, so it must come after Segment is copied above.
                if (MemoryManager.OrderDictionary[key].Segment == ScripSegment.Debt.ToString())
                {
                    if (oOrderModel.Yield == long.MinValue || oOrderModel.Yield == long.MaxValue)
                    {
                        MemoryManager.OrderDictionary[key].Yield = 0;
                    }
                }
                MemoryManager.OrderDictionary[key].ClientType = oOrderModel.ClientType;
                MemoryManager.OrderDictionary[key].ParticipantCode = oOrderModel.ParticipantCode;
                MemoryManager.OrderDictionary[key].MessageTag = oOrderModel.MessageTag;
            }
        }
    }
}
