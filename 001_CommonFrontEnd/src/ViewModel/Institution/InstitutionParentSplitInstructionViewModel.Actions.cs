/*
 * Carries out the parent/split workspace's actions on the parents and splits kept in
 * MainWindowVM's ParentInstructionMemory and SplitInstructionMemory. The selection handlers keep a
 * selection list in step with the single selected row, and choosing a parent reloads the splits of
 * every parent in that list. Each window action first primes a singleton view model
 * (InstitutionParentInstructionViewModel, InstitutionSplitInstructionViewModel, ParentQuickSplitVM
 * or SplitPriceBulkChangeVM) and only then shows or reuses its window, so the fields it opens with
 * are set before ShowWindow runs. Deletes and recalls store the outgoing request in MemoryManager
 * before it is sent, where reply handling can find what went out. Most failed checks only set
 * ReplyMessage and return without sending anything.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// The actions of the parent/split workspace: selection, new, split, quick split, modify,
    /// delete (with reason), recall, bulk change and chat, and the filters' reset.
    /// </summary>
    public partial class InstitutionParentSplitInstructionViewModel
    {
        /// <summary>Raises the change notice of the property the expression names.</summary>
        protected void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            // A lambda such as () => Title has a MemberExpression body whose member name is
            // "Title"; any other body shape raises the notice with an empty name.
            MemberExpression member = property.Body as MemberExpression;
            NotifyPropertyChanged(member == null ? string.Empty : member.Member.Name);
        }

        /// <summary>
        /// WPF hears the view's bindings of this class's statics (the buttons' visibilities)
        /// through the change event of this class itself, not BaseViewModel's.
        /// </summary>
        public static new event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };

        /// <summary>Raises the static change notice of the static property the expression names.</summary>
        protected static void NotifyStaticPropertyChanged<T>(Expression<Func<T>> property)
        {
            // Same name extraction as the instance version; the sender is null because the notice
            // concerns a static property, not an instance.
            MemberExpression member = property.Body as MemberExpression;
            StaticPropertyChanged(null, new PropertyChangedEventArgs(member == null ? string.Empty : member.Member.Name));
        }

        #region Selection
        /// <summary>The parent chosen (with the others selected) shows its splits and totals.</summary>
        private void OnSelectedParentInstructionChanged()
        {
            // Clears the old message so a new selection does not show a stale error.
            ReplyMessage = string.Empty;
            if (SelectedParentInstructionList == null)
                SelectedParentInstructionList = new List<ParentInstructionModel>();
            // When the single selected parent is not yet in the list, the list is reset to just
            // that parent; when it is already there, a multi-selection made in the grid is kept as
            // it is.
            if (SelectedParentInstruction != null && !SelectedParentInstructionList.Contains(SelectedParentInstruction))
            {
                SelectedParentInstructionList.Clear();
                SelectedParentInstructionList.Add(SelectedParentInstruction);
            }
            // Splits are loaded for the whole list, not only for SelectedParentInstruction.
            LoadMultipleSplits();
        }

        /// <summary>
        /// Keeps SelectedSplitInstructionList in step with the single selected split in the same
        /// way as for parents; delete and bulk change read that list.
        /// </summary>
        private void OnSelectedSplitInstructionChanged()
        {
            ReplyMessage = string.Empty;
            if (SelectedSplitInstructionList == null)
                SelectedSplitInstructionList = new List<MainInstructionModel>();
            if (SelectedSplitInstruction != null && !SelectedSplitInstructionList.Contains(SelectedSplitInstruction))
            {
                SelectedSplitInstructionList.Clear();
                SelectedSplitInstructionList.Add(SelectedSplitInstruction);
            }
        }

        /// <summary>The splits of every parent selected.</summary>
        private void LoadMultipleSplits()
        {
            // With no parent selected the split grid is emptied rather than left showing the
            // splits of an earlier parent.
            if (SelectedParentInstructionList != null && SelectedParentInstructionList.Count > 0)
                LoadSplitInstruction();
            else if (SplitInstructionList != null)
                SplitInstructionList.Clear();
        }

        /// <summary>Reloads the splits shown when they belong to this parent.</summary>
        public void LoadSplitInstructionListForSelectedParentInstruction(int parentInstructionID)
        {
            ParentInstructionModel parent;
            // An ID that ParentInstructionMemory does not hold, or that maps to null, leaves the
            // selection and the grid untouched.
            if (!MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(parentInstructionID, out parent) || parent == null)
                return;
            if (SelectedParentInstructionList == null)
                SelectedParentInstructionList = new List<ParentInstructionModel>();
            // Matched by ID rather than by reference, so a parent already selected is not added
            // twice; the parents selected before stay, and their splits load too.
            if (!SelectedParentInstructionList.Any(x => x.ParentInstructionID == parentInstructionID))
                SelectedParentInstructionList.Add(parent);
            LoadSplitInstruction();
        }

        private void UpdateTotalValue()
        {
            UpdateValues();
        }

        private void ModifyClearFilter()
        {
            FilterTxtDealer = string.Empty;
            ScripTextbox = string.Empty;
            BuySell = string.Empty;
            AccountNameTextBox = string.Empty;
        }
        #endregion

        #region Windows
        /// <summary>
        /// Returns null, showing nothing, when there is no WPF Application.
        /// </summary>
        private static T ShowWindow<T>() where T : Window, new()
        {
            if (Application.Current == null)
                return null;
            // The first open window of type T is reused, so a second copy is not created while one
            // is open; Show and Activate then bring it forward.
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? new T();
            window.Show();
            window.Activate();
            return window;
        }

        /// <summary>A new parent instruction.</summary>
        private void AddButton()
        {
            // Clear runs first so the form does not carry the values of an earlier modify into a
            // new parent.
            InstitutionParentInstructionViewModel.GetInstance.Clear();
            ShowWindow<InstitutionParentInstructionView>();
        }

        /// <summary>Changes the selected parent (quantity, prices, remarks).</summary>
        private void ModifyParentInstruction()
        {
            if (SelectedParentInstruction == null)
            {
                ReplyMessage = "Select a parent instruction.";
                return;
            }
            // Clear comes first and the update flag, clone flag, parent ID and title are set after
            // it, so these settings are what the window opens with.
            InstitutionParentInstructionViewModel parentVM = InstitutionParentInstructionViewModel.GetInstance;
            parentVM.Clear();
            parentVM.IsUpdateParentInstruction = true;
            parentVM.IsCloneParent = false;
            parentVM.SelectedParentInstructionId = SelectedParentInstruction.ParentInstructionID;
            parentVM.Title = "Modify Parent Instruction";
            ShowWindow<InstitutionParentInstructionView>();
        }

        /// <summary>Splits the selected parent: the split form opens on it.</summary>
        private void SplitParentInstruction()
        {
            if (SelectedParentInstruction == null)
            {
                ReplyMessage = "Select a parent instruction.";
                return;
            }
            // PendingQuantity is text turned into a number; zero or less means nothing is left to
            // split, a null value counts as 0, and text that is not a number makes Convert.ToInt64
            // throw.
            if (Convert.ToInt64(SelectedParentInstruction.PendingQuantity) <= 0)
            {
                ReplyMessage = "Parent instruction is fully split.";
                return;
            }
            InstitutionSplitInstructionViewModel splitVM = InstitutionSplitInstructionViewModel.GetInstance;
            // A null identifier and IsUpdateSplitInstruction false put the form in new-split mode;
            // the parent and broker lists are refreshed before the parent ID is chosen so that ID
            // is among ParentInstructionIdList.
            splitVM.SplitInstructionIdentifier = null;
            splitVM.IsUpdateSplitInstruction = false;
            splitVM.LoadParentInstructionIdList();
            splitVM.LoadMemberTraderList();
            // Setting SelectedParentInstructionId runs the form's OnParentSelected, which fills
            // the scrip, quantities, side, prices and account from this parent.
            splitVM.SelectedParentInstructionId = SelectedParentInstruction.ParentInstructionID.ToString();
            ShowWindow<InstitutionSplitInstructionView>();
        }

        /// <summary>The selected parents go to the quick split grid.</summary>
        private void QuickSplitParentInstruction()
        {
            if (SelectedParentInstructionList == null || SelectedParentInstructionList.Count == 0)
            {
                ReplyMessage = "Select a parent instruction.";
                return;
            }
            // ToList hands the grid a new list, so later changes to the selection do not change
            // what was added.
            ParentQuickSplitVM.GetInstance.AddIntoQuickSplitGrid(SelectedParentInstructionList.ToList());
            ShowWindow<ParentQuickSplit>();
        }

        /// <summary>The selected splits go to the bulk price change grid.</summary>
        private void Bulkchange()
        {
            if (SelectedSplitInstructionList == null || SelectedSplitInstructionList.Count == 0)
            {
                ReplyMessage = "Select a split instruction.";
                return;
            }
            // The same copy is made of the selected splits for the bulk change grid.
            SplitPriceBulkChangeVM.GetInstance.AddIntoSplitGrid(SelectedSplitInstructionList.ToList());
            ShowWindow<SplitPriceBulkChange>();
        }

        /// <summary>The chat opens on the split's broker, as the instruction list's does on its institution.</summary>
        private void OpenChatWindow(int splitInstructionID)
        {
            MainInstructionModel split;
            // A split ID of zero or less, or one not kept, still opens the chat, only without a
            // split or user chosen.
            if (splitInstructionID > 0 && MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(splitInstructionID, out split) && split != null)
            {
                ChatWindowVM.GetInstance.SplitInstructionId = splitInstructionID;
                // The user is matched on the text "MemberID - TraderID"; with no match
                // FirstOrDefault gives null and no user is selected.
                ChatWindowVM.GetInstance.SelectedUser = ChatWindowVM.UsersList.FirstOrDefault(x => x.UserMemberId == split.MemberID + " - " + split.TraderID);
            }
            MainWindowVM.GetInstance.ChatWindow();
        }
        #endregion

        #region Modify, delete and recall of splits
        /// <summary>The split form opens on the selected split for a change.</summary>
        private void ModifySplitInstruction()
        {
            MainInstructionModel split = SelectedSplitInstruction;
            if (split == null)
            {
                ReplyMessage = "Select a split instruction.";
                return;
            }
            // Splits in AR, AUR or ADR status are refused; these are the same statuses that block
            // the delete of their parent.
            if (split.InstructionStatus == InstructionStatus.AR || split.InstructionStatus == InstructionStatus.AUR || split.InstructionStatus == InstructionStatus.ADR)
            {
                ReplyMessage = "Instruction in Awaiting Response state. Cannot modify.";
                return;
            }
            InstitutionSplitInstructionViewModel splitVM = InstitutionSplitInstructionViewModel.GetInstance;
            // Update mode and the parent ID are set before the split's own values, because setting
            // the parent ID runs OnParentSelected, which writes ConditionPrice,
            // SelectedPriceConditionType and Account; the split's values written afterwards
            // overwrite those.
            splitVM.IsUpdateSplitInstruction = true;
            splitVM.LoadParentInstructionIdList();
            splitVM.SelectedParentInstructionId = split.ParentInstructionID.ToString();
            splitVM.SplitInstructionIdentifier = split.SplitInstructionID.ToString();
            splitVM.SelectedSplitInstructionId = split.SplitInstructionID;
            splitVM.SplitQuantity = split.SplitQuantity;
            splitVM.ConditionPrice = split.ConditionPrice;
            splitVM.SelectedPriceConditionType = split.PriceCondition;
            splitVM.Account = split.Scheme;
            splitVM.Instruction = split.Instruction;
            splitVM.InternalRemarksForSplit = split.InternalRemarksForSplit;
            // Setting SelectedMemberName looks up the broker by name and sets
            // SelectedMemberTrader, which in turn shows that broker's limits.
            splitVM.SelectedMemberName = split.MemberName;
            ShowWindow<InstitutionSplitInstructionView>();
        }

        /// <summary>Asks for the reason; the reason window sends the deletes (GenerateDeleteRequest).</summary>
        private void DeleteSplitInstruction()
        {
            if (SelectedSplitInstructionList == null || SelectedSplitInstructionList.Count == 0)
            {
                ReplyMessage = "Select a split instruction.";
                return;
            }
            // Only the reason window opens here; the deletes themselves are sent from that window
            // through GenerateDeleteRequest.
            ShowWindow<SplitDeleteReason>();
        }

        /// <summary>
        /// Sends the delete of one split: the split as kept, flagged "D", with the reason given
        /// as its instruction text.
        /// </summary>
        public void GenerateDeleteRequest(MainInstructionModel split)
        {
            if (split == null)
                return;
            InstitutionSplitInstructionViewModel splitVM = InstitutionSplitInstructionViewModel.GetInstance;
            // The split form's AssignSplitInstructionModel builds the request from the split, and
            // the lines after it override the flag, the exchanges, the text and the updater IDs.
            MainInstructionModel request = splitVM.AssignSplitInstructionModel(split);
            request.AUDFlag = "D";
            request.ExecuteExch = split.ExecuteExch;
            request.ExecuteExchange = split.ExecuteExchange;
            // An empty or null reason keeps the split's own instruction text.
            request.Instruction = string.IsNullOrEmpty(SplitDeleteReasonVM.GetInstance.SplitDeleteReason) ? split.Instruction : SplitDeleteReasonVM.GetInstance.SplitDeleteReason;
            request.UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId;
            request.UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId;
            // The request is kept both on the split form and in MemoryManager before it is sent,
            // as the queued quick splits and bulk changes are too.
            splitVM.localDummySplitInstructionModel = request;
            MemoryManager.DummySplitInstructionModel = request;
            splitVM.SendETI4032(request);
        }

        /// <summary>Recalls the selected split still waiting for the broker's answer.</summary>
        private void RecallSplitInstruction()
        {
            MainInstructionModel split = SelectedSplitInstruction;
            if (split == null)
            {
                ReplyMessage = "Select a split instruction.";
                return;
            }
            // Only AR splits can be recalled, while modify refuses AUR and ADR as well.
            if (split.InstructionStatus != InstructionStatus.AR)
            {
                ReplyMessage = "Only an instruction in Awaiting Response state can be recalled.";
                return;
            }
            // RecallFlag is set and the split stored in MemoryManager before the recall runs;
            // OnRecallSplit is told afterwards, and only when something has subscribed to it.
            RecallFlag = true;
            MemoryManager.DummySplitInstructionModel = split;
            AutoRecallSplitInstruction(split);
            OnRecallSplit?.Invoke(split);
        }
        #endregion

        #region Delete of parents
        /// <summary>
        /// Deletes the selected parent: what is not split yet is deleted; a parent with splits
        /// still waiting for the broker can't be deleted.
        /// </summary>
        private void DeleteParentInstruction()
        {
            ParentInstructionModel parent = SelectedParentInstruction;
            if (parent == null)
            {
                ReplyMessage = "Select a parent instruction.";
                return;
            }
            // A single split of this parent in AR, AUR or ADR status is enough to block the
            // delete.
            bool workingSplits = MainWindowVM.GetInstance.SplitInstructionMemory.Values.Any(x => x.ParentInstructionID == parent.ParentInstructionID
                && (x.InstructionStatus == InstructionStatus.AR || x.InstructionStatus == InstructionStatus.AUR || x.InstructionStatus == InstructionStatus.ADR));
            if (workingSplits)
            {
                ReplyMessage = "Splits of this parent are awaiting response. Cannot delete.";
                return;
            }
            // Sums SplitDeletedQuantity over this parent's accepted splits flagged "D"; for
            // example two such splits with 100 and 50 give 150, which the request carries as
            // SplitDeletedQuantity.
            long splitDeleted = MainWindowVM.GetInstance.SplitInstructionMemory.Values
                .Where(x => x.ParentInstructionID == parent.ParentInstructionID && x.InstructionStatus == InstructionStatus.Accepted && x.AUDFlag == "D")
                .Sum(x => x.SplitDeletedQuantity);
            // The kept parent's DeletedQuantity is set before the request is built and sent.
            UpdateParentInstructionDeleteQuantity(parent.ParentInstructionID);
            GenerateParentInstructionDeleteRequest(parent, splitDeleted);
        }

        /// <summary>The parent's pending quantity is what its delete takes away.</summary>
        public void UpdateParentInstructionDeleteQuantity(int parentInstructionID)
        {
            ParentInstructionModel parent;
            // Nothing changes for an ID that is not kept or maps to null.
            if (MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(parentInstructionID, out parent) && parent != null)
                parent.DeletedQuantity = Convert.ToInt64(parent.PendingQuantity);
        }

        /// <summary>
        /// Sends the delete of a parent ("D"): its pending quantity as the deleted quantity and
        /// the quantity its deleted splits gave back.
        /// </summary>
        public void GenerateParentInstructionDeleteRequest(ParentInstructionModel parent, long splitDeletedQuantity)
        {
            // A new model is built from the parent's fields, so the request does not share an
            // object with the kept parent; DeletedQuantity is the pending quantity, e.g. a parent
            // of 1000 with 400 pending asks to delete 400, and the updater IDs come from the
            // login.
            ParentInstructionModel request = new ParentInstructionModel
            {
                ParentInstructionID = parent.ParentInstructionID,
                ScripCode = parent.ScripCode,
                ScripID = parent.ScripID,
                BuyOrSell = parent.BuyOrSell,
                Quantity = parent.Quantity,
                PendingQuantity = parent.PendingQuantity,
                TradedQuantity = parent.TradedQuantity,
                DeletedQuantity = Convert.ToInt64(parent.PendingQuantity),
                SplitDeletedQuantity = splitDeletedQuantity,
                Price = parent.Price,
                ConditionPrice = parent.ConditionPrice,
                PriceCondition = parent.PriceCondition,
                Account = parent.Account,
                Remarks = parent.Remarks,
                InternalRemarks = parent.InternalRemarks,
                LastUpdated = parent.LastUpdated,
                UserId = parent.UserId,
                DealerId = parent.DealerId,
                InstMember = parent.InstMember,
                InstTrader = parent.InstTrader,
                BoltMember = parent.BoltMember,
                BoltTrader = parent.BoltTrader,
                FundManagerId = parent.FundManagerId,
                CreatedMemberBy = parent.CreatedMemberBy,
                CreatedTraderBy = parent.CreatedTraderBy,
                UpdatedMemberBy = UtilityLoginDetails.GETInstance.InstId,
                UpdatedTraderBy = UtilityLoginDetails.GETInstance.DealerId,
                IsDeleted = true,
                AUDFlag = "D",
            };
            // The request is stored in MemoryManager and IsParentDeleteRequestSubmited cleared
            // before sending; the processor is created on first use and then reused.
            MemoryManager.DummyParentInstructionModel = request;
            IsParentDeleteRequestSubmited = false;
            if (EInstituteParentInstructionProcessor == null)
                EInstituteParentInstructionProcessor = new INSTAuthenticationProcessor();
            EInstituteParentInstructionProcessor.ProcessInstitueParentInstructionRequest(request, "D", true);
        }
        #endregion
    }
}
