/*
 * Maps a password change between the front-end model and the exchange message form in both
 * directions. Convert copies the old password (taken from the request's Password field), the new
 * password and the caller's message tag into an EChangePwdRequest. ProcessResponse copies the
 * reply code and message into a ChangePasswordReply and hands it to the callback stored in
 * MemoryManager.ChangePassordResAction.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Global;
    using CommonFrontEnd.Model;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.SharedMemories;
    using System;

    public class ChangePassword : IProcessor, IRequestProcessor
    {
        /// <summary>
        /// If the argument is not a ChangePasswordRequest, the cast yields null and the first copy
        /// throws. The error is logged and an unfilled request is still returned.
        /// </summary>
        public EBaseRequest Convert(BaseRequest oBaseRequest)
        {
            ChangePasswordRequest request = oBaseRequest as ChangePasswordRequest;
            EChangePwdRequest request2 = new EChangePwdRequest();
            try
            {
                request2.NewPassword = request.NewPassword;
                request2.OldPassword = request.Password;
                request2.MessageTag = request.MessageTag;
            }
            
            catch (Exception exception)
            {
                ExceptionUtility.LogError(exception);
            }
            return request2;
        }

        public void ProcessResponse(EBaseReply oEBaseReply)
        {
            try
            {
                EChangePwdReply reply = oEBaseReply as EChangePwdReply;
                ChangePasswordReply oChangePassword = new ChangePasswordReply();
                oChangePassword.ReplyCode = reply.ReplyCode;
                oChangePassword.ReplyMsg = reply.ReplyMsg;
                // The callback is optional; with none registered the reply is built and then
                // dropped.
                if (MemoryManager.ChangePassordResAction != null)
                {
                    MemoryManager.ChangePassordResAction(oChangePassword);
                }
                if (UtilityLoginDetails.GETInstance.TraderId == UtilityLoginDetails.GETInstance.RequestTraderId)
                {
                }
            }
            catch (Exception exception)
            {
                ExceptionUtility.LogError(exception);
            }
        }

        private static string Encrypt(char[] p, int key)
        {
            for (int i = 0; i < p.Length; i++)
            {
                p[i] = (char)(p[i] - key);
            }
            return new string(p);
        }
    }
}
