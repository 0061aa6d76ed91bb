/*
 * Collects an optional formatter and resolver and turns them into a LoggerBehaviour whose flags
 * show which setters were called.
 */
namespace Solnetra.Logging
{
	/// <summary>
	/// Builds a LoggerBehaviour.
	/// </summary>
	public class LoggerBehaviourBuilder : ILoggerBehaviourBuilder
	{
		#region private fields
		IExceptionFormatter _formatter;
		IExceptionResolver _resolver;

		/// <summary>
		/// These stay false until the matching setter runs; passing null still sets the flag, so
		/// null then replaces the global value instead of inheriting it.
		/// </summary>
		bool _formatterIsSet;
		bool _resolverIsSet;
		#endregion

		public ILoggerBehaviourBuilder SetFormatter(IExceptionFormatter formatter)
		{
			_formatter = formatter;
			_formatterIsSet = true;
			return this;
		}

		public ILoggerBehaviourBuilder SetResolver(IExceptionResolver resolver)
		{
			_resolver = resolver;
			_resolverIsSet = true;
			return this;
		}

		public LoggerBehaviour ToBehaviour()
		{
			return new LoggerBehaviour(_formatter, _resolver, _formatterIsSet, _resolverIsSet);
		}
	}
}
