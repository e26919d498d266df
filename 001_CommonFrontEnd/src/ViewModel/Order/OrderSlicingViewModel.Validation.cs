/*
 * Validates the order-slicing form before slices are created and works out how an order quantity
 * splits into slices. Validate first asks the user about blocked scrips. It then runs the
 * Validations helpers for scrip, price, quantity, value, market protection, slice quantity and CP
 * code, and keeps their messages. An ordered chain of checks follows: the first failure sets
 * ErrorMessage, focuses the related control and returns false. OnLastTradedPriceChanged clears
 * MinimumNumberOfSlices, MaximumNumberOfSlices and MaximumQuantityPerSlice and recomputes them for
 * a valid price; Validate fails while the slice limits are empty. AutoSlicing splits Quantity into
 * full slices plus one remainder slice, using counters that ClearCountAndMessages resets.
 */
using System;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.ViewModel.Profiling;

namespace CommonFrontEnd.ViewModel.Order
{
    public partial class OrderSlicingViewModel : BaseViewModel
    {
        /// <summary>
        /// This function validates the UI fields.
        /// </summary>
        private bool Validate()
        {
            bool isValid = true;
            // A scrip code of "0" is treated as no code, so every later check guarded by
            // IsNullOrEmpty or IsNullOrWhiteSpace on _scripCodeForMarketLot is skipped.
            if (_scripCodeForMarketLot == "0")
                _scripCodeForMarketLot = string.Empty;
            // A positive result runs the block check on this code. A result of 0 falls back to
            // _scripCodeForMarketLot below. A negative result skips both block checks.
            long scripCodeId = CommonFunctions.GetScripCodeFromScripID(ScripCodeId);

            if (scripCodeId > 0)
            {
                // The scrip counts as blocked if the 4L/6L block flag is on and the code is in
                // TempBlockList. It also counts as blocked if any of the F&G, P or T2T group
                // options is checked and the scrip's group name is in ScripBlockLst.
                if ((CommonFunctions.Scrip4L6LBlock && MasterSharedMemory.TempBlockList.Contains(scripCodeId)) ||
                    (OrderProfilingVM.GetInstance.GrpFandGChecked && CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[scripCodeId].GroupName)) ||
                    (OrderProfilingVM.GetInstance.GrpPChecked && CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[scripCodeId].GroupName)) ||
                    (OrderProfilingVM.GetInstance.GrpT2TChecked && CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[scripCodeId].GroupName)))
                {
                    var message = "This scrip has been blocked, do you want to continue ?";
                    var b = MessageBox.Show(message, "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    // Only No stops validation. It clears the form and returns false without
                    // setting ErrorMessage. Yes carries on with the normal checks.
                    if (b == MessageBoxResult.No)
                    {
                        ClearField();
                        return false;
                    }
                }
            }
            else if (scripCodeId == 0)
            {
                if (!string.IsNullOrEmpty(_scripCodeForMarketLot))
                {
                    // Convert.ToInt64 throws FormatException if the stored code is not numeric.
                    scripCodeId = Convert.ToInt64(_scripCodeForMarketLot);
                    if ((CommonFunctions.Scrip4L6LBlock && MasterSharedMemory.TempBlockList.Contains(scripCodeId)) ||
                    (OrderProfilingVM.GetInstance.GrpFandGChecked && CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[scripCodeId].GroupName)) ||
                    (OrderProfilingVM.GetInstance.GrpPChecked && CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[scripCodeId].GroupName)) ||
                    (OrderProfilingVM.GetInstance.GrpT2TChecked && CommonFunctions.ScripBlockLst.Contains(MasterSharedMemory.objScripMasterDictAll[scripCodeId].GroupName)))
                    {
                        var message1 = "This scrip has been blocked, do you want to continue?";
                        var b1 = MessageBox.Show(message1, "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (b1 == MessageBoxResult.No)
                        {
                            ClearField();
                            return false;
                        }
                    }
                }
            }

            var message_instruction = string.Empty;
            var scripcodeID_Message = string.Empty;
            // In instruction mode, a missing instruction ID stops validation before any field
            // check runs.
            if (IsInstituteInstruction && SelectedInstructionIdentifier == null)
            {
                ErrorMessage = message_instruction = "Please select Instruction ID";
                isValid = false;
                return isValid;
            }
            else
            {
                var message = string.Empty;
                var message_Category = string.Empty;
                if (!string.IsNullOrEmpty(_scripCodeForMarketLot))
                {
                    // This checks _scripCode, not _scripCodeForMarketLot. A non-empty message ends
                    // validation here.
                    Validations.ValidateScripCode1(Convert.ToString(_scripCode), ref message, ref message_Category);
                    if (!string.IsNullOrEmpty(message))
                    {
                        ErrorMessage = message;
                        isValid = false;
                        return isValid;
                    }
                }
                var message1 = string.Empty;
                var messageCategory1 = string.Empty;
                if (!string.IsNullOrWhiteSpace(_scripCodeForMarketLot) &&
                    !string.IsNullOrWhiteSpace(LastTradedPrice))
                {
                    // Price is checked with mode 'R'. Other messages in message1 are reported
                    // later in the ordered chain, after the scrip and blank-price checks.
                    Validations.ValidatePrice1(_scripCodeForMarketLot, LastTradedPrice.ToString(), ref message1,
                        ref messageCategory1, 'R');
                }
                // A "Too Small" rate ends validation at once, before the quantity, value and other
                // checks.
                if (message1 == "Invalid Rate - Too Small")
                {
                    message1 = "Invalid Rate - Too Small. Valid price is needed to calculate the Min/Max Slice counts and Max Quantity per slice.";
                    isValid = false;
                    return isValid;
                }

                var message2 = string.Empty;
                var messageCategory2 = string.Empty;
                if (!string.IsNullOrWhiteSpace(_scripCodeForMarketLot) && !string.IsNullOrWhiteSpace(Quantity))
                {
                    // A quantity error ends validation now, with a hint appended that slice counts
                    // need a valid quantity.
                    Validations.ValidateQuantity1(_scripCodeForMarketLot, Quantity, ref message2, ref messageCategory2);
                    if (!string.IsNullOrEmpty(message2))
                    {
                        isValid = false;
                        ErrorMessage = message2 + ". Valid Qty is needed to calculate the Min/ Max Slice counts.";
                        return isValid;
                    }
                }

                var message3 = string.Empty;
                var messageCategory3 = string.Empty;
                if (!string.IsNullOrWhiteSpace(_scripCodeForMarketLot) && !string.IsNullOrWhiteSpace(Value))
                {
                    // Value, market protection and slice quantity each run their helper only when
                    // the field has text. Each stops validation on the first helper message.
                    Validations.ValidateValueForOrderSlicing(_scripCodeForMarketLot, Value, ref message3, ref messageCategory3, 'R');
                    if (!string.IsNullOrEmpty(message3))
                    {
                        isValid = false;
                        ErrorMessage = message3;
                        return isValid;
                    }
                }

                var message4 = string.Empty;
                var messageCategory4 = string.Empty;
                if (!string.IsNullOrWhiteSpace(_scripCodeForMarketLot) && !string.IsNullOrWhiteSpace(MarketProtection))
                {
                    Validations.ValidateMarketProtectionPercentageUI(_scripCodeForMarketLot, MarketProtection, ref message4, ref messageCategory4);
                    if (!string.IsNullOrEmpty(message4))
                    {
                        isValid = false;
                        ErrorMessage = message4;
                        return isValid;
                    }
                }

                var message5 = string.Empty;
                var messageCategory5 = string.Empty;
                if (!string.IsNullOrWhiteSpace(_scripCodeForMarketLot) && SliceQuantity != null)
                {
                    Validations.ValidateQuantity1(_scripCodeForMarketLot, SliceQuantity.ToString(), ref message5,
                        ref messageCategory5);
                    if (!string.IsNullOrEmpty(message5))
                    {
                        isValid = false;
                        ErrorMessage = message5;
                        return isValid;
                    }
                }

                var cpCodeId_ClientType_Message = string.Empty;
                var cpCodeId_ClientType_MessageCategory = string.Empty;
                // ValidCPCode and ValidClientType start from the current UI values and are passed
                // by ref, so the helper can replace them. When the CP code is valid but the client
                // type is neither OWN nor CLIENT, the form switches to CLIENT and takes the CP
                // code the helper returned.
                ValidCPCode = CPCode;
                ValidClientType = SelectedClientType.ToString();
                bool isCPCode1 = false;
                if (!string.IsNullOrWhiteSpace(_scripCodeForMarketLot))
                {
                    isCPCode1 = Validations.ValidateCPCode1(_scripCodeForMarketLot, ref ValidClientType, "L",
                        ref ValidCPCode, ref cpCodeId_ClientType_Message, ref cpCodeId_ClientType_MessageCategory, "OrderSlicing");
                    if (isCPCode1 && !(SelectedClientType == ClientTypes1.OWN.ToString() || SelectedClientType == ClientTypes1.CLIENT.ToString()))
                    {
                        SelectedClientType = ClientTypes1.CLIENT.ToString();
                        CPCode = ValidCPCode;
                    }
                }
                // From here, branches are tried in order and only the first match reports. Focus
                // calls use ?. so validation still runs when no view is attached.
                if (!string.IsNullOrWhiteSpace(message_instruction))
                {
                    isValid = false;
                    ErrorMessage = message_instruction;
                    orderSlicingView?.ComboBoxInstructionID.Focus();
                    return isValid;
                }
                else if (string.IsNullOrWhiteSpace(ScripCodeId))
                {
                    isValid = false;
                    ErrorMessage = "Please enter Scrip Code/ID.";
                    orderSlicingView?.TextBoxScripCodeId.Focus();
                    return isValid;
                }
                else if (!_isValidScipCodeId)
                {
                    isValid = false;
                    // _isScripCode picks between a plain invalid-code message and one naming the
                    // selected segment.
                    ErrorMessage = _isScripCode ? "Invalid Scrip Code" : "Invalid Scrip Code - Masters does not contain Scrip Code for "+ SelectedSegment.ToString();
                    orderSlicingView?.TextBoxScripCodeId.Focus();
                    return isValid;
                }
                else if (!string.IsNullOrWhiteSpace(message))
                {
                    isValid = false;
                    ErrorMessage = message;
                    orderSlicingView?.TextBoxScripCodeId.Focus();
                    return isValid;
                }
                else if (string.IsNullOrWhiteSpace(LastTradedPrice))
                {
                    isValid = false;
                    ErrorMessage = "Please enter price.";
                    orderSlicingView?.TextBoxPrice.Focus();
                    return isValid;
                }
                else if (!string.IsNullOrWhiteSpace(LastTradedPrice) && !string.IsNullOrWhiteSpace(MaximumQuantityPerSlice) && Convert.ToInt64(MaximumQuantityPerSlice) == 0)
                {
                    isValid = false;
                    ErrorMessage = "Single order slice value is greater than Max single order value defined in Settings.";
                    orderSlicingView?.TextBoxPrice.Focus();
                    return isValid;
                }
                else if (!string.IsNullOrWhiteSpace(message1))
                {
                    isValid = false;
                    ErrorMessage = message1;
                    orderSlicingView?.TextBoxPrice.Focus();
                    return isValid;
                }
                else if ((string.IsNullOrWhiteSpace(Quantity) || Convert.ToInt32(Quantity) <= 0) ||
                         (!string.IsNullOrWhiteSpace(Value) && Convert.ToDecimal(Value) <= 0))
                {
                    isValid = false;
                    ErrorMessage = IsQuantity
                        ? "Please enter valid Quantity."
                        : "Please enter valid value.";
                    orderSlicingView?.TextBoxQuantity.Focus();
                    return isValid;
                }
                else if (!string.IsNullOrWhiteSpace(message2))
                {
                    isValid = false;
                    ErrorMessage = message2;
                    orderSlicingView?.TextBoxQuantity.Focus();
                    return isValid;
                }
                else if (!IsQuantity && string.IsNullOrWhiteSpace(Value))
                {
                    isValid = false;
                    ErrorMessage = "Please enter Value.";
                    orderSlicingView?.TextBoxQuantity.Focus();
                    return isValid;
                }
                else if (!IsQuantity && !string.IsNullOrWhiteSpace(message3))
                {
                    isValid = false;
                    ErrorMessage = message3;
                    orderSlicingView?.TextBoxValue.Focus();
                    return isValid;
                }
                else if (string.IsNullOrWhiteSpace(ClientCodeId) && SelectedSegment.Equals(SegmentId.ZALVITRO.ToString()))
                {
                    isValid = false;
                    ErrorMessage = "Please enter client ID.";
                    orderSlicingView?.TextBoxClient.Focus();
                    return isValid;
                }
                else if (string.IsNullOrWhiteSpace(BOWShortClientSelectedText) && SelectedSegment.Equals(SegmentId.BOWNSE.ToString()))
                {
                    isValid = false;
                    ErrorMessage = "Please enter client ID.";
                    orderSlicingView?.TextBoxClient.Focus();
                    return isValid;
                }
                else if (!isCPCode1)
                {
                    isValid = false;
                    return isValid;
                }
                else if (MarketLot == null)
                {
                    isValid = false;
                    ErrorMessage = "Market Lot cannot be blank.";
                    return isValid;
                }
                else if (!string.IsNullOrWhiteSpace(message4))
                {
                    isValid = false;
                    ErrorMessage = message4;
                    orderSlicingView?.TextBoxMarketProtection.Focus();
                    return isValid;
                }
                else if (CustomDisclosedQuantity == null)
                {
                    isValid = false;
                    ErrorMessage = "Please enter Disclosed Quantity";
                    orderSlicingView?.TextBoxDisclosedQuantity.Focus();
                    return isValid;
                }
                else
                {
                    // CustomDisclosedQuantity is nullable, and null was handled above. The
                    // percentage must be between 10 and 100 inclusive. For example, 0 gives the
                    // zero message and 5 or 120 gives the range message.
                    if ((CustomDisclosedQuantity <= 0) == true)
                    {
                        isValid = false;
                        ErrorMessage = "Disclosed Quantity percentage cannot be zero.";
                        orderSlicingView?.TextBoxDisclosedQuantity.Focus();
                        return isValid;
                    }
                    else if ((CustomDisclosedQuantity >= 10 && CustomDisclosedQuantity <= 100) != true)
                    {
                        isValid = false;
                        ErrorMessage = "Disclosed Quantity percentage should be greater than or equal to 10 and less than or equal to 100";
                        orderSlicingView?.TextBoxDisclosedQuantity.Focus();
                        return isValid;
                    }
                    else
                    {
                        if (SelectedOrderType == OrderPriceType.Market && string.IsNullOrWhiteSpace(MarketProtection))
                        {
                            isValid = false;
                            ErrorMessage = "Please enter Market Protection.";
                            orderSlicingView?.TextBoxMarketProtection.Focus();
                            return isValid;
                        }

                        // For market orders with a market protection error, the text shown is
                        // _validateMessage, as last set by OnLastTradedPriceChanged.
                        if (SelectedOrderType == OrderPriceType.Market && !string.IsNullOrWhiteSpace(MarketProtection) && !string.IsNullOrWhiteSpace(message4))
                        {
                            isValid = false;
                            ErrorMessage = _validateMessage;
                            orderSlicingView?.TextBoxMarketProtection.Focus();
                            return isValid;
                        }

                        // A given duration must be from 1 to 59940 seconds. The interval and
                        // volume checks run only when DurationInSeconds is blank.
                        if (!string.IsNullOrWhiteSpace(DurationInSeconds))
                        {
                            Int32 Duration_in_Seconds = Convert.ToInt32(DurationInSeconds);
                            if (Duration_in_Seconds == 0)
                            {
                                isValid = false;
                                ErrorMessage = "Duration can not be zero.";
                                orderSlicingView?.ClickSelectTextBoxDuration.Focus();
                                return isValid;
                            }
                            if ((Convert.ToInt32(DurationInSeconds) > 59940))
                            {
                                isValid = false;
                                ErrorMessage = "Duration can not be greater than 59940 seconds or 999 minutes.";
                                orderSlicingView?.ClickSelectTextBoxDuration.Focus();
                                return isValid;
                            }
                        }
                        else
                        {
                            // In time-based timer mode a blank duration is rejected.
                            if (string.IsNullOrWhiteSpace(DurationInSeconds) && IsTimeBasedTimer)
                            {
                                isValid = false;
                                ErrorMessage = "Duration can not be Blank.";
                                orderSlicingView?.ClickSelectTextBoxDuration.Focus();
                                return isValid;
                            }
                            if (!string.IsNullOrWhiteSpace(IntervalInSeconds))
                            {
                                Int32 _Interval = Convert.ToInt32(IntervalInSeconds);
                                if (_Interval == 0)
                                {
                                    isValid = false;
                                    ErrorMessage = "Interval can not be zero.";
                                    orderSlicingView?.ClickSelectTextBoxInstructionInterval.Focus();
                                    return isValid;
                                }
                                // Zero is rejected just above, so the accepted interval is 1 to
                                // 3600 seconds.
                                if ((_Interval < 0) || (_Interval > 3600))
                                {
                                    isValid = false;
                                    ErrorMessage = "Interval should be between 1 to 3600 seconds 0r 60 minutes.";
                                    orderSlicingView?.ClickSelectTextBoxInstructionInterval.Focus();
                                    return isValid;
                                }
                                if(!string.IsNullOrWhiteSpace(DurationInSeconds) && (_Interval> Convert.ToInt32(DurationInSeconds)))
                                {
                                    isValid = false;
                                    ErrorMessage = "Interval should be less than or equal to Duration";
                                    orderSlicingView?.ClickSelectTextBoxInstructionInterval.Focus();
                                    return isValid;
                                }
                            }
                            else if (!string.IsNullOrWhiteSpace(MaxVolume))
                            {
                                Int32 _MaxWeightedMarketQuantity = Convert.ToInt32(MaxVolume);
                                if (_MaxWeightedMarketQuantity == 0)
                                {
                                    isValid = false;
                                    ErrorMessage = "Volume can not be zero.";
                                    orderSlicingView?.ClickSelectTextBoxMaxVolume.Focus();
                                    return isValid;
                                }
                                if ((_MaxWeightedMarketQuantity < 0) || (_MaxWeightedMarketQuantity > 50))
                                {
                                    isValid = false;
                                    ErrorMessage = "Volume should be between 1 to 50.";
                                    orderSlicingView?.ClickSelectTextBoxMaxVolume.Focus();
                                    return isValid;
                                }
                            }
                        }


                        // In manual slice-count mode, SliceCount must be positive and between
                        // MinimumNumberOfSlices and MaximumNumberOfSlices inclusive. For example,
                        // with limits 2 and 10, a count of 12 fails the upper check.
                        if (!IsAuto && IsManualSlice)
                        {
                            if (IsSlicing && string.IsNullOrEmpty(SliceCount))
                            {
                                isValid = false;
                                ErrorMessage = "Please enter required number of slices.";
                                orderSlicingView?.TextBoxSlice.Focus();
                                return isValid;
                            }
                            if (IsSlicing && !string.IsNullOrWhiteSpace(SliceCount) && Convert.ToInt32(SliceCount) <= 0)
                            {
                                isValid = false;
                                ErrorMessage = "Slice count cannot be zero.";
                                orderSlicingView?.TextBoxSlice.Focus();
                                return isValid;
                            }
                            if (IsSlicing && !string.IsNullOrWhiteSpace(MinimumNumberOfSlices) && !string.IsNullOrWhiteSpace(SliceCount) && Convert.ToInt32(SliceCount) < Convert.ToInt32(MinimumNumberOfSlices))
                            {
                                isValid = false;
                                ErrorMessage = "Slice count should be greater than or equal to minimun number of slices.";
                                orderSlicingView?.TextBoxSlice.Focus();
                                return isValid;
                            }
                            if (IsSlicing && !string.IsNullOrWhiteSpace(SliceCount) && !string.IsNullOrWhiteSpace(MaximumNumberOfSlices) && Convert.ToInt32(SliceCount) > Convert.ToInt32(MaximumNumberOfSlices))
                            {
                                isValid = false;
                                ErrorMessage = "Slice count should be less than or equal to maximum number of slices.";
                                orderSlicingView?.TextBoxSlice.Focus();
                                return isValid;
                            }
                        }
                        else if (!IsAuto && !IsManualSlice)
                        {
                            if (string.IsNullOrEmpty(SliceQuantity))
                            {
                                isValid = false;
                                ErrorMessage = "Please enter quantity per slice.";
                                orderSlicingView?.TextBoxSliceQuantity.Focus();
                                return isValid;
                            }
                            if (!string.IsNullOrWhiteSpace(SliceQuantity) && !string.IsNullOrWhiteSpace(MaximumQuantityPerSlice) && Convert.ToInt32(SliceQuantity) > Convert.ToInt64(MaximumQuantityPerSlice))
                            {
                                isValid = false;
                                ErrorMessage = "Slice quantity should be less than or equal to " + MaximumQuantityPerSlice;
                                orderSlicingView?.TextBoxSliceQuantity.Focus();
                                return isValid;
                            }
                            if (!string.IsNullOrWhiteSpace(message5))
                            {
                                isValid = false;
                                ErrorMessage = message5;
                                orderSlicingView?.TextBoxSliceQuantity.Focus();
                                return isValid;
                            }
                            if (!string.IsNullOrWhiteSpace(Quantity) && !string.IsNullOrWhiteSpace(SliceQuantity) && Convert.ToInt32(SliceQuantity) > Convert.ToInt32(Quantity))
                            {
                                isValid = false;
                                ErrorMessage = "Quantity per slice should be less than parent order quantity.";
                                orderSlicingView?.TextBoxSliceQuantity.Focus();
                                return isValid;
                            }
                            // _sliceCountAsPerSliceQuantity is only read here, not computed.
                            if (_sliceCountAsPerSliceQuantity > 9999)
                            {
                                isValid = false;
                                ErrorMessage = "Increase the quantity per slice.";
                                orderSlicingView?.TextBoxSliceQuantity.Focus();
                                return isValid;
                            }
                        }

                        // The parent quantity may not exceed the pending quantity of the selected
                        // instruction in InstructionMemory.
                        if (IsInstituteInstruction && SelectedInstructionIdentifier != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SelectedInstructionIdentifier.Value) && isValid)
                        {
                            long Parent_Order_Qty_Slice_OfInstruction = Convert.ToInt64(Quantity);
                            if (Parent_Order_Qty_Slice_OfInstruction > Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[SelectedInstructionIdentifier.Value].PendingQuantity))
                            {
                                isValid = false;
                                ErrorMessage = "Quantity is greater than actual pending quantity of instruction.";
                                return isValid;
                            }
                        }

                        // Every segment other than ZALVITRO is validated against the BOW client
                        // master using the short client text.
                        if(!SelectedSegment.Equals(SegmentId.ZALVITRO.ToString()))
                        {
                            // Validate_Message is cleared first so that a message from an earlier
                            // run does not fail this one.
                            Validate_Message = string.Empty;
                            Validations.ValidateBOWClientId(BOWShortClientSelectedText, ref Validate_Message, ref Message_Category);
                            if (Validate_Message != string.Empty)
                            {
                                ErrorMessage = "Slicing Failed as " + Validate_Message + " For " + SelectedSegment + " !!! Please refer BOW Client Master";
                                isValid = false;
                                return isValid;
                            }
                        }

                        // Empty slice limits mean OnLastTradedPriceChanged cleared them and no
                        // valid price recomputed them. Validation fails with focus on the price
                        // box and no new message.
                        if (string.IsNullOrEmpty(MinimumNumberOfSlices) || string.IsNullOrEmpty(MaximumNumberOfSlices))
                        {
                            isValid = false;
                            orderSlicingView?.TextBoxPrice.Focus();
                            return isValid;
                        }
                        else
                        {
                            // In auto time-based mode with an interval, the interval must be at
                            // least 20 seconds. getPossibleNumberOfSlicesInterval must be at most
                            // 9999, at most Quantity (so each slice gets at least one unit) and
                            // within the min and max slice limits.
                            if (IsTimeBasedTimer && !string.IsNullOrEmpty(IntervalInSeconds) && IsAuto)
                            {
                                if (Convert.ToInt32(IntervalInSeconds) < 20)
                                {
                                    ErrorMessage = "Interval should be greater than or equal to 20 seconds.";
                                    isValid = false;
                                    return isValid;
                                }
                                if (Convert.ToInt32(getPossibleNumberOfSlicesInterval) > 9999)
                                {
                                    ErrorMessage = "Slice count cannot be greater than 9999";
                                    isValid = false;
                                    return isValid;
                                }
                                if (Convert.ToInt32(getPossibleNumberOfSlicesInterval) > Convert.ToInt32(Quantity))
                                {
                                    ErrorMessage = "Number of slices must less than or equal to total quantity.";
                                    isValid = false;
                                    return isValid;
                                }
                                if (Convert.ToInt32(getPossibleNumberOfSlicesInterval) < Convert.ToInt32(MinimumNumberOfSlices))
                                {
                                    ErrorMessage = "Slice count should be greater than or equal to minimun number of slices.";
                                    isValid = false;
                                    return isValid;
                                }
                                if (Convert.ToInt32(getPossibleNumberOfSlicesInterval) > Convert.ToInt32(MaximumNumberOfSlices))
                                {
                                    ErrorMessage = "Slice count should be less than or equal to maximum number of slices.";
                                    isValid = false;
                                    return isValid;
                                }
                            }

                            // An interval entered in manual time-based mode is rejected.
                            if (IsTimeBasedTimer && !IsAuto && !string.IsNullOrEmpty(IntervalInSeconds))
                            {
                                ErrorMessage = "Interval can be Set Only in Auto Mode.";
                                isValid = false;
                                return isValid;
                            }
                            // This is reached only when every check passes. The explicit notify
                            // refreshes bindings on ErrorMessage, which this path leaves as it
                            // was.
                            NotifyPropertyChanged("ErrorMessage");
                            return isValid;
                        }
                    }
                }
            }
        }

        public bool validateTimeSpan(TimeSpan timeSpan)
        {

            // TimeSpan.Compare returns 1 when MinimumTimeSpan is longer than the negated span, so
            // callers pass a negative gap. For example, with a minimum of 20 s, -00:00:15 negates
            // to 15 s, the result is 1 and the method returns false. A gap of 20 s or more returns
            // true.
            int result = TimeSpan.Compare(MinimumTimeSpan, -timeSpan);
            if (result == 1)
            {
                ErrorMessage = "Time interval between each slice should be greater than " + MinimumTimeSpan.ToString() + " Sec. Currently it is " + (-timeSpan).ToString();

                return false;

            }
            else if (result == 0)
            {
                return true;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Both times must be present. Start must not be in the past and end must be strictly after
        /// start. For example, start 10:00 and end 10:00 fails the last check.
        /// </summary>
        public bool ValidateTime(string startTime, string stopTime)
        {
            if (string.IsNullOrEmpty(startTime))
            {
                ErrorMessage = "Please Fill Start Time";
                return false;
            }
            if (string.IsNullOrEmpty(stopTime))
            {
                ErrorMessage = "Please Fill End Time";
                return false;
            }
            // Convert.ToDateTime parses with the current culture and throws on unparsable text. A
            // time-only string lands on today's date.
            var stime = Convert.ToDateTime(startTime);
            var etime = Convert.ToDateTime(stopTime);

            if (stime < DateTime.Now)
            {
                ErrorMessage = "Start time is elapsed, please reset the time";
                return false;
            }
            if (etime <= stime)
            {
                ErrorMessage = "From Time Should be less than To Time";
                return false;
            }
            return true;
        }


        /// <summary>
        /// This resets the counters and display messages that AutoSlicing fills, so an aborted
        /// calculation leaves no stale slice breakdown.
        /// </summary>
        private void ClearCountAndMessages()
        {
            FullSlicedMessage = string.Empty;
            PartialSlicedMessage = string.Empty;
            DisplayIntervalMessage = string.Empty;
            _fullySlicedCount = 0;
            _fullySlicedQuantityCount = 0;
            _partialSlicedCount = 0;
            _partialSlicedQuantityCount = 0;
        }

        private void GetMaxValueLimitPerOrder()
        {
            // This scales _maxValue by 100000; for example, 5 becomes 500000. AutoSlicing requires
            // the result to be above 0, so a _maxValue of 0 stops it.
            getMaxValue = _maxValue * 100000;
        }

        /// <summary>
        /// During the initial load, and whenever the price is blank, nothing is recalculated.
        /// </summary>
        private void OnLastTradedPriceChanged()
        {
            if (IsInitialLoad)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(LastTradedPrice))
            {
                // The derived limits are cleared before validating, so limits from an old price
                // cannot satisfy Validate after the price becomes invalid.
                MinimumNumberOfSlices = string.Empty;
                MaximumNumberOfSlices = string.Empty;
                MaximumQuantityPerSlice = string.Empty;
                ClearCountAndMessages();
                ErrorMessage = string.Empty;
                _validateMessage = string.Empty;
                _messageCategory = string.Empty;
                if (!string.IsNullOrWhiteSpace(ScripCodeId) || !string.IsNullOrWhiteSpace(_scripCodeForMarketLot))
                {
                    Validations.ValidatePrice1(Convert.ToString(_scripCodeForMarketLot),
                        LastTradedPrice.ToString(), ref _validateMessage, ref _messageCategory, 'R');
                    // Only a valid price is stored and used to recompute the slice limits. The
                    // quantity or value handler then reruns, depending on IsQuantity, provided the
                    // matching field is positive.
                    if (string.IsNullOrWhiteSpace(_validateMessage))
                    {
                        _lastTradedPriceConverted = Convert.ToDecimal(LastTradedPrice);
                        GetMaxQuantityAndMaxMinSlices();
                        if ((_lastTradedPriceConverted != null && _lastTradedPriceConverted > 0) &&
                            ((!string.IsNullOrWhiteSpace(Quantity) && Convert.ToInt32(Quantity) > 0) ||
                             (!string.IsNullOrWhiteSpace(Value) && Convert.ToDecimal(Value) > 0)))
                        {
                            if (IsQuantity && !string.IsNullOrWhiteSpace(Quantity) && Convert.ToInt32(Quantity) > 0)
                            {
                                OnQuantityChanged();
                            }
                            else if (!IsQuantity && !string.IsNullOrWhiteSpace(Value) && Convert.ToDecimal(Value) > 0)
                            {
                                OnValueChanged();
                            }
                        }
                    }
                    else
                    {
                        // An invalid price leaves the limits empty and shows the helper's message,
                        // with extra guidance added for "Too Small".
                        if (_validateMessage == "Invalid Rate - Too Small")
                        {
                            _validateMessage = "Invalid Rate - Too Small. Valid price is needed to calculate the Min/Max Slice counts and Max Quantity per slice.";
                        }
                        ErrorMessage = _validateMessage;
                    }
                }
            }
        }

        public void AutoSlicing()
        {
            // Counters are cleared first, so if any guard below fails, the breakdown stays empty.
            ClearCountAndMessages();
            GetMaxValueLimitPerOrder();
            GetMaxQuantityAndMaxMinSlices();
            // Splitting needs a quantity, a positive max quantity per slice, a positive stored
            // price, a positive getMaxValue and a positive market lot.
            if (!string.IsNullOrWhiteSpace(Quantity) &&
                !string.IsNullOrWhiteSpace(MaximumQuantityPerSlice) &&
                Convert.ToInt64(MaximumQuantityPerSlice) > 0 &&
                (_lastTradedPriceConverted != null && _lastTradedPriceConverted > 0 && getMaxValue > 0) &&
                MarketLot.Value > 0)
            {
                // Convert.ToInt32 throws OverflowException for quantities beyond the Int32 range.
                long orderQty = Convert.ToInt32(Quantity);
                // For example, Quantity 250 with MaximumQuantityPerSlice 100 gives data = 2 and
                // remainder = 50. This produces "2 slice(s) @100 qty" plus "1 slice(s) @50 qty".
                var data = Convert.ToInt32(Math.Floor(Convert.ToDecimal(orderQty) / Convert.ToDecimal(MaximumQuantityPerSlice)));
                var fullySlicedSlicedCount = data;
                var remainder = Convert.ToInt32(orderQty % Convert.ToInt64(MaximumQuantityPerSlice));
                if (remainder != 0)
                {
                    // When the quantity is below one full slice, for example 60 with a max of 100,
                    // the single slice is shown in FullSlicedMessage. It is counted only in the
                    // partial counters, and the full counters stay 0.
                    if ((data) == 0)
                    {
                        FullSlicedMessage = 1 + " slice(s) @" + remainder + " qty";
                        _partialSlicedCount = 1;
                        _partialSlicedQuantityCount = remainder;
                    }
                    else
                    {
                        FullSlicedMessage = data + " slice(s) @" + MaximumQuantityPerSlice + " qty";
                        PartialSlicedMessage = 1 + " slice(s) @" + remainder + " qty";
                        _fullySlicedCount = data;
                        _fullySlicedQuantityCount = Convert.ToInt64(MaximumQuantityPerSlice);
                        _partialSlicedCount = 1;
                        _partialSlicedQuantityCount = remainder;
                    }
                }
                else
                {
                    // An exact multiple, for example 200 with a max of 100, gives 2 full slices
                    // and no partial slice.
                    FullSlicedMessage = data + " slice(s) @" + MaximumQuantityPerSlice + " qty";
                    PartialSlicedMessage = string.Empty;
                    _fullySlicedCount = data;
                    _fullySlicedQuantityCount = Convert.ToInt64(MaximumQuantityPerSlice);
                    _partialSlicedCount = 0;
                    _partialSlicedQuantityCount = 0;
                }
            }
        }
    }
}
