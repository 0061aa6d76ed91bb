using System;

namespace Solnetra.Logging
{
	/// <summary>
	/// Resolves an exception into a different exception, or returns the provided exception.
	/// </summary>
	public interface IExceptionResolver
	{
		/// <summary>
		/// Resolves an exception into a different exception, or returns the provided exception.
		/// </summary>
		Exception Resolve(Exception exception);
	}
}
