/*
 * Writes queued log messages to text files through System.Diagnostics.Trace listeners, and
 * implements ILogger for LogProcessor. InitializeLogger reads the size setting, creates a LogFiles
 * folder with Traces and Alerts subfolders under the current directory, and deletes old files from
 * both. StartLogger adds an alert listener and, when error logging is enabled or forced, a trace
 * listener. Both listeners are registered under fixed names, which ProcessMessage later uses to
 * look them up. StopLogger closes both named listeners and clears the Trace listener collection.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace CommonFrontEnd.Infrastructure
{
    [Serializable]
    public class TraceLogger : ILogger
    {
        /// <summary>
        /// Listener names used as lookup keys in Trace.Listeners by ProcessMessage and StopLogger.
        /// </summary>
        internal const string TRACE_NAME = "StartTrace";
        internal const string TRACE_NAME_ALert = "StartTrace_Alert";
        string _TRACE_File_NAME = null;
        static string OutputDirectoryName = "LogFiles";
        static string OutputErrorDirectoryName = "Traces";
        static string OutputInteractiveDirectoryName = "Alerts";
        /// <summary>
        /// Until a value is assigned, every read builds a new name from the current second. A set
        /// value is stored with its folder prefix and timestamp already applied.
        /// </summary>
        public string TRACE_FILE_NAME
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_TRACE_File_NAME))
                    return _TRACE_File_NAME;

                return OutputDirectoryName + "\\" + OutputErrorDirectoryName + "\\" + OutputErrorDirectoryName + "_" + DateTime.Now.ToString("dd-MM-yyyy HH_mm_ss") + ".lg";
            }
            set
            {
                // For example, assigning X gives LogFiles\Traces\X_ followed by the day-month-year
                // and hour_minute_second, then .lg.
                _TRACE_File_NAME = OutputDirectoryName + "\\" + OutputErrorDirectoryName + "\\" + value + "_" + DateTime.Now.ToString("dd-MM-yyyy HH_mm_ss") + ".lg";
            }
        }

        string TRACE_FILE_SIZE_CONFIG_NAME = "TraceFileSize";
        /// <summary>
        /// Default used when the TraceFileSize setting is missing or cannot be converted.
        /// </summary>
        long TRACE_FILE_SIZE = 5000000L;

        /// <summary>
        /// Fixed once, when the instance is created, so all alerts in a run go to one file.
        /// </summary>
        string TRACE_FILE_NAME_ALERT = OutputDirectoryName + "\\" + OutputInteractiveDirectoryName + "\\" + OutputInteractiveDirectoryName + "_" + DateTime.Now.ToString("dd-MM-yyyy HH_mm_ss") + ".lg";
        /// <summary>
        /// Pads plain messages after the timestamp; continuation lines are indented by the tab
        /// replacement in ProcessMessage.
        /// </summary>
        string Spacer = "                       ";

        /// <summary>
        /// Private so LogProcessor gets the single instance through GetInstance.
        /// </summary>
        private TraceLogger()
        {
        }

        public static TraceLogger GetInstance
        {
            get
            {
                return SingletonHelper.GetInstance;
            }
        }

        public bool Logging = false;
        bool IS_ErrorLoggingEnabled = false;

        /// <summary>
        /// Called by the LogProcessor.CurrentLogger setter. Directories must exist before any
        /// listener opens a file in them.
        /// </summary>
        void ILogger.InitializeLogger(bool pblnErrorLoggingEnabled)
        {
            IS_ErrorLoggingEnabled = pblnErrorLoggingEnabled;
            ReadConfiguration();
            CreateOutputDirectories();
            DeleteOldLogs();
        }

        private void ReadConfiguration()
        {
            AppSettingsReader appSettingReader = new AppSettingsReader();

            try
            {
                // Any failure to read or convert the setting keeps the previous value.
                TRACE_FILE_SIZE = Convert.ToInt64(appSettingReader.GetValue(TRACE_FILE_SIZE_CONFIG_NAME, typeof(long)));
            }
            catch
            {

            }
        }


        /// <summary>
        /// Paths are built from the process's current directory, so the folders follow whatever
        /// directory is current at initialization.
        /// </summary>
        private void CreateOutputDirectories()
        {
            if (!Directory.Exists(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName))
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName);

            if (!Directory.Exists(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName + "\\" + OutputErrorDirectoryName))
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName + "\\" + OutputErrorDirectoryName);

            if (!Directory.Exists(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName + "\\" + OutputInteractiveDirectoryName))
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName + "\\" + OutputInteractiveDirectoryName);
        }

        /// <summary>
        /// Each folder is cleaned in its own try block, so an error in one aborts only that
        /// folder's remaining deletions.
        /// </summary>
        private void DeleteOldLogs()
        {
            try
            {
                if (Directory.Exists(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName + "\\" + OutputErrorDirectoryName))
                {
                    DirectoryInfo directory = new DirectoryInfo(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName + "\\" + OutputErrorDirectoryName);
                    // Compared by date only: run on day D, files created on D-5 or earlier are
                    // removed.
                    DateTime to_date = DateTime.Now.AddDays(-5);

                    //Select the files, filtered by date. Select only the FullName.
                    IEnumerable<FileInfo> allFiles = directory.GetFiles();
                    IEnumerable<string> filePatterns = allFiles.Where(file => file.CreationTime.Date <= to_date.Date).Select(file => file.FullName);

                    //Delete each file.
                    foreach (string filename in filePatterns)
                    {
                        // Clears attributes such as read-only so File.Delete can remove the file.
                        File.SetAttributes(filename, FileAttributes.Normal);
                        File.Delete(filename);
                    }
                }
            }
            catch (Exception)
            {

            }

            try
            {
                if (Directory.Exists(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName + "\\" + OutputInteractiveDirectoryName))
                {
                    DirectoryInfo directory = new DirectoryInfo(Directory.GetCurrentDirectory() + "\\" + OutputDirectoryName + "\\" + OutputInteractiveDirectoryName);
                    // Alerts are kept longer: any file created on or before the same day one month
                    // ago is deleted.
                    DateTime to_date = DateTime.Now.AddMonths(-1);

                    //Select the files, filtered by date. Select only the FullName.
                    IEnumerable<FileInfo> allFiles = directory.GetFiles();
                    IEnumerable<string> filePatterns = allFiles.Where(file => file.CreationTime.Date <= to_date.Date).Select(file => file.FullName);

                    //Delete each file.
                    foreach (string filename in filePatterns)
                    {
                        File.SetAttributes(filename, FileAttributes.Normal);
                        File.Delete(filename);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs once per session unless forced. A forced start skips the alert listener and always
        /// adds the trace listener, even when error logging is off.
        /// </summary>
        void ILogger.StartLogger(bool startForceFull)
        {
            if (!Logging || startForceFull)
            {
                try
                {
                    if (!startForceFull)
                    {
                        TextWriterTraceListener TraceListener_Alert = null;
                        // Opens the file at the alert path under the current directory.
                        TraceListener_Alert = new TextWriterTraceListener(Directory.GetCurrentDirectory() + "\\" + TRACE_FILE_NAME_ALERT);
                        TraceListener_Alert.Name = TRACE_NAME_ALert;

                        if (!Trace.Listeners.Contains(TraceListener_Alert))
                            Trace.Listeners.Add(TraceListener_Alert);

                        // Each WriteLine is flushed, so the file content survives an abrupt exit.
                        Trace.AutoFlush = true;
                    }


                    if (IS_ErrorLoggingEnabled || startForceFull)
                    {
                        TextWriterTraceListener TraceListener = null;

                        // Reads TRACE_FILE_NAME here, which fixes the timestamp of the trace file
                        // when the listener is created.
                        TraceListener = new TextWriterTraceListener(Directory.GetCurrentDirectory() + "\\" + TRACE_FILE_NAME);
                        TraceListener.Name = TRACE_NAME;

                        if (!Trace.Listeners.Contains(TraceListener))
                            Trace.Listeners.Add(TraceListener);

                        Trace.AutoFlush = true;
                    }
                }
                catch (Exception)
                {
                }

                // Set even when creating a listener failed, because the exception is swallowed.
                Logging = true;
            }
        }


        /// <summary>
        /// Listeners are closed by name before Clear, which also removes every other listener
        /// registered with Trace.
        /// </summary>
        void ILogger.StopLogger()
        {
            try
            {
                try
                {
                    if (Trace.Listeners[TRACE_NAME] != null)
                        Trace.Listeners[TRACE_NAME].Close();

                    if (Trace.Listeners[TRACE_NAME_ALert] != null)
                        Trace.Listeners[TRACE_NAME_ALert].Close();

                    Trace.Listeners.Clear();
                }
                catch
                {

                }

                Logging = false;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Item1 is the alert flag, Item2 the text and Item3 the enqueue time. Alerts go to the
        /// alert file only when that listener exists. Every message goes to the trace file when
        /// that listener exists.
        /// </summary>
        void ILogger.ProcessMessage(Tuple<bool, string, DateTime> m)
        {
            if (m.Item1 && Trace.Listeners[TRACE_NAME_ALert] != null)
            {
                // Text containing > is written after a single space, with newlines kept. Other
                // text is padded by Spacer, and each newline becomes a tab plus spaces.
                if (m.Item2.Contains(">"))
                    Trace.Listeners[TRACE_NAME_ALert].WriteLine(m.Item3.ToString("HH:mm:ss.ffffff") + " " + m.Item2);
                else
                    Trace.Listeners[TRACE_NAME_ALert].WriteLine(m.Item3.ToString("HH:mm:ss.ffffff") + Spacer + m.Item2.Replace("\n", "\t                                  "));
            }

            if (Trace.Listeners[TRACE_NAME] != null)
            {
                if (m.Item2.Contains(">"))
                    Trace.Listeners[TRACE_NAME].WriteLine(m.Item3.ToString("HH:mm:ss.ffffff") + " " + m.Item2);
                else
                    Trace.Listeners[TRACE_NAME].WriteLine(m.Item3.ToString("HH:mm:ss.ffffff") + Spacer + m.Item2.Replace("\n", "\t                                  "));
            }

            // Flushes all Trace listeners after each message, in addition to AutoFlush.
            Trace.Flush();
        }


        /// <summary>
        /// The instance is created by the static constructor on first access of GetInstance.
        /// </summary>
        [Serializable]
        private class SingletonHelper
        {
            private static TraceLogger SingletonInstance;
            static SingletonHelper()
            {
                SingletonInstance = new TraceLogger();
            }

            public static TraceLogger GetInstance
            {
                get { return SingletonInstance; }
            }
        }

    }
}
