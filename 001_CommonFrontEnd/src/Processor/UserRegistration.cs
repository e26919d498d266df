/*
 * Builds the user registration request from a LogonRequest, carrying the member and trader IDs
 * with a slot number fixed at -1.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Model;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using System;

    public class UserRegistration : IRequestProcessor, IProcessor
    {
        public EBaseRequest Convert(BaseRequest oBaseRequest)
        {
            // If the argument is not a LogonRequest, the cast is null. The slot number is still
            // set, then the next copy throws and is logged, and a request holding only the slot
            // number is returned.
            LogonRequest logOnRequest = oBaseRequest as LogonRequest;
            EUserRegistrationRequest request2 = new EUserRegistrationRequest();
            try
            {
                request2.SlotNo = -1;
                request2.MemberID = logOnRequest.MemberID;
                request2.TraderID = logOnRequest.TraderID;
            }
            catch (Exception exception)
            {
                ExceptionUtility.LogError(exception);
            }
            return request2;
        }

        public void ProcessResponse(EBaseReply oEBaseReply)
        {
            LogonReply oLogOnBase = new LogonReply();
        }
    }
}
