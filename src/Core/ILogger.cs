using System.Runtime.CompilerServices;

namespace QuareFen.Core.Contracts.Interfaces;

/// <summary>
/// The program's logger: one method group for each level, taking text, an exception, both, or an
/// interpolated string that is formatted only when the level is enabled.
/// </summary>
public interface ILogger
{
    /// <summary>
    /// Tells whether entries of the level are written.
    /// </summary>
    /// <param name="logLevel">The level to check.</param>
    /// <returns>True when entries of the level are written; otherwise, false.</returns>
    bool IsEnabled(LogLevel logLevel);

    /// <summary>
    /// Writes a debug level message.
    /// </summary>
    /// <param name="message">The message content.</param>
    void LogDebug(string message);

    /// <summary>
    /// Writes a debug level entry for an exception.
    /// </summary>
    /// <param name="exception">The exception to write.</param>
    void LogDebug(Exception exception);

    /// <summary>
    /// Writes a debug level message with an exception.
    /// </summary>
    /// <param name="message">The message content.</param>
    /// <param name="exception">The associated exception.</param>
    void LogDebug(string message, Exception exception);

    /// <summary>
    /// Writes a debug level interpolated message, formatted only when debug is enabled.
    /// </summary>
    /// <param name="handler">The interpolated string handler containing the message.</param>
    void LogDebug([InterpolatedStringHandlerArgument("")] ref LogDebugInterpolatedStringHandler handler);

    /// <summary>
    /// Writes a debug level interpolated message with an exception, formatted only when debug is
    /// enabled.
    /// </summary>
    /// <param name="handler">The interpolated string handler containing the message.</param>
    /// <param name="exception">The associated exception.</param>
    void LogDebug([InterpolatedStringHandlerArgument("")] ref LogDebugInterpolatedStringHandler handler, Exception exception);

    /// <summary>
    /// Writes an info level message.
    /// </summary>
    /// <param name="message">The message content.</param>
    void LogInfo(string message);

    /// <summary>
    /// Writes an info level entry for an exception.
    /// </summary>
    /// <param name="exception">The exception to write.</param>
    void LogInfo(Exception exception);

    /// <summary>
    /// Writes an info level message with an exception.
    /// </summary>
    /// <param name="message">The message content.</param>
    /// <param name="exception">The associated exception.</param>
    void LogInfo(string message, Exception exception);

    /// <summary>
    /// Writes an info level interpolated message, formatted only when info is enabled.
    /// </summary>
    /// <param name="handler">The interpolated string handler containing the message.</param>
    void LogInfo([InterpolatedStringHandlerArgument("")] ref LogInfoInterpolatedStringHandler handler);

    /// <summary>
    /// Writes an info level interpolated message with an exception, formatted only when info is
    /// enabled.
    /// </summary>
    /// <param name="handler">The interpolated string handler containing the message.</param>
    /// <param name="exception">The associated exception.</param>
    void LogInfo([InterpolatedStringHandlerArgument("")] ref LogInfoInterpolatedStringHandler handler, Exception exception);

    /// <summary>
    /// Writes a warning level message.
    /// </summary>
    /// <param name="message">The message content.</param>
    void LogWarn(string message);

    /// <summary>
    /// Writes a warning level entry for an exception.
    /// </summary>
    /// <param name="exception">The exception to write.</param>
    void LogWarn(Exception exception);

    /// <summary>
    /// Writes a warning level message with an exception.
    /// </summary>
    /// <param name="message">The message content.</param>
    /// <param name="exception">The associated exception.</param>
    void LogWarn(string message, Exception exception);

    /// <summary>
    /// Writes a warning level interpolated message, formatted only when warning is enabled.
    /// </summary>
    /// <param name="handler">The interpolated string handler containing the message.</param>
    void LogWarn([InterpolatedStringHandlerArgument("")] ref LogWarningInterpolatedStringHandler handler);

    /// <summary>
    /// Writes a warning level interpolated message with an exception, formatted only when warning
    /// is enabled.
    /// </summary>
    /// <param name="handler">The interpolated string handler containing the message.</param>
    /// <param name="exception">The associated exception.</param>
    void LogWarn([InterpolatedStringHandlerArgument("")] ref LogWarningInterpolatedStringHandler handler, Exception exception);

    /// <summary>
    /// Writes an error level message.
    /// </summary>
    /// <param name="message">The message content.</param>
    void LogError(string message);

    /// <summary>
    /// Writes an error level entry for an exception.
    /// </summary>
    /// <param name="exception">The exception to write.</param>
    void LogError(Exception exception);

    /// <summary>
    /// Writes an error level message with an exception.
    /// </summary>
    /// <param name="message">The message content.</param>
    /// <param name="exception">The associated exception.</param>
    void LogError(string message, Exception exception);

    /// <summary>
    /// Writes an error level interpolated message, formatted only when error is enabled.
    /// </summary>
    /// <param name="handler">The interpolated string handler containing the message.</param>
    void LogError([InterpolatedStringHandlerArgument("")] ref LogErrorInterpolatedStringHandler handler);

    /// <summary>
    /// Writes an error level interpolated message with an exception, formatted only when error is
    /// enabled.
    /// </summary>
    /// <param name="handler">The interpolated string handler containing the message.</param>
    /// <param name="exception">The associated exception.</param>
    void LogError([InterpolatedStringHandlerArgument("")] ref LogErrorInterpolatedStringHandler handler, Exception exception);
}
