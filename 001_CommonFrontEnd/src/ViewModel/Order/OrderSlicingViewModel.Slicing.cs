/*
 * Turns the order-slicing screen's inputs into a grid of child orders. Slice runs the top-level
 * checks (limits, retail entry, and the selected instruction's pending quantity, CAP price, order
 * type and CP code) and then calls PrepareSliceOrder. PrepareSliceOrder builds full-size and
 * remainder slices into temporary lists, spacing their times for time-based slicing. It then
 * checks one slice of each list against order settings. Only after those checks, and any
 * confirmation, does GenerateOrderSliceList move the slices into OrderSlicedList and save the
 * slice counter. The slice counts and quantities (_fullySlicedCount, _partialSlicedCount and their
 * quantity fields) must already be set before Slice runs, because every step here reads them.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Order;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Order
{
    public partial class OrderSlicingViewModel : BaseViewModel
    {
        #region Private Methods

        /// <summary>
        /// Method used for Slicing the Order.
        /// Create a Order
        /// </summary>
        /// <param name="e">Handle the Click boject</param>
        void Slice(object e)
        {
            // Reset the per-run validation results so a previous slice attempt cannot affect
            // PrepareSliceOrder; the two flags start as true and only turn false when
            // order-setting validation fails.
            tempFullySliceList_Validate_Message = string.Empty;
            tempFullySliceList_Message_Category = string.Empty;
            tempPartialSliceList_Validate_Message = string.Empty;
            tempPartialSliceList_Message_Category = string.Empty;
            validateTempFullySliceListOrderSetting = true;
            validateTempPartialSliceListOrderSetting = true;
            // The null-conditional call does nothing when no view is attached.
            orderSlicingView?.ButtonSlice.Focus();
            //no message displayed while clicking on SLICE again, message must be blank
            ErrorMessage = string.Empty;
            IsSuccessMessage = false;
            // Emptying the grid first means an attempt that stops at any later check leaves no
            // stale slices on screen.
            if(this.OrderSlicedList != null && this.OrderSlicedList.Any())
            {
                this.OrderSlicedList.Clear();
            }

            // The message states the limit as 9999 slices times the per-slice maximum; for
            // example, 500 per slice gives 4999500. Convert.ToInt64 throws if the text is not
            // numeric.
            if(_isReduceParentOrderQauntity && (!String.IsNullOrWhiteSpace(this.MaximumQuantityPerSlice) && Convert.ToInt64(this.MaximumQuantityPerSlice) > 0))
            {
                ErrorMessage = "Parent order quantity should be less than or equal to " + (9999 * Convert.ToInt64(this.MaximumQuantityPerSlice)).ToString();
            }
            else if(_fullySlicedCount + _partialSlicedCount > 9999)
            {
                // 9999 caps the combined number of full and partial slices; for example, 9000 full
                // plus 1000 partial gives 10000 and is rejected.
                ErrorMessage = "Total slice count is greater than " + 9999.ToString() + ". Hence, cannot slice the order.";                
            }
            else if (Validate())
            {
                // Stays null when no instruction is selected or the id is not in
                // InstructionMemory; in that case the instruction branch below builds nothing and
                // shows no message.
                MainInstructionModel instModel = null;
                if (!IsInstituteInstruction)
                {
                    // Non-institutional orders require retail order entry to be enabled; otherwise
                    // a common message is shown and nothing is sliced.
                    if (!MainWindowVM.RetailOrderEntryFlag)
                    {
                        //#BugID 39418 - blocking the order submission, as retail order entry is false.
                        CommonFunctions.InstOrderEntrySettingMessage();
                        return;
                    }
                }
                if (SelectedInstructionIdentifier != null)
                {
                    // Instructions are looked up by their integer id in the main window's
                    // in-memory instruction dictionary.
                    if (SelectedInstructionIdentifier != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey((int)SelectedInstructionIdentifier))
                    {
                        MainWindowVM.GetInstance.InstructionMemory.TryGetValue((int)SelectedInstructionIdentifier, out instModel);
                    }

                    if(instModel != null)
                    {
                        if(instModel.IsInstructionActive)
                        {
                            // An active instruction with no pending quantity cannot take any new
                            // slices.
                            if (instModel.PendingQuantity == 0)
                            {
                                MessageBox.Show("No quantity left to place new order(s).", "Alert !", MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }
                            //inst allowed orders count 9999
                            if (IsInstituteInstruction && CommonFunctions.CheckMaxSliceORder(instModel.SplitInstructionID, _fullySlicedCount + _partialSlicedCount))
                            {
                                // CheckMaxSliceORder receives the instruction id and the total
                                // number of new slices; when it returns true, slicing is blocked
                                // with the 9999 message.
                                Validate_Message = "Max order limit 9999 is reached, can not place order.";
                                if (Validate_Message != String.Empty)
                                {
                                    MessageBox.Show(Validate_Message);
                                    return;
                                }
                            }
                        

                            //Validation for User Ordering in BUY for CAP price instructions, if limit is less than market ,order is not proceed
                            if (IsInstituteInstruction && (int)instModel.PriceCondition == 0 && instModel.BuyOrSell == BuySellFlag.B.ToString() && instModel.InstructionType == OrderPriceType.Limit)
                            {
                                // For a BUY limit instruction with PriceCondition 0,
                                // ConditionPrice is the cap. LastTradedPrice is also the price
                                // PrepareSliceOrder puts on each slice, so slicing stops when the
                                // cap is below it; for example, a cap of 100 and a price of 101 is
                                // rejected.
                                decimal LTP = System.Convert.ToDecimal(LastTradedPrice);
                                decimal CAP_Price = System.Convert.ToDecimal(instModel.ConditionPrice);
                                if (CAP_Price < LTP)
                                {
                                    string a = "Limit price goes beyond the instruction CAP price " + CAP_Price.ToString() + ", order is rejected.";
                                    MessageBoxResult result = MessageBox.Show(a, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    if(result == MessageBoxResult.OK)
                                    { 
                                        return;
                                    }
                                }
                            }

                            //Validation for User Ordering in SELL for CAP price instructions, if met is greater than Limit, order is not proceed

                            if (IsInstituteInstruction && (int)instModel.PriceCondition == 0 && instModel.BuyOrSell == BuySellFlag.S.ToString() && instModel.InstructionType == OrderPriceType.Limit)
                            {
                                // This is the SELL mirror of the check above: a cap of 105 against
                                // a price of 104 is rejected, because the slice price would fall
                                // below the cap.
                                decimal LTP = System.Convert.ToDecimal(LastTradedPrice);
                                decimal CAP_Price = System.Convert.ToDecimal(instModel.ConditionPrice);
                                if (CAP_Price > LTP)
                                {
                                    string a = "Limit price goes beyond the instruction CAP price " + CAP_Price.ToString() + ", order is rejected.";
                                    MessageBoxResult result = MessageBox.Show(a, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    if (result == MessageBoxResult.OK)
                                    {
                                        return;
                                    }
                                }
                            }


                            //user should not change order type allocated for installed Inst.
                            if (IsInstituteInstruction && instModel.InstructionType != OrderPriceType.Market && instModel.InstructionType != SelectedOrderType)
                            {
                                // A Market instruction allows either order type. Any other
                                // instruction type must equal the order type selected on this
                                // screen.
                                string a = "Cannot place market order as the dealer has given limit instruction type, order is rejected.";

                                MessageBoxResult result = MessageBox.Show(a, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                                if (result == MessageBoxResult.OK)
                                {
                                    return;
                                }
                            }

                            // This applies only to CLIENT-type institutional orders whose
                            // instruction is still in memory. On the three listed segments a blank
                            // CP code stops slicing.
                            if (this.SelectedClientType.ToString() == "CLIENT" && IsInstituteInstruction && SelectedInstructionIdentifier != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey((int)SelectedInstructionIdentifier))
                            {
                                //CPcode validation for INST
                                if (string.IsNullOrWhiteSpace(CPCode) && (SelectedSegment == "BOWNSE" || SelectedSegment == "BOWBSE" || SelectedSegment == Exchange.ZALVITRO.ToString()))
                                {
                                    MessageBox.Show("CP code cannot be blank for INST order", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    return;
                                }
                            }

                            // Reached only when every instruction check above has passed.
                            PrepareSliceOrder();
                        }
                        else
                        {
                            // An inactive instruction is reported by a common routine, and no
                            // slices are built.
                            CommonFunctions.InactiveInstructionValidation(instModel.SplitInstructionID);
                        }
                    }
                }
                else
                {
                    // With no instruction selected, slicing goes ahead only when FullSlicedMessage
                    // has text.
                    if (!string.IsNullOrWhiteSpace(FullSlicedMessage))
                    {
                        PrepareSliceOrder();
                    }
                }
            }
        }

        public void PrepareSliceOrder()
        {
            // Slices are collected here first so the grid changes only after validation and any
            // confirmation succeed.
            ObservableCollection<OrderModel> tempPartialSliceList = new ObservableCollection<OrderModel>();
            ObservableCollection<OrderModel> tempFullySliceList = new ObservableCollection<OrderModel>();
            // The open slicing window is looked up so the start and end time text can be read from
            // it; time-based slicing assumes this window is open.
            OrderSlicingView orderSlicingView = Application.Current.Windows.OfType<OrderSlicingView>().FirstOrDefault();
            DateTime dtStart = new DateTime();
            TimeSpan dtIntervalTime = new TimeSpan();
            // Time-based slicing produces a first slice time (dtStart) and a negative interval.
            // Each slice then adds the negated interval, so times move forward; for example, an
            // auto interval of 30 seconds yields start, start+30s, start+60s.
            if (SelectedSliceType == SliceType.TimeBased)
            {
                bool isValidTime = ValidateTime(orderSlicingView.StartTimeText.Text, orderSlicingView.EndTimeText.Text);
                if (!isValidTime)
                {
                    return;
                }
                else if(IsAuto && CanSliceAuto && !string.IsNullOrWhiteSpace(IntervalInSeconds) && Convert.ToInt32(IntervalInSeconds) > 0) //16074
                {
                    dtStart = Convert.ToDateTime(orderSlicingView.StartTimeText.Text);
                    TimeSpan timeSpanValue = TimeSpan.FromSeconds(Convert.ToInt32(IntervalInSeconds));

                    // The interval is negated here to match the start-minus-end sign that
                    // CalculateTimeSpan returns.
                    dtIntervalTime = -timeSpanValue;
                }
                else
                {
                    // Without an auto interval, the gap is derived by spreading the start-to-end
                    // window across all slices.
                    dtIntervalTime = CalculateTimeSpan(orderSlicingView.StartTimeText.Text, orderSlicingView.EndTimeText.Text, out dtStart);
                }
                
                // If validateTimeSpan rejects the interval, the method returns before any slice is
                // built.
                bool isValidTimeSpan = validateTimeSpan(dtIntervalTime);
                if (!isValidTimeSpan)
                {
                    return;
                }
            }

            // Slices are built only when OrderSlicedList exists and at least one count/quantity
            // pair is non-negative.
            if (this.OrderSlicedList != null && ((_fullySlicedCount >= 0 && _fullySlicedQuantityCount >= 0) || (_partialSlicedCount >= 0 && _partialSlicedQuantityCount >= 0)))
            {
                this.OrderSlicedList.Clear();

                string scripCode = this._scripCode;
                string scripId = this._scripId;
                // Every slice is created with the Equity scrip segment.
                string scripType = CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Equity.ToString();

                string buySell = this.SelectedBuySellFlag.ToString();
                string stockCode = string.Empty;
                string revealQuantity = string.Empty;
                string sipValue = this.LastTradedPrice.ToString();
                string scripName = string.Empty;
                string clientType = ValidClientType;
                // OWN orders use "OWN" as the client name; all others use the stored client name.
                string clientName = this.SelectedClientType == CommonFrontEnd.Common.Enumerations.Order.ClientTypes1.OWN.ToString() ? CommonFrontEnd.Common.Enumerations.Order.ClientTypes1.OWN.ToString() : this._clientName;
                // Limit maps to price type L; every other order type maps to G.
                string typeOfPrice = this.SelectedOrderType == OrderPriceType.Limit ? CommonFrontEnd.Common.Enumerations.Order.PriceType.L.ToString() : CommonFrontEnd.Common.Enumerations.Order.PriceType.G.ToString();
                string retentionType = this.SelectedRetaintionType.ToString();
                string cpCode = ValidCPCode;
                bool isMarketOrder = this.SelectedOrderType == OrderPriceType.Market;
                bool isBasketIndex = false;
                // Market protection is sent only for market orders and is empty otherwise.
                string marketProtection = this.SelectedOrderType == OrderPriceType.Market ? this.MarketProtection : string.Empty;
                string rmsStatus = "A";
                // All slices from this run share one parent id: the scrip id followed by the
                // current OrderSliceCount. The counter is post-incremented, so the next run gets a
                // new id. For example, a count of 7 produces scrip id + "7" and leaves the counter
                // at 8.
                string primarySliceOrderId = this._scripId + Convert.ToString(UtilityOrderDetails.GETInstance.OrderSliceCount++);
                // Every full slice carries the same quantity, _fullySlicedQuantityCount.
                for (int i = 0; i < this._fullySlicedCount; i++)
                {
                    OrderModel orderModel = new OrderModel();
                    orderModel.IsOCOOrder = false;
                    //using 17 for Order Slicing
                    orderModel.ScreenId = 17;
                    orderModel.MessageTag = this.GetOrderMessageTag();
                    orderModel.PrimarySliceOrderId = primarySliceOrderId;
                    //Start Time
                    if (SelectedSliceType == SliceType.TimeBased)
                    {
                        // For non-time-based slicing, dtStart stays the default DateTime and the
                        // interval is zero, so SliceTimer is never set.
                        orderModel.SliceTimer = dtStart;
                        //using 19 for time based slicing
                        orderModel.ScreenId = 19;
                    }
                    
                    orderModel.OrderSliceKey = string.Format("{0}_{1}", orderModel.ScripCode, orderModel.MessageTag);
                    // Market slices display their protection percentage, for example "M(2.50%)"
                    // for 2.5; limit slices display LastTradedPrice.
                    orderModel.PriceS = SelectedOrderType == OrderPriceType.Market ? "M(" + String.Format("{0:0.00}", Convert.ToDecimal(this.MarketProtection)) + "%)" : this.LastTradedPrice.ToString();
                    orderModel.Status = OrderExecutionStatus.ReadySlice.ToString();
                    orderModel.TimeBasedStatus = TimeBasedStatus.PS;

                    // The quantity is passed to ModelCreation as text through the stockCode
                    // argument.
                    stockCode = this._fullySlicedQuantityCount.ToString();
                    // If CustomDisclosedQuantity is null, this returns an empty string and sets
                    // ErrorMessage, while building still continues.
                    revealQuantity = GetDisplayRevealQuantityPerSlice(this._fullySlicedQuantityCount);

                    // ModelCreation fills in the remaining order fields on the same model through
                    // ref.
                    CommonFunctions.ModelCreation(scripCode, scripId, scripType, buySell, stockCode, revealQuantity, sipValue, scripName, clientType, clientName, typeOfPrice, retentionType, cpCode, isMarketOrder, isBasketIndex, marketProtection, rmsStatus, ref orderModel);

                    orderModel.SliceID = 10;
                    tempFullySliceList.Add(orderModel);
                    // Subtracting the negative interval moves the next slice later in time.
                    dtStart = dtStart.Add(-dtIntervalTime);
                }

                // Partial slices continue the same dtStart timeline, so they are scheduled after
                // all the full slices.
                if (_partialSlicedCount > 0)
                {
                    // Each partial slice carries the remainder quantity,
                    // _partialSlicedQuantityCount.
                    for (int i = 0; i < this._partialSlicedCount; i++)
                    {
                        OrderModel orderModel = new OrderModel();
                        orderModel.IsOCOOrder = false;
                        //using 17 for Order Slicing
                        orderModel.ScreenId = 17;                   
                        orderModel.MessageTag = this.GetOrderMessageTag();
                        orderModel.PrimarySliceOrderId = primarySliceOrderId;
                        //Start Time
                        if (SelectedSliceType == SliceType.TimeBased)
                        {
                            orderModel.SliceTimer = dtStart;
                            //using 19 for time based slicing
                            orderModel.ScreenId = 19;
                        }
                          
                        orderModel.OrderSliceKey = string.Format("{0}_{1}", orderModel.ScripCode, orderModel.MessageTag);
                        orderModel.PriceS = SelectedOrderType == OrderPriceType.Market ? "M(" + String.Format("{0:0.00}", Convert.ToDecimal(this.MarketProtection)) + "%)" : this.LastTradedPrice.ToString();
                        orderModel.Status = OrderExecutionStatus.ReadySlice.ToString();
                        orderModel.TimeBasedStatus = TimeBasedStatus.PS;

                        stockCode = this._partialSlicedQuantityCount.ToString();
                        revealQuantity = GetDisplayRevealQuantityPerSlice(this._partialSlicedQuantityCount);

                        CommonFunctions.ModelCreation(scripCode, scripId, scripType, buySell, stockCode, revealQuantity, sipValue, scripName, clientType, clientName, typeOfPrice, retentionType, cpCode, isMarketOrder, isBasketIndex, marketProtection, rmsStatus, ref orderModel);

                        orderModel.SliceID = 10;
                        tempPartialSliceList.Add(orderModel);
                        // The time advances by the same interval used for the full slices.
                        dtStart = dtStart.Add(-dtIntervalTime);
                    }
                }

                if (tempFullySliceList != null && tempFullySliceList.Any())
                {
                    // All slices in one list share the same quantity, price and client fields, so
                    // validating the first slice covers the whole list.
                    this.validateTempFullySliceListOrderSetting = Validations.OrderSettingValidationForQtyAndValue(tempFullySliceList.First(), ref tempFullySliceList_Validate_Message, ref tempFullySliceList_Message_Category);
                }

                if (tempPartialSliceList != null && tempPartialSliceList.Any())
                {
                    this.validateTempPartialSliceListOrderSetting = Validations.OrderSettingValidationForQtyAndValue(tempPartialSliceList.First(), ref tempPartialSliceList_Validate_Message, ref tempPartialSliceList_Message_Category);
                }

                string validateMessage = string.Empty;

                if (!this.validateTempFullySliceListOrderSetting)
                {
                    // Continuation lines are tab-indented so the messages nest under their heading
                    // in the dialog.
                    tempFullySliceList_Validate_Message = tempFullySliceList_Validate_Message.Replace("\n", "\n\t");
                    // The heading for full-slice problems is FullSlicedMessage when
                    // PartialSlicedMessage is blank, and PartialSlicedMessage otherwise.
                    if (String.IsNullOrWhiteSpace(this.PartialSlicedMessage))
                    {
                        validateMessage = "For \"" + FullSlicedMessage + "\":\n\t" + tempFullySliceList_Validate_Message.TrimEnd() + "\n";
                    }
                    else
                    {
                        validateMessage = "For \"" + PartialSlicedMessage + "\":\n\t" + tempFullySliceList_Validate_Message.TrimEnd() + "\n";
                    }
                }

                if (!this.validateTempPartialSliceListOrderSetting)
                {
                    tempPartialSliceList_Validate_Message = tempPartialSliceList_Validate_Message.Replace("\n", "\n\t");
                    // Partial-slice problems are appended after any full-slice text, separated by
                    // a blank line.
                    validateMessage = validateMessage + "\nFor \"" + FullSlicedMessage + "\":\n\t" + tempPartialSliceList_Validate_Message.TrimEnd();
                }

                string confirmationMessage = string.Empty;

                // Only the "ORDER WARNING" category triggers a Yes/No prompt; any other category,
                // or none, adds the slices without asking.
                if (tempFullySliceList_Message_Category == "ORDER WARNING" || tempPartialSliceList_Message_Category == "ORDER WARNING")
                {
                    confirmationMessage = validateMessage + "\n\nDo you wish to continue?\n\nNote: To change the Quantity and Value limits use \"Order Profiling\" window (Shift+F8).";
                    MessageBoxResult messageBoxResult = MessageBox.Show(confirmationMessage, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    // Choosing No leaves the grid empty, because it was cleared before the slices
                    // were built.
                    if (MessageBoxResult.Yes == messageBoxResult)
                    {
                        GenerateOrderSliceList(tempFullySliceList, tempPartialSliceList);
                    }
                }
                else
                {
                    // Slices are added directly when no warning prompt is needed.
                    GenerateOrderSliceList(tempFullySliceList, tempPartialSliceList);
                }

                // The references are dropped after the slices have been copied into the grid.
                tempFullySliceList = null;
                tempPartialSliceList = null;
            }
        }

        /// <summary>
        /// Calculate the timespan for the given slice type settings.
        /// </summary>
        /// <param name="StartTime">Start Time</param>
        /// <param name="EndTime">End Time</param>
        /// <param name="CurrentTime">Current slicing time</param>
        /// <returns>return TimeSpan</returns>
        TimeSpan CalculateTimeSpan(string StartTime, string EndTime, out DateTime CurrentTime)
        {
            // The interval message is cleared so a blank stays when IsAuto is set or no slices
            // exist.
            DisplayIntervalMessage = String.Empty;
            TimeSpan dtDisplayTime;
            DateTime dtStart = Convert.ToDateTime(StartTime);
            DateTime dtEnd = Convert.ToDateTime(EndTime);
            // Start minus end, so the interval is negative when the end is later; for example,
            // 10:00 to 10:10 gives -10 minutes.
            TimeSpan dtInterval = new TimeSpan(dtStart.Ticks - dtEnd.Ticks);
            int totalScripCount = this._fullySlicedCount + this._partialSlicedCount;
            // n slices are spread over n-1 gaps so the first falls at the start and the last at
            // the end. For example, 5 slices over -10 minutes gives -2:30 each: 10:00, 10:02:30,
            // and so on up to 10:10.
            if ((totalScripCount - 1) > 0)
            {
                TimeSpan ts = new TimeSpan(dtInterval.Ticks / (totalScripCount - 1));
                // Rebuilding from hours, minutes and seconds drops days and fractions of a second;
                // for example, -2:30.4 becomes -2:30.
                dtDisplayTime = new TimeSpan(ts.Hours, ts.Minutes, ts.Seconds);
            }
            else
            {
                // With no slices, the start time and a zero interval are returned, which avoids
                // dividing by zero.
                if (totalScripCount == 0)
                {
                    CurrentTime = dtStart;
                    return dtDisplayTime = new TimeSpan();
                }
                // A single slice gets the whole window as its interval, but since there is only
                // one slice it is scheduled at the start.
                TimeSpan ts = new TimeSpan(dtInterval.Ticks / totalScripCount);
                dtDisplayTime = new TimeSpan(ts.Hours, ts.Minutes, ts.Seconds);
            }
            if (!IsAuto)
            {
                // The value is negated for display so it reads as a positive gap, for example
                // "00:02:30".
                DisplayIntervalMessage = "Interval (HH:MM:SS) : " + (-dtDisplayTime);
            }
            CurrentTime = dtStart;
            return dtDisplayTime;
        }

        /// <summary>
        /// Move the Fully and Partially sliced order into the grid.
        /// </summary>
        /// <param name="tempFullySliceList">Get Fully Sliced Order Model List</param>
        /// <param name="tempPartialSliceList">Get Partially Sliced Order Model List</param>
        private void GenerateOrderSliceList(ObservableCollection<OrderModel> tempFullySliceList, ObservableCollection<OrderModel> tempPartialSliceList)
        {
            // The grid is cleared again because the confirmation path can reach this method.
            if (this.OrderSlicedList != null && this.OrderSlicedList.Any())
            {
                this.OrderSlicedList.Clear();
            }

            // Full slices are added first, then partial slices, which keeps the grid in the same
            // time order as the schedule.
            if (tempFullySliceList != null && tempFullySliceList.Any())
            {
                foreach (OrderModel fullySlicedOrder in tempFullySliceList)
                {
                    this.OrderSlicedList.Add(fullySlicedOrder);
                }
            }

            if (tempPartialSliceList != null && tempPartialSliceList.Any())
            {
                foreach (OrderModel partiallySlicedOrder in tempPartialSliceList)
                {
                    this.OrderSlicedList.Add(partiallySlicedOrder);
                }
            }


            // Time-based slices are only scheduled when Submit is pressed, so a success-styled
            // prompt is shown.
            if (SelectedSliceType == SliceType.TimeBased)
            {
                IsSuccessMessage = true;
                ErrorMessage = "Press Submit button to schedule above slices";
            }

            // The current OrderSliceCount is saved under "Slice Order"/"LastSliceOrderCount" and
            // written out right away.
            MainWindowVM.parserOS.AddSetting("Slice Order", "LastSliceOrderCount", UtilityOrderDetails.GETInstance.OrderSliceCount.ToString());
            MainWindowVM.parserOS.SaveSettings();
        }

        /// <summary>
        /// Method used to split Qty based on Disclosed quantity.
        /// </summary>
        /// <param name="getTotalQty">total order quantity</param>
        /// <returns>Reveal Quantity per slice (Maximum Qty per slice)</returns>
        private string GetRevealQuantityPerSlice(int getTotalQty, long _disclosedQuanity)
        {
            // The multiplication and division are done in long arithmetic, so the percentage is
            // truncated before it becomes decimal; for example, 255 at 10 gives 2550/100 = 25.
            decimal revealQty = getTotalQty * _disclosedQuanity / 100;
            int remainder = 0;
            // DivRem throws when the disclosed value is zero, and Convert.ToInt32 throws when it
            // exceeds the int range.
            int quotient = Math.DivRem(getTotalQty, Convert.ToInt32(_disclosedQuanity), out remainder);
            if (remainder != 0)
            {
                // Continuing the example, 255 divided by 10 leaves a remainder of 5, which differs
                // from 25, so the result becomes 26.
                if (revealQty != remainder)
                {
                    revealQty = revealQty + 1;
                }
            }

            return revealQty.ToString();
        }

        /// <summary>
        /// Method used to split Qty based on Disclosed quantity.
        /// </summary>
        /// <param name="FEQty_l">total order quantity</param>
        /// <returns>Reveal Quantity per slice (Maximum Qty per slice)</returns>
        private string GetDisplayRevealQuantityPerSlice(long FEQty_l)
        {
            // A null disclosed quantity returns an empty reveal quantity and sets the screen's
            // error message.
            if (CustomDisclosedQuantity == null)
            {
                ErrorMessage = "Disclosed quantity cannot be blank.";
                return "";
            }

            long FE_Disp_Qty_l = CustomDisclosedQuantity.Value;

            // The product is computed as a long before conversion to double, so the division by
            // 100 keeps its fraction.
            double double1 = FEQty_l * FE_Disp_Qty_l;
            double double2 = double1 / 100;

            // Rounding up means any fraction adds a unit; for example, 1050 at 15% is 157.5, which
            // becomes 158.
            double temp1 = Math.Ceiling(double2);
            int intTemp1 = Convert.ToInt32(temp1);

            // The result is never below one market lot; for example, 300 at 10% is 30, so a lot of
            // 50 returns 50.
            if (intTemp1 < MarketLot)
            {
                return MarketLot.ToString();
            }

            long targerDispQty;

            // An exact multiple of the lot is returned unchanged.
            if ((intTemp1 % MarketLot) == 0)
            {
                return intTemp1.ToString();
            }
            else
            {
                // Otherwise the value is rounded up to the next whole lot. For example, 158 with a
                // lot of 50 gives 3 lots, so the target is 200.
                long multOfMarLot = (intTemp1 / MarketLot).Value;

                targerDispQty = (multOfMarLot + 1) * MarketLot.Value;
                // If rounding up would exceed MaximumQuantityPerSlice, the value is rounded down a
                // lot instead; for example, 200 over a maximum of 180 returns 150.
                if (targerDispQty > Convert.ToInt64(MaximumQuantityPerSlice))
                {
                    return (multOfMarLot * (long)MarketLot).ToString();
                }

                return targerDispQty.ToString();
            }
        }

        #endregion
    }
}
