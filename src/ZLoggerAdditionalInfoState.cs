/*
 * Pairs a log message with the id of the thread that logged it. ZLoggerBuilder's prefix formatter
 * reads that id back to print it.
 */
using ZLogger;

namespace QuareFen.Logging;

internal readonly struct ZLoggerAdditionalInfoState : IZLoggerAdditionalInfo
{
    public readonly string Message;
    private readonly int threadId;

    public ZLoggerAdditionalInfoState(string message, int threadId)
    {
        this.Message = message;
        this.threadId = threadId;
    }

    public (object? Context, string? MemberName, string? FilePath, int LineNumber) GetAdditionalInfo()
    {
        // Only the thread context is supplied. Member name, file path and line number stay empty
        // or zero.
        return (new ZLoggerLogInfoContext(threadId), null, null, 0);
    }
}

internal readonly struct ZLoggerLogInfoContext
{
    public readonly int ThreadId;

    public ZLoggerLogInfoContext(int threadId)
    {
        this.ThreadId = threadId;
    }
}
