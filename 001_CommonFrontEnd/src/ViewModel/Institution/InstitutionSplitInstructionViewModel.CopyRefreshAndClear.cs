/*
 * Copies a saved instruction into a new model, refreshes last-traded prices from broadcast memory,
 * fills the exchange and fund-manager lists, updates broker login flags and resets the form for
 * the split-instruction screen. The methods work on the view model's bound properties and read
 * shared memories on the MainWindowVM singleton (dealers, broker empanelment, parent instructions)
 * together with the login details in UtilityLoginDetails. The three reset methods each clear a
 * different set of fields. Each of them also blanks the fund-manager combo box text on the open
 * InstitutionSplitInstructionView window, so that window must exist when they run.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;
using System;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using System.Windows;
using System.Linq;
using BroadcastMaster;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionSplitInstructionViewModel:BaseViewModel
    {
        #region Variables
        /// <summary>
        /// Static reference to the split-instruction window, shared by every instance of this view
        /// model.
        /// </summary>
        public static InstitutionSplitInstructionView institutionSplitInstructionView = null;       
        /// <summary>
        /// Message text for the case where a split is assigned to a suspended broker.
        /// </summary>
        public static string SplitToSusBroker = "Cannot assign split to a suspended Broker.";
        /// <summary>
        /// Matches strings made only of the digits 0 to 9, with at least one digit; an empty string
        /// does not match.
        /// </summary>
        private static readonly Regex CheckisOnlyNumRegex = new Regex("^[0-9]+$");
        public static int ResendRequest = 2;
        /// <summary>
        /// Matches strings made only of zeros, such as "0" or "000"; "0.0" does not match.
        /// </summary>
        private static readonly Regex CheckIsOnlyZeros = new Regex("^[0]+$");
        /// <summary>
        /// Static handle to a view model instance, shared across the class rather than held per
        /// window.
        /// </summary>
        public static InstitutionSplitInstructionViewModel split_window = null;
        #endregion Variables

        /// <summary>
        /// Builds a new MainInstructionModel and fills it from the saved model one property at a
        /// time, so the result is a separate instance. Reference-typed properties are assigned
        /// rather than cloned, so the two models share those objects.
        /// </summary>
        public MainInstructionModel AssignSplitInstructionModel(MainInstructionModel SavedSplitModel)
        {
            var SplitInstructionModel = new MainInstructionModel();
            
            SplitInstructionModel.ParentInstructionID = SavedSplitModel.ParentInstructionID;
            SplitInstructionModel.SplitInstructionID = SavedSplitModel.SplitInstructionID;
            SplitInstructionModel.BuyOrSell = SavedSplitModel.BuyOrSell;
            SplitInstructionModel.Price = SavedSplitModel.Price;
            SplitInstructionModel.ScripID = SavedSplitModel.ScripID;
            SplitInstructionModel.ScripCode = SavedSplitModel.ScripCode;
            SplitInstructionModel.IsStartTime = SavedSplitModel.IsStartTime;
            SplitInstructionModel.StartTime = SavedSplitModel.StartTime;
            SplitInstructionModel.IsEndTimeEOD = SavedSplitModel.IsEndTimeEOD;
            SplitInstructionModel.IsEndTimeCustom = SavedSplitModel.IsEndTimeCustom;
            SplitInstructionModel.EndTime = SavedSplitModel.EndTime;
            SplitInstructionModel.Duration = SavedSplitModel.Duration;
            SplitInstructionModel.Interval = SavedSplitModel.Interval;
            SplitInstructionModel.IsMaxVolume = SavedSplitModel.IsMaxVolume;
            SplitInstructionModel.MaxVolume = SavedSplitModel.MaxVolume;
            SplitInstructionModel.PriceCondition = SavedSplitModel.PriceCondition;
            SplitInstructionModel.ConditionPrice = SavedSplitModel.ConditionPrice;
            SplitInstructionModel.Scheme = SavedSplitModel.Scheme;
            SplitInstructionModel.Retention = SavedSplitModel.Retention;
            SplitInstructionModel.InstructionType = SavedSplitModel.InstructionType;
            SplitInstructionModel.SplitQuantity = SavedSplitModel.SplitQuantity;
            SplitInstructionModel.DisclosedQuantity = SavedSplitModel.DisclosedQuantity;
            SplitInstructionModel.SplitIncreamentalQuantity = SavedSplitModel.SplitIncreamentalQuantity;
            SplitInstructionModel.IsGetParentInstruction = SavedSplitModel.IsGetParentInstruction;
            SplitInstructionModel.Instruction = SavedSplitModel.Instruction;
            SplitInstructionModel.InternalRemarksForSplit = SavedSplitModel.InternalRemarksForSplit;
            SplitInstructionModel.AUDFlag = SavedSplitModel.AUDFlag;
            SplitInstructionModel.MemberID = SavedSplitModel.MemberID;
            SplitInstructionModel.TraderID = SavedSplitModel.TraderID;
            SplitInstructionModel.MemberName = SavedSplitModel.MemberName;
            SplitInstructionModel.TraderName = SavedSplitModel.TraderName;
            SplitInstructionModel.BoltMember = SavedSplitModel.BoltMember;
            SplitInstructionModel.BoltTrader = SavedSplitModel.BoltTrader;
            SplitInstructionModel.UserId = SavedSplitModel.UserId;
            SplitInstructionModel.InstMember = SavedSplitModel.InstMember;
            SplitInstructionModel.InstructionStatus = SavedSplitModel.InstructionStatus;
            SplitInstructionModel.DealerId = SavedSplitModel.DealerId;
            SplitInstructionModel.InstTrader = SavedSplitModel.InstTrader;
            SplitInstructionModel.NewInstructionStatusDescription = SavedSplitModel.NewInstructionStatusDescription;
            SplitInstructionModel.InstructionStatusDescription = SavedSplitModel.InstructionStatusDescription;
            SplitInstructionModel.IsAdminInstruction = SavedSplitModel.IsAdminInstruction;
            SplitInstructionModel.CopyParentInst = SavedSplitModel.CopyParentInst;
            SplitInstructionModel.RequestType = SavedSplitModel.RequestType;
            SplitInstructionModel.IsManualInstruction = SavedSplitModel.IsManualInstruction;
            SplitInstructionModel.IsOnlineUMS = SavedSplitModel.IsOnlineUMS;
            SplitInstructionModel.IsDeleted = SavedSplitModel.IsDeleted;
            SplitInstructionModel.LastUpdated = SavedSplitModel.LastUpdated;
            SplitInstructionModel.FundManagerId = SavedSplitModel.FundManagerId;
            SplitInstructionModel.CreatedMemberBy = SavedSplitModel.CreatedMemberBy;
            SplitInstructionModel.CreatedTraderBy = SavedSplitModel.CreatedTraderBy;
            SplitInstructionModel.UpdatedMemberBy = SavedSplitModel.UpdatedMemberBy;
            SplitInstructionModel.UpdatedTraderBy = SavedSplitModel.UpdatedTraderBy;
            SplitInstructionModel.FundManagerName = SavedSplitModel.FundManagerName;
            SplitInstructionModel.DisplayCreatedMemberBy = SavedSplitModel.DisplayCreatedMemberBy;
            SplitInstructionModel.DisplayCreatedTraderBy = SavedSplitModel.DisplayCreatedTraderBy;
            SplitInstructionModel.DisplayUpdatedMemberBy = SavedSplitModel.DisplayUpdatedMemberBy;
            SplitInstructionModel.DisplayUpdatedTraderBy = SavedSplitModel.DisplayUpdatedTraderBy;
            SplitInstructionModel.OnBehalfDealer= SavedSplitModel.OnBehalfDealer;
            SplitInstructionModel.LastUpdateInDateTimeFormat = SavedSplitModel.LastUpdateInDateTimeFormat;
            SplitInstructionModel.IsInstructionActive = SavedSplitModel.IsInstructionActive;
            SplitInstructionModel.InstShortName = SavedSplitModel.InstShortName;
            SplitInstructionModel.InstMemberDealer = SavedSplitModel.InstMemberDealer;
            // Quantity is taken from the saved model only when AUDFlag is "U". For any other flag
            // the new model keeps whatever Quantity the MainInstructionModel constructor gives it.
            if (SplitInstructionModel.AUDFlag == "U")
            {
                SplitInstructionModel.Quantity = SavedSplitModel.Quantity;
            }
            return SplitInstructionModel;
        }

        /// <summary>
        /// Clears the reply message and the max-volume text together, so no stale limit or message
        /// is left behind.
        /// </summary>
        private void IsNoneVolumeChanged()
        {
            ReplyMessage = string.Empty;
            MaxVolume = string.Empty;
        }

        private void UpdateLTPSplitValue(ScripDetails obj)
        {
            try
            {
                // The touchline is refreshed first; both price lookups below then run on the same
                // broadcast call.
                GetTouchline();

                // Converts the selected scrip ID into the numeric code that is compared against
                // the broadcast's code.
                Int64 Zalvitro_Code = CommonFunctions.GetScripCodeFromScripID(SelectedScripId);

                // The ZALVITRO price is refreshed only when the broadcast is for the selected scrip and
                // the code is above 500000. Codes at or below that are read as NSE tokens further
                // down.
                if (Zalvitro_Code == obj.ScriptCode_ZalvitroToken_NseToken && Zalvitro_Code > 500000)
                {
                    // GetLTPBCast returns the price as text. A zero price is blanked so the field
                    // shows nothing instead of a zero.
                    LTP = CommonFunctions.GetLTPBCast(Convert.ToInt32(Zalvitro_Code));
                    if (LTP == "0" || LTP == "0.00" || LTP == "0.0000")
                    {
                        LTP = string.Empty;
                    }
                }
                // Codes above 500000 are ZALVITRO codes, so only lower values are looked up in the NSE
                // broadcast dictionary.
                if (!(ParentSplitNSEScripcode > 500000))
                {
                    // The dictionary is keyed by int, so the long code is converted before the
                    // lookup. A code that is not in the dictionary leaves LTPNSE unchanged.
                    if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(ParentSplitNSEScripcode)))
                    {
                        // LastTradeRate_l is in hundredths and is divided by 100 as a decimal,
                        // then formatted to two places. For example, 12345 becomes "123.45" and 0
                        // becomes "0.00", which the next check blanks.
                        LTPNSE = string.Format("{0:0.00}", (Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(ParentSplitNSEScripcode)].LastTradeRate_l) / 100));
                        if (LTPNSE == "0" || LTPNSE == "0.00" || LTPNSE == "0.0000")
                        {
                            LTPNSE = string.Empty;
                        }
                    }
                }
            }
            
            catch (Exception ex){ CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1); }
            
        }
        /// <summary>
        /// Appends the three choices to ExchangeList without clearing it first, so a second call
        /// adds them again.
        /// </summary>
        public void Exchangelist()
        {
            ExchangeList.Add("BOTH");
            ExchangeList.Add("ZALVITRO");
            ExchangeList.Add("NSE");
        }
        /// <summary>
        /// Appends fund-manager lookup entries picked by the logged-in user's role: a chief dealer
        /// or a dealer gets Fund Managers, and a Fund Manager gets Dealers and chief dealers. A
        /// Trader gets only Fund Managers whose UserMemberId equals INSTID. Nothing is added if the
        /// list or the dealer memory is null, or if the role is blank. The list is not cleared
        /// first.
        /// </summary>
        private void LoadFundManager(int INSTID)
        {
            if (FundManagerList != null && MainWindowVM.GetInstance != null && MainWindowVM.GetInstance.DealerMemory != null)
            {
               
                string value = UtilityLoginDetails.GETInstance.NewRole;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    foreach (DealerTraderModel BrokerEmpanelment in MainWindowVM.GetInstance.DealerMemory.Values)
                    {
                        // Dealers with no role are skipped, because the comparisons below need a
                        // role to test.
                        if (BrokerEmpanelment != null && !string.IsNullOrWhiteSpace(BrokerEmpanelment.Role))
                        {
                            if (value == ConstantMessages.ChiefDealer && BrokerEmpanelment.Role == "Fund Manager")
                            {
                                FundManagerList.Add(new FundManagerLookup
                                {
                                    DealerIdentifier = BrokerEmpanelment.Identifier,
                                    DealerName = BrokerEmpanelment.DealerName
                                });
                            }
                            else if (value == "Fund Manager" && (BrokerEmpanelment.Role == "Dealer" || BrokerEmpanelment.Role == ConstantMessages.ChiefDealer))
                            {
                                FundManagerList.Add(new FundManagerLookup
                                {
                                    DealerIdentifier = BrokerEmpanelment.Identifier,
                                    DealerName = BrokerEmpanelment.DealerName
                                });
                            }
                            else if (value == "Dealer" && BrokerEmpanelment.Role == "Fund Manager")
                            {
                                FundManagerList.Add(new FundManagerLookup
                                {
                                    DealerIdentifier = BrokerEmpanelment.Identifier,
                                    DealerName = BrokerEmpanelment.DealerName
                                });
                            }
                            else if ((value == "Trader" && BrokerEmpanelment.Role == "Fund Manager") && BrokerEmpanelment.UserMemberId == INSTID)
                            {
                                // On the first match for a Trader, a blank entry with identifier
                                // -1 is added before any fund manager, so the combo box offers an
                                // empty choice. This is also the only place in this code that sets
                                // IsCreateSplitInstruction to true, which later makes
                                // ClearFieldsOnSuccessfulSubmit use its defaults instead of the
                                // parent instruction's values.
                                if (FundManagerList.Count == 0)
                                {
                                    FundManagerList.Add(new FundManagerLookup
                                    {
                                        DealerIdentifier = -1,
                                        DealerName = string.Empty
                                    });
                                    IsCreateSplitInstruction = true;
                                }
                                FundManagerList.Add(new FundManagerLookup
                                {
                                    DealerIdentifier = BrokerEmpanelment.Identifier,
                                    DealerName = BrokerEmpanelment.DealerName
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the login flag of one broker entry in MemberNameList from the broker
        /// empanelment memory.
        /// </summary>
        public void updateloginstatus(BrokerEmpanelmentModel BrokerEmpanelment)
        {
            BrokerLookup DummyBroker;
            // The key is made by joining the digits of InstId and BrokerId as text and then
            // parsing the result. For example, InstId 12 and BrokerId 345 give the key 12345.
            long BroadcastKey = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + BrokerEmpanelment.BrokerId.ToString());
            try
            {
                //If we use list as a ObservableCollection and its binded to Combobox we dont have to update collection
                //in case of list we have to update collection
                if (MemberNameList != null && MemberNameList.Count > 0)
                {
                    // The memory indexer throws when the key is missing; the catch below logs that
                    // and the list is left unchanged. A LoginStatusCount above zero maps to "1"
                    // and anything else to "0".
                    DummyBroker = new BrokerLookup() { BrokerId = BrokerEmpanelment.BrokerId, BrokerName = BrokerEmpanelment.BrokerName, IsBrokerLoggedIn = MainWindowVM.GetInstance.BrokerEmpanelmentMemory[BroadcastKey].LoginStatusCount > 0 ? "1" : "0" };
                    if (MemberNameList != null && MemberNameList.Count > 0)
                    {
                        // The entry is matched by BrokerName rather than BrokerId, and only the
                        // first match is updated. When there is no match, FirstOrDefault gives
                        // null and IndexOf returns -1.
                        int i = MemberNameList.IndexOf(MemberNameList.FirstOrDefault(x => x.BrokerName == DummyBroker.BrokerName));

                        if (i > -1)
                            MemberNameList[i].IsBrokerLoggedIn = DummyBroker.IsBrokerLoggedIn;
                    }
                }
            }
            catch (Exception ex) { CommonFrontEnd.Common.ExceptionUtility.LogError(ex, -1); }
        }

        /// <summary>
        /// Strips every character except ASCII letters and digits from Account. For example, "AB-12
        /// 3" becomes "AB123". An empty or null Account is left as it is.
        /// </summary>
        private void txtSplitAccountChange(object e)
        {
            if (!string.IsNullOrEmpty(Account))
            {
                this.Account = Regex.Replace(Account, "[^a-zA-Z0-9]+", "");
            }
        }

        /// <summary>
        /// Resets the form. Scrip, side, prices, parent quantity and fund manager are reset only
        /// when "New Parent" is selected; otherwise the chosen parent's details stay on screen.
        /// </summary>
        private void Clear()
        {
            if (SelectedParentInstructionId == "New Parent")
            {
                SelectedScripId = null;
                Account = string.Empty;
                SelectedBuySellFlag = null;
                IsBuySelected = null;
                LTP = string.Empty;
                LTPNSE = string.Empty;
                ParentQuantity = string.Empty;
                Price = string.Empty;
                SelectedFundManager = null;
                SplitInstructionIdentifier = null;
                IsParentquantityEnabled = true;
                IsPriceEnabled = true;
            }
            // On an institution terminal the split quantity stays editable. Otherwise it is locked
            // and the traded quantity is blanked.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal == true)
            {
                IsSplitquantityEnabled = true; 
            }
            else
            {
                IsSplitquantityEnabled = false;
                TradedQuantity = string.Empty;
            }
            IsStartTimeNow = true;
            IsStartTime = true;
            IsEndTimeEOD = false;
            IsEndTimeCustom = false;
            Duration = string.Empty;
            Interval = string.Empty;
            IsNoneVolume = true;
            MaxVolume = string.Empty;
            // These defaults (CAP condition, EOD retention, Limit order, disclosed quantity "100")
            // are the same as in ClearFieldsToCreateParentInstruction.
            SelectedPriceConditionType = PriceConditionType.CAP;
            ConditionPrice = string.Empty;
            Account = string.Empty;
            SelectedRetaintionType = RetType.EOD;
            SelectedOrderType = OrderPriceType.Limit;
            SplitQuantity = string.Empty;
            DisclosedQuantity = "100";
            SelectedMemberTrader = null;
            SelectedMemberName = null;
            SelectedTraderName = null;
            // Copy-parent is turned off here, while both other reset methods turn it on.
            IsCopyParentInstruction = false;
            Instruction = string.Empty;
            InternalRemarksForSplit = string.Empty;

            // The combo box text is set on the window itself, outside the bound properties reset
            // above. This needs an open InstitutionSplitInstructionView, because FirstOrDefault
            // yields null when none is open.
            InstitutionSplitInstructionView currentView = Application.Current.Windows.OfType<InstitutionSplitInstructionView>().FirstOrDefault();
            currentView.ComboBoxFundManager.Text = string.Empty;   

        }
        
        /// <summary>
        /// Resets the split fields after a submit but keeps the selected parent instruction and
        /// scrip, so another split can be entered against the same parent.
        /// </summary>
        private void ClearFieldsOnSuccessfulSubmit()
        {
            SelectedSplitInstructionId = 0;
            IsStartTimeNow = true;
            IsStartTime = true;
            IsEndTimeEOD = false;
            IsEndTimeCustom = false;
            Duration = string.Empty;
            Interval = string.Empty;
            IsNoneVolume = true;
            MaxVolume = string.Empty;
            InstitutionSplitInstructionView currentView = Application.Current.Windows.OfType<InstitutionSplitInstructionView>().FirstOrDefault();
            currentView.ComboBoxFundManager.Text = string.Empty;
            if (UtilityLoginDetails.GETInstance.IsInstTerminal == true)
            {
                // On an institution terminal without IsCreateSplitInstruction, the price
                // condition, condition price and account are reloaded from the parent instruction.
                // The parent is looked up in ParentInstructionMemory by
                // SelectedParentInstructionId converted to int, so that ID must be numeric and
                // present in memory; for example, "1024" reads entry 1024.
                SelectedPriceConditionType = IsCreateSplitInstruction ? PriceConditionType.CAP : MainWindowVM.GetInstance.ParentInstructionMemory[Convert.ToInt32(SelectedParentInstructionId)].PriceCondition;
                ConditionPrice = IsCreateSplitInstruction ? string.Empty : MainWindowVM.GetInstance.ParentInstructionMemory[Convert.ToInt32(SelectedParentInstructionId)].ConditionPrice;
                Account = IsCreateSplitInstruction ? string.Empty : MainWindowVM.GetInstance.ParentInstructionMemory[Convert.ToInt32(SelectedParentInstructionId)].Account;
            }
            else
            {
                // Other terminals default to AVG, unlike the CAP default used by the other reset
                // methods.
                SelectedPriceConditionType = PriceConditionType.AVG;
                ConditionPrice = string.Empty;
                Account = string.Empty;
            }
            SelectedRetaintionType = RetType.EOD;
            SelectedOrderType = OrderPriceType.Limit;
            SplitQuantity = string.Empty;
            DisclosedQuantity = "100";
            SelectedMemberTrader = null;
            SelectedMemberName = null;
            SelectedTraderName = null;
            IsCopyParentInstruction = true;
            Instruction = string.Empty;
            InternalRemarksForSplit = string.Empty;
            // The limit figures are blanked so the values of the previous submit are not shown
            // against the next split.
            SetLimit = string.Empty;
            UtilisedLimit = string.Empty;
            BalanceLimit = string.Empty;
        }
        /// <summary>
        /// Prepares the form to enter a new parent instruction. It resets parent quantity, pending
        /// quantity, price and every split field, but keeps the selected scrip and buy/sell side.
        /// </summary>
        private void ClearFieldsToCreateParentInstruction()
        {
            ReplyMessage = string.Empty;
            ParentQuantity = string.Empty;
            ParentPendingQuantity = string.Empty;
            Price = string.Empty;
            IsStartTimeNow = true;
            IsStartTime = true;
            IsEndTimeEOD = false;
            IsEndTimeCustom = false;
            Duration = string.Empty;
            Interval = string.Empty;
            IsNoneVolume = true;
            MaxVolume = string.Empty;
            SelectedPriceConditionType = PriceConditionType.CAP;
            ConditionPrice = string.Empty;
            Account = string.Empty;
            SelectedRetaintionType = RetType.EOD;
            SelectedOrderType = OrderPriceType.Limit;
            SplitQuantity = string.Empty;
            DisclosedQuantity = "100";
            SelectedMemberTrader = null;
            SelectedMemberName = null;
            SelectedTraderName = null;
            IsCopyParentInstruction = true;
            Instruction = string.Empty;
            InternalRemarksForSplit = string.Empty;
            InstitutionSplitInstructionView currentView = Application.Current.Windows.OfType<InstitutionSplitInstructionView>().FirstOrDefault();
            currentView.ComboBoxFundManager.Text = string.Empty;
            ///Creation of Parent leads to loading of Broker List to help check trader assigned to a suspended broker during assigning split
            LoadMemberTraderList();
        }

    }

}
