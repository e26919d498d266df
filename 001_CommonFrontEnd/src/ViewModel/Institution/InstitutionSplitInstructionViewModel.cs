/*
 * Submit validates the split-instruction form one field at a time. If every check passes, it
 * builds parent and split instruction models, stores them on MemoryManager and sends them with
 * SendETI4031 or SendETI4032. Each failed check sets ReplyMessage, usually moves focus to the
 * matching control on institutionSplitInstructionView, writes a "Validation Error" log entry
 * carrying up to four propertyNameAndValueText values, and returns early. Submit calls
 * ValidateParent to check parent-level fields when a new parent is selected or price editing is
 * enabled. Most branches depend on IsInstTerminal, which decides whether split data is read from
 * SplitInstructionMemory or InstructionMemory and which quantity rules apply.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using System;
using System.Linq;
using System.Windows;
using static CommonFrontEnd.Common.CommonFunctions;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionSplitInstructionViewModel : BaseViewModel
    {
        private void Submit()
        {
            // Submission goes ahead if the institution server is connected or the login is an
            // institution terminal. When both are false, IsInstServerConnectedCheck is called and
            // nothing is sent.
            if (!Global.UtilityLoginDetails.GETInstance.IsInstServerConnected && !Global.UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                Common.CommonFunctions.IsInstServerConnectedCheck();
                return;
            }

            // The dealer status is checked with the window Title. An inactive or suspended dealer
            // stops the submission here, before any field is read.
            bool isActive = Common.CommonFunctions.IsDealerActiveOrSuspend(this.Title);
            if (!isActive)
                return;
            // blockQuantity stays 0 unless the non-terminal path finds the split in
            // InstructionMemory. It is later copied into AcceptedQuantity for non-terminal logins.
            long blockQuantity = 0;
            // "A" is the default submit type. It becomes "U" when a non-terminal login picks an
            // existing parent. "U" then makes the parent model carry the parent ID and split
            // quantity, and it triggers the fully-executed check further down.
            string submitType = "A";

            // These four texts feed every error-log call below. Clearing them stops values from an
            // earlier failed attempt leaking into this attempt's log entries.
            this.propertyNameAndValueText1 = string.Empty;
            this.propertyNameAndValueText2 = string.Empty;
            this.propertyNameAndValueText3 = string.Empty;
            this.propertyNameAndValueText4 = string.Empty;

            // The new-parent sentinel maps to ID 0, and any other selection is parsed as an
            // integer, so "1234" gives 1234. An empty or whitespace split identifier gives 0,
            // which marks a new split.
            int parentInstructionIDSubmit = this.SelectedParentInstructionId == newParentInstructionConstant ? 0 : Convert.ToInt32(this.SelectedParentInstructionId);
            int splitIntructionIDSubmit = string.IsNullOrWhiteSpace(this.SplitInstructionIdentifier) ? 0 : Convert.ToInt32(this.SplitInstructionIdentifier);

            // When no parent instruction is selected, the else branch at the end asks for one and
            // logs the error with both IDs as 0.
            if (!string.IsNullOrWhiteSpace(this.SelectedParentInstructionId))
            {
                // This comparison ignores case. When
                // MemoryManager.ParentInstructionManualAddUpdateDeleteFlag is false, creating a
                // new parent is refused before any other field is checked.
                if ((this.SelectedParentInstructionId.ToLower() == newParentInstructionConstant.ToLower() && MemoryManager.ParentInstructionManualAddUpdateDeleteFlag == false))
                {
                    this.ReplyMessage = "Add New Parent is not allowed by your Admin.";
                    return;
                }
                // On an institution terminal, a new parent can only be created after the broker
                // master has been uploaded. Otherwise an error box is shown and nothing is logged.
                if ((this.SelectedParentInstructionId.ToLower() == this.newParentInstructionConstant.ToLower()) && Global.UtilityLoginDetails.GETInstance.IsInstTerminal==true&&Global.UtilityLoginDetails.GETInstance.BrokerMasterUpload==false)
                {
                    MessageBox.Show("Broker Master has not yet been uploaded. Please upload Broker Master to create new Parent Instruction.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // A new parent always has its parent fields validated. An existing parent has them
                // validated only when IsPriceEnabled is true.
                if (this.SelectedParentInstructionId == newParentInstructionConstant)
                {
                    if (false == ValidateParent(parentInstructionIDSubmit, splitIntructionIDSubmit))
                        return;
                }
                else
                {
                    // For a non-terminal login with an existing parent, the submission is forced
                    // down the create-split path (IsCreateSplitInstruction true, submitType "U").
                    // It therefore ends in SendETI4031 with a parent model that updates the chosen
                    // parent.
                    if (!Global.UtilityLoginDetails.GETInstance.IsInstTerminal)
                    {
                        if (this.IsPriceEnabled == true)
                        {
                            if (false == ValidateParent(parentInstructionIDSubmit, splitIntructionIDSubmit))
                                return;
                        }
                        this.IsCreateSplitInstruction = true;
                        submitType = "U";
                    }
                    else
                    {
                        // A terminal login with an existing parent keeps submitType "A" and leaves
                        // IsCreateSplitInstruction unchanged. Only the optional parent validation
                        // runs here.
                        if (this.IsPriceEnabled == true)
                        {
                            if (false == ValidateParent(parentInstructionIDSubmit, splitIntructionIDSubmit))
                                return;
                        }
                    }
                }

                
                if (Global.UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    // A terminal creating a new split under an existing parent passes that
                    // parent's CreatedMemberBy to CheckInstructionFromTraderside, and a true
                    // result aborts. The dictionary indexer requires the parent ID to be present
                    // in ParentInstructionMemory.
                    if (splitIntructionIDSubmit == 0 && parentInstructionIDSubmit != 0)
                    {
                        if (CommonFrontEnd.Common.CommonFunctions.CheckInstructionFromTraderside(MainWindowVM.GetInstance.ParentInstructionMemory[parentInstructionIDSubmit].CreatedMemberBy))
                            return;
                    }
                }
                else
                {
                    // A non-terminal update needs the split instruction to be active in
                    // InstructionMemory. Otherwise InactiveInstructionValidation reports it for
                    // that split ID and nothing is sent.
                    if (submitType == "U")
                    {
                        if (!MainWindowVM.GetInstance.InstructionMemory[splitIntructionIDSubmit].IsInstructionActive)
                        {
                            Common.CommonFunctions.InactiveInstructionValidation(splitIntructionIDSubmit);
                            return;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(this.SelectedScripId))
                {
                    // The scrip code is always looked up as ZALVITRO equity. The exchange listing below
                    // then decides where it may trade.
                    this._scripCode = Common.CommonFunctions.GetScripCode(this.SelectedScripId, Exchange.ZALVITRO, Segment.Equity);

                    // The exchange returned for the scrip code is compared by name only. Any value
                    // other than the two named exchanges is treated as "BOTH".
                    string scripExchange = Common.CommonFunctions.GetExchangeFromScripcode(Convert.ToInt64(this._scripCode));
                    // The exchange is reduced to "ZALVITRO", "NSE" or "BOTH". A scrip listed on both
                    // fits either choice.
                    scripExchange = scripExchange == Exchange.ZALVITRO.ToString() ? Exchange.ZALVITRO.ToString() : scripExchange == Exchange.NSE.ToString() ? Exchange.NSE.ToString() : "BOTH";

                    // For example, selectedExchange "NSE" with a scrip resolved to "ZALVITRO" is
                    // rejected. A scrip resolved to "BOTH", or to an unrecognised exchange, passes
                    // for either choice.
                    if (selectedExchange != scripExchange && scripExchange.Equals("BOTH") == false)
                    {
                        this.ReplyMessage = string.Format("Selected scrip is not listed in {0}", selectedExchange);
                        return;
                    }
                }
                

                // Duration is optional, and only a value of zero is rejected here. Convert.ToInt32
                // throws FormatException on non-numeric text, so the input is expected to be
                // numeric already.
                if (false == string.IsNullOrWhiteSpace(this.Duration))
                {
                    int duration = Convert.ToInt32(this.Duration);

                    if (duration == 0)
                    {
                        this.ReplyMessage = "Duration can not be zero.";
                        institutionSplitInstructionView?.ClickSelectTextBoxDuration.Focus();
                        this.propertyNameAndValueText1 = "Duration: " + this.Duration;
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }
                }
                // Interval is optional. When given, it must be from 1 to 60 and no greater than
                // Duration if Duration is also filled, so Interval 15 with Duration 10 is
                // rejected.
                if (false == string.IsNullOrWhiteSpace(this.Interval))
                {
                    int _interval = Convert.ToInt32(this.Interval);

                    if (_interval == 0)
                    {
                        this.ReplyMessage = "Interval can not be zero.";
                        institutionSplitInstructionView?.ClickSelectTextBoxInstructionInterval.Focus();
                        this.propertyNameAndValueText1 = "Interval: " + this.Interval;
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }
                    else if (_interval < 0 || _interval > 60)
                    {
                        this.ReplyMessage = "Interval should be between 1 to 60 minutes.";
                        institutionSplitInstructionView?.ClickSelectTextBoxInstructionInterval.Focus();
                        this.propertyNameAndValueText1 = "Interval: " + this.Interval;
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }
                    else if(!string.IsNullOrWhiteSpace(this.Duration) && Convert.ToInt32(this.Interval)> Convert.ToInt32(this.Duration))
                    {
                        this.ReplyMessage = "Interval should be less than or equal to Duration";
                        institutionSplitInstructionView?.ClickSelectTextBoxInstructionInterval.Focus();
                        this.propertyNameAndValueText1 = "Interval: " + this.Interval;
                        this.propertyNameAndValueText2 = "Duration: " + this.Duration;
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }
                }
                // Max % Volume is optional. When given, zero gets its own message and anything
                // outside 1 to 50 gets the range message, so 75 is rejected.
                if (false == string.IsNullOrWhiteSpace(this.MaxVolume))
                {
                    int _maxVolume = Convert.ToInt32(this.MaxVolume);

                    if (_maxVolume == 0)
                    {
                        this.ReplyMessage = "Volume can not be zero.";
                        institutionSplitInstructionView?.ClickSelectTextBoxMaxVolume.Focus();
                        this.propertyNameAndValueText1 = "Max % Volume: " + this.MaxVolume;
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }
                    else if (_maxVolume < 0 || _maxVolume > 50)
                    {
                        this.ReplyMessage = "Volume should be between 1 to 50.";
                        institutionSplitInstructionView?.ClickSelectTextBoxMaxVolume.Focus();
                        this.propertyNameAndValueText1 = "Max % Volume: " + this.MaxVolume;
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }
                }

                // A price condition type must always be selected, whether the parent is new or
                // existing.
                if (this.SelectedPriceConditionType == null)
                {
                    this.ReplyMessage = "Please select Price Condition.";
                    institutionSplitInstructionView?.ComboBoxPriceConditionType.Focus();
                    this.propertyNameAndValueText1 = "Price Condition: null";
                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                    return;
                }

                // isSplitQuantityValid stays false when no scrip is selected, so the check after
                // the error handling returns without setting any ReplyMessage.
                bool isSplitQuantityValid = false;
                string ErrMsg = string.Empty;
                string WarnMsg = string.Empty;
                long timeSliceQuantityToBeUpdated = 0;
                if (!string.IsNullOrWhiteSpace(this.SelectedScripId))
                {
                    // The false argument marks this as a split-quantity check. ValidateParent
                    // passes true for the parent quantity. Only ErrMsg is acted on below, and
                    // WarnMsg is not shown here.
                    isSplitQuantityValid = Common.Validations.ValidateInstituteQuantity(this._scripCode.ToString(), this.SplitQuantity, false, this.Title, parentInstructionIDSubmit, splitIntructionIDSubmit, ref ErrMsg, ref WarnMsg);
                }

                // An error text from the quantity validator wins over the boolean result. It is
                // shown, the split-quantity box gets focus and the value is logged.
                if (!string.IsNullOrWhiteSpace(ErrMsg))
                {
                    this.ReplyMessage = ErrMsg;
                    institutionSplitInstructionView?.ComboBoxSplitQuantity.Focus();
                    this.propertyNameAndValueText1 = "Split Qty: " + this.SplitQuantity;
                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                    return;
                }
                if (!isSplitQuantityValid)
                    return;

                // On a terminal, the quantity to check against the parent is the increase over the
                // existing split. For example, an existing split of 500 raised to 800 gives 300,
                // and a new split of 800 gives 800.
                if (Global.UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    if (SelectedSplitInstructionId != 0)
                        timeSliceQuantityToBeUpdated = Convert.ToInt64(this.SplitQuantity) - Convert.ToInt64(MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].SplitQuantity);
                    else
                        timeSliceQuantityToBeUpdated = Convert.ToInt64(this.SplitQuantity);
                    // When the split creates or updates a parent, the whole parent quantity is
                    // treated as still pending, so the checks below compare against
                    // ParentQuantity.
                    if (this.IsCreateSplitInstruction)
                    {
                        this.ParentPendingQuantity = this.ParentQuantity;
                    }
                    // The pending-quantity-zero checks apply only to a new split or to an
                    // increase. A reduction of an existing split skips them.
                    if (this.SelectedSplitInstructionId == 0 || timeSliceQuantityToBeUpdated > 0)
                    {
                        if (Convert.ToInt64(this.ParentPendingQuantity) == 0)
                        {
                            // With nothing left pending on the parent, the message depends on the
                            // existing split's CreatedMemberBy. At 50000 or more it reports the
                            // parent as fully split, and below that it reports that only the
                            // trader may raise the quantity.
                            if (this.SelectedSplitInstructionId != 0)
                            {
                                if (MainWindowVM.GetInstance.SplitInstructionMemory[this.SelectedSplitInstructionId].CreatedMemberBy >= 50000)
                                {
                                    this.ReplyMessage = "Fully split. Cannot split further.";
                                    institutionSplitInstructionView?.ComboBoxSplitQuantity.Focus();
                                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                                    return;
                                }
                                else
                                {
                                    this.ReplyMessage = "Quantity increase is allowed by trader only since instruction is created by trader";
                                    institutionSplitInstructionView?.ComboBoxSplitQuantity.Focus();
                                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                                    return;
                                }
                            }
                            else
                            {
                                // A new split under a parent with zero pending quantity is always
                                // refused as fully split.
                                this.ReplyMessage = "Fully split. Cannot split further.";
                                institutionSplitInstructionView?.ComboBoxSplitQuantity.Focus();
                                CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                                return;
                            }
                        }
                    }

                    // The increase may not exceed what is still pending on the parent. For
                    // example, pending 200 with an increase of 300 is rejected. A reduction gives
                    // a negative value and always passes this check.
                    if (timeSliceQuantityToBeUpdated > Convert.ToInt64(this.ParentPendingQuantity))
                    {
                        this.ReplyMessage = "Split Quantity should be less than or equal to Parent Pending Quantity";
                        institutionSplitInstructionView?.ComboBoxSplitQuantity.Focus();
                        this.propertyNameAndValueText1 = "Parent Pen Qty: " + this.ParentPendingQuantity;
                        this.propertyNameAndValueText2 = "Split Qty: " + timeSliceQuantityToBeUpdated.ToString();
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }

                }
                else
                {
                    // On a non-terminal login, the reduction check below runs only when the split
                    // already exists in InstructionMemory. A new split skips it and blockQuantity
                    // stays 0.
                    if ((MainWindowVM.GetInstance.InstructionMemory).ContainsKey(splitIntructionIDSubmit))
                    {
                        long blkQty = 0;
                        long chgQty = 0;
                        long chkQty = 0;
                        this._actualSplitQuantity = Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[splitIntructionIDSubmit].Quantity);
                        // chgQty adds the split's quantity still waiting in time slices, the other
                        // terminal's pending quantity (only when OtherTerminalQuantity is
                        // positive) and the quantity at the exchange.
                        chkQty = CommonFunctions.GetTimeSlicePendigToSubmit(splitIntructionIDSubmit);

                        if (MainWindowVM.GetInstance.InstructionMemory[splitIntructionIDSubmit].OtherTerminalQuantity > 0)
                        {
                            blkQty = (MainWindowVM.GetInstance.OtherTerminalInstructionMemory[splitIntructionIDSubmit].PendingQuantity);
                        }
                        chgQty = chkQty + blkQty + MainWindowVM.GetInstance.InstructionMemory[splitIntructionIDSubmit].ExchangeQuantity;

                        // blockQuantity is the change asked for: new split quantity minus the
                        // stored quantity. For example, 600 against a stored 1000 gives -400,
                        // which is a reduction of 400.
                        blockQuantity = Convert.ToInt64(this.SplitQuantity) - Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[splitIntructionIDSubmit].Quantity);

                        if (blockQuantity < 0)
                        {
                            // A reduction larger than the instruction's pending quantity is
                            // refused. Continuing the example, pending 300 is less than 400, so
                            // the user is told to clear quantity from the order, time-slice or
                            // other-terminal windows first.
                            if (MainWindowVM.GetInstance.InstructionMemory[splitIntructionIDSubmit].PendingQuantity < (blockQuantity * -1))
                            {
                                // The refusal is skipped when nothing is outstanding anywhere
                                // (chgQty 0) and some quantity has already traded.
                                if (!(chgQty == 0 && MainWindowVM.GetInstance.InstructionMemory[splitIntructionIDSubmit].TradedQuantity > 0))
                                {
                                    System.Windows.MessageBox.Show("Delete/update pending quantity from pending order window,timeslice window or other terminal window against instruction " + splitIntructionIDSubmit.ToString(), "Warning Message", MessageBoxButton.OK, MessageBoxImage.Warning);
                                    return;
                                }
                            }
                        }
                    }
                }

                // An account is required. The user-facing text calls this field Scheme.
                if (string.IsNullOrEmpty(this.Account))
                {
                    this.ReplyMessage = "Please enter Scheme";
                    institutionSplitInstructionView?.TextBoxAccount.Focus();
                    this.propertyNameAndValueText1 = "Account: " + this.Account;
                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                    return;
                }

                // An account that matches CheckIsOnlyZeros is rejected with the zero-scheme
                // message.
                if (CheckIsOnlyZeros.IsMatch(this.Account))
                {
                    this.ReplyMessage = "Scheme cannot be zero.";
                    institutionSplitInstructionView?.TextBoxAccount.Focus();
                    this.propertyNameAndValueText1 = "Account: " + this.Account;
                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                    return;
                }

                // Disclosed quantity is a required percentage. Empty input is caught here, before
                // the numeric checks that follow.
                if (string.IsNullOrWhiteSpace(this.DisclosedQuantity))
                {
                    this.ReplyMessage = "Please enter Disclosed Quantity";
                    institutionSplitInstructionView?.TextBoxDisclosedQuantity.Focus();
                    this.propertyNameAndValueText1 = "Disc. Qty (%): " + this.DisclosedQuantity;
                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                    return;
                }

                // Zero or negative input gets the zero message first. The range check below then
                // rejects the remaining values outside 10 to 100, so 5 fails there and 100 passes.
                if (!string.IsNullOrWhiteSpace(this.DisclosedQuantity) && Convert.ToInt32(this.DisclosedQuantity) <= 0)
                {
                    this.ReplyMessage = "Disc. Qty(%) cannot be zero.";
                    institutionSplitInstructionView?.TextBoxDisclosedQuantity.Focus();
                    this.propertyNameAndValueText1 = "Disc. Qty (%): " + this.DisclosedQuantity;
                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                    return;
                }

                if (!string.IsNullOrWhiteSpace(this.DisclosedQuantity) && (Convert.ToInt32(this.DisclosedQuantity) < 10 || Convert.ToInt32(this.DisclosedQuantity) > 100))
                {
                    this.ReplyMessage = "Disc. Qty(%) should be greater than or equal to 10 and less than or equal to 100";
                    institutionSplitInstructionView?.TextBoxDisclosedQuantity.Focus();
                    this.propertyNameAndValueText1 = "Disc. Qty (%): " + this.DisclosedQuantity;
                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                    return;
                }

                // A member name is required only when randomization is off in the file settings.
                // Terminals ask for a broker name, and other logins ask for an institution dealer
                // name.
                if (Global.UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    if ((this.SelectedMemberName == null || this.SelectedMemberName == "") && INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                    {
                        this.ReplyMessage = "Please enter valid Broker name";
                        institutionSplitInstructionView?.LabelControlMemberName1.Focus();
                        this.propertyNameAndValueText1 = "Member Name: null";
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }
                    // A terminal sending a split also needs the broker master to be uploaded. This
                    // is checked even when randomization is on.
                    if (Global.UtilityLoginDetails.GETInstance.BrokerMasterUpload == false)
                    {
                        MessageBox.Show("Broker Master has not yet been uploaded. Please upload Broker Master to send split Instruction.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                else
                {
                    if ((this.SelectedMemberName == null || this.SelectedMemberName == "") && INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                    {
                        this.ReplyMessage = "Please enter valid Institution Dealer name";
                        institutionSplitInstructionView?.LabelControlMemberName1.Focus();
                        this.propertyNameAndValueText1 = "Member Name: null";
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }
                }

                // A login whose NewRole is "Fund Manager" must pick a dealer from the fund manager
                // combo box.
                if (Global.UtilityLoginDetails.GETInstance.NewRole == "Fund Manager" && this.SelectedFundManager == null)
                {
                    this.ReplyMessage = "Please select Dealer.";
                    institutionSplitInstructionView?.ComboBoxFundManager.Focus();
                    this.propertyNameAndValueText1 = "Dealer: null";
                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                    return;
                }
                
                // A new submission from a terminal with randomization off must pass
                // VerifySelectedBrokerStatus for the chosen member. That method reports its own
                // failure, and this code only returns.
                if (submitType == "A" && Global.UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False) && VerifySelectedBrokerStatus(this.SelectedMemberName) == false)
                        return;
                }
                    

                // ValidationForStartTimetoCurrentTime sets CurrentTimeIsGraterthanStartTime, so it
                // must run before that flag is read. The check applies when no start time is set
                // or a custom end time is used.
                if (!this.IsStartTime || this.IsEndTimeCustom)
                {
                    ValidationForStartTimetoCurrentTime(parentInstructionIDSubmit, splitIntructionIDSubmit);
                    if (CurrentTimeIsGraterthanStartTime == false)
                    {
                        return;
                    }
                }

                // The split quantity must exceed what has already traded. For example, traded 400
                // with split 400 is rejected and split 401 passes.
                if (false == string.IsNullOrWhiteSpace(this.TradedQuantity) && Convert.ToInt64(this.SplitQuantity) <= Convert.ToInt64(this.TradedQuantity))
                {
                    this.ReplyMessage = "Increase split quantity. Split quantity is less than or equal to traded quantity.";
                    this.propertyNameAndValueText1 = "Split Qty: " + this.SplitQuantity;
                    this.propertyNameAndValueText2 = "Traded Qty: " + this.TradedQuantity;
                    CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                    return;
                }

                // This defaults to true, so with no scrip selected the condition price is treated
                // as valid and only the split-quantity result can stop submission below.
                bool isValidConditionPrice = true;
                string ConditionPrice_ErrMsg = string.Empty;
                string ConditionPrice_WarnMsg = string.Empty;
                if (!string.IsNullOrWhiteSpace(this.SelectedScripId))
                {
                    // As with the quantity check, an error text is shown and logged first. A false
                    // result with no text returns silently.
                    isValidConditionPrice = Common.Validations.ValidateInstitutionConditionPrice(this._scripCode.ToString(), this.ConditionPrice, ref ConditionPrice_ErrMsg, ref ConditionPrice_WarnMsg, this.Title, parentInstructionIDSubmit, splitIntructionIDSubmit, 'R');
                    if (!string.IsNullOrWhiteSpace(ConditionPrice_ErrMsg))
                    {
                        this.ReplyMessage = ConditionPrice_ErrMsg;
                        institutionSplitInstructionView?.TextBoxConditionPrice.Focus();
                        this.propertyNameAndValueText1 = "Price Condition: " + this.ConditionPrice;
                        CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                        return;
                    }
                    if (!isValidConditionPrice)
                        return;
                }
                // The shared static Validations.IsPriceValidationNo flag is reset after all field
                // checks and before the models are built.
                Validations.IsPriceValidationNo = false;
                // On both paths, a failed condition price or split quantity stops submission
                // before any model is built or stored.
                if (this.IsCreateSplitInstruction)
                {
                    if (isValidConditionPrice == false || isSplitQuantityValid == false)
                    {
                        return;
                    }
                }
                else
                {
                    if (isValidConditionPrice == false || isSplitQuantityValid == false)
                    {
                        return;
                    }
                }

                
                // The parent model is built only on the create-split path. For an update ("U"), it
                // takes the selected parent's ID and the split quantity as its Quantity, and it is
                // then stored in MemoryManager.DummyParentInstructionModel.
                if (this.IsCreateSplitInstruction)
                {
                    this.localDummyParentInstructionModel = new ParentInstructionModel();
                    this.localDummyParentInstructionModel = this.CreateParentInstructionModel();

                    if (submitType == "U")
                    {
                        this.localDummyParentInstructionModel.ParentInstructionID = parentInstructionIDSubmit;
                        this.localDummyParentInstructionModel.Quantity = this.SplitQuantity;
                    }
                    MemoryManager.DummyParentInstructionModel = localDummyParentInstructionModel;
                }


                // Updates, and terminal edits of an existing split, are checked for fully-executed
                // (FE) status. The status comes from InstructionMemory when that memory has any
                // entries, and from SplitInstructionMemory otherwise.
                if (submitType == "U" || (submitType == "A" && this.SelectedSplitInstructionId > 0))
                {
                    string insStatus = string.Empty;
                    if (MainWindowVM.GetInstance.InstructionMemory.Count > 0)
                    {
                        insStatus = MainWindowVM.GetInstance.InstructionMemory[this.SelectedSplitInstructionId].InstructionStatus.ToString();
                    }
                    else
                        insStatus = MainWindowVM.GetInstance.SplitInstructionMemory[this.SelectedSplitInstructionId].InstructionStatus.ToString();

                    if (insStatus == InstructionStatus.FE.ToString())
                    {
                        // Modifying a fully executed instruction needs the FullyExecuted access
                        // right to be checked in InstitutionAccessRightsMemory.
                        if (InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory[(Int32)Enumerations.AccessRights.FullyExecuted].LstInstRightIsChecked == false)
                        {
                            this.ReplyMessage = "Modification of a fully executed instruction is not allowed by your Admin.";
                            CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, parentInstructionIDSubmit, splitIntructionIDSubmit);
                            return;
                        }
                    }
                }

                // A null result from CreateSplitInstructionModel stops submission with no message
                // from this method.
                this.localDummySplitInstructionModel = new MainInstructionModel();
                this.localDummySplitInstructionModel = this.CreateSplitInstructionModel();
                if (this.localDummySplitInstructionModel == null)
                    return;

                // The ISIN comes from the ZALVITRO master when the scrip is listed there, otherwise
                // from NSE equity.
                if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(this._scripCode)))
                {
                    this.localDummySplitInstructionModel.ISIN = Common.CommonFunctions.GetISIN(Convert.ToInt64(this._scripCode), Exchange.ZALVITRO.ToString(), Segment.Equity.ToString());
                }
                else
                {
                    this.localDummySplitInstructionModel.ISIN = Common.CommonFunctions.GetISIN(Convert.ToInt64(this._scripCode), Exchange.NSE.ToString(), Segment.NEquity.ToString());
                }

                // The internal remarks are copied onto the split model after it is built, along
                // with the ISIN set above.
                this.localDummySplitInstructionModel.InternalRemarksForSplit = this.InternalRemarksForSplit;

                // Non-terminal logins send the change computed earlier as AcceptedQuantity, for
                // example -400 for the reduction above, or 0 when the split did not already exist.
                if (!Global.UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    this.localDummySplitInstructionModel.AcceptedQuantity = blockQuantity;
                }

                // The model's randomization flag mirrors the file setting. Priority is 1 with
                // randomization on and 2 with it off.
                if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                {
                    this.localDummySplitInstructionModel.IsRandomization = Convert.ToInt16(IsRandomization.True);
                    this.localDummySplitInstructionModel.Priority = 1;
                }
                else
                {
                    this.localDummySplitInstructionModel.IsRandomization = Convert.ToInt16(IsRandomization.False);
                    this.localDummySplitInstructionModel.Priority = 2;
                }

                // The split model is stored on MemoryManager before sending. The create-split path
                // sends the parent model with submitType through SendETI4031, and the other path
                // sends only the split model through SendETI4032.
                MemoryManager.DummySplitInstructionModel = localDummySplitInstructionModel;
                if (this.IsCreateSplitInstruction)
                    this.SendETI4031(localDummyParentInstructionModel, submitType);
                else
                    this.SendETI4032(localDummySplitInstructionModel);
            }
            else
            {
                this.ReplyMessage = "Please select Parent Instruction ID.";
                CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, 0, 0);

            }
        }

        /// <summary>
        /// ValidateParent returns false at the first failing parent field, after setting
        /// ReplyMessage. It reads the _scripCode field as it stands, rather than deriving the code
        /// from SelectedScripId.
        /// </summary>
        private bool ValidateParent(int _parentInstructionIDSubmit, int _splitInstructionIDSubmit)
        {
            // The buy/sell flag is nullable, and having no value means nothing was chosen in the
            // combo box.
            if (!this.SelectedBuySellFlag.HasValue)
            {
                this.ReplyMessage = "Please select B/S flag.";
                institutionSplitInstructionView?.ComboBoxBuyOrSell.Focus();
                this.propertyNameAndValueText1 = "B/S" + (!this.SelectedBuySellFlag.HasValue ? "null" : this.SelectedBuySellFlag.Value.ToString());
                CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                return false;
            }

            string strScripIdErrorMessage = string.Empty;
            string strScripIdWarnMessage = string.Empty;

            // ValidateScripID1 reports problems through the error and warning strings. Any
            // non-empty error fails here, and the warning is not shown.
            Common.Validations.ValidateScripID1(this.SelectedScripId, ref strScripIdErrorMessage, ref strScripIdWarnMessage);
            if (strScripIdErrorMessage != string.Empty)
            {
                this.ReplyMessage = strScripIdErrorMessage;
                institutionSplitInstructionView?.LabelControlScripId.Focus();
                this.propertyNameAndValueText1 = "Scrip ID: " + (string.IsNullOrWhiteSpace(this.SelectedScripId) ? "' '" : this.SelectedScripId);
                CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                return false;
            }
            else if (string.IsNullOrWhiteSpace(this.CompanyName))
            {
                this.ReplyMessage = "Please select company name.";
                this.propertyNameAndValueText1 = "Company Name: " + (string.IsNullOrWhiteSpace(this.CompanyName) ? "' '" : this.CompanyName);
                CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                return false;
            }


            string ErrMsg = string.Empty;
            string WarnMsg = string.Empty;
            // The true argument marks this as a parent-quantity check. Whether it fails is decided
            // by ErrMsg below, and the skip when no scrip is selected leaves ErrMsg empty.
            if (!string.IsNullOrWhiteSpace(this.SelectedScripId))
            {
                bool isValidQuantity = Common.Validations.ValidateInstituteQuantity(this._scripCode.ToString(), this.ParentQuantity, true, this.Title, _parentInstructionIDSubmit, _splitInstructionIDSubmit, ref ErrMsg, ref WarnMsg);
            }

            if (!string.IsNullOrWhiteSpace(ErrMsg))
            {
                this.ReplyMessage = ErrMsg;
                institutionSplitInstructionView?.ComboBoxParentQuantity.Focus();
                this.propertyNameAndValueText1 = "Parent Qty: " + (string.IsNullOrWhiteSpace(this.ParentQuantity) ? "' '" : this.ParentQuantity);
                CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                return false;
            }

            string priceErrMsg = string.Empty;
            string priceWarnMsg = string.Empty;

            if (!string.IsNullOrWhiteSpace(this.SelectedScripId))
            {
                // A false result returns with the price error text but without focus or logging. A
                // true result that still fills priceErrMsg is shown, focused and logged below.
                bool isValidPrice = Common.Validations.ValidateInstitutionPrice(this._scripCode.ToString(), this.Price, ref priceErrMsg, ref priceWarnMsg, true, this.Title, _parentInstructionIDSubmit, _splitInstructionIDSubmit, 'R');
                if (!isValidPrice)
                {
                    this.ReplyMessage = priceErrMsg;
                    return false;
                }
            }
            if (!string.IsNullOrWhiteSpace(priceErrMsg))
            {
                this.ReplyMessage = priceErrMsg;
                institutionSplitInstructionView?.TextBoxPrice.Focus();
                this.propertyNameAndValueText1 = "Price: " + (string.IsNullOrWhiteSpace(this.Price) ? "' '" : this.Price);
                CommonFrontEnd.Common.CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", this.Title, this.propertyNameAndValueText1, this.propertyNameAndValueText2, this.propertyNameAndValueText3, this.propertyNameAndValueText4, this.ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                return false;
            }

            // Account and Instruction (shown to the user as Remarks) may not contain commas. These
            // failures set ReplyMessage only, with no focus change or log entry.
            if (!string.IsNullOrWhiteSpace(this.Account))
            {
                if (this.Account.Contains(","))
                {
                    this.ReplyMessage = "Comma is not allowed in Account";
                    return false;
                }
            }
            if (!string.IsNullOrWhiteSpace(this.Instruction))
            {
                if (this.Instruction.Contains(","))
                {
                    this.ReplyMessage = "Comma is not allowed in Remarks";
                    return false;
                }
            }

            return true;
        }
    }
}
