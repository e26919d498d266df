using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the institution's personal download of its brokers, parents and allocations
    /// (Profile/MessageTypes.ini 4019, 4041, 4061).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool INSTDownloadRoutes =
            Route(4019, (reply, requestType) => INSTAuthenticationProcessor.ProcessINSTPersonalDownloadMemberUMSResponse((EINSTPersonalDownloadMemberUMSResponse)reply)) &&
            Route(4041, (reply, requestType) => INSTAuthenticationProcessor.ProcessPersonalDownloadParentInstructionUMS((ParentInstructionDetailsUMS)reply)) &&
            Route(4061, (reply, requestType) => INSTAuthenticationProcessor.ProcessPersonalDownloadParentAllocationUMS((ParentInstructionAllocationDetailsUMS)reply));
    }
}
