/*
 * Wraps opening a TWAIN session or data source in IDisposable scopes, so a using block opens it on
 * entry and closes it on exit.
 */
using System;
using NTwain;

namespace Solnetra.ScannerControl.Twain.Helpers
{
    internal static class Extensions
    {
        internal static IDisposable OpenInScope(this TwainSession session)
        {
            return new OpenedTwainSessionScope(session);
        }
        
        internal static IDisposable OpenInScope(this DataSource dataSource)
        {
            return new OpenedDataSourceScope(dataSource);
        }
    }
}
