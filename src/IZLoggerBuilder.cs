using QuareFen.Core.Contracts.Interfaces;

namespace QuareFen.Logging;

public interface IZLoggerBuilder
{
    /// <summary>
    /// Throws InvalidOperationException when neither a file name nor a rolling file name is set.
    /// </summary>
    MicrosoftLoggerImpl Build();

    IZLoggerBuilder SetMinimumLevel(LogLevel logLevel);

    IZLoggerBuilder SetFileName(string fileName);

    IZLoggerBuilder SetRollingFileName(string fileName);

    /// <summary>
    /// Clears both file names, so a file or rolling name must be set after this before Build.
    /// </summary>
    IZLoggerBuilder SetFilePathSelector(Func<DateTimeOffset, int, string> filePathSelector);

    IZLoggerBuilder SetRollingSizeKB(int rollingSizeKB = 512 * 1024);

    IZLoggerBuilder SetMaxSizeRollBackups(int maxSizeRollBackups = 10);

    IZLoggerBuilder SetPreserveLogFileNameExtension(bool preserveLogFileNameExtension = true);
}

public delegate void LogFileCreatedDelegate(FileLogger sender, string filePath);

public delegate void LoggerDelegate(string message);
