using System;
using System.Collections.Concurrent;
using System.Threading;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.OTP;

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
        #endregion
    }
}
