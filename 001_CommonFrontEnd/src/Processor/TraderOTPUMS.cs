/*
 * Handles the OTP generation notice. It re-enables resend, copies the server's stored mobile
 * number into the primary mobile field of a new OTPVerificationModel, and passes that model to
 * MemoryManager.oOTPUMS if set. With no try block, a reply of another type throws to the caller.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.Model.OTP;
    using CommonFrontEnd.SharedMemories;
    using CommonFrontEnd.ViewModel.OTP;

    public class TraderOTPUMS : IProcessor
    {
        public void ProcessResponse(EBaseReply oEBaseReply)
        {
            OTPVerificationVM.isResendEnable = true;
            EOTPgenerationUMS eOTPResponse = oEBaseReply as EOTPgenerationUMS;
           OTPVerificationModel objsms= new OTPVerificationModel();
            objsms.PriMobileNo = eOTPResponse.DBMobileNo;
            if (MemoryManager.oOTPUMS != null)
            {
                MemoryManager.oOTPUMS(objsms);
            }
        }
    }
}
