/*
 * Builds a MicrosoftLoggerImpl by letting a caller configure a fresh ZLoggerBuilder; the factory
 * instance holds no state.
 */
using ZLogger;

namespace QuareFen.Logging
{
    public class LoggerFactory
    {
        public LoggerFactory()
        {
            
        }
    }

    public static class LoggerFactoryExtensions
    {
        public static MicrosoftLoggerImpl CreateZLogger(this LoggerFactory loggerFactory, Action<IZLoggerBuilder> action)
        {
            IZLoggerBuilder currentBuilder = new ZLoggerBuilder();
            // The callback must finish configuring the builder before Build runs.
            action(currentBuilder);
            return currentBuilder.Build();
        }
    }
}
