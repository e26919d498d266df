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

        /// <summary>
        /// With the code that the caller gives the failure (-1 where it has none).
        /// </summary>
        public static void LogError(Exception ex, int errorCode)
        {
            Logger.WriteLog(errorCode + " " + ex);
        }
    }
}
