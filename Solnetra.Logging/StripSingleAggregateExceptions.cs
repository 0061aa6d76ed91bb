using System;

namespace Solnetra.Logging
{
	/// <summary>
	/// Resolves exceptions by unwrapping AggregateExceptions while there are no multiple exceptions in an aggregate exception.
	/// </summary>
	public class StripSingleAggregateExceptions: IExceptionResolver
	{
		public Exception Resolve(Exception exception)
		{
			// A null exception or any non-aggregate ends the loop, and so does an aggregate with
			// zero or several inner exceptions. Nested single wrappers are all removed.
			while (((exception as AggregateException)?.InnerExceptions.Count) == 1)
			{
				exception = exception.InnerException;
			}

			return exception;
		}
	}
}
