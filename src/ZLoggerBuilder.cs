using System.Buffers;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Channels;
using QuareFen.Core.Contracts.Interfaces;
using Utf8StringInterpolation;
using ZLogger;
using ZLogger.Formatters;
using ZLogger.Providers;

namespace QuareFen.Logging;

/// <summary>
/// Collects settings through fluent setters and turns them into one logger in Build; exactly one of
/// FileName, RollingFileName and FilePathSelector is meant to be in use at build time.
/// </summary>
internal class ZLoggerBuilder : IZLoggerBuilder
{
    private ZLoggerBuilderOptions options = new ZLoggerBuilderOptions();

    #region Builder Methods

    public IZLoggerBuilder SetMinimumLevel(LogLevel logLevel)
    {
        options.MinimumLogLevel = logLevel;

        return this;
    }

    public IZLoggerBuilder SetFileName(string fileName)
    {
        options.FileName = fileName;
        // Setting a plain file clears the rolling name, so the last Set call decides which output
        // Build uses.
        options.RollingFileName = string.Empty;

        return this;
    }

    public IZLoggerBuilder SetRollingFileName(string fileName)
    {
        options.FileName = string.Empty;
        // Clears the plain file name because Build checks FileName first and would otherwise
        // ignore the rolling name.
        options.RollingFileName = fileName;

        return this;
    }

    /// <summary>
    /// Both names are cleared, so Build uses the selector unless a name is set again afterwards.
    /// </summary>
    public IZLoggerBuilder SetFilePathSelector(Func<DateTimeOffset, int, string> filePathSelector)
    {
        options.FilePathSelector = filePathSelector;
        options.FileName = string.Empty;
        options.RollingFileName = string.Empty;

        return this;
    }

    /// <summary>
    /// This default of 512 * 1024 KB is 512 MB, far larger than the options default of 5120 KB (5
    /// MB).
    /// </summary>
    public IZLoggerBuilder SetRollingSizeKB(int rollingSizeKB = 512 * 1024)
    {
        options.RollingSizeKB = rollingSizeKB;

        return this;
    }

    public IZLoggerBuilder SetMaxSizeRollBackups(int maxSizeRollBackups = LogFileNaming.MaxRollingBackups)
    {
        options.MaxSizeRollBackups = maxSizeRollBackups;

        return this;
    }

    public IZLoggerBuilder SetPreserveLogFileNameExtension(bool preserveLogFileNameExtension = true)
    {
        options.PreserveLogFileNameExtension = preserveLogFileNameExtension;

        return this;
    }

    #endregion

    /// <summary>
    /// Builds ILogger, this can be injected as dependency
    /// If FileName was set, FileLogger writes to the file
    /// Else if RollingFileName was set, FileLogger writes to a cyclic log file that does not pass the specified limit RollingSizeKB.
    /// Else if FilePathSelector was set, ZLogger's own rolling file writes to the paths it selects, rolling by RollingInterval and RollingSizeKB.
    /// </summary>
    /// <returns>ILogger implementation which provides ZLogger Logging</returns>
    public MicrosoftLoggerImpl Build()
    {
        // Empty and null are treated alike, so a builder with no name set fails here rather than
        // opening a path.
        if (string.IsNullOrEmpty(options.FileName) && string.IsNullOrEmpty(options.RollingFileName) && options.FilePathSelector == null)
        {
            throw new InvalidOperationException("FileName, RollingFileName or FilePathSelector must be set.");
        }

        // Shared by both branches so plain and rolling output get the same line prefix and
        // exception block.
        Action<ZLoggerFileOptions> optionSetter = zLoggerOptions =>
        {
            // PlainTextZLoggerFormatter can only set prefix template at once
            zLoggerOptions.UsePlainTextFormatter(formatter =>
            {
                // Produces lines such as "[timestamp] 12 [Information] - "; the thread id is empty
                // when the context is not a ZLoggerLogInfoContext.
                formatter.SetPrefixFormatter($"[{0}] {1} [{2}] - ",
                    (in MessageTemplate template, in LogInfo info) =>
                    {
                        template.Format(
                            info.Timestamp,
                            info.Context is ZLoggerLogInfoContext context ? context.ThreadId.ToString() : string.Empty,
                            info.LogLevel);
                    }
                );

                // Configure stack trace writing
                formatter.SetExceptionFormatter((writer, ex) => Utf8String.Format(writer, $"{Environment.NewLine}---------- EXCEPTION -----------{Environment.NewLine}{ex}"));
            });

        };

        var msLogLevel = options.MinimumLogLevel.ToMicrosoftLogLevel();

        if (string.IsNullOrEmpty(options.FileName) && string.IsNullOrEmpty(options.RollingFileName))
        {
            // Only the selector is set: ZLogger's own rolling file picks each path.
            var rollingOptions = new ZLoggerRollingFileOptions
            {
                FilePathSelector = options.FilePathSelector!,
                RollingInterval = options.RollingInterval,
                RollingSizeKB = options.RollingSizeKB
            };
            optionSetter(rollingOptions);
            rollingOptions.InternalErrorLogger = writeFailure => Trace.WriteLine(writeFailure);

            var provider = new ZLoggerRollingFileLoggerProvider(rollingOptions);
            var providerDrain = new Lazy<Task>(() => provider.DisposeAsync().AsTask());
            return new MicrosoftLoggerImpl(provider.CreateLogger(typeof(QuareFenLoggerAdapter).FullName!), msLogLevel, () => providerDrain.Value);
        }

        Stream logStream;
        ZLoggerFileOptions zLoggerOptions;

        if (!string.IsNullOrEmpty(options.FileName))
        {
            zLoggerOptions = new ZLoggerFileOptions();

            optionSetter(zLoggerOptions);

            var logFilePath = options.FileName;

            // in case the directory does not exist, try to create it
            var dir = new FileInfo(logFilePath).Directory!;
            if (!dir.Exists)
            {
                dir.Create();
            }

            // Do not open this file via FileLogger instance, we use it directly here
            logStream = new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite, 1);
        }
        else
        {
            var rollingBySizeOptions = new ZLoggerRollingFileBySizeOptions();
            zLoggerOptions = rollingBySizeOptions;

            optionSetter(rollingBySizeOptions);

            // Values are copied onto the ZLogger options first so the stream is built from the
            // same settings the writer sees.
            rollingBySizeOptions.RollingFileName = options.RollingFileName;

            rollingBySizeOptions.RollingSizeKB = options.RollingSizeKB;
            rollingBySizeOptions.MaxSizeRollBackups = options.MaxSizeRollBackups;
            rollingBySizeOptions.PreserveLogFileNameExtension = options.PreserveLogFileNameExtension;

            logStream = new RollingFileBySizeStream(
                rollingBySizeOptions.RollingFileName,
                rollingBySizeOptions.RollingSizeKB,
                rollingBySizeOptions.MaxSizeRollBackups,
                rollingBySizeOptions.PreserveLogFileNameExtension,
                rollingBySizeOptions.FileShared);
        }

        // Route ZLogger's own internal writer failures to the .NET trace sink.
        zLoggerOptions.InternalErrorLogger = writeFailure => Trace.WriteLine(writeFailure);

        var streamWriter = new AsyncStreamLineMessageWriter(logStream, zLoggerOptions);

        // Uses the adapter's type name as the category for every entry from this logger.
        var logger = new ZLoggerLogger(typeof(QuareFenLoggerAdapter).FullName!, streamWriter, zLoggerOptions, null);

        // The writer is disposed exactly once; the drain task is shared through Lazy<Task>.
        var drain = new Lazy<Task>(() => streamWriter.DisposeAsync().AsTask());

        // The shutdown callback returns the same drain task on every call, so repeated shutdowns
        // await one disposal.
        return new MicrosoftLoggerImpl(logger, msLogLevel, () => drain.Value);
    }

    #region Internal Options

    private class ZLoggerBuilderOptions
    {
        public LogLevel MinimumLogLevel { get; set; }
        public string? FileName { get; set; }
        public string? RollingFileName { get; set; }
        public Func<DateTimeOffset, int, string>? FilePathSelector { get; set; }
        public RollingInterval RollingInterval { get; set; }
        /// <summary>
        /// Differs from the 512 * 1024 default on the rolling options class; this value wins when
        /// SetRollingSizeKB is not called.
        /// </summary>
        public int RollingSizeKB { get; set; } = 5120;
        public int MaxSizeRollBackups { get; set; } = LogFileNaming.MaxRollingBackups;
        public bool PreserveLogFileNameExtension { get; set; }
    }
    #endregion
}
