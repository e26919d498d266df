using System;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Processor.BOW
{
    /// <summary>
    /// The requests to the BOW server and their replies, on the BOW connection of BaseController
    /// (the interactive address of the BOW settings, Tws.ini [BOW SETTINGS]; message types
    /// 6000-6999 of Profile/MessageTypes.ini).
    /// </summary>
    public class BowProcessor
    {
        /// <summary>
        /// True while the BOW session is logged on, so requests can go to it.
        /// </summary>
        public static bool BowReqStatus { get; set; }

        /// <summary>
        /// The session key of the BOW logon reply.
        /// </summary>
        public static string SessionKey { get; private set; }

        /// <summary>
        /// Opens the connection to the BOW server.
        /// </summary>
        public bool StartNseEqtConnection()
        {
            if (BaseController.GetConnection(ServerKind.BOW) != null)
                return true;
            return BaseController.Connect(ServerKind.BOW);
        }

        /// <summary>
        /// Logs on to BOW with the BOW user id and password of the login screen.
        /// </summary>
        public bool BowLogOnRequest()
        {
            var request = new BowLogonRequest();
            request.BowUserID = LoginScreenVM.GETInstanceLogin.BOWUserID;
            request.BowPassword = LoginScreenVM.GETInstanceLogin.BOWPassword;
            request.BOWTodaysDateTime = UtilityLoginDetails.GETInstance.TodaysDateTime;
            return Send(request);
        }

        public static bool BowLogOffRequest()
        {
            var request = new BowLogOffRequest();
            request.SessionKey = SessionKey;
            request.ThickClient = "1";
            return Send(request);
        }

        public static bool BowChgPwdRequest(string oldPassword, string newPassword, string confirmPassword)
        {
            var request = new BowCHGPasswordRequest();
            request.OldPassword = oldPassword;
            request.NewPassword = newPassword;
            request.ConfirmPassword = confirmPassword;
            return Send(request);
        }

        public static bool GetBowListMarginPositionRequest()
        {
            var request = new BowListMarginPositionRequest();
            request.USLoginId = LoginScreenVM.GETInstanceLogin.BOWUserID;
            return Send(request);
        }

        /// <summary>
        /// Sends an order to BOW as message messageId; false when it could not be sent. The BOW
        /// connection is the only route here, so the multicast/co-location route is not used.
        /// </summary>
        public static bool SendOrderRequest(BOWOrderRequest order, int route, int messageId)
        {
            order.MsgType = messageId;
            return SenderController.GetInstance.CheckAvailableMemory(order) == BaseController.RequestSent;
        }

        private static bool Send<T>(T request) where T : class
        {
            try
            {
                return SenderController.GetInstance.CheckAvailableMemory(request) == BaseController.RequestSent;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                return false;
            }
        }

        #region Replies
        /// <summary>
        /// An accepted BOW logon completes the session as for a BOW user that needs none: the BOW
        /// session's activity, then the institution's reply parked until BOW answered.
        /// </summary>
        public static void ProcessBowLogonReply(BowLogonReply reply)
        {
            BowReqStatus = reply.ReplyCode == 0;
            UtilityLoginDetails.GETInstance.IsBOWLoggedIN = BowReqStatus;
            LoginScreenVM.GETInstanceLogin.ReplyMessage = reply.ReplyMsg;
            if (!BowReqStatus)
                return;
            SessionKey = reply.SessionKey;
            MainWindowVM.GetInstance.ProcessOnlyBOWActivity();
            if (INSTAuthenticationProcessor.ParkedOnlyBowAuthReponse != null)
                new INSTAuthenticationProcessor().ProcessResponse(INSTAuthenticationProcessor.ParkedOnlyBowAuthReponse);
        }

        public static void ProcessBowLogOffReply(BowLogOffReply reply)
        {
            BowReqStatus = false;
            UtilityLoginDetails.GETInstance.IsBOWLoggedIN = false;
            SessionKey = null;
        }

        /// <summary>
        /// An accepted change makes the new password the BOW session's; returns the text to show.
        /// </summary>
        public static string ProcessBowChgPwdReply(BowCHGPasswordReply reply, string newPassword)
        {
            if (reply.ReplyCode != 0)
                return reply.ErrorMsg;
            LoginScreenVM.GETInstanceLogin.BOWPassword = newPassword;
            return "Password changed successfully";
        }
        #endregion
    }

    /// <summary>
    /// The message identifiers of the BOW server.
    /// </summary>
    public static class BOWMapper
    {
        public enum BOW_Message_ID
        {
            BOW_ORD_REQ = 6010,
            BOW_Order_Req_MCast_CoLocation = 6011
        }
    }
}
