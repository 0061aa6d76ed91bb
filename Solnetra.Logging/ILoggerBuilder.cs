/*
 * Fluent setup for a logger: global resolver and formatter, sinks added with or without their own
 * overrides, then Build to produce the logger.
 */
using System;

namespace Solnetra.Logging
{
	/// <summary>
	/// Builds a logger for use.
	/// </summary>
	public interface ILoggerBuilder
	{
		ILoggerBuilder SetResolver(IExceptionResolver resolver);
		ILoggerBuilder SetFormatter(IExceptionFormatter formatter);
		ILoggerBuilder UseImplementation(ILoggerImplementation implementation);
		ILoggerBuilder UseImplementation(Action<ILoggerBehaviourBuilder> behaviour, ILoggerImplementation implementation);
		ILogger Build();
	}
}
