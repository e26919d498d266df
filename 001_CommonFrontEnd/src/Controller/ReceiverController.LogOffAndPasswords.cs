/*
 * Registers the exchange session's logoff and password replies, each handled by a
 * LoginResponseProcessor built around its own action object.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the exchange session's replies: logoff and passwords (Profile/MessageTypes.ini 1133-1135).
    /// </summary>
    public static partial class ReceiverController
    {
        /// <summary>
        /// Every reply is cast to EBaseReply, so only the object given to LoginResponseProcessor
        /// selects the handling.
        /// </summary>
        private static readonly bool csRoutes =
            Route(1133, (reply, requestType) => new LoginResponseProcessor(new LogOff()).ProcessResponse((EBaseReply)reply)) &&
            Route(1134, (reply, requestType) => new LoginResponseProcessor(new ChangePassword()).ProcessResponse((EBaseReply)reply)) &&
            Route(1135, (reply, requestType) => new LoginResponseProcessor(new TraderPasswordReset()).ProcessResponse((EBaseReply)reply));
    }
}
