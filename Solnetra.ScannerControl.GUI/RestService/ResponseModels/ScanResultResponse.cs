namespace Solnetra.ScannerControl.GUI.RestService.ResponseModels
{
  public class ScanResultResponse
  {
    public ScanResultState State { get; set; }

    /// <summary>
    /// For a file: its name and its bytes as base64.
    /// </summary>
    public string FileName { get; set; }
    public string Content { get; set; }

    /// <summary>
    /// For an error: its text.
    /// </summary>
    public string Error { get; set; }
  }
}
