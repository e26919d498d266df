using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Route of the exchange's logon reply (Profile/MessageTypes.ini 1131).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool LogOnRoutes =
            Route(1131, (reply, requestType) => new LoginResponseProcessor(new LogOn()).ProcessResponse((EBaseReply)reply));
    }
}
