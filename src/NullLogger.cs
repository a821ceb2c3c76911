/*
 * Implements the logging contract with members that do nothing, for callers that need a logger but
 * want no output. IsEnabled returns false, and every LogDebug, LogInfo, LogWarn and LogError
 * overload, whether it takes an object, a string, an exception or an interpolated handler, has an
 * empty body.
 */
using System.Runtime.CompilerServices;
using QuareFen.Core.Contracts.Interfaces;

namespace QuareFen.Logging
{
    public class NullLogger : QuareFen.Core.Contracts.Interfaces.ILogger {
        /// <summary>
        /// Returns false for every level, so callers that test it first skip building their
        /// messages.
        /// </summary>
        public bool IsEnabled(QuareFen.Core.Contracts.Interfaces.LogLevel logLevel) { return false; }
        /// <summary>
        /// The arguments are ignored; nothing is read from the object.
        /// </summary>
        public void LogDebug(object message) {}
        public void LogDebug(object message, Exception exception) {}

        public void LogDebug(string message) { }

        public void LogDebug(Exception exception) { }

        public void LogDebug(string message, Exception exception) { }

        /// <summary>
        /// The compiler still builds the handler with this logger as its argument, since
        /// InterpolatedStringHandlerArgument("") names the receiver; the body then discards it.
        /// </summary>
        public void LogDebug([InterpolatedStringHandlerArgument("")] ref LogDebugInterpolatedStringHandler handler) { }

        public void LogDebug([InterpolatedStringHandlerArgument("")] ref LogDebugInterpolatedStringHandler handler, Exception exception) { }

        public void LogError(object message) {}
        public void LogError(object message, Exception exception) {}

        public void LogError(string message) { }
        public void LogError(Exception exception) { }
        public void LogError(string message, Exception exception) { }
        public void LogError([InterpolatedStringHandlerArgument("")] ref LogErrorInterpolatedStringHandler handler) { }
        public void LogError([InterpolatedStringHandlerArgument("")] ref LogErrorInterpolatedStringHandler handler, Exception exception) { }

        /// <summary>
        /// Info lists the exception overload before the plain one; declaration order has no effect
        /// on which overload is chosen.
        /// </summary>
        public void LogInfo(object message, Exception exception) {}
        public void LogInfo(object message) {}

        public void LogInfo(string message) { }

        public void LogInfo(Exception exception) { }

        public void LogInfo(string message, Exception exception) { }

        public void LogInfo([InterpolatedStringHandlerArgument("")] ref LogInfoInterpolatedStringHandler handler) { }

        public void LogInfo([InterpolatedStringHandlerArgument("")] ref LogInfoInterpolatedStringHandler handler, Exception exception) { }

        public void LogWarn(object message) {}
        public void LogWarn(object message, Exception exception) {}

        public void LogWarn(string message) { }

        public void LogWarn(Exception exception) { }

        public void LogWarn(string message, Exception exception) {}

        public void LogWarn([InterpolatedStringHandlerArgument("")] ref LogWarningInterpolatedStringHandler handler) { }

        /// <summary>
        /// Like every member here, the handler and the exception are dropped without output.
        /// </summary>
        public void LogWarn([InterpolatedStringHandlerArgument("")] ref LogWarningInterpolatedStringHandler handler, Exception exception) { }
    }
}
