/*
 * Contract for one scanner, exposing its manufacturer and name plus blocking and task-based scan
 * calls that both return a ScanResult.
 */
using System.Threading.Tasks;
using System.Threading;
using Solnetra.ScannerControl.Interface.Models;

namespace Solnetra.ScannerControl.Interface
{
    public interface IScanner
    {
        string Manufacturer { get; }
        string Name { get; }
        /// <summary>
        /// By default the UI is allowed, quality is 100, and the token can never be cancelled.
        /// </summary>
        ScanResult Scan(bool noUI = false, int quality = 100, CancellationToken token = new CancellationToken());
        Task<ScanResult> ScanAsync(bool noUI = false, int quality = 100, CancellationToken token = new CancellationToken());

    }
}
