using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System;
using System.Linq;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Institution instructions kept in the memories of MainWindowVM: their pending quantities,
    /// execution and split statuses, and the automatic institution logon.
    /// </summary>
    public static partial class CommonFunctions
    {
        #region Quantities
        /// <summary>Open quantity of the split's orders on the exchange plus the quantity given.</summary>
        public static int GetTotalPendingQtyOfInstruction(int splitId, long quantity)
        {
            long pending = MemoryManager.OrderDictionary.Values
                .Where(x => x != null && x.isInstOrder && x.SplitID == splitId && x.PendingQuantity > 0)
                .Sum(x => (long)x.PendingQuantity);
            return (int)(pending + quantity);
        }

        /// <summary>Whether the split has reached 9999 orders with the ones about to be sent.</summary>
        public static bool CheckMaxSliceORder(int splitId, int newOrders)
        {
            int sent = InstitutionMessageTagMemory.TryGetValue(splitId, out int sequence) ? sequence : 0;
            int orders = MemoryManager.OrderDictionary.Values.Count(x => x != null && x.isInstOrder && x.SplitID == splitId);
            return Math.Max(sent, orders) + newOrders > 9999;
        }

        /// <summary>Quantity of the split's time-based slices still waiting to be submitted.</summary>
        public static long GetTimeSlicePendigToSubmit(int splitId)
        {
            return MainWindowVM.GetInstance.TimeBasedOrderSlicingDetailMemory.Values
                .Where(x => x != null && x.isInstOrder && x.SplitID == splitId && x.TimeBasedStatus == TimeBasedStatus.PS && !x.TimeBasedInstructionDeleted)
                .Sum(x => (long)x.OriginalQty);
        }

        /// <summary>Refreshes the traded quantity, average price and status of a split from its trades.</summary>
        public static void PersonalDownloadFirstTraseLastTrade(int splitId)
        {
            if (!MainWindowVM.GetInstance.InstructionMemory.TryGetValue(splitId, out MainInstructionModel split) || split == null)
                return;
            split.TradedQuantity = GetTotalTradedQtyofInstruction(splitId, 0);
            split.AvgPrice = GetTotalAvgPriceofInstruction(split);
            split.AvgPriceInString = GetValueInDecimal(split.AvgPrice, 4);
        }

        #endregion

        #region Statuses
        /// <summary>
        /// Whether the logged-on institution dealer may act: a dealer the admin suspended
        /// (MainWindowVM.IsActiveDealer false) is told so in a message titled with the window.
        /// </summary>
        public static bool IsDealerActiveOrSuspend(string title)
        {
            if (UtilityLoginDetails.GETInstance.IsInstTerminal && !MainWindowVM.IsActiveDealer)
            {
                System.Windows.MessageBox.Show("You are suspended by your admin.", title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Execution status of a split from its traded and pending quantities: not executed,
        /// partially executed or fully executed; deleted and recalled splits keep that status.
        /// </summary>
        public static string UpdateSplitStatusNew(int splitId)
        {
            MainInstructionModel split = null;
            if (splitId == 0 || !MainWindowVM.GetInstance.InstructionMemory.TryGetValue(splitId, out split) || split == null)
                return StatusText(InstructionStatus.NE);
            if (split.InstructionStatus == InstructionStatus.DA || split.InstructionStatus == InstructionStatus.Deleted
                || split.InstructionStatus == InstructionStatus.R || split.InstructionStatus == InstructionStatus.ARS)
                return StatusText(split.InstructionStatus);
            long quantity = ToLong(split.Quantity);
            if (split.TradedQuantity <= 0)
                return StatusText(InstructionStatus.NE);
            if (quantity > 0 && split.TradedQuantity >= quantity)
                return StatusText(InstructionStatus.FE);
            return StatusText(InstructionStatus.PE);
        }

        /// <summary>Sets the execution status of the split in the instruction memory.</summary>
        public static void UpdateInstructionStatus(int splitId)
        {
            if (MainWindowVM.GetInstance.InstructionMemory.TryGetValue(splitId, out MainInstructionModel split) && split != null)
                split.NewInstructionStatusDescription = UpdateSplitStatusNew(splitId);
        }

        /// <summary>
        /// Split status of a parent instruction from the quantity split off it: not split,
        /// partially split or fully split.
        /// </summary>
        public static void UpdateParentStatusNew(int parentId)
        {
            if (!MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(parentId, out ParentInstructionModel parent) || parent == null)
                return;
            long quantity = ToLong(parent.Quantity);
            long split = MainWindowVM.GetInstance.SplitInstructionMemory.Values
                .Where(x => x != null && x.ParentInstructionID == parentId && x.InstructionStatus != InstructionStatus.DA && x.InstructionStatus != InstructionStatus.Deleted)
                .Sum(x => ToLong(x.SplitQuantity));
            if (split <= 0)
                parent.ParentSplitStatus = StatusText(InstructionStatus.NS);
            else if (quantity > 0 && split >= quantity)
                parent.ParentSplitStatus = StatusText(InstructionStatus.FS);
            else
                parent.ParentSplitStatus = StatusText(InstructionStatus.PS);
        }

        private static string StatusText(InstructionStatus status)
        {
            var field = typeof(InstructionStatus).GetField(status.ToString());
            var description = field == null ? null : (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
            return description != null ? description.Description : status.ToString();
        }

        private static long ToLong(string text)
        {
            long.TryParse(text?.Trim(), out long value);
            return value;
        }

        #endregion

        #region Institution logon retry
        /// <summary>Timer of the automatic institution logon request; stopped by a successful logon.</summary>
        public static System.Timers.Timer InstLogintimer;

        /// <summary>
        /// Sends one automatic institution logon request with the credentials of the session,
        /// a few seconds after the rejected ones (unless a logon succeeds meanwhile).
        /// </summary>
        public static void IntiateAutoInstRequest()
        {
            if (InstLogintimer != null)
            {
                InstLogintimer.Stop();
                InstLogintimer.Dispose();
            }
            InstLogintimer = new System.Timers.Timer(5000) { AutoReset = false };
            InstLogintimer.Elapsed += (sender, e) =>
            {
                try
                {
                    UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                    if (login.IsINSTLoggedIN)
                        return;
                    var request = new Model.ETIMessageStructure.EAuthenticationINSTRequest();
                    request.SourceMember = login.MemberId;
                    request.SourceTrader = login.TraderId;
                    request.Password = login.DecryptedPassword;
                    new Processor.INST.INSTAuthenticationProcessor().ProcessLogonRequest(request);
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex);
                }
            };
            InstLogintimer.Start();
        }
        #endregion

        #region Exports
        /// <summary>A value for the instruction exports' CSV: quoted, with its quotes doubled, where it holds a comma, quote or line break.</summary>
        public static string CsvField(object value)
        {
            string text = value == null ? string.Empty : value.ToString();
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
        #endregion
    }
}
