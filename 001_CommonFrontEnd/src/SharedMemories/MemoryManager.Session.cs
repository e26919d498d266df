using System;
using System.Collections.Concurrent;
using System.Threading;
using CommonFrontEnd.Model;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.OTP;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The session's message tags and the events of logon, passwords, OTP and the server clock.
    /// </summary>
    public static partial class MemoryManager
    {
        #region Message tags
        private static int _lastMessageTag;

        /// <summary>
        /// The request message type of each message tag sent; replies are routed by it.
        /// </summary>
        public static ConcurrentDictionary<uint, long> MessageTagResponseMappingDict = new ConcurrentDictionary<uint, long>();

        /// <summary>
        /// A new message tag for each request, unique for the session.
        /// </summary>
        public static uint GetMesageTag()
        {
            return (uint)Interlocked.Increment(ref _lastMessageTag);
        }
        #endregion

        #region Replies of the session
        public static Action<LogonReply> OnLogonReplyReceived;
        public static Action<ChangePasswordReply> ChangePassordResAction;
        public static Action<ChangePasswordReply> TradePasswordResetAction;
        public static Action<OTPVerificationModel> oOTPUMS;
        public static Action<AdminOTPModelReply> AdminOTPModelAction;
        public static Action<AdminOTPSubmitReplyModel> OTPAdminReplyAction;

        /// <summary>
        /// The server time of the last logon reply, for the digital clock.
        /// </summary>
        public static Action<DateTime> UpdateDigitalClock;
        #endregion

        #region INST auto file timers (Profile/INST.ini [INST File Time])
        public static bool g_AutoExecStart;
        public static bool g_IsPartial;
        public static TimeSpan g_AutoTriggerTime;
        public static TimeSpan g_AutoInterval;
        public static int g_AutoTriggermin;
        public static int g_Endmin;
        public static DateTime g_AutoFileLastCreateTime;

        /// <summary>
        /// Starts the timers the digital clock drives on an institution terminal: the allocation
        /// reports, and the execution report every 15 minutes from AutoExecStartTime to
        /// AutoExecEndTime, each covering the time since the last one of the day.
        /// </summary>
        public static void StartInstTimers()
        {
            UtilityLoginDetails.GETInstance.CustomInstTimer = true;
            DateTime start, end, last;
            if (!DateTime.TryParse(MainWindowVM.parserINST.GetSetting("INST File Time", "AutoExecStartTime"), out start) ||
                !DateTime.TryParse(MainWindowVM.parserINST.GetSetting("INST File Time", "AutoExecEndTime"), out end))
                return;
            DateTime now = UtilityLoginDetails.GETInstance.TodaysDateTime;
            g_AutoInterval = TimeSpan.FromMinutes(15);
            g_AutoTriggerTime = start.TimeOfDay;
            while (g_AutoTriggerTime <= now.TimeOfDay && g_AutoTriggerTime < end.TimeOfDay)
                g_AutoTriggerTime += g_AutoInterval;
            g_AutoTriggermin = g_AutoTriggerTime.Hours * 60 + g_AutoTriggerTime.Minutes;
            g_Endmin = end.Hour * 60 + end.Minute;
            g_AutoFileLastCreateTime = DateTime.TryParse(MainWindowVM.parserINST.GetSetting("INST File Time", "AutoExecRprtLastGenTime"), out last) && last.Date == now.Date
                ? last : now.Date + start.TimeOfDay;
            g_AutoExecStart = now.Hour * 60 + now.Minute < g_Endmin;
        }
        #endregion
    }
}
