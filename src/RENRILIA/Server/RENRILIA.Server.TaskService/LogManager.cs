using System.Diagnostics;

namespace TaskService
{
    /// <summary>
    /// Provides log manager for service.
    /// </summary>
    public class LogManager
    {
        /// <summary>
        /// Event ID for error.
        /// </summary>
        private const int ERROR_EVENT_ID = 10018;

        /// <summary>
        /// Event ID for information.
        /// </summary>
        private const int INFO_EVENT_ID = 10019;

        /// <summary>
        /// Writes error message into log.
        /// </summary>
        /// <param name="message">Message.</param>
        public static void WriteErrorLog(string message)
        {
            // The configured service name is the event source for every entry, so entries from all
            // three methods appear under that source.
            EventLog.WriteEntry(Properties.Settings.Default.ServiceName,
                message,
                EventLogEntryType.Error,
                ERROR_EVENT_ID
                );
        }

        /// <summary>
        /// Writes information into log.
        /// </summary>
        /// <param name="message">Message.</param>
        public static void WriteInformation(string message)
        {
            EventLog.WriteEntry(Properties.Settings.Default.ServiceName,
                message,
                EventLogEntryType.Information,
                INFO_EVENT_ID
                );
        }

        /// <summary>
        /// Writes debug information if Debug is true.
        /// </summary>
        /// <param name="message">Message.</param>
        public static void WriteDebugInfo(string message)
        {
            // Debug output uses the same event ID and entry type as WriteInformation, so only this
            // setting tells the two apart.
            if (Properties.Settings.Default.Debug)
            {
                EventLog.WriteEntry(Properties.Settings.Default.ServiceName,
                    message,
                    EventLogEntryType.Information,
                    INFO_EVENT_ID
                    );
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
