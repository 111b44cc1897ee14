/*
 * Draws a data set in X and Y with labelled axes below and to the left, optional quarter grid
 * lines, user X and Y lines, and zero cross lines, and maps a mouse position to the nearest point
 * on a line's segments. The plot rectangle is the base one minus a bottom strip for X labels. In
 * orthogonal mode that rectangle is squared, and MakeOrthogonal widens the shorter view range so
 * both axes span the same data distance. Draw builds a linear PointScaler and draws the axes and
 * grid first, then the graph over them. ViewBounds, RectPlot and the drawing code read settings
 * from the parent.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Garvaren.Common.Plotting
{
	/// <summary>
	/// A user control that displays a 2D data plot.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public class Plot2D : Plot
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Pixels kept under the plot for the X values (6 below it) and the X label (20 below it).
		/// </summary>
		private int bottomMargin = 40;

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
			// Plot2D
			// 
			this.AccessibleDescription = "Plot of data";
			this.AccessibleName = "Plot";
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.MinimumSize = new System.Drawing.Size(200, 100);
			this.Name = "Plot2D";
			this.Padding = new System.Windows.Forms.Padding(2, 2, 5, 2);
			this.Size = new System.Drawing.Size(200, 100);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The base always gets false for log scale and zero line. With isOrthogonal, the initial
		/// view range is squared at once, without a parent.
		/// </summary>
		internal Plot2D(PlotData plotData, bool isOrthogonal)
			: base(plotData, false, false)
		{
			this.InitializeComponent();
			if (isOrthogonal)
			{
				this.MakeOrthogonal();
			}
		}

		#region Properties

		internal override Rectangle RectPlot
		{
			get
			{
				Rectangle rect = base.RectPlot;
				// Example: a base rectangle 300 by 200 becomes 300 by 160, and in orthogonal mode
				// 160 by 160; the top-left corner stays put, so the unused space falls to the
				// right or below.
				rect.Height -= bottomMargin;
				if (this.Parent.Orthogonal)
				{
					rect.Width = rect.Height = Math.Min(rect.Width, rect.Height);
				}
				return rect;
			}
		}

		public int BottomMargin
		{
			get
			{
				return this.bottomMargin;
			}
			set
			{
				// Not checked; it takes effect the next time RectPlot is read.
				this.bottomMargin = value;
			}
		}

		public override PlotBounds DefaultViewBounds
		{
			get
			{
				return base.DefaultViewBounds;
			}
			set
			{
				base.DefaultViewBounds = value;
				// MakeOrthogonal squares the current viewBounds, not the default, and it runs only
				// once the plot has a parent.
				if (this.Parent != null)
				{
					if (this.Parent.Orthogonal)
					{
						this.MakeOrthogonal();
					}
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
				base.ViewBounds = value;
				// There is no null test here, so setting ViewBounds needs a parent.
				if (this.Parent.Orthogonal)
				{
					this.MakeOrthogonal();
				}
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
			if (Parent != null)
				Parent.ResizePlots();
		}


		#endregion

		/// <summary>
		/// Widens the smaller of the two view ranges evenly on both sides to match the larger,
		/// keeping its centre. Example: X 0 to 10, Y 0 to 4 gives del 3, so Y becomes -3 to 7.
		/// Ranges are never shrunk.
		/// </summary>
		private void MakeOrthogonal()
		{
			double max = Math.Max(viewBounds.Width, viewBounds.Height);
			if (viewBounds.Width < max)
			{
				double del = (max - viewBounds.Width) / 2;
				viewBounds.XMax = viewBounds.XMax + del;
				viewBounds.XMin = viewBounds.XMin - del;
			}
			if (viewBounds.Height < max)
			{
				double del = (max - viewBounds.Height) / 2;
				viewBounds.YMax = viewBounds.YMax + del;
				viewBounds.YMin = viewBounds.YMin - del;
			}
		}

		public override void Draw(Graphics g, Rectangle rectClip, Rectangle rectPlot)
		{
			// Nothing is drawn unless DataBounds.TMax is above 0 and the clip has some width; the
			// scaler is always linear.
			if ((plotData.DataBounds.TMax > 0) &&
				(rectClip.Width > 0))
			{
				PointScaler scale = new PointScaler(rectPlot, viewBounds, false);
				DrawAxes(g, rectClip, rectPlot, scale);
				DrawGraph(g, rectClip, rectPlot, scale);
			}
		}

		private void DrawAxes(Graphics g, Rectangle rectClip, Rectangle rectPlot, PointScaler scale)
		{
			string text;
			SizeF size;
			using (Pen penAxis = new Pen(Parent.AxisColor, 1))
			using (Brush labelBrush = new SolidBrush(Parent.AxisColor))
			{
				// Draw bottom horizontal axis
				if (rectClip.Bottom >= rectPlot.Bottom)
				{
					// The bottom axis is drawn only when the clip reaches the plot bottom, and
					// only across the clipped width.
					g.DrawLine(penAxis, Math.Max(rectPlot.Left, rectClip.Left), rectPlot.Bottom, Math.Min(rectPlot.Right, rectClip.Right), rectPlot.Bottom);
					g.DrawLine(penAxis, rectPlot.Right, rectPlot.Bottom, rectPlot.Right, rectPlot.Bottom + 4);
					double max = Math.Round(viewBounds.XMax, 5);
					text = max.ToString();
					size = g.MeasureString(text, this.Font);
					// XMax is right-aligned to the plot's right edge and XMin left-aligned to its
					// left edge, both 6 pixels below the axis.
					g.DrawString(text, this.Font, labelBrush, rectPlot.Right - size.Width, rectPlot.Bottom + 6);
					g.DrawLine(penAxis, rectPlot.Left, rectPlot.Bottom, rectPlot.Left, rectPlot.Bottom + 4);
					double min = Math.Round(viewBounds.XMin, 5);
					text = min.ToString();
					size = g.MeasureString(text, this.Font);
					g.DrawString(text, this.Font, labelBrush, rectPlot.Left, rectPlot.Bottom + 6);
					text = plotData.XLabelText;
					size = g.MeasureString(text, this.Font);
					// The X label text is centred under the plot, 20 pixels below it.
					g.DrawString(text, this.Font, labelBrush, rectPlot.Left + rectPlot.Width / 2 - size.Width / 2, rectPlot.Bottom + 20);
				}
				// Only need to draw left vertical axis if the plot is on the left of the control.
				if (rectClip.Left <= rectPlot.Left)
				{
					// Draw top vertical axis
					g.DrawLine(penAxis, rectPlot.Left, Math.Max(rectPlot.Top, rectClip.Top), rectPlot.Left, Math.Min(rectPlot.Bottom, rectClip.Bottom));
					g.DrawLine(penAxis, rectPlot.Left - 4, rectPlot.Top, rectPlot.Left, rectPlot.Top);
					double max = Math.Round(viewBounds.YMax, 5);
					text = max.ToString();
					// The wrap width is the room left of the plot less 10 pixels.
					size = g.MeasureString(text, this.Font, rectPlot.Left - 10);
					g.DrawString(text, this.Font, labelBrush, new RectangleF(new PointF(rectPlot.Left - 6 - size.Width, rectPlot.Top), size));
					// Draw botttom vertical axis
					g.DrawLine(penAxis, rectPlot.Left - 4, rectPlot.Bottom, rectPlot.Left, rectPlot.Bottom);
					text = Math.Round(viewBounds.YMin, 5).ToString();
					size = g.MeasureString(text, this.Font, rectPlot.Left - 10);
					g.DrawString(text, this.Font, labelBrush, new RectangleF(new PointF(rectPlot.Left - 6 - size.Width, rectPlot.Bottom - size.Height), size));

					DrawYAxisLabels(g, rectPlot);
				}

				// Grid and user lines are drawn after the axes and before the zero lines.
				DrawAxisValueLines(g, rectClip, rectPlot, scale, penAxis, labelBrush);

				if (this.Parent.ShowZeroLine)
				{
					// Draw center half gridline vertical and horizontal gridlines
					PointF pointZeroZero = scale.PlotPointToPointF(new PlotPoint(0, 0, 0, null));
					// Zero lines pass through data (0, 0), and each one is drawn only when it
					// falls inside the plot rectangle.
					if ((pointZeroZero.Y >= rectPlot.Top) &&
						(pointZeroZero.Y <= rectPlot.Bottom))
					{
						g.DrawLine(penAxis, Math.Max(rectPlot.Left, rectClip.Left), pointZeroZero.Y, Math.Min(rectPlot.Right, rectClip.Right), pointZeroZero.Y);
					}
					if ((pointZeroZero.X >= rectPlot.Left) &&
						(pointZeroZero.X <= rectPlot.Right))
					{
						g.DrawLine(penAxis, pointZeroZero.X, Math.Max(rectPlot.Top, rectClip.Top), pointZeroZero.X, Math.Min(rectPlot.Bottom, rectClip.Bottom));
					}
				}
			}
		}

		/// <summary>
		/// Draws the optional quarter grid with ticks and labels, then the user X and Y lines, all
		/// with one dashed pen.
		/// </summary>
		private void DrawAxisValueLines(Graphics g, Rectangle rectClip, Rectangle rectPlot, PointScaler scale, Pen penAxis, Brush labelBrush)
		{
			// Draw axis value lines
			using (Pen penAxisVal = new Pen(this.Parent.AxisValLineColor))
			{
				penAxisVal.DashStyle = DashStyle.Custom;
				// A long dash followed by two short ones, repeating every 24 pixels.
				penAxisVal.DashPattern = new float[] { 5, 5, 2, 5, 2, 5 };

				if (Parent.ShowAxisValueLines)
				{
					// Integer pixel steps, while the labels use the exact data step. Example:
					// width 160 and X 0 to 8 put lines at Left + 40, 80 and 120, labelled 2 and 6.
					float xPos = rectPlot.Width / 4;
					double xMarkerPos = viewBounds.Width / 4;
					float yPos = rectPlot.Height / 4;
					double yMarkerPos = viewBounds.Height / 4;
					string text;
					SizeF size;

					// Draw three vertical and horizontal axis value lines, including the center lines
					for (int i = 1; i < 4; i++)
					{
						float x = rectPlot.Left + i * xPos;
						if ((x >= rectClip.Left) &&
							(x <= rectClip.Right))
						{
							g.DrawLine(penAxisVal, x, Math.Max(rectPlot.Top, rectClip.Top), x, Math.Min(rectPlot.Bottom, rectClip.Bottom));
							g.DrawLine(penAxis, x, rectPlot.Bottom, x, rectPlot.Bottom + 4);
							// The centre line gets a tick but no label.
							if (i != 2)
							{
								double val = Math.Round(viewBounds.XMin + i * xMarkerPos, 5);
								text = val.ToString();
								size = g.MeasureString(text, this.Font);
								g.DrawString(text, this.Font, labelBrush, x - size.Width / 2, rectPlot.Bottom + 6);
							}
						}
					}
					for (int i = 1; i < 4; i++)
					{
						// Counted up from the bottom, so i = 1 is the lowest line.
						float y = rectPlot.Bottom - i * yPos;
						if ((y >= rectClip.Top) &&
							(y <= rectClip.Bottom))
						{
							g.DrawLine(penAxisVal, Math.Max(rectPlot.Left, rectClip.Left), y, Math.Min(rectPlot.Right, rectClip.Right), y);
							g.DrawLine(penAxis, rectPlot.Left - 4, y, rectPlot.Left, y);
							if (i != 2)
							{
								text = Math.Round(viewBounds.YMin + i * yMarkerPos, 5).ToString();
								// Wrapped to 90 pixels and centred vertically on its line.
								size = g.MeasureString(text, this.Font, 90);
								g.DrawString(text, this.Font, labelBrush, new RectangleF(new PointF(rectPlot.Left - 6 - size.Width, y - size.Height / 2), size));
							}
						}
					}
				}

				// All the code that follows in this method avoids the situation where line
				// joins can cause very long acute angle joins that will, after clipping, end
				// up appearing in the clipping boundary.
				PlotBounds graphBounds = new PlotBounds(0, int.MaxValue, Math.Max(rectClip.Left, rectPlot.Left), Math.Min(rectClip.Right, rectPlot.Right), Math.Max(rectClip.Top, rectPlot.Top), Math.Min(rectClip.Bottom, rectPlot.Bottom));

				// Draw user entered grid lines
				if (plotData.XValueLines != null)
				{
					// User lines are skipped when they fall outside the visible box.
					foreach (double val in plotData.XValueLines)
					{
						PointF xPoint1 = scale.PlotPointToPointF(new PlotPoint(0, val, 0, null));
						// Draw x axis line
						if ((xPoint1.X >= graphBounds.XMin) &&
							(xPoint1.X <= graphBounds.XMax))
						{
							g.DrawLine(penAxisVal, xPoint1.X, (float)graphBounds.YMin, xPoint1.X, (float)graphBounds.YMax);
						}
					}
				}
				if (plotData.YValueLines != null)
				{
					foreach (double val in plotData.YValueLines)
					{
						PointF yPoint1 = scale.PlotPointToPointF(new PlotPoint(0, 0, val, null));
						// Draw y axis line
						if ((yPoint1.Y >= graphBounds.YMin) &&
							(yPoint1.Y <= graphBounds.YMax))
						{
							g.DrawLine(penAxisVal, (float)graphBounds.XMin, yPoint1.Y, (float)graphBounds.XMax, yPoint1.Y);
						}
					}
				}
			}
		}

		#region Closest point methods

		/// <summary>
		/// In zoom mode the mouse position itself is the result, at distance 0, and no segment is
		/// searched. Otherwise each segment from t to t + 1 is tested for its nearest point, by
		/// straight pixel distance, with T set to the segment's start and ties keeping the earlier
		/// segment.
		/// </summary>
		public override ClosestPlotPointReturnVal GetClosestPlotPointOnLine(Point point, PlotLine plotLine, bool snapToPoints)
		{
			ClosestPlotPointReturnVal plotPoint = new ClosestPlotPointReturnVal();
			PointScaler scale = this.PointScaler;

			// Find the closest point to the mouse location.
			if (this.Parent.ZoomMode)
			{
				plotPoint.Point = point;
				plotPoint.PlotPoint = scale.PointFToPlotPoint(point);
				plotPoint.Distance = 0;
			}
			else
			{
				for (int t = plotLine.DataBounds.TMin; t < plotLine.DataBounds.TMax; t++)
				{
					PlotPoint plotPoint1 = plotLine[t];
					PlotPoint plotPoint2 = plotLine[t + 1];
					PointF point1 = scale.PlotPointToPointF(plotPoint1);
					PointF point2 = scale.PlotPointToPointF(plotPoint2);
					PointF pointOnLine = this.InterpolateClosestPointOnLine(point, point1, point2);
					double distance = Distance(point, pointOnLine);
					if (distance < plotPoint.Distance)
					{
						plotPoint.Distance = distance;
						plotPoint.Point = pointOnLine;
						plotPoint.PlotPoint = scale.PointFToPlotPoint(pointOnLine);
						plotPoint.PlotPoint.T = t;
						plotPoint.PlotPoint.PlotLine = plotLine;
					}
				}
			}

			if (snapToPoints)
			{
				// Snapping picks whichever end of the chosen segment is nearer the mouse, with
				// ties going to its start.
				PlotPoint plotPoint1 = plotPoint.PlotPoint.PlotLine[plotPoint.PlotPoint.T];
				PlotPoint plotPoint2 = plotPoint.PlotPoint.PlotLine[plotPoint.PlotPoint.T + 1];
				PointF point1 = scale.PlotPointToPointF(plotPoint1);
				PointF point2 = scale.PlotPointToPointF(plotPoint2);
				double distance1 = Distance(point, point1);
				double distance2 = Distance(point, point2);
				if (distance2 < distance1)
				{
					plotPoint.Point = point2;
					plotPoint.PlotPoint = plotPoint2;
					plotPoint.Distance = distance2;
				}
				else
				{
					plotPoint.Point = point1;
					plotPoint.PlotPoint = plotPoint1;
					plotPoint.Distance = distance1;
				}
			}

			return plotPoint;
		}

		/// <summary>
		/// Finds the pixel point on the segment nearest the mouse: the foot of the perpendicular on
		/// the segment's line, then clamped to the segment's box.
		/// </summary>
		private PointF InterpolateClosestPointOnLine(Point point, PointF point1, PointF point2)
		{
			PointF closestPointF = PointF.Empty;
			if (point1.Y == point2.Y)
			{
				closestPointF = new PointF(point.X, point1.Y);
			}
			else if (point1.X == point2.X)
			{
				closestPointF = new PointF(point1.X, point.Y);
			}
			else
			{
				float m = (point2.Y - point1.Y) / (point2.X - point1.X);
				// Foot of the perpendicular from the mouse to y = y1 + m(x - x1). Example: segment
				// (0, 0) to (10, 10) with mouse (10, 0): m = 1 and xHat = (0 + 10 + 0) / 2 = 5,
				// giving (5, 5).
				float xHat = (point.Y - point1.Y + point.X / m + point1.X * m) / (m + 1 / m);
				closestPointF = new PointF(xHat, point1.Y + m * (xHat - point1.X));
			}

			// Points lies past the ends of the line segment
			float min = Math.Min(point1.X, point2.X);
			float max = Math.Max(point1.X, point2.X);
			// X and Y are clamped separately. Because the foot lies on the line, a foot past an
			// end is clamped to that end on both axes. Example: mouse (20, 14) on the segment
			// above gives (17, 17), which becomes (10, 10).
			if (closestPointF.X < min)
			{
				closestPointF.X = min;
			}
			else if (closestPointF.X > max)
			{
				closestPointF.X = max;
			}

			// Points lies past the ends of the line segment
			min = Math.Min(point1.Y, point2.Y);
			max = Math.Max(point1.Y, point2.Y);
			if (closestPointF.Y < min)
			{
				closestPointF.Y = min;
			}
			else if (closestPointF.Y > max)
			{
				closestPointF.Y = max;
			}

			return closestPointF;
		}

		#endregion
	}
}
