using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the logon OTP: the exchange's request for one (without a number: the trader's registration) and its verification (Profile/MessageTypes.ini 1136-1137).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool OTPRoutes =
            Route(1136, (reply, requestType) =>
            {
                string mobileNo = ((EOTPgenerationUMS)reply).DBMobileNo;
                ViewModel.MainWindowVM.ShowOTPVerification(mobileNo);
                if (!string.IsNullOrEmpty(mobileNo))
                    new LoginResponseProcessor(new TraderOTPUMS()).ProcessResponse((EBaseReply)reply);
            }) &&
            Route(1137, (reply, requestType) => new LoginResponseProcessor(new OTPSend()).ProcessResponse((EBaseReply)reply));
    }
}
