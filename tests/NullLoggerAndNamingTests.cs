/*
 * Checks that NullLogger enables no level, so its interpolated overloads skip formatting, and the
 * shape of the per-process log file name.
 */
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.Logging;

namespace QuareFen.Logging.Tests;

public class NullLoggerAndNamingTests
{
    [Fact]
    public void NullLoggerNeverFormatsInterpolatedHoles()
    {
        ILogger logger = new NullLogger();
        int evaluated = 0;
        // IsEnabled is false, so the handler's constructor reports disabled and the compiler skips
        // AppendFormatted; ++evaluated never runs.
        logger.LogInfo($"{++evaluated}");
        logger.LogError($"{++evaluated}", new InvalidOperationException());
        logger.LogWarn("text", new InvalidOperationException());

        Assert.Equal(0, evaluated);
        Assert.False(logger.IsEnabled(LogLevel.Error));
    }

    [Fact]
    public void ProcessLogFileNameHoldsTimestampNameAndProcessId()
    {
        Assert.Matches($@"^log_\d{{4}}(\.\d\d){{5}}\.\d{{4}}_Host_pid{Environment.ProcessId}\.txt$", LogFileNaming.CreateProcessLogFileName("Host"));
    }
}
