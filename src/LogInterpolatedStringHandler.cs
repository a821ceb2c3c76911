/*
 * Four interpolated string handlers, one per log level, let Log.WriteDebug, WriteRelease,
 * WriteWarning and WriteError build a message only when that level has a registered logger. The
 * compiler calls a constructor with the literal length, the hole count and the caller's tag; the
 * constructor asks LoggersRegistry and reports the answer through isEnabled, and when it is false
 * the compiler makes no Append calls. Otherwise the first AppendLiteral or AppendFormatted writes
 * a "[timestamp] [tag] " prefix, each part follows it, and the Write method reads the result
 * through GetFormattedText. The structs differ only in their Level.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using QuareFen.Core.Contracts.Interfaces;

namespace QuareFen.Logging;

[InterpolatedStringHandler]
public ref struct LogDebugWithTagInterpolatedStringHandler
{
    /// <summary>
    /// The caller's tag, written between brackets in the prefix, kept as given.
    /// </summary>
    private readonly string? tag;
    /// <summary>
    /// Holds the text; it stays at its default value when the level is disabled, because no Append
    /// call then reaches it.
    /// </summary>
    private DefaultInterpolatedStringHandler handler;
    /// <summary>
    /// Set by the first append, so the prefix is written once, ahead of the first part of the
    /// message.
    /// </summary>
    private bool prefixAppended = false;

    /// <summary>
    /// The level checked against LoggersRegistry and passed by the Write methods to PrintMessage.
    /// </summary>
    public readonly LogLevel Level = LogLevel.Debug;
    /// <summary>
    /// Copy of the out value, so the Write method can test it again after construction.
    /// </summary>
    public bool IsEnabled { get; }

    /// <summary>
    /// Parameter order follows the compiler's handler pattern: the two counts, then the argument
    /// named by InterpolatedStringHandlerArgument, then the trailing out bool.
    /// </summary>
    public LogDebugWithTagInterpolatedStringHandler(
        int literalLength,
        int formattedCount,
        string? tag,
        out bool isEnabled)
    {
        // Level is already set here, because field initializers run before the body of an explicit
        // struct constructor.
        isEnabled = LoggersRegistry.HasLoggerFor(Level);
        this.tag = tag;
        IsEnabled = isEnabled;

        if (IsEnabled)
        {
            // The capacity hint covers only the message parts; the inner handler grows its buffer
            // when the prefix is added.
            this.handler = new DefaultInterpolatedStringHandler(literalLength, formattedCount);
        }
    }

    public void AppendLiteral([ConstantExpected] string s)
    {
        AppendPrefixIfNeeded();
        handler.AppendLiteral(s);
    }

    public void AppendFormatted<T>(T t, int alignment = 0, string? format = null)
    {
        AppendPrefixIfNeeded();
        handler.AppendFormatted(t, alignment, format);
    }

    /// <summary>
    /// Writes the prefix once; for example, tag "Net" gives "[" + the local time in the "MM.dd
    /// HH:mm:ss.fff" pattern + "] [Net] " before the message parts. An interpolated string with no
    /// parts never calls this, so its text is empty and has no prefix.
    /// </summary>
    private void AppendPrefixIfNeeded()
    {
        if (!prefixAppended)
        {
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.OpeningBracket);
            // The time is read at the first append rather than in the constructor.
            handler.AppendFormatted(DateTime.Now, LogInterpolatedStringHandlerConstants.DateTimeFormat);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.ClosingBracket);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.Whitespace);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.OpeningBracket);
            handler.AppendLiteral(tag);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.ClosingBracket);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.Whitespace);

            prefixAppended = true;
        }
    }

    /// <summary>
    /// Builds a string from the text written so far; callers check IsEnabled before calling it.
    /// </summary>
    public string GetFormattedText()
    {
        return handler.ToString();
    }
}

/// <summary>
/// Same as the debug handler except that Level is Error.
/// </summary>
[InterpolatedStringHandler]
public ref struct LogErrorWithTagInterpolatedStringHandler
{
    private readonly string? tag;
    private DefaultInterpolatedStringHandler handler;
    private bool prefixAppended = false;

    /// <summary>
    /// This value alone sets the struct apart; it picks which LoggersRegistry list is checked and
    /// printed to.
    /// </summary>
    public readonly LogLevel Level = LogLevel.Error;
    public bool IsEnabled { get; }

    public LogErrorWithTagInterpolatedStringHandler(
        int literalLength,
        int formattedCount,
        string? tag,
        out bool isEnabled)
    {
        isEnabled = LoggersRegistry.HasLoggerFor(Level);
        this.tag = tag;
        IsEnabled = isEnabled;

        if (IsEnabled)
        {
            this.handler = new DefaultInterpolatedStringHandler(literalLength, formattedCount);
        }
    }

    public void AppendLiteral([ConstantExpected] string s)
    {
        AppendPrefixIfNeeded();
        handler.AppendLiteral(s);
    }

    public void AppendFormatted<T>(T t, int alignment = 0, string? format = null)
    {
        AppendPrefixIfNeeded();
        handler.AppendFormatted(t, alignment, format);
    }

    private void AppendPrefixIfNeeded()
    {
        if (!prefixAppended)
        {
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.OpeningBracket);
            handler.AppendFormatted(DateTime.Now, LogInterpolatedStringHandlerConstants.DateTimeFormat);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.ClosingBracket);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.Whitespace);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.OpeningBracket);
            handler.AppendLiteral(tag);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.ClosingBracket);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.Whitespace);

            prefixAppended = true;
        }
    }

    public string GetFormattedText()
    {
        return handler.ToString();
    }
}

/// <summary>
/// Same as the debug handler except that Level is Info, which Log.WriteRelease uses.
/// </summary>
[InterpolatedStringHandler]
public ref struct LogInfoWithTagInterpolatedStringHandler
{
    private readonly string? tag;
    private DefaultInterpolatedStringHandler handler;
    private bool prefixAppended = false;

    public readonly LogLevel Level = LogLevel.Info;
    public bool IsEnabled { get; }

    public LogInfoWithTagInterpolatedStringHandler(
        int literalLength,
        int formattedCount,
        string? tag,
        out bool isEnabled)
    {
        isEnabled = LoggersRegistry.HasLoggerFor(Level);
        this.tag = tag;
        IsEnabled = isEnabled;

        if (IsEnabled)
        {
            this.handler = new DefaultInterpolatedStringHandler(literalLength, formattedCount);
        }
    }

    public void AppendLiteral([ConstantExpected] string s)
    {
        AppendPrefixIfNeeded();
        handler.AppendLiteral(s);
    }

    public void AppendFormatted<T>(T t, int alignment = 0, string? format = null)
    {
        AppendPrefixIfNeeded();
        handler.AppendFormatted(t, alignment, format);
    }

    private void AppendPrefixIfNeeded()
    {
        if (!prefixAppended)
        {
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.OpeningBracket);
            handler.AppendFormatted(DateTime.Now, LogInterpolatedStringHandlerConstants.DateTimeFormat);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.ClosingBracket);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.Whitespace);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.OpeningBracket);
            handler.AppendLiteral(tag);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.ClosingBracket);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.Whitespace);

            prefixAppended = true;
        }
    }

    public string GetFormattedText()
    {
        return handler.ToString();
    }
}

/// <summary>
/// Same as the debug handler except that Level is Warning.
/// </summary>
[InterpolatedStringHandler]
public ref struct LogWarningWithTagInterpolatedStringHandler
{
    private readonly string? tag;
    private DefaultInterpolatedStringHandler handler;
    private bool prefixAppended = false;

    public readonly LogLevel Level = LogLevel.Warning;
    public bool IsEnabled { get; }

    public LogWarningWithTagInterpolatedStringHandler(
        int literalLength,
        int formattedCount,
        string? tag,
        out bool isEnabled)
    {
        isEnabled = LoggersRegistry.HasLoggerFor(Level);
        this.tag = tag;
        IsEnabled = isEnabled;

        if (IsEnabled)
        {
            this.handler = new DefaultInterpolatedStringHandler(literalLength, formattedCount);
        }
    }

    public void AppendLiteral([ConstantExpected] string s)
    {
        AppendPrefixIfNeeded();
        handler.AppendLiteral(s);
    }

    public void AppendFormatted<T>(T t, int alignment = 0, string? format = null)
    {
        AppendPrefixIfNeeded();
        handler.AppendFormatted(t, alignment, format);
    }

    private void AppendPrefixIfNeeded()
    {
        if (!prefixAppended)
        {
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.OpeningBracket);
            handler.AppendFormatted(DateTime.Now, LogInterpolatedStringHandlerConstants.DateTimeFormat);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.ClosingBracket);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.Whitespace);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.OpeningBracket);
            handler.AppendLiteral(tag);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.ClosingBracket);
            handler.AppendLiteral(LogInterpolatedStringHandlerConstants.Whitespace);

            prefixAppended = true;
        }
    }

    public string GetFormattedText()
    {
        return handler.ToString();
    }
}
