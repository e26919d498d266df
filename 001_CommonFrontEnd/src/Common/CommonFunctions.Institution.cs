using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Institution instructions: message tags of split orders, the orders and trades of each
    /// split, and the quantities, prices and statuses worked out from them.
    /// </summary>
    public static partial class CommonFunctions
    {
        #region Message tags of split orders
        /// <summary>
        /// Tags of institution split orders are 1300000000 + split id × 1000 + a sequence of
        /// 1..999, so the split of any order or trade can be read back from its tag.
        /// </summary>
        public const int InstitutionTagBase = 1300000000;
        private const int InstitutionTagsPerSplit = 1000;

        /// <summary>Last sequence used in the tags of each split.</summary>
        public static ConcurrentDictionary<int, int> InstitutionMessageTagMemory = new ConcurrentDictionary<int, int>();
        /// <summary>Order keys (scripcode_orderid) of each split.</summary>
        public static ConcurrentDictionary<int, List<string>> InstOrderMemory = new ConcurrentDictionary<int, List<string>>();
        /// <summary>Slots in MemoryManager.TradeMemoryConDict of the trades of each split.</summary>
        public static ConcurrentDictionary<int, List<int>> InstTradeMemory = new ConcurrentDictionary<int, List<int>>();
        /// <summary>Last unique id of the other-terminal positions of each instruction.</summary>
        public static ConcurrentDictionary<int, int> OTPositionUniqueIDMemory = new ConcurrentDictionary<int, int>();

        /// <summary>Split id carried by a message tag; 0 for tags that are not split orders.</summary>
        public static int GetSplitID(long messageTag)
        {
            if (messageTag <= InstitutionTagBase)
                return 0;
            return (int)((messageTag - InstitutionTagBase) / InstitutionTagsPerSplit);
        }

        /// <summary>
        /// Next message tag for an order of the split; 0 when the split id cannot be carried in
        /// a tag.
        /// </summary>
        public static int CreateSplitOrderMessageTagMemory(int splitId)
        {
            if (splitId <= 0 || (long)splitId * InstitutionTagsPerSplit + InstitutionTagsPerSplit > int.MaxValue - (long)InstitutionTagBase)
                return 0;
            int sequence = InstitutionMessageTagMemory.AddOrUpdate(splitId, 1, (key, last) => last >= InstitutionTagsPerSplit - 1 ? 1 : last + 1);
            return InstitutionTagBase + splitId * InstitutionTagsPerSplit + sequence;
        }

        /// <summary>
        /// Takes note of a split order tag seen in a download or a trade, so that new tags of the
        /// split follow it.
        /// </summary>
        public static void SyncInstitutionMessageTagMemory(int messageTag)
        {
            int splitId = GetSplitID(messageTag);
            if (splitId == 0)
                return;
            int sequence = (messageTag - InstitutionTagBase) % InstitutionTagsPerSplit;
            InstitutionMessageTagMemory.AddOrUpdate(splitId, sequence, (key, last) => Math.Max(last, sequence));
        }

        /// <summary>Records an order of a split (key scripcode_orderid of MemoryManager.OrderDictionary).</summary>
        public static void SyncInstOrderMemory(int messageTag, uint scripCode, string orderId)
        {
            int splitId = GetSplitID(messageTag);
            if (splitId == 0)
                return;
            string key = string.Format("{0}_{1}", scripCode, orderId);
            List<string> keys = InstOrderMemory.GetOrAdd(splitId, id => new List<string>());
            lock (keys)
            {
                if (!keys.Contains(key))
                    keys.Add(key);
            }
        }

        /// <summary>Records a trade of a split by its slot in MemoryManager.TradeMemoryConDict.</summary>
        public static void SyncInstTradeMemory(int messageTag, int tradeSlot)
        {
            int splitId = GetSplitID(messageTag);
            if (splitId == 0)
                return;
            List<int> slots = InstTradeMemory.GetOrAdd(splitId, id => new List<int>());
            lock (slots)
            {
                if (!slots.Contains(tradeSlot))
                    slots.Add(tradeSlot);
            }
        }

        private static List<TradeUMS> TradesOfSplit(int splitId)
        {
            List<TradeUMS> trades = new List<TradeUMS>();
            if (!InstTradeMemory.TryGetValue(splitId, out List<int> slots))
                return trades;
            lock (slots)
            {
                foreach (int slot in slots)
                {
                    if (MemoryManager.TradeMemoryConDict.TryGetValue(slot, out object trade) && trade is TradeUMS tradeUMS)
                        trades.Add(tradeUMS);
                }
            }
            return trades;
        }
        #endregion

        #region Quantities and prices of an instruction
        /// <summary>Traded quantity of the split: its recorded trades plus the quantity given.</summary>
        public static int GetTotalTradedQtyofInstruction(int splitId, long quantity)
        {
            return (int)(TradesOfSplit(splitId).Sum(x => (long)x.LastQty) + quantity);
        }

        /// <summary>
        /// Average traded price of the split in 1/10000 of a rupee (shown by
        /// GetValueInDecimal(avg, 4)), from its recorded trades and the traded value given.
        /// </summary>
        public static long GetTotalAvgPriceofInstruction(MainInstructionModel instruction, long tradedValue = 0)
        {
            if (instruction == null)
                return 0;
            List<TradeUMS> trades = TradesOfSplit(instruction.SplitInstructionID);
            decimal quantity = trades.Sum(x => (decimal)x.LastQty);
            if (quantity == 0)
                return 0;
            decimal value = trades.Sum(x => x.LastQty * RateInRupees(x)) + tradedValue;
            return (long)Math.Round(value / quantity * 10000m);
        }

        private static decimal RateInRupees(TradeUMS trade)
        {
            int decimals = trade.DecimalLocator > 0 ? trade.DecimalLocator : GetDecimal((int)trade.ScripCode);
            return trade.Rate / (decimal)Math.Pow(10, decimals);
        }

        /// <summary>Total traded value over traded quantity; 0 with nothing traded.</summary>
        public static long GetTotalAvgPrice(long totalTradedValue, long tradedQuantity)
        {
            if (tradedQuantity == 0)
                return 0;
            return totalTradedValue / tradedQuantity;
        }

        /// <summary>
        /// Share of the market volume traded by the other terminal, in percent with two
        /// decimals: traded quantity over the rise in market volume.
        /// </summary>
        public static string CalculatePercentMktVol(long previousMktVol, long tradedQuantity, long incrementalMktVol)
        {
            if (incrementalMktVol <= 0)
                return "0.00";
            return FormatDecimal((decimal)tradedQuantity * 100 / incrementalMktVol, 2);
        }

        /// <summary>Market volume (traded volume of the day) of a scrip from the broadcast; 0 when none.</summary>
        public static long GetMktVolBasedonScripcode(string scripCode)
        {
            if (!int.TryParse(scripCode?.Trim(), out int code))
                return 0;
            if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(code, out BroadcastReceiver.ScripDetails details) && details != null)
                return details.TradedVolume_l;
            return 0;
        }
        #endregion

        #region Checks
        /// <summary>Tells the user that the instruction is inactive (its trader logged off).</summary>
        public static void InactiveInstructionValidation(int splitId)
        {
            MessageBox.Show(string.Format("Instruction {0} is inactive. Its trader is not logged in.", splitId), ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// On the institution terminal, an instruction that came from the trader side (created
        /// by a member other than the institution) may not be changed there: tells the user so
        /// and returns true.
        /// </summary>
        public static bool CheckInstructionFromTraderside(int createdMemberBy)
        {
            if (createdMemberBy != 0 && createdMemberBy != UtilityLoginDetails.GETInstance.InstId)
            {
                MessageBox.Show("Instruction is created from the trader side. It cannot be changed here.", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                return true;
            }
            return false;
        }

        /// <summary>Adds the member_dealer of a split to the logon list used for trade requests.</summary>
        public static void addDealerListForTrade(int instMember, int instTrader, int splitId)
        {
            string key = instMember + "_" + instTrader;
            lock (MasterSharedMemory.MemberTraderListForTradeRequestBackup)
            {
                if (!MasterSharedMemory.MemberTraderListForTradeRequestBackup.Any(x => x.MemberTrader == key))
                    MasterSharedMemory.MemberTraderListForTradeRequestBackup.Add(new MemberTraderLoginStatus { MemberTrader = key, LogOnStatus = true });
            }
        }

        /// <summary>
        /// On the institution terminal: the logon state of an empanelled broker's traders, as its
        /// empanelment's LoginStatusCount tells it (above 0: logged on), kept in the logon list,
        /// and each change told to the split workspace and the chat window.
        /// </summary>
        public static void SetBrokerTradersLogOnStatus(int brokerId, bool logOnStatus)
        {
            foreach (DealerTraderModel trader in MainWindowVM.GetInstance.TraderMemory.Values.Where(x => x.UserMemberId == brokerId))
            {
                string key = trader.UserMemberId + "_" + trader.DealerTraderId;
                MemberTraderLoginStatus status;
                lock (MasterSharedMemory.MemberTraderListForTradeRequestBackup)
                {
                    status = MasterSharedMemory.MemberTraderListForTradeRequestBackup.FirstOrDefault(x => x.MemberTrader == key);
                    if ((status != null && status.LogOnStatus) == logOnStatus)
                        continue;
                    if (status == null)
                        MasterSharedMemory.MemberTraderListForTradeRequestBackup.Add(status = new MemberTraderLoginStatus { MemberTrader = key });
                    status.LogOnStatus = logOnStatus;
                }
                InstitutionParentSplitInstructionViewModel.OnMemberTraderLogOnLogOff?.Invoke(status);
                ChatWindowVM._getinstance?.updateloginstatus(status);
            }
        }

        /// <summary>Next unique id of an other-terminal position of the instruction (1 for the first).</summary>
        public static int GetOTPositionUniqueID(int splitId)
        {
            return OTPositionUniqueIDMemory.TryGetValue(splitId, out int last) ? last + 1 : 1;
        }

        public static void SetOTPositionUniqueID(int splitId, int uniqueId)
        {
            OTPositionUniqueIDMemory.AddOrUpdate(splitId, uniqueId, (key, last) => Math.Max(last, uniqueId));
        }
        #endregion

        #region Institution log
        /// <summary>
        /// Appends a line to the day's institution log (Log/InstituteErrorLog_yyyyMMdd.log):
        /// kind, window, the values the user entered, the message and the instruction ids.
        /// </summary>
        public static void WriteIntoInstitueErrorLogFile(string logType, string title, string value1, string value2, string value3, string value4, string message, int parentInstructionId = 0, int splitInstructionId = 0)
        {
            try
            {
                string folder = Path.Combine(Environment.CurrentDirectory, "Log");
                Directory.CreateDirectory(folder);
                string line = string.Join(" | ", DateTime.Now.ToString("HH:mm:ss"), logType, title, value1, value2, value3, value4, message,
                    "Parent:" + parentInstructionId, "Split:" + splitInstructionId);
                lock (InstitutionLogLock)
                    File.AppendAllText(Path.Combine(folder, "InstituteErrorLog_" + DateTime.Now.ToString("yyyyMMdd") + ".log"), line + Environment.NewLine);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        private static readonly object InstitutionLogLock = new object();
        #endregion
    }
}
