/*
 * Sends institution requests and handles their replies, mostly by updating shared static models
 * and singleton view models. Each request goes out through
 * SenderController.GetInstance.CheckAvailableMemory. A saved-settings reply copies the values
 * staged in dummyiNSTFilesettingsModel into the live iNSTFilesettingsModel only on success. A
 * broker-limits reply pushes daily limits into the broker empanelment memory, carries each change
 * to the mapped traders, then refreshes any open screens. An allocation request is built from the
 * parent model when screen is "P" and from the split model otherwise, and its reply is routed to
 * AllocationReceived or SplitReceived by the same screen value.
 */
using System;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Common;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Utility;
using System.Windows.Controls;
using BroadcastHelper;
using CommonFrontEnd.Global;
using System.Data.SqlClient;
using System.Net.Sockets;
using CommonFrontEnd.Controller;
using System.Net.Mail;
using System.Net.Mime;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.Settings;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.Settings;
using CommonFrontEnd.Model.Institution;
using System.Windows.Threading;

namespace CommonFrontEnd.Processor.INST
{
    public partial class INSTAuthenticationProcessor : BaseRequest
    {
        /// <summary>
        /// Processes the request for institution settings.
        /// </summary>
        /// <param name="eInstitutionSettingsRequest">The e institution settings request.</param>
        public void ProcessInstitutionSettingsRequest(EInstitutionSettingsRequest eInstitutionSettingsRequest)
        {
            // The timestamp is cleared on the caller's own request object before it is sent, as
            // several other request methods below also do.
            eInstitutionSettingsRequest.LocalTimeStamp = string.Empty;
            // No result is read from this call; the method only hands the request on.
            SenderController.GetInstance.CheckAvailableMemory(eInstitutionSettingsRequest);

        }

        /// <summary>
        /// Processes the institution settings response.
        /// </summary>
        /// <param name="eInstitutionSettingsResponse">The e institution settings response.</param>
        public void ProcessInstitutionSettingsResponse(EInstitutionSettingsResponse eInstitutionSettingsResponse)
        {
          
            // The flag is reset before the reply code is checked, so it ends up false on both the
            // success and the failure path.
            INSTFileSettingsVM.IsAnySFTPSettingsUpdated = false; 

            if (eInstitutionSettingsResponse.ReplyCode == 0)
            {
                // The value is captured before the live model is overwritten below, so a change of
                // the randomization setting can still be detected afterwards. Read after the copy,
                // the two values would always match.
                short prevRandomizationState =
                    INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization;
                // The message box is modal, so the model updates after it run only once the user
                // closes it.
                MessageBox.Show("Saved: " + eInstitutionSettingsResponse.ReplyText, "Done", 
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // Staged values from the dummy model reach the live model field by field, and only
                // when the reply code is 0. On failure the live model keeps its previous values. A
                // new setting field must be added to this list, or it will not take effect after a
                // successful save.
                INSTAuthenticationProcessor.iNSTFilesettingsModel.InputFilePath = INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.InputFilePath;
                INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath = INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.OutputFilePath;
                INSTAuthenticationProcessor.iNSTFilesettingsModel.DealerReferenceID = INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.DealerReferenceID;
                INSTAuthenticationProcessor.iNSTFilesettingsModel.AutoRecallTimer = INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.AutoRecallTimer;
                INSTAuthenticationProcessor.iNSTFilesettingsModel.ParentFileUploadMethod = INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.ParentFileUploadMethod;
                INSTAuthenticationProcessor.iNSTFilesettingsModel.AutoReportGenIntervalTime = INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.AutoReportGenIntervalTime;
                INSTAuthenticationProcessor.iNSTFilesettingsModel.BrokerMasterDailyUpload = INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.BrokerMasterDailyUpload;
                iNSTFilesettingsModel.SFTPAddress = dummyiNSTFilesettingsModel.SFTPAddress;
                iNSTFilesettingsModel.SFTPOutputFilePath = dummyiNSTFilesettingsModel.SFTPOutputFilePath;
                iNSTFilesettingsModel.SFTPInputFilePath = dummyiNSTFilesettingsModel.SFTPInputFilePath;
                iNSTFilesettingsModel.SFTPPort = dummyiNSTFilesettingsModel.SFTPPort;
                iNSTFilesettingsModel.SFTPUserName = dummyiNSTFilesettingsModel.SFTPUserName;
                iNSTFilesettingsModel.SFTPPassword = dummyiNSTFilesettingsModel.SFTPPassword;
                iNSTFilesettingsModel.IsSFTP = dummyiNSTFilesettingsModel.IsSFTP;
                iNSTFilesettingsModel.IsSFTPPasswordless = dummyiNSTFilesettingsModel.IsSFTPPasswordless;
                iNSTFilesettingsModel.IsRandomization = dummyiNSTFilesettingsModel.IsRandomization;
                string SFTPPasswordless = Convert.ToString(iNSTFilesettingsModel.IsSFTPPasswordless);
                // Dependent lists reload only when randomization actually changed. For example, 0
                // before and 1 after triggers the reload, while 1 before and 1 after does not.
                if (prevRandomizationState != dummyiNSTFilesettingsModel.IsRandomization) 
                {

                    // Each singleton is null-checked so that screens which were never created are
                    // skipped rather than reloaded.
                    if (InstitutionSplitInstructionViewModel.GetInstance != null)  
                    {
                        InstitutionSplitInstructionViewModel.GetInstance.LoadMemberTraderList();
                    }
                    if (ParentQuickSplitVM.GetInstance != null) 
                    {
                        ParentQuickSplitVM.GetInstance.FillBrokerList();
                    }
                    if (BrokerEmpanelmentVM.GetInstance != null)
                    {
                        BrokerEmpanelmentVM.GetInstance.EmpanelmentChangesForRandomization();
                    }

                    // After a randomization toggle, both the random cycle init flag and the broker
                    // master upload flag are cleared.
                    MemoryManager.RandomCycleIntiFlg = false;
                    UtilityLoginDetails.GETInstance.BrokerMasterUpload = false;
                }

                // A randomization value of 1 sets IsUpdateSplitInstruction, and any other value,
                // such as 0, clears it.
                if (iNSTFilesettingsModel.IsRandomization == 1)
                {
                    InstitutionSplitInstructionViewModel.GetInstance.IsUpdateSplitInstruction = true;
                }
                else {
                    InstitutionSplitInstructionViewModel.GetInstance.IsUpdateSplitInstruction = false;
                }
                // The execution times are read from the open settings window's text boxes, not
                // from the model. They are written to the INI file, and the timers restarted, only
                // when that window is open.
                InstFileSettings inst = Application.Current.Windows.OfType<InstFileSettings>().FirstOrDefault();
                if (inst != null)
                {
                    // Both times go under the "INST File Time" section, and the file is saved to
                    // INSTINIPath before StartInstTimers is called.
                    MainWindowVM.parserINST.AddSetting("INST File Time", "AutoExecStartTime", inst.ExecutionStartTimeTextFile.Text.ToString());
                    MainWindowVM.parserINST.AddSetting("INST File Time", "AutoExecEndTime", inst.ExecutionEndTimeTextFile.Text.ToString());
                    MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                    MemoryManager.StartInstTimers();
                }

            }
            else
            {
                // On a nonzero reply code nothing is copied, so the staged dummy values stay
                // unapplied and the live settings are unchanged.
                MessageBox.Show("Error saving settings: " + eInstitutionSettingsResponse.ReplyText, "Done",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Processes the request for broker limits.
        /// </summary>
        /// <param name="eInstituteBrokerLimitsRequest">The e institute broker limits request.</param>
        public void ProcessEInstituteBrokerLimitsRequest(EInstituteBrokerLimitsRequest eInstituteBrokerLimitsRequest)
        {
            // The timestamp is cleared before sending, as for the settings request.
            eInstituteBrokerLimitsRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory(eInstituteBrokerLimitsRequest);
        }

        public void ProcessMISReportResponse(EINSTMISResponse eInstitutionMISResponse)
        {
        }

        public void ApplicationEODBODRequest(EApplicationEODBODRequest eApplicationEODBODRequest)
        {
            // Unlike most requests here, this one is sent with its LocalTimeStamp left as the
            // caller set it.
            SenderController.GetInstance.CheckAvailableMemory(eApplicationEODBODRequest);
        }

        public void ApplicationEODBODResponse(EApplicationEODBODReply eApplicationEODBODReply)
        {
            // All five schedule fields are copied before FirstClickWindow is called, so that
            // method works with the values from this reply.
            MISReportsVM.GetInstance.NextTrading = eApplicationEODBODReply.NextTrading;
            MISReportsVM.GetInstance.BODStartTime = eApplicationEODBODReply.BODStartTime;
            MISReportsVM.GetInstance.EODStartTime = eApplicationEODBODReply.EODStartTime;
            MISReportsVM.GetInstance.SessionStartTime = eApplicationEODBODReply.SessionStartTime;
            MISReportsVM.GetInstance.SessionEndTime = eApplicationEODBODReply.SessionEndTime;
            MISReportsVM.GetInstance.FirstClickWindow();
        }

        public void ProcessEInstituteBrokerLimitsResponse(EInstituteBrokerLimitsResponse eInstituteBrokerLimitsResponse)
        {
            // The limit management screen receives every reply, whatever its reply code. The
            // broker updates below run only for reply code 0 and message tag 0, and only when
            // broker empanelment memory exists.
            LimitManagementVM.GetInstance.ProcessLimitManagementResponse(eInstituteBrokerLimitsResponse);

            if (eInstituteBrokerLimitsResponse.ReplyCode == 0 &&
                    eInstituteBrokerLimitsResponse.MessageTag == 0 &&
                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
            {
                // Each empanelled broker takes its daily limit by type: type 1 gets
                // DailyInstBroker and type 2 gets DailyNonInstBroker. Brokers of any other type
                // keep their current ValueLimit but still go through the trader mapping below.
                foreach (var BrokerDetails in MainWindowVM.GetInstance.BrokerEmpanelmentMemory) //For each ID in BrokerEmpanelment model
                {
                    if (BrokerDetails.Value.EmpaneledBrokerType == 1) //If instution broker then take inst limit from response
                    {
                        BrokerDetails.Value.ValueLimit = eInstituteBrokerLimitsResponse.DailyInstBroker;

                    }
                    if (BrokerDetails.Value.EmpaneledBrokerType == 2) //If noninstution broker then take non inst limit from response
                    {
                        BrokerDetails.Value.ValueLimit = eInstituteBrokerLimitsResponse.DailyNonInstBroker;
                    }
                    // The Any check skips the loop when no mapped trader matches. Inside the loop,
                    // break stops at the first match, so only the first mapped trader with that
                    // member id is updated.
                    if (DealerTraderViewModel.GetInstance.MappedTraderList.Any(x => x.UserMemberId == BrokerDetails.Value.BrokerId)) //Dealer trader view mapping
                    {
                        int i = 0;
                        
                        for (i = 0; i <= DealerTraderViewModel.GetInstance.MappedTraderList.Count - 1; i++)
                        {
                            if (DealerTraderViewModel.GetInstance.MappedTraderList[i].UserMemberId == BrokerDetails.Value.BrokerId)
                            {
                                // The trader's balance moves by the same amount as the limit.
                                // Example: broker limit 500, trader limit 300 and balance 100 give
                                // a difference of 200, so the trader ends with limit 500 and
                                // balance 300. A lowered limit gives a negative difference and
                                // reduces the balance.
                                double DiffLimit = BrokerDetails.Value.ValueLimit - DealerTraderViewModel.GetInstance.MappedTraderList[i].ValueLimit;
                                DealerTraderViewModel.GetInstance.MappedTraderList[i].ValueLimit = BrokerDetails.Value.ValueLimit;
                                DealerTraderViewModel.GetInstance.MappedTraderList[i].BalancedLimit += DiffLimit;
                                break;
                            }
                        }
                    }
                }
                // The mapped dealers grid is refreshed so the limits changed in the loop above
                // appear on an open Dealer Trader window.
                DealerTraderView DealerTraderScreen = Application.Current.Windows.OfType<DealerTraderView>().FirstOrDefault(); // Dealer Trader View
                if (DealerTraderScreen != null)
                {
                    if (DealerTraderScreen.CustomDataGridMappedDealers.Items != null)
                    {
                        DealerTraderScreen.CustomDataGridMappedDealers.Items.Refresh();
                    }
                }
                // BrokerLimitsVM and ParentQuickSplitVM are refreshed only when their static
                // window field is set.
                if (BrokerLimitsVM.mWindow != null)
                {
                    BrokerLimitsVM.GetInstance.BrokerLimitsDataCollection();
                }
                if(ParentQuickSplitVM.mWindow != null)
                {
                    ParentQuickSplitVM.GetInstance.UpdateLimits();
                }
            }

        }

        public void ProcessAcceptRejectInstructionAcknowledementUMSRequest(ETraderSplitInstructionRequest eSplitInstructionDetailsUMS)
        {
            // This and the next method pass the request on as is, without touching its timestamp.
            SenderController.GetInstance.CheckAvailableMemory(eSplitInstructionDetailsUMS);
        }

        public void ProcessGetTradeFromTraderRequest(EInstituteInstructionTradeRequest eInstituteInstructionTradeRequest)
        {
            SenderController.GetInstance.CheckAvailableMemory(eInstituteInstructionTradeRequest);
        }

        internal static void ProcessPersonalDownloadParentInstructionRequest(EInstitutePersonalDownloadParentInstructionRequest eInstitutePersonalDownloadParentInstructionRequest)
        {
            // The timestamp is cleared before sending. The status message is shown after the
            // request has been passed to the sender.
            eInstitutePersonalDownloadParentInstructionRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory(eInstitutePersonalDownloadParentInstructionRequest);
            // The message text depends on the tag: tag 9999 shows the "Info" text, and any other
            // tag shows the "PD" text. Both use code 4041.
            if (eInstitutePersonalDownloadParentInstructionRequest.MessageTag == 9999)
                CommonMessagingWindowVM.CMWDisplayINSTMessage("Parent Instruction Info Request Sent", "Req", "4041");
            else
                CommonMessagingWindowVM.CMWDisplayINSTMessage("Parent Instruction PD Request Sent", "Req", "4041");

        }

        internal static void ProcessPersonalDownloadSplitInstructionRequest(EInstitutePersonalDownloadSplitInstructionRequest eInstitutePersonalDownloadSplitInstructionRequest)
        {
            eInstitutePersonalDownloadSplitInstructionRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory(eInstitutePersonalDownloadSplitInstructionRequest);
            // For tag 9999 the request is still sent, but no status message is shown.
            if (eInstitutePersonalDownloadSplitInstructionRequest.MessageTag == 9999)
                return;
            else
                CommonMessagingWindowVM.CMWDisplayINSTMessage("Split Instruction PD Request Sent", "Req", "4042");

        }

        internal static void ProcessInstitueParentAllocationRequest(ParentInstructionModel objAllocationParent,ParentInstructionModel objParentModeltoETI,
            MainInstructionModel objAllocationSplit,string screen)
        {
            // Screen "P" fills the request from objAllocationParent, with -1 for the member,
            // trader and split ids. Any other screen value fills it from objAllocationSplit and
            // from the member and trader stored in SplitInstructionMemory under its split id.
            EOTParentAllocationRequest eInstituteParentAllocationRequest = new EOTParentAllocationRequest();
            // The screen value is stored in the shared LastAllocationScreen field before the
            // request is built.
            LastAllocationScreen = screen;
            int splitid = 0;
            if(screen=="P")
            {
                eInstituteParentAllocationRequest.TargetMember = -1;
                eInstituteParentAllocationRequest.TargetTrader = -1;
            }
            else
            {
                // SplitIDcol is converted to an int and used as the key into
                // SplitInstructionMemory, so it must hold a number that is present in that memory.
                splitid = Convert.ToInt32(objAllocationSplit.SplitIDcol);
                eInstituteParentAllocationRequest.TargetMember = MainWindowVM.GetInstance.SplitInstructionMemory[splitid].MemberID;
                eInstituteParentAllocationRequest.TargetTrader = MainWindowVM.GetInstance.SplitInstructionMemory[splitid].TraderID;
            }
            eInstituteParentAllocationRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
            eInstituteParentAllocationRequest.SourceTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
            // The random key and sequence number are sent as 0, with one record and DeleteorNot
            // set to 1.
            eInstituteParentAllocationRequest.RandomKey = 0;
            eInstituteParentAllocationRequest.SequenceNo = 0;
            eInstituteParentAllocationRequest.LocalTimeStamp = string.Empty;
            eInstituteParentAllocationRequest.NoOfRecords = 1;
            eInstituteParentAllocationRequest.DeleteorNot = 1;
            // The tag is 45 for the parent screen and 25 for the split screen.
            if (screen == "P")
                eInstituteParentAllocationRequest.MessageTag = 45;
            else
                eInstituteParentAllocationRequest.MessageTag = 25;
            if (screen == "P")
                eInstituteParentAllocationRequest.SplitInstructionID = -1;
            else
                eInstituteParentAllocationRequest.SplitInstructionID = splitid;
            if(screen=="P")
                eInstituteParentAllocationRequest.ParentInstructionID = objAllocationParent.ParentInstructionID;
            else
                eInstituteParentAllocationRequest.ParentInstructionID = objAllocationSplit.ParentInstructionID;
            if (screen == "P")
            {
                eInstituteParentAllocationRequest.BoltMember = -1;
                eInstituteParentAllocationRequest.BoltTrader = -1;
            }
            else
            {
                // The split id is computed again in the same way, so the Bolt fields receive the
                // same member and trader as the Target fields.
                splitid = Convert.ToInt32(objAllocationSplit.SplitIDcol);
                eInstituteParentAllocationRequest.BoltMember = MainWindowVM.GetInstance.SplitInstructionMemory[splitid].MemberID;
                eInstituteParentAllocationRequest.BoltTrader = MainWindowVM.GetInstance.SplitInstructionMemory[splitid].TraderID;
            }
            if (screen == "P")
                eInstituteParentAllocationRequest.AUDFlag = objAllocationParent.AUDFlag;
            else
                eInstituteParentAllocationRequest.AUDFlag = objAllocationSplit.AUDFlag;
            eInstituteParentAllocationRequest.charFiller = string.Empty;
            // The quantity is converted to long. A parent request uses AbsoluteQuantity, and a
            // split request uses Assignedqty.
            if(screen=="P")
                eInstituteParentAllocationRequest.AllocatedQuantity = Convert.ToInt64( objAllocationParent.AbsoluteQuantity);
            else
            {
                eInstituteParentAllocationRequest.AllocatedQuantity = Convert.ToInt64(objAllocationSplit.Assignedqty);
                // The key joins parent id, scheme and split id; for example parent 101, scheme "X"
                // and split 7 give "101_X_7". The shared dictionary is updated when the request is
                // sent, before any reply arrives.
                string Key = objAllocationSplit.ParentInstructionID.ToString() + "_" + objAllocationSplit.SchemeName + "_" + objAllocationSplit.SplitIDcol;

                if (SplitAllocationVM.objFullListDict.ContainsKey(Key))
                {
                    // An existing entry takes the new quantity and is marked as submitted with
                    // AUDFlag "U". A new key is added with the split model as passed in, so its
                    // flags are not changed.
                    SplitAllocationVM.objFullListDict[Key].Assignedqty = objAllocationSplit.Assignedqty;
                    SplitAllocationVM.objFullListDict[Key].IsSubmitted = "Y";
                    SplitAllocationVM.objFullListDict[Key].AUDFlag = "U";
                }
                else
                {
                    SplitAllocationVM.objFullListDict.Add(Key, objAllocationSplit);
                    SplitAllocationVM.objFullListDict[Key].Assignedqty = objAllocationSplit.Assignedqty;
                }
            }
            
            if (screen == "P")
                eInstituteParentAllocationRequest.SchemeName = objAllocationParent.SchemeName;
            else
                eInstituteParentAllocationRequest.SchemeName = objAllocationSplit.SchemeName;
            // The filler fields are set to -1, and the character filler to an empty string.
            eInstituteParentAllocationRequest.IntFiller1 = -1;
            eInstituteParentAllocationRequest.ShortFiller1 = -1;
            eInstituteParentAllocationRequest.LongFiller1 = -1;
            eInstituteParentAllocationRequest.charFiller1 = string.Empty;
            // The request is sent only after every field above has been set.
            SenderController.GetInstance.CheckAvailableMemory(eInstituteParentAllocationRequest);
            
            // The status entry uses code 4051 on both paths, with the parent model or the split
            // model depending on the screen.
            if (screen == "P")
            {
                CommonMessagingWindowVM.CMWParentAllocation(objAllocationParent, "Req", "4051");
            }
            else
            {
                CommonMessagingWindowVM.CMWSplitAllocation(objAllocationSplit, "Req", "4051");
            }
        }
        public void ProcessInstitueParentAllocationResponse(EOTParentAllocationResponse eInstituteParentAllocationResponse, string screen)
        {
            // Screen "P" raises AllocationReceived, and any other value raises SplitReceived, both
            // with the text "Allocation". The null-conditional call means a reply is dropped
            // silently when the event has no subscribers.
            if (screen == "P")
                AllocationReceived?.Invoke(eInstituteParentAllocationResponse, "Allocation");
            else
                SplitReceived?.Invoke(eInstituteParentAllocationResponse, "Allocation");


        }



        internal static void ProcessPersonalDownloadParentAllocationRequest(EInstitutePersonalDownloadParentAllocationRequest eEInstitutePersonalDownloadParentAllocationRequest)
        {
            // The timestamp is cleared before sending, and the status message uses code 4061.
            eEInstitutePersonalDownloadParentAllocationRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory(eEInstitutePersonalDownloadParentAllocationRequest);
            CommonMessagingWindowVM.CMWDisplayINSTMessage("Allocation PD Request Sent", "Req", "4061");
        }

        public void ProcessCustomReportRequest(EInstitutionCustomReportRequest eInstitutionCustomReportRequest)
        {
            // Save stays disabled from the moment the request is sent until a custom report reply
            // re-enables it.
            ReportColumnEditorVM.SaveEnabled = false;
            eInstitutionCustomReportRequest.LocalTimeStamp = string.Empty;
            // The request is passed to the sender with its timestamp cleared.
            SenderController.GetInstance.CheckAvailableMemory(eInstitutionCustomReportRequest);
            
        }

        public void ProcessCustomReportResponse(EInstitutionCustomReportResponse eInstitutionCustomReportResponse)
        {

            // Save is re-enabled on every reply, before the reply code is checked, so a failed
            // save also unlocks the button.
            ReportColumnEditorVM.SaveEnabled = true;
            // The flag arrives as numeric text and is turned into its character. For example, "65"
            // becomes 65, then 'A', then "A". Non-numeric text would make Convert.ToInt32 throw.
            eInstitutionCustomReportResponse.AUDFlag = Convert.ToChar(Convert.ToInt32(eInstitutionCustomReportResponse.AUDFlag)).ToString();
            // Reply code 0 with flag A saves the report, then repopulates the editor window and
            // reloads the report list, all before the reply text is stored.
            if (eInstitutionCustomReportResponse.ReplyCode == 0 && eInstitutionCustomReportResponse.AUDFlag== "A" )
            {
                ReportColumnEditorVM.GetInstance.SaveAfterResponse(true, eInstitutionCustomReportResponse.ReplyText);
                ReportColumnEditorVM.GetInstance.PopulateReportWindow();
                GenarateCustomReportVM.GetInstance.LoadReports();
                ReportColumnEditorVM.ReplyMessageReport = eInstitutionCustomReportResponse.ReplyText;
                
            }
            else if (eInstitutionCustomReportResponse.ReplyCode == 1 && eInstitutionCustomReportResponse.AUDFlag == "A")
            {
                ReportColumnEditorVM.ReplyMessageReport = "Report Name already exists made by other dealer!";
            }
            else if (eInstitutionCustomReportResponse.ReplyCode == 0 && eInstitutionCustomReportResponse.AUDFlag == "U")
            {
                ReportColumnEditorVM.ReplyMessageReport = eInstitutionCustomReportResponse.ReplyText;
                ReportColumnEditorVM.GetInstance.UpdateAfterResponse(true);
            }
            else if (eInstitutionCustomReportResponse.ReplyCode == 0 && eInstitutionCustomReportResponse.AUDFlag == "D")
            {
                ReportColumnEditorVM.ReplyMessageReport = eInstitutionCustomReportResponse.ReplyText;
                ReportColumnEditorVM.GetInstance.DeleteAfterResponse(true);
            }
            else
            {
                // In every other case only the reply text is stored. A failed delete is also
                // reported to the editor with false, while a failed add or update is not.
                ReportColumnEditorVM.ReplyMessageReport = eInstitutionCustomReportResponse.ReplyText;
                if (eInstitutionCustomReportResponse.AUDFlag == "D")
                    ReportColumnEditorVM.GetInstance.DeleteAfterResponse(false);
            }
        }

        internal void ProcessInstituteTraderTradeRequest(EInstituteTraderTradeRequest oEInstituteTraderTradeRequest)
        {
            // This request is passed on unchanged.
            SenderController.GetInstance.CheckAvailableMemory(oEInstituteTraderTradeRequest);
        }

        internal void ProcessInstituteFirstLastTrade(FirstLastTradeStatusRequest oFirstLastTradeStatusReq)
        {
            // This request is passed on unchanged.
            SenderController.GetInstance.CheckAvailableMemory(oFirstLastTradeStatusReq);
        }

        public static void OtherTerminalOrderRequest(EOtherTerminalOrderRequest objOtherTerminalOrderRequest)
        {
            // This request is passed on unchanged. The method is static, so it can be called
            // without a processor instance.
            SenderController.GetInstance.CheckAvailableMemory(objOtherTerminalOrderRequest);
        }
    }
}
