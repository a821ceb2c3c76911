/*
 * Covers the ZLogger-backed logger built by CreateZLogger and wrapped in QuareFenLoggerAdapter:
 * line layout and exception block, minimum level, plain, size-rolling and selector-named files,
 * each adapter call's level, and conversion to and from Microsoft's levels. Tests that read a file
 * do so only after the logger is disposed or FlushAndClose has run.
 */
using System.Text.RegularExpressions;
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.Logging;

namespace QuareFen.Logging.Tests;

public class ZLoggerTests : IDisposable
{
    private readonly string dir = Directory.CreateTempSubdirectory("quarefen-").FullName;

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void FileLoggerWritesPrefixedLinesAndExceptionBlock()
    {
        // The "sub" folder does not exist yet, so the test also shows the logger creating it.
        string path = Path.Combine(dir, "sub", "app.log");
        using (MicrosoftLoggerImpl zLogger = new LoggerFactory().CreateZLogger(b => b.SetFileName(path).SetMinimumLevel(LogLevel.Info)))
        {
            ILogger logger = new QuareFenLoggerAdapter(zLogger);
            int n = 5;
            logger.LogInfo($"n={n}");
            logger.LogError("failed", new InvalidOperationException("boom"));
        }

        string[] lines = File.ReadAllLines(path);
        // Each line reads "[timestamp] thread id [Level] - message"; the first id equals the
        // calling thread's, and Info is written under Microsoft's name Information.
        Assert.Matches($@"^\[[^\]]+\] {Environment.CurrentManagedThreadId} \[Information\] - n=5$", lines[0]);
        Assert.Matches(@"^\[[^\]]+\] \d+ \[Error\] - failed$", lines[1]);
        // An exception adds this separator line, followed by the exception's text.
        Assert.Equal("---------- EXCEPTION -----------", lines[2]);
        Assert.Equal("System.InvalidOperationException: boom", lines[3]);
    }

    [Fact]
    public void MinimumLevelDropsLowerLevels()
    {
        string path = Path.Combine(dir, "app.log");
        MicrosoftLoggerImpl zLogger = new LoggerFactory().CreateZLogger(b => b.SetFileName(path).SetMinimumLevel(LogLevel.Warning));
        ILogger logger = new QuareFenLoggerAdapter(zLogger);
        bool infoEnabled = logger.IsEnabled(LogLevel.Info);
        logger.LogInfo("info");
        logger.LogWarn("warn");
        zLogger.FlushAndClose();

        // IsEnabled follows the minimum level, and the dropped info entry leaves the warning as
        // the only line.
        Assert.False(infoEnabled);
        Assert.EndsWith("[Warning] - warn", Assert.Single(File.ReadAllLines(path)));
    }

    [Fact]
    public void BuildWithoutOutputThrows()
    {
        // A builder given neither a file name nor a path selector has no output, so CreateZLogger
        // throws.
        Assert.Throws<InvalidOperationException>(() => new LoggerFactory().CreateZLogger(b => b.SetMinimumLevel(LogLevel.Info)));
    }

    [Theory]
    [InlineData(false, "app.log.1", "app.log.2", "app.log.3")]
    [InlineData(true, "app.1.log", "app.2.log", "app.3.log")]
    public void RollingFileKeepsAtMostTheSetBackups(bool preserveExtension, string newest, string oldest, string dropped)
    {
        // One logger per line, so each roll is checked on a write of its own whatever the timing.
        for (int i = 0; i < 4; i++)
        {
            MicrosoftLoggerImpl zLogger = new LoggerFactory().CreateZLogger(b => b
                .SetRollingFileName(Path.Combine(dir, "app.log"))
                .SetRollingSizeKB(1)
                .SetMaxSizeRollBackups(2)
                .SetPreserveLogFileNameExtension(preserveExtension));
            new QuareFenLoggerAdapter(zLogger).LogInfo($"line {i} {new string('x', 600)}");
            zLogger.FlushAndClose();
        }

        Assert.Contains("line 3 ", Assert.Single(File.ReadAllLines(Path.Combine(dir, "app.log"))));
        Assert.Contains("line 2 ", Assert.Single(File.ReadAllLines(Path.Combine(dir, newest))));
        Assert.Contains("line 1 ", Assert.Single(File.ReadAllLines(Path.Combine(dir, oldest))));
        Assert.False(File.Exists(Path.Combine(dir, dropped)));
    }

    [Fact]
    public void SelectorNamesZLoggersRollingFile()
    {
        // Two short lines fit in one 1 KB file, and the first sequence number handed to the
        // selector is 0.
        WriteWithSelector("first", "second");

        string[] lines = File.ReadAllLines(Path.Combine(dir, "app_0.log"));
        Assert.Equal(2, lines.Length);
        Assert.Matches(@"^\[[^\]]+\] \d+ \[Information\] - first$", lines[0]);
        Assert.EndsWith("[Information] - second", lines[1]);
    }

    [Fact]
    public void SelectorMovesToTheNextSequenceWhenTheFileIsFull()
    {
        // 1100 bytes already exceed the 1024-byte limit, so the logger asks the selector for
        // sequence 1 and writes there.
        File.WriteAllText(Path.Combine(dir, "app_0.log"), new string('x', 1100));
        WriteWithSelector("next");

        Assert.EndsWith("[Information] - next", Assert.Single(File.ReadAllLines(Path.Combine(dir, "app_1.log"))));
    }

    private void WriteWithSelector(params string[] messages)
    {
        MicrosoftLoggerImpl zLogger = new LoggerFactory().CreateZLogger(b => b
            .SetFilePathSelector((timestamp, sequence) => Path.Combine(dir, $"app_{sequence}.log"))
            .SetRollingSizeKB(1));
        ILogger logger = new QuareFenLoggerAdapter(zLogger);
        foreach (string message in messages)
        {
            logger.LogInfo(message);
        }

        zLogger.FlushAndClose();
    }

    [Fact]
    public void AdapterWritesEachCallAtItsLevel()
    {
        string path = Path.Combine(dir, "app.log");
        MicrosoftLoggerImpl zLogger = new LoggerFactory().CreateZLogger(b => b.SetFileName(path).SetMinimumLevel(LogLevel.Debug));
        ILogger logger = new QuareFenLoggerAdapter(zLogger);
        var exception = new InvalidOperationException("boom");
        int n = 5;
        logger.LogDebug("debug");
        logger.LogInfo(exception);
        logger.LogWarn("warn", exception);
        logger.LogError($"n={n}", exception);
        zLogger.FlushAndClose();

        // Keeps only prefixed lines, as "Level:message"; exception lines lack "[Level] - " and
        // drop out.
        string[] entries = File.ReadAllLines(path)
            .Select(line => Regex.Match(line, @"\[(\w+)\] - (.*)$"))
            .Where(match => match.Success)
            .Select(match => match.Groups[1].Value + ":" + match.Groups[2].Value)
            .ToArray();
        // LogInfo(exception) writes an empty message, with the exception following in its block.
        Assert.Equal(new[] { "Debug:debug", "Information:", "Warning:warn", "Error:n=5" }, entries);
        // Three calls passed the exception, so its text appears three times.
        Assert.Equal(3, File.ReadAllLines(path).Count(line => line == "System.InvalidOperationException: boom"));
    }

    [Fact]
    public void LevelsConvertBothWaysAndTraceIsRejected()
    {
        foreach (LogLevel level in Enum.GetValues<LogLevel>())
        {
            // Every level survives the round trip through Microsoft's enum; Trace has no
            // counterpart here and is rejected.
            Assert.Equal(level, level.ToMicrosoftLogLevel().ToLogLevel());
        }

        Assert.Equal(Microsoft.Extensions.Logging.LogLevel.Information, LogLevel.Info.ToMicrosoftLogLevel());
        Assert.Throws<NotSupportedException>(() => Microsoft.Extensions.Logging.LogLevel.Trace.ToLogLevel());
    }
}
