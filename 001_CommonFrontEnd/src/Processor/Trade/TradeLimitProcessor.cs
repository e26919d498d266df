using System;
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Processor.Trade
{
    /// <summary>
    /// The trader's limits from the trading server (Profile/MessageTypes.ini 1160, 1161): the gross
    /// limits of the logged-on segment, kept in the logon status and the limit memory
    /// (Limit.g_Limit), and the group-wise limits, kept in MasterSharedMemory.GroupWiseLimitDict.
    /// Values are in rupees.
    /// </summary>
    public static class TradeLimitProcessor
    {
        /// <summary>
        /// Raised after a trade limit reply has updated the limit memory.
        /// </summary>
        public static event Action OnTradeLimitReceived;

        public static bool SendTradeLimitRequest()
        {
            return SenderController.GetInstance.CheckAvailableMemory(new ETradeLimitRequest()) == BaseController.RequestSent;
        }

        public static bool SendGroupWiseLimitRequest()
        {
            var request = new ETradeGWLimitRequest { TraderId = (uint)UtilityLoginDetails.GETInstance.TraderId };
            return SenderController.GetInstance.CheckAvailableMemory(request) == BaseController.RequestSent;
        }

        /// <summary>
        /// Sets the gross limits of the logged-on segment; what is utilised of them stays.
        /// </summary>
        public static void ProcessTradeLimitReply(ETradeLimitReply reply)
        {
            try
            {
                if (reply.ReplyCode != 0)
                {
                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(reply.ReplyTxt, "Limits");
                    return;
                }
                int index = UtilityLoginDetails.GETInstance.SegmentIndex;
                LogOnStatus status = MainWindowVM.objLogOnStatus[index];
                status.GrossBuyLimit = reply.GrossLimitBuy;
                status.GrossSellLimit = reply.GrossLimitSell;
                status.NetValue = reply.NetValue;
                status.TradeLimitsDwnldCount++;
                if (Limit.g_Limit == null)
                    CommonFunctions.InitializeLimitMemory();
                else if (index < Limit.g_Limit.Length && Limit.g_Limit[index] != null)
                {
                    Limit.g_Limit[index].GrossBuyLimit = reply.GrossLimitBuy;
                    Limit.g_Limit[index].GrossSellLimit = reply.GrossLimitSell;
                }
                OnTradeLimitReceived?.Invoke();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Sets each group's buy and sell limits; what is available of them is the limit less the
        /// value of the day's trades in the group's scrips.
        /// </summary>
        public static void ProcessGroupWiseLimitReply(ETradeGWLimitReply reply)
        {
            try
            {
                if (reply.ReplyCode != 0 || reply.lstTraderGwLimitGrp == null)
                {
                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(reply.ReplyTxt, "Limits");
                    return;
                }
                var trades = MemoryManager.TradeMemoryConDict.Values.OfType<TradeUMS>().ToList();
                foreach (EGroupWiseLimitDet det in reply.lstTraderGwLimitGrp.OfType<EGroupWiseLimitDet>())
                {
                    string group = det.GroupName.Trim();
                    GroupWiseLimitsModel model;
                    if (!MasterSharedMemory.GroupWiseLimitDict.TryGetValue(group, out model))
                    {
                        model = new GroupWiseLimitsModel { Group = group, Status = Status.Allowed.ToString() };
                        MasterSharedMemory.GroupWiseLimitDict[group] = model;
                    }
                    double bought = trades.Where(t => t.ScripGroup == group && t.BSFlag == "B").Sum(t => (double)t.RateInRupees * t.LastQty);
                    double sold = trades.Where(t => t.ScripGroup == group && t.BSFlag == "S").Sum(t => (double)t.RateInRupees * t.LastQty);
                    model.BuyValue = det.BuyValue;
                    model.SellValue = det.SellValue;
                    model.AvlBuy = det.BuyValue - bought;
                    model.AvlSell = det.SellValue - sold;
                    MemoryManager.OnGroupwiseLimitReceive?.Invoke(model);
                }
                MainWindowVM.objLogOnStatus[UtilityLoginDetails.GETInstance.SegmentIndex].GrpWiseLimitsDwnldCount += reply.NoOfRecs;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
    }
}
