using CommonFrontEnd.Common;

namespace CommonFrontEnd.ViewModel
{
    public partial class MainWindowVM
    {
        #region Institution instructions
        /// <summary>
        /// After the institution logon, each instruction's quantity still waiting in time-based
        /// slices is counted again from the slices held.
        /// </summary>
        public void CalculateQtyForTimeBasedSlicingInstruction()
        {
            foreach (var instruction in InstructionMemory)
                instruction.Value.PendingToSubmitQuantity = CommonFunctions.GetTimeSlicePendigToSubmit(instruction.Key);
        }
        #endregion
    }
}
