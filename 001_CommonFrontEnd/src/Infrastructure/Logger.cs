/*
 * Queues log messages from any thread and writes them on one background thread through whichever
 * ILogger is plugged in. Callers use the static WriteLog methods, which forward to the single
 * LogProcessor instance. That instance stamps each message with the current time and adds it to a
 * BlockingCollection. A below-normal-priority thread takes each entry and passes it to
 * CurrentLogger.ProcessMessage. The expected order is: assign CurrentLogger, then StartLogger,
 * then WriteLog, and finally StopLogger to end the queue and the thread.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading;
using System.Diagnostics;

namespace CommonFrontEnd.Infrastructure
{
    /// <summary>
    /// Static entry point, so callers never handle the LogProcessor instance directly.
    /// </summary>
    [Serializable]
    public class Logger
    {
        /// <summary>
        /// Writes as an ordinary message with the alert flag false.
        /// </summary>
        public static void WriteLog(string pstrMessage)
        {
            WriteLog(pstrMessage, false);
        }

        public static void WriteLog(string pstrMessage, bool pblnRaiseAlert)
        {
            LogProcessor.GetInstance.WriteLog(pstrMessage, pblnRaiseAlert);
        }
    }

    public class LogProcessor
    {
        /// <summary>
        /// Read once, when the singleton is built, and handed to every logger assigned to
        /// CurrentLogger.
        /// </summary>
        bool IS_ErrorLoggingEnabled = false;
        public bool Logging = false;
        ILogger mobjCurrentLogger;
        public ILogger CurrentLogger
        {
            get
            {
                return mobjCurrentLogger;
            }
            // Assigning a logger initializes it at once with the configured error-logging flag, so
            // the assignment must come before StartLogger.
            set
            {
                mobjCurrentLogger = value;
                CurrentLogger.InitializeLogger(IS_ErrorLoggingEnabled);
            }
        }


        /// <summary>
        /// Private so the only instance is the one SingletonHelper creates on first access.
        /// </summary>
        private LogProcessor()
        {
            Initialize();
        }

        public static LogProcessor GetInstance
        {
            get
            {
               return SingletonHelper.GetInstance;
            }
        }



        private void Initialize()
        {
            if (!IsInDesignerMode())
            {
                IS_ErrorLoggingEnabled = CheckIfLoggingEnabled();
            }
        }

        /// <summary>
        /// If the trimmed, upper-cased process name equals the constant, the configuration is
        /// skipped and error logging stays off.
        /// </summary>
        private static bool IsInDesignerMode()
        {
            if (Process.GetCurrentProcess().ProcessName.Trim().ToUpper() == "DEVENV")
                return true;

            return false;
        }

        private bool CheckIfLoggingEnabled()
        {
            AppSettingsReader appSettingReader = new AppSettingsReader();
            // The StartTrace setting must exist and convert to bool, otherwise GetValue throws.
            return (bool)appSettingReader.GetValue("StartTrace", typeof(bool));
        }

        /// <summary>
        /// Does nothing until a logger is assigned. Each call replaces the queue and starts a new
        /// consumer thread before the logger opens its outputs. Logging is set last, so WriteLog
        /// drops messages until setup is done.
        /// </summary>
        public void StartLogger(bool startForceFull = false)
        {
            if (CurrentLogger != null)
            {
                mblnStopProcessing = false;
                StartLoggerThread();
                CurrentLogger.StartLogger(startForceFull);
                Logging = true;
            }
        }

        public void StopLogger()
        {
            try
            {
                // Set first so the consumer loop ends after its current wait.
                mblnStopProcessing = true;
                try
                {
                    // Completing the queue makes a Take that is blocked on an empty queue throw,
                    // which frees the consumer thread to see the stop flag.
                    mobjMessageCollection.CompleteAdding();
                }
                catch
                {
                }

                try
                {
                    if (CurrentLogger != null)
                        CurrentLogger.StopLogger();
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


        public int LoggerQueueSize()
        {
            return mobjMessageCollection.Count;
        }

        bool mblnStopProcessing = false;


        //WriteLog method revamped based on BlockingCollection/Producer-Consumer concept
        internal void WriteLog(string pstrMessage, bool pblnRaiseAlert)
        {
            // Messages are dropped while logging is off or after the queue is completed. The
            // timestamp is taken at enqueue time, not when the consumer writes the message.
            if (Logging && !mobjMessageCollection.IsCompleted)
                mobjMessageCollection.Add(new Tuple<bool, string, DateTime>(pblnRaiseAlert, pstrMessage, DateTime.Now));
        }

        
        Thread mobjLoggerThread;


        BlockingCollection<Tuple<bool, string, DateTime>> mobjMessageCollection;
        private void StartLoggerThread()
        {
            mobjMessageCollection = new BlockingCollection<Tuple<bool, string, DateTime>>();
            mobjLoggerThread = new Thread(StartProcessingMessages);
            mobjLoggerThread.Name = "Logger Thread";
            mobjLoggerThread.IsBackground = true;
            mobjLoggerThread.Priority = ThreadPriority.BelowNormal;
            mobjLoggerThread.Start();

        }

        /// <summary>
        /// Runs on the logger thread. Exceptions from Take or from the logger are swallowed per
        /// message, so one bad write does not end the loop.
        /// </summary>
        private void StartProcessingMessages()
        {
            try
            {
                Tuple<bool, string, DateTime> mtuple = null;
                while (!mblnStopProcessing)
                {
                    try
                    {
                        if (!mobjMessageCollection.IsCompleted)
                        {
                            // Blocks until a message arrives or the queue is completed.
                            mtuple = mobjMessageCollection.Take();
                            CurrentLogger.ProcessMessage(mtuple);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch
            {

            }

        }



        /// <summary>
        /// The static constructor creates the instance the first time GetInstance is read.
        /// </summary>
        [Serializable]
        private class SingletonHelper
        {
            private static LogProcessor SingletonInstance;
            static SingletonHelper()
            {
                SingletonInstance = new LogProcessor();
            }

            public static LogProcessor GetInstance
            {
                get { return SingletonInstance; }
            }
        }

    }
}
