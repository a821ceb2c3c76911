/*
 * Exposes the current log path and the sequence of log paths, newest first.
 */
namespace QuareFen.Logging;

public interface ILogFilePathProvider
{
    string Path { get; }

    IEnumerable<string> GetPathsNewestFirst();
}
