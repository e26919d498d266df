/*
 * Handles the dialog that confirms deletion of the split instructions selected in the parent split
 * instruction view model. On OK it first rejects a reason that contains a comma or apostrophe. It
 * then checks each selected instruction, collecting the deletable ones in a private list and
 * setting the parent's reply message for some that cannot be deleted. Delete requests go through
 * the parent view model only after the checking loop ends, so an abort inside the loop sends
 * nothing. Cancel, a completed OK and the invalid-instruction abort all hide the dialog, return
 * focus to the main window and clear the reason.
 */
using System;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.Model.Institution;
using System.Collections.Generic;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class SplitDeleteReasonVM : BaseViewModel
    {
        /// <summary>
        /// Created on first access to GetInstance and reused afterwards, so one instance backs
        /// every opening of the dialog.
        /// </summary>
        public static SplitDeleteReasonVM _getinstance;
        public static SplitDeleteReasonVM GetInstance { get { if (_getinstance == null) { _getinstance = new SplitDeleteReasonVM(); } return _getinstance; } }

        private RelayCommand _btnOk;
        public RelayCommand btnOk { get { return _btnOk ?? (_btnOk = new RelayCommand(e => btnOk_Click())); } }

        /// <summary>
        /// Holds the instructions that passed the checks in the current OK click. It is cleared at
        /// the start of each click and read only after the checking loop.
        /// </summary>
        private List<MainInstructionModel> SelectedSplitInstructionList1 = new List<MainInstructionModel>();

        private RelayCommand _btnCancel;
        public RelayCommand btnCancel { get { return _btnCancel ?? (_btnCancel = new RelayCommand(e => btnCancel_Click())); } }

        public string _SplitDeleteReason;
        public string SplitDeleteReason
        {
            get { return _SplitDeleteReason; }
            set
            {
                _SplitDeleteReason = value;
                NotifyPropertyChanged("SplitDeleteReason");
            }
        }

        public SplitDeleteReasonVM()
        {
        }

        public void btnOk_Click()
        {
            // A blank or null reason skips this check and is accepted. A reason with a comma or
            // apostrophe is cleared, and the dialog stays open with nothing sent.
            if (!string.IsNullOrWhiteSpace(SplitDeleteReason))
            {
                if (SplitDeleteReason.Contains(",") || SplitDeleteReason.Contains("'"))
                {
                    MessageBox.Show("Comma(,) or Apostrophe(') is not allowed in split deletion reason.", "ERROR!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    SplitDeleteReason = string.Empty;
                    return;
                }
            }
            SelectedSplitInstructionList1.Clear();
            foreach (MainInstructionModel mainInstructions in InstitutionParentSplitInstructionViewModel.GetInstance.SelectedSplitInstructionList)
            {
                // Reset for every instruction, so after the loop the reply message reflects only
                // the last instruction processed.
                InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = string.Empty;


                // A null entry stops the click before any request is sent, and the dialog stays
                // open.
                if (mainInstructions == null)
                {
                    MessageBox.Show("Kindly select anyone Split instruction for delete.", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                // When the dealer check fails, the instruction is skipped silently: it is neither
                // queued nor treated as invalid.
                if (CommonFunctions.IsDealerActiveOrSuspend(InstitutionParentSplitInstructionViewModel.GetInstance.Title))
                {

                    if (mainInstructions != null)
                {
                    // These messages only inform. Whether the instruction is queued is decided by
                    // the status check below.
                    if (!mainInstructions.IsInstructionActive)
                    {
                        InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Cannot delete instruction as trader is logged off.";
                    }
                    // The split counts as used up when traded plus deleted equals the split
                    // quantity, e.g. quantity 100 with 60 traded and 40 deleted. Any status
                    // description other than the two named ones is then reported as fully
                    // executed.
                    if (Convert.ToInt64(mainInstructions.SplitQuantity) == (mainInstructions.SplitTradedQuantity + mainInstructions.SplitDeletedQuantity))
                    {
                        switch (mainInstructions.NewInstructionStatusDescription)
                        {
                            case "Deleted":
                                InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction deleted. Cannot Modify/Delete further.";
                                break;
                            case "Awaiting Response-Partially Executed":
                                InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Instruction in Awaiting Response state. Cannot delete.";
                                break;
                            default:
                                InstitutionParentSplitInstructionViewModel.GetInstance.ReplyMessage = "Fully executed. Cannot delete instruction.";
                                break;
                        }

                    }
                    // Because of the negation, an instruction is queued only when its status is
                    // outside the listed set and it is active. Any instruction in the listed set,
                    // or an inactive one, hides the dialog and aborts the whole batch, including
                    // ones already queued.
                    if (!(mainInstructions.InstructionStatus == InstructionStatus.New ||
                        (mainInstructions.InstructionStatus == InstructionStatus.Rejected && mainInstructions.AUDFlag == "A") ||
                        mainInstructions.InstructionStatus == InstructionStatus.FE ||
                        mainInstructions.InstructionStatus == InstructionStatus.Accepted && mainInstructions.AUDFlag == "D" ||
                        mainInstructions.InstructionStatus == InstructionStatus.R || mainInstructions.InstructionStatus == InstructionStatus.ARS) && mainInstructions.IsInstructionActive)
                    {
                        // The exchange name is mapped to a one-letter code before the delete
                        // request is built. Anything other than ZALVITRO or NSE becomes "A".
                        if (mainInstructions.ExecuteExchange == Common.Enumerations.Exchange.ZALVITRO.ToString())
                            mainInstructions.ExecuteExch = "B";
                        else if (mainInstructions.ExecuteExchange == Common.Enumerations.Exchange.NSE.ToString())
                            mainInstructions.ExecuteExch = "N";
                        else mainInstructions.ExecuteExch = "A";

                        SelectedSplitInstructionList1.Add(mainInstructions);
                    }
                    else
                    {
                        // Same closing steps as Cancel. The error box is shown only after the
                        // dialog is hidden and the reason cleared.
                        var window1 = Application.Current.Windows.OfType<SplitDeleteReason>().FirstOrDefault();
                        CommonFunctions.SetWindowsLocation(window1);
                        CommonFunctions.RemoveFromWindowsDict(window1?.Name);
                        window1?.Hide();
                        MainWindowVM.FocusOnMainWindow();
                        SplitDeleteReason = string.Empty;
                        MessageBox.Show("One or multiple selected instructions are not valid", "ERROR!", MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                        return;
                    }
                }
                }
            }
            // Reached only when nothing aborted the loop. Each queued instruction gets its own
            // delete request.
            foreach (MainInstructionModel mainInstructions in SelectedSplitInstructionList1)
            {
                InstitutionParentSplitInstructionViewModel.GetInstance.GenerateDeleteRequest(mainInstructions);
            }

            // The window is found by type, its position stored and its dictionary entry removed,
            // and then it is hidden rather than closed.
            var window = Application.Current.Windows.OfType<SplitDeleteReason>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(window);
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            window?.Hide();
            MainWindowVM.FocusOnMainWindow();
            SplitDeleteReason = string.Empty;

        }

        /// <summary>
        /// Discards the reason without touching the parent's selection or reply message.
        /// </summary>
        public void btnCancel_Click()
        {
            var window = Application.Current.Windows.OfType<SplitDeleteReason>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(window);
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            window?.Hide();
            MainWindowVM.FocusOnMainWindow();
            SplitDeleteReason = string.Empty;
        }
    }
}
