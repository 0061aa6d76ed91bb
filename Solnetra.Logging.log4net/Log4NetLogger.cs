/*
 * Adapts the logging library's logger interface onto a log4net ILog. Each level method sends the
 * matching log4net method into ProcessMessage, which can rewrite the exception before the call.
 * The extension method builds the options, lets the caller adjust them, and then registers the
 * logger together with the chosen behaviour.
 */
using System;
using global::log4net;
using System.Text;

namespace Solnetra.Logging.log4net
{
    public class Log4NetLogger : ILoggerImplementation
    {
        public ILog Log { get; }

        internal Log4NetLogger(Log4NetLoggerOptions options)
        {
            Log = options.Log;
        }

        public void Debug(LoggerBehaviour behaviour, object message) => ProcessMessage(Log.Debug, behaviour, message, null);
        public void Debug(LoggerBehaviour behaviour, object message, Exception exception) => ProcessMessage(Log.Debug, behaviour, message, exception);

        public void Info(LoggerBehaviour behaviour, object message) => ProcessMessage(Log.Info, behaviour, message, null);
        public void Info(LoggerBehaviour behaviour, object message, Exception exception) => ProcessMessage(Log.Info, behaviour, message, exception);

        public void Warn(LoggerBehaviour behaviour, object message) => ProcessMessage(Log.Warn, behaviour, message, null);
        public void Warn(LoggerBehaviour behaviour, object message, Exception exception) => ProcessMessage(Log.Warn, behaviour, message, exception);

        public void Error(LoggerBehaviour behaviour, object message) => ProcessMessage(Log.Error, behaviour, message, null);
        public void Error(LoggerBehaviour behaviour, object message, Exception exception) => ProcessMessage(Log.Error, behaviour, message, exception);

        public void Fatal(LoggerBehaviour behaviour, object message) => ProcessMessage(Log.Fatal, behaviour, message, null);
        public void Fatal(LoggerBehaviour behaviour, object message, Exception exception) => ProcessMessage(Log.Fatal, behaviour, message, exception);
        
        /// <summary>
        /// The resolver runs before the formatter, so the formatter sees the resolved exception. If
        /// either step throws, the failure is logged as a warning and the value from the step
        /// before is kept.
        /// </summary>
        private void ProcessMessage(Action<object, Exception> action, LoggerBehaviour behaviour, object message, Exception exception)
        {
            IExceptionResolver resolver = behaviour.Resolver;
            IExceptionFormatter formatter = behaviour.Formatter;
            
            object processedMessage = message;
            Exception processedException = exception;

            // With no exception, both resolver and formatter are skipped and the message passes
            // through unchanged.
            if (!(processedException is null))
            {
                if (!(resolver is null))
                {
                    try { processedException = resolver.Resolve(processedException); }
                    catch (Exception e) { Log.Warn("Error when resolving exception.", e); }
                }

                if (!(formatter is null))
                {
                    try
                    {
                        string format = formatter.Format(processedException);

                        var builder = new StringBuilder();
                        // A null message gives an empty first line, so the text then starts with
                        // the "Exception:" header.
                        builder.AppendLine(message?.ToString());
                        builder.AppendLine("Exception:");
                        builder.AppendLine(format);

                        processedMessage = builder.ToString();
                        // The exception now lives only in the text. Passing null keeps log4net
                        // from rendering it a second time.
                        processedException = null;
                    }
                    catch (Exception e) { Log.Warn("Error when serializing exception.", e); }
                }
            }

            action.Invoke(processedMessage, processedException);
        }
    }

    public static class Log4NetLoggerExtensions
    {
        public static ILoggerBuilder UseLog4Net(
            this ILoggerBuilder builder,
            Action<Log4NetLoggerOptions> options)
        {
            // Takes the logger named "default" from the repository of the assembly that called
            // UseLog4Net.
            var log4NetOptions = new Log4NetLoggerOptions(LogManager.GetLogger(System.Reflection.Assembly.GetCallingAssembly(), "default"));

            // A null callback is allowed. Behaviour then stays null and is passed on as null.
            options?.Invoke(log4NetOptions);
            
            return builder.UseImplementation(log4NetOptions.Behaviour, new Log4NetLogger(log4NetOptions));
        }
    }
}
