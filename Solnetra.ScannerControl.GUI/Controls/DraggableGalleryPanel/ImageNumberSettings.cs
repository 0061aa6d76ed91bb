/*
 * Holds the appearance options for a boxed label drawn over gallery images: font, colours, border,
 * background, box size, position, and whether it is shown at all or only on hover. Every property
 * setter stores the new value and then invokes OnSettingChanged with this object as sender and
 * EventArgs.Empty, so a single handler can repaint after any change. Setters do not compare with
 * the old value, so assigning an unchanged value still raises the callback, and setting several
 * properties raises it once per property.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel
{
  public class ImageNumberSettings
  {
    /// <summary>
    /// Starts false, so nothing is drawn until Enabled is set; the other defaults give 14-point
    /// bold Arial text, black on white, in a 32 by 32 box at the bottom right with a 1-pixel dashed
    /// black border.
    /// </summary>
    private bool _enabled;
    private Font _font = new Font("Arial", 14, FontStyle.Bold);
    private DrawnElementPosition _position = DrawnElementPosition.BottomRight;
    private Size _rectangleSize = new Size(32, 32);

    private Color _fontColor = Color.Black;
    private Color _backgroundColor = Color.White;
    private Color _borderColor = Color.Black;

    private int _borderWidth = 1;
    private DashStyle _borderStyle = DashStyle.Dash;

    private bool _drawBorder = true;
    private bool _drawBackground = true;

    /// <summary>
    /// A plain delegate property rather than an event, so assigning it replaces any earlier
    /// handler; while it is null the setters only store their value.
    /// </summary>
    public EventHandler OnSettingChanged { get; set; }

    public ImageNumberSettings(EventHandler settingChangedHandler)
    {
      OnSettingChanged = settingChangedHandler;
    }

    public ImageNumberSettings() { }

    public bool Enabled
    {
      get => _enabled;
      set
      {
        _enabled = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public bool DrawBorder
    {
      get => _drawBorder;
      set
      {
        _drawBorder = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public bool DrawBackground
    {
      get => _drawBackground;
      set
      {
        _drawBackground = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public Font Font
    {
      get => _font;
      set
      {
        _font = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public DrawnElementPosition Position
    {
      get => _position;
      set
      {
        _position = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public Size RectangleSize
    {
      get => _rectangleSize;
      set
      {
        _rectangleSize = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public Color FontColor
    {
      get => _fontColor;
      set
      {
        _fontColor = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public Color BackgroundColor
    {
      get => _backgroundColor;
      set
      {
        _backgroundColor = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public Color BorderColor
    {
      get => _borderColor;
      set
      {
        _borderColor = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public int BorderWidth
    {
      get => _borderWidth;
      set
      {
        _borderWidth = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public DashStyle BorderStyle
    {
      get => _borderStyle;
      set
      {
        _borderStyle = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    private bool _drawOnlyOnHover = false;
    public bool DrawOnlyOnHover
    {
      get => _drawOnlyOnHover;
      set
      {
        _drawOnlyOnHover = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }
  }
}
