using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Appends one entry per call to log.txt in the program's own folder, so each run leaves a
    /// record beside the executable of what it did and what failed.
    /// </summary>
    public class LogWriter
    {
        private readonly string logFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");

        /// <summary>
        /// Records a step that went as expected.
        /// </summary>
        public void Info(string message)
        {
            Write("Info", message);
        }

        /// <summary>
        /// Records a failure.
        /// </summary>
        public void Error(string message)
        {
            Write("Error", message);
        }

        private void Write(string level, string message)
        {
            // Each entry is opened, appended and closed on its own, so what was written stays on
            // disk even if the program stops before it ends.
            File.AppendAllText(logFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + message + Environment.NewLine);
        }
    }
}
