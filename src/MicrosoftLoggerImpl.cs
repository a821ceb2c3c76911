using Microsoft.Extensions.Logging;

namespace QuareFen.Logging
{
    /// <summary>
    /// A logger implementation that wraps Microsoft.Extensions.Logging.ILogger to provide logging functionality
    /// with level filtering and cleanup capabilities.
    /// </summary>
    public class MicrosoftLoggerImpl : Microsoft.Extensions.Logging.ILogger, ILogFile, IDisposable
    {
        /// <summary>
        /// Filters by its own minimum level before the wrapped logger checks its own, so a message
        /// must pass both.
        /// </summary>
        private readonly Microsoft.Extensions.Logging.ILogger logger;

        /// <summary>
        /// The minimum log level that will be processed by this logger implementation.
        /// Messages below this level will be filtered out regardless of the underlying logger's settings.
        /// </summary>
        private readonly Microsoft.Extensions.Logging.LogLevel minimumLogLevel;
        
        private readonly Func<Task> drainAndClose;

        private bool disposed;

        /// <summary>
        /// Bounds how long shutdown waits; when the timeout runs out, any entries still pending may
        /// not be written.
        /// </summary>
        private static readonly TimeSpan FlushAndCloseTimeout = TimeSpan.FromSeconds(2);

        /// <summary>
        /// Initializes a new instance of the MicrosoftLoggerImpl class.
        /// </summary>
        /// <param name="logger">The underlying Microsoft.Extensions.Logging.ILogger instance to wrap.</param>
        /// <param name="logLevel">The minimum log level that this logger implementation will process.
        /// Messages with log levels lower than this value will be filtered out.</param>
        /// <param name="drainAndClose">The function that drains pending log entries and closes the underlying logging resources.</param>
        public MicrosoftLoggerImpl(Microsoft.Extensions.Logging.ILogger logger, Microsoft.Extensions.Logging.LogLevel logLevel, Func<Task> drainAndClose)
        {
            this.logger = logger;
            this.minimumLogLevel = logLevel;
            this.drainAndClose = drainAndClose;
        }
        
        /// <summary>
        /// Flushes any pending asynchronous log processing and closes the underlying logging resources.
        /// This method should be called before application termination to ensure all log messages
        /// are properly written to their destinations.
        /// </summary>
        public void FlushAndClose()
        {
            // The timeout result is ignored and disposed is not set, so the instance can still be
            // used afterwards.
            drainAndClose().Wait(FlushAndCloseTimeout);
        }
        
        /// <inheritdoc />
        public void Log<TState>(Microsoft.Extensions.Logging.LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            VerifyNotDisposed();
            if (!IsEnabled(logLevel))
            {
                return;
            }
            
            logger.Log(logLevel, eventId, state, exception, formatter);
        }

        /// <inheritdoc />
        public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel)
        {
            VerifyNotDisposed();

            // The minimum level is tested first, so the wrapped logger is not asked about levels
            // this wrapper rejects.
            return minimumLogLevel <= logLevel && logger.IsEnabled(logLevel);
        }

        /// <inheritdoc />
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull
        {
            VerifyNotDisposed();
            
            return logger.BeginScope(state);
        }

        private void VerifyNotDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            // Convert async operation to synchronous for IDisposable compatibility
            drainAndClose().GetAwaiter().GetResult();
            // Set only after a successful drain; if draining throws, a later Dispose tries again.
            disposed = true;
        }
    }
}
