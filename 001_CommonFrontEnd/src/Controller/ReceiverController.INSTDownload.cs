/*
 * Registers the handlers for the institution's personal-download messages. Each message type
 * number is paired with a lambda that casts the decoded reply to its concrete class and passes it
 * to a static INSTAuthenticationProcessor method.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the personal download of the institution's brokers, parents and allocations and
    /// of a broker's hand-overs to other terminals (Profile/MessageTypes.ini 4019, 4041, 4043, 4044, 4061).
    /// </summary>
    public static partial class ReceiverController
    {
        /// <summary>
        /// The &amp;&amp; chain runs each Route call only while the ones before it returned true,
        /// and the field holds whether all did. A reply of another class under one of these numbers
        /// would make its cast throw.
        /// </summary>
        private static readonly bool INSTDownloadRoutes =
            Route(4019, (reply, requestType) => INSTAuthenticationProcessor.ProcessINSTPersonalDownloadMemberUMSResponse((EINSTPersonalDownloadMemberUMSResponse)reply)) &&
            Route(4041, (reply, requestType) => INSTAuthenticationProcessor.ProcessPersonalDownloadParentInstructionUMS((ParentInstructionDetailsUMS)reply)) &&
            Route(4043, (reply, requestType) => INSTAuthenticationProcessor.ProcessOtherTerminalOrderPDUMS((EOtherTerminalOrderPDUMS)reply)) &&
            Route(4044, (reply, requestType) => INSTAuthenticationProcessor.ProcessOtherTerminalPositionPDUMS((EOtherTerminalPositionPDUMS)reply)) &&
            Route(4061, (reply, requestType) => INSTAuthenticationProcessor.ProcessPersonalDownloadParentAllocationUMS((ParentInstructionAllocationDetailsUMS)reply));
    }
}
