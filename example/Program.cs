using QuareFen.Core.Contracts.Interfaces;
using QuareFen.Logging;

// Writes with both halves of the library into a folder "logs" under the working directory.
string logDir = Path.Combine(Environment.CurrentDirectory, "logs");
Directory.CreateDirectory(logDir);

// The static registry: every Log call at Info or above reaches the console and a plain file.
var fileLogger = new FileLogger(linesLimit: 100);
fileLogger.Open(Path.Combine(logDir, "registry.txt"));
LoggersRegistry.RegisterLogger(LogLevel.Info, Console.WriteLine);
LoggersRegistry.RegisterLogger(LogLevel.Info, fileLogger.WriteLine);

int jobs = 3;
Log.WriteRelease("Example", "started");
Log.WriteError("Example", $"{jobs} jobs failed", new InvalidOperationException("disk full"));

// The ZLogger file, rolled by size, behind the program's ILogger.
MicrosoftLoggerImpl zLogger = new LoggerFactory().CreateZLogger(b => b
    .SetRollingFileName(Path.Combine(logDir, "app.log"))
    .SetRollingSizeKB(64));
ILogger logger = new QuareFenLoggerAdapter(zLogger);
logger.LogInfo($"{jobs} jobs queued");
logger.LogWarn("queue is slow");

zLogger.FlushAndClose();
Console.WriteLine($"Log files are in {logDir}");
