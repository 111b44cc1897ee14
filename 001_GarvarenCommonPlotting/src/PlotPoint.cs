/*
 * PlotPoint is a mutable value type holding a time index, X/Y coordinates and an owning PlotLine.
 * Equality compares all four fields, and DistanceFrom uses that equality to treat the None
 * sentinel as infinitely far away.
 */
using System;

namespace Garvaren.Common.Plotting
{
  /// <summary>
  /// A plot point
  /// </summary>
  public struct PlotPoint
  {
    /// <summary>
    /// The "None" value
    /// </summary>
    public static PlotPoint None = new PlotPoint(-1, 0.0, 0.0, null);

    private int t;

    private double x;

    private double y;

    private PlotLine plotLine;

    public PlotPoint(int t, double x, double y, PlotLine plotLine)
    {
      this.t = t;
      this.x = x;
      this.y = y;
      this.plotLine = plotLine;
    }

    public int T
    {
      get { return this.t; }
      set { this.t = value; }
    }

    public double X
    {
      get { return this.x; }
      set { this.x = value; }
    }

    public double Y
    {
      get { return this.y; }
      set { this.y = value; }
    }

    public PlotLine PlotLine
    {
      get { return this.plotLine; }
      // Only code in this assembly can reassign the owning line; other callers set it through the
      // constructor.
      internal set { this.plotLine = value; }
    }

    public override string ToString()
    {
      // A null line prints as an empty string, so no null line is dereferenced.
      return string.Format("{{T={0}, X={1}, Y={2}, Line={3}}}", this.t, this.x, this.y,
        (this.plotLine == null ? "" : this.plotLine.ToString()));
    }

    public double DistanceFrom(PlotPoint p)
    {
      // Any point matching None in every field (T=-1, X=0, Y=0, no line) counts as None.
      if (this == PlotPoint.None || p == PlotPoint.None)
        return double.PositiveInfinity;
      double a = (p.X - this.X);
      double b = (p.Y - this.Y);
      // Distance is in the X/Y plane only, ignoring T; for example, (1,1) to (4,5) gives a=3, b=4,
      // result 5.
      return Math.Sqrt((a * a) + (b * b));
    }

    public override bool Equals(object obj)
    {
      if (!(obj is PlotPoint))
        return false;
      PlotPoint p = (PlotPoint)obj;
      // Points at the same T, X and Y but on different lines are unequal.
      return (this.t == p.T && this.x == p.X && this.y == p.Y
        && this.plotLine == p.PlotLine);
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public static bool operator ==(PlotPoint a, PlotPoint b)
    {
      if (object.ReferenceEquals(a, b))
        return true;
      return a.Equals(b);
    }

    public static bool operator !=(PlotPoint a, PlotPoint b)
    {
      return !(a == b);
    }
  }
}
