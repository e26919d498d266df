/*
 * Handles the request and response messages for dealer-to-trader mapping, clone mapping, parent
 * and split instructions and admin rights on institutional and non-institutional terminals.
 * Outgoing requests get LocalTimeStamp cleared, and parent and split requests are first built
 * field by field from UI models. Each one is then handed to SenderController.CheckAvailableMemory.
 * Incoming responses update singleton view models such as DealerTraderViewModel,
 * MapTraderViewModel and the instruction view models. The _isMappingView flag set by the mapping
 * request decides which view handles the mapping responses that follow, and the
 * DealerTraderViewModel counters tally submitted, successful and unsuccessful mapping requests
 * across these calls.
 */
using System;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.PersonalDownload;

namespace CommonFrontEnd.Processor.INST
{
    public partial class INSTAuthenticationProcessor : BaseRequest
    {

        /// <summary>
        /// Walks every mapped-trader row and routes it by terminal type and then by the logged-in
        /// role. A null response or a null or empty list does nothing at all, not even the count
        /// message at the end. On an institutional terminal an admin or Group Manager(CD) user gets
        /// a row in DealerTraderViewModel, while a dealer has the row's SessionID recorded in
        /// MappedDealersTraders. On other terminals an Admin triggers GetMappedDealerList and a
        /// Trader records the SessionID.
        /// </summary>
        public void ProcessInstituteSelectedDealerMappedTraderResponse(EInstituteSelectedDealerMappedTraderUMSResponse eInstituteSelectedDealerMappedTraderResponse)
        {
            if (eInstituteSelectedDealerMappedTraderResponse != null)
            {
                if (eInstituteSelectedDealerMappedTraderResponse.MappedTraderList != null && eInstituteSelectedDealerMappedTraderResponse.MappedTraderList.Any())
                {
                    foreach (EInstituteSelectedDealerMappedTrader eInstituteSelectedDealerMappedTrader in eInstituteSelectedDealerMappedTraderResponse.MappedTraderList)
                    {
                        // The terminal type comes from the login singleton and is checked again
                        // for each row, so every row of one response takes the same branch.
                        if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                        {
                            long valueLimit = eInstituteSelectedDealerMappedTrader.ValueLimit;
                            // Only the code 1 maps to Active and only 1 maps to Inst; every other
                            // value, including 0, becomes Suspended or NonInst.
                            string empaneledBrokerStatus = eInstituteSelectedDealerMappedTrader.EmpaneledBrokerStatus == 1 ? UserStatus.Active.ToString() : UserStatus.Suspended.ToString();
                            string empaneledBrokerType = eInstituteSelectedDealerMappedTrader.EmpaneledBrokerType == 1 ? BrokerType.Inst.ToString() : BrokerType.NonInst.ToString();
                            
                            // Role is compared after ToLower, so case does not matter; a null Role
                            // gives null and fails this test, leaving only the exact,
                            // case-sensitive NewRole match. Because the dealer check below is a
                            // separate if and not an else-if, a Group Manager(CD) user whose Role
                            // is InstDealer enters both blocks for the same row.
                            if (UtilityLoginDetails.GETInstance.Role?.ToLower() == (UserType.InstAdmin.ToString().ToLower()) || UtilityLoginDetails.GETInstance.NewRole == "Group Manager(CD)")
                            {
                                DealerTraderViewModel.GetInstance.GetMappedTraderList(eInstituteSelectedDealerMappedTrader.SessionID, eInstituteSelectedDealerMappedTrader.BrokerEmpanelShortName, eInstituteSelectedDealerMappedTrader.Exchange, valueLimit, empaneledBrokerStatus, empaneledBrokerType);
                            }

                            if (UtilityLoginDetails.GETInstance.Role?.ToLower() == UserType.InstDealer.ToString().ToLower())
                            {
                                if (MainWindowVM.GetInstance.MappedDealersTraders != null)
                                {
                                    MainWindowVM.GetInstance.MappedDealersTraders.Add(eInstituteSelectedDealerMappedTrader.SessionID);

                                    // Looks up the first cached trader whose UserMemberId equals
                                    // this row's SessionID; the result is null when no such trader
                                    // is held in TraderMemory.
                                    DealerTraderModel dealerTraderModel =
                                        MainWindowVM.GetInstance.TraderMemory.Values.Where(x => x.UserMemberId == eInstituteSelectedDealerMappedTrader.SessionID).FirstOrDefault();

                                    if (dealerTraderModel != null)
                                    {
                                        // Builds a model carrying the converted limit, status and
                                        // type for this row, and only when the trader was found in
                                        // TraderMemory.
                                        DealerTraderModel objDealerTraderModel = new DealerTraderModel
                                        {
                                            BrokerEmpanelShortName = eInstituteSelectedDealerMappedTrader.BrokerEmpanelShortName,
                                            Exchange = eInstituteSelectedDealerMappedTrader.Exchange,
                                            ValueLimit = valueLimit,
                                            EmpaneledBrokerStatus = empaneledBrokerStatus,
                                            EmpaneledBrokerType = empaneledBrokerType
                                        };
                                    }
                                }
                            }
                        }
                        else
                        {
                            // On non-institutional terminals the role names come from
                            // Enumerations.Role and not from UserType, using the same
                            // case-insensitive comparison.
                            if (UtilityLoginDetails.GETInstance.Role?.ToLower() == Enumerations.Role.Admin.ToString().ToLower())
                            {
                                DealerTraderViewModel.GetInstance.GetMappedDealerList(eInstituteSelectedDealerMappedTrader.SessionID);
                            }
                            else if (UtilityLoginDetails.GETInstance.Role?.ToLower() == Enumerations.Role.Trader.ToString().ToLower())
                            {
                                if (MainWindowVM.GetInstance.MappedDealersTraders != null)
                                {
                                    MainWindowVM.GetInstance.MappedDealersTraders.Add(eInstituteSelectedDealerMappedTrader.SessionID);
                                }
                            }
                        }
                    }
                    // The summary runs once after the loop, only for an institutional dealer who
                    // is not a Group Manager(CD). It reports the whole size of
                    // MappedDealersTraders, so entries added before this response are counted too.
                    // For example, a list that starts empty and receives three rows shows "Mapped
                    // Broker Count : 3" and sets MemberListCount to 3.
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal && UtilityLoginDetails.GETInstance.Role?.ToLower() == UserType.InstDealer.ToString().ToLower() && MainWindowVM.GetInstance.MappedDealersTraders != null && UtilityLoginDetails.GETInstance.NewRole != "Group Manager(CD)")
                    {
                        PersonalDownloadVM.GetInstance.MemberListCount = MainWindowVM.GetInstance.MappedDealersTraders.Count;
                        CommonMessagingWindowVM.CMWDisplayINSTMessage("Mapped Broker Count : " + MainWindowVM.GetInstance.MappedDealersTraders.Count.ToString(), "UMS", "4021");
                    }
                }
            }
        }

        /// <summary>
        /// Stores isMappingView in a single field that the response handler reads later. Every
        /// mapping response is routed by whichever value the latest call left there. The submitted
        /// counter is raised before the request is handed to the sender, so it counts attempts and
        /// not replies.
        /// </summary>
        public void ProcessInstituteDealerTraderMappingRequest(EInstituteDealerTraderMappingRequest eInstituteDealerTraderMappingRequest, bool isMappingView)
        {
            _isMappingView = isMappingView;
            DealerTraderViewModel.GetInstance.totalSubmittedRequest = DealerTraderViewModel.GetInstance.totalSubmittedRequest + 1;
            eInstituteDealerTraderMappingRequest.LocalTimeStamp = "";
            SenderController.GetInstance.CheckAvailableMemory<EInstituteDealerTraderMappingRequest>(eInstituteDealerTraderMappingRequest);
        }

        /// <summary>
        /// For each non-null response, exactly one of the success or failure counters goes up, so
        /// their sum always equals the number of responses handled. Next, the view chosen by
        /// _isMappingView gets its own progress counter raised and its processing method called. A
        /// null response changes no counter and calls neither view.
        /// </summary>
        public void ProcessInstituteDealerTraderMappingResponse(EInstituteDealerTraderMappingResponse eInstituteDealerTraderMappingResponse)
        {
            if (eInstituteDealerTraderMappingResponse != null)
            {
                // A ReplyCode of 0 counts as success; any other value, negative or positive,
                // counts as a failure.
                if (eInstituteDealerTraderMappingResponse.ReplyCode == 0)
                {
                    DealerTraderViewModel.GetInstance.totalSuccessfulRequest = DealerTraderViewModel.GetInstance.totalSuccessfulRequest + 1;
                }
                else if (eInstituteDealerTraderMappingResponse.ReplyCode != 0)
                {
                    DealerTraderViewModel.GetInstance.totalUnsuccessfulRequest = DealerTraderViewModel.GetInstance.totalUnsuccessfulRequest + 1;
                }

                if (_isMappingView)
                {
                    // The counter is raised before ProcessMappingRequest runs, so that method sees
                    // this response already counted.
                    MapTraderViewModel.GetInstance.counter = MapTraderViewModel.GetInstance.counter + 1;
                    MapTraderViewModel.GetInstance.ProcessMappingRequest();
                }
                else
                {
                    // The unmap path counts the response in unmapTraderCount before
                    // ProcessUnmapRequest runs.
                    DealerTraderViewModel.GetInstance.unmapTraderCount = DealerTraderViewModel.GetInstance.unmapTraderCount + 1;
                    DealerTraderViewModel.GetInstance.ProcessUnmapRequest();
                }
            }
        }

        /// <summary>
        /// Clears LocalTimeStamp and passes the caller's clone mapping request straight to the
        /// sender, with no other field changed.
        /// </summary>
        public void ProcessInstituteDealerCloneMappingRequest(EInstituteDealerCloneMappingRequest eInstituteDealerCloneMappingRequest)
        {
            eInstituteDealerCloneMappingRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory<EInstituteDealerCloneMappingRequest>(eInstituteDealerCloneMappingRequest);
        }

        public void ProcessInstituteDealerCloneMappingResponse(EInstituteDealerCloneMappingResponse eInstituteDealerCloneMappingResponse)
        {
            // The whole response goes to DealerCloneMappingVM whatever its ReplyCode, so that view
            // model is left to tell success from failure.
            if (eInstituteDealerCloneMappingResponse != null)
            {
                CommonFrontEnd.ViewModel.Institution.DealerCloneMappingVM.GetInstance.OnReceivingSubmitResponse4024(eInstituteDealerCloneMappingResponse);
            }
        }
        /// <summary>
        /// Copies a parent instruction model into a new wire request, one record per request, sends
        /// an acknowledgement line to the messaging window and then hands the request to the
        /// sender. The aUDFlag and isDeleteRequest arguments are read separately. DeletedQuantity
        /// follows isDeleteRequest, while SplitDeletedQty and the timestamp follow aUDFlag.
        /// </summary>
        public void ProcessInstitueParentInstructionRequest(ParentInstructionModel objParentModeltoETI, string aUDFlag, bool isDeleteRequest)
        {
            EInstituteParentInstructionRequest eInstitueParentInstructionRequest = new EInstituteParentInstructionRequest();
            // Source member and trader come from the model's UserId and DealerId on every
            // terminal, whereas the target depends on the terminal type below.
            eInstitueParentInstructionRequest.SourceMember = objParentModeltoETI.UserId;
            eInstitueParentInstructionRequest.SourceTrader = objParentModeltoETI.DealerId;
            // IBT scenario
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                // For Inst Terminal user we dont populate member and trader because afterwards system itself populates Inst_Switch_Mem and Inst_Switch_Trader with institution's member and trader id
                eInstitueParentInstructionRequest.TargetMember = -1;
                eInstitueParentInstructionRequest.TargetTrader = -1;
            }
            else
            {
                // On non-institutional terminals the target is the institution member and trader
                // held on the model, the same values that are also sent in InstMember and
                // InstTrader.
                eInstitueParentInstructionRequest.TargetMember = objParentModeltoETI.InstMember;
                eInstitueParentInstructionRequest.TargetTrader = objParentModeltoETI.InstTrader;
            }

            // Each request carries a single record and is marked as online with 1. The traded
            // quantity always starts at 0 on the request.
            eInstitueParentInstructionRequest.NoOfRecords = 1;
            eInstitueParentInstructionRequest.IsOnlineUMS = 1;
            eInstitueParentInstructionRequest.ScripCode = Convert.ToInt32(objParentModeltoETI.ScripCode);
            eInstitueParentInstructionRequest.Quantity = Convert.ToInt64(objParentModeltoETI.Quantity);
            eInstitueParentInstructionRequest.PendingQuantity = Convert.ToInt64(objParentModeltoETI.PendingQuantity);
            eInstitueParentInstructionRequest.TradedQuantity = 0;
            // A deleted quantity is sent only from an institutional terminal and only when
            // isDeleteRequest is true; in every other case it is 0.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                eInstitueParentInstructionRequest.DeletedQuantity = isDeleteRequest ? Convert.ToInt64(objParentModeltoETI.DeletedQuantity) : 0;
            else
                eInstitueParentInstructionRequest.DeletedQuantity = 0;
            // The split deleted quantity is sent only when an institutional terminal sends a
            // delete (flag "D"); add and update requests and all non-institutional requests send
            // 0.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal && aUDFlag == "D")
                eInstitueParentInstructionRequest.SplitDeletedQty = objParentModeltoETI.SplitDeletedQuantity;
            else
                eInstitueParentInstructionRequest.SplitDeletedQty = 0;
            // Prices go out as whole hundredths in an int. For example, 123.45 becomes 12345, and
            // 12.345 becomes 1234.5, which Convert.ToInt32 rounds to the even value 1234. A price
            // whose hundredths exceed int.MaxValue, that is above 21474836.47, makes Convert throw
            // OverflowException.
            eInstitueParentInstructionRequest.Price = Convert.ToInt32(Convert.ToDecimal(objParentModeltoETI.Price) * 100);
            eInstitueParentInstructionRequest.ConditionPrice = Convert.ToInt32(Convert.ToDecimal(objParentModeltoETI.ConditionPrice) * 100);
            eInstitueParentInstructionRequest.ParentInstructionID = objParentModeltoETI.ParentInstructionID;
            eInstitueParentInstructionRequest.PriceCondition = objParentModeltoETI.PriceCondition.ToString();
            eInstitueParentInstructionRequest.BuyOrSell = objParentModeltoETI.BuyOrSell;
            eInstitueParentInstructionRequest.AUDFlag = aUDFlag;
            eInstitueParentInstructionRequest.Account = objParentModeltoETI.Account;
            eInstitueParentInstructionRequest.Remarks = objParentModeltoETI.Remarks;
            eInstitueParentInstructionRequest.ReplyText = string.Empty;
            eInstitueParentInstructionRequest.Filler3 = string.Empty;
            // A null ISIN is sent as an empty string, and so are a null UserInstId and null
            // InternalRemarks below; Account and Remarks are passed through unchanged.
            eInstitueParentInstructionRequest.ISIN = objParentModeltoETI.ISIN != null ? objParentModeltoETI.ISIN : string.Empty;
            // Booleans are encoded as text: ExecutionIntimation as "1" or "0" and IsDeleted as "Y"
            // or "N".
            eInstitueParentInstructionRequest.ExecutionIntimation = objParentModeltoETI.ExecutionIntimation ? "1" : "0";
            eInstitueParentInstructionRequest.IsDeleted = isDeleteRequest ? "Y" : "N";
            // The model's LastUpdated is sent only for an update or delete from an institutional
            // terminal. Adds and every non-institutional request send an empty timestamp.
            if (aUDFlag == "A" || !UtilityLoginDetails.GETInstance.IsInstTerminal)
                eInstitueParentInstructionRequest.InstructionTimeStamp = string.Empty;
            else
                eInstitueParentInstructionRequest.InstructionTimeStamp = objParentModeltoETI.LastUpdated;
            eInstitueParentInstructionRequest.LocalTimeStamp = string.Empty;
            eInstitueParentInstructionRequest.CharFiller1 = string.Empty;
            eInstitueParentInstructionRequest.CharFiller2 = objParentModeltoETI.UserInstId == null ? string.Empty : objParentModeltoETI.UserInstId;
            eInstitueParentInstructionRequest.Reason2 = objParentModeltoETI.InternalRemarks == null ? string.Empty : objParentModeltoETI.InternalRemarks;
            eInstitueParentInstructionRequest.CreatedMemberBy = objParentModeltoETI.CreatedMemberBy;
            eInstitueParentInstructionRequest.CreatedTraderBy = objParentModeltoETI.CreatedTraderBy;
            eInstitueParentInstructionRequest.UpdatedMemberBy = objParentModeltoETI.UpdatedMemberBy;
            eInstitueParentInstructionRequest.UpdatedTraderBy = objParentModeltoETI.UpdatedTraderBy;
            eInstitueParentInstructionRequest.FundManagerId = objParentModeltoETI.FundManagerId;
            eInstitueParentInstructionRequest.InstMember = objParentModeltoETI.InstMember;
            eInstitueParentInstructionRequest.InstTrader = objParentModeltoETI.InstTrader;
            eInstitueParentInstructionRequest.BoltMember = objParentModeltoETI.BoltMember;
            eInstitueParentInstructionRequest.BoltTrader = objParentModeltoETI.BoltTrader;

            // The acknowledgement text is chosen from the flag before sending. A flag other than
            // "A", "U" or "D" shows no message, but the request is still sent.
            if (aUDFlag == "A")
                CommonMessagingWindowVM.CMWParentINST(objParentModeltoETI, "Parent Add Request Sent", "Req");
            else if (aUDFlag == "U")
                CommonMessagingWindowVM.CMWParentINST(objParentModeltoETI, "Parent Update Request Sent", "Req");
            else if (aUDFlag == "D")
                CommonMessagingWindowVM.CMWParentINST(objParentModeltoETI, "Parent Delete Request Sent", "Req");

            SenderController.GetInstance.CheckAvailableMemory<EInstituteParentInstructionRequest>(eInstitueParentInstructionRequest);
        }

        /// <summary>
        /// Any non-null response first sets IsParentInstructionSubmited, whatever its outcome. A
        /// ReplyCode of 0 goes on to the view model. A positive code shows ReplyText in an error
        /// box, and a negative code shows nothing at all.
        /// </summary>
        public void ProcessInstitueParentInstructionResponse(EInstituteParentInstructionResponse eInstituteParentInstructionResponse)
        {
            if (eInstituteParentInstructionResponse != null)
            {
                InstitutionParentInstructionViewModel.GetInstance.IsParentInstructionSubmited = true;
                if (eInstituteParentInstructionResponse.ReplyCode == 0)
                {
                    InstitutionParentInstructionViewModel.GetInstance.OnRecievingSubmitResponse4031(eInstituteParentInstructionResponse);
                }
                else
                {
                    if (eInstituteParentInstructionResponse.ReplyCode > 0)
                        MessageBox.Show(eInstituteParentInstructionResponse.ReplyText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Builds a split instruction request from the model, then picks an acknowledgement message
        /// by recall status and flag. It next refreshes the shared DummySplitInstructionModel and
        /// finally hands the request to the sender. Source member and trader always come from the
        /// logged-in InstId and DealerId, and BoltMember and BoltTrader always come from the
        /// model's MemberID and TraderID.
        /// </summary>
        public void ProcessInstitueSplitInstructionRequest(MainInstructionModel objSplitModelToETI)
        {
            EInstituteSplitInstructionRequest eInstituteSplitInstructionRequest = new EInstituteSplitInstructionRequest();
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                // On an institutional terminal the target is the broker's member and trader from
                // the model, and InstMember is the logged-in institution, not the model's
                // InstMember.
                eInstituteSplitInstructionRequest.TargetMember = objSplitModelToETI.MemberID;
                eInstituteSplitInstructionRequest.TargetTrader = objSplitModelToETI.TraderID;
                eInstituteSplitInstructionRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                // If DealerId holds text that is not a number, Convert.ToInt32 throws
                // FormatException and nothing is sent.
                eInstituteSplitInstructionRequest.SourceTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                eInstituteSplitInstructionRequest.InstMember = UtilityLoginDetails.GETInstance.InstId;
                eInstituteSplitInstructionRequest.InstTrader = objSplitModelToETI.InstTrader;
                eInstituteSplitInstructionRequest.BoltMember = objSplitModelToETI.MemberID;
                eInstituteSplitInstructionRequest.BoltTrader = objSplitModelToETI.TraderID;
            }
            else
            {
                // On other terminals the target is the institution member and trader stored on the
                // model.
                eInstituteSplitInstructionRequest.TargetMember = objSplitModelToETI.InstMember;
                eInstituteSplitInstructionRequest.TargetTrader = objSplitModelToETI.InstTrader;
                eInstituteSplitInstructionRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                eInstituteSplitInstructionRequest.SourceTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                eInstituteSplitInstructionRequest.InstMember = objSplitModelToETI.InstMember;
                eInstituteSplitInstructionRequest.InstTrader = objSplitModelToETI.InstTrader;
                eInstituteSplitInstructionRequest.BoltMember = objSplitModelToETI.MemberID;
                eInstituteSplitInstructionRequest.BoltTrader = objSplitModelToETI.TraderID;
            }
            eInstituteSplitInstructionRequest.NoOfRecords = 1;
            eInstituteSplitInstructionRequest.Filler = 1;

            eInstituteSplitInstructionRequest.SplitInstructionID = objSplitModelToETI.SplitInstructionID;
            eInstituteSplitInstructionRequest.ParentInstructionID = objSplitModelToETI.ParentInstructionID;
            eInstituteSplitInstructionRequest.ScripCode = Convert.ToInt32(objSplitModelToETI.ScripCode);

            eInstituteSplitInstructionRequest.DisclosedQuantity = Convert.ToInt32(objSplitModelToETI.DisclosedQuantity);
            // A null, empty or whitespace Duration or Interval becomes 0; any other text must
            // parse as an int or Convert throws.
            eInstituteSplitInstructionRequest.Duration = string.IsNullOrWhiteSpace(objSplitModelToETI.Duration) ? 0 : Convert.ToInt32(objSplitModelToETI.Duration);
            eInstituteSplitInstructionRequest.Interval = string.IsNullOrWhiteSpace(objSplitModelToETI.Interval) ? 0 : Convert.ToInt32(objSplitModelToETI.Interval);

            // "None" and "" both mean no maximum volume and become 0. Text made only of spaces
            // reaches Convert.ToInt32 and throws.
            if (objSplitModelToETI.MaxVolume != "None" && objSplitModelToETI.MaxVolume != "")
                eInstituteSplitInstructionRequest.MaxVolume = Convert.ToInt32(objSplitModelToETI.MaxVolume);
            else
                eInstituteSplitInstructionRequest.MaxVolume = 0;

            // The condition price is scaled to hundredths the same way as the parent prices; for
            // example, 99.5 becomes 9950.
            eInstituteSplitInstructionRequest.ConditionPrice = Convert.ToInt32(Convert.ToDecimal(objSplitModelToETI.ConditionPrice) * 100);

            eInstituteSplitInstructionRequest.ISIN = objSplitModelToETI.ISIN;
            eInstituteSplitInstructionRequest.Filler3 = 0;
            eInstituteSplitInstructionRequest.RetentionType = Convert.ToInt16(objSplitModelToETI.Retention);
            eInstituteSplitInstructionRequest.Quantity = Convert.ToInt64(objSplitModelToETI.SplitQuantity);
            eInstituteSplitInstructionRequest.SplitIncreamentalQuantity = objSplitModelToETI.SplitIncreamentalQuantity;
            // An accepted quantity is sent only for updates from non-institutional terminals and
            // is 0 for every other request.
            if (!UtilityLoginDetails.GETInstance.IsInstTerminal && objSplitModelToETI.AUDFlag == "U")
                eInstituteSplitInstructionRequest.AcceptedQuantity = objSplitModelToETI.AcceptedQuantity;
            else
                eInstituteSplitInstructionRequest.AcceptedQuantity = 0;
            // A non-institutional delete sends the cached instruction's pending quantity as the
            // deleted quantity. It therefore relies on InstructionMemory holding an entry for this
            // SplitInstructionID.
            if (!UtilityLoginDetails.GETInstance.IsInstTerminal && objSplitModelToETI.AUDFlag == "D")
                eInstituteSplitInstructionRequest.DeletedQuantity = MainWindowVM.GetInstance.InstructionMemory[objSplitModelToETI.SplitInstructionID].PendingQuantity;
            else
                eInstituteSplitInstructionRequest.DeletedQuantity = 0;
            eInstituteSplitInstructionRequest.TradedQuantity = 0;
            // Split flags are encoded as "Y" or "N", and IsOnlineUMS is the text "Y" here, unlike
            // the numeric 1 on the parent request.
            eInstituteSplitInstructionRequest.IsStartTime = objSplitModelToETI.IsStartTime ? "Y" : "N";
            eInstituteSplitInstructionRequest.IsEndTimeEOD = objSplitModelToETI.IsEndTimeEOD ? "Y" : "N";
            eInstituteSplitInstructionRequest.IsEndTimeCustom = objSplitModelToETI.IsEndTimeCustom ? "Y" : "N";
            eInstituteSplitInstructionRequest.IsMaxVolume = objSplitModelToETI.IsMaxVolume ? "Y" : "N";
            eInstituteSplitInstructionRequest.IsOnlineUMS = "Y";

            eInstituteSplitInstructionRequest.PriceCondition = objSplitModelToETI.PriceCondition.ToString();
            eInstituteSplitInstructionRequest.InstructionType = objSplitModelToETI.InstructionType.ToString();
            eInstituteSplitInstructionRequest.BuyOrSell = objSplitModelToETI.BuyOrSell;
            eInstituteSplitInstructionRequest.CopyParentInst = objSplitModelToETI.CopyParentInst;
            eInstituteSplitInstructionRequest.AUDFlag = objSplitModelToETI.AUDFlag;
            eInstituteSplitInstructionRequest.IsManualInstruction = objSplitModelToETI.IsManualInstruction;
            eInstituteSplitInstructionRequest.StartTime = objSplitModelToETI.StartTime;
            eInstituteSplitInstructionRequest.EndTime = objSplitModelToETI.EndTime;
            eInstituteSplitInstructionRequest.Account = objSplitModelToETI.Scheme;
            eInstituteSplitInstructionRequest.Instruction = objSplitModelToETI.Instruction == null ? string.Empty : objSplitModelToETI.Instruction;
            eInstituteSplitInstructionRequest.ReplyText = "";
            // The split's internal remarks are sent twice, in Filler4 and again in Reason2.
            eInstituteSplitInstructionRequest.Filler4 = objSplitModelToETI.InternalRemarksForSplit;
            eInstituteSplitInstructionRequest.InstructionTimeStamp = objSplitModelToETI.LastUpdated;
            eInstituteSplitInstructionRequest.IsDeleted = objSplitModelToETI.IsDeleted ? "Y" : "N";
            eInstituteSplitInstructionRequest.InstructionStatus = objSplitModelToETI.InstructionStatus.ToString();
            eInstituteSplitInstructionRequest.LocalTimeStamp = string.Empty;
            eInstituteSplitInstructionRequest.CharFiller2 = string.Empty;
            eInstituteSplitInstructionRequest.Reason2 = objSplitModelToETI.InternalRemarksForSplit;
            eInstituteSplitInstructionRequest.CreatedMemberBy = objSplitModelToETI.CreatedMemberBy;
            eInstituteSplitInstructionRequest.CreatedTraderBy = objSplitModelToETI.CreatedTraderBy;
            eInstituteSplitInstructionRequest.UpdatedMemberBy = objSplitModelToETI.UpdatedMemberBy;
            eInstituteSplitInstructionRequest.UpdatedTraderBy = objSplitModelToETI.UpdatedTraderBy;
            eInstituteSplitInstructionRequest.FundManagerId = objSplitModelToETI.FundManagerId;
            eInstituteSplitInstructionRequest.FirstTradeTime = string.IsNullOrEmpty(objSplitModelToETI.FirstTradeTime) ? string.Empty : objSplitModelToETI.FirstTradeTime;
            eInstituteSplitInstructionRequest.LastTradeTime = string.IsNullOrEmpty(objSplitModelToETI.LastTradeTime) ? string.Empty : objSplitModelToETI.LastTradeTime;
            eInstituteSplitInstructionRequest.RejectionReason = string.IsNullOrEmpty(objSplitModelToETI.RejectionReason) ? string.Empty : objSplitModelToETI.RejectionReason;
            eInstituteSplitInstructionRequest.MktVolZALVITRO_First = objSplitModelToETI.MktVolZALVITRO_First;
            eInstituteSplitInstructionRequest.MktVolNSE_First = objSplitModelToETI.MktVolNSE_First;
            eInstituteSplitInstructionRequest.CharFiller1 = string.IsNullOrEmpty(objSplitModelToETI.ExceededLimit) ? string.Empty : objSplitModelToETI.ExceededLimit;
            eInstituteSplitInstructionRequest.IntFiller1 = objSplitModelToETI.ExceededLimitResp;
            eInstituteSplitInstructionRequest.IsRandomization = objSplitModelToETI.IsRandomization;
            eInstituteSplitInstructionRequest.ListedExch = string.IsNullOrEmpty(objSplitModelToETI.ListedExch) ? string.Empty : objSplitModelToETI.ListedExch;
            eInstituteSplitInstructionRequest.ExecuteExch = string.IsNullOrEmpty(objSplitModelToETI.ExecuteExch) ? string.Empty : objSplitModelToETI.ExecuteExch;
            eInstituteSplitInstructionRequest.Priority = objSplitModelToETI.Priority;
            // The ARR status takes priority over the AUD flag when choosing the message. With
            // RecallFlag set it is a manual recall; without it the request is marked with
            // AutoRecallStatus 1, the only branch that sets that field. Otherwise the flag picks
            // add, update or delete, and an unknown flag shows no message.
            if (objSplitModelToETI.InstructionStatus == InstructionStatus.ARR && InstitutionParentSplitInstructionViewModel.GetInstance.RecallFlag)
            {
                CommonMessagingWindowVM.CMWSplitINST(objSplitModelToETI, "Split Recall Request Sent", "Req", "4032");
            }
            else if (objSplitModelToETI.InstructionStatus == InstructionStatus.ARR)
            {
                eInstituteSplitInstructionRequest.AutoRecallStatus = 1;
                CommonMessagingWindowVM.CMWSplitINST(objSplitModelToETI, "Split Auto Recall Request Sent", "Req", "4032");
            }
            else if (objSplitModelToETI.AUDFlag == "A")
                CommonMessagingWindowVM.CMWSplitINST(objSplitModelToETI, "Split Add Request Sent", "Req", "4032");
            else if (objSplitModelToETI.AUDFlag == "U")
                CommonMessagingWindowVM.CMWSplitINST(objSplitModelToETI, "Split Update Request Sent", "Req", "4032");
            else if (objSplitModelToETI.AUDFlag == "D")
                CommonMessagingWindowVM.CMWSplitINST(objSplitModelToETI, "Split Delete Request Sent", "Req", "4032");

            // Creates the shared DummySplitInstructionModel the first time, so CopyData always
            // receives an instance for its first argument. The copy is done before the request is
            // handed to the sender.
            if (MemoryManager.DummySplitInstructionModel == null)
            {
                MemoryManager.DummySplitInstructionModel = new MainInstructionModel();
            }
            StructCloneClass.CopyData(MemoryManager.DummySplitInstructionModel, objSplitModelToETI);

            SenderController.GetInstance.CheckAvailableMemory<EInstituteSplitInstructionRequest>(eInstituteSplitInstructionRequest);
        }

        /// <summary>
        /// For any non-null response this marks the split as submitted and, on non-institutional
        /// terminals, turns the list's delete and modify commands back on. The response is then
        /// forwarded to OnSuccessfullResponse4032 without checking ReplyCode, unlike the parent
        /// instruction handler.
        /// </summary>
        public void ProcessInstitueSplitInstructionResponse(EInstituteSplitInstructionResponse eInstituteSplitInstructionResponse)
        {
            if (eInstituteSplitInstructionResponse != null)
            {
               
                    InstitutionSplitInstructionViewModel.GetInstance.IsSplitInstructionSubmited = true;
                    if (!UtilityLoginDetails.GETInstance.IsInstTerminal)
                    {
                        InstitutionInstructionListViewModel.GetInstance.IsDeletecommandEnabled = true;
                        InstitutionInstructionListViewModel.GetInstance.IsModifycommandEnabled = true;
                    }
                    InstitutionSplitInstructionViewModel.GetInstance.OnSuccessfullResponse4032(eInstituteSplitInstructionResponse);
               
            }
        }

        /// <summary>
        /// Unlike the other request methods this one is static and internal. It clears
        /// LocalTimeStamp and passes the caller's request to the sender with no other field
        /// changed.
        /// </summary>
        internal static void ProcessInstAdminRightsRequest(InstAdminRightsRequest eInstAdminRightsRequest)
        {
            eInstAdminRightsRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory<InstAdminRightsRequest>(eInstAdminRightsRequest);
        }
    }
}
