/*
 * Contract for a sink that writes log entries; every level method receives the behaviour to apply,
 * so the sink is handed its formatter and resolver on each call rather than holding them itself.
 */
using System;

namespace Solnetra.Logging
{
	/// <summary>
	/// Underlying implementation for a logger.
	/// </summary>
	public interface ILoggerImplementation
	{
		void Debug(LoggerBehaviour behaviour, object message);
		void Debug(LoggerBehaviour behaviour, object message, Exception exception);

		void Info(LoggerBehaviour behaviour, object message);
		void Info(LoggerBehaviour behaviour, object message, Exception exception);

		void Warn(LoggerBehaviour behaviour, object message);
		void Warn(LoggerBehaviour behaviour, object message, Exception exception);

		void Error(LoggerBehaviour behaviour, object message);
		void Error(LoggerBehaviour behaviour, object message, Exception exception);

		void Fatal(LoggerBehaviour behaviour, object message);
		void Fatal(LoggerBehaviour behaviour, object message, Exception exception);
	}
}
