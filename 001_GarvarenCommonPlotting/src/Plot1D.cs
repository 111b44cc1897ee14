/*
 * Draws one data set against a horizontal axis. It shows a vertical axis labelled with its top and
 * bottom values, the graph, dashed vertical lines at axis and user X values, and dashed horizontal
 * lines at user Y values. It also maps a mouse position to the nearest data point on a line.
 * Setting ViewBounds runs SetMinMax, which rescans every line for points whose X is in view, plus
 * interpolated crossings of the view's left and right edges, and fits the Y and T ranges to them
 * before the range goes to the attached axis. Draw builds one PointScaler and passes it to each
 * drawing step, while layout, colour, zero-line, log and zoom settings come from the parent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Garvaren.Common.Plotting
{
    /// <summary>
    /// A user control that displays a 1D data plot.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    internal class Plot1D : Plot
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Optional axis owned by this plot alone; when it is null, DrawXValueLines falls back to
        /// the parent's axis for its value lines.
        /// </summary>
        private PlotAxis axis;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Plot1D
            // 
            this.AccessibleDescription = "Plot of data";
            this.AccessibleName = "Plot";
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.MinimumSize = new System.Drawing.Size(425, 50);
            this.Name = "Plot1D";
            this.Padding = new System.Windows.Forms.Padding(2, 2, 5, 2);
            this.Size = new System.Drawing.Size(425, 50);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The base takes the data and flags; InitializeComponent then applies the fixed 425 by 50
        /// minimum size, padding and the font that label measuring uses.
        /// </summary>
        internal Plot1D(PlotData plotData, bool isLogarithmic, bool showZero)
            : base(plotData, isLogarithmic, showZero)
        {
            this.InitializeComponent();
        }

        #region Properties

        public override PlotBounds DefaultViewBounds
        {
            get
            {
                return base.DefaultViewBounds;
            }
            set
            {
                base.DefaultViewBounds = value;
                if (axis != null)
                {
                    // The stored defaultViewBounds field is copied, not value, so the axis gets
                    // exactly what the base kept.
                    axis.DefaultViewBounds = defaultViewBounds;
                }
            }
        }

        public override PlotBounds ViewBounds
        {
            get
            {
                return base.ViewBounds;
            }
            set
            {
                // Order matters: the base stores the new X range first, SetMinMax then rewrites Y
                // and T from the data inside it, and only then does the axis see the final range.
                base.ViewBounds = value;
                // SetMinMax reads Parent.ShowZeroLine without a null test, so this setter needs
                // the plot to have a parent.
                this.SetMinMax();
                if (axis != null)
                {
                    axis.ViewBounds = this.viewBounds;
                }
            }
        }

        public PlotAxis Axis
        {
            get
            {
                return this.axis;
            }
            internal set
            {
                // Assigning an axis copies no bounds into it; it receives them on the next
                // ViewBounds or DefaultViewBounds set.
                this.axis = value;
            }
        }

        #endregion

        #region Events

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.DoPaint(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // A plot taken out of its PlotArea, as Remove and Clear do, has nothing to lay out.
            if (this.Parent == null)
                return;
            if (this.axis != null)
            {
                // The axis follows this plot's visibility only when the parent gives each plot its
                // own axis; a shared axis is left as it is.
                if (this.Parent.AxisPerPlot)
                {
                    axis.Visible = this.Visible;
                }
            }

            // Relayout runs on every visibility change while a parent exists, with or without an
            // axis.
            Parent.ResizePlots();
        }


        #endregion

        public override void Draw(Graphics g, Rectangle rectClip, Rectangle rectPlot)
        {
            // Nothing is drawn unless DataBounds.TMax is above 0 and the clip has some width.
            if ((plotData.DataBounds.TMax > 0) &&
                (rectClip.Width > 0))
            {
                // The scaler follows the parent's Logarithmic flag; the value lines are drawn
                // last, so they lie over the graph.
                PointScaler scale = new PointScaler(rectPlot, viewBounds, this.Parent.Logarithmic);
                this.DrawAxes(g, rectClip, rectPlot, scale);
                this.DrawGraph(g, rectClip, rectPlot, scale);
                this.DrawXValueLines(g, rectClip, rectPlot, scale);
            }
        }

        private void DrawAxes(Graphics g, Rectangle rectClip, Rectangle rectPlot, PointScaler scale)
        {
            string text;
            SizeF size;
            using (Pen penAxis = new Pen(Parent.AxisColor, 1))
            using (Brush labelBrush = new SolidBrush(Parent.AxisColor))

            {
                // Draw zero line
                if (this.Parent.ShowZeroLine)
                {
                    // Linear position of the zero value (-180 for phase data) from the top.
                    // Example: Top 2, Height 100, Y range -10 to 10 gives 100 / 20 * (10 - 0) + 2
                    // = 52, the middle row. SetMinMax widens the Y range to include this value.
                    float y = (float)((rectPlot.Height / viewBounds.Height * (viewBounds.YMax - (this.PlotData.IsPhase ? -180 : 0))) + rectPlot.Top);
                    // Horizontally the line covers only the overlap of the clip and plot
                    // rectangles.
                    g.DrawLine(penAxis, Math.Max(rectPlot.Left, rectClip.Left), y, Math.Min(rectClip.Right, rectPlot.Right), y);
                }

                // Only need to draw axis if the plot is on the left of the control.
                if (rectClip.Left <= rectPlot.Left)
                {
                    // Draw top vertical axis
                    g.DrawLine(penAxis, rectPlot.Left, rectPlot.Top, rectPlot.Left, rectPlot.Bottom);
                    // Tick marks stick 4 pixels out to the left of the axis.
                    g.DrawLine(penAxis, rectPlot.Left - 4, rectPlot.Top, rectPlot.Left, rectPlot.Top);
                    double max = Math.Round(viewBounds.YMax, 5);
                    text = max.ToString();
                    // Labels are rounded to 5 decimals, wrapped to PlotLeftMargin minus 10 pixels,
                    // and right-aligned 6 pixels left of the axis, just past the tick.
                    size = g.MeasureString(text, this.Font, this.Parent.PlotLeftMargin - 10);
                    g.DrawString(text, this.Font, labelBrush, new RectangleF(new PointF(rectPlot.Left - 6 - size.Width, rectPlot.Top), size));
                    // Draw botttom vertical axis
                    g.DrawLine(penAxis, rectPlot.Left - 4, rectPlot.Bottom, rectPlot.Left, rectPlot.Bottom);
                    text = Math.Round(viewBounds.YMin, 5).ToString();
                    size = g.MeasureString(text, this.Font, this.Parent.PlotLeftMargin - 10);
                    // The bottom label is raised by its own height, so its lower edge sits on the
                    // plot bottom.
                    g.DrawString(text, this.Font, labelBrush, new RectangleF(new PointF(rectPlot.Left - 6 - size.Width, rectPlot.Bottom - size.Height), size));

                    DrawYAxisLabels(g, rectPlot);
                }
            }
        }

        /// <summary>
        /// Collects user X values and, when enabled, axis values, then draws each as a dashed
        /// vertical line and each user Y value as a dashed horizontal line, all limited to the
        /// visible part of the plot.
        /// </summary>
        private void DrawXValueLines(Graphics g, Rectangle rectClip, Rectangle rectPlot, PointScaler scale)
        {
            // A fresh list, so adding axis values never alters plotData.XValueLines.
            List<double> xValueLines = new List<double>();
            if (plotData.XValueLines != null)
            {
                xValueLines.AddRange(plotData.XValueLines);
            }
            if (this.Parent.ShowAxisValueLines)
            {
                // The plot's own axis wins, the parent's axis is the fallback, and with neither
                // only the user lines remain.
                if (axis == null)
                {
                    if (this.Parent.Axis != null)
                    {
                        xValueLines.AddRange(this.Parent.Axis.AxisVals);
                    }
                }
                else
                {
                    xValueLines.AddRange(axis.AxisVals);
                }
            }

            if (xValueLines.Contains(viewBounds.XMin))
            {
                // A value equal to the view's left limit is dropped, but List.Remove takes only
                // its first match, so a duplicate still draws.
                xValueLines.Remove(viewBounds.XMin);
            }

            // Pixel box, not data bounds: the overlap of the clip and plot rectangles, widened by
            // one pixel on each side horizontally. The T values are not read here.
            PlotBounds graphBounds = new PlotBounds(0, int.MaxValue, Math.Max(rectClip.Left - 1, rectPlot.Left), Math.Min(rectClip.Right + 1, rectPlot.Right), Math.Max(rectClip.Top, rectPlot.Top), Math.Min(rectClip.Bottom, rectPlot.Bottom));

            // Draw axis value lines
            if (xValueLines.Count > 0 || plotData.YValueLines != null)
            {
                using (Pen penAxisVal = new Pen(this.Parent.AxisValLineColor))
                {
                    penAxisVal.DashStyle = DashStyle.Custom;
                    // Five pixels on, five off gives a 10-pixel period.
                    penAxisVal.DashPattern = new float[] { 5, 5 };

                    foreach (double val in xValueLines)
                    {
                        PointF xPoint1 = scale.PlotPointToPointF(new PlotPoint(0, val, 0, null));
                        // Draw x axis line
                        if ((xPoint1.X >= graphBounds.XMin) &&
                            (xPoint1.X <= graphBounds.XMax))
                        {
                            g.DrawLine(penAxisVal, xPoint1.X, (float)graphBounds.YMin, xPoint1.X, (float)graphBounds.YMax);
                        }
                    }

                    // Draw y value lines
                    if (plotData.YValueLines != null)
                    {
                        foreach (double yVal in plotData.YValueLines)
                        {
                            float x0 = (float)graphBounds.XMin;
                            // Start this at the same horizontal location each time to give the interpretation
                            // of these lines having a fixed unit horizontal locations as the graph is zoomed.
                            x0 -= (x0 - rectPlot.Left) % 10;
                            PointF yPoint1 = scale.PlotPointToPointF(new PlotPoint(0, 0, yVal, null));
                            // Lines whose Y falls outside the visible box are skipped rather than
                            // clipped.
                            if (yPoint1.Y >= graphBounds.YMin &&
                                yPoint1.Y <= graphBounds.YMax)
                            {
                                g.DrawLine(penAxisVal, x0, yPoint1.Y, (float)graphBounds.XMax, yPoint1.Y);
                            }
                        }
                    }
                }
            }
        }

        #region Closest point methods

        /// <summary>
        /// Picks the sample nearest the mouse by horizontal pixel distance only, with ties keeping
        /// the lower T. Unless snapping, it then slides to the point on the segment toward the
        /// mouse. The reported distance is the straight distance between the mouse and the chosen
        /// point.
        /// </summary>
        public override ClosestPlotPointReturnVal GetClosestPlotPointOnLine(Point point, PlotLine plotLine, bool snapToPoints)
        {
            ClosestPlotPointReturnVal plotPoint = new ClosestPlotPointReturnVal();
            // Uses the base's current scaler rather than building one as Draw does.
            PointScaler scale = this.PointScaler;

            // Find the closest point to the mouse location.
            for (int t = plotLine.DataBounds.TMin; t <= plotLine.DataBounds.TMax; t++)
            {
                PlotPoint plotPoint1 = plotLine[t];
                PointF point1 = scale.PlotPointToPointF(plotPoint1);
                double distance = Math.Abs(point.X - point1.X);

                // The IsInfinity test in GetNextClosestPlotPoint relies on a fresh result's
                // Distance being infinite, so the first sample always replaces it.
                if (distance < plotPoint.Distance)
                {
                    plotPoint.Distance = distance;
                    plotPoint.Point = point1;
                    plotPoint.PlotPoint = plotPoint1;
                }
            }

            // Find the closest point on the line if necessary.
            if (!snapToPoints)
            {
                var plotPoint2 = GetNextClosestPlotPoint(point, plotPoint, scale);
                // Interpolation is skipped only when both results are the same end sample, which
                // happens when the mouse lies beyond the first or last sample and there is no
                // segment to slide along.
                if (!((plotPoint.PlotPoint.T == plotLine.DataBounds.TMin) &&
                    (plotPoint2.PlotPoint.T == plotLine.DataBounds.TMin)) &&
                    !((plotPoint.PlotPoint.T == plotLine.DataBounds.TMax) &&
                    (plotPoint2.PlotPoint.T == plotLine.DataBounds.TMax)))
                {
                    plotPoint = this.InterpolateClosestPlotPointOnLine(point, plotPoint, plotPoint2, scale);
                }
            }

            // The values above are horizontal distances only, so the distance is recomputed from
            // both coordinates of the chosen point.
            plotPoint.Distance = Distance(point, plotPoint.Point);

            if (this.Parent.ZoomMode)
            {
                // In zoom mode always set the x coor.
                plotPoint.Point.X = point.X;
                // In zoom mode X follows the mouse exactly, while Y stays the one taken from the
                // line.
                plotPoint.PlotPoint.X = scale.PointFToPlotPoint(point).X;
            }

            return plotPoint;
        }

        /// <summary>
        /// Looks at the samples at T - 1 and T + 1 and keeps only those on the opposite side of the
        /// mouse X from the closest sample, with equality counting. Example: samples at pixel X 10,
        /// 20 and 30, mouse at 22 and closest 20: 10 does not straddle, 30 does, so 30 is returned.
        /// </summary>
        ClosestPlotPointReturnVal GetNextClosestPlotPoint(Point point, ClosestPlotPointReturnVal closestPlotPointOnLine, PointScaler scale)
        {
            ClosestPlotPointReturnVal plotPoint1 = new ClosestPlotPointReturnVal();
            ClosestPlotPointReturnVal plotPoint2 = new ClosestPlotPointReturnVal();

            PlotLine plotLine = closestPlotPointOnLine.PlotPoint.PlotLine;

            if (closestPlotPointOnLine.PlotPoint.T > plotLine.DataBounds.TMin)
            {
                PlotPoint p = plotLine[closestPlotPointOnLine.PlotPoint.T - 1];
                PointF screenP = scale.PlotPointToPointF(p);

                // First check to make sure the points straddle the mouse location
                if (((screenP.X >= point.X) && (closestPlotPointOnLine.Point.X <= point.X)) ||
                    ((screenP.X <= point.X) && (closestPlotPointOnLine.Point.X >= point.X)))
                {
                    plotPoint1 = new ClosestPlotPointReturnVal(screenP, p, Math.Abs(point.X - screenP.X));
                }
            }

            if (closestPlotPointOnLine.PlotPoint.T < plotLine.DataBounds.TMax)
            {
                PlotPoint p = plotLine[closestPlotPointOnLine.PlotPoint.T + 1];
                PointF screenP = scale.PlotPointToPointF(p);

                // First check to make sure the points straddle the mouse location
                if (((screenP.X >= point.X) && (closestPlotPointOnLine.Point.X <= point.X)) ||
                    ((screenP.X <= point.X) && (closestPlotPointOnLine.Point.X >= point.X)))
                {
                    plotPoint2 = new ClosestPlotPointReturnVal(screenP, p, Math.Abs(point.X - screenP.X));
                }
            }

            // Find the next closest point
            ClosestPlotPointReturnVal nextClosestPlotPoint = plotPoint1.Distance < plotPoint2.Distance ? plotPoint1 : plotPoint2;
            // Ties go to the later neighbour. If neither neighbour was set, both distances stay
            // infinite and the closest sample itself is returned.
            if (double.IsInfinity(nextClosestPlotPoint.Distance))
            {
                nextClosestPlotPoint = closestPlotPointOnLine;
            }

            return nextClosestPlotPoint;
        }

        /// <summary>
        /// Works in pixels and returns an empty result when the two points belong to different
        /// lines. T is taken from the first argument, the nearest sample, whichever side of it the
        /// mouse is on.
        /// </summary>
        private ClosestPlotPointReturnVal InterpolateClosestPlotPointOnLine(Point point, ClosestPlotPointReturnVal plotPoint1OnLine, ClosestPlotPointReturnVal plotPoint2OnLine, PointScaler scale)
        {
            if (plotPoint1OnLine.PlotPoint.PlotLine != plotPoint2OnLine.PlotPoint.PlotLine)
            {
                return new ClosestPlotPointReturnVal();
            }
            else
            {
                PointF closestPointF = PointF.Empty;
                // On a flat segment the result is the mouse X at the segment's height; on a
                // vertical one it is the segment's X at the mouse height.
                if (plotPoint1OnLine.Point.Y == plotPoint2OnLine.Point.Y)
                {
                    closestPointF = new PointF(point.X, plotPoint1OnLine.Point.Y);
                }
                else if (plotPoint1OnLine.Point.X == plotPoint2OnLine.Point.X)
                {
                    closestPointF = new PointF(plotPoint1OnLine.Point.X, point.Y);
                }
                else
                {
                    // Otherwise the result is the point on the segment's line at the mouse's X.
                    closestPointF = InterpolateX(plotPoint1OnLine.Point, plotPoint2OnLine.Point, point.X);
                }

                PlotPoint closestPoint = scale.PointFToPlotPoint(closestPointF);
                closestPoint.T = plotPoint1OnLine.PlotPoint.T;
                closestPoint.PlotLine = plotPoint1OnLine.PlotPoint.PlotLine;

                // This horizontal distance is replaced by the caller.
                return new ClosestPlotPointReturnVal(closestPointF, closestPoint, Math.Abs(point.X - closestPointF.X));
            }
        }

        #endregion

        /// <summary>
        /// Refits the view's Y and T ranges to the data whose X lies inside the view, counting
        /// segments that cross the left or right edge by their interpolated Y there. It then adds
        /// the zero line and guards against flat or empty ranges.
        /// </summary>
        private void SetMinMax()
        {
            // Opposite infinite sentinels let the first value seen set both the min and the max.
            viewBounds.TMin = int.MaxValue;
            viewBounds.TMax = int.MinValue;
            viewBounds.YMin = double.PositiveInfinity;
            viewBounds.YMax = double.NegativeInfinity;

            PlotPoint previousPoint, point;
            bool pointInBounds;
            bool previousPointInBounds;
            foreach (PlotLine plotLine in plotData)
            {
                // When TMin is 0, the first pass compares a point with itself and finds no
                // crossing.
                previousPoint = plotLine[0];
                previousPointInBounds = false;
                for (int i = plotLine.DataBounds.TMin; i <= plotLine.DataBounds.TMax; i++)
                {
                    point = plotLine[i];
                    // Both X limits are inclusive.
                    pointInBounds = (point.X >= viewBounds.XMin) && (point.X <= viewBounds.XMax);

                    if (pointInBounds)
                    {
                        this.SetMinMax_AddPoint(ref viewBounds, point.T, point.Y);
                    }

                    // Edge crossings are tested only when at least one end of the segment from the
                    // previous point is out of view.
                    if (!pointInBounds || !previousPointInBounds)
                    {
                        // Example: XMin 5, previous (4, 0), point (6, 10): they straddle 5, the
                        // interpolated Y is 5, and the range includes 5 although neither sample is
                        // in view.
                        if (((point.X < viewBounds.XMin) && (previousPoint.X > viewBounds.XMin)) ||
                                ((point.X > viewBounds.XMin) && (previousPoint.X < viewBounds.XMin)))
                        {
                            double y = Plot.InterpolateX(new PointF((float)point.X, (float)point.Y), new PointF((float)previousPoint.X, (float)previousPoint.Y), (float)viewBounds.XMin).Y;
                            SetMinMax_AddPoint(ref viewBounds, viewBounds.TMin, y);
                        }

                        if (((point.X < viewBounds.XMax) && (previousPoint.X > viewBounds.XMax)) ||
                                ((point.X > viewBounds.XMax) && (previousPoint.X < viewBounds.XMax)))
                        {
                            double y = Plot.InterpolateX(new PointF((float)point.X, (float)point.Y), new PointF((float)previousPoint.X, (float)previousPoint.Y), (float)viewBounds.XMax).Y;
                            SetMinMax_AddPoint(ref viewBounds, viewBounds.TMax, y);
                        }
                    }

                    previousPoint = point;
                    previousPointInBounds = pointInBounds;
                }
            }

            // The zero value (-180 for phase data) is always kept in range. With no point in view,
            // the sentinels collapse to that value here, and the flat case below then widens the
            // range.
            if (this.Parent.ShowZeroLine)
            {
                float zeroVal = this.PlotData.IsPhase ? -180 : 0;
                viewBounds.YMax = Math.Max(viewBounds.YMax, zeroVal);
                viewBounds.YMin = Math.Min(viewBounds.YMin, zeroVal);
            }
            // Example: every Y is 3, giving 2 to 4.
            if (viewBounds.YMin == viewBounds.YMax)
            {
                viewBounds.YMin = viewBounds.YMin - 1;
                viewBounds.YMax = viewBounds.YMax + 1;
            }
            if (viewBounds.XMin == viewBounds.XMax)
            {
                // Only XMax is moved, so a single X value becomes a range one unit wide.
                viewBounds.XMax = viewBounds.XMax + 1;
            }
            // With no point in view the infinite sentinels remain, and they are reset to -1..1, the
            // range a flat 0 is opened to.
            if (double.IsInfinity(viewBounds.YMin) || double.IsInfinity(viewBounds.YMax))
            {
                viewBounds.YMin = -1;
                viewBounds.YMax = 1;
            }
        }

        /// <summary>
        /// Grows bounds to include t and y; the checks are separate, so one value can replace both
        /// sentinels at once.
        /// </summary>
        private void SetMinMax_AddPoint(ref PlotBounds bounds, int t, double y)
        {
            if (y < bounds.YMin)
            {
                bounds.YMin = y;
            }
            if (y > bounds.YMax)
            {
                bounds.YMax = y;
            }
            if (t < bounds.TMin)
            {
                bounds.TMin = t;
            }
            if (t > bounds.TMax)
            {
                bounds.TMax = t;
            }
        }
    }
}
