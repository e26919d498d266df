using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the OTP and registration messages (Profile/MessageTypes.ini 1136-1140).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool OTPRoutes =
            Route(1136, (reply, requestType) =>
            {
                ViewModel.MainWindowVM.ShowOTPVerification();
                new LoginResponseProcessor(new TraderOTPUMS()).ProcessResponse((EBaseReply)reply);
            }) &&
            Route(1137, (reply, requestType) => new LoginResponseProcessor(new OTPSend()).ProcessResponse((EBaseReply)reply)) &&
            Route(1138, (reply, requestType) => new LoginResponseProcessor(new OTPAdminSend()).ProcessResponse((EBaseReply)reply)) &&
            Route(1139, (reply, requestType) => new LoginResponseProcessor(new OTPAdminSubmitClick()).ProcessResponse((EBaseReply)reply)) &&
            Route(1140, (reply, requestType) => new LoginResponseProcessor(new UserRegistration()).ProcessResponse((EBaseReply)reply));
    }
}
