/*
 * Registers three reply routes, each handing the reply as an EBaseReply to a new
 * LoginResponseProcessor built around a different handler object.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the admin's OTP reset and the mobile registration (Profile/MessageTypes.ini 1138-1140).
    /// </summary>
    public static partial class ReceiverController
    {
        /// <summary>
        /// The &amp;&amp; chain stops at the first Route call that returns false, leaving the later
        /// routes unregistered.
        /// </summary>
        private static readonly bool AdminOTPRoutes =
            Route(1138, (reply, requestType) => new LoginResponseProcessor(new OTPAdminSend()).ProcessResponse((EBaseReply)reply)) &&
            Route(1139, (reply, requestType) => new LoginResponseProcessor(new OTPAdminSubmitClick()).ProcessResponse((EBaseReply)reply)) &&
            Route(1140, (reply, requestType) => new LoginResponseProcessor(new UserRegistration()).ProcessResponse((EBaseReply)reply));
    }
}
