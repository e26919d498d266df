using CommonFrontEnd.ViewModel.Institution;
using System;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The institution's requests made from memory: the rights given at logon and the
    /// allocations' personal download.
    /// </summary>
    public static partial class MemoryManager
    {
        /// <summary>
        /// Asks the institution server again for the day's allocations of this user (personal
        /// download, tag 9999); the allocation report fills from the replies.
        /// </summary>
        public static void AllocationPD()
        {
            Global.UtilityLoginDetails login = Global.UtilityLoginDetails.GETInstance;
            Model.ETIMessageStructure.EInstitutePersonalDownloadParentAllocationRequest request = new Model.ETIMessageStructure.EInstitutePersonalDownloadParentAllocationRequest
            {
                MessageTag = 9999,
                SourceMember = login.IsInstTerminal ? login.InstId : Convert.ToInt32(login.MemberId),
                SourceTrader = login.IsInstTerminal ? login.DealerId : Convert.ToInt32(login.TraderId),
                TargetMember = -1,
                TargetTrader = -1,
                ParentInstructionID = 0,
                SplitInstructionID = 0,
            };
            Processor.INST.INSTAuthenticationProcessor.ProcessPersonalDownloadParentAllocationRequest(request);
        }

        /// <summary>
        /// Sets the institution rights the logon reply gave: bit i of the mask ticks the right
        /// at place i of InstitutionAccessRightsMemory (Enumerations.AccessRights), and the
        /// parent/split workspace's rights follow them.
        /// </summary>
        public static void RightsInitializeToscreens(int userRights)
        {
            if (InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory.Count == 0)
                InstitutionAccessRightsViewModel.LoadRightsList();
            for (int i = 0; i < InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory.Count; i++)
            {
                InstitutionAccessRightsViewModel.InstitutionAccessRightsMemory[i].LstInstRightIsChecked = ((userRights >> i) & 1) == 1;
            }
            InstitutionAccessRightsViewModel.UserRights = userRights;
            Func<Common.Enumerations.AccessRights, bool> granted = right => ((userRights >> (int)right) & 1) == 1;
            ParentInstructionManualAddUpdateDeleteFlag = granted(Common.Enumerations.AccessRights.ParentInstruction);
            SplitInstructionManualAddUpdateDeleteFlag = granted(Common.Enumerations.AccessRights.SplitInstruction);
            ParentInstructionFileUploadFlag = granted(Common.Enumerations.AccessRights.FileUpload);
            InstructionRecallFlag = granted(Common.Enumerations.AccessRights.InstructionRecall);
            InstitutionParentSplitInstructionViewModel.ButtonDeleteVisibility = SplitInstructionManualAddUpdateDeleteFlag;
            InstitutionParentSplitInstructionViewModel.ButtonAllocationVisibility = granted(Common.Enumerations.AccessRights.Allocation);
        }

        public static void RightsInitializeToscreens(string userRights)
        {
            int rights;
            int.TryParse(userRights, out rights);
            RightsInitializeToscreens(rights);
        }
    }
}
