namespace QuareFen.Core.Contracts.Interfaces;

/// <summary>
/// Severity of a log entry. The numbers equal those of Microsoft.Extensions.Logging.LogLevel, so a
/// level converts to Microsoft's by a plain cast.
/// </summary>
public enum LogLevel
{
    /// <summary>
    /// Detail for developers; Microsoft's Debug.
    /// </summary>
    Debug = 1,

    /// <summary>
    /// Normal operation; Microsoft's Information.
    /// </summary>
    Info = 2,

    /// <summary>
    /// Something unexpected that the program survives; Microsoft's Warning.
    /// </summary>
    Warning = 3,

    /// <summary>
    /// A failure; Microsoft's Error.
    /// </summary>
    Error = 4
}
