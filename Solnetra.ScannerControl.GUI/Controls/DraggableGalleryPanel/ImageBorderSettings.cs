/*
 * Holds the border options that each gallery image reads when it paints. By default the border is
 * on and drawn only on hover, as a 1-pixel dashed black line over a solid white one. Every setter
 * stores the value and then calls OnSettingChanged, even when the value has not changed, so a
 * listener can repaint. With the parameterless constructor the handler stays null, and no
 * notifications are sent until one is assigned.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

// ReSharper disable once CheckNamespace

namespace Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel
{
  public class ImageBorderSettings
  {
    private bool _enabled = true;
    private bool _drawOnlyOnHover = true;
    /// <summary>
    /// When true, the solid SecondaryColor line is drawn under the dashed PrimaryColor line.
    /// </summary>
    private bool _drawBorderBackground = true;
    private Color _primaryColor = Color.Black;
    private Color _secondaryColor = Color.White;
    private DashStyle _style = DashStyle.Dash;
    private int _width = 1;

    public ImageBorderSettings(EventHandler settingChangedHandler)
    {
      OnSettingChanged = settingChangedHandler;
    }

    public ImageBorderSettings()
    {
    }

    /// <summary>
    /// A plain delegate property rather than an event, so assigning it replaces any earlier
    /// listener instead of adding another.
    /// </summary>
    public EventHandler OnSettingChanged { get; set; }
    
    /// <summary>
    /// fires <see cref="OnSettingChanged"/>
    /// </summary>
    public bool Enabled
    {
      get { return _enabled; }
      set
      {
        _enabled = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public bool DrawBorderBackground
    {
      get { return _drawBorderBackground; }
      set
      {
        _drawBorderBackground = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public Color PrimaryColor
    {
      get { return _primaryColor; }
      set
      {
        _primaryColor = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public Color SecondaryColor
    {
      get { return _secondaryColor; }
      set
      {
        _secondaryColor = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public DashStyle Style
    {
      get { return _style; }
      set
      {
        _style = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public bool DrawOnlyOnHover
    {
      get { return _drawOnlyOnHover; }
      set
      {
        _drawOnlyOnHover = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public int Width
    {
      get { return _width; }
      set
      {
        _width = value;
        OnSettingChanged?.Invoke(this, EventArgs.Empty);
      }
    }
  }
}
