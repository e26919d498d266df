using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The institution's staging memories: the instruction, allocation, other-terminal and
    /// dealer records sent and waiting for the server's reply, and the flags of the parent screen.
    /// </summary>
    public static partial class MemoryManager
    {
        #region Requests waiting for their reply
        public static MainInstructionModel DummySplitInstructionModel;
        public static ParentInstructionModel DummyParentInstructionModel;
        public static ParentInstructionModel DummyParentAllocationDictionary;
        public static MainInstructionModel DummySplitAllocationDictionary;
        public static OTPositionModel DummyOtherTerminalPositionDictionary;
        public static ConcurrentDictionary<int, MainInstructionModel> DummyOrderOtherTerminalDictionary = new ConcurrentDictionary<int, MainInstructionModel>();
        public static Dictionary<int, DealerTraderModel> DummyDealerTraderMemory = new Dictionary<int, DealerTraderModel>();
        #endregion

        #region Flags of the parent/split screen
        public static bool ParentInstructionManualAddUpdateDeleteFlag;
        public static bool SplitInstructionManualAddUpdateDeleteFlag;
        public static bool ParentInstructionFileUploadFlag;
        public static bool InstructionRecallFlag;
        public static bool FillInfoTradesViewFlag;
        public static bool RandomCycleIntiFlg;
        public static bool BrokerEmpanelmentFlag;
        /// <summary>Records the last MIS reply announced; the report compares what it wrote.</summary>
        public static long TotaltrdCount;
        #endregion

        /// <summary>
        /// Remembers that a split belongs to a parent (ParentIDSplitIDpairMemory), once.
        /// </summary>
        public static void UpdateParentIDSplitIdpairMemory(int parentInstructionID, int splitInstructionID)
        {
            Dictionary<int, List<int>> pairs = MainWindowVM.GetInstance.ParentIDSplitIDpairMemory;
            List<int> splits;
            if (!pairs.TryGetValue(parentInstructionID, out splits))
            {
                splits = new List<int>();
                pairs[parentInstructionID] = splits;
            }
            if (!splits.Contains(splitInstructionID))
                splits.Add(splitInstructionID);
        }

        /// <summary>
        /// Moves quantity between a parent and its splits: "RELEASE" gives a recalled or reduced
        /// split's quantity back to the parent's pending quantity, "BLOCK" takes it from there.
        /// </summary>
        public static void UpdateParentQtyFromSplitAction(int parentInstructionID, string action, string quantity)
        {
            ParentInstructionModel parent;
            if (!MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(parentInstructionID, out parent) || parent == null)
                return;
            long qty;
            if (!long.TryParse(quantity, out qty))
                return;
            long pending;
            long.TryParse(parent.PendingQuantity, out pending);
            if (action == "RELEASE")
                pending += qty;
            else if (action == "BLOCK")
                pending -= qty;
            parent.PendingQuantity = pending.ToString();
        }
    }
}
