/*
 * Drives the order-slicing screen: it opens companion windows, runs the checks before submit that
 * can stop it with a Yes/No prompt, sends queued slices one at a time, and resolves the typed
 * scrip and client into codes, price and market lot. Sending is a chain: ProcessOrderSliceRequest
 * sends the slice at index counter in orderSliceQueue, and each matching response in
 * ProcessOrderSliceResponce advances counter and sends the next. When the queue runs out,
 * DisplaySuccessMessage reports the tally held in busyLoadCount, itemNotRemoveCount and
 * _finalOrderSliceCount, then resets them for the next batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Order;
using static CommonFrontEnd.ViewModel.Messages;

namespace CommonFrontEnd.ViewModel.Order
{
    public partial class OrderSlicingViewModel : BaseViewModel
    {
        #region Private/Protected Methods

        /// <summary>
        /// Does nothing unless a user is logged in whose role is not Admin. An already open
        /// execution window is reused and brought forward, so at most one instance is created here.
        /// </summary>
        private void OpenTimeBasedSlicesExecutionScreen()
        {
            if (UtilityLoginDetails.GETInstance.IsLoggedIN && UtilityLoginDetails.GETInstance.Role != Role.Admin.ToString())
            {
                var orderSliceTimeBasedExecution = Application.Current.Windows.OfType<OrderSliceTimeBasedExecution>().FirstOrDefault();
                if (orderSliceTimeBasedExecution != null)
                {
                    orderSliceTimeBasedExecution.Owner = Application.Current.MainWindow;
                    orderSliceTimeBasedExecution.Show();
                    orderSliceTimeBasedExecution.Focus();
                }
                else
                {
                    orderSliceTimeBasedExecution = new OrderSliceTimeBasedExecution();
                    orderSliceTimeBasedExecution.Owner = Application.Current.MainWindow;
                    orderSliceTimeBasedExecution.Activate();
                    orderSliceTimeBasedExecution.Show();
                }
                // Removing by name and then adding keeps a single dictionary entry for the window,
                // whether it was reused or just created.
                CommonFunctions.RemoveFromWindowsDict(orderSliceTimeBasedExecution?.Name);
                CommonFunctions.AddInWindowsDict(orderSliceTimeBasedExecution);
            }
        }
        /// <summary>
        /// Clears the three message fields, then runs the ASM/GSM validation for the "OrderSlicing"
        /// context, which may write Message_Category through the ref. A failure returns false and
        /// sets IsBusyLoading to true but puts no text in ErrorMessage.
        /// </summary>
        private bool CheckAsmGsm(OrderModel orderModel)
        {
            this.ErrorMessage = string.Empty;
            this.Message_Category = string.Empty;
            this.Validate_Message = string.Empty;

            var bValidateASM = Validations.ValidateASMGSM1(orderModel.ScripCode, orderModel.Segment, "OrderSlicing", ref this.Message_Category);

            if (!bValidateASM)
            {
                IsBusyLoading = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the trader entitlement validation in the "NormalOE" context. On failure the message
        /// filled through the ref is copied into ErrorMessage so the view can show it.
        /// </summary>
        private bool CheckTraderEntitlementAndClientMaster(OrderModel orderModel)
        {
            this.ErrorMessage = string.Empty;
            this.Validate_Message = string.Empty;

            var bValidate = Validations.TraderEntitlementValidations(orderModel, ref this.Validate_Message, "NormalOE");
            if (!bValidate)
            {
                ErrorMessage = Validate_Message;
                IsBusyLoading = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only a message in the "WARNING" category raises a prompt, with a continue question added
        /// to it. The method returns false only when the user answers No; in every other case it
        /// returns true.
        /// </summary>
        private bool CheckClientType(OrderModel orderModel)
        {
            this.Validate_Message = string.Empty;
            this.Message_Category = string.Empty;

            Validations.ValidateClientTypeBussinessValidation(Convert.ToString(orderModel.ScripCode), orderModel.ClientType, orderModel.ClientId, ref this.Validate_Message, ref this.Message_Category);

            if (this.Validate_Message != string.Empty)
            {
                if (Message_Category == "WARNING")
                {
                    Validate_Message += " \nDo you wish to continue?";
                    MessageBoxResult result = MessageBox.Show(Validate_Message, "Warning Message", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (MessageBoxResult.No == result)
                    {
                        IsBusyLoading = true;                       
                        return false;
                    }
                }       
            }
            return true;
        }

        /// <summary>
        /// Makes no new validation call and reads no field of orderModel. It acts on the flags and
        /// messages that an earlier slice-list validation left in the tempFullySliceList and
        /// tempPartialSliceList fields, and only the "ORDER WARNING" category prompts. The fully
        /// sliced prompt comes first; the partial one is shown only if the user continues.
        /// </summary>
        private bool CheckMaxMinQuantityAndValue(OrderModel orderModel)
        {
            // Answering No to either max/min quantity or value warning stops the submit.
            if (!validateTempFullySliceListOrderSetting)
            {
                if (tempFullySliceList_Message_Category == "ORDER WARNING")
                {
                    tempFullySliceList_Validate_Message += "\nDo you wish to continue?";
                    MessageBoxResult result = MessageBox.Show(tempFullySliceList_Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (MessageBoxResult.No == result)
                    {
                        IsBusyLoading = true;
                        return false;
                    }
                }
            }
            if (!validateTempPartialSliceListOrderSetting)
            {
                if (tempPartialSliceList_Message_Category == "ORDER WARNING")
                {
                    tempPartialSliceList_Validate_Message += "\nDo you wish to continue?";
                    MessageBoxResult result = MessageBox.Show(tempPartialSliceList_Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (MessageBoxResult.No == result)
                    {
                        IsBusyLoading = true;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the client limit validation. An "ORDER WARNING" failure lets the user choose to
        /// continue, while any other failure shows an error box and always stops. Both stopping
        /// paths move focus back to the client box; the null-conditional covers the case where no
        /// view reference was stored.
        /// </summary>
        private bool CheckClientWarning(OrderModel orderModel)
        {
            bool bValidate = Validations.OrderSettingValidationForShirtClientLimit(orderModel, ref Validate_Message, ref Message_Category);

            if (!bValidate)
            {
                if (Message_Category == "ORDER WARNING")
                {
                    Validate_Message += "\nDo you wish to continue?";
                    MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (MessageBoxResult.No == result)
                    {
                        IsBusyLoading = true;
                        orderSlicingView?.TextBoxClient.Focus();
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    IsBusyLoading = true;
                    orderSlicingView?.TextBoxClient.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends a single slice. The next one is sent only when its response reaches
        /// ProcessOrderSliceResponce, so only one request is outstanding at a time. Only the Normal
        /// slice type sends anything, and the processor is created on first use.
        /// </summary>
        public void ProcessOrderSliceRequest()
        {
            var bResult = false;

            if (SelectedSliceType == SliceType.Normal)
            {
                if (orderRequestProcessor == null)
                {
                    orderRequestProcessor = new OrderRequestProcessor(new AddOrder());
                }

                // Bounds guard on the shared index. For example, with 3 queued slices and counter
                // at 3, nothing is sent.
                if (orderSliceQueue != null && orderSliceQueue.Any() && orderRequestProcessor != null && counter >= 0 && counter < orderSliceQueue.Count)
                {
                    OrderModel _orderModel = (OrderModel)orderSliceQueue[counter];

                    RouteOrder(_orderModel);

                    // The slice is routed first, then goes to the BOW or the normal path depending
                    // on its flag. When the send fails, the reply text on the model becomes the
                    // error message.
                    if (_orderModel.IsBOWOrder)
                    {
                        bResult = orderRequestProcessor.ProcessBOWRequest((OrderModel)orderSliceQueue[counter]);
                    }
                    else
                    {
                        bResult = orderRequestProcessor.ProcessRequest((OrderModel)orderSliceQueue[counter]);
                    }

                    if (!bResult)
                    {
                        ErrorMessage = _orderModel.ReplyText;
                    }
                }
            }
        }

        /// <summary>
        /// Handles order responses. It acts only on those whose status equals the OrderSlicing
        /// window name and whose ScreenId is 17, and it counts each one in busyLoadCount.
        /// </summary>
        private void ProcessOrderSliceResponce(object Order, string status)
        {
            try
            {
                if (status == WindowName.OrderSlicing.ToString())
                {
                    OrderModel orderSlice = new OrderModel();
                    orderSlice = (OrderModel)Order;

                    if (orderSlice.ScreenId == 17)
                    {
                        busyLoadCount++;

                        // A ReplyCode of zero or less counts as success, and the row with the same
                        // MessageTag is removed from OrderSlicedList. A positive code leaves the
                        // row in place and is counted in itemNotRemoveCount.
                        if (!(orderSlice.ReplyCode > 0))
                        {
                            OrderModel orderModel = OrderSlicedList.Where(x => x.MessageTag == orderSlice.MessageTag).FirstOrDefault();
                            
                            if(orderModel!=null)
                            OrderSlicedList.Remove(orderModel);
                        }
                        else
                        {
                            itemNotRemoveCount++;                          
                        }

                        // Advancing the index and sending the next slice from here is what keeps
                        // the slices in order. Once the last response arrives, the index and queue
                        // are reset so a new batch starts at slice 0.
                        counter++;
                        if (counter < orderSliceQueue.Count)
                        {
                            ProcessOrderSliceRequest();
                        }
                        else
                        {
                            counter = 0;
                            orderSliceQueue.Clear();
                            IsBusyLoading = true;

                            IsSuccessMessage = true;
                            DisplaySuccessMessage();

                            if (orderSlicingView != null)
                            {
                                orderSlicingView.ButtonSubmit.Focus();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with -1 and not rethrown. The steps after the failing
                // line do not run for this response.
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// The number of successes is busyLoadCount minus itemNotRemoveCount. Example: 5 slices, 5
        /// responses, 1 rejected gives 4, which differs from 5, so the form is kept and the text
        /// reads "4 of 5 orders submitted successfully". If all 5 succeed, Clear runs first and
        /// _isClear is set. The message is written after Clear because Clear empties ErrorMessage.
        /// </summary>
        public void DisplaySuccessMessage()
        {
            if (busyLoadCount - itemNotRemoveCount == _finalOrderSliceCount)
            {
                _isClear = true;
                Clear();
            }

            IsSuccessMessage = true;
            ErrorMessage = (busyLoadCount - itemNotRemoveCount) + " of " + _finalOrderSliceCount + " orders submitted successfully";

            //reset the values
            busyLoadCount = 0;
            itemNotRemoveCount = 0;
            _finalOrderSliceCount = 0;
            UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted = false;
        }

        #endregion Private/Protected Methods

        #region Public Properties        

        /// <summary>
        /// Nullable so a third state exists: OnScripCodeIdChanged sets it to null when showing
        /// surveillance text, apart from true and false.
        /// </summary>
        public bool? IsSuccessMessage
        {
            get { return _isSuccessMessage; }
            set
            {
                _isSuccessMessage = value;
                NotifyPropertyChanged("IsSuccessMessage");
            }
        }

        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set
            {
                _isInitialLoad = value;
                NotifyPropertyChanged("IsInitialLoad");
            }
        }

        /// <summary>
        /// Holds the scrip text last accepted by OnScripCodeIdChanged. An empty value there means
        /// no scrip has been accepted yet. It raises no change notification.
        /// </summary>
        public string ActualScripCodeId
        {
            get { return _actualScripCodeId; }
            set { _actualScripCodeId = value; }
        }

        /// <summary>
        /// Resolves the scrip entry, which may be a numeric code or a text ID, and does nothing
        /// during initial load. _actualScripCode and _actualScripId hold the last accepted scrip.
        /// Entering either form of that scrip keeps the form, while a different scrip sets
        /// _scripChanged and clears the form. After that come a check of the ID against
        /// _scripSymLst and the loading of LTP and market lot.
        /// </summary>
        private void OnScripCodeIdChanged()
        {
            if (IsInitialLoad)
                return;
            _isScripCode = false;

            // Example: if the last accepted scrip has code 100 and an ID XYZ, typing 100 or XYZ
            // leaves _scripChanged false, while typing 200 sets it to true.
            if (!string.IsNullOrWhiteSpace(_actualScripCode) && !string.IsNullOrWhiteSpace(_actualScripId) && !_scripChanged)
            {
                if (ScripCodeId.Equals(_actualScripCode))
                {
                    _scripChanged = false;
                }
                else if (ScripCodeId.Equals(_actualScripId))
                {
                    _scripChanged = false;
                }
                else
                {
                    _scripChanged = true;
                }
            }

            // An empty entry clears the form and counts unless it came from the menu bar.
            // _scripCode is set to "0" so later code sees no scrip.
            if (string.IsNullOrWhiteSpace(ScripCodeId) && !IsCalledFromMenuBar)
            {
                Clear();
                ClearCountAndMessages();
                ErrorMessage = "Invalid Scrip Code - Null or Empty";
                IsCalledFromMenuBar = false;
                _scripCode = "0";
                return;
            }

            IsInitialLoad = false;
            ErrorMessage = string.Empty;

            string ValidateMessage = string.Empty;

            Message_Category = string.Empty;
            _isValidScipCodeId = true;
            var scripIDToBeModified = "";
            long scripCd;

            // The parse picks the path. Input such as "12345" takes the numeric branch, and
            // anything with letters is treated as a scrip ID and converted to a code.
            var isScripCode = long.TryParse(ScripCodeId, out scripCd);

            if (!isScripCode)
            {
                // A converted code of 0 or less means the ID was not found. The
                // _scripCodeForMarketLot key is set only for a positive code.
                scripCd = CommonFunctions.GetScripCodeFromScripID(ScripCodeId);
                if (scripCd > 0)
                {
                    scripIDToBeModified = scripCd.ToString();
                    _scripCodeForMarketLot = scripIDToBeModified;
                }
                // Message_Category is preset to OrdSlice because the validation receives it by ref
                // as its context.
                Message_Category = OrdSlice;
                Validations.ValidateScripCode1(Convert.ToString(scripCd), ref ValidateMessage, ref Message_Category);

                if (ValidateMessage != string.Empty)
                {
                    _isValidScipCodeId = false;
                    Clear();
                    ErrorMessage = ValidateMessage;
                    _scripCode = scripCd.ToString();
                    return;
                }
                else
                {
                    _scripId = ScripCodeId;
                    _scripCode = scripCd.ToString();
                    // Validation can pass while the conversion still gave no code, so this second
                    // check rejects the ID after _scripId and _scripCode have been recorded.
                    if (scripCd <= 0)
                    {
                        Clear();
                        ErrorMessage = "Invalid Scrip ID";
                        return;
                    }

                    // An empty ActualScripCodeId means this is the first scrip accepted, so it is
                    // only recorded and nothing is cleared.
                    if (!string.IsNullOrWhiteSpace(ActualScripCodeId))
                    {
                        if (!ScripCodeId.Equals(_actualScripCode))
                        {
                            if (ScripCodeId.Equals(_actualScripId))
                            {
                                _scripChanged = false;
                            }
                            else
                            {
                                _scripChanged = true;
                            }
                        }
                        else
                        {
                            ActualScripCodeId = ScripCodeId;
                            _actualScripCode = !string.IsNullOrWhiteSpace(_scripCode) ? _scripCode : string.Empty;
                            _actualScripId = !string.IsNullOrWhiteSpace(_scripId) ? _scripId : string.Empty;
                        }

                        if (_scripChanged)
                        {
                            ActualScripCodeId = ScripCodeId;
                            _actualScripCode = !string.IsNullOrWhiteSpace(_scripCode) ? _scripCode : string.Empty;
                            _actualScripId = !string.IsNullOrWhiteSpace(_scripId) ? _scripId : string.Empty;
                            Clear();
                        }
                    }
                    else
                    {
                        ActualScripCodeId = ScripCodeId;
                        _actualScripCode = !string.IsNullOrWhiteSpace(_scripCode) ? _scripCode : string.Empty;
                        _actualScripId = !string.IsNullOrWhiteSpace(_scripId) ? _scripId : string.Empty;
                    }
                }
            }
            else
            {
                // The segment-specific master is checked before the general one. A missing code
                // leaves MarketLot empty but keeps the entered code in _scripCode and
                // _scripCodeForMarketLot.
                if (SelectedSegment == SegmentId.BOWNSE.ToString())
                {
                    if (!MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.ContainsKey(Convert.ToInt64(ScripCodeId)))
                    {

                        ErrorMessage = "Scrip Not Available for " + SelectedSegment;

                        _scripCode = _scripCodeForMarketLot = ScripCodeId;
                        MarketLot = null;
                        return;
                    }
                }

                if (SelectedSegment == SegmentId.ZALVITRO.ToString())
                {
                    if (!MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt64(ScripCodeId)))
                    {
                        ErrorMessage = "Scrip Not Available for " + SelectedSegment;

                        _scripCode = _scripCodeForMarketLot = ScripCodeId;
                        MarketLot = null;
                        return;
                    }
                }


                // The key checked here is the entered text converted to long, the same value the
                // parse put in scripCd, which the next line uses as the index.
                if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(Convert.ToInt64(ScripCodeId)))
                {
                    scripIDToBeModified = MasterSharedMemory.objScripMasterDictAll[scripCd].ScripId;
                    _scripCodeForMarketLot = ScripCodeId;
                    // The scrip ID is always looked up with the ZALVITRO segment, whatever segment
                    // is selected.
                    _scripId = CommonFunctions.GetScripId(Convert.ToInt32(ScripCodeId), SegmentId.ZALVITRO.ToString());
                    _scripCode = ScripCodeId;
                    if (!string.IsNullOrWhiteSpace(ActualScripCodeId))
                    {
                        if (!ScripCodeId.Equals(_actualScripId))
                        {
                            if (ScripCodeId.Equals(_actualScripCode))
                            {
                                _scripChanged = false;
                            }
                            else
                            {
                                _scripChanged = true;
                            }
                        }
                        else
                        {
                            ActualScripCodeId = ScripCodeId;
                            _actualScripCode = !string.IsNullOrWhiteSpace(_scripCode) ? _scripCode : string.Empty;
                            _actualScripId = !string.IsNullOrWhiteSpace(_scripId) ? _scripId : string.Empty;
                        }
                        if (_scripChanged)
                        {
                            ActualScripCodeId = ScripCodeId;
                            _actualScripCode = !string.IsNullOrWhiteSpace(_scripCode) ? _scripCode : string.Empty;
                            _actualScripId = !string.IsNullOrWhiteSpace(_scripId) ? _scripId : string.Empty;
                            Clear();
                        }
                    }
                    else
                    {
                        ActualScripCodeId = ScripCodeId;
                        _actualScripCode = !string.IsNullOrWhiteSpace(_scripCode) ? _scripCode : string.Empty;
                        _actualScripId = !string.IsNullOrWhiteSpace(_scripId) ? _scripId : string.Empty;
                    }
                }
                else
                {
                    // _isScripCode is set only here, marking a numeric code missing from the
                    // master. ErrorMessage is set after Clear, which would otherwise empty it.
                    _isValidScipCodeId = false;
                    _isScripCode = true;
                    Clear();
                    _scripCode = scripCd.ToString();
                    ErrorMessage = "Invalid Scrip Code";
                    return;
                }
            }

            if (!string.IsNullOrWhiteSpace(_scripId))
            {
                // The membership check applies only when _scripSymLst has entries. With an empty
                // or null list, any resolved ID passes.
                if (_scripSymLst != null && _scripSymLst.Any())
                {
                    var res = _scripSymLst.Contains(_scripId);
                    if (!res)
                    {
                        ScripCodeId = string.Empty;
                        ErrorMessage = "Not a valid equity scrip.";
                        _scripCode = "0";
                        return;
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(_scripCodeForMarketLot))
            {
                var survMessages = string.Empty;
                if (survMessages.Equals("Surv. Levels:") || survMessages.Equals(string.Empty))
                    ErrorMessage = string.Empty;
                else
                {
                    if (IsScripCodeChanged)
                    {
                        ErrorMessage = survMessages;
                        IsSuccessMessage = null;
                    }
                }

                /* Set the ltp */

                var ltpStr = CommonFunctions.GetLTPBCast(Convert.ToInt32(_scripCodeForMarketLot));

                if (!string.IsNullOrWhiteSpace(ltpStr) && Convert.ToDecimal(ltpStr) > 0)
                {
                    LastTradedPrice = Convert.ToDecimal(ltpStr) == 0
                        ? string.Empty
                        : _isClear
                            ? string.Empty
                            : CommonFunctions.GetLTPBCast(Convert.ToInt32(_scripCodeForMarketLot));
                    if (_isClear)
                    {
                        _isClear = false;
                    }
                }

                // The market lot comes from the general scrip master for the resolved code.
                MarketLot = MasterSharedMemory.objScripMasterDictAll[Convert.ToInt32(_scripCodeForMarketLot)].MarketLot;
            }
        }

        /// <summary>
        /// Raises change notification. Each failed pre-submit check sets it to true, and so does
        /// the end of a batch.
        /// </summary>
        public bool IsBusyLoading
        {
            get { return _isBusyLoading; }
            set
            {
                _isBusyLoading = value;
                NotifyPropertyChanged("IsBusyLoading");
            }
        }

        private void ClearOnScripCodeIdChanged()
        {
            ErrorMessage = string.Empty;
            ScripCodeId = string.Empty;
        }

        /// <summary>
        /// Resets the entry fields, the slice settings and all messages, and empties
        /// OrderSlicedList. Client fields are reset only for the selected segment whose retain
        /// option is off. Because ErrorMessage is emptied here, callers set their message after
        /// calling Clear.
        /// </summary>
        private void Clear()
        {
            IsSuccessMessage = false;
            LastTradedPrice = string.Empty;
            _lastTradedPriceConverted = default(decimal);
            ValidCPCode = string.Empty;
            SelectedOrderType = OrderPriceType.Limit;
            SelectedBuySellFlag = BuySellFlag.B;
            Price = default(decimal?);
            Quantity = null;
            Value = null;
            if (IsRetainClientZalvitro == false && SelectedSegment.Equals(SegmentId.ZALVITRO.ToString()))
            {
                SelectedClientType = ClientTypes1.CLIENT.ToString();
                ClientCodeId = string.Empty; ;
                CPCode = string.Empty;
            }
            if(ShortClientIDNseCheck == false && SelectedSegment.Equals(SegmentId.BOWNSE.ToString()))
            {
                SelectedClientType = ClientTypes1.CLIENT.ToString();
                BOWShortClientSelectedText = string.Empty;
                CPCode = string.Empty;
            }
            MarketProtection = string.Empty;
            IsAuto = true;
            DurationInSeconds = string.Empty;
            IntervalInSeconds = string.Empty;
            MaxVolume = string.Empty;
            SliceCount = null;
            SliceQuantity = null;
            DisplayIntervalMessage = string.Empty;
            FullSlicedMessage = string.Empty;
            PartialSlicedMessage = string.Empty;
            if (OrderSlicedList != null)
            {
                OrderSlicedList.Clear();
            }
            MarketLot = null;
            CustomDisclosedQuantity = Convert.ToInt32(_disclosedQuanity);
            MinimumNumberOfSlices = string.Empty;
            MaximumNumberOfSlices = string.Empty; ;
            MaximumQuantityPerSlice = string.Empty;
            RefreshOrderSlicingSettings();
            ErrorMessage = string.Empty;
            // With a valid scrip still entered, its value is assigned back to ScripCodeId and the
            // maximum quantity and slice limits are loaded again after the reset.
            if (!string.IsNullOrWhiteSpace(ScripCodeId) && _isValidScipCodeId)
            {
                var scripCode = ScripCodeId;
                ScripCodeId = scripCode;
                GetMaxQuantityAndMaxMinSlices();
            }

            // Empties the cached slice-list validation results so CheckMaxMinQuantityAndValue
            // cannot prompt with text from an earlier entry.
            tempFullySliceList_Validate_Message = string.Empty;
            tempFullySliceList_Message_Category = string.Empty;
            tempPartialSliceList_Validate_Message = string.Empty;
            tempPartialSliceList_Message_Category = string.Empty;
        }       

        /// <summary>
        /// Skipped during initial load. The CP code and the slice list are cleared first. The
        /// client is then resolved per segment: for BOWNSE through the BOW client and participant
        /// masters, and for ZALVITRO through the client profiling collection and the client master.
        /// </summary>
        private void OnClientCodeIdChanged()
        {
            if (IsInitialLoad)
                return;
            CPCode = string.Empty;
            ClearOrderSliceList();
            
            if (SelectedSegment.Equals(SegmentId.BOWNSE.ToString()))
            {
                _clientName = CommonFunctions.SetCompleteClientID(BOWShortClientSelectedText);

                if (!string.IsNullOrEmpty(BOWShortClientSelectedText))
                {
                    string ValidateMessage = string.Empty;

                    Validations.ValidateBOWClientId(BOWShortClientSelectedText, ref ValidateMessage, ref Message_Category);

                    // A failed BOW client validation returns before the participant lookup, so
                    // CPCode stays empty.
                    if (ValidateMessage != string.Empty)
                    {
                        ErrorMessage = ValidateMessage + " For " + SelectedSegment.ToString() + " !!! Please refer BOW Client Master";
                        return;
                    }
                    _clientName = CommonFunctions.SetCompleteClientID(BOWShortClientSelectedText);
                }

                if (MasterSharedMemory.objBOWClientMasterDictBase != null &&
                    MasterSharedMemory.objBOWClientMasterDictBase.Count > 0)
                {
                    var client = MasterSharedMemory.objBOWClientMasterDictBase.Values.Where(x => x.LoginId == BOWShortClientSelectedText).FirstOrDefault();

                    if (client != null)
                    {
                        // These fixed IDs select which participant rows apply, together with the
                        // client's full login ID and flag "Y".
                        int exchId = 2;
                        int marketId = 1;

                        if (MasterSharedMemory.objBowParticipantUserMaster != null && MasterSharedMemory.objBowParticipantUserMaster.Count > 0)
                            foreach (var s in MasterSharedMemory.objBowParticipantUserMaster)
                            {
                                // No break follows a match, so when several rows match, the last
                                // one's ParticipantCode wins.
                                if (exchId == s.ExchangeID && s.ClientID == client.FullLoginId && s.Flag == "Y" && marketId == s.MarketID)
                                    CPCode = s.ParticipantCode;
                            }
                    }
                }
            }

            else if (SelectedSegment.Equals(SegmentId.ZALVITRO.ToString()))
            {
                if (ClientIDinputlst == null)
                    ClientIDinputlst = new List<string>();

                // The complete client ID is set unless the entry is OWN. The next block sets it
                // again whenever the entry is not empty.
                if (ClientCodeId != Common.Enumerations.Order.ClientTypes.OWN.ToString())
                {
                    _clientName = CommonFunctions.SetCompleteClientID(ClientCodeId);
                }

                if (SelectedSegment.Equals(SegmentId.ZALVITRO.ToString()) && !string.IsNullOrEmpty(ClientCodeId))
                {
                    _clientName = CommonFunctions.SetCompleteClientID(ClientCodeId);
                    if (ViewModel.Profiling.ClientProfilingVM.GetInstance.ObjClientCollection != null &&
                        ViewModel.Profiling.ClientProfilingVM.GetInstance.ObjClientCollection.Any())
                    {
                        // A match on either the short or the complete client ID counts. The CP
                        // code is then read from the client master, not from the profiling
                        // collection.
                        var Result = Convert.ToInt32(ViewModel.Profiling.ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ClientCodeId || x.CompleteClientId == ClientCodeId).Count());
                        if (Result > 0)
                            CPCode = MasterSharedMemory.objClientMasterDict.Values.Where(x => x.ShortClientId == ClientCodeId || x.CompleteClientId == ClientCodeId).FirstOrDefault().CPCodeEquity;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the open slicing view in orderSlicingView, which other methods use to move focus,
        /// and registers it again in the window dictionary. The settings window is then reused if
        /// open or created otherwise, and registered once by name.
        /// </summary>
        private void Setting(Object e)
        {
            orderSlicingView = Application.Current.Windows.OfType<OrderSlicingView>().FirstOrDefault();
            if (orderSlicingView != null)
            {
                CommonFunctions.RemoveFromWindowsDict(orderSlicingView?.Name);
                CommonFunctions.AddInWindowsDict(orderSlicingView);
            }

            var OrderSlicingSettingView = Application.Current.Windows.OfType<OrderSlicingSettingView>().FirstOrDefault();
            if (OrderSlicingSettingView != null)
            {
                OrderSlicingSettingView.Owner = Application.Current.MainWindow;
                OrderSlicingSettingView.Show();
                OrderSlicingSettingView.Focus();
            }
            else
            {
                OrderSlicingSettingView = new OrderSlicingSettingView();
                OrderSlicingSettingView.Owner = Application.Current.MainWindow;
                OrderSlicingSettingView.Activate();
                OrderSlicingSettingView.Show();
            }
            CommonFunctions.RemoveFromWindowsDict(OrderSlicingSettingView?.Name);
            CommonFunctions.AddInWindowsDict(OrderSlicingSettingView);

        }

        /// <summary>
        /// Increments the shared MaxMessageTag on the login singleton and returns the new value,
        /// for example 41 becomes 42. ProcessOrderSliceResponce matches responses to slice rows by
        /// this MessageTag.
        /// </summary>
        public uint GetOrderMessageTag()
        {
            UtilityLoginDetails.GETInstance.MaxMessageTag = UtilityLoginDetails.GETInstance.MaxMessageTag + 1;
            return Convert.ToUInt32(UtilityLoginDetails.GETInstance.MaxMessageTag);
        }
        #endregion Public Methods
    }
}
