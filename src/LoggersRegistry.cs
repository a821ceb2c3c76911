using QuareFen.Core.Contracts.Interfaces;

namespace QuareFen.Logging
{
    /// <summary>
    /// Central registry for logger delegates that routes log messages to registered logger implementations.
    /// Provides a centralized mechanism for registering and unregistering loggers for specific log levels.
    /// </summary>
    public static class LoggersRegistry
    {
        /// <summary>
        /// Each level has its own multicast delegate; a logger registered for a level is added to
        /// that level and to every level above it.
        /// </summary>
        private static event LoggerDelegate? DebugLoggers;
        private static event LoggerDelegate? InfoLoggers;
        private static event LoggerDelegate? WarningLoggers;
        private static event LoggerDelegate? ErrorLoggers;

        /// <summary>
        /// Registers a logger delegate for a specific log level.
        /// The logger will be invoked whenever a log message of the specified level or higher is produced.
        /// </summary>
        /// <param name="forLevel">The minimum log level for which the logger should receive messages.</param>
        /// <param name="logger">The logger delegate to register.</param>
        public static void RegisterLogger(LogLevel forLevel, LoggerDelegate logger)
        {
            // The fall-through makes registration cumulative: registering for Warning adds the
            // delegate to Warning and to Error.
            switch (forLevel)
            {
                case LogLevel.Debug:
                    DebugLoggers += logger;
                    goto case LogLevel.Info;

                case LogLevel.Info:
                    InfoLoggers += logger;
                    goto case LogLevel.Warning;

                case LogLevel.Warning:
                    WarningLoggers += logger;
                    goto case LogLevel.Error;

                case LogLevel.Error:
                    ErrorLoggers += logger;
                    // Levels not listed here register nothing, and no error is raised.
                    break;
            }
        }

        /// <summary>
        /// Unregisters a logger delegate from all log levels.
        /// </summary>
        /// <param name="logger">The logger delegate to unregister.</param>
        public static void UnregisterLogger(LoggerDelegate logger)
        {
            // Removing from all four is harmless for levels the delegate never joined; registering
            // the same delegate twice and then unregistering once leaves one copy in place.
            DebugLoggers -= logger;
            InfoLoggers -= logger;
            WarningLoggers -= logger;
            ErrorLoggers -= logger;
        }

        /// <summary>
        /// Routes a log message to all registered loggers for the specified log level.
        /// </summary>
        /// <param name="level">The log level of the message.</param>
        /// <param name="message">The formatted log message to be output.</param>
        internal static void PrintMessage(LogLevel level, string message)
        {
            // Log Level to Message Routing
            switch (level)
            {
                case LogLevel.Debug:
                    // Each level invokes only its own list; the registration step already put
                    // lower-threshold loggers on the higher lists. An exception from one delegate
                    // stops the delegates after it.
                    DebugLoggers?.Invoke(message);
                    break;
                case LogLevel.Info:
                    InfoLoggers?.Invoke(message);
                    break;
                case LogLevel.Warning:
                    WarningLoggers?.Invoke(message);
                    break;
                case LogLevel.Error:
                    ErrorLoggers?.Invoke(message);
                    break;
            }
        }

        /// <summary>
        /// Checks whether there is at least one registered logger for the specified log level.
        /// </summary>
        /// <param name="level">The log level to check.</param>
        /// <returns>True if at least one logger is registered for the specified level; otherwise, false.</returns>
        internal static bool HasLoggerFor(LogLevel level)
        {
            // Log Level to existence check
            return level switch
            {
                LogLevel.Debug => DebugLoggers != null,
                LogLevel.Info => InfoLoggers != null,
                LogLevel.Warning => WarningLoggers != null,
                LogLevel.Error => ErrorLoggers != null,
                _ => false
            };
        }
    }
}
