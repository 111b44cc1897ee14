using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Garvaren.Common.Plotting
{
	/// <summary>
	/// An abstract class that defines methods and properties that all plot types are expected to implement.
	/// </summary>
	public abstract class Plot : UserControl
	{
		/// <summary>
		/// Used for storage for the base class of the cached graph bitmap.
		/// If the plot does not need to be redrawn, the cached image is redrawn.
		/// </summary>
		private Bitmap graphCache;
		/// <summary>
		/// The underlying data of the plot.
		/// </summary>
		protected PlotData plotData;
		/// <summary>
		/// The default bounds of the plot, representing the coordinates of the current view of the plot when
		/// the plot is displayed entirely (no zooming).
		/// </summary>
		protected PlotBounds defaultViewBounds;
		/// <summary>
		/// The bounds of the current view of the plot.
		/// </summary>
		protected PlotBounds viewBounds;
		/// <summary>
		/// Whether the plot's data bounds value is currently set to some value.
		/// </summary>
		private bool viewBoundsSet;
		/// <summary>
		/// Used for storage of the index of this plot. The index is the order the plot was added to the plot area,
		/// and it is used for setting the plot <see cref="PlotData.Index">data index</see>, which can not be negative.
		/// </summary>
		private int index;
		/// <summary>
		/// Whether the base class of the plot cache needs to be updated.
		/// </summary>
		private bool redraw;
		/// <summary>
		/// Whether the plot is visible. Is overriden.
		/// </summary>
		private bool visible = true;

		/// <summary>
		/// Called by the <see cref="GetClosestPlotPoint(Point, bool)"/> method, the calculated closest <see cref="PlotPoint"/>
		/// to a given point as an X or Y value (whichever is closer).
		/// All this method needs to do is get the closest point ONLY on the line specified; the base class calls this
		/// method for each line in the specified plot and aggregates the results.
		/// </summary>
		/// <param name="point">The point to calculate the closest <see cref="PlotPoint"/> to.</param>
		/// <param name="plotLine">The specific <see cref="PlotLine"/> to calculate the closest point to.</param>
		/// <param name="snapToPoints">When false, the closest value is someplace along the plot line normally.
		/// When true, the closest value is only on given <see cref="PlotPoint">points</see> along the line.</param>
		/// <returns>The closest <see cref="PlotPoint"/> to the given point on the specified <see cref="PlotLine"/>.</returns>
		public abstract ClosestPlotPointReturnVal GetClosestPlotPointOnLine(Point point, PlotLine plotLine, bool snapToPoints);
		/// <summary>
		/// Called by the <see cref="DoPaint(PaintEventArgs)"/> method, this is the major functionality of the plot;
		/// how it is drawn. Figuring out where the data goes in the plotting area is the responsibility of this method.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw this plot.</param>
		/// <param name="rectClip">The portion of the <see cref="Graphics"/> object that needs to be drawn.</param>
		/// <param name="rectPlot">The area of the plot that plot data will be displayed.</param>
		public abstract void Draw(Graphics g, Rectangle rectClip, Rectangle rectPlot);
		#region Static Helper Methods
		/// <summary>
		/// Calculates the distance between two points.
		/// </summary>
		/// <param name="p1">The first point.</param>
		/// <param name="p2">The second point.</param>
		/// <returns>The distance between the two points.</returns>
		public static double Distance(PointF p1, PointF p2)
		{
			// PointF.IsEmpty means both coordinates are zero, so a point exactly at (0,0) also
			// counts as "no point". Either side being empty gives positive infinity, so an unset
			// result never wins a "closer than" comparison.
			if (p1.IsEmpty || p2.IsEmpty)
			{
				return double.PositiveInfinity;
			}
			double a = p1.X - p2.X;
			double b = p1.Y - p2.Y;
			// Plain Euclidean distance, for example (0,0) is not used, but (1,2) to (4,6) gives
			// sqrt(9 + 16) = 5.
			return Math.Sqrt(a * a + b * b);
		}
		/// <summary>
		/// This method determines the Y coordinate of a point along the
		/// line connecting the specified points which has the specified X
		/// coordinate.
		/// </summary>
		/// <param name="point0">The first point.</param>
		/// <param name="point1">The second point.</param>
		/// <param name="x">Determines the X coordinate of the point along the line.</param>
		/// <returns>A point along the lien connecting the points specified.</returns>
		public static PointF InterpolateX(PointF point0, PointF point1, float x)
		{
			// The horizontal case is tested first, so a segment that is a single repeated point
			// returns (x, Y) here rather than point0.
			if (point0.Y == point1.Y)
			{
				return new PointF(x, point0.Y);
			}
			else if (point0.X == point1.X)
			{
				// A vertical segment has no single Y for a given X, so the first point is returned
				// unchanged and the requested x is ignored.
				return point0;
			}
			// Straight-line interpolation, for example (0,0) to (10,20) at x = 5 gives (5,10).
			// Both equal-coordinate cases are handled above, so the divisor is never zero here.
			return new PointF(x, (point1.Y - point0.Y) / (point1.X - point0.X) * (x - point0.X) + point0.Y);
		}
		/// <summary>
		/// This method determines the X coordinate of a point along the
		/// line connecting the specified points which has the specified Y
		/// coordinate.
		/// </summary>
		/// <param name="point0">The first point.</param>
		/// <param name="point1">The second point.</param>
		/// <param name="y">Determines the Y coordinate of the point along the line.</param>
		/// <returns>A point along the lien connecting the points specified.</returns>
		public static PointF InterpolateY(PointF point0, PointF point1, float y)
		{
			// Mirror of InterpolateX with the axes swapped. The vertical case is tested first, so
			// a single repeated point returns (X, y).
			if (point0.X == point1.X)
			{
				return new PointF(point0.X, y);
			}
			else if (point0.Y == point1.Y)
			{
				return point0;
			}
			// For example (0,0) to (20,10) at y = 5 gives (10,5).
			return new PointF((point1.X - point0.X) / (point1.Y - point0.Y) * (y - point0.Y) + point0.X, y);
		}
		/// <summary>
		/// Similar to the other interpolate methods, except this <b>only</b> returns
		/// points along the specified line where they may cross the edge of the specified area.
		/// </summary>
		/// <param name="insidePoint">A point known to be inside the area specified by <paramref name="clipRect"/>.</param>
		/// <param name="outsidePoint">
		/// A point that is possibly outside the area specified by <paramref name="clipRect"/>.
		/// This point is moved by this method to pivot around <paramref name="insidePoint"/> to the edge of <paramref name="clipRect"/>.
		/// </param>
		/// <param name="clipRect">The visible/drawable area that we are working in.</param>
		/// <returns>
		/// The point along the line connecting <paramref name="insidePoint"/> and <paramref name="outsidePoint"/> that intersects
		/// the edge of <paramref name="clipRect"/>.
		/// </returns>
		public static PointF InterpolateToEdge(PointF insidePoint, PointF outsidePoint, RectangleF clipRect)
		{
			PointF pt;
			// A vertical segment can only leave through the top or bottom edge, so only Y is
			// snapped.
			if (outsidePoint.X == insidePoint.X)
			{
				if (outsidePoint.Y >= clipRect.Bottom)
				{
					pt = new PointF(outsidePoint.X, clipRect.Bottom);
				}
				else
				{
					pt = new PointF(outsidePoint.X, clipRect.Top);
				}
			}
			else if (outsidePoint.Y == insidePoint.Y)
			{
				if (outsidePoint.X >= clipRect.Right)
				{
					pt = new PointF(clipRect.Right, outsidePoint.Y);
				}
				else
				{
					pt = new PointF(clipRect.Left, outsidePoint.Y);
				}
			}
			else
			{
				// m is never zero or infinite here, because the equal-X and equal-Y cases were
				// handled above, so dividing by m below is defined.
				float m = (outsidePoint.Y - insidePoint.Y) / (outsidePoint.X - insidePoint.X);
				// X is clamped first. The result may still lie beyond the top or bottom, which the
				// Y check below corrects.
				if (outsidePoint.X >= clipRect.Right)
				{
					pt = new PointF(clipRect.Right, insidePoint.Y + m * (clipRect.Right - insidePoint.X));
				}
				else if (outsidePoint.X <= clipRect.Left)
				{
					pt = new PointF(clipRect.Left, insidePoint.Y + m * (clipRect.Left - insidePoint.X));
				}
				else
				{
					// The outside point is already within the X range, so only the Y check below
					// can move it.
					pt = new PointF(outsidePoint.X, outsidePoint.Y);
				}
				// Re-clip on Y along the same slope. For example inside (0,0), outside (20,40),
				// right = bottom = 10, m = 2: the X clamp gives (10,20), which is below the
				// bottom, so the point becomes (0 + 10 / 2, 10) = (5,10).
				if (pt.Y >= clipRect.Bottom)
				{
					pt.Y = clipRect.Bottom;
					pt.X = insidePoint.X + (clipRect.Bottom - insidePoint.Y) / m;
				}
				else if (pt.Y <= clipRect.Top)
				{
					pt.Y = clipRect.Top;
					pt.X = insidePoint.X + (clipRect.Top - insidePoint.Y) / m;
				}
			}
			return pt;
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Creates a plot with no data.
		/// </summary>
		internal Plot()
		{
			// Double buffering avoids flicker when the cached bitmap is copied on every paint.
			DoubleBuffered = true;
			SetStyle(ControlStyles.StandardClick, true);
		}
		/// <summary>
		/// Creates a plot from the specified plot data.
		/// </summary>
		/// <param name="plotData">The data to plot.</param>
		/// <param name="isLogarithmic">Whether to create a logarithmic plot.</param>
		/// <param name="showZero">Whether to ensure 0 is in the area.</param>
		internal Plot(PlotData plotData, bool isLogarithmic, bool showZero)
			: this()
		{
			// The data must be set before the bounds are computed, because DefaultViewBounds reads
			// plotData.IsPhase when a zero line is shown.
			this.plotData = plotData;

			PlotBounds pb = this.plotData.DataBounds;
			if (isLogarithmic)
			{
				// During construction Parent is normally still null, so the zero-line rule in the
				// DefaultViewBounds setter does not apply yet; FixLogarithmic is told showZero
				// directly.
				pb = FixLogarithmic(pb, showZero);
			}
			DefaultViewBounds = pb;
			// The subscription is made last, so bounds changes raised during construction cannot
			// reach SetDataBounds before the default bounds exist.
			this.plotData.BoundsChanged += new EventHandler(plotData_BoundsChanged);
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Gets the <see cref="PlotArea"/> that this plot was added to.
		/// </summary>
		public new PlotArea Parent { get { return base.Parent as PlotArea; } }
		/// <summary>
		/// Gets the <see cref="PlotData"/> that this plot is drawing.
		/// </summary>
		public PlotData PlotData { get { return plotData; } }
		/// <summary>
		/// Gets/sets the default view bounds. Setting the default view bounds also sets the <see cref="ViewBounds"/> if and only
		/// if the view bounds has not already been set.
		/// </summary>
		public virtual PlotBounds DefaultViewBounds
		{
			get
			{
				return defaultViewBounds;
			}
			set
			{
				PlotBounds tmpDefaultViewBounds = value;
				// With a zero line shown, the Y range is widened to contain 0, or -180 for phase
				// data. For example Y 5..20 becomes 0..20, and -30..-10 becomes -30..0.
				if (Parent != null && Parent.ShowZeroLine)
				{
					double zeroVal = plotData.IsPhase ? -180 : 0;
					// Only one side ever moves. If YMin is above the limit, YMax is too, so only
					// YMin needs lowering, and the reverse holds for YMax.
					if (tmpDefaultViewBounds.YMin > zeroVal)
					{
						tmpDefaultViewBounds.YMin = zeroVal;
					}
					else if (tmpDefaultViewBounds.YMax < zeroVal)
					{
						tmpDefaultViewBounds.YMax = zeroVal;
					}
				}
				defaultViewBounds = tmpDefaultViewBounds;
				// Once a zoomed view has been set, later changes to the default leave the current
				// view alone.
				if (!viewBoundsSet)
				{
					viewBounds = defaultViewBounds;
				}
			}
		}
		/// <summary>
		/// Gets/sets the current view bounds. Setting the view bounds also sets the flag for the class to consider the
		/// view bounds to be already set.
		/// </summary>
		public virtual PlotBounds ViewBounds
		{
			get
			{
				return viewBounds;
			}
			set
			{
				PlotBounds tmpViewBounds = value;
				// The same zero-line widening as the default bounds, so zooming cannot hide the
				// zero line.
				if (Parent != null && Parent.ShowZeroLine)
				{
					double zeroVal = plotData.IsPhase ? -180 : 0;
					if (tmpViewBounds.YMin > zeroVal)
					{
						tmpViewBounds.YMin = zeroVal;
					}
					else if (tmpViewBounds.YMax < zeroVal)
					{
						tmpViewBounds.YMax = zeroVal;
					}
				}
				viewBounds = tmpViewBounds;
				// From here on DefaultViewBounds no longer overwrites the view; SetDataBounds
				// rescales it instead.
				viewBoundsSet = true;
			}
		}
		/// <summary>
		/// Gets whether the view bounds have been set for this plot.
		/// </summary>
		internal bool ViewBoundsSet { get { return viewBoundsSet; } }
		/// <summary>
		/// Gets the plotting area in terms of a <see cref="Rectangle"/>, in terms of this plot's
		/// <see cref="Parent"/> <see cref="PlotArea"/>'s margins. If the <see cref="Parent"/> <see cref="PlotArea"/> set to be
		/// <see cref="PlotArea.Orthogonal"/> then this property takes that into account, using the smallest of the width and 
		/// height as the size of the plotting area.
		/// </summary>
		internal virtual Rectangle RectPlot
		{
			get
			{
				// The left edge comes from the parent's shared label margin, so all plots in the
				// area line up; the other three sides come from this control's Padding.
				Rectangle res = new Rectangle(Parent.PlotLeftMargin, Padding.Top, ClientRectangle.Right - Padding.Right - Parent.PlotLeftMargin, ClientRectangle.Height - Padding.Vertical);
				if (Parent.Orthogonal)
				{
					// Orthogonal plots use a square, anchored at the top-left, with side equal to
					// the smaller dimension.
					res.Width = res.Height = Math.Min(res.Width, res.Height);
				}
				return res;
			}
		}
		/// <summary>
		/// Gets the <see cref="PointScaler"/> that this plot is using for plotting.
		/// </summary>
		internal PointScaler PointScaler
		{
			get
			{
				// A new scaler is built on every access from the current rectangle and view, so it
				// always reflects resizes and zooms. Logarithmic scaling applies only to Plot1D.
				return new PointScaler(RectPlot, viewBounds, Parent.Logarithmic && this is Plot1D);
			}
		}
		/// <summary>
		/// Gets/sets whether the plot area is visible.
		/// </summary>
		public new bool Visible { get { return visible; } set { visible = value; base.Visible = value; } }
		/// <summary>
		/// Gets/sets the index of the plot added to the plot area. The index is the order the plot was added to the plot area,
		/// and it is used for setting the plot <see cref="PlotData.Index">data index</see>, which can not be negative.
		/// </summary>
		public int Index { get { return index; } internal set { index = value; } }
		/// <summary>
		/// Gets/sets whether the plot graph cache needs to be redrawn.
		/// </summary>
		internal bool Redraw { get { return redraw; } set { redraw = value; } }
		#endregion
		/// <summary>
		/// Recalculates the data bounds of the plot when the bounds of the underlying data change.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The parameters that came from the event.</param>
		private void plotData_BoundsChanged(object sender, EventArgs e)
		{
			SetDataBounds();
		}
		#region Exposing callController Methods
		/// <summary>
		/// A handler of the <see cref="UserControl.KeyDown"/> event for the control that handles calling methods
		/// defined in <see cref="PlotArea">Parent</see> <see cref="PlotArea"/> that take the same parameters.
		/// </summary>
		/// <param name="e">The parameters that came from the event.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (Parent != null)
			{
				// The event is passed to the parent after this control's own handling, so the
				// PlotArea handles input the same way wherever it lands.
				Parent.callKeyDown(e);
			}
		}
		/// <summary>
		/// A handler of the <see cref="UserControl.KeyUp"/> event for the control 
		/// that handles calling methods defined in <see cref="Parent"/> <see cref="PlotArea"/> 
		/// that take the same parameters.
		/// </summary>
		/// <param name="e">The parameters that came from the event.</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (Parent != null)
			{
				Parent.callKeyUp(e);
			}
		}
		/// <summary>
		/// A handler of the <see cref="UserControl.MouseEnter"/> event for the control 
		/// that handles calling methods defined in <see cref="Parent"/> <see cref="PlotArea"/> 
		/// that take the same parameters.
		/// </summary>
		/// <param name="e">The parameters that came from the event.</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (Parent != null)
			{
				Parent.callMouseEnter(e);
			}
		}
		/// <summary>
		/// A handler of the <see cref="UserControl.MouseLeave"/> event for the control 
		/// that handles calling methods defined in <see cref="Parent"/> <see cref="PlotArea"/> 
		/// that take the same parameters.
		/// </summary>
		/// <param name="e">The parameters that came from the event.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (Parent != null)
			{
				Parent.callMouseLeave(e);
			}
		}
		/// <summary>
		/// A handler of the <see cref="UserControl.MouseDown"/> event for the control 
		/// that handles calling methods defined in <see cref="Parent"/> <see cref="PlotArea"/> 
		/// that take the same parameters.
		/// </summary>
		/// <param name="e">The parameters that came from the event.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (Parent != null)
			{
				Parent.callMouseDown(FixMouseLocation(e));
			}
		}
		/// <summary>
		/// A handler of the <see cref="UserControl.MouseMove"/> event for the control 
		/// that handles calling methods defined in <see cref="Parent"/> <see cref="PlotArea"/> 
		/// that take the same parameters.
		/// </summary>
		/// <param name="e">The parameters that came from the event.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (Parent != null)
			{
				Parent.callMouseMove(FixMouseLocation(e));
			}
		}
		/// <summary>
		/// A handler of the <see cref="UserControl.MouseHover"/> event for the control 
		/// that handles calling methods defined in <see cref="Parent"/> <see cref="PlotArea"/> 
		/// that take the same parameters.
		/// </summary>
		/// <param name="e">The parameters that came from the event.</param>
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			if (Parent != null)
			{
				Parent.callMouseHover(e);
			}
		}
		/// <summary>
		/// A handler of the <see cref="UserControl.MouseUp"/> event for the control 
		/// that handles calling methods defined in <see cref="Parent"/> <see cref="PlotArea"/> 
		/// that take the same parameters.
		/// </summary>
		/// <param name="e">The parameters that came from the event.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (Parent != null)
			{
				Parent.callMouseUp(FixMouseLocation(e));
			}
		}
		/// <summary>
		/// A helper method to adjust the mouse location, since the location of the mouse come as relative to this control.
		/// </summary>
		/// <param name="e">The event to fix the mosue location.</param>
		/// <returns>Another event that has its location relative to the <see cref="Parent"/> <see cref="PlotArea"/> instead.</returns>
		private MouseEventArgs FixMouseLocation(MouseEventArgs e)
		{
			// Converts to the parent's client coordinates by adding this control's offset. For
			// example (5,5) in a plot located at (100,30) becomes (105,35). The button, click
			// count and wheel delta are copied unchanged.
			return new MouseEventArgs(e.Button, e.Clicks, e.X + Left, e.Y + Top, e.Delta);
		}
		#endregion
		#region Methods
		/// <summary>
		/// Converts a <see cref="PlotPoint"/> to a point on the plotting area.
		/// </summary>
		/// <param name="plotPoint">The point to convert.</param>
		/// <returns>A <see cref="Point"/> representing the given <paramref name="plotPoint"/> in the plotting area.</returns>
		public Point PlotPointToPoint(PlotPoint plotPoint)
		{
			// Rounded to the nearest pixel. The scaler is rebuilt on each call, so heavy callers
			// should fetch PointScaler once.
			return Point.Round(PointScaler.PlotPointToPointF(plotPoint));
		}
		/// <summary>
		/// A bit mask used in the <see cref="HitTest(PointF, RectangleF)"/> method.
		/// </summary>
		[Flags]
		protected enum HitLocation
		{
			/// <summary>
			/// The point within the area of the provided rectangle.
			/// </summary>
			Inside = 0,
			/// <summary>
			/// The point is outside the area of the provided rectangle on the left side.
			/// </summary>
			Left = 1,
			/// <summary>
			/// The point is outside the area of the provided rectangle at the top left.
			/// </summary>
			TopLeft = Top | Left,
			/// <summary>
			/// The point is outside the area of the provided rectangle at the top.
			/// </summary>
			Top = 4,
			/// <summary>
			/// The point is outside the area of the provided rectangle at the top right.
			/// </summary>
			TopRight = Top | Right,
			/// <summary>
			/// The point is outside the area of the provided rectangle outside the right side.
			/// </summary>
			Right = 2,
			/// <summary>
			/// The point is outside the area of the provided rectangle at the bottom right.
			/// </summary>
			BottomRight = Bottom | Right,
			/// <summary>
			/// The point is outside the area of the provided rectangle outside the bottom of the rectangle.
			/// </summary>
			Bottom = 8,
			/// <summary>
			/// The point is outside the area of the provided rectangle at the bottom left.
			/// </summary>
			BottomLeft = Bottom | Left,
		}
		/// <summary>
		/// Determines the orientation of a point relative to a rectangle.
		/// </summary>
		/// <param name="point">The point to test.</param>
		/// <param name="bounds">The bounds of a rectangle.</param>
		/// <returns>
		/// A bit mask representing the orientation of the point compared to the rectangle.
		/// </returns>
		protected HitLocation HitTest(PointF point, RectangleF bounds)
		{
			// X and Y are tested independently, so a corner gets two bits, for example Top | Left
			// = 5. Points exactly on an edge count as inside.
			HitLocation bits = HitLocation.Inside;
			if (point.X < bounds.Left)
			{
				bits |= HitLocation.Left;
			}
			else if (point.X > bounds.Right)
			{
				bits |= HitLocation.Right;
			}
			if (point.Y < bounds.Top)
			{
				bits |= HitLocation.Top;
			}
			else if (point.Y > bounds.Bottom)
			{
				bits |= HitLocation.Bottom;
			}
			return bits;
		}
		/// <summary>
		/// A utility/helper method to draw the Y labels on the left hand side of the plotting area.
		/// Since the logic is common between most plot plotting areas, no need to re-implement.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw this plot.</param>
		/// <param name="rectPlot">The area of the plot that plot data will be displayed.</param>
		protected void DrawYAxisLabels(Graphics g, Rectangle rectPlot)
		{
			if (plotData.Count > 0)
			{
				string[] labels = new string[plotData.Count];
				SizeF[] labelSizes = new SizeF[plotData.Count];
				// Starting at minus one margin means n labels add only n - 1 gaps. For example
				// three labels 15 high with a margin of 5 give -5 + 3 * 20 = 55.
				float totalLabelHeights = -Parent.PlotLabelMargin;
				float startY = rectPlot.Top;
				float overlap = 0;
				for (int i = 0; i < plotData.Count; i++)
				{
					labels[i] = plotData[i].YLabelText;
					// Wrapping width is the left margin less 25 pixels, which leaves room for the
					// 20-pixel gap to the plot and some slack on the far side.
					labelSizes[i] = g.MeasureString(labels[i], Font, Parent.PlotLeftMargin - 25);
					totalLabelHeights += labelSizes[i].Height + Parent.PlotLabelMargin;
				}
				// If the labels fit with 10 pixels to spare above and below, the block is centred
				// vertically.
				if (totalLabelHeights < (rectPlot.Height - 20))
				{
					startY += (rectPlot.Height - totalLabelHeights) / 2;
				}
				else
				{
					startY += 10;
					// Otherwise labels start 10 pixels down and each step is shortened by overlap,
					// so the stack is squeezed to fit and labels may overlap.
					overlap = (totalLabelHeights - rectPlot.Height + 20) / plotData.Count + Parent.PlotLabelMargin;
				}
				for (int i = 0; i < plotData.Count; i++)
				{
					using (Brush textBrush = new SolidBrush(plotData[i].Color))
					{
						// Each label is right-aligned 20 pixels left of the plot and drawn in its
						// line's colour, so labels match their series.
						g.DrawString(labels[i], Font, textBrush, new RectangleF(new PointF(rectPlot.Left - 20 - labelSizes[i].Width, startY), labelSizes[i]));
						startY += labelSizes[i].Height + Parent.PlotLabelMargin - overlap;
					}
				}
			}
		}


		
		
		/// <summary>
		/// Calls the <see cref="Plot.Draw(Graphics, Rectangle, Rectangle)"/> method to draw this plot's series.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw this plot.</param>
		/// <param name="rectClip">The portion of the <see cref="Graphics"/> object that needs to be drawn.</param>
		/// <param name="rectPlot">The area of the plot that plot data will be displayed.</param>
		/// <param name="scale">The scaler to scale the points used by this plot.</param>
		internal void DrawGraph(Graphics g, Rectangle rectClip, Rectangle rectPlot, PointScaler scale)
		{
			RectangleF clipBounds = rectClip;
			// Only the part of the plot that is both requested and inside the data area is drawn.
			clipBounds.Intersect(rectPlot);
			// One pixel of slack keeps points lying exactly on the plot border counted as visible,
			// so lines are not cut short at the edge.
			clipBounds.Inflate(1, 1);
			foreach (PlotLine pl in plotData)
			{
				List<Line> lines = new List<Line>();
				Line currentLine = null;
				PointF point = scale.PlotPointToPointF(pl[0]), lastPoint = point;
				// Only indices from TMin to TMax are walked, so a trimmed logarithmic range skips
				// leading points.
				for (int i = pl.DataBounds.TMin; i <= pl.DataBounds.TMax; i++)
				{
					point = scale.PlotPointToPointF(pl[i]);
					if (clipBounds.Contains(point))
					{
						ConditionalPlotInfo cpi = pl.GetConditionalPlot(i);

						// A new line starts at the first visible point, or whenever the
						// conditional styling changes, so each Line has a single style.
						if (currentLine == null || cpi != currentLine.ConditionalPlot)
						{
							bool newConditional = currentLine == null;
							// When a conditional run ends, the run is closed at this point so that
							// it meets the next line, and IncludeEnd is cleared for that shared
							// end point.
							if (currentLine != null && cpi == null)
							{
								currentLine.Points.Add(point);
								currentLine.IncludeEnd = false;
							}
							currentLine = new Line(pl.Color);
							lines.Add(currentLine);
							currentLine.ConditionalPlot = cpi;
							if (newConditional)
							{
								// Re-entering from outside: the line starts at the edge crossing
								// rather than at the visible point, so there is no gap at the
								// border.
								if (i > pl.DataBounds.TMin)
								{
									currentLine.Points.Add(InterpolateToEdge(point, lastPoint, clipBounds));
								}
							}
							if (cpi != null)
							{
								// A conditional run starts at the previous point, so the styled
								// stretch covers the whole segment that leads into it.
								currentLine.Points.Add(lastPoint);
							}
						}
						// If the point was already added as a join point, it is not added twice;
						// IncludeStart is set instead.
						if (currentLine.Points.Count > 0 && currentLine.Points[currentLine.Points.Count - 1] == point)
						{
							currentLine.IncludeStart = true;
						}
						else
						{
							currentLine.Points.Add(point);
						}
					}
					else if (currentLine != null)
					{
						// On leaving the visible area the line ends at the edge, and the next
						// visible point starts a new line.
						currentLine.Points.Add(InterpolateToEdge(lastPoint, point, clipBounds));
						currentLine = null;
					}
					else
					{
						// Both ends lie outside, but the segment between them can still cross the
						// visible area.
						Line tempLine = Intersection(point, lastPoint, clipBounds, pl.Color, pl.GetConditionalPlot(i));
						if (tempLine != null)
						{
							lines.Add(tempLine);
						}
					}
					lastPoint = point;
				}
				foreach (Line line in lines)
				{
					line.Draw(g, pl.ConnectPoints, pl.MarkPoints);
				}
			}
		}
		/// <summary>
		/// A helper method to check a point for <see cref="HitLocation">HitTest</see>s and
		/// return a new <see cref="Line"/> if the method determines that the two points
		/// given to the method produce an intersection with the rectangle given to the method.
		/// </summary>
		/// <param name="point1">A point.</param>
		/// <param name="point2">Another point.</param>
		/// <param name="bounds">The rectangle to check verses both points given to the method.</param>
		/// <param name="lineColor">The color to color the line as it is returned from the method.</param>
		/// <param name="conditionalPlot">The <see cref="Line.ConditionalPlot"/> of the created <see cref="Line"/> object.</param>
		/// <returns>
		/// If the two points given intersect the rectangle provided through the <paramref name="bounds"/> parameter,
		/// a new <see cref="Line"/> is created, in the color <paramref name="lineColor"/>, with two points:
		/// <paramref name="point1"/> and <paramref name="point2"/>, and returned as the method result.
		/// Otherwise, if the points provided do not cross the given bounds, the method result is <b>null</b>.
		/// </returns>
		private Line Intersection(PointF point1, PointF point2, RectangleF bounds, Color lineColor, ConditionalPlotInfo conditionalPlot)
		{
			HitLocation hl1 = HitTest(point1, bounds), hl2 = HitTest(point2, bounds);

			// The bits differ when exactly one point lies beyond that side, meaning the segment
			// spans the rectangle's X range boundary; the same holds for bottom/top below.
			bool fullXBounds = (hl1 & HitLocation.Right) != (hl2 & HitLocation.Right) || (hl1 & HitLocation.Left) != (hl2 & HitLocation.Left);
			bool fullYBounds = (hl1 & HitLocation.Bottom) != (hl2 & HitLocation.Bottom) || (hl1 & HitLocation.Top) != (hl2 & HitLocation.Top);
			// True when both points sit within the X range, so horizontally the segment is
			// entirely in view.
			bool intersectsX = !fullXBounds && (hl1 & HitLocation.Left) != HitLocation.Left && (hl1 & HitLocation.Right) != HitLocation.Right;
			bool intersectsY = !fullYBounds && (hl1 & HitLocation.Top) != HitLocation.Top && (hl1 & HitLocation.Bottom) != HitLocation.Bottom;

			// A crossing is possible only if the segment spans one axis and either spans or sits
			// within the other.
			if ((fullXBounds && fullYBounds) || (fullXBounds && intersectsY) || (fullYBounds && intersectsX))
			{
				// Two outside points on a horizontal or vertical segment are stretched to span the
				// full rectangle on that axis.
				if (hl1 != HitLocation.Inside && hl2 != HitLocation.Inside && (point1.Y == point2.Y || point1.X == point2.X))
				{
					if (point1.Y == point2.Y)
					{
						point1.X = bounds.Left;
						point2.X = bounds.Right;
					}
					else if (point1.X == point2.X)
					{
						point1.Y = bounds.Top;
						point2.Y = bounds.Bottom;
					}
				}
				else
				{
					// Each end is pulled onto the edge it lies beyond, X first and then Y, reusing
					// the already clipped other end.
					if (point1.X < bounds.Left)
					{
						point1 = InterpolateX(point1, point2, bounds.Left);
					}
					else if(point1.X > bounds.Right)
					{
						point1 = InterpolateX(point1, point2, bounds.Right);
					}
					if (point1.Y < bounds.Top)
					{
						point1 = InterpolateY(point1, point2, bounds.Top);
					}
					else if (point1.Y > bounds.Bottom)
					{
						point1 = InterpolateY(point1, point2, bounds.Bottom);
					}
					if (point2.X < bounds.Left)
					{
						point2 = InterpolateX(point1, point2, bounds.Left);
					}
					else if (point2.X > bounds.Right)
					{
						point2 = InterpolateX(point1, point2, bounds.Right);
					}
					if (point2.Y < bounds.Top)
					{
						point2 = InterpolateY(point1, point2, bounds.Top);
					}
					else if (point2.Y > bounds.Bottom)
					{
						point2 = InterpolateY(point1, point2, bounds.Bottom);
					}
				}
				Line l = new Line(lineColor);
				l.ConditionalPlot = conditionalPlot;
				l.Points.Add(point1);
				l.Points.Add(point2);
				return l;
			}
			return null;
		}

		/// <summary>
		/// Calculates the default bounds of the plot based on the logic that is passed and makes certain that the initial
		/// view bounds match the original as in the case that they are changed (zooming).
		/// </summary>
		internal void SetDataBounds()
		{
			// 1D plots share one axis unless the parent gives each plot its own, so in the shared
			// case their bounds are not recomputed here.
			if (!(this is Plot1D) || Parent.AxisPerPlot)
			{
				PlotBounds pb = plotData.DataBounds;
				if (this is Plot1D && Parent.Logarithmic)
				{
					pb = FixLogarithmic(pb, Parent.ShowZeroLine);
				}
				if (viewBoundsSet)
				{
					// The ratios must be taken before DefaultViewBounds is replaced below. For
					// example a default width of 10 growing to 20 gives a ratio of 2, so a view of
					// X 2..4 becomes 4..8, clamped to the new data bounds.
					double xratio = pb.Width / defaultViewBounds.Width;
					double yratio = pb.Height / defaultViewBounds.Height;
					// This assigns through the setter, so the zero-line widening applies and the
					// view stays marked as set.
					ViewBounds = new PlotBounds(
						viewBounds.TMin, viewBounds.TMax,
						Math.Max(viewBounds.XMin * xratio, pb.XMin), Math.Min(viewBounds.XMax * xratio, pb.XMax),
						Math.Max(viewBounds.YMin * yratio, pb.YMin), Math.Min(viewBounds.YMax * yratio, pb.YMax));
				}
				DefaultViewBounds = pb;
			}
		}
		/// <summary>
		/// Adjusts bounds so that zero is taken into account.
		/// </summary>
		/// <param name="bounds">The bounds to adjust.</param>
		/// <param name="showZero">Whether to set the 0 line.</param>
		/// <returns>The adjusted bounds at different time ranges.</returns>
		internal PlotBounds FixLogarithmic(PlotBounds bounds, bool showZero)
		{
			//trim any nonpositive points at the start
			int t = bounds.TMin;
			// Leading time indices where any line has X <= 0 are dropped, because a logarithmic X
			// axis cannot show them. With no positive point at all, every index is dropped and the
			// plot shows an empty range.
			while (!LogarithmicOkay(t) && t <= bounds.TMax)
			{
				t++;
				bounds.TMin = t;
			}

			//make sure all points through the end of the shortest line are positive
			//this is if the plot lines are uneven
			for (; LogarithmicOkay(t); t++)
			{
				bounds.TMax = t;
			}

			//next we recalculate the left and right sides of the bounds
			//we start with the leftmost point
			PlotPoint pt = plotData[0][bounds.TMin];
			bounds.XMin = bounds.XMax = pt.X;
			bounds.YMin = bounds.YMax = pt.Y;

			//find the true min and max values
			foreach (PlotLine pl in plotData)
			{
				//the leftmost value was already accounted for
				for (t = bounds.TMin + 1; t <= bounds.TMax; t++)
				{
					// Shorter lines are skipped past their end, so uneven lengths do not throw.
					if (t < pl.Count)
					{
						pt = pl[t];
						bounds.XMin = (pt.X < bounds.XMin ? pt.X : bounds.XMin);
						bounds.XMax = (pt.X > bounds.XMax ? pt.X : bounds.XMax);
						bounds.YMin = (pt.Y < bounds.YMin ? pt.Y : bounds.YMin);
						bounds.YMax = (pt.Y > bounds.YMax ? pt.Y : bounds.YMax);
					}
				}
			}

			// Make sure the Y range includes the zero line
			if (showZero)
			{
				// Phase data uses -180 as its zero line.
				double limit = this.plotData.IsPhase ? -180 : 0;
				bounds.YMax = Math.Max(bounds.YMax, limit);
				bounds.YMin = Math.Min(bounds.YMin, limit);
			}

			// Make sure Y is at least 1 unit apart
			if (bounds.YMin == bounds.YMax)
			{
				// Flat data still gets a visible range, for example Y 5..5 becomes 4..6.
				bounds.YMin -= 1;
				bounds.YMax += 1;
			}

			// Make sure X is at least 1 unit apart
			if (bounds.XMin == bounds.XMax)
			{
				// X is widened only upward, for example 10..10 becomes 10..11, so XMin stays
				// positive for the logarithmic axis.
				bounds.XMax += 1;
			}

			return bounds;
		}
		/// <summary>
		/// Tests whether this plot has a point at the given time index.
		/// </summary>
		/// <param name="t">The time index to test.</param>
		/// <returns>Whether a valid logarithmic point at the time index exists.</returns>
		private bool LogarithmicOkay(int t)
		{
			// any starts true and is cleared once some line has a point at t. The result is true
			// only when at least one line reaches t and every line that does has X > 0.
			bool okay = true, any = true;
			foreach (PlotLine pl in plotData)
			{
				if (t < pl.Count)
				{
					any = false;
					if (pl[t].X <= 0)
					{
						okay = false;
						break;
					}
				}
			}
			return okay && !any;
		}
		/// <summary>
		/// Calculates the closest <see cref="PlotPoint"/> to a given point over all lines of this plot.
		/// </summary>
		/// <param name="point">The point to calculate the closest <see cref="PlotPoint"/> to.</param>
		/// <param name="snapToPoints">When false, the closest value is someplace along the plot lines normally.
		/// When true, the closest value is only on given <see cref="PlotPoint">points</see> along the lines.</param>
		/// <returns>The closest <see cref="PlotPoint"/> to the given point.</returns>
		public ClosestPlotPointReturnVal GetClosestPlotPoint(Point point, bool snapToPoints)
		{
			ClosestPlotPointReturnVal closest = new ClosestPlotPointReturnVal();
			foreach (PlotLine pl in plotData)
			{
				ClosestPlotPointReturnVal lineClosest = GetClosestPlotPointOnLine(point, pl, snapToPoints);
				// The comparison is strict, so on a tie the earlier line wins. With no lines the
				// default result, at infinity, is returned.
				if (lineClosest.Distance < closest.Distance)
				{
					closest = lineClosest;
				}
			}
			return closest;
		}
		#endregion
		#region Return Value classes
		/// <summary>
		/// A return value class used in the <see cref="GetClosestPlotPoint(Point, bool)"/> method.
		/// </summary>
		public class ClosestPlotPointReturnVal
		{
			/// <summary>
			/// The point on the canvas.
			/// </summary>
			public PointF Point;
			/// <summary>
			/// The second return value; the plot point.
			/// </summary>
			public PlotPoint PlotPoint;
			/// <summary>
			/// The distance between the points.
			/// </summary>
			public double Distance;

			/// <summary>
			/// Initializes a new <see cref="ClosestPlotPointReturnVal"/>.
			/// </summary>
			/// <param name="point">The point on the canvas.</param>
			/// <param name="plotPoint">The corresponding point as a <see cref="PlotPoint"/>.</param>
			/// <param name="distance">The distance between the points.</param>
			public ClosestPlotPointReturnVal(PointF point, PlotPoint plotPoint, double distance)
			{
				Point = point;
				PlotPoint = plotPoint;
				Distance = distance;
			}
			/// <summary>
			/// Initializes a new <see cref="ClosestPlotPointReturnVal"/>.
			/// </summary>
			public ClosestPlotPointReturnVal()
			{
				// The defaults mean "nothing found"; the infinite distance lets any real candidate
				// replace this value.
				Point = PointF.Empty;
				PlotPoint = PlotPoint.None;
				Distance = double.PositiveInfinity;
			}
		}
		#endregion
		#region Calling callController Methods
		/// <summary>
		/// Draws this plot using the provided <paramref name="e">data</paramref>.
		/// </summary>
		/// <param name="e">The data to call the <see cref="Plot.Draw(Graphics, Rectangle, Rectangle)"/> method with</param>
		internal void DoPaint(PaintEventArgs e)
		{
			// The bitmap is rebuilt only when a redraw is requested or none exists yet. Otherwise
			// the earlier image is reused as it is.
			if (redraw || graphCache == null)
			{
				if (graphCache != null)
				{
					// The old bitmap is disposed before being replaced, so its GDI memory is not
					// held until finalization.
					graphCache.Dispose();
				}
				// The cache is client-sized, so a resize needs Redraw set to get a bitmap of the
				// new size.
				graphCache = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
				using (Graphics ic = Graphics.FromImage(graphCache))
				{
					Draw(ic, ClientRectangle, RectPlot);
				}
			}
			// Source and destination rectangles are the same because the cache matches client
			// coordinates, so only the invalidated area is copied.
			e.Graphics.DrawImage(graphCache, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Draws this control at the correct area on a document being printed.
		/// </summary>
		/// <param name="ev">The event, containing the <see cref="Graphics"/> to draw with.</param>
		/// <param name="printAt">The point to start printing at.</param>
		internal void Print(PrintPageEventArgs ev, int printAt)
		{
			// Printing draws directly without the cache: full margin width, and the parent's fixed
			// print height, starting at printAt.
			Rectangle rectPlot = new Rectangle(Parent.PlotLeftMargin, printAt, ev.MarginBounds.Width, Parent.PlotPrintHeight);
			if (Parent.Orthogonal)
			{
				// Orthogonal plots print as a square of the print height.
				rectPlot.Width = Parent.PlotPrintHeight;
			}
			Draw(ev.Graphics, rectPlot, rectPlot);
		}
		#endregion
	}
}
