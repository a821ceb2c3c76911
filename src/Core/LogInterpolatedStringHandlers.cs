using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace QuareFen.Core.Contracts.Interfaces;

/// <summary>
/// Formats a debug message for an ILogger only when the logger writes debug entries.
/// </summary>
[InterpolatedStringHandler]
public ref struct LogDebugInterpolatedStringHandler
{
    private DefaultInterpolatedStringHandler handler;

    /// <summary>
    /// The level this handler logs at.
    /// </summary>
    public readonly LogLevel Level = LogLevel.Debug;

    /// <summary>
    /// False when the logger does not write the level; nothing was formatted then.
    /// </summary>
    public bool IsEnabled { get; }

    /// <summary>
    /// Called by the compiler with the logger the message is for.
    /// </summary>
    /// <param name="literalLength">The number of literal characters.</param>
    /// <param name="formattedCount">The number of holes.</param>
    /// <param name="logger">The logger whose method takes this handler.</param>
    /// <param name="isEnabled">Tells the compiler whether to call the Append methods.</param>
    public LogDebugInterpolatedStringHandler(int literalLength, int formattedCount, ILogger logger, out bool isEnabled)
    {
        // When false the compiler skips every Append call, so no hole is formatted and the
        // inner handler is never created.
        isEnabled = logger.IsEnabled(Level);
        this.IsEnabled = isEnabled;

        if (isEnabled)
        {
            this.handler = new DefaultInterpolatedStringHandler(literalLength, formattedCount);
        }
    }

    /// <summary>
    /// Appends a literal part of the message.
    /// </summary>
    /// <param name="s">The literal.</param>
    public void AppendLiteral([ConstantExpected] string s)
    {
        handler.AppendLiteral(s);
    }

    /// <summary>
    /// Appends a hole of the message.
    /// </summary>
    /// <param name="t">The value.</param>
    /// <param name="alignment">The minimum width; negative aligns left.</param>
    /// <param name="format">The format string.</param>
    public void AppendFormatted<T>(T t, int alignment = 0, string? format = null)
    {
        handler.AppendFormatted(t, alignment, format);
    }

    /// <summary>
    /// Returns the message text alone; the logger adds the line's prefix.
    /// </summary>
    /// <returns>The formatted message.</returns>
    public string GetFormattedText()
    {
        return handler.ToString();
    }
}

/// <summary>
/// Formats an info message for an ILogger only when the logger writes info entries.
/// </summary>
[InterpolatedStringHandler]
public ref struct LogInfoInterpolatedStringHandler
{
    private DefaultInterpolatedStringHandler handler;

    /// <summary>
    /// The level this handler logs at.
    /// </summary>
    public readonly LogLevel Level = LogLevel.Info;

    /// <summary>
    /// False when the logger does not write the level; nothing was formatted then.
    /// </summary>
    public bool IsEnabled { get; }

    /// <summary>
    /// Called by the compiler with the logger the message is for.
    /// </summary>
    /// <param name="literalLength">The number of literal characters.</param>
    /// <param name="formattedCount">The number of holes.</param>
    /// <param name="logger">The logger whose method takes this handler.</param>
    /// <param name="isEnabled">Tells the compiler whether to call the Append methods.</param>
    public LogInfoInterpolatedStringHandler(int literalLength, int formattedCount, ILogger logger, out bool isEnabled)
    {
        // When false the compiler skips every Append call, so no hole is formatted and the
        // inner handler is never created.
        isEnabled = logger.IsEnabled(Level);
        this.IsEnabled = isEnabled;

        if (isEnabled)
        {
            this.handler = new DefaultInterpolatedStringHandler(literalLength, formattedCount);
        }
    }

    /// <summary>
    /// Appends a literal part of the message.
    /// </summary>
    /// <param name="s">The literal.</param>
    public void AppendLiteral([ConstantExpected] string s)
    {
        handler.AppendLiteral(s);
    }

    /// <summary>
    /// Appends a hole of the message.
    /// </summary>
    /// <param name="t">The value.</param>
    /// <param name="alignment">The minimum width; negative aligns left.</param>
    /// <param name="format">The format string.</param>
    public void AppendFormatted<T>(T t, int alignment = 0, string? format = null)
    {
        handler.AppendFormatted(t, alignment, format);
    }

    /// <summary>
    /// Returns the message text alone; the logger adds the line's prefix.
    /// </summary>
    /// <returns>The formatted message.</returns>
    public string GetFormattedText()
    {
        return handler.ToString();
    }
}

/// <summary>
/// Formats a warning message for an ILogger only when the logger writes warnings.
/// </summary>
[InterpolatedStringHandler]
public ref struct LogWarningInterpolatedStringHandler
{
    private DefaultInterpolatedStringHandler handler;

    /// <summary>
    /// The level this handler logs at.
    /// </summary>
    public readonly LogLevel Level = LogLevel.Warning;

    /// <summary>
    /// False when the logger does not write the level; nothing was formatted then.
    /// </summary>
    public bool IsEnabled { get; }

    /// <summary>
    /// Called by the compiler with the logger the message is for.
    /// </summary>
    /// <param name="literalLength">The number of literal characters.</param>
    /// <param name="formattedCount">The number of holes.</param>
    /// <param name="logger">The logger whose method takes this handler.</param>
    /// <param name="isEnabled">Tells the compiler whether to call the Append methods.</param>
    public LogWarningInterpolatedStringHandler(int literalLength, int formattedCount, ILogger logger, out bool isEnabled)
    {
        // When false the compiler skips every Append call, so no hole is formatted and the
        // inner handler is never created.
        isEnabled = logger.IsEnabled(Level);
        this.IsEnabled = isEnabled;

        if (isEnabled)
        {
            this.handler = new DefaultInterpolatedStringHandler(literalLength, formattedCount);
        }
    }

    /// <summary>
    /// Appends a literal part of the message.
    /// </summary>
    /// <param name="s">The literal.</param>
    public void AppendLiteral([ConstantExpected] string s)
    {
        handler.AppendLiteral(s);
    }

    /// <summary>
    /// Appends a hole of the message.
    /// </summary>
    /// <param name="t">The value.</param>
    /// <param name="alignment">The minimum width; negative aligns left.</param>
    /// <param name="format">The format string.</param>
    public void AppendFormatted<T>(T t, int alignment = 0, string? format = null)
    {
        handler.AppendFormatted(t, alignment, format);
    }

    /// <summary>
    /// Returns the message text alone; the logger adds the line's prefix.
    /// </summary>
    /// <returns>The formatted message.</returns>
    public string GetFormattedText()
    {
        return handler.ToString();
    }
}

/// <summary>
/// Formats an error message for an ILogger only when the logger writes errors.
/// </summary>
[InterpolatedStringHandler]
public ref struct LogErrorInterpolatedStringHandler
{
    private DefaultInterpolatedStringHandler handler;

    /// <summary>
    /// The level this handler logs at.
    /// </summary>
    public readonly LogLevel Level = LogLevel.Error;

    /// <summary>
    /// False when the logger does not write the level; nothing was formatted then.
    /// </summary>
    public bool IsEnabled { get; }

    /// <summary>
    /// Called by the compiler with the logger the message is for.
    /// </summary>
    /// <param name="literalLength">The number of literal characters.</param>
    /// <param name="formattedCount">The number of holes.</param>
    /// <param name="logger">The logger whose method takes this handler.</param>
    /// <param name="isEnabled">Tells the compiler whether to call the Append methods.</param>
    public LogErrorInterpolatedStringHandler(int literalLength, int formattedCount, ILogger logger, out bool isEnabled)
    {
        // When false the compiler skips every Append call, so no hole is formatted and the
        // inner handler is never created.
        isEnabled = logger.IsEnabled(Level);
        this.IsEnabled = isEnabled;

        if (isEnabled)
        {
            this.handler = new DefaultInterpolatedStringHandler(literalLength, formattedCount);
        }
    }

    /// <summary>
    /// Appends a literal part of the message.
    /// </summary>
    /// <param name="s">The literal.</param>
    public void AppendLiteral([ConstantExpected] string s)
    {
        handler.AppendLiteral(s);
    }

    /// <summary>
    /// Appends a hole of the message.
    /// </summary>
    /// <param name="t">The value.</param>
    /// <param name="alignment">The minimum width; negative aligns left.</param>
    /// <param name="format">The format string.</param>
    public void AppendFormatted<T>(T t, int alignment = 0, string? format = null)
    {
        handler.AppendFormatted(t, alignment, format);
    }

    /// <summary>
    /// Returns the message text alone; the logger adds the line's prefix.
    /// </summary>
    /// <returns>The formatted message.</returns>
    public string GetFormattedText()
    {
        return handler.ToString();
    }
}
