using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Route of the odd-lot book the odd-lot query returns, one message per side
    /// (Profile/MessageTypes.ini 20020).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool OddLotBookRoutes =
            Route(20020, (reply, requestType) => MainWindowVM.AddOddLotBook((EBESTODDLOTUMS)reply));
    }
}
