/*
 * Maps a trader password reset. Convert copies the target trader ID, the new password and the
 * message tag from a ChangePasswordRequest into an ETraderPwdResetRequest. ProcessResponse passes
 * the reply code and message to MemoryManager.TradePasswordResetAction when it is set.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Model;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.SharedMemories;
    using System;

    public class TraderPasswordReset : IProcessor, IRequestProcessor
    {
        public EBaseRequest Convert(BaseRequest oBaseRequest)
        {
            // Neither method catches exceptions, so a wrong argument type causes a null
            // dereference that reaches the caller.
            ChangePasswordRequest request = oBaseRequest as ChangePasswordRequest;
            ETraderPwdResetRequest request2 = new ETraderPwdResetRequest();
            request2.ReqTraderId = request.TraderID;
            request2.Password = request.NewPassword;
            request2.MessageTag = request.MessageTag;
            return request2;
        }

        public void ProcessResponse(EBaseReply oEBaseReply)
        {
            ETraderPwdResetReply reply = oEBaseReply as ETraderPwdResetReply;
            ChangePasswordReply oChangePassword = new ChangePasswordReply();
            oChangePassword.ReplyCode = reply.ReplyCode;
            oChangePassword.ReplyMsg = reply.ReplyMsg;
            if (MemoryManager.TradePasswordResetAction != null)
            {
                MemoryManager.TradePasswordResetAction(oChangePassword);
            }
        }
    }
}
