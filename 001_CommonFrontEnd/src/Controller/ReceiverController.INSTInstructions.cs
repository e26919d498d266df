/*
 * Registers the institution reply routes, each casting the reply to one model type and passing it
 * to a method of INSTAuthenticationProcessor. Some methods are called statically and others on a
 * new instance created for each reply, so anything an instance keeps is gone when that reply is
 * done. A reply whose object is not of the cast type throws InvalidCastException inside its
 * handler. Numbers missing from the list, such as 4019 or 4030, are not routed by this field.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the institution's instructions, users and reports (Profile/MessageTypes.ini 4014-4075).
    /// </summary>
    public static partial class ReceiverController
    {
        /// <summary>
        /// Because the field initializer chains Route calls with &amp;&amp;, a call that returns
        /// false leaves every later number in the chain unregistered, and C# does not specify the
        /// order of static initializers across the partial files. Route 4051 also passes
        /// INSTAuthenticationProcessor.LastAllocationScreen as it stands when the reply arrives, so
        /// the allocation result goes to whichever screen was recorded last.
        /// </summary>
        private static readonly bool INSTInstructionRoutes =
            Route(4014, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstDealerRegistrationResponse((EInstDealerRegistrationResponse)reply)) &&
            Route(4015, (reply, requestType) => INSTAuthenticationProcessor.ProcessINSTPersonalDownloadDealerUMSResponse((EINSTPersonalDownloadUMSResponse)reply)) &&
            Route(4016, (reply, requestType) => INSTAuthenticationProcessor.ProcessINSTPersonalDownloadBrokerEmpanelmentUMSResponse((EINSTPersonalDownloadBrokerEmpanelmentUMSResponse)reply)) &&
            Route(4017, (reply, requestType) => INSTAuthenticationProcessor.ProcessPersonalDownloadInstitutionSettingsUMSResponse((EINSTSettingsPersonalDownloadUMSResponse)reply)) &&
            Route(4018, (reply, requestType) => INSTAuthenticationProcessor.ProcessPersonalDownloadInstitutionReportsUMSResponse((EINSTReportsPersonalDownloadUMSResponse)reply)) &&
            Route(4020, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstituteDealerTraderMappingResponse((EInstituteDealerTraderMappingResponse)reply)) &&
            Route(4021, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstituteSelectedDealerMappedTraderResponse((EInstituteSelectedDealerMappedTraderUMSResponse)reply)) &&
            Route(4024, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstituteDealerCloneMappingResponse((EInstituteDealerCloneMappingResponse)reply)) &&
            Route(4025, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstituteBrokerEmpanelmentResponse((EInstituteBrokerEmpanelmentResponse)reply)) &&
            Route(4026, (reply, requestType) => new INSTAuthenticationProcessor().ProcessEInstituteBrokerLimitsResponse((EInstituteBrokerLimitsResponse)reply)) &&
            Route(4027, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstituteBrokerLimitsUMS((EInstituteBrokerLimitsUMS)reply)) &&
            Route(4028, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstAdminUserRightsResponse((InstAdminUserRightsResponse)reply)) &&
            Route(4029, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstitutionSettingsResponse((EInstitutionSettingsResponse)reply)) &&
            Route(4031, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstitueParentInstructionResponse((EInstituteParentInstructionResponse)reply)) &&
            Route(4032, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstitueSplitInstructionResponse((EInstituteSplitInstructionResponse)reply)) &&
            Route(4033, (reply, requestType) => new INSTAuthenticationProcessor().ProcessSplitInstructionDetailsUMS((SplitInstructionDetailsUMS)reply)) &&
            Route(4034, (reply, requestType) => new INSTAuthenticationProcessor().ProcessAcceptRejectInstructionAcknowledementResponse((ETraderSplitInstructionResponse)reply)) &&
            Route(4036, (reply, requestType) => INSTAuthenticationProcessor.ProcessTradeMISUMSResponse((EInstituteInstructionTradeMISUMS)reply)) &&
            Route(4037, (reply, requestType) => INSTAuthenticationProcessor.OtherTerminalOrderResponse((EOtherTerminalOrderResponse)reply)) &&
            Route(4038, (reply, requestType) => INSTAuthenticationProcessor.OtherTerminalPositionResponse((EOtherTerminalPositionResponse)reply)) &&
            Route(4046, (reply, requestType) => new INSTAuthenticationProcessor().ProcessBCastNewsResponse((EBCastINSTNewsResponse)reply)) &&
            Route(4047, (reply, requestType) => new INSTAuthenticationProcessor().ProcessPDBCastNewsResponse((BCastINSTNewsPDUMSRepeat)reply)) &&
            Route(4048, (reply, requestType) => new INSTAuthenticationProcessor().ProcessUMSBCastInstResponse((EBCastINSTNewsRequestUMS)reply)) &&
            Route(4051, (reply, requestType) => new INSTAuthenticationProcessor().ProcessInstitueParentAllocationResponse((EOTParentAllocationResponse)reply, INSTAuthenticationProcessor.LastAllocationScreen)) &&
            Route(4069, (reply, requestType) => new INSTAuthenticationProcessor().ProcessCustomReportResponse((EInstitutionCustomReportResponse)reply)) &&
            Route(4070, (reply, requestType) => new INSTAuthenticationProcessor().ProcessMISReportResponse((EINSTMISResponse)reply)) &&
            Route(4071, (reply, requestType) => new INSTAuthenticationProcessor().ApplicationEODBODResponse((EApplicationEODBODReply)reply)) &&
            Route(4072, (reply, requestType) => INSTAuthenticationProcessor.ProcessMISUMSResponse((EINSTMISUMSResponse)reply)) &&
            Route(4074, (reply, requestType) => new INSTAuthenticationProcessor().ProcessPDUMSChatResponse((InstChatPDUMSRepeat)reply)) &&
            Route(4075, (reply, requestType) => new INSTAuthenticationProcessor().ProcessUMSChatResponse((InstChatRequestUMS)reply));
    }
}
