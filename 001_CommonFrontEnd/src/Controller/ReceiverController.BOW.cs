/*
 * Registers four reply routes that cast each reply to its BOW reply model and pass it to
 * BowProcessor or a view model.
 */
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.ViewModel.Login;
using CommonFrontEnd.ViewModel.Trade;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the BOW server's replies (Profile/MessageTypes.ini 6001-6004).
    /// </summary>
    public static partial class ReceiverController
    {
        /// <summary>
        /// Route 6003 reads ChangeBOWPasswordVM.bownewpassword when the reply arrives and stores
        /// the processor's result in ChangeBOWPasswordVM.ReplyTextBox.
        /// </summary>
        private static readonly bool BOWRoutes =
            Route(6001, (reply, requestType) => BowProcessor.ProcessBowLogonReply((BowLogonReply)reply)) &&
            Route(6002, (reply, requestType) => BowProcessor.ProcessBowLogOffReply((BowLogOffReply)reply)) &&
            Route(6003, (reply, requestType) => ChangeBOWPasswordVM.ReplyTextBox = BowProcessor.ProcessBowChgPwdReply((BowCHGPasswordReply)reply, ChangeBOWPasswordVM.bownewpassword)) &&
            Route(6004, (reply, requestType) => BowTradeLimitVM.ProcessBowListMarginPositionResponse((BowListMarginPositionReply)reply));
    }
}
