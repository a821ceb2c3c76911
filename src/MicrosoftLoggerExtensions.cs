using System.Runtime.CompilerServices;
using QuareFen.Core.Contracts.Interfaces;
using ZLogger;

namespace QuareFen.Logging
{
    public static class MicrosoftLoggerExtensions
    {
        /// <summary>
        /// Converts a QuareFen LogLevel to a Microsoft LogLevel.
        /// </summary>
        /// <param name="level">The QuareFen log level to convert.</param>
        /// <returns>The corresponding Microsoft LogLevel.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Microsoft.Extensions.Logging.LogLevel ToMicrosoftLogLevel(this LogLevel level)
        {
            // A direct cast that relies on the two enums sharing numeric values; this method does
            // no mapping of its own.
            return (Microsoft.Extensions.Logging.LogLevel)level;
        }

        /// <summary>
        /// Converts a Microsoft LogLevel to a QuareFen LogLevel.
        /// </summary>
        /// <param name="microsoftLogLevel">The Microsoft log level to convert.</param>
        /// <returns>The corresponding QuareFen LogLevel.</returns>
        /// <exception cref="NotSupportedException">Thrown when the log level is not supported.</exception>
        public static LogLevel ToLogLevel(this Microsoft.Extensions.Logging.LogLevel microsoftLogLevel)
        {
            // Only the four levels this suite uses are mapped; Trace, Critical and None throw.
            return microsoftLogLevel switch
            {
                Microsoft.Extensions.Logging.LogLevel.Debug => LogLevel.Debug,
                Microsoft.Extensions.Logging.LogLevel.Information => LogLevel.Info,
                Microsoft.Extensions.Logging.LogLevel.Warning => LogLevel.Warning,
                Microsoft.Extensions.Logging.LogLevel.Error => LogLevel.Error,
                _ => throw new NotSupportedException($"LogLevel {microsoftLogLevel} is not supported.")
            };
        }
    }
}
