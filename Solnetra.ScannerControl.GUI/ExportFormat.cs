// ReSharper disable once CheckNamespace

namespace Solnetra.ScannerControl.GUI
{
  /// <summary>
  /// The file formats the scanned pages can be exported to.
  /// </summary>
  public enum ExportFormat
  {
    PDF,
    TIFF,
    JPEG
  }
}
