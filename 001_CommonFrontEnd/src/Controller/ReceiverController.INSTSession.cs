/*
 * Registers the handlers for the institution session's replies, each casting the decoded reply to
 * its model and passing it to a new INSTAuthenticationProcessor.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the institution session: logon, password, logoff (Profile/MessageTypes.ini 4010-4013).
    /// </summary>
    public static partial class ReceiverController
    {
        /// <summary>
        /// Route always returns true, so the &amp;&amp; chain performs all three registrations;
        /// requestType is ignored.
        /// </summary>
        private static readonly bool INSTSessionRoutes =
            Route(4010, (reply, requestType) => new INSTAuthenticationProcessor().ProcessResponse((EAuthenticationINSTResponse)reply)) &&
            Route(4012, (reply, requestType) => new INSTAuthenticationProcessor().ProcessChangePWDResponse((EChangePWDINSTResponse)reply)) &&
            Route(4013, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstLogOffResponse((ELogOffINSTResponse)reply));
    }
}
