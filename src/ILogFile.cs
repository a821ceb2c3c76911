/*
 * Interface with one method, FlushAndClose, for finishing work with a log file.
 */
namespace QuareFen.Logging;

public interface ILogFile
{
    void FlushAndClose();
}
