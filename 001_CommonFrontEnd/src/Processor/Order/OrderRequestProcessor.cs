/*
 * Builds order messages from screen models and hands them to SenderController or BowProcessor. An
 * instance is built with either an IOrderRequestProcessor, used only by the download-request
 * overload, or an IOrderRqProcessor, used by the OrderModel and BOW overloads; each constructor
 * fills only its own field. The OrderModel path checks limits and restores the batch, basket,
 * slicing or odd-lot screen when the check fails. It then checks institution transmitted
 * quantities, converts the order and sends it. The BOW path skips the limit check, sends through
 * BowProcessor and, if the send fails, subtracts the quantity of a new institution order. Quote
 * requests are converted here and sent directly.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;

namespace CommonFrontEnd.Processor.Order
{
    public class OrderRequestProcessor : OrderBaseProcessor
    {
        IOrderRequestProcessor _Processor;
        IOrderRqProcessor _OrderRqProcessor;

        public OrderRequestProcessor(IOrderRequestProcessor Processor)

        {
            _Processor = Processor;
        }
        public OrderRequestProcessor(IOrderRqProcessor Processor)

        {
            _OrderRqProcessor = Processor;
        }

        /// <summary>
        /// Needs the IOrderRequestProcessor constructor. With the other constructor _Processor is
        /// null, and the call ends in the logged catch.
        /// </summary>
        public void ProcessRequest(Model.Order.OrderNomralRequest oOrderRequest, int MessageType = 0)
        {
            try {

                // RequestedMessage records the type being requested. Any value other than the five
                // listed, including the default 0, stores 0.
                switch(MessageType)
                {
                    case 1092:
                        Global.UtilityLoginDetails.GETInstance.RequestedMessage = 1092;
                        break;
                    case 1170:
                        Global.UtilityLoginDetails.GETInstance.RequestedMessage = 1170;
                        break;
                    case 1097:
                        Global.UtilityLoginDetails.GETInstance.RequestedMessage = 1097;
                        break;
                    case 1173:
                        Global.UtilityLoginDetails.GETInstance.RequestedMessage = 1173;
                        break;
                    case 1040:
                        Global.UtilityLoginDetails.GETInstance.RequestedMessage = 1040;
                        break;
                    default:
                        Global.UtilityLoginDetails.GETInstance.RequestedMessage = 0;
                        break;
                }
                var eOrder = _Processor.Convert(oOrderRequest);
                // The converted message goes to SenderController, and its result is not used here.
                SenderController.GetInstance.CheckAvailableMemory(eOrder);
            }
            catch (Exception ex){
                Common.ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// There is no try/catch here, so conversion or send errors reach the caller.
        /// </summary>
        public void ProcessRequest(Model.Order.QuoteOrderRequest objmodelRequest)
        {
            Model.ETIMessageStructure.EQuoteOrderRequest eOrder = Convert(objmodelRequest);
            SenderController.GetInstance.CheckAvailableMemory(eOrder);
        }

        public Model.ETIMessageStructure.EQuoteOrderRequest Convert(Model.Order.QuoteOrderRequest objmodelRequest)
        {
            Model.ETIMessageStructure.EQuoteOrderRequest objEquoteRequest = new Model.ETIMessageStructure.EQuoteOrderRequest();

            objEquoteRequest.MsgType_l = objmodelRequest.MsgType_l;
            objEquoteRequest.OrderReferencetag_ll = objmodelRequest.OrderReferencetag_ll;
            objEquoteRequest.ProductID_l = objmodelRequest.ProductID_l;
            // The location id comes from the logged-in details, not from the request, and is
            // converted to Int64.
            objEquoteRequest.LocationId_ll = System.Convert.ToInt64(Global.UtilityLoginDetails.GETInstance.SenderLocationId);
            objEquoteRequest.CAClass_s = objmodelRequest.CAClass_s;
            objEquoteRequest.ClientId_ca = objmodelRequest.ClientId_ca;
            objEquoteRequest.Cpcode_ca = objmodelRequest.Cpcode_ca;
            objEquoteRequest.Filler = string.Empty;
            objEquoteRequest.MMOrderSize_s = objmodelRequest.MMOrderSize_s;
            objEquoteRequest.NoofEntries_s = objmodelRequest.NoofEntries_s;
            objEquoteRequest.ScripCode_l = objmodelRequest.ScripCode_l;
            // Every quote gets its message tag from the inherited GetOrderMessageTag rather than
            // from the request.
            objEquoteRequest.MsgTag_l = (int)GetOrderMessageTag();
            objEquoteRequest.Filler_l = objmodelRequest.Filler_l;
            // Both prices pass through Convert.ToInt32 before being stored in the message.
            objEquoteRequest.BuyPrice_l = System.Convert.ToInt32(objmodelRequest.BuyPrice_l);
            objEquoteRequest.SellPrice_l = System.Convert.ToInt32(objmodelRequest.SellPrice_l);
            objEquoteRequest.BuyQty_l = objmodelRequest.BuyQty_l;
            objEquoteRequest.SellQty_l = objmodelRequest.SellQty_l;
            return objEquoteRequest;
        }
        /// <summary>
        /// Returns false when the limit check fails, when an institution quantity check fails with
        /// a message, or on an exception. Otherwise it returns true, whatever CheckAvailableMemory
        /// returns.
        /// </summary>
        public bool ProcessRequest(Model.Order.OrderModel oOrderModel)
        {
            bool result = true;
            string errMessage = string.Empty;
            try
            {
                if(ViewModel.MainWindowVM.GetInstance.LoggingOrder== "1")
                    Global.StopwatchUtility.LogMessage("Order Request Processing before validation.");

                // An order that fails the ORDAUD limit check is never converted or sent. The
                // blocks below only restore the screen that submitted it.
                if (!(Common.CommonFunctions.ValidateLimit("ZALVITRO", oOrderModel.Mode,
                                SharedMemories.Limit.ORDAUD, oOrderModel.Segment, oOrderModel)))
                {
                    #region Batch Order Check
                    // A rejected batch order ends the batch. Buttons and fast entry are enabled
                    // again, bulk price check and auto-submit are switched off, and a running
                    // auto-submit thread is aborted.
                    if (oOrderModel.IsBatchOrder)
                    {
                        ViewModel.Order.BatchOrderVM.GetInstance.RemoveCommonFunction();
                        ViewModel.Order.BatchOrderVM.GetInstance.EnableMainStackButtons(false, true);
                        ViewModel.Order.BatchOrderVM.GetInstance.EnableDisableBatchOrderButtons(true);
                        ViewModel.Order.BatchOrderVM.GetInstance.EnableDisableModButtons(true);
                        ViewModel.Order.BatchOrderVM.GetInstance.isFastEntryEnabled = true;
                        ViewModel.Order.BatchOrderVM.GetInstance.isBulkPriceCheckEnable = true;
                        ViewModel.Order.BatchOrderVM.GetInstance.IsBulkPriceChkd = false;
                        ViewModel.Order.BatchOrderVM.GetInstance.IsAutoSubmitChecked = false;
                        ViewModel.Order.BatchOrderVM.GetInstance.IsAutoSubmitCheckEnable = true;
                        ViewModel.Order.BatchOrderVM.GetInstance.isbatchInProcess = false;
                        if (ViewModel.Order.BatchOrderVM.GetInstance.AutoSubmitBatchBackGroundThread != null &&
                             ViewModel.Order.BatchOrderVM.GetInstance.AutoSubmitBatchBackGroundThread.IsAlive)
                            ViewModel.Order.BatchOrderVM.GetInstance.AutoSubmitBatchBackGroundThread.Abort();
                        if (ViewModel.MainWindowVM.GetInstance.LoggingOrder == "1")
                        {
                            Global.StopwatchUtility.LogMessage("Order Request Processing After Batch.");
                        }
                    }
                    #endregion Batch Order Check

                    if (oOrderModel.ScreenId == (int)Enumerations.InteractiveScreens.BasketOrder)
                    {
                        if (ViewModel.Order.BasketOrderEntryVM._getInstance != null)
                        {
                            // A single basket submit writes slice details with the basket value
                            // and quantity and refreshes that slice's row. Otherwise the basket
                            // slice sequence is reset.
                            if (ViewModel.Order.BasketOrderEntryVM.isSingleBasketOrderSubmitted)
                            {
                                Common.CommonFunctions.WriteSliceDetailsinFile(oOrderModel, ViewModel.Order.BasketOrderEntryVM
                                    .GetInstance.BsktValue, ViewModel.Order.BasketOrderEntryVM.GetInstance.BsktQty);
                            }
                            else
                            {
                                Common.CommonFunctions.ResetSliceSquence((int)Enumerations.InteractiveScreens.BasketOrder);
                            }
                            ViewModel.Order.BasketOrderEntryVM.GetInstance.IsAddEnabled = true;
                            ViewModel.Order.BasketOrderEntryVM.GetInstance.IsResubmitEnable = true;
                            if (ViewModel.Order.BasketOrderEntryVM.isSingleBasketOrderSubmitted)
                                ViewModel.Order.BasketOrderEntryVM.GetInstance.RefreshUI(oOrderModel.SliceRefID);
                            // The order's ReplyText is shown as the basket reply after the buttons
                            // are enabled again.
                            ViewModel.Order.BasketOrderEntryVM.GetInstance.ViewReply = oOrderModel.ReplyText;
                        }
                    }

                    if (oOrderModel.ScreenId == (int)Enumerations.InteractiveScreens.OrderSlicingEntry)
                    {
                        // The slicing screen is set busy and shows its message.
                        ViewModel.Order.OrderSlicingViewModel.GetInstance.IsBusyLoading = true;
                        ViewModel.Order.OrderSlicingViewModel.GetInstance.DisplaySuccessMessage();
                    }

                    //Odd Lot Order checks
                    if (oOrderModel.ScreenId == (int)Enumerations.InteractiveScreens.OddLotEntry)
                    {
                        // The odd-lot button is enabled again, and the order's reply text is shown
                        // as the error.
                        ViewModel.Order.OddLotOrderEntryVM.GetInstance.EnableDisableOddLotBtn(true);
                        ViewModel.Order.OddLotOrderEntryVM.GetInstance.ErrorMsg = oOrderModel.ReplyText;
                    }
                    return false;
                }

                // Institution orders check the split's transmitted quantity before sending. Action
                // A compares against the split's total Quantity; action U uses its own update
                // check.
                if (oOrderModel.isInstOrder)
                {
                    if (oOrderModel.OrderAction == "A")
                    {
                        // For action A, a split that is missing from InstructionMemory skips the
                        // check, and the order is sent as usual.
                        if (ViewModel.MainWindowVM.GetInstance.InstructionMemory
                            .ContainsKey(oOrderModel.SplitID))
                        {
                            if (!(Common.Validations.CheckInstTransmittedQty(oOrderModel,
                                ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].Quantity,
                                oOrderModel.OriginalQty,
                                ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID]
                                .TransmittedQty,
                                ref errMessage)))
                            {
                                // A failed check with an empty message does not stop the order; it
                                // continues to conversion and sending.
                                if (errMessage != string.Empty)
                                {
                                    oOrderModel.ReplyText = errMessage;
                                    return false;
                                }
                            }
                            // The split's transmitted state is written to its binary file, and the
                            // new transmitted quantity is shown in the messaging window under
                            // "INST-Ord".
                            ViewModel.Institution.InstitutionInstructionListViewModel
                                .WriteBinaryTransmittedFile(ViewModel.MainWindowVM.GetInstance
                                .InstructionMemory[oOrderModel.SplitID]);

                            string displayMessage = "Split Id : " + oOrderModel.SplitID.ToString()
                                + " Scrip Id : " + oOrderModel.ScripName + " Transmitted Qty : "
                                + ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty.ToString()
                                + " ";
                            ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(displayMessage,
                                "INST-Ord", "Black");
                        }
                    }
                    else if (oOrderModel.OrderAction == "U")
                    {
                        int testUpdQty = ViewModel.Order.PendingOrderClassicVM.GETInstance.TotalQtytxt;
                        if (!(Common.Validations.CheckUpdateInstTransmittedQty(oOrderModel,
                                 ref errMessage)))
                        {
                            if (errMessage != string.Empty)
                            {
                                oOrderModel.ReplyText = errMessage;
                                // ReplyCode 1 is set only when the update check fails; the add
                                // path leaves ReplyCode unchanged.
                                oOrderModel.ReplyCode = 1;
                                return false;
                            }
                        }

                        ViewModel.Institution.InstitutionInstructionListViewModel
                            .WriteBinaryTransmittedFile(ViewModel.MainWindowVM.GetInstance
                            .InstructionMemory[oOrderModel.SplitID]);

                        string displayMessage = "Split Id : " + oOrderModel.SplitID.ToString()
                                + " Scrip Id : " + oOrderModel.ScripName + " Transmitted Qty : "
                                + ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty.ToString()
                                + " ";
                        ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(displayMessage,
                                "INST-Ord", "Black");
                    }
                }

                // Conversion happens only after all checks pass, so a rejected order is never
                // converted.
                var eOrder = _OrderRqProcessor.ConvertRequest(oOrderModel);
                if (ViewModel.MainWindowVM.GetInstance.LoggingOrder == "1")
                {
                    Global.StopwatchUtility.LogMessage("Batch Order Request Processing After Convert.");
                }
                // Only a 1001 result leads to the gross value step. Any other result disables the
                // screen's order buttons on the UI thread through the dispatcher, and the method
                // still returns true.
                if (1001 ==
                    SenderController.GetInstance.CheckAvailableMemory(eOrder))
                {
                    // Gross value is only calculated when Mode concatenates to "ZALVITRO0", that is
                    // Mode 0. Every other mode adds nothing.
                    string sKey = "ZALVITRO" + oOrderModel.Mode;
                    switch (sKey)
                    {
                        case "ZALVITRO0":
                            int Segment = Common.CommonFunctions.GetSegment(oOrderModel.Segment);
                            Common.CommonFunctions.CalculateGrossValue(Segment, SharedMemories.Limit.LIMITVIOLATE,
                            oOrderModel);
                            break;
                    }
                }
                else
                    System.Windows.Application.Current.Dispatcher.Invoke(() => { Common.CommonFunctions.disableButtonOnOrder(oOrderModel.ScreenId); });
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Runs the same institution checks as ProcessRequest but with no limit check, and sends a
        /// BOW message. Returns false on a failed check with a message, a failed or missing send
        /// result, or an exception.
        /// </summary>
        public bool ProcessBOWRequest(Model.Order.OrderModel oOrderModel)
        {
            bool result = true;
            string errMessage = string.Empty;
            try
            {
                if (ViewModel.MainWindowVM.GetInstance.LoggingOrder == "1")
                    Global.StopwatchUtility.LogMessage("Order Request Processing before validation.");

                if (oOrderModel.isInstOrder)
                {
                    // Unlike ProcessRequest, both the A and U checks run only when the split
                    // exists in InstructionMemory.
                    if(ViewModel.MainWindowVM.GetInstance.InstructionMemory.ContainsKey(oOrderModel.SplitID))
                    {
                        if (oOrderModel.OrderAction == "A")
                        {
                            if (!(Common.Validations.CheckInstTransmittedQty(oOrderModel,
                                ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].Quantity,
                                oOrderModel.OriginalQty,
                                ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID]
                                .TransmittedQty,
                                ref errMessage)))
                            {
                                if (errMessage != string.Empty)
                                {
                                    oOrderModel.ReplyText = errMessage;
                                    return false;
                                }
                            }
                            ViewModel.Institution.InstitutionInstructionListViewModel
                                .WriteBinaryTransmittedFile(ViewModel.MainWindowVM.GetInstance
                                .InstructionMemory[oOrderModel.SplitID]);

                            string displayMessage = "Split Id : " + oOrderModel.SplitID.ToString()
                                + " Scrip Id : " + oOrderModel.ScripName + " Transmitted Qty : "
                                + ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty.ToString()
                                + " ";
                            ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(displayMessage,
                                "INST-Ord", "Black");
                        }
                        else if (oOrderModel.OrderAction == "U")
                        {
                            if (!(Common.Validations.CheckUpdateInstTransmittedQty(oOrderModel,
                                     ref errMessage)))
                            {
                                if (errMessage != string.Empty)
                                {
                                    oOrderModel.ReplyText = errMessage;
                                    oOrderModel.ReplyCode = 1;
                                    return false;
                                }
                            }

                            ViewModel.Institution.InstitutionInstructionListViewModel
                                .WriteBinaryTransmittedFile(ViewModel.MainWindowVM.GetInstance
                                .InstructionMemory[oOrderModel.SplitID]);

                            string displayMessage = "Split Id : " + oOrderModel.SplitID.ToString()
                                    + " Scrip Id : " + oOrderModel.ScripName + " Transmitted Qty : "
                                    + ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty.ToString()
                                    + " ";
                            ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(displayMessage,
                                    "INST-Ord", "Black");
                        }
                    }
                }

                // A null converted order sends nothing and leaves result true.
                var bowOrder = _OrderRqProcessor.ConvertBOWRequest(oOrderModel);
                // Both the co-location multicast and the order-request message ids are passed to
                // BowProcessor, which returns whether the send succeeded.
                if (bowOrder != null)
                    result = Processor.BOW.BowProcessor.SendOrderRequest(bowOrder,
                        (int)BOW.BOWMapper.BOW_Message_ID.BOW_Order_Req_MCast_CoLocation,
                        (int)BOW.BOWMapper.BOW_Message_ID.BOW_ORD_REQ);

                //Reverting on Failed Transmission
                if (!result)
                {
                    // Only action A is rolled back. The order's OriginalQty is subtracted from the
                    // split's TransmittedQty, for example 500 minus 100 gives 400, and the file
                    // and message are refreshed. A U order keeps its quantity.
                    if (oOrderModel.isInstOrder && 
                        ViewModel.MainWindowVM.GetInstance.InstructionMemory.ContainsKey(oOrderModel.SplitID))
                    {
                        if(oOrderModel.OrderAction== "A")
                        {
                            ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty
                                -= oOrderModel.OriginalQty;

                            ViewModel.Institution.InstitutionInstructionListViewModel
                                .WriteBinaryTransmittedFile(ViewModel.MainWindowVM.GetInstance
                                .InstructionMemory[oOrderModel.SplitID]);

                            string displayMessage = "Split Id : " + oOrderModel.SplitID.ToString()
                                + " Scrip Id : " + oOrderModel.ScripName + " Transmitted Qty : "
                                + ViewModel.MainWindowVM.GetInstance.InstructionMemory[oOrderModel.SplitID].TransmittedQty.ToString()
                                + " ";
                            ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(displayMessage,
                                "INST-Ord", "Black");
                            ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(displayMessage,
                                "INST-Ord", "Black");
                        }
                    }
                    // A failed send always returns false, whether or not anything was rolled back.
                    return false;
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
                result = false;
            }
            return result;
        }
    }
}
