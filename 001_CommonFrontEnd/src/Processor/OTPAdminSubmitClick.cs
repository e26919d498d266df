/*
 * Builds the admin OTP submission and relays its result. Convert copies identity, contact details
 * and the bypass flag from the model, but sets the filler fields and the message tag to fixed
 * values instead of taking them from the model. ProcessResponse passes the reply code and tag to
 * MemoryManager.OTPAdminReplyAction if one is registered.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Model;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.Model.OTP;
    using CommonFrontEnd.SharedMemories;
    using System;

    public class OTPAdminSubmitClick : IProcessor, IRequestProcessor
    {
        public EBaseRequest Convert(BaseRequest oBaseRequest)
        {
            AdminOTPSubmitRequestModel request = oBaseRequest as AdminOTPSubmitRequestModel;
            EAdminSubmitOTPRequest request2 = new EAdminSubmitOTPRequest();
            try
            {
                request2.MemberId = request.MemberID;
                request2.TraderId = request.TraderID;
                request2.MobileNo = request.MobileNo;
                // The alternate mobile field is filled from the alternate mobile number.
                request2.AltMobileNo = request.AltMobileNo;
                request2.EmailId = request.EmailId;
                request2.BypassFlag = request.BypassFlag;
                request2.Filler1 = 0;
                request2.Filler = "A";
                // The tag is a constant, so every submission carries the same tag whatever tag the
                // model holds.
                request2.MessageTag = 0x10e6;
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
                // A reply of another type is null after the cast, so the copy throws and the error
                // is logged without calling the callback.
                EAdminSubmitOTPResponse eOTPAdminResponse = oEBaseReply as EAdminSubmitOTPResponse;
                AdminOTPSubmitReplyModel oOTPAdminModelReply = new AdminOTPSubmitReplyModel();
                oOTPAdminModelReply.ReplyCode = eOTPAdminResponse.ReplyCode;
                oOTPAdminModelReply.MessageTag = eOTPAdminResponse.MessageTag;
                if (MemoryManager.OTPAdminReplyAction != null)
                {
                    MemoryManager.OTPAdminReplyAction(oOTPAdminModelReply);
                }
            }
            catch (Exception exception)
            {
                ExceptionUtility.LogError(exception);
            }
        }
    }
}
