/*
 * Handles incoming chat traffic and the institution's broker empanelment request/response cycle,
 * sharing state through the singletons MainWindowVM, ChatWindowVM, BrokerEmpanelmentVM and
 * UtilityLoginDetails. ProcessUMSChatResponse and ProcessPDUMSChatResponse turn each chat message
 * into a ChatWindowModel and file it in MainWindowVM's ChatDictionary, keyed by a concatenation of
 * member and trader numbers. The UMS path also reorders the chat user lists and keeps the
 * selection. The two request methods clear LocalTimeStamp and pass the message to
 * SenderController's CheckAvailableMemory. ProcessInstituteBrokerEmpanelmentResponse counts each
 * reply and calls ProcessBrokerEmpanelmentRequest again while the counter is below
 * BrokerEmpList.Count; once the counts match, it finishes the batch, reloads the chat users and
 * sends a dealer-mapped-trader request.
 */
using CommonFrontEnd.View;
using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.ViewModel;
using System;
using CommonFrontEnd.Global;
using System.Collections.Generic;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.SharedMemories;
using System.Windows;
using System.Globalization;
using System.IO;

namespace CommonFrontEnd.Processor.INST
{
    public partial class INSTAuthenticationProcessor : BaseRequest
    {
        #region Processor Methods

        /// <summary>
        /// Method to process Chat Messages for UMS
        /// </summary>
        /// <param name="eInstChatRequestUMS"></param>
        public void ProcessUMSChatResponse(InstChatRequestUMS eInstChatRequestUMS)
        {
            try
            {
                 // Captured before the lists are reordered below, so the same user can be assigned
                 // back to SelectedUser after a sender is moved to the top.
                 UserChatModel temp = ChatWindowVM.GetInstance.SelectedUser;
                if (eInstChatRequestUMS != null)
                {
                    ChatWindowModel chatWindowModel = new ChatWindowModel();
                    chatWindowModel.Text = eInstChatRequestUMS.ChatMessage;
                    // ParseExact accepts only the "dd-MM-yyyy HH:mm:ss" layout, and only hours and
                    // minutes are kept, so a time part of 14:07:31 shows as "14:07". Any other
                    // layout throws FormatException; the catch below logs it and the message is
                    // neither stored nor shown.
                    chatWindowModel.Time = DateTime.ParseExact(eInstChatRequestUMS.ChatMessageTimeStamp, "dd-MM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString("HH:mm");
                    // "0" marks a message received from the other party; ProcessPDUMSChatResponse
                    // uses "1" for messages whose source member is this institution.
                    chatWindowModel.ChatFlag = "0";
                    // The key is target member and trader, then source member and trader, with no
                    // separator; target 12/3 and source 45/6 give "123456".
                    // ProcessPDUMSChatResponse builds the key for the institution's own messages
                    // source-first, so both directions of one conversation end up under the same
                    // key.
                    chatWindowModel.ChatSourceTarget = Convert.ToString(eInstChatRequestUMS.TargetMember.ToString() + eInstChatRequestUMS.TargetTrader.ToString() + eInstChatRequestUMS.SourceMember.ToString() + eInstChatRequestUMS.SourceTrader.ToString());
                    if (ChatWindowVM.GetInstance.SelectedUser != null)
                    {
                        UserChatModel uchatSelectedUser = ChatWindowVM.GetInstance.SelectedUser;
                        // UserMemberId has the form "member-trader", for example "45-6". The
                        // message is added to the visible ChatWindowModelList only when the open
                        // conversation is with this sender; otherwise it is only stored in the
                        // dictionary.
                        if (uchatSelectedUser.UserMemberId == eInstChatRequestUMS.SourceMember.ToString() + "-" + eInstChatRequestUMS.SourceTrader.ToString())
                        {
                            ChatWindowVM.ChatWindowModelList.Add(chatWindowModel);
                        }
                    }

                    // The first message for a key creates its list, and later messages are
                    // appended, so the dictionary keeps the full history of each conversation in
                    // arrival order.
                    if (!(MainWindowVM.GetInstance.ChatDictionary.ContainsKey(chatWindowModel.ChatSourceTarget)))
                    {
                        List<ChatWindowModel> chatWindowModelList = new List<ChatWindowModel>();
                        chatWindowModelList.Add(chatWindowModel);
                        MainWindowVM.GetInstance.ChatDictionary.Add(chatWindowModel.ChatSourceTarget, chatWindowModelList);
                    }
                    else
                    {

                        MainWindowVM.GetInstance.ChatDictionary[chatWindowModel.ChatSourceTarget].Add(chatWindowModel);
                    }

                    // foreach exposes no position, so index follows the loop by hand for RemoveAt
                    // and Insert. The break right after the move ends the enumeration before it
                    // can continue over the changed collection.
                    int index = 0;

                    foreach (UserChatModel user in ChatWindowVM.UsersList)
                    {
                        if (user.ChatSourceTarget == chatWindowModel.ChatSourceTarget)
                        {
                            // ChatUMSmessage is true while the list is reordered and the selection
                            // is set, and false again afterwards in both branches.
                            ChatWindowVM.GetInstance.ChatUMSmessage = true;
                            UserChatModel temp1 = ChatWindowVM.UsersList[index];
                            ChatWindowVM.UsersList.RemoveAt(index);
                            // The matching user is moved to the top of UsersList, and
                            // highlightFlag is set to "0" on that entry.
                            ChatWindowVM.UsersList.Insert(0, temp1);
                            ChatWindowVM.UsersList[0].highlightFlag = "0";
                            // If a user was already selected, the selection captured in temp is
                            // restored. Otherwise the sender becomes the selection, and temp is
                            // updated so the InstrAcceptedUsersList pass below keeps that same
                            // user.
                            if (ChatWindowVM.GetInstance.SelectedUser != null)
                            {
                                ChatWindowVM.GetInstance.SelectedUser = temp;
                                ChatWindowVM.GetInstance.ChatUMSmessage = false;
                            }
                            else
                            {
                                ChatWindowVM.GetInstance.ChatUMSmessage = true;
                                ChatWindowVM.GetInstance.SelectedUser = ChatWindowVM.UsersList[0];
                                temp = ChatWindowVM.GetInstance.SelectedUser;
                                ChatWindowVM.GetInstance.ChatUMSmessage = false;
                            }
                            break;
                        }
                        index++;
                    }

                    // Institution terminals also keep InstrAcceptedUsersList, which is reordered
                    // with the same rules and uses its own position counter.
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                    {
                        int index2 = 0;
                        foreach (UserChatModel user in ChatWindowVM.InstrAcceptedUsersList)
                        {
                            if (user.ChatSourceTarget == chatWindowModel.ChatSourceTarget)
                            {
                                ChatWindowVM.GetInstance.ChatUMSmessage = true;
                                UserChatModel temp1 = ChatWindowVM.InstrAcceptedUsersList[index2];
                                ChatWindowVM.InstrAcceptedUsersList.RemoveAt(index2);
                                ChatWindowVM.InstrAcceptedUsersList.Insert(0, temp1);
                                ChatWindowVM.InstrAcceptedUsersList[0].highlightFlag = "0";
                                if (ChatWindowVM.GetInstance.SelectedUser != null)
                                {
                                    ChatWindowVM.GetInstance.SelectedUser = temp;
                                    ChatWindowVM.GetInstance.ChatUMSmessage = false;

                                }
                                else
                                {
                                    ChatWindowVM.GetInstance.ChatUMSmessage = true;
                                    ChatWindowVM.GetInstance.SelectedUser = ChatWindowVM.InstrAcceptedUsersList[0];
                                    temp = ChatWindowVM.GetInstance.SelectedUser;
                                    ChatWindowVM.GetInstance.ChatUMSmessage = false;
                                }
                                break;
                            }
                            index2++;
                        }
                    }
                    // Called for every message that reaches this point, even when no user in
                    // either list matched the key.
                    MainWindowVM.GetInstance.ChatWindow();
                }
            }
            catch (Exception exception)
            {
                // Any failure, including an unparsable timestamp, is logged with -1. The message
                // is then dropped, and the list moves already made stay in place.
                ExceptionUtility.LogError(exception, -1);

            }
        }


        /// <summary>
        /// Method to process Chat Messages for PDUMS
        /// </summary>
        /// <param name="eInstChatResponsePDUMS"></param>
        public void ProcessPDUMSChatResponse(InstChatPDUMSRepeat eInstChatResponsePDUMS)
        {
            try
            {
                if (eInstChatResponsePDUMS != null)
                {
                    // A message whose source member is this institution's InstId is one it sent
                    // itself. Such a message is stored with flag "1" and a source-first key, and
                    // it is not added to ChatList.
                    if (eInstChatResponsePDUMS.SourceMember == UtilityLoginDetails.GETInstance.InstId)
                    {
                        ChatWindowModel chatWindowModel = new ChatWindowModel();
                        chatWindowModel.Text = eInstChatResponsePDUMS.ChatMessage;
                        chatWindowModel.Time = DateTime.ParseExact(eInstChatResponsePDUMS.ChatMessageTimeStamp, "dd-MM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString("HH:mm");
                        chatWindowModel.ChatFlag = "1";
                        chatWindowModel.ChatSourceTarget = Convert.ToString(eInstChatResponsePDUMS.SourceMember.ToString() + eInstChatResponsePDUMS.SourceTrader.ToString() + eInstChatResponsePDUMS.TargetMember.ToString() + eInstChatResponsePDUMS.TargetTrader.ToString());
                        if (!(MainWindowVM.GetInstance.ChatDictionary.ContainsKey(chatWindowModel.ChatSourceTarget)))
                        {
                            List<ChatWindowModel> chatWindowModelList = new List<ChatWindowModel>();
                            chatWindowModelList.Add(chatWindowModel);
                            MainWindowVM.GetInstance.ChatDictionary.Add(chatWindowModel.ChatSourceTarget, chatWindowModelList);
                        }
                        else
                        {
                            MainWindowVM.GetInstance.ChatDictionary[chatWindowModel.ChatSourceTarget].Add(chatWindowModel);
                        }
                    }
                    else
                    {
                        ChatWindowModel chatWindowModel = new ChatWindowModel();
                        chatWindowModel.Text = eInstChatResponsePDUMS.ChatMessage;
                        chatWindowModel.Time = DateTime.ParseExact(eInstChatResponsePDUMS.ChatMessageTimeStamp, "dd-MM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString("HH:mm");
                        chatWindowModel.ChatFlag = "0";
                        chatWindowModel.ChatSourceTarget = Convert.ToString(eInstChatResponsePDUMS.TargetMember.ToString() + eInstChatResponsePDUMS.TargetTrader.ToString() + eInstChatResponsePDUMS.SourceMember.ToString() + eInstChatResponsePDUMS.SourceTrader.ToString());
                        // Only messages from other parties are also appended to MainWindowVM's
                        // ChatList, in addition to the per-conversation dictionary.
                        MainWindowVM.GetInstance.ChatList.Add(chatWindowModel);
                        if (!(MainWindowVM.GetInstance.ChatDictionary.ContainsKey(chatWindowModel.ChatSourceTarget)))
                        {
                            List<ChatWindowModel> chatWindowModelList = new List<ChatWindowModel>();
                            chatWindowModelList.Add(chatWindowModel);
                            MainWindowVM.GetInstance.ChatDictionary.Add(chatWindowModel.ChatSourceTarget, chatWindowModelList);
                        }
                        else
                        {
                            MainWindowVM.GetInstance.ChatDictionary[chatWindowModel.ChatSourceTarget].Add(chatWindowModel);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionUtility.LogError(exception, -1);

            }
        }



        /// <summary>
        /// Method to process Chat Messages
        /// </summary>
        internal static void ProcessChatMessageRequest(InstChatRequest eInstChatRequest)
        {
            // Because the method is static, it can be called without a processor instance.
            // LocalTimeStamp is cleared before the message is handed to CheckAvailableMemory.
            eInstChatRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory(eInstChatRequest);
        }

        /// <summary>
        /// Method to Process Institute Broker Empanelment Request
        /// </summary>
        /// <param name="eInstituteBrokerEmpanelmentRequest"></param>
        public void ProcessInstituteBrokerEmpanelmentRequest(EInstituteBrokerEmpanelmentRequest eInstituteBrokerEmpanelmentRequest)
        {
            eInstituteBrokerEmpanelmentRequest.LocalTimeStamp = string.Empty;
            // The broker ID of the request being sent is kept in EmpanelBrokerId. Case 0 of the
            // response handler combines it with the reply's SourceMember to find the memory entry,
            // so a reply is always matched against the most recently sent ID.
            UtilityLoginDetails.GETInstance.EmpanelBrokerId = eInstituteBrokerEmpanelmentRequest.BrokerID;
            // Requests sent while an auto upload or a mark-file pass is running are not counted.
            // totalSubmittedRequest is later compared with BrokerEmpList.Count to detect that the
            // batch is complete.
            if (!BrokerEmpanelmentVM.AutoUploadSubmitStatus && !BrokerEmpanelmentVM.MarkFileUploadStatus)
            {
                BrokerEmpanelmentVM.GetInstance.totalSubmittedRequest = BrokerEmpanelmentVM.GetInstance.totalSubmittedRequest + 1;
            }
            SenderController.GetInstance.CheckAvailableMemory(eInstituteBrokerEmpanelmentRequest);
        }
        /// <summary>
        /// Method to Process Institute Broker Empanelment Response
        /// </summary>
        /// <param name="eInstituteBrokerEmpanelmentResponse"></param>
        public void ProcessInstituteBrokerEmpanelmentResponse(EInstituteBrokerEmpanelmentResponse eInstituteBrokerEmpanelmentResponse)
        {
            try
            {
                string currentBrokerID;
                if (eInstituteBrokerEmpanelmentResponse != null)
                {
                    BrokerEmpanelmentModel brokerEmpanelmentModel = new BrokerEmpanelmentModel();
                    // Reply code 2 rebuilds the empanelment memory from ViewSuccessCollection, and
                    // 0 records one successful broker. Any other code is treated as a system
                    // failure or as an unsuccessful request.
                    switch (eInstituteBrokerEmpanelmentResponse.ReplyCode)
                    {
                        case 2:
                            {  
                                BrokerEmpanelmentVM.GetInstance.ErrorMessage = String.Empty;
                                // If the success collection is null or empty, code 2 only clears
                                // ErrorMessage and falls through to the completion check below.
                                if (BrokerEmpanelmentVM.GetInstance.ViewSuccessCollection != null && BrokerEmpanelmentVM.GetInstance.ViewSuccessCollection.Count > 0)
                                {
                                    // The memory is emptied, or created if absent, so that
                                    // afterwards it holds exactly the rows of
                                    // ViewSuccessCollection.
                                    if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                                    {
                                        MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Clear();
                                    }
                                    else
                                    {
                                        MainWindowVM.GetInstance.BrokerEmpanelmentMemory = new Dictionary<long, BrokerEmpanelmentModel>();
                                    }

                                    foreach (BrokerEmpanelmentModel succBroker in BrokerEmpanelmentVM.GetInstance.ViewSuccessCollection)
                                    {
                                        // Each row is copied into a new model, so the entries in
                                        // memory and in BrokerEmpList are separate objects from
                                        // the view collection's rows.
                                        BrokerEmpanelmentModel BrokerInfo = new BrokerEmpanelmentModel();
                                        BrokerInfo.BrokerName = succBroker.BrokerName;
                                        BrokerInfo.BrokerId = succBroker.BrokerId;
                                        BrokerInfo.Exchange = succBroker.Exchange;
                                        BrokerInfo.strEmpaneledBrokerStatus = succBroker.strEmpaneledBrokerStatus;
                                        BrokerInfo.strEmpaneledBrokerType = succBroker.strEmpaneledBrokerType;
                                        BrokerInfo.BrokerEmpanelShortName = succBroker.BrokerEmpanelShortName;
                                        // A zero or negative ValueLimit is stored as 0; positive
                                        // limits are copied unchanged.
                                        if (succBroker.ValueLimit <= 0 )
                                        {
                                            BrokerInfo.ValueLimit = 0;
                                        }
                                        else
                                        {
                                            BrokerInfo.ValueLimit = succBroker.ValueLimit;
                                        }

                                        BrokerInfo.AUDFlag = succBroker.AUDFlag;
                                        BrokerInfo.selectedExchange = succBroker.selectedExchange;
                                        BrokerInfo.selectedBrokerType = succBroker.selectedBrokerType;
                                        BrokerInfo.selectedStatus = succBroker.selectedStatus;
                                        BrokerInfo.EmpaneledBrokerStatus = succBroker.EmpaneledBrokerStatus;
                                        BrokerInfo.EmpaneledBrokerType = succBroker.EmpaneledBrokerType;
                                        BrokerInfo.DealerID = succBroker.DealerID;
                                        BrokerInfo.strEmpaneledBrokerStatus = succBroker.strEmpaneledBrokerStatus;
                                        BrokerInfo.strEmpaneledBrokerType = succBroker.strEmpaneledBrokerType;
                                        BrokerInfo.Rank = succBroker.Rank;

                                        // In auto-upload mode each copied row is also queued in
                                        // BrokerEmpList, whose Count sets how many replies the
                                        // request loop below waits for.
                                        if (BrokerEmpanelmentVM.AutoUploadSubmitStatus)
                                        {
                                            if (BrokerEmpanelmentVM.BrokerEmpList == null)
                                            {
                                                BrokerEmpanelmentVM.BrokerEmpList = new List<BrokerEmpanelmentModel>();
                                            }
                                            BrokerEmpanelmentVM.BrokerEmpList.Add(BrokerInfo);
                                        }

                                        // The key is the decimal text of SourceMember followed by
                                        // BrokerId, parsed as a long; 1234 and 567 give 1234567.
                                        // Convert.ToInt64 throws OverflowException if the combined
                                        // digits exceed the long range. A later row with the same
                                        // key replaces an earlier one.
                                        long empBrokerID = Convert.ToInt64(eInstituteBrokerEmpanelmentResponse.SourceMember.ToString() + succBroker.BrokerId.ToString());
                                        if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                                        {
                                            if (!MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(empBrokerID))
                                            {
                                                MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Add(empBrokerID, BrokerInfo);
                                            }
                                            else
                                            {
                                                MainWindowVM.GetInstance.BrokerEmpanelmentMemory[empBrokerID] = BrokerInfo;
                                            }
                                        }

                                    }


                                    // MappedBrokerList is emptied before LoadEmpaneledBrokers runs
                                    // against the rebuilt memory.
                                    BrokerEmpanelmentVM.GetInstance.MappedBrokerList.Clear();
                                    BrokerEmpanelmentVM.GetInstance.LoadEmpaneledBrokers();
                                    // Ending a file upload sets FileUploadSubmitStatus, which the
                                    // completion block below checks to run its file-upload finish.
                                    if (BrokerEmpanelmentVM.IsFileUploaded)
                                    {
                                        BrokerEmpanelmentVM.MarkFileUploadStatus = false;
                                        BrokerEmpanelmentVM.IsFileUploaded = false;
                                        BrokerEmpanelmentVM.FileUploadSubmitStatus = true;
                                        if (BrokerEmpanelmentVM.AutoUploadSubmitStatus)
                                        {
                                            // With randomization on, Add, Delete, Upload and
                                            // Submit are switched off before the queued rows are
                                            // processed.
                                            if (iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(Enumerations.IsRandomization.True))
                                            {
                                                BrokerEmpanelmentVM.GetInstance.AddEnabled = false;
                                                BrokerEmpanelmentVM.GetInstance.DeleteEnabled = false;
                                                BrokerEmpanelmentVM.GetInstance.UploadEnabled = false;
                                                BrokerEmpanelmentVM.GetInstance.IsSubmitEnabled = false;
                                            }
                                            // With this flag cleared, requests that pass through
                                            // ProcessInstituteBrokerEmpanelmentRequest are counted
                                            // in totalSubmittedRequest again.
                                            BrokerEmpanelmentVM.AutoUploadSubmitStatus = false;
                                            BrokerEmpanelmentVM.GetInstance.ProcessBrokerEmpanelmentRequest();
                                        }

                                    }

                                    // Submit is enabled here after the block above, so this value
                                    // is the one that remains even when randomization switched it
                                    // off a few lines earlier.
                                    BrokerEmpanelmentVM.GetInstance.IsSubmitEnabled = true;
                                    // The skipped-records message is shown only when countSebi is
                                    // positive and ErrorCollection holds exactly that many
                                    // entries; any other count gets the generic success message.
                                    if(BrokerEmpanelmentVM.countSebi >0 &&  BrokerEmpanelmentVM.ErrorCollection.Count == BrokerEmpanelmentVM.countSebi)
                                      { 
                                        BrokerEmpanelmentVM.GetInstance.ErrorMessage = "Unavailable Sebi RegNo records are skipped, Please submit to save records";
                                    }
                                    else
                                    {
                                        BrokerEmpanelmentVM.GetInstance.ErrorMessage = "File Upload is successful, Please submit to save records";
                                    }

                                }

                                break;
                            }
                        case 0:
                            {
                                // A reply with MessageTag 70 sets BrokerMasterUpload the first
                                // time it is seen, and the flag stays set.
                                if (eInstituteBrokerEmpanelmentResponse.MessageTag == 70)
                                    if (!UtilityLoginDetails.GETInstance.BrokerMasterUpload) UtilityLoginDetails.GETInstance.BrokerMasterUpload = true;
                                // counter advances once per reply in case 0 and in both default
                                // branches, and it drives the loop below. totalSuccessfulRequest
                                // feeds the final summary.
                                BrokerEmpanelmentVM.GetInstance.counter++;
                                BrokerEmpanelmentVM.GetInstance.totalSuccessfulRequest = BrokerEmpanelmentVM.GetInstance.totalSuccessfulRequest + 1;
                                // The same SourceMember-plus-ID concatenation used as a key in
                                // case 2, built from the ID saved when the request was sent. It is
                                // turned into a string here and parsed back to long on each
                                // lookup.
                                currentBrokerID = Convert.ToInt64(eInstituteBrokerEmpanelmentResponse.SourceMember.ToString() + UtilityLoginDetails.GETInstance.EmpanelBrokerId.ToString()).ToString();
                                if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                                {
                                    if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(Convert.ToInt64(currentBrokerID)))
                                    {
                                        // If the key exists, the blank model created at the top is
                                        // replaced by the stored entry; otherwise the blank model
                                        // is kept.
                                        MainWindowVM.GetInstance.BrokerEmpanelmentMemory.TryGetValue(Convert.ToInt64(currentBrokerID), out brokerEmpanelmentModel);

                                    }

                                    // The dictionary is rebuilt without entries whose AUDFlag is
                                    // "D" in any letter case. ToUpper throws on an entry with a
                                    // null AUDFlag, and the catch below then reports a system
                                    // failure.
                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory = MainWindowVM.GetInstance.BrokerEmpanelmentMemory
                                                .Where(x => x.Value.AUDFlag.ToUpper() != "D")
                                                .ToDictionary(c => c.Key, c => c.Value);

                                    // The header shows the count after deleted entries have been
                                    // removed.
                                    BrokerEmpanelmentVM.GetInstance.SelectedBrokerHeader = " Empaneled Broker Count (" + MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Count.ToString() + ")";

                                    // A surviving entry has its AUDFlag cleared and its selection
                                    // removed, and takes the reply's LoginStatusCount. Traders are
                                    // marked logged on when that count is above zero, and the
                                    // entry is then written back under the same key.
                                    if (brokerEmpanelmentModel != null)
                                        if (brokerEmpanelmentModel.AUDFlag != null && brokerEmpanelmentModel.AUDFlag != "D")
                                        {
                                            brokerEmpanelmentModel.AUDFlag = String.Empty;
                                            brokerEmpanelmentModel.Isselected = false;
                                            brokerEmpanelmentModel.LoginStatusCount = eInstituteBrokerEmpanelmentResponse.LoginStatusCount;
                                            CommonFunctions.SetBrokerTradersLogOnStatus(brokerEmpanelmentModel.BrokerId, brokerEmpanelmentModel.LoginStatusCount > 0);

                                            if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
                                            {
                                                if (!MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(Convert.ToInt64(currentBrokerID)))
                                                {
                                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Add(Convert.ToInt64(currentBrokerID), brokerEmpanelmentModel);
                                                }
                                                else
                                                {
                                                    MainWindowVM.GetInstance.BrokerEmpanelmentMemory[Convert.ToInt64(currentBrokerID)] = brokerEmpanelmentModel;
                                                }
                                            }
                                        }
                                }

                                break;
                            }
                        default:
                            {
                                // An Exceptioncode reply shows the running totals as a failure
                                // message. The return skips the loop and completion checks below,
                                // so nothing more is sent from this reply.
                                if (eInstituteBrokerEmpanelmentResponse.ReplyCode == BrokerEmpanelmentVM.Exceptioncode)
                                {
                                    BrokerEmpanelmentVM.GetInstance.counter++;
                                    BrokerEmpanelmentVM.GetInstance.ErrorMessage = "System Failure Occurred : Total Submitted:" + BrokerEmpanelmentVM.GetInstance.totalSubmittedRequest.ToString()+ " Successful:" + BrokerEmpanelmentVM.GetInstance.totalSuccessfulRequest.ToString() + " Unsuccessful:" + BrokerEmpanelmentVM.GetInstance.totalUnsuccessfulRequest.ToString();
                                    return;
                                }
                                else if (eInstituteBrokerEmpanelmentResponse.ReplyCode != 0)
                                {
                                    // This branch changes the fresh model from the top of the
                                    // method, not an entry in memory, and counts the reply as
                                    // unsuccessful.
                                    BrokerEmpanelmentVM.GetInstance.counter++;
                                    brokerEmpanelmentModel.AUDFlag = String.Empty;
                                    brokerEmpanelmentModel.Isselected = false;
                                    BrokerEmpanelmentVM.GetInstance.totalUnsuccessfulRequest = BrokerEmpanelmentVM.GetInstance.totalUnsuccessfulRequest + 1;
                                }
                                break;

                            }
                    }


                    // The loop continues while counter is between 1 and BrokerEmpList.Count minus
                    // one. With five queued rows, replies one to four each call
                    // ProcessBrokerEmpanelmentRequest, and the fifth reply falls to the completion
                    // check.
                    if (BrokerEmpanelmentVM.BrokerEmpList != null && BrokerEmpanelmentVM.GetInstance.counter != 0 && BrokerEmpanelmentVM.GetInstance.counter < BrokerEmpanelmentVM.BrokerEmpList.Count)
                    {
                        BrokerEmpanelmentVM.GetInstance.ProcessBrokerEmpanelmentRequest();
                    }
                    else if (BrokerEmpanelmentVM.BrokerEmpList.Count == BrokerEmpanelmentVM.GetInstance.totalSubmittedRequest)
                    {
                        // MarkFileUploadStatus is true only for the length of the
                        // ProcessBrokerEmpanelmentRequest call, so requests passing through the
                        // request method during that call are not counted as submissions. The
                        // queue is emptied before the call.
                        if (BrokerEmpanelmentVM.FileUploadSubmitStatus)
                        {
                            BrokerEmpanelmentVM.FileUploadSubmitStatus = false;
                            BrokerEmpanelmentVM.MarkFileUploadStatus = true;
                            BrokerEmpanelmentVM.BrokerEmpList.Clear();
                            BrokerEmpanelmentVM.GetInstance.ProcessBrokerEmpanelmentRequest();
                            BrokerEmpanelmentVM.MarkFileUploadStatus = false;

                            if (BrokerEmpanelmentVM.ManualUploadSubmitStatus)
                            {
                                BrokerEmpanelmentVM.ManualUploadSubmitStatus = false;
                                // A manual upload ends with a green message that gives the file
                                // name and the empaneled broker count left in memory after
                                // deletions.
                                CommonFrontEnd.ViewModel.CommonMessagingWindowVM.ProcessMiscellaneousMessages(Path.GetFileName(BrokerEmpanelmentVM.manualFileName) + " File uploaded successfully. Empaneled Broker count : " + MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Count.ToString(), "INST", "Green");
                            }

                            // With randomization on, the editing buttons are switched off again
                            // after the file-upload finish.
                            if (iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(Enumerations.IsRandomization.True))
                            {
                                BrokerEmpanelmentVM.GetInstance.AddEnabled = false;
                                BrokerEmpanelmentVM.GetInstance.DeleteEnabled = false;
                                BrokerEmpanelmentVM.GetInstance.UploadEnabled = false;
                                BrokerEmpanelmentVM.GetInstance.IsSubmitEnabled = false;
                            }

                        }

                        // If a chat window is open, its three user lists are cleared and rebuilt
                        // through Initialize after the empanelment change.
                        ChatWindow chatWindow = (from groupwindow in Application.Current.Windows.OfType<ChatWindow>() select groupwindow).FirstOrDefault();
                        if (chatWindow != null)
                        {
                            ChatWindowVM.UsersList.Clear();
                            ChatWindowVM.UsersTempList.Clear();
                            ChatWindowVM.OriginalUsersList.Clear();
                            ChatWindowVM.GetInstance.Initialize();
                        }

                        EInstituteSelectedDealerMappedTraderRequest objEInstituteSelectedDealerMappedTraderRequest = new EInstituteSelectedDealerMappedTraderRequest();
                        // The dealer ID is the institution ID times 10000 plus the dealer number,
                        // so InstId 12 and DealerId 34 give 120034. A DealerId below 10000 keeps
                        // its digits separate from the InstId.
                        Int32 dealerId = UtilityLoginDetails.GETInstance.InstId * 10000 + UtilityLoginDetails.GETInstance.DealerId;
                        objEInstituteSelectedDealerMappedTraderRequest.MapDealerID = dealerId;
                        // Target member and trader are -1, and the message is sent with tag 4021
                        // through ProcessInstituteSelectedDealerMappedTraderRequest.
                        objEInstituteSelectedDealerMappedTraderRequest.TargetMember = -1;
                        objEInstituteSelectedDealerMappedTraderRequest.TargetTrader = -1;
                        objEInstituteSelectedDealerMappedTraderRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                        objEInstituteSelectedDealerMappedTraderRequest.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                        objEInstituteSelectedDealerMappedTraderRequest.MessageTag = 4021;
                        ProcessInstituteSelectedDealerMappedTraderRequest(objEInstituteSelectedDealerMappedTraderRequest);

                        BrokerEmpanelmentVM.GetInstance.ErrorMessage = String.Empty;
                        // The final summary replaces any earlier message, and clearing
                        // isProcessing marks the batch as finished.
                        BrokerEmpanelmentVM.GetInstance.ErrorMessage = "Total Submitted: " + BrokerEmpanelmentVM.GetInstance.totalSubmittedRequest.ToString() + " Successful: " + BrokerEmpanelmentVM.GetInstance.totalSuccessfulRequest.ToString() + " ,Unsuccessful: " + BrokerEmpanelmentVM.GetInstance.totalUnsuccessfulRequest.ToString();
                        BrokerEmpanelmentVM.isProcessing = false;
                        // Without randomization the submit-time buttons are re-enabled; with it,
                        // the buttons stay as set above and RandomCycleIntiFlg is reset in
                        // MemoryManager.
                        if (iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(Enumerations.IsRandomization.False)) BrokerEmpanelmentVM.GetInstance.EnableButtonsOnSubmit();
                        else SharedMemories.MemoryManager.RandomCycleIntiFlg = false;
                    }

                }
            }
            catch (Exception exception)
            {
                // Any exception, including key overflow or a null AUDFlag, ends processing. The
                // error is logged, isProcessing is cleared, and the buttons are re-enabled
                // whatever the randomization setting.
                BrokerEmpanelmentVM.GetInstance.ErrorMessage = "Error : System Failure cannot Process Response";
                ExceptionUtility.LogError(exception, -1);
                BrokerEmpanelmentVM.isProcessing = false;
                BrokerEmpanelmentVM.GetInstance.EnableButtonsOnSubmit();
            }
        }




        #endregion Processor Methods

    }
}
