/*
 * Passes the selected image indices to a delete handler, which may set Cancel.
 */
using System.Collections.Generic;

namespace Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel
{
  public class PanelImageDeleteArgs
  {
    public bool Cancel { get; set; }

    public IList<int> SelectedImageIndices { get; set; }
  }
}
