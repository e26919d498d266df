using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Routes of the institution's reports: the MIS download's end carries the number of records
    /// the report writer waits for.
    /// </summary>
    public static partial class ReceiverController
    {
        private static readonly bool INSTReportRoutes =
            Route(4076, (reply, requestType) => MemoryManager.TotaltrdCount = ((EEndOfDownloadMISDetails)reply).NoOfRecords);
    }
}
