/*
 * Serves the REST contract by passing each call straight to ScanController, which runs it on the
 * UI thread.
 */
using Solnetra.ScannerControl.GUI.RestService.ResponseModels;

namespace Solnetra.ScannerControl.GUI.RestService
{
  public class ScannerControlService : IScannerControlService
  {
    public ScanStateResponse StartScan() => ScanController.StartScan();

    public ScanStateResponse GetStatus() => ScanController.GetStatus();

    public ScanResultResponse CompleteScan(bool terminate) => ScanController.CompleteScan(terminate);
  }
}
