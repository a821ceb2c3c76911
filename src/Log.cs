using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using QuareFen.Core.Contracts.Interfaces;

namespace QuareFen.Logging
{
    /// <summary>
    /// Static entry point that formats tagged, timestamped lines and passes them to the delegates
    /// held in LoggersRegistry.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Checks if there is a logger registered for the specified log level.
        /// </summary>
        /// <param name="logLevel">The log level to check (e.g., Debug, Info, Warning, Error).</param>
        /// <returns>True if a logger is registered for the specified level; otherwise, false.</returns>
        
        public static bool HasLoggerFor(LogLevel logLevel)
        {
            // Lets callers skip costly work before building a message for a level nobody listens
            // to.
            return LoggersRegistry.HasLoggerFor(logLevel);
        }

        /// <summary>
        /// Writes a debug level message to the logger with the specified tag.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="message">The message content.</param>
        public static void WriteDebug(string tag, string message)
        {
            WriteLine(LogLevel.Debug, tag, message);
        }

        /// <summary>
        /// Writes a debug level message and exception to the logger with the specified tag.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="message">The message content.</param>
        /// <param name="exception">The associated exception.</param>
        public static void WriteDebug(string tag, string message, Exception exception)
        {
            WriteLine(LogLevel.Debug, tag, message, exception);
        }

        /// <summary>
        /// Writes an info level message to the logger with the specified tag.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="message">The message content.</param>
        public static void WriteRelease(string tag, string message)
        {
            // "Release" messages go out at Info level.
            WriteLine(LogLevel.Info, tag, message);
        }

        /// <summary>
        /// Writes an info level message and exception to the logger with the specified tag.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="message">The message content.</param>
        /// <param name="exception">The associated exception.</param>
        public static void WriteRelease(string tag, string message, Exception exception)
        {
            WriteLine(LogLevel.Info, tag, message, exception);
        }

        /// <summary>
        /// Writes a warning level message to the logger with the specified tag.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="message">The message content.</param>
        public static void WriteWarning(string tag, string message)
        {
            WriteLine(LogLevel.Warning, tag, message);
        }

        /// <summary>
        /// Writes a warning level message and exception to the logger with the specified tag.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="message">The message content.</param>
        /// <param name="exception">The associated exception.</param>
        public static void WriteWarning(string tag, string message, Exception exception)
        {
            WriteLine(LogLevel.Warning, tag, message, exception);
        }

        /// <summary>
        /// Writes an error level message to the logger with the specified tag.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="message">The message content.</param>
        public static void WriteError(string tag, string message)
        {
            WriteLine(LogLevel.Error, tag, message);
        }

        /// <summary>
        /// Writes an error level message and exception to the logger with the specified tag.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="message">The message content.</param>
        /// <param name="exception">The associated exception.</param>
        public static void WriteError(string tag, string message, Exception exception)
        {
            WriteLine(LogLevel.Error, tag, message, exception);
        }
        /// <summary>
        /// The registry check comes first so no string is built when nothing is registered for the
        /// level.
        /// </summary>
        private static void WriteLine(LogLevel logLevel, string tag, string message, Exception? exception = null)
        {
            if(LoggersRegistry.HasLoggerFor(logLevel))
            {
                WriteLine(CreateLogMessage(tag, message, exception), logLevel);
            }
        }

        /// <summary>
        /// The timestamp goes on last so it sits before the tag, e.g. "[03.14 09:26:53.589] [Net]
        /// started".
        /// </summary>
        private static void WriteLine(string message, LogLevel logLevel)
        {
            var timestampedMessage = AddTimestamp(message);

            LoggersRegistry.PrintMessage(logLevel, timestampedMessage);
        }

        private static string CreateLogMessage(string tag, string message, Exception? exception = null)
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.Append("[")
                         .Append(tag)
                         .Append("] ");

            // An empty or null message leaves only the tag, so an exception-only entry reads
            // "[tag]  <exception>".
            if (!string.IsNullOrEmpty(message))
            {
                stringBuilder.Append(message);
            }

            if (exception != null)
            {
                // Exception.ToString adds the type, message and stack trace, and may span several
                // lines.
                stringBuilder.Append(' ')
                             .Append(exception.ToString());
            }

            return stringBuilder.ToString();
        }

        private static string AddTimestamp(string message)
        {
            // The format matches LogInterpolatedStringHandlerConstants.DateTimeFormat so both
            // paths produce the same prefix; it uses local time and has no year.
            return $"[{DateTime.Now:MM.dd HH:mm:ss.fff}] {message}";
        }

        /// <summary>
        /// Writes a debug level message to the logger using an interpolated string handler.
        /// This method is optimized to avoid string allocation if the log level is disabled.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="handler">The interpolated string handler containing the message.</param>
        public static void WriteDebug(string? tag, [InterpolatedStringHandlerArgument(nameof(tag))] ref LogDebugWithTagInterpolatedStringHandler handler)
        {
            // Also false when the compiler skipped formatting, which keeps this from printing a
            // half-built message.
            if (handler.IsEnabled)
            {
                LoggersRegistry.PrintMessage(handler.Level, handler.GetFormattedText());
            }
        }

        /// <summary>
        /// Writes a debug level message and exception to the logger using an interpolated string handler.
        /// This method is optimized to avoid string allocation if the log level is disabled.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="handler">The interpolated string handler containing the message.</param>
        /// <param name="exception">The associated exception.</param>
        public static void WriteDebug(string? tag, [InterpolatedStringHandlerArgument(nameof(tag))] ref LogDebugWithTagInterpolatedStringHandler handler, Exception exception)
        {
            if (handler.IsEnabled)
            {
                // The exception is joined after a space, the same layout CreateLogMessage uses.
                LoggersRegistry.PrintMessage(handler.Level, $"{handler.GetFormattedText()} {exception}");
            }
        }

        /// <summary>
        /// Writes an info level message to the logger using an interpolated string handler.
        /// This method is optimized to avoid string allocation if the log level is disabled.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="handler">The interpolated string handler containing the message.</param>
        public static void WriteRelease(string? tag, [InterpolatedStringHandlerArgument(nameof(tag))] ref LogInfoWithTagInterpolatedStringHandler handler)
        {
            if (handler.IsEnabled)
            {
                LoggersRegistry.PrintMessage(handler.Level, handler.GetFormattedText());
            }
        }

        /// <summary>
        /// Writes an info level message and exception to the logger using an interpolated string handler.
        /// This method is optimized to avoid string allocation if the log level is disabled.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="handler">The interpolated string handler containing the message.</param>
        /// <param name="exception">The associated exception.</param>
        public static void WriteRelease(string? tag, [InterpolatedStringHandlerArgument(nameof(tag))] ref LogInfoWithTagInterpolatedStringHandler handler, Exception exception)
        {
            if (handler.IsEnabled)
            {
                LoggersRegistry.PrintMessage(handler.Level, $"{handler.GetFormattedText()} {exception}");
            }
        }

        /// <summary>
        /// Writes a warning level message to the logger using an interpolated string handler.
        /// This method is optimized to avoid string allocation if the log level is disabled.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="handler">The interpolated string handler containing the message.</param>
        public static void WriteWarning(string? tag, [InterpolatedStringHandlerArgument(nameof(tag))] ref LogWarningWithTagInterpolatedStringHandler handler)
        {
            if (handler.IsEnabled)
            {
                LoggersRegistry.PrintMessage(handler.Level, handler.GetFormattedText());
            }
        }

        /// <summary>
        /// Writes a warning level message and exception to the logger using an interpolated string handler.
        /// This method is optimized to avoid string allocation if the log level is disabled.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="handler">The interpolated string handler containing the message.</param>
        /// <param name="exception">The associated exception.</param>
        public static void WriteWarning(string? tag, [InterpolatedStringHandlerArgument(nameof(tag))] ref LogWarningWithTagInterpolatedStringHandler handler, Exception exception)
        {
            if (handler.IsEnabled)
            {
                LoggersRegistry.PrintMessage(handler.Level, $"{handler.GetFormattedText()} {exception}");
            }
        }

        /// <summary>
        /// Writes an error level message to the logger using an interpolated string handler.
        /// This method is optimized to avoid string allocation if the log level is disabled.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="handler">The interpolated string handler containing the message.</param>
        public static void WriteError(string? tag, [InterpolatedStringHandlerArgument(nameof(tag))] ref LogErrorWithTagInterpolatedStringHandler handler)
        {
            if (handler.IsEnabled)
            {
                LoggersRegistry.PrintMessage(handler.Level, handler.GetFormattedText());
            }
        }

        /// <summary>
        /// Writes an error level message and exception to the logger using an interpolated string handler.
        /// This method is optimized to avoid string allocation if the log level is disabled.
        /// </summary>
        /// <param name="tag">The tag identifying the source of the log message.</param>
        /// <param name="handler">The interpolated string handler containing the message.</param>
        /// <param name="exception">The associated exception.</param>
        public static void WriteError(string? tag, [InterpolatedStringHandlerArgument(nameof(tag))] ref LogErrorWithTagInterpolatedStringHandler handler, Exception exception)
        {
            if (handler.IsEnabled)
            {
                LoggersRegistry.PrintMessage(handler.Level, $"{handler.GetFormattedText()} {exception}");
            }
        }
    }
}
