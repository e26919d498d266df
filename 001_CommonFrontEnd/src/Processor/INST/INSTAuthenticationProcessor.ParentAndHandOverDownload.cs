/*
 * Turns the institution server's personal-download records into entries of MainWindowVM's shared
 * memories and of the allocation windows' dictionaries. Member users go to TraderMemory. Parents
 * go to ParentInstructionMemory with a split list in ParentIDSplitIDpairMemory, unless Parent Info
 * is waiting for them (IscallfromParentSplitinfo); then they go to that window's list. Allocations
 * are sorted by whether they carry a split. Hand-overs and reported positions change the
 * PendingQuantity of splits already in InstructionMemory. A hand-over whose split is not yet there
 * is skipped, so the splits' download has to come first.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Linq;

namespace CommonFrontEnd.Processor.INST
{
    /// <summary>
    /// The institution's personal download of its brokers (the member download), its parents (or
    /// one parent's versions for Parent Info) and their scheme allocations; a broker's of its
    /// hand-overs to other terminals and their positions.
    /// </summary>
    public partial class INSTAuthenticationProcessor
    {
        /// <summary>The brokers' users, kept by identifier member * 100000 + trader, as the other broker lookups read them.</summary>
        public static void ProcessINSTPersonalDownloadMemberUMSResponse(EINSTPersonalDownloadMemberUMSResponse response)
        {
            // A null response or list leaves every memory as it was.
            if (response?.lstEINSTMemberPersonalDownloadUMS == null)
                return;
            // OfType drops null entries and entries of any other type, so a partly filled list is
            // still read.
            foreach (EINSTMemberPersonalDownloadUMS record in response.lstEINSTMemberPersonalDownloadUMS.OfType<EINSTMemberPersonalDownloadUMS>())
            {
                // For example, member 123 and trader 45 give 123 * 100000 + 45 = 12300045.
                int identifier = record.MemberID * 100000 + record.DealerID;
                // The indexer replaces any entry under the same identifier, so a user sent again
                // keeps only its latest record. Any status other than Active is shown as
                // Suspended.
                MainWindowVM.GetInstance.TraderMemory[identifier] = new DealerTraderModel
                {
                    Identifier = identifier, UserMemberId = record.MemberID, DealerTraderId = record.DealerID, InstituteName = record.InstName, DealerName = record.DealerName,
                    ShortName = record.ShortName, Branch = record.Branch, EmailID = record.EmailID, PriMobileNo = record.PriMobileNo, SecondaryMobNo = record.SecondaryMobNo,
                    ConnIP1 = record.ConnIP1, ConnIP2 = record.ConnIP2, SebiRegNo = record.SebiRegNo, InternalID = record.InternalID, UserType = record.UserType, UserStatus = record.UserStatus,
                    UserStatusDescription = record.UserStatus == (short)UserStatus.Active ? UserStatus.Active.ToString() : UserStatus.Suspended.ToString(),
                };
            }
        }

        /// <summary>
        /// Parents of the download: the versions of the one Parent Info asked for go to its window
        /// (and its button is on again), else each parent is kept as it stands.
        /// </summary>
        public static void ProcessPersonalDownloadParentInstructionUMS(ParentInstructionDetailsUMS response)
        {
            // A null response or list adds nothing, and the Parent Info button stays as it was.
            if (response?.ParentInstructionList == null)
                return;
            foreach (EInstitutePersonalDownloadParentInstruction record in response.ParentInstructionList.OfType<EInstitutePersonalDownloadParentInstruction>())
            {
                ParentInstructionModel parent = ParentInstructionFromPD(record);
                // While Parent Info waits, each record is one version of that parent. It is only
                // listed, so the parent kept in ParentInstructionMemory is left untouched.
                if (MainWindowVM.IscallfromParentSplitinfo)
                {
                    // Parent Info's Action column: what each version did.
                    parent.InstructionStatus = CommonFunctions.GetAUDDetails(record.AUDFlag);
                    // If Parent Info's list does not exist, the version is dropped without error.
                    ParentInfoDetailsVM.ParentInfoList?.Add(parent);
                    continue;
                }
                // A deleted parent shows no pending quantity, whatever the server sent.
                if (parent.IsDeleted)
                    parent.PendingQuantity = "0";
                // Keyed by parent id, so a later record of the same parent replaces the earlier
                // one.
                MainWindowVM.GetInstance.ParentInstructionMemory[parent.ParentInstructionID] = parent;
                // A split list that already exists is kept, so splits paired before a repeated
                // download are not lost.
                if (!MainWindowVM.GetInstance.ParentIDSplitIDpairMemory.ContainsKey(parent.ParentInstructionID))
                    MainWindowVM.GetInstance.ParentIDSplitIDpairMemory[parent.ParentInstructionID] = new System.Collections.Generic.List<int>();
            }
            // The button comes back on once, after the whole batch has been read. _getinstance is
            // null when the workspace was never created.
            if (MainWindowVM.IscallfromParentSplitinfo && InstitutionParentSplitInstructionViewModel._getinstance != null)
                InstitutionParentSplitInstructionViewModel._getinstance.IsParentInfoEnabled = true;
        }

        /// <summary>A parent record of the server: prices in hundredths, the flags as "Y"/"N" or "1"/"0".</summary>
        public static ParentInstructionModel ParentInstructionFromPD(EInstitutePersonalDownloadParentInstruction record)
        {
            PriceConditionType priceCondition;
            // A missing or unknown name fails the parse and leaves priceCondition at the enum's
            // default value.
            Enum.TryParse(record.PriceCondition?.Trim(), out priceCondition);
            // Prices are divided as decimals, so 12345 becomes "123.45" with no integer
            // truncation. IsDeleted is set only for exactly "Y", and ExecutionIntimation only for
            // "1". UserId and DealerId are both taken from the institution's member and trader.
            return new ParentInstructionModel
            {
                ParentInstructionID = record.ParentInstructionID, ScripCode = record.ScripCode.ToString(),
                ScripID = CommonFunctions.GetScripId(record.ScripCode, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity),
                BuyOrSell = record.BuyOrSell, Quantity = record.Quantity.ToString(), PendingQuantity = record.PendingQuantity.ToString(), TradedQuantity = record.TradedQuantity,
                DeletedQuantity = record.DeletedQuantity, SplitDeletedQuantity = record.SplitDeletedQty, SplitIncrementalQty = record.SplitIncrementalQty,
                Price = (record.Price / 100m).ToString("0.00"), ConditionPrice = (record.ConditionPrice / 100m).ToString("0.00"), PriceCondition = priceCondition,
                Account = record.Account, Remarks = record.Remarks, AUDFlag = record.AUDFlag,
                IsDeleted = record.IsDeleted == "Y", LastUpdated = record.InstructionTimeStamp, ISIN = record.ISIN, ExecutionIntimation = record.ExecutionIntimation == "1",
                UserId = record.InstMember, DealerId = record.InstTrader, InstMember = record.InstMember, InstTrader = record.InstTrader, BoltMember = record.BoltMember, BoltTrader = record.BoltTrader,
                CreatedMemberBy = record.CreatedMemberBy, CreatedTraderBy = record.CreatedTraderBy, UpdatedMemberBy = record.UpdatedMemberBy, UpdatedTraderBy = record.UpdatedTraderBy,
                FundManagerId = record.FundManagerId,
            };
        }

        /// <summary>
        /// Scheme allocations of the download: a parent's own (no split) as the allocation
        /// window keeps them, submitted; a split's as the split allocation window keeps them.
        /// </summary>
        public static void ProcessPersonalDownloadParentAllocationUMS(ParentInstructionAllocationDetailsUMS response)
        {
            // Without a list, the allocation dictionaries are not even created.
            if (response?.ParentAllocationList == null)
                return;
            // Created here when no window has made it yet, so allocations downloaded before the
            // window opens are kept. Entries already present stay.
            if (AllocationVM.objAllocationDict == null)
                AllocationVM.objAllocationDict = new System.Collections.Generic.Dictionary<string, ParentInstructionModel>();
            if (SplitAllocationVM.objFullListDict == null)
                SplitAllocationVM.objFullListDict = new System.Collections.Generic.Dictionary<string, MainInstructionModel>();
            // Null entries and entries of other types are skipped.
            foreach (EInstitutePersonalDownloadParentInstructionAllocation record in response.ParentAllocationList.OfType<EInstitutePersonalDownloadParentInstructionAllocation>())
            {
                // A split id of zero or less marks the parent's own allocation. For parent 501 and
                // scheme "ABC", the key is "501_ABC", or "501_ABC_77" for split 77. A record with
                // the same key replaces the earlier one. Parent allocations are marked as
                // submitted with AUD flag "U".
                if (record.SplitInstructionID <= 0)
                    AllocationVM.objAllocationDict[record.ParentInstructionID + "_" + record.SchemeName] = new ParentInstructionModel
                    {
                        ParentInstructionID = record.ParentInstructionID, SchemeName = record.SchemeName, AbsoluteQuantity = record.AllocatedQuantity.ToString(),
                        OriginalQuantity = record.AllocatedQuantity.ToString(), Submitted = "Y", AUDFlag = "U",
                    };
                else
                    SplitAllocationVM.objFullListDict[record.ParentInstructionID + "_" + record.SchemeName + "_" + record.SplitInstructionID] = new MainInstructionModel
                    {
                        ParentInstructionID = record.ParentInstructionID, SplitInstructionID = record.SplitInstructionID, SplitIDcol = record.SplitInstructionID.ToString(),
                        SchemeName = record.SchemeName, Assignedqty = record.AllocatedQuantity.ToString(), MemberID = record.BoltMember, TraderID = record.BoltTrader,
                        InstMember = record.InstMember, InstTrader = record.InstTrader, AUDFlag = "U",
                    };
            }
        }

        /// <summary>
        /// The broker's hand-overs to other terminals: each downloaded instruction's hand-over
        /// quantity leaves its pending quantity, as an accepted hand-over does.
        /// </summary>
        public static void ProcessOtherTerminalOrderPDUMS(EOtherTerminalOrderPDUMS response)
        {
            // Nothing to apply when the response or its list is null.
            if (response?.EOtherTerminalOrderPDUMSRepeat == null)
                return;
            foreach (EOtherTerminalOrderPDUMSRepeat record in response.EOtherTerminalOrderPDUMSRepeat.OfType<EOtherTerminalOrderPDUMSRepeat>())
            {
                MainInstructionModel instruction;
                // The record is skipped when its split is unknown or its hand-over is already
                // recorded. A repeated download therefore does not take the quantity twice.
                if (!MainWindowVM.GetInstance.InstructionMemory.TryGetValue(record.SplitInstructionID, out instruction) || MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(record.SplitInstructionID))
                    continue;
                // For example, 500 handed over with 100 deleted leaves 400 with the other
                // terminal.
                long quantity = record.Quantity - record.DeletedQuantity;
                instruction.OtherTerminalQuantity = quantity;
                // A split with 1000 pending then keeps 600.
                instruction.PendingQuantity -= quantity;
                // The split carries the other terminal's market volume as well as the hand-over's
                // own entry.
                instruction.OTMktVolumel = record.MarketVolOT;
                // The hand-over's own pending quantity is what the terminal has not traded: 400 -
                // 150 traded = 250. Scrip id and the institution's member, dealer and short name
                // are copied from the split.
                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[record.SplitInstructionID] = new MainInstructionModel
                {
                    SplitInstructionID = record.SplitInstructionID, ParentInstructionID = record.ParentInstructionID, ScripCode = record.ScripCode.ToString(), ScripID = instruction.ScripID,
                    BuyOrSell = record.BuyOrSell, Quantity = record.Quantity.ToString(), DeletedQuantity = record.DeletedQuantity, TradedQuantity = record.TradedQuantity,
                    PendingQuantity = quantity - record.TradedQuantity, TerminalName = record.TerminalName, AUDFlag = record.AUDFlag, OTMktVolumel = record.MarketVolOT,
                    DGOTMktVolumes = record.MarketVolOT.ToString(), InstMember = instruction.InstMember, InstDealer = instruction.InstDealer, InstShortName = instruction.InstShortName,
                    LastUpdated = record.InstructionTimeStamp,
                };
            }
        }

        /// <summary>
        /// The positions the other terminals reported, kept by "splitID_identifier". The server
        /// counts them in the split's traded quantity, which the split's download took off its
        /// pending quantity; they are traded within the hand-over, which the hand-over's download
        /// took off already, so they are given back.
        /// </summary>
        public static void ProcessOtherTerminalPositionPDUMS(EOtherTerminalPositionPDUMS response)
        {
            // A null response or list changes no pending quantity.
            if (response?.EOtherTerminalPositionPDUMSRepeat == null)
                return;
            foreach (EOtherTerminalPositionPDUMSRepeat record in response.EOtherTerminalPositionPDUMSRepeat.OfType<EOtherTerminalPositionPDUMSRepeat>())
            {
                MainInstructionModel instruction;
                // An unknown split leaves instruction null, so no quantity is given back for it.
                MainWindowVM.GetInstance.InstructionMemory.TryGetValue(record.SplitInstructionID, out instruction);
                // The key check comes before the store below, so each position adds to the pending
                // quantity only once. A record sent again just replaces its entry.
                if (instruction != null && !MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(record.SplitInstructionID + "_" + record.UniqueIdentifierID))
                {
                    instruction.IsOTPositionAvailable = true;
                    // For example, 600 pending after a hand-over plus a reported 150 gives 750.
                    instruction.PendingQuantity += record.Qty;
                }
                // The position is stored even when the split is unknown, with a null ScripID. An
                // average rate of 123456 is shown as "1234.5600".
                MainWindowVM.GetInstance.OtherTerminalPositionDictionary[record.SplitInstructionID + "_" + record.UniqueIdentifierID] = new OTPositionModel
                {
                    SplitInstructionID = record.SplitInstructionID, ParentInstructionID = record.ParentInstructionID, ScripCode = record.ScripCode.ToString(), ScripID = instruction?.ScripID,
                    BuyOrSell = record.BuyOrSell, AUDFlag = record.AUDFlag, UniqueIdentifierID = record.UniqueIdentifierID, OtherTerminalTradedQuantity = record.Qty,
                    IncreamentalQuantity = record.IncrementalQty, DG_CuTrdQty = record.CuTrdQty, OtherTerminalAvgPriceInPaise = record.AvgRate,
                    OtherTerminalAvgPrice = (record.AvgRate / 100m).ToString("0.0000"), AvgValue = record.TradeValue, GeneratedFrom = record.GeneratedFrom, OTFiller = record.OTFiller,
                    OTMktVoll = record.MarketVolOT, OTPMktVoll = record.OTPMarketVol, LastUpdated = record.InstructionTimeStamp,
                };
            }
        }
    }
}
