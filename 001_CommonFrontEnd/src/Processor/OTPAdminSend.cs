/*
 * Maps the admin OTP detail lookup in both directions. Convert copies the member ID, trader ID and
 * message tag into an EAdminTraderOTPDetailRequest. ProcessResponse copies the returned
 * identifiers, bypass flag, mobile numbers, email and filler fields into an AdminOTPModelReply and
 * passes it to MemoryManager.AdminOTPModelAction when that callback is set.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Model;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.Model.OTP;
    using CommonFrontEnd.SharedMemories;
    using System;

    public class OTPAdminSend : IProcessor, IRequestProcessor
    {
        public EBaseRequest Convert(BaseRequest oBaseRequest)
        {
            AdminOTPModel request = oBaseRequest as AdminOTPModel;
            EAdminTraderOTPDetailRequest request2 = new EAdminTraderOTPDetailRequest();
            try
            {
                // A model of another type leaves the cast null, so the copy throws and the error
                // is logged; the empty request is returned anyway.
                request2.MemberId = request.MemberID;
                request2.TraderId = request.TraderID;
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
                // A reply of another type makes this null, so the first copy throws and is logged
                // without calling the callback.
                EAdminTraderOTPDetailResponse eOTPAdminResponse = oEBaseReply as EAdminTraderOTPDetailResponse;
                AdminOTPModelReply oOTPAdminModelReply = new AdminOTPModelReply();
                oOTPAdminModelReply.MemberId = eOTPAdminResponse.MemberId;
                oOTPAdminModelReply.TraderId = eOTPAdminResponse.TraderId;
                oOTPAdminModelReply.MessageTag = eOTPAdminResponse.MessageTag;
                oOTPAdminModelReply.BypassFlag = eOTPAdminResponse.BypassFlag;
                oOTPAdminModelReply.Filler1 = eOTPAdminResponse.Filler1;
                oOTPAdminModelReply.MobileNo = eOTPAdminResponse.MobileNo;
                oOTPAdminModelReply.AltMobileNo = eOTPAdminResponse.AltMobileNo;
                oOTPAdminModelReply.EmailId = eOTPAdminResponse.EmailId;
                oOTPAdminModelReply.Filler = eOTPAdminResponse.Filler;
                // With no callback registered, the reply is built and dropped.
                if (MemoryManager.AdminOTPModelAction != null)
                {
                    MemoryManager.AdminOTPModelAction(oOTPAdminModelReply);
                }
            }
            catch (Exception exception)
            {
                ExceptionUtility.LogError(exception);
            }
        }
    }
}
