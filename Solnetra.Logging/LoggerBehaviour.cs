/*
 * Immutable pair of exception formatter and resolver, with flags recording whether each was
 * explicitly chosen.
 */
namespace Solnetra.Logging
{
	public class LoggerBehaviour
	{
		public IExceptionFormatter Formatter { get; }
		public IExceptionResolver Resolver { get; }

		/// <summary>
		/// A false flag makes LoggerEx use the global value instead; the public constructor marks
		/// both as set, even for null arguments.
		/// </summary>
		internal bool FormatterIsSet { get; }
		internal bool ResolverIsSet { get; }

		public LoggerBehaviour(IExceptionFormatter formatter, IExceptionResolver resolver)
			: this(formatter, resolver, true, true)
		{
		}

		internal LoggerBehaviour(IExceptionFormatter formatter, IExceptionResolver resolver, bool formatterIsSet, bool resolverIsSet)
		{
			Formatter = formatter;
			Resolver = resolver;

			FormatterIsSet = formatterIsSet;
			ResolverIsSet = resolverIsSet;
		}
	}
}
