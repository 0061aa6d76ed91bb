/*
 * Contract for finding a scanner by name or listing all of them, and for scanning through a named
 * scanner with the same options IScanner takes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Solnetra.ScannerControl.Interface.Models;

namespace Solnetra.ScannerControl.Interface
{
    public interface IScannerManager
    {
        /// <summary>
        /// default(CancellationToken) is the same non-cancellable token that IScanner's defaults
        /// use.
        /// </summary>
        ScanResult Scan(string scannerName, bool noUI = false, int quality = 100, CancellationToken token = default(CancellationToken));
        Task<ScanResult> ScanAsync(string scannerName, bool noUI = false, int quality = 100, CancellationToken token = default(CancellationToken));

        IScanner GetScanner(string scannerName);
        IEnumerable<IScanner> GetScanners();
    }
}
