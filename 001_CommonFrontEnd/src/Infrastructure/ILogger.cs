using System;

namespace CommonFrontEnd.Infrastructure
{
    /// <summary>
    /// Definition of a Logger mechanism.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// To initiate to thread for logging.
        /// </summary>
        void StartLogger(bool startForceFull);

        /// <summary>
        /// To stop the logging thread.
        /// </summary>
        void StopLogger();

        /// <summary>
        /// To set the log enabling and logging file full path.
        /// </summary>
        /// <param name="pblnErrorLoggingEnabled">The log enabling value.</param>
        void InitializeLogger(bool pblnErrorLoggingEnabled);

        /// <summary>
        /// To log data to file based on Tuple Items.
        /// </summary>
        /// <param name="m">Tuple list with fillers(bool, string, Date),</param>
        void ProcessMessage(Tuple<bool, string, DateTime> m);
    }
}
