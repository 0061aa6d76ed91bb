/*
 * Represents one scanner found by TwainManager, holding its manufacturer and name. Both scan
 * methods forward to that manager with this scanner's name, so lookup, locking and error handling
 * all happen there.
 */
using System.Threading;
using System.Threading.Tasks;
using Solnetra.ScannerControl.Interface;
using Solnetra.ScannerControl.Interface.Models;

namespace Solnetra.ScannerControl.Twain
{
    internal class TwainScanner : IScanner
    {
        private readonly TwainManager _parentManager;
        
        public string Manufacturer { get; }
        public string Name { get; }

        internal TwainScanner(string manufacturer, string name, TwainManager parentManager)
        {
            Manufacturer = manufacturer;
            Name = name;
            _parentManager = parentManager;
        }
        
        public ScanResult Scan(bool noUI = false, int quality = 100, CancellationToken token = default)
        {
            // The source is looked up again by name on each scan, so a scanner that has since
            // disappeared fails there instead of here.
            return _parentManager.Scan(Name, noUI, quality, token);
        }

        
        public Task<ScanResult> ScanAsync(bool noUI = false, int quality = 100, CancellationToken token = default)
        {
            return _parentManager.ScanAsync(Name, noUI, quality, token);
        }
    }
}
