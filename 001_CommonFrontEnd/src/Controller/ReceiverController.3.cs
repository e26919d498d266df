using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the exchange session: logon, logoff, passwords (Profile/MessageTypes.ini 1131-1135).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool SessionRoutes =
            Route(1131, (reply, requestType) => new LoginResponseProcessor(new LogOn()).ProcessResponse((EBaseReply)reply)) &&
            Route(1132, (reply, requestType) => new LoginResponseProcessor(new LogOffUMS()).ProcessResponse((EBaseReply)reply)) &&
            Route(1133, (reply, requestType) => new LoginResponseProcessor(new LogOff()).ProcessResponse((EBaseReply)reply)) &&
            Route(1134, (reply, requestType) => new LoginResponseProcessor(new ChangePassword()).ProcessResponse((EBaseReply)reply)) &&
            Route(1135, (reply, requestType) => new LoginResponseProcessor(new TraderPasswordReset()).ProcessResponse((EBaseReply)reply));
    }
}
