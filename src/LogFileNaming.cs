/*
 * Builds log file names: a numbered backup name for rolling files, and a per-process name stamped
 * with the current local time and the process id.
 */
using System.Globalization;

namespace QuareFen.Logging
{
    public static class LogFileNaming
    {
        public const int MaxRollingBackups = 10;

        public static string CreateRollingBackupFileName(string logFileName, int backupIndex)
        {
            // Invariant culture keeps the digits fixed; "app.log" with index 3 gives "app.log.3".
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", logFileName, backupIndex);
        }

        public static string CreateProcessLogFileName(string name)
        {
            string datetime = DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss.ffff", CultureInfo.InvariantCulture);
            return string.Format(CultureInfo.InvariantCulture, "log_{0}_{1}_pid{2}.txt", datetime, name, Environment.ProcessId);
        }
    }
}
