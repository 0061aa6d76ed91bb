/*
 * Immutable integer pair with addition and subtraction, convertible to and from Point; the
 * parameterless constructor gives (0, 0).
 */
using System.Drawing;

namespace Solnetra.ScannerControl.GUI.Utils
{
  /// <summary>
  /// A screen position or offset in whole pixels.
  /// </summary>
  public class Vector2
  {
    public Vector2()
    {
    }

    public Vector2(int x, int y)
    {
      X = x;
      Y = y;
    }

    public Vector2(Point point) : this(point.X, point.Y)
    {
    }

    public int X { get; }
    public int Y { get; }

    public Point Point => new Point(X, Y);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);
  }
}
