/*
 * Builds a split instruction for a parent quick split, sends split and parent instruction requests
 * through the processor, and keeps the parent's pending quantity up to date.
 * CreateQuickSplitInstructionModel fills a MainInstructionModel from the parent in
 * MainWindowVM.GetInstance.ParentInstructionMemory, the login details, the file settings and the
 * selected member trader. It returns null when an institution terminal picks a broker whose
 * empanelment is not active. SendETI4032 then blocks the split quantity on the parent through
 * UpdateParentQtyFromSplitActionSplit and hands the model to the processor. The methods share
 * view-model state such as SelectedMemberTrader, SelectedSplitInstructionId and
 * IsSplitInstructionSubmited, and the dictionaries held by MainWindowVM.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Linq;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionSplitInstructionViewModel : BaseViewModel
    {
        /// <summary>
        /// Prepares a new split instruction from a parent quick split.
        /// </summary>
        /// <param name="Split">The parent quick split model.</param>
        /// <returns>Returns MainInstructionModel</returns>
        public MainInstructionModel CreateQuickSplitInstructionModel(ParentQuickSplitModel Split)
        {
            // Every field of the new model is set here from the parent instruction, the login, the
            // settings and the view model. The parent must already be in ParentInstructionMemory,
            // because it is read by direct indexing and not through TryGetValue. The model built
            // here always has AUDFlag "A", so it describes an add.
            var objSplitModel = new MainInstructionModel();
            objSplitModel.ParentInstructionID = Split.ParentInstructionID;
            objSplitModel.SplitInstructionID = 0;
            objSplitModel.BuyOrSell = Split.BuyOrSell;
            // getInstitute holds the parent's fund manager id. It is read once here and checked
            // later in the Dealer, Chief Dealer and other-role branches, where a value of -1
            // leaves the split with no fund manager.
            var getInstitute = MainWindowVM.GetInstance.ParentInstructionMemory[Split.ParentInstructionID].FundManagerId;
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                // An institution terminal copies the parent's price string as it is. Other
                // terminals format the view model's own ConditionPrice, not Split.ConditionPrice,
                // to two decimals; for example 123.456 becomes "123.46".
                objSplitModel.Price = MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].Price;
            }
            else
            {
                objSplitModel.Price = $"{Convert.ToDouble(ConditionPrice):0.00}";
            }
            objSplitModel.ListedExch = Split.ListedExch;
            objSplitModel.ExecuteExchange = string.Empty;
            objSplitModel.ExecuteExch = string.Empty;
            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == 2)
            {
                objSplitModel.ExecuteExchange = Split.selectedExchange;
                // The selected exchange name maps to a one-letter code: ZALVITRO gives "B", NSE gives
                // "N", and any other value gives "A". This is set only when IsRandomization is 2.
                // Otherwise both exchange fields stay empty.
                objSplitModel.ExecuteExch = Split.selectedExchange == Exchange.ZALVITRO.ToString()
                ? "B"
                : (Split.selectedExchange == Exchange.NSE.ToString() ? "N" : "A");
            }

            // Scrip id and scrip code always come from the stored parent and never from the Split
            // argument.
            objSplitModel.ScripID = MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].ScripID;
            objSplitModel.ScripCode = MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].ScripCode;
            // A quick split starts at once ("Now"), with no EOD or custom end. The end time,
            // duration and interval are set to empty strings a few lines below.
            objSplitModel.IsStartTime = true;
            objSplitModel.StartTime = "Now";
            objSplitModel.IsEndTimeEOD = false;
            objSplitModel.IsEndTimeCustom = false;
            objSplitModel.IsParentQuickSplit = true;
            // If the scrip code is in the ZALVITRO master, the ISIN is looked up as ZALVITRO Equity.
            // Otherwise it is looked up as NSE NEquity. The scrip code must be numeric for both
            // conversions.
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Convert.ToInt32(MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].ScripCode)))
            {
                objSplitModel.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].ScripCode), Exchange.ZALVITRO.ToString(), Segment.Equity.ToString());
            }
            else
            {
                objSplitModel.ISIN = CommonFunctions.GetISIN(Convert.ToInt64(MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].ScripCode), Exchange.NSE.ToString(), Segment.NEquity.ToString());
            }
            objSplitModel.EndTime = string.Empty;
            objSplitModel.Duration = string.Empty;
            objSplitModel.Interval = string.Empty;
            // Max volume is switched on but carries the text "None". The split is an EOD-retention
            // limit instruction with a fixed disclosed quantity of "100".
            objSplitModel.IsMaxVolume = true;
            objSplitModel.MaxVolume = "None";
            objSplitModel.PriceCondition = MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].PriceCondition;
            objSplitModel.ConditionPrice = $"{Convert.ToDouble(Split.ConditionPrice):0.00}";
            objSplitModel.Scheme = MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].Account;
            objSplitModel.Retention = RetType.EOD;
            objSplitModel.InstructionType = OrderPriceType.Limit;
            objSplitModel.SplitQuantity = Split.Quantity;
            objSplitModel.DisclosedQuantity = "100";


            // With no SplitInstructionIdentifier the increment is 0. Otherwise it is the current
            // SplitQuantity minus _actualSplitQuantity; for example 500 - 300 gives 200.
            // SendETI4032 blocks only this positive difference on updates.
            objSplitModel.SplitIncreamentalQuantity = string.IsNullOrWhiteSpace(SplitInstructionIdentifier) ? 0 : Convert.ToInt64(SplitQuantity) - _actualSplitQuantity;
            // With randomization off, the member trader list for the selected broker name is
            // loaded here, before SelectedMemberTrader is read below.
            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                MemberTraderListFromMemberTraderName_SplitBatch(ParentQuickSplitVM.GetInstance.SelectedBroker.BrokerName);
            objSplitModel.IsGetParentInstruction = IsCopyParentInstruction;
            objSplitModel.Instruction = MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].Remarks;
            objSplitModel.InternalRemarksForSplit = string.Empty;
            // The flag is also stored in the shared UtilityINST.SplitAUD. RequestType and the
            // add/update branches further down are chosen from this value.
            objSplitModel.AUDFlag = "A";
            UtilityINST.SplitAUD = objSplitModel.AUDFlag;
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                if (SelectedMemberTrader != null)
                {
                    if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                    {
                        // The first empanelment record whose BrokerId equals the chosen member id
                        // is checked. If no such record exists, or the memory is null, the split
                        // goes ahead without the check.
                        var empnlbrkr = MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Values.Where(x => x.BrokerId == SelectedMemberTrader.UserMemberId).FirstOrDefault();

                        if (empnlbrkr != null)
                        {
                            // A broker that is found but not Active stops the build. A message box
                            // is shown and null is returned, so callers must test for null before
                            // sending.
                            if (empnlbrkr.EmpaneledBrokerStatus != (int)EmpanelmentStatus.Active)
                            {
                                MessageBox.Show(SplitToSusBroker, "ERROR", MessageBoxButton.OK);
                                return null;
                            }
                        }
                    }

                    objSplitModel.MemberID = SelectedMemberTrader.UserMemberId;
                    objSplitModel.TraderID = SelectedMemberTrader.DealerTraderId;
                    objSplitModel.MemberName = SelectedMemberTrader.InstituteName;
                    objSplitModel.TraderName = SelectedMemberTrader.DealerName;
                    objSplitModel.BoltMember = SelectedMemberTrader.UserMemberId;
                    objSplitModel.BoltTrader = SelectedMemberTrader.DealerTraderId;
                    // DealerTraderId 0 or 200 marks the instruction as an admin instruction. The
                    // other-terminal branch below applies the same test.
                    objSplitModel.IsAdminInstruction = SelectedMemberTrader.DealerTraderId == 0 || SelectedMemberTrader.DealerTraderId == 200;
                    switch (objSplitModel.AUDFlag)
                    {
                        case "A":
                            // For an add, the trader ids copied a few lines above are replaced
                            // with -1. The member ids keep the selected values.
                            objSplitModel.TraderID = -1;
                            objSplitModel.BoltTrader = -1;
                            break;
                        case "U":
                        case "D":
                            // For an update or delete, the trader ids come from the stored split
                            // keyed by SelectedSplitInstructionId, which must be present in
                            // SplitInstructionMemory.
                            objSplitModel.TraderID = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].TraderID;
                            objSplitModel.BoltTrader = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].BoltTrader;
                            break;
                    }
                }
                else if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                {
                    // With randomization on and no member trader chosen, every member, trader and
                    // name field is set to -1 or empty. If randomization is off and nothing is
                    // chosen, these fields keep their defaults.
                    objSplitModel.MemberID = -1;
                    objSplitModel.TraderID = -1;
                    objSplitModel.MemberName = string.Empty;
                    objSplitModel.TraderName = string.Empty;
                    objSplitModel.BoltMember = -1;
                    objSplitModel.BoltTrader = -1;
                    objSplitModel.InstShortName = string.Empty;
                    objSplitModel.OnBehalfDealer = string.Empty;
                }
                // On an institution terminal, the user and the institution member are both the
                // logged-in InstId.
                objSplitModel.UserId = UtilityLoginDetails.GETInstance.InstId;
                if (MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(objSplitModel.ParentInstructionID))
                {
                    objSplitModel.UserInstId = MainWindowVM.GetInstance.ParentInstructionMemory[objSplitModel.ParentInstructionID].UserInstId;
                }
                objSplitModel.InstMember = UtilityLoginDetails.GETInstance.InstId;
                objSplitModel.InstructionStatus =
                    (InstructionStatus)(string.IsNullOrWhiteSpace(SplitInstructionIdentifier)
                    ? (int)InstructionStatus.Open
                    : (int)InstructionStatus.Open);
                // An update keeps the dealer stored on the existing split and builds its status
                // description from the numeric SplitInstructionIdentifier. Any other flag uses the
                // logged-in DealerId and passes 0.
                if (objSplitModel.AUDFlag == "U")
                {
                    objSplitModel.DealerId = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].InstTrader;
                    objSplitModel.InstTrader = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].InstTrader;
                    objSplitModel.NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(Convert.ToInt32(SplitInstructionIdentifier));
                }
                else
                {
                    objSplitModel.DealerId = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                    objSplitModel.InstTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                    objSplitModel.NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(0);
                }
            }
            else
            {
                // On other terminals, names and institution ids come from the chosen member trader
                // when there is one. Member and trader ids always come from the login, and the
                // status is set straight to Accepted.
                if (SelectedMemberTrader != null)
                {
                    objSplitModel.MemberName = SelectedMemberTrader.InstituteName;
                    objSplitModel.TraderName = SelectedMemberTrader.DealerName;
                    objSplitModel.UserId = SelectedMemberTrader.UserMemberId;
                    objSplitModel.DealerId = SelectedMemberTrader.DealerTraderId;
                    objSplitModel.InstMember = SelectedMemberTrader.UserMemberId;
                    objSplitModel.InstTrader = SelectedMemberTrader.DealerTraderId;
                    objSplitModel.InstDealer = SelectedMemberTrader.DealerTraderId;
                    objSplitModel.IsAdminInstruction = SelectedMemberTrader.DealerTraderId == 0 || SelectedMemberTrader.DealerTraderId == 200;
                }
                objSplitModel.MemberID = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                objSplitModel.TraderID = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                objSplitModel.BoltMember = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                objSplitModel.BoltTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                objSplitModel.InstructionStatus = InstructionStatus.Accepted;
                objSplitModel.NewInstructionStatusDescription = InstructionStatus.Accepted.GetEnumDescription();
            }

            // Randomization on gives priority One; any other setting gives priority Two.
            if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
            {
                objSplitModel.IsRandomization = Convert.ToInt16(IsRandomization.True);
                objSplitModel.Priority = (int)EnumInstructionPriority.One;
            }
            else
            {
                objSplitModel.IsRandomization = Convert.ToInt16(IsRandomization.False);
                objSplitModel.Priority = (int)EnumInstructionPriority.Two;
            }
            // The description is taken only now, after either terminal branch has set
            // InstructionStatus.
            objSplitModel.InstructionStatusDescription = objSplitModel.InstructionStatus.GetEnumDescription();
            objSplitModel.CopyParentInst = objSplitModel.IsGetParentInstruction ? "Y" : "N";
            objSplitModel.RequestType = CommonFunctions.GetAUDDetails(objSplitModel.AUDFlag);
            objSplitModel.IsManualInstruction = "N";
            objSplitModel.IsOnlineUMS = "Y";
            objSplitModel.IsDeleted = false;
            // A new split has no LastUpdated. For other flags it is copied from the stored record:
            // SplitInstructionMemory on an institution terminal and InstructionMemory otherwise,
            // both keyed by SelectedSplitInstructionId.
            if (objSplitModel.AUDFlag == "A")
                objSplitModel.LastUpdated = string.Empty;
            else
            {
                if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                    objSplitModel.LastUpdated = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId].LastUpdated;
                else
                    objSplitModel.LastUpdated = MainWindowVM.GetInstance.InstructionMemory[SelectedSplitInstructionId].LastUpdated;
            }
            // Audit fields are filled per role: Fund Manager, then Dealer or Chief Dealer, then
            // every other role. Within each role, an add stamps the current user as creator. Any
            // other flag keeps the stored creator and stamps the current user as updater.
            if (UtilityLoginDetails.GETInstance.NewRole == "Fund Manager")
            {
                if (objSplitModel.AUDFlag == "A")
                {
                    objSplitModel.FundManagerId = UtilityLoginDetails.GETInstance.DealerId;
                    var fmid = UtilityLoginDetails.GETInstance.InstId * 10000 + MainWindowVM.GetInstance.ParentInstructionMemory[Split.ParentInstructionID].FundManagerId;
                    // DealerMemory keys combine institution and dealer as InstId * 10000 +
                    // DealerId; for example InstId 12 and DealerId 34 give 120034. If the key is
                    // missing, the display names and OnBehalfDealer stay unset.
                    var dlrid = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    objSplitModel.CreatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    objSplitModel.CreatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    objSplitModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    objSplitModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(dlrid))
                    {
                        objSplitModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[dlrid].DealerName;
                        objSplitModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[dlrid].ShortName;
                        objSplitModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[dlrid].DealerName;
                        objSplitModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[dlrid].ShortName;
                        objSplitModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[dlrid].DealerName;
                        objSplitModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[dlrid].ShortName;
                    }
                }
                else
                {
                    // For non-add flags the existing split must be in SplitInstructionMemory. Its
                    // fund manager and creator are kept, and only the updater changes.
                    var CParentInstructionMemory = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId];
                    var dlrid = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    objSplitModel.FundManagerId = CParentInstructionMemory.FundManagerId;
                    objSplitModel.CreatedMemberBy = CParentInstructionMemory.CreatedMemberBy;
                    objSplitModel.CreatedTraderBy = CParentInstructionMemory.CreatedTraderBy;
                    objSplitModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    objSplitModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    var fundmanager = UtilityLoginDetails.GETInstance.InstId * 10000 + CParentInstructionMemory.FundManagerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(fundmanager))
                    {
                        objSplitModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[fundmanager].DealerName;
                    }

                    // The creator's dealer record uses the same key scheme built from the stored
                    // creator ids, e.g. member 12 and trader 7 give 120007.
                    var derline = CParentInstructionMemory.CreatedMemberBy * 10000 + CParentInstructionMemory.CreatedTraderBy;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(derline))
                    {
                        objSplitModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[derline].ShortName;
                        objSplitModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[derline].DealerName;
                        objSplitModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[derline].DealerName;
                    }
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(dlrid))
                    {
                        objSplitModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[dlrid].ShortName;
                        objSplitModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[dlrid].DealerName;
                    }
                }

            }
            else if ((UtilityLoginDetails.GETInstance.NewRole == "Dealer") ||
                      UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer)
            {
                if (objSplitModel.AUDFlag == "A")
                {

                    // A parent fund manager id of -1 is carried over as -1 with an empty name.
                    // Otherwise the id and name are resolved through DealerMemory, and the id is
                    // taken from the dealer record's DealerTraderId.
                    if (getInstitute == -1)
                    {
                        objSplitModel.FundManagerId = -1;
                        objSplitModel.FundManagerName = string.Empty;
                    }
                    else
                    {
                        var FIMID = UtilityLoginDetails.GETInstance.InstId * 10000 +
                                        MainWindowVM.GetInstance.ParentInstructionMemory[Split.ParentInstructionID]
                                            .FundManagerId;
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(FIMID))
                        {
                            objSplitModel.FundManagerId = MainWindowVM.GetInstance.DealerMemory[FIMID].DealerTraderId;
                            objSplitModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[FIMID].DealerName;
                        }
                    }
                    objSplitModel.CreatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    objSplitModel.CreatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    objSplitModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    objSplitModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    var dlrid = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(dlrid))
                    {
                        objSplitModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.DealerMemory[dlrid].ShortName;
                        objSplitModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.DealerMemory[dlrid].DealerName;
                        objSplitModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[dlrid].ShortName;
                        objSplitModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[dlrid].DealerName;
                        objSplitModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[dlrid].DealerName;
                    }
                }
                else
                {
                    // Creator details, fund manager name and OnBehalfDealer are copied from the
                    // stored split rather than looked up again. OnBehalfDealer takes the stored
                    // DisplayCreatedTraderBy value.
                    var CParentInstructionMemory = MainWindowVM.GetInstance.SplitInstructionMemory[SelectedSplitInstructionId];
                    var dlrid = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                    objSplitModel.FundManagerId = CParentInstructionMemory.FundManagerId;
                    objSplitModel.CreatedMemberBy = CParentInstructionMemory.CreatedMemberBy;
                    objSplitModel.CreatedTraderBy = CParentInstructionMemory.CreatedTraderBy;
                    objSplitModel.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
                    objSplitModel.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
                    objSplitModel.FundManagerName = CParentInstructionMemory.FundManagerName;
                    objSplitModel.DisplayCreatedMemberBy = CParentInstructionMemory.DisplayCreatedMemberBy;
                    objSplitModel.DisplayCreatedTraderBy = CParentInstructionMemory.DisplayCreatedTraderBy;
                    objSplitModel.OnBehalfDealer = CParentInstructionMemory.DisplayCreatedTraderBy;
                    // Unlike the other branches, DealerMemory is indexed here without a
                    // ContainsKey check, so it must hold the current user's key.
                    objSplitModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[dlrid].ShortName;
                    objSplitModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[dlrid].DealerName;
                }
            }
            else
            {
                // Roles other than Fund Manager, Dealer and Chief Dealer use the login MemberId
                // and TraderId as the audit ids.
                if (objSplitModel.AUDFlag == "A")
                {
                    if (getInstitute == -1)
                    {
                        objSplitModel.FundManagerId = -1;
                        objSplitModel.FundManagerName = string.Empty;
                    }
                    else
                    {
                        var FIMID = UtilityLoginDetails.GETInstance.InstId * 10000 + MainWindowVM.GetInstance.ParentInstructionMemory[Split.ParentInstructionID].FundManagerId;
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(FIMID))
                        {
                            objSplitModel.FundManagerId = MainWindowVM.GetInstance.DealerMemory[FIMID].DealerTraderId;
                            objSplitModel.FundManagerName = MainWindowVM.GetInstance.DealerMemory[FIMID].DealerName;
                        }
                    }
                    objSplitModel.CreatedMemberBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    objSplitModel.CreatedTraderBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    objSplitModel.UpdatedMemberBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    objSplitModel.UpdatedTraderBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    if (SelectedMemberTrader != null)
                    {
                        objSplitModel.InstShortName = SelectedMemberTrader.ShortName;
                        objSplitModel.OnBehalfDealer = SelectedMemberTrader.DealerName;
                    }
                    // TraderMemory keys use a factor of 100000, not 10000: member 5 and trader 7
                    // give 500007.
                    var mtdlrid = (Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId)) * 100000 + (Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId));
                    if (MainWindowVM.GetInstance.TraderMemory.ContainsKey(mtdlrid))
                    {
                        objSplitModel.DisplayCreatedMemberBy = MainWindowVM.GetInstance.TraderMemory[mtdlrid].ShortName;
                        objSplitModel.DisplayCreatedTraderBy = MainWindowVM.GetInstance.TraderMemory[mtdlrid].DealerName;
                        objSplitModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.TraderMemory[mtdlrid].ShortName;
                        objSplitModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.TraderMemory[mtdlrid].DealerName;
                    }
                }
                else
                {
                    if (objSplitModel.AUDFlag == "U")
                    {
                        // On an update, Quantity mirrors the split quantity. The stored record for
                        // these roles comes from InstructionMemory, not SplitInstructionMemory.
                        objSplitModel.Quantity = objSplitModel.SplitQuantity;
                    }
                    var CParentInstructionMemory = MainWindowVM.GetInstance.InstructionMemory[SelectedSplitInstructionId];
                    var mtdlrid = (Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId)) * 100000 + (Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId));
                    objSplitModel.FundManagerId = CParentInstructionMemory.FundManagerId;
                    objSplitModel.CreatedMemberBy = CParentInstructionMemory.CreatedMemberBy;
                    objSplitModel.CreatedTraderBy = CParentInstructionMemory.CreatedTraderBy;
                    objSplitModel.UpdatedMemberBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    objSplitModel.UpdatedTraderBy = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
                    objSplitModel.FundManagerName = CParentInstructionMemory.FundManagerName;
                    objSplitModel.DisplayCreatedMemberBy = CParentInstructionMemory.DisplayCreatedMemberBy;
                    objSplitModel.DisplayCreatedTraderBy = CParentInstructionMemory.DisplayCreatedTraderBy;

                    if (MainWindowVM.GetInstance.TraderMemory.Count > 0 && MainWindowVM.GetInstance.TraderMemory.ContainsKey(mtdlrid))
                    {
                        objSplitModel.DisplayUpdatedMemberBy = MainWindowVM.GetInstance.TraderMemory[mtdlrid].ShortName;
                        objSplitModel.DisplayUpdatedTraderBy = MainWindowVM.GetInstance.TraderMemory[mtdlrid].DealerName;
                    }

                    // OnBehalfDealer comes from the stored instruction's InstMember * 10000 +
                    // InstDealer key, which must exist in DealerMemory because it is indexed
                    // directly.
                    var dealer = CParentInstructionMemory.InstMember * 10000 + CParentInstructionMemory.InstDealer;
                    objSplitModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[dealer].DealerName;
                }
            }
            // Market volume is captured only when adding. The exchange string is compared against
            // upper-cased enum names. Any result other than ZALVITRO or NSE fills both volumes, with
            // the NSE volume read through the NSE code mapped from the ZALVITRO scrip code. An empty
            // exchange leaves both unset.
            if (objSplitModel.AUDFlag == "A")
            {
                if (!string.IsNullOrEmpty(objSplitModel.ScripCode))
                {
                    string exch = CommonFunctions.GetExchangeFromScripcode(Convert.ToInt64(objSplitModel.ScripCode));
                    if (!string.IsNullOrEmpty(exch))
                    {
                        if (exch == Exchange.ZALVITRO.ToString().ToUpper())
                        {
                            objSplitModel.MktVolZALVITRO_First = CommonFunctions.GetMktVolBasedonScripcode(objSplitModel.ScripCode);
                        }
                        else if (exch == Exchange.NSE.ToString().ToUpper())
                        {
                            objSplitModel.MktVolNSE_First = CommonFunctions.GetMktVolBasedonScripcode(objSplitModel.ScripCode);
                        }
                        else
                        {
                            objSplitModel.MktVolZALVITRO_First = CommonFunctions.GetMktVolBasedonScripcode(objSplitModel.ScripCode);
                            // Item1 of the returned tuple is taken as the NSE scrip code and
                            // passed as a string to the same volume lookup.
                            string nsescripcode = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(objSplitModel.ScripCode)).Item1.ToString();
                            objSplitModel.MktVolNSE_First = CommonFunctions.GetMktVolBasedonScripcode(nsescripcode);
                        }
                    }
                }
            }
            // Both modification fields are cleared so the new model carries no modified price or
            // quantity.
            objSplitModel.ModifiedConditionPrice = string.Empty;
            objSplitModel.ModifiedSplitQuantity = string.Empty;

            return objSplitModel;
        }

        /// <summary>
        /// Send ETI 4032 order split messages for ws
        /// </summary>
        /// <param name="objSplitModel">It holds the split message.</param>
        public void SendETI4032(MainInstructionModel objSplitModel)
        {
            // The processor is created lazily on first send and then reused by later sends from
            // this view model.
            if (EInstituteSplitInstructionProcessor == null)
            {
                EInstituteSplitInstructionProcessor = new INSTAuthenticationProcessor();
            }
            // The parent's pending quantity is reduced before the request goes out. For example, a
            // parent pending 1000 with an added split of 300 is left pending 700, and the parent
            // status is then recomputed.
            if (objSplitModel.AUDFlag == "A")
            {
                UpdateParentQtyFromSplitActionSplit(objSplitModel.ParentInstructionID, "BLOCK",
                               objSplitModel.SplitQuantity);
                CommonFunctions.UpdateParentStatusNew(objSplitModel.ParentInstructionID);
            }
            else if (objSplitModel.AUDFlag == "U")
            {
                // On an update, only a positive increment is blocked. A zero or negative change
                // leaves the parent's pending quantity untouched here.
                if (objSplitModel.SplitIncreamentalQuantity > 0)
                {
                    UpdateParentQtyFromSplitActionSplit(objSplitModel.ParentInstructionID, "BLOCK", objSplitModel.SplitIncreamentalQuantity.ToString());
                    CommonFunctions.UpdateParentStatusNew(objSplitModel.ParentInstructionID);
                }
            }
            // The submit flag is reset, and the quick split window, if open, is disabled before
            // the request is handed to the processor.
            IsSplitInstructionSubmited = false;
            if (ParentQuickSplitVM.mWindow != null)
            {
                ParentQuickSplitVM.GetInstance.ParentQuickSplitEnable = false;
            }
            EInstituteSplitInstructionProcessor.ProcessInstitueSplitInstructionRequest(objSplitModel);
        }


        /// <summary>
        /// Sends the ETI4031.
        /// </summary>
        /// <param name="objParentModel">The object parent model.</param>
        /// <param name="audFlag">The add/update/delete flag.</param>
        public void SendETI4031(ParentInstructionModel objParentModel, string audFlag)
        {
            // Uses the same lazily created processor as SendETI4032. The parent request carries
            // the given AUD flag and false as its third argument; no quantities are adjusted here.
            if (EInstituteSplitInstructionProcessor == null)
            {
                EInstituteSplitInstructionProcessor = new INSTAuthenticationProcessor();
            }

            IsSplitInstructionSubmited = false;
            if (ParentQuickSplitVM.mWindow != null)
            {
                ParentQuickSplitVM.GetInstance.ParentQuickSplitEnable = false;
            }
            EInstituteSplitInstructionProcessor.ProcessInstitueParentInstructionRequest(objParentModel, audFlag, false);
        }


        /// <summary>
        /// Update remaining parent quantity from split actions from ws
        /// </summary>
        /// <param name="ParentInstructionID">The parent instruction identifier.</param>
        /// <param name="ActiononParent">The actionon parent.</param>
        /// <param name="ActionQuantity">The action quantity.</param>
        public void UpdateParentQtyFromSplitActionSplit(int ParentInstructionID, string ActiononParent, string ActionQuantity)
        {
            // A parent that is not in ParentInstructionMemory is ignored, and nothing else
            // changes.
            ParentInstructionModel model = null;
            MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(ParentInstructionID, out model);
            if (model != null)
            {
                // BLOCK subtracts and RELEASE adds: pending "1000" with BLOCK "250" gives "750",
                // and RELEASE "250" then gives "1000" again. Both strings are parsed with
                // Convert.ToInt64, so non-numeric text throws. Any other action keeps the quantity
                // but still refreshes the values below.
                if (ActiononParent == "BLOCK")
                {
                    model.PendingQuantity = (Convert.ToInt64(model.PendingQuantity) - Convert.ToInt64(ActionQuantity)).ToString();
                }
                else if (ActiononParent == "RELEASE")
                {
                    model.PendingQuantity = (Convert.ToInt64(model.PendingQuantity) + Convert.ToInt64(ActionQuantity)).ToString();
                }
                // The view model's ParentPendingQuantity always follows the parent after the
                // action.
                ParentPendingQuantity = model.PendingQuantity;
                // The open parent instruction view is refreshed only when this view model's
                // selected parent id, as a string, matches the one selected in the parent view
                // model. In that case, the pending quantity becomes that view model's
                // SplitQuantity.
                if (SelectedParentInstructionId == Convert.ToString(InstitutionParentInstructionViewModel.GetInstance.SelectedParentInstructionId))
                {
                    mWindow = Application.Current.Windows.OfType<InstitutionParentInstructionView>().FirstOrDefault();
                    if (mWindow != null)
                    {
                        InstitutionParentInstructionViewModel.GetInstance.SplitQuantity = model.PendingQuantity;
                    }
                }
            }

        }
    }
}
