namespace Solnetra.Logging
{
	public static class LoggerExtensions
	{
		/// <summary>
		/// When using LoggerEx, unwrap exception AggregateExceptions while there's only one inner exception in the exception, that is, no multiple exceptions.
		/// </summary>
		public static ILoggerBehaviourBuilder StripSingleAggregateExceptions(this ILoggerBehaviourBuilder builder)
		{
			// Overrides only the resolver for one writer and leaves its formatter flag unchanged.
			builder.SetResolver(new StripSingleAggregateExceptions());
			return builder;
		}

		/// <summary>
		/// While using LoggerEx, unwrap exception AggregateExceptions while there's only one inner exception in the exception, that is, no multiple exceptions.
		/// </summary>
		public static ILoggerBuilder StripSingleAggregateExceptions(this ILoggerBuilder builder)
		{
			// Sets the global resolver, which every writer gets unless it set its own.
			builder.SetResolver(new StripSingleAggregateExceptions());
			return builder;
		}
	}
}
