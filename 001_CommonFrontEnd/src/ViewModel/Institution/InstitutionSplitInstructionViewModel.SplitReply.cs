/*
 * Handles the reply to a split instruction request, code 4032, for the pending request held in
 * MemoryManager.DummySplitInstructionModel, whose add, update, delete or recall action is read
 * from UtilityINST.SplitAUD. A positive reply code is a failure. Depending on the code, it shows
 * the error, releases the parent quantity that the request had reserved, offers to resend on 999
 * or 99, logs the reply, and updates quick split or bulk split status. A zero code is a success.
 * On an institution terminal it writes the outcome into MainWindowVM.SplitInstructionMemory. On
 * other terminals it writes into InstructionMemory and refreshes open screens. Both success paths
 * then log a message chosen by the action.
 */
using CommonFrontEnd.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Global;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using System.Windows.Controls;
using System.Windows.Interop;

namespace CommonFrontEnd.ViewModel.Institution
{
    public partial class InstitutionSplitInstructionViewModel : BaseViewModel
    {
        /// <summary>
        /// To process Received EInstituteSplitinstruction packet
        /// </summary>
        /// <param name="eInstituteSplitInstructionResponse"></param>
        public void OnSuccessfullResponse4032(EInstituteSplitInstructionResponse eInstituteSplitInstructionResponse)
        {
            // This runs before any reply code is checked. The quick split screen's enable flag is
            // therefore set back to true for every reply, whether it succeeded or failed, as long
            // as that window exists.
            if (ParentQuickSplitVM.mWindow != null)
            {
                ParentQuickSplitVM.GetInstance.ParentQuickSplitEnable = true;
            }
            // This stays true unless an institution terminal gets a successful recall reply for a
            // split already in SplitInstructionMemory. A false value makes the final logging
            // choose the recall messages instead of the add, update or delete ones.
            bool Isrecall = true;
            // Delete and recall replies can arrive with no pending model in place, so one is
            // created here. This lets the null check that follows pass. For add and update, a
            // missing model means the whole reply is ignored.
            if (UtilityINST.SplitAUD == "D" || UtilityINST.SplitAUD == "R")
            {
                if (MemoryManager.DummySplitInstructionModel == null)
                    MemoryManager.DummySplitInstructionModel = new MainInstructionModel();
            }
            // Everything below reads and may replace the shared dummy model. Without it, the
            // method does nothing after re-enabling the quick split screen.
            if (MemoryManager.DummySplitInstructionModel != null)
            {
                // Only positive codes count as failures. Zero goes to the success handling. A
                // negative code skips both success paths and reaches only the allocation refresh
                // (institution terminal) and the final logging.
                if (eInstituteSplitInstructionResponse.ReplyCode > 0)
                {
                    // This stays No unless the user confirms the resend prompt for 999 or 99. It
                    // is checked later so that no quick split or bulk status update is made for a
                    // request that was sent again.
                    MessageBoxResult result = MessageBoxResult.No;
                    // Bulk and quick split requests report failures through their own status
                    // updates, not a box. Codes 999 and 99 get their own yes/no prompt. A 404 is
                    // shown through ReplyMessage further down, and only when the request is not a
                    // quick split.
                    if (!MemoryManager.DummySplitInstructionModel.IsBulkSplit && !MemoryManager.DummySplitInstructionModel.IsParentQuickSplit && eInstituteSplitInstructionResponse.ReplyCode != 999 &&
                                 eInstituteSplitInstructionResponse.ReplyCode != 99 && eInstituteSplitInstructionResponse.ReplyCode != 404)
                    {
                        MessageBox.Show(eInstituteSplitInstructionResponse.ReplyText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    // This release is only for an update that is not a recall. Codes 99 and 999
                    // are left out because they release only after the user turns down the resend
                    // prompt. Code 404 is left out because it releases the full split quantity
                    // below. On a failed update, only the incremental quantity was reserved, so
                    // only that is returned. For example, raising a split from 100 to 150 releases
                    // 50.
                    if (UtilityINST.SplitAUD != "R")
                    {
                        if (MemoryManager.DummySplitInstructionModel.AUDFlag == "U")
                        {
                            if (eInstituteSplitInstructionResponse.ReplyCode != 99 && eInstituteSplitInstructionResponse.ReplyCode != 999 && eInstituteSplitInstructionResponse.ReplyCode != 404)//Update
                            {
                                // An incremental quantity of zero or less means the update
                                // reserved nothing more, so there is nothing to return.
                                if (MemoryManager.DummySplitInstructionModel.SplitIncreamentalQuantity > 0)
                                {
                                    UpdateParentQtyFromSplitActionSplit(MemoryManager.DummySplitInstructionModel.ParentInstructionID, "RELEASE", MemoryManager.DummySplitInstructionModel.SplitIncreamentalQuantity.ToString());
                                    // Every release made through
                                    // UpdateParentQtyFromSplitActionSplit in this method is
                                    // followed by this status call for the same parent ID.
                                    CommonFunctions.UpdateParentStatusNew(MemoryManager.DummySplitInstructionModel.ParentInstructionID);
                                }
                            }
                        }
                    }
                    if (eInstituteSplitInstructionResponse.ReplyCode == 999)
                    {
                        #region HA

                        // The prompt and the resend below work on the pending model as it stands,
                        // and set a few fields on it before it is sent again.
                        MainInstructionModel cInstructionModel = MemoryManager.DummySplitInstructionModel;

                        // The reply is logged to the messaging window before the prompt appears,
                        // so it is recorded whatever the user answers. This is why 999 is left out
                        // of the general logging call further down.
                        CommonMessagingWindowVM.CMWSplitINST(cInstructionModel, eInstituteSplitInstructionResponse.ReplyText, "Res", "4032");

                        string yesNo = "";
                        // Only the exact string "YES" counts as agreement. Any other return value,
                        // including an empty one, is treated as No and leads to a release.
                        yesNo = CustomMessageBoxVM.GetInstance.YesNoMessageBox(eInstituteSplitInstructionResponse.ReplyText + " Do you want to continue ?", "Warning", "MainwindowDisconnection");
                        result = yesNo == "YES" ? MessageBoxResult.Yes : MessageBoxResult.No;
                        if (result == MessageBoxResult.Yes)
                        {
                            short israndomlization = cInstructionModel.IsRandomization;
                            // The limit is the text after the first colon, with leading spaces
                            // trimmed and " Crore." removed. For example, "Limit exceeded: 12.5
                            // Crore." gives "12.5". With no colon, IndexOf returns -1 and the
                            // whole text is used.
                            cInstructionModel.ExceededLimit = (eInstituteSplitInstructionResponse.ReplyText).Substring(eInstituteSplitInstructionResponse.ReplyText.IndexOf(":") + 1).TrimStart().Replace(" Crore.", "");
                            cInstructionModel.ExceededLimitResp = 1;
                            // The resend goes out with randomization set to 2 and is routed to the
                            // reply's target member. The original randomization value is saved
                            // just above so it can be restored after sending.
                            cInstructionModel.IsRandomization = 2;
                            cInstructionModel.BoltMember = eInstituteSplitInstructionResponse.TargetMember;
                            cInstructionModel.MemberID = eInstituteSplitInstructionResponse.TargetMember;
                            EInstituteSplitInstructionProcessor.ProcessInstitueSplitInstructionRequest(cInstructionModel);
                            // The model keeps the user's original randomization setting after the
                            // resend. The add logging at the end checks IsRandomization == 1 to
                            // decide on broker handling, and that check sees this restored value.
                            cInstructionModel.IsRandomization = israndomlization;
                        }
                        else
                        {
                            // Declining a resend returns what the request had reserved. An update
                            // returns only its positive increment. Any other action returns the
                            // whole SplitQuantity. This release runs whatever UtilityINST.SplitAUD
                            // holds.
                            if (MemoryManager.DummySplitInstructionModel.AUDFlag == "U")//Update
                            {
                                if (MemoryManager.DummySplitInstructionModel.SplitIncreamentalQuantity > 0)
                                    UpdateParentQtyFromSplitActionSplit(MemoryManager.DummySplitInstructionModel.ParentInstructionID, "RELEASE", MemoryManager.DummySplitInstructionModel.SplitIncreamentalQuantity.ToString());
                            }
                            else
                                UpdateParentQtyFromSplitActionSplit(MemoryManager.DummySplitInstructionModel.ParentInstructionID, "RELEASE", MemoryManager.DummySplitInstructionModel.SplitQuantity);
                            CommonFunctions.UpdateParentStatusNew(MemoryManager.DummySplitInstructionModel.ParentInstructionID);
                        }
                        #endregion
                    }
                    if (eInstituteSplitInstructionResponse.ReplyCode == 99)
                    {
                        #region Watch List.
                        // The watch list path matches the 999 path, but the resend carries
                        // ResendRequest as the limit response and turns randomization off. It does
                        // not parse a limit out of the reply text.
                        MainInstructionModel cInstructionModel = MemoryManager.DummySplitInstructionModel;
                        CommonMessagingWindowVM.CMWSplitINST(cInstructionModel, eInstituteSplitInstructionResponse.ReplyText, "Res", "4032");
                        string yesNo = "";
                        yesNo = CustomMessageBoxVM.GetInstance.YesNoMessageBox(eInstituteSplitInstructionResponse.ReplyText + " Do you want to continue ?", "Warning", "MainwindowDisconnection");
                        result = yesNo == "YES" ? MessageBoxResult.Yes : MessageBoxResult.No;
                        if (result == MessageBoxResult.Yes)
                        {
                            short israndomlization = cInstructionModel.IsRandomization;
                            cInstructionModel.ExceededLimitResp = ResendRequest;
                            // The enum value is converted to short because IsRandomization is
                            // stored as a short. It is restored right after the request is handed
                            // to EInstituteSplitInstructionProcessor.
                            cInstructionModel.IsRandomization = Convert.ToInt16(Enumerations.IsRandomization.False);
                            cInstructionModel.BoltMember = eInstituteSplitInstructionResponse.TargetMember;
                            cInstructionModel.MemberID = eInstituteSplitInstructionResponse.TargetMember;
                            EInstituteSplitInstructionProcessor.ProcessInstitueSplitInstructionRequest(cInstructionModel);
                            cInstructionModel.IsRandomization = israndomlization;
                        }
                        else
                        {
                            // On a recall nothing was reserved by this request, so declining the
                            // resend releases nothing. It still shows the reply text.
                            if (UtilityINST.SplitAUD != "R")
                            {
                                if (MemoryManager.DummySplitInstructionModel.AUDFlag == "U")//Update
                                {
                                    if (MemoryManager.DummySplitInstructionModel.SplitIncreamentalQuantity > 0)
                                        UpdateParentQtyFromSplitActionSplit(MemoryManager.DummySplitInstructionModel.ParentInstructionID, "RELEASE", MemoryManager.DummySplitInstructionModel.SplitIncreamentalQuantity.ToString());
                                }
                                else
                                    UpdateParentQtyFromSplitActionSplit(MemoryManager.DummySplitInstructionModel.ParentInstructionID, "RELEASE", MemoryManager.DummySplitInstructionModel.SplitQuantity);
                                CommonFunctions.UpdateParentStatusNew(MemoryManager.DummySplitInstructionModel.ParentInstructionID);
                            }
                            // The reply text goes to ReplyMessage because code 99 is left out of
                            // the error box above.
                            ReplyMessage = string.Empty;
                            ReplyMessage = eInstituteSplitInstructionResponse.ReplyText;
                        }
                        #endregion
                    }
                    if (eInstituteSplitInstructionResponse.ReplyCode == 404)
                    {
                        // A 404 returns the full SplitQuantity whatever the action was, even for
                        // an update whose increment was all that had been reserved.
                        UpdateParentQtyFromSplitActionSplit(MemoryManager.DummySplitInstructionModel.ParentInstructionID, "RELEASE", MemoryManager.DummySplitInstructionModel.SplitQuantity);
                        CommonFunctions.UpdateParentStatusNew(MemoryManager.DummySplitInstructionModel.ParentInstructionID);
                    }
                    if (eInstituteSplitInstructionResponse.ReplyCode == 90)
                    {
                        // Code 90 on an update has already returned its increment in the first
                        // release block. Here the full quantity is returned only for an add that
                        // is not a recall. For example, a failed add of 200 releases 200.
                        if (UtilityINST.SplitAUD != "R" && MemoryManager.DummySplitInstructionModel.AUDFlag == "A")
                        {
                            UpdateParentQtyFromSplitActionSplit(MemoryManager.DummySplitInstructionModel.ParentInstructionID, "RELEASE", MemoryManager.DummySplitInstructionModel.SplitQuantity);
                            CommonFunctions.UpdateParentStatusNew(MemoryManager.DummySplitInstructionModel.ParentInstructionID);
                        }
                    }
                    // This logs the reply against the stored split in SplitInstructionMemory. If
                    // the reply's split ID is not in that memory, the dummy model is logged. Codes 999, 99
                    // and 404 were already logged above or are not logged here.
                    if (eInstituteSplitInstructionResponse.ReplyCode != 999 && eInstituteSplitInstructionResponse.ReplyCode != 99 && eInstituteSplitInstructionResponse.ReplyCode != 404)
                        CommonMessagingWindowVM.CMWSplitINST(MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(eInstituteSplitInstructionResponse.SplitInstructionID) ? MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID] : MemoryManager.DummySplitInstructionModel, eInstituteSplitInstructionResponse.ReplyText, "Res", "4032");
                    // For a quick split, the failure text goes to the quick split status as Dummy.
                    // This is skipped when the user agreed to resend on 999 or 99, so a request
                    // that was sent again is not marked.
                    if (MemoryManager.DummySplitInstructionModel.IsParentQuickSplit)
                    {
                        if (!(result == MessageBoxResult.Yes && (eInstituteSplitInstructionResponse.ReplyCode == 999 || eInstituteSplitInstructionResponse.ReplyCode == 99)))
                        {
                            ParentQuickSplitStatusUpdate((short)EnumParentQuickSplit.Dummy, eInstituteSplitInstructionResponse.ReplyText);
                        }
                    }
                    else if (eInstituteSplitInstructionResponse.ReplyCode == 404)
                    {
                        ReplyMessage = string.Empty;
                        ReplyMessage = eInstituteSplitInstructionResponse.ReplyText;
                    }
                    // Bulk splits follow the same rule as quick splits: a status update with the
                    // reply text, unless a 999 or 99 resend was accepted.
                    if (MemoryManager.DummySplitInstructionModel.IsBulkSplit)
                    {
                        if (!(result == MessageBoxResult.Yes && (eInstituteSplitInstructionResponse.ReplyCode == 999 || eInstituteSplitInstructionResponse.ReplyCode == 99)))
                        {
                            SplitBulkStatusUpdate((short)EnumSplitBulk.Dummy, eInstituteSplitInstructionResponse.ReplyText);
                        }
                    }
                }
                else
                {
                    // Institution terminals keep splits in SplitInstructionMemory, keyed by split
                    // instruction ID. Other terminals keep them in InstructionMemory and handle
                    // only add, update and delete.
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                    {
                        if (eInstituteSplitInstructionResponse.ReplyCode == 0)
                        {
                            if (MemoryManager.DummySplitInstructionModel == null)
                                MemoryManager.DummySplitInstructionModel = new MainInstructionModel();
                            var parentSplitInstructionScreen = Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault();
                            var instructionScreen = Application.Current.Windows.OfType<InstitutionInstructionListAcknowledgeView>().FirstOrDefault();
                            // The reply's timestamp must be convertible by Convert.ToDateTime. The
                            // display copy keeps only the 24-hour time, for example 14:05:09.
                            MemoryManager.DummySplitInstructionModel.LastUpdated = eInstituteSplitInstructionResponse.InstructionTimeStamp;
                            MemoryManager.DummySplitInstructionModel.LastUpdateInDateTimeFormat = Convert.ToDateTime(eInstituteSplitInstructionResponse.InstructionTimeStamp).ToString("HH:mm:ss");
                            // A successful add clears the entry form, except for a quick split,
                            // whose screen keeps its own fields.
                            if (UtilityINST.SplitAUD == "A")
                            {
                                if (!MemoryManager.DummySplitInstructionModel.IsParentQuickSplit)
                                {
                                    ClearFieldsOnSuccessfulSubmit();
                                }
                            }
                            MainWindowVM.dummySplitInstructionIdCount++;
                            // From here the pending model carries the split ID assigned in the
                            // reply, which is also the key used in every memory lookup below.
                            MemoryManager.DummySplitInstructionModel.SplitInstructionID = eInstituteSplitInstructionResponse.SplitInstructionID;
                            // Processing continues if either the split memory or the recall queue
                            // exists. The add path below then writes to both.
                            if (MainWindowVM.GetInstance != null && (MainWindowVM.GetInstance.SplitInstructionMemory != null || MainWindowVM.GetInstance.TempSplitInstructionMemory != null))
                            {
                                if (UtilityINST.SplitAUD == "A")
                                {
                                    MemoryManager.DummySplitInstructionModel.BoltMember = eInstituteSplitInstructionResponse.TargetMember;
                                    MemoryManager.DummySplitInstructionModel.MemberID = eInstituteSplitInstructionResponse.TargetMember;
                                    // TraderMemory is keyed by member times 100000, so a target
                                    // member of 123 looks up key 12,300,000. When found, the
                                    // dealer name fills both TraderName and MemberName.
                                    int temper = Convert.ToInt32(MemoryManager.DummySplitInstructionModel.BoltMember * 100000);
                                    // The member and trader pair is stored as text joined by a
                                    // hyphen, for example "123-4".
                                    MemoryManager.DummySplitInstructionModel.MemberTrader = MemoryManager.DummySplitInstructionModel.MemberID.ToString() + "-" + MemoryManager.DummySplitInstructionModel.TraderID.ToString();
                                    if (MainWindowVM.GetInstance.TraderMemory.ContainsKey(temper))
                                    {
                                        MemoryManager.DummySplitInstructionModel.TraderName = MemoryManager.DummySplitInstructionModel.MemberName = MainWindowVM.GetInstance.TraderMemory[temper].DealerName;
                                    }
                                    MainInstructionModel instructionModel = new MainInstructionModel();
                                    // The memory gets the object returned by ShallowCopy, not the
                                    // pending model itself, because the pending model is replaced
                                    // or reused by later requests.
                                    instructionModel = (MainInstructionModel)MemoryManager.DummySplitInstructionModel.ShallowCopy();
                                    MainWindowVM.GetInstance.SplitInstructionMemory.Add(eInstituteSplitInstructionResponse.SplitInstructionID, instructionModel);
                                    // Any status whose name contains "AR", such as ARS, qualifies.
                                    // The split is queued only when the logged-in dealer created
                                    // it, so the queue holds only this dealer's splits.
                                    if (MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InstructionStatus.ToString().Contains("AR")
                                            && UtilityLoginDetails.GETInstance.DealerId == MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].CreatedTraderBy)
                                    {
                                        // The queue is shared with other code that takes
                                        // RecallMemoryQueueLock, so the enqueue is done only while
                                        // holding that lock.
                                        lock (MainWindowVM.RecallMemoryQueueLock)//To be on safe side this queue should always be locked.
                                        {
                                            MainWindowVM.GetInstance.TempSplitInstructionMemory.Enqueue(eInstituteSplitInstructionResponse.SplitInstructionID);
                                        }
                                    }
                                    // This records which split belongs to which parent, using the
                                    // IDs from the reply rather than from the pending model.
                                    MemoryManager.UpdateParentIDSplitIdpairMemory(eInstituteSplitInstructionResponse.ParentInstructionID, eInstituteSplitInstructionResponse.SplitInstructionID);
                                    if (parentSplitInstructionScreen != null)
                                    {
                                        // The split list is reloaded only when the open parent
                                        // screen has this split's parent selected. A different
                                        // selection is left as it is.
                                        if (InstitutionParentSplitInstructionViewModel.GetInstance.SelectedParentInstruction != null && InstitutionParentSplitInstructionViewModel.GetInstance.SelectedParentInstruction.ParentInstructionID == MemoryManager.DummySplitInstructionModel.ParentInstructionID)
                                        {
                                            InstitutionParentSplitInstructionViewModel.GetInstance.LoadSplitInstructionListForSelectedParentInstruction(MemoryManager.DummySplitInstructionModel.ParentInstructionID);
                                        }
                                    }
                                    // Outside quick split, the entry form is pointed back at the
                                    // same parent with no split selected, ready for another split.
                                    if (!MemoryManager.DummySplitInstructionModel.IsParentQuickSplit)
                                    {
                                        SelectedParentInstructionId = MemoryManager.DummySplitInstructionModel.ParentInstructionID.ToString();
                                        SelectedSplitInstructionId = 0;
                                        ReplyMessage = "Submitted successfully.";
                                    }
                                }
                                else
                                {
                                    // Delete, recall and update change only entries already
                                    // stored. A reply for an unknown split ID leaves the memory
                                    // unchanged.
                                    if (MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(eInstituteSplitInstructionResponse.SplitInstructionID))
                                    {
                                        // A delete marks the stored split with "D" and the new
                                        // time, but leaves its status as it was.
                                        if (UtilityINST.SplitAUD == "D")
                                        {
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdated = MemoryManager.DummySplitInstructionModel.LastUpdated;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdateInDateTimeFormat = MemoryManager.DummySplitInstructionModel.LastUpdateInDateTimeFormat;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].AUDFlag = "D";
                                        }
                                        else if (UtilityINST.SplitAUD == "R")
                                        {
                                            // This marks the reply as a recall, which picks the
                                            // recall messages in the final logging.
                                            Isrecall = false;
                                            // A manual recall (RecallFlag set) of an added split
                                            // sets status R and returns its whole SplitQuantity to
                                            // the parent through MemoryManager.
                                            if (MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].AUDFlag == "A" && InstitutionParentSplitInstructionViewModel.GetInstance.RecallFlag)
                                            {
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InstructionStatus = InstructionStatus.R;
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.R);
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(eInstituteSplitInstructionResponse.SplitInstructionID);
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdated = MemoryManager.DummySplitInstructionModel.LastUpdated;
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdateInDateTimeFormat = MemoryManager.DummySplitInstructionModel.LastUpdateInDateTimeFormat;
                                                MemoryManager.UpdateParentQtyFromSplitAction(MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].ParentInstructionID, "RELEASE", MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].SplitQuantity.ToString());
                                            }
                                            else if (MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].AUDFlag == "A")//Autorecall
                                            {
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InstructionStatus = InstructionStatus.ARS;
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.ARS);
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(eInstituteSplitInstructionResponse.SplitInstructionID);
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdated = MemoryManager.DummySplitInstructionModel.LastUpdated;
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdateInDateTimeFormat = MemoryManager.DummySplitInstructionModel.LastUpdateInDateTimeFormat;
                                                MemoryManager.UpdateParentQtyFromSplitAction(MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].ParentInstructionID, "RELEASE", MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].SplitQuantity.ToString());
                                                MainWindowVM.AutoRecallThread.Set();
                                            }
                                            else if (MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].AUDFlag == "U")
                                            {
                                                if (MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].isSplitUpdated)
                                                {
                                                    MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].AUDFlag = "U";
                                                    MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].RequestType = "Update";
                                                }
                                                else
                                                {
                                                    MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].AUDFlag = "A";
                                                    MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].RequestType = "Add";
                                                }
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InstructionStatus = InstructionStatus.Accepted;
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.Accepted);
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(eInstituteSplitInstructionResponse.SplitInstructionID);
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdated = MemoryManager.DummySplitInstructionModel.LastUpdated;
                                                MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdateInDateTimeFormat = MemoryManager.DummySplitInstructionModel.LastUpdateInDateTimeFormat;
                                                if (MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].SplitIncreamentalQuantity > 0)
                                                {
                                                    MemoryManager.UpdateParentQtyFromSplitAction(MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].ParentInstructionID, "RELEASE", MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].SplitIncreamentalQuantity.ToString());
                                                }
                                            }
                                            // For updater member IDs of 50000 or more,
                                            // DealerMemory is keyed by member times 10000 plus
                                            // trader. For example, member 50012 and trader 3 give
                                            // 500,120,003. The short name and dealer name then
                                            // fill the display fields.
                                            if ((MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].UpdatedMemberBy >= 50000))
                                            {
                                                int tempUpdatedHRS = MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].UpdatedMemberBy * 10000 + MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].UpdatedTraderBy;
                                                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(tempUpdatedHRS))
                                                {
                                                    MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].DisplayUpdatedMemberBy = MainWindowVM.GetInstance.DealerMemory[tempUpdatedHRS].ShortName;
                                                    MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].DisplayUpdatedTraderBy = MainWindowVM.GetInstance.DealerMemory[tempUpdatedHRS].DealerName;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other action, such as an update, copies the
                                            // edited values, status and flags from the pending
                                            // model into the stored split. The request type is
                                            // taken from the AUD flag.
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].SplitIncreamentalQuantity = MemoryManager.DummySplitInstructionModel.SplitIncreamentalQuantity;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InstructionStatus = MemoryManager.DummySplitInstructionModel.InstructionStatus;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].AUDFlag = MemoryManager.DummySplitInstructionModel.AUDFlag;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].RequestType = CommonFunctions.GetAUDDetails(MemoryManager.DummySplitInstructionModel.AUDFlag);
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InstructionStatusDescription = AttributeExtentions.GetEnumDescription(MemoryManager.DummySplitInstructionModel.InstructionStatus);
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].NewInstructionStatusDescription = CommonFunctions.UpdateSplitStatusNew(eInstituteSplitInstructionResponse.SplitInstructionID);
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdated = MemoryManager.DummySplitInstructionModel.LastUpdated;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].LastUpdateInDateTimeFormat = MemoryManager.DummySplitInstructionModel.LastUpdateInDateTimeFormat;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].InternalRemarksForSplit = MemoryManager.DummySplitInstructionModel.InternalRemarksForSplit;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].ModifiedSplitQuantity = MemoryManager.DummySplitInstructionModel.ModifiedSplitQuantity;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].ModifiedConditionPrice = MemoryManager.DummySplitInstructionModel.ModifiedConditionPrice;
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].ModifiedScheme = MemoryManager.DummySplitInstructionModel.ModifiedScheme;
                                        }
                                        // The sort price is copied for every non-add action. The
                                        // condition price itself is copied only on a recall.
                                        MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].ConditionPriceSort = MemoryManager.DummySplitInstructionModel.ConditionPriceSort;
                                        if (UtilityINST.SplitAUD == "R")
                                            MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].ConditionPrice = MemoryManager.DummySplitInstructionModel.ConditionPrice;
                                        // The pending model is replaced by a copy of the stored
                                        // split. Final logging then reads the stored AUDFlag, so a
                                        // recalled update may log as recall with flag "A" or "U".
                                        MainInstructionModel Previous = null;
                                        MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(eInstituteSplitInstructionResponse.SplitInstructionID, out Previous);
                                        if (Previous != null)
                                        {
                                            MainInstructionModel kvp = new MainInstructionModel();
                                            kvp = (MainInstructionModel)Previous.ShallowCopy();
                                            // For bulk splits the pending model is kept as it is,
                                            // and no selection or message is set.
                                            if (!MemoryManager.DummySplitInstructionModel.IsBulkSplit)
                                            {
                                                MemoryManager.DummySplitInstructionModel = kvp;
                                                SelectedParentInstructionId = MemoryManager.DummySplitInstructionModel.ParentInstructionID.ToString();
                                                SelectedSplitInstructionId = 0;
                                                ReplyMessage = "Submitted successfully.";
                                            }
                                        }
                                    }
                                }
                                // The parent screen's values are refreshed for every successful
                                // institution reply that reaches this point, whatever the action.
                                if (parentSplitInstructionScreen != null)
                                {
                                    InstitutionParentSplitInstructionViewModel.GetInstance.UpdateValues();
                                }
                            }
                        }
                        // This runs for any reply code of zero or below. The refresh happens only
                        // when the allocation window is visible and shows the same parent as the
                        // split stored under the reply's ID. The two IDs are compared as strings.
                        SplitAllocationVM.objSplitallocation = Application.Current.Windows.OfType<Splitallocation>().FirstOrDefault();
                        if (SplitAllocationVM.objSplitallocation != null)
                        {
                            if (SplitAllocationVM.objSplitallocation.IsVisible)
                            {
                                if (SplitAllocationVM.GetInstance.ParentID == MainWindowVM.GetInstance.SplitInstructionMemory[eInstituteSplitInstructionResponse.SplitInstructionID].ParentInstructionID.ToString())
                                    AllocationVM.GetInstance.refreshwindow();
                            }
                        }
                    }
                    else
                    {
                        if (eInstituteSplitInstructionResponse.ReplyCode == 0)
                        {
                            // On these terminals the split ID from the reply is also the key into
                            // InstructionMemory.
                            int traderSplitID = eInstituteSplitInstructionResponse.SplitInstructionID;
                            MemoryManager.DummySplitInstructionModel.SplitInstructionID = traderSplitID;
                            MemoryManager.DummySplitInstructionModel.LastUpdated = eInstituteSplitInstructionResponse.InstructionTimeStamp;
                            MemoryManager.DummySplitInstructionModel.LastUpdateInDateTimeFormat = Convert.ToDateTime(eInstituteSplitInstructionResponse.InstructionTimeStamp).ToString("HH:mm:ss");
                            // A successful reply marks the pending instruction active for every
                            // action, before the action is checked.
                            MemoryManager.DummySplitInstructionModel.IsInstructionActive = true;

                            if (UtilityINST.SplitAUD == "A")
                            {
                                ClearFieldsOnSuccessfulSubmit();
                                // DealerMemory is keyed by member times 10000 plus trader. For
                                // example, member 1234 and trader 5 give key 12,340,005.
                                int key = MemoryManager.DummySplitInstructionModel.InstMember * 10000
                                        + MemoryManager.DummySplitInstructionModel.InstTrader;

                                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(Convert.ToInt32(key)))
                                {
                                    MemoryManager.DummySplitInstructionModel.InstShortName = MainWindowVM.GetInstance.DealerMemory[Convert.ToInt32(key)].ShortName;
                                }

                                MemoryManager.DummySplitInstructionModel.InstMemberDealer
                                = MemoryManager.DummySplitInstructionModel.InstMember.ToString() + " - "
                                + MemoryManager.DummySplitInstructionModel.InstTrader.ToString();//Refer to  - Trader Id
                                // A copy is stored, and the overrides that follow change only that
                                // stored copy, not the pending model.
                                MainInstructionModel instructionModel = new MainInstructionModel();
                                instructionModel = (MainInstructionModel)MemoryManager.DummySplitInstructionModel.ShallowCopy();
                                MainWindowVM.GetInstance.InstructionMemory.Add(traderSplitID, instructionModel);
                                // The whole split quantity starts out as pending, and is converted
                                // to long for PendingQuantity.
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].Quantity = MemoryManager.DummySplitInstructionModel.SplitQuantity;
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].PendingQuantity = Convert.ToInt64(MemoryManager.DummySplitInstructionModel.SplitQuantity);
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].InstMemberDealer
                                    = MemoryManager.DummySplitInstructionModel.InstMember.ToString() + " - "
                                    + MemoryManager.DummySplitInstructionModel.InstTrader.ToString();//Refer to  - Trader Id
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].DisplayCreatedMemberBy = MemoryManager.DummySplitInstructionModel.DisplayCreatedMemberBy;
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].DisplayCreatedTraderBy = MemoryManager.DummySplitInstructionModel.DisplayCreatedTraderBy;
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].DisplayUpdatedMemberBy = MemoryManager.DummySplitInstructionModel.DisplayUpdatedMemberBy;
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].DisplayUpdatedTraderBy = MemoryManager.DummySplitInstructionModel.DisplayUpdatedTraderBy;
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].FundManagerName = MemoryManager.DummySplitInstructionModel.FundManagerName;
                                // The price is shown with two decimals, so 101.5 becomes "101.50".
                                // The sort value is scaled by 100, giving 10150.
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].Price = string.Format("{0:0.00}", Convert.ToDecimal(MemoryManager.DummySplitInstructionModel.ConditionPrice));
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].ConditionPriceSort = (MemoryManager.DummySplitInstructionModel.ConditionPriceSort * 100);
                                // An empty Duration or Interval and a MaxVolume of "None" are all
                                // stored as "0".
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].Duration = (MemoryManager.DummySplitInstructionModel.Duration == string.Empty) ? "0" : MemoryManager.DummySplitInstructionModel.Duration.ToString();
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].Interval = (MemoryManager.DummySplitInstructionModel.Interval == string.Empty) ? "0" : MemoryManager.DummySplitInstructionModel.Interval.ToString();
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].MaxVolume = (MemoryManager.DummySplitInstructionModel.MaxVolume == "None") ? "0" : MemoryManager.DummySplitInstructionModel.MaxVolume.ToString();
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].OnBehalfDealer = MemoryManager.DummySplitInstructionModel.OnBehalfDealer;
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].AUDFlag = "A";
                                // The NSE code and ID are filled in from the matching ZALVITRO scrip
                                // code.
                                Tuple<long, string, string> tupleZALVITROGetNSEScripId = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[traderSplitID].ScripCode));
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].NSEScripCode = tupleZALVITROGetNSEScripId.Item1.ToString();
                                MainWindowVM.GetInstance.InstructionMemory[traderSplitID].NSEScripID = tupleZALVITROGetNSEScripId.Item2;
                                // The instructing member and trader are registered against the new
                                // split ID for trade handling.
                                CommonFunctions.addDealerListForTrade(MemoryManager.DummySplitInstructionModel.InstMember, MemoryManager.DummySplitInstructionModel.InstTrader, MemoryManager.DummySplitInstructionModel.SplitInstructionID);
                                var instructionscreen = Application.Current.Windows.OfType<InstitutionInstructionListView>().FirstOrDefault();
                                if (instructionscreen != null)
                                {
                                    // A row is added only when the list filter would show it,
                                    // which means the filter is Accepted or "-All-".
                                    if (InstitutionInstructionListViewModel.GetInstance.SelectedStatus == InstructionStatus.Accepted.ToString()
                                        || InstitutionInstructionListViewModel.GetInstance.SelectedStatus == "-All-")
                                    {
                                        var row = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.IndexOf(InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList
                                                .FirstOrDefault(x => x.SplitInstructionID == traderSplitID));
                                        // The row added is the pending model itself, and the shown
                                        // count is recomputed from the list.
                                        if (row < 0)//Change made so that it does not add duplicate rows to existing list.
                                        {
                                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Add(MemoryManager.DummySplitInstructionModel);
                                            InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionCount = InstitutionInstructionListViewModel.GetInstance.InstitutionInstructionList.Count;
                                        }
                                    }
                                }
                                // The form's parent selection is set to "New Parent" with no split
                                // selected, ready for a new entry.
                                SelectedParentInstructionId = null;
                                SelectedParentInstructionId = "New Parent";
                                SelectedSplitInstructionId = 0;
                                ReplyMessage = "Submitted successfully.";
                                // The list is reloaded right after the optional row add, so its
                                // contents come from that reload.
                                InstitutionInstructionListViewModel.GetInstance.LoadAllInstructions();
                                if (MainWindowVM.GetInstance.InstructionMemory != null && MainWindowVM.GetInstance.InstructionMemory.ContainsKey(traderSplitID))
                                {
                                    // Only splits stored as Accepted are offered for order
                                    // slicing. The status names are compared without regard to
                                    // case. The ID goes into the main list once, and into the
                                    // slicing screen's list only if that screen is open.
                                    if (MainWindowVM.GetInstance.InstructionMemory[traderSplitID].InstructionStatus.ToString().ToUpper() == InstructionStatus.Accepted.ToString().ToUpper())
                                    {
                                        if (!(MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.Contains(traderSplitID)))
                                        {
                                            MainWindowVM.GetInstance.OrderSlicingInstructionIdentifiers.Add(traderSplitID);
                                        }
                                        var slicinginstructionscreen = Application.Current.Windows.OfType<OrderSlicingView>().FirstOrDefault();
                                        if (slicinginstructionscreen != null)
                                        {
                                            if (!(OrderSlicingViewModel.GetInstance.InstructionIdentifierList.Contains(traderSplitID)))
                                            {
                                                OrderSlicingViewModel.GetInstance.InstructionIdentifierList.Add(traderSplitID);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (UtilityINST.SplitAUD == "U")
                            {
                                // An update changes only the pending model, not InstructionMemory,
                                // and hands it to the acknowledge list to apply. Unlike an add, it
                                // also takes OnBehalfDealer from the dealer's name.
                                ClearFieldsOnSuccessfulSubmit();
                                int key = MemoryManager.DummySplitInstructionModel.InstMember * 10000
                                        + MemoryManager.DummySplitInstructionModel.InstTrader;
                                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(Convert.ToInt32(key)))
                                {
                                    MemoryManager.DummySplitInstructionModel.InstShortName = MainWindowVM.GetInstance.DealerMemory[Convert.ToInt32(key)].ShortName;
                                    MemoryManager.DummySplitInstructionModel.OnBehalfDealer = MainWindowVM.GetInstance.DealerMemory[Convert.ToInt32(key)].DealerName;
                                }

                                MemoryManager.DummySplitInstructionModel.InstMemberDealer
                                = MemoryManager.DummySplitInstructionModel.InstMember.ToString() + " - "
                                + MemoryManager.DummySplitInstructionModel.InstTrader.ToString();//Refer to  - Trader Id

                                // The same placeholder values used for adds are normalised on the
                                // pending model before it is handed on.
                                MemoryManager.DummySplitInstructionModel.MaxVolume = (MemoryManager.DummySplitInstructionModel.MaxVolume == "None") ? "0" : MemoryManager.DummySplitInstructionModel.MaxVolume.ToString();
                                MemoryManager.DummySplitInstructionModel.Duration = (MemoryManager.DummySplitInstructionModel.Duration == string.Empty) ? "0" : MemoryManager.DummySplitInstructionModel.Duration.ToString();
                                MemoryManager.DummySplitInstructionModel.Interval = (MemoryManager.DummySplitInstructionModel.Interval == string.Empty) ? "0" : MemoryManager.DummySplitInstructionModel.Interval.ToString();
                                MemoryManager.DummySplitInstructionModel.AUDFlag = "U";
                                InstitutionInstructionListAcknowledgeViewModel.GetInstance.OnReceivingAcceptedRejectedResponse(MemoryManager.DummySplitInstructionModel);
                                SelectedParentInstructionId = null;
                                SelectedParentInstructionId = "New Parent";
                                SelectedSplitInstructionId = 0;
                                ReplyMessage = "Updated successfully.";
                            }
                            else if (UtilityINST.SplitAUD == "D")
                            {
                                traderSplitID = eInstituteSplitInstructionResponse.SplitInstructionID;
                                if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(traderSplitID))
                                {
                                    // A split in FE status keeps its status. Any other split stays
                                    // Accepted but is shown as Deleted and marked inactive.
                                    if (MainWindowVM.GetInstance.InstructionMemory[traderSplitID].InstructionStatus != InstructionStatus.FE)
                                    {
                                        MainWindowVM.GetInstance.InstructionMemory[traderSplitID].InstructionStatus = InstructionStatus.Accepted;
                                        MainWindowVM.GetInstance.InstructionMemory[traderSplitID].AUDFlag = "D";
                                        MainWindowVM.GetInstance.InstructionMemory[traderSplitID].RequestType = CommonFunctions.GetAUDDetails(MainWindowVM.GetInstance.InstructionMemory[traderSplitID].AUDFlag);
                                        MainWindowVM.GetInstance.InstructionMemory[traderSplitID].InstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.Accepted);
                                        MainWindowVM.GetInstance.InstructionMemory[traderSplitID].NewInstructionStatusDescription = AttributeExtentions.GetEnumDescription(InstructionStatus.Deleted);
                                        MainWindowVM.GetInstance.InstructionMemory[traderSplitID].IsInstructionActive = false;
                                    }
                                    // The status update runs for every stored split that a delete
                                    // reply finds, FE or not.
                                    CommonFunctions.UpdateInstructionStatus(MainWindowVM.GetInstance.InstructionMemory[traderSplitID].SplitInstructionID);
                                    MainInstructionModel Previousrecord;
                                    MainWindowVM.GetInstance.InstructionMemory.TryGetValue(eInstituteSplitInstructionResponse.SplitInstructionID, out Previousrecord);
                                    if (Previousrecord != null)
                                    {
                                        MainInstructionModel kvp = new MainInstructionModel();
                                        kvp = (MainInstructionModel)Previousrecord.ShallowCopy();
                                        // The acknowledge list receives a copy of the stored
                                        // split, not the request as it was sent. A split ID
                                        // missing from memory skips all of this, and only the
                                        // split selection is reset.
                                        MemoryManager.DummySplitInstructionModel = kvp;
                                    }
                                    InstitutionInstructionListAcknowledgeViewModel.GetInstance.OnReceivingAcceptedRejectedResponse(MemoryManager.DummySplitInstructionModel);
                                }
                                SelectedSplitInstructionId = 0;
                            }
                        }
                    }
                    // A recall with RecallFlag set logs as a manual recall and clears the flag.
                    // The next recall reply without the flag logs as an auto recall.
                    if (!Isrecall && InstitutionParentSplitInstructionViewModel.GetInstance.RecallFlag)
                    {
                        CommonMessagingWindowVM.CMWSplitINST(MemoryManager.DummySplitInstructionModel, "Split Recall Response Received", "Res", "4032");
                        InstitutionParentSplitInstructionViewModel.GetInstance.RecallFlag = false;
                    }
                    else if (!Isrecall)
                    {
                        CommonMessagingWindowVM.CMWSplitINST(MemoryManager.DummySplitInstructionModel, "Split Auto Recall Response Received", "Res", "4032");
                    }
                    else if (MemoryManager.DummySplitInstructionModel.AUDFlag == "A")
                    {
                        CommonMessagingWindowVM.CMWSplitINST(MemoryManager.DummySplitInstructionModel, "Split Add Response Received", "Res", "4032");
                        if (MemoryManager.DummySplitInstructionModel.IsParentQuickSplit)
                        {
                            // Broker randomization is set only for quick splits sent to the same
                            // broker with IsRandomization equal to 1. It uses the bolt member and
                            // member name on the model.
                            if (MemoryManager.DummySplitInstructionModel.IsRandomization == 1 && ParentQuickSplitVM.GetInstance.SelectedBroker.BrokerName.Equals(Enumerations.SendTo.Same_Broker.ToString()))
                            {
                                SetBrokerForRadnomization(MemoryManager.DummySplitInstructionModel.BoltMember, MemoryManager.DummySplitInstructionModel.MemberName);
                            }
                            ParentQuickSplitStatusUpdate((short)EnumParentQuickSplit.Error, "Error while submitting split instruction");
                        }
                        // Every add that reaches this message restarts the parent screen's split
                        // timer.
                        InstitutionParentSplitInstructionViewModel.GetInstance.StartSplitInstTimer();
                    }
                    else if (MemoryManager.DummySplitInstructionModel.AUDFlag == "U")
                    {
                        CommonMessagingWindowVM.CMWSplitINST(MemoryManager.DummySplitInstructionModel, "Split Update Response Received", "Res", "4032");
                        if (MemoryManager.DummySplitInstructionModel.IsBulkSplit)
                        {
                            SplitBulkStatusUpdate((short)EnumSplitBulk.Error, "Error while submitting split instruction");
                        }
                    }
                    else if (MemoryManager.DummySplitInstructionModel.AUDFlag == "D")
                    {
                        // A delete reply only gets its log entry here. Its status work was done in
                        // the success paths above.
                        CommonMessagingWindowVM.CMWSplitINST(MemoryManager.DummySplitInstructionModel, "Split Delete Response Received", "Res", "4032");
                    }
                }
            }
        }
    }
}
