/*
 * Wraps one gallery preview in a double-buffered PictureBox that is placed on the parent panel,
 * sends its mouse input to the panel's handlers along with itself, and tracks whether the pointer
 * is over it. Each paint can draw a border and a 1-based order-number box. Both are set up through
 * the parent panel's ImageBorderSettings and OrderNumberSettings, and either can be limited to
 * hover; the Hovered setter repaints only when one of them is. Rotation changes the Preview image
 * in place and then reassigns it to the PictureBox so the change shows.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel
{
  public class GalleryPanelImage
  {
    /// <summary>
    /// Backing field for Hovered, so the setter can ignore repeated enter or leave events.
    /// </summary>
    private bool _hovered;

    public GalleryPanelImage(DraggableGalleryPanel parentPanel, int orderNum, Guid key, Image preview)
    {
      OrderNumber = orderNum;
      Preview = preview;
      ParentPanel = parentPanel;
      Key = key;

      // Sized to the preview's pixel size; setting Parent adds the box to the panel's controls,
      // and Zoom keeps the aspect ratio if the box is resized later.
      PictureBox = new PictureBox
      {
        Size = new Size(Preview.Width, Preview.Height),
        Image = Preview,
        Parent = parentPanel,
        BorderStyle = BorderStyle.None,
        SizeMode = PictureBoxSizeMode.Zoom
      };

      // Each handler passes this item as well as the PictureBox sender, so the panel knows which
      // gallery entry is being dragged or clicked.
      PictureBox.MouseDown += (sender, e) => parentPanel.Picture_MouseDown(this, sender, e);
      PictureBox.MouseMove += (sender, e) => parentPanel.Picture_MouseMove(this, sender, e);
      PictureBox.MouseUp += (sender, e) => parentPanel.Picture_MouseUp(this, sender, e);
      PictureBox.MouseDoubleClick += (sender, e) => parentPanel.Picture_MouseDoubleClick(this, sender, e);

      // Hover changes go through the Hovered setter, which decides whether a repaint is needed.
      PictureBox.MouseEnter += (sender, e) => Hovered = true;
      PictureBox.MouseLeave += (sender, e) => Hovered = false;

      PictureBox.Paint += PictureBoxOnPaint;

      //reduces flickering: Double Buffered PictureBox
      typeof(PictureBox).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, PictureBox, new object[] { true });
    }

    /// <summary>
    /// Picturebox will be available after Picturebox has been painted once (even if set to invisible). Initial painting event is fired after Form has been shown
    /// </summary>
    private void PictureBoxOnPaint(object sender, PaintEventArgs e)
    {
      if (ParentPanel.ImageBorderSettings.Enabled && (Hovered || !ParentPanel.ImageBorderSettings.DrawOnlyOnHover))
      {
        Rectangle rectangle = ((PictureBox) sender).ClientRectangle;
        // DrawRectangle covers one pixel more than the width and height, so the rectangle is
        // shrunk by one to keep the right and bottom edges visible; a 100x80 client area gives an
        // outline over pixels 0..99 and 0..79.
        rectangle = new Rectangle(rectangle.Location, new Size(rectangle.Width - 1, rectangle.Height - 1));
        Pen borderPen = new Pen(ParentPanel.ImageBorderSettings.PrimaryColor, ParentPanel.ImageBorderSettings.Width)
                        {
                          DashStyle = ParentPanel.ImageBorderSettings.Style
                        };

        Pen backgroundBorderPen = new Pen(ParentPanel.ImageBorderSettings.SecondaryColor, ParentPanel.ImageBorderSettings.Width);

        // The solid secondary line is drawn first, so the gaps in the dashed primary line show the
        // secondary colour.
        if (ParentPanel.ImageBorderSettings.DrawBorderBackground)
        {
          e.Graphics.DrawRectangle(backgroundBorderPen, rectangle);
        }

        e.Graphics.DrawRectangle(borderPen, rectangle);
        borderPen.Dispose();
        backgroundBorderPen.Dispose();
      }

      if (ParentPanel.OrderNumberSettings.Enabled && (Hovered || !ParentPanel.OrderNumberSettings.DrawOnlyOnHover))
      {
        Font numberFont = ParentPanel.OrderNumberSettings.Font;
        // OrderNumber is zero-based, so order 0 is shown as "1".
        string number = (OrderNumber + 1).ToString();
        SizeF textSize = e.Graphics.MeasureString(number, numberFont);

        Size desiredSize = ParentPanel.OrderNumberSettings.RectangleSize;
        Rectangle parentRectangle = ((PictureBox) sender).ClientRectangle;

        Rectangle drawnRect = GetPositionedRectangle(parentRectangle, desiredSize, ParentPanel.OrderNumberSettings.Position);

        // Slack between the box and the text; a negative value means the text overflows on that
        // axis.
        float width = drawnRect.Width - textSize.Width;
        float height = drawnRect.Height - textSize.Height;

        // Shrinks the font by half a point until the text fits or the size drops below 1, so very
        // small boxes can still end up with text that overflows.
        while (((width < 0) || (height < 0)) && numberFont.Size >= 1)
        {
          var smallerFont = new Font(numberFont.Name, numberFont.Size - 0.5f, numberFont.Style);
          // Only the fonts made here are disposed; the settings' font stays in use.
          if (numberFont != ParentPanel.OrderNumberSettings.Font)
            numberFont.Dispose();
          numberFont = smallerFont;
          textSize = e.Graphics.MeasureString(number, numberFont);
          width = drawnRect.Width - textSize.Width;
          height = drawnRect.Height - textSize.Height;
        }

        // Half the slack centres the text, and the +1 keeps truncation from clipping it; for a
        // 20-wide box and 12.6-wide text the slack is 7.4, giving an x offset of 3 and a width of
        // 13.
        Rectangle textRect = new Rectangle(drawnRect.Left + (int) (width / 2), drawnRect.Top + (int) (height / 2), (int) (textSize.Width + 1), (int) (textSize.Height + 1));

        SolidBrush textBrush = new SolidBrush(ParentPanel.OrderNumberSettings.FontColor);
        SolidBrush rectBrush = new SolidBrush(ParentPanel.OrderNumberSettings.BackgroundColor);
        Pen rectPen = new Pen(ParentPanel.OrderNumberSettings.BorderColor, ParentPanel.OrderNumberSettings.BorderWidth)
                      {
                        DashStyle = ParentPanel.OrderNumberSettings.BorderStyle
                      };

        // rect
        if (ParentPanel.OrderNumberSettings.DrawBackground)
        {
          // The fill comes first so the border and the number are drawn on top of it.
          e.Graphics.FillRectangle(rectBrush, drawnRect);
        }

        if (ParentPanel.OrderNumberSettings.DrawBorder)
        {
          e.Graphics.DrawRectangle(rectPen, drawnRect);
        }

        // text
        e.Graphics.DrawString(number, numberFont, textBrush, textRect);
        textBrush.Dispose();
        rectBrush.Dispose();
        rectPen.Dispose();
        // Disposes only a font created by the loop; the settings' font is shared and stays in use.
        if (numberFont != ParentPanel.OrderNumberSettings.Font)
          numberFont.Dispose();
      }
    }

    /// <summary>
    /// Calculates drawn element's (rectangle) position within a desired parent rectangle
    /// </summary>
    /// <param name="hostRectangle">parent rectangle size</param>
    /// <param name="desiredRectangleSize">size of rectangle within the parent rectangle's bounds</param>
    /// <param name="targetPosition">desired position of child rectangle inside the parent rectangle</param>
    /// <returns></returns>
    private Rectangle GetPositionedRectangle(Rectangle hostRectangle, Size desiredRectangleSize, DrawnElementPosition targetPosition)
    {
      // Right and bottom placements subtract an extra pixel, as the border does, and centring uses
      // integer division; for a host of 0,0,100x80 and a 20x16 box, BottomRight gives (79,63) and
      // Left gives y = 80-40-8 = 32.
      switch (targetPosition)
      {
        case DrawnElementPosition.BottomLeft:
          return new Rectangle(hostRectangle.Left, hostRectangle.Bottom - desiredRectangleSize.Height - 1, desiredRectangleSize.Width, desiredRectangleSize.Height);
        case DrawnElementPosition.Bottom:
          return new Rectangle(hostRectangle.Left + (hostRectangle.Width / 2) - (desiredRectangleSize.Width / 2), hostRectangle.Bottom - desiredRectangleSize.Height - 1, desiredRectangleSize.Width, desiredRectangleSize.Height);
        case DrawnElementPosition.BottomRight:
          return new Rectangle(hostRectangle.Right - desiredRectangleSize.Width - 1, hostRectangle.Bottom - desiredRectangleSize.Height - 1, desiredRectangleSize.Width, desiredRectangleSize.Height);

        case DrawnElementPosition.Left:
          return new Rectangle(hostRectangle.Left, hostRectangle.Bottom - (hostRectangle.Height / 2) - desiredRectangleSize.Height / 2, desiredRectangleSize.Width, desiredRectangleSize.Height);
        case DrawnElementPosition.Right:
          return new Rectangle(hostRectangle.Right - desiredRectangleSize.Width - 1, hostRectangle.Bottom - (hostRectangle.Height / 2) - desiredRectangleSize.Height / 2, desiredRectangleSize.Width, desiredRectangleSize.Height);

        case DrawnElementPosition.Top:
          return new Rectangle(hostRectangle.Left + (hostRectangle.Width / 2) - (desiredRectangleSize.Width / 2), hostRectangle.Top, desiredRectangleSize.Width, desiredRectangleSize.Height);
        case DrawnElementPosition.TopLeft:
          return new Rectangle(hostRectangle.Left, hostRectangle.Top, desiredRectangleSize.Width, desiredRectangleSize.Height);
        case DrawnElementPosition.TopRight:
          return new Rectangle(hostRectangle.Right - desiredRectangleSize.Width - 1, hostRectangle.Top, desiredRectangleSize.Width, desiredRectangleSize.Height);
        default:
          return new Rectangle(hostRectangle.Right - desiredRectangleSize.Width - 1, hostRectangle.Bottom - desiredRectangleSize.Height - 1, desiredRectangleSize.Width, desiredRectangleSize.Height);
      }
    }

    public int OrderNumber { get; set; }
    public Image Preview { get; private set; }
    public PictureBox PictureBox { get; }
    public DraggableGalleryPanel ParentPanel { get; }
    public Guid Key { get; private set; }
    public bool JustSelected { get; set; }

    public bool Hovered
    {
      get { return _hovered; }
      set
      {
        // Returning on an unchanged value avoids a repaint for every duplicate enter or leave
        // event.
        if (value == _hovered)
        {
          return;
        }

        _hovered = value;

        // Repaints when the number or the border is drawn only on hover.
        if ((ParentPanel.OrderNumberSettings.Enabled && ParentPanel.OrderNumberSettings.DrawOnlyOnHover) ||
            (ParentPanel.ImageBorderSettings.Enabled && ParentPanel.ImageBorderSettings.DrawOnlyOnHover))
        {
          // Refresh repaints right away, so the border or number appears or disappears as soon as
          // the pointer crosses the box.
          PictureBox.Refresh();
        }
      }
    }

    public void RotateLeft()
    {
      // Rotates the shared Preview image itself 90 degrees counter-clockwise; the PictureBox keeps
      // its size and Zoom fits the turned image into it.
      Preview.RotateFlip(RotateFlipType.Rotate270FlipNone);
      RefreshAndShowPreview();
    }

    public void RotateRight()
    {
      // Rotates the shared Preview image itself 90 degrees clockwise.
      Preview.RotateFlip(RotateFlipType.Rotate90FlipNone);
      RefreshAndShowPreview();
    }

    public void HidePreview()
    {
      // Only clears what the box shows; Preview is kept, and RefreshAndShowPreview puts it back.
      PictureBox.Image = null;
    }

    public void RefreshAndShowPreview()
    {
      // Reassigning the image after an in-place rotation makes the PictureBox use the new
      // dimensions before the forced repaint.
      PictureBox.Image = Preview;
      PictureBox.Refresh();
    }
  }
}
