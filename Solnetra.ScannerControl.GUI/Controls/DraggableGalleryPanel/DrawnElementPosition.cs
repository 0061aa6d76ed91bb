// ReSharper disable once CheckNamespace

namespace Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel
{
  /// <summary>
  /// Picks where the order-number box sits; undefined values fall to bottom right.
  /// </summary>
  public enum DrawnElementPosition
  {
    TopLeft,
    Top,
    TopRight,
    Right,
    BottomRight,
    Bottom,
    BottomLeft,
    Left
  }
}
