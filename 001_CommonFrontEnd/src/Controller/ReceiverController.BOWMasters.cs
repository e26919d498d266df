using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the BOW server's masters, sent after the BOW logon (Profile/MessageTypes.ini
    /// 6005 client master, 6006 participant users).
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool BOWMasterRoutes =
            Route(6005, (reply, requestType) => MasterSharedMemory.ReadBowClientMaster((EBowClientUMS)reply)) &&
            Route(6006, (reply, requestType) => MasterSharedMemory.ReadBowParticipantUserMaster((EBowParticipantUserMasterUMS)reply));
    }
}
