/*
 * Times the gaps between log calls and writes them to a CSV file. StartStopWatchUtility closes any
 * earlier run, opens a new file under "Timer files" in the working directory, and starts the
 * stopwatch. Each LogMessage writes a row with the milliseconds since the previous row (or since
 * start) and then restarts the timer. StopStopWatchUtility flushes and closes the file. All the
 * state is static and shared, and LogMessage does nothing until a start has run.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace CommonFrontEnd.Global
{   
    public class StopwatchUtility
    {
        public static Stopwatch st;
        public static DirectoryInfo stopwatchLogPath;
        public static StreamWriter stopwatchWriter;

        public static void StartStopWatchUtility()
        {
            // Stopping first leaves both st and stopwatchWriter null, so the checks below always
            // take the branches that create them.
            StopStopWatchUtility();
            if (!Directory.Exists(Environment.CurrentDirectory + "/Timer files"))
                Directory.CreateDirectory(Environment.CurrentDirectory + "/Timer files");

            // Hour, minute and second are added without zero padding. For example, 9:07:03 adds
            // "973" before "stopwatch.csv".
            stopwatchLogPath = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Timer files/" + DateTime.Now.ToString("dd-MM-yyyy") + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + "stopwatch.csv")));
            
            if (stopwatchWriter != null)
            {
                stopwatchWriter.Close();
                stopwatchWriter = null;
            }
            if (stopwatchWriter == null)
                stopwatchWriter = new StreamWriter(stopwatchLogPath.ToString());

            if (st != null)
                st.Stop();
            if (st == null)
                st = new Stopwatch();
            st.Start();
        }

        public static void LogMessage(String Message)
        {
            if (st != null)
            {
                // The lock on the shared stopwatch stops calls from different threads from mixing
                // the stop, write and restart steps.
                lock (st)
                {
                    st.Stop();
                    // The "hh" format is a 12-hour clock with no AM/PM marker.
                    stopwatchWriter.WriteLine(Message + " , " + st.ElapsedMilliseconds.ToString() + " , " + DateTime.Now.ToString("hh:mm:ss"));
                    stopwatchWriter.Flush();
                    // Restart resets the count to zero, so each row measures only the time since
                    // the row before it.
                    st.Restart();
                }
            }

        }

        public static void StopStopWatchUtility()
        {
            if (st != null)
            {   
                st.Stop();                 
                st = null;
            }
            if (stopwatchWriter != null)
            {
                stopwatchWriter.Flush();
                stopwatchWriter.Close();
                stopwatchWriter = null;
            }

        }

    }
}
