/*
 * Rolling-by-size settings that ZLoggerBuilder fills from its own options, overriding these
 * defaults, and passes to RollingFileBySizeStream.
 */
using ZLogger.Providers;

namespace QuareFen.Logging;

public sealed class ZLoggerRollingFileBySizeOptions : ZLoggerFileOptions
{
    public string? RollingFileName { get; set; }

    public int RollingSizeKB { get; set; } = 512 * 1024;

    public int MaxSizeRollBackups { get; set; } = LogFileNaming.MaxRollingBackups;

    public bool PreserveLogFileNameExtension { get; set; }
}
