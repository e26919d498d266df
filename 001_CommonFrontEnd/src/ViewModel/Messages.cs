/*
 * Holds user-facing message texts as public constants, grouped under comments into an INSTEQ
 * section and an INST Website section. Each is a const string, so its value is copied into each
 * calling assembly when that assembly is built; a changed text reaches callers in other assemblies
 * only after they are rebuilt. Some entries are sentence fragments meant to have a number joined
 * on, and a few are short names tied to windows rather than messages.
 */
namespace CommonFrontEnd.ViewModel
{
    public class Messages
    {
        // INSTEQ Msg Starts

        public const string ValueBlankMessage = "Value can not be blank or Zero.";
        /// <summary>
        /// Separate texts tell an invalid scrip ID apart from an invalid scrip code;
        /// InvalidScripCodeIdMessage below covers the combined field.
        /// </summary>
        public const string InvalidScripIdMessage = "Invalid Scrip ID";
        public const string InvalidScripCodeMessage = "Invalid Scrip Code";
        public const string BlankScripCodeIdMessage = "Scrip Code/ID can not blank.";

        /// <summary>
        /// Ends with "to " so a limit can be appended; with 500 added, it reads "...less than or
        /// equal to 500".
        /// </summary>
        public const string SliceCountAsPerSliceQuantityMessage = "Possible number of slices exceeding max order limit. Please reduce parent order Quantity to less than or equal to ";
        public const string ReduceParentOrderQuantityMessage = "Parent order quantity should be less than or equal to ";
        public const string IncreaseQuantityPerSlice = "Increase the quantity per slice.";
        public const string NoSliceToSubmitMessage = "No slice to submit.";
        public const string InvalidScripCodeIdMessage = "Invalid Scrip Code/ID";
        /// <summary>
        /// Has the same open ending as the quantity texts above, ready for the slice limit to
        /// follow.
        /// </summary>
        public const string ReduceQtyPerSlice = "Slice quantity should be less than or equal to ";
        /// <summary>
        /// Split over two lines only for length; the value is one string.
        /// </summary>
        public const string InvalidOrderSlicingInstituteQuantityMessage =
            "Quantity is greater than actual pending quantity of instruction.";
        public const string InvalidBoltProEqConnectionMsg = "You are not logged into Equity";
        // INSTEQ Msg Ends


        // INST Website Msg Starts

        public const string NoTraderToRemoveMessage = "Please select Broker for Unmap.";
        /// <summary>
        /// Selection prompts for the instruction screens; each names the field to choose.
        /// </summary>
        public const string SelectCompanyNameMessage = "Please select company name.";
        public const string SelectParentInstructionIDMessage = "Please select Parent Instruction ID.";
        /// <summary>
        /// This text and the next report an action the admin does not allow, rather than bad input.
        /// </summary>
        public const string SelectParentInstructionNotAllowed = "Add New Parent is not allowed by your Admin.";
        public const string ModifyInstructionNotAllowed = "Modification of a fully executed instruction is not allowed by your Admin.";
        public const string SelectBuySellMessage = "Please select B/S flag.";
        public const string SelectPriceConditionMessage = "Please select Price Condition.";

        /// <summary>
        /// Quantity rules for splits: a split may not exceed the parent's pending quantity, and a
        /// modified parent quantity must exceed the total already split.
        /// </summary>
        public const string SplitQuantityMessage = "Split Quantity should be less than or equal to Parent Pending Quantity";

        public const string ModifyParentQuantityMessage = "Quantity should be greater than total split quantity.";

        /// <summary>
        /// Fully split and fully executed are separate states with separate texts, one for each
        /// blocked action: split, modify or delete.
        /// </summary>
        public const string ParentInstructionFullySplitMessage = "Fully split. Cannot split further.";
        public const string ParentInstructionFullyTradedSplitMessage = "Fully executed. Cannot split further.";
        public const string ParentInstructionFullyTradedModifyMessage = "Fully executed. Cannot modify further.";
        public const string ParentInstructionFullyTradedDeleteMessage = "Fully executed. Cannot delete instruction.";

        /// <summary>
        /// These have the same wording as the parent versions above, under separate names for split
        /// instructions.
        /// </summary>
        public const string SplitInstructionFullyTradedModifyMessage = "Fully executed. Cannot modify further.";
        public const string SplitInstructionFullyTradedDeleteMessage = "Fully executed. Cannot delete instruction.";

        public const string SplitInstructionDeletedSplitMessage = "Instruction deleted. Cannot split further.";
        public const string SplitInstructionDeletedModifyMessage = "Instruction deleted. Cannot modify.";
        public const string SplitInstructionDeletedOrModifyMessage =
            "Instruction deleted. Cannot Modify/Delete further.";

        public const string ParentInstructionMarkedForDeletionMessage = "Instruction is marked for deletion.";

        /// <summary>
        /// Recall texts, one for each state that blocks the attempted action: already recalled,
        /// awaiting response, accepted, deleted, rejected, updated, or partly or fully executed.
        /// </summary>
        public const string InstructionStatusRecallAcceptedModifyMessage = "Instruction Already Recalled. Cannot modify.";
        public const string InstructionStatusRecallAcceptedDeleteMessage = "Instruction Already Recalled. Cannot Delete.";
        public const string InstructionStatusRecallAcceptedAwaitingMessage =
            "Instruction Already Recalled. Cannot Recall Again.";
        public const string InstructionStatusRecallAcceptedResponseMessage =
            "Instruction in Awaiting Response state.";
        public const string InstructionStatusRecallAcceptedMessage = "Already Accepted.Cannot be Recalled";

        /// <summary>
        /// This constant and the next hold identical text under two names.
        /// </summary>
        public const string InstructionStatusRecallDeleteAwaitingMessage = "Instruction Deleted. Cannot be Recalled.";
        public const string InstructionStatusRecallDeletedMessage = "Instruction Deleted. Cannot be Recalled.";
        public const string InstructionStatusRecallRejectedMessage = "Instruction Rejected. Cannot be Recalled.";
        public const string InstructionStatusRecallUpdatedMessage = "Already Updated. Cannot be Recalled.";
        public const string InstructionStatusRecallAcceptedPartiallyMessage =
            "Partially Executed.Cannot be Recalled Again";

        public const string InstructionStatusRecallAcceptedFullyMessage = "Fully Executed. Cannot be Recalled";

        /// <summary>
        /// Each state below has a Modify and a Delete variant that differ only in the final verb.
        /// </summary>
        public const string InstructionStatusARModifyMessage = "Instruction in Awaiting Response state. Cannot modify.";
        public const string InstructionStatusARDeleteMessage = "Instruction in Awaiting Response state. Cannot delete.";

        public const string InstructionStatusRejectedModifyMessage = "Instruction already rejected. Cannot modify.";
        public const string InstructionStatusRejectedDeleteMessage = "Instruction already rejected. Cannot delete.";

        public const string InstructionStatusAURModifyMessage =
            "Instruction in Awaiting Update Response state. Cannot modify.";

        public const string InstructionStatusAURDeleteMessage =
            "Instruction in Awaiting Update Response state. Cannot delete.";

        public const string InstructionStatusADRModifyMessage =
            "Instruction in Awaiting Delete Response state. Cannot modify.";

        public const string InstructionStatusADRDeleteMessage =
            "Instruction in Awaiting Delete Response state. Cannot delete.";

        public const string InstructionStatusDAModifyMessage = "Instruction already deleted. Cannot modify.";
        public const string InstructionStatusDADeleteMessage = "Instruction already deleted. Cannot delete.";

        /// <summary>
        /// A single text for a delete covering several instructions; it lists the three awaiting
        /// states that block it.
        /// </summary>
        public const string InstructionDeleteErroMessage =
            "Either of the instruction is in Awaiting Response, Awaiting Update Response or Awaiting Delete Response status.";

        public const string InstructionStatusFullyExecutedAcceptRejectMessage =
            "Fully executed. Cannot perform any action.";

        public const string IncreaseSplitQuantityMessage =
            "Increase split quantity. Split quantity is less than or equal to traded quantity.";

        /// <summary>
        /// The text tells the user that a slice cannot be deleted.
        /// </summary>
        public const string DeleteSuccessfulSubmitMessage = "Can't Delete this Slice";

        /// <summary>
        /// Begins with a space and holds no count, so it reads correctly only after a number: 3
        /// followed by this text gives "3 time based slices deleted successfully."
        /// </summary>
        public const string DeleteSuccessfulMessage = " time based slices deleted successfully.";
        /// <summary>
        /// Time-slice prompts: one asks for a new start time once the old one has passed, the other
        /// tells the user to press Submit to schedule the listed slices.
        /// </summary>
        public const string ResetStartTimeMessage = "Start time is elapsed, please reset the time";
        public const string SubmitTimeSliceMessage = "Press Submit button to schedule above slices";

        /// <summary>
        /// These four values are short names tied to windows: three lower-case phrases and one
        /// single word, not sentences.
        /// </summary>
        public const string SplitInstructionWindow = "split instruction entry";
        public const string SplitInstructionModificationWindow = "split instruction modification";
        public const string ParentQuickSplitWindow = "parent quick split entry";
        public const string SplitBulkChangeWindow = "SplitPriceBulkChange";

        /// <summary>
        /// Both texts stop work until the Broker Master is uploaded, one for new parent
        /// instructions and one for split instructions.
        /// </summary>
        public const string BrokerMasterUploadError =
            "Broker Master has not yet been uploaded. Please upload Broker Master to create new Parent Instruction.";

        public const string BrokerMasterUploadErrorSplit = "Broker Master has not yet been uploaded. Please upload Broker Master to send split Instruction.";

        // INST Website Msg Ends
    }
}
