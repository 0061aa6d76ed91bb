using System;

namespace Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel
{
  /// <summary>
  /// Records where a deleted image sat so restoring it can reuse its key and position.
  /// </summary>
  public class DeletedImageInfo
  {
    /// <summary>
    /// Key that is preserved if the image is returned back.
    /// </summary>
    public Guid Key { get; set; }

    /// <summary>
    /// Index of the deleted image that should be preserved.
    /// </summary>
    public int Index { get; set; }
  }
}
