/*
 * Holds the log4net logger and an optional behaviour callback. Both setters return the same
 * instance, so calls can be chained.
 */
using System;
using log4net;

namespace Solnetra.Logging.log4net
{
    public class Log4NetLoggerOptions
    {
        public ILog Log { get; }

        public Action<ILoggerBehaviourBuilder> Behaviour { get; private set; }
        
        internal Log4NetLoggerOptions(ILog log)
        {
            Log = log;
        }

        public Log4NetLoggerOptions OverrideBehaviour(Action<ILoggerBehaviourBuilder> behaviour)
        {
            Behaviour = behaviour;
            return this;
        }

        public Log4NetLoggerOptions ConfigureFromXml()
        {
            // Loads XML configuration into this logger's repository using log4net's standard
            // configurator.
            global::log4net.Config.XmlConfigurator.Configure(Log.Logger.Repository);
            return this;
        }
    }
}
