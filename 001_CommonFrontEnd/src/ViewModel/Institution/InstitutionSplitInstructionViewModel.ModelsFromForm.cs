/*
 * Builds the parent instruction model and the split instruction model from the split-instruction
 * form's bound properties, the logged-in user held by UtilityLoginDetails, and the lookup stores
 * on MainWindowVM (DealerMemory, TraderMemory, SplitInstructionMemory, InstructionMemory,
 * ParentInstructionMemory). Both builders branch the same way: first on whether this is an
 * institution terminal (IsInstTerminal), then on the user's role ("Fund Manager", "Dealer" or
 * Chief Dealer, or any other role). The split builder also branches on add versus update, which it
 * decides from whether SplitInstructionIdentifier is blank. Both call
 * MemberTraderListFromMemberTraderName before they read SelectedMemberTrader. The split builder
 * writes its add/update flag to UtilityINST.SplitAUD, and it can return null after showing an
 * error box.
 */
using System;
using System.Linq;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using System.Windows;
using CommonFrontEnd.View.Institution;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionSplitInstructionViewModel : BaseViewModel
    {
        #region Methods

        /// <summary>
        /// Creates Parent Instruction Model.
        /// </summary>
        /// <returns>ParentInstructionModel</returns>
        public ParentInstructionModel CreateParentInstructionModel()
        {
            // A parent built here is always new, so its ID is 0 and its pending quantity starts
            // equal to the full ParentQuantity. Price and ConditionPrice are stored as two-decimal
            // strings. For example, a form price of "12.5" becomes "12.50".
            ParentInstructionModel model = new ParentInstructionModel();
            model.ParentInstructionID = 0;
            model.ScripCode = _scripCode.ToString();
            model.ScripID = SelectedScripId;
            model.Quantity = ParentQuantity;
            model.PendingQuantity = ParentQuantity;
            model.Price = string.Format("{0:0.00}", Convert.ToDouble(Price));
            model.PriceCondition = SelectedPriceConditionType.Value;
            model.ConditionPrice = string.Format("{0:0.00}", Convert.ToDouble(ConditionPrice));
            model.Account = Account;
            model.BuyOrSell = SelectedBuySellFlag.Value.ToString();
            model.IsDeleted = false;
            model.Remarks = Instruction;
            model.InternalRemarks = string.Empty;
            model.InitiateFrom = 1;
            model.UserId = UtilityLoginDetails.GETInstance.InstId;
            model.DealerId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
            model.InternalRemarks = string.Empty;

            // Value is derived from the parent quantity and the condition price, not from Price.
            // Changing which price the form fills in therefore changes this field.
            model.Value = (CommonFunctions.GetValueInWords(Convert.ToInt64(ParentQuantity), Convert.ToDecimal(ConditionPrice)));

            // A scrip in the ZALVITRO master takes its ISIN from ZALVITRO equity. Every other scrip is
            // assumed to be NSE.
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(_scripCode)))
                model.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(_scripCode), Exchange.ZALVITRO.ToString(),
                                                     Segment.Equity.ToString());
            else
                model.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(_scripCode), Exchange.NSE.ToString(),
                                                     Segment.NEquity.ToString());

            // Runs before the terminal branch below, which is the first place this method reads
            // SelectedMemberTrader.
            MemberTraderListFromMemberTraderName();


            // The institution and BOLT sides swap roles by terminal type. On an institution
            // terminal, the Inst fields come from the login and both Bolt fields are -1. On any
            // other terminal, the Bolt fields come from the login and the Inst fields come from
            // the selected member/trader. If nothing is selected, the Inst fields are left at
            // their defaults rather than set to -1.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                model.InstMember = UtilityLoginDetails.GETInstance.InstId;
                model.InstTrader = UtilityLoginDetails.GETInstance.DealerId;

                model.BoltMember = -1;
                model.BoltTrader = -1;
            }
            else
            {
                if (SelectedMemberTrader != null)
                {
                    model.InstMember = SelectedMemberTrader.UserMemberId;
                    model.InstTrader = SelectedMemberTrader.DealerTraderId;
                }

                model.BoltMember = UtilityLoginDetails.GETInstance.InstId;
                model.BoltTrader = UtilityLoginDetails.GETInstance.DealerId;
            }
         

            // The created-by and updated-by IDs are both the current login, because this model
            // only ever describes a new parent.
            model.CreatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
            model.CreatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
            model.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
            model.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
            // DealerMemory is keyed by institution ID times 10000 plus dealer ID. For example,
            // InstId 12 and DealerId 34 give the key 120034. The split builder uses the same key
            // shape for DealerMemory.
            int mtCombination = 10000 * UtilityLoginDetails.GETInstance.InstId +
                                UtilityLoginDetails.GETInstance.DealerId;
            // If the login has no DealerMemory entry, the display names and OnBehalfDealer are
            // left unset instead of blank.
            if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(mtCombination))
            {
                model.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[mtCombination].ShortName;
                model.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[mtCombination].DealerName;
                model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[mtCombination].ShortName;
                model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[mtCombination].DealerName;
                model.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[mtCombination].DealerName;
            }

            // The fund manager is chosen by role. A "Fund Manager" is their own fund manager: the
            // name is read from the login's DealerMemory entry, and FundManagerId is not set here.
            // A Dealer or Chief Dealer gets -1 and an empty name when no fund manager is selected.
            if (UtilityLoginDetails.GETInstance.NewRole == "Fund Manager")
            {
                model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[mtCombination].DealerName;
            }
            else if (UtilityLoginDetails.GETInstance.NewRole == "Dealer" || UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)
            {
                if (SelectedFundManager == null)
                {
                    model.FundManagerId = -1;
                    model.FundManagerName = string.Empty;
                }
                else
                {
                    // SelectedFundManager.DealerIdentifier is used directly as the DealerMemory
                    // key. The stored entry's DealerTraderId becomes FundManagerId.
                    int tempDealerId = SelectedFundManager.DealerIdentifier;
                    model.FundManagerId = MainWindowVM.GetInstance.DealerMemory[tempDealerId].DealerTraderId;
                    model.FundManagerName = SelectedFundManager.DealerName;

                }
            }
            else
            {
                // For any other role, the fund manager is filled in only when one is selected and
                // its key exists in DealerMemory. Otherwise both fund-manager fields keep their
                // defaults.
                if (SelectedFundManager != null)
                {
                    int tempDealerId = SelectedFundManager.DealerIdentifier;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(tempDealerId))
                    {

                        model.FundManagerId = MainWindowVM.GetInstance.DealerMemory[tempDealerId].DealerTraderId;
                        model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[tempDealerId].DealerName;
                    }
                }
            }


            return model;
        }

        /// <summary>
        /// Creates Split Instruction Model.
        /// </summary>
        /// <returns>SplitInstructionModel</returns>
        public MainInstructionModel CreateSplitInstructionModel()
        {
            // One method serves both add and update. A blank SplitInstructionIdentifier means add,
            // and it drives SplitInstructionID, SplitQuantity, SplitIncreamentalQuantity and
            // AUDFlag below. On an update, SelectedSplitInstructionId must be present in
            // SplitInstructionMemory on an institution terminal, or in InstructionMemory
            // otherwise, because several lines below index those stores without checking.
            MainInstructionModel model = new MainInstructionModel();


            // Choosing newParentInstructionConstant maps to parent ID 0, the same ID that
            // CreateParentInstructionModel gives a fresh parent. Any other selection is parsed as
            // an integer.
            model.ParentInstructionID = SelectedParentInstructionId == newParentInstructionConstant
                                            ? 0
                                            : Convert.ToInt32(SelectedParentInstructionId);

            model.SplitInstructionID = string.IsNullOrWhiteSpace(SplitInstructionIdentifier)
                                           ? 0
                                           : Convert.ToInt32(SplitInstructionIdentifier);
            model.BuyOrSell = SelectedBuySellFlag.Value.ToString();
            // On an institution terminal, the split price is the raw Price text. On other
            // terminals, it is the condition price formatted to two decimals, so Price is not used
            // there at all.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                model.Price = Price;
            }
            else
            {
                model.Price = string.Format("{0:0.00}", Convert.ToDouble(ConditionPrice));
            }

            // The listing exchange code comes from the scrip code. ZALVITRO maps to "B", NSE to
            // "N", and any other exchange name to "A".
            string exchange = CommonFunctions.GetExchangeFromScripcode(Convert.ToInt64(_scripCode));
            // "B" is for ZALVITRO, "N" for NSE, and anything else for both exchanges is "A".
            model.ListedExch = exchange == Exchange.ZALVITRO.ToString()
                                   ? "B"
                                   : exchange == Exchange.NSE.ToString() ? "N" : "A";
            // Both execute-exchange fields default to empty. They are filled from
            // selectedExchange, using the same B/N/A mapping, only when the randomization setting
            // equals 2.
            model.ExecuteExch = string.Empty;
            model.ExecuteExchange = string.Empty;
            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == 2)
            {
                model.ExecuteExch = selectedExchange == Exchange.ZALVITRO.ToString()
                    ? "B"
                    : selectedExchange == Exchange.NSE.ToString() ? "N" : "A";
                model.ExecuteExchange = selectedExchange;

            }
            model.ScripID = SelectedScripId;
            model.ScripCode = _scripCode.ToString();
            model.IsStartTime = IsStartTime;
            // The custom start and end times are read straight from the view's text boxes. This
            // means institutionSplitInstructionView must be set before this method runs.
            model.StartTime = IsStartTime ? "Now" : institutionSplitInstructionView.CustomTimerStartTime.Text;
            model.IsEndTimeEOD = IsEndTimeEOD;
            model.IsEndTimeCustom = IsEndTimeCustom;

            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(_scripCode)))
                model.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(_scripCode), Exchange.ZALVITRO.ToString(),
                                                     Segment.Equity.ToString());
            else
                model.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(_scripCode), Exchange.NSE.ToString(),
                                                     Segment.NEquity.ToString());

            // EOD is checked before the custom end time, so EndTime is "EOS" whenever IsEndTimeEOD
            // is set, even if IsEndTimeCustom is also set. With neither flag set, EndTime is
            // empty.
            if (IsEndTimeEOD)
            {
                model.EndTime = "EOS";
            }
            else if (IsEndTimeCustom)
            {
                model.EndTime = institutionSplitInstructionView.CustomTimerEndTime.Text;
            }
            else
            {
                model.EndTime = string.Empty;
            }
            model.Duration = Duration;
            model.Interval = Interval;
            // IsMaxVolume takes the value of IsNoneVolume, and in that case MaxVolume is the
            // literal "None" instead of the entered volume.
            model.IsMaxVolume = IsNoneVolume;
            model.MaxVolume = IsNoneVolume ? "None" : MaxVolume;
            model.PriceCondition = SelectedPriceConditionType.Value;
            model.ConditionPrice = string.Format("{0:0.00}", Convert.ToDouble(ConditionPrice));
            model.Scheme = Account;
            model.Retention = SelectedRetaintionType;
            model.InstructionType = SelectedOrderType;
            // On an update, SplitQuantity sends the previously saved _actualSplitQuantity, and the
            // increment carries the change. For example, a saved 100 and a form value of "150"
            // give SplitQuantity "100" and SplitIncreamentalQuantity 50. A reduction to "80" gives
            // an increment of -20. On an add, the form value is sent and the increment is 0.
            model.SplitQuantity = string.IsNullOrWhiteSpace(SplitInstructionIdentifier)
                                      ? SplitQuantity
                                      : _actualSplitQuantity.ToString();
            model.DisclosedQuantity = string.IsNullOrWhiteSpace(DisclosedQuantity) ? string.Empty : DisclosedQuantity;
            model.SplitIncreamentalQuantity = string.IsNullOrWhiteSpace(SplitInstructionIdentifier)
                                                  ? 0
                                                  : Convert.ToInt64(SplitQuantity) - _actualSplitQuantity;

            // Called here so that it runs before SelectedMemberTrader is read in the terminal
            // branches below.
            MemberTraderListFromMemberTraderName();

            model.IsGetParentInstruction = IsCopyParentInstruction;

            // Whenever SplitDeleteReasonVM holds a reason, that reason replaces the form's
            // Instruction text.
            if (SplitDeleteReasonVM.GetInstance.SplitDeleteReason != null)
            {
                model.Instruction = SplitDeleteReasonVM.GetInstance.SplitDeleteReason;
            }
            else
            {
                model.Instruction = Instruction;
            }

            model.InternalRemarksForSplit = InternalRemarksForSplit;
            // "A" (add) for a new split and "U" (update) for an existing one. The flag is copied
            // to the shared UtilityINST.SplitAUD before any check that can return null, so the
            // shared value is already updated even when no model is returned.
            model.AUDFlag = string.IsNullOrWhiteSpace(SplitInstructionIdentifier) ? "A" : "U";

            UtilityINST.SplitAUD = model.AUDFlag;

            // The institution-terminal branch takes the member/trader from the selection and the
            // institution side from the login. The other branch reverses this.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                if (SelectedMemberTrader != null)
                {
                    // A selected broker whose empanelment entry exists with a status other than 1
                    // stops the build. The user sees SplitToSusBroker, and the caller receives
                    // null instead of a model. If the broker has no empanelment entry, or the
                    // store is null, the build continues.
                    if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                    {
                        var empanelmentModel =
                            MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Values.Where(
                                x => x.BrokerId == SelectedMemberTrader.UserMemberId).FirstOrDefault();
                        if (empanelmentModel != null)
                        {

                            if (empanelmentModel.EmpaneledBrokerStatus != 1)
                            {
                                MessageBox.Show(SplitToSusBroker, "ERROR", MessageBoxButton.OK);
                                return null;
                            }
                        }
                    }
                    model.MemberID = SelectedMemberTrader.UserMemberId;
                    model.TraderID = SelectedMemberTrader.DealerTraderId;
                    model.MemberName = SelectedMemberTrader.InstituteName;
                    model.TraderName = SelectedMemberTrader.DealerName;
                    model.BoltMember = SelectedMemberTrader.UserMemberId;
                    model.BoltTrader = SelectedMemberTrader.DealerTraderId;
                    // IsAdminInstruction is true exactly when the selected trader ID is 0 or 200.
                    model.IsAdminInstruction = SelectedMemberTrader.DealerTraderId == 0 || SelectedMemberTrader.DealerTraderId == 200 ? true : false;
                    // On an add, TraderID and BoltTrader are reset to -1, which overrides the
                    // values just taken from the selection. On an update, both are copied from the
                    // stored split.
                    switch (model.AUDFlag)
                    {
                        case "A":
                            model.TraderID = -1;
                            model.BoltTrader = -1;
                            break;
                        case "U":
                        case "D":
                            model.TraderID = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].TraderID;
                            model.BoltTrader = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].BoltTrader;
                            if (model.AUDFlag == "U")
                            {
                                // Each Modified field carries the form value only when it differs
                                // from the stored split, and is empty otherwise. For example, a
                                // stored SplitQuantity of "100" with a form value of "120" gives
                                // "120", while "100" gives "". The comparison is exact string
                                // equality, so "100.0" and "100" count as different.
                                model.ModifiedSplitQuantity = !MainWindowVM.GetInstance.SplitInstructionMemory[
                                    SelectedSplitInstructionId].SplitQuantity.Equals(SplitQuantity)
                                                                  ? SplitQuantity
                                                                  : string.Empty;
                                model.ModifiedConditionPrice = MainWindowVM.GetInstance.SplitInstructionMemory[
                                    SelectedSplitInstructionId].ConditionPrice.Equals(ConditionPrice)
                                                                   ? string.Empty
                                                                   : ConditionPrice;
                                model.ModifiedScheme = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].Scheme.Equals(Account)
                                                                    ? string.Empty
                                                                   : Account;
                            }
                            break;
                    }
                }
                else if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization ==
                         Convert.ToInt16(IsRandomization.True))
                {

                    model.MemberID = -1;
                    model.TraderID = -1;
                    model.MemberName = string.Empty;
                    model.TraderName = string.Empty;
                    model.BoltMember = -1;
                    model.BoltTrader = -1;
                    model.InstShortName = string.Empty;
                    model.OnBehalfDealer = string.Empty;
                }
                model.UserId = UtilityLoginDetails.GETInstance.InstId;//BOLT INST ID
                // UserInstId is copied from the parent only when the parent's ID is present in
                // ParentInstructionMemory. Otherwise it stays unset.
                if (MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(model.ParentInstructionID))
                {
                    model.UserInstId = MainWindowVM.GetInstance.ParentInstructionMemory[model.ParentInstructionID].UserInstId;
                }
                model.InstMember = UtilityLoginDetails.GETInstance.InstId;//INST ID
                // Institution-terminal splits send the default InstructionStatus. Only the
                // non-institution branch sets Accepted explicitly.
                model.InstructionStatus = default(InstructionStatus);

                // On an update, the dealer stays the one stored on the split, and the status
                // description is computed for that split's ID. On an add, the logged-in dealer is
                // used, and the description is computed for ID 0.
                if (model.AUDFlag == "U")
                {
                    model.DealerId = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].InstTrader;
                    model.InstTrader = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].InstTrader;
                    model.NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(Convert.ToInt32(SplitInstructionIdentifier)); 
                }
                else
                {
                    model.DealerId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                    model.InstTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);//Assigning DealerId
                    model.NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(0);

                }
            }
            else
            {
                // On a non-institution terminal, the institution side comes from the selected
                // member/trader and the BOLT member/trader from the login. If nothing is selected,
                // the institution fields stay unset.
                if (SelectedMemberTrader != null)
                {
                    model.MemberName = SelectedMemberTrader.InstituteName;
                    model.TraderName = SelectedMemberTrader.DealerName;
                    model.UserId = SelectedMemberTrader.UserMemberId;
                    model.DealerId = SelectedMemberTrader.DealerTraderId;
                    model.InstMember = SelectedMemberTrader.UserMemberId;
                    model.InstTrader = SelectedMemberTrader.DealerTraderId;
                    model.InstDealer = SelectedMemberTrader.DealerTraderId;
                    model.IsAdminInstruction = SelectedMemberTrader.DealerTraderId==0 || SelectedMemberTrader.DealerTraderId==200? true : false;
                }
                model.MemberID = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                model.TraderID = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                model.BoltMember = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                model.BoltTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);

                model.InstructionStatus = InstructionStatus.Accepted;
                model.NewInstructionStatusDescription = model.InstructionStatus.GetEnumDescription();

            }
            // This is computed after both branches, so it reflects either the default status or
            // Accepted.
            model.InstructionStatusDescription = model.InstructionStatus.GetEnumDescription();
            model.CopyParentInst = model.IsGetParentInstruction ? "Y" : "N";
            // RequestType is derived from the A/U flag set above.
            model.RequestType = CommonFunctions.GetAUDDetails(model.AUDFlag);
            model.IsManualInstruction = "N";
            model.IsOnlineUMS = "Y";
            model.IsDeleted = false;
            // An add has no LastUpdated value. An update copies it from the stored record: from
            // SplitInstructionMemory on an institution terminal, and from InstructionMemory
            // otherwise, both keyed by SelectedSplitInstructionId.
            if (model.AUDFlag == "A") model.LastUpdated = string.Empty;
            else
            {
                if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                    model.LastUpdated = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].LastUpdated;
                else
                    model.LastUpdated = MainWindowVM.GetInstance.InstructionMemory[SelectedSplitInstructionId].LastUpdated;
            }
            // The audit and display fields are set per role and per add/update. On an add,
            // created-by and updated-by are both the current login. On an update, created-by and
            // the fund manager are kept from the stored record, and only updated-by moves to the
            // current login.
            if (UtilityLoginDetails.GETInstance.NewRole == "Fund Manager")
            {
                if (model.AUDFlag == "A")
                {
                    // A Fund Manager adding a split is recorded as the fund manager, using the
                    // login's own dealer ID.
                    model.FundManagerId = UtilityLoginDetails.GETInstance.DealerId;
                    // On a new split by a Fund Manager, SelectedFundManager may be null, and the
                    // value is then -1. The value read here is not used afterward.
                    int selectedDealerId = SelectedFundManager != null ? SelectedFundManager.DealerIdentifier : -1;
                    int mixedKey = UtilityLoginDetails.GETInstance.InstId * 10000 +
                                   UtilityLoginDetails.GETInstance.DealerId;
                    model.CreatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.CreatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    model.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    // Here OnBehalfDealer takes the ShortName of the login's DealerMemory entry.
                    // Every other DealerMemory lookup for it in this file uses DealerName. If the
                    // key is missing, all these display fields stay unset.
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(mixedKey))
                    {
                        model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[mixedKey].DealerName;
                        model.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[mixedKey].ShortName;
                        model.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[mixedKey].DealerName;
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[mixedKey].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[mixedKey].DealerName;
                        model.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[mixedKey].ShortName;
                    }
                }
                else
                {
                    MainInstructionModel insModel =
                        MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId];
                    // Three DealerMemory keys are built, each as institution ID times 10000 plus
                    // an ID. The first uses the stored fund manager's ID. The second uses the
                    // stored creator's member and trader IDs. The third uses the current login.
                    // For example, a stored creator 12/34 gives 120034. Each display field is
                    // filled only when its key exists.
                    int mixedCombination = UtilityLoginDetails.GETInstance.InstId * 10000 +
                                           Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                    model.FundManagerId = insModel.FundManagerId;
                    model.CreatedMemberBy = insModel.CreatedMemberBy;
                    model.CreatedTraderBy = insModel.CreatedTraderBy;
                    model.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    int mixedFundManager = UtilityLoginDetails.GETInstance.InstId * 10000 + insModel.FundManagerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(mixedFundManager))
                    {
                        model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[mixedFundManager].DealerName;
                    }
                    int mixedCreatedBy = insModel.CreatedMemberBy * 10000 + insModel.CreatedTraderBy;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(mixedCreatedBy))
                    {
                        model.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[mixedCreatedBy].ShortName;
                        model.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[mixedCreatedBy].DealerName;
                        model.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[mixedCreatedBy].DealerName;
                    }
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(mixedCombination))
                    {
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[mixedCombination].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[mixedCombination].DealerName;
                    }
                }
            }
            else if (UtilityLoginDetails.GETInstance.NewRole == "Dealer" || UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)
            {
                if (model.AUDFlag == "A")
                {
                    // A Dealer or Chief Dealer adding a split records the selected fund manager.
                    // If none is selected, FundManagerId is -1 and the name is empty. If the
                    // selected key is absent from DealerMemory, both fields stay unset.
                    if (SelectedFundManager == null)
                    {
                        model.FundManagerId = -1;
                        model.FundManagerName = string.Empty;
                    }
                    else
                    {
                        int tempDealerId = SelectedFundManager.DealerIdentifier;
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(tempDealerId))
                        {
                            model.FundManagerId = MainWindowVM.GetInstance.DealerMemory[tempDealerId].DealerTraderId;
                            model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[tempDealerId].DealerName;
                        }
                    }
                    model.CreatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.CreatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    model.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    int mixedKey = UtilityLoginDetails.GETInstance.InstId * 10000 +
                                   UtilityLoginDetails.GETInstance.DealerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(mixedKey))
                    {
                        model.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[mixedKey].ShortName;
                        model.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[mixedKey].DealerName;
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[mixedKey].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[mixedKey].DealerName;
                        model.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[mixedKey].DealerName;
                    }
                }
                else
                {
                    // A Dealer updating a split copies the fund manager and creator names from the
                    // stored split instead of looking them up. Only the updated-by names are read
                    // from DealerMemory. That read has no ContainsKey check, so the login's key
                    // must be present.
                    MainInstructionModel insModel =
                        MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId];
                    int mixedCombination = UtilityLoginDetails.GETInstance.InstId * 10000 +
                                           UtilityLoginDetails.GETInstance.DealerId;
                    model.FundManagerId = insModel.FundManagerId;
                    model.CreatedMemberBy = insModel.CreatedMemberBy;
                    model.CreatedTraderBy = insModel.CreatedTraderBy;
                    model.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    model.FundManagerName = insModel.FundManagerName;
                    model.DisplayCreatedMemberBy = insModel.DisplayCreatedMemberBy;
                    model.DisplayCreatedTraderBy = insModel.DisplayCreatedTraderBy;
                    // OnBehalfDealer is set to the stored creator's trader display name.
                    model.OnBehalfDealer = insModel.DisplayCreatedTraderBy;
                    model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[mixedCombination].ShortName;
                    model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[mixedCombination].DealerName;
                }
            }
            else
            {
                // For all other roles, the audit IDs come from the login's MemberId and TraderId
                // rather than InstId and DealerId.
                if (model.AUDFlag == "A")
                {
                    if (SelectedFundManager == null)
                    {
                        model.FundManagerId = -1;
                        model.FundManagerName = string.Empty;
                    }
                    else
                    {
                        int tempDealerId = SelectedFundManager.DealerIdentifier;
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(tempDealerId))
                        {
                            model.FundManagerId = MainWindowVM.GetInstance.DealerMemory[tempDealerId].DealerTraderId;
                            model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[tempDealerId].DealerName;
                        }
                    }
                    model.CreatedMemberBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    model.CreatedTraderBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    model.UpdatedMemberBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    model.UpdatedTraderBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    // The short name and on-behalf dealer come from the selected member/trader,
                    // and stay unset when nothing is selected.
                    if (SelectedMemberTrader != null)
                    {
                        model.InstShortName = SelectedMemberTrader.ShortName;
                        model.OnBehalfDealer = SelectedMemberTrader.DealerName;
                    }
                    // TraderMemory uses a different key shape from DealerMemory: member ID times
                    // 100000 plus trader ID. For example, member 7 and trader 5 give 700005.
                    int mixedKey = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId) * 100000 +
                                   Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    if (MainWindowVM.GetInstance.TraderMemory.ContainsKey(mixedKey))
                    {
                        model.DisplayCreatedMemberBy = MainWindowVM.GetInstance.TraderMemory[mixedKey].ShortName;
                        model.DisplayCreatedTraderBy = MainWindowVM.GetInstance.TraderMemory[mixedKey].DealerName;
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.TraderMemory[mixedKey].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.TraderMemory[mixedKey].DealerName;
                    }
                }
                else
                {
                    // On an update by these roles, Quantity is set to the SplitQuantity computed
                    // earlier. On an update, that is the previously saved quantity, not the edited
                    // one.
                    if (model.AUDFlag == "U")
                    {
                        model.Quantity = model.SplitQuantity;
                    }
                    // The stored record comes from InstructionMemory, not SplitInstructionMemory,
                    // matching the LastUpdated lookup above.
                    MainInstructionModel insModel =
                        MainWindowVM.GetInstance.InstructionMemory[SelectedSplitInstructionId];
                    int mixedCombination = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId) * 100000 +
                                           Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    model.FundManagerId = insModel.FundManagerId;
                    model.CreatedMemberBy = insModel.CreatedMemberBy;
                    model.CreatedTraderBy = insModel.CreatedTraderBy;
                    model.UpdatedMemberBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    model.UpdatedTraderBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    model.FundManagerName = insModel.FundManagerName;
                    model.DisplayCreatedMemberBy = insModel.DisplayCreatedMemberBy;
                    model.DisplayCreatedTraderBy = insModel.DisplayCreatedTraderBy;
                    if (MainWindowVM.GetInstance.TraderMemory.Count > 0 &&
                        MainWindowVM.GetInstance.TraderMemory.ContainsKey(mixedCombination))
                    {
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.TraderMemory[mixedCombination].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.TraderMemory[mixedCombination].DealerName;
                    }
                    // OnBehalfDealer is looked up in DealerMemory using the stored institution
                    // member and dealer with the 10000 key shape. For example, 12 and 34 give
                    // 120034.
                    int mixedInsMember = insModel.InstMember * 10000 + insModel.InstDealer;
                    model.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[mixedInsMember].DealerName;
                }
            }
            // get exchange from the scripcode
            if (model.AUDFlag == "A")
            {

                // Both an empty scrip code and an exchange name that cannot be resolved skip the
                // volume capture.
                if (!string.IsNullOrEmpty(model.ScripCode))
                {
                    var exchangeName = CommonFunctions.GetExchangeFromScripcode(Convert.ToInt64(model.ScripCode));
                    if (!string.IsNullOrEmpty(exchangeName))
                    {
                        // The names are compared in upper case. A name that is neither ZALVITRO nor NSE
                        // is treated as dual-listed, and both volumes are fetched, with the NSE
                        // one using the mapped NSE scrip code.
                        if (exchangeName == Exchange.ZALVITRO.ToString().ToUpper())
                        {
                            model.MktVolZALVITRO_First = CommonFunctions.GetMktVolBasedonScripcode(model.ScripCode);
                        }
                        else if (exchangeName == Exchange.NSE.ToString().ToUpper())
                        {
                            model.MktVolNSE_First = CommonFunctions.GetMktVolBasedonScripcode(model.ScripCode);
                        }
                        else
                        {
                            model.MktVolZALVITRO_First = CommonFunctions.GetMktVolBasedonScripcode(model.ScripCode);
                            // For a dual-listed scrip, the NSE volume is read using the first item
                            // of the mapped NSE scrip code, while the ZALVITRO volume uses the
                            // model's own scrip code.
                            var nseScripCode = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(model.ScripCode)).Item1.ToString();
                            model.MktVolNSE_First = CommonFunctions.GetMktVolBasedonScripcode(nseScripCode);
                        }
                    }
                }
            }

            // The caller receives either a complete model or, after a suspended-broker error,
            // null.
            return model;
        }

        #endregion Methods
    }
}
