using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Processor.INST
{
    /// <summary>
    /// Split instructions the server pushes: on a broker's terminal a split to accept or reject
    /// (AcknowledgeInstructionMemory), on the institution's terminal the broker's answer to a
    /// split sent (SplitInstructionMemory); the versions of a split downloaded for its history or
    /// details; and the reply to the broker's accept or reject.
    /// </summary>
    public partial class INSTAuthenticationProcessor
    {
        /// <summary>The screen ("P" parent, "S" split) of the last allocation sent; its reply goes there.</summary>
        public static string LastAllocationScreen = "P";

        /// <summary>
        /// Builds the instruction of one split record of the server: prices arrive in hundredths,
        /// the flags as "Y"/"N", the status by its name.
        /// </summary>
        public static MainInstructionModel SplitInstructionFromUMS(SplitInstructionDetailsUMSGrp record)
        {
            InstructionStatus status;
            if (!Enum.TryParse(record.InstructionStatus?.Trim(), out status))
                status = InstructionStatus.N;
            // The institution sends the names (CAP, AVG, Limit, Market), a broker's answer the
            // letters (C, A, L, G).
            PriceConditionType priceCondition = record.PriceCondition == "AVG" || record.PriceCondition == "A" ? PriceConditionType.AVG : PriceConditionType.CAP;
            bool market = record.InstructionType == "Market" || record.InstructionType == "G";
            MainInstructionModel model = new MainInstructionModel
            {
                ParentInstructionID = record.ParentInstructionID,
                SplitInstructionID = record.SplitInstructionID,
                ScripCode = record.ScripCode.ToString(),
                BuyOrSell = record.BuyOrSell,
                SplitQuantity = record.Quantity.ToString(),
                Quantity = record.Quantity.ToString(),
                SplitIncreamentalQuantity = record.SplitIncreamentalQuantity,
                AcceptedQuantity = record.AcceptedQuantity,
                DeletedQuantity = record.DeletedQuantity,
                SplitDeletedQuantity = record.DeletedQuantity,
                TradedQuantity = record.TradedQuantity,
                SplitTradedQuantity = record.TradedQuantity,
                PendingQuantity = record.Quantity - record.TradedQuantity - record.DeletedQuantity,
                DisclosedQuantity = record.DisclosedQuantity.ToString(),
                Duration = record.Duration.ToString(),
                Interval = record.Interval.ToString(),
                MaxVolume = record.MaxVolume.ToString(),
                IsMaxVolume = record.IsMaxVolume == "Y",
                IsStartTime = record.IsStartTime == "Y",
                IsEndTimeEOD = record.IsEndTimeEOD == "Y",
                IsEndTimeCustom = record.IsEndTimeCustom == "Y",
                StartTime = record.StartTime,
                EndTime = record.EndTime,
                PriceCondition = priceCondition,
                ConditionPrice = (record.ConditionPrice / 100m).ToString("0.00"),
                Price = (record.ConditionPrice / 100m).ToString("0.00"),
                Scheme = record.Account,
                Instruction = record.Instruction,
                Retention = Enum.IsDefined(typeof(Common.Enumerations.Order.RetType), (int)record.RetentionType) ? (Common.Enumerations.Order.RetType)record.RetentionType : Common.Enumerations.Order.RetType.EOD,
                InstructionType = market ? Common.Enumerations.Order.OrderPriceType.Market : Common.Enumerations.Order.OrderPriceType.Limit,
                AUDFlag = record.AUDFlag,
                CopyParentInst = record.CopyParentInst,
                IsManualInstruction = record.IsManualInstruction,
                IsOnlineUMS = record.IsOnlineUMS,
                IsDeleted = record.IsDeleted == "Y",
                InstMember = record.InstMember,
                InstTrader = record.InstTrader,
                InstDealer = record.InstTrader,
                BoltMember = record.BoltMember,
                BoltTrader = record.BoltTrader,
                MemberID = record.BoltMember,
                TraderID = record.BoltTrader,
                CreatedMemberBy = record.CreatedMemberBy,
                CreatedTraderBy = record.CreatedTraderBy,
                UpdatedMemberBy = record.UpdatedMemberBy,
                UpdatedTraderBy = record.UpdatedTraderBy,
                FundManagerId = record.FundManagerId,
                LastUpdated = record.InstructionTimeStamp,
                FirstTradeTime = record.FirstTradeTime,
                LastTradeTime = record.LastTradeTime,
                ISIN = record.ISIN,
                RejectionReason = record.RejectionReason,
                ExecuteExch = record.ExecuteExch,
                ListedExch = record.ListedExch,
                Priority = record.Priority,
                IsRandomization = record.IsRandomization,
                AutoRecallStatus = record.AutoRecallStatus,
                InstructionStatus = status,
                InstructionStatusDescription = status.GetEnumDescription(),
                IsInstructionActive = true,
            };
            DateTime stamp;
            if (DateTime.TryParse(record.InstructionTimeStamp, out stamp))
                model.LastUpdateInDateTimeFormat = stamp.ToString("HH:mm:ss");
            return model;
        }

        /// <summary>
        /// A broker gets the split to acknowledge; the institution gets the broker's answer to
        /// its split (status, accepted and traded quantity) and the open workspace shows it.
        /// </summary>
        public void ProcessSplitInstructionDetailsUMS(SplitInstructionDetailsUMS splitInstructionDetailsUMS)
        {
            if (splitInstructionDetailsUMS?.lstSplitInstructionDetailsUMSGrp == null)
                return;
            bool downloaded = false;
            foreach (SplitInstructionDetailsUMSGrp record in splitInstructionDetailsUMSGrpList(splitInstructionDetailsUMS))
            {
                MainInstructionModel received = SplitInstructionFromUMS(record);
                if (record.IsOnlineUMS == "N" && (UtilityLoginDetails.GETInstance.IsInstTerminal ? MainWindowVM.IscallfromParentSplitinfo || MainWindowVM.IsCallFromAllocationReport : IsHistoryAsked()))
                {
                    // A split download (4042): the versions of the split asked for; the logon's
                    // download of the splits is kept as they stand, below.
                    received.RequestType = CommonFunctions.GetAUDDetails(received.AUDFlag);
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                        AddToSplitInfo(received);
                    else
                        AddToHistory(received);
                    downloaded = true;
                    continue;
                }
                if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    MainInstructionModel kept;
                    if (MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(received.SplitInstructionID, out kept) && kept != null)
                    {
                        kept.InstructionStatus = received.InstructionStatus;
                        kept.InstructionStatusDescription = received.InstructionStatusDescription;
                        kept.AcceptedQuantity = received.AcceptedQuantity;
                        kept.SplitTradedQuantity = received.SplitTradedQuantity;
                        kept.TradedQuantity = received.TradedQuantity;
                        kept.RejectionReason = received.RejectionReason;
                        kept.LastUpdated = received.LastUpdated;
                        kept.LastUpdateInDateTimeFormat = received.LastUpdateInDateTimeFormat;
                    }
                    else
                    {
                        MainWindowVM.GetInstance.SplitInstructionMemory[received.SplitInstructionID] = received;
                        kept = received;
                    }
                    MemoryManager.UpdateParentIDSplitIdpairMemory(kept.ParentInstructionID, kept.SplitInstructionID);
                    if (IsWorkspaceOpen())
                        InstitutionParentSplitInstructionViewModel.GetInstance.OnReceivingInstructionResponse(kept);
                }
                else if (record.IsOnlineUMS == "N" && received.InstructionStatus != InstructionStatus.AR)
                {
                    // The broker's logon download: a split it accepted is among its instructions.
                    if (received.InstructionStatus == InstructionStatus.Accepted || received.InstructionStatus == InstructionStatus.PE || received.InstructionStatus == InstructionStatus.FE)
                        MainWindowVM.GetInstance.InstructionMemory[received.SplitInstructionID] = received;
                }
                else
                {
                    received.InstructionStatusBeforeAcceptReject = received.InstructionStatus;
                    received.RequestType = CommonFunctions.GetAUDDetails(received.AUDFlag);
                    received.InstructionStatus = InstructionStatus.N;
                    received.InstructionStatusDescription = InstructionStatus.N.GetEnumDescription();
                    MainWindowVM.GetInstance.AcknowledgeInstructionMemory[received.SplitInstructionID] = received;
                    MainWindowVM.RaiseSplitInstructionModelReceive(received);
                }
            }
            // The versions of one split the allocation report asked for: it takes them and asks for the next split.
            if (downloaded && UtilityLoginDetails.GETInstance.IsInstTerminal && MainWindowVM.IsCallFromAllocationReport)
                InstitutionParentSplitInstructionViewModel.GetInstance.GenerateSplitInfoLocalMemory();
            // The button that asked for them (Split Info, View History) is on again.
            else if (downloaded && UtilityLoginDetails.GETInstance.IsInstTerminal && InstitutionParentSplitInstructionViewModel._getinstance != null)
                InstitutionParentSplitInstructionViewModel._getinstance.IsSplitInfoEnabled = true;
            else if (downloaded && !UtilityLoginDetails.GETInstance.IsInstTerminal && InstitutionInstructionListViewModel._getinstance != null)
                InstitutionInstructionListViewModel._getinstance.IsViewHistoryEnabled = true;
        }

        /// <summary>
        /// The institution's dealers (on its terminal) or the broker's traders from the personal
        /// download, kept by identifier: institution * 10000 + dealer, member * 100000 + trader.
        /// </summary>
        public static void ProcessINSTPersonalDownloadDealerUMSResponse(EINSTPersonalDownloadUMSResponse response)
        {
            if (response?.lstEINSTDealerPErsonalDownloadUMS == null)
                return;
            bool instTerminal = UtilityLoginDetails.GETInstance.IsInstTerminal;
            foreach (EINSTDealerPErsonalDownloadUMS record in response.lstEINSTDealerPErsonalDownloadUMS.OfType<EINSTDealerPErsonalDownloadUMS>())
            {
                int identifier = instTerminal ? record.MemberID * 10000 + record.DealerID : record.MemberID * 100000 + record.DealerID;
                DealerTraderModel user = new DealerTraderModel
                {
                    Identifier = identifier,
                    UserMemberId = record.MemberID,
                    DealerTraderId = record.DealerID,
                    InstituteName = record.InstName,
                    DealerName = record.DealerName,
                    ShortName = record.ShortName,
                    Branch = record.Branch,
                    EmailID = record.EmailID,
                    PriMobileNo = record.PriMobileNo,
                    SecondaryMobNo = record.SecondaryMobNo,
                    ConnIP1 = record.ConnIP1,
                    ConnIP2 = record.ConnIP2,
                    InternalID = record.InternalID,
                    UserRights = record.UserRights,
                    UserType = record.UserType,
                    UserStatus = record.UserStatus,
                    UserStatusDescription = record.UserStatus == (short)UserStatus.Active ? UserStatus.Active.ToString() : UserStatus.Suspended.ToString(),
                    Role = record.Role == (short)UserRole.ChiefDealer ? ConstantMessages.ChiefDealer : record.Role == (short)UserRole.FundManager ? "Fund Manager" : "Dealer",
                };
                if (instTerminal)
                    MainWindowVM.GetInstance.DealerMemory[identifier] = user;
                else
                    MainWindowVM.GetInstance.TraderMemory[identifier] = user;
            }
        }

        /// <summary>A version of the split whose history the instruction list asked for.</summary>
        private static void AddToHistory(MainInstructionModel version)
        {
            ViewHistoryVM.GetInstance.ViewHistoryList.Add(version);
        }

        /// <summary>A version of the split whose details the parent/split workspace or its allocation report asked for.</summary>
        private static void AddToSplitInfo(MainInstructionModel version)
        {
            if ((MainWindowVM.IscallfromParentSplitinfo || MainWindowVM.IsCallFromAllocationReport) && SplitInfoDetailsVM.SplitInfoList != null)
                SplitInfoDetailsVM.SplitInfoList.Add(version);
        }

        /// <summary>The instruction list's View History waits for its reply (its button is off).</summary>
        private static bool IsHistoryAsked()
        {
            return InstitutionInstructionListViewModel._getinstance != null && !InstitutionInstructionListViewModel._getinstance.IsViewHistoryEnabled;
        }

        // The window checks are kept apart from the memory updates above: they name the windows.
        private static bool IsWorkspaceOpen()
        {
            return Application.Current != null && Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().Any();
        }

        private static bool IsAcknowledgeScreenOpen()
        {
            return Application.Current != null && Application.Current.Windows.OfType<InstitutionInstructionListAcknowledgeView>().Any();
        }

        private static System.Collections.Generic.IEnumerable<SplitInstructionDetailsUMSGrp> splitInstructionDetailsUMSGrpList(SplitInstructionDetailsUMS ums)
        {
            return ums.lstSplitInstructionDetailsUMSGrp.OfType<SplitInstructionDetailsUMSGrp>();
        }

        /// <summary>
        /// The server took the broker's accept or reject: the acknowledge window hands the split
        /// on (OnReceivingAcceptedRejectedResponse), so it joins the broker's instructions
        /// (InstructionMemory) and leaves the acknowledge memory, list and count; then the
        /// instruction list takes an accepted one.
        /// </summary>
        public void ProcessAcceptRejectInstructionAcknowledementResponse(ETraderSplitInstructionResponse response)
        {
            if (response == null)
                return;
            MainInstructionModel acknowledged;
            MainWindowVM.GetInstance.AcknowledgeInstructionMemory.TryGetValue(response.SplitInstructionID, out acknowledged);
            if (response.ReplyCode == 0 && acknowledged != null)
            {
                acknowledged.LastUpdated = response.InstructionTimeStamp;
                MainWindowVM.RaiseSplitInstructionModelResponse(response.SplitInstructionID);
                if (acknowledged.InstructionStatus == InstructionStatus.Accepted)
                    MainWindowVM.RaiseSplitInstructionModelAcceptReceive(acknowledged);
                if (IsAcknowledgeScreenOpen())
                    InstitutionInstructionListAcknowledgeViewModel.GetInstance.SendNextAcceptOrRejectRequest(acknowledged.InstructionStatus, acknowledged.AUDFlag);
            }
            else if (response.ReplyCode != 0 && IsAcknowledgeScreenOpen())
            {
                InstitutionInstructionListAcknowledgeViewModel.GetInstance.ReplyMessage = response.ReplyText;
            }
        }
    }
}
