/*
 * Backs the bulk price-change window for split instructions through one shared instance.
 * AddIntoSplitGrid checks the selected instructions, copies the modifiable ones into rows of
 * SplitBulkChangeCollection, and opens or reuses the window. BulkSubmit validates NewPrice against
 * each row's scrip and rechecks each row's state through modify(). It stamps the price and remarks
 * on the rows that pass, gathers them in ValidBulkSplits and hands them to
 * InstitutionSplitInstructionViewModel for submission. Closing hides the window and clears the
 * rows and inputs, so the next AddIntoSplitGrid starts empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

using CommonFrontEnd.Common;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.Model.Institution;
namespace CommonFrontEnd.ViewModel.Institution
{
    class SplitPriceBulkChangeVM : BaseViewModel
    {
        /// <summary>
        /// Backing field for GetInstance; the first access creates it and later calls return the
        /// same object.
        /// </summary>
        public static SplitPriceBulkChangeVM _getInstance;

        public Dictionary<int, MainInstructionModel> SplitInstructionMemory = new Dictionary<int, MainInstructionModel>();
        /// <summary>
        /// The collection is static, so every instance and binding shares one set of rows;
        /// AddIntoSplitGrid and the close handler clear it in place rather than replacing it.
        /// </summary>
        private static ObservableCollection<SplitBulkChangeModel> _SplitBulkChangeCollection = new ObservableCollection<SplitBulkChangeModel>();
        /// <summary>
        /// Refilled on each submit with the rows that passed every check; cleared at the start of
        /// both AddIntoSplitGrid and BulkSubmit.
        /// </summary>
        public static List<SplitBulkChangeModel> ValidBulkSplits = new List<SplitBulkChangeModel>();
        /// <summary>
        /// Set from the open windows in the constructor and again in the close handler; BulkSubmit
        /// reaches it through ?. so a null value only skips moving focus to the price box.
        /// </summary>
        public static SplitPriceBulkChange mWindow = null;
        public static SplitPriceBulkChangeVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                {
                    _getInstance = new SplitPriceBulkChangeVM();
                }
                return _getInstance;
            }
        }

        public SplitPriceBulkChangeVM()
        {
            // If the window does not exist yet when the singleton is first built, mWindow stays
            // null until the close handler looks it up again.
            mWindow = Application.Current.Windows.OfType<SplitPriceBulkChange>().FirstOrDefault();
            Title = "Bulk Price Change";
        }


        RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e)));
            }
        }

        RelayCommand _BulkSplitChangeSubmit;
        public RelayCommand BulkSplitChangeSubmit
        {
            get
            {
                return _BulkSplitChangeSubmit ?? (_BulkSplitChangeSubmit = new RelayCommand(e => BulkSubmit()));
            }
        }

        string _newPrice;
        public string NewPrice
        {
            get { return _newPrice; }
            set
            {
                _newPrice = value;
                NotifyPropertyChanged("NewPrice");
                // Any edit to the price turns Submit back on, including the reset to empty at the
                // end of BulkSubmit.
                BulkSplitChangeSumbitEnable = true;
            }

        }

        string _SPLITREMARKS;
        public string SPLITREMARKS
        {
            get { return _SPLITREMARKS; }
            set
            {
                _SPLITREMARKS = value;
                NotifyPropertyChanged("SPLITREMARKS");
            }

        }


        bool _BulkSplitChangeSumbitEnable;
        public bool BulkSplitChangeSumbitEnable
        {
            get { return _BulkSplitChangeSumbitEnable; }
            set
            {
                _BulkSplitChangeSumbitEnable = value;
                NotifyPropertyChanged("BulkSplitChangeSumbitEnable");
            }

        }


        public static ObservableCollection<SplitBulkChangeModel> SplitBulkChangeCollection
        {
            get { return _SplitBulkChangeCollection; }
            set
            {
                _SplitBulkChangeCollection = value;
                NotifyStaticPropertyChanged("SplitBulkChangeCollection");
            }
        }


        string _replyMessage;

        public string ReplyMessage
        {
            get { return this._replyMessage; }
            set
            {
                this._replyMessage = value;
                NotifyPropertyChanged("ReplyMessage");
            }
        }

        string _title;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }

        void CloseWindowsOnEscape_Click(object e)
        {

            // Looks the window up again because the static reference may have been taken before
            // the window existed.
            mWindow = Application.Current.Windows.OfType<SplitPriceBulkChange>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            // Clearing rows and inputs here means a reopened window never shows a previous batch.
            SplitBulkChangeCollection.Clear();

            NewPrice = string.Empty;
            SPLITREMARKS = string.Empty;
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }
            // The window is hidden, not closed, so OpenBulkChangeWindow can find and reuse the
            // same instance next time.
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            mWindow?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        /// <summary>
        /// Fills the grid from the selection and reports problems through the parent view model's
        /// ReplyMessage. An inactive, fully executed, FE or deleted instruction stops the whole
        /// call at once: no window opens and the title keeps its old count. The parent message is
        /// cleared at the start of each pass, so only the latest problem remains.
        /// </summary>
        public void AddIntoSplitGrid(List<MainInstructionModel> SelectedParentInstructionList)
        {
            try
            {
                BulkSplitChangeSumbitEnable = true;
                // Leftovers from an earlier submit are dropped so they cannot be sent with this
                // batch.
                ValidBulkSplits.Clear();
                if (InstitutionSplitInstructionViewModel.GetInstance.localDummyBulkSplitInstructionModel != null)
                {
                    InstitutionSplitInstructionViewModel.GetInstance.localDummyBulkSplitInstructionModel.Clear();
                }
                if (SplitBulkChangeCollection != null)
                {
                    SplitBulkChangeCollection.Clear();
                }
                // i tracks the position in the selection for the scrip comparison; v counts the
                // rows actually added to the grid, and that count goes into the title.
                int i = 0;
                int v = 0;
                foreach (var InstructionModel in SelectedParentInstructionList)
                {
                    InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = string.Empty;
                    // Every entry is compared with the first one. For example, with scrips X, X, Y
                    // the third pass shows the message and empties the grid. The loop then breaks,
                    // so no window opens, but the title is still set with v = 2.
                    if (SelectedParentInstructionList[0].ScripID != SelectedParentInstructionList[i].ScripID)
                    {
                        MessageBox.Show("Please select same Scrip ID.", "Info", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        SplitBulkChangeCollection.Clear();
                        break;
                    }
                    if (InstructionModel.IsInstructionActive == false)
                    {
                        InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage= "Cannot modify instruction as trader is logged off.";
                        return;
                    }

                    if (InstructionModel.NewInstructionStatusDescription == "Fully Executed")
                    {
                        InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Fully executed. Cannot modify further.";
                        return;
                    }

                    if (InstructionModel.InstructionStatus == InstructionStatus.FE)
                    {
                        InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Modification of a fully executed instruction is not allowed by your Admin.";
                        return;
                    }

                    if (InstructionModel.IsDeleted == true)
                    {
                        InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction deleted. Cannot Modify/Delete further.";
                        return;
                    }

                    // A row is added only when the status is not 0, Rejected with flag A, Accepted
                    // with flag D, R or ARS. Any of those states instead runs
                    // ValidateSplitSelected over the whole selection so that it can explain the
                    // refusal.
                    if (!((int)InstructionModel.InstructionStatus == 0 ||
                       (InstructionModel.InstructionStatus == InstructionStatus.Rejected && InstructionModel.AUDFlag == "A") ||
                       (InstructionModel.InstructionStatus == InstructionStatus.Accepted && InstructionModel.AUDFlag == "D") ||
                       InstructionModel.InstructionStatus == InstructionStatus.R ||

                       (InstructionModel.InstructionStatus == InstructionStatus.ARS)))
                    {

                        SplitBulkChangeModel bulkSplitChanges = new SplitBulkChangeModel();

                        bulkSplitChanges.InternalRemarksForSplit = InstructionModel.InternalRemarksForSplit;
                        bulkSplitChanges.Reply = string.Empty;
                        bulkSplitChanges.IsDeleted = InstructionModel.IsDeleted;
                        bulkSplitChanges.AUDFlag = InstructionModel.AUDFlag;
                        bulkSplitChanges.BuyOrSell = InstructionModel.BuyOrSell;
                        bulkSplitChanges.InstructionStatus = InstructionModel.InstructionStatus;
                      
                        bulkSplitChanges.ConditionPrice = InstructionModel.ConditionPrice;
                        // OldPrice keeps the price from before the change; ConditionPrice is
                        // overwritten with NewPrice when the row is submitted.
                        bulkSplitChanges.OldPrice = InstructionModel.ConditionPrice;
                        bulkSplitChanges.Quantity = InstructionModel.SplitQuantity;
                        bulkSplitChanges.ScripID = InstructionModel.ScripID;
                        bulkSplitChanges.Account = InstructionModel.Scheme;
                        bulkSplitChanges.SplitInstructionId = InstructionModel.SplitInstructionID;
                        bulkSplitChanges.BrokerName = InstructionModel.MemberName;
                        bulkSplitChanges.ParentInstructionID = InstructionModel.ParentInstructionID;
                        bulkSplitChanges.MemberID = InstructionModel.MemberID;
                        bulkSplitChanges.TraderID = InstructionModel.TraderID;
                        bulkSplitChanges.MemberName = InstructionModel.MemberName;
                        bulkSplitChanges.TraderName = InstructionModel.TraderName;
                        bulkSplitChanges.DisclosedQuantity = InstructionModel.DisclosedQuantity;
                        bulkSplitChanges.ScripCode = InstructionModel.ScripCode;
                        bulkSplitChanges.Remarks = InstructionModel.Instruction;
                        bulkSplitChanges.IsInstructionActive = InstructionModel.IsInstructionActive;
                        bulkSplitChanges.Retention = InstructionModel.Retention;
                        bulkSplitChanges.InstructionType = InstructionModel.InstructionType;
                        bulkSplitChanges.PriceCondition = InstructionModel.PriceCondition;
                        bulkSplitChanges.ExecuteExchange = InstructionModel.ExecuteExchange;
                        bulkSplitChanges.ExecuteExch = InstructionModel.ExecuteExch;

                        SplitBulkChangeCollection.Add(bulkSplitChanges);
                        v = v + 1;
                    }

                    else
                    {
                        ValidateSplitSelected(SelectedParentInstructionList);
                    }
                    i = i + 1;
                }
                // The window opens only if at least one row survived the checks.
                if (SplitBulkChangeCollection.Count != 0)
                {
                    ReplyMessage = string.Empty;
                    OpenBulkChangeWindow();
                }

                Title = "Split Price Change - Count: " + v.ToString();

            }
            catch (Exception ex) { ExceptionUtility.LogError(ex, -1); }
        }

        /// <summary>
        /// Reuses a hidden window if one is registered with the application, otherwise creates one
        /// and restores its saved position. Either way the window is owned by the main window and
        /// added to the shared window dictionary.
        /// </summary>
        private void OpenBulkChangeWindow()
        {
            SplitPriceBulkChange window = Application.Current.Windows.OfType<SplitPriceBulkChange>().FirstOrDefault();
            if (window != null)
            {
                window.Owner = Application.Current.MainWindow;
                window.Show();
                window.Focus();
            }
            else
            {
                window = new SplitPriceBulkChange();
                window.Owner = Application.Current.MainWindow;
                CommonFunctions.GetWindowsLocation(window);
                window.Activate();
                window.Show();
            }
            CommonFunctions.AddInWindowsDict(window);

        }
        /// <summary>
        /// Validates the new price once, then works through the rows. A validation message stops
        /// the whole submit, while a price that is merely invalid skips that row. Rows that pass
        /// are recorded and submitted together at the end.
        /// </summary>
        private void BulkSubmit()
        {
            ValidBulkSplits.Clear();

            try
            {
                if (string.IsNullOrEmpty(NewPrice))
                {
                    ReplyMessage = "Invalid  price value - Null or Empty";
                    mWindow?.TextBoxConditionPrice.Focus();
                    return;
                }
                // Rejects input like ".5" or "5." before it reaches the per-scrip price
                // validation.
                if (NewPrice.StartsWith(".") || NewPrice.EndsWith("."))
                {
                    ReplyMessage = "Enter Valid Price";

                    mWindow?.TextBoxConditionPrice.Focus();
                    return;
                }




                for (int i = 0; i < SplitBulkChangeCollection.Count; ++i)
                {

                    // Only the first row's Reply is inspected; if it already holds the success
                    // text, the batch is treated as sent and nothing is resubmitted.
                    if (SplitBulkChangeCollection[0].Reply == "Submitted successfully.")
                    {
                        MessageBox.Show("Instruction/s already submitted .", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        ReplyMessage = string.Empty;
                        return;
                    }

                    bool isValid = true;
                    string replyMessageForVaildate = string.Empty;
                    string replyMessageTypeForVaildate = string.Empty;
                    // The instruction is looked up in MainWindowVM's memory by SplitInstructionId.
                    // A missing key throws inside the try and ends the submit through the logged
                    // catch.
                    if (!string.IsNullOrWhiteSpace(MainWindowVM.GetInstance.SplitInstructionMemory[SplitBulkChangeCollection[i].SplitInstructionId].ScripCode))
                    {

                        isValid = Validations.ValidateInstitutionConditionPrice(MainWindowVM.GetInstance.SplitInstructionMemory[SplitBulkChangeCollection[i].SplitInstructionId].ScripCode, NewPrice,
                            ref replyMessageForVaildate, ref replyMessageTypeForVaildate, "SplitPriceBulkChange", MainWindowVM.GetInstance.SplitInstructionMemory[SplitBulkChangeCollection[i].SplitInstructionId].ParentInstructionID, MainWindowVM.GetInstance.SplitInstructionMemory[SplitBulkChangeCollection[i].SplitInstructionId].SplitInstructionID, 'R');
                        // A non-empty message from the validator aborts the whole submit, not just
                        // this row, and returns focus to the price box.
                        if (!string.IsNullOrWhiteSpace(replyMessageForVaildate))
                        {
                            ReplyMessage = replyMessageForVaildate;
                            mWindow?.TextBoxConditionPrice.Focus();
                            return;
                        }

                        // Invalid without a message: the row is skipped and the remaining rows are
                        // still processed.
                        if (!isValid)
                        {
                            BulkSplitChangeSumbitEnable = true;
                            continue;
                        }
                        else
                        {
                            ReplyMessage = string.Empty;
                        }
                    }


                    if (SplitBulkChangeCollection[i].IsInstructionActive == false)
                    {
                        SplitBulkChangeCollection[i].Reply = "Trader logged off";
                    }
                    else
                    {
                        // modify() recomputes Reply for every row, not just row i; this row is
                        // taken only when its own Reply comes back empty.
                        modify();
                        if (SplitBulkChangeCollection[i].Reply == string.Empty)
                        {
                            // A null remark is turned into an empty string and the row keeps its
                            // existing internal remark; a non-null remark, even an empty one,
                            // replaces it.
                            if (SPLITREMARKS == null)
                            {
                                SPLITREMARKS = string.Empty;
                            }
                            else
                            {
                                SplitBulkChangeCollection[i].InternalRemarksForSplit = SPLITREMARKS;
                            }
                            
                                SplitBulkChangeCollection[i].ConditionPrice = NewPrice;                        



                            InstitutionSplitInstructionViewModel.GetInstance.Bulk_ConditionPrice_List(SplitBulkChangeCollection[i]);
                            ValidBulkSplits.Add(SplitBulkChangeCollection[i]);
                        }
                    }

                }

                // Submit is disabled while the batch is handed to SubmitBulkSplit. If nothing
                // passed, the method returns early and the entered price and remarks are kept for
                // correction.
                if (ValidBulkSplits != null && ValidBulkSplits.Count > 0)
                {
                    BulkSplitChangeSumbitEnable = false;
                    InstitutionSplitInstructionViewModel.GetInstance.SubmitBulkSplit();
                }
                else
                {
                    MessageBox.Show("No valid split instruction to submit", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                // Clearing NewPrice re-enables Submit through its setter, as does the next line.
                NewPrice = string.Empty;
                SPLITREMARKS = string.Empty;
                BulkSplitChangeSumbitEnable = true;
            }
            catch (Exception ex) { ExceptionUtility.LogError(ex, -1); }

        }

        /// <summary>
        /// For each grid row, sets Reply from its status and AUDFlag, which leaves Reply empty when
        /// the row may be modified. A fully executed row without the admin modify permission
        /// returns at once: that row's Reply is left unchanged and later rows are not re-evaluated.
        /// ReplyMessage ends up holding the last row's message.
        /// </summary>
        private void modify()
        {
            foreach (var items in SplitBulkChangeCollection)
            {
                ReplyMessage = string.Empty;

                if (items.InstructionStatus == InstructionStatus.FE && !InstitutionParentSplitInstructionViewModel.ButtonModifyValue)
                {
                    ReplyMessage = "Modification of a fully executed instruction is not allowed by your Admin.";
                    return;
                }

                switch (items.InstructionStatus)
                {

                    case InstructionStatus.AR:
                        if (items.AUDFlag == "A")
                        {
                            ReplyMessage = "Instruction in Awaiting Response state. Cannot modify.";
                        }
                        else if (items.AUDFlag == "U")
                        {
                            ReplyMessage = "Instruction in Awaiting Update Response state. Cannot modify.";
                        }
                        else if (items.AUDFlag == "D")
                        {
                            ReplyMessage = "Instruction in Awaiting Delete Response state. Cannot modify.";
                        }

                        break;

                    case InstructionStatus.Rejected:
                        if (items.AUDFlag == "A")
                        {
                            ReplyMessage = "Instruction already rejected. Cannot modify.";
                        }
                        break;

                    case InstructionStatus.Accepted:
                        if (items.AUDFlag == "D")
                        {
                            ReplyMessage = "Instruction already deleted. Cannot modify.";
                        }
                        break;
                    // With flag A, both checks below match, and the second assignment wins, so the
                    // row reads "Instruction Already Recalled". With flag D the row gets the
                    // awaiting-delete text.
                    case InstructionStatus.R:
                        if (items.AUDFlag == "A")
                        {
                            ReplyMessage = "Instruction in Awaiting Response state. Cannot modify.";
                        }
                        if (items.AUDFlag == "A")
                        {
                            ReplyMessage = "Instruction Already Recalled. Cannot modify.";
                        }
                        else if (items.AUDFlag == "D")
                        {
                            ReplyMessage = "Instruction in Awaiting Delete Response state. Cannot modify.";
                        }

                        break;


                }
                // Each row keeps its own copy of the message, and BulkSubmit uses it to decide
                // whether the row is submitted.
                items.Reply = ReplyMessage;
            }
        }

        /// <summary>
        /// Explains why a selection was not added, by writing a reason into the parent view model's
        /// ReplyMessage for each instruction in a blocked state. The parent message is only
        /// overwritten, never cleared here, so the last matching instruction's reason is the one
        /// shown. Unlike modify(), this method also covers ARS.
        /// </summary>
        private void ValidateSplitSelected(List<MainInstructionModel> SelectedParentInstructionList)
        {
            foreach (var items in SelectedParentInstructionList)
            {
                ReplyMessage = string.Empty;
                // The fully executed check without admin permission stops the scan at the first
                // such instruction and sets both messages.
                if (items.InstructionStatus == InstructionStatus.FE && !InstitutionParentSplitInstructionViewModel.ButtonModifyValue)
                {
                    InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Modification of a fully executed instruction is not allowed by your Admin.";
                    ReplyMessage = "Modification of a fully executed instruction is not allowed by your Admin.";
                    return;
                }
                switch (items.InstructionStatus)
                {

                    case InstructionStatus.AR:
                        if (items.AUDFlag == "A")
                        {
                            InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction in Awaiting Response state. Cannot modify.";
                        }
                        else if (items.AUDFlag == "U")
                        {
                            InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction in Awaiting Update Response state. Cannot modify.";
                        }
                        else if (items.AUDFlag == "D")
                        {
                            InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction in Awaiting Delete Response state. Cannot modify.";
                        }

                        break;
                    case InstructionStatus.ARS:
                        InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction Already Recalled. Cannot modify.";
                        break;
                    case InstructionStatus.Rejected:
                        if (items.AUDFlag == "A")
                        {
                            InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction already rejected. Cannot modify.";
                        }
                        break;

                    case InstructionStatus.Accepted:
                        if (items.AUDFlag == "D")
                        {
                            InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction already deleted. Cannot modify.";
                        }
                        break;
                    case InstructionStatus.R:
                        if (items.AUDFlag == "A")
                        {
                            InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction Already Recalled. Cannot modify.";
                        }
                        else if (items.AUDFlag == "D")
                        {
                            InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction in Awaiting Response state. Cannot modify.";
                        }

                        break;


                }


            }
        }

    }
}
