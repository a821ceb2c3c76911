/*
 * Adapts the project's ILogger contract onto a Microsoft.Extensions.Logging ILogger. Each
 * LogDebug, LogInfo, LogWarn and LogError overload fixes a level and hands a message and an
 * optional exception to LogInternal, which checks the level and then logs a
 * ZLoggerAdditionalInfoState carrying the message and the current managed thread id.
 * ToMicrosoftLogLevel converts the level with a plain cast, so the numeric values of the two level
 * enums must line up. Overloads that take only an exception log an empty message.
 */
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using QuareFen.Core.Contracts.Interfaces;

namespace QuareFen.Logging
{
    /// <summary>
    /// Adapter class that bridges QuareFen.Core.Contracts.Interfaces.ILogger with Microsoft.Extensions.Logging.ILogger.
    /// This adapter enables QuareFen logging framework to work with Microsoft's logging infrastructure.
    /// </summary>
    public class QuareFenLoggerAdapter : QuareFen.Core.Contracts.Interfaces.ILogger
    {
        /// <summary>
        /// The wrapped logger; it supplies the IsEnabled answer and receives every enabled message.
        /// </summary>
        private readonly Microsoft.Extensions.Logging.ILogger logger;

        /// <summary>
        /// Initializes a new instance of the QuareFenLoggerAdapter class.
        /// </summary>
        /// <param name="logger">The Microsoft.Extensions.Logging.ILogger instance to wrap.</param>
        public QuareFenLoggerAdapter(Microsoft.Extensions.Logging.ILogger logger)
        {
            // Stored as given, with no null check.
            this.logger = logger;
        }

        /// <inheritdoc />
        public bool IsEnabled(QuareFen.Core.Contracts.Interfaces.LogLevel logLevel)
        {
            // The answer is whatever the wrapped logger reports for the cast level.
            return logger.IsEnabled(logLevel.ToMicrosoftLogLevel());
        }

        /// <summary>
        /// Internal logging method that processes log requests and forwards them to the underlying Microsoft logger.
        /// Checks if the specified log level is enabled before attempting to log.
        /// </summary>
        /// <param name="logLevel">The severity level of the log message.</param>
        /// <param name="message">The message text to log.</param>
        /// <param name="exception">Optional exception to associate with the log message.</param>
        private void LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel logLevel, string message, Exception? exception = null)
        {
            // The string overloads have no handler to test first, so this check is their only
            // gate; a disabled level returns before any state object is created.
            if (!IsEnabled(logLevel))
            {
                return;
            }

            // The event id is default, and the static formatter captures nothing and returns
            // state.Message, so the exception is not folded into the text and travels as the
            // separate exception argument.
            logger.Log(
                logLevel.ToMicrosoftLogLevel(),
                eventId: default,
                state: new ZLoggerAdditionalInfoState(message, Environment.CurrentManagedThreadId),
                exception,
                static (state, _) => state.Message);
        }

        /// <inheritdoc />
        public void LogDebug(string message)
        {
            // Debug with no exception; LogInternal receives null through its default parameter.
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Debug, message);
        }

        /// <inheritdoc />
        public void LogDebug(Exception exception)
        {
            // An exception alone is logged with string.Empty as its message, so only the exception
            // carries content.
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Debug, string.Empty, exception);
        }

        /// <inheritdoc />
        public void LogDebug(string message, Exception exception)
        {
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Debug, message, exception);
        }

        /// <inheritdoc />
        public void LogDebug([InterpolatedStringHandlerArgument("")] ref LogDebugInterpolatedStringHandler handler)
        {
            // The handler got this adapter as its constructor argument through
            // InterpolatedStringHandlerArgument(""); when its IsEnabled is false nothing is
            // formatted or logged.
            if (handler.IsEnabled)
            {
                // handler.Level supplies the level, and LogInternal checks it against the wrapped
                // logger once more.
                LogInternal(handler.Level, handler.GetFormattedText());
            }
        }

        /// <inheritdoc />
        public void LogDebug([InterpolatedStringHandlerArgument("")] ref LogDebugInterpolatedStringHandler handler, Exception exception)
        {
            if (handler.IsEnabled)
            {
                // The exception is passed alongside the text, not appended to it.
                LogInternal(handler.Level, handler.GetFormattedText(), exception);
            }
        }

        /// <inheritdoc />
        public void LogInfo(string message)
        {
            // Info with no exception, mapped to the contract's Info level.
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Info, message);
        }

        /// <inheritdoc />
        public void LogInfo(Exception exception)
        {
            // Same empty-message rule as LogDebug(Exception), at Info.
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Info, string.Empty, exception);
        }

        /// <inheritdoc />
        public void LogInfo(string message, Exception exception)
        {
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Info, message, exception);
        }

        /// <inheritdoc />
        public void LogInfo([InterpolatedStringHandlerArgument("")] ref LogInfoInterpolatedStringHandler handler)
        {
            // Same pattern as the debug handler overload, at Info.
            if (handler.IsEnabled)
            {
                LogInternal(handler.Level, handler.GetFormattedText());
            }
        }

        /// <inheritdoc />
        public void LogInfo([InterpolatedStringHandlerArgument("")] ref LogInfoInterpolatedStringHandler handler, Exception exception)
        {
            if (handler.IsEnabled)
            {
                LogInternal(handler.Level, handler.GetFormattedText(), exception);
            }
        }

        /// <inheritdoc />
        public void LogWarn(string message)
        {
            // LogWarn maps to the contract's Warning level.
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Warning, message);
        }

        /// <inheritdoc />
        public void LogWarn(Exception exception)
        {
            // An exception alone is logged at Warning with an empty message.
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Warning, string.Empty, exception);
        }

        /// <inheritdoc />
        public void LogWarn(string message, Exception exception)
        {
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Warning, message, exception);
        }

        /// <inheritdoc />
        public void LogWarn([InterpolatedStringHandlerArgument("")] ref LogWarningInterpolatedStringHandler handler)
        {
            // Formatted only when the warning handler reports it is enabled.
            if (handler.IsEnabled)
            {
                LogInternal(handler.Level, handler.GetFormattedText());
            }
        }

        /// <inheritdoc />
        public void LogWarn([InterpolatedStringHandlerArgument("")] ref LogWarningInterpolatedStringHandler handler, Exception exception)
        {
            if (handler.IsEnabled)
            {
                LogInternal(handler.Level, handler.GetFormattedText(), exception);
            }
        }

        /// <inheritdoc />
        public void LogError(string message)
        {
            // LogError maps to the contract's Error level.
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Error, message);
        }

        /// <inheritdoc />
        public void LogError(Exception exception)
        {
            // An exception alone is logged at Error with an empty message.
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Error, string.Empty, exception);
        }

        /// <inheritdoc />
        public void LogError(string message, Exception exception)
        {
            LogInternal(QuareFen.Core.Contracts.Interfaces.LogLevel.Error, message, exception);
        }

        /// <inheritdoc />
        public void LogError([InterpolatedStringHandlerArgument("")] ref LogErrorInterpolatedStringHandler handler)
        {
            // Formatted only when the error handler reports it is enabled.
            if (handler.IsEnabled)
            {
                LogInternal(handler.Level, handler.GetFormattedText());
            }
        }

        /// <inheritdoc />
        public void LogError([InterpolatedStringHandlerArgument("")] ref LogErrorInterpolatedStringHandler handler, Exception exception)
        {
            if (handler.IsEnabled)
            {
                // The formatted text and the exception reach LogInternal as separate arguments.
                LogInternal(handler.Level, handler.GetFormattedText(), exception);
            }
        }
    }
}
