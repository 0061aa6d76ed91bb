/*
 * Defines the logging surface callers use: five severity levels, each with and without an
 * exception, plus read access to the global behaviour and to the sinks paired with their
 * behaviour.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solnetra.Logging
{
	/// <summary>
	/// Generic logger.
	/// </summary>
	public interface ILogger
	{
		LoggerBehaviour GlobalBehaviour { get; }
		ReadOnlyCollection<KeyValuePair<ILoggerImplementation, LoggerBehaviour>> Implementations { get; }

		void Debug(object message);
		void Debug(object message, Exception exception);

		void Info(object message);
		void Info(object message, Exception exception);

		void Warn(object message);
		void Warn(object message, Exception exception);

		void Error(object message);
		void Error(object message, Exception exception);

		void Fatal(object message);
		void Fatal(object message, Exception exception);
	}
}
