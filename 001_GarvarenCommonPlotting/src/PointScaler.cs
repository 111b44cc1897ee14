/*
 * Converts between plot data values and pixel positions inside a plot rectangle, with X optionally
 * on a log10 scale and Y always linear, and builds X-axis tick values. The constructor caches the
 * rectangle's edges, the visible minimums and the pixels-per-unit scales, which the two conversion
 * methods use as mutual inverses. The static AxisVals uses no instance state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Garvaren.Common.Plotting
{
    internal class PointScaler
    {
        private PlotBounds m_viewBounds;
        private bool m_bLogarithmic;
        private int m_left;
        private int m_bottom;
        private double m_xMin;
        private double m_yMin;
        private double m_fXScale;
        private double m_fYScale;

        public PointScaler(Rectangle rectPlot, PlotBounds viewBounds, bool Logarithmic)
        {
            m_bLogarithmic = Logarithmic;
            m_left = rectPlot.Left;
            m_bottom = rectPlot.Bottom;
            m_viewBounds = viewBounds;

            // A zero width or height would make the scales below divide by zero, so that axis
            // maximum is widened by one unit.
            if (m_viewBounds.Width == 0)
            {
                m_viewBounds.XMax += 1;
            }
            if (m_viewBounds.Height == 0)
            {
                m_viewBounds.YMax += 1;
            }

            if (m_bLogarithmic)
            {
                // On a log axis, an XMin of 0 has no logarithm, so the axis starts one decade below
                // the range's width, where AxisVals starts its ticks.
                m_xMin = m_viewBounds.XMin == 0 ? Math.Log10(m_viewBounds.Width) - 1 : Math.Log10(m_viewBounds.XMin);
                // This gives pixels per decade: for XMin 1, XMax 1000 and a 300-pixel rectangle,
                // m_xMin is 0 and the scale is 100.
                m_fXScale = rectPlot.Width / (Math.Log10(m_viewBounds.XMax) - m_xMin);
                m_yMin = m_viewBounds.YMin;
                m_fYScale = rectPlot.Height / m_viewBounds.Height;
            }
            else
            {
                m_xMin = m_viewBounds.XMin;
                m_fXScale = rectPlot.Width / m_viewBounds.Width;
                m_yMin = m_viewBounds.YMin;
                m_fYScale = rectPlot.Height / m_viewBounds.Height;
            }
        }

        public PlotPoint PointFToPlotPoint(PointF point)
        {
            // Undoes PlotPointToPointF: the pixel offset divided by the scale gives the value
            // above the minimum, and on a log axis that value is then raised back from a decade
            // exponent.
            double x = m_xMin + (point.X - m_left) / m_fXScale;
            if (m_bLogarithmic)
            {
                x = Math.Pow(10, x);
            }
            // Y is measured up from the rectangle's bottom edge, because pixel Y grows downward.
            return new PlotPoint(-1, x, m_yMin + (m_bottom - point.Y) / m_fYScale, null);
        }

        public PointF PlotPointToPointF(PlotPoint plotPoint)
        {
            double x = plotPoint.X;
            if (m_bLogarithmic)
            {
                // Zero has no logarithm, so double.MinValue sends it far beyond the left edge
                // instead.
                x = x == 0 ? double.MinValue : Math.Log10(x);
            }
            return new PointF((float)(m_left + (m_fXScale * (x - m_xMin))), (float)(m_bottom - (m_fYScale * (plotPoint.Y - m_yMin))));
        }

        public static List<double> AxisVals(PlotBounds viewBounds, bool isLogarithmic)
        {
            List<double> vals = new List<double>(10);
            if (isLogarithmic)
            {
                double val;
                double power10Step = 0;
                // A zero-width range is widened by one unit, as in the constructor.
                if (viewBounds.Width == 0)
                {
                    viewBounds.XMax += 1;
                }
                // The smaller of log10(XMin) and log10(Width)-1 sets the starting decade, so
                // narrow ranges still get ticks. An XMin of 0 has no logarithm and leaves the
                // decade to the width.
                int exponent = (int)Math.Floor(Math.Min(viewBounds.XMin == 0 ? double.MaxValue : Math.Log10(viewBounds.XMin), Math.Log10(viewBounds.Width) - 1));
                // numSquare is the first multiple of 10^exponent at or above XMin.
                int numSquare = (int)Math.Ceiling(viewBounds.XMin / Math.Pow(10, exponent));
                // When XMin spans ten or more units of the decade, the whole tens part becomes a
                // fixed offset added to every tick: XMin 150 and XMax 180 give exponent 0, offset
                // 150 and ticks 150, 151, 152, 154, 157, 160, 170.
                if (numSquare >= 10)
                {
                    power10Step = (numSquare - (numSquare % 10)) * Math.Pow(10, exponent);
                    numSquare %= 10;
                }
                val = power10Step + (numSquare * Math.Pow(10, exponent));
                while (val <= viewBounds.XMax)
                {
                    if (val >= viewBounds.XMin)
                    {
                        vals.Add(val);
                    }
                    // Within each decade the multiplier steps 1, 2, 4, 7, then returns to 1 in the
                    // next decade.
                    if (numSquare < 2)
                    {
                        numSquare++;
                    }
                    else if (numSquare < 4)
                    {
                        numSquare = 4;
                    }
                    else if (numSquare < 7)
                    {
                        numSquare = 7;
                    }
                    else
                    {
                        exponent++;
                        numSquare = 1;
                    }
                    val = power10Step + (numSquare * Math.Pow(10, exponent));
                }
            }
            else
            {
                double val = viewBounds.XMin;
                // This makes ten evenly spaced ticks starting at XMin, and XMax itself is never
                // reached, so 0 to 100 gives 0 through 90.
                double step = (viewBounds.XMax - viewBounds.XMin) / 10;
                for (int index = 0; index < 10; index++)
                {
                    vals.Add(val);
                    val += step;
                }
            }
            return vals;
        }
    }
}
