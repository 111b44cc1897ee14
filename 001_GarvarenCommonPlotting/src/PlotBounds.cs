using System;

namespace Garvaren.Common.Plotting
{
  /// <summary>
  /// Represents the bounds of a plot, or plot region.
  /// </summary>
  public struct PlotBounds
  {
    /// <summary>
    /// The minimum time value.
    /// </summary>
    private int tMin;

    /// <summary>
    /// The maximum time value.
    /// </summary>
    private int tMax;

    /// <summary>
    /// The minimum X value.
    /// </summary>
    private double xMin;

    /// <summary>
    /// The maximum X value.
    /// </summary>
    private double xMax;

    /// <summary>
    /// The minimum Y value.
    /// </summary>
    private double yMin;

    /// <summary>
    /// The maximum Y value.
    /// </summary>
    private double yMax;

    /// <summary>
    /// Initializes a new instance of the PlotBounds class.
    /// </summary>
    /// <param name="tMin">The minimum time value.</param>
    /// <param name="tMax">The maximum time value.</param>
    /// <param name="xMin">The minimum X value.</param>
    /// <param name="xMax">The maximum X value.</param>
    /// <param name="yMin">The minimum Y value.</param>
    /// <param name="yMax">The maximum Y value.</param>
    public PlotBounds(int tMin, int tMax, double xMin, double xMax, double yMin, double yMax)
    {
      // Nothing checks that each minimum is at or below its maximum. Reversed values give a
      // negative Span, Width or Height, and Contains returns false for every point on that axis.
      this.tMin = tMin;
      this.tMax = tMax;
      this.xMin = xMin;
      this.xMax = xMax;
      this.yMin = yMin;
      this.yMax = yMax;
    }

    /// <summary>
    /// Gets/sets the minimum time value.
    /// </summary>
    public int TMin
    {
      get { return this.tMin; }
      set { this.tMin = value; }
    }

    /// <summary>
    /// Gets/sets the maximum time value.
    /// </summary>
    public int TMax
    {
      get { return this.tMax; }
      set { this.tMax = value; }
    }

    /// <summary>
    /// Gets/sets the minimum X value.
    /// </summary>
    public double XMin
    {
      get { return this.xMin; }
      set { this.xMin = value; }
    }

    /// <summary>
    /// Gets/sets the maximum X value.
    /// </summary>
    public double XMax
    {
      get { return this.xMax; }
      set { this.xMax = value; }
    }

    /// <summary>
    /// Gets/sets the minimum Y value.
    /// </summary>
    public double YMin
    {
      get { return this.yMin; }
      set { this.yMin = value; }
    }

    /// <summary>
    /// Gets/sets the maximum Y value.
    /// </summary>
    public double YMax
    {
      get { return this.yMax; }
      set { this.yMax = value; }
    }

    public int Span
    {
      // This is a difference, not a count of samples. For example, TMin 10 and TMax 25 give 15,
      // while counting both ends gives 16.
      get { return this.tMax - this.tMin; }
    }

    public double Width
    {
      // For example, XMin -2.5 and XMax 4.0 give a Width of 6.5.
      get { return this.xMax - this.xMin; }
    }

    public double Height
    {
      get { return this.yMax - this.yMin; }
    }

    /// <summary>
    /// Determines whether the two instances are equal.
    /// </summary>
    /// <param name="obj">The Object to compare with the current Object.</param>
    /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
    /// <remarks>
    /// The Equals method determines whether the specified Object is equal to the current Object.
    /// </remarks>
    public override bool Equals(object obj)
    {
      if (!(obj is PlotBounds))
        return false;
      PlotBounds bounds = (PlotBounds)obj;
      // Doubles are compared exactly, so bounds computed by different arithmetic can differ in the
      // last bits and compare unequal.
      return (this.tMin == bounds.TMin
        && this.tMax == bounds.TMax
        && this.xMin == bounds.XMin
        && this.xMax == bounds.XMax
        && this.yMin == bounds.YMin
        && this.yMax == bounds.YMax);
    }

    /// <summary>
    /// Returns the hash code for the Object.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for the Object.</returns>
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Determines whether the two instances are equal.
    /// </summary>
    /// <param name="a">The left Object.</param>
    /// <param name="b">The right Object.</param>
    /// <returns>true if the left-hand Object is equal to the right-hand Object; otherwise, false.</returns>
    public static bool operator ==(PlotBounds a, PlotBounds b)
    {
      if (object.ReferenceEquals(a, b))
        return true;
      return a.Equals(b);
    }

    /// <summary>
    /// Determines whether the two instances are not equal.
    /// </summary>
    /// <param name="a">The left Object.</param>
    /// <param name="b">The right Object.</param>
    /// <returns>true if the left-hand Object is not equal to the right-hand Object; otherwise, false.</returns>
    public static bool operator !=(PlotBounds a, PlotBounds b)
    {
      return !(a == b);
    }

    /// <summary>
    /// Determines whether the provided point is contained within the plot bounds.
    /// </summary>
    /// <param name="point">A point to analyze.</param>
    /// <returns>true if the point is inside the plot bounds; otherwise, false.</returns>
    public bool Contains(PlotPoint point)
    {
      // Only X and Y are tested, and T is ignored. Both edges are inclusive, so a point exactly on
      // XMax is inside. A NaN coordinate fails every comparison and is never contained.
      // PlotPoint.None sits at (0, 0), so it is contained whenever the bounds cover the origin.
      return ((point.X >= this.XMin && point.X <= this.XMax)
        && (point.Y >= this.YMin && point.Y <= this.YMax));
    }

    /// <summary>
    /// Returns a string describing the time, X and Y ranges of these bounds.
    /// </summary>
    /// <returns>The formatted bounds.</returns>
    public override string ToString()
    {
      // Negative values print with no separator other than the dash, e.g. X=-5--1.
      return string.Format("{{T={0}-{1}, X={2}-{3}, Y={4}-{5}}}", this.TMin, this.TMax, this.XMin, this.XMax, this.YMin, this.YMax);
    }
  }
}
