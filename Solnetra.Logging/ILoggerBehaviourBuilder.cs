/*
 * Fluent setters for one sink's exception resolver and formatter, returning the builder for
 * chaining.
 */
namespace Solnetra.Logging
{
	/// <summary>
	/// Builds a LoggerBehaviour.
	/// </summary>
	public interface ILoggerBehaviourBuilder
	{
		ILoggerBehaviourBuilder SetResolver(IExceptionResolver resolver);
		ILoggerBehaviourBuilder SetFormatter(IExceptionFormatter formatter);
	}
}
