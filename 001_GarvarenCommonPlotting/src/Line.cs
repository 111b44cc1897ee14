/*
 * Holds one series of points in Graphics coordinates, with a color and an optional
 * ConditionalPlotInfo, and renders it with Draw. The Action of the conditional info picks the
 * pens, so a series may draw normally, in another color, with X marks, or not at all. Draw may
 * join the points with a polyline, then marks points with crosses or dots, skipping the first or
 * last point per IncludeStart and IncludeEnd. The ConditionalPlot setter resets both flags, so
 * assign them after it.
 */
using System.Collections.Generic;
using System;
using System.Drawing;

namespace Garvaren.Common.Plotting
{
    /// <summary>
    /// Represents data points joined by line segments (internal)
    /// </summary>
    internal class Line
    {
		/// <summary>
		/// Basic constructor that sets the line color
		/// </summary>
        public Line(Color PlotColor)
        {
            m_color = PlotColor;
        }

		/// <summary>
		/// The points for the line
		/// </summary>
        public List<PointF> Points
        {
            get
            {
                return points;
            }
            set
            {
                points = value;
            }
        }

		/// <summary>
		/// Conditional plot information
		/// </summary>
        public ConditionalPlotInfo ConditionalPlot
        {
            get
            {
                return conditionalPlot;
            }
            set
            {
                conditionalPlot = value;
                // A non-null conditional plot drops the first point from marking, while null keeps
                // it, and IncludeEnd always returns to true, so earlier IncludeStart or IncludeEnd
                // values are lost.
                includeStart = (value == null);
                includeEnd = true;
            }
        }

		/// <summary>
		/// Is the first point required?
		/// </summary>
        public bool IncludeStart
        {
            get
            {
                return includeStart;
            }
            set
            {
                includeStart = value;
            }
        }

		/// <summary>
		/// Is the last point required?
		/// </summary>
        public bool IncludeEnd
        {
            get
            {
                return includeEnd;
            }
            set
            {
                includeEnd = value;
            }
        }

        private ConditionalPlotInfo conditionalPlot;
        #region Drawing
        private Color m_color = Color.Transparent;

        /// <summary>
        /// Draw passes these coordinates straight to Graphics, truncating them to int for marks.
        /// </summary>
        private List<PointF> points = new List<PointF>();
        private bool includeStart = true;
        private bool includeEnd = true;

		/// <summary>
		/// Draws the line
		/// </summary>
        public void Draw(Graphics g, bool connectPoints, bool markPoints)
        {
            // Half-width of the X mark drawn for each point under MarkInvalid, so a cross spans 6
            // pixels each way.
            const int conditionalradius = 3;

            Pen invalidSegmentColor = null;
            Pen invalidPointColor = null;
            bool markInvalidPoints = false;

            if (conditionalPlot == null)
            {
                invalidSegmentColor = new Pen(m_color);
                invalidPointColor = invalidSegmentColor;
            }
            else
            {
                if (conditionalPlot.Action == ConditionalPlotAction.DontDraw)
                {
                    // With DontDraw, both pens stay null, so nothing at all is drawn for this segment.
                    invalidSegmentColor = null;
                    invalidPointColor = null;
                }
                else if (conditionalPlot.Action == ConditionalPlotAction.DifferentColor)
                {
                    invalidSegmentColor = new Pen(conditionalPlot.ConditionalColor);
                    invalidPointColor = invalidSegmentColor;
                }
                else if (conditionalPlot.Action == ConditionalPlotAction.MarkInvalid)
                {
                    // The segments keep the line color and only the X marks take the conditional
                    // color; the second pen is disposed separately at the end.
                    invalidSegmentColor = new Pen(m_color);
                    invalidPointColor = new Pen(conditionalPlot.ConditionalColor);
                    markInvalidPoints = true;
                }
                else
                {
                    // Any other Action value draws exactly as if there were no conditional plot.
                    invalidSegmentColor = new Pen(m_color);
                    invalidPointColor = invalidSegmentColor;
                }
            }

            // DrawLines needs at least two points, so with zero or one point the line is skipped
            // and the single point falls through to the dot branch.
            connectPoints &= (points.Count > 1);

            // Draw
            if (invalidSegmentColor != null)
            {
                if (connectPoints) g.DrawLines(invalidSegmentColor, points.ToArray());

                if (markInvalidPoints)
                {
                    for (int index = 0; index < points.Count; index++)
                    {
                        PointF point = points[index];

                        // With four points and includeStart false, indices 1 to 3 are marked; with
                        // includeEnd false as well, only 1 and 2.
                        if (includeStart || index != 0)
                        {
                            if (includeEnd || index != points.Count - 1)
                            {
                                // The two diagonals form an X; a point at (10.7, 5.2) truncates to
                                // (10, 5) and gives strokes from (7, 2) to (13, 8) and from (7, 8)
                                // to (13, 2).
                                g.DrawLine(invalidPointColor, (int)point.X - conditionalradius, (int)point.Y - conditionalradius, (int)point.X + conditionalradius, (int)point.Y + conditionalradius);
                                g.DrawLine(invalidPointColor, (int)point.X - conditionalradius, (int)point.Y + conditionalradius, (int)point.X + conditionalradius, (int)point.Y - conditionalradius);
                            }
                        }
                    }
                }
                else if (markPoints || !connectPoints)
                {
                    // Dots appear when marking is requested or when no line was drawn, so the
                    // points still show; the dot diameter is 4 pixels when marking and 2
                    // otherwise.
                    int radius = markPoints ? 2 : 1;

                    using (Brush brush = new SolidBrush(invalidPointColor.Color))
                    {
                        for (int index = 0; index < points.Count; index++)
                        {
                            PointF point = points[index];

                            if (includeStart || index != 0)
                            {
                                if (includeEnd || index != points.Count - 1)
                                {
                                    g.FillEllipse(brush, (int)point.X - radius, (int)point.Y - radius, radius * 2, radius * 2);
                                }
                            }
                        }
                    }
                }

                // The point pen is disposed only when it is a different object, so a shared pen is
                // not disposed twice.
                invalidSegmentColor.Dispose();
                if (invalidPointColor != invalidSegmentColor) invalidPointColor.Dispose();
            }
        }
        #endregion
    }
}
