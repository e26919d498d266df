/*
 * Builds outgoing order requests and handles the reply to an order add. Both request builders
 * first give the model a message tag, which comes from split memory, slice memory or a fresh tag.
 * They then clear identifiers on adds and store the model in the dummy order memory under that
 * tag, and only after that build the request. ProcessOrderResponse rebuilds a model from the reply
 * and stores accepted orders in MemoryManager.OrderDictionary under "ScripCode_OrderId". It then
 * refreshes the entry screens and messaging window, and removes the reply's tag from dummy memory
 * in its finally block. The odd-lot branch is chosen from static MemoryManager flags rather than
 * from the reply, so those flags must match the reply's concrete type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Global;
using System.Windows;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.ViewModel.Institution;
using BroadcastMaster;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Calls such as Convert, GetOrderMessageTag, AddInDummyOrderMemory,
    /// RemoveFromDummyOrderMemory, CreateOrderObjectOnSuccess and TakeActionOnReplyCode are not
    /// declared here, so they come from OrderBaseProcessor.
    /// </summary>
    public class AddOrder : OrderBaseProcessor, IOrderRqProcessor, IOrderRsProcessor, IQuoteOrderReqProcessor
    {
        /// <summary>
        /// Returns the request made by the inherited Convert. It returns null when the model cannot
        /// be stored in dummy order memory or when any exception is thrown, so callers must check
        /// for null before sending.
        /// </summary>
        public EorderBaseRequest ConvertRequest(OrderModel oOrderModel)
        {
            EorderBaseRequest oUORequest = null;
            try
            {
                // The tag source is chosen in priority order. A non-zero SplitID counts only for
                // institutional orders. For example, SplitID 5 with isInstOrder false and SliceID
                // 12 falls through to slice memory keyed by PartialMsgTag, and SliceID 3 gets a
                // fresh tag from GetOrderMessageTag.
                if (oOrderModel.SplitID != 0 && oOrderModel.isInstOrder)
                {
                    oOrderModel.MessageTag = (uint)CommonFunctions.CreateSplitOrderMessageTagMemory(oOrderModel.SplitID);
                }
                else if (oOrderModel.SliceID >= 10)
                    oOrderModel.MessageTag = (uint)CommonFunctions.CreateOrUpdateSliceOrderMemory(oOrderModel.PartialMsgTag);
                else
                    oOrderModel.MessageTag = GetOrderMessageTag();
                if (oOrderModel != null)
                {
                    // A new add goes out with order id "0" and an empty number and key, whatever
                    // the model carried before. Order type "O" is excluded here and keeps its
                    // identifiers.
                    if (oOrderModel.OrderAction == "A" && oOrderModel.OrderType != "O")
                    {
                        oOrderModel.OrderId = "0";
                        oOrderModel.OrderNumber = string.Empty;
                        oOrderModel.OrderKey = string.Empty;
                    }
                }

                // The model is stored under its tag before conversion, so an entry exists when a
                // reply carrying that tag is processed. When storing fails, the user sees a
                // message box and null is returned.
                if (AddInDummyOrderMemory(oOrderModel.MessageTag, oOrderModel))
                {
                    oUORequest = Convert(oOrderModel);
                }
                else
                {
                    MessageBox.Show("Failed to add order in order memory");
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged, and the caller receives null. The model keeps any
                // MessageTag already assigned above.
                ExceptionUtility.LogError(ex);
            }
            finally
            {
            }
            return oUORequest;
        }

        /// <summary>
        /// Follows the same steps as ConvertRequest but builds a BOWOrderRequest. Here every add
        /// has its identifiers cleared, including order type "O". Returns null on a storage failure
        /// or on any exception, such as a failed parse inside PopulateBOWOrderRequest.
        /// </summary>
        public BOWOrderRequest ConvertBOWRequest(OrderModel oOrderModel)
        {
            BOWOrderRequest oUORequest = null;
            try
            {
                if (oOrderModel.SplitID != 0 && oOrderModel.isInstOrder)
                {
                    oOrderModel.MessageTag = (uint)CommonFunctions.CreateSplitOrderMessageTagMemory(oOrderModel.SplitID);
                }
                else if (oOrderModel.SliceID >= 10)
                    oOrderModel.MessageTag = (uint)CommonFunctions.CreateOrUpdateSliceOrderMemory(oOrderModel.PartialMsgTag);
                else
                    oOrderModel.MessageTag = GetOrderMessageTag();

                if (oOrderModel != null)
                {
                    if (oOrderModel.OrderAction == "A")
                    {
                        oOrderModel.OrderId = "0";
                        oOrderModel.OrderNumber = string.Empty;
                        oOrderModel.OrderKey = string.Empty;
                    }
                }

                if (AddInDummyOrderMemory(oOrderModel.MessageTag, oOrderModel))
                {
                    oUORequest = PopulateBOWOrderRequest(oOrderModel);
                }
                else
                {
                    MessageBox.Show("Failed to add order in order memory");
                }

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
            }
            return oUORequest;
        }

        /// <summary>
        /// Copies the model field by field into a BOWOrderRequest. Along the way it resolves scrip
        /// details and the client's USID, parses enum-coded fields and writes a request line to the
        /// "CMW" log. Returns null only for a null model; parse and lookup failures throw to the
        /// caller.
        /// </summary>
        private BOWOrderRequest PopulateBOWOrderRequest(OrderModel oOrderModel)
        {
            if (oOrderModel == null)
                return null;
            BOWOrderRequest oUORequest = null;
            oUORequest = new BOWOrderRequest();
            oUORequest.ScripCode = oOrderModel.ScripCode;

            // The scrip details come from the back-office scrip master first, then from the NSE
            // equity master keyed by ZALVITRO code; if neither has the scrip, the token, name and id
            // stay unset.
            if (MasterSharedMemory.objZalvitroBowScripDetails != null && MasterSharedMemory.objZalvitroBowScripDetails.Count() > 0 && MasterSharedMemory.objZalvitroBowScripDetails.ContainsKey(oOrderModel.ScripCode))
            {
                oUORequest.InternalToken = MasterSharedMemory.objZalvitroBowScripDetails[oOrderModel.ScripCode].InternalToken;
                oUORequest.Instrname = MasterSharedMemory.objZalvitroBowScripDetails[oOrderModel.ScripCode].ScripName;
                oUORequest.ScripId = MasterSharedMemory.objZalvitroBowScripDetails[oOrderModel.ScripCode].ScripId;
            }
            else if (MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO != null && MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.Count() > 0 && MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.ContainsKey(oOrderModel.ScripCode))
            {
                oUORequest.InternalToken = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[oOrderModel.ScripCode].InternalToken;
                oUORequest.Instrname = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[oOrderModel.ScripCode].ScripName;
                oUORequest.ScripId = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[oOrderModel.ScripCode].ScripIdNse;
            }

            // For the NDerivative segment, the scrip id and instrument name are replaced by the
            // text of ScripName before the first hyphen. For example, "ABC-FUT" gives "ABC", and a
            // name without a hyphen is used whole. The derivative contract fields are copied only
            // in this case.
            if (oOrderModel.Segment == Common.Enumerations.Order.ScripSegment.NDerivative.ToString())
            {
                string[] strArr = oOrderModel.ScripName.Split('-');
                oUORequest.ScripId = strArr[0];
                oUORequest.Instrname = strArr[0];
                oUORequest.ExpiryDate = oOrderModel.ExpiryDate;
                oUORequest.StrikePrice = oOrderModel.StrikePrice;
                oUORequest.OptionType = oOrderModel.OptionType;
                oUORequest.UnderLyingAsset = oOrderModel.UnderLyingAsset;
                oUORequest.InstrumentType = oOrderModel.InstrumentType;
            }

            // Qty takes the original quantity, while TotQty takes the pending quantity.
            oUORequest.Qty = oOrderModel.OriginalQty;
            oUORequest.RevealQty = oOrderModel.RevealQty;
            oUORequest.TotQty = oOrderModel.PendingQuantity;
            oUORequest.Price = oOrderModel.Price;
            oUORequest.TriggerPrice = oOrderModel.TriggerPrice;

            // Adds always send order id 0. For updates and deletes the stored id must be a numeric
            // string, or Convert.ToInt64 throws a FormatException that ends the build.
            if (string.IsNullOrEmpty(oOrderModel.OrderId) || oOrderModel.OrderAction == "A")
                oOrderModel.OrderId = "0";
            oUORequest.OrderId = System.Convert.ToInt64(oOrderModel.OrderId);
            oUORequest.LocationId = System.Convert.ToInt64(UtilityLoginDetails.GETInstance.SenderLocationId);
            oUORequest.Segment = System.Convert.ToInt16(oOrderModel.SegmentFlag);
            oUORequest.ClientId = oOrderModel.ClientId;
            // BOW_USId stays 0 for the "OWN" client or when no client matches. Otherwise the
            // client master is scanned in order, and the first entry whose LoginId equals ClientId
            // supplies its USID and replaces ClientId with FullLoginId.
            oUORequest.BOW_USId = 0;
            if (oOrderModel.ClientId != "OWN")
            {
                if (MasterSharedMemory.objBOWClientMasterDictBase != null && MasterSharedMemory.objBOWClientMasterDictBase.Count > 0)
                {
                    foreach (KeyValuePair<long, BowClientProfilingModel> kvp in MasterSharedMemory.objBOWClientMasterDictBase)
                    {
                        if (oOrderModel.ClientId == kvp.Value.LoginId)
                        {
                            oUORequest.BOW_USId = kvp.Value.USID;
                            oUORequest.ClientId = kvp.Value.FullLoginId;
                            break;
                        }
                    }
                }
            }
            oUORequest.CPcode = oOrderModel.ParticipantCode;
            oUORequest.AUDCode = oOrderModel.OrderAction;
            oUORequest.BuyOrSell = oOrderModel.BuySellIndicator;
            oUORequest.OrdType = oOrderModel.OrderType;
            // ClientType and OrderRetentionStatus must be names or numeric strings of AccountType
            // and RetType. Enum.Parse is case-sensitive here and throws on anything else,
            // including null.
            oUORequest.CAClass = System.Convert.ToInt16((int)Enum.Parse(typeof(Common.Enumerations.AccountType), oOrderModel.ClientType));
            oUORequest.MktProtection = System.Convert.ToInt16(oOrderModel.ProtectionPercentage);
            oUORequest.Retention = System.Convert.ToInt16((int)Enum.Parse(typeof(Common.Enumerations.Order.RetType), oOrderModel.OrderRetentionStatus));

            // The tag assigned in ConvertBOWRequest travels in the request, which ties the reply
            // back to the dummy-memory entry stored under the same tag.
            oUORequest.MessageTag = oOrderModel.MessageTag;
            oUORequest.SeriesGrpName = oOrderModel.Group;
            oUORequest.FillerB1 = 0;

            // Check If ordertype is converted order type
            if (oUORequest.FillerB1 == 2)
            {
                if (string.IsNullOrWhiteSpace(oOrderModel.NewOrderType))
                {
                    if (oOrderModel.OrderType == "L" || oOrderModel.OrderType == "K")
                    {
                        oUORequest.TriggerPrice = -2147483648L;
                    }
                    if (oOrderModel.OrderType == "G")
                    {
                        oUORequest.Price = -2147483648L;
                        oUORequest.TriggerPrice = -2147483648L;
                    }
                }
                else if (oOrderModel.NewOrderType == "C")
                {
                    oUORequest.OrdType = "L";
                }
                else if (oOrderModel.NewOrderType == "M")
                {
                    oUORequest.Price = -2147483648L;
                    oUORequest.OrdType = "P";
                }
            }


            // This record is written only to the "CMW" log file at the end of the method. It is
            // separate from the on-screen message below.
            CommonMessagingWindowModel oNewMessage = new CommonMessagingWindowModel();
            oNewMessage.Time = DateTime.Now.ToString("HH:mm:ss");
            oNewMessage.MessageType = 1025L;
            oNewMessage.CollatedCat = "Request";
            oNewMessage.Category = "Ord";

            string scripId = CommonFunctions.GetScripId(oOrderModel.ScripCode, "ZALVITRO");
            string ordType = String.Empty;
            string ordAction = String.Empty;
            // The on-screen "Request Sent" line appears only while BowProcessor.BowReqStatus is
            // false.
            if (!BowProcessor.BowReqStatus)
            {
                CommonMessagingWindowVM.ProcessOnlineOrdersRequest(oOrderModel, "Request Sent");
            }

            // Market orders ("G") display "Mkt". Other orders show the integer price divided by 10
            // to the scrip's Precision, so Price 12345 with precision 2 gives "123.45". The scrip
            // must be in objScripMasterDictAll, or the indexer throws KeyNotFoundException.
            if (oOrderModel.OrderType == "G")
                ordType = "Mkt";
            else
            {
                int tempPrecision = MasterSharedMemory.objScripMasterDictAll[oOrderModel.ScripCode].Precision;
                ordType = string.Format("{0:0.00}", System.Convert.ToInt32(oOrderModel.Price) / Math.Pow(10, tempPrecision)).ToString();
            }

            if (oOrderModel.OrderAction == "A")
            {
                ordAction = "Add";
                oNewMessage.Message = scripId + " - " + oOrderModel.PendingQuantity.ToString() + "@" + ordType + " " + oOrderModel.ClientId + " : \"Req: " + ordAction + "\"";
            }
            else
            {
                if (oOrderModel.OrderAction == "U")
                    ordAction = "Update";
                else if (oOrderModel.OrderAction == "D")
                    ordAction = "Delete";
                oNewMessage.Message = scripId + " - " + oOrderModel.PendingQuantity.ToString() + "@" + ordType + " " + oOrderModel.ClientId + " " + oUORequest.OrderId.ToString() + " : \"Req: " + ordAction + "\"";
            }
            MainWindowVM.WriteLogFiles("CMW", null, oNewMessage);
            return oUORequest;
        }

        /// <summary>
        /// Handles one reply. Reply codes 0, -784 and -265 take the accepted path, where the order
        /// is stored in OrderDictionary, and any other code takes the rejected path, where it is
        /// not. For a non-null reply, the finally block removes the dummy entry by the reply's tag
        /// even when an exception interrupts processing.
        /// </summary>
        public void ProcessOrderResponse(EorderBaseReply oOrderReply)
        {
            try
            {
                string dictKey = string.Empty;
                if (oOrderReply != null)
                {
                    OrderModel oOrderModel = new OrderModel();

                    // The odd-lot flag and side come from MemoryManager, not from the reply, and
                    // the reply is cast to the matching odd-lot reply type. A mismatch throws
                    // InvalidCastException, which is caught and logged below. A side other than
                    // "B" or "S" stores nothing, but the shared steps after this block still run
                    // on an empty OrderModel.
                    if (MemoryManager.isOddLotOrder)
                    {
                        if (MemoryManager.OddLotBuySell == "B")
                        {
                            if ((new[] { 0, -784, -265 }).Any(x => x == ((EAddOddBuyOrderReply)oOrderReply).ReplyCode))
                            {
                                oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);

                                // The dictionary key joins scrip code and order id, so scrip
                                // 500112 with order 7 gives "500112_7". A non-empty key later
                                // triggers the parked-trades check.
                                dictKey = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);

                                // The odd-lot action code from MemoryManager replaces the action
                                // rebuilt from the reply, and it decides whether
                                // TakeActionOnReplyCode runs below.
                                oOrderModel.OrderAction = MemoryManager.OddLotAUDCode;
                                // Only reply code 0 gets the Exits status and an "Added" message
                                // here. Codes -784 and -265 are stored without this status change
                                // or message.
                                if (oOrderModel.ReplyCode == 0)
                                {
                                    oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Exits.ToString();
                                    if (oOrderModel.IsOCOOrder)
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "OCO Added");
                                    else
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Odd Lot Added");
                                }

                                // AddOrUpdate replaces any existing entry for the key with the new
                                // model.
                                MemoryManager.OrderDictionary.AddOrUpdate(dictKey, oOrderModel,
                                    (mykey, oldValue) => oOrderModel);
                            }
                            else
                            {
                                // On rejection the model is still rebuilt from the reply and
                                // marked Deleted, but it is not stored, and dictKey stays empty.
                                oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Deleted.ToString();
                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
                                // Non-retry batch orders drop their dummy entry by the model's
                                // tag. The finally block also removes the entry by the reply's
                                // tag.
                                if (oOrderModel.IsBatchOrder && !oOrderModel.IsBatchOrderRetry)
                                    RemoveFromDummyOrderMemory(oOrderModel.MessageTag);

                                //Enable Order Button When Reject
                                if (oOrderModel.ScreenId == 12)
                                {
                                    // The odd-lot entry screen is updated only when its instance
                                    // field is already set, and the reply text is shown as its
                                    // error.
                                    if (OddLotOrderEntryVM._getinstance != null)
                                    {
                                        OddLotOrderEntryVM.GetInstance.ErrorMsg = oOrderModel.ReplyText;
                                        OddLotOrderEntryVM.GetInstance.EnableDisableOddLotBtn(true);
                                    }
                                }

                                CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                            }
                        }
                        else if (MemoryManager.OddLotBuySell == "S")
                        {
                            if ((new[] { 0, -784, -265 }).Any(x => x == ((EAddOddSellOrderReply)oOrderReply).ReplyCode))
                            {
                                oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);

                                dictKey = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);

                                oOrderModel.OrderAction = MemoryManager.OddLotAUDCode;
                                // Unlike the buy branch, the sell branch also writes the
                                // dictionary key into OrderKey.
                                oOrderModel.OrderKey = dictKey;
                                if (oOrderModel.ReplyCode == 0)
                                {
                                    oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Exits.ToString();
                                    if (oOrderModel.IsOCOOrder)
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "OCO Added");
                                    else
                                        CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Odd Lot Added");
                                }

                                MemoryManager.OrderDictionary.AddOrUpdate(dictKey, oOrderModel,
                                    (mykey, oldValue) => oOrderModel);
                            }
                            else
                            {
                                oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                                oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Deleted.ToString();
                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
                                if (oOrderModel.IsBatchOrder && !oOrderModel.IsBatchOrderRetry)
                                    RemoveFromDummyOrderMemory(oOrderModel.MessageTag);

                                //Enable Order Button When Reject
                                if (oOrderModel.ScreenId == 12)
                                {
                                    if (OddLotOrderEntryVM._getinstance != null)
                                    {
                                        OddLotOrderEntryVM.GetInstance.ErrorMsg = oOrderModel.ReplyText;
                                        OddLotOrderEntryVM.GetInstance.EnableDisableOddLotBtn(true);
                                    }
                                }

                                CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                            }
                        }
                    }
                    else
                    {
                        // Normal orders are read through the EOrderReply cast.
                        if ((new[] { 0, -784, -265 }).Any(x => x == ((EOrderReply)oOrderReply).ReplyCode))
                        {
                            oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);

                            // For BOW orders with no ActionBy, the login's BOW user id is
                            // upper-cased and cut at the first hyphen, so "ab12-x" gives "AB12".
                            // The BOW order details key is "OrderId_token", with token -1 when the
                            // scrip has no mapping. A matching entry copies its InternalOrderId
                            // into BITSInternalOrderId.
                            if (oOrderModel.IsBOWOrder && string.IsNullOrEmpty(oOrderModel.ActionBy))
                            {
                                if (LoginScreenVM.GETInstanceLogin.BOWUserID.Contains('-'))
                                {
                                    oOrderModel.ActionBy = LoginScreenVM.GETInstanceLogin.BOWUserID.Split('-')[0].ToUpper();
                                }
                                else
                                {
                                    oOrderModel.ActionBy = LoginScreenVM.GETInstanceLogin.BOWUserID.ToUpper();
                                }

                                long bitscode = -1;
                                if (BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary.ContainsKey(oOrderModel.ScripCode))
                                    bitscode = BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary[oOrderModel.ScripCode];

                                string orderKey = oOrderModel.OrderId.ToString() + "_" + bitscode.ToString();
                                if (BroadcastMasterMemory.DummyBOWOrderDetailsDictionary.ContainsKey(orderKey))
                                {
                                    BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[orderKey].BITSInternalOrderId = BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[orderKey].InternalOrderId;
                                }
                            }

                            dictKey = string.Format("{0}_{1}", oOrderModel.ScripCode, oOrderModel.OrderId);

                            // An add whose key is already present in OrderDictionary is treated as
                            // corrupted memory. The user is shown an error and the application
                            // exits.
                            if (MemoryManager.OrderDictionary.ContainsKey(dictKey) && oOrderModel.OrderAction == "A")
                            {
                                MessageBox.Show("Memory Corrupted.Please restart your exe.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                MainWindowVM.ExitApplication();
                            }

                            // The stop-loss and OCO buttons on the normal entry screen are
                            // re-enabled on accepted and rejected replies alike.
                            NormalOrderEntryVM.GetInstance.SLMarketbtnEnability = true;
                            NormalOrderEntryVM.GetInstance.SLLimitbtnEnability = true;
                            NormalOrderEntryVM.GetInstance.btnOCOLimitEnability = true;


                            // Codes 0 and -784 both set StopExist for order type "P" and Exits
                            // otherwise. Code 0 picks its message from OCO, block-deal ("K") or
                            // plain add. Code -784 also sets IsRRMOrder and shows the reply text.
                            if (oOrderModel.ReplyCode == 0)
                            {
                                if (oOrderModel.OrderType == "P")
                                {
                                    oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.StopExist.ToString();
                                }
                                else
                                {
                                    oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Exits.ToString();
                                }
                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
                                if (oOrderModel.IsOCOOrder)
                                    CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "OCO Added");
                                else if (oOrderModel.OrderType == "K")
                                    CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Block Deal Added");
                                else
                                    CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Added");
                            }
                            else if (oOrderModel.ReplyCode == -784)
                            {
                                if (oOrderModel.OrderType == "P")
                                {
                                    oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.StopExist.ToString();
                                }
                                else
                                {
                                    oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Exits.ToString();
                                }
                                if (oOrderModel.IsBatchOrder)
                                    PopulateBatchOrderOnResponse(oOrderModel);
                                oOrderModel.IsRRMOrder = true;
                                CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                            }
                            else if (oOrderModel.ReplyCode == -265)
                            {

                                // Code -265 marks the order Deleted, yet the order is still stored
                                // in OrderDictionary below.
                                oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Deleted.ToString();
                                CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, "Deleted");
                            }
                            // The returned OrderId is recorded in sliced-order memory against
                            // PartialMsgTag for all three accepted codes.
                            CommonFunctions.UpdateSlicedOrderIDMemory(oOrderModel.OrderId, oOrderModel.PartialMsgTag, oOrderModel.ScripCode.ToString());
                            MemoryManager.OrderDictionary.AddOrUpdate(dictKey, oOrderModel,
                            (mykey, oldValue) => oOrderModel);
                        }
                        else
                        {
                            // Rejected normal orders re-enable the same buttons as accepted ones,
                            // are marked Deleted and are not stored.
                            NormalOrderEntryVM.GetInstance.SLMarketbtnEnability = true;
                            NormalOrderEntryVM.GetInstance.SLLimitbtnEnability = true;
                            NormalOrderEntryVM.GetInstance.btnOCOLimitEnability = true;

                            oOrderModel = CreateOrderObjectOnSuccess(oOrderReply);
                            oOrderModel.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Deleted.ToString();
                            if (oOrderModel.IsBatchOrder)
                                PopulateBatchOrderOnResponse(oOrderModel);
                            if (oOrderModel.IsBatchOrder && !oOrderModel.IsBatchOrderRetry)
                                RemoveFromDummyOrderMemory(oOrderModel.MessageTag);
                            // A rejected institutional order gives its quantity back to its split.
                            // The split's TransmittedQty, found by tag, drops by OriginalQty and
                            // is written to the binary file, so 500 transmitted with 200 rejected
                            // leaves 300. Tags that map to no split (splitID 0 or less) are
                            // skipped.
                            if (oOrderModel.isInstOrder)
                            {
                                int splitID = Common.CommonFunctions.GetSplitID(oOrderModel.MessageTag);
                                if (splitID > 0)
                                {
                                    MainWindowVM.GetInstance.InstructionMemory[splitID].TransmittedQty -= oOrderModel.OriginalQty;
                                    InstitutionInstructionListViewModel.WriteBinaryTransmittedFile(MainWindowVM.GetInstance.InstructionMemory[splitID]);
                                    string msg = "Split Id : " + oOrderModel.SplitID + " Scrip Id : " + oOrderModel.ScripName + " Transmitted Qty : " + MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty + " ";
                                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(msg, "INST-Ord", "Black");
                                }
                            }
                            CommonMessagingWindowVM.ProcessOnlineOrders(oOrderModel, oOrderModel.ReplyText);
                        }
                    }
                    // Batch replies update the request/reply mapping for MemoryManager.StaticSlot.
                    if (oOrderModel.IsBatchOrder)
                    {
                        MemoryManager.UpdateRequestReplyMappingMemory(MemoryManager.StaticSlot, true, false);
                    }


                    // Take Action on Corresponding Reply 
                    if (oOrderModel.OrderAction != null)
                    {
                        TakeActionOnReplyCode(oOrderModel);
                        if (MainWindowVM.GetInstance.LoggingOrder == "1")
                        {
                            StopwatchUtility.LogMessage(oOrderModel.OrderKey + " After Take Action Order Processor " + oOrderModel.OrderType);
                        }
                    }


                    // ScreenId 19 sets TimeBasedSlicingAutoResetEvent, which lets one thread
                    // waiting on it continue.
                    if (oOrderModel.ScreenId == 19)
                    {
                        MainWindowVM.TimeBasedSlicingAutoResetEvent.Set();
                    }

                    // Parked online trades are checked against the key only when an order was
                    // stored, which leaves dictKey non-empty, and the park memory holds items.
                    if (MemoryManager.OnlineTradesParkMemory.Count > 0 && !string.IsNullOrEmpty(dictKey))
                    {
                        CheckOnlineParkedTradesMemoryWithOrders(dictKey);
                    }

                    // Once a batch is flagged as stopped, the batch screen's buttons, checkboxes
                    // and counters are reset. The auto-submit background thread is aborted if it
                    // is still running.
                    if (oOrderModel.IsBatchOrder && BatchOrderVM.BatchStopped)
                    {
                        BatchOrderVM.GetInstance.EnableDisableBatchOrderButtons(true);
                        BatchOrderVM.GetInstance.RemoveCommonFunction();
                        BatchOrderVM.GetInstance.SetSelectAllContent();
                        BatchOrderVM.GetInstance.BatchOrderTotalBuySellDisplay();
                        BatchOrderVM.GetInstance.CountDisplay();
                        BatchOrderVM.GetInstance.EnableMainStackButtons(false, true);
                        BatchOrderVM.GetInstance.EnableDisableModButtons(true);
                        BatchOrderVM.GetInstance.isFastEntryEnabled = true;
                        BatchOrderVM.GetInstance.isBulkPriceCheckEnable = true;
                        BatchOrderVM.GetInstance.IsBulkPriceChkd = false;
                        BatchOrderVM.GetInstance.IsAutoSubmitChecked = false;
                        BatchOrderVM.GetInstance.IsAutoSubmitCheckEnable = true;
                        BatchOrderVM.GetInstance.isbatchInProcess = false;
                        if (BatchOrderVM.GetInstance.AutoSubmitBatchBackGroundThread != null && BatchOrderVM.GetInstance.AutoSubmitBatchBackGroundThread.IsAlive)
                            BatchOrderVM.GetInstance.AutoSubmitBatchBackGroundThread.Abort();
                    }

                    // Every non-null reply is written to the "Order" log, whichever path it took.
                    MainWindowVM.WriteLogFiles("Order", null, null, oOrderModel);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                // The dummy entry is removed by the reply's tag even after an exception, so a tag
                // is never left in dummy memory once its reply has been processed.
                if (oOrderReply != null)
                    RemoveFromDummyOrderMemory(oOrderReply.MessageTag);
            }

        }
       

    

        public EQuoteOrderRequest ConvertRequest(QuoteEntryModel objmodel)
        {
            return null;
            
        }
    }
}
