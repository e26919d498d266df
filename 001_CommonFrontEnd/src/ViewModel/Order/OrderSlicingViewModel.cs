/*
 * Validates the inputs of an order-slicing form, derives slice limits from them, and submits the
 * resulting slices. Handlers for changes to value, market protection, auto mode, slice type, price
 * type and quantity mode each clear earlier slice results and error text. The value handler also
 * converts a value in lacs into a quantity that is a multiple of the market lot, then recomputes
 * the per-slice quantity and the slice-count limits. Submit runs client checks on the first slice,
 * then either queues every slice for immediate processing (normal slicing) or registers each
 * pending slice under a time-based identifier in shared MainWindowVM memories, guarded by a mutex.
 * ErrorMessage carries validation failures, and most failed submit paths also set IsBusyLoading to
 * true.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.View.Order;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using MessageBox = System.Windows.MessageBox;
using CommonFrontEnd.View;
using CommonFrontEnd.Model.Institution;
using System.Data.SQLite;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using System.Timers;
using CommonFrontEnd.Model;
using System.Xml.Serialization;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// Order slicing view model. This view model handles all the form validations before submitting order
    /// </summary>
    public partial class OrderSlicingViewModel : BaseViewModel
    {
        #region private methods

        /// <summary>
        /// Gets the maximum slice quantity and also the max and min no. of slices possible.
        /// </summary>
        private void GetMaxQuantityAndMaxMinSlices()
        {
            // Holds the uncapped minimum slice count, so the final check can still see it is above
            // 9999 after the displayed value has been capped.
            int minSliceNumberOfTimes = 0;
            int maxSliceCountValue = 0;
            // The three outputs are blanked first, so any output whose precondition fails below
            // shows empty rather than a stale value.
            MinimumNumberOfSlices = string.Empty;
            MaximumNumberOfSlices = string.Empty;
            MaximumQuantityPerSlice = string.Empty;
            _isReduceParentOrderQauntity = false;
            // Requires a positive getMaxValue, LTP and market lot, so neither division below can
            // divide by zero.
            if (getMaxValue > 0 && _lastTradedPriceConverted != null && _lastTradedPriceConverted.Value > 0 && MarketLot != null && MarketLot > 0)
            {
                // getMaxValue divided by LTP, rounded down, is the largest quantity one slice may
                // carry. For example, 1,000,000 / 333 gives 3003.
                MaximumQuantityPerSlice = Math.Floor(getMaxValue / _lastTradedPriceConverted.Value).ToString();
                var maxQuantityLongValue = Convert.ToInt64(MaximumQuantityPerSlice);
                // Integer division followed by multiplication rounds down to whole lots. With a
                // lot of 10, 3003 becomes 300 lots, which is 3000.
                long quantityDivBySlice = maxQuantityLongValue / MarketLot.Value;
                long maxMultiplyMLQty = MarketLot.GetValueOrDefault() * quantityDivBySlice;
                MaximumQuantityPerSlice = maxMultiplyMLQty.ToString();
            }

            // A slice cannot be larger than the parent quantity rounded down to a lot multiple.
            // For example, Quantity 25 with lot 10 gives 20, which replaces 3000 because it is
            // smaller. Quantity must parse as an integer for these conversions.
            if (!string.IsNullOrWhiteSpace(Quantity) && Convert.ToInt32(Quantity) > 0 && !string.IsNullOrWhiteSpace(MaximumQuantityPerSlice) && Convert.ToInt64(MaximumQuantityPerSlice) > 0 && MarketLot != null && MarketLot > 0)
            {
                var quantityValue = Convert.ToInt32(Quantity);
                var quantityDivBySlice = quantityValue / MarketLot.Value;
                var maxMultiplyMLQty = quantityDivBySlice * MarketLot.Value;
                MaximumQuantityPerSlice = maxMultiplyMLQty < Convert.ToInt64(MaximumQuantityPerSlice) ? maxMultiplyMLQty.ToString() : MaximumQuantityPerSlice;
            }

            // The minimum number of slices is the ceiling of Quantity divided by the per-slice
            // quantity. For example, 25 / 20 floors to 1, and the non-zero remainder adds one,
            // giving 2.
            if (!string.IsNullOrWhiteSpace(Quantity) && Convert.ToInt32(Quantity) > 0 && !string.IsNullOrWhiteSpace(MaximumQuantityPerSlice) && Convert.ToInt64(MaximumQuantityPerSlice) > 0)
            {
                if (Convert.ToInt32(Quantity) % Convert.ToInt64(MaximumQuantityPerSlice) == 0)
                    MinimumNumberOfSlices = Math.Floor(Convert.ToDecimal(Quantity) / Convert.ToInt64(MaximumQuantityPerSlice)).ToString();
                else
                    MinimumNumberOfSlices = (Math.Floor(Convert.ToDecimal(Quantity) / Convert.ToInt64(MaximumQuantityPerSlice)) + 1).ToString();
                minSliceNumberOfTimes = Convert.ToInt32(MinimumNumberOfSlices);
                // Only the displayed minimum is capped at 9999. The uncapped count was saved just
                // above.
                MinimumNumberOfSlices = (Convert.ToInt32(MinimumNumberOfSlices) <= 9999) ? MinimumNumberOfSlices : (9999).ToString();
            }

            // The maximum number of slices is the number of whole lots in Quantity, so each slice
            // holds at least one lot. For example, 25 / 10 gives 2. Dividing by the nullable
            // MarketLot gives a nullable result, hence the .Value.
            if (!string.IsNullOrWhiteSpace(Quantity) && Convert.ToInt32(Quantity) > 0 && MarketLot != null && MarketLot > 0)
            {
                var quantityValue = Convert.ToInt32(Quantity);
                var quantityDivBySlice = quantityValue / MarketLot;
                maxSliceCountValue = quantityDivBySlice.Value;
                MaximumNumberOfSlices = maxSliceCountValue <= 9999 ? maxSliceCountValue.ToString() : (9999).ToString();
            }

            // Fires only when even the largest slices would need more than 9999 of them and
            // one-lot slices would also reach the cap. The message then gives the largest allowed
            // parent quantity. For example, a per-slice quantity of 20 gives 9999 × 20 = 199980.
            if (minSliceNumberOfTimes > 9999 && maxSliceCountValue >= 9999 && !string.IsNullOrWhiteSpace(MaximumQuantityPerSlice) && Convert.ToInt64(MaximumQuantityPerSlice) > 0)
            {
                // This flag is reset to false at the start of every call and is set to true only
                // here.
                _isReduceParentOrderQauntity = true;
                ErrorMessage = "Parent order quantity should be less than or equal to " + (9999 * Convert.ToInt64(MaximumQuantityPerSlice)).ToString();
            }
        }

        #endregion private methods

        #region public properties

        public string MaximumNumberOfSlices
        {
            get
            {
                return _maximumNumberOfSlices;
            }

            set
            {
                // Raising the change notification refreshes whatever is bound to the slice-count
                // display.
                _maximumNumberOfSlices = value;
                NotifyPropertyChanged("MaximumNumberOfSlices");
            }
        }

        /// <summary>
        /// Changes the slice price based on value and quantity.
        /// </summary>
        private void OnValueChanged()
        {
            // Each early return below skips recomputation: during initial load, after an error,
            // and once after the minimum-one-lot branch further down has set _isDontChangeValue.
            if (IsInitialLoad)
            {
                return;
            }
            if (_isValueChangedAfterError)
            {
                return;
            }
            // _isDontChangeValue is one-shot. This call clears it and skips work, so the next
            // value change is processed normally.
            if (_isDontChangeValue)
            {
                _isDontChangeValue = false;
                return;
            }

            // A new value invalidates existing slices and counts, so they are cleared before any
            // validation result is shown.
            ClearOnIsAutoChanged();
            ErrorMessage = string.Empty;
            _validateMessage = string.Empty;
            _messageCategory = string.Empty;

            // The scrip code is required by the validator below. Without it the method stops with
            // a market lot error.
            if (string.IsNullOrEmpty(_scripCodeForMarketLot))
            {
                ErrorMessage = "Improper Market Lot, Please check Scrip Or Segment";
                return;
            }

            // The validator reports through _validateMessage by ref. An empty message means the
            // value passed, and that selects the branch below.
            Validations.ValidateValueForOrderSlicing(Convert.ToString(_scripCodeForMarketLot), Value, ref _validateMessage, ref _messageCategory, 'R');

            if (string.IsNullOrWhiteSpace(_validateMessage))
            {
                if (string.IsNullOrWhiteSpace(Value))
                {
                    ErrorMessage = "Please enter valid value.";
                    return;
                }

                // A null MarketLot gives an empty ToString(), so a missing lot and a non-positive
                // lot are both caught here.
                if (string.IsNullOrWhiteSpace(MarketLot.ToString()) || MarketLot <= 0)
                {
                    ErrorMessage = "Improper Market Lot, Please check Scrip";
                    return;
                }

                if (_lastTradedPriceConverted == null || _lastTradedPriceConverted <= 0)
                {
                    ErrorMessage = "LTP should not be blank and should be greater than zero";
                    NotifyPropertyChanged("ErrorMessage");
                    return;
                }

                // The quantity is derived from the value only in value mode (IsQuantity false). In
                // quantity mode the user's Quantity is left alone.
                if (IsQuantity == false && _lastTradedPriceConverted != null && _lastTradedPriceConverted > 0 && Value != null && Convert.ToDecimal(Value) > 0)
                {
                    // The value is in lacs, so multiplying by 100000 converts it to units before
                    // dividing by LTP. For example, Value 1.5 with LTP 333 gives 150000 / 333 =
                    // 450.45, floored to 450.
                    long quantityValue = Convert.ToInt64(Math.Floor((Convert.ToDecimal(Value) * 100000) / (_lastTradedPriceConverted.Value)));
                  
                    // With a lot of 100, 450 % 100 = 50, so the quantity is not a lot multiple and
                    // takes the rounding path.
                    bool isMLQty = quantityValue % MarketLot == 0;
                    if (isMLQty == false)
                    {
                        long quantityDivBySlice = quantityValue / MarketLot.Value;
                        // Rounds down to whole lots and recomputes the matching value. For
                        // example, 450 becomes 400, and 400 × 333 / 100000 = 1.332 lacs.
                        long maxMultiplyMLQty = quantityDivBySlice * MarketLot.Value;
                        decimal calculateValue = (maxMultiplyMLQty * _lastTradedPriceConverted.Value);
                        calculateValue = calculateValue / 100000;

                        // When the value is below one lot's worth, the quantity is raised to one
                        // lot instead of falling to zero. For example, Value 0.01 with LTP 333 and
                        // lot 100 gives 3 units, which rounds to 0 and is replaced by 100, worth
                        // 0.333 lacs.
                        if (maxMultiplyMLQty == 0 && calculateValue == 0)
                        {
                            maxMultiplyMLQty = MarketLot.Value;
                            calculateValue = (maxMultiplyMLQty * _lastTradedPriceConverted.Value);
                            calculateValue = calculateValue / 100000;
                            _isDontChangeValue = true;
                        }

                        string alertMessage = "Calculated Quantity is not a multiple of market lot(ML). \nHence rounding down the quantity to the nearest multiple of ML i.e. " + maxMultiplyMLQty.ToString() + " and Value will be adjusted as per Quantity i.e. " + calculateValue.ToString() + " Lacs.";
                        // If the user cancels, Quantity and the slice limits stay as they were.
                        var messageResult = MessageBox.Show(alertMessage, "Alert", MessageBoxButton.OKCancel);
                        if (messageResult == MessageBoxResult.OK)
                        {
                            // On OK, Quantity becomes the rounded lot multiple and the slice
                            // limits are recomputed from it.
                            Quantity = maxMultiplyMLQty.ToString();
                            GetMaxQuantityAndMaxMinSlices();
                        }
                    }
                    else
                    {
                        // This is the same floored quantity as above, already a lot multiple, so
                        // it is used directly.
                        decimal quantityRoundValue = Math.Floor(Convert.ToDecimal(Value) * 100000 / (_lastTradedPriceConverted.Value));
                        Quantity = quantityRoundValue.ToString();

                        // Auto slicing follows IsAuto only while LTP, Quantity and Value are all
                        // positive. Otherwise it is forced off.
                        CanSliceAuto = LastTradedPrice != null && _lastTradedPriceConverted > 0 && !string.IsNullOrWhiteSpace(Quantity) && Convert.ToInt64(Quantity) > 0 && Value != null && Convert.ToDecimal(Value) > 0 ? IsAuto : false;
                        // Gets max slice quatity and min - max no of slice.
                        GetMaxQuantityAndMaxMinSlices();
                    }
                }
            }
            else
            {
                ErrorMessage = _validateMessage;
                return;
            }
        }

        public bool IsRetainClientZalvitro
        {
            get
            {
                return _isRetainClientZalvitro;
            }

            set
            {
                // The setter copies ClientCodeId into the shared UtilityOrderDetails instance when
                // set to true and clears it when set to false. That shared value outlives this
                // view model.
                _isRetainClientZalvitro = value;
                NotifyPropertyChanged("IsRetainClientZalvitro");
                if (IsRetainClientZalvitro)
                {
                    CommonFrontEnd.Global.UtilityOrderDetails.GETInstance.EqtShortClientIDOrdSli = ClientCodeId;
                }
                else
                {
                    CommonFrontEnd.Global.UtilityOrderDetails.GETInstance.EqtShortClientIDOrdSli = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether No Short Client required
        /// </summary>
        public bool ShortClientIDNseCheck
        {
            get
            {
                return _ShortClientIDNseCheck;
            }

            set
            {
                _ShortClientIDNseCheck = value;
                NotifyPropertyChanged("ShortClientIDNseCheck");
                // This mirrors IsRetainClientZalvitro for the NSE short client ID, taken from the
                // selected text.
                if (ShortClientIDNseCheck)
                {
                    CommonFrontEnd.Global.UtilityOrderDetails.GETInstance.NseShortClientIDOrdSli = BOWShortClientSelectedText;
                }
                else
                {
                    CommonFrontEnd.Global.UtilityOrderDetails.GETInstance.NseShortClientIDOrdSli = string.Empty;
                }
            }
        }

        /// <summary>
        /// Called on Slicing Market Protection Changed.
        /// </summary>
        private void OnMarketProtectionChanged()
        {
            // Changes raised during initial load are ignored, so they do not wipe state.
            if (IsInitialLoad)
            {
                return;
            }
            // Existing slices are discarded, so slices built before the new protection value
            // cannot be submitted.
            ClearOrderSliceList();
            ErrorMessage = string.Empty;
            _validateMessage = string.Empty;
            _messageCategory = string.Empty;

            // A null protection is not validated. Only an entered percentage is checked against
            // the scrip.
            if (MarketProtection != null)
            {
                Validations.ValidateMarketProtectionPercentageUI(Convert.ToString(_scripCodeForMarketLot), MarketProtection, ref _validateMessage, ref _messageCategory);
                if (!string.IsNullOrWhiteSpace(_validateMessage))
                {
                    ErrorMessage = _validateMessage;
                    return;
                }
            }
        }

        /// <summary>
        /// Called on 'Is Auto' changed.
        /// </summary>
        private void OnIsAutoChanged()
        {
            ErrorMessage = string.Empty;
            ClearOnIsAutoChanged();
            ClearCountAndMessages();
            // A null LTP makes the lifted > comparison false, so auto slicing goes off until LTP,
            // Quantity and Value are all positive.
            CanSliceAuto = _lastTradedPriceConverted > 0 && !string.IsNullOrWhiteSpace(Quantity) && Convert.ToInt32(Quantity) > 0 && !string.IsNullOrWhiteSpace(Value) && Convert.ToDecimal(Value) > 0 ? IsAuto : false;
        }

        /// <summary>
        /// Clears values on 'IsAuto' changed.
        /// </summary>
        private void ClearOnIsAutoChanged()
        {
            // Resets every output of a slicing run (counts, interval and sliced messages, slice
            // list), so a change in mode starts from empty.
            SliceCount = null;
            SliceQuantity = null;
            DisplayIntervalMessage = string.Empty;
            FullSlicedMessage = string.Empty;
            PartialSlicedMessage = string.Empty;
            ClearOrderSliceList();
        }

        /// <summary>
        /// Called on Selected Slice Type Changed.
        /// </summary>
        private void OnSelectedSliceTypeChanged()
        {
            ClearOrderSliceList();
            // The display name comes from the enum member's Description attribute and falls back
            // to the member name when there is none.
            DescriptionAttribute attr = AttributeExtentions.GetAttribute<DescriptionAttribute>(SelectedSliceType);
            if (attr == null) SelectedSliceTypeName = SelectedSliceType.ToString();
            else SelectedSliceTypeName = attr.Description;
            // All mode flags are reset first. Only Normal and TimeBased turn slicing and auto back
            // on, and the timer flag only for TimeBased. Any other slice type leaves every flag
            // false.
            IsTimeBasedTimer = IsVolumeBased = IsTimeBased = IsSlicing = false;
            if (SelectedSliceType == SliceType.Normal)
            {
                IsSlicing = true;
                IsTimeBasedTimer = false;
                IsAuto = true;
            }
            else if (SelectedSliceType == SliceType.TimeBased)
            {
                IsSlicing = true;
                IsTimeBasedTimer = true;
                IsAuto = true;
            }
        }

        /// <summary>
        /// Called on Selected Order Price Type Changed.
        /// </summary>
        private void OnSelectedOrderPriceTypeChanged()
        {
            ErrorMessage = string.Empty;
            ClearOrderSliceList();
            // Market and limit are mutually exclusive, and a fixed price applies only to
            // non-market types.
            IsMarket = SelectedOrderType == OrderPriceType.Market;
            IsFixNatureOfPrice = !IsMarket;
            IsLimit = !IsMarket;
            if (SelectedOrderType == OrderPriceType.Market)
            {
                // MarketProtection is cleared when Market is selected. Its change handler then
                // runs with a null value and skips validation.
                MarketProtection = null;
            }
        }

        /// <summary>
        /// Called on 'IsQuantity' Changed.
        /// </summary>
        private void OnIsQuantityChanged()
        {
            // Switching between quantity and value modes clears both inputs and the slice limits,
            // so a number entered in one mode is not read in the other.
            Value = null;
            Quantity = null;
            MinimumNumberOfSlices = String.Empty;
            MaximumNumberOfSlices = String.Empty;
            /* To clear values and Is Auto Changed */
            ClearOnIsAutoChanged();
        }

        #endregion public properties

        #region private methods

        /// <summary>
        /// Called on 'Submit' clicked.
        /// </summary>
        /// <param name="e">The event arg</param>
        private void Submit(object e)
        {
            // Counters and flags from a previous submission are reset, so each submit starts its
            // progress tracking from zero.
            busyLoadCount = 0;
            itemNotRemoveCount = 0;
            _finalOrderSliceCount = 0;
            counter = 0;
            IsBusyLoading = false;
            IsSuccessMessage = false;
            ErrorMessage = string.Empty;
            int firstSlicedIdentifier = 0;

            // Slices left in the queue from an earlier run are removed before new ones are added.
            if (orderSliceQueue != null && orderSliceQueue.Any())
            {
                orderSliceQueue.Clear();
            }

            // ZALVITRO orders need an active equity connection. IsBusyLoading = true is set on every
            // failed path here.
            if ((SelectedSegment == Enumerations.SegmentId.ZALVITRO.ToString()) && ( !UtilityLoginDetails.GETInstance.IsEqConnected ))
            {
                ErrorMessage = "You are not logged into Equity";
                IsBusyLoading = true;
                return;
            }

            /* Proceed with submit order. */
            if (OrderSlicedList != null && OrderSlicedList.Any() && orderSliceQueue != null)
            {
                // For an institution instruction held in memory, the parent Quantity may not
                // exceed the instruction's PendingQuantity.
                if (IsInstituteInstruction && SelectedInstructionIdentifier != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey((int)SelectedInstructionIdentifier))
                {
                    if (Convert.ToInt64(Quantity) > Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[(int)SelectedInstructionIdentifier].PendingQuantity))
                    {
                        ErrorMessage = "Quantity is greater than actual pending quantity of instruction.";
                        IsBusyLoading = true;
                        return;
                    }
                }
                // When CheckMaxSliceORder returns true for the current fully and partially sliced
                // counts, a message box is shown and submit stops.
                if (IsInstituteInstruction && SelectedInstructionIdentifier != null && CommonFunctions.CheckMaxSliceORder((int)SelectedInstructionIdentifier, (_fullySlicedCount + _partialSlicedCount)))
                {
                    Validate_Message = "Max order limit 9999 is reached, can not place order.";
                    if (Validate_Message != string.Empty)
                    {
                        MessageBox.Show(Validate_Message);
                        IsBusyLoading = true;
                        return;
                    }
                }

                // Each check is run on the first slice only. If any check returns false, nothing
                // is submitted and no ErrorMessage is set here.
                if (CheckClientWarning(OrderSlicedList.FirstOrDefault()))
                {
                    if (CheckClientType(OrderSlicedList.FirstOrDefault()))
                    {
                        if (CheckTraderEntitlementAndClientMaster(OrderSlicedList.FirstOrDefault()))
                        {
                            // Only an Equity segment slice that also passes CheckAsmGsm goes on.
                            // Other segments leave this method without submitting.
                            if (OrderSlicedList.First().Segment == "Equity" && CheckAsmGsm(OrderSlicedList.FirstOrDefault()))
                            {
                                _finalOrderSliceCount = OrderSlicedList.Count;                            
                                if (SelectedSliceType == SliceType.Normal)
                                {                                
                                    foreach (OrderModel model in OrderSlicedList)
                                    {
                                        // The tag is taken once, from the first slice's SliceID,
                                        // and then stamped on every slice, so all slices of this
                                        // submission share one PartialMsgTag.
                                        if (firstSlicedIdentifier == 0)
                                        {
                                            model.PartialMsgTag = CommonFunctions.GetSliceSquence(model.SliceID);
                                            firstSlicedIdentifier = model.PartialMsgTag;
                                        }

                                        if (IsInstituteInstruction)
                                        {
                                            model.isInstOrder = true;
                                            model.SplitID = (int)SelectedInstructionIdentifier;
                                        }


                                        // SliceID is overwritten after the tag has been read from
                                        // it. The order of these lines keeps the first tag based
                                        // on the original SliceID.
                                        model.SliceID = 10;
                                        model.PartialMsgTag = firstSlicedIdentifier;
                                        orderSliceQueue.Add(model);

                                    }
                                    if (orderSliceQueue != null && orderSliceQueue.Any())
                                    {
                                        // The completion flag is set before
                                        // ProcessOrderSliceRequest runs on the queued slices.
                                        UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted = true;     
                                        // Processes the order slice request and get the response.
                                        ProcessOrderSliceRequest();
                                    }
                                }
                                else if (SelectedSliceType == SliceType.TimeBased)
                                {
                                    #region Time Base
                                    // If a selected instruction is not found in InstructionMemory,
                                    // instructionModel stays null and the time-based branch does
                                    // nothing.
                                    MainInstructionModel instructionModel = null;
                                    if (SelectedInstructionIdentifier != null)
                                    {
                                        if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey((int)SelectedInstructionIdentifier))
                                        {
                                            MainWindowVM.GetInstance.InstructionMemory.TryGetValue((int)SelectedInstructionIdentifier, out instructionModel);
                                        }
                                        if (instructionModel != null)
                                        {
                                            if (instructionModel.IsInstructionActive == true)
                                            {
                                                // An active instruction with no pending quantity is
                                                // refused, so no new slices are registered against
                                                // it.
                                                if (instructionModel.PendingQuantity == 0)
                                                {
                                                    MessageBox.Show("No quantity left to place new order(s).", "Alert !", MessageBoxButton.OK, MessageBoxImage.Hand);
                                                    IsBusyLoading = true;
                                                    return;
                                                }
                                                else
                                                    SubmitSliceOrder();
                                            }
                                            else
                                            {
                                                // An inactive instruction is handed to
                                                // InactiveInstructionValidation, and submit stops.
                                                CommonFunctions.InactiveInstructionValidation(instructionModel.SplitInstructionID);
                                                IsBusyLoading = true;
                                                return;
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // Without an instruction, the slices are registered
                                        // directly as normal time-based slices.
                                        SubmitSliceOrder();
                                    }
                                    #endregion
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                ErrorMessage = "No slice to submit.";
                IsBusyLoading = true;
            }
        }

        private void SubmitSliceOrder()
        {
            int Frequency = 0;
            int sliceIdentifier = 0;
            bool CheckMaxOrderError = false;
            // The shared time-based timer is paused while slices are registered. It is re-enabled
            // on the max-limit exit and at the end of the method.
            if (MainWindowVM.timeBasedSliceTimer != null)
            {
                MainWindowVM.timeBasedSliceTimer.Enabled = false;
            }

            if (OrderSlicedList != null && OrderSlicedList.Any())
            {
                string uniqueSliceIdentifier = string.Empty;
                // If the first slice's start time has already passed, nothing is registered and
                // the error is reported.
                if (FirstSliceCheckTimeElapsedOrNot(OrderSlicedList.FirstOrDefault()))
                {
                    if (!IsInstituteInstruction) {
                        // Each normal (non-institution) submission takes the next value of a
                        // global counter. That value, Frequency, identifies this batch.
                        MainWindowVM.GetInstance.TimeBasedSlicingNormalOrderCounter = MainWindowVM.GetInstance.TimeBasedSlicingNormalOrderCounter + 1;
                        Frequency = IsInstituteInstruction ? 0 : MainWindowVM.GetInstance.TimeBasedSlicingNormalOrderCounter;                            
                    }
                    // The mutex guards the shared time-based memories during the loop. It is
                    // released after the loop, whether the loop completes or breaks.
                    MainWindowVM.TimeBasedOrderSlicingDetailMutex.WaitOne();
                    foreach (OrderModel item in OrderSlicedList)
                    {
                        uniqueSliceIdentifier = string.Empty;
                        // Only slices whose status is PS are registered. All others are skipped.
                        if (item.TimeBasedStatus == TimeBasedStatus.PS)
                        {
                            int sliceUniqueID = 0;
                            if (IsInstituteInstruction && SelectedInstructionIdentifier != null)
                            {
                                // The next unique ID is read and then stored back for the
                                // instruction, so the next slice gets a new number.
                                sliceUniqueID = CommonFunctions.GetOrderSlicingInstituteTimeBasedUniqueID((int)SelectedInstructionIdentifier, 1);
                                CommonFunctions.SetOrderSlicingInstituteTimeBasedUniqueID((int)SelectedInstructionIdentifier, sliceUniqueID, 1);
                            }
                            else
                            {
                                // For normal slicing the unique ID sequence is kept per Frequency.
                                sliceUniqueID = CommonFunctions.GetOrderSlicingNormalTimeBasedUniqueID(Frequency);
                                CommonFunctions.SetOrderSlicingNormalTimeBasedUniqueID(Frequency, sliceUniqueID);
                            }

                            // An ID above 9999 stops the loop. Slices registered earlier in the
                            // loop stay in memory.
                            if (sliceUniqueID <= 9999)
                            {
                                
                                                                
                                    // The identifier is the batch or instruction number, an
                                    // underscore, and the zero-padded ID. For example, Frequency 7
                                    // with ID 12 gives "7_0012".
                                    uniqueSliceIdentifier = IsInstituteInstruction ? ( (int)SelectedInstructionIdentifier).ToString() + "_" + sliceUniqueID.ToString("D4") : (Frequency).ToString() + "_" + sliceUniqueID.ToString("D4");
                                    if (IsInstituteInstruction)
                                    {
                                        item.isInstOrder = true;
                                        item.SplitID = (int)SelectedInstructionIdentifier;
                                    }

                                    item.TimeBasedIdentifier = uniqueSliceIdentifier;
                                    item.TimeBasedSliceUniqueID = sliceUniqueID;
                                    item.TimeBasedSliceID = IsInstituteInstruction ? (int)SelectedInstructionIdentifier : Frequency;
                                    item.TimeBasedStatus = TimeBasedStatus.PS;
                                    item.TimeBasedStatusDescription = TimeBasedStatus.PS.GetEnumDescription();
                                    item.IsTimeBasedInstructionProcessed = false;
                                    item.TimeBasedInstructionDeleted = false;
                                    item.OrderSlicingSegment = this.SelectedSegment;
                                    // Each slice is routed before it is recorded in the identifier
                                    // and detail memories.
                                    RouteOrder(item);
                                    
                                    sliceIdentifier = IsInstituteInstruction ? (int)SelectedInstructionIdentifier : Frequency;
                                    // The ID memory maps each batch or instruction number to all
                                    // of its unique slice identifiers.
                                    AddDeatilsIntoTimeBasedOrderSlicingIDMemory(sliceIdentifier, uniqueSliceIdentifier);
                                    AddDeatilsIntoTimeBasedOrderSlicingDeatailsMemory(item);
                                
                            }
                            else
                            {
                                ErrorMessage = "Max order limit 9999 is reached, can not place order.";
                                CheckMaxOrderError = true;
                                break;
                            }
                        }
                    }
                    MainWindowVM.TimeBasedOrderSlicingDetailMutex.ReleaseMutex();
                    if (CheckMaxOrderError)
                    {
                        IsBusyLoading = true;
                        if (MainWindowVM.timeBasedSliceTimer != null)
                        {
                            MainWindowVM.timeBasedSliceTimer.Enabled = true;
                        }
                        return;
                    }

                    // Time-based execution is started only when no timer exists yet and the detail
                    // memory holds slices.
                    if (MainWindowVM.timeBasedSliceTimer == null && MainWindowVM.GetInstance.TimeBasedOrderSlicingDetailMemory != null && MainWindowVM.GetInstance.TimeBasedOrderSlicingDetailMemory.Any())
                    {
                        MainWindowVM.ExecuteSliceOnTime();
                    }
                    
                    // The execution window is refreshed only if one is already open.
                    OrderSliceTimeBasedExecution orderSliceTimeBasedExecution = Application.Current.Windows.OfType<OrderSliceTimeBasedExecution>().FirstOrDefault();
                    if (orderSliceTimeBasedExecution != null)
                    {
                        if (sliceIdentifier > 0)
                        {
                            // With both filters set to "ALL", the whole view is reloaded. If the
                            // selected identifier matches, only its details are reloaded.
                            // Otherwise the identifier is added to the list when the type filter
                            // allows it.
                            if (OrderSliceTimeBasedExecutionVM.GetInstance.SelectedInstructionType == "ALL" && OrderSliceTimeBasedExecutionVM.GetInstance.SelectedSliceIdentifier == "ALL")
                            {
                                OrderSliceTimeBasedExecutionVM.GetInstance.OnSelectedInstructionTypeChanged();
                            }
                            else
                            {
                                if (OrderSliceTimeBasedExecutionVM.GetInstance.SelectedSliceIdentifier == sliceIdentifier.ToString())
                                {
                                    OrderSliceTimeBasedExecutionVM.GetInstance.LoadSelectedSliceIdentifierDetailsList(sliceIdentifier);
                                }
                                else
                                {
                                    // Identifiers below 130000 are listed under "Normal" and
                                    // identifiers above 130000 under "Institution". Each is added
                                    // only once.
                                    if (OrderSliceTimeBasedExecutionVM.GetInstance.SelectedInstructionType == "Normal" && sliceIdentifier < 130000)
                                    {
                                        if (!OrderSliceTimeBasedExecutionVM.GetInstance.SliceIdentifierList.Any(x => x == sliceIdentifier.ToString())) OrderSliceTimeBasedExecutionVM.GetInstance.SliceIdentifierList.Add(sliceIdentifier.ToString());
                                    }
                                    else if (OrderSliceTimeBasedExecutionVM.GetInstance.SelectedInstructionType == "Institution" && sliceIdentifier > 130000)
                                    {
                                        if (!OrderSliceTimeBasedExecutionVM.GetInstance.SliceIdentifierList.Any(x => x == sliceIdentifier.ToString())) OrderSliceTimeBasedExecutionVM.GetInstance.SliceIdentifierList.Add(sliceIdentifier.ToString());
                                    }
                                    else if (OrderSliceTimeBasedExecutionVM.GetInstance.SelectedInstructionType == "ALL")
                                    {
                                        if (!OrderSliceTimeBasedExecutionVM.GetInstance.SliceIdentifierList.Any(x => x == sliceIdentifier.ToString())) OrderSliceTimeBasedExecutionVM.GetInstance.SliceIdentifierList.Add(sliceIdentifier.ToString());
                                    }
                                }
                            }
                        }
                    }

                    if (IsInstituteInstruction && SelectedInstructionIdentifier != null)
                    {
                        // PendingQuantity is recomputed as instruction Quantity minus pending and
                        // traded quantities. For example, 1000 − (300 + 200) = 500.
                        int pendingOrderPrice = CommonFunctions.GetTotalPendingQtyOfInstruction((int)SelectedInstructionIdentifier, 0);
                        int tradedOrderQty = CommonFunctions.GetTotalTradedQtyofInstruction((int)SelectedInstructionIdentifier, 0); 
                        MainWindowVM.GetInstance.InstructionMemory[(int)SelectedInstructionIdentifier].PendingQuantity = Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[(int)SelectedInstructionIdentifier].Quantity) - (pendingOrderPrice + tradedOrderQty);
                        MainWindowVM.GetInstance.InstructionMemory[(int)SelectedInstructionIdentifier].PendingToSubmitQuantity = CommonFunctions.GetTimeSlicePendigToSubmit((int)SelectedInstructionIdentifier);
                    }

                    // The slices are written to file before the execution screen opens and selects
                    // this submission's identifier.
                    CommonFunctions.WriteTimeBasedOrderSliceDetailsIntoFile(OrderSlicedList);
                    OpenTimeBasedSlicesExecutionScreen();
                    if (sliceIdentifier > 0)
                    {
                        OrderSliceTimeBasedExecutionVM.GetInstance.SelectedSliceIdentifier = sliceIdentifier.ToString();
                        OrderSliceTimeBasedExecutionVM.GetInstance.RefreshSummary();
                    }
                    TimeBasedSliceListAction(OrderSlicedList);
                }
                else
                {
                    ErrorMessage = "Start time is elapsed, please reset the time";
                    IsBusyLoading = true;
                }
                
            }
            if (MainWindowVM.timeBasedSliceTimer != null)
            {
                MainWindowVM.timeBasedSliceTimer.Enabled = true;
            }
        }

        private void AddDeatilsIntoTimeBasedOrderSlicingDeatailsMemory(OrderModel item)
        {
            // Detail entries are keyed by TimeBasedIdentifier, so each registered slice needs a
            // distinct identifier.
            MainWindowVM.GetInstance.TimeBasedOrderSlicingDetailMemory.Add(item.TimeBasedIdentifier, item);
        }

        private void AddDeatilsIntoTimeBasedOrderSlicingIDMemory(int sliceIdentifier, string uniqueSliceIdentifier)
        {
                // An existing entry gets the new identifier appended after a comma. For example,
                // "7_0001" becomes "7_0001,7_0002". Otherwise a new entry is created.
                if (MainWindowVM.GetInstance.TimeBasedOrderSlicingIDMemory.ContainsKey(sliceIdentifier))
                {
                    var alreadyuniqueSliceIdentifier = MainWindowVM.GetInstance.TimeBasedOrderSlicingIDMemory[sliceIdentifier];
                    MainWindowVM.GetInstance.TimeBasedOrderSlicingIDMemory[sliceIdentifier] = alreadyuniqueSliceIdentifier + ',' + uniqueSliceIdentifier;
                }
                else
                {
                    MainWindowVM.GetInstance.TimeBasedOrderSlicingIDMemory.Add(sliceIdentifier, uniqueSliceIdentifier);
                }
           
        }

        /// <summary>
        /// Checks whether the start time of the first slice has already passed.
        /// </summary>
        /// <param name="orderModel">The first slice</param>
        /// <returns>False if the start time is elapsed</returns>
        private bool FirstSliceCheckTimeElapsedOrNot(OrderModel orderModel)
        {
            // Compared with local DateTime.Now. A start time equal to the current time still
            // passes.
            if (orderModel.SliceTimer < DateTime.Now)
            {
                ErrorMessage = "Start time is elapsed, please reset the time";
                IsBusyLoading = true;
                return false;
            }
            return true;
        }

        #endregion private methods
    }
}
