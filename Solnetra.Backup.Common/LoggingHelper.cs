/*
 * Gives the whole program one shared logger behind static methods. Each method passes its message
 * and optional exception to the matching level.
 */
using System;
using Solnetra.Logging;
using Solnetra.Logging.JsonFormatters;
using Solnetra.Logging.log4net;

namespace Solnetra.Backup.Common
{
    public static class LoggingHelper
    {
        private static readonly ILogger _logger;

        /// <summary>
        /// The static constructor runs once, before the first call, so every method uses the same
        /// logger. If building it throws, each later call fails with TypeInitializationException.
        /// </summary>
        static LoggingHelper()
        {
            _logger = LoggerEx.GetBuilder()
                .StripSingleAggregateExceptions()
                .FormatExceptionsAsJson()
                .UseLog4Net(x =>
                {
                    x.ConfigureFromXml();
                })
                .Build();
        }
        
        public static void Fatal(object message, Exception exception = null)
        {
            _logger.Fatal(message, exception);
        }

        public static void Error(object message, Exception exception = null)
        {
            _logger.Error(message, exception);
        }

        public static void Warn(object message, Exception exception = null)
        {
            _logger.Warn(message, exception);
        }

        public static void Debug(object message, Exception exception = null)
        {
            _logger.Debug(message, exception);
        }

        public static void Info(object message, Exception exception = null)
        {
            _logger.Info(message, exception);
        }
    }
}
