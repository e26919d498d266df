/*
 * Turns one row of a bulk split-instruction change into a full MainInstructionModel ready to be
 * sent as an update request. CreateBulkSplitInstructionModel copies the editable values from the
 * SplitBulkChangeModel row and pulls timing, volume and audit values from the split already held
 * in MainWindowVM's in-memory stores. It resolves the ISIN and display names from shared master,
 * dealer and trader dictionaries. Which stores and keys it uses depends on whether the logged-in
 * user is on an institution terminal and on their role. As a side effect it writes the request
 * flag into UtilityINST.SplitAUD, and it returns null after showing an error when an institution
 * terminal targets a broker whose empanelment status is not 1.
 */
using System;
using System.Linq;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using System.Windows;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionSplitInstructionViewModel : BaseViewModel
    {
        #region Methods

        /// <summary>
        /// Builds the request in a fixed order: first the bulk-row values and the stored split's
        /// timing, then the ISIN, end time, quantities and flags, then terminal-specific member and
        /// trader fields, then role-specific creator and updater fields, and last the market volume
        /// and modified-value fields. The row's split id is expected to be present in
        /// SplitInstructionMemory for the timing lookups. Callers must handle a null result, which
        /// means the chosen broker is not empaneled with status 1 and nothing should be sent.
        /// </summary>
        public MainInstructionModel CreateBulkSplitInstructionModel(SplitBulkChangeModel Split)
        {
            MainInstructionModel model = new MainInstructionModel();
            model.ParentInstructionID = Split.ParentInstructionID;
            model.SplitInstructionID = Split.SplitInstructionId;
            model.BuyOrSell = Split.BuyOrSell;
            model.IsBulkSplit = true;
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                // On an institution terminal the price comes from the parent instruction in
                // ParentInstructionMemory, not from the row, so the parent id is expected to be
                // present there.
                model.Price = MainWindowVM.GetInstance.ParentInstructionMemory[model.ParentInstructionID].Price;
            }
            else
            {
                model.Price = string.Format("{0:0.00}", Convert.ToDouble(Split.ConditionPrice));
            }
            model.ScripID = Split.ScripID;
            model.ScripCode = Split.ScripCode;
            // Start, end and interval settings are not edited in bulk, so they are copied from the
            // stored split with the same id.
            model.IsStartTime = MainWindowVM.GetInstance.SplitInstructionMemory[model.SplitInstructionID].IsStartTime;
            model.StartTime = MainWindowVM.GetInstance.SplitInstructionMemory[model.SplitInstructionID].StartTime;
            model.IsEndTimeEOD = MainWindowVM.GetInstance.SplitInstructionMemory[model.SplitInstructionID].IsEndTimeEOD;
            model.IsEndTimeCustom = MainWindowVM.GetInstance.SplitInstructionMemory[model.SplitInstructionID].IsEndTimeCustom;
            
			// The scrip code decides the exchange used for the ISIN: a code found in the ZALVITRO
			// master dictionary is looked up as ZALVITRO Equity, and any other code as NSE
			// NEquity. The code must parse as an Int32 here, so a value outside int range throws
			// before the lookup.
			if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(model.ScripCode)))
            {
                model.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(model.ScripCode), Enumerations.Exchange.ZALVITRO.ToString(), Enumerations.Segment.Equity.ToString());
            }
            else
            {
                model.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(model.ScripCode), Enumerations.Exchange.NSE.ToString(), Enumerations.Segment.NEquity.ToString());
            }

            // End time has three cases: an end-of-day flag stores the literal "EOS", a custom end
            // time copies the stored split's time, and neither leaves it empty.
            if (model.IsEndTimeEOD)
            {
                model.EndTime = "EOS";
            }
            else if(model.IsEndTimeCustom)
            {
                model.EndTime = MainWindowVM.GetInstance.SplitInstructionMemory[model.SplitInstructionID].EndTime;
            }
            else
            {
                model.EndTime = string.Empty;
            }

            // Duration, interval and the volume-limit flag are also taken from the stored split
            // rather than the row.
            model.Duration = MainWindowVM.GetInstance.SplitInstructionMemory[model.SplitInstructionID].Duration;
            model.Interval = MainWindowVM.GetInstance.SplitInstructionMemory[model.SplitInstructionID].Interval;
            model.IsMaxVolume = MainWindowVM.GetInstance.SplitInstructionMemory[model.SplitInstructionID].IsMaxVolume;
            // MaxVolume holds the text "None" when IsMaxVolume is set; otherwise it copies the
            // stored split's MaxVolume.
            model.MaxVolume = model.IsMaxVolume ? "None" : MainWindowVM.GetInstance.SplitInstructionMemory[model.SplitInstructionID].MaxVolume;
            model.PriceCondition = Split.PriceCondition;
            model.ConditionPrice = Split.ConditionPrice;

            model.Scheme = Split.Account;
            model.Retention = Split.Retention;
            model.InstructionType = Split.InstructionType;
            model.SplitQuantity = Split.Quantity;
            // A null, empty or whitespace-only disclosed quantity is normalised to an empty
            // string, so later code sees a single empty form.
            model.DisclosedQuantity = string.IsNullOrWhiteSpace(Split.DisclosedQuantity)? string.Empty : Split.DisclosedQuantity;
            model.SplitIncreamentalQuantity = 0;
            // Runs here, ahead of the reads of IsCopyParentInstruction and SelectedMemberTrader
            // further down, for its effect on this view model.
            MemberTraderListFromMemberTraderName();
            model.IsGetParentInstruction = IsCopyParentInstruction;
            model.Instruction = Split.Remarks;
            model.InternalRemarksForSplit = Split.InternalRemarksForSplit;
            // The request is built as an update, so the flag is U; the A, U and D branches below
            // key off this value.
            model.AUDFlag = "U";
            model.ExecuteExch = Split.ExecuteExch;
            model.ExecuteExchange = Split.ExecuteExchange;
            // The same flag is written to the static UtilityINST.SplitAUD, shared state that
            // persists after this call returns.
            UtilityINST.SplitAUD = model.AUDFlag;

            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                // On an institution terminal the chosen broker is checked first. If
                // BrokerEmpanelmentMemory holds an entry whose BrokerId matches the row's MemberID
                // and its status is anything but 1, an error box is shown and null is returned
                // before any member fields are filled. A missing dictionary or no matching broker
                // lets the build continue.
                if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                {
                    BrokerEmpanelmentModel broker = MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Values.Where(x => x.BrokerId == Split.MemberID).FirstOrDefault();
                    if (broker != null)
                    {
                        if (broker.EmpaneledBrokerStatus != 1)
                        {
                            MessageBox.Show(SplitToSusBroker, "ERROR", MessageBoxButton.OK);
                            return null;
                        }
                    }
                }
                model.MemberID = Split.MemberID;
                model.TraderID = Split.TraderID;
                model.MemberName = Split.MemberName;
                model.TraderName = Split.TraderName;
                // Bolt member and trader mirror the row's member and trader ids.
                model.BoltMember = Split.MemberID;
                model.BoltTrader = Split.TraderID;

                // A clears both trader ids to -1, while U and D keep the row's trader id.
                switch (model.AUDFlag)
                {
                    case "A":
                        model.TraderID = -1;
                        model.BoltTrader = -1;
                        break;
                    case "U":
                    case "D":
                        model.TraderID = Split.TraderID;
                        model.BoltTrader = Split.TraderID;
                        break;
                    default:
                        break;
                }
                // User and institution-member ids both come from the logged-in institution id.
                // UserInstId is copied only when the parent instruction is in memory; otherwise it
                // keeps the new model's value.
                model.UserId = UtilityLoginDetails.GETInstance.InstId;
                if (MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(model.ParentInstructionID))
                {
                    model.UserInstId = MainWindowVM.GetInstance.ParentInstructionMemory[model.ParentInstructionID].UserInstId;
                }
                model.InstMember = UtilityLoginDetails.GETInstance.InstId;
                model.InstructionStatus = string.IsNullOrWhiteSpace(SplitInstructionIdentifier) ? InstructionStatus.Pending : InstructionStatus.Pending;

                // For U, the dealer and institution trader come from the stored split's
                // InstTrader, and the new status description is computed for this split id. For
                // other flags the logged-in dealer id is used and the description is computed for
                // id 0.
                if (model.AUDFlag == "U")
                {
                    model.DealerId = MainWindowVM.GetInstance.SplitInstructionMemory[Split.SplitInstructionId].InstTrader;
                    model.InstTrader = MainWindowVM.GetInstance.SplitInstructionMemory[Split.SplitInstructionId].InstTrader;
                    model.NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(Split.SplitInstructionId);
                }
                else
                {
                    model.DealerId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                    model.InstTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                    model.NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(0);
                }
            }
            // The status description is derived from InstructionStatus, which is not set by this
            // method on a broker terminal and so holds whatever the new model started with.
            model.InstructionStatusDescription = model.InstructionStatus.GetEnumDescription();
            // CopyParentInst turns the flag read earlier from IsCopyParentInstruction into "Y" or
            // "N", and RequestType is derived from the AUD flag.
            model.CopyParentInst = model.IsGetParentInstruction ? "Y" : "N";
            model.RequestType = CommonFunctions.GetAUDDetails(model.AUDFlag);
            model.IsManualInstruction = "N";
            model.IsOnlineUMS = "Y";
            model.IsDeleted = false;
            // A new request carries no LastUpdated. Any other request carries the stored record's
            // LastUpdated, read from SplitInstructionMemory on an institution terminal and from
            // InstructionMemory otherwise, both keyed by the row's split id.
            if (model.AUDFlag == "A")
                model.LastUpdated = string.Empty;
            else
            {
                if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                    model.LastUpdated = MainWindowVM.GetInstance.SplitInstructionMemory[Split.SplitInstructionId].LastUpdated;
                else
                    model.LastUpdated = MainWindowVM.GetInstance.InstructionMemory[Split.SplitInstructionId].LastUpdated;
            }
            // Creator, updater and display names depend on the role. The three cases are Fund
            // Manager, Dealer or chief dealer, and any other role, which is handled with
            // broker-side member and trader ids.
            if (UtilityLoginDetails.GETInstance.NewRole == "Fund Manager")
            {
                if (model.AUDFlag == "A")
                {
                    // Dealer keys in DealerMemory combine institution and dealer ids as InstId *
                    // 10000 + DealerId; for InstId 12 and DealerId 34 the key is 120034.
                    model.FundManagerId = UtilityLoginDetails.GETInstance.DealerId;
                    int FMdealerTraderid = Convert.ToInt32(SelectedFundManager.DealerIdentifier);
                    int createdbyDealerTraderid = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    model.CreatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.CreatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    model.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(createdbyDealerTraderid))
                    {
                        model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[createdbyDealerTraderid].DealerName;
                        model.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[createdbyDealerTraderid].ShortName;
                        model.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[createdbyDealerTraderid].DealerName;
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[createdbyDealerTraderid].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[createdbyDealerTraderid].DealerName;
                        model.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[createdbyDealerTraderid].ShortName;
                    }
                }
                else
                {
                    // For a fund manager, the original creator and fund manager are read from the
                    // stored split matching the id on the bulk row.
                    MainInstructionModel obj = MainWindowVM.GetInstance.SplitInstructionMemory[Split.SplitInstructionId];
                    // In this branch the updater is the logged-in user, while the creator and fund
                    // manager are preserved from the stored split, so an update keeps who created
                    // the instruction.
                    int updatedTraderid = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    model.FundManagerId = obj.FundManagerId;
                    model.CreatedMemberBy = obj.CreatedMemberBy;
                    model.CreatedTraderBy = obj.CreatedTraderBy;
                    model.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    // The fund manager's name is looked up with the institution id and the stored
                    // FundManagerId, e.g. InstId 12 and FundManagerId 7 give key 120007; with no
                    // match, FundManagerName stays unset.
                    int FundManagerUniqueID = UtilityLoginDetails.GETInstance.InstId * 10000 + obj.FundManagerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(FundManagerUniqueID))
                    {
                        model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[FundManagerUniqueID].DealerName;
                    }
                    // The creator key uses the stored member and trader ids rather than the
                    // current user's, so OnBehalfDealer shows the creator's dealer name.
                    int createdByUniqueId = (obj.CreatedMemberBy * 10000) + obj.CreatedTraderBy;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(createdByUniqueId))
                    {
                        model.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[createdByUniqueId].ShortName;
                        model.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[createdByUniqueId].DealerName;
                        model.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[createdByUniqueId].DealerName;
                    }
                   
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(updatedTraderid))
                    {
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[updatedTraderid].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[updatedTraderid].DealerName;
                    }
                }
            }
            else if (UtilityLoginDetails.GETInstance.NewRole == "Dealer" ||
                UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)
            {
                if (model.AUDFlag == "A")
                {
                    // With no fund manager selected, FundManagerId becomes -1 and the name empty.
                    // A selection whose DealerIdentifier is not a key in DealerMemory leaves both
                    // untouched.
                    if (SelectedFundManager == null)
                    {
                        model.FundManagerId = -1;
                        model.FundManagerName = string.Empty;
                    }
                    else
                    {
                        int FMdealerTraderid = Convert.ToInt32(SelectedFundManager.DealerIdentifier);
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(FMdealerTraderid))
                        {
                            model.FundManagerId = MainWindowVM.GetInstance.DealerMemory[FMdealerTraderid].DealerTraderId;
                            model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[FMdealerTraderid].DealerName;
                        }
                    }
                    model.CreatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.CreatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    model.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    int genericTraderUniqueId = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(genericTraderUniqueId))
                    {
                        model.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[genericTraderUniqueId].ShortName;
                        model.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[genericTraderUniqueId].DealerName;
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[genericTraderUniqueId].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[genericTraderUniqueId].DealerName;
                        model.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[genericTraderUniqueId].DealerName;
                    }
                }
                else
                {
                    // Dealers copy the creator's display names straight from the stored split
                    // instead of looking them up again.
                    MainInstructionModel obj = MainWindowVM.GetInstance.SplitInstructionMemory[Split.SplitInstructionId];
                    int updatedTraderUniqueId = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    model.FundManagerId = obj.FundManagerId;
                    model.CreatedMemberBy = obj.CreatedMemberBy;
                    model.CreatedTraderBy = obj.CreatedTraderBy;
                    model.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    model.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    model.FundManagerName = obj.FundManagerName;
                    model.DisplayCreatedMemberBy = obj.DisplayCreatedMemberBy;
                    model.DisplayCreatedTraderBy = obj.DisplayCreatedTraderBy;
                    model.OnBehalfDealer = obj.DisplayCreatedTraderBy;
                    // The updater names are read from DealerMemory without a key check, so the
                    // logged-in user's InstId * 10000 + DealerId key is expected to be present.
                    model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[updatedTraderUniqueId].ShortName;
                    model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[updatedTraderUniqueId].DealerName;
                }
            }
            else
            {
                if (model.AUDFlag == "A")
                {
                    if (SelectedFundManager == null)
                    {
                        model.FundManagerId = -1;
                        model.FundManagerName = string.Empty;
                    }
                    else
                    {
                        int FMdealerTraderid = Convert.ToInt32(SelectedFundManager.DealerIdentifier);
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(FMdealerTraderid))
                        {
                            model.FundManagerId = MainWindowVM.GetInstance.DealerMemory[FMdealerTraderid].DealerTraderId;
                            model.FundManagerName = MainWindowVM.GetInstance.DealerMemory[FMdealerTraderid].DealerName;
                        }
                    }

                    // Broker-side users record MemberId and TraderId, which are converted to int
                    // here and so must be numeric.
                    model.CreatedMemberBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    model.CreatedTraderBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    model.UpdatedMemberBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    model.UpdatedTraderBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);

                    // The institution short name and on-behalf name come from the selected member
                    // trader, and only when one is selected.
                    if (SelectedMemberTrader != null)
                    {
                        model.InstShortName = SelectedMemberTrader.ShortName;
                        model.OnBehalfDealer = SelectedMemberTrader.DealerName;
                    }

                    // TraderMemory keys use a larger multiplier than DealerMemory: MemberId *
                    // 100000 + TraderId, so member 5 and trader 7 give 500007.
                    int traderUniqueId = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId) * 100000 + Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    if (MainWindowVM.GetInstance.TraderMemory.ContainsKey(traderUniqueId))
                    {
                        model.DisplayCreatedMemberBy = MainWindowVM.GetInstance.TraderMemory[traderUniqueId].ShortName;
                        model.DisplayCreatedTraderBy = MainWindowVM.GetInstance.TraderMemory[traderUniqueId].DealerName;
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.TraderMemory[traderUniqueId].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.TraderMemory[traderUniqueId].DealerName;
                    }
                }
                else
                {
                    if (model.AUDFlag == "U")
                    {
                        // Only the broker-side update copies the row's quantity into Quantity as
                        // well as SplitQuantity.
                        model.Quantity = Split.Quantity;
                    }

                    // On the broker side the stored record is read from InstructionMemory using
                    // the bulk row's split id.
                    MainInstructionModel obj = MainWindowVM.GetInstance.InstructionMemory[Split.SplitInstructionId];
                    int updatedTraderid = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId) * 100000 + Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    model.FundManagerId = obj.FundManagerId;
                    model.CreatedMemberBy = obj.CreatedMemberBy;
                    model.CreatedTraderBy = obj.CreatedTraderBy;
                    model.UpdatedMemberBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    model.UpdatedTraderBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    model.FundManagerName = obj.FundManagerName;
                    model.DisplayCreatedMemberBy = obj.DisplayCreatedMemberBy;
                    model.DisplayCreatedTraderBy = obj.DisplayCreatedTraderBy;

                    // The updater's display names are filled only when TraderMemory has an entry
                    // for this user's key; otherwise they keep their initial values.
                    if (MainWindowVM.GetInstance.TraderMemory.Count > 0 && MainWindowVM.GetInstance.TraderMemory.ContainsKey(updatedTraderid))
                    {
                        model.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.TraderMemory[updatedTraderid].ShortName;
                        model.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.TraderMemory[updatedTraderid].DealerName;
                    }

                    // The on-behalf dealer is resolved from the stored record's institution member
                    // and dealer. The DealerMemory key is built as InstMember * 10000 +
                    // InstDealer, e.g. 12 and 34 give 120034, and this key is expected to exist.
                    int onBehalfTraderid = obj.InstMember * 10000 + obj.InstDealer;
                    model.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[onBehalfTraderid].DealerName;
                }
            }

            // For a new request, the first market volume is captured for the exchange found from
            // the scrip code, with the comparison done in upper case.
            if (model.AUDFlag == "A")
            {
                if (!string.IsNullOrEmpty(model.ScripCode))
                {
                    string exchangeBasedOnScripcode = CommonFunctions.GetExchangeFromScripcode(Convert.ToInt64(model.ScripCode));

                    if (!string.IsNullOrEmpty(exchangeBasedOnScripcode))
                    {
                        if (exchangeBasedOnScripcode == Enumerations.Exchange.ZALVITRO.ToString().ToUpper())
                        {
                            model.MktVolZALVITRO_First = CommonFunctions.GetMktVolBasedonScripcode(model.ScripCode);
                        }
                        else if (exchangeBasedOnScripcode == Enumerations.Exchange.NSE.ToString().ToUpper())
                        {
                            model.MktVolNSE_First = CommonFunctions.GetMktVolBasedonScripcode(model.ScripCode);
                        }
                        else
                        {
                            // When the exchange is neither ZALVITRO nor NSE, both volumes are
                            // recorded. ZALVITRO's is taken for the code itself, and NSE's for the
                            // code mapped through GetNSEScripCodeForZALVITROScripCode, using the
                            // first item of its result.
                            model.MktVolZALVITRO_First = CommonFunctions.GetMktVolBasedonScripcode(model.ScripCode);
                            string nseScripCode = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(model.ScripCode)).Item1.ToString();
                            model.MktVolNSE_First = CommonFunctions.GetMktVolBasedonScripcode(nseScripCode);
                            
                        }
                    }
                }
            }

            // Modified fields are cleared first so that only an update carries a value:
            // ModifiedConditionPrice gets the condition price for U, and ModifiedSplitQuantity
            // stays empty.
            model.ModifiedConditionPrice = string.Empty;
            model.ModifiedSplitQuantity = string.Empty;
            if (model.AUDFlag == "U")
            {   
                model.ModifiedConditionPrice = model.ConditionPrice;                
            }
            
            return model;
        }
        #endregion Methods
    }
}
