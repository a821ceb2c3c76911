/*
 * Exercises the static Log front end through LoggersRegistry: a delegate registered at a level
 * receives lines for that level and higher, each as a timestamp, the tag in brackets, the message
 * and, when given, the exception's type and message.
 */
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.Logging;

namespace QuareFen.Logging.Tests;

// LoggersRegistry is static: every test that registers a logger stays in this class, so none of
// them runs in parallel with another.
public class LogTests
{
    /// <summary>
    /// Matches a bracketed stamp of two two-digit groups joined by a dot, then hours, minutes and
    /// seconds with three-digit milliseconds.
    /// </summary>
    private const string Timestamp = @"\[\d\d\.\d\d \d\d:\d\d:\d\d\.\d{3}\]";

    [Fact]
    public void WritesTaggedTimestampedLinesToRegisteredLoggers()
    {
        var lines = new List<string>();
        LoggerDelegate logger = lines.Add;
        LoggersRegistry.RegisterLogger(LogLevel.Debug, logger);
        try
        {
            int n = 5;
            Assert.True(Log.HasLoggerFor(LogLevel.Debug));
            Log.WriteDebug("Net", "started");
            Log.WriteRelease("Net", $"n={n}");
            Log.WriteWarning("Net", "slow", new TimeoutException("late"));
            Log.WriteError("Net", $"n={n}", new InvalidOperationException("boom"));
        }
        finally
        {
            // Unregistering in finally keeps a failed assertion from leaving this delegate in the
            // static registry, where the other test would see it.
            LoggersRegistry.UnregisterLogger(logger);
        }

        Assert.Equal(4, lines.Count);
        Assert.Matches($@"^{Timestamp} \[Net\] started$", lines[0]);
        Assert.Matches($@"^{Timestamp} \[Net\] n=5$", lines[1]);
        Assert.Matches($@"^{Timestamp} \[Net\] slow System.TimeoutException: late$", lines[2]);
        Assert.Matches($@"^{Timestamp} \[Net\] n=5 System.InvalidOperationException: boom$", lines[3]);
    }

    [Fact]
    public void RegistrationCoversItsLevelAndAboveUntilUnregistered()
    {
        var lines = new List<string>();
        LoggerDelegate logger = lines.Add;
        LoggersRegistry.RegisterLogger(LogLevel.Warning, logger);
        bool infoHeard = Log.HasLoggerFor(LogLevel.Info);
        Log.WriteRelease("T", "info");
        Log.WriteWarning("T", "warning");
        Log.WriteError("T", "error");
        LoggersRegistry.UnregisterLogger(logger);
        Log.WriteError("T", "after");

        Assert.False(infoHeard);
        // Cuts each line after "[T] " (four characters), so only the message is compared; "info"
        // is absent because Info is below Warning.
        Assert.Equal(new[] { "warning", "error" }, lines.Select(line => line[(line.IndexOf("[T] ") + 4)..]));
        // Passes only because no other delegate is still registered once this one is removed.
        Assert.False(Log.HasLoggerFor(LogLevel.Error));
    }
}
