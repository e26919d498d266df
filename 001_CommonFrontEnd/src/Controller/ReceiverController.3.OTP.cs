using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the logon OTP: the exchange's request for one and its verification (Profile/MessageTypes.ini 1136-1137).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool OTPRoutes =
            Route(1136, (reply, requestType) =>
            {
                ViewModel.MainWindowVM.ShowOTPVerification();
                new LoginResponseProcessor(new TraderOTPUMS()).ProcessResponse((EBaseReply)reply);
            }) &&
            Route(1137, (reply, requestType) => new LoginResponseProcessor(new OTPSend()).ProcessResponse((EBaseReply)reply));
    }
}
