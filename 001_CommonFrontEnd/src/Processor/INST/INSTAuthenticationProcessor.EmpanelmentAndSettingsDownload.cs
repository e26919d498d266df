/*
 * Sends several institution download requests and applies the responses for broker empanelment,
 * broker limits, institution settings and MIS data to shared client state. Each sender passes its
 * message to SenderController.GetInstance.CheckAvailableMemory and most then post a "Req" line to
 * the common messaging window. The response handlers write to
 * MainWindowVM.GetInstance.BrokerEmpanelmentMemory, DealerTraderViewModel's MappedTraderList,
 * BrokerEmpanelmentVM's MappedBrokerList, the static iNSTFilesettingsModel and MISDataQueue, then
 * refresh any open windows that show that data. The limits handler does nothing until the
 * empanelment handler has created the empanelment memory, so empanelment data has to arrive first
 * for limits to apply.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static CommonFrontEnd.Common.Enumerations;

namespace CommonFrontEnd.Processor.INST
{
    public partial class INSTAuthenticationProcessor : BaseRequest
    {
        /// <summary>
        /// Hands the request to the sender, then writes a "Req" entry with code 4043 to the
        /// messaging window. The notice is posted as soon as the send call returns, and nothing
        /// here inspects a result from that call.
        /// </summary>
        public static void OtherTerminalPDOrderRequest(EOtherTerminalOrderPDRequest eEOtherTerminalOrderPDRequest)
        {
            SenderController.GetInstance.CheckAvailableMemory<EOtherTerminalOrderPDRequest>(eEOtherTerminalOrderPDRequest);
            CommonMessagingWindowVM.CMWDisplayINSTMessage("Other Terminal PD  Request Sent", "Req", "4043");
        }
        /// <summary>
        /// Same send-then-notify pattern as the other senders, tagged 4074 in the messaging window.
        /// </summary>
        public static void InstChatPersonDownloadRequestSend(InstChatPersonDownloadRequest eInstChatPersonDownloadRequest)
        {
            SenderController.GetInstance.CheckAvailableMemory<InstChatPersonDownloadRequest>(eInstChatPersonDownloadRequest);
            CommonMessagingWindowVM.CMWDisplayINSTMessage("Chat Message  Request Sent", "Req", "4074");
        }
        /// <summary>
        /// Same send-then-notify pattern, tagged 4047 in the messaging window.
        /// </summary>
        public static void BCastInstNewsPDReqSend(BCastINSTNewsPDRequest bCastINSTNewsPDRequest)
        {
            SenderController.GetInstance.CheckAvailableMemory<BCastINSTNewsPDRequest>(bCastINSTNewsPDRequest);
            CommonMessagingWindowVM.CMWDisplayINSTMessage("BroadCast News Request Sent", "Req", "4047");
        }
        /// <summary>
        /// Same send-then-notify pattern, tagged 4044 in the messaging window.
        /// </summary>
        public static void OtherTerminalPDOrderPositionRequest(EOtherTerminalPositionPDRequest objEOtherTerminalPositionPDRequest)
        {
            SenderController.GetInstance.CheckAvailableMemory<EOtherTerminalPositionPDRequest>(objEOtherTerminalPositionPDRequest);
            CommonMessagingWindowVM.CMWDisplayINSTMessage("Other Terminal Position PD Request Sent", "Req", "4044");
        }
        /// <summary>
        /// Puts the server's reply text into the static ErrorMessage of the access-rights view
        /// model, which replaces any earlier message.
        /// </summary>
        public void ProcessInstAdminUserRightsResponse(InstAdminUserRightsResponse oInstAdminUserRightsResponse)
        {
            InstitutionAccessRightsViewModel.ErrorMessage = String.Empty;
            InstitutionAccessRightsViewModel.ErrorMessage = oInstAdminUserRightsResponse.ReplyText;
        }

        /// <summary>
        /// Only sends the request. Unlike the static senders above, it posts no notice to the
        /// messaging window.
        /// </summary>
        public void ProcessInstAdminUserRightsRequest(InstAdminUserRightsRequest eInstAdminUserRightsRequest)
        {
            SenderController.GetInstance.CheckAvailableMemory<InstAdminUserRightsRequest>(eInstAdminUserRightsRequest);
        }
        /// <summary>
        /// Merges each downloaded empanelment record into the empanelment memory, refreshes
        /// matching rows in the dealer-trader list, and mirrors online add, update and delete
        /// changes into BrokerEmpanelmentVM's list. Once every record is handled, it asks the open
        /// limits and split windows to recompute.
        /// </summary>
        internal static void ProcessINSTPersonalDownloadBrokerEmpanelmentUMSResponse(EINSTPersonalDownloadBrokerEmpanelmentUMSResponse oEINSTPersonalDownloadBrokerEmpanelmentUMSResponse)
        {
            try
            {
                // A null response is skipped silently, and no window is refreshed.
                if (oEINSTPersonalDownloadBrokerEmpanelmentUMSResponse != null)
                {
                    // NoOfRec drives the loop, not the list length. If it is larger than the list,
                    // indexing throws and the catch logs the error. Records handled before that
                    // point stay applied, and the window updates after the loop are skipped.
                    int noOfRec = oEINSTPersonalDownloadBrokerEmpanelmentUMSResponse.NoOfRec;
                    // The memory is created on the first download, so the limits handler below can
                    // act only after this handler has run at least once.
                    if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory == null)
                    {
                        MainWindowVM.GetInstance.BrokerEmpanelmentMemory = new Dictionary<long, BrokerEmpanelmentModel>();
                    }
                    for (int i = 0; i < noOfRec; i++)
                    {
                        BrokerEmpanelmentModel oBrokerEmpanelmentModel = new BrokerEmpanelmentModel();
                        EINSTBrokerEmpanelmentPersonalDownloadUMS oEINSTBrokerEmpanelmentPersonalDownloadUMS = new EINSTBrokerEmpanelmentPersonalDownloadUMS();
                        oEINSTBrokerEmpanelmentPersonalDownloadUMS = (EINSTBrokerEmpanelmentPersonalDownloadUMS)oEINSTPersonalDownloadBrokerEmpanelmentUMSResponse.lstEINSTBrokerEmpanelmentPersonalDownloadUMS[i];
                        // The model's own AUDFlag is left blank. The downloaded record's AudFlag
                        // is what chooses the add, update and delete branches below.
                        oBrokerEmpanelmentModel.AUDFlag = String.Empty;
                        oBrokerEmpanelmentModel.BrokerEmpanelShortName = oEINSTBrokerEmpanelmentPersonalDownloadUMS.BrokerEmpanelShortName;
                        oBrokerEmpanelmentModel.BrokerId = oEINSTBrokerEmpanelmentPersonalDownloadUMS.BrokerID;
                        oBrokerEmpanelmentModel.BrokerName = oEINSTBrokerEmpanelmentPersonalDownloadUMS.BrokerName;
                        oBrokerEmpanelmentModel.Exchange = oEINSTBrokerEmpanelmentPersonalDownloadUMS.Exchange;
                        oBrokerEmpanelmentModel.EmpaneledBrokerStatus = oEINSTBrokerEmpanelmentPersonalDownloadUMS.EmpaneledBrokerStatus;
                        oBrokerEmpanelmentModel.EmpaneledBrokerType = oEINSTBrokerEmpanelmentPersonalDownloadUMS.EmpaneledBrokerType;
                        // A status of 1 maps to Active and any other value to Suspended. A type of
                        // 1 maps to Inst and any other value to NonInst.
                        oBrokerEmpanelmentModel.strEmpaneledBrokerStatus = oEINSTBrokerEmpanelmentPersonalDownloadUMS.EmpaneledBrokerStatus == 1 ? UserStatus.Active.ToString() : UserStatus.Suspended.ToString();
                        oBrokerEmpanelmentModel.strEmpaneledBrokerType = oEINSTBrokerEmpanelmentPersonalDownloadUMS.EmpaneledBrokerType == 1 ? BrokerType.Inst.ToString() : BrokerType.NonInst.ToString();
                        oBrokerEmpanelmentModel.InstUserId = UtilityLoginDetails.GETInstance.InstId;
                        oBrokerEmpanelmentModel.selectedExchange = BrokerEmpanelmentVM.GetSelectedExchangeFromPD(oEINSTBrokerEmpanelmentPersonalDownloadUMS.Exchange);
                        oBrokerEmpanelmentModel.selectedBrokerType = BrokerEmpanelmentVM.GetSelectedEmpanledBrokerTypeFromPD(oEINSTBrokerEmpanelmentPersonalDownloadUMS.EmpaneledBrokerType);
                        oBrokerEmpanelmentModel.selectedStatus = BrokerEmpanelmentVM.GetSelectedEmpaneledBrokerStatusFromPD(oEINSTBrokerEmpanelmentPersonalDownloadUMS.EmpaneledBrokerStatus);
                        oBrokerEmpanelmentModel.ValueLimit = oEINSTBrokerEmpanelmentPersonalDownloadUMS.ValueLimit;
                        oBrokerEmpanelmentModel.SebiRegNo = oEINSTBrokerEmpanelmentPersonalDownloadUMS.SebiRegNo;
                        oBrokerEmpanelmentModel.UtilizedLimit = oEINSTBrokerEmpanelmentPersonalDownloadUMS.UtilizedLimit;
                        oBrokerEmpanelmentModel.Isselected = false;
                        // The Backup fields keep a second copy of the downloaded value limit and
                        // short name on the model.
                        oBrokerEmpanelmentModel.BackupValueLimit = oEINSTBrokerEmpanelmentPersonalDownloadUMS.ValueLimit;
                        oBrokerEmpanelmentModel.BackupShortName = oEINSTBrokerEmpanelmentPersonalDownloadUMS.BrokerEmpanelShortName;
                        oBrokerEmpanelmentModel.Rank = oEINSTBrokerEmpanelmentPersonalDownloadUMS.Rank;
                        // The key joins the decimal text of the institution id and the broker id
                        // and reads the result as a long. For example, InstId 12 and BrokerId 345
                        // give "12345", which becomes 12345.
                        long Key = Convert.ToInt64(oBrokerEmpanelmentModel.InstUserId.ToString() + oBrokerEmpanelmentModel.BrokerId.ToString());
                        if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                        {
                            // Any record not flagged "D" is added to memory or replaces the stored
                            // entry. Records flagged "D" leave memory only through the online
                            // delete branch further down.
                            if (oEINSTBrokerEmpanelmentPersonalDownloadUMS.AudFlag != "D")
                            {
                                if (!MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(Key))
                                {
                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Add(Key, oBrokerEmpanelmentModel);
                                }
                                else
                                {
                                    // The replacement model is freshly built and carries no
                                    // LoginStatusCount from the download, so the stored count is
                                    // copied across before the entry is overwritten.
                                    oBrokerEmpanelmentModel.LoginStatusCount = MainWindowVM.GetInstance.BrokerEmpanelmentMemory[Key].LoginStatusCount;
                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory[Key] = oBrokerEmpanelmentModel;
                                    // Only the first trader row whose UserMemberId equals the
                                    // BrokerId is updated, because the loop breaks on the first
                                    // match.
                                    if (DealerTraderViewModel.GetInstance.MappedTraderList.Any(x => x.UserMemberId == oBrokerEmpanelmentModel.BrokerId))
                                    {
                                        int l = 0;
                                        for (l = 0; l <= DealerTraderViewModel.GetInstance.MappedTraderList.Count - 1; l++)
                                        {
                                            if (DealerTraderViewModel.GetInstance.MappedTraderList[l].UserMemberId == oBrokerEmpanelmentModel.BrokerId)
                                            {
                                                DealerTraderViewModel.GetInstance.MappedTraderList[l].BrokerEmpanelShortName = oEINSTBrokerEmpanelmentPersonalDownloadUMS.BrokerEmpanelShortName;
                                                DealerTraderViewModel.GetInstance.MappedTraderList[l].Exchange = oEINSTBrokerEmpanelmentPersonalDownloadUMS.Exchange;
                                                DealerTraderViewModel.GetInstance.MappedTraderList[l].ValueLimit = oEINSTBrokerEmpanelmentPersonalDownloadUMS.ValueLimit;
                                                // Integer division by 10^7 drops the fraction. For
                                                // example, a UtilizedLimit of 25,000,000 gives 2 and
                                                // one of 9,999,999 gives 0. A zero or negative
                                                // result stores 0 without formatting.
                                                Int64 UtilizedValue = oEINSTBrokerEmpanelmentPersonalDownloadUMS.UtilizedLimit / (Int64)Math.Pow(10, 7);
                                                DealerTraderViewModel.GetInstance.MappedTraderList[l].UtilizedLimit = UtilizedValue > 0 ? Convert.ToDouble(CommonFunctions.GetValueInDecimal(UtilizedValue, 2)) : 0;
                                                // The balance subtracts the scaled utilization from
                                                // ValueLimit times 100. For example, ValueLimit 5
                                                // and UtilizedValue 2 pass 500 − 2 = 498 to
                                                // GetValueInDecimal. An empty formatted string
                                                // stores 0.
                                                Int64 ValueLimitDcl = oEINSTBrokerEmpanelmentPersonalDownloadUMS.ValueLimit * 100;
                                                string ExcessVlaue = CommonFunctions.GetValueInDecimal(ValueLimitDcl - UtilizedValue, 2);
                                                DealerTraderViewModel.GetInstance.MappedTraderList[l].BalancedLimit = !string.IsNullOrEmpty(ExcessVlaue) ?
                                                                                                                                Convert.ToDouble(ExcessVlaue) : 0;
                                                DealerTraderViewModel.GetInstance.MappedTraderList[l].EmpaneledBrokerStatus = oEINSTBrokerEmpanelmentPersonalDownloadUMS.EmpaneledBrokerStatus == 1 ?
                                                                                                                                                   UserStatus.Active.ToString() : UserStatus.Suspended.ToString();
                                                DealerTraderViewModel.GetInstance.MappedTraderList[l].EmpaneledBrokerType = oEINSTBrokerEmpanelmentPersonalDownloadUMS.EmpaneledBrokerType == 1 ?
                                                                                                                                                   BrokerType.Inst.ToString() : BrokerType.NonInst.ToString();
                                                break;
                                            }
                                        }
                                        // Refreshes the mapped-dealers grid only when a
                                        // DealerTraderView window is open. The first such window
                                        // found is used.
                                        DealerTraderView objDealerTraderView = Application.Current.Windows.OfType<DealerTraderView>().FirstOrDefault();
                                        if (objDealerTraderView != null)
                                            if (objDealerTraderView.CustomDataGridMappedDealers.Items != null)
                                                objDealerTraderView.CustomDataGridMappedDealers.Items.Refresh();
                                    }
                                }
                            }
                            // This second stage mirrors the record into the empanelment screen's
                            // list, and only runs when that view model and its list exist.
                            if (BrokerEmpanelmentVM.GetInstance != null && BrokerEmpanelmentVM.GetInstance.MappedBrokerList != null)
                            {

                                // Online records apply by flag: "A" adds, "U" updates in place and
                                // "D" removes. Other flags change nothing here. Offline records
                                // (IsOnline not 1) take the else branch.
                                if (oEINSTBrokerEmpanelmentPersonalDownloadUMS.IsOnline == 1)
                                {
                                    if (oEINSTBrokerEmpanelmentPersonalDownloadUMS.AudFlag == "A")
                                    {

                                        // An "A" record is appended only when no list item has the
                                        // same BrokerId. The header count shows the size of the
                                        // empanelment memory, not the length of the list.
                                        int index = BrokerEmpanelmentVM.GetInstance.MappedBrokerList.IndexOf(BrokerEmpanelmentVM.GetInstance.MappedBrokerList.FirstOrDefault(x => x.BrokerId == oBrokerEmpanelmentModel.BrokerId));
                                        if (index == -1)
                                        {
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList.Add(oBrokerEmpanelmentModel);
                                            BrokerEmpanelmentVM.GetInstance.SelectedBrokerHeader = " Empaneled Broker Count (" + MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Count.ToString() + ")";
                                        }
                                    }
                                    else if (oEINSTBrokerEmpanelmentPersonalDownloadUMS.AudFlag == "U")
                                    {

                                        // A "U" record copies fields onto the existing list item,
                                        // so the item keeps its identity in the list.
                                        // LoginStatusCount and the Backup fields are not copied.
                                        // If no item matches, nothing is added.
                                        int index = BrokerEmpanelmentVM.GetInstance.MappedBrokerList.IndexOf(BrokerEmpanelmentVM.GetInstance.MappedBrokerList.FirstOrDefault(x => x.BrokerId == oBrokerEmpanelmentModel.BrokerId));
                                        if (index != -1)
                                        {
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].ValueLimit = oBrokerEmpanelmentModel.ValueLimit;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].Isselected = oBrokerEmpanelmentModel.Isselected;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].AUDFlag = oBrokerEmpanelmentModel.AUDFlag;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].BrokerEmpanelShortName = oBrokerEmpanelmentModel.BrokerEmpanelShortName;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].BrokerId = oBrokerEmpanelmentModel.BrokerId;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].BrokerName = oBrokerEmpanelmentModel.BrokerName;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].Exchange = oBrokerEmpanelmentModel.Exchange;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].EmpaneledBrokerStatus = oBrokerEmpanelmentModel.EmpaneledBrokerStatus;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].EmpaneledBrokerType = oBrokerEmpanelmentModel.EmpaneledBrokerType;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].strEmpaneledBrokerStatus = oBrokerEmpanelmentModel.strEmpaneledBrokerStatus;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].strEmpaneledBrokerType = oBrokerEmpanelmentModel.strEmpaneledBrokerType;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].InstUserId = oBrokerEmpanelmentModel.InstUserId;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].selectedExchange = oBrokerEmpanelmentModel.selectedExchange;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].selectedBrokerType = oBrokerEmpanelmentModel.selectedBrokerType;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].selectedStatus = oBrokerEmpanelmentModel.selectedStatus;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].SebiRegNo = oBrokerEmpanelmentModel.SebiRegNo;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].UtilizedLimit = oBrokerEmpanelmentModel.UtilizedLimit;
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList[index].Rank = oBrokerEmpanelmentModel.Rank;
                                        }
                                        // Refreshes the list box of an open
                                        // BrokerEmpanelmentErrors window after the update.
                                        BrokerEmpanelmentErrors objBrokerEmpanelmentErrors = Application.Current.Windows.OfType<BrokerEmpanelmentErrors>().FirstOrDefault();
                                        if (objBrokerEmpanelmentErrors != null)
                                            if (objBrokerEmpanelmentErrors.listBox.Items != null)
                                                objBrokerEmpanelmentErrors.listBox.Items.Refresh();
                                    }
                                    else if (oEINSTBrokerEmpanelmentPersonalDownloadUMS.AudFlag == "D")
                                    {
                                        // A "D" record removes the matching list item and the
                                        // memory entry, which the step above deliberately did not
                                        // re-add.
                                        int index = BrokerEmpanelmentVM.GetInstance.MappedBrokerList.IndexOf(BrokerEmpanelmentVM.GetInstance.MappedBrokerList.FirstOrDefault(x => x.BrokerId == oBrokerEmpanelmentModel.BrokerId));
                                        if (index != -1)
                                        {
                                            BrokerEmpanelmentVM.GetInstance.MappedBrokerList.RemoveAt(index);
                                        }
                                        if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                                        {
                                            MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Remove(Key);
                                        }
                                        BrokerEmpanelmentErrors objBrokerEmpanelmentErrors = Application.Current.Windows.OfType<BrokerEmpanelmentErrors>().FirstOrDefault();
                                        if (objBrokerEmpanelmentErrors != null)
                                            if (objBrokerEmpanelmentErrors.listBox.Items != null)
                                                objBrokerEmpanelmentErrors.listBox.Items.Refresh();
                                        // The header is rebuilt after the removal, so the count
                                        // reflects the smaller memory.
                                        BrokerEmpanelmentVM.GetInstance.SelectedBrokerHeader = " Empaneled Broker Count (" + MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Count.ToString() + ")";
                                    }
                                }
                                else
                                {
                                    // Offline records are appended with no duplicate check and
                                    // whatever their flag, including "D".
                                    BrokerEmpanelmentVM.GetInstance.MappedBrokerList.Add(oBrokerEmpanelmentModel);
                                    BrokerEmpanelmentVM.GetInstance.SelectedBrokerHeader = " Empaneled Broker Count (" + MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Count.ToString() + ")";
                                }
                            }
                        }
                    }
                    // These refreshes run once, after all records are processed, and only for
                    // windows that are currently open.
                    if (BrokerLimitsVM.mWindow != null)
                    {
                        BrokerLimitsVM.GetInstance.BrokerLimitsDataCollection();
                    }
                    if (ParentQuickSplitVM.mWindow != null)
                    {
                        ParentQuickSplitVM.GetInstance.UpdateLimits();
                    }
                    if (InstitutionSplitInstructionViewModel.institutionSplitInstructionView != null)
                    {
                        InstitutionSplitInstructionViewModel.GetInstance.UpdateLimits();

                    }
                }
            }
            catch (Exception e)
            {

                // The exception is logged and not rethrown, so any records already merged stay in
                // place.
                ExceptionUtility.LogError(e);
            }
        }

        /// <summary>
        /// Applies daily broker limits to every empanelled broker in memory and shifts the matching
        /// dealer rows' balance by the change in limit. It acts only when MessageTag is 0 and
        /// empanelment memory exists.
        /// </summary>
        public void ProcessInstituteBrokerLimitsUMS(EInstituteBrokerLimitsUMS oInstituteBrokerLimitsUMS)
        {

            try
            {

                if (oInstituteBrokerLimitsUMS.MessageTag == 0 && MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                {
                    int NoOfRec = oInstituteBrokerLimitsUMS.NoOfRecords;
                    // Each group record overwrites the limit of every broker in memory. With
                    // several records, the last record's values are the ones that remain.
                    for (int j = 0; j < NoOfRec; j++)
                    {
                        EInstituteBrokerLimitsUMSGrp oEInstituteBrokerLimitsUMSGrp = new EInstituteBrokerLimitsUMSGrp();
                        oEInstituteBrokerLimitsUMSGrp = (EInstituteBrokerLimitsUMSGrp)oInstituteBrokerLimitsUMS.lstEInstituteBrokerLimitsUMSGrp[j];
                        foreach (KeyValuePair<long, BrokerEmpanelmentModel> BrokerDetails in MainWindowVM.GetInstance.BrokerEmpanelmentMemory)
                        {
                            // Type 1 brokers take DailyInstBroker and type 2 brokers take
                            // DailyNonInstBroker. Brokers of any other type keep their current
                            // ValueLimit.
                            if (BrokerDetails.Value.EmpaneledBrokerType == 1)
                            {
                                BrokerDetails.Value.ValueLimit = oEInstituteBrokerLimitsUMSGrp.DailyInstBroker;
                            }
                            if (BrokerDetails.Value.EmpaneledBrokerType == 2)
                            {
                                BrokerDetails.Value.ValueLimit = oEInstituteBrokerLimitsUMSGrp.DailyNonInstBroker;
                            }
                            if (DealerTraderViewModel.GetInstance.MappedTraderList.Any(x => x.UserMemberId == BrokerDetails.Value.BrokerId))
                            {
                                int i = 0;
                                for (i = 0; i <= DealerTraderViewModel.GetInstance.MappedTraderList.Count - 1; i++)
                                {
                                    if (DealerTraderViewModel.GetInstance.MappedTraderList[i].UserMemberId == BrokerDetails.Value.BrokerId)
                                    {
                                        // The balance moves by the change in limit. For example,
                                        // if the old row limit is 100, the new limit is 150 and
                                        // BalancedLimit is 30, then Diff is 50 and the balance
                                        // becomes 80. Across several records, these changes add up
                                        // to last limit minus original limit.
                                        double Diff = BrokerDetails.Value.ValueLimit - DealerTraderViewModel.GetInstance.MappedTraderList[i].ValueLimit;
                                        DealerTraderViewModel.GetInstance.MappedTraderList[i].ValueLimit = BrokerDetails.Value.ValueLimit;
                                        DealerTraderViewModel.GetInstance.MappedTraderList[i].BalancedLimit += Diff;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // The grid refresh, window updates and message box below run even when
                    // NoOfRecords is 0.
                    DealerTraderView objDealerTraderView = Application.Current.Windows.OfType<DealerTraderView>().FirstOrDefault();
                    if (objDealerTraderView != null)
                        if (objDealerTraderView.CustomDataGridMappedDealers.Items != null)
                            objDealerTraderView.CustomDataGridMappedDealers.Items.Refresh();
                    if (BrokerLimitsVM.mWindow != null)
                    {
                        BrokerLimitsVM.GetInstance.BrokerLimitsDataCollection();
                    }
                    if (ParentQuickSplitVM.mWindow != null)
                    {
                        ParentQuickSplitVM.GetInstance.UpdateLimits();
                    }
                    // The modal message box blocks the calling thread until the user dismisses it.
                    MessageBox.Show("Broker limits are updated. Please check Limit Utilization Report.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Reads only the first settings record. The model is kept in the static
        /// iNSTFilesettingsModel used elsewhere in the class; with no settings stored (an empty
        /// list) the model is kept as it is.
        /// </summary>
        internal static void ProcessPersonalDownloadInstitutionSettingsUMSResponse(EINSTSettingsPersonalDownloadUMSResponse oEINSTSettingsPersonalDownloadUMSResponse)
        {
            try
            {
                if (oEINSTSettingsPersonalDownloadUMSResponse != null && oEINSTSettingsPersonalDownloadUMSResponse.lstEINSTSettingsPersonalDownloadUMS.Count > 0)
                {
                    EINSTSettingsPersonalDownloadUMS oEINSTSettingsPersonalDownloadUMS = new EINSTSettingsPersonalDownloadUMS();
                    oEINSTSettingsPersonalDownloadUMS = (EINSTSettingsPersonalDownloadUMS)oEINSTSettingsPersonalDownloadUMSResponse.lstEINSTSettingsPersonalDownloadUMS[0];
                    // A new model is built each time, so any field this response does not set
                    // keeps its type default instead of an older value.
                    iNSTFilesettingsModel = new INSTFilesettingsModel();
                    if (oEINSTSettingsPersonalDownloadUMS.InputFilePath != null)
                        iNSTFilesettingsModel.InputFilePath = oEINSTSettingsPersonalDownloadUMS.InputFilePath;
                    iNSTFilesettingsModel.OutputFilePath = oEINSTSettingsPersonalDownloadUMS.OutputFilePath;
                    // When IsSFTP is 1, the upload method is forced to 2 whatever was downloaded.
                    // For example, IsSFTP 1 with method 1 stores 2. Otherwise the downloaded
                    // method passes through unchanged.
                    iNSTFilesettingsModel.ParentFileUploadMethod = oEINSTSettingsPersonalDownloadUMS.IsSFTP == 1 ? (short)2 : oEINSTSettingsPersonalDownloadUMS.ParentFileUploadMethod;
                    iNSTFilesettingsModel.AutoRecallTimer = oEINSTSettingsPersonalDownloadUMS.AutoRecallTimer;
                    iNSTFilesettingsModel.BrokerMasterDailyUpload = oEINSTSettingsPersonalDownloadUMS.BrokerMasterDailyUpload;
                    iNSTFilesettingsModel.DealerReferenceID = oEINSTSettingsPersonalDownloadUMS.DealerReferenceID;
                    iNSTFilesettingsModel.AutoReportGenIntervalTime = oEINSTSettingsPersonalDownloadUMS.AutoReportGenIntervalTime;
                    iNSTFilesettingsModel.IsRandomization = oEINSTSettingsPersonalDownloadUMS.IsRandomization;
                    iNSTFilesettingsModel.IsSFTP = oEINSTSettingsPersonalDownloadUMS.IsSFTP;
                    iNSTFilesettingsModel.SFTPAddress = oEINSTSettingsPersonalDownloadUMS.SFTPAddress;
                    iNSTFilesettingsModel.SFTPPort = oEINSTSettingsPersonalDownloadUMS.SFTPPort;
                    iNSTFilesettingsModel.SFTPUserName = oEINSTSettingsPersonalDownloadUMS.SFTPUserName;
                    iNSTFilesettingsModel.SFTPPassword = oEINSTSettingsPersonalDownloadUMS.SFTPPassword;
                    iNSTFilesettingsModel.SFTPInputFilePath = oEINSTSettingsPersonalDownloadUMS.SFTPInputFilePath;
                    iNSTFilesettingsModel.SFTPOutputFilePath = oEINSTSettingsPersonalDownloadUMS.SFTPOutputFilePath;
                    iNSTFilesettingsModel.IsSFTPPasswordless = oEINSTSettingsPersonalDownloadUMS.IsSFTPPasswordless;
                    TimeSpan parsedTime;
                    // The end time must match hh:mm:ss in the invariant culture. For example,
                    // "15:30:00" becomes 15 hours 30 minutes. A string that does not match leaves
                    // SessionEndTime at its default.
                    if (TimeSpan.TryParseExact(oEINSTSettingsPersonalDownloadUMS.SessionEndTime, @"hh\:mm\:ss", System.Globalization.CultureInfo.InvariantCulture, out parsedTime))
                    {
                        iNSTFilesettingsModel.SessionEndTime = parsedTime;
                    }
                }
                // Runs even when the response is null or empty, and then uses whatever model was
                // kept from earlier.
                BrokerEmpanelmentVM.GetInstance.SetLimitsEnableDisable();
                // A randomization value of True removes the dealer add/update right and False
                // grants it. Any other value leaves the right unchanged.
                if (iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.True))
                {
                    MainWindowVM.DealerAddUpdateRight = false;
                }
                else if (iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(IsRandomization.False))
                {
                    MainWindowVM.DealerAddUpdateRight = true;
                }
                // The dealer management menus follow the right (the logon applied it before it came).
                MainWindowVM.GetInstance.IntializeRightsForInstMenuItem();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Queues each MIS record on MISDataQueue without processing it. As in the empanelment
        /// handler, NoOfRec rather than the list length controls how many records are read, and an
        /// indexing failure is logged with the earlier records already queued.
        /// </summary>
        internal static void ProcessMISUMSResponse(EINSTMISUMSResponse oEINSTReportsMISUMSResponse)
        {
            try
            {
                if (oEINSTReportsMISUMSResponse != null)
                {
                    int NoOfRec = oEINSTReportsMISUMSResponse.NoOfRec;
                    for (int i = 0; i < NoOfRec; i++)
                    {
                        EINSTMISUMS oEINSTReportsMISUMS = new EINSTMISUMS();
                        oEINSTReportsMISUMS = (EINSTMISUMS)oEINSTReportsMISUMSResponse.lstEINSTMISUMS[i];
                        MISDataQueue.Enqueue(oEINSTReportsMISUMS);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
    }
}
