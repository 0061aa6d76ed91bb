/*
 * Sends each log call to a fixed list of sinks, each paired with a behaviour merged from its own
 * settings and the logger-wide defaults. The merge happens once, at construction: for formatter
 * and resolver separately, the sink's value wins when its flag is set, otherwise the global one is
 * used. Every level method walks the sinks in the order they were added and ignores any exception
 * a sink throws, so one failing sink neither stops later ones nor reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Solnetra.Logging
{
	public class LoggerEx : ILogger
	{
		#region public properties
		public LoggerBehaviour GlobalBehaviour { get; }
		public ReadOnlyCollection<KeyValuePair<ILoggerImplementation, LoggerBehaviour>> Implementations { get; }
		#endregion

		#region constructors
		internal LoggerEx(IEnumerable<KeyValuePair<ILoggerImplementation, LoggerBehaviour>> implementations, LoggerBehaviour globalBehaviour)
		{
			GlobalBehaviour = globalBehaviour;

			// ToList copies the input, so sinks added to a builder afterwards don't appear here;
			// the stored behaviours are already merged, so no fallback happens at call time.
			Implementations = implementations.Select(x => new KeyValuePair<ILoggerImplementation, LoggerBehaviour>(x.Key, GetBehaviour(globalBehaviour, x.Value))).ToList().AsReadOnly();
		}
		#endregion

		#region public methods
		/// <summary>
		/// Each call returns a new, independent builder.
		/// </summary>
		public static ILoggerBuilder GetBuilder()
		{
			return new LoggerExBuilder();
		}

		public void Debug(object message)
		{
			foreach (var implementation in Implementations)
			{
				// The empty catch keeps a throwing sink from skipping the remaining sinks; every
				// level method below repeats this pattern.
				try
				{
					implementation.Key.Debug(implementation.Value, message);
				}
				catch { }
			}
		}

		public void Debug(object message, Exception exception)
		{
			foreach (var implementation in Implementations)
			{
				try
				{
					implementation.Key.Debug(implementation.Value, message, exception);
				}
				catch { }
			}
		}

		public void Error(object message)
		{
			foreach (var implementation in Implementations)
			{
				try
				{
					implementation.Key.Error(implementation.Value, message);
				}
				catch { }
			}
		}

		public void Error(object message, Exception exception)
		{
			foreach (var implementation in Implementations)
			{
				try
				{
					implementation.Key.Error(implementation.Value, message, exception);
				}
				catch { }
			}
		}

		public void Fatal(object message)
		{
			foreach (var implementation in Implementations)
			{
				try
				{
					implementation.Key.Fatal(implementation.Value, message);
				}
				catch { }
			}
		}

		public void Fatal(object message, Exception exception)
		{
			foreach (var implementation in Implementations)
			{
				try
				{
					implementation.Key.Fatal(implementation.Value, message, exception);
				}
				catch { }
			}
		}

		public void Info(object message)
		{
			foreach (var implementation in Implementations)
			{
				try
				{
					implementation.Key.Info(implementation.Value, message);
				}
				catch { }
			}
		}

		public void Info(object message, Exception exception)
		{
			foreach (var implementation in Implementations)
			{
				try
				{
					implementation.Key.Info(implementation.Value, message, exception);
				}
				catch { }
			}
		}

		public void Warn(object message)
		{
			foreach (var implementation in Implementations)
			{
				try
				{
					implementation.Key.Warn(implementation.Value, message);
				}
				catch { }
			}
		}

		public void Warn(object message, Exception exception)
		{
			foreach (var implementation in Implementations)
			{
				try
				{
					implementation.Key.Warn(implementation.Value, message, exception);
				}
				catch { }
			}
		}
		#endregion

		#region private methods
		/// <summary>
		/// Example: global has formatter G and resolver R, the sink set only formatter F, so the
		/// result is (F, R), with both flags marked set.
		/// </summary>
		private LoggerBehaviour GetBehaviour(LoggerBehaviour globalBehaviour, LoggerBehaviour localBehaviour)
		{
			return new LoggerBehaviour
			(
				localBehaviour.FormatterIsSet ? localBehaviour.Formatter : globalBehaviour.Formatter,
				localBehaviour.ResolverIsSet ? localBehaviour.Resolver : globalBehaviour.Resolver
			);
		}
		#endregion
	}
}
