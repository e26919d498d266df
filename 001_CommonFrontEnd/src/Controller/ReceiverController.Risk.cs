using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor;
using CommonFrontEnd.Processor.Order;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the exchange's risk notices: capital adequacy, broker suspension and reactivation,
    /// member-level position limit (Profile/MessageTypes.ini 1870-1873).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool RiskNoticeRoutes =
            Route(1870, (reply, requestType) => UMSProcessor.ProcessCapInfoUMS((ECapitalInfoUMS)reply)) &&
            Route(1871, (reply, requestType) => UMSProcessor.ProcessBrokerSuspension((EBrokerSuspension)reply)) &&
            Route(1872, (reply, requestType) => UMSProcessor.ProcessBrokerReactivation((EBrokerReactivation)reply)) &&
            Route(1873, (reply, requestType) => new OrderUMSProcessor(new PositionLimitNotification()).ProcessOrderUMS((EorderBaseReply)reply));
    }
}
