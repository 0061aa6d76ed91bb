/*
 * Drives scanning through one NTwain session held for the manager's lifetime. Scan opens that
 * session and the named data source inside nested scopes, enables the source, and blocks on a
 * ScanningContext until pages arrive, an error occurs or the token is cancelled. GetScanners opens
 * the session only long enough to list its sources as TwainScanner objects that call back into
 * this manager. Unexpected exceptions are wrapped in ScannerManagerException, while ones already
 * of that type pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Solnetra.ScannerControl.Interface;
using Solnetra.ScannerControl.Interface.Models;
using Solnetra.ScannerControl.Twain.Exceptions;
using Solnetra.ScannerControl.Twain.Helpers;
using NTwain;
using NTwain.Data;

namespace Solnetra.ScannerControl.Twain
{
    public class TwainManager : IScannerManager
    {
        public const string UnderlyingApiName = "Twain";
        private readonly TwainSession _session;

        public TwainManager()
        {
            // The application identity is built from this assembly and declares the Image data
            // group.
            var appId = TWIdentity.CreateFromAssembly(DataGroups.Image, Assembly.GetExecutingAssembly());
            _session = new TwainSession(appId);
        }

        public ScanResult Scan(string scannerName, bool noUI = false, int quality = 100,
            CancellationToken token = default)
        {
            try
            {
                // The context is built before the session opens so its handlers are attached
                // before any state change or transfer can fire. The lock keeps a second scan from
                // sharing the session until this one has closed it.
                lock (_session)
                using (var scanningContext = new ScanningContext(_session, quality))
                using (_session.OpenInScope())
                {
                    // The first source whose name matches exactly is used; names are compared
                    // case-sensitively.
                    var dataSource = _session
                        .GetSources()
                        .FirstOrDefault(s => s.Name == scannerName);

                    if (dataSource == null)
                        throw new ScannerManagerException(
                            "Cannot find selected scanner source.");

                    using (dataSource.OpenInScope())
                    {
                        // The source is enabled non-modally and with no parent window handle; noUI
                        // picks whether the driver's own dialog is shown.
                        if (dataSource.Enable(noUI
                            ? SourceEnableMode.NoUI
                            : SourceEnableMode.ShowUI, false,
                            IntPtr.Zero) == ReturnCode.Failure)
                            throw new ScannerManagerException(
                                "Cannot enable selected scanner source.");

                        // Returning from inside the using blocks builds the result first, then
                        // disposes the data source, the session and finally the context, in that
                        // order.
                        return scanningContext.GetResult(token);
                    }
                }
            }
            catch (ScannerManagerException)
            {
                // Rethrowing as is keeps messages from the checks above from being wrapped a
                // second time.
                throw;
            }
            catch (Exception e)
            {
                throw new ScannerManagerException(e);
            }
        }

        public Task<ScanResult> ScanAsync(string scannerName, bool noUI = false, int quality = 100,
            CancellationToken token = default)
        {
            // Runs the blocking Scan on a task; a token cancelled before the task starts leaves
            // the task cancelled without scanning.
            return Task.Factory.StartNew(() => Scan(scannerName, noUI, quality, token), token);
        }
        
        public IScanner GetScanner(string scannerName)
        {
            // Opens the session and lists all sources; returns null when no name matches.
            return GetScanners().FirstOrDefault(x => x.Name == scannerName);
        }

        public IEnumerable<IScanner> GetScanners()
        {
            try
            {
                // ToArray runs the query while the session is still open; a lazy Select would be
                // evaluated only after the scope had closed it.
                using (_session.OpenInScope())
                    return _session
                        .GetSources()
                        .Select(x => new TwainScanner(x.Manufacturer, x.Name, this))
                        .ToArray();
            }
            catch (ScannerManagerException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ScannerManagerException(e);
            }
        }
    }
}
