using System;

namespace Solnetra.Logging
{
	/// <summary>
	/// Formats an exception into a readable string.
	/// </summary>
	public interface IExceptionFormatter
	{
		/// <summary>
		/// Converts an exception into a readable string.
		/// </summary>
		string Format(Exception exception);
	}
}
