/*
 * Sends an entered OTP for validation and acts on the result. Convert copies the OTP and message
 * tag into an EOTPValidationRequest. In ProcessResponse, result code 0 marks the OTP as verified,
 * may send the trade request, closes the verification window and stops the OTP timer, while code 1
 * shows an error so the user can re-enter.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Global;
    using CommonFrontEnd.Model;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.Model.OTP;
    using CommonFrontEnd.SharedMemories;
    using CommonFrontEnd.View.Mobile;
    using CommonFrontEnd.ViewModel;
    using CommonFrontEnd.ViewModel.OTP;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;

    public class OTPSend : IProcessor, IRequestProcessor
    {
        public EBaseRequest Convert(BaseRequest oBaseRequest)
        {
            OTPVerificationModel request = oBaseRequest as OTPVerificationModel;
            EOTPValidationRequest request2 = new EOTPValidationRequest();
            try
            {
                request2.OTP = request.OTP;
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
                EOTPValidationResponse eOTPResponse = oEBaseReply as EOTPValidationResponse;
                OTPVerificationModelReply oOTPModelReply = new OTPVerificationModelReply();
                oOTPModelReply.OTP = eOTPResponse.OTP;
                // Verify is re-enabled before the result is examined, so it is enabled for every
                // code, including codes other than 0 and 1.
                OTPVerificationVM.isVerifyEnable = true;
                if (oOTPModelReply.OTP == 0)
                {
                    MainWindowVM.IsOTPVerified = true;
                    // The trade request is sent only when the user is already logged in.
                    if (UtilityLoginDetails.GETInstance.IsLoggedIN && MainWindowVM.IsOTPVerified)
                    {
                        MainWindowVM.SendTradeRequest();
                    }

                    OTPVerification oTPVerification = null;
                    // Close needs the window to be open. If none is found, the call throws and the
                    // error is logged, and the timer stop and the OTP field clear below are
                    // skipped.
                    oTPVerification = System.Windows.Application.Current.Windows.OfType<OTPVerification>().FirstOrDefault();
                    CommonFunctions.SetWindowsLocation(oTPVerification);
                    oTPVerification.Close();
                    MainWindowVM.OTPTimer.Stop();
                }
                if (oOTPModelReply.OTP == 1)
                {
                    System.Windows.Forms.MessageBox.Show("OTP Does not match, please re-enter.", "Error", MessageBoxButtons.OK);
                    OTPVerificationVM.isVerifyEnable = true;
                }
                // Runs for every result code that reaches this point, so the entry field is
                // emptied after each attempt.
                OTPVerificationVM.GetInstance.EnterOTP = String.Empty;
            }
            catch (Exception exception)
            {
                ExceptionUtility.LogError(exception);
            }
        }
    }
}
