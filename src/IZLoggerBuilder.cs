using QuareFen.Core.Contracts.Interfaces;

namespace QuareFen.Logging;

public interface IZLoggerBuilder
{
    /// <summary>
    /// Throws InvalidOperationException when neither a file name, a rolling file name nor a file
    /// path selector is set.
    /// </summary>
    MicrosoftLoggerImpl Build();

    IZLoggerBuilder SetMinimumLevel(LogLevel logLevel);

    IZLoggerBuilder SetFileName(string fileName);

    IZLoggerBuilder SetRollingFileName(string fileName);

    /// <summary>
    /// Clears both file names, so Build writes to ZLogger's rolling file named by the selector unless
    /// a file or rolling name is set after this.
    /// </summary>
    IZLoggerBuilder SetFilePathSelector(Func<DateTimeOffset, int, string> filePathSelector);

    IZLoggerBuilder SetRollingSizeKB(int rollingSizeKB = 512 * 1024);

    IZLoggerBuilder SetMaxSizeRollBackups(int maxSizeRollBackups = LogFileNaming.MaxRollingBackups);

    IZLoggerBuilder SetPreserveLogFileNameExtension(bool preserveLogFileNameExtension = true);
}

public delegate void LogFileCreatedDelegate(FileLogger sender, string filePath);

public delegate void LoggerDelegate(string message);
