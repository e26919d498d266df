using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Route of the exchange's unsolicited logoff (Profile/MessageTypes.ini 1132).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool LogOffUMSRoutes =
            Route(1132, (reply, requestType) => new LoginResponseProcessor(new LogOffUMS()).ProcessResponse((EBaseReply)reply));
    }
}
