/*
 * An animation effect that resizes a control's bounds around the centre of a fixed rectangle,
 * between 80 and 100 percent; the animator reads the minimum, maximum and current values and calls
 * SetValue at each step.
 */
using System.Drawing;
using System.Windows.Forms;
using VisualEffects;
using VisualEffects.Animations.Effects;

namespace Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel
{
  public class ScaleGrabEffect : IEffect
  {
    private Rectangle _originalRectangle;
    private int _minScalePercent = 80;
    private int _maxScalePercent = 100;
    private int _scalePercent = 100;

    public ScaleGrabEffect(Rectangle originalRectangleToScale)
    {
      _originalRectangle = originalRectangleToScale;
    }

    public EffectInteractions Interaction => EffectInteractions.BOUNDS;

    public int GetCurrentValue(Control control)
    {
      return _scalePercent;
    }

    public int GetMaximumValue(Control control)
    {
      return _maxScalePercent;
    }

    public int GetMinimumValue(Control control)
    {
      return _minScalePercent;
    }

    public void SetValue(Control control, int originalValue, int valueToReach, int newValue)
    {
      _scalePercent = newValue;

      // The offset is half the size change on each axis and is negative when shrinking: a 200 by
      // 100 rectangle at 80 percent gives (160-200)/2 = -20 and (80-100)/2 = -10, and inflating by
      // that yields 160 by 80 with the same centre.
      var offset = new Size((int)((_originalRectangle.Width * _scalePercent / 100f - _originalRectangle.Width) / 2f), (int)((_originalRectangle.Height * _scalePercent / 100f - _originalRectangle.Height) / 2f));
      var scaled = new Rectangle(_originalRectangle.Location, _originalRectangle.Size);
      scaled.Inflate(offset);

      control.Bounds = scaled;

      var pictureBox = control as PictureBox;
      pictureBox?.Refresh();
    }
  }
}
