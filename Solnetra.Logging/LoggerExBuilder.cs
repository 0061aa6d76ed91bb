/*
 * Accumulates global defaults and an ordered list of sinks, then hands both to LoggerEx, which
 * merges each sink's behaviour with the defaults.
 */
using System;
using System.Collections.Generic;

namespace Solnetra.Logging
{
	public class LoggerExBuilder : ILoggerBuilder
	{
		#region private fields
		LoggerBehaviourBuilder _behaviourBuilder = new LoggerBehaviourBuilder();
		List<KeyValuePair<ILoggerImplementation, LoggerBehaviour>> _implementations = new List<KeyValuePair<ILoggerImplementation, LoggerBehaviour>>();
		#endregion

		public ILogger Build()
		{
			// The global behaviour is built only here, so setter calls made before Build apply to
			// every sink, whenever it was added.
			return new LoggerEx(_implementations, _behaviourBuilder.ToBehaviour());
		}

		public ILoggerBuilder SetFormatter(IExceptionFormatter formatter)
		{
			_behaviourBuilder.SetFormatter(formatter);
			return this;
		}

		public ILoggerBuilder SetResolver(IExceptionResolver resolver)
		{
			_behaviourBuilder.SetResolver(resolver);
			return this;
		}

		public ILoggerBuilder UseImplementation(ILoggerImplementation implementation)
		{
			// Both flags false, so this sink takes formatter and resolver from the global
			// behaviour.
			_implementations.Add(new KeyValuePair<ILoggerImplementation, LoggerBehaviour>(implementation, new LoggerBehaviour(null, null, false, false)));
			return this;
		}

		public ILoggerBuilder UseImplementation(Action<ILoggerBehaviourBuilder> behaviour, ILoggerImplementation implementation)
		{
			LoggerBehaviourBuilder behaviourBuilder = new LoggerBehaviourBuilder();

			// A null action gives the same result as the overload without one.
			if (behaviour != null)
			{
				behaviour(behaviourBuilder);
			}

			_implementations.Add(new KeyValuePair<ILoggerImplementation, LoggerBehaviour>(implementation, behaviourBuilder.ToBehaviour()));
			return this;
		}
	}
}
