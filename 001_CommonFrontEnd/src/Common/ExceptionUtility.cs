using System;
using CommonFrontEnd.Infrastructure;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Writes caught exceptions to the trace log.
    /// </summary>
    public static class ExceptionUtility
    {
        public static void LogError(Exception ex)
        {
            Logger.WriteLog(ex.ToString());
        }
    }
}
