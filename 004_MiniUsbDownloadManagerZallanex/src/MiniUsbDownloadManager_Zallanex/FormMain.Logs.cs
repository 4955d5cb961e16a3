/*
 * Logging helper nested in FormMain. The exception overload writes ex.ToString(), so the type,
 * message and stack trace all go into one entry.
 */
using System;
using System.IO;

namespace MiniUsbDownloadManager_Zallanex
{
    public partial class FormMain
    {
        /// <summary>
        /// Appends time-stamped lines to logFileName. A failed write is ignored.
        /// </summary>
        private static class Logs
        {
            public static void Log(string message)
            {
                try
                {
                    // Local time with milliseconds, a space, then the message. File.AppendAllText
                    // creates the file when it is missing.
                    File.AppendAllText(logFileName, string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} {1}{2}", DateTime.Now, message, Environment.NewLine));
                }
                catch (Exception)
                {
                }
            }

            public static void Log(Exception ex)
            {
                Log(ex.ToString());
            }
        }
    }
}
