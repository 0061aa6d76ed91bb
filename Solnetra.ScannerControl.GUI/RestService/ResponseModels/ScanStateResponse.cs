/*
 * Reply to start and status requests, carrying only the scan status.
 */
namespace Solnetra.ScannerControl.GUI.RestService.ResponseModels
{
  public class ScanStateResponse
  {
    public ScanStatus Status { get; set; }
  }
}
